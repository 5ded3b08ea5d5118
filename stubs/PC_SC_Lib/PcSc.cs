// Stand-in (see README): the PC/SC smart-card library the printer library (Garderio.Workbench.Printer) uses. Its readers are the
// <reader> elements of the encoders in the simulated host's description (SimulatedHost.HostDescription); a
// reader holds the <card> described beside it, and the commands sent to it run against that card's memory
// (SimulatedCard.cs). Only the members the project calls are here.
using System;
using System.Collections;
using System.Text;

namespace PC_SC_Lib
{
    public enum SCardContextScope { System = 2, SCARD_SCOPE_SYSTEM = 2 }

    public enum SCardAccessMode { Exclusive = 1 }

    public enum SCardDisposition { Unpower = 2 }

    public enum SCardProtocolIdentifiers { Undefined = 0, T0 = 1, T1 = 2, Any = 3 }

    public enum SCardReaderState { Absent = 1, Present = 2, Specific = 6 }

    [Flags]
    public enum SCStates { SCARD_STATE_UNAWARE = 0, Changed = 2, Unknown = 4, Empty = 0x10, Present = 0x20 }

    // Reader attribute identifiers (class << 16 | tag, as PC/SC numbers them).
    public enum SCardReaderCapability
    {
        SCARD_ATTR_VENDOR_NAME = 0x10100,
        SCARD_ATTR_VENDOR_IFD_TYPE = 0x10101,
        SCARD_ATTR_VENDOR_IFD_VERSION = 0x10102,
        SCARD_ATTR_VENDOR_IFD_SERIAL_NO = 0x10103,
        SCARD_ATTR_MAX_DATA_RATE = 0x3012A,
        SCARD_ATTR_DEVICE_FRIENDLY_NAME_A = 0x7FFF0003,
        SCARD_ATTR_DEVICE_SYSTEM_NAME_A = 0x7FFF0004
    }

    public struct SCStateInfo
    {
        public string sReaderName;
        public SCStates nCurrentState;
        public SCStates nEventState;
        public byte[] vbATR;
    }

    public class SCardException : Exception
    {
        public SCardException(string message) : base(message) { }
    }

    /// <summary>The resource-manager context: lists the readers and reports their state.</summary>
    public class SCResMgr : IDisposable
    {
        bool established;

        public void EstablishContext(SCardContextScope scope)
        {
            established = true;
        }

        internal void CheckContext()
        {
            if (!established)
                throw new InvalidOperationException("The resource manager context is not established.");
        }

        // Fills the list with the reader names; no reader at all is an error, as in PC/SC.
        public void ListReaders(ArrayList readers)
        {
            CheckContext();
            string[] names = SimulatedReader.Names();
            if (names.Length == 0)
                throw new InvalidOperationException("No smart-card readers are available.");
            readers.AddRange(names);
        }

        // Reports at once the reader's state: Present with the card's ATR, or Empty; Changed when it
        // differs from the state the caller knew.
        public void GetStatusChange(int timeout, ref SCStateInfo state)
        {
            CheckContext();
            SimulatedReader reader = SimulatedReader.Open(state.sReaderName);
            byte[] atr = reader.Atr;
            SCStates now = atr != null ? SCStates.Present : SCStates.Empty;
            state.nEventState = now | (now != state.nCurrentState ? SCStates.Changed : 0);
            state.vbATR = atr ?? new byte[0];
        }

        public void Dispose()
        {
            established = false;
        }
    }

    /// <summary>A connection to one reader and the card in it.</summary>
    public class SCReader
    {
        readonly SCResMgr manager;
        SimulatedReader reader;
        SimulatedCard card;
        SCardProtocolIdentifiers protocol;

        public SCReader(SCResMgr manager)
        {
            this.manager = manager;
        }

        public bool IsConnected { get { return reader != null; } }

