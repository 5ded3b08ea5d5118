/*
 * Wraps the printer SDK's MIFARE card object so a printer's contactless encoder can be queried,
 * read, written and made to beep. Each public method opens its own MIFARECard from the stored
 * printer name and COM port, makes one call, and closes it in a finally block, so no connection is
 * held between calls. getEncoderVersion, readCard, runBuzzer and SelectFirstCard catch exceptions
 * and report failure through their return value or output. ReadBlock and writeBlock close the card
 * and then let exceptions reach the caller; both use block 0x05 with the ISO card type and RKA
 * control.
 */
namespace Garderio.Workbench.Printer
{
    #region Using Directives.

    using System;
    using System.Xml.Serialization;

    using Garderio.PrinterSDK;

    #endregion

    public class SDK_Mifare_Card : ECardBase
    {
        /// <summary>
        /// Only stores the port and printer name that every later method uses to open a connection;
        /// nothing is opened here.
        /// </summary>
        public SDK_Mifare_Card(string ComPort, string PrinterName)
        {
            strComPort = ComPort;
            strPrinterName = PrinterName;
        }

        /// <summary>
        /// Gets the string representing the encoder version.
        /// </summary>
        /// <returns>encoder version</returns>
        public string getEncoderVersion()
        {
            // An empty string is returned if opening the card or the version call throws; the
            // error only goes to the console.
            string ret = string.Empty;
            MIFARECard card = null;
            try
            {
                card = new MIFARECard(strPrinterName, strComPort);
                ret = card.EncoderVersion();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error Retrieving Encoder Version. Error: {0}", ex.Message);
            }
            finally
            {
                // The null check covers a constructor that threw before any connection existed.
                if (card != null)
                {
                    card.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns true only for a non-null, non-empty read; output keeps the caller's value if
        /// opening or reading throws, otherwise it takes the read result even when false is
        /// returned.
        /// </summary>
        public bool readCard(ref string output)
        {
            bool ret = false;
            MIFARECard card = null;
            try
            {
                card = new MIFARECard(strPrinterName, strComPort);

                output = card.ReadCard(InputHopper.Contactless);

                if ((output != null) && (output != ""))
                {
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                ret = false;
            }
            finally
            {
                if (card != null)
                {
                    card.Close();
                }
            }
            return ret;
        }

        public void runBuzzer()
        {
            // The fixed two-byte command is sent unchanged, and any failure, including opening the
            // card, is ignored.
            byte[] apduData = new byte[] { 0x33, 0x05 };

            MIFARECard card = null;
            try
            {
                card = new MIFARECard(strPrinterName, strComPort);
                card.SendAPDU(apduData);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (card != null)
                {
                    card.Close();
                }
            }
        }//runBuzzer

        public string ReadBlock()
        {
            MIFARECardType mifareCardType = MIFARECardType.ISO;
            MIFAREAuthenticateStateControl mifareAuthenticateStateControl =
                MIFAREAuthenticateStateControl.RKA;
            Int16 cmdStatus = 0;

            // Created outside the try, so a constructor exception propagates with nothing to
            // close.
            MIFARECard mifareCard = new MIFARECard(strPrinterName, strComPort);
            byte[] bytesRead;
            try
            {
                bytesRead = mifareCard.ReadBlock(mifareCardType, mifareAuthenticateStateControl, 0x05, ref cmdStatus);
                Console.WriteLine("Bytes read from Card: {0}, CmdStatus = {1}", ByteArrayToString(bytesRead), cmdStatus.ToString());
            }
            finally
            {
                mifareCard.Close();
            }

            // cmdStatus is only printed, not returned, so the converted bytes come back whatever
            // status the encoder gave.
            return ByteArrayToString(bytesRead);
        }//readBlock

        public void writeBlock()
        {
            // Writes a fixed test string to the same block that ReadBlock reads.
            writeBlock("Testing123456789");
        }//writeBlock

        public void writeBlock(string input)
        {
            MIFARECard mifareCard = new MIFARECard(strPrinterName, strComPort);
            MIFARECardType mifareCardType = MIFARECardType.ISO;
            MIFAREAuthenticateStateControl mifareAuthenticateStateControl = MIFAREAuthenticateStateControl.RKA;
            Int16 cmdStatus = 0;

            try
            {
                // Converted inside the try so the card is still closed if conversion throws; the
                // returned cmdStatus is discarded.
                byte[] mifareData = StrToByteArray(input) ;
                mifareCard.WriteBlock(mifareCardType, mifareAuthenticateStateControl, 0x05, mifareData, ref cmdStatus);
            }
            finally
            {
                mifareCard.Close();
            }
        }//writeBlock

        public void SelectFirstCard(ref string output)
        {
            MIFARECard mifareCard = null;
            try
            {
                mifareCard = new MIFARECard(strPrinterName, strComPort);
                // output is left unchanged if opening or selecting throws.
                output = mifareCard.SelectFirstCard();
            }
            catch (Exception)
            {

            }
            finally
            {
                if (mifareCard != null)
                {
                    mifareCard.Close();
                }
            }
        }//selectFirstCard
    }//SDK_Mifare_Card
}//namespace
