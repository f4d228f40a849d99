/*
 * Maps sync and link events to one of four icons and republishes the chosen icon through the
 * IconChange event. The static constructor loads the icon resources and subscribes to
 * BulkFileSyncer, FileSyncer and FileLinker events. Subscribing to IconChange touches the class,
 * so these hookups are in place before the listener's handler is attached. Sync and bulk-sync
 * starts show Syncing, connection and link errors show Error, and a completed link shows Standard.
 * Completed syncs go through ChangeIcon to pick the icon from their status.
 */
using System.Drawing;
using DormeRa.SyncClient.Linking;
using DormeRa.SyncClient.Syncing;

namespace DormeRa.SyncClient.Content
{
    internal static class WeltebexIcon
    {
        static WeltebexIcon()
        {
            Standard = Resource.Icon("weltebex-icon-idle.ico");
            Syncing = Resource.Icon("weltebex-icon-syncing.ico");
            Error = Resource.Icon("weltebex-icon-error.ico");
            Warning = Resource.Icon("weltebex-icon-filenotfound.ico");

            BulkFileSyncer.BulkSyncStarted += x =>
            {
                OnIconChange(Syncing);
            };

            BulkFileSyncer.BulkSyncComplete += BulkFileSyncerOnBulkSyncComplete;

            FileSyncer.SyncStarting += () =>
            {
                OnIconChange(Syncing);
            };

            FileSyncer.SyncComplete += FileSyncerOnSyncComplete;
            FileSyncer.WeltebexConnectionError += x => OnIconChange(Error);

            FileLinker.LinkError += (x, y) => OnIconChange(Error);
            FileLinker.LinkComplete += (id, fileId, filename, fileType) => OnIconChange(Standard);
        }

        public static Icon Standard { get; private set; }
        public static Icon Syncing { get; private set; }
        public static Icon Error { get; private set; }
        public static Icon Warning { get; private set; }

        private static void FileSyncerOnSyncComplete(SyncEventArgs args)
        {
            // A single file finishing inside a bulk run keeps the syncing icon, so the bulk run's
            // completion status decides the final icon.
            if (BulkFileSyncer.InProgress)
            {
                OnIconChange(Syncing);
                return;
            }

            ChangeIcon(args.Status);
        }

        private static void BulkFileSyncerOnBulkSyncComplete(Status status, string message)
        {
            ChangeIcon(status);
        }

        /// <summary>
        /// Warn selects Warning and Error selects Error. Any other status, including success, falls
        /// back to Standard.
        /// </summary>
        private static void ChangeIcon(Status status)
        {
            if (status == Status.Warn)
            {
                OnIconChange(Warning);
                return;
            }

            if (status == Status.Error)
            {
                OnIconChange(Error);
                return;
            }

            OnIconChange(Standard);
        }

        public delegate void IconChangeHandler(Icon icon);

        /// <summary>
        /// Occurs when weltebex's icon changes
        /// </summary>
        public static event IconChangeHandler IconChange;

        private static void OnIconChange(Icon icon)
        {
            // With no subscribers the null-conditional skips the call, so icon changes raised
            // before the tray attaches are simply dropped.
            IconChange?.Invoke(icon);
        }
    }
}
