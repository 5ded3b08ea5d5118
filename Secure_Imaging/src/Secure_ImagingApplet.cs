/*
 * Provides a ribbon applet for laying out the front and back security images of a card for the
 * selected printer, saving that layout, test printing it, and decrypting a secure ID into a
 * printer serial number and a timestamp. When the applet is selected, it reads the printer name
 * from the parent form, and LoadConfiguration reads that printer's options and config XML to
 * restore each side's layout and enable state. Edits in the two CardImageControl canvases and
 * their tool buttons set the shared dirty flag, which the save prompts, the test print and the key
 * handler consult. OnSave runs Save through a BackgroundWorker behind a modal busy dialog. Save
 * rewrites the config XML first, then for each enabled side writes the layout XML and calls
 * CaptureControlImage, which records the secure ID positions through SaveSecureID and writes the
 * print bitmap. LoadConfiguration has to run before any save, because the two printer option flags
 * it sets decide the module names, the back tab and the bitmap depth.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Drawing.Printing;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Win32; 
using ELBETO.RibbonApp;
using Garderio.Workbench.Properties;
using Garderio.Workbench.Printer;

namespace Garderio.Workbench
{
    /// <summary>
    /// The front and back sides are handled by parallel members (draw tool handlers, EnableUI
    /// methods and serialize methods), which differ mainly in the canvas they act on and the file
    /// names they use.
    /// </summary>
    public class Secure_ImagingApplet : ELBETO.RibbonApp.RibbonAppletForm
    {
        #region Private parameters
        /// <summary>
        /// Stays empty until AppletSelectionNotification copies PrinterName from the parent form's
        /// Globals. It keys every SDK_Security, Printers and SDKInfo lookup and appears in each
        /// default Data file name, so a change of printer changes which files are read and written.
        /// </summary>
        private string m_strPrinterName = string.Empty;
        const string XMLPath = "XMLPath";
        const string XMLImagePath = "ImageXMLPath";
        const string BMPPath = "BmpPath";
        /// <summary>
        /// The key string includes the hive name, which is the form Registry.GetValue and
        /// Registry.SetValue take; getRegValue reads and writes values under it.
        /// </summary>
        const string regPath = "HKEY_LOCAL_MACHINE\\Software\\Garderio\\Workbench";        
        const string xmlFileName = "PrinterConfig.xml";
        const string xmlImageFileNameFront = "Image.xml";
        const string bmpFileName = "Garderio.BMP";

        /// <summary>
        /// Set by every drawing tool, checkbox change and canvas click. Cleared when selection
        /// reloads the configuration, when a worker save finishes without an exception, and after
        /// Ctrl+S. TestPrint and both save prompts read it.
        /// </summary>
        private bool dirty = false;
        /// <summary>
        /// True when the printer reports the Secure_Imaging_FrontBack option. It decides whether
        /// the back tab is shown and whether the XML uses separate SecurityImagingFront and
        /// SecurityImagingBack modules or the single Security Imaging one.
        /// </summary>
        private bool bFrontBackImage = false;
        /// <summary>
        /// True when the printer reports the Secure_Imaging_Greyscale option; while it is false,
        /// CaptureControlImage reduces each bitmap to 1bpp before writing it.
        /// </summary>
        private bool bGreyscaleImage = false;

        /// <summary>
        /// Replaced by a new dialog on each OnSave and closed by RunWorkerCompleted, so it refers
        /// to the dialog of the latest save.
        /// </summary>
        private DXBusyForm busy;
        private System.ComponentModel.IContainer components;
        #endregion
        #region Private controls
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSecurityImagingFront;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSecurityImagingBack;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageDecryptSecureID;
        private DevExpress.XtraEditors.GroupControl groupBoxDecryptSecureID;
        private DevExpress.XtraEditors.TextEdit txtTime;
        private DevExpress.XtraEditors.TextEdit txtDate;
        private DevExpress.XtraEditors.LabelControl lblDataTime;
        private DevExpress.XtraEditors.TextEdit txtPrinterSN;
        private DevExpress.XtraEditors.LabelControl lblPrinterSerialNumber;
        private DevExpress.XtraEditors.SimpleButton btnDecryptSecureID;
        private DevExpress.XtraEditors.TextEdit txtSecureID;
        private DevExpress.XtraEditors.LabelControl lblEnterSecureID;
        private DevExpress.XtraEditors.GroupControl groupBoxSecurityImagingBack;
        private Garderio.Workbench.CardImageControl cardImageControlBack;
        private DevExpress.XtraEditors.GroupControl grpDrawingToolsBack;
        private DevExpress.XtraEditors.SimpleButton btnDrawSecureIDBack;
        private DevExpress.XtraEditors.SimpleButton btnDrawTextBack;
        private DevExpress.XtraEditors.SimpleButton btnDrawLogoBack;
        private DevExpress.XtraEditors.CheckEdit chkEnableSecureImagingBack;
        private DevExpress.XtraEditors.LabelControl lblDirectionCardTravelsBack;
        private DevExpress.XtraEditors.LabelControl lblArrowBack;
        private DevExpress.XtraEditors.GroupControl groupBox2;
        private Garderio.Workbench.CardImageControl cardImageControlFront;
        private DevExpress.XtraEditors.LabelControl lblDirectionCardTravels;
        private DevExpress.XtraEditors.GroupControl grpDrawingTools;
        private DevExpress.XtraEditors.SimpleButton btnDrawTextFront;
        private DevExpress.XtraEditors.SimpleButton btnDrawLogoFront;
        private DevExpress.XtraEditors.SimpleButton btnDrawSecureIDFront;
        private DevExpress.XtraEditors.CheckEdit chkEnableSecureImagingFront;
        private DevExpress.XtraEditors.LabelControl lblArrow;
        private DevExpress.XtraBars.BarButtonItem barButtonSave;
        private DevExpress.XtraBars.BarButtonItem barButtonTestSecurityImaging;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public Secure_ImagingApplet()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Assembly name for the applet.
        /// </summary>
        public override string AssemblyName
        {
            get
            {
                // In the designer, assembly lookups are skipped and fixed placeholder values are
                // returned.
                return !this.DesignMode ? System.Reflection.Assembly.GetExecutingAssembly().GetName().Name : String.Empty;
            }
        }

        /// <summary>
        /// Version number for the applet.
        /// </summary>
        public override System.Version AppletVersion
        {
            get
            {
                return !this.DesignMode ? System.Reflection.Assembly.GetExecutingAssembly().GetName().Version : new System.Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Handles Ctrl+P (test print) and Ctrl+S (save).
        /// </summary>
        public override bool AppletKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            // Only the Control bit is tested, so Ctrl+Shift+P or Ctrl+Alt+S also match. Without
            // Ctrl, every key falls through to the final return false.
            if ((e.Modifiers & System.Windows.Forms.Keys.Control) != 0)
            {
                switch (e.KeyCode)
                {
                    case System.Windows.Forms.Keys.P:	// Test print
                        this.TestPrint();
                        break;
                    case System.Windows.Forms.Keys.S: // Save
                        this.OnSave();
                        // Dirty is cleared here as well as in the worker, even if the save failed.
                        dirty = false;
                        break;
                    // Other Ctrl combinations return false, which reports the key as not handled
                    // by this applet.
                    default:
                        return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Prints the enabled sides as pages 1 and 2 of a PrintDocument on the configured printer,
        /// saving first when there are unsaved edits.
        /// </summary>
        private void TestPrint()
        {
            // Unsaved changes are saved first so the printer uses the current bitmaps. OnSave
            // blocks on a modal busy dialog until the save has finished.
            if (dirty) OnSave();

            using (PrintDocument document = new PrintDocument())
            {
                // The test print targets the same printer name whose files Save writes, so it
                // exercises the bitmaps and config just saved for that printer.
                document.PrinterSettings.PrinterName = m_strPrinterName;

                if (chkEnableSecureImagingFront.Checked)
                {
                    // Page 1 is the front and page 2 is the back. If neither side is enabled,
                    // nothing is printed.
                    document.PrinterSettings.FromPage = 1;
                    if (chkEnableSecureImagingBack.Checked)
                        document.PrinterSettings.ToPage = 2;
                    else
                        document.PrinterSettings.ToPage = 1;
                    document.Print();
                }
                else
                {
                    if (chkEnableSecureImagingBack.Checked)
                    {
                        document.PrinterSettings.FromPage = 2;
                        document.PrinterSettings.ToPage = 2;
                        document.Print();
                    }
                }
            }
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Each tool button only sets which object the card canvas draws next; the drawing itself
        /// happens in CardImageControl. Choosing a tool already marks the applet dirty, even if
        /// nothing is then drawn.
        /// </summary>
        private void btnDrawSecureIDFront_Click(object sender, EventArgs e)
        {
            this.cardImageControlFront.DrawObject = DrawObject.SecureId;
            dirty = true;
        }

        private void btnDrawSecureIDBack_Click(object sender, EventArgs e)
        {
            this.cardImageControlBack.DrawObject = DrawObject.SecureId;
            dirty = true;
        }

        /// <summary>
        /// DrawObject.Image arms the front canvas to place a logo image on its next drawing action.
        /// </summary>
        private void btnDrawLogoFront_Click(object sender, EventArgs e)
        {
             this.cardImageControlFront.DrawObject = DrawObject.Image;
             dirty = true;
        }

        private void btnDrawLogoBack_Click(object sender, EventArgs e)
        {
             this.cardImageControlBack.DrawObject = DrawObject.Image;
             dirty = true;
        }

        private void btnDrawTextFront_Click(object sender, EventArgs e)
        {
            this.cardImageControlFront.DrawObject = DrawObject.Text;
            dirty = true;
        }

        private void btnDrawTextBack_Click(object sender, EventArgs e)
        {
            this.cardImageControlBack.DrawObject = DrawObject.Text;
            dirty = true;
        }
        /// <summary>
        /// Sets or clears a single pixel in 1bpp indexed bitmap data.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bmd"></param>
        /// <param name="pixel"></param>
        unsafe private void SetIndexedPixel(int x, int y, BitmapData bmd, bool pixel)
        {
            // row points at the first byte of the locked buffer, which is row 0, and index below
            // adds the row offset. There is no bounds check, so x and y must lie inside the locked
            // rectangle and bmd must hold 1bpp data. The method also needs the assembly to be
            // built with unsafe code allowed.
            byte* row = (byte*)bmd.Scan0.ToPointer();
            // Row 0 starts at Scan0 and each row is Stride bytes wide, so row y begins at y *
            // Stride. In 1bpp data eight pixels share a byte, so x >> 3 picks the byte: x = 13
            // gives byte 1 of the row.
            int index = y * bmd.Stride + (x >> 3);
            byte p = row[index];

            // The leftmost pixel of a byte sits in the most significant bit. For x = 13, x & 7 is
            // 5, which gives the mask 0x80 >> 5 = 0x04.
            byte mask = (byte)(0x80 >> (x & 0x7));

            // Only the bit under the mask changes, so the seven other pixels packed into the same
            // byte keep their values.
            if (pixel)
                row[index] = (byte)(p | mask);
            else
                row[index] = (byte)(p & (~mask));
        }
        /// <summary>
        /// Convert bit depth to 1bbIndexed
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        private Bitmap ConvertTo1bbIndexed(Bitmap image)
        {
            // A new 1bpp bitmap starts with every bit clear. Pixels are therefore only ever set
            // here, never cleared, and anything not bright enough keeps palette index 0.
            Bitmap fast1bpp = new Bitmap(image.Width, image.Height, PixelFormat.Format1bppIndexed);
            // The whole target is locked once, so each SetIndexedPixel call writes straight into
            // the locked memory instead of locking per pixel. The source is read with GetPixel,
            // which accepts any pixel format of image.
            BitmapData data = fast1bpp.LockBits(new Rectangle(0, 0, fast1bpp.Width, fast1bpp.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
            // Both loops run over the source size, which matches the target because fast1bpp was
            // created with the same width and height.
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    // Brightness runs from 0 to 1. Only pixels above 0.75 get index 1, so a pixel
                    // of 0.75 or less, including mid grey at 0.5, ends up as index 0.
                    if (image.GetPixel(x, y).GetBrightness() > 0.75f)
                        SetIndexedPixel(x, y, data, true);
                }
            // The bits must be unlocked before the bitmap is returned, or later use of the bitmap
            // (such as Save) would fail while the lock is still held.
            fast1bpp.UnlockBits(data);
            // The caller gets a new bitmap, and the source image is left unchanged.
            return fast1bpp;
        }


        /// <summary>
        /// Setting Checked from code in LoadConfiguration also raises this event, so loading marks
        /// the applet dirty; AppletSelectionNotification clears the flag again after the load. The
        /// side's UI follows the new state before dirty is set.
        /// </summary>
        private void chkEnableSecureImagingFront_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableUIFront(this.chkEnableSecureImagingFront.Checked);
            // The serial number that is read is not used.
            if(this.chkEnableSecureImagingFront.Checked == true)
            {
                SDKInfo sdk = new SDKInfo(m_strPrinterName);
                string serialNumber = sdk.SerialNumber;
            }
            dirty = true;
        }

        private void chkEnableSecureImagingBack_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableUIBack(this.chkEnableSecureImagingBack.Checked);
            if (this.chkEnableSecureImagingBack.Checked == true)
            {
                SDKInfo sdk = new SDKInfo(m_strPrinterName);
                string serialNumber = sdk.SerialNumber;
            }
            dirty = true;
        }

        private void chkEnableSecureImagingFront_Click(object sender, EventArgs e)
        {
            dirty = true;
        }

        /// <summary>
        /// Wired to the back checkbox's Click in InitializeComponent, so a user toggle of the back
        /// side sets dirty from both Click and CheckedChanged.
        /// </summary>
        private void chkEnableSecureImagingBack_Click(object sender, EventArgs e)
        {
            dirty = true;
        }

        /// <summary>
        /// Only the tool buttons and the canvas change. The checkbox and the canvas contents are
        /// left alone, so disabling and re-enabling a side keeps its drawing.
        /// </summary>
        private void EnableUIFront(bool enable)
        {
            if (enable)
            {
                this.btnDrawLogoFront.Enabled = true;
                this.btnDrawSecureIDFront.Enabled = true;
                this.btnDrawTextFront.Enabled = true;
                // White marks an editable canvas and gray a disabled one. The designer starts both
                // canvases at SystemColors.Window until this method first runs.
                this.cardImageControlFront.BackColor = System.Drawing.Color.White;
                this.cardImageControlFront.Enabled = true;
            }
            else
            {
                this.btnDrawLogoFront.Enabled = false;
                this.btnDrawSecureIDFront.Enabled = false;
                this.btnDrawTextFront.Enabled = false;
                this.cardImageControlFront.BackColor = System.Drawing.Color.Gray;
                this.cardImageControlFront.Enabled = false;
            }
        }

        private void EnableUIBack(bool enable)
        {
            if (enable)
            {
                this.btnDrawLogoBack.Enabled = true;
                this.btnDrawSecureIDBack.Enabled = true;
                this.btnDrawTextBack.Enabled = true;
                this.cardImageControlBack.BackColor = System.Drawing.Color.White;
                this.cardImageControlBack.Enabled = true;
            }
            else
            {
                this.btnDrawLogoBack.Enabled = false;
                this.btnDrawSecureIDBack.Enabled = false;
                this.btnDrawTextBack.Enabled = false;
                this.cardImageControlBack.BackColor = System.Drawing.Color.Gray;
                this.cardImageControlBack.Enabled = false;
            }
        }
        /// <summary>
        /// This method is used to get the printer driver name from caller
        /// </summary>
        /// <param name="selected"></param>
        public override void AppletSelectionNotification(bool selected)
        {
            // When a config file exists, each side found in it is reloaded from disk for the
            // current printer, which replaces what the canvases showed before.
            if (selected)
            {
                // The printer name is taken from the parent form's shared Globals whenever the
                // applet is selected, so a change of printer is picked up before the configuration
                // is reloaded.
                if (AppletParentForm.Globals.ContainsKey("PrinterName"))
                    m_strPrinterName = AppletParentForm.Globals["PrinterName"].ToString();

                // LoadConfiguration has to follow the name update, because the printer options,
                // the tab set and every file path depend on m_strPrinterName.
                LoadConfiguration();
                // The UI is synced again here because LoadConfiguration leaves the checkboxes
                // unchanged when no config file is found, and CheckedChanged does not fire when a
                // value is set to what it already was.
                EnableUIFront(this.chkEnableSecureImagingFront.Checked);
                EnableUIBack(this.chkEnableSecureImagingBack.Checked);
                // Loading sets the checkboxes, which is no change made by the user.
                dirty = false;

                // The handler is added on select and removed on deselect, so only one subscription
                // is active at a time.
                AppletParentForm.BeforeAppletSelected += new SuiteRibbonForm.BeforeAppletSelectedEventHandler(AppletParentForm_BeforeAppletSelected);
            }
            else
            {
                // Removal with a freshly created delegate works because delegates compare equal
                // when they share the same target and method.
                AppletParentForm.BeforeAppletSelected -= new SuiteRibbonForm.BeforeAppletSelectedEventHandler(AppletParentForm_BeforeAppletSelected);
            }
        }

        /// <summary>
        /// Raised by the parent form before an applet switch while this applet is subscribed,
        /// including a switch to this applet itself.
        /// </summary>
        private void AppletParentForm_BeforeAppletSelected(object sender, SuiteRibbonForm.BeforeAppletSelectedEventArgs e)
        {
            // If the argument Applet is the same as the current applet, we're about to be selected, so return.
            if (e.Applet == this)
                return;

            // If the currently selected applet is not current, don't check
            if (AppletParentForm.CurrentApplet != this)
                return;

            // Cancelling keeps this applet selected when the user chooses Cancel at the save
            // prompt.
            if (!PromptToSaveBeforeProceeding())
                e.Cancel = true;
        }

        /// <summary>
        /// Yes saves and then proceeds, No proceeds without saving, and only Cancel returns false.
        /// With no unsaved changes, no prompt appears and the method returns true.
        /// </summary>
        private bool PromptToSaveBeforeProceeding()
        {
            bool bProceed = true;

            if (dirty)
            {
                DialogResult resSave = DevExpress.XtraEditors.XtraMessageBox.Show(Resources.strSaveChangesQuestion,
                                                                                    Resources.strSaveChanges,
                                                                                    MessageBoxButtons.YesNoCancel,
                                                                                    MessageBoxIcon.Question);

                if (resSave == DialogResult.Yes)
                {
                    // OnSave does not return until the worker has finished, so the switch happens
                    // only after the files are written or the error message has been shown.
                    OnSave();
                }
                else if (resSave == DialogResult.Cancel)
                {
                    bProceed = false;
                }
            }

            return bProceed;
        }

        private string getRegValue(string keyname, string defaultValue)
        {
            // This throws NullReferenceException if the key does not exist at all, because
            // GetValue returns null in that case. When the value is missing or empty, it is set to
            // a default path under the application's Data folder and then read back.
            string value = Registry.GetValue(regPath, keyname, "").ToString();
            if (value == "")
            {
                // {0}Data adds no separator, so the default lands in a Data folder under
                // BaseDirectory when BaseDirectory ends with one. A defaultValue of Image.xml then
                // gives ...\Data\Image.xml.
                Registry.SetValue(regPath, keyname, String.Format(@"{0}Data\{1}", AppDomain.CurrentDomain.BaseDirectory, defaultValue));
                value = Registry.GetValue(regPath, keyname, "").ToString();

            }
            return value;
        }
        /// <summary>
        /// Save printer configuration.
        /// </summary>
        private void OnSave()
        {
            // The worker is started before the modal dialog is shown. ShowDialog keeps the UI
            // thread pumping messages, and RunWorkerCompleted closes busy on that thread.
            backgroundWorker1.RunWorkerAsync();
            // busy is assigned after the worker starts. RunWorkerCompleted is raised through the
            // UI thread's message loop, which only runs again inside ShowDialog, so busy is set
            // before that handler can close it.
            busy = new DXBusyForm(Resources.strSaving);
            busy.ShowDialog();
        }

        /// <summary>
        /// The order matters here. writeConfigFile creates the Configuration nodes that
        /// SaveSecureID (reached through CaptureControlImage) later loads and fills in.
        /// </summary>
        private void Save()
        {
            // The config and image paths are kept by SDK_Security for each printer. When a path is
            // empty, a default under the application's Data folder is used and then recorded.
            SDK_Security security = new SDK_Security(m_strPrinterName);
            // ConfigFile is read on a fresh SDK_Security for each call, and whether it is empty
            // decides between the stored config path and the default one.
            string fileConfigName = security.ConfigFile;
            if ((fileConfigName != null) && (fileConfigName != ""))
            {
                writeConfigFile(fileConfigName);
            }
            else
            {
                // For a printer named Desk1 this gives <BaseDirectory>Data\Desk1_Config.xml. The
                // path is recorded only after writeConfigFile has written the file.
                String strConfigFile = String.Format(@"{0}Data\{1}_Config.xml", AppDomain.CurrentDomain.BaseDirectory, m_strPrinterName);
                writeConfigFile(strConfigFile);
                security.ConfigFile = strConfigFile;
            }

            if (this.chkEnableSecureImagingFront.Checked == true)
            {
                string fileName = security.ImageFileFront;
                // The layout XML always goes to the default Data path. Only the bitmap path can
                // come from the stored setting. LoadConfiguration reads the layout back from this
                // same path, with "/" replaced by "_".
                string strFileXMLImageFront = String.Format(@"{0}Data\{1}_ImageFront.xml", AppDomain.CurrentDomain.BaseDirectory, m_strPrinterName.Replace("/", "_"));
                if ((fileName != null) && (fileName != ""))
                {
                    ////Save Image
                    serializeFront(strFileXMLImageFront, false);
                    // CaptureControlImage resolves the config path again on its own SDK_Security.
                    // When ConfigFile was empty, it builds the same default name as above, so
                    // SaveSecureID still loads the file writeConfigFile has just written.
                    CaptureControlImage(fileName, "FRONT");
                    
                }
                else
                {
                    // The default bitmap name looks like <BaseDirectory>Data\Desk1_ImageFront.bmp.
                    // It is stored in ImageFileFront only after the bitmap has been written, so a
                    // capture that throws leaves the setting empty.
                    String strFileBmp = String.Format(@"{0}Data\{1}_ImageFront.bmp", AppDomain.CurrentDomain.BaseDirectory, m_strPrinterName);
                    ////Save Image
                    serializeFront(strFileXMLImageFront, false);
                    CaptureControlImage(strFileBmp, "FRONT");
                    security.ImageFileFront = strFileBmp;
                }
            }
            else
            {
                // Clearing the stored path when the side is disabled means the next enable falls
                // back to the default bitmap path.
                security.ImageFileFront = String.Empty;
            }


            // Same steps for the back side, using the _ImageBack file names and ImageFileBack.
            if (this.chkEnableSecureImagingBack.Checked == true)
            {
                string fileName = security.ImageFileBack;
                string strFileXMLImageBack = String.Format(@"{0}Data\{1}_ImageBack.xml", AppDomain.CurrentDomain.BaseDirectory, m_strPrinterName.Replace("/", "_"));
                if ((fileName != null) && (fileName != ""))
                {
                    ////Save Image
                    serializeBack(strFileXMLImageBack, false);
                    CaptureControlImage(fileName, "BACK");

                }
                else
                {
                    String strFileBmp = String.Format(@"{0}Data\{1}_ImageBack.bmp", AppDomain.CurrentDomain.BaseDirectory, m_strPrinterName);
                    ////Save Image
                    serializeBack(strFileXMLImageBack, false);
                    CaptureControlImage(strFileBmp, "BACK");
                    security.ImageFileBack = strFileBmp;
                }
            }
            else
            {
                security.ImageFileBack = String.Empty;
            }
        }

        /// <summary>
        /// Loads or creates the config XML, writes fresh Configuration nodes with ModuleName and
        /// Enabled for the side or sides this printer uses, and saves the file. Configuration nodes
        /// for other module names in the file are left untouched.
        /// </summary>
        private void writeConfigFile(String filename)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                // A missing folder is created up front, so a missing file normally lands in the
                // FileNotFoundException branch. Either branch writes an empty Configurations root
                // before loading.
                if (!Directory.Exists(new FileInfo(filename).DirectoryName))
                    Directory.CreateDirectory(new FileInfo(filename).DirectoryName);

                // XmlDocument.Load throws FileNotFoundException for a missing file, which is
                // handled below. A file that exists but is not well-formed XML throws
                // XmlException, which none of these catches handle, so it reaches the worker and
                // is shown as the save error.
                doc.Load(filename);
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                Directory.CreateDirectory(new FileInfo(filename).DirectoryName);
                XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                try
                {
                    writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    writer.WriteStartElement("Configurations");

                    // Closing the writer auto-closes the open Configurations element, so the file
                    // holds an empty root that the XPath below can find.
                    writer.Close();
                }
                finally
                {
                    if (writer != null)
                        writer.Dispose();
                }

                doc.Load(filename);
            }
            catch (System.IO.FileNotFoundException)
            {
                // Same empty-root bootstrap as the branch above, for a folder that exists without
                // the file.
                XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                try
                {
                    writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    writer.WriteStartElement("Configurations");

                    writer.Close();
                }
                finally
                {
                    if (writer != null)
                        writer.Dispose();
                }

                doc.Load(filename);
            }

            // LoadConfiguration compares against exactly these strings, and its test is
            // Equals("True"), which is case-sensitive.
            string enableVal = "True";
            string disableVal = "False";

            XmlElement configNode = doc.CreateElement("Configuration");

            // Printers that support front and back use two module names, SecurityImagingFront and
            // SecurityImagingBack. Other printers use the single "Security Imaging" name.
            // LoadConfiguration and SaveSecureID must pick their names the same way.
            if (bFrontBackImage)
            {
                configNode.SetAttribute("ModuleName", "SecurityImagingFront");
            }
            else
            {
                configNode.SetAttribute("ModuleName", "Security Imaging");
            }

            // In both layouts the first node's Enabled comes from the front checkbox, so the
            // single-module layout saves the front state.
            if (this.chkEnableSecureImagingFront.Checked)
            {
                configNode.SetAttribute("Enabled", enableVal);
            }
            else
            {
                configNode.SetAttribute("Enabled", disableVal);
            }

            string sXPath = @"/Configurations";
            XmlNode oldConfigNode = null;
            // The same ModuleName test that named the new node finds the old one, so repeated
            // saves replace the node rather than adding duplicates.
            if (bFrontBackImage)
                oldConfigNode = doc.SelectSingleNode(String.Format(@"{0}/Configuration[@ModuleName='SecurityImagingFront']", sXPath));
            else
                oldConfigNode = doc.SelectSingleNode(String.Format(@"{0}/Configuration[@ModuleName='Security Imaging']", sXPath));
           
            // rootNode is null if the loaded file's root element is not Configurations, and
            // ReplaceChild or AppendChild then throws.
            XmlNode rootNode = doc.SelectSingleNode(sXPath);
            if (oldConfigNode != null)
            {
                // The node is replaced rather than edited in place, so any SecurityIDs child from
                // a previous save is dropped. SaveSecureID writes it again afterwards.
                rootNode.ReplaceChild(configNode, oldConfigNode);
            }
            else
            {
                rootNode.AppendChild(configNode);
            }

            // Without front and back support no back node is written, and any SecurityImagingBack
            // node already in the file stays as it was.
            if (bFrontBackImage)
            {
                configNode = doc.CreateElement("Configuration");
                configNode.SetAttribute("ModuleName", "SecurityImagingBack");

                if (this.chkEnableSecureImagingBack.Checked)
                {
                    configNode.SetAttribute("Enabled", enableVal);
                }
                else
                {
                    configNode.SetAttribute("Enabled", disableVal);
                }

                oldConfigNode = doc.SelectSingleNode(String.Format(@"{0}/Configuration[@ModuleName='SecurityImagingBack']", sXPath));
                rootNode = doc.SelectSingleNode(sXPath);
                if (oldConfigNode != null)
                {
                    rootNode.ReplaceChild(configNode, oldConfigNode);
                }
                else
                {
                    rootNode.AppendChild(configNode);
                }
            }
            // The whole document is written back. SaveSecureID later reloads this saved file to
            // add the SecurityIDs elements.
            doc.Save(filename);
        }

        /// <summary>
        /// capture the drawing to a bmp file...
        /// </summary>
        /// <param name="filename"></param>
        protected void CaptureControlImage(string filename, string side)
        {
            // Writes the side's secure ID list to the config file first, then renders the canvas
            // into a bitmap of the control's size, stretches that onto a print-sized white bitmap
            // and saves the result as a BMP to filename.
            DrawSecureId[] secureIds;
            Size bitmapSize;

            // side is compared after ToUpper, so "front" matches too. Any value other than FRONT,
            // not just BACK, selects the back canvas.
            if (side.ToUpper() == "FRONT")
            {
                secureIds = this.cardImageControlFront.GetSecureID();
                bitmapSize = cardImageControlFront.Size;
            }
            else
            {
                secureIds = this.cardImageControlBack.GetSecureID();
                bitmapSize = cardImageControlBack.Size;
            }

            SDK_Security security = new SDK_Security(m_strPrinterName);
            string fileName = security.ConfigFile;
            if ((fileName != null) && (fileName != ""))
            {
               // SaveSecureID only reads the array and never reassigns it, so the ref passes
               // nothing back here.
               SaveSecureID(ref secureIds, fileName, side);
            }
            else
            {
                String strConfigFile = String.Format(@"{0}Data\{1}_Config.xml", AppDomain.CurrentDomain.BaseDirectory, m_strPrinterName);
                SaveSecureID(ref secureIds, strConfigFile, side);
                security.ConfigFile = strConfigFile;
            }

            // The canvas is rendered at its current on-screen size, so the window layout decides
            // how many source pixels are stretched below.
            Bitmap printBitmap = new Bitmap(bitmapSize.Width, bitmapSize.Height);
            Graphics g = Graphics.FromImage(printBitmap);
            if (side.ToUpper() == "FRONT")
                cardImageControlFront.DrawPrintImage(ref g);
            else
                cardImageControlBack.DrawPrintImage(ref g);

            int printWidth, printHeight;
            // A new PrinterSettings with only PrinterName set makes DefaultPageSettings report
            // that printer's default page, and PrintableArea is given in hundredths of an inch.
            PrintDocument pd = new PrintDocument();
            pd.PrinterSettings = new PrinterSettings();
            pd.PrinterSettings.PrinterName = m_strPrinterName;

            // Get width and height of card...
            RectangleF printArea = pd.DefaultPageSettings.PrintableArea;
            // Mono reports an empty printable area: the page bounds stand in for it there.
            if (printArea.IsEmpty) printArea = pd.DefaultPageSettings.Bounds;
            if (printArea.Height > printArea.Width)
            {
                // The card bitmap is always built landscape. When the printable area is portrait,
                // height and width swap so the longer side becomes the width. The area is scaled
                // by 3 and rounded: an area of 337.5 by 212.5 gives 1013 by 638.
                printWidth = (int)(printArea.Height * 3 + 0.5);
                printHeight = (int)(printArea.Width * 3 + 0.5);
            }
            else
            {
                printWidth = (int)(printArea.Width * 3 + 0.5);
                printHeight = (int)(printArea.Height * 3 + 0.5);
            }
            
            Bitmap drawBitmap = new Bitmap(printWidth, printHeight);
            Graphics dg = Graphics.FromImage(drawBitmap);
            // The bitmap is cleared to white first so that any area the capture leaves uncovered
            // prints as white and does not stay transparent.
            dg.Clear(Color.White);
            // These three points are the upper-left, upper-right and lower-left corners of the
            // destination. DrawImage stretches the control capture to fill the whole print-sized
            // bitmap, so the control's aspect ratio is not kept.
            PointF pt1 = new Point(0, 0);
            // pt2 fixes the right edge and pt3 the bottom edge. A 600 by 400 capture drawn into
            // 1013 by 638 is scaled by about 1.69 horizontally and 1.60 vertically.
            PointF pt2 = new Point(printWidth, 0);
            PointF pt3 = new Point(0, printHeight);
            PointF[] ptSrce = { pt1, pt2, pt3 };
            dg.DrawImage(printBitmap, ptSrce);


            // convert to 1bpp indexed unless the printer supports greyscale
            if (!bGreyscaleImage)
            {
                // This produces a new bitmap. The 32bpp one it replaces is not disposed here.
                drawBitmap = ConvertTo1bbIndexed(drawBitmap);
            }

           // GDI+ takes the name as it is (MONO_IOMAP maps only the runtime's own file calls).
           drawBitmap.Save(filename.Replace('\\', Path.DirectorySeparatorChar), ImageFormat.Bmp);
        }

        /// <summary>
        /// SaveSecrue ID objects... back front.
        /// </summary>
        /// <param name="aObj"></param>
        /// <param name="filename"></param>
        /// <param name="side"></param>
        protected void SaveSecureID(ref DrawSecureId[] aObj, string filename ,string side)
        {
            // Picks the module XPath from bFrontBackImage and side, then replaces that module's
            // SecurityIDs element with one SecurityID child per object, each holding its panel,
            // font and scaled position.
            string xpathExpression;
            string sXPath;
            XmlDocument doc = new XmlDocument();
            // The config file has to exist already. Save calls writeConfigFile before
            // CaptureControlImage, which in turn calls this method.
            doc.Load(filename);

            // With front and back support each side has its own module; otherwise the single
            // Security Imaging module is used whatever side is.
            if (bFrontBackImage)
            {
                if (side.ToUpper() == "FRONT")
                {
                    sXPath = @"/Configurations/Configuration[@ModuleName='SecurityImagingFront']";
                    xpathExpression = @"/Configurations/Configuration[@ModuleName='SecurityImagingFront']";
                }
                else
                {
                    sXPath = @"/Configurations/Configuration[@ModuleName='SecurityImagingBack']";
                    xpathExpression = @"/Configurations/Configuration[@ModuleName='SecurityImagingBack']";
                }
            }
            else
            {
                sXPath = @"/Configurations/Configuration[@ModuleName='Security Imaging']";
                xpathExpression = @"/Configurations/Configuration[@ModuleName='Security Imaging']";
            }
            
            doc.SelectSingleNode(sXPath);

            XmlElement SecureIDNode = doc.CreateElement("SecurityIDs");
            // This looks for an existing SecurityIDs under the module node and replaces it, so
            // repeated saves keep exactly one SecurityIDs block per module. The module node must
            // already exist, because writeConfigFile creates it first. If it does not, rootNode is
            // null and the call throws.
            XmlNode oldSecurityIDItemNode = doc.SelectSingleNode(xpathExpression + "/SecurityIDs");
            XmlNode rootNode = doc.SelectSingleNode(xpathExpression);
            if (oldSecurityIDItemNode != null)
            {
                rootNode.ReplaceChild(SecureIDNode, oldSecurityIDItemNode);
            }
            else
            {
                rootNode.AppendChild(SecureIDNode);
            }

            // An empty array skips the loop, but the SecurityIDs element is still replaced, so
            // saving with no IDs clears the ones saved before.
            for (int i = aObj.GetLowerBound(0); i <= aObj.GetUpperBound(0); i++)
            {
                // Each object becomes a SecurityID element with Font and DrawingPoint children,
                // written in the array's order.
                XmlElement SecureIDSubNode = doc.CreateElement("SecurityID");
                // An FPanel value of true is written as FPanel and false as KPanel.
                SecureIDSubNode.SetAttribute("Panel", aObj[i].FPanel ? "FPanel" : "KPanel");
                SecureIDNode.AppendChild(SecureIDSubNode);

                //Tag <Font></Font>
                XmlElement FontNode = doc.CreateElement("Font");
                FontNode.SetAttribute("Name", aObj[i].Font.Name);
                // Convert.ToString formats the size with the current culture, so 8.25 points is
                // written as 8,25 where a comma is the decimal separator.
                FontNode.SetAttribute("Size", Convert.ToString(aObj[i].Font.SizeInPoints));
                // The rotation angle is negated and then scaled by 10, so Escapement is in tenths
                // of a degree with the opposite sign. For example, 90 becomes -900.
                int iEscapement = - aObj[i].RotateAngle;
                iEscapement = iEscapement * 10;
                FontNode.SetAttribute("Escapement", iEscapement.ToString());

                SecureIDSubNode.AppendChild(FontNode);

                //Tag <DrawingPoint></DrawingPoint>
                XmlElement DrawingPointNode = doc.CreateElement("DrawingPoint");
                // Positions are multiplied by 3, the same factor used to scale the print bitmap in
                // CaptureControlImage, so on-screen coordinates line up with the saved image. A
                // Top of 40 is written as 120.
                DrawingPointNode.SetAttribute("Top", Convert.ToString(aObj[i].TopLeft.Y * 3));
                // Left uses the same factor of 3 as Top, so an X of 25 is written as 75.
                DrawingPointNode.SetAttribute("Left", Convert.ToString(aObj[i].TopLeft.X * 3));

                SecureIDSubNode.AppendChild(DrawingPointNode);
            }
            // The file is saved right away, before CaptureControlImage renders the bitmap.
            doc.Save(filename);
        }

        protected void LoadConfiguration()
        {
            // Printer options are queried for the current name on every load, so switching to a
            // printer without front and back support removes the back tab.
            Printers print = new Printers(m_strPrinterName);
            // Both flags must be set before any save. writeConfigFile, SaveSecureID and
            // CaptureControlImage read them to choose module names and bit depth.
            bFrontBackImage = print.SupportsOption("Secure_Imaging_FrontBack");
            bGreyscaleImage = print.SupportsOption("Secure_Imaging_Greyscale");

            if (!bFrontBackImage)
            {
                // The back tab is removed, not hidden; a printer that supports front and back
                // adds it back.
                xtraTabControl1.TabPages.Remove(xtraTabPageSecurityImagingBack);
            }
            else if (!xtraTabControl1.TabPages.Contains(xtraTabPageSecurityImagingBack))
            {
                // Index 1 puts the back tab between the front tab and the decrypt tab, which is
                // the order InitializeComponent sets up.
                xtraTabControl1.TabPages.Insert(1, xtraTabPageSecurityImagingBack);
            }

            string strFileXMLImageFront = String.Format(@"{0}Data\{1}_ImageFront.xml", AppDomain.CurrentDomain.BaseDirectory, m_strPrinterName.Replace("/", "_"));
            // A printer name containing "/" would otherwise add folder levels to the path. Only
            // "/" is replaced, not "\".
            string strFileXMLImageBack = String.Format(@"{0}Data\{1}_ImageBack.xml", AppDomain.CurrentDomain.BaseDirectory, m_strPrinterName.Replace("/", "_"));

            // open config file
            SDK_Security security = new SDK_Security(m_strPrinterName);
            string fileName = security.ConfigFile;
            if((fileName != null) && (fileName != ""))
            {
                FileInfo file = new FileInfo(fileName);
                // A stored path to a file that no longer exists is treated as having no config, so
                // the controls keep their current state.
                if (!file.Exists)
                    fileName = null;
            }
            if ((fileName != null) && (fileName != ""))
            {
                try
                {
                    // Any failure to read or parse the config file lands in the outer catch, which
                    // greys both sides.
                    XPathDocument document = new XPathDocument(fileName);
                    XPathNavigator PXN = document.CreateNavigator();
                    string sXPath;

                    if (bFrontBackImage)
                    {
                        sXPath = @"/Configurations/Configuration[@ModuleName='SecurityImagingFront']";
                    }
                    else
                    {
                        sXPath = @"/Configurations/Configuration[@ModuleName='Security Imaging']";
                    }

                    // If several nodes matched, only the first would be used, because Current is
                    // read once after a single MoveNext.
                    XPathNodeIterator PXNI = PXN.Select(sXPath);
                    // MoveNext must be called before Current refers to the matched node. Count is
                    // then checked, so a missing module leaves that side unchanged.
                    PXNI.MoveNext();
                    if (PXNI.Count > 0)
                    {
                        try
                        {
                            bool bEnabled = false;
                            // The layout XML is read before the checkbox is set, so if Deserialize
                            // throws, the checkbox keeps its old value.
                            serializeFront(strFileXMLImageFront, true);
                            // GetAttribute returns an empty string when Enabled is missing, so
                            // only the exact text True enables the side.
                            if (PXNI.Current.GetAttribute("Enabled", PXNI.Current.NamespaceURI).Equals("True"))
                            {
                                bEnabled = true;
                            }
                            // Setting Checked raises CheckedChanged only when the value differs,
                            // and that handler also marks dirty. EnableUIFront is called directly
                            // so the UI is right even when the event does not fire.
                            this.chkEnableSecureImagingFront.Checked = bEnabled;
                            EnableUIFront(bEnabled);
                        }
                        catch (Exception ex1)
                        {
                            Console.WriteLine("Error in control:{0}", ex1.ToString());
                            // The return skips loading the back side once loading the front side
                            // has failed.
                            return;
                        }
                    }

                    // Back Image
                    sXPath = @"/Configurations/Configuration[@ModuleName='SecurityImagingBack']";
                    PXNI = PXN.Select(sXPath);
                    PXNI.MoveNext();
                    if (PXNI.Count > 0)
                    {
                        try
                        {
                            bool bEnabled = false;
                            serializeBack(strFileXMLImageBack, true);
                            if (PXNI.Current.GetAttribute("Enabled", PXNI.Current.NamespaceURI).Equals("True"))
                            {
                                bEnabled = true;
                            }
                            this.chkEnableSecureImagingBack.Checked = bEnabled;
                            EnableUIBack(bEnabled);
                        }
                        catch (Exception ex1)
                        {
                            Console.WriteLine("Error in control:{0}", ex1.ToString());
                            return;
                        }
                    }

                }
                catch (Exception e)
                {
                    // Only the controls are disabled here. The checkboxes keep their values, so
                    // the next save still writes the previous enable states.
                    Console.WriteLine("Error in LoadConfiguration: {0}", e.ToString());
                    EnableUIFront(false);
                    EnableUIBack(false);
                }
            }
        }

        /// <summary>
        /// The same path serves both directions: Save writes each layout with deserialize false,
        /// and LoadConfiguration reads it back with true.
        /// </summary>
        private void serializeFront(string filename, bool deserialize)
        {
            if (deserialize)
                this.cardImageControlFront.Deserialize(filename);
            else
                this.cardImageControlFront.Serialize(filename);
        }

        private void serializeBack(string filename, bool deserialize)
        {
            if (deserialize)
                this.cardImageControlBack.Deserialize(filename);
            else
                this.cardImageControlBack.Serialize(filename);
        }

        /// <summary>
        /// Passes the typed ID and the printer name to SDK_Security and shows the serial number,
        /// date and time that DecryptSecureID fills in.
        /// </summary>
        private void btnDecryptSecureID_Click(object sender, EventArgs e)
        {
            SDK_Security security = new SDK_Security(m_strPrinterName);
            string printerSerialNumber = string.Empty;
            // A default DateTime is passed in, so if the call leaves it untouched, the fields show
            // DateTime.MinValue's date and a time of 00:00:00.
            System.DateTime dateTime = new DateTime();
            // Only an empty box is rejected here; whitespace or any other text is handed to
            // DecryptSecureID.
            if (this.txtSecureID.Text != "")
            {
                bool bSucceed;
                try
                {
                    // DecryptSecureID's return value is not checked. Only an exception leads to
                    // the invalid-ID message.
                    bSucceed = security.DecryptSecureID(this.txtSecureID.Text, ref printerSerialNumber, ref dateTime);
                    this.txtPrinterSN.Text = printerSerialNumber;
                    // ToShortDateString follows the current culture, while TimeOfDay.ToString
                    // gives a form such as 14:05:00, with a fraction added when the seconds are
                    // not whole.
                    this.txtDate.Text = dateTime.Date.ToShortDateString();
                    this.txtTime.Text = dateTime.TimeOfDay.ToString();
                }
                catch
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(Resources.strInvalidSecureID,
                                                                Resources.strInvalidSecureIDHDR,
                                                                MessageBoxButtons.OK,
                                                                MessageBoxIcon.Error);
                }
            }
            else
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Resources.strEnterValidSecureID,
                                                            Resources.strNoSecureID,
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same three-way prompt as PromptToSaveBeforeProceeding, but here Cancel keeps the form
        /// open through e.Cancel.
        /// </summary>
        private void Secure_ImagingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (dirty)
            {
                DialogResult res = DevExpress.XtraEditors.XtraMessageBox.Show(Resources.strSaveChangesQuestion,
                                                                                Resources.strSaveChanges,
                                                                                MessageBoxButtons.YesNoCancel,
                                                                                MessageBoxIcon.Question);

                if (res == DialogResult.Yes)
                {
                    // OnSave blocks on the busy dialog, so the form goes on closing only after the
                    // save has finished or failed.
                    OnSave();
                }
                else if (res == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The ribbon button, the panel button and Ctrl+S all route through OnSave.
        /// </summary>
        private void barButtonSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OnSave();
        }

        /// <summary>
        /// Ribbon counterpart of Ctrl+P.
        /// </summary>
        private void barButtonTestSecurityImaging_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TestPrint();
        }

        /// <summary>
        /// Runs Save for OnSave and reports no progress; the worker offers no cancellation.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                Save();
                // Reached only when Save returned without throwing.
                dirty = false;
            }
            catch (Exception ex)
            {
                // An exception is passed back through Result as well as through Error, and
                // RunWorkerCompleted checks both. The dirty flag stays set when the save fails.
                e.Result = ex;
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Error covers exceptions that escape DoWork, and e.Result is only consulted when
            // Error is null.
            Exception error = e.Error != null ? e.Error : e.Result as Exception;
            if (error != null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(error.Message,
                                                            Resources.Error, 
                                                            MessageBoxButtons.OK,
                                                            MessageBoxIcon.Error);
            }

            // The busy dialog is always closed, success or failure, which ends the ShowDialog call
            // in OnSave.
            this.busy.Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            OnSave();
        }

        /// <summary>
        /// Shared by the Click events of both canvases, so any click on either marks the applet
        /// dirty, whether or not it changes the drawing.
        /// </summary>
        private void cardImageControl_Click(object sender, EventArgs e)
        {
            dirty = true;
        }
        #endregion


        /// <summary>
        /// components holds the designer-created components and is disposed only when disposing is
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the three tab pages (front, back, decrypt) and the save panel, and
        /// applies sizes and text from the resource file. It wires every event handler above,
        /// including both CheckedChanged handlers, which programmatic Checked changes also go
        /// through. It also registers the two ribbon buttons with Ids 0 and 1, matching MaxItemId
        /// 2, and sets the Ctrl+Alt+G applet shortcut.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Secure_ImagingApplet));
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageSecurityImagingFront = new DevExpress.XtraTab.XtraTabPage();
            this.groupBox2 = new DevExpress.XtraEditors.GroupControl();
            this.cardImageControlFront = new Garderio.Workbench.CardImageControl();
            this.lblDirectionCardTravels = new DevExpress.XtraEditors.LabelControl();
            this.grpDrawingTools = new DevExpress.XtraEditors.GroupControl();
            this.btnDrawTextFront = new DevExpress.XtraEditors.SimpleButton();
            this.btnDrawLogoFront = new DevExpress.XtraEditors.SimpleButton();
            this.btnDrawSecureIDFront = new DevExpress.XtraEditors.SimpleButton();
            this.chkEnableSecureImagingFront = new DevExpress.XtraEditors.CheckEdit();
            this.lblArrow = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageSecurityImagingBack = new DevExpress.XtraTab.XtraTabPage();
            this.groupBoxSecurityImagingBack = new DevExpress.XtraEditors.GroupControl();
            this.cardImageControlBack = new Garderio.Workbench.CardImageControl();
            this.grpDrawingToolsBack = new DevExpress.XtraEditors.GroupControl();
            this.btnDrawSecureIDBack = new DevExpress.XtraEditors.SimpleButton();
            this.btnDrawTextBack = new DevExpress.XtraEditors.SimpleButton();
            this.btnDrawLogoBack = new DevExpress.XtraEditors.SimpleButton();
            this.chkEnableSecureImagingBack = new DevExpress.XtraEditors.CheckEdit();
            this.lblDirectionCardTravelsBack = new DevExpress.XtraEditors.LabelControl();
            this.lblArrowBack = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageDecryptSecureID = new DevExpress.XtraTab.XtraTabPage();
            this.groupBoxDecryptSecureID = new DevExpress.XtraEditors.GroupControl();
            this.txtTime = new DevExpress.XtraEditors.TextEdit();
            this.txtDate = new DevExpress.XtraEditors.TextEdit();
            this.lblDataTime = new DevExpress.XtraEditors.LabelControl();
            this.txtPrinterSN = new DevExpress.XtraEditors.TextEdit();
            this.lblPrinterSerialNumber = new DevExpress.XtraEditors.LabelControl();
            this.btnDecryptSecureID = new DevExpress.XtraEditors.SimpleButton();
            this.txtSecureID = new DevExpress.XtraEditors.TextEdit();
            this.lblEnterSecureID = new DevExpress.XtraEditors.LabelControl();
            this.barButtonSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonTestSecurityImaging = new DevExpress.XtraBars.BarButtonItem();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPageSecurityImagingFront.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDrawingTools)).BeginInit();
            this.grpDrawingTools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableSecureImagingFront.Properties)).BeginInit();
            this.xtraTabPageSecurityImagingBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSecurityImagingBack)).BeginInit();
            this.groupBoxSecurityImagingBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDrawingToolsBack)).BeginInit();
            this.grpDrawingToolsBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableSecureImagingBack.Properties)).BeginInit();
            this.xtraTabPageDecryptSecureID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDecryptSecureID)).BeginInit();
            this.groupBoxDecryptSecureID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinterSN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSecureID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.xtraTabControl1);
            this.clientPanel.Controls.Add(this.panelControl1);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // ribbon
            // 
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonSave,
            this.barButtonTestSecurityImaging});
            this.ribbon.MaxItemId = 2;
            resources.ApplyResources(this.ribbon, "ribbon");
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPageSecurityImagingFront;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageSecurityImagingFront,
            this.xtraTabPageSecurityImagingBack,
            this.xtraTabPageDecryptSecureID});
            // 
            // xtraTabPageSecurityImagingFront
            // 
            this.xtraTabPageSecurityImagingFront.Controls.Add(this.groupBox2);
            this.xtraTabPageSecurityImagingFront.Controls.Add(this.lblDirectionCardTravels);
            this.xtraTabPageSecurityImagingFront.Controls.Add(this.grpDrawingTools);
            this.xtraTabPageSecurityImagingFront.Controls.Add(this.chkEnableSecureImagingFront);
            this.xtraTabPageSecurityImagingFront.Controls.Add(this.lblArrow);
            this.xtraTabPageSecurityImagingFront.Name = "xtraTabPageSecurityImagingFront";
            resources.ApplyResources(this.xtraTabPageSecurityImagingFront, "xtraTabPageSecurityImagingFront");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cardImageControlFront);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            // 
            // cardImageControlFront
            // 
            this.cardImageControlFront.BackColor = System.Drawing.SystemColors.Window;
            this.cardImageControlFront.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cardImageControlFront.DrawObject = Garderio.Workbench.DrawObject.None;
            this.cardImageControlFront.EditMode = true;
            resources.ApplyResources(this.cardImageControlFront, "cardImageControlFront");
            this.cardImageControlFront.MinimumSize = new System.Drawing.Size(300, 200);
            this.cardImageControlFront.Name = "cardImageControlFront";
            this.cardImageControlFront.Click += new System.EventHandler(this.cardImageControl_Click);
            // 
            // lblDirectionCardTravels
            // 
            this.lblDirectionCardTravels.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblDirectionCardTravels.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblDirectionCardTravels, "lblDirectionCardTravels");
            this.lblDirectionCardTravels.Name = "lblDirectionCardTravels";
            // 
            // grpDrawingTools
            // 
            this.grpDrawingTools.Controls.Add(this.btnDrawTextFront);
            this.grpDrawingTools.Controls.Add(this.btnDrawLogoFront);
            this.grpDrawingTools.Controls.Add(this.btnDrawSecureIDFront);
            resources.ApplyResources(this.grpDrawingTools, "grpDrawingTools");
            this.grpDrawingTools.Name = "grpDrawingTools";
            // 
            // btnDrawTextFront
            // 
            resources.ApplyResources(this.btnDrawTextFront, "btnDrawTextFront");
            this.btnDrawTextFront.Name = "btnDrawTextFront";
            this.btnDrawTextFront.Click += new System.EventHandler(this.btnDrawTextFront_Click);
            // 
            // btnDrawLogoFront
            // 
            resources.ApplyResources(this.btnDrawLogoFront, "btnDrawLogoFront");
            this.btnDrawLogoFront.Name = "btnDrawLogoFront";
            this.btnDrawLogoFront.Click += new System.EventHandler(this.btnDrawLogoFront_Click);
            // 
            // btnDrawSecureIDFront
            // 
            resources.ApplyResources(this.btnDrawSecureIDFront, "btnDrawSecureIDFront");
            this.btnDrawSecureIDFront.Name = "btnDrawSecureIDFront";
            this.btnDrawSecureIDFront.Click += new System.EventHandler(this.btnDrawSecureIDFront_Click);
            // 
            // chkEnableSecureImagingFront
            // 
            resources.ApplyResources(this.chkEnableSecureImagingFront, "chkEnableSecureImagingFront");
            this.chkEnableSecureImagingFront.Name = "chkEnableSecureImagingFront";
            this.chkEnableSecureImagingFront.Properties.AutoWidth = true;
            this.chkEnableSecureImagingFront.Properties.Caption = resources.GetString("chkEnableSecureImagingFront.Properties.Caption");
            this.chkEnableSecureImagingFront.CheckedChanged += new System.EventHandler(this.chkEnableSecureImagingFront_CheckedChanged);
            // 
            // lblArrow
            // 
            this.lblArrow.Appearance.Font = new System.Drawing.Font("Arial", 21.75F);
            this.lblArrow.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblArrow, "lblArrow");
            this.lblArrow.Name = "lblArrow";
            // 
            // xtraTabPageSecurityImagingBack
            // 
            this.xtraTabPageSecurityImagingBack.Controls.Add(this.groupBoxSecurityImagingBack);
            this.xtraTabPageSecurityImagingBack.Controls.Add(this.grpDrawingToolsBack);
            this.xtraTabPageSecurityImagingBack.Controls.Add(this.chkEnableSecureImagingBack);
            this.xtraTabPageSecurityImagingBack.Controls.Add(this.lblDirectionCardTravelsBack);
            this.xtraTabPageSecurityImagingBack.Controls.Add(this.lblArrowBack);
            this.xtraTabPageSecurityImagingBack.Name = "xtraTabPageSecurityImagingBack";
            resources.ApplyResources(this.xtraTabPageSecurityImagingBack, "xtraTabPageSecurityImagingBack");
            // 
            // groupBoxSecurityImagingBack
            // 
            this.groupBoxSecurityImagingBack.Controls.Add(this.cardImageControlBack);
            resources.ApplyResources(this.groupBoxSecurityImagingBack, "groupBoxSecurityImagingBack");
            this.groupBoxSecurityImagingBack.Name = "groupBoxSecurityImagingBack";
            // 
            // cardImageControlBack
            // 
            this.cardImageControlBack.BackColor = System.Drawing.SystemColors.Window;
            this.cardImageControlBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cardImageControlBack.DrawObject = Garderio.Workbench.DrawObject.None;
            this.cardImageControlBack.EditMode = true;
            resources.ApplyResources(this.cardImageControlBack, "cardImageControlBack");
            this.cardImageControlBack.MinimumSize = new System.Drawing.Size(300, 200);
            this.cardImageControlBack.Name = "cardImageControlBack";
            this.cardImageControlBack.Click += new System.EventHandler(this.cardImageControl_Click);
            // 
            // grpDrawingToolsBack
            // 
            this.grpDrawingToolsBack.Controls.Add(this.btnDrawSecureIDBack);
            this.grpDrawingToolsBack.Controls.Add(this.btnDrawTextBack);
            this.grpDrawingToolsBack.Controls.Add(this.btnDrawLogoBack);
            resources.ApplyResources(this.grpDrawingToolsBack, "grpDrawingToolsBack");
            this.grpDrawingToolsBack.Name = "grpDrawingToolsBack";
            // 
            // btnDrawSecureIDBack
            // 
            resources.ApplyResources(this.btnDrawSecureIDBack, "btnDrawSecureIDBack");
            this.btnDrawSecureIDBack.Name = "btnDrawSecureIDBack";
            this.btnDrawSecureIDBack.Click += new System.EventHandler(this.btnDrawSecureIDBack_Click);
            // 
            // btnDrawTextBack
            // 
            resources.ApplyResources(this.btnDrawTextBack, "btnDrawTextBack");
            this.btnDrawTextBack.Name = "btnDrawTextBack";
            this.btnDrawTextBack.Click += new System.EventHandler(this.btnDrawTextBack_Click);
            // 
            // btnDrawLogoBack
            // 
            resources.ApplyResources(this.btnDrawLogoBack, "btnDrawLogoBack");
            this.btnDrawLogoBack.Name = "btnDrawLogoBack";
            this.btnDrawLogoBack.Click += new System.EventHandler(this.btnDrawLogoBack_Click);
            // 
            // chkEnableSecureImagingBack
            // 
            resources.ApplyResources(this.chkEnableSecureImagingBack, "chkEnableSecureImagingBack");
            this.chkEnableSecureImagingBack.Name = "chkEnableSecureImagingBack";
            this.chkEnableSecureImagingBack.Properties.AutoWidth = true;
            this.chkEnableSecureImagingBack.Properties.Caption = resources.GetString("chkEnableSecureImagingBack.Properties.Caption");
            this.chkEnableSecureImagingBack.CheckedChanged += new System.EventHandler(this.chkEnableSecureImagingBack_CheckedChanged);
            this.chkEnableSecureImagingBack.Click += new System.EventHandler(this.chkEnableSecureImagingBack_Click);
            // 
            // lblDirectionCardTravelsBack
            // 
            this.lblDirectionCardTravelsBack.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblDirectionCardTravelsBack.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblDirectionCardTravelsBack, "lblDirectionCardTravelsBack");
            this.lblDirectionCardTravelsBack.Name = "lblDirectionCardTravelsBack";
            // 
            // lblArrowBack
            // 
            this.lblArrowBack.Appearance.Font = new System.Drawing.Font("Arial", 21.75F);
            this.lblArrowBack.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblArrowBack, "lblArrowBack");
            this.lblArrowBack.Name = "lblArrowBack";
            // 
            // xtraTabPageDecryptSecureID
            // 
            this.xtraTabPageDecryptSecureID.Controls.Add(this.groupBoxDecryptSecureID);
            this.xtraTabPageDecryptSecureID.Name = "xtraTabPageDecryptSecureID";
            resources.ApplyResources(this.xtraTabPageDecryptSecureID, "xtraTabPageDecryptSecureID");
            // 
            // groupBoxDecryptSecureID
            // 
            resources.ApplyResources(this.groupBoxDecryptSecureID, "groupBoxDecryptSecureID");
            this.groupBoxDecryptSecureID.Controls.Add(this.txtTime);
            this.groupBoxDecryptSecureID.Controls.Add(this.txtDate);
            this.groupBoxDecryptSecureID.Controls.Add(this.lblDataTime);
            this.groupBoxDecryptSecureID.Controls.Add(this.txtPrinterSN);
            this.groupBoxDecryptSecureID.Controls.Add(this.lblPrinterSerialNumber);
            this.groupBoxDecryptSecureID.Controls.Add(this.btnDecryptSecureID);
            this.groupBoxDecryptSecureID.Controls.Add(this.txtSecureID);
            this.groupBoxDecryptSecureID.Controls.Add(this.lblEnterSecureID);
            this.groupBoxDecryptSecureID.Name = "groupBoxDecryptSecureID";
            // 
            // txtTime
            // 
            resources.ApplyResources(this.txtTime, "txtTime");
            this.txtTime.Name = "txtTime";
            this.txtTime.Properties.ReadOnly = true;
            // 
            // txtDate
            // 
            resources.ApplyResources(this.txtDate, "txtDate");
            this.txtDate.Name = "txtDate";
            this.txtDate.Properties.ReadOnly = true;
            // 
            // lblDataTime
            // 
            resources.ApplyResources(this.lblDataTime, "lblDataTime");
            this.lblDataTime.Name = "lblDataTime";
            // 
            // txtPrinterSN
            // 
            resources.ApplyResources(this.txtPrinterSN, "txtPrinterSN");
            this.txtPrinterSN.Name = "txtPrinterSN";
            this.txtPrinterSN.Properties.ReadOnly = true;
            // 
            // lblPrinterSerialNumber
            // 
            resources.ApplyResources(this.lblPrinterSerialNumber, "lblPrinterSerialNumber");
            this.lblPrinterSerialNumber.Name = "lblPrinterSerialNumber";
            // 
            // btnDecryptSecureID
            // 
            resources.ApplyResources(this.btnDecryptSecureID, "btnDecryptSecureID");
            this.btnDecryptSecureID.Name = "btnDecryptSecureID";
            this.btnDecryptSecureID.Click += new System.EventHandler(this.btnDecryptSecureID_Click);
            // 
            // txtSecureID
            // 
            resources.ApplyResources(this.txtSecureID, "txtSecureID");
            this.txtSecureID.Name = "txtSecureID";
            // 
            // lblEnterSecureID
            // 
            resources.ApplyResources(this.lblEnterSecureID, "lblEnterSecureID");
            this.lblEnterSecureID.Name = "lblEnterSecureID";
            // 
            // barButtonSave
            // 
            resources.ApplyResources(this.barButtonSave, "barButtonSave");
            this.barButtonSave.Glyph = global::Garderio.Workbench.Properties.Resources.Save;
            this.barButtonSave.Id = 0;
            this.barButtonSave.Name = "barButtonSave";
            this.barButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSave_ItemClick);
            // 
            // barButtonTestSecurityImaging
            // 
            resources.ApplyResources(this.barButtonTestSecurityImaging, "barButtonTestSecurityImaging");
            this.barButtonTestSecurityImaging.Glyph = global::Garderio.Workbench.Properties.Resources.Print;
            this.barButtonTestSecurityImaging.Id = 1;
            this.barButtonTestSecurityImaging.Name = "barButtonTestSecurityImaging";
            this.barButtonTestSecurityImaging.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTestSecurityImaging_ItemClick);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnSave);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // Secure_ImagingApplet
            // 
            this.AppletApplicationShortcut = System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt;
            this.AppletIconImage = global::Garderio.Workbench.Properties.Resources.secure_imaging;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Secure_ImagingApplet";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Secure_ImagingForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPageSecurityImagingFront.ResumeLayout(false);
            this.xtraTabPageSecurityImagingFront.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDrawingTools)).EndInit();
            this.grpDrawingTools.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableSecureImagingFront.Properties)).EndInit();
            this.xtraTabPageSecurityImagingBack.ResumeLayout(false);
            this.xtraTabPageSecurityImagingBack.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSecurityImagingBack)).EndInit();
            this.groupBoxSecurityImagingBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDrawingToolsBack)).EndInit();
            this.grpDrawingToolsBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableSecureImagingBack.Properties)).EndInit();
            this.xtraTabPageDecryptSecureID.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDecryptSecureID)).EndInit();
            this.groupBoxDecryptSecureID.ResumeLayout(false);
            this.groupBoxDecryptSecureID.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinterSN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSecureID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
