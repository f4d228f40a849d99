using System.Collections.Generic;
using System.Runtime.Serialization;
using MediatR;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;
using System;

namespace DormeRa.SyncService.Shared.QBO.Queries
{
    /// <summary>
    /// This entity holds all of the requests and responses to/from the connector
    /// </summary>
    [DataContract]
    public abstract class QBOQuery : Query, IPerformMultipleClientRequests, IRequest
    {
        /// <summary>
        /// This tells us to process this by the scheduled processing job
        /// </summary>
        public override bool ProcessByScheduler => true;

        /// <summary>
        /// Requests are carried through the connector rather than run here, so calling this always
        /// throws.
        /// </summary>
        protected override void Process(IConnection connection)
        {
            throw new NotImplementedException("Not used for this implementation");
        }

        /// <summary>
        /// Both the plain and by-class ledger file types accept these queries; a new array is built
        /// on each read.
        /// </summary>
        public override IList<FileType> ValidFileTypes => new[]
        {
            FileType.QBO,
            FileType.QBOByClass
        };

        public override string GetDetailsAfterSync()
        {
            return $"QuickBooks Online (or) QuickBooks Online (By Class)";
        }

        /// <summary>
        /// Timing data paired by index with QuickbooksTimesInfo, so both lists should stay the same
        /// length.
        /// </summary>
        [DataMember(Order = 1)]
        public IList<TimeSpan> QuickbooksTimes { get; set; }

        [DataMember(Order = 2)]
        public IList<string> QuickbooksTimesInfo { get; set; }

        public string GetQuickbooksTimesInfo() => QuickbooksTimesInfo == null ? null : string.Join(", ", QuickbooksTimesInfo);
    }
}
