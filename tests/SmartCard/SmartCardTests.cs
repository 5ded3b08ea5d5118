/*
 * Tests the smart-card applets as the Workbench shell opens them, on simulated printers whose XML
 * host description some tests edit to remove cards, readers or the service. xUnit builds a new
 * instance for each test, so each test gets a fresh FreshPrinters and shell, disposed afterwards,
 * shell first. Open selects an applet for a printer and collects the message boxes shown; Run
 * picks an action, calls the private Run handler and waits for the background worker. The tests
 * then check the lines in the applet's log list and the enabled state of its controls.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;
using Garderio.Workbench;
using SimulatedHost;
using Xunit;

namespace Workbench.Tests.SmartCard
{
    // The smart-card applets opened by the Workbench shell on a fresh copy of the simulated printers.
    public class SmartCardTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        const string CX = "Garderio-CX310", LX = "Garderio-LX520";
        readonly FreshPrinters printers = new FreshPrinters();
        readonly WorkbenchRibbonForm shell = new WorkbenchRibbonForm();

        public void Dispose()
        {
            shell.Dispose();
            printers.Dispose();
        }

        static T F<T>(object o, string name)
        {
            // Walks up the base types to the first field of that name, public or not.
            for (Type t = o.GetType(); ; t = t.BaseType)
                if (t.GetField(name, Any) != null) return (T)t.GetField(name, Any).GetValue(o);
        }

        static void Call(object o, string name)
        {
            // DeclaredOnly finds a method only on its declaring type, so the walk stops at the
            // nearest declaration; it is called as a click handler with a null sender and empty
            // event args.
            for (Type t = o.GetType(); ; t = t.BaseType)
                if (t.GetMethod(name, Any | BindingFlags.DeclaredOnly) != null) { t.GetMethod(name, Any | BindingFlags.DeclaredOnly).Invoke(o, new object[] { null, EventArgs.Empty }); return; }
        }

        static List<string> Log(ECardBaseApplet applet) { return F<ListBoxControl>(applet, "lstData").Items.Cast<string>().ToList(); }

        // The user picks the printer and clicks the applet in the nav bar; returns the message boxes shown.
        List<string> Open(ECardBaseApplet applet, string printer)
        {
            shell.Globals["PrinterName"] = printer;
            // Marks a printer as already chosen through the private PrinterSelected field, along
            // with the PrinterName global.
            typeof(WorkbenchRibbonForm).GetField("PrinterSelected", Any).SetValue(shell, true);
            applet.AppletParentForm = shell;
            // An empty list means no message box was shown during selection.
            return MessageBoxes.Answering(() => shell.SelectApplet(applet)).Select(b => b.Text).ToList();
        }

        // Chooses the action in the list of the mode shown and clicks Run; waits for a background read test.
        static List<string> Run(ECardBaseApplet applet, bool pcsc, int action)
        {
            // Cleared first so only this run's lines are returned.
            F<ListBoxControl>(applet, "lstData").Items.Clear();
            F<ComboBoxEdit>(applet, pcsc ? "cboPCSCActions" : "cboCommActions").SelectedIndex = action;
            Call(applet, pcsc ? "btnPCSCRunTests_Click" : "btnCommRunTest_Click");
            // Waits while the worker is busy, at most 200 rounds of 50 ms, about ten seconds,
            // pumping messages so its progress and completion reach the form.
            for (int i = 0; i < 200 && F<System.ComponentModel.BackgroundWorker>(applet, "backgroundWorker1").IsBusy; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            // One more pump picks up messages posted as the worker finished.
            Application.DoEvents();
            return Log(applet);
        }

        [Theory]
        [InlineData(typeof(MifareForm), "Card SerialNumber: 04A2B3C4", "Data Returned: Testing123456789")]
        [InlineData(typeof(iClassForm), "Card Serial Number: 0123456789ABCDEF", "Data read from card = Testing1")]
        public void SerialNumberAndReadWriteTestOverTheComPort(Type type, string serial, string data)
        {
            using (ECardBaseApplet applet = (ECardBaseApplet)Activator.CreateInstance(type))
            {
                Assert.Empty(Open(applet, CX));
                Assert.Same(applet, shell.CurrentApplet);
                ComboBoxEdit ports = F<ComboBoxEdit>(applet, "cmbComPorts");
                // The port list is replaced by COM3 alone, so the result does not depend on the
                // machine's ports.
                ports.Properties.Items.Clear();
                ports.Properties.Items.Add("COM3");
                ports.SelectedIndex = 0;

                // Action 1 reads the serial number; action 2 is the read-write test, which ends by
                // ejecting the card.
                Assert.Contains(serial, Run(applet, false, 1));
                List<string> log = Run(applet, false, 2);
                Assert.Contains(data, log);
                Assert.Equal(new[] { "Ejecting card.", "Completed" }, log.Skip(log.Count - 2));
                // Afterwards the printer carries no card; a missing card attribute counts as
                // empty.
                Assert.Equal("", (string)HostDescription.Printer(CX).Attribute("card") ?? "");
            }
        }

        [Fact]
        public void MifareReadWriteTestWithoutACardEjectsIt()
        {
            // Removes the card from the CX310's Mifare encoder so the read finds none.
            HostDescription.Printer(CX).Elements("encoder").Single(e => (string)e.Attribute("type") == "Mifare").Element("card").Remove();
            using (MifareForm applet = new MifareForm())
            {
                Open(applet, CX);
                ComboBoxEdit ports = F<ComboBoxEdit>(applet, "cmbComPorts");
                ports.Properties.Items.Clear();
                ports.Properties.Items.Add("COM3");
                ports.SelectedIndex = 0;

                List<string> log = Run(applet, false, 2);
                Assert.Equal(new[] { "Unable to read card", "Ejecting card.", "Completed" }, log.Skip(log.Count - 3));
                // Here the attribute must exist and be empty; a missing one would cast to null and
                // fail.
                Assert.Equal("", (string)HostDescription.Printer(CX).Attribute("card"));
            }
        }

        [Theory]
        [InlineData(typeof(ContactSmartCardForm), "Garderio LX520 Contact Reader 0", "Overall test succeeded", "About to verify Secret Code")]
        [InlineData(typeof(ProxForm), "Garderio LX520 Prox Reader 0", "Facility Code: 00 7B", "Card Number: 00 30 39")]
        public void ReadTestOfTheLx520ReadersOverPcSc(Type type, string reader, string line1, string line2)
        {
            using (ECardBaseApplet applet = (ECardBaseApplet)Activator.CreateInstance(type))
            {
                Assert.Empty(Open(applet, LX));
                Assert.True(F<CheckEdit>(applet, "chkUsePCSC").Checked);
                F<ComboBoxEdit>(applet, "cmbPCSCReader").SelectedItem = reader;

                List<string> log = Run(applet, true, 1);
                // The card is docked before the reader test starts and ejected after it ends.
                Assert.Equal(new[] { "Docking card.", "Completed", "Starting reader test." }, log.Take(3));
                Assert.Contains(line1, log);
                Assert.Contains(line2, log);
                Assert.Equal(new[] { "Reader test completed.", "Ejecting card.", "Completed" }, log.Skip(log.Count - 3));
            }
        }

        [Fact]
        public void AnAppletIsRefusedWithoutItsEncoderAndWarnsWhenSelectedAnyway()
        {
            using (MifareForm mifare = new MifareForm())
            using (ProxForm prox = new ProxForm())
            {
                // Mifare on the LX520 is refused with an error box and nothing is selected; Prox
                // on the CX310 is never selected, but notifying it directly shows the no-encoder
                // warning.
                Assert.Equal(new[] { "Error While Loading Application Mifare for printer Garderio-LX520. Please Try Again." }, Open(mifare, LX));
                Assert.Null(shell.CurrentApplet);
                prox.AppletParentForm = shell;
                shell.Globals["PrinterName"] = CX;
                Assert.Equal(new[] { "WARNING: No encoder for this printer was found!" }, MessageBoxes.Answering(() => prox.AppletSelectionNotification(true)).Select(b => b.Text));
            }
        }

        [Fact]
        public void TheCheckboxSwitchesBetweenComPortsAndPcScReaders()
        {
            using (MifareForm applet = new MifareForm())
            {
                Open(applet, CX);
                CheckEdit pcsc = F<CheckEdit>(applet, "chkUsePCSC");
                pcsc.Checked = true;
                // The CX310 offers four PC/SC readers.
                Assert.Equal(4, F<ComboBoxEdit>(applet, "cmbPCSCReader").Properties.Items.Count);
                // Action 0's log is not checked; action 3 logs only the vendor name and action 2
                // only the eject.
                Run(applet, true, 0);
                Assert.Equal(new[] { "Vendor name: Garderio" }, Run(applet, true, 3));
                Assert.Equal(new[] { "Ejecting card.", "Completed" }, Run(applet, true, 2));

                // Without serial ports the applet stays with the reader.
                pcsc.Checked = false;
                string[] ports = SerialPort.GetPortNames();
                // With no serial ports the box stays checked; the COM list shows the machine's
                // ports in GetPortNames order.
                Assert.Equal(ports.Length == 0, pcsc.Checked);
                Assert.Equal(ports, F<ComboBoxEdit>(applet, "cmbComPorts").Items.Cast<string>());
            }
        }

        // With no smart-card service, or no reader, the applet's own controls are disabled (the checkbox stays for a reader).
        [Theory]
        [InlineData(true, "Smartcard service not running.")]
        [InlineData(false, "No readers found.")]
        public void WithoutServiceOrReaderTheAppletIsDisabled(bool service, string error)
        {
            // Either the smart-card service is marked stopped or every reader element is removed.
            if (service)
                HostDescription.Document.Root.Element("service").SetAttributeValue("status", "Stopped");
            else
                HostDescription.Document.Descendants("reader").Remove();
            using (ContactSmartCardForm applet = new ContactSmartCardForm())
            {
                Assert.Contains(error, Open(applet, LX));
                // The checkbox stays enabled only when the service runs but no reader is found;
                // the three groups are disabled in both cases.
                Assert.Equal(new[] { !service, false, false, false }, new[] { "chkUsePCSC", "grpPCSC", "grpComPort", "groupBox1" }.Select(n => F<Control>(applet, n).Enabled));
            }
        }

        // A reader that answers when the applet is selected again, after none did, makes the applet usable again.
        [Fact]
        public void AReaderFoundOnTheNextSelectionEnablesTheAppletAgain()
        {
            // Each reader is kept with its parent encoder so it can be put back in the same place.
            var readers = HostDescription.Document.Descendants("reader").Select(r => (Encoder: r.Parent, Reader: r)).ToList();
            readers.ForEach(r => r.Reader.Remove());
            using (ContactSmartCardForm applet = new ContactSmartCardForm())
            {
                Assert.Contains("No readers found.", Open(applet, LX));
                readers.ForEach(r => r.Encoder.Add(r.Reader));
                // Notifying the selection again finds the restored readers and shows no box.
                Assert.Empty(MessageBoxes.Answering(() => applet.AppletSelectionNotification(true)));
                Assert.Equal(new[] { true, true, true }, new[] { "chkUsePCSC", "grpPCSC", "groupBox1" }.Select(n => F<Control>(applet, n).Enabled));
            }
        }
    }
}
