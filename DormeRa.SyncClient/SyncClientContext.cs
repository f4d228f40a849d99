/*
 * Runs the sync client as one application context that owns a hidden root window, a notification
 * menu and a tray icon, and starts idle watching and the update timer when it is built. The main
 * form is created on demand by ShowForm and released when it closes, so SyncClientForm may be null
 * at any time. Shutdown through ExitThreadCore or Dispose goes through one cleanup path that
 * closes the form, stops the file syncer and disposes the tray parts.
 */
using System;
using System.Windows.Forms;
using DormeRa.SyncClient.AutoUpdate;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared;
using SharedUtility = MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncClient.Notification;
using DormeRa.SyncClient.Syncing;
using NLog;
using System.ComponentModel;

namespace DormeRa.SyncClient
{
    /// <summary>
    /// Gets the DorraNex programs main ApplicationContext (runner of forms and notification icons)
    /// </summary>
    public class SyncClientContext : ApplicationContext
    {
        /// <summary>
        /// Static field initializers run before this body, so Instance is already constructed when
        /// the notifier events are set up.
        /// </summary>
        static SyncClientContext()
        {
            WeltebexTaskbarNotifier.InitializeEvents(true);
        }

        public static readonly SyncClientContext Instance = new SyncClientContext();

        internal WeltebexNotificationMenu WeltebexNotificationMenu { get; private set; }

        internal WeltebexNotifyIcon WeltebexNotifyIcon { get; private set; }

        [CanBeNull]
        public SyncClient SyncClientForm { get; private set; }

        /// <summary>
        /// Passing true makes any compiled use of this property an error, and both accessors throw
        /// if reached anyway.
        /// </summary>
        [Obsolete("Use SyncClientForm", true)]
        public Form MainForm
        {
            get { throw new Exception("Do not use MainForm, use SyncClientForm"); }
            set { throw new Exception("Do not use MainForm, use SyncClientForm"); }
        }

        private readonly IContainer _components;

        private RootWindow _rootWindow;

        private SyncClientContext()
        {
            // The container is created first because the tray icon is handed it, and Dispose
            // releases it last.
            _components = new Container();
            _rootWindow = new RootWindow(this);
            WeltebexNotificationMenu = new WeltebexNotificationMenu(this);
            WeltebexNotifyIcon = new WeltebexNotifyIcon(WeltebexNotificationMenu, _components);

            //We started the IdleWatcher
            IdleWatcher.Start();

            //We started the Autoupdate timer
            AutoUpdateForm.StartUpdateTimer();
        }

        public void ShowForm()
        {
            // Only one form exists at a time; a second call brings the open window to the front
            // instead.
            if (SyncClientForm == null)
            {
                SyncClientForm = new SyncClient();
                SyncClientForm.Show();

                //Check the version and download and update files
                VersionCheck.CheckAndDownload(null, false);

                //We hooked into the closed event so we can get rid of the reference to the form
                SyncClientForm.Closed += SyncClientFormClosed;
            }
            else
            {
                SharedUtility.WinApi.ShowToFront(SyncClientForm.Handle);
            }
        }

        public bool DebugEnabled;

        public void AddSyncDetail(string line)
        {
            SyncClient form = Instance.SyncClientForm;
            if (form != null)
            {
                form.AddSyncDetail(line);
            }
            else
            {
                // With no form open, detail lines go to the trace log instead of being lost.
                LogManager.GetCurrentClassLogger().Trace(line);
            }
        }

        private void SyncClientFormClosed(object sender, EventArgs e)
        {
            SyncClient form = SyncClientForm;
            if (form != null)
            {
                form.Closed -= SyncClientFormClosed;
                // Skips disposal when the form is already being disposed or is disposed.
                if (!form.Disposing && !form.IsDisposed)
                {
                    form.Dispose();
                }
            }
            // Clearing the property lets the next ShowForm create a fresh form.
            SyncClientForm = null;
        }

        protected override void ExitThreadCore()
        {
            // Cleanup nulls what it releases, so a later Dispose call skips those parts.
            Cleanup();
            base.ExitThreadCore();
        }

        protected override void Dispose(bool disposing)
        {
            // On the finalizer path managed objects are left alone.
            if (!disposing)
            {
                return;
            }
            Cleanup();
            if (_components != null)
            {
                _components.Dispose();
            }
        }

        private void Cleanup()
        {
            if (_rootWindow != null)
            {
                _rootWindow.Dispose();
                _rootWindow = null;
            }

            if (SyncClientForm != null)
            {
                // Close raises Closed, which also clears the property; errors are swallowed so
                // shutdown continues.
                try
                {
                    SyncClientForm.Close();
                }
                catch { }
                SyncClientForm = null;
            }

            try
            {
                //Stop the file syncer
                FileSyncer.Stop();
            }
            catch
            { }

            if (WeltebexNotificationMenu != null)
            {
                WeltebexNotificationMenu.Dispose();
                WeltebexNotificationMenu = null;
            }
            if (WeltebexNotifyIcon != null)
            {
                WeltebexNotifyIcon.Dispose();
                WeltebexNotifyIcon = null;
            }
        }
    }
}
