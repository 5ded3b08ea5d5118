/*
 * Adapts a PC/SC reader to the ContactEncoder interface. Initialize creates a system-scope context
 * and a reader on it. For reader names containing "LAN", it first sends a control command. It then
 * retries connecting until it connects or sees a card present. Every transmit, status and
 * capability call goes through that stored reader, so Initialize must run first. Close disconnects
 * and, for LAN readers, reconnects briefly to send a different control command; progress text goes
 * to the console.
 */
using System;
using System.Text;
using PC_SC_Lib;
using Garderio.Workbench.Printer.Properties;

namespace Garderio.Workbench.Printer
{
    internal class PCSCContactEncoder : ContactEncoder
    {
        public SCResMgr mSCResMgr;
        SCReader mSCReader;
        /// <summary>
        /// Set only when Initialize runs to its end without an exception; while it stays empty,
        /// Close skips the LAN step.
        /// </summary>
        String ReaderName = String.Empty;

        public PCSCContactEncoder()
            : base()
        {
        }

        public override void Close()
        {
            // Unpower drops card power on disconnect; skipped when Initialize never created the
            // reader or it is not connected.
            if (mSCReader != null && mSCReader.IsConnected)
                mSCReader.Disconnect(SCardDisposition.Unpower);
            if (ReaderName.ToUpper().Contains("LAN"))
            {
                byte[] cmd = new byte[512];
                byte[] resp = new byte[512];
                UInt32 timeout = 6000; //6 seconds
                // The payload becomes the four bytes of 6000 in platform byte order, replacing the
                // 512-byte array.
                cmd = BitConverter.GetBytes(timeout);
                // An exclusive connection with no protocol chosen is opened only to carry the
                // control call, and is disconnected again right after.
                if (mSCReader.Connect(ReaderName, SCardAccessMode.Exclusive, SCardProtocolIdentifiers.Undefined))
                {
                    // A failing control call is swallowed so the disconnect below still runs.
                    try
                    {
                        mSCReader.Control(PC_SC_Lib.SCReader.SCardCtlCode(0x0d5e), cmd, ref resp);
                    }
                    catch (System.Exception) { }
                    mSCReader.Disconnect(SCardDisposition.Unpower);
                }

            }
        }

        public override PC_SC_Lib.SCResMgr Initialize(String strReader)
        {
            try
            {
                mSCResMgr = new SCResMgr();
                mSCResMgr.EstablishContext(SCardContextScope.System);
                mSCReader = new SCReader(mSCResMgr);

                updateStatus(String.Format(Resources.SC_AttemptingToContactReader, strReader));

                // Same LAN step as in Close but with another control code, followed by a
                // five-second wait before disconnecting.
                if (strReader.ToUpper().Contains("LAN"))
                {
                    byte[] cmdbytes = new byte[512];
                    byte[] respbytes = new byte[512];
                    UInt32 timeout = 6000; //6 seconds
                    cmdbytes = BitConverter.GetBytes(timeout);
                    if (mSCReader.Connect(strReader, SCardAccessMode.Exclusive, SCardProtocolIdentifiers.Undefined))
                    {
                        try
                        {
                            mSCReader.Control(PC_SC_Lib.SCReader.SCardCtlCode(0x0d5a), cmdbytes, ref respbytes);
                        }
                        catch (System.Exception) { }
                        System.Threading.Thread.Sleep(5000);
                        mSCReader.Disconnect(SCardDisposition.Unpower);
                    }
                }

                //Try to SCardConnect to Secure chip card
                bool connected = false;
                // Retries counts 9 down to -1, so there are at most 11 connect attempts with any
                // protocol. The loop ends early once a connect succeeds or the event state shows a
                // card present.
                short Retries = 10;
                SCStateInfo stateInfo = new SCStateInfo();

                stateInfo.sReaderName = strReader;
                stateInfo.nCurrentState = SCStates.Unknown;
                stateInfo.nEventState = SCStates.Unknown;

                do
                {
                    Retries -= 1;

                    updateStatus("trying to SCardConnect");
                    System.Threading.Thread.Sleep(500);
                    connected = mSCReader.Connect(strReader, SCardAccessMode.Exclusive, SCardProtocolIdentifiers.Any);
                    short Retries2 = 3;
                    // Polls the reader state up to four times (Retries2 goes 2, 1, 0, -1), 500 ms
                    // apart, stopping as soon as the Present bit is set.
                    do
                    {
                        Retries2 -= 1;
                        System.Threading.Thread.Sleep(500);
                        mSCResMgr.GetStatusChange(1000, ref stateInfo);

                    } while ((((int)stateInfo.nEventState & (int)SCStates.Present) != (int)SCStates.Present) && Retries2 >= 0);

                } while (connected != true && ((((int)stateInfo.nEventState & (int)SCStates.Present) != (int)SCStates.Present) && Retries >= 0));

                ReaderName = strReader;
            }
            catch (InvalidOperationException x)
            {
                // Failures are only reported, not rethrown; whatever context was created is still
                // returned below.
                updateStatus(String.Format(Resources.SC_NoCardDetected, x.Message, x.InnerException));
            }
            catch (SCardException x)
            {
                updateStatus(String.Format(Resources.SC_NoCardDetected, x.Message, x.InnerException));
            }
            catch (Exception e)
            {
                Console.WriteLine("{0} {1}", e.InnerException, e.Message);
            }

            return mSCResMgr;
        }

