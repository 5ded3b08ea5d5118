/*
 * Lets the user browse sample card images from a directory named in the registry and print the
 * selected one. LoadImages fills picList, taking each image's orientation from its file name, and
 * currentIndex picks the image that both pictureBox1_Paint and printDocument1_PrintPage draw. The
 * Previous and Next buttons move currentIndex, and enablebuttons disables them at either end of
 * the list. The printer name comes from the parent form's globals in AppletSelectionNotification,
 * and it also decides whether the duplex option is enabled. Each requested copy is printed as its
 * own job of one or two pages, with the optional text and barcode drawn on every page.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using AbcnetLib;

using Microsoft.Win32;

using Garderio.Workbench.Printer;
using Garderio.Workbench.Properties;

using ELBETO.RibbonApp;

namespace Garderio.Workbench
{
    /// <summary>
    /// Typed wrapper over CollectionBase, so callers store and read Picture items without casting
    /// the untyped inner list.
    /// </summary>
    class Pictures : CollectionBase
    {
        public int Add(Picture pic)
        {
            // Returns the index the item was stored at.
            return this.List.Add(pic);
        }

        public void Remove(Picture pic)
        {
            this.List.Remove(pic);
        }

        /// <summary>
        /// The inner list's indexer throws ArgumentOutOfRangeException outside 0..Count-1, and
        /// btnNext_Click relies on that exception.
        /// </summary>
        public Picture this[int index]
        {
            get { return (Picture)(this.List[index]); }

            set { this.List[index] = value; }
        }

        public bool Contains(Picture pic)
        {
            return this.List.Contains(pic);
        }

        public void Insert(int index, Picture pic)
        {
            this.List.Insert(index, pic);
        }
    }

    /// <summary>
    /// A sample image's full file path and its orientation, both set by LoadImages.
    /// </summary>
    class Picture
    {
        
        public Picture(string filename, Orientation orientation )
        {
            _orientation = orientation;
            this._filename = filename;
        }

        private string _filename;
        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }

        public enum Orientation
        {
            LANDSCAPE,
            PORTRAIT
        };

        private Orientation _orientation;
        public Orientation orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }


    }

    public partial class Card_SamplesApplet : RibbonAppletForm
    {
        /// <summary>
        /// Given to the barcode component's SerialNo each time a barcode is drawn, for both the
        /// preview and the printout.
        /// </summary>
        private static string strBarcodeSerialNumber = "YOUR-ABCNET-SERIAL";

        /// <summary>
        /// Empty until AppletSelectionNotification finds a "PrinterName" global. Used as the target
        /// printer by PrintCard and as the printer queried by EnableDualSided.
        /// </summary>
        private string m_strPrinterName = string.Empty;

        public Card_SamplesApplet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ctrl+P prints. The modifier test only requires Control to be among the modifiers, so
        /// Ctrl+Shift+P also prints. Returns true only when the key was handled.
        /// </summary>
        public override bool AppletKeyUp(KeyEventArgs e)
        {
            if ((e.Modifiers & Keys.Control) == Keys.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.P:
                        PrintCard();
                        return true;
                    default:
                        return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Does nothing until LoadImages has found at least one image. Sets iNumPages here, and
        /// printDocument1_PrintPage reads it to decide how many pages each job has.
        /// </summary>
        private void PrintCard()
        {
            if (picList == null || picList.Count == 0)
            {
                return;
            }
            // StandardPrintController prints without showing a progress dialog.
            PrintController controller = new StandardPrintController();
            PrintDocument printDocument = new PrintDocument();
            printDocument.PrintPage +=new PrintPageEventHandler(printDocument1_PrintPage);
            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = printDocument;
            if (chkDuplex.Checked == true)
            {
                iNumPages = 2;
            }
            else
            {
                iNumPages = 1;
            }
            // Orientation follows the image currently shown, not a separate setting.
            if (picList[currentIndex].orientation == Picture.Orientation.LANDSCAPE)
            {
                printDocument.DefaultPageSettings.Landscape = true;
            }
            else
            {
                printDocument.DefaultPageSettings.Landscape = false;
            }

            //Set the margins
            printDocument.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            printDocument.PrinterSettings.PrinterName = m_strPrinterName;
            // Copies stays at 1 because the loop below sends one job per copy. For example, 3
            // copies with duplex checked gives 3 jobs of 2 pages, 6 pages in all. numCopies is
            // limited to 1..100.
            printDocument.PrinterSettings.Copies = 1;
            printDocument.PrintController = controller;
            for (int i = 0; i < Convert.ToInt32( numCopies.Value ); i++)
            {
                // Must be reset for every job because PrintPage increments it. Without the reset,
                // a duplex run's second job would start at 3, and 3 < 2 would end that job after
                // one page.
                iPageNumber = 1;
                // Checked once per copy, so an invalid printer shows one error box per requested
                // copy.
                if (printDocument.PrinterSettings.IsValid)
                {
                    printDocument.Print();
                   
                }
                else
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("Error Printing Sample", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        // for loop that loads all of the files in the appropriate directory and puts them into an array
        private Pictures picList;

        /// <summary>
        /// Index into picList of the image shown and printed. The navigation buttons move it by
        /// one.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Returns early, leaving picList as it was, when the registry key, the CardSamples value
        /// or the directory is missing. Only .JPG, .BMP and .TIF extensions are accepted, in any
        /// case. "Landscape" is matched case-sensitively anywhere in the name, so "landscape.jpg"
        /// loads as portrait.
        /// </summary>
        private void LoadImages()
        {
            // Obtain path from registry
            RegistryKey rk1 = Registry.LocalMachine;
            rk1 = rk1.OpenSubKey(@"SOFTWARE\Garderio\Workbench", false);
            if (rk1 == null)
            {
                return;
            }
            string path = (string)rk1.GetValue(@"CardSamples");
            if (path == null || !Directory.Exists(path))
            {
                return;
            }

            // Open up the directory for the images and stuff them all into the array list
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(path);
            
            picList = new Pictures();
            foreach (System.IO.FileInfo file in dir.GetFiles())
            {
                if (file.Extension.ToUpper() == ".JPG" || file.Extension.ToUpper() == ".BMP" || file.Extension.ToUpper() == ".TIF")
                {
                    Boolean b = file.Name.Contains("Landscape");
                    Picture pic;
                    if (b == true)
                    {
                        pic = new Picture(file.FullName, Picture.Orientation.LANDSCAPE);
                    }
                    else
                    {
                        pic = new Picture(file.FullName, Picture.Orientation.PORTRAIT);
                    }
                    picList.Add(pic);
                }
            }

            if (picList.Count > 0)
            {
                // We set the initial view to be the first image
                LoadImage(0);
                currentIndex = 0;
            }
        }

        /// <summary>
        /// Sizes and places the picture box to match the orientation: 310x201 moved 62 down for
        /// landscape, 201x310 moved 62 right for portrait. Refresh repaints at once through
        /// pictureBox1_Paint, which draws picList[currentIndex] and not the index argument, so
        /// callers set currentIndex before calling this.
        /// </summary>
        private void LoadImage(int index)
        {
            if (picList.Count > 0)
            {
                if (picList[index].orientation == Picture.Orientation.LANDSCAPE)
                {
                    // Set it horizontal
                    pictureBox1.Size = new Size(310, 201);
                    pictureBox1.Location = new Point(0, 62);
                }
                else
                {
                    // set it to vertical
                    pictureBox1.Size = new Size(201, 310);
                    pictureBox1.Location = new Point(62, 0);
                }
                // Cause the picture box to redraw itself
                pictureBox1.Refresh();


                enablebuttons();
            }
        }

        /// <summary>
        /// Loads the images, then sets duplex availability for whatever printer name is known at
        /// this point.
        /// </summary>
        private void Card_SamplesForm_Load(object sender, EventArgs e)
        {
            LoadImages();
            EnableDualSided();
        }

        /// <summary>
        /// Page counter and page total for the current print job, shared by PrintCard and
        /// printDocument1_PrintPage.
        /// </summary>
        int iPageNumber;
        int iNumPages;
        /// <summary>
        /// Draws the image from the page origin across the full paper size, and every page gets the
        /// same content, so a duplex back side repeats the front. For landscape, the paper height
        /// is passed as the drawing width and the paper width as the drawing height.
        /// </summary>
        private void printDocument1_PrintPage(System.Object sender, PrintPageEventArgs e)
        {
            Single leftMargin = 0;
            Single topMargin = 0;

            // Console output only; it does not affect printing.
            System.Console.WriteLine(string.Format("Page Margins are {0}, {1}", leftMargin, topMargin));

            Single height = e.PageSettings.PaperSize.Height;
            Single width = e.PageSettings.PaperSize.Width;

            System.Console.WriteLine(string.Format("Page Size is {0}, {1}", height, width));

            if (picList[currentIndex].orientation == Picture.Orientation.LANDSCAPE)
            {
                e.Graphics.DrawImage(Image.FromFile(picList[currentIndex].FileName), leftMargin, topMargin, height, width);
            }
            else
            {
                e.Graphics.DrawImage(Image.FromFile(picList[currentIndex].FileName), leftMargin, topMargin, width, height);                
            }

            //Include Text on the sample card if this box is checked...
            if (this.chkIncludeText.Checked)
            {
                // The overlay text is drawn at (10,10) in 16pt bold Arial, the same place as in
                // the preview.
                e.Graphics.DrawString(Resources.SampleImage, new Font("Arial", 16, FontStyle.Bold), new SolidBrush(Color.Black), new Point(10, 10));
            }

            // Add a barcode to the picture
            if (this.chkIncludeBarcode.Checked)
            {
                // Builds a Code128 barcode of the fixed caption "123456789" with its text shown,
                // and draws it at (10,50) using the component's own image size.
                Abcnet bcode = new Abcnet();
                bcode.CodeType = Abcnet.bCode.Code128;
                bcode.Caption = "123456789";
                bcode.ShowText = true;
                bcode.SerialNo = strBarcodeSerialNumber;
                e.Graphics.DrawImage(bcode.Barcode(e.Graphics), 10, 50, bcode.ImageWidth, bcode.ImageHeight);
            }


            
            // With duplex, iNumPages is 2: page 1 sets HasMorePages (1 < 2) and page 2 clears it
            // (2 < 2). Without duplex, 1 < 1 ends the job after one page.
            e.HasMorePages = (iPageNumber < iNumPages);
            iPageNumber = iPageNumber + 1;
        }

        /// <summary>
        /// Enables duplex only when the SDK reports a flipper for the current printer. If that
        /// query throws, duplex stays available for the user to choose. The SDKInfo constructor
        /// runs outside the try.
        /// </summary>
        private void EnableDualSided()
        {
            SDKInfo sdk = new SDKInfo(m_strPrinterName);
            try
            {
                if (sdk.HasFlipper == true)
                {
                    this.chkDuplex.Enabled = true;
                }
                else
                {
                    this.chkDuplex.Enabled = false;
                }
            }
            catch (Exception)
            {
                this.chkDuplex.Enabled = true;
            }
        }

        /// <summary>
        /// With 3 images, index 1 enables both buttons and index 2 disables Next. With a single
        /// image, both buttons are disabled.
        /// </summary>
        private void enablebuttons()
        {
            //if we reach the end of the images disable the 'next' button
            if (currentIndex == picList.Count-1)
                btnNext.Enabled = false;
            else
                btnNext.Enabled = true;
            //if we reach the beginning of the images disable the 'previous' button
            if (currentIndex == 0)
                btnPrevious.Enabled = false;
            else
                btnPrevious.Enabled = true;
        }

        // This is called after the pictureBox repaints itself
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // picList is null until LoadImages finds the directory, so nothing is drawn before
            // that. The image fills a rectangle of the size LoadImage gave the box.
            if (picList != null && picList.Count > 0)
            {
                Graphics g = e.Graphics;

                Image image = Image.FromFile(picList[currentIndex].FileName);
                Rectangle rect;
                if (picList[currentIndex].orientation == Picture.Orientation.LANDSCAPE)
                {
                    rect = new Rectangle(new Point(0, 0), new Size(310, 201));
                }
                else
                {
                    rect = new Rectangle(new Point(0, 0), new Size(201, 310));
                }

                g.DrawImage(image, rect);
                // Disposing right after drawing releases the file, since Image.FromFile keeps it
                // open while the image lives.
                image.Dispose();

                //Include Text on the sample card if this box is checked...
                if (this.chkIncludeText.Checked)
                {
                    g.DrawString(Resources.SampleImage, new Font("Arial", 16, FontStyle.Bold), new SolidBrush(Color.Black), new Point(10, 10));
                }



                if (this.chkIncludeBarcode.Checked)
                {
                    Abcnet bcode = new Abcnet();
                    bcode.CodeType = Abcnet.bCode.Code128;
                    bcode.Caption = "123456789";
                    bcode.ShowText = true;
                    bcode.SerialNo = strBarcodeSerialNumber;
                    e.Graphics.DrawImage(bcode.Barcode(g), 10, 50, bcode.ImageWidth, bcode.ImageHeight);
                }


            }
        }

        /// <summary>
        /// The preview redraws so the overlay change shows at once. Printing reads the checkbox
        /// again at print time.
        /// </summary>
        private void chkIncludeText_CheckedChanged(object sender, EventArgs e)
        {
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Same as the text option: repaints the preview so the barcode appears or disappears.
        /// </summary>
        private void chkIncludeBarcode_CheckedChanged(object sender, EventArgs e)
        {
            this.pictureBox1.Refresh();
        }

        /// <summary>
        /// Reloads the images only. Duplex availability is left to AppletSelectionNotification.
        /// </summary>
        public override void AppletLoad()
        {
            LoadImages();

        }

        /// <summary>
        /// Acts only on selection. If the global is absent, the previous printer name and duplex
        /// state are kept.
        /// </summary>
        public override void AppletSelectionNotification(bool selected)
        {
            if (selected == true)
            {
                if (AppletParentForm.Globals.ContainsKey("PrinterName") == true)
                {
                    m_strPrinterName = AppletParentForm.Globals["PrinterName"].ToString();
                    EnableDualSided();
                }
            }
        }

        private void barButtonItemPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            PrintCard();
        }

        /// <summary>
        /// currentIndex is incremented before loading. Past the end, the indexer's
        /// ArgumentOutOfRangeException is swallowed. LoadImage already calls enablebuttons, so the
        /// second call repeats it.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                currentIndex = currentIndex + 1;
                LoadImage(currentIndex);
                enablebuttons();
            }
            catch (ArgumentOutOfRangeException)
            {
                // do nothing
            }            
        }

        /// <summary>
        /// Mirror of Next, but it swallows every exception, not just out-of-range.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                currentIndex = currentIndex - 1;
                LoadImage(currentIndex);
                enablebuttons();
            }
            catch
            {

            }
            
        }

        /// <summary>
        /// Returns an empty string in the designer and the executing assembly's name at run time.
        /// </summary>
        public override System.String AssemblyName
        {
            get
            {
                if (this.DesignMode == false)
                {
                    return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                }
                else
                {
                    return System.String.Empty;
                }
            }
        }

        public override System.Version AppletVersion
        {
            get
            {
                if (this.DesignMode == false)
                {
                    return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                }
                else
                {
                    return new Version(1, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Same action as the ribbon Print button and Ctrl+P. As the form's AcceptButton, it also
        /// fires on Enter.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintCard();
        }
    }
}
