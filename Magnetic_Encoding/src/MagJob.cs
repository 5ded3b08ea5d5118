using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;


namespace Garderio.Workbench
{
        /// <summary>
        /// Tags each non-empty track with "~1", "~2" or "~3", wraps ISO and RAW tracks in their
        /// sentinels, then prints the tagged strings plus a readout of the untouched input.
        /// </summary>
        class MagJob
        {

        /// <summary>
        /// Built by a decimal cast in the constructor. A number outside 0–4 gives an unnamed value,
        /// which PrepStrings handles like NONE.
        /// </summary>
        private enum MagType
        {
            MAG_TYPE_NONE = 0,		/* No mag stripe encoding */
            MAG_TYPE_ISO = 1,		/* ISO */
            MAG_TYPE_RAW = 2,
            MAG_TYPE_JISII = 3,
            MAG_TYPE_VING = 4
        }

        string strTrack1;
        string strTrack2;
        string strTrack3;
        string strRawTrack1;
        string strRawTrack2;
        string strRawTrack3;
        MagType eMagType1;
        MagType eMagType2;
        MagType eMagType3;

        public bool AppendSentinels = true;	
        public bool PrintTrackData = true;  /* should we print track data on device */
        public IntPtr hDevModeInst = IntPtr.Zero;
        
        /// <summary>
        /// Tracks must not be null, because PrepStrings calls StartsWith on any track that isn't
        /// "". Pass "" for an unused track. The strRaw copies keep the input for the printed
        /// readout. The decimal cast drops any fraction, so 1.9 gives ISO.
        /// </summary>
        public MagJob(decimal magType1,string track1,decimal magType2, string track2,decimal magType3,string track3)
        {
            strTrack1 = track1;
            strTrack2 = track2;
            strTrack3 = track3;
            strRawTrack1 = track1;
            strRawTrack2 = track2;
            strRawTrack3 = track3;
            eMagType1 = (MagType)magType1;
            eMagType2 = (MagType)magType2;
            eMagType3 = (MagType)magType3;
        }

        /// <summary>
        /// PrepStrings rewrites the track fields in place, so print each instance once. A second
        /// call would tag and wrap the strings again.
        /// </summary>
        public void PrintMagJob(String printerName)
        {
            PrepStrings();
            using (PrintDocument thisdoc = new PrintDocument())
            {
                thisdoc.PrintPage += new PrintPageEventHandler(Doc_PrintPage);
                thisdoc.DocumentName = "Garderio Card Sample";
                thisdoc.DefaultPageSettings.Landscape = true;
                thisdoc.PrinterSettings.PrinterName = printerName;
                thisdoc.PrinterSettings.Copies = 1;
                // Replaces the Windows Forms default controller, which shows a printing-progress
                // dialog.
                thisdoc.PrintController = new StandardPrintController();
                thisdoc.Print();
            }
        }

        private void Doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            float leftMargin = 0;
            float topMargin = 0;
            
            Console.WriteLine(
                String.Format("Page Margins are {0}, {1}",
                leftMargin, topMargin));
            //
            // Drawing the tape media is always done in LandScape format
            // with width referring to the long dimension of the tape call.
            // 
            float paperHeight = e.PageSettings.PaperSize.Height;
            // PaperSize keeps portrait dimensions even with Landscape set. For that reason the
            // readout boxes take their width from Height: Height 340 gives 320, from x 20 to the
            // far edge.
            float paperWidth = e.PageSettings.PaperSize.Width;  
            Console.WriteLine(
                String.Format("Page Size is {0}, {1}",
                paperHeight, paperWidth));
            
            // Draw string of track 1 raw data
            if (strTrack1 != "")
            {
                e.Graphics.DrawString(strTrack1,
                    new System.Drawing.Font("Arial", 2), Brushes.Black,
                    new Point(0, 1));
            }
            // Draw string of track 2 raw data
            if (strTrack2 != "")
            {
                e.Graphics.DrawString(strTrack2,
                    new System.Drawing.Font("Arial", 2), Brushes.Black,
                    new Point(0, 2));
            }
            // Draw string of track 3 raw data
            if (strTrack3 != "")
            {
                e.Graphics.DrawString(strTrack3,
                    new System.Drawing.Font("Arial", 2), Brushes.Black,
                    new Point(0, 0));
            }
            // Draw String on top of tape near mag tracks...giant
            // named Mag Tracks on tape.
            if (PrintTrackData)
            {
                // Labels sit at y 20, 80 and 140. Each readout box starts 15 below its label and
                // is 40 high, ending at 75 before the next label at 80. Readouts are drawn even
                // for empty tracks.
                if (strTrack1 != "")
                {
                    e.Graphics.DrawString(Properties.Resources.Track1Label ,
                        new System.Drawing.Font("Arial", 8), Brushes.Black,
                        new Point(20, 20));
                }
                if (strTrack2 != "")
                {
                    e.Graphics.DrawString(Properties.Resources.Track2Label,
                       new System.Drawing.Font("Arial", 8), Brushes.Black,
                       new Point(20, 80));
                }
                if (strTrack3 != "")
                {
                    e.Graphics.DrawString(Properties.Resources.Track3Label,
                       new System.Drawing.Font("Arial", 8), Brushes.Black,
                       new Point(20, 140));
                }
            
                // Draw selectable data of track 1 --data from card
                e.Graphics.DrawString(strRawTrack1,
                    new System.Drawing.Font("Arial", 8), Brushes.Black,
                    new System.Drawing.RectangleF(new Point(20, 35),
                        new SizeF(e.PageSettings.PaperSize.Height - 20, 40)), new StringFormat(StringFormatFlags.NoClip));
                // Draw selectable data of track 2 --data from card
                e.Graphics.DrawString(strRawTrack2,
                    new System.Drawing.Font("Arial", 8), Brushes.Black,
                    new System.Drawing.RectangleF(new Point(20, 95),
                        new SizeF(e.PageSettings.PaperSize.Height - 20, 40)), new StringFormat(StringFormatFlags.NoClip));
                // Draw selectable data of track 3 --data from card
                e.Graphics.DrawString(strRawTrack3,
                    new System.Drawing.Font("Arial", 8), Brushes.Black,
                    new System.Drawing.RectangleF(new Point(20, 155),
                        new SizeF(e.PageSettings.PaperSize.Height - 20, 40)), new StringFormat(StringFormatFlags.NoClip));
            }
            
        }

