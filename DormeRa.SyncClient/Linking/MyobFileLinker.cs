/*
 * Links a location to an AccountRight file in two steps. After the server link it saves the
 * driver, credentials, file path, location and server-issued file id through MyobLinkPersister.
 * GetConnection later reads that record back by LocationId to build a MyobConnection.
 * BeforeServerLink makes no checks and lets linking go ahead.
 */
using System.Security;
using NLog;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.MYOB.Connection;
using DormeRa.SyncClient.MYOB.Models;
using DormeRa.SyncClient.MYOB.Utility;

namespace DormeRa.SyncClient.Linking
{
    public class MyobFileLinker : IClientSideFileLinker
    {
        private readonly string _driver;
        private readonly string _myobUsername;
        private readonly SecureString _myobPassword;
        private readonly Logger _logger;

        public FileType FileType
        {
            get { return FileType.AccountRight; }
        }

        public int LocationId { get; set; }

        public string FilePath { get; set; }

        public FileId FileId { get; private set; }

        private MyobFileLinker()
        {
            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Chains to the private constructor so every instance has its logger; the SecureString
        /// reference is kept as given and later goes into the saved link unchanged.
        /// </summary>
        public MyobFileLinker(string driver, string myobUsername, SecureString myobPassword) : this()
        {
            _driver = driver;
            _myobUsername = myobUsername;
            _myobPassword = myobPassword;
        }

        public bool BeforeServerLink(out string abortMessage)
        {
            _logger.Trace("BeforeServerLink()");

            abortMessage = "";

            return true;
        }

        public void AfterServerLink(FileId fileId)
        {
            _logger.Trace("AfterServerLink()");

            var persister = new MyobLinkPersister();
            // FilePath and LocationId are read from the properties at this point, so callers must
            // set them before the server link completes.
            var model = new MyobLink
            {
                Driver = _driver,
                FileId = fileId,
                FilePath = FilePath,
                LocationId = LocationId,
                MyobUsername = _myobUsername,
                MyobPassword = _myobPassword
            };
            persister.CreateOrUpdate(model);
        }

        public IConnection GetConnection()
        {
            var persister = new MyobLinkPersister();
            // This reads the link that AfterServerLink saved, so LocationId must match the value
            // used then.
            var model = persister.GetForLocation(LocationId);
            var connection = new MyobConnection(model);
            return connection;
        }

        public void Dispose()
        {
            _logger.Trace("Dispose()");
        }
    }
}
