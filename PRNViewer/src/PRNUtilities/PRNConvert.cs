using System;
using System.IO.Ports;
using System.Collections;
using System.Drawing.Imaging;
using Garderio.Common.PrinterJobDataParser;

namespace Garderio.PRNUtilities
{
    public enum NibbleExchangeRequest
    {
        RibbonInfo,
        EEPROMSettings,
        ErrorStatus,
        SecureMarkStatus,
        LCDInfo,
        None
    }

    /// <summary>
    /// Digita printer models
    /// </summary>
    public enum GarderioPrinterPlatformType
    {
        None,
        Armstrong,
        Neo,
        DTC400,
        HDP600,
        HDP600_CR100,
        DTC550,
        HDP100
    }


    public enum CardSide
    {
        front,
        back
    }

    public enum MediaSize
    {
        CR79,   //Codec Artwork Size 648 x 1003 pixels
        CR80,   //Codec Artwork Size 638 x 1016 pixels
        CR100   //Codec Artwork Size
    }
	
    /// <summary>
    /// Values run 0x01 to 0x05 because of the explicit start value. The quoted names beside them
    /// are the older labels for the same codes.
    /// </summary>
    public enum HDPRibbonCode
    {
        YMC = 0x01, // 0x01
        YMCK,   // 0x02
        YMCKH, //"YMCKO", //0x03
        YMCKK,  //"YMCKOK", //0x04
        YMCKHKH   //"K", //0x05
    };

    public enum HDPRibbonPanel
    {
        yellow,
        magenta,
        cyan,
        black,
        overlay,	// OVERLAY ON TOP
        barcode	// SHIELD
    }

    /// <summary>
    /// FUTURE placeholders keep later entries at their positions, so YMCFKO is 19 and YMCFKOK is
    /// 20.
    /// </summary>
    public enum DTC400RibbonCode
    {
        //DTC400
        NO_RIBBON = 0,
        STANDARD_K_RESIN,
        PREMIUM_K_RESIN,
        COLORED_RESIN,
        METALLIC_RESIN,
        KO,
        YMCKK,
        YMCKO,
        YMCKOK,
        BO,
        FUTURE2,
        FUTURE3,
        FUTURE4,
        FUTURE5,
        FUTURE6,
        FUTURE7,
        FUTURE8,
        FUTURE9,
        FUTURE10,
        YMCFKO,
        YMCFKOK
    }

    /// <summary>
    /// Values 9 to 17 are unassigned; YMCK is pinned to 18, and the entries after it continue at 19
    /// to 21.
    /// </summary>
    public enum DTC550RibbonCode
    {
        //DTC550
        NO_RIBBON = 0,          //0 
        MONO_KSTD,
        MONO_KPREMIUM,
        MONO_COLOR,
        MONO_METAL,
        KO,                     //5
        YMCKK,
        YMCKO,
        YMCKOK,
        YMCK = 18,              //18
        YMCFKO,                 //19
        YMCFKOK,                //20
        YMCFKK                  //21
    }

    /// <summary>
    /// Same numbering as DTC550RibbonCode, kept as a separate type.
    /// </summary>
    public enum HDP100RibbonCode
    {
        //HDP100
        NO_RIBBON = 0,          //0 
        MONO_KSTD,
        MONO_KPREMIUM,
        MONO_COLOR,
        MONO_METAL,
        KO,                     //5
        YMCKK,
        YMCKO,
        YMCKOK,
        YMCK = 18,              //18
        YMCFKO,                 //19
        YMCFKOK,                //20
        YMCFKK                  //21
    }


    public enum DTC400RibbonPanel
    {
        yellow,
        magenta,
        cyan,
        resin,
        overlay,
        dyeSubBlack,
        Fluorescent
    }
	
