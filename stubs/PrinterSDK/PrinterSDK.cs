// Stand-in (see README): the card printer's SDK (Garderio.PrinterSDK), with the members the Workbench calls.
// Every answer is read from the simulated host's description file (stubs/SimulatedHost/printers.xml through
// SimulatedHost.HostDescription); what the program changes (card position, security paths, OEM security,
// password, firmware, LCD screen, last command) is written back into it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SimulatedHost;

namespace Garderio.PrinterSDK
{
    // Where a card can be in the printer; the numbers match the Workbench's own ECardBase.Stations.
    public enum Station { Eject = 0, Reject, SmartCard, Proximity, IClass, Mifare, Magnetic }

    public enum StationStatus { NoCard = 0, CardPresent = 1 }

    public enum SimulateButtonPress { eButtonLeft, eButtonMiddle, eButtonRight, eButtonUp, eButtonDown }

    public enum InputHopper { Automatic, Contactless }

    public enum MIFARECardType { ISO }

    public enum MIFAREAuthenticateStateControl { RKA }

    public class GarderioPrinterException : Exception
    {
        public GarderioPrinterException(string message) : base(message) { }
    }

    // The printer (or the encoder asked for) does not answer.
    public class PortErrorException : GarderioPrinterException
    {
        public PortErrorException(string message) : base(message) { }
    }

    // One supply (ribbon, film or laminate patch): its type code, part numbers and what is left.
    public class Supply
    {
        public int Type;
        public string PartNumber;
        public string OEMPartNumber;
        public int Remaining;
    }

    public class SensorReading
    {
        public string Code;
        public string Label;
        public int Value;
    }

    public class EESetting
    {
        public string Label;
        public int Value;
        public int Min;
        public int Max;
        public int Level;
    }

    // Access to the description of one printer.
    internal static class Host
    {
        // The <printer> element; a printer that is not described or is switched off does not answer.
        internal static XElement Printer(string name)
        {
            lock (HostDescription.SyncRoot)
            {
                XElement p = name == null ? null : HostDescription.Printer(name);
                if (p == null || (string)p.Attribute("present") == "false")
                    throw new PortErrorException("The printer " + name + " does not answer.");
                TakeDueJobs(p);
                return p;
            }
        }

        // A job the printer has finished is taken off its queue; a firmware job sets the new version.
        internal static void TakeDueJobs(XElement printer)
        {
            long now = DateTime.UtcNow.Ticks;
            foreach (XElement job in printer.Elements("job").Where(j => (long)j.Attribute("due") <= now).ToList())
            {
                if (job.Attribute("firmware") != null)
                    printer.SetAttributeValue("firmware", (string)job.Attribute("firmware"));
                job.Remove();
                HostDescription.Save();
            }
        }

        internal static void Set(XElement element, string attribute, object value)
        {
            lock (HostDescription.SyncRoot)
            {
                element.SetAttributeValue(attribute, value);
                HostDescription.Save();
            }
        }

        internal static XElement Child(XElement parent, string name)
        {
            lock (HostDescription.SyncRoot)
            {
                XElement e = parent.Element(name);
                if (e == null)
                    parent.Add(e = new XElement(name));
                return e;
            }
        }

        internal static XElement Encoder(XElement printer, string type)
        {
            return printer.Elements("encoder").FirstOrDefault(e => string.Equals((string)e.Attribute("type"), type, StringComparison.OrdinalIgnoreCase));
        }

        internal static string EncoderType(Station station)
        {
            switch (station)
            {
                case Station.SmartCard: return "SmartCard";
                case Station.Proximity: return "Prox";
                case Station.IClass: return "iClass";
                case Station.Mifare: return "Mifare";
                case Station.Magnetic: return "Magnetic";
            }
            return null;
        }

        internal static byte[] Hex(string hex)
        {
            hex = Regex.Replace(hex ?? "", @"\s", "");
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
            return bytes;
        }

        internal static string Hex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }

    // The card lying in an encoder of the printer, read and written in the <card> element of that encoder.
    internal class EncodedCard
    {
        readonly XElement card;

