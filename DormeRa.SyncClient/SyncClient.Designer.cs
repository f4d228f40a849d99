using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DormeRa.SyncClient.Linking;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncClient.Tab;

namespace DormeRa.SyncClient
{
    using Infragistics.Win.UltraWinTree;
    using DormeRa.SyncClient.Content;
    using DormeRa.SyncClient.QuickBooks;
    using DormeRa.SyncClient.Tab;
    using DormeRa.SyncClient.Linking;
    using System.Windows.Forms;
    using System.Drawing;
    using Infragistics.Win.UltraWinDataSource;


    public partial class SyncClient
    {
        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
        private FixPanel Tabs;
        private FixPanel SyncClient_Fill_Panel;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _SyncClient_UltraFormManager_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _SyncClient_UltraFormManager_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _SyncClient_UltraFormManager_Dock_Area_Top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _SyncClient_UltraFormManager_Dock_Area_Bottom;
        private UltraTabPageControl Syncing;
        private UltraTabPageControl Linking;
        private UltraTabPageControl BulkSyncing;

        #region Syncing

        private UltraTabControl UltraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private MainTab weltebexMainTab1;
        private LinkTab weltebexLinkTab1;
        private BulkSyncTab weltebexBulkTab1;
        private MainTabBulkSync _mainTabBulkSyncTab1;
        private MainTabWarning _mainTabWarningTab1;
        private MainTabError _mainTabErrorTab1;
        private MainTabIdle _mainTabIdleTab1;

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncClient));
            this.Syncing = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._mainTabIdleTab1 = new DormeRa.SyncClient.Tab.MainTabIdle();
            this._mainTabWarningTab1 = new DormeRa.SyncClient.Tab.MainTabWarning();
            this._mainTabErrorTab1 = new DormeRa.SyncClient.Tab.MainTabError();
            this._mainTabBulkSyncTab1 = new DormeRa.SyncClient.Tab.MainTabBulkSync();
            this.weltebexMainTab1 = new DormeRa.SyncClient.Tab.MainTab();
            this.Linking = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.weltebexLinkTab1 = new DormeRa.SyncClient.Tab.LinkTab();
            this.BulkSyncing = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.weltebexBulkTab1 = new DormeRa.SyncClient.Tab.BulkSyncTab();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._SyncClient_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._SyncClient_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._SyncClient_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._SyncClient_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.SyncClient_Fill_Panel = new DormeRa.SyncClient.FixPanel();
            this.Tabs = new DormeRa.SyncClient.FixPanel();
            this.UltraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.Syncing.SuspendLayout();
            this.Linking.SuspendLayout();
            this.BulkSyncing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.SyncClient_Fill_Panel.SuspendLayout();
            this.Tabs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UltraTabControl1)).BeginInit();
            this.UltraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Syncing
            // 
            this.Syncing.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Syncing.Controls.Add(this._mainTabIdleTab1);
            this.Syncing.Controls.Add(this._mainTabWarningTab1);
            this.Syncing.Controls.Add(this._mainTabErrorTab1);
            this.Syncing.Controls.Add(this._mainTabBulkSyncTab1);
            this.Syncing.Controls.Add(this.weltebexMainTab1);
            this.Syncing.Location = new System.Drawing.Point(1, 29);
            this.Syncing.Name = "Syncing";
            this.Syncing.Size = new System.Drawing.Size(818, 526);
            // 
            // _mainTabIdleTab1
            // 
            this._mainTabIdleTab1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(240)))), ((int)(((byte)(190)))));
            this._mainTabIdleTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainTabIdleTab1.Location = new System.Drawing.Point(0, 0);
            this._mainTabIdleTab1.Margin = new System.Windows.Forms.Padding(0);
            this._mainTabIdleTab1.MinimumSize = new System.Drawing.Size(510, 250);
            this._mainTabIdleTab1.Name = "_mainTabIdleTab1";
            this._mainTabIdleTab1.Size = new System.Drawing.Size(818, 526);
            this._mainTabIdleTab1.TabIndex = 13;
            this._mainTabIdleTab1.Load += new System.EventHandler(this._mainTabIdleTab1_Load);
            // 
            // _mainTabWarningTab1
            // 
            this._mainTabWarningTab1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(204)))), ((int)(((byte)(172)))));
            this._mainTabWarningTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainTabWarningTab1.Location = new System.Drawing.Point(0, 0);
            this._mainTabWarningTab1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._mainTabWarningTab1.MinimumSize = new System.Drawing.Size(510, 250);
            this._mainTabWarningTab1.Name = "_mainTabWarningTab1";
            this._mainTabWarningTab1.Size = new System.Drawing.Size(818, 526);
            this._mainTabWarningTab1.TabIndex = 0;
            this._mainTabWarningTab1.Visible = false;
            // 
            // _mainTabErrorTab1
            // 
            this._mainTabErrorTab1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(152)))), ((int)(((byte)(152)))));
            this._mainTabErrorTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainTabErrorTab1.Location = new System.Drawing.Point(0, 0);
            this._mainTabErrorTab1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._mainTabErrorTab1.MinimumSize = new System.Drawing.Size(510, 250);
            this._mainTabErrorTab1.Name = "_mainTabErrorTab1";
            this._mainTabErrorTab1.Size = new System.Drawing.Size(818, 526);
            this._mainTabErrorTab1.TabIndex = 0;
            this._mainTabErrorTab1.Visible = false;
            // 
            // _mainTabBulkSyncTab1
            // 
            this._mainTabBulkSyncTab1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this._mainTabBulkSyncTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainTabBulkSyncTab1.Location = new System.Drawing.Point(0, 0);
            this._mainTabBulkSyncTab1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._mainTabBulkSyncTab1.MinimumSize = new System.Drawing.Size(510, 250);
            this._mainTabBulkSyncTab1.Name = "_mainTabBulkSyncTab1";
            this._mainTabBulkSyncTab1.Size = new System.Drawing.Size(818, 526);
            this._mainTabBulkSyncTab1.TabIndex = 12;
            this._mainTabBulkSyncTab1.Visible = false;
            // 
            // weltebexMainTab1
            // 
            this.weltebexMainTab1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.weltebexMainTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weltebexMainTab1.Location = new System.Drawing.Point(0, 0);
            this.weltebexMainTab1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.weltebexMainTab1.MinimumSize = new System.Drawing.Size(510, 250);
            this.weltebexMainTab1.Name = "weltebexMainTab1";
            this.weltebexMainTab1.Size = new System.Drawing.Size(818, 526);
            this.weltebexMainTab1.TabIndex = 0;
            this.weltebexMainTab1.Visible = false;
            // 
            // Linking
            // 
            this.Linking.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Linking.Controls.Add(this.weltebexLinkTab1);
            this.Linking.Location = new System.Drawing.Point(-10000, -10000);
            this.Linking.Name = "Linking";
            this.Linking.Size = new System.Drawing.Size(818, 527);
            // 
            // weltebexLinkTab1
            // 
            this.weltebexLinkTab1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.weltebexLinkTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weltebexLinkTab1.Location = new System.Drawing.Point(0, 0);
            this.weltebexLinkTab1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.weltebexLinkTab1.Name = "weltebexLinkTab1";
            this.weltebexLinkTab1.Size = new System.Drawing.Size(818, 527);
            this.weltebexLinkTab1.TabIndex = 0;
            // 
            // BulkSyncing
            // 
            this.BulkSyncing.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.BulkSyncing.Controls.Add(this.weltebexBulkTab1);
            this.BulkSyncing.Location = new System.Drawing.Point(-10000, -10000);
            this.BulkSyncing.Name = "BulkSyncing";
            this.BulkSyncing.Size = new System.Drawing.Size(818, 527);
            // 
            // weltebexBulkTab1
            // 
            this.weltebexBulkTab1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.weltebexBulkTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weltebexBulkTab1.Location = new System.Drawing.Point(0, 0);
            this.weltebexBulkTab1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.weltebexBulkTab1.Name = "weltebexBulkTab1";
            this.weltebexBulkTab1.Size = new System.Drawing.Size(818, 527);
            this.weltebexBulkTab1.TabIndex = 0;
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            // 
            // _SyncClient_UltraFormManager_Dock_Area_Left
            // 
            this._SyncClient_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SyncClient_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SyncClient_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._SyncClient_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.Color.Black;
            this._SyncClient_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager1;
            this._SyncClient_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._SyncClient_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 28);
            this._SyncClient_UltraFormManager_Dock_Area_Left.Name = "_SyncClient_UltraFormManager_Dock_Area_Left";
            this._SyncClient_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(4, 558);
            // 
            // _SyncClient_UltraFormManager_Dock_Area_Right
            // 
            this._SyncClient_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SyncClient_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SyncClient_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._SyncClient_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.Color.Black;
            this._SyncClient_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager1;
            this._SyncClient_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._SyncClient_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(826, 28);
            this._SyncClient_UltraFormManager_Dock_Area_Right.Name = "_SyncClient_UltraFormManager_Dock_Area_Right";
            this._SyncClient_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(4, 558);
            // 
            // _SyncClient_UltraFormManager_Dock_Area_Top
            // 
            this._SyncClient_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SyncClient_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SyncClient_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._SyncClient_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.Color.Black;
            this._SyncClient_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager1;
            this._SyncClient_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._SyncClient_UltraFormManager_Dock_Area_Top.Name = "_SyncClient_UltraFormManager_Dock_Area_Top";
            this._SyncClient_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(830, 28);
            // 
            // _SyncClient_UltraFormManager_Dock_Area_Bottom
            // 
            this._SyncClient_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SyncClient_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SyncClient_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._SyncClient_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.Color.Black;
            this._SyncClient_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager1;
            this._SyncClient_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._SyncClient_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 586);
            this._SyncClient_UltraFormManager_Dock_Area_Bottom.Name = "_SyncClient_UltraFormManager_Dock_Area_Bottom";
            this._SyncClient_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(830, 4);
            // 
            // SyncClient_Fill_Panel
            // 
            this.SyncClient_Fill_Panel.Controls.Add(this.Tabs);
            this.SyncClient_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.SyncClient_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncClient_Fill_Panel.Location = new System.Drawing.Point(4, 28);
            this.SyncClient_Fill_Panel.Name = "SyncClient_Fill_Panel";
            this.SyncClient_Fill_Panel.Size = new System.Drawing.Size(822, 558);
            this.SyncClient_Fill_Panel.TabIndex = 0;
            // 
            // Tabs
            // 
            this.Tabs.Controls.Add(this.UltraTabControl1);
            this.Tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tabs.Location = new System.Drawing.Point(0, 0);
            this.Tabs.Name = "Tabs";
            this.Tabs.Size = new System.Drawing.Size(822, 558);
            this.Tabs.TabIndex = 1;
            // 
            // UltraTabControl1
            // 
            this.UltraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.UltraTabControl1.Controls.Add(this.Syncing);
            this.UltraTabControl1.Controls.Add(this.BulkSyncing);
            this.UltraTabControl1.Controls.Add(this.Linking);
            this.UltraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UltraTabControl1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UltraTabControl1.ImageTransparentColor = System.Drawing.Color.Empty;
            this.UltraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.UltraTabControl1.Name = "UltraTabControl1";
            this.UltraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.UltraTabControl1.ShowToolTips = false;
            this.UltraTabControl1.Size = new System.Drawing.Size(822, 558);
            this.UltraTabControl1.TabIndex = 0;
            this.UltraTabControl1.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft;
            this.UltraTabControl1.TabPadding = new System.Drawing.Size(15, 3);
            ultraTab1.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
            ultraTab1.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            ultraTab1.CloseButtonVisibility = Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility.Never;
            ultraTab1.TabPage = this.Syncing;
            ultraTab1.Text = "In-file Sync";
            ultraTab2.TabPage = this.Linking;
            ultraTab2.Text = "Link";
            ultraTab3.AllowClosing = Infragistics.Win.DefaultableBoolean.False;
            ultraTab3.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            ultraTab3.CloseButtonVisibility = Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility.Never;
            ultraTab3.TabPage = this.BulkSyncing;
            ultraTab3.Text = "Bulk Sync";
            this.UltraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            this.UltraTabControl1.TextOrientation = Infragistics.Win.UltraWinTabs.TextOrientation.Horizontal;
            this.UltraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.UltraTabControl1_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(818, 526);
            // 
            // SyncClient
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(830, 590);
            this.Controls.Add(this.SyncClient_Fill_Panel);
            this.Controls.Add(this._SyncClient_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._SyncClient_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._SyncClient_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._SyncClient_UltraFormManager_Dock_Area_Bottom);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(830, 590);
            this.Name = "SyncClient";
            this.Text = "DorraNex Client";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SyncClient_FormClosing);
            this.SizeChanged += new System.EventHandler(this.SyncClient_SizeChanged);
            this.Syncing.ResumeLayout(false);
            this.Linking.ResumeLayout(false);
            this.BulkSyncing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.SyncClient_Fill_Panel.ResumeLayout(false);
            this.Tabs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UltraTabControl1)).EndInit();
            this.UltraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void SyncClient_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Close();
            }
        }
    }
}
