using System;
using NLog;

namespace DormeRa.SyncClient.QuickBooks
{
    /// <summary>
    /// Process-wide single connection; all access to the instance and its session goes through
    /// LockingObject.
    /// </summary>
    public class QbConnection : IDisposable
    {
        private static QbConnection _instance;
        private static readonly object LockingObject;

        private Logger _logger;
        private QbSession _currentSession;

        public IRequestProcessor4 RequestProcessor { get; private set; }

        public bool IsConnected { get; private set; }

        private QbConnection()
        {
            // private to limit messing with singleton
        }

        static QbConnection()
        {
            LockingObject = new object();
            // Closes the connection when the process exits, so a session still open is ended then.
            AppDomain.CurrentDomain.ProcessExit += CurrentDomainOnProcessExit;
        }

        /// <summary>
        /// Gets the instance of the QbXmlRPConnector that we will use for all interactions with QuickBooks.
        /// </summary>
        /// <returns></returns>
        public static QbConnection GetConnection(Logger logger, bool forceDialog, QBXMLRPConnectionType connectionType = QBXMLRPConnectionType.localQBD)
        {
            lock (LockingObject)
            {
                // The passed logger only supplies its name; the stored logger gets a
                // ":QbConnection" suffix.
                logger = LogManager.GetLogger($"{logger.Name}:QbConnection");
                logger.Trace($"GetConnection({forceDialog}, {connectionType})");

                // If we haven't done so, initalize a connection to QuickBooks.
                if (_instance == null)
                {
                    logger.Trace("Creating new instance");
                    // The instance is kept, and marked connected, only once OpenConnection2 has
                    // run, so an exception before that leaves _instance null for the next call.
                    var connection = new QbConnection
                    {
                        _logger = logger,
                        RequestProcessor = QBXMLObjectFactory.CreateRequestProcessor()
                    };
                    connection.SetConnectionDefaults(forceDialog);

                    // Later calls return this same instance, and their forceDialog and
                    // connectionType arguments are ignored.
                    connection.RequestProcessor.OpenConnection2("DorraNex", "Weltebex Sync", connectionType);
                    connection.IsConnected = true;
                    _instance = connection;
                }
                else
                {
                    logger.Trace("Not creating new instance");
                }

                return _instance;
            }
        }

        private static void CurrentDomainOnProcessExit(object sender, EventArgs eventArgs)
        {
            CloseConnection();
        }

        /// <summary>
        /// Sets the defaults to be used for this instance
        /// </summary>
        private void SetConnectionDefaults(bool forceDialog)
        {
            var authPrefs = (IAuthPreferences2)RequestProcessor.AuthPreferences;

            if (forceDialog)
                authPrefs.PutAuthFlags((int)(AuthFlags.ForceAuthDialog | AuthFlags.SupportQBSimpleStart | AuthFlags.SupportQBPro | AuthFlags.SupportQBPremier | AuthFlags.SupportQBEnterprise));
            else
                authPrefs.PutAuthFlags((int)(AuthFlags.SupportQBSimpleStart | AuthFlags.SupportQBPro | AuthFlags.SupportQBPremier | AuthFlags.SupportQBEnterprise));

            authPrefs.PutIsReadOnly(false);

            authPrefs.PutPersonalDataPref(QBXMLRPPersonalDataPrefType.pdpOptional);
            authPrefs.PutUnattendedModePref(QBXMLRPUnattendedModePrefType.umpRequired);
        }

        /// <summary>
        /// Begin a QuickBooks session.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="fileMode">The file mode.</param>
        /// <returns>The session opened with the obtained ticket</returns>
        public QbSession BeginSession(string fileName, QBFileMode fileMode)
        {
            lock (LockingObject)
            {
                // Only one open session per connection; a session that has gone disconnected may
                // be replaced.
                if (_currentSession != null && _currentSession.IsConnected)
                {
                    throw new Exception("Unable to begin a session when one is already opened.");
                }

                try
                {
                    _logger.Trace($"BeginSession({fileName}, {fileMode})");
                    if (!Environment.UserInteractive)
                    {
                        // Without an interactive user the file is always opened single-user,
                        // whatever mode was requested.
                        fileMode = QBFileMode.qbFileOpenSingleUser;
                        _logger.Trace("UserInteractive false, changing file mode to " + fileMode);
                    }

                    var ticket = RequestProcessor.BeginSession(fileName, fileMode);
                    _logger.Trace("Obtained ticket: " + ticket);

                    _currentSession = new QbSession(RequestProcessor, ticket);
                    return _currentSession;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error getting session, you may have the sync client opened by a different user than QB: ");
                    _currentSession = null;
                    // A failed session start also disposes the shared connection, so the next
                    // GetConnection creates a fresh one.
                    CloseConnection();
                    throw;
                }
            }
        }

        /// <summary>
        /// Ends a QuickBooks session (if open) and closes the connection.
        /// </summary>
        public void Dispose()
        {
            lock (LockingObject)
            {
                _logger.Trace("Dispose()");
                if (_currentSession != null)
                {
                    _currentSession.Dispose();
                    _currentSession = null;
                }

                try
                {
                    // Failures on close are swallowed so the singleton is always reset below.
                    RequestProcessor.CloseConnection();
                }
                catch
                {
                    // ignored
                }

                IsConnected = false;
                _instance = null;
            }
        }

        /// <summary>
        /// Closes the connection to QuickBooks, and ends the QuickBooks session first, if necessary.
        /// </summary>
        public static void CloseConnection()
        {
            // _instance is read under the lock, so a concurrent close cannot null it in between.
            lock (LockingObject)
            {
                if (_instance != null)
                {
                    _instance.Dispose();
                }
            }

        }
    }
}
