/*
 * Tests the ribbon application framework: loading applets from assembly files, and how a suite
 * form selects applets, routes keys, broadcasts messages and closes applets. It also covers the
 * options dialog's page buttons, how a button draws its text under an image, and the
 * single-instance check. Suite hosts two TestApplets whose overrides only record calls in their
 * logs, and the tests compare those logs to trace selections, keys and messages. The mutex case
 * runs in a process of its own and is judged by its console output.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ELBETO.RibbonApp;
using Xunit;

namespace Workbench.Tests.RibbonApp
{
    public class RibbonAppletHelperTests
    {
        // The helper looks in the program folder (here the test host's): reach other files by a relative path.
        static string FromStartup(string path)
        {
            // The trailing slash makes the startup folder the base of MakeRelativeUri, and
            // unescaping turns %20 and the like back into characters; a startup path C:\t\bin and
            // a file C:\Temp\x.tmp give ../../Temp/x.tmp.
            return Uri.UnescapeDataString(new Uri(Application.StartupPath + "/").MakeRelativeUri(new Uri(path)).ToString());
        }

        [Fact]
        public void LoadErrorsBecomeAppletLoadException()
        {
            string notAssembly = Path.GetTempFileName();
            File.WriteAllText(notAssembly, "not a program");
            try
            {
                // Three failures must each surface as AppletLoadException: a missing file, a file
                // that is not an assembly, and an assembly without an applet.
                Assert.Contains("could not be found", Assert.Throws<AppletLoadException>(
                    () => new RibbonAppletHelper("NoSuchApplet.dll").CreateApplet()).Message);
                Assert.Contains("not a .NET assembly", Assert.Throws<AppletLoadException>(
                    () => new RibbonAppletHelper(FromStartup(notAssembly)).CreateApplet()).Message);
                string noApplet = FromStartup(typeof(DevExpress.XtraEditors.XtraForm).Assembly.Location);
                Assert.Contains("No applet found", Assert.Throws<AppletLoadException>(
                    () => new RibbonAppletHelper(noApplet).CreateApplet()).Message);
            }
            finally
            {
                File.Delete(notAssembly);
            }
        }
    }

    public class SuiteRibbonFormTests
    {
        /// <summary>
        /// Records selection changes, keys and messages in Log; AppletKeyUp reports every key as
        /// handled, and Available is read by Suite's availability check.
        /// </summary>
        public class TestApplet : RibbonAppletForm
        {
            public readonly List<string> Log = new List<string>();
            public Keys Shortcut;
            public bool Available = true;
            public override Keys AppletApplicationShortcut { get { return Shortcut; } }
            public override void AppletSelectionNotification(bool selected) { Log.Add("selected " + selected); }
            public override bool AppletKeyUp(KeyEventArgs e) { Log.Add("key " + e.KeyData); return true; }
            public override void AppletProcessMessage(string name, params object[] info) { Log.Add("message " + name); }
        }

        class Suite : SuiteRibbonForm
        {
            /// <summary>
            /// A sets no shortcut, so its shortcut is Keys.None, while B answers Ctrl+B.
            /// </summary>
            public readonly TestApplet A = new TestApplet { AppletName = "A" };
            public readonly TestApplet B = new TestApplet { AppletName = "B", Shortcut = Keys.Control | Keys.B };
            public int LastClosed;

            public Suite()
            {
                // Counts LastAppletClosed events; the form is shown as soon as it is built.
                LastAppletClosed += delegate { LastClosed++; };
                Show();
            }

            protected override RibbonAppletGroup[] SuiteGetAppletGroups()
            {
                return new[] { new RibbonAppletGroup("G", new IRibbonApplet[] { A, B }) };
            }

            protected override AppletAvailability GetAppletAvailability(IRibbonApplet applet, out string tooltipMessage)
            {
                tooltipMessage = string.Empty;
                // An applet with Available false is reported as lacking user permission, with an
                // empty tooltip.
                return ((TestApplet)applet).Available ? AppletAvailability.Available : AppletAvailability.NoUserPermission;
            }

            public bool Key(Keys keys)
            {
                Message msg = new Message();
                return ProcessCmdKey(ref msg, keys);
            }

            public void CloseAll() { CloseAllApplets(); }

            protected override void Dispose(bool disposing)
            {
                // The applets are this class's fields and are disposed after the form itself.
                base.Dispose(disposing);
                A.Dispose();
                B.Dispose();
            }
        }

        [Fact]
        public void SelectionIsGatedAndNotifiesOldAndNewApplet()
        {
            using (Suite s = new Suite())
            {
                bool cancel = true;
                // The handler reads cancel at each selection and cancels only B, so setting cancel
                // to false lets B through later.
                s.BeforeAppletSelected += (o, e) => e.Cancel = cancel && e.Applet == s.B;
                s.SelectApplet(s.A);
                s.SelectApplet(s.A);                  // re-selecting the current applet does nothing
                Assert.Equal(new[] { "selected True" }, s.A.Log);

                s.SelectApplet(s.B);                  // cancelled by BeforeAppletSelected
                cancel = false;
                s.B.Available = false;                // unavailable
                // Even with cancelling off, B is refused while unavailable and its log stays
                // empty.
                s.SelectApplet(s.B);
                Assert.Same(s.A, s.CurrentApplet);
                Assert.Empty(s.B.Log);

                s.B.Available = true;
                s.SelectApplet(s.B);
                Assert.Same(s.B, s.CurrentApplet);
                Assert.Equal(new[] { "selected True", "selected False" }, s.A.Log);
                Assert.Equal(new[] { "selected True" }, s.B.Log);
            }
        }

        [Fact]
        public void ShortcutSelectsAppletOtherKeysGoToCurrentApplet()
        {
            using (Suite s = new Suite())
            {
                s.SelectApplet(s.A);
                // Ctrl+B is consumed by selecting B; F5 matches no shortcut and is passed to B,
                // now current, whose AppletKeyUp returns true.
                Assert.True(s.Key(Keys.Control | Keys.B));
                Assert.Same(s.B, s.CurrentApplet);
                Assert.True(s.Key(Keys.F5));
                Assert.Equal(new[] { "selected True", "key F5" }, s.B.Log);
            }
        }

        [Fact]
        public void BroadcastSkipsTheSender()
        {
            using (Suite s = new Suite())
            {
                // No applet has been selected, yet B still receives the message; only the sender
                // is left out.
                s.A.AppletBroadcastMessage("PrinterChanged", "P1");
                Assert.Empty(s.A.Log);
                Assert.Equal(new[] { "message PrinterChanged" }, s.B.Log);
            }
        }

        [Fact]
        public void AddAppendsToTheAppletsTheGroupWasGiven()
        {
            using (TestApplet a = new TestApplet(), b = new TestApplet(), c = new TestApplet())
            {
                RibbonAppletGroup group = new RibbonAppletGroup("G", new IRibbonApplet[] { a, b });
                group.Add(c);
                Assert.Equal(new IRibbonApplet[] { a, b, c }, group.Applets);
            }
        }

        [Fact]
        public void AfterCloseAllAppletsCanBeSelectedAgain()
        {
            using (Suite s = new Suite())
            {
                s.SelectApplet(s.A);
                s.SelectApplet(s.B);
                // One LastAppletClosed event is raised for the whole close, even with two applets
                // opened.
                s.CloseAll();
                Assert.Equal(1, s.LastClosed);
                Assert.Null(s.CurrentApplet);
                Assert.Empty(s.OpenedApplets);

                s.SelectApplet(s.B);
                Assert.Same(s.B, s.CurrentApplet);
                // B's log shows its deselection on close before the new selection, and its control
                // gets a parent again.
                Assert.Equal(new[] { "selected True", "selected False", "selected True" }, s.B.Log);
                Assert.False(s.B.IsDisposed);
                Assert.NotNull(s.B.AppletControl.Parent);
            }
        }
    }

    public class OptionsDialogTests
    {
        /// <summary>
        /// Both pages write to one shared log, so the order of notifications across pages can be
        /// checked.
        /// </summary>
        class Page : IOptionsDialogControl
        {
            readonly List<string> log;
            readonly Control control = new Panel();
            public Page(string name, List<string> log) { OptionName = name; this.log = log; }
            public string OptionName { get; private set; }
            public Control OptionControl { get { return control; } }
            public void OnOptionControlSelected(bool selected) { log.Add(OptionName + " " + selected); }
            public void OnOptionsDialogClosing(DialogResult dialogResult) { }
        }

        [Fact]
        public void TheClickedButtonStaysPressedAndShowsItsPageAlone()
        {
            List<string> log = new List<string>();
            Page language = new Page("Language", log), themes = new Page("Themes", log);
            using (OptionsDialog dialog = new OptionsDialog())
            {
                dialog.Add(language);
                dialog.Add(themes);
                dialog.Show();
                // The buttons are the child controls of a private container, in the order the
                // pages were added.
                TwoStateButton[] buttons = ((Control)typeof(OptionsDialog).GetField("optionButtonControlList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Controls.Cast<TwoStateButton>().ToArray();
                // Entries written while the dialog was shown are dropped, so only the click's
                // effects are checked.
                log.Clear();
                buttons[1].PerformClick();
                Assert.Equal(new[] { false, true }, buttons.Select(b => b.Pressed));
                // The page losing the selection is told before the page gaining it.
                Assert.Equal(new[] { "Language False", "Themes True" }, log);
                Assert.Equal(new[] { false, true }, new[] { language.OptionControl.Visible, themes.OptionControl.Visible });
            }
        }

        [Fact]
        public void AButtonWithACentredImageDrawsItsTextBelowIt()
        {
            using (Bitmap image = new Bitmap(16, 16))
            using (TwoStateButton button = new TwoStateButton { Text = "Themes", Image = image, Size = new Size(100, 60) })
            using (Bitmap drawn = new Bitmap(100, 60))
            {
                // After drawing, rows 38 to 59 are scanned, from just under the image to the
                // bottom edge; a pixel counts as text when it is opaque with brightness below 0.3.
                button.DrawToBitmap(drawn, new Rectangle(0, 0, 100, 60));
                // the image takes rows 22 to 37; the black text is drawn under it
                Assert.Contains(Enumerable.Range(38, 22).SelectMany(y => Enumerable.Range(0, 100).Select(x => drawn.GetPixel(x, y))), p => p.A == 255 && p.GetBrightness() < 0.3);
            }
        }
    }

    public class RibbonAppStartTests
    {
        /// <summary>
        /// Runs in `mono bin/Workbench.Tests.exe`: a thread takes this program's single-instance mutex and ends without
        /// releasing it; the check for another instance follows.
        /// </summary>
        public static void MutexLeftByAnEndedThread()
        {
            // WaitOne with a zero timeout takes the free mutex at once; the thread then ends still
            // owning it, so the mutex is left abandoned.
            Thread owner = new Thread(() => new Mutex(false, "Local\\" + Assembly.GetEntryAssembly().FullName).WaitOne(TimeSpan.Zero, false));
            owner.Start();
            owner.Join();
            Console.WriteLine("first instance: " + SingletonApp.CheckIfMultipleInstance(MultipleInstanceAction.Shutdown));
        }

        [Fact]
        public void AMutexLeftByAnEndedThreadIsTakenOver()
        {
            // Passes only if the child process prints that the check found this to be the first
            // instance.
            Assert.Contains("first instance: True", TestSetup.RunInAProcessOfItsOwn(typeof(RibbonAppStartTests), "MutexLeftByAnEndedThread"));
        }
    }
}
