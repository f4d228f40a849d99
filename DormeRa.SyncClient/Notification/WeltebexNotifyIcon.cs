/*
 * Creates the tray icon with the given notification menu attached, routes double-clicks to that
 * menu's default item, and shows balloon tips on request. After Dispose, the NotifyIcon property
 * is null and balloon requests are ignored.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DormeRa.SyncClient.Content;
using DormeRa.SyncClient.AutoUpdate;
using Infragistics.Win.UltraWinTabControl;
using System.Drawing.Text;
using Infragistics.Win;
using DormeRa.SyncClient.Syncing;

namespace DormeRa.SyncClient.Notification
{
    /// <summary>
    /// Wraps the tray icon and follows icon changes made anywhere through WeltebexIcon.
    /// </summary>
    internal class WeltebexNotifyIcon : IDisposable
    {
        /// <summary>
        /// Null after Dispose.
        /// </summary>
        public NotifyIcon NotifyIcon { get; private set; }

        public WeltebexNotifyIcon( WeltebexNotificationMenu notificationMenu, IContainer container )
        {
            NotifyIcon = new NotifyIcon( container )
                {
                    ContextMenu = notificationMenu,
                    Icon = WeltebexIcon.Standard,
                    Text = "DorraNex Client",
                    Visible = true
                };

            // A double-click does the same as choosing the menu's default item.
            NotifyIcon.DoubleClick += ( sender, args ) => notificationMenu.DefaultMenuItem.PerformClick();

            WeltebexIcon.IconChange += WeltebexIconOnIconChange;
        }

        private void WeltebexIconOnIconChange(Icon icon)
        {
            NotifyIcon.Icon = icon;
        }

        /// <summary>
        /// Detaches from WeltebexIcon.IconChange, so later icon changes leave the disposed wrapper alone.
        /// </summary>
        public void Dispose()
        {
            WeltebexIcon.IconChange -= WeltebexIconOnIconChange;
            if( NotifyIcon != null )
            {
                NotifyIcon.Icon = null;
                NotifyIcon.Dispose();
                // Clearing the reference makes ShowBalloonTip return early from now on.
                NotifyIcon = null;
            }
        }

        public void ShowBalloonTip(  TimeSpan duration, string tipTitle, string tipText, ToolTipIcon tipIcon )
        {
            if( NotifyIcon == null )
                return;

            // Made visible first so the balloon has a shown icon to appear from.
            NotifyIcon.Visible = true;
            NotifyIcon.BalloonTipIcon = tipIcon;
            NotifyIcon.BalloonTipTitle = tipTitle;
            NotifyIcon.BalloonTipText = tipText;
            // The duration is converted to milliseconds, e.g. 5 s becomes 5000. Convert.ToInt32
            // rounds the double and throws OverflowException outside the int range.
            NotifyIcon.ShowBalloonTip( Convert.ToInt32( duration.TotalMilliseconds ) );
        }
    }
}