    /// <summary>
    /// Given a printer file this class will interpret the file,
    /// extract important fields and present it grahically as a
    /// bmp, jpeg,  . etc
    /// </summary>
    public class PRNConvert
    {
        //DTC400 definitions
        public enum DTC400CommandCodes
        {
            ESC = 0x1b,
            NULL = 0x00,
            Header = 0x02,
            DataField = 0x44,                   // 'D'
            StartPrintJob = 0x4a,               // 'J'
            EndPrintJob = 0x6a,                 // 'j'
            StartPanel = 0x43,                  // 'C'
            EndPanel = 0x63,                    // 'c'
            FlipCard = 0x46,                    // 'F' 
            NibbleExchange = 0x4e,               // 'N'
            RemoteControl = 0x58,                // 'X'
            RemoteButtonControl = 0x42,         // 'B'
            ScanLine1 = 0x8c,
            ScanLine2 = 0x8f
        }

        public enum DTC400NibbleExchangeCodes
        {
            // Nibble exchange codes
            RibbonInfo = 0x52,                  // 'R'
            ErrorStatus = 0x72,                 // 'r'
            FirmwareVersion = 0x56,             // 'V'
            IpAddress = 0x4e,                   // 'N'

            // EEPROM settings
            EEPROMSettings = 0x45,              // 'E'
            DefaultEEPROM = 0x65,               // 'e'

            // Flipper settings
            FlipperSettings = 0x46,             // 'F'
            DefaultFlipper = 0x66,              // 'f'

            UpgradeModules = 0x4d,              // 'M'
            CurrentLCDMessages = 0x4c,          // 'L'
            MagTrack1 = 0x31,                   // '1'
            MagTrack2 = 0x32,                   // '2'
            MagTrack3 = 0x33,                   // '3'
            MagTrackAll = 0x30,                 // '0'

            SecureMarkToken = 0x54,             // 'T'
            SecureMarkStatus = 0x50,            // 'P'
            MagModuleStatus = 0x41,             // 'A'
            ECardBay1Status = 0x42,             // 'B'
            ECardBay2Status = 0x43              // 'C'
        }

        public enum DTC400RemoteControlCommands
        {
            Pause = 0x50,                       // 'P'
            Resume = 0x52,                      // 'R'
            Reboot = 0x42,                      // 'B'
            BidiCancel = 0x43,                  // 'C'
            NonBidiCancel = 0x5a                // 'Z'
        }

        //hdp definitions
        public enum HDP600CommandCodes
        {
            ESC = 0x1b,
            command = 0x55,                     // 'U'
            DataField = 0x44,                   // 'D'
            SetHopper = 0x48,                   // 'H'
            StartPrintJob = 0x4a,               // 'J'
            EndPrintJob = 0x6a,                 // 'j'
            StartPanel = 0x50,                  // 'P'
            EndPanel = 0x70,                    // 'p'
            CopyPrintJob = 0x63,                // 'c'
            LoadJPEGgraphic = 0x69,             // 'i'
            ShieldtoMemory = 0x53,              // 'S'
            FlipCard = 0x46,                    // 'F'
            TransferImageToCard = 0x54,         // 'T'
            PrintSelfTest = 0x74,               // 't'
            QueueOnePrintJob = 0x71,            // 'q'
            SetupMagneticVerify = 0x76,         // 'v'
            SetMagneticCoercivity = 0x77,       // 'w'
            TransferSetup = 0x6c,               // 'l'
            AdjustOffsetCommand = 0x61,         // 'a'
            BinaryMagStripe = 0x6d,             // 'm'
            AsciiMagStripe = 0x4d,              // 'M'
            UncompressedRaster80 = 0xa1,
            CompressedRaster80 = 0xa2,
            UncompressedRaster100 = 0xa3,
            CompressedRaster100 = 0xa4
        }

        public enum HDPHopperCode
        {
            UseCurrentHopper = 0x00,
            HopperOne = 0x01,
            HopperTwo = 0x02,
            ToggleHopper = 0x03
        }

        public enum HDPTypeCode
        {
            NormalPrint = 0x00,
            DoNotPrint = 0x01,
            CopyPanelsFromPreviousJob = 0x02
        }

