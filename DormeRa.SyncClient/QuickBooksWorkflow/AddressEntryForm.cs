/*
 * Collects a postal address in a modal dialog. A caller passes a location to SetAddress, which
 * copies its address into the text boxes and selects the matching country, then the matching
 * state. Choosing a country rebinds the state list to that country's states. Confirm runs every
 * field's Validating handler, each of which flags an empty field through its own error provider,
 * and closes with OK only when all of them pass. The caller then reads the entries back through
 * GetAddress, which needs both a state and a country selected.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using MelreNex.CyleBex.Shared.Enumeration;
using DormeRa.SyncClient.ServiceConnection;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    /// <summary>
    /// Address dialog: SetAddress fills the fields from a location, and GetAddress reads them back
    /// as a new AddressModel.
    /// </summary>
    public class AddressEntryForm : Form
    {
        public AddressEntryForm()
        {
            // InitializeComponent has to run first: it creates the combo boxes and attaches
            // countryBox_SelectedIndexChanged before the country list is bound here.
            this.InitializeComponent();
            // The list holds CountryEnum objects, not strings; GetAddress maps the selected one
            // back to a CountryEnum through its ToString text.
            this.countryBox.DataSource = Enumeration.GetAll<CountryEnum>();
            // Starts with US states until a country selection rebinds the list.
            this.stateBox.DataSource = Enumeration.GetAll<StateEnum.USAState>();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modally shown form with OK. Every field's Validating
            // handler runs first, so a field never entered (a state or country SetAddress left
            // empty) keeps the form open with its error shown.
            if (!this.ValidateChildren())
                return;
            this.DialogResult = DialogResult.OK;
        }

        private void address_Validating(object sender, CancelEventArgs e)
        {
            // Whitespace-only text counts as empty. Cancelling keeps focus in the box until text
            // is entered.
            if (this.address.Text.Trim() == "")
            {
                this.errorProvider1.SetError(this.address, "Name is required");
                e.Cancel = true;
                return;
            }
            // An empty message clears the error icon once the field is filled.
            this.errorProvider1.SetError(this.address, "");
        }

        private void cityBox_Validating(object sender, CancelEventArgs e)
        {
            if (this.cityBox.Text.Trim() == "")
            {
                this.errorProvider2.SetError(this.cityBox, "City is required");
                e.Cancel = true;
                return;
            }
            this.errorProvider2.SetError(this.cityBox, "");
        }

        /// <summary>
        /// As with the address and city checks, only blank text fails; any non-blank zip text
        /// passes without a format check.
        /// </summary>
        private void zipBox_Validating(object sender, CancelEventArgs e)
        {
            if (this.zipBox.Text.Trim() == "")
            {
                this.errorProvider3.SetError(this.zipBox, "Zip is required");
                e.Cancel = true;
                return;
            }
            this.errorProvider3.SetError(this.zipBox, "");
        }

        private void stateBox_Validating(object sender, CancelEventArgs e)
        {
            // Index -1 means no list item is selected.
            if (this.stateBox.SelectedIndex == -1)
            {
                this.errorProvider4.SetError(this.stateBox, "State is required");
                e.Cancel = true;
                return;
            }
            this.errorProvider4.SetError(this.stateBox, "");
        }

        private void countryBox_Validating(object sender, CancelEventArgs e)
        {
            if (this.countryBox.SelectedIndex == -1)
            {
                this.errorProvider5.SetError(this.countryBox, "Country is required");
                e.Cancel = true;
                return;
            }
            this.errorProvider5.SetError(this.countryBox, "");
        }

        private void countryBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds states to those whose Country matches the selected country by display name.
            // A country with no states leaves an empty list, so the state check cannot pass.
            // A cleared country (SetAddress without one) has nothing to match; the list stays.
            if (this.countryBox.SelectedValue == null)
                return;
            // FromDisplayName is evaluated again for every state in the where clause, and casting
            // both sides to Enumeration makes == resolve against the Enumeration type. Replacing
            // DataSource drops the previous state selection, so a state picked before the country
            // has to be picked again.
            this.stateBox.DataSource = (from x in Enumeration.GetAll<StateEnum>()
                                        where (Enumeration)x.Country == (Enumeration)Enumeration.FromDisplayName<CountryEnum>(this.countryBox.SelectedValue.ToString())
                                        select x).ToList<StateEnum>();
        }

        /// <summary>
        /// locationForClass must not be null, since its Address is dereferenced straight away.
        /// </summary>
        public void SetAddress(DormeRa.SyncService.Shared.GenericQueries.LocationForClass locationForClass)
        {
            if (locationForClass.Address == null)
            {
                // The empty model is stored on the caller's object, so the passed location changes
                // too.
                locationForClass.Address = new AddressModel();
            }
            // Null strings from the model show as empty boxes, and an empty Addr1, City or Zip is
            // caught only when Confirm validates.
            this.address.Text = locationForClass.Address.Addr1 ;
            this.address2.Text = locationForClass.Address.Addr2;
            this.cityBox.Text = locationForClass.Address.City;
            this.zipBox.Text = locationForClass.Address.Zip;
            if (locationForClass.Address.Country != null)
            {
                // IndexOf relies on Items' equality, so an unmatched Country gives -1 and clears
                // the selection.
                var countryIndex = this.countryBox.Items.IndexOf(locationForClass.Address.Country);
                this.countryBox.SelectedIndex = countryIndex;
            }
            else
            {
                this.countryBox.SelectedIndex = -1;
            }

            // Country is selected first because its index change rebinds stateBox, so the state is
            // then looked up in the country-filtered list.
            if (locationForClass.Address.State != null)
            {
                // If the state is not among the selected country's states, IndexOf gives -1 and
                // the state box is left empty, so Confirm fails until a state is chosen.
                var stateIndex = this.stateBox.Items.IndexOf(locationForClass.Address.State);
                this.stateBox.SelectedIndex = stateIndex;
            }
            else
            {
                this.stateBox.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Meant for use after the dialog closes with OK, when the Validating handlers have ensured
        /// both combos have a selection; Addr2 may still be empty.
        /// </summary>
        public AddressModel GetAddress()
        {
            // Each call builds a new model. State and Country are parsed from the selected items'
            // display text, so both combos need a selection.
            return new AddressModel
            {
                Addr1 = this.address.Text,
                Addr2 = this.address2.Text,
                City = this.cityBox.Text,
                Zip = this.zipBox.Text,
                State = Enumeration.FromDisplayName<StateEnum>(this.stateBox.SelectedItem.ToString()),
                Country = Enumeration.FromDisplayName<CountryEnum>(this.countryBox.SelectedItem.ToString())
            };
        }

        /// <summary>
        /// components owns the five error providers created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has four columns and ten rows, with the outer two columns as 10% margins. The
        /// 100% row soaks up extra height so the Confirm button stays near the bottom. Tab order
        /// runs address, address 2, city, zip, state, country, Confirm, so the state is reached
        /// before the country whose change rebinds it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.fixTableLayoutPanel1 = new DormeRa.SyncClient.FixTableLayoutPanel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.stateBox = new System.Windows.Forms.ComboBox();
            this.countryBox = new System.Windows.Forms.ComboBox();
            this.address = new System.Windows.Forms.TextBox();
            this.address2 = new System.Windows.Forms.TextBox();
            this.cityBox = new System.Windows.Forms.TextBox();
            this.zipBox = new System.Windows.Forms.TextBox();
            this.saveButton = new Infragistics.Win.Misc.UltraButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider3 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider4 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider5 = new System.Windows.Forms.ErrorProvider(this.components);
            this.fixTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider5)).BeginInit();
            this.SuspendLayout();
            // 
            // fixTableLayoutPanel1
            // 
            this.fixTableLayoutPanel1.ColumnCount = 4;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.44082F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 58.49057F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel1, 0, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel2, 1, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel3, 1, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel4, 1, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel5, 1, 4);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel6, 1, 5);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel7, 1, 6);
            this.fixTableLayoutPanel1.Controls.Add(this.stateBox, 2, 5);
            this.fixTableLayoutPanel1.Controls.Add(this.countryBox, 2, 6);
            this.fixTableLayoutPanel1.Controls.Add(this.address, 2, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.address2, 2, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.cityBox, 2, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.zipBox, 2, 4);
            this.fixTableLayoutPanel1.Controls.Add(this.saveButton, 2, 8);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 10;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fixTableLayoutPanel1.Size = new System.Drawing.Size(587, 458);
            this.fixTableLayoutPanel1.TabIndex = 0;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ultraLabel1, 4);
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(101, 27);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(384, 31);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Please Input the Location Address";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ultraLabel2.Location = new System.Drawing.Point(61, 88);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 18);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Address";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ultraLabel3.Location = new System.Drawing.Point(61, 118);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(100, 18);
            this.ultraLabel3.TabIndex = 3;
            this.ultraLabel3.Text = "Address 2";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ultraLabel4.Location = new System.Drawing.Point(61, 148);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(100, 18);
            this.ultraLabel4.TabIndex = 4;
            this.ultraLabel4.Text = "City";
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ultraLabel5.Location = new System.Drawing.Point(61, 178);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(100, 18);
            this.ultraLabel5.TabIndex = 5;
            this.ultraLabel5.Text = "Zip";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ultraLabel6.Location = new System.Drawing.Point(61, 208);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(119, 18);
            this.ultraLabel6.TabIndex = 6;
            this.ultraLabel6.Text = "State/Province";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.ultraLabel7.Location = new System.Drawing.Point(61, 238);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(100, 18);
            this.ultraLabel7.TabIndex = 7;
            this.ultraLabel7.Text = "Country";
            // 
            // stateBox
            // 
            this.stateBox.FormattingEnabled = true;
            this.stateBox.Location = new System.Drawing.Point(186, 208);
            this.stateBox.MaxDropDownItems = 50;
            this.stateBox.Name = "stateBox";
            this.stateBox.Size = new System.Drawing.Size(173, 21);
            this.stateBox.TabIndex = 4;
            this.stateBox.Validating += new System.ComponentModel.CancelEventHandler(this.stateBox_Validating);
            // 
            // countryBox
            // 
            this.countryBox.FormattingEnabled = true;
            this.countryBox.Location = new System.Drawing.Point(186, 238);
            this.countryBox.Name = "countryBox";
            this.countryBox.Size = new System.Drawing.Size(173, 21);
            this.countryBox.TabIndex = 5;
            this.countryBox.SelectedIndexChanged += new System.EventHandler(this.countryBox_SelectedIndexChanged);
            this.countryBox.Validating += new System.ComponentModel.CancelEventHandler(this.countryBox_Validating);
            // 
            // address
            // 
            this.address.Dock = System.Windows.Forms.DockStyle.Fill;
            this.address.Location = new System.Drawing.Point(186, 88);
            this.address.Name = "address";
            this.address.Size = new System.Drawing.Size(337, 20);
            this.address.TabIndex = 0;
            this.address.Validating += new System.ComponentModel.CancelEventHandler(this.address_Validating);
            // 
            // address2
            // 
            this.address2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.address2.Location = new System.Drawing.Point(186, 118);
            this.address2.Name = "address2";
            this.address2.Size = new System.Drawing.Size(337, 20);
            this.address2.TabIndex = 1;
            // 
            // cityBox
            // 
            this.cityBox.Location = new System.Drawing.Point(186, 148);
            this.cityBox.Name = "cityBox";
            this.cityBox.Size = new System.Drawing.Size(173, 20);
            this.cityBox.TabIndex = 2;
            this.cityBox.Validating += new System.ComponentModel.CancelEventHandler(this.cityBox_Validating);
            // 
            // zipBox
            // 
            this.zipBox.Location = new System.Drawing.Point(186, 178);
            this.zipBox.Name = "zipBox";
            this.zipBox.Size = new System.Drawing.Size(88, 20);
            this.zipBox.TabIndex = 3;
            this.zipBox.Validating += new System.ComponentModel.CancelEventHandler(this.zipBox_Validating);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.saveButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.saveButton.Location = new System.Drawing.Point(309, 391);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(214, 44);
            this.saveButton.TabIndex = 6;
            this.saveButton.Text = "Confirm";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // errorProvider3
            // 
            this.errorProvider3.ContainerControl = this;
            // 
            // errorProvider4
            // 
            this.errorProvider4.ContainerControl = this;
            // 
            // errorProvider5
            // 
            this.errorProvider5.ContainerControl = this;
            // 
            // AddressEntryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(587, 458);
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddressEntryForm";
            this.ShowIcon = false;
            this.Text = "Location Address";
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.fixTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider5)).EndInit();
            this.ResumeLayout(false);

        }

        private IContainer components;

        private DormeRa.SyncClient.FixTableLayoutPanel fixTableLayoutPanel1;

        private UltraLabel ultraLabel1;

        private UltraLabel ultraLabel2;

        private UltraLabel ultraLabel3;

        private UltraLabel ultraLabel4;

        private UltraLabel ultraLabel5;

        private UltraLabel ultraLabel6;

        private UltraLabel ultraLabel7;

        private ComboBox stateBox;

        private ComboBox countryBox;

        private TextBox address;

        private TextBox address2;

        private TextBox cityBox;

        private TextBox zipBox;

        private UltraButton saveButton;

        /// <summary>
        /// errorProvider1 to errorProvider5 serve address, city, zip, state and country in that
        /// order, so each field's error icon is set and cleared independently.
        /// </summary>
        private ErrorProvider errorProvider1;

        private ErrorProvider errorProvider2;

        private ErrorProvider errorProvider3;

        private ErrorProvider errorProvider4;

        private ErrorProvider errorProvider5;
    }
}
