/*
 * Base of the Xero queries: the scheduler runs them, they accept only Xero files, and Process
 * throws, so ProcessUsing fails before it sets QueryProcessTime.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;

namespace DormeRa.SyncService.Shared.Xero.Queries {
    [DataContract]
    public abstract class XeroQuery : Query, IPerformMultipleClientRequests {
        [DataMember(Order = 1)]
        public IList<TimeSpan> QuickbooksTimes { get; set; }

        [DataMember(Order = 2)]
        public IList<string> QuickbooksTimesInfo { get; set; }

        /// <summary>
        /// Joins the entries with ", ", so ["a", "b"] gives "a, b"; a null list gives null and an
        /// empty list an empty string.
        /// </summary>
        public string GetQuickbooksTimesInfo() => QuickbooksTimesInfo == null ? null : string.Join(", ", QuickbooksTimesInfo);

        public override bool ProcessByScheduler => true;

        /// <summary>
        /// A new array is built on each read.
        /// </summary>
        public override IList<FileType> ValidFileTypes => new[] {FileType.Xero};
        public override string GetDetailsAfterSync() {
            return "Xero";
        }
        protected override void Process(IConnection connection) {
            throw new NotImplementedException("Not used for this implementation");
        }
    }
}
