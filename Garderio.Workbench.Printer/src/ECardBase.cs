using System;
using System.Text;
using Garderio.PrinterSDK;

namespace Garderio.Workbench.Printer
{
    /// <summary>
    /// Holds the printer name used for card movement and station checks. The ASCII helpers are
    /// static and shared by the encoders.
    /// </summary>
    public class ECardBase
    {
        internal string strPrinterName;
        internal string strComPort;

        /// <summary>
        /// These values are cast straight onto the SDK Station enum, so their order and values must
        /// stay aligned with it. Eject is 0.
        /// </summary>
        public enum Stations
        {
            Eject = 0,
            Reject,
            SmartCard,
            Proximity,
            IClass,
            Mifare,
            Magnetic,
            RFIDStation = Mifare,
            ENC = IClass
        }

        // Ejects the card from the currently open printer
        public void EjectCard()
        {
            // Errors from the SDK are written to the console and not rethrown, so the caller gets
            // no failure signal.
            try
            {
                Garderio.PrinterSDK.Movement cMove = new Movement(strPrinterName);
                cMove.MoveTo((Station)Stations.Eject);
            }
            catch (Garderio.PrinterSDK.GarderioPrinterException)
            {
                System.Console.WriteLine("Error Ejecting Card");
            }
        }

        // The MoveTo method picks a card from the currently open printer
        // and moves it to the location specified (eg. Station)
        public void MoveTo(Stations station)
        {
            // Unlike EjectCard, SDK exceptions here propagate to the caller.
            Garderio.PrinterSDK.Movement cMove = new Movement(strPrinterName);
            cMove.MoveTo((Station)station);
        }

        // This tests for a card, station is being refered to as a checkpoint
        public bool CardStatus(Station station)
        {
            bool retCode = false;
            Garderio.PrinterSDK.PrinterInfo pInfo = new Garderio.PrinterSDK.PrinterInfo(strPrinterName);
            // Only status value 1 counts as a card present. Every other status returns false.
            if (pInfo.StationStatus(station) == (Garderio.PrinterSDK.StationStatus)1)
                retCode = true;
            else
                retCode = false;
            return retCode;
        }

        internal static Byte[] StrToByteArray(String str)
        {
            // ASCII encoding gives one byte per character. Characters above 127 become '?'.
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetBytes(str);
        }

        internal static String ByteArrayToString(Byte[] dBytes)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            return encoding.GetString(dBytes);
        }
    }
}
