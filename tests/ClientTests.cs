using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DormeRa.SyncClient;
using Infragistics.Win.UltraWinTabControl;
using MelreNex.CyleBex.Shared.SharedUtility;
using NUnit.Framework;

namespace DorraNex.Tests
{
    /// <summary>
    /// DorraNex's start: the real SyncClientContext (tray icon, menu, timers) opens the main window,
    /// whose three tabs each show their page.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class ClientTests
    {
        [Test]
        public void ContextOpensTheWindowAndItsTabsSwitch()
        {
            var context = SyncClientContext.Instance;
            context.ShowForm();
            var form = context.SyncClientForm;
            try
            {
                Application.DoEvents();
                Assert.That(form.Visible, Is.True);
                var tabs = (UltraTabControl)form.Controls.Find("UltraTabControl1", true).Single();
                Assert.That(Enumerable.Range(0, 3).Select(i => tabs.Tabs[i].Text), Is.EqualTo(new[] { "In-file Sync", "Link", "Bulk Sync" }));
                // Opened idle: the idle panel of the In-file Sync tab shows.
                Assert.That(Shown(form, "_mainTabIdleTab1"), Is.True);

                // Link shows the sign-in until locations are loaded.
                tabs.SelectedTab = tabs.Tabs[1];
                Application.DoEvents();
                Assert.That(Shown(form, "weltebexLoginControl1"), Is.EqualTo(WeltebexLoginControl.Locations == null));
                Assert.That(Shown(form, "fileSelectionControl1"), Is.EqualTo(WeltebexLoginControl.Locations != null));
                Assert.That(Shown(form, "_mainTabIdleTab1"), Is.False);

                // Bulk Sync asks for the sign-in until there are locations to list.
                tabs.SelectedTab = tabs.Tabs[2];
                Application.DoEvents();
                Assert.That(Shown(form, "SignInText"), Is.EqualTo(WeltebexLoginControl.Locations == null));
                Assert.That(Shown(form, "bulkLocationGrid1"), Is.EqualTo(WeltebexLoginControl.Locations != null));

                tabs.SelectedTab = tabs.Tabs[0];
                Application.DoEvents();
                Assert.That(Shown(form, "_mainTabIdleTab1"), Is.True);
            }
            finally
            {
                form.Close();
            }
            Assert.That(context.SyncClientForm, Is.Null);
        }

        /// <summary>
        /// A second launch as far as Mono goes: its named mutexes are per process, so the second start is made
        /// here, and user32 (which posts the show message to every window) is missing, so the message is handed
        /// to the running context's root window directly.
        /// </summary>
        [Test]
        public void ASecondStartFindsTheFirstWhoseRootWindowShowsTheWindowOnItsMessage()
        {
            Assert.That(SingleInstance.Start(), Is.True);
            Assert.That(SingleInstance.Start(), Is.False);

            var context = SyncClientContext.Instance;
            Assert.That(context.SyncClientForm, Is.Null);
            var rootWindow = (RootWindow)typeof(SyncClientContext).GetField("_rootWindow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(context);
            typeof(RootWindow).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(rootWindow, new object[] { Message.Create(rootWindow.Handle, SingleInstance.WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero) });
            var form = context.SyncClientForm;
            try
            {
                Application.DoEvents();
                Assert.That(form?.Visible, Is.True);
            }
            finally
            {
                form?.Close();
            }
        }

        /// <summary>
        /// Sign-in on the Link tab with no password: one "required" message, and when the window is activated
        /// again once the box is closed (as a window manager does) the focus goes back to the sign-in form
        /// with the email kept, and no second sign-in starts.
        /// </summary>
        [Test]
        public void AnEmptyPasswordIsRefusedOnceAndTheWindowIsActivatedBackToTheSignIn()
        {
            var username = WeltebexLoginControl.ContributorUsername;
            var form = new Form { Width = 900, Height = 500 };
            form.Controls.Add(new DormeRa.SyncClient.Tab.LinkTab { Dock = DockStyle.Fill });
            var boxes = new System.Collections.Generic.HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, args) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm" && !x.InvokeRequired).ToList())
                {
                    boxes.Add(box);
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                form.Show();
                Application.DoEvents();
                var email = form.Controls.Find("UsernameInput", true).Single();
                email.Text = "demo@example.com";
                var accept = (Button)form.Controls.Find("Accept", true).Single();
                accept.Focus();
                accept.PerformClick();
                Assert.That(boxes, Has.Count.EqualTo(1));

                typeof(Form).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { Message.Create(form.Handle, 0x0006 /* WM_ACTIVATE */, (IntPtr)1, IntPtr.Zero) });
                Application.DoEvents();
                Assert.That(boxes, Has.Count.EqualTo(1));
                Assert.That(email.Text, Is.EqualTo("demo@example.com"));
                Assert.That(email.ContainsFocus, Is.True);
                Assert.That(accept.Enabled, Is.True);
            }
            finally
            {
                timer.Dispose();
                form.Close();
                typeof(WeltebexLoginControl).GetProperty("ContributorUsername").SetValue(null, username);
            }
        }

        private static bool Shown(Form form, string name) => form.Controls.Find(name, true).Single().Visible;
    }
}
