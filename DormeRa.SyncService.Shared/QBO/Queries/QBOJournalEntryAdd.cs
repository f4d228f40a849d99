/*
 * Reports the outcome of journal entry adds for a QuickBooks Online sync. Statuses holds one
 * JESetStatusModel per journal entry item, giving its Guid, whether it succeeded and any error
 * text, and the scheduler flag is switched off.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncService.Shared.QBO.Queries
{
    [DataContract]
    public class QBOJournalEntryAdd: QBOQuery
    {
        [DataMember(Order = 1)]
        public IEnumerable<JESetStatusModel> Statuses { get; set; }

        /// <summary>
        /// Tells us to not process this query by ScheduledProccessingJob
        /// </summary>
        public override bool ProcessByScheduler => false;

        [DataContract]
        public class JESetStatusModel
        {
            [DataMember(Order = 1)]
            public Guid JEItemId { get; set; }
            [DataMember(Order = 2)]
            public bool Success { get; set; }
            [DataMember(Order = 3)]
            public string Error { get; set; }
        }

    }
}
