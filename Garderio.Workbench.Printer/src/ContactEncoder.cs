using System;
using PC_SC_Lib;

namespace Garderio.Workbench.Printer
{
    /// <summary>
    /// A reader that sends APDUs to a contact or contactless card. The card classes send through it and keep
    /// the card's answer status here.
    /// </summary>
    public abstract class ContactEncoder
    {
        /// <summary>
        /// Status word (SW1 SW2) of the last answer, e.g. 0x9000.
        /// </summary>
        protected int mnLastCommandStatus;

        public abstract void Close();

        public abstract SCResMgr Initialize(string strReader);

        public abstract int Transmit(byte[] bytSendBuffer, out byte[] bytReceiveBuffer);

        public abstract int iClassTransmit(byte[] bytSendBuffer, out byte[] bytReceiveBuffer);

        public abstract int iClassGetUID(out byte[] bytUIDBuffer);

        public abstract SCardReaderState Status(out byte[] byteATR, out SCardReaderState eState, out SCardProtocolIdentifiers eProtocol);

        public abstract string GetLastCommandStatusString();

        /// <summary>
        /// Keeps the status word, the last two bytes of the answer (data come before it); true for 0x9000.
        /// </summary>
        public bool UpdateCommandStatus(byte[] bytResponse)
        {
            if (bytResponse == null || bytResponse.Length < 2)
            {
                mnLastCommandStatus = 0;
                return false;
            }
            mnLastCommandStatus = (bytResponse[bytResponse.Length - 2] << 8) | bytResponse[bytResponse.Length - 1];
            return mnLastCommandStatus == 0x9000;
        }
    }
}