        EncodedCard(XElement card) { this.card = card; }

        // The card in the encoder of that type, when the printer has moved a card to that encoder's station.
        internal static EncodedCard Docked(XElement printer, string type)
        {
            XElement encoder = Host.Encoder(printer, type);
            if (encoder == null)
                throw new PortErrorException("No " + type + " encoder answers.");
            Station at;
            if (!Enum.TryParse((string)printer.Attribute("card"), out at) || !string.Equals(Host.EncoderType(at), type, StringComparison.OrdinalIgnoreCase))
                return null;
            XElement card = encoder.Element("card");
            return card == null ? null : new EncodedCard(card);
        }

        internal string Uid { get { return ((string)card.Attribute("uid") ?? "").ToUpperInvariant(); } }

        internal byte[] ReadBlock(int block, int length)
        {
            XElement b = card.Elements("block").FirstOrDefault(e => (int)e.Attribute("n") == block);
            byte[] data = new byte[length];
            if (b != null)
            {
                byte[] stored = Host.Hex(b.Value);
                Array.Copy(stored, data, Math.Min(length, stored.Length));
            }
            return data;
        }

        internal void WriteBlock(int block, byte[] data, int length)
        {
            lock (HostDescription.SyncRoot)
            {
                XElement b = card.Elements("block").FirstOrDefault(e => (int)e.Attribute("n") == block);
                if (b == null)
                    card.Add(b = new XElement("block", new XAttribute("n", block)));
                byte[] stored = new byte[length];
                Array.Copy(data, stored, Math.Min(length, data.Length));
                b.Value = Host.Hex(stored);
                HostDescription.Save();
            }
        }
    }

    public class Movement
    {
        readonly string printerName;

        public Movement(string printerName) { this.printerName = printerName; }

        // Feeds a card (from the hopper when none is inside) to a station; Eject and Reject put it out.
        public void MoveTo(Station station)
        {
            XElement p = Host.Printer(printerName);
            string type = Host.EncoderType(station);
            if (type != null && Host.Encoder(p, type) == null)
                throw new GarderioPrinterException("The printer has no " + station + " station.");
            lock (HostDescription.SyncRoot)
            {
                bool inside = !string.IsNullOrEmpty((string)p.Attribute("card"));
                if (station == Station.Eject || station == Station.Reject)
                {
                    if (inside)
                        p.SetAttributeValue("cardCount", ((int?)p.Attribute("cardCount") ?? 0) + 1);
                    p.SetAttributeValue("card", "");
                }
                else
                    p.SetAttributeValue("card", station.ToString());
                HostDescription.Save();
            }
        }
    }

    public class PrinterInfo
    {
        readonly string printerName;

        public PrinterInfo(string printerName) { this.printerName = printerName; }

        XElement P { get { return Host.Printer(printerName); } }

        // True when the printer answers.
        public bool IsOnline
        {
            get
            {
                try { return P != null; }
                catch (PortErrorException) { return false; }
            }
        }

        public string SerialNumber { get { return (string)P.Attribute("serial") ?? ""; } }

        public string FirmwareVersion { get { return (string)P.Attribute("firmware") ?? ""; } }

        public int CardCount { get { return (int?)P.Attribute("cardCount") ?? 0; } }

        public bool HasFlipper { get { return (bool?)P.Attribute("flipper") ?? false; } }

        public bool HasLaminator { get { return (bool?)P.Attribute("laminator") ?? false; } }

        public bool HasEncoder(string type) { return Host.Encoder(P, type) != null; }

        public StationStatus StationStatus(Station station)
        {
            return (string)P.Attribute("card") == station.ToString() ? PrinterSDK.StationStatus.CardPresent : PrinterSDK.StationStatus.NoCard;
        }

        Supply ReadSupply(XElement e, int none)
        {
            if (e == null)
                return new Supply { Type = none, PartNumber = "-1", OEMPartNumber = "-1", Remaining = 0 };
            return new Supply
            {
                Type = (int?)e.Attribute("type") ?? none,
                PartNumber = (string)e.Attribute("pn") ?? "-1",
                OEMPartNumber = (string)e.Attribute("oemPn") ?? (string)e.Attribute("pn") ?? "-1",
                Remaining = (int?)e.Attribute("remaining") ?? 0
            };
        }

