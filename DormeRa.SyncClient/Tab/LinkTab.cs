/*
 * Switches the tab between a login view and a file selection view, depending on whether locations
 * have been loaded. The constructor shows the login view and subscribes to the static
 * LocationsLoaded event. That event switches to the file view, and the subscriptions are removed
 * again when the control is disposed.
 */
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncService.Shared.GenericQueries;
using Infragistics.Win;
using DormeRa.SyncClient.ResizableControls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DormeRa.SyncClient.Tab
{
    public partial class LinkTab : WeltebexUserControl
    {
	    public LinkTab()
        {
            InitializeComponent();
            ToggleControls(true);

            this.HandleListeners(true);
        }

        private void HandleListeners(Boolean listen)
        {
            if (listen)
            {
                this.Disposed += new EventHandler(OnDispose);
                // A static event keeps a reference to this instance until the handler is removed,
                // which OnDispose does.
                WeltebexLoginControl.LocationsLoaded += new WeltebexLoginControl.LocationsLoadedHandler(LocationsLoaded);
            }
            else
            {
                this.Disposed -= new EventHandler(OnDispose);
                WeltebexLoginControl.LocationsLoaded -= LocationsLoaded;
            }
        }

        private void OnDispose(Object sender, EventArgs e)
        {
            this.HandleListeners(false);
        }

        private void LocationsLoaded(IList<Location> locations)
        {
            this.ToggleControls(false);
        }

        private void ToggleControls(Boolean login)
        {
            // The event may be raised off the UI thread, so the call is re-run through Invoke and
            // this pass returns.
            if (this.InvokeRequired)
            {
                ControlExtensions.Invoke(this,
                    new Action(() =>
                    {
                        this.ToggleControls(login);
                    }
                ));
                return;
            }
            weltebexLoginControl1.Visible = login;
            // Grid setup is skipped once GridSet is true, so repeated switches don't rebuild it.
            if (!login && !fileSelectionControl1.GridSet)
                this.fileSelectionControl1.SetupForm();//setup loaded initilliy with locations set already

            this.fileSelectionControl1.Visible = !login;
        }

        public void WeltebexSetupTabFocus()
        {
            // Null Locations means none have been loaded yet, so the login view is shown.
            if (WeltebexLoginControl.Locations == null)
            {
                this.ToggleControls(true);
            }
            else
            {
                this.ToggleControls(false);
            }
        }
    }
}
