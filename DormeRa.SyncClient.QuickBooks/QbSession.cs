/*
 * Wraps one processor session ticket and forwards qbXML request strings through it. The first
 * request an instance sends is copied to a fixed file in a per-user settings folder. When the
 * static WriteQbxmlToDisk switch is on and GetCurrentCompanyFilename has cached a name,
 * ProcessRequest also saves each numbered request and response as XML in a per-company folder.
 * Dispose ends the session under a lock shared by all instances and clears the ticket, which makes
 * IsConnected false.
 */
using System;
using System.IO;
using System.Xml.Linq;
using MelreNex.CyleBex.Shared.SharedUtility;

namespace DormeRa.SyncClient.QuickBooks
{
    public class QbSession : IDisposable
    {
        /// <summary>
        /// Counts requests sent through this instance, so the first call sees 0 in ProcessRequest
        /// and 1 in WriteRequestAndResponse.
        /// </summary>
        private int _queryCount;
        /// <summary>
        /// Holds the cached UNC form of the company path; while it is empty, no request or response
        /// files are written.
        /// </summary>
        private string _currentCompanyFilename;
        private readonly IRequestProcessor4 _requestProcessor;
        /// <summary>
        /// Passed to every processor call; Dispose sets it to null.
        /// </summary>
        private string _ticket;

        private static string SettingsFolder
        {
            get
            {
                // Creates the folder on demand, so the write to SyncResponseFile finds its folder.
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Weltebex", "DorraNex");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                return folder;
            }
        }

        /// <summary>
        /// Computed once when the type initializes, so the settings folder is created then, not
        /// before each write.
        /// </summary>
        private static readonly string SyncResponseFile = Path.Combine(SettingsFolder, "LastResponse");

        /// <summary>
        /// Static, so Dispose calls on different instances run one at a time.
        /// </summary>
        private static readonly object LockingObject = new object();

        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so setting it affects every session in the process.
        /// </summary>
        public static bool WriteQbxmlToDisk { get; set; }

        //Used for testing with 3rd party frameworks
        protected QbSession() {}

        internal QbSession(IRequestProcessor4 rp, string ticket)
        {
            Logger.Trace("Created: Ticket={0}", ticket);

            if (rp == null) throw new ArgumentNullException("rp");
            if (ticket == null) throw new ArgumentNullException("ticket");

            _requestProcessor = rp;
            _ticket = ticket;
        }

        public bool IsConnected { get { return _ticket != null; } }

        public virtual string ProcessRequest(string request)
        {
            // If the processor throws here, neither the first-request file nor the counter
            // changes.
            string response = _requestProcessor.ProcessRequest(_ticket, request);

            // Each instance writes this file on its first request, overwriting whatever an earlier
            // session left there.
            if (_queryCount == 0)
            {
                File.WriteAllText(SyncResponseFile, "Request:" + Environment.NewLine + request);
            }
            // Incremented before the dump, so the first pair is saved as "1 - request.xml" and "1
            // - response.xml".
            _queryCount++;

            WriteRequestAndResponse(request, response);

            return response;
        }

        private void WriteRequestAndResponse(string request, string response)
        {
            if (!WriteQbxmlToDisk ||
                string.IsNullOrWhiteSpace(_currentCompanyFilename))
            {
                return;
            };

            // Example: a cached path ending in \Books.qbw gives the folder name Books.
            var qbFilename = Path.GetFileNameWithoutExtension(_currentCompanyFilename);
            if (string.IsNullOrWhiteSpace(qbFilename))
            {
                return;
            }

            var qbxmlFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Weltebex", "QBXML");
            if (!Directory.Exists(qbxmlFolder))
            {
                Directory.CreateDirectory(qbxmlFolder);
            }

            var qbFileFolder = Path.Combine(qbxmlFolder, qbFilename);

            // On an instance's first request, deletes files left in the company folder by an
            // earlier session, so the numbering starts fresh.
            if (_queryCount == 1 && Directory.Exists(qbFileFolder))
            {
                foreach (var file in DirectoryScan.GetFiles(qbFileFolder))
                {
                    File.Delete(file);
                }
            }

            if (!Directory.Exists(qbFileFolder))
            {
                Directory.CreateDirectory(qbFileFolder);
            }

            // Parsing throws on a request or response that is not well-formed XML; by then the
            // processor call has succeeded and the counter has advanced.
            XDocument.Parse(request).Save(Path.Combine(qbFileFolder, string.Format("{0} - request.xml", _queryCount)));
            XDocument.Parse(response).Save(Path.Combine(qbFileFolder, string.Format("{0} - response.xml", _queryCount)));
        }

        /// <summary>
        /// echos the current path of the qb company file.
        /// </summary>
        public string GetCurrentCompanyFilename()
        {
            // Returns the cached value, so later calls do not query the processor again.
            if (!string.IsNullOrEmpty(_currentCompanyFilename)) return _currentCompanyFilename;

            Logger.Trace("GetCurrentCompanyFilename()");
            _currentCompanyFilename = _requestProcessor.GetCurrentCompanyFileName(_ticket);
            Logger.Trace("  Returned: {0}", _currentCompanyFilename);

            _currentCompanyFilename = UncPath.Get(_currentCompanyFilename);
            Logger.Trace("  Unc: {0}", _currentCompanyFilename);

            return _currentCompanyFilename;
        }

        public void Dispose()
        {
            lock (LockingObject)
            {
                // A second Dispose returns at once here, because the ticket is already null.
                if (_ticket == null) return;

                Logger.Trace("Disposed, Ticket={0}", _ticket);
                try
                {
                    _requestProcessor.EndSession(_ticket);
                }
                finally
                {
                    // Cleared in finally, so even if EndSession throws, the session counts as
                    // disconnected and a later Dispose does not retry.
                    _ticket = null;
                }
            }
        }
    }
}
