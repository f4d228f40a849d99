/*
 * Disposable connection to a data source that opens on demand, reads and updates its FileId, which
 * may be null, and reports when the source last changed.
 */
using System;
using JetBrains.Annotations;

namespace DormeRa.SyncClient.ExternalConnections
{
    public interface IConnection : IDisposable
    {
        bool IsConnected { get; }
        bool CanConnect { get; }
        string DataSource { get; }

        [CanBeNull]
        FileId GetFileId();

        DateTimeOffset GetDataSourceModified();
        void OpenConnection();
        void UpdateFileId(FileId fileId);
    }
}
