using System.Runtime.Serialization;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncService.Shared.QBO.Queries
{
    /// <summary>
    /// Only turns off scheduler processing.
    /// </summary>
    [DataContract]
    public class QBOGeneralLedgerQuery: QBOQuery
    {
        /// <summary>
        /// Tells us to not process this query by ScheduledProccessingJob
        /// </summary>
        public override bool ProcessByScheduler => false;
    }
}
