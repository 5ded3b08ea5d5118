/*
 * Exercises the PC/SC contact-card class against simulated readers, each test on a fresh
 * description that Dispose releases. Docked creates the card, logs the message of every test event
 * it raises and moves the card to a station. Each test then runs a read test or reader queries and
 * checks the logged messages, as well as the blocks saved in the description file. A refused
 * command is forced by overwriting a key block in the in-memory description before the read test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Garderio.Workbench.Printer;
using SimulatedHost;
using Xunit;

namespace Workbench.Tests.PcSc
{
    // The PC/SC read test of the printer library on the simulated readers (a fresh copy of printers.xml each time).
    public class PcScReadTests : IDisposable
    {
        readonly FreshPrinters printers = new FreshPrinters();
        /// <summary>
        /// Messages of the card's test events, in the order raised.
        /// </summary>
        readonly List<string> log = new List<string>();

        public void Dispose()
        {
            printers.Dispose();
        }

        PC_SC_Contact_Card Docked(string printer, ECardBase.Stations station)
        {
            var card = new PC_SC_Contact_Card(printer);
            // Subscribes before MoveTo, so messages raised while moving are logged too.
            card.ECardTestEvent += e => log.Add(e.Message);
            card.MoveTo(station);
            return card;
        }

        // The card's block as saved in the description file.
        static string Block(string reader, int n)
        {
            // Loads the file from disk rather than the in-memory document, so it checks what was
            // actually saved; the reader's parent holds the card, and Single throws if names
            // repeat.
            return (string)XDocument.Load(HostDescription.FilePath).Descendants("reader").Single(r => (string)r.Attribute("name") == reader)
                .Parent.Element("card").Elements("block").Single(b => (int)b.Attribute("n") == n);
        }

        [Theory]
        [InlineData("Garderio-CX310", ECardBase.Stations.RFIDStation, "Garderio CX310 Mifare Reader 0", 1, "FFEEDDCCBBAA99887766554433221100", "Mifare Standard 1K")]
        [InlineData("Garderio-CX310", ECardBase.Stations.ENC, "Garderio CX310 iClass Reader 0", 6, "7766554433221100", "(iClass)PicoPass 2K")]
        public void ReadTestWritesAndReadsBackTheCardMemory(string printer, ECardBase.Stations station, string reader, int block, string written, string detected)
        {
            Docked(printer, station).PerformReadTest(reader);

            Assert.Contains(detected, log);
            Assert.DoesNotContain("Failed", log);
            // The written pattern must be in the card's block in the saved file.
            Assert.Equal(written, Block(reader, block));
        }

        // A wrong secret code, or a reader key that is not the card's: the test fails with the card's status word.
        [Theory]
        [InlineData("Garderio-LX520", ECardBase.Stations.SmartCard, "Garderio LX520 Contact Reader 0", 7, "Last command status 6300: Invalid Secret code")]
        [InlineData("Garderio-CX310", ECardBase.Stations.ENC, "Garderio CX310 iClass Reader 0", 4, "Last command status 6982: Security not satisfied")]
        public void RefusedCommandReportsItsStatusWord(string printer, ECardBase.Stations station, string reader, int keyBlock, string status)
        {
            // Replaces the key block in memory, so the card's check of the code or key fails.
            HostDescription.Document.Descendants("reader").Single(r => (string)r.Attribute("name") == reader)
                .Parent.Element("card").Elements("block").Single(b => (int)b.Attribute("n") == keyBlock).Value = "0000000000000000";

            Docked(printer, station).PerformReadTest(reader);

            // The last two messages are the failure and the status word that caused it.
            Assert.Equal(new[] { "Failed", status }, log.Skip(log.Count - 2));
        }

        [Fact]
        public void ReaderListAndDetails()
        {
            var card = Docked("Garderio-CX310", ECardBase.Stations.RFIDStation);
            card.GetReaderIFDVersion("Garderio CX310 Mifare Reader 0");
            card.GetReaderMaxDataRate("Garderio CX310 Mifare Reader 0");

            Assert.Equal(4, card.getReaderList().Count);
            // Exactly these two messages, so docking the card logged nothing.
            Assert.Equal(new[] { "Vendor IFD version: 2.4.17", "Max data rate is 848000 baud" }, log);
            // The reader is free again for the read test.
            card.PerformReadTest("Garderio CX310 Mifare Reader 0");
            Assert.Contains("Mifare Standard 1K", log);
            Assert.DoesNotContain("Failed", log);
        }
    }
}
