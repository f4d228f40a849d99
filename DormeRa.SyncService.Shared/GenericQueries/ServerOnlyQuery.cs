/*
 * Abstract base for queries handled only on the server. They accept every FileType except
 * ManualEntry, report no details after a sync, and refuse to process data from a connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncService.Shared.GenericQueries
{
    public abstract class ServerOnlyQuery : Query
    {
        private static readonly IList<FileType> FileTypes;

        /// <summary>
        /// Runs once per process, so every subclass shares the filtered array.
        /// </summary>
        static ServerOnlyQuery()
        {
            FileTypes = MelreNex.CyleBex.Shared.Enumeration.Enumeration.GetAll<FileType>()
                                   .Except(new[] {FileType.ManualEntry})
                                   .ToArray();
        }

        public override IList<FileType> ValidFileTypes => FileTypes;

        public override bool ServerOnly => true;

        public override string GetDetailsAfterSync() => null;

        protected override void Process(IConnection connection)
        {
            throw new NotImplementedException("ServerOnlyQuery does not process data from a connection");
        }
    }
}
