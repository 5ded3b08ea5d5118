using System;
using System.Collections.Generic;

namespace Garderio.Workbench.Printer
{
    /// <summary>
    /// Each command fills a fixed APDU template. InitializeContactEncoder must be called first.
    /// </summary>
    public class GemClubMemoCard
    {
        const int ncP2 = 3;
        const int ncDataStart = 5;
        private ContactEncoder mobjContactEncoder;
        public enum CardSecretCode { None = 0, CardSecretCode0 = 7, CardSecretCode1 = 57, CardSecretCode2 = 59, EmulateUserMode = 58 }

        public void InitializeContactEncoder(ContactEncoder objContactEncoder)
        {
            mobjContactEncoder = objContactEncoder;
        }

        /// <summary>
        /// This command prepares the card to either load keys, accept a new image file,
        /// accept a new color palette, accept a change to user data or accept a new cryptographic 
        /// key. This command instructs the user module to utilize the top secret code and load the 
        /// secret code input in this command. If the selected top secret code is not valid, the user 
        /// module immediately instructs the cardholder module to perform an amortized card error 
        /// reset. 
        /// </summary>
        /// <param name="eCSC">Card Secret Code</param>
        /// <param name="bytCardSecretCode">Card Secret Code as an array of bytes</param>
        /// <returns></returns>
        public bool Verify(CardSecretCode eCSC, byte[] bytCardSecretCode)
        {
            // CLA 00 INS 20 with Lc 4, followed by 4 data bytes starting at ncDataStart. Index 3
            // (P2) selects the secret code.
            Byte[] bytSendBuffer = new Byte[] { 0x00, 0x20, 0, 0, 4, 0, 0, 0, 0 };
            Byte[] bytReceiveBuffer;
            bool bStatus;

            // P2 is the enum value, e.g. CardSecretCode1 gives 57 (0x39).
            bytSendBuffer[ncP2] = (byte)eCSC;
            // The code must be at most 4 bytes, or CopyTo throws. A shorter code leaves the
            // remaining bytes 0.
            bytCardSecretCode.CopyTo(bytSendBuffer, ncDataStart);
            mobjContactEncoder.Transmit(bytSendBuffer, out bytReceiveBuffer);

            bStatus = mobjContactEncoder.UpdateCommandStatus(bytReceiveBuffer);

            return bStatus;
        }

        /// <summary>
        /// This command reads data from a predetermined address area, transfers
        /// this information to the user module and either encrypts or decrypts the information
        /// based on the double length keys transmitted during the select command and
        /// checks the integrity of the information using the contents of the four byte error 
        /// detection code field in the data itself. Information in words 1 – 5 can be read under
        /// command of either top secret code 0 or 1, 6 – 9 by top secret code 1, and 10 – 31
        /// by top secret code 0.
        /// </summary>
        /// <param name="nAddress">Logical address being read from</param>
        /// <param name="bytOutputBuffer">Data that is read</param>
        /// <returns></returns>
        public bool Read(int nAddress, out byte[] bytOutputBuffer)
        {
            // Le is 4, so one 4-byte word is read. P2 holds the word address.
            Byte[] bytSendBuffer = new Byte[] { 0x80, 0xBE, 0, 0, 4 };
            bool bStatus;

            // Only the low byte of the address is sent, so 260 wraps to 4.
            bytSendBuffer[ncP2] = (byte)nAddress;
            mobjContactEncoder.Transmit(bytSendBuffer, out bytOutputBuffer);

            bStatus = mobjContactEncoder.UpdateCommandStatus(bytOutputBuffer);

            return bStatus;
        }

        /// <summary>
        /// This command writes data from the user module plus user specific information
        /// including check code to a designated address on the integrated circuit chip or image file. 
        /// Each time a write command is issued, a non-volatile memory burn cycle results. 
        /// Therefore a write operation should take less than 10 ms. Writing to EEPROM is 
        /// only allowed if it has been previously enabled via the EEPROM Enable / Disable 
        /// Command. Refer to Chapter 15 for the EEPROM memory map.
        /// </summary>
        /// <param name="nAddress">Address to write the data to</param>
        /// <param name="bytUpdateData">Data to write to the card</param>
        /// <returns></returns>
        public bool Update(int nAddress, Byte[] bytUpdateData)
        {
            Byte[] bytSendBuffer = new Byte[] { 0x80, 0xDE, 0, 0, 4, 0, 0, 0, 0 };
            Byte[] bytReceiveBuffer;
            bool bStatus;

            bytSendBuffer[ncP2] = (byte)nAddress;
            // Same 4-byte limit as Verify. The data follows the 5-byte header.
            bytUpdateData.CopyTo(bytSendBuffer, ncDataStart);
            mobjContactEncoder.Transmit(bytSendBuffer, out bytReceiveBuffer);

            bStatus = mobjContactEncoder.UpdateCommandStatus(bytReceiveBuffer);

            return bStatus;
        }
    }
}
