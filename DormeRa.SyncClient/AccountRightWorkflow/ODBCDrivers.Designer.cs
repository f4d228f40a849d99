namespace DormeRa.SyncClient.AccountRightWorkflow
{
    partial class ODBCDrivers
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ODBCDrivers));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            this.fixTableLayoutPanel1 = new FixTableLayoutPanel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraFormattedTextEditor1 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor();
            this.DriverGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.AccountRightCancel = new Infragistics.Win.Misc.UltraButton();
            this.SelectODBCDriver = new Infragistics.Win.Misc.UltraButton();
            this.Drivers = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.fixTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DriverGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Drivers)).BeginInit();
            this.SuspendLayout();
            // 
            // fixTableLayoutPanel1
            // 
            this.fixTableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.fixTableLayoutPanel1.ColumnCount = 4;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.23529F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 73.52942F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.23529F));
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel1, 1, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraFormattedTextEditor1, 1, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.DriverGrid, 1, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.AccountRightCancel, 2, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.SelectODBCDriver, 1, 3);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 5;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.fixTableLayoutPanel1.Size = new System.Drawing.Size(766, 481);
            this.fixTableLayoutPanel1.TabIndex = 0;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ultraLabel1.AutoSize = true;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ultraLabel1, 2);
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(237, 27);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(290, 31);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "AccountRight Sync Driver";
            // 
            // ultraFormattedTextEditor1
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            appearance1.FontData.SizeInPoints = 12F;
            this.ultraFormattedTextEditor1.Appearance = appearance1;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ultraFormattedTextEditor1, 2);
            this.ultraFormattedTextEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraFormattedTextEditor1.Location = new System.Drawing.Point(91, 88);
            this.ultraFormattedTextEditor1.Name = "ultraFormattedTextEditor1";
            this.ultraFormattedTextEditor1.ReadOnly = true;
            this.ultraFormattedTextEditor1.Size = new System.Drawing.Size(583, 69);
            this.ultraFormattedTextEditor1.TabIndex = 1;
            this.ultraFormattedTextEditor1.Value = resources.GetString("ultraFormattedTextEditor1.Value");
            this.ultraFormattedTextEditor1.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.ultraFormattedTextEditor1_LinkClicked);
            // 
            // DriverGrid
            // 
            this.fixTableLayoutPanel1.SetColumnSpan(this.DriverGrid, 2);
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.DriverGrid.DisplayLayout.Appearance = appearance2;
            this.DriverGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.DriverGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.DriverGrid.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.DriverGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.DriverGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.DriverGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.DriverGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.DriverGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DriverGrid.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.DriverGrid.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.DriverGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.DriverGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.DriverGrid.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.DriverGrid.DisplayLayout.Override.CellAppearance = appearance9;
            this.DriverGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.DriverGrid.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.DriverGrid.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.DriverGrid.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.DriverGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.DriverGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.DriverGrid.DisplayLayout.Override.RowAppearance = appearance12;
            this.DriverGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.DriverGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.DriverGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.DriverGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.DriverGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.DriverGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DriverGrid.Location = new System.Drawing.Point(91, 163);
            this.DriverGrid.Name = "DriverGrid";
            this.DriverGrid.Size = new System.Drawing.Size(583, 235);
            this.DriverGrid.TabIndex = 0;
            this.DriverGrid.Text = "ultraGrid1";
            this.DriverGrid.AfterRowActivate += new System.EventHandler(this.DriverGrid_AfterRowActivate);
            this.DriverGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.DriverGrid_AfterSelectChange);
            // 
            // AccountRightCancel
            // 
            this.AccountRightCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AccountRightCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AccountRightCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AccountRightCancel.Location = new System.Drawing.Point(580, 408);
            this.AccountRightCancel.Name = "AccountRightCancel";
            this.AccountRightCancel.Size = new System.Drawing.Size(94, 30);
            this.AccountRightCancel.TabIndex = 3;
            this.AccountRightCancel.Text = "Cancel";
            // 
            // SelectODBCDriver
            // 
            this.SelectODBCDriver.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectODBCDriver.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.SelectODBCDriver.Location = new System.Drawing.Point(474, 408);
            this.SelectODBCDriver.Name = "SelectODBCDriver";
            this.SelectODBCDriver.Size = new System.Drawing.Size(100, 30);
            this.SelectODBCDriver.TabIndex = 4;
            this.SelectODBCDriver.Text = "Select";
            this.SelectODBCDriver.Click += new System.EventHandler(this.SelectODBCDriver_Click);
            // 
            // ODBCDrivers
            // 
            this.AcceptButton = this.SelectODBCDriver;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.AccountRightCancel;
            this.ClientSize = new System.Drawing.Size(766, 481);
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 450);
            this.Name = "ODBCDrivers";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.ODBCDrivers_Load);
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.fixTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DriverGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Drivers)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private FixTableLayoutPanel fixTableLayoutPanel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor ultraFormattedTextEditor1;
        private Infragistics.Win.Misc.UltraButton AccountRightCancel;
        private Infragistics.Win.Misc.UltraButton SelectODBCDriver;
        private Infragistics.Win.UltraWinGrid.UltraGrid DriverGrid;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource Drivers;
    }
}
