using System.Runtime.Serialization;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncService.Shared.QBO.Queries
{
    /// <summary>
    /// Class name differs from the file name; it only turns off scheduler processing.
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
