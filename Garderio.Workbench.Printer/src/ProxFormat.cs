/*
 * Describes one fixed-layout proximity card format and matches raw card bytes against it. TryParse
 * first requires the byte count to equal the leading prefix plus the facility code and card number
 * lengths. It then compares the prefix byte by byte. On a match it renders the facility code and
 * card number as space-separated uppercase hex pairs.
 */
using System;
 
namespace Garderio.Workbench.Printer
{
    struct ProxFormat
    {
        public string Name;
        public byte[] Leading;  // The fixed card data (before the facility code).
        public int FacilityCodeLength;
        public int CardNumberLength;
 
        public ProxFormat(string name, byte[] leading, byte facilityCodeLength, byte cardNumberLength)
        {
            // Both lengths count bytes, so the facility code is capped at 4 bytes and the card
            // number at 8.
            if (facilityCodeLength > 4 || cardNumberLength > 8)
            {
                throw new ArgumentException("The facility code and card number can be no longer than 4 and 8 bytes, respectively.");
            }
 
            Name = name;
            Leading = leading;
            FacilityCodeLength = facilityCodeLength;
            CardNumberLength = cardNumberLength;
        }
 
        /// <summary>
        /// Gets the total length, in bytes, of the card data.
        /// </summary>
        public int TotalLength
        {
            // Example: a 3-byte prefix, a 2-byte facility code and a 3-byte card number give 8.
            get { return Leading.Length + FacilityCodeLength + CardNumberLength; }
        }
 
        /// <summary>
        /// Returns whether or not the specified bytes are consisten with this proximity card format.
        /// </summary>
        public bool TryParse(byte[] atr, out string facilityCode, out string cardNumber)
        {
            // Both outputs are set first so that every false return leaves them as empty strings.
            facilityCode = cardNumber = string.Empty;
 
            if (atr.Length != TotalLength)
            {
                return false;
            }
 
            for (int i = 0; i < Leading.Length; i++)
            {
                if (atr[i] != Leading[i])
                {
                    return false;
                }
            }
 
            // The facility code starts right after the prefix and the card number right after
            // that; with a 3-byte prefix and a 2-byte facility code, they start at indexes 3 and
            // 5.
            facilityCode = ConvertToHexString(atr, Leading.Length, FacilityCodeLength);
            cardNumber = ConvertToHexString(atr, Leading.Length + FacilityCodeLength, CardNumberLength);
 
            return true;
        }
 
        private string ConvertToHexString(byte[] array, int startIndex, int length)
        {
            string str = string.Empty;
            for (int i = startIndex; i < startIndex + length; i++)
            {
                // Each byte becomes two uppercase hex digits plus a space, so bytes 0x0A and 0xFF
                // give "0A FF " before the last space is cut off.
                str += string.Format("{0:X2} ", array[i]);
            }
 
            // Strip the trailing space.
            if (str.Length > 0) str = str.Substring(0, str.Length - 1);
 
            return str;
        }
 
        public override string ToString()
        {
            // Returning the name makes the format appear by name wherever it is shown as text.
            return Name;
        }
 
    }
}
