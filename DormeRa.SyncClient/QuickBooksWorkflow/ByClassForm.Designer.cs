namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    partial class ByClassForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ByClassForm));
            this.Classes = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.Locations = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.fixTableLayoutPanel1 = new FixTableLayoutPanel();
            this.FinishSync = new Infragistics.Win.Misc.UltraButton();
            this.ClassGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ListofLocations = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ShowUnLinkedLocations = new System.Windows.Forms.CheckBox();
            this.ShowUnLinkedClasses = new System.Windows.Forms.CheckBox();
            this.StepOneLabel = new Infragistics.Win.Misc.UltraLabel();
            this.Step2Label = new Infragistics.Win.Misc.UltraLabel();
            this.StepThreeLabel = new Infragistics.Win.Misc.UltraLabel();
            this.UsingOpenFileTxt = new Infragistics.Win.Misc.UltraLabel();
            this.InstructionsLabel = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.AddressInstructionsLabel = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.Button_JustSave = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.Classes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Locations)).BeginInit();
            this.fixTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ClassGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListofLocations)).BeginInit();
            this.SuspendLayout();
            // 
            // fixTableLayoutPanel1
            // 
            this.fixTableLayoutPanel1.ColumnCount = 7;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 297F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.fixTableLayoutPanel1.Controls.Add(this.ClassGrid, 0, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.ListofLocations, 2, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.ShowUnLinkedLocations, 5, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.ShowUnLinkedClasses, 0, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.StepOneLabel, 0, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.Step2Label, 2, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.StepThreeLabel, 3, 4);
            this.fixTableLayoutPanel1.Controls.Add(this.UsingOpenFileTxt, 0, 4);
            this.fixTableLayoutPanel1.Controls.Add(this.InstructionsLabel, 0, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.AddressInstructionsLabel, 4, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.Button_JustSave, 5, 4);
            this.fixTableLayoutPanel1.Controls.Add(this.FinishSync, 6, 4);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 5;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fixTableLayoutPanel1.Size = new System.Drawing.Size(984, 467);
            this.fixTableLayoutPanel1.TabIndex = 7;
            // 
            // FinishSync
            // 
            this.FinishSync.Location = new System.Drawing.Point(847, 430);
            this.FinishSync.Name = "FinishSync";
            this.FinishSync.Size = new System.Drawing.Size(133, 30);
            this.FinishSync.TabIndex = 0;
            this.FinishSync.Text = "Save and Sync Now";
            this.FinishSync.Click += new System.EventHandler(this.FinishSync_Click);
            // 
            // ClassGrid
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ClassGrid.DisplayLayout.Appearance = appearance1;
            this.ClassGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ClassGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ClassGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ClassGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ClassGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ClassGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ClassGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.ClassGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ClassGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ClassGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ClassGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ClassGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ClassGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ClassGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.ClassGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ClassGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ClassGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.ClassGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.ClassGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ClassGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ClassGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.ClassGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClassGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.ClassGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ClassGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ClassGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ClassGrid.Location = new System.Drawing.Point(3, 103);
            this.ClassGrid.Name = "ClassGrid";
            this.ClassGrid.Size = new System.Drawing.Size(244, 321);
            this.ClassGrid.TabIndex = 2;
            this.ClassGrid.Text = "ultraGrid1";
            // 
            // ListofLocations
            // 
            this.fixTableLayoutPanel1.SetColumnSpan(this.ListofLocations, 5);
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ListofLocations.DisplayLayout.Appearance = appearance13;
            this.ListofLocations.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ListofLocations.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.ListofLocations.DisplayLayout.GroupByBox.Appearance = appearance14;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ListofLocations.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
            this.ListofLocations.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance16.BackColor2 = System.Drawing.SystemColors.Control;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ListofLocations.DisplayLayout.GroupByBox.PromptAppearance = appearance16;
            this.ListofLocations.DisplayLayout.MaxColScrollRegions = 1;
            this.ListofLocations.DisplayLayout.MaxRowScrollRegions = 1;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ListofLocations.DisplayLayout.Override.ActiveCellAppearance = appearance17;
            appearance18.BackColor = System.Drawing.SystemColors.Highlight;
            appearance18.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ListofLocations.DisplayLayout.Override.ActiveRowAppearance = appearance18;
            this.ListofLocations.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ListofLocations.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            this.ListofLocations.DisplayLayout.Override.CardAreaAppearance = appearance19;
            appearance20.BorderColor = System.Drawing.Color.Silver;
            appearance20.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ListofLocations.DisplayLayout.Override.CellAppearance = appearance20;
            this.ListofLocations.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ListofLocations.DisplayLayout.Override.CellPadding = 0;
            appearance21.BackColor = System.Drawing.SystemColors.Control;
            appearance21.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance21.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance21.BorderColor = System.Drawing.SystemColors.Window;
            this.ListofLocations.DisplayLayout.Override.GroupByRowAppearance = appearance21;
            appearance22.TextHAlignAsString = "Left";
            this.ListofLocations.DisplayLayout.Override.HeaderAppearance = appearance22;
            this.ListofLocations.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ListofLocations.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            this.ListofLocations.DisplayLayout.Override.RowAppearance = appearance23;
            this.ListofLocations.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ListofLocations.DisplayLayout.Override.TemplateAddRowAppearance = appearance24;
            this.ListofLocations.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ListofLocations.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ListofLocations.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.ListofLocations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListofLocations.Location = new System.Drawing.Point(273, 103);
            this.ListofLocations.Name = "ListofLocations";
            this.ListofLocations.Size = new System.Drawing.Size(708, 321);
            this.ListofLocations.TabIndex = 3;
            this.ListofLocations.Text = "ultraGrid1";
            this.ListofLocations.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ListofLocations_InitializeRow);
            this.ListofLocations.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ListofLocations_ClickCellButton);
            // 
            // ShowUnLinkedLocations
            // 
            this.ShowUnLinkedLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ShowUnLinkedLocations.AutoSize = true;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ShowUnLinkedLocations, 2);
            this.ShowUnLinkedLocations.Location = new System.Drawing.Point(775, 62);
            this.ShowUnLinkedLocations.Name = "ShowUnLinkedLocations";
            this.ShowUnLinkedLocations.Size = new System.Drawing.Size(166, 16);
            this.ShowUnLinkedLocations.TabIndex = 5;
            this.ShowUnLinkedLocations.Text = "Show only un-linked locations";
            this.ShowUnLinkedLocations.UseVisualStyleBackColor = true;
            this.ShowUnLinkedLocations.CheckedChanged += new System.EventHandler(this.ShowUnLinkedLocations_CheckedChanged);
            // 
            // ShowUnLinkedClasses
            // 
            this.ShowUnLinkedClasses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ShowUnLinkedClasses.AutoSize = true;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ShowUnLinkedClasses, 2);
            this.ShowUnLinkedClasses.Location = new System.Drawing.Point(3, 62);
            this.ShowUnLinkedClasses.Name = "ShowUnLinkedClasses";
            this.ShowUnLinkedClasses.Size = new System.Drawing.Size(160, 16);
            this.ShowUnLinkedClasses.TabIndex = 4;
            this.ShowUnLinkedClasses.Text = "Show only un-linked Classes";
            this.ShowUnLinkedClasses.UseVisualStyleBackColor = true;
            this.ShowUnLinkedClasses.CheckedChanged += new System.EventHandler(this.ShowUnLinkedClasses_CheckedChanged);
            // 
            // StepOneLabel
            // 
            appearance25.ForeColor = System.Drawing.Color.Blue;
            this.StepOneLabel.Appearance = appearance25;
            this.StepOneLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StepOneLabel.Location = new System.Drawing.Point(3, 84);
            this.StepOneLabel.Name = "StepOneLabel";
            this.StepOneLabel.Size = new System.Drawing.Size(244, 13);
            this.StepOneLabel.TabIndex = 7;
            this.StepOneLabel.Text = "Step 1: Select the Class that you want to link.";
            // 
            // Step2Label
            // 
            appearance26.ForeColor = System.Drawing.Color.Blue;
            this.Step2Label.Appearance = appearance26;
            this.fixTableLayoutPanel1.SetColumnSpan(this.Step2Label, 2);
            this.Step2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Step2Label.Location = new System.Drawing.Point(273, 84);
            this.Step2Label.Name = "Step2Label";
            this.Step2Label.Size = new System.Drawing.Size(439, 13);
            this.Step2Label.TabIndex = 8;
            this.Step2Label.Text = "Step 2: Select the Location Row that you want link to. Then click the \"Link\" button. ";
            // 
            // StepThreeLabel
            // 
            this.StepThreeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            appearance27.ForeColor = System.Drawing.Color.Blue;
            this.StepThreeLabel.Appearance = appearance27;
            this.fixTableLayoutPanel1.SetColumnSpan(this.StepThreeLabel, 2);
            this.StepThreeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.StepThreeLabel.Location = new System.Drawing.Point(570, 437);
            this.StepThreeLabel.Name = "StepThreeLabel";
            this.StepThreeLabel.Size = new System.Drawing.Size(171, 20);
            this.StepThreeLabel.TabIndex = 9;
            this.StepThreeLabel.Text = "Step 3: Save your Classes.";
            // 
            // UsingOpenFileTxt
            // 
            this.UsingOpenFileTxt.Anchor = System.Windows.Forms.AnchorStyles.Left;
            appearance28.FontData.SizeInPoints = 10F;
            this.UsingOpenFileTxt.Appearance = appearance28;
            this.fixTableLayoutPanel1.SetColumnSpan(this.UsingOpenFileTxt, 3);
            this.UsingOpenFileTxt.Location = new System.Drawing.Point(3, 438);
            this.UsingOpenFileTxt.Name = "UsingOpenFileTxt";
            this.UsingOpenFileTxt.Size = new System.Drawing.Size(561, 18);
            this.UsingOpenFileTxt.TabIndex = 1;
            this.UsingOpenFileTxt.Text = "Using Current File:";
            // 
            // InstructionsLabel
            // 
            this.fixTableLayoutPanel1.SetColumnSpan(this.InstructionsLabel, 3);
            this.InstructionsLabel.Location = new System.Drawing.Point(3, 3);
            this.InstructionsLabel.Name = "InstructionsLabel";
            this.InstructionsLabel.Size = new System.Drawing.Size(460, 52);
            this.InstructionsLabel.TabIndex = 10;
            this.InstructionsLabel.TabStop = true;
            this.InstructionsLabel.Value = resources.GetString("InstructionsLabel.Value");
            // 
            // AddressInstructionsLabel
            // 
            this.fixTableLayoutPanel1.SetColumnSpan(this.AddressInstructionsLabel, 3);
            this.AddressInstructionsLabel.Location = new System.Drawing.Point(718, 3);
            this.AddressInstructionsLabel.Name = "AddressInstructionsLabel";
            this.AddressInstructionsLabel.Size = new System.Drawing.Size(247, 53);
            this.AddressInstructionsLabel.TabIndex = 11;
            this.AddressInstructionsLabel.TabStop = true;
            this.AddressInstructionsLabel.Value = "If you need to change the manually entered address for a location click the <span style=\"color:Blue;\">Reset Address</span> button on that location's row.";
            // 
            // Button_JustSave
            // 
            this.Button_JustSave.Location = new System.Drawing.Point(775, 430);
            this.Button_JustSave.Name = "Button_JustSave";
            this.Button_JustSave.Size = new System.Drawing.Size(64, 30);
            this.Button_JustSave.TabIndex = 12;
            this.Button_JustSave.Text = "Save";
            this.Button_JustSave.Click += new System.EventHandler(this.Button_JustSave_Click);
            // 
            // ByClassForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(984, 467);
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ByClassForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link Location By Class";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ByClassForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.Classes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Locations)).EndInit();
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.fixTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ClassGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ListofLocations)).EndInit();
            this.ResumeLayout(false);

        }

        private Infragistics.Win.Misc.UltraButton FinishSync;
        private Infragistics.Win.Misc.UltraLabel UsingOpenFileTxt;
        private Infragistics.Win.UltraWinGrid.UltraGrid ClassGrid;
        private Infragistics.Win.UltraWinGrid.UltraGrid ListofLocations;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource Classes;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource Locations;
        private System.Windows.Forms.CheckBox ShowUnLinkedClasses;
        private System.Windows.Forms.CheckBox ShowUnLinkedLocations;
        private FixTableLayoutPanel fixTableLayoutPanel1;
        private Infragistics.Win.Misc.UltraLabel StepOneLabel;
        private Infragistics.Win.Misc.UltraLabel Step2Label;
        private Infragistics.Win.Misc.UltraLabel StepThreeLabel;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel InstructionsLabel;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel AddressInstructionsLabel;
        private Infragistics.Win.Misc.UltraButton Button_JustSave;
    }
}
