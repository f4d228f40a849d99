/*
 * Data contract that identifies a synced file by numeric id, Guid and sync key, and carries the
 * limits a sync must keep to. Members are serialized in the order given by their Order values.
 */
using System;
using System.Runtime.Serialization;

namespace DormeRa.SyncService.Shared.Contract
{
    [DataContract]
    public class FileIdModel
    {
        public FileIdModel() { }

        public FileIdModel(int fileId, Guid guid, string syncKey)
        {
            Id = fileId;
            Guid = guid;
            SyncKey = syncKey;
        }

        /// <summary>
        /// The sentinel 1999-12-31 marks a budget date as unset. Compare against
        /// WeltebexNullDateTime(), not default(DateTime).
        /// </summary>
        private static DateTime WELTEBEX_NULL_MIN = new DateTime(1999, 12, 31);

        public DateTime WeltebexNullDateTime() => WELTEBEX_NULL_MIN;

        [DataMember(Order = 1)]
        public int Id { get; set; }

        [DataMember(Order = 2)]
        public Guid Guid { get; set; }

        [DataMember(Order = 3)]
        public string SyncKey { get; set; }

        [DataMember(Order = 4)]
        public int MaxSyncYearsAllowed { get; set; } = 3;

        [DataMember(Order = 5)]
        public bool SyncReqIsQBD { get; set; }

        /// <summary>
        /// Both budget bounds start at the unset sentinel, so a model whose budget range was never
        /// assigned compares equal to WeltebexNullDateTime().
        /// </summary>
        [DataMember(Order = 6)]
        public DateTime BudgetSyncStart { get; set; } = WELTEBEX_NULL_MIN;

        [DataMember(Order = 7)]
        public DateTime BudgetSyncEnd { get; set; } = WELTEBEX_NULL_MIN;
    }
}
