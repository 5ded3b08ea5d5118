using System;
using System.Collections.Generic;

namespace Garderio.Workbench.Printer
{
    /// <summary>
    /// Commands use CLA FF, which PC/SC reserves for commands handled by the reader itself.
    /// </summary>
    public class MIFARE1430Card
    {
        const int ncP2 = 3;
        const int ncP1 = 2;
        const int ncDataStart = 5;
        private ContactEncoder mobjContactEncoder;

        public void InitializeEncoder(ContactEncoder objContactEncoder)
        {
            mobjContactEncoder = objContactEncoder;
        }

        /// <summary>
        /// This function retrieves the serial number from the MIFARE SmartCard
        /// </summary>
        /// <param name="bytUID">The serial number of the card - 5 bytes</param>
        /// <returns></returns>
        public bool GetUID(out byte[] bytUID)
        {
            // Le 00 requests the whole UID. The same response buffer is returned as the UID and
            // checked for status.
            Byte[] bytSendBuffer = new Byte[] { 0xFF, 0xCA, 0x00, 0x00, 0x00 };
            bool bStatus;

            mobjContactEncoder.Transmit(bytSendBuffer, out bytUID);
            bStatus = mobjContactEncoder.UpdateCommandStatus(bytUID);

            return bStatus;
        }

        /// <summary>
        /// This command prepares the card to either load keys, accept a new image file, accept a new color palette, 
        /// accept change to user data, or accept a new cryptographic key
        /// </summary>
        /// <param name="bCardOrReaderKey">True if key is stored in the card, false if key is stored in the reader.</param>
        /// <param name="bPlainOrSecureTransmission">True if the command is plain, false if the command is secure.</param>
        /// <param name="bLoadVolatileOrNonVolatile">True if key is to be loaded to Volatile memory, false for loading to Non-Volatile memory</param>
        /// <param name="nReaderKey">The 4 byte Reader Key Number stored in the reader.</param>
        /// <param name="nKeyToLoadNumber">The Key number that the new key is to be loaded.</param>
        /// <param name="bytKeyToLoad">Key to load to the card.</param>
        /// <returns></returns>
        public bool LoadKeys(bool bCardOrReaderKey, bool bPlainOrSecureTransmission, bool bLoadVolatileOrNonVolatile, int nReaderKey, int nKeyToLoadNumber, byte[] bytKeyToLoad)
        {
            Byte[] bytSendBuffer = new Byte[] { 0xFF, 0x82, 0x00, 0x00, 0x00 };
            Byte[] bytSendBuffer2;
            Byte[] bytReceiveBuffer;
            bool bStatus;

            // The combined buffer is the 5-byte header followed by every key byte.
            bytSendBuffer2 = new Byte[bytSendBuffer.Length + bytKeyToLoad.Length];

            /// Key type
            if (bCardOrReaderKey == false )
                bytSendBuffer[ncP1] |= 0x80;

            /// Permission to sent plain or secure ( encrypted ) 
            if ( bPlainOrSecureTransmission == false )
                bytSendBuffer[ncP1] |= 0x40;

            /// Load key to either to volatile or non volatile
            if ( bLoadVolatileOrNonVolatile == false )
                bytSendBuffer[ncP1] |= 0x20;
            
            /// Select the Reader key to use
            bytSendBuffer[ncP1] |= (byte)(nReaderKey & 0x0F);

            /// There are 32 keys in the card, this field can select between 0 – 15 of them.
            bytSendBuffer[ncP2] = (byte)nKeyToLoadNumber;

            /// The length of the key to be loaded
            bytSendBuffer[4] = (byte)(bytKeyToLoad.Length);

            bytSendBuffer.CopyTo(bytSendBuffer2, 0);
            bytKeyToLoad.CopyTo(bytSendBuffer2, bytSendBuffer.Length);

            mobjContactEncoder.Transmit(bytSendBuffer2, out bytReceiveBuffer);

            bStatus = mobjContactEncoder.UpdateCommandStatus(bytReceiveBuffer);

            return bStatus;
        }

