/*
 * Adapts one company file to the IConnection interface. OpenConnection gets the shared
 * QbConnection, begins a session and replaces DataSource with the company file that was actually
 * opened. The file-id methods build a fresh FileIdProvider on the current session for each call,
 * so they need OpenConnection to have run first. Dispose ends the session and then the connection.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using NLog;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncClient.QuickBooks
{
    public class QbIConnection : IConnection, IDisposable
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private QbConnection _qbConnection;
        public virtual QbSession QbSession { get; protected set; }

        /// <summary>
        /// Being connected means only that a session object exists.
        /// </summary>
        public virtual bool IsConnected => QbSession != null;

        public virtual bool CanConnect { get; private set; }

        public string DataSource { get; protected set; }

        // ReSharper disable once InconsistentNaming
        public QbIConnection(string filePath = null) // this will open the current file in QBD, if no file specified
        {
            // An empty path becomes null, and a null DataSource opens whichever company file is
            // currently open.
            DataSource = string.IsNullOrEmpty(filePath) ? null : filePath;
            // CanConnect is true with no path, or when the given path names an existing file.
            CanConnect = (DataSource == null || File.Exists(DataSource));
        }

        [CanBeNull]
        public virtual FileId GetFileId()
        {
            return new FileIdProvider(QbSession).GetCurrentFileId();
        }
        public virtual DateTimeOffset GetDataSourceModified()
        {
            // File.GetLastWriteTime returns a local DateTime, which is converted implicitly using
            // the local offset. A null DataSource makes it throw.
            return File.GetLastWriteTime(DataSource);
        }

        public virtual void OpenConnection()
        {
            // The connection is the process-wide singleton, requested without forcing the
            // authorization dialog.
            _qbConnection = QbConnection.GetConnection(Logger, false);
            QbSession = _qbConnection.BeginSession(DataSource, QBFileMode.qbFileOpenDoNotCare);
            // Replaces the requested path, or null, with the filename reported by the open
            // session.
            DataSource = QbSession.GetCurrentCompanyFilename();
        }

        public virtual void UpdateFileId(FileId fileId)
        {
            new FileIdProvider(QbSession).PlaceFileId(fileId);
        }

        public virtual void ClearFileId()
        {
            new FileIdProvider(QbSession).ClearFileId();
        }

        /// <summary>
        /// The session is disposed before the connection. QbConnection.Dispose also clears the
        /// shared instance, so a later OpenConnection creates a new one.
        /// </summary>
        public virtual void Dispose()
        {
            if (QbSession != null)
            {
                QbSession.Dispose();
                QbSession = null;
            }
            if (_qbConnection != null)
            {
                _qbConnection.Dispose();
                _qbConnection = null;
            }
        }

        public override string ToString()
        {
            return DataSource ?? ("<qbw: current file>");
        }
    }
}