        /// <summary>
        /// Subtracted from an ASCII digit byte to get its value; for example, '7' (0x37) gives 7.
        /// </summary>
        private const byte AsciiZero = 0x30;
        /// <summary>
        /// These lists are filled by parser events during ParseIncomingDataBuffer. They are
        /// recreated on each parsePrnToPages call, so pages from an earlier attempt never carry
        /// over.
        /// </summary>
        private ArrayList m_printerDocuments;
        private ArrayList m_printerPages;


        //parsing data
        private GarderioPrinterPlatformType printerPlatform;
        private byte ribbonCode;
        private int numberOfPages;
        private CardSide imageSide;

        //special image to extract 
        private byte selectedPage = 1;
        private byte[] PRNdata;
        private NibbleExchangeRequest nibbleExchangeRequest = NibbleExchangeRequest.None;
        private bool ribbonWrinkleComp;
        private MediaSize cardSize = MediaSize.CR80;
        private string dataField = string.Empty;

        /// <summary>
        /// constructor
        /// </summary>
        public PRNConvert()
        {

        }


        /// <summary>
        /// Primary method of using this object. Prn is converted to images
        /// this fuction determines the printer type and imitates the print process. 
        /// </summary>
        public ArrayList parsePrnToPages()
        {
            // Picks the parser for PrinterPlatform, feeds it ImageData and collects the finished
            // pages. It returns null for None or an unhandled platform. Any parse failure, or a
            // run with no finished document, is rethrown as a bare ApplicationException, and the
            // caller relies on that to try the next platform.
            m_printerDocuments = new ArrayList();
            m_printerPages = new ArrayList();
            try
            {
                IPrinterJobDataParserPublic parser;

                switch (printerPlatform)
                {
                    case GarderioPrinterPlatformType.None:
                        return null;

                    case GarderioPrinterPlatformType.DTC400:
                        parser = new DTC400JobDataParser();
                        break;

                    case GarderioPrinterPlatformType.HDP600_CR100:
                    case GarderioPrinterPlatformType.HDP600:
                    case GarderioPrinterPlatformType.HDP100:
                        parser = new HDP600JobDataParser();
                        break;

                    case GarderioPrinterPlatformType.DTC550:
                        parser = new DTC550JobDataParser();
                        break;

                    case GarderioPrinterPlatformType.Armstrong:
                        parser = new ArmstrongJobDataParser();
                        break;

                    case GarderioPrinterPlatformType.Neo:
                        parser = new NeoJobDataParser();
                        break;

                    default:
                        return null;

                }

                // Handlers are attached just for the one parse and removed afterward, so a parser
                // only ever feeds this call's lists.
                parser.PrinterDocumentRxFinished += new PrinterDocumentRxFinishedEventHandler(theParser_PrinterDocumentRxFinished);
                parser.PrinterPageRxFinished += new PrinterPageRxFinishedEventHandler(theParser_PrinterPageRxFinished);

                parser.ParseIncomingDataBuffer(PRNdata);

                parser.PrinterDocumentRxFinished -= new PrinterDocumentRxFinishedEventHandler(theParser_PrinterDocumentRxFinished);
                parser.PrinterPageRxFinished -= new PrinterPageRxFinishedEventHandler(theParser_PrinterPageRxFinished);

                // Page events without a document event do not count as a successful parse.
                if (m_printerDocuments.Count == 0)
                {
                    throw new ApplicationException();
                }
                // Bitmaps are built only after parsing ends, when every page has its ribbon type.
                foreach (CParallelPrinterPage page in m_printerPages)
                {
                    parser.ConvertToBitmap(page);
                }
                return m_printerPages;

            }
            catch (Exception)
            {
                throw new ApplicationException();
            }
        }

        /// <summary>
        /// Gets the pages of the parsed image.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void theParser_PrinterPageRxFinished(object sender, PrinterPageRxFinishedEventArgs e)
        {
            m_printerPages.Add(e.PrinterPage);
        }


