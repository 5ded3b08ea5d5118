/*
 * Exercises shared shell controls through their own handlers: the browser-style page history, the
 * suite main form's applet selection with back, forward and closing, the band bar with its
 * shortcuts, and the COM port lister. The Ui helpers find controls by a depth-first search of the
 * control tree and click labels by invoking the protected Control.OnClick through reflection, so
 * the tests run the code a mouse click would without real input. Forms are shown so that their
 * handles and layout exist, and each form is disposed at the end of its test.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garderio.Common;
using Xunit;

namespace Workbench.Tests.Common
{
    static class Ui
    {
        /// <summary>
        /// Depth-first search that tests each child before that child's own children and returns
        /// the first match in that order. The root itself is never tested, and the result is null
        /// when nothing matches.
        /// </summary>
        public static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                T found = c as T != null && match((T)c) ? (T)c : Find(c, match);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Clicks the shortcut label with this text, as the mouse would.</summary>
        public static void ClickLabel(Control root, string text)
        {
            Label label = Find<Label>(root, l => l.Text == text);
            // OnClick is protected, so it is reached through reflection; it raises the label's
            // Click event as a mouse click would. When no label has the text, Find returns null
            // and Invoke throws.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(label, new object[] { EventArgs.Empty });
        }
    }

    public class BrowserNavigatorTests
    {
        [Fact]
        public void HistoryRules()
        {
            var nav = new BrowserNavigator<string>();
            int changes = 0;
            // Counts PageChanged so the test can check which navigations count as a change.
            nav.PageChanged += delegate { changes++; };
            nav.Navigate("a"); nav.Navigate("b"); nav.Navigate("c");
            // After three distinct pages, navigating to the page already current raises no event
            // and adds no history, so the count stays at 3.
            nav.Navigate("c");                                   // the current page: nothing changes
            Assert.Equal(3, changes);
            Assert.Equal(new[] { "a", "b" }, nav.BackPages);     // oldest first

            // Back(2) steps two pages, from c past b to a. That leaves no back pages and puts b,
            // then c, on the forward list.
            Assert.Equal("a", nav.Back(2));
            Assert.False(nav.BackEnabled);
            Assert.Equal(new[] { "b", "c" }, nav.ForwardPages);  // nearest first
            // Forward(2) returns to c; the single steps that follow alternate between b and c and
            // end on b, with a behind and c ahead.
            Assert.Equal("c", nav.Forward(2));
            Assert.Equal("b", nav.Back());
            Assert.Equal("c", nav.Forward());
            Assert.Equal("b", nav.Back());

            // From b, navigating to d drops the forward page c and pushes b onto the back list,
            // giving a, b.
            nav.Navigate("d");                                   // clears the forward pages
            Assert.False(nav.ForwardEnabled);
            Assert.Equal(new[] { "a", "b" }, nav.BackPages);
        }
    }

    public class SuiteMainFormTests
    {
        public class Page : AppletForm
        {
            public int Selected;
            /// <summary>
            /// Counts each OnAppletSelected call, so the test can see how often the shell selected
            /// this form.
            /// </summary>
            protected override void OnAppletSelected(EventArgs e) { Selected++; }
        }

        class Suite : SuiteMainForm
        {
            /// <summary>
            /// Both applets use the same Page type, so the test tells them apart by their own
            /// StartupForm instances.
            /// </summary>
            public readonly Applet A = new Applet("A", new Bitmap(32, 32), typeof(Page));
            public readonly Applet B = new Applet("B", new Bitmap(32, 32), typeof(Page));
            public int LastClosed;

            public Suite()
            {
                LastAppletClosed += delegate { LastClosed++; };
                // Shown in the constructor so that the form and its controls exist before the test
                // finds and clicks them.
                Show();
            }

            protected override AppletGroup[] GetAppletGroups()
            {
                return new[] { new AppletGroup("G", new[] { A, B }) };
            }

            public void CloseAll() { CloseAllApplets(); }
        }

        [Fact]
        public void SelectCancelBackForwardAndClose()
        {
            using (var suite = new Suite())
            {
                // Takes the first ToolStrip that is not a StatusStrip, whose first two items are
                // the back and forward split buttons.
                var back = (ToolStripSplitButton)Ui.Find<ToolStrip>(suite, t => !(t is StatusStrip)).Items[0];
                var forward = (ToolStripSplitButton)Ui.Find<ToolStrip>(suite, t => !(t is StatusStrip)).Items[1];
                bool cancel = true;
                // Cancels the selection of B only while cancel is true, so the first click on B is
                // refused and the second goes through.
                suite.BeforeAppletSelected += (s, e) => e.Cancel = cancel && e.Applet == suite.B;

                Ui.ClickLabel(suite, "A");
                Assert.Same(suite.A, suite.CurrentApplet);
                Assert.Equal(1, ((Page)suite.A.StartupForm).Selected);

                Ui.ClickLabel(suite, "B");                        // cancelled: history unchanged
                Assert.Same(suite.A, suite.CurrentApplet);
                Assert.False(suite.B.Loaded);
                // A refused selection neither loads B nor pushes A onto the history, so back stays
                // disabled.
                Assert.False(back.Enabled);

                cancel = false;
                Ui.ClickLabel(suite, "B");
                Assert.Same(suite.B, suite.CurrentApplet);
                Assert.True(back.Enabled);

                // PerformButtonClick presses the button part of the split button, not its
                // drop-down. A is selected a second time, so its counter reaches 2.
                back.PerformButtonClick();
                Assert.Same(suite.A, suite.CurrentApplet);
                Assert.Equal(2, ((Page)suite.A.StartupForm).Selected);
                Assert.True(forward.Enabled);
                forward.PerformButtonClick();
                Assert.Same(suite.B, suite.CurrentApplet);

                // Closing every applet is expected to raise LastAppletClosed once, empty
                // OpenedApplets and unload A.
                suite.CloseAll();
                Assert.Equal(1, suite.LastClosed);
                Assert.Empty(suite.OpenedApplets);
                Assert.False(suite.A.Loaded);

                // A's earlier form was closed, so selecting A again must load it anew and show its
                // startup form.
                suite.SelectApplet(suite.A);                     // opened again after its form closed
                Assert.Same(suite.A, suite.CurrentApplet);
                Assert.True(suite.A.StartupForm.Visible);
            }
        }
    }

    public class OutlookBarExTests
    {
        [Fact]
        public void BandsAndShortcutClicks()
        {
            using (var form = new Form())
            {
                // Docked to fill so the bar gets a size once the form is shown; the first band
                // added is expected to be selected.
                var bar = new OutlookBarEx { Dock = DockStyle.Fill };
                form.Controls.Add(bar);
                Band one = bar.AddBand("One"), two = bar.AddBand("Two");
                int clicks = 0;
                two.AddShortcut("S", new Bitmap(32, 32), delegate { clicks++; });
                form.Show();
                Assert.Same(one, bar.SelectedBand);

                // Band headers are buttons captioned with the band name; clicking Two selects it
                // and deselects One.
                Ui.Find<Button>(bar, b => b.Text == "Two").PerformClick();
                Assert.Same(two, bar.SelectedBand);
                Assert.False(one.Selected);
                // The label's grandparent is taken as the shortcut panel of the selected band; a
                // positive height shows that it was given room.
                Control panel = Ui.Find<Label>(bar, l => l.Text == "S").Parent.Parent;
                Assert.True(panel.Height > 0);

                Ui.ClickLabel(bar, "S");
                Assert.Equal(1, clicks);

                // Clear is expected to remove every band, leaving Bands empty.
                bar.Clear();
                Assert.Empty(bar.Bands);
            }
        }
    }

    public class ComPortListerTests
    {
        [Fact]
        public void ListsThisMachinesPorts()
        {
            using (var form = new Form())
            {
                var lister = new ComPortLister.ComPortLister();
                form.Controls.Add(lister);
                form.Show();
                // The expected list is the machine's port names sorted in the current culture. On
                // a machine with no ports it is empty, so PortSelection is expected to be null and
                // the combo disabled.
                string[] ports = SerialPort.GetPortNames().OrderBy(p => p, StringComparer.CurrentCulture).ToArray();
                ComboBox combo = Ui.Find<ComboBox>(lister, c => true);
                Assert.Equal(ports, combo.Items.Cast<string>());
                Assert.Equal(ports.Length, lister.PortCount);
                Assert.Equal(ports.FirstOrDefault(), lister.PortSelection);
                Assert.Equal(ports.Length > 0, combo.Enabled);
            }
        }
    }
}
