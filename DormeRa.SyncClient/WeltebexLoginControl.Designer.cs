using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using DormeRa.SyncClient.Syncing;
using System;
using System.Security;
using System.Windows.Forms;
using DormeRa.SyncClient.AutoUpdate;
using DormeRa.SyncClient.ResizableControls;
using DormeRa.SyncClient.ServiceConnection;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.GenericQueries;
using Infragistics.Win.FormattedLinkLabel;
using System.Resources;
using System.ComponentModel;

namespace DormeRa.SyncClient
{
    partial class WeltebexLoginControl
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
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WeltebexLoginControl));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.Register = new System.Windows.Forms.GroupBox();
            this.marketingText = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.fixPanel1 = new DormeRa.SyncClient.FixPanel();
            this.fixTableLayoutPanel1 = new DormeRa.SyncClient.FixTableLayoutPanel();
            this.ForgotPassword = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.Accept = new Infragistics.Win.Misc.UltraButton();
            this.PasswordInput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.Password = new Infragistics.Win.Misc.UltraLabel();
            this.UsernameInput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.Username = new Infragistics.Win.Misc.UltraLabel();
            this.Register.SuspendLayout();
            this.fixPanel1.SuspendLayout();
            this.fixTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UsernameInput)).BeginInit();
            this.SuspendLayout();
            // 
            // Register
            // 
            this.Register.Controls.Add(this.marketingText);
            this.Register.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Register.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Register.Location = new System.Drawing.Point(303, 3);
            this.Register.Name = "Register";
            this.Register.Padding = new System.Windows.Forms.Padding(10);
            this.fixTableLayoutPanel1.SetRowSpan(this.Register, 4);
            this.Register.Size = new System.Drawing.Size(294, 233);
            this.Register.TabIndex = 1;
            this.Register.TabStop = false;
            this.Register.Text = "Register";
            this.Register.Enter += new System.EventHandler(this.Register_Enter);
            // 
            // marketingText
            // 
            appearance7.FontData.Name = "Microsoft Sans Serif";
            appearance7.FontData.SizeInPoints = 9F;
            this.marketingText.Appearance = appearance7;
            this.marketingText.Location = new System.Drawing.Point(6, 22);
            this.marketingText.Name = "marketingText";
            this.marketingText.Size = new System.Drawing.Size(283, 184);
            this.marketingText.TabIndex = 0;
            this.marketingText.TabStop = true;
            this.marketingText.Value = resources.GetString("marketingText.Value");
            // 
            // fixPanel1
            // 
            this.fixPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fixPanel1.Controls.Add(this.fixTableLayoutPanel1);
            this.fixPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixPanel1.Name = "fixPanel1";
            this.fixPanel1.Size = new System.Drawing.Size(600, 239);
            this.fixPanel1.TabIndex = 0;
            // 
            // fixTableLayoutPanel1
            // 
            this.fixTableLayoutPanel1.ColumnCount = 3;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.fixTableLayoutPanel1.Controls.Add(this.Register, 2, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.ForgotPassword, 0, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.Accept, 1, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.PasswordInput, 1, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.Password, 0, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.UsernameInput, 1, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.Username, 0, 0);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 4;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.Size = new System.Drawing.Size(600, 239);
            this.fixTableLayoutPanel1.TabIndex = 6;
            // 
            // ForgotPassword
            // 
            appearance1.FontData.UnderlineAsString = "True";
            appearance1.ForeColor = System.Drawing.Color.Blue;
            this.ForgotPassword.Appearance = appearance1;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ForgotPassword, 2);
            this.ForgotPassword.Location = new System.Drawing.Point(3, 123);
            this.ForgotPassword.Name = "ForgotPassword";
            this.ForgotPassword.Size = new System.Drawing.Size(100, 15);
            this.ForgotPassword.TabIndex = 5;
            this.ForgotPassword.TabStop = true;
            this.ForgotPassword.Value = "Forgot password?";
            this.ForgotPassword.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ForgotPassword_MouseClick);
            // 
            // Accept
            // 
            this.Accept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.FontData.SizeInPoints = 11F;
            this.Accept.Appearance = appearance2;
            this.Accept.Location = new System.Drawing.Point(217, 63);
            this.Accept.Name = "Accept";
            this.Accept.Size = new System.Drawing.Size(80, 30);
            this.Accept.TabIndex = 3;
            this.Accept.Text = "Login";
            this.Accept.Click += new System.EventHandler(this.Accept_Click);
            // 
            // PasswordInput
            // 
            this.PasswordInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.BackColor = System.Drawing.Color.White;
            this.PasswordInput.Appearance = appearance5;
            this.PasswordInput.BackColor = System.Drawing.Color.White;
            this.PasswordInput.Location = new System.Drawing.Point(83, 33);
            this.PasswordInput.Name = "PasswordInput";
            this.PasswordInput.PasswordChar = '*';
            this.PasswordInput.Size = new System.Drawing.Size(214, 23);
            this.PasswordInput.TabIndex = 2;
            this.PasswordInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PasswordInput_KeyPress);
            // 
            // Password
            // 
            this.Password.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Password.Location = new System.Drawing.Point(12, 33);
            this.Password.Name = "Password";
            this.Password.Size = new System.Drawing.Size(65, 23);
            this.Password.TabIndex = 3;
            this.Password.Text = "Password";
            // 
            // UsernameInput
            // 
            this.UsernameInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance6.BackColor = System.Drawing.Color.White;
            this.UsernameInput.Appearance = appearance6;
            this.UsernameInput.BackColor = System.Drawing.Color.White;
            this.UsernameInput.Location = new System.Drawing.Point(83, 3);
            this.UsernameInput.Name = "UsernameInput";
            this.UsernameInput.Size = new System.Drawing.Size(214, 23);
            this.UsernameInput.TabIndex = 1;
            // 
            // Username
            // 
            this.Username.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Username.Location = new System.Drawing.Point(12, 3);
            this.Username.Name = "Username";
            this.Username.Size = new System.Drawing.Size(65, 23);
            this.Username.TabIndex = 1;
            this.Username.Text = "Email";
            // 
            // WeltebexLoginControl
            // 
            this.Controls.Add(this.fixPanel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "WeltebexLoginControl";
            this.Size = new System.Drawing.Size(600, 239);
            this.Register.ResumeLayout(false);
            this.fixPanel1.ResumeLayout(false);
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.fixTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UsernameInput)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel Username;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor UsernameInput;
        private Infragistics.Win.Misc.UltraLabel Password;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor PasswordInput;
        private Infragistics.Win.Misc.UltraButton Accept;
        private FixPanel fixPanel1;
        private FixTableLayoutPanel fixTableLayoutPanel1;
        private System.Windows.Forms.GroupBox Register;
        private UltraFormattedLinkLabel ForgotPassword;
        private UltraFormattedLinkLabel marketingText;
    }
}
