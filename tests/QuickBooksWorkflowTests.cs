/*
 * Drives FileLinker, ByClassForm, AddressEntryForm and SelectTierForm against the server reached
 * through WeltebexServerRun. It checks both the files the server stores and the FileId written
 * into a fresh copy of Sample.qbw.xml. SetUp opens the copy once because sessions without a path
 * get the file opened last, which is how the forms reach it. Form tests first sign in by setting
 * WeltebexLoginControl's static credentials and waiting for its locations, then answer modal
 * dialogs with WinForms timers that fill or close them as they appear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using DormeRa.SyncClient;
using DormeRa.SyncClient.Linking;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.QuickBooksWorkflow;
using DormeRa.SyncClient.ServiceConnection;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.GenericQueries;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using Infragistics.Win.UltraWinGrid;
using MelreNex.CyleBex.Shared.Enumeration;
using NUnit.Framework;

namespace DorraNex.Tests.Weltebex
{
    /// <summary>
    /// DorraNex's QuickBooks linking (Linking, QuickBooksWorkflow) against the server stand-in and the
    /// QuickBooks stand-in, whose open company file is a temporary copy of the sample.
    /// </summary>
    [TestFixture, NonParallelizable, Apartment(ApartmentState.STA)]
    public class QuickBooksWorkflowTests
    {
        private string _companyFile;

        [SetUp]
        public void OpenCopyOfSample()
        {
            _companyFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".qbw.xml");
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "Sample.qbw.xml"), _companyFile);
            // The stand-in answers a session without a path with the file opened last.
            using (var connection = new QbIConnection(_companyFile))
                connection.OpenConnection();
        }

        [TearDown]
        public void DeleteCopy() => File.Delete(_companyFile);

        /// <summary>
        /// Opens a new connection to read the id stored in the copy; 0 means none is stored.
        /// </summary>
        private int FileIdInCompanyFile()
        {
            using (var connection = new QbIConnection(_companyFile))
            {
                connection.OpenConnection();
                return connection.GetFileId()?.Id ?? 0;
            }
        }

        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var c in text) secure.AppendChar(c);
            return secure;
        }

        [Test]
        public void LinkingTheOpenFileToALocationPlacesTheServersFileIdInIt()
        {
            var done = new ManualResetEvent(false);
            int linkedId = 0, linkedLocation = 0;
            Exception error = null;
            // Both handlers write into the test's locals and set done, so the wait ends on either
            // outcome.
            FileLinker.LinkCompleteHandler complete = (locationId, fileId, filename, fileType) => { linkedLocation = locationId; linkedId = fileId; done.Set(); };
            FileLinker.LinkErrorHandler failed = (locationId, exception) => { error = exception; done.Set(); };
            FileLinker.LinkComplete += complete;
            FileLinker.LinkError += failed;
            // LocationSelectForm's "Link" button: no sync after the link.
            SyncClientSettings.Instance.SyncAfterLink = false;
            try
            {
                // Location 102 with the server login; the outcome arrives through the events,
                // which is why the test waits for done.
                FileLinker.LinkQuickbooksFileTo(102, _companyFile, "demo@example.com", Secure("demo-pass"));
                Assert.That(done.WaitOne(TimeSpan.FromSeconds(30)), "the link did not end");
                // The linker closes its QuickBooks connection after reporting the link.
                for (var end = DateTime.Now.AddSeconds(30); FileLinker.InProgress && DateTime.Now < end;)
                    Thread.Sleep(20);
            }
            finally
            {
                FileLinker.LinkComplete -= complete;
                FileLinker.LinkError -= failed;
                // Set back to true, not to a saved earlier value.
                SyncClientSettings.Instance.SyncAfterLink = true;
            }

            Assert.That(error, Is.Null);
            Assert.That(linkedLocation, Is.EqualTo(102));
            // The id written into the file must be the one that LinkComplete reported.
            Assert.That(FileIdInCompanyFile(), Is.EqualTo(linkedId));
            var file = WeltebexServerRun.Server.Store.FindFile(linkedId);
            // Tuple comparison checks location and path together.
            Assert.That((file.LocationId, file.FilePath), Is.EqualTo((102, _companyFile)));
        }

        [Test, Timeout(120000)]
        public void ByClassFormLinksAClassToALocationWithTheAddressEntered()
        {
            SignIn();
            var classes = TierItems();
            using (var form = new ByClassForm(classes, Path.GetFileName(_companyFile), _companyFile, null))
            {
                form.Show();
                LinkRetailToNorthStore(form);

                ((Button)form.Controls.Find("Button_JustSave", true).Single()).PerformClick();
                // Pumps messages for up to 30 seconds until the form hides after saving.
                for (var end = DateTime.Now.AddSeconds(30); form.Visible && DateTime.Now < end; Thread.Sleep(20))
                    Application.DoEvents();
                Assert.That(form.Visible, Is.False, "the form did not close after saving");
            }

            // Exactly one active Retail file for this copy must exist; Single throws on none or
            // several.
            var classFile = WeltebexServerRun.Server.Store.State.Files.Single(x => x.FilePath == _companyFile && x.ClassName == "Retail" && !x.Disconnected);
            Assert.That((classFile.LocationId, classFile.Address?.City), Is.EqualTo((102, "Salem")));
            // The company file stores the container file's id, not the class file's own id.
            Assert.That(FileIdInCompanyFile(), Is.EqualTo(classFile.ContainerFileId));
        }

        /// <summary>Retail linked to North Store through the Link button of its row, with the address entered.</summary>
        private static void LinkRetailToNorthStore(ByClassForm form)
        {
            // Lets the shown form finish loading its grids before rows are looked up.
            Application.DoEvents();
            ((UltraGrid)form.Controls.Find("ClassGrid", true).Single()).Rows.First(r => r.Cells["FullName"].Text == "Retail").Activate();

            // The Link button of North Store's row asks for the location's address.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // The address dialog is modal and blocks the click below, so a timer on the same
            // message loop fills it in and saves it; the timer stops itself once the dialog is
            // found.
            timer.Tick += (s, e) =>
            {
                var address = Application.OpenForms.OfType<AddressEntryForm>().FirstOrDefault();
                if (address == null) return;
                timer.Stop();
                address.Controls.Find("address", true).Single().Text = "5 North Road";
                address.Controls.Find("cityBox", true).Single().Text = "Salem";
                address.Controls.Find("zipBox", true).Single().Text = "97301";
                ((Button)address.Controls.Find("saveButton", true).Single()).PerformClick();
            };
            timer.Start();
            // The grid stand-in's view raises the button click as a user's click on the cell does.
            var locations = form.Controls.Find("ListofLocations", true).Single().Controls.OfType<DataGridView>().Single();
            var row = locations.Rows.Cast<DataGridViewRow>().First(r => Equals(r.Cells["Name"].Value, "North Store"));
            // OnCellContentClick is protected, so reflection raises it for the Link column of
            // North Store's row.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(locations, new object[] { new DataGridViewCellEventArgs(locations.Columns["Link"].Index, row.Index) });
            // Reached only after the click returns, that is, after the address dialog has closed.
            timer.Dispose();
        }

        [Test, Timeout(120000)]
        public void ByClassFormShowsAFailedSaveAndClosesWithoutThrowing()
        {
            SignIn();
            var boxes = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            // Records and closes every message box owned by this thread, so that modal boxes
            // cannot block the test.
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm" && !x.InvokeRequired).ToList())
                {
                    boxes.Add(box.Text);
                    box.Close();
                }
            };
            using (var form = new ByClassForm(TierItems(), Path.GetFileName(_companyFile), _companyFile, null))
            {
                form.Show();
                LinkRetailToNorthStore(form);
                // The company file is gone before the save: its id cannot be written.
                File.Delete(_companyFile);
                ChannelMetadata<IContributorService> metadata = null;
                var opened = new ManualResetEvent(false);
                // The callback runs on another thread; the metadata it delivers is what Save's
                // callback takes.
                CustomChannelFactory<IContributorService>.BeginOpen(x => { metadata = x; opened.Set(); }, "demo@example.com", Secure("demo-pass"));
                Assert.That(opened.WaitOne(TimeSpan.FromSeconds(30)), "the channel's open did not end");
                // Started only now so that it handles just the boxes raised by the save.
                timer.Start();
                // Save's callback, run here where a throw reaches the test (on the pool thread it ends the program).
                typeof(ByClassForm).GetMethod("ChannelOpenend", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { metadata });
                // The callback has returned here, with its boxes already answered.
                timer.Dispose();
                Assert.That(form.Visible, Is.False, "the form did not close");
            }

            // The error, then the unsaved changes' prompt.
            Assert.That(boxes, Is.EqualTo(new[] { "Error Linking", "Weltebex Multi-Location Linking" }));
        }

        [Test]
        public void TierItemsWithNoTierChosenAreTheFirstTiersClasses()
        {
            // Is.EquivalentTo ignores order.
            Assert.That(TierItems().Select(x => x.FullName), Is.EquivalentTo(new[] { "Retail", "Wholesale" }));
        }

        [Test]
        public void SetAddressWithoutACountryClearsTheCountry()
        {
            using (var form = new AddressEntryForm())
            {
                var country = (ComboBox)form.Controls.Find("countryBox", true).Single();
                // A new form starts with the first country selected.
                Assert.That(country.SelectedIndex, Is.EqualTo(0));
                form.SetAddress(new LocationForClass { Address = new AddressModel { Addr1 = "1 Main Street" } });
                // An address without a country leaves the box with no selection.
                Assert.That(country.SelectedIndex, Is.EqualTo(-1));
            }
        }

        [Test]
        public void ConfirmWithNoStateOrCountryKeepsTheAddressFormOpenUntilOneIsChosen()
        {
            using (var form = new AddressEntryForm())
            {
                form.SetAddress(new LocationForClass { Address = new AddressModel { Addr1 = "1 Main Street", City = "Salem", Zip = "97301" } });
                form.Show();
                var confirm = (Button)form.Controls.Find("saveButton", true).Single();
                confirm.PerformClick();
                // None means the form stayed open because no country was chosen.
                Assert.That(form.DialogResult, Is.EqualTo(DialogResult.None));
                ((ComboBox)form.Controls.Find("countryBox", true).Single()).SelectedIndex = 0;
                confirm.PerformClick();
                Assert.That(form.DialogResult, Is.EqualTo(DialogResult.OK));
                // Index 0 maps to UnitedStates.
                Assert.That(form.GetAddress().State.Country, Is.EqualTo(CountryEnum.UnitedStates));
            }
        }

        /// <summary>SelectTierForm on the open file, its tier items read without choosing a tier.</summary>
        private static IList<ClassModel> TierItems()
        {
            // The form is disposed as soon as its items have been read.
            using (var tierForm = new SelectTierForm())
                return tierForm.GetTierItems();
        }

        /// <summary>The Link tab's signed-in state: the user's credentials and the locations the server sends.</summary>
        private static void SignIn()
        {
            // Both credentials are set through reflection on static properties, so the later calls
            // see a signed-in user.
            typeof(WeltebexLoginControl).GetProperty("ContributorUsername").SetValue(null, "demo@example.com");
            typeof(WeltebexLoginControl).GetProperty("ContributorPassword").SetValue(null, Secure("demo-pass"));
            var loaded = new ManualResetEvent(false);
            // Kept in a local so that the same instance can be removed from the static event.
            WeltebexLoginControl.LocationsLoadedHandler handler = x => loaded.Set();
            WeltebexLoginControl.LocationsLoaded += handler;
            try
            {
                // Ends through LocationsLoaded, so the test waits on loaded for up to 30 seconds.
                WeltebexLoginControl.UpdateLocationsFromServer();
                Assert.That(loaded.WaitOne(TimeSpan.FromSeconds(30)), "no locations");
            }
            finally
            {
                WeltebexLoginControl.LocationsLoaded -= handler;
            }
        }
    }
}
