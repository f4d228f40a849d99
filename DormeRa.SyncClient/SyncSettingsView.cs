/*
 * Displays the client's sync settings by copying each value from the SyncClientSettings singleton
 * into checkboxes and text fields. The constructor fills the controls once and then subscribes to
 * the singleton's PropertyChanged, so any setting change re-runs UpdateView. Closing the form
 * removes that subscription. The only handler that writes a setting back is the Sync Full GL
 * checkbox.
 */
using System;
using System.Windows.Forms;

namespace DormeRa.SyncClient
{
	public partial class SyncSettingsView : Form
	{
		public SyncSettingsView()
		{
			InitializeComponent();

			// update the view to start
			UpdateView();

			// then register for updates to the settings
			SyncClientSettings.Instance.PropertyChanged += SettingsPropertyChanged;
		}

		private void SettingsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
		{
			UpdateView();
		}

		private void SyncSettingsView_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Unsubscribing here releases the singleton's delegate reference to this form, so
			// setting changes after closing no longer call UpdateView on its disposed controls.
			SyncClientSettings.Instance.PropertyChanged -= SettingsPropertyChanged;
		}

		private void UpdateView()
		{
			var settings = SyncClientSettings.Instance;
			// PropertyChanged can be raised on a worker thread; the method re-runs itself on the
			// UI thread and returns, so controls are only touched there.
			if ( this.InvokeRequired )
			{
				ControlExtensions.Invoke( this, this.UpdateView );

				return;
			}

			cb_SyncFullGL.CheckedValue = settings.SyncFullGL;

			cb_EnableSyncing.CheckedValue = settings.EnableSyncing;
			cb_SyncAfterLink.CheckedValue = settings.SyncAfterLink;
			cb_IdleSyncing.CheckedValue = settings.IdleSyncing;
			tb_IdleSyncPolling.Value = DisplayTimespan(settings.IdleSyncPolling);
			tb_IdleSyncTime.Value = DisplayTimespan(settings.IdleSyncTime);
			tb_IdleSyncDelay.Value = DisplayTimespan(settings.IdleAttemptDelay);
			tb_QuickBooksActiveTimeSync.Value = DisplayTimespan( settings.QuickBooksActiveTimeSync );
			tb_QuickBooksInactiveTimeSync.Value = DisplayTimespan( settings.QuickBooksInactiveTimeSync );
			tb_ServiceReconnect.Value = DisplayTimespan(settings.ServiceReconnect);
			tb_QuickBooksLoadedInterval.Value = DisplayTimespan( settings.QuickBooksLoadedInterval );
			tb_BackgroundSyncTimeout.Value = DisplayTimespan( settings.BackgroundSyncTimeout );
		}

		private static string DisplayTimespan( TimeSpan timeSpan )
		{
			// Days count in the hours, so 1 day 2 hours displays as "26h 00m 00s 000ms".
			return $"{(int)timeSpan.TotalHours:D2}h {timeSpan.Minutes:D2}m {timeSpan.Seconds:D2}s {timeSpan.Milliseconds:D3}ms";  
		}

		private void cb_SyncFullGL_CheckedChanged(object sender, EventArgs e)
		{
			SyncClientSettings.Instance.SyncFullGL = cb_SyncFullGL.Checked;
		}
	}
}
