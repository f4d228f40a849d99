namespace DormeRa.SyncClient.AccountRightWorkflow
{
    partial class Credentials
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
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.AccountRightSave = new Infragistics.Win.Misc.UltraButton();
            this.AccountRightCancel = new Infragistics.Win.Misc.UltraButton();
            this.fixTableLayoutPanel1 = new DormeRa.SyncClient.FixTableLayoutPanel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.AccountRightFilePath = new Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor();
            this.AccountRightUsername = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.AccountRightPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.AccountRightBrowse = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.fixTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AccountRightUsername)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AccountRightPassword)).BeginInit();
            this.SuspendLayout();
            // 
            // AccountRightSave
            // 
            this.AccountRightSave.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.AccountRightSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.AccountRightSave.Location = new System.Drawing.Point(480, 290);
            this.AccountRightSave.Name = "AccountRightSave";
            this.AccountRightSave.Size = new System.Drawing.Size(100, 30);
            this.AccountRightSave.TabIndex = 4;
            this.AccountRightSave.Text = "Save";
            this.AccountRightSave.Click += new System.EventHandler(this.AccountRightSave_Click);
            // 
            // AccountRightCancel
            // 
            this.AccountRightCancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.AccountRightCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AccountRightCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.AccountRightCancel.Location = new System.Drawing.Point(586, 290);
            this.AccountRightCancel.Name = "AccountRightCancel";
            this.AccountRightCancel.Size = new System.Drawing.Size(94, 30);
            this.AccountRightCancel.TabIndex = 5;
            this.AccountRightCancel.Text = "Cancel";
            // 
            // fixTableLayoutPanel1
            // 
            this.fixTableLayoutPanel1.AutoScroll = true;
            this.fixTableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.fixTableLayoutPanel1.ColumnCount = 5;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.94736F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel1, 1, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel2, 1, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel3, 1, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.AccountRightFilePath, 2, 4);
            this.fixTableLayoutPanel1.Controls.Add(this.AccountRightUsername, 2, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.AccountRightPassword, 2, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.AccountRightBrowse, 3, 4);
            this.fixTableLayoutPanel1.Controls.Add(this.AccountRightCancel, 3, 6);
            this.fixTableLayoutPanel1.Controls.Add(this.AccountRightSave, 2, 6);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel4, 1, 4);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel5, 1, 1);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 8;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.fixTableLayoutPanel1.Size = new System.Drawing.Size(735, 451);
            this.fixTableLayoutPanel1.TabIndex = 0;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ultraLabel1.AutoSize = true;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ultraLabel1, 3);
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(223, 34);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(287, 31);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "AccountRight Connection";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.ultraLabel2.Location = new System.Drawing.Point(54, 163);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(127, 23);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Username:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.ultraLabel3.Location = new System.Drawing.Point(54, 193);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(119, 18);
            this.ultraLabel3.TabIndex = 3;
            this.ultraLabel3.Text = "Password:";
            // 
            // AccountRightFilePath
            // 
            appearance10.BackColor = System.Drawing.Color.White;
            this.AccountRightFilePath.Appearance = appearance10;
            this.AccountRightFilePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccountRightFilePath.Location = new System.Drawing.Point(204, 223);
            this.AccountRightFilePath.Name = "AccountRightFilePath";
            this.AccountRightFilePath.ReadOnly = true;
            this.AccountRightFilePath.ScrollBarDisplayStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarDisplayStyle.Never;
            this.AccountRightFilePath.Size = new System.Drawing.Size(376, 24);
            this.AccountRightFilePath.TabIndex = 3;
            this.AccountRightFilePath.TabStop = false;
            this.AccountRightFilePath.Value = "";
            this.AccountRightFilePath.WrapText = false;
            this.AccountRightFilePath.TextChanged += new System.EventHandler(this.AccountRightFilePath_TextChanged);
            // 
            // AccountRightUsername
            // 
            appearance11.BackColor = System.Drawing.Color.White;
            this.AccountRightUsername.Appearance = appearance11;
            this.AccountRightUsername.BackColor = System.Drawing.Color.White;
            this.AccountRightUsername.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccountRightUsername.Location = new System.Drawing.Point(204, 163);
            this.AccountRightUsername.Name = "AccountRightUsername";
            this.AccountRightUsername.Size = new System.Drawing.Size(376, 21);
            this.AccountRightUsername.TabIndex = 0;
            this.AccountRightUsername.TextChanged += new System.EventHandler(this.AccountRightUsername_TextChanged);
            // 
            // AccountRightPassword
            // 
            appearance12.BackColor = System.Drawing.Color.White;
            this.AccountRightPassword.Appearance = appearance12;
            this.AccountRightPassword.BackColor = System.Drawing.Color.White;
            this.AccountRightPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccountRightPassword.Location = new System.Drawing.Point(204, 193);
            this.AccountRightPassword.Name = "AccountRightPassword";
            this.AccountRightPassword.PasswordChar = '*';
            this.AccountRightPassword.Size = new System.Drawing.Size(376, 21);
            this.AccountRightPassword.TabIndex = 1;
            // 
            // AccountRightBrowse
            // 
            this.AccountRightBrowse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccountRightBrowse.Location = new System.Drawing.Point(586, 223);
            this.AccountRightBrowse.Name = "AccountRightBrowse";
            this.AccountRightBrowse.Size = new System.Drawing.Size(94, 24);
            this.AccountRightBrowse.TabIndex = 3;
            this.AccountRightBrowse.Text = "Browse";
            this.AccountRightBrowse.Click += new System.EventHandler(this.AccountRightBrowse_Click);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.ultraLabel4.Location = new System.Drawing.Point(54, 223);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(119, 18);
            this.ultraLabel4.TabIndex = 10;
            this.ultraLabel4.Text = "AccountRight File:";
            // 
            // ultraLabel5
            // 
            this.fixTableLayoutPanel1.SetColumnSpan(this.ultraLabel5, 3);
            this.ultraLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ultraLabel5.Location = new System.Drawing.Point(54, 103);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(626, 54);
            this.ultraLabel5.TabIndex = 11;
            this.ultraLabel5.Text = "To link the AccountRight file to Weltebex, enter the username and password for the " +
    "file, then navigate to the file using the Browse button.";
            // 
            // Credentials
            // 
            this.AcceptButton = this.AccountRightSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.CancelButton = this.AccountRightCancel;
            this.ClientSize = new System.Drawing.Size(735, 451);
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 450);
            this.Name = "Credentials";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.fixTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AccountRightUsername)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AccountRightPassword)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor AccountRightFilePath;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton AccountRightSave;
        private Infragistics.Win.Misc.UltraButton AccountRightCancel;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor AccountRightUsername;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor AccountRightPassword;
        private Infragistics.Win.Misc.UltraButton AccountRightBrowse;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private FixTableLayoutPanel fixTableLayoutPanel1;
    }
}
