/*
 * Checks option support, test lists and commands, supply and sensor texts, and iClass failures
 * against the simulated printers, each test on a fresh copy that Dispose releases. Tests change
 * the copy through HostDescription, mostly with Set, before building the library object under
 * test. The command a printer received is read back from its lastCommand attribute.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Garderio.Workbench.Printer;
using SimulatedHost;
using Xunit;

namespace Workbench.Tests.Printer
{
    // Each test works on a fresh copy of the shipped description of the simulated printers.
    public class PrinterTests : IDisposable
    {
        const string CX = "Garderio-CX310", LX = "Garderio-LX520";
        readonly FreshPrinters printers = new FreshPrinters();

        public void Dispose()
        {
            printers.Dispose();
        }

        /// <summary>
        /// With a null element the attribute goes on the printer element itself; a missing child
        /// element throws.
        /// </summary>
        static void Set(string printer, string element, string attribute, object value)
        {
            XElement p = HostDescription.Printer(printer);
            (element == null ? p : p.Element(element)).SetAttributeValue(attribute, value);
        }

        [Theory]
        [InlineData(CX, "Mifare", true)]
        [InlineData(LX, "Mifare", false)]              // the model has the applet, this printer no encoder
        [InlineData(LX, "Prox", true)]
        [InlineData(CX, "Password_Control", false)]    // not offered by the model
        [InlineData(LX, "Secure_Imaging_FrontBack", true)]
        [InlineData("No-Such-Printer", "Run_Tests", false)]
        public void SupportsOptionFollowsModelAndEncoders(string printer, string option, bool supported)
        {
            Assert.Equal(supported, new Printers(printer).SupportsOption(option));
        }

        [Fact]
        public void TestListsAndRuntestSendTheTestCommand()
        {
            Printers printers = new Printers(CX);
            // Each Get call refills TestList, so index 0 refers to the list loaded last.
            printers.GetSelfTests();
            Assert.Equal("Color Bars", printers.TestList[0].Text);
            printers.GetMechTests();
            Assert.Equal("Clean Printer", printers.TestList[0].Text);

            // An index of -1 sends nothing, so lastCommand stays empty.
            printers.Runtest(-1);
            Assert.Equal("", (string)HostDescription.Printer(CX).Attribute("lastCommand"));
            printers.Runtest(0);
            string sent = (string)HostDescription.Printer(CX).Attribute("lastCommand");
            // lastCommand holds two hex digits per byte; decoded to ASCII, it must be ESC,
            // tstCleanPrinter, CR.
            Assert.Equal("\x1BtstCleanPrinter\r", Encoding.ASCII.GetString(Enumerable.Range(0, sent.Length / 2)
                .Select(i => Convert.ToByte(sent.Substring(2 * i, 2), 16)).ToArray()));
        }

        [Fact]
        public void SupplyAndSensorCodesBecomeTexts()
        {
            Set(LX, "ribbon", "type", 12);               // no RibbonTypes member
            Set(LX, "lam", "type", 8);                   // in the regular film range 0x06-0x09
            SDKInfo info = new SDKInfo(LX);
            Assert.StartsWith("UNRECOGNIZED RIBBON PANEL TYPE", info.RibbonType);
            Assert.Equal("Hologram Film", info.FilmType);
            // Index 0 and index 1 give the texts of two separate lamination positions.
            Assert.Equal("Resintric Resinate", info.get_LaminationType(0));
            Assert.Equal("NO PATCH INSTALLED", info.get_LaminationType(1));
            Assert.Equal("YMCKO Color Ribbon YMCKO", new SDKInfo(CX).RibbonType);

            Sensor[] sensors = new SDKInfo(LX).SensorStatus.Cast<Sensor>().ToArray();
            Assert.Equal("ERROR WITH THE FLIPPER. NOT AT THE FLIP HOME", sensors.First(s => s.strLabel == "Flipper position").strValue);
            Assert.Equal("THE HOPPER IS AT THE LEFT", sensors.First(s => s.strLabel == "Hopper horizontal position").strValue);
            Assert.Equal("Closed", sensors.First(s => s.strLabel == "Laminator 1 cover").strValue);
            Assert.Equal("Open", sensors.First(s => s.strLabel == "Laminator 2 cover").strValue);
            // Looks a sensor code up directly, without going through a printer.
            Assert.Equal("Closed", new Sensor("Card cover", 1, "").lookupDescription("CSC", 1));
        }

        [Fact]
        public void iClassReadBlockWithoutCardGivesFailedText()
        {
            Assert.Equal("Failed", new SDK_iClass("COM4", CX).readBlock());
        }

        // A block write or read that fails (no card at the encoder) gives the encoder's port back.
        [Fact]
        public void AFailedIClassWriteOrReadLeavesThePortFree()
        {
            SDK_iClass iClass = new SDK_iClass("COM4", CX);
            iClass.writeCard();
            // After the failed write, a reply other than the question-mark string shows the port
            // could be opened again.
            Assert.NotEqual("????????", iClass.askRandom());
            iClass.readBlock();
            // The same check after a failed read.
            Assert.NotEqual("????????", iClass.askRandom());
        }
    }
}
