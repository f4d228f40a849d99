/*
 * Serves a location's QuickBooks data from recorded qbXML responses instead of a live company
 * file. The constructor loads the location's settings from Config once. OpenConnection starts a
 * SessionFromFolder over the subfolder named by SourceQuickbooksFile inside the QBXML folder,
 * scaled by the stored multiplier.
 */
using System;
using System.IO;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.QuickBooks;

namespace DormeRa.SyncClient.Linking.QuickbooksAsFolder
{
    internal class Connection : QbIConnection
    {
        private readonly Config.Model _config;

        /// <summary>
        /// Reading this property creates the folder when it is missing, so the path can be combined
        /// with a file name straight away.
        /// </summary>
        public static string QBXMLFolder
        {
            get
            {
                var result = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Weltebex", "QBXML");
                if (!Directory.Exists(result))
                {
                    Directory.CreateDirectory(result);
                }
                return result;
            }
        }

        public override bool IsConnected
        {
            get { return true; }
        }

        public override bool CanConnect
        {
            get { return true; }
        }

        /// <summary>
        /// Settings are read once here, so an instance does not see changes that Config saves
        /// later.
        /// </summary>
        public Connection(int locationId)
            : base(null)
        {
            _config = Config.GetConfig(locationId);
        }

        public override FileId GetFileId()
        {
            return _config.FileId;
        }

        /// <summary>
        /// Reports the current time, so the source always looks freshly modified.
        /// </summary>
        public override DateTimeOffset GetDataSourceModified()
        {
            return DateTimeOffset.Now;
        }

        public override void OpenConnection()
        {
            QbSession = new SessionFromFolder(Path.Combine(QBXMLFolder, _config.SourceQuickbooksFile), _config.Multiplier);
        }

        /// <summary>
        /// The file id comes from the config entry written by the folder linker; this connection
        /// cannot change it.
        /// </summary>
        public override void UpdateFileId(FileId fileId)
        {
            throw new NotSupportedException();
        }

        public override void Dispose()
        {
        }
    }
}
