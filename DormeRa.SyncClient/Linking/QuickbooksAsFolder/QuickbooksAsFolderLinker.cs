/*
 * Links a location to a recorded QuickBooks folder rather than a live file. After the server
 * issues a file id, it merges that id, the location name, the multiplier and the source folder
 * name into the location's Config entry. GetConnection then builds a Connection that reads those
 * settings back by LocationId, so LocationId must be set before AfterServerLink and keep the same
 * value later.
 */
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.ExternalConnections;

namespace DormeRa.SyncClient.Linking.QuickbooksAsFolder
{
    internal class QuickbooksAsFolderLinker : IClientSideFileLinker
    {
        private readonly string _sourceQuickbooksFile;
        private readonly string _locationName;
        private readonly double _multiplier;

        public FileType FileType
        {
            get { return FileType.Quickbooks; }
        }

        public int LocationId { get; set; }

        /// <summary>
        /// The path is derived from the source folder name, so a source of "Sample" gives
        /// "FolderLink: Sample"; assigned values are discarded.
        /// </summary>
        public string FilePath
        {
            get { return string.Format("FolderLink: {0}", _sourceQuickbooksFile); }
            set { } //ignore
        }

        public FileId FileId { get; private set; }

        public QuickbooksAsFolderLinker(string sourceQuickbooksFile, string locationName, double multiplier)
        {
            _sourceQuickbooksFile = sourceQuickbooksFile;
            _locationName = locationName;
            _multiplier = multiplier;
        }

        public bool BeforeServerLink(out string abortMessage)
        {
            abortMessage = null;
            return true;
        }

        public void AfterServerLink(FileId fileId)
        {
            //update config here
            var model = Config.GetConfig(LocationId);
            model.FileId = fileId;
            model.Multiplier = _multiplier;
            model.LocationName = _locationName;
            model.SourceQuickbooksFile = _sourceQuickbooksFile;
            Config.Update(model);
        }

        public IConnection GetConnection()
        {
            return new Connection(LocationId);
        }

        public void Dispose()
        {
        }
    }
}
