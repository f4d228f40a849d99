/*
 * Links a location to the company file open in the local QuickBooks desktop application.
 * BeforeServerLink opens a connection, reads the file id stored in that company file and keeps the
 * connection for AfterServerLink. AfterServerLink writes the server's file id back only when it
 * differs. Each session checks that the open company file matches FilePath, or records its name
 * when FilePath is unset.
 */
using NLog;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.QuickBooks;

namespace DormeRa.SyncClient.Linking
{
    internal class QuickbooksFileLinker : IClientSideFileLinker
    {
        public FileType FileType
        {
            get { return FileType.Quickbooks; }
        }

        public int LocationId { get; set; }

        public string FilePath { get; set; }

        public FileId FileId { get; private set; }

        private QbConnection _qbConnection;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public IConnection GetConnection()
        {
            // This connection is built from null, not from the QbConnection opened during linking.
            return new QbIConnection(null);
        }

        public bool BeforeServerLink(out string abortMessage)
        {
            abortMessage = string.Empty;

            // AfterServerLink uses this connection through GetSession, so BeforeServerLink must
            // run first.
            _qbConnection = QbConnection.GetConnection(Logger, false, QBXMLRPConnectionType.localQBD);
            using (var session = GetSession())
            {
                var fileIdProvider = new FileIdProvider(session);
                FileId = fileIdProvider.GetCurrentFileId();
            }

            return true;
        }

        public void AfterServerLink(FileId fileId)
        {
            // FileId here is the value read before linking; if it already equals the server's id,
            // the company file needs no write.
            if (FileId == fileId)
            {
                //no change to File Id in QuickBooks file
                return;
            }

            using (var session = GetSession())
            {
                new FileIdProvider(session).PlaceFileId(fileId);
            }
        }

        private QbSession GetSession()
        {
            var session = _qbConnection.BeginSession(null, QBFileMode.qbFileOpenDoNotCare);
            var companyFileName = session.GetCurrentCompanyFilename();
            // A null FilePath accepts whatever file is open; otherwise the names are compared
            // ignoring case, and a mismatch stops the link.
            if (FilePath != null && !string.Equals(companyFileName, FilePath, System.StringComparison.OrdinalIgnoreCase))
            {
                throw new System.Exception(string.Format("File opened in QuickBooks does not match expected: {0} ! {1}", companyFileName, FilePath));
            }
            FilePath = companyFileName;
            return session;
        }

        public void Dispose()
        {
            // Errors from disposing the QuickBooks connection are swallowed, and the field is
            // cleared either way, so a second Dispose does nothing.
            try
            {
                if (_qbConnection != null)
                {
                    _qbConnection.Dispose();
                }
                _qbConnection = null;
            }
            catch
            {
                _qbConnection = null;
            }
        }
    }
}
