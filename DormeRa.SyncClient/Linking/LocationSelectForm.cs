/*
 * Shows a dialog where the user picks a location to link, listing only locations not split by
 * class from the shared WeltebexLoginControl.Locations. When opened for a file, it first clears
 * that file's existing links so those locations show as free. The two buttons record in shared
 * settings whether a sync follows the link and whether the idle watcher needs extra time, then
 * close with OK only if the grid has a selection. After an OK result, callers read LocationId to
 * get the chosen location.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DormeRa.SyncClient.Grid;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncService.Shared.GenericQueries;

namespace DormeRa.SyncClient.Linking;

public class LocationSelectForm : Form
{
    /// <summary>
    /// Set only by the constructor that takes a file; the parameterless constructor leaves it null.
    /// </summary>
    private readonly string _currentFile;

    public LocationSelectForm()
    {
        InitializeComponent();
        linkLocationGrid1.LoadGrid(
            WeltebexLoginControl.Locations.Where(x => x.IsByClass == false));

        // Link and Sync is enabled only when at least one location not split by class exists. Link
        // stays enabled either way.
        LinkAndSync.Enabled = WeltebexLoginControl.Locations.Count(x => x.IsByClass == false) > 0;
    }

    public LocationSelectForm(string currentFile)
    {
        _currentFile = currentFile;
        InitializeComponent();

        // Clears every location already linked to this file before the grid loads, so the old link
        // shows as free. This edits the shared Locations objects in place, so the change is seen
        // wherever they are used.
        StripLocations(WeltebexLoginControl.Locations, _currentFile);

        linkLocationGrid1.LoadGrid(
            WeltebexLoginControl.Locations.Where(x => x.IsByClass == false));

        LinkAndSync.Enabled = WeltebexLoginControl.Locations.Count(x => x.IsByClass == false) > 0;
    }

    /// <summary>
    /// Matches by exact string equality on FilePath, so a null currentFile would match and clear
    /// every location whose FilePath is already null.
    /// </summary>
    private static void StripLocations(IEnumerable<Location> locations, string currentFile)
    {
        foreach (var location in locations.Where(location => location.FilePath == currentFile))
        {
            //strip it down
            location.ClassListId = null;
            location.ClassName = null;
            location.FilePath = null;
        }
    }

    private void LinkAndSync_Click(object sender, System.EventArgs e)
    {
        SyncClientSettings.Instance.SyncAfterLink = true;

        // turn off this flag
        IdleWatcher.NeedExtraTimeAfterLinking = false;

        // The flags above are set even when no row is chosen. OK is returned only for a nonzero
        // LocationId.
        if (LocationId != 0)
        {
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Mirrors LinkAndSync_Click with both flags reversed: no sync follows the link, and the idle
    /// watcher is told that linking needs extra time.
    /// </summary>
    private void LinkOnly_Click(object sender, System.EventArgs e)
    {
        SyncClientSettings.Instance.SyncAfterLink = false;

        IdleWatcher.NeedExtraTimeAfterLinking = true;

        if (LocationId != 0)
        {
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // InitializeComponent never assigns components, so it can still be null here and the check
        // skips disposing it.
        if (disposing && components != null)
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
        this.fixTableLayoutPanel1 = new DormeRa.SyncClient.FixTableLayoutPanel();
        this.linkLocationGrid1 = new DormeRa.SyncClient.Grid.LinkLocationGrid();
        this.Cancel = new Infragistics.Win.Misc.UltraButton();
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.LinkAndSync = new Infragistics.Win.Misc.UltraButton();
        this.LinkOnly = new Infragistics.Win.Misc.UltraButton();
        this.fixTableLayoutPanel1.SuspendLayout();
        this.tableLayoutPanel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // fixTableLayoutPanel1
        // 
        this.fixTableLayoutPanel1.ColumnCount = 2;
        this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 291F));
        this.fixTableLayoutPanel1.Controls.Add(this.linkLocationGrid1, 0, 0);
        this.fixTableLayoutPanel1.Controls.Add(this.Cancel, 0, 1);
        this.fixTableLayoutPanel1.Controls.Add(this.tableLayoutPanel1, 1, 1);
        this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
        this.fixTableLayoutPanel1.RowCount = 2;
        this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90F));
        this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
        this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.fixTableLayoutPanel1.Size = new System.Drawing.Size(761, 472);
        this.fixTableLayoutPanel1.TabIndex = 0;
        // 
        // linkLocationGrid1
        // 
        this.fixTableLayoutPanel1.SetColumnSpan(this.linkLocationGrid1, 2);
        this.linkLocationGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.linkLocationGrid1.Location = new System.Drawing.Point(3, 3);
        this.linkLocationGrid1.Name = "linkLocationGrid1";
        this.linkLocationGrid1.Size = new System.Drawing.Size(755, 418);
        this.linkLocationGrid1.TabIndex = 0;
        // 
        // Cancel
        // 
        this.Cancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
        this.Cancel.Location = new System.Drawing.Point(360, 433);
        this.Cancel.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
        this.Cancel.Name = "Cancel";
        this.Cancel.Size = new System.Drawing.Size(100, 30);
        this.Cancel.TabIndex = 2;
        this.Cancel.Text = "Cancel";
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.ColumnCount = 2;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.68421F));
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.31579F));
        this.tableLayoutPanel1.Controls.Add(this.LinkAndSync, 1, 0);
        this.tableLayoutPanel1.Controls.Add(this.LinkOnly, 0, 0);
        this.tableLayoutPanel1.Location = new System.Drawing.Point(473, 427);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 1;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tableLayoutPanel1.Size = new System.Drawing.Size(285, 42);
        this.tableLayoutPanel1.TabIndex = 4;
        // 
        // LinkAndSync
        // 
        this.LinkAndSync.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.LinkAndSync.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.LinkAndSync.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
        this.LinkAndSync.Location = new System.Drawing.Point(101, 6);
        this.LinkAndSync.Name = "LinkAndSync";
        this.LinkAndSync.Size = new System.Drawing.Size(181, 30);
        this.LinkAndSync.TabIndex = 1;
        this.LinkAndSync.Text = "Link and Sync Now";
        this.LinkAndSync.Click += new System.EventHandler(this.LinkAndSync_Click);
        // 
        // LinkOnly
        // 
        this.LinkOnly.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.LinkOnly.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.LinkOnly.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
        this.LinkOnly.Location = new System.Drawing.Point(4, 6);
        this.LinkOnly.Name = "LinkOnly";
        this.LinkOnly.Size = new System.Drawing.Size(89, 30);
        this.LinkOnly.TabIndex = 2;
        this.LinkOnly.Text = "Link";
        this.LinkOnly.Click += new System.EventHandler(this.LinkOnly_Click);
        // 
        // LocationSelectForm
        // 
        this.AcceptButton = this.LinkAndSync;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.Cancel;
        this.ClientSize = new System.Drawing.Size(761, 472);
        this.Controls.Add(this.fixTableLayoutPanel1);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(700, 450);
        this.Name = "LocationSelectForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Location Select";
        this.fixTableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    private FixTableLayoutPanel fixTableLayoutPanel1;
    private Infragistics.Win.Misc.UltraButton LinkAndSync;
    private LinkLocationGrid linkLocationGrid1;
    private Infragistics.Win.Misc.UltraButton Cancel;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private Infragistics.Win.Misc.UltraButton LinkOnly;


    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Zero means no location is selected, which the click handlers rely on.
    /// </summary>
    public int LocationId
    {
        // Reads the grid's current selection on each access instead of keeping a copy, so the
        // value follows whatever row is selected at that moment.
        get { return linkLocationGrid1.SelectedLocationId; }
    }
}
