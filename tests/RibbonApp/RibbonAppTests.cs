using System;
using System.Collections.Generic;
using System.IO;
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
            return Uri.UnescapeDataString(new Uri(Application.StartupPath + "/").MakeRelativeUri(new Uri(path)).ToString());
        }

        [Fact]
        public void LoadErrorsBecomeAppletLoadException()
        {
            string notAssembly = Path.GetTempFileName();
            File.WriteAllText(notAssembly, "not a program");
            try
            {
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
            public readonly TestApplet A = new TestApplet { AppletName = "A" };
            public readonly TestApplet B = new TestApplet { AppletName = "B", Shortcut = Keys.Control | Keys.B };
            public int LastClosed;

            public Suite()
            {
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
                s.BeforeAppletSelected += (o, e) => e.Cancel = cancel && e.Applet == s.B;
                s.SelectApplet(s.A);
                s.SelectApplet(s.A);                  // re-selecting the current applet does nothing
                Assert.Equal(new[] { "selected True" }, s.A.Log);

                s.SelectApplet(s.B);                  // cancelled by BeforeAppletSelected
                cancel = false;
                s.B.Available = false;                // unavailable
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
                s.A.AppletBroadcastMessage("PrinterChanged", "P1");
                Assert.Empty(s.A.Log);
                Assert.Equal(new[] { "message PrinterChanged" }, s.B.Log);
            }
        }

        [Fact]
        public void AfterCloseAllAppletsCanBeSelectedAgain()
        {
            using (Suite s = new Suite())
            {
                s.SelectApplet(s.A);
                s.SelectApplet(s.B);
                s.CloseAll();
                Assert.Equal(1, s.LastClosed);
                Assert.Null(s.CurrentApplet);
                Assert.Empty(s.OpenedApplets);

                s.SelectApplet(s.B);
                Assert.Same(s.B, s.CurrentApplet);
                Assert.Equal(new[] { "selected True", "selected False", "selected True" }, s.B.Log);
                Assert.False(s.B.IsDisposed);
                Assert.NotNull(s.B.AppletControl.Parent);
            }
        }
    }
}