        public Supply Ribbon { get { return ReadSupply(P.Element("ribbon"), 0); } }

        public Supply Film { get { return ReadSupply(P.Element("film"), 0); } }

        // Laminator 0 or 1; type -1 is no patch.
        public Supply Lamination(int index)
        {
            return ReadSupply(P.Elements("lam").FirstOrDefault(e => (int?)e.Attribute("index") == index), -1);
        }

        public List<SensorReading> Sensors
        {
            get
            {
                return P.Elements("sensor").Select(e => new SensorReading
                {
                    Code = (string)e.Attribute("code"),
                    Label = (string)e.Attribute("label") ?? (string)e.Attribute("code"),
                    Value = (int?)e.Attribute("value") ?? 0
                }).ToList();
            }
        }

        // The EEPROM settings with their current values, or with their factory defaults.
        public List<EESetting> EESettings(bool current)
        {
            return P.Elements("setting").Select(e => new EESetting
            {
                Label = (string)e.Attribute("label"),
                Value = current ? (int)e.Attribute("value") : (int?)e.Attribute("default") ?? (int)e.Attribute("value"),
                Min = (int?)e.Attribute("min") ?? 0,
                Max = (int?)e.Attribute("max") ?? 0,
                Level = (int?)e.Attribute("level") ?? 1
            }).ToList();
        }

        // The lines of the screen the LCD shows now; {attribute} in a line shows that printer attribute.
        string[] ScreenLines
        {
            get
            {
                XElement p = P;
                XElement lcd = p.Element("lcd");
                if (lcd == null)
                    return new string[0];
                List<XElement> screens = lcd.Elements("screen").ToList();
                if (screens.Count == 0)
                    return new string[0];
                int index = ((int?)lcd.Attribute("screen") ?? 0) % screens.Count;
                return screens[index].Elements("line")
                    .Select(l => Regex.Replace(l.Value, @"\{(\w+)\}", m => (string)p.Attribute(m.Groups[1].Value) ?? ""))
                    .ToArray();
            }
        }

        // The text of the printer's LCD: lines of the display's width (<lcd width=>) one after the other, or
        // separated by "\r" when no width is given.
        public string LCDInfo
        {
            get
            {
                XElement lcd = P.Element("lcd");
                int width = lcd == null ? 0 : (int?)lcd.Attribute("width") ?? 0;
                if (width <= 0)
                    return string.Join("\r", ScreenLines);
                return string.Concat(ScreenLines.Select(l => l.PadRight(width).Substring(0, width)));
            }
        }

