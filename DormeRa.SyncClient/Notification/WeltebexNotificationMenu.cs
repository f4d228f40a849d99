/*
 * Builds the tray context menu and keeps its Sync Now item in step with sync events and the
 * EnableSyncing setting. Items are appended in order, and the first one is marked as the default,
 * which the tray icon uses for double-clicks. The trailing debug items are shown only when Shift
 * or Ctrl is held at the moment the menu pops up. During a sync, the Sync Now item is disabled and
 * its caption shows the file name. The original caption is kept in Tag and restored when the sync
 * completes.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using JetBrains.Annotations;
using DormeRa.SyncClient.AutoUpdate;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.Syncing;
using MelreNex.CyleBex.Shared.SharedUtility;
using System.IO;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DormeRa.SyncClient.Notification
{
    internal class WeltebexNotificationMenu : ContextMenu
    {
        private readonly MenuItem _syncNowMenuItem;
        private readonly SyncClientContext _syncClientContext;
        /// <summary>
        /// The debug items whose visibility the Popup handler switches.
        /// </summary>
        private readonly IList<MenuItem> _debugMenuItems = new List<MenuItem>();

        private bool DebugEnabled
        {
            get { return _syncClientContext.DebugEnabled; }
            set { _syncClientContext.DebugEnabled = value; }
        }

        [NotNull]
        public MenuItem DefaultMenuItem
        {
            // First throws if no item is marked default. The constructor marks "Open Sync Client"
            // as the default, so this returns that item.
            get { return MenuItems.Cast<MenuItem>().First(x => x.DefaultItem); }
        }

        public WeltebexNotificationMenu( SyncClientContext syncClientContext )
        {
            _syncClientContext = syncClientContext;

            // Post-increment gives the items Index values 0, 1, 2 and so on, in the order they are
            // added.
            var menuCount = 0;

            AddContextMenuItem( menuCount++, "&Open Sync Client", _syncClientContext.ShowForm, true );
            _syncNowMenuItem = AddContextMenuItem( menuCount++, "&Sync Now", SyncNow );
            AddContextMenuItem( menuCount ++, "S&ettings", DisplaySettings );
            AddContextMenuItem( menuCount ++, "&Visit DormeRa", () => System.Diagnostics.Process.Start("https://web.example/"));
            AddContextMenuItem( menuCount ++, "&Help", DisplayHelpPage );
            AddContextMenuItem( menuCount ++, "&Exit", _syncClientContext.ExitThread );
            
            // A WinForms MenuItem whose text is "-" is drawn as a separator.
            _debugMenuItems.Add( AddContextMenuItem( menuCount ++, "-", () => { } ) );
            _debugMenuItems.Add( AddContextMenuItem( menuCount ++, " --- DEBUG ITEMS --- ", () => { } ) );
            _debugMenuItems.Add( AddContextMenuItem( menuCount ++, "Toggle debug status messages", () => DebugEnabled = !DebugEnabled ) );
            _debugMenuItems.Add( AddContextMenuItem( menuCount ++, "Force download/install update", () => VersionCheck.CheckAndDownload(null, true)) );

            // Checked each time the menu opens, so the keys held at that moment decide whether the
            // debug items appear.
            Popup += ( sender, args ) =>
                {
                    var showDebug = (Control.ModifierKeys & Keys.Shift) == Keys.Shift
                                 || (Control.ModifierKeys & Keys.Control) == Keys.Control;

                    foreach (var debugItem in _debugMenuItems)
                    {
                        debugItem.Visible = showDebug;
                    }
                };

            // Tag keeps the original caption so SyncComplete can restore it after
            // QbConnectionObtained has replaced it.
            _syncNowMenuItem.Tag = _syncNowMenuItem.Text;

            FileSyncer.SyncStarting += () =>
                                           {
                                               _syncNowMenuItem.Enabled = false;
                                           };
            // Shows the file name without folder or extension, e.g. "C:\Data\Shop.qbw" becomes
            // "Syncing Shop".
            FileSyncer.QbConnectionObtained += (args) =>
                                               _syncNowMenuItem.Text = string.Format("Syncing {0}", Path.GetFileNameWithoutExtension(args.FilePath));

            FileSyncer.SyncComplete += args =>
                                           {
                                               // After a sync, the item is re-enabled only if
                                               // syncing is still enabled.
                                               _syncNowMenuItem.Enabled = SyncClientSettings.Instance.EnableSyncing;
                                               _syncNowMenuItem.Text = (string)_syncNowMenuItem.Tag;
                                           };

            // Sets the starting state; later changes come from the sync events and the settings
            // handler.
            _syncNowMenuItem.Enabled = SyncClientSettings.Instance.EnableSyncing;
            SyncClientSettings.Instance.PropertyChanged += InstanceOnPropertyChanged;
        }

        private void InstanceOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The name comes from an expression rather than a literal, so it follows a rename of
            // the property.
            var enableSyncingProperty = ReflectionUtil.GetPropertyName<SyncClientSettings>(x => x.EnableSyncing);

            if (String.Equals(propertyChangedEventArgs.PropertyName, enableSyncingProperty))
            {
                // Stays disabled while a sync is running, even when syncing has just been enabled.
                _syncNowMenuItem.Enabled = SyncClientSettings.Instance.EnableSyncing && !FileSyncer.InProgress;
            }
        }

        private MenuItem AddContextMenuItem( int index, string text, Action eventHandler, bool @default = false)
        {
            var menuItem = new MenuItem
                {
                    Index = index,
                    Text = text,
                    DefaultItem = @default
                };

            menuItem.Click += ( sender, args ) => eventHandler();

            return AddContextMenuItem( menuItem );
        }

        /// <summary>
        /// Appends the item to the end of the menu and returns it, so callers can keep a reference.
        /// </summary>
        private MenuItem AddContextMenuItem( MenuItem menuItem )
        {
            MenuItems.Add( menuItem );

            return menuItem;
        }

        /// <summary>
        /// Ignored if a sync is already running.
        /// </summary>
        private static void SyncNow()
        {
            if( !FileSyncer.InProgress)
                FileSyncer.Start(true, new QbIConnection(null));
        }

        public static void DisplaySettings()
        {
            // Shown modally and disposed once it closes.
            using ( var settingsForm = new SyncSettingsView() )
            {
                settingsForm.ShowDialog();
            }
        }

        public static void DisplayHelpPage()
        {
            // Opens the value of the SyncSupportTopics app setting through the shell.
            System.Diagnostics.Process.Start(System.Configuration.ConfigurationManager.AppSettings["SyncSupportTopics"]);
        }
    }
}
