/*
 * Links a local accounting file to a location on the sync service. Each public entry point builds
 * a client-side linker and passes it to Start, which runs the linker's local pre-check and then
 * opens a service channel asynchronously, handing the linker along as state. ChannelOpenend
 * receives the channel and the linker. It retries LinkInternal under both syncer lock objects
 * until it gets a file id, then finishes the linker, optionally starts a sync and raises
 * LinkComplete. Failures are reported through LinkError instead of reaching the caller. InProgress
 * is set at the start and cleared on Start's failure paths or in the callback's finally block.
 */
using System;
using System.Security;
using System.Threading;
using AutoMapper;
using JetBrains.Annotations;
using NLog;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.ServiceConnection;
using QvcnClient = DormeRa.SyncClient.ServiceConnection.CustomChannelFactory<DormeRa.SyncService.Shared.Contract.IContributorService>;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.Linking.QuickbooksAsFolder;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncService.Shared.Contract;

namespace DormeRa.SyncClient.Linking
{
    internal static class FileLinker
    {
        // ReSharper disable once NotNullMemberIsNotInitialized
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so this one flag covers every link started through the class.
        /// </summary>
        private static bool _inProgress;

        public static bool InProgress
        {
            get { return _inProgress; }
            private set
            {
                // Logs both the old and new value so each change of state shows in the trace.
                Logger.Trace($"InProgress: was {_inProgress}, now {value}");
                _inProgress = value;
            }
        }

        /// <summary>
        /// Raised once the server has accepted the link and the linker's AfterServerLink has run;
        /// fileId is the Id the server returned.
        /// </summary>
        public delegate void LinkCompleteHandler(int locationId, int fileId, string filename, FileType fileType);        
        public static event LinkCompleteHandler LinkComplete;

        /// <summary>
        /// Raised when the pre-check fails, when a public entry point catches an exception, and for
        /// any exception inside the channel callback.
        /// </summary>
        public delegate void LinkErrorHandler(int locationId, Exception exception);
        public static event LinkErrorHandler LinkError;

        /// <summary>
        /// Errors are not rethrown; they are logged and passed to LinkError with the same
        /// locationId.
        /// </summary>
        public static void LinkQuickbooksFileTo( int locationId, string qbwFile, string weltebexUsername, SecureString weltebexPassword )
        {
            try
            {
                Logger.Trace($"LinkQuickbooksFileTo({locationId}, {qbwFile}, ...)");
                Start(new QuickbooksFileLinker(), locationId, qbwFile, weltebexUsername, weltebexPassword);
            }
            catch (Exception ex)
            {
                Logger.ErrorException("LinkQuickbooksFileTo()", ex);
                OnLinkError(locationId, ex);
            }
        }

        public static void LinkQuickbooksFolderTo(int locationId, string locationName, string qbwSource, double multiplier, string weltebexUsername, SecureString weltebexPassword)
        {
            try
            {
                Logger.Trace($"LinkQuickbooksFolderTo({locationId}, {locationName}, ...)");
                Start(new QuickbooksAsFolderLinker(qbwSource, locationName, multiplier), locationId, qbwSource, weltebexUsername, weltebexPassword);
            }
            catch(Exception ex)
            {
                Logger.ErrorException("LinkQuickbooksFileTo()", ex);
                OnLinkError(locationId, ex);                
            }
        }

        /// <summary>
        /// The MYOB driver and credentials go to the linker, while the weltebex credentials open
        /// the service channel.
        /// </summary>
        public static void LinkMyobFileTo(int locationId, string myobFile, string driver, string weltebexUsername, SecureString weltebexPassword, string myobUsername, SecureString myobPassword)
        {
            try
            {
                Logger.Trace($"LinkMyobFileTo({locationId}, {myobFile}, ...)");
                Start(new MyobFileLinker(driver, myobUsername, myobPassword), locationId, myobFile, weltebexUsername, weltebexPassword);
            }
            catch (Exception ex)
            {
                Logger.ErrorException("LinkMyobFileTo()", ex);
                OnLinkError(locationId, ex);
            }
        }

        /// <summary>
        /// Until BeginOpen is called, Start owns the linker and disposes it on every failure. After
        /// that, the callback receives the linker as state and disposes it in its finally block.
        /// </summary>
        private static void Start(IClientSideFileLinker clientSideFileLinker, int locationId, string filePath, string weltebexUsername, SecureString weltebexPassword)
        {
            try
            {
                Logger.Trace($"Start({clientSideFileLinker}, {locationId}, {filePath}, {weltebexUsername}, ...)");
                InProgress = true;
                // The location and path are set on the linker before its pre-check runs, and the
                // callback reads them back from it.
                clientSideFileLinker.LocationId = locationId;
                clientSideFileLinker.FilePath = filePath;

                string error;

                // If the pre-check fails, its out message becomes the text of the exception sent
                // to LinkError, and no channel is opened.
                if (!clientSideFileLinker.BeforeServerLink(out error))
                {
                    clientSideFileLinker.Dispose();
                    InProgress = false;
                    OnLinkError(locationId, new Exception(error));
                    return;
                }

                // Returns before the link is made; the rest happens in ChannelOpenend.
                QvcnClient.BeginOpen(ChannelOpenend, weltebexUsername, weltebexPassword, clientSideFileLinker);
            }
            catch
            {
                clientSideFileLinker.Dispose();
                InProgress = false;
                throw;
            }
        }