        void PrepStrings()
        {
            // if requested to append sentinels, either add to string or
            // remove if already there
            // not supported if data not ISO or RAW

            if (strTrack1 != "")
            {
                // Only ISO and RAW get sentinels. JIS II, NONE and unnamed values get just the
                // tag.
                if (eMagType1 == MagType.MAG_TYPE_ISO || eMagType1 == MagType.MAG_TYPE_RAW)
                {
                    // if to be left justified, remove leading sentinel if added by customer
                    if (strTrack1.StartsWith(sentinalData.track1Start))
                    {
                        char[] delimiterChars = sentinalData.track1Start.ToCharArray();
                        // TrimStart treats the sentinel as a set of characters and removes every
                        // leading match, not one copy. With a one-character sentinel S, "SSABC"
                        // becomes "ABC".
                        strTrack1 = strTrack1.TrimStart(delimiterChars);
                    }
                    // If to be right justified, remove trailing sentinel if added by customer.
                    if (strTrack1.EndsWith(sentinalData.track1End))
                    {
                        char[] delimiterChars = sentinalData.track1End.ToCharArray();
                        strTrack1 = strTrack1.TrimEnd(delimiterChars);
                    }

                    // Stripping first keeps a sentinel the customer already added from being
                    // doubled. "ABC" and "{start}ABC{end}" both give "~1{start}ABC{end}".
                    strTrack1 = String.Format("~1{0}{1}{2}", sentinalData.track1Start, strTrack1, sentinalData.track1End);
                }
                else
                {
                    strTrack1 = String.Format("~1{0}", strTrack1);

                }
            }
            if (strTrack2 != "")
            {
                // Same steps as track 1, with track 2's sentinels and the "~2" tag. Track 3 below
                // follows the same pattern.
                if (eMagType2 == MagType.MAG_TYPE_ISO || eMagType2 == MagType.MAG_TYPE_RAW)
                {
                    // if to be left justified, remove leading sentinel if added by customer
                    if (strTrack2.StartsWith(sentinalData.track2Start))
                    {
                        char[] delimiterChars = sentinalData.track2Start.ToCharArray();
                        strTrack2 = strTrack2.TrimStart(delimiterChars);
                    }
                    // If to be right justified, remove trailing sentinel if added by customer.
                    if (strTrack2.EndsWith(sentinalData.track2End))
                    {
                        char[] delimiterChars = sentinalData.track2End.ToCharArray();
                        strTrack2 = strTrack2.TrimEnd(delimiterChars);
                    }

                    strTrack2 = String.Format("~2{0}{1}{2}", sentinalData.track2Start, strTrack2, sentinalData.track2End);
                }
                else
                {
                    strTrack2 = String.Format("~2{0}", strTrack2);
                }
            }
            if (strTrack3 != "")
            {
                if (eMagType3 == MagType.MAG_TYPE_ISO || eMagType3 == MagType.MAG_TYPE_RAW)
                {
                    // if to be left justified, remove leading sentinel if added by customer
                    if (strTrack3.StartsWith(sentinalData.track3Start))
                    {
                        char[] delimiterChars = sentinalData.track3Start.ToCharArray();
                        strTrack3 = strTrack3.TrimStart(delimiterChars);
                    }
                    // If to be right justified, remove trailing sentinel if added by customer.
                    if (strTrack3.EndsWith(sentinalData.track3End))
                    {
                        char[] delimiterChars = sentinalData.track3End.ToCharArray();
                        strTrack3 = strTrack3.TrimEnd(delimiterChars);
                    }

                    strTrack3 = String.Format("~3{0}{1}{2}", sentinalData.track3Start, strTrack3, sentinalData.track3End);
  
                }
                else
                {
                    strTrack3 = String.Format("~3{0}", strTrack3);
                }
            }
        }
    }
}
