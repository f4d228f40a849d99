/*
 * When FileSyncer raises SyncRequired, shows a balloon tip through the tray icon, but only while
 * the sync form is missing or hidden. InitializeEvents(true) subscribes the handler and
 * InitializeEvents(false) removes it.
 */
using System;
using System.Windows.Forms;

using DormeRa.SyncClient.Syncing;

namespace DormeRa.SyncClient.Notification
{
    internal static class WeltebexTaskbarNotifier
    {
        /// <summary>
        /// Every tip from this class asks for 5 seconds, which is 5000 ms by the time it reaches
        /// the tray icon.
        /// </summary>
        private static readonly TimeSpan DisplayDuration = TimeSpan.FromSeconds(5);

        public static void InitializeEvents( bool listen )
        {
            if (listen)
            {
                FileSyncer.SyncRequired += FileSyncerOnSyncRequired;
            }
            else
            {
                FileSyncer.SyncRequired -= FileSyncerOnSyncRequired;
            }
        }

        private static void FileSyncerOnSyncRequired( int fileId, string filepath )
        {
            // A visible sync form suppresses the balloon.
            if(SyncClientContext.Instance.SyncClientForm == null
                || !SyncClientContext.Instance.SyncClientForm.Visible)
            {
                ShowMessage("DorraNex", "Weltebex is syncing the currently opened QuickBooks file. You may still work in QuickBooks, but during the sync your cursor may flash for 5-10 minutes (15-30 minutes if you are also syncing Classes).", ToolTipIcon.Info);
            }
        }

        internal static void ShowMessage(string title, string message, ToolTipIcon icon = ToolTipIcon.Info)
        {
            SyncClientContext.Instance.WeltebexNotifyIcon.ShowBalloonTip(DisplayDuration, title, message, icon);
        }
    }
}
