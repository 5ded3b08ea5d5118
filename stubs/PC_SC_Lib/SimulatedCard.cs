// Stand-in (see README): the simulated PC/SC readers and cards behind PC_SC_Lib. In the host description a reader is
//   <encoder type="SmartCard|Prox|iClass|Mifare"> <reader name="..." vendor="..." ifdType="..." ifdVersion="1.2.3" ifdSerial="..." maxDataRate="..."
//                                systemName="..."> <key slot="51" value="8 or 6 hex bytes"/>... </reader>
//                        <card type="GemClubMemo|Mifare|iClass|Prox" atr="hex" uid="hex" blocks="count"
//                              facility="hex" number="hex" (prox: appended to atr, the format's leading bytes)>
//                            <block n="decimal">hex</block>... </card> </encoder>
// The card is in the reader while the printer holds it at the encoder's station (<printer card=>).
// Reader key slots: <key> elements (keys loaded as non-volatile are written there). Card memory: missing blocks read as
// zeros; writes go into the description and are saved. Command sets, by card type:
//   GemClubMemo (4-byte words, 64): 00 20 00 code 04 data verify (secret codes are the words 7, 57, 59; reading them is
//       refused), 80 BE 00 word 04 read, 80 DE 00 word 04 data update (needs a verified code).
//   Mifare (16-byte blocks, 64 for 1K / 256 for 4K): FF 88 MSB LSB 60|61 slot authenticates the block's sector with the
//       reader key against key A / key B of the sector trailer; FF B0 / FF D6 read / update blocks of that sector
//       (block 0 is read-only; key A reads back as zeros).
//   iClass (8-byte blocks, 32): 80 88 00|01 slot authenticates with the reader key against Kd (block 3) / Kc (block 4);
//       80 B0 / 80 D6 read / update; blocks from 6 on are read only after authentication, every update needs it, block 0
//       (serial) is read-only, the keys read as FF.
//   Any card: FF CA 00 00 00 gives the UID, FF 82 P1 slot 06|08 key loads a reader key (P1 bit 0x20: non-volatile).
// Status words: 9000 done, 6300 wrong code/key, 6581 memory not writable / bad key type, 6700 wrong length, 6982 not
// verified/authenticated, 6B00 address or code out of range, 6D00 unknown instruction, 6E00 unknown class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using SimulatedHost;

namespace PC_SC_Lib
{
    internal class SimulatedReader
    {
        // Keys loaded as volatile: kept while the program runs, by reader name and slot.
        static readonly Dictionary<string, byte[]> volatileKeys = new Dictionary<string, byte[]>();
        // Encoder type: the printer station (its card= attribute) where a card lies in that encoder.
        static readonly Dictionary<string, string> stations = new Dictionary<string, string>
            { { "SmartCard", "SmartCard" }, { "Prox", "Proximity" }, { "iClass", "IClass" }, { "Mifare", "Mifare" } };
        readonly string name;

        SimulatedReader(string name)
        {
            this.name = name;
        }

        static IEnumerable<XElement> Readers()
        {
            return HostDescription.Document.Root.Elements("printer").Elements("encoder").Elements("reader");
        }

        public static string[] Names()
        {
            lock (HostDescription.SyncRoot)
                return Readers().Select(r => (string)r.Attribute("name")).Where(n => !string.IsNullOrEmpty(n)).ToArray();
        }

