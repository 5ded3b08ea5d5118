/*
 * Lets the user choose a printer job file and read it into memory. It then tries each
 * GarderioPrinterPlatformType through a PRNConvert until one yields pages, and shows those pages
 * one at a time with Next/Previous paging. The current page can be saved as a JPEG. m_pages and
 * m_pageNumber are shared by the paging, display and save handlers, which all index
 * m_pages[m_pageNumber]. ProcessPRN must therefore have filled m_pages before any of them runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

using DevExpress.XtraBars;
using DevExpress.Utils;
using DevExpress.XtraEditors;

using ELBETO.RibbonApp;
using Garderio.Workbench.Controls;
using Garderio.Workbench.Properties;
using Garderio.PRNUtilities;
using Garderio.Common.PrinterJobDataParser;


namespace Garderio.Workbench
{
	public class PRNViewerApplet : RibbonAppletForm
	{
		private DorbeNex.DorbeNex dorbeNex1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.SimpleButton btnLoad;
		private DevExpress.XtraEditors.LabelControl lblImageSize;
		private DevExpress.XtraEditors.LabelControl lblPrinterType;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.SimpleButton btnSaveAsJpg;
		private DevExpress.XtraEditors.LabelControl lblPageNumber;
		private DevExpress.XtraEditors.LabelControl lblRibbonType;
        
        string m_strFileName;
		/// <summary>
		/// Created anew by each ProcessPRN. After the platform loop, its PrinterPlatform holds the
		/// platform whose result was kept, which ShowCardImage then shows as the printer model.
		/// </summary>
		PRNConvert m_prnConverter;
		byte[] m_fileData;
		/// <summary>
		/// Zero-based index into m_pages. Labels and the window title show it plus one.
		/// </summary>
		private byte m_pageNumber;
		private ArrayList m_pages;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PRNViewerApplet));
            this.dorbeNex1 = new DorbeNex.DorbeNex();
            this.btnLoad = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblRibbonType = new DevExpress.XtraEditors.LabelControl();
            this.lblPageNumber = new DevExpress.XtraEditors.LabelControl();
            this.btnSaveAsJpg = new DevExpress.XtraEditors.SimpleButton();
            this.lblPrinterType = new DevExpress.XtraEditors.LabelControl();
            this.lblImageSize = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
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
            this.clientPanel.Controls.Add(this.dorbeNex1);
            this.clientPanel.Controls.Add(this.panelControl1);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // ribbon
            // 
            resources.ApplyResources(this.ribbon, "ribbon");
            // 
            // dorbeNex1
            // 
            this.dorbeNex1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dorbeNex1.CardImage = null;
            resources.ApplyResources(this.dorbeNex1, "dorbeNex1");
            this.dorbeNex1.Name = "dorbeNex1";
            this.dorbeNex1.NextButtonEnabled = false;
            this.dorbeNex1.NextButtonVisible = true;
            this.dorbeNex1.PreviousButtonEnabled = false;
            this.dorbeNex1.PreviousButtonVisible = true;
            this.dorbeNex1.PrinterModel = "";
            this.dorbeNex1.RotateButtonEnabled = true;
            this.dorbeNex1.RotateButtonVisible = true;
            this.dorbeNex1.WatermarkEnabled = false;
            this.dorbeNex1.WatermarkText = "";
            this.dorbeNex1.ZoomInButtonEnabled = true;
            this.dorbeNex1.ZoomInButtonVisible = true;
            this.dorbeNex1.ZoomNoneButtonEnabled = true;
            this.dorbeNex1.ZoomNoneButtonVisible = true;
            this.dorbeNex1.ZoomOutButtonEnabled = true;
            this.dorbeNex1.ZoomOutButtonVisible = true;
            this.dorbeNex1.Load += new System.EventHandler(this.dorbeNex1_Load);
            this.dorbeNex1.NextButtonClick += new System.EventHandler(this.dorbeNex1_NextButtonClick);
            this.dorbeNex1.PreviousButtonClick += new System.EventHandler(this.dorbeNex1_PreviousButtonClick);
            this.dorbeNex1.RotateButtonClick += new System.EventHandler(this.dorbeNex1_RotateButtonClick);
            // 
            // btnLoad
            // 
            resources.ApplyResources(this.btnLoad, "btnLoad");
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lblRibbonType);
            this.panelControl1.Controls.Add(this.lblPageNumber);
            this.panelControl1.Controls.Add(this.btnSaveAsJpg);
            this.panelControl1.Controls.Add(this.lblPrinterType);
            this.panelControl1.Controls.Add(this.lblImageSize);
            this.panelControl1.Controls.Add(this.btnLoad);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // lblRibbonType
            // 
            resources.ApplyResources(this.lblRibbonType, "lblRibbonType");
            this.lblRibbonType.Name = "lblRibbonType";
            // 
            // lblPageNumber
            // 
            resources.ApplyResources(this.lblPageNumber, "lblPageNumber");
            this.lblPageNumber.Name = "lblPageNumber";
            // 
            // btnSaveAsJpg
            // 
            resources.ApplyResources(this.btnSaveAsJpg, "btnSaveAsJpg");
            this.btnSaveAsJpg.Name = "btnSaveAsJpg";
            this.btnSaveAsJpg.Click += new System.EventHandler(this.btnSaveAsJpg_Click);
            // 
            // lblPrinterType
            // 
            resources.ApplyResources(this.lblPrinterType, "lblPrinterType");
            this.lblPrinterType.Name = "lblPrinterType";
            // 
            // lblImageSize
            // 
            resources.ApplyResources(this.lblImageSize, "lblImageSize");
            this.lblImageSize.Name = "lblImageSize";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // PRNViewerApplet
            // 
            this.AppletApplicationShortcut = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control) 
            | System.Windows.Forms.Keys.Alt)));
            this.AppletIconImage = global::Garderio.Workbench.Properties.Resources.prn_viewer;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.labelControl1);
            this.Name = "PRNViewerApplet";
            this.Controls.SetChildIndex(this.labelControl1, 0);
            this.Controls.SetChildIndex(this.ribbon, 0);
            this.Controls.SetChildIndex(this.ribbonStatusBar, 0);
            this.Controls.SetChildIndex(this.clientPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		/// <summary>
		/// Hidden from the designer's property grid. It writes the same field the Next/Previous
		/// handlers change, so setting it out of range makes later page lookups fail.
		/// </summary>
		[Browsable(false)]
		public byte PageNumber
		{
			get { return m_pageNumber; }
			set { m_pageNumber = value; }
		}


		public PRNViewerApplet()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The full name of the assembly (without the file extension)
		/// </summary>
		public override string AssemblyName
		{
			get
			{
				// At design time the designer gets an empty name instead of the executing
				// assembly's name.
				if (!this.DesignMode)
					return Assembly.GetExecutingAssembly().GetName().Name;
				else
					return string.Empty;
			}
		}

		/// <summary>
		/// The assembly version
		/// </summary>
		public override System.Version AppletVersion
		{
			get
			{
				if (!this.DesignMode)
					return Assembly.GetExecutingAssembly().GetName().Version;
				else
					return new Version(1, 0, 0, 0);
			}
		}

        /// <summary>
        /// Lets the user pick a job file and try to preview it. Pages and paging are reset once a
        /// file is chosen, so cancelling keeps the current preview.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
           using (OpenFileDialog dialog = new OpenFileDialog())
           {
              dialog.Filter = Resources.OpenFileDialogFilter;
              
              if (dialog.ShowDialog() == DialogResult.OK)
              {
                 m_pages = new ArrayList();
                 this.PageNumber = 0;
                 m_strFileName = dialog.FileName;
                 // A file that cannot be read (locked, no access, gone) is previewed as an empty one,
                 // so ProcessPRN reports it and clears the viewer.
                 try
                 {
                    m_fileData = readFile(m_strFileName);
                 }
                 catch (Exception)
                 {
                    m_fileData = new byte[0];
                 }

                 // ProcessPRN shows its own error message; this catch only keeps anything it lets
                 // through from reaching the click handler's caller.
                 try
                 {
                    ProcessPRN();
                 }
                 catch (Exception)
                 {
                 }
              }
           }
        }

        private byte[] readFile(string FileName)
        {
            byte[] buffer;

            // The file is opened read-only and its length at this moment sets the size of the read
            // buffer.
            FileStream filestream = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            buffer = ReadFully(filestream, filestream.Length);
            filestream.Close();

            return buffer;
        }


        /// <summary>
        /// Reads into a buffer of the given length, always from offset 0, and appends each chunk to
        /// a MemoryStream until Read returns 0. For example, a 5000-byte file usually fills the
        /// buffer on the first read, and the second read returns 0, giving 5000 bytes. An empty
        /// file gives a zero-length buffer, so Read returns 0 at once and the result is an empty
        /// array.
        /// </summary>
        private byte[] ReadFully(System.IO.Stream stream, long length) {
            byte[] buffer = new byte[length];
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
                int read = -1;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0) {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

		private void ProcessPRN()
		{

			// Clears the previous job's labels and disables saving first, so a failed parse leaves
			// nothing stale on screen.
			btnSaveAsJpg.Enabled = false;
			lblImageSize.Visible = false;
			lblPageNumber.Visible = false;
			lblPrinterType.Text = "";
			lblRibbonType.Text = "";
			m_prnConverter = new PRNConvert();
			try
			{
				m_prnConverter.ImageData = m_fileData;
				m_prnConverter.CardSize = MediaSize.CR80;
				// Enum.GetNames returns names in value order, so platforms are tried in
				// declaration order. Reordering GarderioPrinterPlatformType changes which parser
				// wins when more than one accepts a file.
				foreach (string platformType in Enum.GetNames(typeof(GarderioPrinterPlatformType)))
				{
					try
					{
						if (platformType == "None")
							continue;
						// Turns the enum name back into its value so the converter picks the
						// matching parser.
						m_prnConverter.PrinterPlatform = (GarderioPrinterPlatformType)Enum.Parse(typeof(GarderioPrinterPlatformType), platformType);
						switch (m_prnConverter.PrinterPlatform)
						{
							case GarderioPrinterPlatformType.HDP600_CR100:
								m_prnConverter.CardSize = MediaSize.CR100;
								break;
							default:
								m_prnConverter.CardSize = MediaSize.CR80;
								break;
						}
						m_pages = m_prnConverter.parsePrnToPages();
						// An Armstrong result is kept only if its first page has at least 1035
						// panel lines. For example, 1034 lines makes the loop go on to the next
						// platform, Neo. An empty page list falls through to the break.
						if (m_prnConverter.PrinterPlatform == GarderioPrinterPlatformType.Armstrong)
						{
							if (m_pages.Count != 0)
							{
								if (((IParallelPrinterPagePublic)(m_pages[0])).PanelLineCount < 1035)
								{
									continue;	// try again
								}
							}
						}
						// The first platform whose parse does not throw, and passes the Armstrong
						// check, ends the search.
						break;
					}
					catch (ApplicationException)
					{
						continue;
					}
				}
				// An empty list here means no platform produced a page, and this sends control to
				// the error message below.
				if (m_pages.Count == 0)
				{
					throw new ApplicationException();
				}

				dorbeNex1.Enabled = true;
				m_pageNumber = 0;

				ShowCardImage(true);
				btnSaveAsJpg.Enabled = true;
				lblImageSize.Visible = true;
				lblPageNumber.Visible = true;
			}
			catch (Exception)
			{
				// Any failure during parsing or display ends here: the viewer image is cleared and
				// the viewer is disabled until a later file succeeds.
				DevExpress.XtraEditors.XtraMessageBox.Show(Resources.ErrorPreviewingFile, Resources.PrintViewer, MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (dorbeNex1.CardImage != null)
					dorbeNex1.CardImage = null;
				dorbeNex1.Enabled = false;
			}
		}

        private void ShowCardImage(bool closeIfError)
        {
            try
            {
               // Any error in the lookup or display is rethrown as ApplicationException. From
               // ProcessPRN that reaches the error message; from the paging handlers it is not
               // caught here.
               IParallelPrinterPagePublic page = (IParallelPrinterPagePublic)m_pages[m_pageNumber];
                

                dorbeNex1.CardImage = page.RasterBitmap;
                dorbeNex1.PrinterModel = m_prnConverter.PrinterPlatform.ToString();
                lblPrinterType.Text = "Printer Type: " + dorbeNex1.PrinterModel;
                
                switch (m_prnConverter.PrinterPlatform)
                {
                    case GarderioPrinterPlatformType.Armstrong:
                        break;
                    case GarderioPrinterPlatformType.Neo:
                        break;
                    case GarderioPrinterPlatformType.DTC400:
                        break;
                    case GarderioPrinterPlatformType.HDP600:
                        break;
                    case GarderioPrinterPlatformType.HDP600_CR100:
                        break;
                }
                UpdatePageAttributes();
            }
            catch (Exception ex)
            {
                string e = ex.ToString();
                throw new System.ApplicationException();
            }
        }

		private void UpdatePageAttributes()
		{
			// Next is enabled only while a later page exists. With 3 pages and index 2, 3 < 3 is
			// false, so Next is disabled on the last page.
			dorbeNex1.NextButtonEnabled = ((m_pageNumber + 1) < m_pages.Count);
			dorbeNex1.PreviousButtonEnabled = (m_pageNumber > 0);

			// The title uses the resource format string, filled with the one-based page number and
			// the page count.
			this.Text = string.Format(Resources.PageXofY, m_pageNumber+1, m_pages.Count);

			IParallelPrinterPagePublic page = (IParallelPrinterPagePublic)m_pages[m_pageNumber];
			dorbeNex1.CardImage = page.RasterBitmap;

			lblImageSize.Text = "Image Size: " + page.RasterBitmap.Width.ToString() + " by " + page.RasterBitmap.Height.ToString();
			lblPageNumber.Text = "Page " + (m_pageNumber+1).ToString() + " of " + m_pages.Count.ToString();
			lblRibbonType.Text = "Ribbon Type: " + page.RibbonType;
		}


		private void ShowNoPageMessage(Exception ex)
		{
			DetailMessageBox.Show(Resources.NoPreviewImage, Resources.PrintViewer, DetailMessageBoxIcon.Error, ex.ToString());
		}

		private void dorbeNex1_RotateButtonClick(object sender, EventArgs e)
		{
		}

		private void dorbeNex1_NextButtonClick(object sender, EventArgs e)
		{
			// The guard keeps the index within 0..Count-1. The page is redrawn even when the index
			// did not change.
			if ((m_pageNumber + 1) < m_pages.Count)
				m_pageNumber++;
			ShowCardImage(false);
		}

		private void dorbeNex1_PreviousButtonClick(object sender, EventArgs e)
		{
			// Stops at the first page, so the byte index never wraps below zero.
			if (m_pageNumber != 0)
				m_pageNumber--;
			ShowCardImage(false);
		}

		private void dorbeNex1_Load(object sender, EventArgs e)
		{
		}

		private void btnSaveAsJpg_Click(object sender, EventArgs e)
		{
			IParallelPrinterPagePublic page = (IParallelPrinterPagePublic)m_pages[m_pageNumber];
			dorbeNex1.CardImage = page.RasterBitmap;
			// The relative name is resolved against the process's current directory and uses the
			// zero-based index, so the first page is saved as Bitmap0.jpg.
			page.RasterBitmap.Save(@"Bitmap" + m_pageNumber.ToString() + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
		}

	}                          
}
