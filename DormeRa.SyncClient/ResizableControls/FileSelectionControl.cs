/*
 * Shows the signed-in user's locations in a grid above three buttons. Each button starts a linking
 * workflow for the hosting form, passing the contributor credentials held by WeltebexLoginControl.
 * The grid stays empty until SetupForm is first called. After that, every LocationsLoaded
 * notification refills it, handed to the UI thread when needed. Without the unsubscribe on
 * dispose, the static event would keep this control reachable and keep calling into it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using DormeRa.SyncService.Shared.GenericQueries;

namespace DormeRa.SyncClient.ResizableControls
{
    /// <summary>
    /// Shown on the Link tab after sign-in: lists the user's locations and starts the linking
    /// workflows with the signed-in user's credentials.
    /// </summary>
    public class FileSelectionControl : WeltebexUserControl
    {
        public FileSelectionControl()
        {
            InitializeComponent();

            // The event is static, so the handler is removed on dispose, as LinkTab does.
            WeltebexLoginControl.LocationsLoaded += LocationsLoaded;
            Disposed += (sender, args) => WeltebexLoginControl.LocationsLoaded -= LocationsLoaded;
        }

        /// <summary>
        /// True once SetupForm has filled the grid.
        /// </summary>
        public bool GridSet { get; private set; }

        public void SetupForm()
        {
            if (InvokeRequired)
            {
                // Hands itself to ControlExtensions.Invoke and returns, so the body below only
                // runs when no invoke is required.
                ControlExtensions.Invoke(this, new Action(SetupForm));
                return;
            }

            // A null Locations list loads an empty grid instead of throwing.
            linkLocationGrid1.LoadGrid(WeltebexLoginControl.Locations ?? new List<Location>());
            // This is set only after the first load, so reloads that arrive earlier are ignored by
            // LocationsLoaded.
            GridSet = true;
        }

        /// <summary>
        /// Locations reload after every link and sync start; a grid already shown follows them.
        /// </summary>
        private void LocationsLoaded(IList<Location> locations)
        {
            // Before the first SetupForm call this does nothing. After it, each reload refills the
            // grid from WeltebexLoginControl.Locations.
            if (GridSet)
            {
                SetupForm();
            }
        }

        private void LinkQuickBooks_Click(object sender, EventArgs e)
        {
            // FindForm supplies the hosting form and returns null when the control is not on one.
            // The credentials are read at click time, so each workflow gets the current sign-in's
            // values.
            new QuickBooksWorkflow.Workflow(FindForm(), WeltebexLoginControl.ContributorUsername, WeltebexLoginControl.ContributorPassword).Start();
        }

        private void LinkAccountRight_Click(object sender, EventArgs e)
        {
            new AccountRightWorkflow.Workflow(FindForm(), WeltebexLoginControl.ContributorUsername, WeltebexLoginControl.ContributorPassword).Start();
        }

        private void LinkFolders_Click(object sender, EventArgs e)
        {
            new Linking.QuickbooksAsFolder.Workflow(FindForm(), WeltebexLoginControl.ContributorUsername, WeltebexLoginControl.ContributorPassword).Start();
        }

        #region Component Designer generated code

        private IContainer components = null;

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
            this.fixTableLayoutPanel1 = new DormeRa.SyncClient.FixTableLayoutPanel();
            this.LocationsText = new Infragistics.Win.Misc.UltraLabel();
            this.linkLocationGrid1 = new DormeRa.SyncClient.Grid.LinkLocationGrid();
            this.buttonPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.LinkQuickBooks = new Infragistics.Win.Misc.UltraButton();
            this.LinkAccountRight = new Infragistics.Win.Misc.UltraButton();
            this.LinkFolders = new Infragistics.Win.Misc.UltraButton();
            this.fixTableLayoutPanel1.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixTableLayoutPanel1
            // 
            this.fixTableLayoutPanel1.ColumnCount = 1;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.Controls.Add(this.LocationsText, 0, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.linkLocationGrid1, 0, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.buttonPanel, 0, 2);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 3;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.fixTableLayoutPanel1.Size = new System.Drawing.Size(790, 465);
            this.fixTableLayoutPanel1.TabIndex = 0;
            // 
            // LocationsText
            // 
            this.LocationsText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LocationsText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LocationsText.Location = new System.Drawing.Point(3, 3);
            this.LocationsText.Name = "LocationsText";
            this.LocationsText.Size = new System.Drawing.Size(784, 24);
            this.LocationsText.TabIndex = 0;
            this.LocationsText.Text = "Your locations and the files linked to them. Link a file to a location:";
            // 
            // linkLocationGrid1
            // 
            this.linkLocationGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLocationGrid1.Location = new System.Drawing.Point(3, 33);
            this.linkLocationGrid1.Name = "linkLocationGrid1";
            this.linkLocationGrid1.Size = new System.Drawing.Size(784, 385);
            this.linkLocationGrid1.TabIndex = 1;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.LinkQuickBooks);
            this.buttonPanel.Controls.Add(this.LinkAccountRight);
            this.buttonPanel.Controls.Add(this.LinkFolders);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(3, 424);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(784, 38);
            this.buttonPanel.TabIndex = 2;
            // 
            // LinkQuickBooks
            // 
            this.LinkQuickBooks.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LinkQuickBooks.Name = "LinkQuickBooks";
            this.LinkQuickBooks.AutoSize = true;
            this.LinkQuickBooks.Size = new System.Drawing.Size(160, 30);
            this.LinkQuickBooks.TabIndex = 0;
            this.LinkQuickBooks.Text = "Link Open QuickBooks File";
            this.LinkQuickBooks.Click += new System.EventHandler(this.LinkQuickBooks_Click);
            // 
            // LinkAccountRight
            // 
            this.LinkAccountRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LinkAccountRight.Name = "LinkAccountRight";
            this.LinkAccountRight.AutoSize = true;
            this.LinkAccountRight.Size = new System.Drawing.Size(160, 30);
            this.LinkAccountRight.TabIndex = 1;
            this.LinkAccountRight.Text = "Link AccountRight File";
            this.LinkAccountRight.Click += new System.EventHandler(this.LinkAccountRight_Click);
            // 
            // LinkFolders
            // 
            this.LinkFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.LinkFolders.Name = "LinkFolders";
            this.LinkFolders.AutoSize = true;
            this.LinkFolders.Size = new System.Drawing.Size(160, 30);
            this.LinkFolders.TabIndex = 2;
            this.LinkFolders.Text = "Link Recorded Folders";
            this.LinkFolders.Click += new System.EventHandler(this.LinkFolders_Click);
            // 
            // FileSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.Name = "FileSelectionControl";
            this.Size = new System.Drawing.Size(790, 465);
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private FixTableLayoutPanel fixTableLayoutPanel1;
        private Infragistics.Win.Misc.UltraLabel LocationsText;
        private Grid.LinkLocationGrid linkLocationGrid1;
        private System.Windows.Forms.FlowLayoutPanel buttonPanel;
        private Infragistics.Win.Misc.UltraButton LinkQuickBooks;
        private Infragistics.Win.Misc.UltraButton LinkAccountRight;
        private Infragistics.Win.Misc.UltraButton LinkFolders;
    }
}