        private static void ChannelOpenend(ChannelMetadata<IContributorService> metadata, IClientSideFileLinker clientFileLinker)
        {
            try
            {
                FileId fileId;
                // LinkInternal returns null while a sync runs, after sleeping 200 ms. The locks
                // are released between attempts, and the loop keeps retrying until a non-null id
                // comes back.
                do
                {
                    Logger.Trace("Locking objects");
                    // Both syncer lock objects are held, bulk first and then single, across the
                    // busy check and the server call.
                    lock (BulkFileSyncer.LockingObject)
                    {
                        lock (FileSyncer.LockingObject)
                        {
                            Logger.Trace("Locking complete");

                            fileId = LinkInternal(metadata, clientFileLinker);
                        }
                    }
                } while (fileId == null);

                // The linker is given the id returned by the server, not the one it started with.
                clientFileLinker.AfterServerLink(fileId);

                // Both settings must be true for a sync to start after linking.
                if (SyncClientSettings.Instance.SyncAfterLink && SyncClientSettings.Instance.EnableSyncing)
                {
                    SyncAfterLink(clientFileLinker);
                }

                OnLinkComplete(clientFileLinker.LocationId, fileId.Id, clientFileLinker.FilePath, clientFileLinker.FileType);                
                WeltebexLoginControl.UpdateLocationsFromServer();
            }
            catch (Exception ex)
            {
                // Catches failures from the server call, from AfterServerLink and from raising
                // LinkComplete. Errors inside SyncAfterLink are already handled there.
                OnLinkError(clientFileLinker.LocationId, ex);
            }
            finally
            {
                // Runs on both success and failure: disposes the linker, closes the channel
                // factory, and clears InProgress last.
                clientFileLinker.Dispose();
                metadata.ChannelFactory.SafeClose();
                InProgress = false;
            }
        }

        /// <summary>
        /// Exceptions here are only logged, so a link whose follow-up sync fails is still reported
        /// as complete.
        /// </summary>
        private static void SyncAfterLink([NotNull] IClientSideFileLinker clientFileLinker)
        {
            Logger.Trace("SyncAfterLink({0})", clientFileLinker);

            try
            {
                var connection = clientFileLinker.GetConnection();

                // A null connection from the linker means no sync is started.
                if (connection != null)
                {
                    Logger.Trace("Starting sync after link");
                    FileSyncer.Start(true, connection);
                }
                else
                {
                    Logger.Trace("No connection obtained from clientFilterLinker.GetConnection(): not syncing after link");
                }
            }
            catch(Exception ex)
            {
                Logger.ErrorException("Unable to sync after link", ex);
            }
        }

        /// <summary>
        /// Builds the model sent to the server. A linker with no FileId is treated as new: it gets
        /// Id 0, a fresh Guid and a SyncKey made from the file path. An existing FileId is mapped
        /// across and keeps its own Guid and SyncKey.
        /// </summary>
        private static FileId LinkInternal(ChannelMetadata<IContributorService> metadata, IClientSideFileLinker clientSideFileLinker)
        {
            // Returns null so the caller's loop waits and tries again.
            if (FileSyncer.InProgress || BulkFileSyncer.InProgress)
            {
                Logger.Trace("Syncing in progress, waiting");
                Thread.Sleep(TimeSpan.FromMilliseconds(200d));
                return null;
            }

            var isNew = clientSideFileLinker.FileId == null;
            var fileIdModel = isNew ? new FileIdModel { Id = 0 } : Mapper.Map<FileId, FileIdModel>(clientSideFileLinker.FileId);
            fileIdModel.Guid = isNew ? FileIdUtility.GenerateGuid() : clientSideFileLinker.FileId.Guid;
            fileIdModel.SyncKey = isNew ? FileIdUtility.GenerateSyncKey(clientSideFileLinker.FilePath) : clientSideFileLinker.FileId.SyncKey;

            // Map back the link results
            return Mapper.Map<FileIdModel, FileId>(metadata.Channel.LinkFileToLocation(clientSideFileLinker.LocationId, clientSideFileLinker.FilePath, fileIdModel, clientSideFileLinker.FileType.Value));
        }

        private static void OnLinkComplete(int locationId, int fileId, string filename, FileType fileType)
        {
            // With no subscribers, nothing is raised.
            LinkComplete?.Invoke(locationId, fileId, filename, fileType);
        }

        private static void OnLinkError(int locationId, Exception exception)
        {
            LinkError?.Invoke(locationId, exception);
        }
    }
}
