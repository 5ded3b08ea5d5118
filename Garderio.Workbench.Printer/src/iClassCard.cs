using System;
using System.Collections.Generic;

namespace Garderio.Workbench.Printer
{
    /// <summary>
    /// Authenticate, reads and writes go through iClassTransmit. Only GetUID uses the plain
    /// Transmit.
    /// </summary>
    public class iClassCard
    {
        const int ncP1=2;
        const int ncP2=3;
        const int ncLc=4;
        private ContactEncoder mobjContactEncoder;

        public void InitializeEncoder(ContactEncoder objContactEncoder)
        {
            mobjContactEncoder = objContactEncoder;
        }

        /// <summary>
        /// This function retrieves the serial number from the iClass SmartCard
        /// </summary>
        /// <param name="bytUID">The serial number of the card </param>
        /// <returns></returns>
        public bool GetUID(out byte[] bytUID)
        {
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
        /// <param name="bKeyTypeKdorKc">True if key is Kd Key 0-8, false if key is Kc Key 0-3</param>
        /// <param name="nKeyNumber">Preload Key Number</param>
        /// <returns></returns>
        public bool Authenticate(bool bKeyTypeKdorKc, int nKeyNumber)
        {
            // A four-byte header with no Lc. P1 is 0 for Kd and 0x01 for Kc, and the initial 0x33
            // in P2 is always replaced by the key number.
            Byte[] bytSendBuffer = new byte[] { 0x80, 0x88, 0x00, 0x33 };
            Byte[] bytReceiveBuffer;
            bool bStatus;

            if (bKeyTypeKdorKc == false)
                bytSendBuffer[ncP1] = 0x01;

            bytSendBuffer[ncP2] = (byte)(nKeyNumber & 0xFF); //key

            mobjContactEncoder.iClassTransmit(bytSendBuffer, out bytReceiveBuffer);
            bStatus = mobjContactEncoder.UpdateCommandStatus(bytReceiveBuffer);

            return bStatus;
        }



        /// <summary>
        /// This command reads a specified number of bytes from the stated address of the card. 
        /// Can only be performed after authentication.
        /// </summary>
        /// <param name="nBlock">Card Block to read from.</param>
        /// <param name="nLength">The number of bytes to read from the card.</param>
        /// <param name="bytOutputBuffer">The data being read from the card.</param>
        /// <returns></returns>
        public bool ReadBinary(int nBlock, int nLength, out byte[] bytOutputBuffer)
        {
            Byte[] bytSendBuffer = new Byte[] { 0x80, 0xB0, 0x00, 0x00, 0x00 };
            bool bStatus;

            // The block number is split into P1 and P2 as in the MIFARE commands, e.g. block 10
            // gives 00 0A.
            bytSendBuffer[ncP1] = (byte)((nBlock >> 8) & 0xFF);//address high byte
            bytSendBuffer[ncP2] = (byte)((nBlock) & 0xFF);//address low byte
            bytSendBuffer[4] = (byte)(nLength & 0xFF);//length

            mobjContactEncoder.iClassTransmit(bytSendBuffer, out bytOutputBuffer);
            bStatus = mobjContactEncoder.UpdateCommandStatus(bytOutputBuffer);

            return bStatus;
        }

        /// <summary>
        /// This command writes up to 48 bytes of data, beginning at a specified address, to the low or 
        /// high speed programmable memory area of the card. This command may clear the 
        /// target area to all zeros before actually writing to it.
        /// </summary>
        /// <param name="nBlock">Block to write to.</param>
        /// <param name="bytUpdateData">Data that is to be written to the card.</param>
        /// <returns></returns>
        public bool UpdateBinary(int nBlock, byte[] bytUpdateData)
        {
            Byte[] bytSendBuffer = new Byte[] { 0x80, 0xD6, 0x00, 0x00, 0x00 };
            Byte[] bytSendBuffer2;
            Byte[] bytReceiveBuffer;
            bool bStatus;

            // The header is followed by the data. Lc at index 4 is the low byte of the data
            // length.
            bytSendBuffer2 = new Byte[bytSendBuffer.Length + bytUpdateData.Length];

            bytSendBuffer[ncP1] = (byte)((nBlock >> 8) & 0xFF);//address high byte
            bytSendBuffer[ncP2] = (byte)((nBlock) & 0xFF);//address low byte
            bytSendBuffer[ncLc] = (byte)(bytUpdateData.Length);//length

            bytSendBuffer.CopyTo(bytSendBuffer2, 0);
            bytUpdateData.CopyTo(bytSendBuffer2, bytSendBuffer.Length);

            mobjContactEncoder.iClassTransmit(bytSendBuffer2, out bytReceiveBuffer);
            bStatus = mobjContactEncoder.UpdateCommandStatus(bytReceiveBuffer);

            return bStatus;
        }
    }
}