        public static uint SCardCtlCode(int code)
        {
            // CTL_CODE(FILE_DEVICE_SMARTCARD, code, METHOD_BUFFERED, FILE_ANY_ACCESS)
            return (uint)((0x31 << 16) | (code << 2));
        }

        // Protocol Undefined opens the reader alone (for control commands); otherwise a card must be
        // there, and the connection powers it up afresh (no code verified, nothing authenticated).
        // The connection is exclusive: until it is disconnected, another connection to the reader is refused.
        public bool Connect(string readerName, SCardAccessMode mode, SCardProtocolIdentifiers protocols)
        {
            manager.CheckContext();
            SimulatedReader r = SimulatedReader.Open(readerName);
            SCReader holder = r.Element.Annotation<SCReader>();
            if (holder != null && holder != this)
                throw new SCardException("The reader " + readerName + " is in use by another connection (sharing violation).");
            if (protocols != SCardProtocolIdentifiers.Undefined)
            {
                card = r.PowerUp();
                if (card == null)
                    throw new SCardException("No smart card is inserted in reader " + readerName + ".");
                protocol = card.Protocol;
            }
            else
            {
                card = null;
                protocol = SCardProtocolIdentifiers.Undefined;
            }
            reader = r;
            if (holder == null)
                r.Element.AddAnnotation(this);
            return true;
        }

        public void Disconnect(SCardDisposition disposition)
        {
            if (reader != null)
                reader.Element.RemoveAnnotations<SCReader>();
            reader = null;
            card = null;
        }

        // No vendor control code is known to the simulated readers: the command is refused.
        public void Control(uint controlCode, byte[] command, ref byte[] response)
        {
            Connected();
            throw new SCardException(string.Format("Control code 0x{0:X8} is not supported by the reader.", controlCode));
        }

        public void Transmit(byte[] command, out byte[] response)
        {
            response = Card().Execute(command);
        }

        public void iClassTransmit(byte[] command, out byte[] response)
        {
            response = Card().Execute(command);
        }

        // The card serial number alone (without status word).
        public void iClassGetUID(out byte[] uid)
        {
            uid = (byte[])Card().Uid.Clone();
        }

        public SCardReaderState Status(out byte[] atr, out SCardReaderState state, out SCardProtocolIdentifiers usedProtocol)
        {
            Connected();
            atr = card != null ? (byte[])card.Atr.Clone() : new byte[0];
            state = card != null ? SCardReaderState.Specific : (reader.Atr != null ? SCardReaderState.Present : SCardReaderState.Absent);
            usedProtocol = protocol;
            return state;
        }

        public string GetReaderCapabilitiesString(SCardReaderCapability attribute)
        {
            return Encoding.ASCII.GetString(Connected().Attribute(attribute)).TrimEnd('\0');
        }

        // A 32-bit attribute value starting at the given byte offset.
        public int GetReaderCapabilitiesInteger(SCardReaderCapability attribute, int offset)
        {
            return BitConverter.ToInt32(Connected().Attribute(attribute), offset);
        }

        // The first byte of the attribute.
        public int GetReaderCapabilitiesByte(SCardReaderCapability attribute)
        {
            return Connected().Attribute(attribute)[0];
        }

        // SCARD_ATTR_VENDOR_IFD_VERSION is 0xMMmmbbbb: major, minor, build.
        public Version VendorIFDVersion
        {
            get
            {
                int v = BitConverter.ToInt32(Connected().Attribute(SCardReaderCapability.SCARD_ATTR_VENDOR_IFD_VERSION), 0);
                return new Version((v >> 24) & 0xFF, (v >> 16) & 0xFF, v & 0xFFFF);
            }
        }

        SimulatedReader Connected()
        {
            if (reader == null)
                throw new InvalidOperationException("The reader is not connected.");
            return reader;
        }

        SimulatedCard Card()
        {
            Connected();
            if (card == null)
                throw new SCardException("No card is connected.");
            return card;
        }
    }
}
