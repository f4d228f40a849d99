namespace DormeRa.SyncClient.AutoUpdate
{
    partial class AutoUpdateForm
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinProgressBar.UltraProgressBar downloadProgress;
        private FixPanel fixPanel1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoUpdateForm));
            this.downloadProgress = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            this.fixPanel1 = new FixPanel();
            this.fixPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // downloadProgress
            // 
            this.downloadProgress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.downloadProgress.Location = new System.Drawing.Point(3, 3);
            this.downloadProgress.Name = "downloadProgress";
            this.downloadProgress.Size = new System.Drawing.Size(296, 23);
            this.downloadProgress.TabIndex = 0;
            this.downloadProgress.Text = "Downloading Update";
            // 
            // fixPanel1
            // 
            this.fixPanel1.Controls.Add(this.downloadProgress);
            this.fixPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixPanel1.Name = "ultraPanel1";
            this.fixPanel1.Size = new System.Drawing.Size(302, 30);
            this.fixPanel1.TabIndex = 1;
            // 
            // AutoUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(302, 30);
            this.Controls.Add(this.fixPanel1);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(900, 69);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(200, 69);
            this.Name = "AutoUpdateForm";
            this.Text = "Weltebex Updater";
            this.fixPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
