/*
 * Idle screen that lets the user start a sync and read detail lines. The Sync button is shown only
 * while SyncClientSettings.Instance.EnableSyncing is true. The control listens to that singleton's
 * PropertyChanged event and detaches again when it is disposed. A click on the button raises
 * SyncStarted on the control's thread. Detail text and the progress bar are updated through
 * methods that re-run themselves on the control's thread when called from elsewhere.
 */
using System;
using Infragistics.Win.FormattedLinkLabel;
using DormeRa.SyncClient.ProgressBar;
using MelreNex.CyleBex.Shared.SharedUtility;
using System.ComponentModel;

namespace DormeRa.SyncClient.Tab
{
    public partial class MainTabIdle : ResizableControls.WeltebexUserControl
    {
        public MainTabIdle()
        {
            InitializeComponent();
            HandleDetails(true);
            // The button's starting visibility is read once here, and later changes arrive through
            // SettingChanged.
            SyncStart.Visible = SyncClientSettings.Instance.EnableSyncing;
            SyncClientSettings.Instance.PropertyChanged += SettingChanged;
            // The singleton outlives this control, so the handler is removed on disposal.
            // Otherwise the singleton would keep the control alive and call into it after it was
            // disposed.
            Disposed += OnDisposed;
        }

        private void OnDisposed(object sender, EventArgs eventArgs)
        {
            Disposed -= OnDisposed;
            SyncClientSettings.Instance.PropertyChanged -= SettingChanged;

        }

        private void SettingChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, (Action)(() =>
                {
                    SettingChanged(sender, propertyChangedEventArgs);
                }));
                return;
            }

            // Only a change whose property name exactly matches EnableSyncing (ordinal comparison)
            // updates the button, so other settings are ignored.
            if (string.Equals(ReflectionUtil.GetPropertyName<SyncClientSettings>(x => x.EnableSyncing), propertyChangedEventArgs.PropertyName, StringComparison.Ordinal))
            {
                SyncStart.Visible = SyncClientSettings.Instance.EnableSyncing;
            }
        }

        public event SyncStartHandler SyncStarted;

        private void StartSync()
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, (Action) (StartSync));
                return;
            }

            // With no subscribers the null-conditional call does nothing, so clicking Sync has no
            // effect.
            SyncStarted?.Invoke();
        }

        public delegate void SyncStartHandler();

        private void DetailsLink_Click(object sender, EventArgs e)
        {
            HandleDetails(SyncDetails.Visible);
        }

        /// <summary>
        /// A value of true hides the editor and labels the link Show Details. A value of false
        /// shows the editor and labels it Hide Details.
        /// </summary>
        private void HandleDetails(bool defaultState)
        {
            DetailsLink.Text = defaultState ? "Show Details" : "Hide Details";
            SyncDetails.Visible = !defaultState;
        }

        private void SyncStart_Click(object sender, EventArgs e)
        {
            StartSync();
        }
        
        public void ClearSyncDetails()
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, (Action)(ClearSyncDetails));
                return;
            }
            if(SyncDetails!=null) SyncDetails.Text = "";
        }
        public void UpdateSyncDetails(string lineToAdd)
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, (Action)(() =>
                {
                    UpdateSyncDetails(lineToAdd);
                }));
                return;
            }
            if (SyncDetails != null)
            {
                // Each call appends one line plus a newline. A null or empty lineToAdd still adds
                // a blank line.
                SyncDetails.Text += lineToAdd + Environment.NewLine;
            }
            ScrollDetailsToEnd();
        }
        private void ScrollDetailsToEnd()
        {
            if (SyncDetails.IsInEditMode)
            {
                SyncDetails.PerformAction(FormattedLinkEditorAction.DocumentEnd, false, false);
            }
        }

        /// <summary>
        /// Only the single progress bar exists on this tab. The message is passed straight to
        /// ClearBar.
        /// </summary>
        public void ClearProgressBar(string message = "")
        {
            SyncProgress.ClearBar(message);
        }
    }
}