        public static SimulatedReader Open(string name)
        {
            lock (HostDescription.SyncRoot)
            {
                XElement r = Readers().FirstOrDefault(e => (string)e.Attribute("name") == name);
                if (r == null)
                    throw new SCardException("Unknown reader " + name + ".");
                // A prox reader's driver keeps its card format setting in the registry.
                if ((string)r.Parent.Attribute("type") == "Prox")
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"System\CurrentControlSet\Control\CardMan"))
                        if (key.GetValue("ProxFormat") == null)
                            key.SetValue("ProxFormat", 0, RegistryValueKind.DWord);
                return new SimulatedReader(name);
            }
        }

        internal XElement Element
        {
            get
            {
                XElement r = Readers().FirstOrDefault(e => (string)e.Attribute("name") == name);
                if (r == null)
                    throw new SCardException("The reader " + name + " has been removed.");
                return r;
            }
        }

        // The encoder's card is in the reader only while the printer holds it at that encoder's station.
        XElement CardElement
        {
            get
            {
                XElement encoder = Element.Parent;
                string station;
                stations.TryGetValue((string)encoder.Attribute("type") ?? "", out station);
                return station != null && (string)encoder.Parent.Attribute("card") == station ? encoder.Element("card") : null;
            }
        }

        // A prox card's ATR carries its facility code and card number after the format's leading bytes.
        public byte[] Atr
        {
            get
            {
                lock (HostDescription.SyncRoot)
                {
                    XElement c = CardElement;
                    return c == null ? null : Hex.Parse((string)c.Attribute("atr") + (string)c.Attribute("facility") + (string)c.Attribute("number"));
                }
            }
        }

        // The card in the reader, powered up, or null when there is none.
        public SimulatedCard PowerUp()
        {
            lock (HostDescription.SyncRoot) return CardElement == null ? null : new SimulatedCard(this);
        }

        internal XElement Card
        {
            get
            {
                XElement c = CardElement;
                if (c == null)
                    throw new SCardException("The card has been removed from reader " + name + ".");
                return c;
            }
        }

        public byte[] Attribute(SCardReaderCapability attribute)
        {
            lock (HostDescription.SyncRoot)
            {
                XElement r = Element;
                string text;
                switch (attribute)
                {
                    case SCardReaderCapability.SCARD_ATTR_VENDOR_NAME: text = (string)r.Attribute("vendor"); break;
                    case SCardReaderCapability.SCARD_ATTR_VENDOR_IFD_TYPE: text = (string)r.Attribute("ifdType"); break;
                    case SCardReaderCapability.SCARD_ATTR_VENDOR_IFD_SERIAL_NO: text = (string)r.Attribute("ifdSerial"); break;
                    case SCardReaderCapability.SCARD_ATTR_DEVICE_FRIENDLY_NAME_A: text = name; break;
                    case SCardReaderCapability.SCARD_ATTR_DEVICE_SYSTEM_NAME_A: text = (string)r.Attribute("systemName"); break;
                    case SCardReaderCapability.SCARD_ATTR_MAX_DATA_RATE:
                        int? rate = (int?)r.Attribute("maxDataRate");
                        if (rate == null) goto default;
                        return BitConverter.GetBytes(rate.Value);
                    case SCardReaderCapability.SCARD_ATTR_VENDOR_IFD_VERSION:
                        string v = (string)r.Attribute("ifdVersion");
                        if (v == null) goto default;
                        Version version = new Version(v);
                        return BitConverter.GetBytes((version.Major << 24) | (version.Minor << 16) | Math.Max(version.Build, 0));
                    default: text = null; break;
                }
                if (text == null)
                    throw new SCardException("The reader does not support attribute " + attribute + ".");
                return System.Text.Encoding.ASCII.GetBytes(text + "\0");
            }
        }

        public byte[] Key(int slot)
        {
            byte[] key;
            if (volatileKeys.TryGetValue(name + "/" + slot, out key))
                return key;
            XElement k = Element.Elements("key").FirstOrDefault(e => (int)e.Attribute("slot") == slot);
            return k == null ? null : Hex.Parse((string)k.Attribute("value"));
        }

        public void LoadKey(int slot, byte[] key, bool nonVolatile)
        {
            if (!nonVolatile)
            {
                volatileKeys[name + "/" + slot] = key;
                return;
            }
            volatileKeys.Remove(name + "/" + slot);
            XElement r = Element;
            XElement k = r.Elements("key").FirstOrDefault(e => (int)e.Attribute("slot") == slot);
            if (k == null)
                r.Add(k = new XElement("key", new XAttribute("slot", slot)));
            k.SetAttributeValue("value", Hex.Format(key));
            HostDescription.Save();
        }
    }

    internal class SimulatedCard
    {
        const ushort OK = 0x9000, WrongKey = 0x6300, NotWritable = 0x6581, WrongLength = 0x6700,
            NotAuthenticated = 0x6982, WrongAddress = 0x6B00, WrongInstruction = 0x6D00, WrongClass = 0x6E00;
        static readonly int[] gemClubCodes = { 7, 57, 59 };

        readonly SimulatedReader reader;
        readonly string type;
        readonly int blockSize, blockCount;
        public readonly byte[] Atr, Uid;
        // What this power-up has opened: verified secret codes, the authenticated Mifare sector, iClass authentication.
        readonly HashSet<int> verifiedCodes = new HashSet<int>();
        int authenticatedSector = -1;
        bool iClassAuthenticated;

        public SimulatedCard(SimulatedReader reader)
        {
            this.reader = reader;
            XElement c = reader.Card;
            type = (string)c.Attribute("type");
            Atr = reader.Atr;
            Uid = Hex.Parse((string)c.Attribute("uid") ?? "");
            blockSize = type == "Mifare" ? 16 : type == "iClass" ? 8 : 4;
            blockCount = (int?)c.Attribute("blocks") ?? (type == "iClass" ? 32 : 64);
        }

        public SCardProtocolIdentifiers Protocol
        {
            get { return type == "GemClubMemo" ? SCardProtocolIdentifiers.T0 : SCardProtocolIdentifiers.T1; }
        }

        public byte[] Execute(byte[] apdu)
        {
            lock (HostDescription.SyncRoot)
            {
                if (apdu.Length < 4)
                    return Status(WrongLength);
                byte cla = apdu[0], ins = apdu[1];
                int address = (apdu[2] << 8) | apdu[3];
                if (cla == 0xFF && ins == 0xCA)
                    return apdu[2] == 0 && Uid.Length > 0 ? Reply(Uid, OK) : Status(WrongAddress);
                if (cla == 0xFF && ins == 0x82)
                    return LoadKey(apdu);
                switch (type)
                {
                    case "GemClubMemo":
                        if (cla != 0x00 && cla != 0x80) return Status(WrongClass);
                        if (apdu.Length < 5 || apdu[4] != 4 || apdu.Length != (ins == 0xBE ? 5 : 9)) return Status(WrongLength);
                        if (cla == 0x00 && ins == 0x20) return GemClubVerify(apdu[3], Data(apdu));
                        if (cla == 0x80 && ins == 0xBE) return GemClubRead(apdu[3]);
                        if (cla == 0x80 && ins == 0xDE) return GemClubUpdate(apdu[3], Data(apdu));
                        return Status(WrongInstruction);
                    case "Mifare":
                        if (cla != 0xFF) return Status(WrongClass);
                        if (ins == 0x88) return apdu.Length == 6 ? MifareAuthenticate(address, apdu[4], apdu[5]) : Status(WrongLength);
                        if (ins == 0xB0) return Read(apdu, address);
                        if (ins == 0xD6) return Update(apdu, address);
                        return Status(WrongInstruction);
                    case "iClass":
                        if (cla != 0x80) return Status(WrongClass);
                        if (ins == 0x88) return apdu.Length == 4 ? iClassAuthenticate(apdu[2], apdu[3]) : Status(WrongLength);
                        if (ins == 0xB0) return Read(apdu, address);
                        if (ins == 0xD6) return Update(apdu, address);
                        return Status(WrongInstruction);
                    default:
                        return Status(WrongInstruction);
                }
            }
        }

        byte[] LoadKey(byte[] apdu)
        {
            if (apdu.Length < 5 || apdu.Length != 5 + apdu[4] || (apdu[4] != 6 && apdu[4] != 8))
                return Status(WrongLength);
            reader.LoadKey(apdu[3], Data(apdu), (apdu[2] & 0x20) != 0);
            return Status(OK);
        }

        byte[] GemClubVerify(int code, byte[] value)
        {
            if (!gemClubCodes.Contains(code) || code >= blockCount)
                return Status(WrongAddress);
            if (!value.SequenceEqual(Block(code)))
            {
                verifiedCodes.Remove(code);
                return Status(WrongKey);
            }
            verifiedCodes.Add(code);
            return Status(OK);
        }

        byte[] GemClubRead(int word)
        {
            if (word >= blockCount)
                return Status(WrongAddress);
            return gemClubCodes.Contains(word) ? Status(NotAuthenticated) : Reply(Block(word), OK);
        }

        byte[] GemClubUpdate(int word, byte[] value)
        {
            if (word >= blockCount)
                return Status(WrongAddress);
            if (verifiedCodes.Count == 0)
                return Status(NotAuthenticated);
            SetBlock(word, value);
            return Status(OK);
        }

        static int Sector(int block)
        {
            return block < 128 ? block / 4 : 32 + (block - 128) / 16;
        }

        static int Trailer(int sector)
        {
            return sector < 32 ? sector * 4 + 3 : 128 + (sector - 32) * 16 + 15;
        }

        byte[] MifareAuthenticate(int block, byte keyType, int slot)
        {
            if (block >= blockCount)
                return Status(WrongAddress);
            if (keyType != 0x60 && keyType != 0x61)
                return Status(NotWritable);
            authenticatedSector = -1;
            byte[] key = reader.Key(slot);
            byte[] trailer = Block(Trailer(Sector(block)));
            byte[] cardKey = keyType == 0x60 ? trailer.Take(6).ToArray() : trailer.Skip(10).ToArray();
            if (key == null || !key.SequenceEqual(cardKey))
                return Status(WrongKey);
            authenticatedSector = Sector(block);
            return Status(OK);
        }

        byte[] iClassAuthenticate(int keyType, int slot)
        {
            if (keyType > 1)
                return Status(WrongAddress);
            iClassAuthenticated = false;
            byte[] key = reader.Key(slot);
            if (key == null || !key.SequenceEqual(Block(keyType == 0 ? 3 : 4)))
                return Status(WrongKey);
            iClassAuthenticated = true;
            return Status(OK);
        }

        bool MayRead(int block)
        {
            return type == "Mifare" ? Sector(block) == authenticatedSector : block < 6 || iClassAuthenticated;
        }

        // Read binary: Le bytes (0 means one block) from whole blocks starting at the address.
        byte[] Read(byte[] apdu, int address)
        {
            int length = apdu.Length == 5 ? (apdu[4] == 0 ? blockSize : apdu[4]) : -1;
            if (length < 0 || length % blockSize != 0)
                return Status(WrongLength);
            int count = length / blockSize;
            if (address + count > blockCount)
                return Status(WrongAddress);
            var data = new List<byte>();
            for (int b = address; b < address + count; b++)
            {
                if (!MayRead(b))
                    return Status(NotAuthenticated);
                byte[] block = Block(b);
                if (type == "Mifare" && b == Trailer(Sector(b)))
                    Array.Clear(block, 0, 6);
                if (type == "iClass" && (b == 3 || b == 4))
                    block = Enumerable.Repeat((byte)0xFF, 8).ToArray();
                data.AddRange(block);
            }
            return Reply(data.ToArray(), OK);
        }

        byte[] Update(byte[] apdu, int address)
        {
            if (apdu.Length < 5 || apdu[4] == 0 || apdu[4] % blockSize != 0 || apdu.Length != 5 + apdu[4])
                return Status(WrongLength);
            int count = apdu[4] / blockSize;
            if (address + count > blockCount)
                return Status(WrongAddress);
            for (int b = address; b < address + count; b++)
            {
                if (b == 0)
                    return Status(NotWritable);
                if (type == "Mifare" ? !MayRead(b) : !iClassAuthenticated)
                    return Status(NotAuthenticated);
            }
            byte[] data = Data(apdu);
            for (int i = 0; i < count; i++)
                SetBlock(address + i, data.Skip(i * blockSize).Take(blockSize).ToArray());
            return Status(OK);
        }

        XElement BlockElement(int n)
        {
            return reader.Card.Elements("block").FirstOrDefault(e => (int)e.Attribute("n") == n);
        }

        byte[] Block(int n)
        {
            byte[] block = new byte[blockSize];
            XElement e = BlockElement(n);
            if (e != null)
            {
                byte[] value = Hex.Parse(e.Value);
                Array.Copy(value, block, Math.Min(value.Length, blockSize));
            }
            return block;
        }

        void SetBlock(int n, byte[] value)
        {
            XElement e = BlockElement(n);
            if (e == null)
            {
                XElement card = reader.Card;
                XElement next = card.Elements("block").FirstOrDefault(b => (int)b.Attribute("n") > n);
                e = new XElement("block", new XAttribute("n", n));
                if (next != null) next.AddBeforeSelf(e); else card.Add(e);
            }
            e.Value = Hex.Format(value);
            HostDescription.Save();
        }

        static byte[] Data(byte[] apdu)
        {
            return apdu.Skip(5).ToArray();
        }

        static byte[] Status(ushort sw)
        {
            return new byte[] { (byte)(sw >> 8), (byte)sw };
        }

        static byte[] Reply(byte[] data, ushort sw)
        {
            return data.Concat(Status(sw)).ToArray();
        }
    }

    internal static class Hex
    {
        public static byte[] Parse(string text)
        {
            string digits = new string((text ?? "").Where(Uri.IsHexDigit).ToArray());
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(digits.Substring(2 * i, 2), NumberStyles.HexNumber);
            return bytes;
        }

        public static string Format(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }
    }
}
