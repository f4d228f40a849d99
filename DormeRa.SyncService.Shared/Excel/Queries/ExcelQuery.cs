/*
 * Abstract base for queries that the scheduler processes, accepting the Excel, NonFinancial and
 * WeltebexBudget file types. ValidFileTypes builds a new array each time it is read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;
using FileType = MelreNex.CyleBex.Shared.Reporting.FileType;

namespace DormeRa.SyncService.Shared.Excel.Queries
{
    /// <summary>
    ///     Any excel query is processed directly passed to the <see cref="IConnection" />
    /// </summary>
    [DataContract]
    public abstract class ExcelQuery : Query
    {
        public override bool ProcessByScheduler => true;
        public override IList<FileType> ValidFileTypes => new[]
            { FileType.Excel, FileType.NonFinancial, FileType.WeltebexBudget };

        /// <summary>
        /// Throws on every call, so any attempt to process these queries through a connection
        /// fails.
        /// </summary>
        protected override void Process(IConnection connection)
        {
            throw new System.NotImplementedException("Not used for this implementation");
        }
    }
}
