namespace DormeRa.SyncClient
{
	partial class SyncSettingsView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
			this.IdleSyncing_panel = new Infragistics.Win.Misc.UltraPanel();
			this.tb_IdleSyncDelay = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.tb_IdleSyncTime = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.tb_IdleSyncPolling = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
			this.cb_IdleSyncing = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
			this.cb_EnableSyncing = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.cb_SyncAfterLink = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel25 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel26 = new Infragistics.Win.Misc.UltraLabel();
			this.tb_QuickBooksActiveTimeSync = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.tb_QuickBooksInactiveTimeSync = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.tb_ServiceReconnect = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.tb_QuickBooksLoadedInterval = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.tb_BackgroundSyncTimeout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.cb_SyncFullGL = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraLabel27 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel28 = new Infragistics.Win.Misc.UltraLabel();
			this.IdleSyncing_panel.ClientArea.SuspendLayout();
			this.IdleSyncing_panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tb_IdleSyncDelay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_IdleSyncTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_IdleSyncPolling)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cb_IdleSyncing)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cb_EnableSyncing)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cb_SyncAfterLink)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_QuickBooksActiveTimeSync)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_QuickBooksInactiveTimeSync)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_ServiceReconnect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_QuickBooksLoadedInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_BackgroundSyncTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cb_SyncFullGL)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.AutoSize = true;
			this.ultraLabel3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ultraLabel3.Location = new System.Drawing.Point(0, 93);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(181, 24);
			this.ultraLabel3.TabIndex = 1;
			this.ultraLabel3.Text = "Automatic Syncing";
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.AutoSize = true;
			this.ultraLabel4.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.ultraLabel4.Location = new System.Drawing.Point(3, 510);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(99, 24);
			this.ultraLabel4.TabIndex = 2;
			this.ultraLabel4.Text = "Advanced";
			// 
			// ultraLabel5
			// 
			this.ultraLabel5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel5.Location = new System.Drawing.Point(12, 38);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(97, 15);
			this.ultraLabel5.TabIndex = 3;
			this.ultraLabel5.Text = "Enable Syncing";
			// 
			// ultraLabel6
			// 
			this.ultraLabel6.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel6.Location = new System.Drawing.Point(12, 59);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(383, 29);
			this.ultraLabel6.TabIndex = 4;
			this.ultraLabel6.Text = "If false all syncing throughout the application is disabled Other than linking, no connections to the file will be made.  Scheduled syncing will still function properly.";
			// 
			// ultraLabel7
			// 
			this.ultraLabel7.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel7.Location = new System.Drawing.Point(12, 142);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(350, 21);
			this.ultraLabel7.TabIndex = 6;
			this.ultraLabel7.Text = "Toggles the sync that occurs directly after linking a file.  Will not sync if Enable Syncing is toggled off.";
			// 
			// ultraLabel8
			// 
			this.ultraLabel8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel8.Location = new System.Drawing.Point(12, 123);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.Size = new System.Drawing.Size(97, 15);
			this.ultraLabel8.TabIndex = 5;
			this.ultraLabel8.Text = "Sync After Link";
			// 
			// ultraLabel9
			// 
			this.ultraLabel9.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel9.Location = new System.Drawing.Point(12, 474);
			this.ultraLabel9.Name = "ultraLabel9";
			this.ultraLabel9.Size = new System.Drawing.Size(260, 21);
			this.ultraLabel9.TabIndex = 10;
			this.ultraLabel9.Text = "Amount of time a user has to be inactive from QuickBooks before we sync the file";
			// 
			// ultraLabel10
			// 
			this.ultraLabel10.AutoSize = true;
			this.ultraLabel10.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel10.Location = new System.Drawing.Point(12, 453);
			this.ultraLabel10.Name = "ultraLabel10";
			this.ultraLabel10.Size = new System.Drawing.Size(190, 15);
			this.ultraLabel10.TabIndex = 9;
			this.ultraLabel10.Text = "Quickbooks Inactive Time Sync";
			// 
			// ultraLabel11
			// 
			this.ultraLabel11.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel11.Location = new System.Drawing.Point(12, 418);
			this.ultraLabel11.Name = "ultraLabel11";
			this.ultraLabel11.Size = new System.Drawing.Size(260, 29);
			this.ultraLabel11.TabIndex = 8;
			this.ultraLabel11.Text = "Amount of time a user has to be active in QuickBooks before we sync the file.";
			// 
			// ultraLabel12
			// 
			this.ultraLabel12.AutoSize = true;
			this.ultraLabel12.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel12.Location = new System.Drawing.Point(12, 397);
			this.ultraLabel12.Name = "ultraLabel12";
			this.ultraLabel12.Size = new System.Drawing.Size(181, 15);
			this.ultraLabel12.TabIndex = 7;
			this.ultraLabel12.Text = "Quickbooks Active Time Sync";
			// 
			// IdleSyncing_panel
			// 
			appearance1.BackColor = System.Drawing.Color.Silver;
			appearance1.BorderColor = System.Drawing.Color.Black;
			this.IdleSyncing_panel.Appearance = appearance1;
			// 
			// IdleSyncing_panel.ClientArea
			// 
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.tb_IdleSyncDelay);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.tb_IdleSyncTime);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.tb_IdleSyncPolling);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.ultraLabel19);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.ultraLabel20);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.ultraLabel17);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.ultraLabel18);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.ultraLabel15);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.cb_IdleSyncing);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.ultraLabel16);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.ultraLabel14);
			this.IdleSyncing_panel.ClientArea.Controls.Add(this.ultraLabel13);
			this.IdleSyncing_panel.Location = new System.Drawing.Point(13, 167);
			this.IdleSyncing_panel.Name = "IdleSyncing_panel";
			this.IdleSyncing_panel.Size = new System.Drawing.Size(382, 219);
			this.IdleSyncing_panel.TabIndex = 11;
			// 
			// tb_IdleSyncDelay
			// 
			appearance2.TextHAlignAsString = "Right";
			this.tb_IdleSyncDelay.Appearance = appearance2;
			this.tb_IdleSyncDelay.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.tb_IdleSyncDelay.Enabled = false;
			this.tb_IdleSyncDelay.Location = new System.Drawing.Point(259, 158);
			this.tb_IdleSyncDelay.Name = "tb_IdleSyncDelay";
			this.tb_IdleSyncDelay.ReadOnly = true;
			this.tb_IdleSyncDelay.Size = new System.Drawing.Size(119, 17);
			this.tb_IdleSyncDelay.TabIndex = 26;
			// 
			// tb_IdleSyncTime
			// 
			appearance3.TextHAlignAsString = "Right";
			this.tb_IdleSyncTime.Appearance = appearance3;
			this.tb_IdleSyncTime.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.tb_IdleSyncTime.Enabled = false;
			this.tb_IdleSyncTime.Location = new System.Drawing.Point(259, 99);
			this.tb_IdleSyncTime.Name = "tb_IdleSyncTime";
			this.tb_IdleSyncTime.ReadOnly = true;
			this.tb_IdleSyncTime.Size = new System.Drawing.Size(119, 17);
			this.tb_IdleSyncTime.TabIndex = 25;
			// 
			// tb_IdleSyncPolling
			// 
			appearance4.TextHAlignAsString = "Right";
			this.tb_IdleSyncPolling.Appearance = appearance4;
			this.tb_IdleSyncPolling.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.tb_IdleSyncPolling.Enabled = false;
			this.tb_IdleSyncPolling.Location = new System.Drawing.Point(259, 51);
			this.tb_IdleSyncPolling.Name = "tb_IdleSyncPolling";
			this.tb_IdleSyncPolling.ReadOnly = true;
			this.tb_IdleSyncPolling.Size = new System.Drawing.Size(119, 17);
			this.tb_IdleSyncPolling.TabIndex = 24;
			// 
			// ultraLabel19
			// 
			this.ultraLabel19.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel19.Location = new System.Drawing.Point(14, 185);
			this.ultraLabel19.Name = "ultraLabel19";
			this.ultraLabel19.Size = new System.Drawing.Size(245, 32);
			this.ultraLabel19.TabIndex = 20;
			this.ultraLabel19.Text = "After attempting to sync a file, the IdleWatcher will wait this much time before attempting another";
			// 
			// ultraLabel20
			// 
			this.ultraLabel20.AutoSize = true;
			this.ultraLabel20.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel20.Location = new System.Drawing.Point(14, 164);
			this.ultraLabel20.Name = "ultraLabel20";
			this.ultraLabel20.Size = new System.Drawing.Size(88, 15);
			this.ultraLabel20.TabIndex = 19;
			this.ultraLabel20.Text = "Attempt Delay";
			// 
			// ultraLabel17
			// 
			this.ultraLabel17.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel17.Location = new System.Drawing.Point(14, 126);
			this.ultraLabel17.Name = "ultraLabel17";
			this.ultraLabel17.Size = new System.Drawing.Size(245, 32);
			this.ultraLabel17.TabIndex = 18;
			this.ultraLabel17.Text = "Amount of time a user has to be idle before attempting to sync the currently opened QBW file";
			// 
			// ultraLabel18
			// 
			this.ultraLabel18.AutoSize = true;
			this.ultraLabel18.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel18.Location = new System.Drawing.Point(14, 105);
			this.ultraLabel18.Name = "ultraLabel18";
			this.ultraLabel18.Size = new System.Drawing.Size(58, 15);
			this.ultraLabel18.TabIndex = 17;
			this.ultraLabel18.Text = "Idle Time";
			// 
			// ultraLabel15
			// 
			this.ultraLabel15.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel15.Location = new System.Drawing.Point(14, 78);
			this.ultraLabel15.Name = "ultraLabel15";
			this.ultraLabel15.Size = new System.Drawing.Size(245, 21);
			this.ultraLabel15.TabIndex = 15;
			this.ultraLabel15.Text = "Duration between each automatic syncing check.";
			// 
			// cb_IdleSyncing
			// 
			this.cb_IdleSyncing.Enabled = false;
			this.cb_IdleSyncing.Location = new System.Drawing.Point(355, 3);
			this.cb_IdleSyncing.Name = "cb_IdleSyncing";
			this.cb_IdleSyncing.Size = new System.Drawing.Size(24, 20);
			this.cb_IdleSyncing.TabIndex = 16;
			// 
			// ultraLabel16
			// 
			this.ultraLabel16.AutoSize = true;
			this.ultraLabel16.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel16.Location = new System.Drawing.Point(14, 57);
			this.ultraLabel16.Name = "ultraLabel16";
			this.ultraLabel16.Size = new System.Drawing.Size(46, 15);
			this.ultraLabel16.TabIndex = 14;
			this.ultraLabel16.Text = "Polling";
			// 
			// ultraLabel14
			// 
			this.ultraLabel14.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel14.Location = new System.Drawing.Point(3, 9);
			this.ultraLabel14.Name = "ultraLabel14";
			this.ultraLabel14.Size = new System.Drawing.Size(83, 15);
			this.ultraLabel14.TabIndex = 14;
			this.ultraLabel14.Text = "Idle Syncing";
			// 
			// ultraLabel13
			// 
			this.ultraLabel13.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel13.Location = new System.Drawing.Point(3, 30);
			this.ultraLabel13.Name = "ultraLabel13";
			this.ultraLabel13.Size = new System.Drawing.Size(376, 21);
			this.ultraLabel13.TabIndex = 15;
			this.ultraLabel13.Text = "Toggles all automatic syncing, except for the sync directly after link";
			// 
			// cb_EnableSyncing
			// 
			this.cb_EnableSyncing.Enabled = false;
			this.cb_EnableSyncing.Location = new System.Drawing.Point(368, 38);
			this.cb_EnableSyncing.Name = "cb_EnableSyncing";
			this.cb_EnableSyncing.Size = new System.Drawing.Size(23, 20);
			this.cb_EnableSyncing.TabIndex = 12;
			// 
			// cb_SyncAfterLink
			// 
			this.cb_SyncAfterLink.Enabled = false;
			this.cb_SyncAfterLink.Location = new System.Drawing.Point(368, 123);
			this.cb_SyncAfterLink.Name = "cb_SyncAfterLink";
			this.cb_SyncAfterLink.Size = new System.Drawing.Size(23, 20);
			this.cb_SyncAfterLink.TabIndex = 13;
			// 
			// ultraLabel21
			// 
			this.ultraLabel21.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel21.Location = new System.Drawing.Point(12, 561);
			this.ultraLabel21.Name = "ultraLabel21";
			this.ultraLabel21.Size = new System.Drawing.Size(245, 21);
			this.ultraLabel21.TabIndex = 22;
			this.ultraLabel21.Text = "Duration between failed connection attempts to Weltebex";
			// 
			// ultraLabel22
			// 
			this.ultraLabel22.AutoSize = true;
			this.ultraLabel22.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel22.Location = new System.Drawing.Point(12, 540);
			this.ultraLabel22.Name = "ultraLabel22";
			this.ultraLabel22.Size = new System.Drawing.Size(115, 15);
			this.ultraLabel22.TabIndex = 21;
			this.ultraLabel22.Text = "Service Reconnect";
			// 
			// ultraLabel23
			// 
			this.ultraLabel23.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel23.Location = new System.Drawing.Point(13, 609);
			this.ultraLabel23.Name = "ultraLabel23";
			this.ultraLabel23.Size = new System.Drawing.Size(245, 32);
			this.ultraLabel23.TabIndex = 24;
			this.ultraLabel23.Text = "Duration between each check for QuickBooks being active";
			// 
			// ultraLabel24
			// 
			this.ultraLabel24.AutoSize = true;
			this.ultraLabel24.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel24.Location = new System.Drawing.Point(13, 588);
			this.ultraLabel24.Name = "ultraLabel24";
			this.ultraLabel24.Size = new System.Drawing.Size(171, 15);
			this.ultraLabel24.TabIndex = 23;
			this.ultraLabel24.Text = "QuickBooks Loaded Interval";
			// 
			// ultraLabel25
			// 
			this.ultraLabel25.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel25.Location = new System.Drawing.Point(12, 668);
			this.ultraLabel25.Name = "ultraLabel25";
			this.ultraLabel25.Size = new System.Drawing.Size(245, 31);
			this.ultraLabel25.TabIndex = 26;
			this.ultraLabel25.Text = "The amount of time to wait for a file to complete sync in a Hosted scenario before the client will abort.";
			// 
			// ultraLabel26
			// 
			this.ultraLabel26.AutoSize = true;
			this.ultraLabel26.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel26.Location = new System.Drawing.Point(12, 647);
			this.ultraLabel26.Name = "ultraLabel26";
			this.ultraLabel26.Size = new System.Drawing.Size(161, 15);
			this.ultraLabel26.TabIndex = 25;
			this.ultraLabel26.Text = "Background Sync Timeout ";
			// 
			// tb_QuickBooksActiveTimeSync
			// 
			appearance5.TextHAlignAsString = "Right";
			this.tb_QuickBooksActiveTimeSync.Appearance = appearance5;
			this.tb_QuickBooksActiveTimeSync.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.tb_QuickBooksActiveTimeSync.Enabled = false;
			this.tb_QuickBooksActiveTimeSync.Location = new System.Drawing.Point(272, 391);
			this.tb_QuickBooksActiveTimeSync.Name = "tb_QuickBooksActiveTimeSync";
			this.tb_QuickBooksActiveTimeSync.ReadOnly = true;
			this.tb_QuickBooksActiveTimeSync.Size = new System.Drawing.Size(119, 17);
			this.tb_QuickBooksActiveTimeSync.TabIndex = 27;
			// 
			// tb_QuickBooksInactiveTimeSync
			// 
			appearance6.TextHAlignAsString = "Right";
			this.tb_QuickBooksInactiveTimeSync.Appearance = appearance6;
			this.tb_QuickBooksInactiveTimeSync.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.tb_QuickBooksInactiveTimeSync.Enabled = false;
			this.tb_QuickBooksInactiveTimeSync.Location = new System.Drawing.Point(272, 447);
			this.tb_QuickBooksInactiveTimeSync.Name = "tb_QuickBooksInactiveTimeSync";
			this.tb_QuickBooksInactiveTimeSync.ReadOnly = true;
			this.tb_QuickBooksInactiveTimeSync.Size = new System.Drawing.Size(119, 17);
			this.tb_QuickBooksInactiveTimeSync.TabIndex = 31;
			// 
			// tb_ServiceReconnect
			// 
			appearance7.TextHAlignAsString = "Right";
			this.tb_ServiceReconnect.Appearance = appearance7;
			this.tb_ServiceReconnect.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.tb_ServiceReconnect.Enabled = false;
			this.tb_ServiceReconnect.Location = new System.Drawing.Point(272, 534);
			this.tb_ServiceReconnect.Name = "tb_ServiceReconnect";
			this.tb_ServiceReconnect.ReadOnly = true;
			this.tb_ServiceReconnect.Size = new System.Drawing.Size(119, 17);
			this.tb_ServiceReconnect.TabIndex = 32;
			// 
			// tb_QuickBooksLoadedInterval
			// 
			appearance8.TextHAlignAsString = "Right";
			this.tb_QuickBooksLoadedInterval.Appearance = appearance8;
			this.tb_QuickBooksLoadedInterval.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.tb_QuickBooksLoadedInterval.Enabled = false;
			this.tb_QuickBooksLoadedInterval.Location = new System.Drawing.Point(273, 582);
			this.tb_QuickBooksLoadedInterval.Name = "tb_QuickBooksLoadedInterval";
			this.tb_QuickBooksLoadedInterval.ReadOnly = true;
			this.tb_QuickBooksLoadedInterval.Size = new System.Drawing.Size(118, 17);
			this.tb_QuickBooksLoadedInterval.TabIndex = 33;
			// 
			// tb_BackgroundSyncTimeout
			// 
			appearance9.TextHAlignAsString = "Right";
			this.tb_BackgroundSyncTimeout.Appearance = appearance9;
			this.tb_BackgroundSyncTimeout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.tb_BackgroundSyncTimeout.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
			this.tb_BackgroundSyncTimeout.Enabled = false;
			this.tb_BackgroundSyncTimeout.Location = new System.Drawing.Point(272, 641);
			this.tb_BackgroundSyncTimeout.Name = "tb_BackgroundSyncTimeout";
			this.tb_BackgroundSyncTimeout.ReadOnly = true;
			this.tb_BackgroundSyncTimeout.Size = new System.Drawing.Size(119, 17);
			this.tb_BackgroundSyncTimeout.TabIndex = 34;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ultraLabel2.Location = new System.Drawing.Point(0, 8);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(78, 24);
			this.ultraLabel2.TabIndex = 35;
			this.ultraLabel2.Text = "General";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.ultraLabel1.Location = new System.Drawing.Point(3, 705);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(148, 24);
			this.ultraLabel1.TabIndex = 36;
			this.ultraLabel1.Text = "General Ledger";
			// 
			// cb_SyncFullGL
			// 
			this.cb_SyncFullGL.Enabled = false;
			this.cb_SyncFullGL.Location = new System.Drawing.Point(368, 739);
			this.cb_SyncFullGL.Name = "cb_SyncFullGL";
			this.cb_SyncFullGL.Size = new System.Drawing.Size(23, 20);
			this.cb_SyncFullGL.TabIndex = 37;
			this.cb_SyncFullGL.CheckedChanged += new System.EventHandler(this.cb_SyncFullGL_CheckedChanged);
			// 
			// ultraLabel27
			// 
			this.ultraLabel27.AutoSize = true;
			this.ultraLabel27.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.ultraLabel27.Location = new System.Drawing.Point(13, 735);
			this.ultraLabel27.Name = "ultraLabel27";
			this.ultraLabel27.Size = new System.Drawing.Size(80, 15);
			this.ultraLabel27.TabIndex = 38;
			this.ultraLabel27.Text = "Sync Full GL";
			// 
			// ultraLabel28
			// 
			this.ultraLabel28.Font = new System.Drawing.Font("Arial", 7F);
			this.ultraLabel28.Location = new System.Drawing.Point(12, 756);
			this.ultraLabel28.Name = "ultraLabel28";
			this.ultraLabel28.Size = new System.Drawing.Size(245, 34);
			this.ultraLabel28.TabIndex = 39;
			this.ultraLabel28.Text = "Whether or not we sync the last 3 fiscal years or only the last fiscal year of GL.";
			// 
			// SyncSettingsView
			// 
			this.ClientSize = new System.Drawing.Size(407, 817);
			this.Controls.Add(this.ultraLabel28);
			this.Controls.Add(this.ultraLabel27);
			this.Controls.Add(this.cb_SyncFullGL);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.tb_BackgroundSyncTimeout);
			this.Controls.Add(this.tb_QuickBooksLoadedInterval);
			this.Controls.Add(this.tb_ServiceReconnect);
			this.Controls.Add(this.tb_QuickBooksInactiveTimeSync);
			this.Controls.Add(this.tb_QuickBooksActiveTimeSync);
			this.Controls.Add(this.ultraLabel25);
			this.Controls.Add(this.ultraLabel26);
			this.Controls.Add(this.ultraLabel23);
			this.Controls.Add(this.ultraLabel24);
			this.Controls.Add(this.ultraLabel21);
			this.Controls.Add(this.ultraLabel22);
			this.Controls.Add(this.cb_SyncAfterLink);
			this.Controls.Add(this.cb_EnableSyncing);
			this.Controls.Add(this.ultraLabel3);
			this.Controls.Add(this.IdleSyncing_panel);
			this.Controls.Add(this.ultraLabel9);
			this.Controls.Add(this.ultraLabel10);
			this.Controls.Add(this.ultraLabel11);
			this.Controls.Add(this.ultraLabel12);
			this.Controls.Add(this.ultraLabel7);
			this.Controls.Add(this.ultraLabel8);
			this.Controls.Add(this.ultraLabel6);
			this.Controls.Add(this.ultraLabel5);
			this.Controls.Add(this.ultraLabel4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SyncSettingsView";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SyncSettingsView_FormClosing);
			this.IdleSyncing_panel.ClientArea.ResumeLayout(false);
			this.IdleSyncing_panel.ClientArea.PerformLayout();
			this.IdleSyncing_panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tb_IdleSyncDelay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_IdleSyncTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_IdleSyncPolling)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cb_IdleSyncing)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cb_EnableSyncing)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cb_SyncAfterLink)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_QuickBooksActiveTimeSync)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_QuickBooksInactiveTimeSync)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_ServiceReconnect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_QuickBooksLoadedInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tb_BackgroundSyncTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cb_SyncFullGL)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.Misc.UltraLabel ultraLabel9;
		private Infragistics.Win.Misc.UltraLabel ultraLabel10;
		private Infragistics.Win.Misc.UltraLabel ultraLabel11;
		private Infragistics.Win.Misc.UltraLabel ultraLabel12;
		private Infragistics.Win.Misc.UltraPanel IdleSyncing_panel;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor tb_IdleSyncDelay;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor tb_IdleSyncTime;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor tb_IdleSyncPolling;
		private Infragistics.Win.Misc.UltraLabel ultraLabel19;
		private Infragistics.Win.Misc.UltraLabel ultraLabel20;
		private Infragistics.Win.Misc.UltraLabel ultraLabel17;
		private Infragistics.Win.Misc.UltraLabel ultraLabel18;
		private Infragistics.Win.Misc.UltraLabel ultraLabel15;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor cb_IdleSyncing;
		private Infragistics.Win.Misc.UltraLabel ultraLabel16;
		private Infragistics.Win.Misc.UltraLabel ultraLabel14;
		private Infragistics.Win.Misc.UltraLabel ultraLabel13;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor cb_EnableSyncing;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor cb_SyncAfterLink;
		private Infragistics.Win.Misc.UltraLabel ultraLabel21;
		private Infragistics.Win.Misc.UltraLabel ultraLabel22;
		private Infragistics.Win.Misc.UltraLabel ultraLabel23;
		private Infragistics.Win.Misc.UltraLabel ultraLabel24;
		private Infragistics.Win.Misc.UltraLabel ultraLabel25;
		private Infragistics.Win.Misc.UltraLabel ultraLabel26;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor tb_QuickBooksActiveTimeSync;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor tb_QuickBooksInactiveTimeSync;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor tb_ServiceReconnect;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor tb_QuickBooksLoadedInterval;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor tb_BackgroundSyncTimeout;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor cb_SyncFullGL;
		private Infragistics.Win.Misc.UltraLabel ultraLabel27;
		private Infragistics.Win.Misc.UltraLabel ultraLabel28;
	}
}