        // The printer's graphic LCD (128 x 32) as a PNG image of the current screen.
        public byte[] LCDImage
        {
            get
            {
                using (Bitmap bmp = new Bitmap(128, 32))
                using (Graphics g = Graphics.FromImage(bmp))
                using (Font font = new Font(FontFamily.GenericMonospace, 10f, FontStyle.Bold, GraphicsUnit.Pixel))
                using (MemoryStream ms = new MemoryStream())
                {
                    g.Clear(Color.Black);
                    string[] lines = ScreenLines;
                    for (int i = 0; i < lines.Length && i < 3; i++)
                        g.DrawString(lines[i], font, Brushes.White, 1, i * 10);
                    bmp.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }

        // The panel's keys page through the LCD's screens; the middle key goes back to the first.
        public void SimulateButtonPress(SimulateButtonPress button)
        {
            XElement lcd = Host.Child(P, "lcd");
            int count = Math.Max(1, lcd.Elements("screen").Count());
            int screen = (int?)lcd.Attribute("screen") ?? 0;
            switch (button)
            {
                case PrinterSDK.SimulateButtonPress.eButtonLeft:
                case PrinterSDK.SimulateButtonPress.eButtonUp:
                    screen = (screen + count - 1) % count;
                    break;
                case PrinterSDK.SimulateButtonPress.eButtonRight:
                case PrinterSDK.SimulateButtonPress.eButtonDown:
                    screen = (screen + 1) % count;
                    break;
                default:
                    screen = 0;
                    break;
            }
            Host.Set(lcd, "screen", screen);
        }

        public bool PasswordEnabled
        {
            get { XElement pw = P.Element("password"); return pw != null && ((bool?)pw.Attribute("enabled") ?? false); }
        }

        // Sends a command to the printer; the printer keeps the last one it received.
        public void SendCommand(byte[] command)
        {
            Host.Set(P, "lastCommand", Host.Hex(command));
        }

        // Sends a firmware file to the printer as the print job "Firmware Update"; the printer takes the job
        // a few seconds later and then reports the version the file names ("version=x.y.z" inside it, or in its name).
        public void UpgradeFirmware(string firmwareFile)
        {
            string text = File.ReadAllText(firmwareFile);
            Match m = Regex.Match(text, @"version\s*=\s*([\w.]+)", RegexOptions.IgnoreCase);
            if (!m.Success)
                m = Regex.Match(Path.GetFileNameWithoutExtension(firmwareFile), @"(\d+(\.\d+)+)");
            if (!m.Success)
                throw new GarderioPrinterException("The file is no firmware image.");
            XElement p = P;
            lock (HostDescription.SyncRoot)
            {
                p.Add(new XElement("job", new XAttribute("document", "Firmware Update"),
                    new XAttribute("firmware", m.Groups[1].Value),
                    new XAttribute("due", DateTime.UtcNow.AddSeconds(3).Ticks)));
                HostDescription.Save();
            }
        }
    }

    // The magnetic stripe encoder: reads the three tracks of the card at the Magnetic station (or fed to it).
    public class MagneticCard
    {
        readonly string printerName;

        public MagneticCard(string printerName) { this.printerName = printerName; }

        public void ReadTracks(out string track1, out string track2, out string track3)
        {
            XElement p = Host.Printer(printerName);
            if (Host.Encoder(p, "Magnetic") == null)
                throw new PortErrorException("No magnetic encoder answers.");
            if ((string)p.Attribute("card") != Station.Magnetic.ToString())
                new Movement(printerName).MoveTo(Station.Magnetic);
            XElement card = Host.Encoder(p, "Magnetic").Element("card");
            Func<int, string> track = n => card == null ? "" : card.Elements("track").Where(t => (int)t.Attribute("n") == n).Select(Stripe).FirstOrDefault() ?? "";
            track1 = track(1);
            track2 = track(2);
            track3 = track(3);
        }

        // A described track (its text as recorded, sentinels included) in the raw form of stubs/DecodeMagData: 7-bit
        // characters on track 1, 5-bit on tracks 2 and 3, 8-bit (character bits reversed) with format="JIS"; odd
        // parity, then the LRC (full with JIS); ten clocking zeros before and after.
        static string Stripe(XElement t)
        {
            bool jis = (string)t.Attribute("format") == "JIS";
            int size = jis ? 7 : (int)t.Attribute("n") == 1 ? 6 : 4, offset = jis ? 0 : size == 6 ? 0x20 : 0x30, lrc = 0, lrcParity = 0;
            StringBuilder bits = new StringBuilder("0000000000");
            Action<int, int> put = (v, p) => bits.Append(jis ? p.ToString() : "").Append(string.Concat(Enumerable.Range(0, size).Select(i => (v >> (jis ? size - 1 - i : i)) & 1))).Append(jis ? "" : p.ToString());
            foreach (int v in t.Value.Select(c => c - offset))
            {
                int p = 1 - Convert.ToString(v, 2).Count(b => b == '1') % 2;
                put(v, p);
                lrc ^= v;
                lrcParity ^= p;
            }
            put(lrc, jis ? lrcParity : 1 - Convert.ToString(lrc, 2).Count(b => b == '1') % 2);
            return t.Value == "" ? "" : bits.Append("0000000000").ToString();
        }
    }

    // The printer's MIFARE encoder, reached through its serial port.
    public class MIFARECard
    {
        readonly string printerName;
        readonly string port;

        public MIFARECard(string printerName, string comPort)
        {
            this.printerName = printerName;
            port = comPort;
        }

        XElement Encoder()
        {
            XElement p = Host.Printer(printerName);
            XElement e = Host.Encoder(p, "Mifare");
            if (e == null || string.IsNullOrEmpty(port))
                throw new PortErrorException("No MIFARE encoder answers on " + port + ".");
            return e;
        }

        public string EncoderVersion() { return (string)Encoder().Attribute("version") ?? ""; }

        public void Close() { }

        // Feeds a card from the hopper to the encoder and returns its serial number.
        public string ReadCard(InputHopper hopper)
        {
            Encoder();
            new Movement(printerName).MoveTo(Station.Mifare);
            return SelectFirstCard();
        }

        // Commands to the encoder itself (e.g. 33 05 sounds the buzzer); the encoder keeps the last one.
        public void SendAPDU(byte[] apdu)
        {
            Host.Set(Encoder(), "lastCommand", Host.Hex(apdu));
        }

        // The serial number of the card docked at the encoder, or "Unknown card" when there is none.
        public string SelectFirstCard()
        {
            Encoder();
            EncodedCard card = EncodedCard.Docked(Host.Printer(printerName), "Mifare");
            return card == null || card.Uid == "" ? "Unknown card" : card.Uid;
        }

        // Reads a 16-byte block with the reader's key; status 0 is success, 1 is no card.
        public byte[] ReadBlock(MIFARECardType type, MIFAREAuthenticateStateControl auth, int block, ref short status)
        {
            Encoder();
            EncodedCard card = EncodedCard.Docked(Host.Printer(printerName), "Mifare");
            status = (short)(card == null ? 1 : 0);
            return card == null ? new byte[0] : card.ReadBlock(block, 16);
        }

        public void WriteBlock(MIFARECardType type, MIFAREAuthenticateStateControl auth, int block, byte[] data, ref short status)
        {
            Encoder();
            EncodedCard card = EncodedCard.Docked(Host.Printer(printerName), "Mifare");
            status = (short)(card == null ? 1 : 0);
            if (card != null)
                card.WriteBlock(block, data, 16);
        }
    }

    // The printer's iClass encoder, reached through its serial port.
    public class iCLASSCard
    {
        static readonly Random random = new Random();
        readonly string printerName;
        readonly string port;
        bool selected;
        XElement held;

        public iCLASSCard(string printerName, string comPort)
        {
            this.printerName = printerName;
            port = comPort;
        }

        // The port is this object's from its first command until Close; another object finds it in use.
        XElement Encoder()
        {
            XElement p = Host.Printer(printerName);
            XElement e = Host.Encoder(p, "iClass");
            if (e == null || string.IsNullOrEmpty(port))
                throw new PortErrorException("No iClass encoder answers on " + port + ".");
            iCLASSCard holder = e.Annotation<iCLASSCard>();
            if (holder != null && holder != this)
                throw new PortErrorException(port + " is in use.");
            if (holder == null)
                e.AddAnnotation(this);
            held = e;
            return e;
        }

        EncodedCard Card()
        {
            Encoder();
            EncodedCard card = EncodedCard.Docked(Host.Printer(printerName), "iClass");
            if (card == null)
                throw new GarderioPrinterException("No card at the iClass encoder.");
            return card;
        }

        public void Close()
        {
            selected = false;
            if (held != null)
                held.RemoveAnnotations<iCLASSCard>();
            held = null;
        }

        // Feeds a card from the hopper to the encoder and returns its serial number.
        public string ReadCard(InputHopper hopper)
        {
            Encoder();
            new Movement(printerName).MoveTo(Station.IClass);
            return Card().Uid;
        }

        // Eight random characters from the encoder; "????????" when no encoder answers.
        public byte[] AskRandom()
        {
            try
            {
                Encoder();
            }
            catch (PortErrorException)
            {
                return Encoding.ASCII.GetBytes("????????");
            }
            byte[] r = new byte[8];
            lock (random)
                for (int i = 0; i < r.Length; i++)
                    r[i] = (byte)"0123456789ABCDEF"[random.Next(16)];
            return r;
        }

        // Chooses the reader key slot the next SelectCard uses.
        public void SelectCurrentKey(int key)
        {
            XElement e = Encoder();
            if (key < 0 || key > ((int?)e.Attribute("keys") ?? 8))
                throw new GarderioPrinterException("No reader key " + key + ".");
        }

        // Selects the docked card with the application and reader keys and returns its serial number.
        public string SelectCard(int applicationKey, int readerKey)
        {
            string uid = Card().Uid;
            selected = true;
            return uid;
        }

        public byte[] ReadBlock(int block)
        {
            if (!selected)
                throw new GarderioPrinterException("No card selected.");
            return Card().ReadBlock(block, 8);
        }

        public void WriteBlock(int block, byte[] data)
        {
            if (!selected)
                throw new GarderioPrinterException("No card selected.");
            Card().WriteBlock(block, data, 8);
        }
    }

    // The printer's security settings: file paths of the secure image and inhibit layouts, OEM security.
    public class Security
    {
        readonly string printerName;

        public Security(string printerName) { this.printerName = printerName; }

        XElement S { get { return Host.Child(Host.Printer(printerName), "security"); } }

        string Get(string a) { return (string)S.Attribute(a) ?? ""; }

        void Put(string a, string v) { Host.Set(S, a, v); }

        public string ConfigurationFile { get { return Get("configFile"); } set { Put("configFile", value); } }
        public string ImageFile { get { return Get("imageFile"); } set { Put("imageFile", value); } }
        public string ImageFileBack { get { return Get("imageFileBack"); } set { Put("imageFileBack", value); } }
        public string InhibitImageFileFront { get { return Get("inhibitFront"); } set { Put("inhibitFront", value); } }
        public string InhibitImageFileBack { get { return Get("inhibitBack"); } set { Put("inhibitBack", value); } }

        public bool OEMSecurityEnabled { get { return Get("oem") == "true"; } }

        // Switches the printer's OEM security on (where the printer has it).
        public bool EnableOEMSecurity()
        {
            if (Get("capable") == "false")
                return false;
            Put("oem", "true");
            return true;
        }

        // A security ID the printer prints is the hex text of "serial;yyyyMMddHHmmss[;extra]".
        public void DecodeSecurityID(string securityID, out string printerSN, out DateTime timeEncoded, out string extraData)
        {
            string[] parts = Encoding.ASCII.GetString(Host.Hex(securityID)).Split(';');
            if (parts.Length < 2 || parts[0].Length == 0)
                throw new FormatException("Not a security ID.");
            printerSN = parts[0];
            timeEncoded = DateTime.ParseExact(parts[1], "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            extraData = parts.Length > 2 ? parts[2] : "";
        }
    }

    // The printer's password: protects changes to the printer and, while set, holds printing until given.
    public class Password
    {
        readonly string printerName;

        public Password(string printerName) { this.printerName = printerName; }

        XElement PW { get { return Host.Child(Host.Printer(printerName), "password"); } }

        bool Matches(string password)
        {
            return password == ((string)PW.Attribute("value") ?? "");
        }

        // Turns password protection on or off when the password is right; returns whether it is on afterwards.
        public bool ChangeStatus(string password, bool enable)
        {
            if (Matches(password))
                Host.Set(PW, "enabled", enable ? "true" : "false");
            return (bool?)PW.Attribute("enabled") ?? false;
        }

        // Changes the password when the current one is right; returns whether it was changed.
        public bool Change(string oldPassword, string newPassword)
        {
            if (!Matches(oldPassword))
                return false;
            Host.Set(PW, "value", newPassword);
            return true;
        }

        // Releases printing with the password; returns whether printing is still held afterwards.
        public bool EnablePrint(string password)
        {
            if (Matches(password))
                Host.Set(PW, "printHeld", "false");
            return (bool?)PW.Attribute("printHeld") ?? false;
        }
    }
}