        /// <summary>
        /// This command establishes the mutual authentication of an application block between 
        /// a specified sector key and the card. It is not suggested for use to authenticate a trailer block 
        /// because after writing a trailer block, it will reset the keys of that sector and erase all values
        /// that had existed previously. 
        /// </summary>
        /// <param name="nAddress">Card block the authentication need to be verified.</param>
        /// <param name="bUseKeyAorKeyB">True if authentication utilizes Key A, false for Key B.</param>
        /// <param name="nKeyNumber">Preloaded keys</param>
        /// <returns></returns>
        public bool Authenticate(int nAddress, bool bUseKeyAorKeyB, int nKeyNumber)
        {
            // There is no Lc here. Byte 4 holds the key type (0x60 for A, 0x61 for B) and byte 5
            // holds the key number.
            Byte[] bytSendBuffer = new Byte[] { 0xFF, 0x88, 0x00, 0x00, 0x04, 0x00 };
            Byte[] bytReceiveBuffer;
            bool bStatus;

            // The block address is split big-endian into P1 and P2, e.g. 0x0104 gives P1 01 and P2
            // 04.
            bytSendBuffer[ncP1] = (byte)((nAddress >> 8) & 0xFF); //address high byte
            bytSendBuffer[ncP2] = (byte)((nAddress) & 0xFF); //address low byte

            if (bUseKeyAorKeyB)
                bytSendBuffer[4] = 0x60; // Key A
            else
                bytSendBuffer[4] = 0x61; // Key B

            bytSendBuffer[5] = (byte)(nKeyNumber & 0xFF); //key

            mobjContactEncoder.Transmit(bytSendBuffer, out bytReceiveBuffer);
            
            bStatus = mobjContactEncoder.UpdateCommandStatus(bytReceiveBuffer);

            return bStatus;
        }

        /// <summary>
        /// This command reads a specified number of bytes from the stated address of the card. 
        /// Can only be performed after authentication.
        /// </summary>
        /// <param name="nAddress">Card Address ( block ) to read from.</param>
        /// <param name="nLength">The number of bytes to read from the card.</param>
        /// <param name="bytOutputBuffer">The data being read from the card.</param>
        /// <returns></returns>
        public bool ReadBinary(int nAddress, int nLength, out byte[] bytOutputBuffer)
        {
            Byte[] bytSendBuffer = new Byte[] { 0xFF, 0xB0, 0x00, 0x00, 0x00 };
            bool bStatus;

            bytSendBuffer[ncP1] = (byte)((nAddress >> 8) & 0xFF);//address high byte
            bytSendBuffer[ncP2] = (byte)((nAddress) & 0xFF);//address low byte
            // Length is kept to 8 bits, so 256 becomes 0.
            bytSendBuffer[4] = (byte)(nLength & 0xFF);//length

            mobjContactEncoder.Transmit(bytSendBuffer, out bytOutputBuffer);
            bStatus = mobjContactEncoder.UpdateCommandStatus(bytOutputBuffer);

            return bStatus;
        }

        /// <summary>
        /// This command writes up to 48 bytes of data, beginning at a specified address, to the low or 
        /// high speed programmable memory area of the card. This command may clear the 
        /// target area to all zeros before actually writing to it.
        /// </summary>
        /// <param name="nAddress">Address to write to - block based</param>
        /// <param name="bytUpdateData">Data that is to be written to the card.</param>
        /// <returns></returns>
        public bool UpdateBinary(int nAddress, byte[] bytUpdateData)
        {
            Byte[] bytSendBuffer = new Byte[] { 0xFF, 0xD6, 0x00, 0x00, 0x00 };
            Byte[] bytSendBuffer2;
            Byte[] bytReceiveBuffer;
            bool bStatus;

            // The header is followed by the data. Lc is the low byte of the data length, and the
            // whole array is appended.
            bytSendBuffer2 = new Byte[bytSendBuffer.Length + bytUpdateData.Length];

            bytSendBuffer[ncP1] = (byte)((nAddress >> 8) & 0xFF);//address high byte
            bytSendBuffer[ncP2] = (byte)((nAddress) & 0xFF);//address low byte
            bytSendBuffer[4] = (byte)(bytUpdateData.Length);//length

            bytSendBuffer.CopyTo(bytSendBuffer2, 0);
            bytUpdateData.CopyTo(bytSendBuffer2, bytSendBuffer.Length);

            mobjContactEncoder.Transmit(bytSendBuffer2, out bytReceiveBuffer);
            bStatus = mobjContactEncoder.UpdateCommandStatus(bytReceiveBuffer);

            return bStatus;
        }

    }
}
