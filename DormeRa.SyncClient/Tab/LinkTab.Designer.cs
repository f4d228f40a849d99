namespace DormeRa.SyncClient.Tab
{
    partial class LinkTab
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fixPanel1 = new DormeRa.SyncClient.FixPanel();
            this.fileSelectionControl1 = new DormeRa.SyncClient.ResizableControls.FileSelectionControl();
            this.weltebexLoginControl1 = new DormeRa.SyncClient.WeltebexLoginControl();
            this.fixPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixPanel1
            // 
            this.fixPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fixPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.fixPanel1.Controls.Add(this.fileSelectionControl1);
            this.fixPanel1.Controls.Add(this.weltebexLoginControl1);
            this.fixPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixPanel1.Name = "fixPanel1";
            this.fixPanel1.Size = new System.Drawing.Size(790, 465);
            this.fixPanel1.TabIndex = 7;
            // 
            // fileSelectionControl1
            // 
            this.fileSelectionControl1.BackColor = System.Drawing.SystemColors.Control;
            this.fileSelectionControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileSelectionControl1.Location = new System.Drawing.Point(0, 0);
            this.fileSelectionControl1.Margin = new System.Windows.Forms.Padding(0);
            this.fileSelectionControl1.Name = "fileSelectionControl1";
            this.fileSelectionControl1.Size = new System.Drawing.Size(790, 465);
            this.fileSelectionControl1.TabIndex = 1;
            // 
            // weltebexLoginControl1
            // 
            this.weltebexLoginControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.weltebexLoginControl1.BackColor = System.Drawing.SystemColors.Control;
            this.weltebexLoginControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.weltebexLoginControl1.Location = new System.Drawing.Point(93, 30);
            this.weltebexLoginControl1.Name = "weltebexLoginControl1";
            this.weltebexLoginControl1.Size = new System.Drawing.Size(604, 405);
            this.weltebexLoginControl1.TabIndex = 1;
            // 
            // LinkTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.fixPanel1);
            this.Name = "LinkTab";
            this.Size = new System.Drawing.Size(790, 465);
            this.fixPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private WeltebexLoginControl weltebexLoginControl1;
        private ResizableControls.FileSelectionControl fileSelectionControl1;
        private FixPanel fixPanel1;
    }
}
