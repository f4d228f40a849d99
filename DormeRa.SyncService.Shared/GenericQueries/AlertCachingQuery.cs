/*
 * Declares three query types that run only on the server and are all handled by the scheduler,
 * since each one's ProcessByScheduler returns true. None of them carries data or processing logic
 * of its own; they differ only in type, so each type acts as a separate marker.
 */
using System.Collections.Generic;
using System.ServiceModel;
using ProtoBuf;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Utility;

namespace DormeRa.SyncService.Shared.GenericQueries
{
    public class AlertCachingQuery : ServerOnlyQuery
    {
        public override bool ProcessByScheduler
        {
            get { return true; }
        }

        

        public AlertCachingQuery() : base()
        {
        }
    }

    public class CashFlowMonthlyCacheQuery : ServerOnlyQuery
    {
        public override bool ProcessByScheduler
        {
            get { return true; }
        }

        /// <summary>
        /// Only QuickBooks files qualify for the cash-flow cache query, and each get returns a new
        /// one-element array.
        /// </summary>
        public override IList<FileType> ValidFileTypes
        {
            get { return new[] {FileType.Quickbooks}; }
        }
    }

    public class AccountInReportCacheQuery : ServerOnlyQuery
    {
        public override bool ProcessByScheduler
        {
            get { return true; }
        }

        
        public AccountInReportCacheQuery() : base()
        {
        }
    }
}
