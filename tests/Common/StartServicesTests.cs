/*
 * Tests the single-instance check, the ribbon host's check of its startup form type, and saving,
 * loading and clicking the recent-documents list. A background thread makes the first instance
 * check once per process and then sleeps for good, so every check from the test thread sees an
 * instance already running. The Run test takes off the exception handlers that Run hooks, finding
 * them by reflection, so later tests run without them. The recent-documents test writes to its own
 * temporary file and deletes it whatever the outcome.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ELBETO.RibbonApp;
using Xunit;

namespace Workbench.Tests.Common
{
    public class StartServicesTests
    {
        /// <summary>
        /// Set once and kept for the whole process, so later calls to EnsureFirstInstance see it
        /// non-null and return without starting a second thread.
        /// </summary>
        static Thread s_firstInstance;

        /// <summary>A thread that stays alive holding the first instance, so this thread is a second one.</summary>
        static void EnsureFirstInstance()
        {
            if (s_firstInstance != null) return;
            // The event holds the caller until the background thread has made its own check, so
            // the test's checks never run before the first instance exists.
            var started = new ManualResetEvent(false);
            s_firstInstance = new Thread(() =>
            {
                SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.Allow);
                started.Set();
                // Sleeping forever keeps the first-instance thread alive for the rest of the run;
                // because it is a background thread, it does not stop the process from exiting.
                Thread.Sleep(Timeout.Infinite);
            }) { IsBackground = true };
            s_firstInstance.Start();
            started.WaitOne();
        }

        [Fact]
        public void SecondInstanceIsRefusedUnlessAllowed()
        {
            EnsureFirstInstance();
            Assert.True(SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.Allow));
            Assert.False(SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.Shutdown));
            Assert.False(SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.ActivateFirstInstance));

            // DisplayError shows a message box: close it once it is up.
            string shown = null;
            // A Windows Forms timer fires on this thread's message loop, which the modal box keeps
            // pumping, so the handler can close the box that blocks the DisplayError call below.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // ToArray copies the matches first because closing a form changes
                // Application.OpenForms while the loop runs.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Application Already Started").ToArray())
                {
                    shown = f.Text;
                    f.Close();
                }
            };
            timer.Start();
            Assert.False(SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.DisplayError));
            timer.Dispose();
            // shown stays null unless a form with that caption appeared, so a DisplayError that
            // showed nothing fails here.
            Assert.NotNull(shown);
        }

        [Fact]
        public void RunRejectsAFormThatIsNotARibbonForm()
        {
            EnsureFirstInstance();
            try
            {
                // Allow is passed so the instance check lets Run go on, given that Allow returns
                // true with another instance running; typeof(Form) is then rejected as not being a
                // ribbon form.
                Assert.Throws<StartupFormTypeException>(() => ELBETO.RibbonApp.RibbonApp.Run(typeof(Form), new object[0], new MultipleInstanceOptions(MultipleInstanceAction.Allow)));
            }
            finally
            {
                // Run hooks message-box handlers for unhandled exceptions: unhook them for the other tests.
                const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
                // CreateDelegate builds a new delegate to the same private static method, and
                // event removal matches by target and method, so this takes off the handler Run
                // added even though the test never held that delegate.
                Application.ThreadException -= (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler), typeof(ELBETO.RibbonApp.RibbonApp).GetMethod("Application_ThreadException", flags));
                AppDomain.CurrentDomain.UnhandledException -= (UnhandledExceptionEventHandler)Delegate.CreateDelegate(typeof(UnhandledExceptionEventHandler), typeof(ELBETO.RibbonApp.RibbonApp).GetMethod("CurrentDomain_UnhandledException", flags));
            }
        }

        [Fact]
        public void RecentDocumentsSaveLoadAndClick()
        {
            // A GUID in the name keeps repeated or parallel runs from sharing one file.
            string path = Path.Combine(Path.GetTempPath(), "recent-" + Guid.NewGuid() + ".xml");
            try
            {
                var saved = new OpenRecentControl();
                // Adding a, b, a, d gives d, a, b, since the second a moves to the top; renaming b
                // to c and removing a then leaves d, c, which is the order expected after loading.
                foreach (string p in new[] { "a", "b", "a", "d" })
                    saved.AddRecentItem(new RecentDocument(p));                        // a reopened document moves to the top
                saved.RenameRecentItem(new RecentDocument("b"), new RecentDocument("c"));
                saved.RemoveRecentItem(new RecentDocument("a"));
                Assert.True(saved.Save(path));

                var loaded = new OpenRecentControl();
                Assert.True(loaded.Load(path));
                // The first ListBox found anywhere inside the control is taken as the list that
                // shows the entries.
                ListBox list = Ui.Find<ListBox>(loaded, l => true);
                Assert.Equal(new[] { "d", "c" }, list.Items.Cast<string>());

                string clicked = null;
                loaded.RecentItemClicked += (s, e) => clicked = e.RecentDocPath;
                // Selecting index 1 should raise RecentItemClicked with path c, and the control is
                // expected to clear the selection afterwards, hence -1.
                list.SelectedIndex = 1;
                Assert.Equal("c", clicked);
                Assert.Equal(-1, list.SelectedIndex);
            }
            finally
            {
                // File.Delete does not throw for a missing file, so this cleanup also works when
                // Save wrote nothing.
                File.Delete(path);
            }
        }
    }
}
