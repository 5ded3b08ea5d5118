/*
 * Drives iCLASS card operations on a printer's encoder through the printer SDK, using the printer
 * name and port held in the ECardBase fields. Each public method opens its own iCLASSCard
 * connection, performs one operation and closes it in a finally block, so no connection lasts
 * between calls. Block access first selects the reader key and then the card. Failures are caught:
 * readCard reports them as false, askRandom as an empty string, readBlock as a resource message,
 * and writeCard silently.
 */
using System;
using System.Text;
using Garderio.PrinterSDK;

namespace Garderio.Workbench.Printer
{
    public class SDK_iClass : ECardBase
    {
        #region Private Variables
        System.Resources.ResourceManager rm;
        /// <summary>
        /// These values are held as strings and converted with Convert.ToInt32 at each use, so "1"
        /// becomes key 1 and "8" becomes block 8. A non-numeric value would throw inside the try
        /// blocks and be handled there as a failure.
        /// </summary>
        private string sApplicationKey = "1";
        private string sReaderKey = "1";
        private string sBlockNumber = "8";
        #endregion

        #region Constructor
        /// <summary>
        /// This Function is used to create instance for the iClass Card
        /// </summary>
        /// <param name="ComPort">Parameter of type string to be passed which is the COM port of the encoder</param>
        /// <param name="PrinterName">Parameter of type string to be passed which is the printer name</param>
        public SDK_iClass(string ComPort,  string PrinterName)
        {
            strComPort = ComPort;
            strPrinterName = PrinterName;
        }
        #endregion

        #region EMethod
        /// <summary>
        /// This methods reads the iClass card
        /// </summary>
        public bool readCard(ref string output)
        {
            bool success = false;
            iCLASSCard iClassCrd = new iCLASSCard(strPrinterName, strComPort);
            string strCardContent = string.Empty;

            try
            {
                // output is set only if ReadCard returns. On an exception the caller's string
                // keeps its earlier value and false is returned, and null or empty content also
                // gives false.
                strCardContent = iClassCrd.ReadCard(InputHopper.Automatic);

                output = strCardContent;

                if (strCardContent != null && strCardContent != "")
                {
                    success = true;
                }

            }
            catch (Exception pce)
            {
                Console.WriteLine(pce.Message);
                success = false;
            }
            finally
            {
                iClassCrd.Close();
            }

            return success;
        }

        public string askRandom()
        {
            string output = string.Empty;
            iCLASSCard iClassCrd = new iCLASSCard(strPrinterName, strComPort);

            try
            {

                byte[] cardContent = iClassCrd.AskRandom();

                // Stays empty when AskRandom or the conversion throws, because the exception is
                // swallowed.
                output = ECardBase.ByteArrayToString(cardContent);
            }
            catch (Exception)
            {

            }
            finally
            {
                iClassCrd.Close();
            }

            return output;
        }

        public string readBlock()
        {
            iCLASSCard iClassCrd = null;
            string strCardContent = string.Empty;

            try
            {
                if (iClassCrd == null)
                {
                    iClassCrd = new iCLASSCard(strPrinterName, strComPort);
                }
                iClassCrd.SelectCurrentKey(Convert.ToInt32(sReaderKey));
                strCardContent = iClassCrd.SelectCard(Convert.ToInt32(sApplicationKey), Convert.ToInt32(sReaderKey));
                byte[] cardContent = iClassCrd.ReadBlock(Convert.ToInt32(sBlockNumber));
                strCardContent = ECardBase.ByteArrayToString(cardContent);
                
            }
            catch (Exception)
            {
                // The finally block still closes the connection after this return.
                return Properties.Resources.SC_Failed;
            }
            finally
            {
                if (iClassCrd != null)
                {
                    iClassCrd.Close();
                }
            }
            return strCardContent;
        }

        public void writeCard()
        {
            iCLASSCard iClassCrd = null;
            string strCardContent = string.Empty;

            try
            {                
                if (iClassCrd == null)
                {
                    iClassCrd = new iCLASSCard(strPrinterName, strComPort);
                }
                iClassCrd.SelectCurrentKey(Convert.ToInt32(sReaderKey));
                strCardContent = iClassCrd.SelectCard(Convert.ToInt32(sApplicationKey), Convert.ToInt32(sReaderKey));
                // Writes the bytes of the fixed text "Testing1" to block 8 of the selected card.
                byte[] writebytes = StrToByteArray("Testing1");
                iClassCrd.WriteBlock(8, writebytes);
            }
            catch (Exception)
            {

            }
            finally
            {
                if (iClassCrd != null)
                {
                    iClassCrd.Close();
                }
            }
        }
        #endregion
    }
}
