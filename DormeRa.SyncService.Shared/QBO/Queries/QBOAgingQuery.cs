/*
 * Carries aging report rows for a QuickBooks Online sync. AgingEntries holds one AgingEntry per
 * row, pairing a full name with an amount, its original amount, an age and a ReportType,
 * serialized in DataMember order, and ToString gives indented JSON of one entry.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using Newtonsoft.Json;
using MelreNex.CyleBex.Shared.Reporting;



namespace DormeRa.SyncService.Shared.QBO.Queries
{
    [DataContract]
    public class QBOAgingQuery : QBOQuery
    {
        [DataMember(Order = 1)]
        public IList<AgingEntry> AgingEntries { get; set; }

        [DataContract]
        public class AgingEntry
        {
            [DataMember(Order = 1), NotNull]
            public string FullName { get; set; }
            [DataMember(Order = 2)]
            public decimal Amount { get; set; }
            [DataMember(Order = 3)]
            public ReportType ReportType { get; set; }
            /// <summary>
            /// Age is a plain integer, and nothing here limits its range or sign.
            /// </summary>
            [DataMember(Order = 4)]
            public int Age { get; set; }
            [DataMember(Order = 5)]
            public decimal OriginalAmount { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this, Formatting.Indented);
            }
        }
    }
}
