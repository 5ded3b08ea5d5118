/*
 * Tests the Run Tests and Printer Information applets and the LCD display controls against a fresh
 * copy of the simulated printer description. Each test instance shows an empty ribbon suite and
 * selects an applet into it as the shell does, after putting the chosen printer name in the
 * suite's Globals. Tests then edit the simulated host description to make a printer stop answering
 * or to change its values. Tests that wait on the LCD panel pump messages through WaitFor until a
 * condition holds or ten seconds pass, and Dispose closes the suite before restoring the printer
 * description.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using ELBETO.RibbonApp;
using Garderio.Common.RemotePrinterPanel;
using Garderio.PrinterSDK;
using Garderio.Workbench;
using SimulatedHost;
using Xunit;

namespace Workbench.Tests.Info
{
    // Run Tests, Printer Information and their LCD controls, on a fresh copy of the simulated printers.
    public class InfoTests : IDisposable
    {
        const string CX = "Garderio-CX310", LX = "Garderio-LX520";
        readonly FreshPrinters printers = new FreshPrinters();
        /// <summary>
        /// One suite per test instance; it has no applet groups because each test adds its applet
        /// through Select.
        /// </summary>
        readonly Suite suite = new Suite();

        class Suite : SuiteRibbonForm
        {
            protected override RibbonAppletGroup[] SuiteGetAppletGroups() { return new RibbonAppletGroup[0]; }
        }

        public InfoTests()
        {
            suite.Show();
        }

        public void Dispose()
        {
            suite.Dispose();
            printers.Dispose();
        }

        /// <summary>
        /// Reads a private instance field by name, which is how the tests reach the applets'
        /// controls.
        /// </summary>
        static T F<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        // The applet as the shell selects it, with the printer chosen.
        T Select<T>(string printer) where T : RibbonAppletForm, new()
        {
            // The parent form and the printer name in Globals are set before SelectApplet, so both
            // are in place when the applet is selected.
            T applet = new T();
            applet.AppletParentForm = suite;
            suite.Globals["PrinterName"] = printer;
            suite.SelectApplet(applet);
            return applet;
        }

        static void WaitFor(Func<bool> done)
        {
            // DoEvents runs queued messages and timer ticks, so updates that arrive later can
            // reach the controls on this thread; the final assertion fails if the condition still
            // does not hold after ten seconds.
            for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; )
                Application.DoEvents();
            Assert.True(done());
        }

        [Fact]
        public void RunTestsListsThePrintersTestsAndRunsTheSelectedOne()
        {
            using (Run_TestsApplet applet = Select<Run_TestsApplet>(LX))
            {
                ListBoxControl list = F<ListBoxControl>(applet, "listBoxTests");
                // The LX printer is expected to list 13 tests. Checking the self-test option
                // unchecks the mechanical one, so the two behave as a pair of radio buttons.
                Assert.Equal(13, list.Items.Count);
                F<CheckEdit>(applet, "rdoSelfTest").Checked = true;
                Assert.False(F<CheckEdit>(applet, "rdoMech").Checked);
                Assert.Equal("Laminator", list.GetItemText(list.Items[5]));
                list.SelectedIndex = 5;
                // Running the selected entry must leave the expected hexadecimal command in the
                // simulated printer's lastCommand attribute.
                F<SimpleButton>(applet, "btnRunTest").PerformClick();
                Assert.Equal("1B73744C616D696E61746F720D", (string)HostDescription.Printer(LX).Attribute("lastCommand"));
                // A printer that does not answer: the user is told, and the applet goes on.
                HostDescription.Printer(LX).SetAttributeValue("present", false);
                Assert.Equal("Error", MessageBoxes.Answering(() => F<SimpleButton>(applet, "btnRunTest").PerformClick()).Single().Caption);
            }
        }

        [Fact]
        public void PrinterInformationFillsTheTabsTheLaminatingPrinterSupports()
        {
            using (Printer_InformationApplet applet = Select<Printer_InformationApplet>(LX))
            {
                XtraTabControl tabs = F<XtraTabControl>(applet, "tabControlInfo");
                Func<string, string> text = name => F<Control>(applet, name).Text;
                Func<string, XtraTabPage> show = name => tabs.SelectedTabPage = F<XtraTabPage>(applet, name);
                // The tab names are sorted before the comparison, so only which tabs the LX
                // printer gets is checked, not their order.
                Assert.Equal(new[] { "xtraSensorInformation", "xtraTabAdvancedSettings", "xtraTabLaminationInformation", "xtraTabPageFilmInfo",
                    "xtraTabPageGraphicLCD", "xtraTabPrinterInfo", "xtraTabRibbonInfo" }, tabs.TabPages.Cast<XtraTabPage>().Select(p => p.Name).OrderBy(n => n));
                Assert.Equal("LX520B000877", text("lblPrinterSerial"));
                Assert.True(F<CheckEdit>(applet, "checkEditLaminationModule").Checked);
                Assert.False(F<CheckEdit>(applet, "checkEditMifareEncoder").Checked);
                show("xtraTabRibbonInfo");
                // The ribbon tab's labels must show the simulated printer's reorder number, secure
                // mark and remaining share.
                Assert.Equal(new[] { "R5200-YMCKK-S", "Yes", "45%" }, new[] { text("lblReorderNum"), text("lblSecureMarked"), text("lblPercentRemaining") });
                show("xtraTabPageFilmInfo");
                Assert.Equal("F5200-HOLO", text("labelFilmReorderNumber"));
                show("xtraTabLaminationInformation");
                Assert.Equal(new[] { "L5200-ROS", "24%", "Unknown" }, new[] { text("Lam1ReorderNumber"), text("Lam1AmountRemaining"), text("Lam2ReorderNumber") });
                show("xtraTabAdvancedSettings");
                // The advanced-settings grid is bound to a DataTable whose rows hold a name and
                // two values as strings; three rows are expected.
                DataTable ee = (DataTable)F<GridControl>(applet, "gridControl1").DataSource;
                Assert.Equal(new object[] { "Transfer temperature", "170", "175" }, ee.Rows[0].ItemArray);
                Assert.Equal(3, ee.Rows.Count);
                show("xtraSensorInformation");
                DataTable sensors = (DataTable)F<GridControl>(applet, "gridControl2").DataSource;
                Assert.Equal(6, sensors.Rows.Count);
                show("xtraTabPageGraphicLCD");
                Assert.Equal(new Size(128, 32), F<LED_Display.LEDDisplay>(applet, "ledDisplay1").LCDImage.Size);
                // The ribbon's Refresh reads the shown tab again.
                show("xtraTabRibbonInfo");
                // The simulated ribbon's remaining value is changed to 10, and the Refresh
                // handler, called with null arguments, must read the shown tab again so the label
                // becomes 10%.
                HostDescription.Printer(LX).Element("ribbon").SetAttributeValue("remaining", 10);
                typeof(Printer_InformationApplet).GetMethod("barButtonItemRefresh_ItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(applet, new object[] { null, null });
                Assert.Equal("10%", text("lblPercentRemaining"));
            }
        }

        [Fact]
        public void TextLcdPanelMirrorsThePrintersLcdAndSendsItsButtons()
        {
            using (Printer_InformationApplet applet = Select<Printer_InformationApplet>(CX))
            {
                XtraTabControl tabs = F<XtraTabControl>(applet, "tabControlInfo");
                // The CX printer must not get the film tab.
                Assert.DoesNotContain(F<XtraTabPage>(applet, "xtraTabPageFilmInfo"), tabs.TabPages.Cast<XtraTabPage>());
                RemotePrinterPanel panel = F<RemotePrinterPanel>(applet, "remotePrinterPanel2");
                tabs.SelectedTabPage = F<XtraTabPage>(applet, "xtraTabLCDInfo");
                // The panel text is two 16-character lines run together and padded with spaces;
                // WaitFor gives the panel time to read the printer's LCD.
                WaitFor(() => panel.PanelText == "READY           CX310 3.1.4     ");
                // The right button must move the printer's LCD to the screen that shows the card
                // count.
                panel.PressButton(SimulateButtonPress.eButtonRight);
                WaitFor(() => panel.PanelText == "CARDS PRINTED   1542            ");
                // Refreshing automatically, a printer that stops answering shows ERROR, and the panel goes on polling.
                F<CheckEdit>(applet, "chkAutoLCDRefresh").Checked = true;
                HostDescription.Printer(CX).SetAttributeValue("present", false);
                WaitFor(() => panel.PanelText == "ERROR");
                HostDescription.Printer(CX).SetAttributeValue("present", true);
                WaitFor(() => panel.PanelText == "CARDS PRINTED   1542            ");
                F<CheckEdit>(applet, "chkAutoLCDRefresh").Checked = false;
            }
        }

        [Fact]
        public void TextLcdPanelFollowsAnotherPrinterChosen()
        {
            // A copy of the CX element with a new name, firmware and card count is added as a
            // second printer, so the panel can be seen following a change of printer.
            XElement other = new XElement(HostDescription.Printer(CX));
            other.SetAttributeValue("name", "Garderio-CX310-2");
            other.SetAttributeValue("firmware", "3.2.0");
            other.SetAttributeValue("cardCount", 7);
            HostDescription.Document.Root.Add(other);
            using (Printer_InformationApplet applet = Select<Printer_InformationApplet>(CX))
            {
                RemotePrinterPanel panel = F<RemotePrinterPanel>(applet, "remotePrinterPanel2");
                F<XtraTabControl>(applet, "tabControlInfo").SelectedTabPage = F<XtraTabPage>(applet, "xtraTabLCDInfo");
                WaitFor(() => panel.PanelText == "READY           CX310 3.1.4     ");
                suite.Globals["PrinterName"] = "Garderio-CX310-2";
                // Changing the name in Globals and then notifying selection tells the applet about
                // the other printer; the panel must then show the copy's firmware.
                applet.AppletSelectionNotification(true);
                WaitFor(() => panel.PanelText == "READY           CX310 3.2.0     ");
                panel.PressButton(SimulateButtonPress.eButtonRight);
                WaitFor(() => panel.PanelText == "CARDS PRINTED   7               ");
                // The button press must have reached only the copy, so the original CX printer's
                // LCD screen attribute stays 0.
                Assert.Equal("0", (string)HostDescription.Printer(CX).Element("lcd").Attribute("screen"));
            }
        }

        [Fact]
        public void AnotherPrinterIsReadAfreshAndOneThatDoesNotAnswerGivesTheMessageUntilItAnswers()
        {
            // The LX printer is made absent before the applet opens on CX.
            HostDescription.Printer(LX).SetAttributeValue("present", false);
            using (Printer_InformationApplet applet = Select<Printer_InformationApplet>(CX))
            {
                Control serial = F<Control>(applet, "lblPrinterSerial"), tabs = F<Control>(applet, "tabControlInfo");
                Assert.Equal("CX310A004512", serial.Text);
                TabControl tabControl = (TabControl)tabs;
                // The last tab stays selected while the printer changes to LX.
                tabControl.SelectedIndex = tabControl.TabCount - 1;   // CX310's text LCD, a tab LX520 has not
                suite.Globals["PrinterName"] = LX;
                // Switching to the absent LX printer must raise one box captioned Printer
                // Information and disable the tabs until a later selection finds the printer
                // answering.
                Assert.Equal("Printer Information", MessageBoxes.Answering(() => applet.AppletSelectionNotification(true)).Single().Caption);
                Assert.False(tabs.Enabled);
                HostDescription.Printer(LX).SetAttributeValue("present", true);
                applet.AppletSelectionNotification(true);
                Assert.True(tabs.Enabled);
                // With LX answering again, the first tab must show the LX serial, read afresh.
                tabControl.SelectedIndex = 0;
                Assert.Equal("LX520B000877", serial.Text);
            }
        }

        [Fact]
        public void LedDisplayDrawsLitAndDarkDotsOfTheImage()
        {
            // Blue is set as the background colour, which the test expects for dark dots; lit dots
            // come out Aqua.
            using (LED_Display.LEDDisplay led = new LED_Display.LEDDisplay { BackColor = Color.Blue })
            using (Bitmap image = new Bitmap(2, 1))
            {
                image.SetPixel(0, 0, Color.White);
                // Red converts to grey 76, which is expected to count as dark, while white counts
                // as lit.
                image.SetPixel(1, 0, Color.Red);   // grey 76: dark
                led.LCDImage = image;
                Bitmap dots = (Bitmap)typeof(LED_Display.LEDDisplay).GetMethod("CreateLargeBitmap", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(led, null);
                // Each image pixel becomes a 6x6 cell, so 2x1 pixels give 12x6. Point 2,2 lies in
                // the white pixel's cell and must be Aqua; 8,2 lies in the red pixel's cell and
                // must be Blue.
                Assert.Equal(new Size(12, 6), dots.Size);
                Assert.Equal(Color.Aqua.ToArgb(), dots.GetPixel(2, 2).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), dots.GetPixel(8, 2).ToArgb());
                // Column 5 is the edge of the first cell and must be left fully transparent, with
                // alpha 0.
                Assert.Equal(0, dots.GetPixel(5, 2).A);   // the gap is left to the panel's gap colour
                // An image larger than the 128 x 32 graphic LCD is drawn whole.
                using (Bitmap large = new Bitmap(130, 33))
                {
                    led.LCDImage = large;
                    dots = (Bitmap)typeof(LED_Display.LEDDisplay).GetMethod("CreateLargeBitmap", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(led, null);
                    // At 6 pixels per dot, 130x33 gives 780x198, so the whole image is drawn
                    // rather than cut to 128x32.
                    Assert.Equal(new Size(780, 198), dots.Size);
                }
            }
        }
    }
}
