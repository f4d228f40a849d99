namespace DormeRa.SyncClient.QuickBooksWorkflow
{
	partial class SelectTierForm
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
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTierForm));
			this.ultraTree1 = new Infragistics.Win.UltraWinTree.UltraTree();
			this.SaveButton = new Infragistics.Win.Misc.UltraButton();
			this.ultraTree2 = new Infragistics.Win.UltraWinTree.UltraTree();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.TierLabel = new System.Windows.Forms.Label();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTree2)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraTree1
			// 
			this.ultraTree1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ultraTree1.Appearance = appearance1;
			this.ultraTree1.Enabled = false;
			this.ultraTree1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.ultraTree1.Location = new System.Drawing.Point(14, 95);
			this.ultraTree1.Name = "ultraTree1";
			this.ultraTree1.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
			_override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.SingleAutoDrag;
			_override1.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.CheckOnExpand;
			this.ultraTree1.Override = _override1;
			this.ultraTree1.Size = new System.Drawing.Size(458, 356);
			this.ultraTree1.TabIndex = 3;
			this.ultraTree1.ViewStyle = Infragistics.Win.UltraWinTree.ViewStyle.Standard;
			// 
			// SaveButton
			// 
			this.SaveButton.Enabled = false;
			this.SaveButton.Location = new System.Drawing.Point(684, 12);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(87, 23);
			this.SaveButton.TabIndex = 1;
			this.SaveButton.Text = "Next >>";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// ultraTree2
			// 
			this.ultraTree2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			appearance2.BackColor = System.Drawing.SystemColors.Window;
			appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.ultraTree2.Appearance = appearance2;
			this.ultraTree2.Location = new System.Drawing.Point(495, 95);
			this.ultraTree2.Name = "ultraTree2";
			this.ultraTree2.Size = new System.Drawing.Size(276, 355);
			this.ultraTree2.TabIndex = 4;
			// 
			// comboBox1
			// 
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(139, 52);
			this.comboBox1.MaxDropDownItems = 20;
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(41, 21);
			this.comboBox1.TabIndex = 6;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// TierLabel
			// 
			this.TierLabel.AutoSize = true;
			this.TierLabel.Location = new System.Drawing.Point(11, 55);
			this.TierLabel.Name = "TierLabel";
			this.TierLabel.Size = new System.Drawing.Size(122, 13);
			this.TierLabel.TabIndex = 7;
			this.TierLabel.Text = "Please Select a Tier";
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ultraLabel1.Location = new System.Drawing.Point(14, 12);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(621, 40);
			this.ultraLabel1.TabIndex = 9;
			this.ultraLabel1.Text = resources.GetString("ultraLabel1.Text");
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(203, 80);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(69, 15);
			this.ultraLabel2.TabIndex = 10;
			this.ultraLabel2.Text = "All Classes";
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Location = new System.Drawing.Point(589, 80);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(100, 15);
			this.ultraLabel3.TabIndex = 11;
			this.ultraLabel3.Text = "Selected Classes";
			// 
			// SelectTierForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 462);
			this.Controls.Add(this.ultraLabel3);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.TierLabel);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.ultraTree2);
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.ultraTree1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectTierForm";
			this.ShowIcon = false;
			this.Text = "Select Class Tier";
			((System.ComponentModel.ISupportInitialize)(this.ultraTree1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTree2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private Infragistics.Win.UltraWinTree.UltraTree ultraTree1;
		private Infragistics.Win.Misc.UltraButton SaveButton;
		private Infragistics.Win.UltraWinTree.UltraTree ultraTree2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label TierLabel;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
	}
}
