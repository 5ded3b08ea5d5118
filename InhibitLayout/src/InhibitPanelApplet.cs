/*
 * Lets the user mark regions on the front and back card images with rectangle and logo drawing
 * tools, and turn each side on or off. When the applet is selected, it reads the printer name from
 * the parent form, loads each side's enabled flag and drawn layout, and listens for applet
 * switches. Save writes the enabled flags into an XML configuration file, stores each enabled
 * side's layout as XML, and renders it to a scaled two-level BMP. The shared dirty flag tracks
 * unsaved edits, so closing the form, switching applets or pressing Ctrl+S can ask to save or
 * save.
 */
namespace Garderio.Workbench
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraTab;
    using ELBETO.RibbonApp;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// Ribbon applet hosted by a SuiteRibbonForm. The parent form drives it through
    /// AppletSelectionNotification, AppletKeyUp and the BeforeAppletSelected event.
    /// </summary>
    public class InhibitPanelApplet : RibbonAppletForm
    {
        private DevExpress.XtraBars.BarButtonItem barButtonSave;
        /// <summary>
        /// Set by the drawing buttons, card clicks and the front checkbox. Cleared by Save and
        /// after loading on selection. While it is set, closing or leaving the applet shows a
        /// Yes/No/Cancel save prompt.
        /// </summary>
        private bool dirty;
        /// <summary>
        /// Read from the parent form's Globals on selection. With each '/' turned into '_', it
        /// becomes part of every layout, image and default config file name, and it is passed to
        /// SDK_Security.
        /// </summary>
        private string m_strPrinterName;
        private IContainer components;
        private LabelControl label1;
        private LabelControl label2;
        private GroupControl gbBackside;
        private GroupControl groupBox2;
        private LabelControl lblDirectionCardTravels;
        private LabelControl lblArrow;
        private PanelControl panelControl1;
        private SimpleButton btnSave;
        private XtraTabControl tabInihibit;
        private XtraTabPage tpInhibitFront;
        private CheckEdit chkEnableFront;
        private GroupControl grpDrawingToolsFront;
        private SimpleButton btnDrawLogoFront;
        private SimpleButton btnDrawRectFront;
        private CardImageControl cardControlFront;
        private XtraTabPage tpInhibitBack;
        private CheckEdit chkEnableBack;
        private GroupControl grpDrawingToolsBack;
        private SimpleButton btnDrawBackLogo;
        private SimpleButton btnDrawRectBack;
        private CardImageControl cardControlBack;

        public InhibitPanelApplet()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Draws the chosen side into a bitmap the size of the card control, stretches it onto a
        /// white canvas three times the printer's printable area, reduces that to 1 bit per pixel
        /// and saves it as BMP. The side is matched after ToUpper, so "Front" and "FRONT" both pick
        /// the front, and any other text picks the back.
        /// </summary>
        protected void CaptureControlImage(string filename, string side)
        {
            Size size = this.cardControlFront.Size;
            Bitmap controlImage = new Bitmap(size.Width, size.Height);
            Graphics g = Graphics.FromImage(controlImage);
            if (side.ToUpper() == "FRONT")
            {
                this.cardControlFront.DrawPrintImage(ref g);
            }
            else
            {
                this.cardControlBack.DrawPrintImage(ref g);
            }
            int printWidth;
            int printHeight;
            PrintDocument document = new PrintDocument();
            document.PrinterSettings = new PrinterSettings();
            document.PrinterSettings.PrinterName = this.m_strPrinterName;
            RectangleF printableArea = document.DefaultPageSettings.PrintableArea;
            // Mono reports an empty printable area: the page bounds stand in for it there.
            if (printableArea.IsEmpty) printableArea = document.DefaultPageSettings.Bounds;
            // The canvas is always landscape. For example, a printable area 212.5 wide and 337.5
            // tall gives printWidth (int)(1012.5 + 0.5) = 1013 and printHeight (int)(637.5 + 0.5)
            // = 638, so the + 0.5 rounds to nearest.
            if (printableArea.Height > printableArea.Width)
            {
                printWidth = (int)(printableArea.Height * 3f + 0.5);
                printHeight = (int)(printableArea.Width * 3f + 0.5);
            }
            else
            {
                printWidth = (int)(printableArea.Width * 3f + 0.5);
                printHeight = (int)(printableArea.Height * 3f + 0.5);
            }
            Bitmap printImage = new Bitmap(printWidth, printHeight);
            Graphics graphics = Graphics.FromImage(printImage);
            graphics.Clear(Color.White);
            // The three points are the upper-left, upper-right and lower-left corners, so
            // DrawImage stretches the control image over the whole canvas with no rotation.
            PointF[] destPoints = new PointF[] { new PointF(0f, 0f), new PointF(printWidth, 0f), new PointF(0f, printHeight) };
            graphics.DrawImage(controlImage, destPoints);
            graphics.Dispose();
            g.Dispose();
            controlImage.Dispose();
            document.Dispose();
            // The full-colour canvas is kept in page so it can be disposed once printImage points
            // to the converted 1bpp copy.
            Bitmap page = printImage;
            printImage = this.ConvertTo1bbIndexed(printImage);
            page.Dispose();
            // GDI+ takes the name as it is (MONO_IOMAP maps only the runtime's own file calls).
            printImage.Save(filename.Replace('\\', Path.DirectorySeparatorChar), System.Drawing.Imaging.ImageFormat.Bmp);
            printImage.Dispose();
        }

        /// <summary>
        /// Builds a 1bpp bitmap of the same size and sets a bit for each source pixel brighter than
        /// 0.75, through LockBits and SetIndexedPixel. Pixels at or below the threshold are left as
        /// the new bitmap holds them.
        /// </summary>
        private Bitmap ConvertTo1bbIndexed(Bitmap image)
        {
            Bitmap bitmap = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            System.Drawing.Imaging.BitmapData bmd = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    // GetBrightness is the HSL lightness, (max + min) / 2 of the channels. Light
                    // gray (200,200,200) gives about 0.78 and is set. Pure red (255,0,0) gives 0.5
                    // and is not.
                    if (image.GetPixel(x, y).GetBrightness() > 0.75f)
                    {
                        this.SetIndexedPixel(x, y, bmd, true);
                    }
                }
            }
            // The locked bits must be released before the bitmap is returned and saved, or Save on
            // it would fail.
            bitmap.UnlockBits(bmd);
            return bitmap;
        }

        private void chkEnableBack_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the front handler, this only updates the controls and leaves the dirty flag
            // as it is.
            this.EnableBackUI(this.chkEnableBack.Checked);
        }

        private void chkEnableFront_CheckedChanged(object sender, EventArgs e)
        {
            this.EnableFrontUI(this.chkEnableFront.Checked);
            // The flag is also set when LoadConfiguration changes Checked in code, which is why
            // selection clears it after loading.
            this.dirty = true;
        }

        /// <summary>
        /// A disabled side greys out its drawing tools and card and paints the card gray. Enabling
        /// restores a white card.
        /// </summary>
        private void EnableBackUI(bool bEnable)
        {
            if (bEnable)
            {
                this.grpDrawingToolsBack.Enabled = true;
                this.cardControlBack.Enabled = true;
                this.cardControlBack.BackColor = Color.White;
            }
            else
            {
                this.grpDrawingToolsBack.Enabled = false;
                this.cardControlBack.Enabled = false;
                this.cardControlBack.BackColor = Color.Gray;
            }
        }

        private void EnableFrontUI(bool bEnable)
        {
            if (bEnable)
            {
                this.grpDrawingToolsFront.Enabled = true;
                this.cardControlFront.Enabled = true;
                this.cardControlFront.BackColor = Color.White;
            }
            else
            {
                this.grpDrawingToolsFront.Enabled = false;
                this.cardControlFront.Enabled = false;
                this.cardControlFront.BackColor = Color.Gray;
            }
        }

        /// <summary>
        /// Yes saves and lets the form close. Cancel keeps it open. No closes it and discards the
        /// edits.
        /// </summary>
        private void InhibitLayoutForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.dirty)
            {
                DialogResult result = XtraMessageBox.Show(Garderio.Workbench.Properties.Resources.strSaveChangesQuestion, Garderio.Workbench.Properties.Resources.strSaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    this.Save();
                }
                else if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Builds the ribbon Save item, the Save button and one tab per side, each with an enable
        /// checkbox, two drawing buttons and a card control. Captions and layout come from the
        /// resource file. Both card controls share cardControl_Click, and Ctrl+Alt+H is the applet
        /// shortcut.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(InhibitPanelApplet));
            this.barButtonSave = new DevExpress.XtraBars.BarButtonItem();
            this.panelControl1 = new PanelControl();
            this.btnSave = new SimpleButton();
            this.tabInihibit = new XtraTabControl();
            this.tpInhibitFront = new XtraTabPage();
            this.chkEnableFront = new CheckEdit();
            this.grpDrawingToolsFront = new GroupControl();
            this.btnDrawLogoFront = new SimpleButton();
            this.btnDrawRectFront = new SimpleButton();
            this.groupBox2 = new GroupControl();
            this.cardControlFront = new CardImageControl();
            this.lblDirectionCardTravels = new LabelControl();
            this.lblArrow = new LabelControl();
            this.tpInhibitBack = new XtraTabPage();
            this.chkEnableBack = new CheckEdit();
            this.grpDrawingToolsBack = new GroupControl();
            this.btnDrawBackLogo = new SimpleButton();
            this.btnDrawRectBack = new SimpleButton();
            this.gbBackside = new GroupControl();
            this.cardControlBack = new CardImageControl();
            this.label1 = new LabelControl();
            this.label2 = new LabelControl();
            this.clientPanel.BeginInit();
            this.clientPanel.SuspendLayout();
            this.ribbon.BeginInit();
            this.panelControl1.BeginInit();
            this.panelControl1.SuspendLayout();
            this.tabInihibit.BeginInit();
            this.tabInihibit.SuspendLayout();
            this.tpInhibitFront.SuspendLayout();
            this.chkEnableFront.Properties.BeginInit();
            this.grpDrawingToolsFront.BeginInit();
            this.grpDrawingToolsFront.SuspendLayout();
            this.groupBox2.BeginInit();
            this.groupBox2.SuspendLayout();
            this.tpInhibitBack.SuspendLayout();
            this.chkEnableBack.Properties.BeginInit();
            this.grpDrawingToolsBack.BeginInit();
            this.grpDrawingToolsBack.SuspendLayout();
            this.gbBackside.BeginInit();
            this.gbBackside.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.clientPanel.Controls.Add(this.tabInihibit);
            this.clientPanel.Controls.Add(this.panelControl1);
            manager.ApplyResources(this.clientPanel, "clientPanel");
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] { this.barButtonSave });
            this.ribbon.MaxItemId = 1;
            manager.ApplyResources(this.ribbon, "ribbon");
            manager.ApplyResources(this.barButtonSave, "barButtonSave");
            this.barButtonSave.Glyph = Garderio.Workbench.Properties.Resources.Save;
            this.barButtonSave.Id = 0;
            this.barButtonSave.Name = "barButtonSave";
            this.barButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSave_ItemClick);
            this.panelControl1.Controls.Add(this.btnSave);
            manager.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            manager.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            manager.ApplyResources(this.tabInihibit, "tabInihibit");
            this.tabInihibit.Name = "tabInihibit";
            this.tabInihibit.SelectedTabPage = this.tpInhibitFront;
            this.tabInihibit.TabPages.AddRange(new XtraTabPage[] { this.tpInhibitFront, this.tpInhibitBack });
            this.tpInhibitFront.Controls.Add(this.chkEnableFront);
            this.tpInhibitFront.Controls.Add(this.grpDrawingToolsFront);
            this.tpInhibitFront.Controls.Add(this.groupBox2);
            this.tpInhibitFront.Controls.Add(this.lblDirectionCardTravels);
            this.tpInhibitFront.Controls.Add(this.lblArrow);
            this.tpInhibitFront.Name = "tpInhibitFront";
            manager.ApplyResources(this.tpInhibitFront, "tpInhibitFront");
            manager.ApplyResources(this.chkEnableFront, "chkEnableFront");
            this.chkEnableFront.Name = "chkEnableFront";
            this.chkEnableFront.Properties.AutoWidth = true;
            this.chkEnableFront.Properties.Caption = manager.GetString("chkEnableFront.Properties.Caption");
            this.chkEnableFront.CheckedChanged += new EventHandler(this.chkEnableFront_CheckedChanged);
            this.grpDrawingToolsFront.Controls.Add(this.btnDrawLogoFront);
            this.grpDrawingToolsFront.Controls.Add(this.btnDrawRectFront);
            manager.ApplyResources(this.grpDrawingToolsFront, "grpDrawingToolsFront");
            this.grpDrawingToolsFront.Name = "grpDrawingToolsFront";
            manager.ApplyResources(this.btnDrawLogoFront, "btnDrawLogoFront");
            this.btnDrawLogoFront.Name = "btnDrawLogoFront";
            this.btnDrawLogoFront.Click += new EventHandler(this.btnDrawLogoFront_Click);
            manager.ApplyResources(this.btnDrawRectFront, "btnDrawRectFront");
            this.btnDrawRectFront.Name = "btnDrawRectFront";
            this.btnDrawRectFront.Click += new EventHandler(this.btnDrawRect_Click);
            this.groupBox2.Controls.Add(this.cardControlFront);
            manager.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.cardControlFront.BackColor = SystemColors.Window;
            this.cardControlFront.BorderStyle = BorderStyle.FixedSingle;
            this.cardControlFront.DrawObject = DrawObject.Nothing;
            this.cardControlFront.EditMode = true;
            manager.ApplyResources(this.cardControlFront, "cardControlFront");
            this.cardControlFront.MinimumSize = new Size(300, 200);
            this.cardControlFront.Name = "cardControlFront";
            this.cardControlFront.Click += new EventHandler(this.cardControl_Click);
            this.lblDirectionCardTravels.Appearance.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            this.lblDirectionCardTravels.Appearance.Options.UseFont = true;
            manager.ApplyResources(this.lblDirectionCardTravels, "lblDirectionCardTravels");
            this.lblDirectionCardTravels.Name = "lblDirectionCardTravels";
            this.lblArrow.Appearance.Font = new Font("Arial", 21.75f);
            this.lblArrow.Appearance.Options.UseFont = true;
            manager.ApplyResources(this.lblArrow, "lblArrow");
            this.lblArrow.Name = "lblArrow";
            this.tpInhibitBack.Controls.Add(this.chkEnableBack);
            this.tpInhibitBack.Controls.Add(this.grpDrawingToolsBack);
            this.tpInhibitBack.Controls.Add(this.gbBackside);
            this.tpInhibitBack.Controls.Add(this.label1);
            this.tpInhibitBack.Controls.Add(this.label2);
            this.tpInhibitBack.Name = "tpInhibitBack";
            manager.ApplyResources(this.tpInhibitBack, "tpInhibitBack");
            manager.ApplyResources(this.chkEnableBack, "chkEnableBack");
            this.chkEnableBack.Name = "chkEnableBack";
            this.chkEnableBack.Properties.AutoWidth = true;
            this.chkEnableBack.Properties.Caption = manager.GetString("chkEnableBack.Properties.Caption");
            this.chkEnableBack.CheckedChanged += new EventHandler(this.chkEnableBack_CheckedChanged);
            this.grpDrawingToolsBack.Controls.Add(this.btnDrawBackLogo);
            this.grpDrawingToolsBack.Controls.Add(this.btnDrawRectBack);
            manager.ApplyResources(this.grpDrawingToolsBack, "grpDrawingToolsBack");
            this.grpDrawingToolsBack.Name = "grpDrawingToolsBack";
            manager.ApplyResources(this.btnDrawBackLogo, "btnDrawBackLogo");
            this.btnDrawBackLogo.Name = "btnDrawBackLogo";
            this.btnDrawBackLogo.Click += new EventHandler(this.btnDrawBackLogo_Click);
            manager.ApplyResources(this.btnDrawRectBack, "btnDrawRectBack");
            this.btnDrawRectBack.Name = "btnDrawRectBack";
            this.btnDrawRectBack.Click += new EventHandler(this.btnRectBack_Click);
            this.gbBackside.Controls.Add(this.cardControlBack);
            manager.ApplyResources(this.gbBackside, "gbBackside");
            this.gbBackside.Name = "gbBackside";
            this.cardControlBack.BackColor = SystemColors.Window;
            this.cardControlBack.BorderStyle = BorderStyle.FixedSingle;
            this.cardControlBack.DrawObject = DrawObject.Nothing;
            this.cardControlBack.EditMode = true;
            manager.ApplyResources(this.cardControlBack, "cardControlBack");
            this.cardControlBack.MinimumSize = new Size(300, 200);
            this.cardControlBack.Name = "cardControlBack";
            this.cardControlBack.Click += new EventHandler(this.cardControl_Click);
            this.label1.Appearance.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            this.label1.Appearance.Options.UseFont = true;
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label2.Appearance.Font = new Font("Arial", 21.75f);
            this.label2.Appearance.Options.UseFont = true;
            manager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            base.AppletApplicationShortcut = Keys.H | Keys.Control | Keys.Alt;
            base.AppletIconImage = Garderio.Workbench.Properties.Resources.InhibitPanel;
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Name = "InhibitPanelApplet";
            base.FormClosing += new FormClosingEventHandler(this.InhibitLayoutForm_FormClosing);
            this.clientPanel.EndInit();
            this.clientPanel.ResumeLayout(false);
            this.ribbon.EndInit();
            this.panelControl1.EndInit();
            this.panelControl1.ResumeLayout(false);
            this.tabInihibit.EndInit();
            this.tabInihibit.ResumeLayout(false);
            this.tpInhibitFront.ResumeLayout(false);
            this.tpInhibitFront.PerformLayout();
            this.chkEnableFront.Properties.EndInit();
            this.grpDrawingToolsFront.EndInit();
            this.grpDrawingToolsFront.ResumeLayout(false);
            this.groupBox2.EndInit();
            this.groupBox2.ResumeLayout(false);
            this.tpInhibitBack.ResumeLayout(false);
            this.tpInhibitBack.PerformLayout();
            this.chkEnableBack.Properties.EndInit();
            this.grpDrawingToolsBack.EndInit();
            this.grpDrawingToolsBack.ResumeLayout(false);
            this.gbBackside.EndInit();
            this.gbBackside.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Loads each side's layout file and Enabled flag when the printer's config file exists. If
        /// there is no config file path, or the file is missing, the checkboxes and cards keep
        /// their current state.
        /// </summary>
        protected void LoadConfiguration()
        {
            string frontLayoutFile = string.Format("{0}Data\\{1}_Front_I_Image.xml", AppDomain.CurrentDomain.BaseDirectory, this.m_strPrinterName.Replace("/", "_"));
            // A printer name can contain '/', which would otherwise split the file name into
            // subdirectories, so every '/' in the printer name is replaced with '_'.
            string backLayoutFile = string.Format("{0}Data\\{1}_Back_I_Image.xml", AppDomain.CurrentDomain.BaseDirectory, this.m_strPrinterName.Replace("/", "_"));
            // The config file path comes from SDK_Security for this printer. A path to a file that
            // does not exist is treated like no path at all.
            Garderio.Workbench.Printer.SDK_Security security = new Garderio.Workbench.Printer.SDK_Security(this.m_strPrinterName);
            string configFile = security.ConfigFile;
            if ((configFile != null) && (configFile != ""))
            {
                FileInfo info = new FileInfo(configFile);
                if (!info.Exists)
                {
                    configFile = null;
                }
            }
            if ((configFile != null) && (configFile != ""))
            {
                try
                {
                    XPathNodeIterator iterator;
                    XPathDocument document;
                    // DTDs are skipped and the resolver is null, so no external resources are
                    // fetched while reading.
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Ignore;
                    settings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(configFile, settings))
                    {
                        document = new XPathDocument(reader);
                    }
                    XPathNavigator navigator = document.CreateNavigator();
                    string xpath = "/Configurations/Configuration[@ModuleName='Inhibit Front']";
                    iterator = navigator.Select(xpath);
                    // MoveNext places Current on the first matching Configuration element. Only
                    // that element's attributes are read, even if more than one matches.
                    iterator.MoveNext();
                    if (iterator.Count > 0)
                    {
                        try
                        {
                            bool enable = false;
                            // The layout is deserialized before the flag is read, so a side with a
                            // config entry but no readable layout file ends in the catch below.
                            this.serializeFront(frontLayoutFile, true);
                            // The comparison is exact: "true" or "TRUE" leave the side disabled.
                            if (iterator.Current.GetAttribute("Enabled", iterator.Current.NamespaceURI) == "True")
                            {
                                enable = true;
                            }
                            this.chkEnableFront.Checked = enable;
                            this.EnableFrontUI(enable);
                        }
                        catch (Exception exception)
                        {
                            Console.WriteLine("Error in control:{0}", exception.ToString());
                            // Returning here skips the back side entirely, so its checkbox and
                            // card keep whatever state they had.
                            return;
                        }
                    }
                    xpath = "/Configurations/Configuration[@ModuleName='Inhibit Back']";
                    iterator = navigator.Select(xpath);
                    iterator.MoveNext();
                    if (iterator.Count > 0)
                    {
                        try
                        {
                            bool enable = false;
                            this.serializeBack(backLayoutFile, true);
                            if (iterator.Current.GetAttribute("Enabled", iterator.Current.NamespaceURI) == "True")
                            {
                                enable = true;
                            }
                            this.chkEnableBack.Checked = enable;
                            this.EnableBackUI(enable);
                        }
                        catch (Exception exception)
                        {
                            Console.WriteLine("Error in control:{0}", exception.ToString());
                            return;
                        }
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine("Error in LoadConfiguration: {0}", exception.ToString());
                    // Reached on failures outside the two inner blocks, such as an unreadable
                    // config file. Both sides are then shown disabled.
                    this.EnableFrontUI(false);
                    this.EnableBackUI(false);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The one flag switches between reading the back card's layout from filename and writing
        /// it there.
        /// </summary>
        private void serializeBack(string filename, bool deserialize)
        {
            if (deserialize)
            {
                this.cardControlBack.Deserialize(filename);
            }
            else
            {
                this.cardControlBack.Serialize(filename);
            }
        }

        private void serializeFront(string filename, bool deserialize)
        {
            if (deserialize)
            {
                this.cardControlFront.Deserialize(filename);
            }
            else
            {
                this.cardControlFront.Serialize(filename);
            }
        }

        /// <summary>
        /// Sets or clears one pixel in 1bpp data, where each byte holds eight pixels and the
        /// leftmost is the high bit. For x = 10, y = 2 and Stride 4: index = 8 + 1 = 9 and mask =
        /// 0x80 &gt;&gt; 2 = 0x20.
        /// </summary>
        private void SetIndexedPixel(int x, int y, System.Drawing.Imaging.BitmapData bmd, bool pixel)
        {
            unsafe
            {
                byte* scan0 = (byte*)bmd.Scan0.ToPointer();
                int index = (y * bmd.Stride) + (x >> 3);
                byte mask = (byte)(0x80 >> (x & 7));
                if (pixel)
                {
                    scan0[index] = (byte)(scan0[index] | mask);
                }
                else
                {
                    scan0[index] = (byte)(scan0[index] & (mask ^ 0xff));
                }
            }
        }

        /// <summary>
        /// Loads the config XML, or creates it with an empty Configurations root when the file or
        /// its directory is missing. It then replaces the first "Inhibit Front" and "Inhibit Back"
        /// entries or appends them, and saves. Other Configuration entries are kept.
        /// </summary>
        private void writeConfigFile(string filename)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                document.Load(filename);
            }
            catch (DirectoryNotFoundException)
            {
                Directory.CreateDirectory(new FileInfo(filename).DirectoryName);
                using (XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    writer.WriteStartElement("Configurations");
                    // Close ends the still-open Configurations element, leaving a file with just
                    // the declaration and an empty root.
                    writer.Close();
                }
                document.Load(filename);
            }
            catch (FileNotFoundException)
            {
                using (XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    writer.WriteStartElement("Configurations");
                    writer.Close();
                }
                document.Load(filename);
            }
            // These are the exact strings LoadConfiguration compares against.
            const string enableVal = "True";
            const string disableVal = "False";
            XmlElement frontNode = document.CreateElement("Configuration");
            frontNode.SetAttribute("ModuleName", "Inhibit Front");
            if (this.chkEnableFront.Checked)
            {
                frontNode.SetAttribute("Enabled", enableVal);
            }
            else
            {
                frontNode.SetAttribute("Enabled", disableVal);
            }
            XmlElement backNode = document.CreateElement("Configuration");
            backNode.SetAttribute("ModuleName", "Inhibit Back");
            if (this.chkEnableBack.Checked)
            {
                backNode.SetAttribute("Enabled", enableVal);
            }
            else
            {
                backNode.SetAttribute("Enabled", disableVal);
            }
            string xpath = "/Configurations" + "/Configuration[@ModuleName='Inhibit Front']";
            XmlNode oldFrontNode = document.SelectSingleNode(xpath);
            XmlNode rootNode = document.SelectSingleNode("/Configurations");
            if (oldFrontNode != null)
            {
                // ReplaceChild drops any child nodes or extra attributes the old element had,
                // since the new element carries only ModuleName and Enabled.
                rootNode.ReplaceChild(frontNode, oldFrontNode);
            }
            else
            {
                rootNode.AppendChild(frontNode);
            }
            xpath = "/Configurations" + "/Configuration[@ModuleName='Inhibit Back']";
            XmlNode oldBackNode = document.SelectSingleNode(xpath);
            rootNode = document.SelectSingleNode("/Configurations");
            if (oldBackNode != null)
            {
                rootNode.ReplaceChild(backNode, oldBackNode);
            }
            else
            {
                rootNode.AppendChild(backNode);
            }
            document.Save(filename);
        }

        public override string AssemblyName
        {
            get
            {
                // In the designer, fixed values are returned instead of reflecting on the running
                // assembly.
                if (!base.DesignMode)
                {
                    return Assembly.GetExecutingAssembly().GetName().Name;
                }
                return string.Empty;
            }
        }

        public override Version AppletVersion
        {
            get
            {
                if (!base.DesignMode)
                {
                    return Assembly.GetExecutingAssembly().GetName().Version;
                }
                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Selecting the applet reloads its state from disk and subscribes to the parent's
        /// BeforeAppletSelected event. Deselecting unsubscribes. Removal with a new delegate works
        /// because delegates compare equal by target and method.
        /// </summary>
        public override void AppletSelectionNotification(bool selected)
        {
            if (selected)
            {
                if (base.AppletParentForm.Globals.ContainsKey("PrinterName"))
                {
                    // If the key is absent, the printer name from an earlier selection stays in
                    // use.
                    this.m_strPrinterName = base.AppletParentForm.Globals["PrinterName"].ToString();
                }
                this.LoadConfiguration();
                this.EnableFrontUI(this.chkEnableFront.Checked);
                this.EnableBackUI(this.chkEnableBack.Checked);
                // Loading sets the checkboxes, which is no change made by the user.
                this.dirty = false;
                base.AppletParentForm.BeforeAppletSelected += new SuiteRibbonForm.BeforeAppletSelectedEventHandler(this.AppletParentForm_BeforeAppletSelected);
            }
            else
            {
                base.AppletParentForm.BeforeAppletSelected -= new SuiteRibbonForm.BeforeAppletSelectedEventHandler(this.AppletParentForm_BeforeAppletSelected);
            }
        }

        /// <summary>
        /// Acts only when another applet is being chosen while this one is current. The switch is
        /// cancelled when the user picks Cancel in the save prompt.
        /// </summary>
        private void AppletParentForm_BeforeAppletSelected(object sender, SuiteRibbonForm.BeforeAppletSelectedEventArgs e)
        {
            if (e.Applet != this)
            {
                if (base.AppletParentForm.CurrentApplet == this)
                {
                    if (!this.PromptToSaveBeforeProceeding())
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only for Cancel. Yes saves first, and No proceeds and leaves dirty set.
        /// </summary>
        private bool PromptToSaveBeforeProceeding()
        {
            bool proceed = true;
            if (this.dirty)
            {
                DialogResult result = XtraMessageBox.Show(Garderio.Workbench.Properties.Resources.strSaveChangesQuestion, Garderio.Workbench.Properties.Resources.strSaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    this.Save();
                }
                else if (result == DialogResult.Cancel)
                {
                    proceed = false;
                }
            }
            return proceed;
        }

        public override void AppletClose()
        {
            base.AppletClose();
        }

        /// <summary>
        /// Puts the front card into rectangle drawing mode and counts that as an edit.
        /// </summary>
        private void btnDrawRect_Click(object sender, EventArgs e)
        {
            this.dirty = true;
            this.cardControlFront.DrawObject = DrawObject.Rectangle;
        }

        /// <summary>
        /// Writes the enabled flags first, into the SDK_Security config file or a default
        /// Data\&lt;printer&gt;_Config.xml whose path is then stored back. For each enabled side,
        /// it stores the layout XML at the path LoadConfiguration reads and renders the BMP. A
        /// disabled side has its image path set to empty.
        /// </summary>
        private void Save()
        {
            string layoutFile;
            Garderio.Workbench.Printer.SDK_Security security = new Garderio.Workbench.Printer.SDK_Security(this.m_strPrinterName);
            string configFile = security.ConfigFile;
            if ((configFile != null) && (configFile != ""))
            {
                this.writeConfigFile(configFile);
            }
            else
            {
                string defaultConfigFile = string.Format("{0}Data\\{1}_Config.xml", AppDomain.CurrentDomain.BaseDirectory, this.m_strPrinterName.Replace("/", "_"));
                this.writeConfigFile(defaultConfigFile);
                security.ConfigFile = defaultConfigFile;
            }
            if (this.chkEnableFront.Checked)
            {
                string inhibitFileFront = security.InhibitFileFront;
                layoutFile = string.Format("{0}Data\\{1}_Front_I_Image.xml", AppDomain.CurrentDomain.BaseDirectory, this.m_strPrinterName.Replace("/", "_"));
                // An image path already stored in SDK_Security is reused. Otherwise a default BMP
                // path under Data is generated, written and recorded.
                if ((inhibitFileFront != null) && (inhibitFileFront != ""))
                {
                    this.serializeFront(layoutFile, false);
                    this.CaptureControlImage(inhibitFileFront, "Front");
                }
                else
                {
                    string filename = string.Format("{0}Data\\{1}_Front_I_Image.bmp", AppDomain.CurrentDomain.BaseDirectory, this.m_strPrinterName.Replace("/", "_"));
                    this.serializeFront(layoutFile, false);
                    this.CaptureControlImage(filename, "Front");
                    security.InhibitFileFront = filename;
                }
            }
            else
            {
                security.InhibitFileFront = string.Empty;
            }
            if (this.chkEnableBack.Checked)
            {
                string inhibitFileBack = security.InhibitFileBack;
                layoutFile = string.Format("{0}Data\\{1}_Back_I_Image.xml", AppDomain.CurrentDomain.BaseDirectory, this.m_strPrinterName.Replace("/", "_"));
                if ((inhibitFileBack != null) && (inhibitFileBack != ""))
                {
                    this.serializeBack(layoutFile, false);
                    this.CaptureControlImage(inhibitFileBack, "Back");
                }
                else
                {
                    string filename = string.Format("{0}Data\\{1}_Back_I_Image.bmp", AppDomain.CurrentDomain.BaseDirectory, this.m_strPrinterName.Replace("/", "_"));
                    this.serializeBack(layoutFile, false);
                    // The lower-case "back" still selects the back card, since CaptureControlImage
                    // treats any side other than FRONT as back.
                    this.CaptureControlImage(filename, "back");
                    security.InhibitFileBack = filename;
                }
            }
            else
            {
                security.InhibitFileBack = string.Empty;
            }
            // Cleared only after both sides finish. An exception earlier leaves the flag set, so
            // the save prompt still appears.
            this.dirty = false;
        }

        private void btnDrawBackLogo_Click(object sender, EventArgs e)
        {
            this.dirty = true;
            this.cardControlBack.DrawObject = DrawObject.Logo;
        }

        private void btnDrawLogoFront_Click(object sender, EventArgs e)
        {
            this.dirty = true;
            this.cardControlFront.DrawObject = DrawObject.Logo;
        }

        private void btnRectBack_Click(object sender, EventArgs e)
        {
            this.cardControlBack.DrawObject = DrawObject.Rectangle;
            this.dirty = true;
        }

        private void barButtonSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Save();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            this.Save();
        }

        /// <summary>
        /// Any click on either card is counted as an edit, whether or not it changes the drawing.
        /// </summary>
        private void cardControl_Click(object sender, EventArgs e)
        {
            this.dirty = true;
        }

        /// <summary>
        /// Handles Ctrl+S by saving and returning true. Any other key returns false so the parent
        /// form can handle it.
        /// </summary>
        public override bool AppletKeyUp(KeyEventArgs e)
        {
            bool handled = false;
            // The mask test also accepts Ctrl combined with Shift or Alt, so Ctrl+Shift+S saves as
            // well.
            if ((e.Modifiers & Keys.Control) != Keys.None)
            {
                switch (e.KeyCode)
                {
                    case Keys.S:
                        this.Save();
                        handled = true;
                        break;
                }
                return handled;
            }
            return handled;
        }
    }
}