        /// <summary>
        /// Gets the documents in the parsed image.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void theParser_PrinterDocumentRxFinished(object sender, PrinterDocumentRxFinishedEventArgs e)
        {
            // Each finished document stamps its ribbon type on every page collected so far. So the
            // last document to finish sets the ribbon type of all earlier pages too.
            m_printerDocuments.Add(e.PrinterDocument);

            // Since we create all pages of say a magstripe job in the call to parser.ParseIncomingDataBuffer() prior to obtaining the ribbon type,
            // then we need to set the Ribbon Type for all pages after we create them. We can't assume that they will be subsequent pages.
            foreach (IParallelPrinterPagePublic page in m_printerPages)
            {
                page.RibbonType = e.PrinterDocument.RibbonType;
            }
        }

        /// <summary>
        /// Gets or sets the type of printer (HDP600, DTC400.....)
        /// </summary>
        /// <value>The type of the printer.</value>
        public GarderioPrinterPlatformType PrinterPlatform
        {
            get { return printerPlatform; }
            set { printerPlatform = value; }
        }

        /// <summary>
        /// Gets the ribbon code of the current job.
        /// </summary>
        /// <value>The ribbon code.</value>
        public byte RibbonCode
        {
            get { return ribbonCode; }
        }

        /// <summary>
        /// Gets the total number of pages in the current job.
        /// </summary>
        /// <value>The number of pages.</value>
        public int NumberOfPages
        {
            get { return numberOfPages; }
        }

        /// <summary>
        /// Gets the side of the card that the job is printing.
        /// </summary>
        /// <value>The side of the card.</value>
        public CardSide ImageSide
        {
            get { return imageSide; }
        }

        /// <summary>
        /// Gets or sets the page that is selected to be viewed.
        /// </summary>
        /// <value>The page selected to be viewed.</value>
        public byte SelectedPage
        {
            get { return selectedPage; }
            set { selectedPage = value; }
        }

        /// <summary>
        /// Gets or sets the print data to be parsed and converted to an image.
        /// </summary>
        /// <value>The print data.</value>
        public byte[] ImageData
        {
            get { return PRNdata; }
            set { PRNdata = value; }
        }

        /// <summary>
        /// Gets the exchange type.
        /// </summary>
        /// <value>The exchange type.</value>
        public NibbleExchangeRequest ExchangeType
        {
            get { return nibbleExchangeRequest; }
        }


        /// <summary>
        /// Gets or sets a value indicating whether [ribbon wrinkle comp].
        /// </summary>
        /// <value><c>true</c> if [ribbon wrinkle comp]; otherwise, <c>false</c>.</value>
        public bool RibbonWrinkleCompansation
        {
            get { return ribbonWrinkleComp; }
            set { ribbonWrinkleComp = value; }
        }

        /// <summary>
        /// Gets or sets the size of the card.
        /// </summary>
        /// <value>The size of the card.</value>
        public MediaSize CardSize
        {
            get { return cardSize; }
            set { cardSize = value; }
        }

        /// <summary>
        /// Gets the data field.
        /// </summary>
        /// <value>The data field.</value>
        public string DataField
        {
            get { return dataField; }
        }

        /// <summary>
        /// Parses an ascii to int.
        /// </summary>
        /// <param name="byteArray">The byte array.</param>
        /// <param name="index">The index.</param>
        /// <param name="delimiter">The delimiter.</param>
        /// <returns></returns>
        private int parseASCIIToInt(ref byte[] byteArray, ref int index, char delimiter)
        {
            byte i = 0;
            bool negative = false;
            int val = 0;

            if (byteArray[index] == '-')
            {
                negative = true;
                index++;
            }


            while ((i < 3) && (byteArray[index] != delimiter))
            {
                val *= 10;
                val += (byteArray[index] - PRNConvert.AsciiZero);

                index++;
                i++;
            }

            if (negative)
                val *= -1;

            return val;
        }



        #region pixel input functions (last resort given a pixel array)
        /// <summary>
        /// Structure to hold 24 bit weighted shaded color RGB values
        /// </summary>
        private struct PixelData
        {
            public byte blue;
            public byte green;
            public byte red;
        }
        #endregion
    }

}