        public override int Transmit(byte[] bytSendBuffer, out byte[] bytReceiveBuffer)
        {
            // The reader's response arrives only through the out buffer; callers pass it on to
            // UpdateCommandStatus.
            mSCReader.Transmit(bytSendBuffer, out bytReceiveBuffer);
            return 9;
        }

        public override int iClassTransmit(byte[] bytSendBuffer, out byte[] bytReceiveBuffer)
        {
            mSCReader.iClassTransmit(bytSendBuffer, out bytReceiveBuffer);
            return 9;
        }

        public override int iClassGetUID(out byte[] bytUIDBuffer)
        {
            mSCReader.iClassGetUID(out bytUIDBuffer);
            return 9;
        }

        public override SCardReaderState Status(out byte[] byteATR, out SCardReaderState eState, out SCardProtocolIdentifiers eProtocol)
        {
            return mSCReader.Status(out byteATR, out eState, out eProtocol);
        }

        public String GetReaderCapabilitiesIntToString(SCardReaderCapability ReaderCapability)
        {
            return Convert.ToString(mSCReader.GetReaderCapabilitiesInteger(ReaderCapability, 0));
        }

        public String GetReaderCapabilitiesByteToString(SCardReaderCapability ReaderCapability)
        {
            return Convert.ToString(mSCReader.GetReaderCapabilitiesByte(ReaderCapability));
        }

        public String getVendorIFDVersion()
        {
            try
            {
                return mSCReader.VendorIFDVersion.ToString();
            }
            catch (NullReferenceException)
            {
                // Reached when the reader is null, for instance before Initialize has run.
                return Resources.SC_UnknownError;
            }
        }

        public string GetReaderCapabilitiesString(PC_SC_Lib.SCardReaderCapability ReaderCapability)
        {
            return mSCReader.GetReaderCapabilitiesString(ReaderCapability);
        }

        void updateStatus(String strStatus)
        {
             // Writes without a newline, so consecutive status messages run together on the
             // console.
             Console.Write(strStatus);
        }

        public override string GetLastCommandStatusString()
        {
            string szStatus;

            // The inherited status value fills the SC_LastCommandStatus format, then a description
            // of the ISO 7816 status word is appended. For example, 0x6982 adds
            // SC_SecurityNotSatisfied and 0x9000 adds SC_CommandSucceeded. Any value not listed
            // adds SC_UnknownError.
            szStatus = string.Format(Resources.SC_LastCommandStatus, mnLastCommandStatus);

            switch (mnLastCommandStatus)
            {
                case 0x6300:
                    szStatus += Resources.SC_InvalidSecretCode;
                    break;
                case 0x6581:
                    szStatus += Resources.SC_UnknownMode;
                    break;
                case 0x6700:
                    szStatus += Resources.SC_InvalidLength;
                    break;
                case 0x6982:
                    szStatus += Resources.SC_SecurityNotSatisfied;
                    break;
                case 0x6b00:
                    szStatus += Resources.SC_InvalidP2Parameter;
                    break;
                case 0x6D00:
                    szStatus += Resources.SC_InvalidInstructionByte;
                    break;
                case 0x9000:
                    szStatus += Resources.SC_CommandSucceeded;
                    break;
                default:
                    szStatus += Resources.SC_UnknownError;
                    break;
            }

            return szStatus;
        }
    }
}
