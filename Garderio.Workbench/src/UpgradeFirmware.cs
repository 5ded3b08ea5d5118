/*
 * Sends a chosen firmware file to a named printer and, when the printer responds, waits in the
 * background until the update job leaves the print queue. The constructor shows the printer's
 * current firmware version, Browse fills the file box, and OK checks the path first. If the
 * printer is present, the load runs on backgroundWorker1 behind a modal busy form that the
 * completion handler closes, setting DialogResult to OK on success. Otherwise a warning is shown
 * and the file is sent synchronously without waiting on the queue.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using DevExpress.XtraEditors;
using Garderio.Workbench.Properties;


namespace Garderio.Workbench
{
    public partial class UpgradeFirmware : XtraForm
    {
        private string m_strPrinterName;
        private bool IsPrinterPresent;
        /// <summary>
        /// Assigned before ShowDialog; the completion event is posted to the UI thread, so it can
        /// only run once ShowDialog's message loop pumps, by which time busyForm is set.
        /// </summary>
        private DXBusyForm busyForm;
        public UpgradeFirmware(string PrinterName)
        {
            InitializeComponent();
            m_strPrinterName = PrinterName;
            lbFirmwareVersion.Text = new Printer.SDKInfo(m_strPrinterName).FWVersion;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            DialogResult dlgBrowse = ofd.ShowDialog();

            if (dlgBrowse == DialogResult.OK)
            {
                txtFirmwareFile.Text = ofd.FileName;
            }
        }



        private void UpgradeFirmware_OKButtonClick(object sender, EventArgs e)
        {
            FileInfo fileinfo;
            try
            {
                fileinfo = new FileInfo (txtFirmwareFile.Text);

                if (!fileinfo.Exists)
                {
                    XtraMessageBox.Show(Resources.strUnableToFindFile.Replace("\\n", "\n"), Resources.strUnabletoFindFileHeader, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // Leaves DialogResult at None so the dialog stays open for another try.
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            catch (ArgumentException)
            {
                // FileInfo rejects an empty path or invalid path characters with
                // ArgumentException, and that case gets the same message as a missing file.
                XtraMessageBox.Show(Resources.strUnableToFindFile.Replace("\\n", "\n"), Resources.strUnabletoFindFileHeader, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                DialogResult = DialogResult.None;
                return;
            }
            Cursor = Cursors.WaitCursor;
            Printer.SDKInfo SDK = new Printer.SDKInfo(m_strPrinterName);
            IsPrinterPresent = SDK.isPrinterPresent();
            if (IsPrinterPresent)
            {
                backgroundWorker1.RunWorkerAsync(txtFirmwareFile.Text);
                busyForm = new DXBusyForm(Resources.LoadingFirmware);
                busyForm.ShowDialog();
            }
            else
            {
                string msg = Resources.UnabletoVerify.Replace("\\n", "\n");
                XtraMessageBox.Show(msg, Resources.UnabletoVerifyHeader, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Passing false skips the queue polling, so this returns as soon as the upgrade
                // request is issued.
                LoadFirmwareFile(txtFirmwareFile.Text, IsPrinterPresent);
            }
            Cursor = Cursors.Default;
        }

        private void LoadFirmwareFile(string fileName, bool performcheck)
        {
          
            Printer.SDKInfo SDK = new Printer.SDKInfo(m_strPrinterName);
            SDK.upgradePrinterFW(fileName);


            if (performcheck)
            {      
                // Polls every 500 ms until no job named Firmware Update remains in the queue, then
                // waits a further 5 s; the loop has no time limit.
                while (!isPrintJobComplete("Firmware Update"))
                {
                    System.Threading.Thread.Sleep(500);
                }
                System.Threading.Thread.Sleep(5000);
            }
        }


        /// <summary>
        /// Returns true with the whole file in bytes, or false with an empty array when opening or
        /// reading throws; the exception is discarded.
        /// </summary>
        public static bool ReadFile(string fileName, out byte[] bytes)
        {
            bool retValue = false;
            bytes = new byte[0];
            try
            {
                using (System.IO.FileStream FS = new System.IO.FileStream(fileName, System.IO.FileMode.Open))
                {
                    using (System.IO.BinaryReader BR = new System.IO.BinaryReader(FS))
                    {
                        bytes = new byte[FS.Length];
                        int n = Convert.ToInt32(FS.Length);
                        bytes = BR.ReadBytes(n);
                    }
                    FS.Close();
                }
                retValue = true;
            }
            catch
            {
                retValue = false;
            }
            return retValue;
        }

        private bool isPrintJobComplete(string Jobname)
        {
            bool IsComplete = false;
            // Backslashes are doubled and single quotes escaped so the name fits inside the quoted
            // WQL string literal; null becomes an empty name.
            string safeJobname = (Jobname ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            string sqlTxt = string.Format("SELECT * FROM Win32_PrintJob WHERE Document ='{0}'", safeJobname);
            System.Management.ObjectQuery ObQuery = new System.Management.ObjectQuery(sqlTxt);
            using (System.Management.ManagementObjectSearcher MSearch = new System.Management.ManagementObjectSearcher(ObQuery))
            {
                System.Management.ManagementObjectCollection results = MSearch.Get();
                // Complete means no matching job is listed, so a job that never appears counts as
                // already done.
                if (results.Count < 1)
                    IsComplete = true;
                results.Dispose();
            }
           return IsComplete;
        }

        private void lnkGarderioSupport_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            System.Diagnostics.Process.Start(Workbench.Properties.Settings.Default.WebSite);
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The file name comes from the UI thread; this worker thread reads no control.
            LoadFirmwareFile((string)e.Argument, IsPrinterPresent);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            busyForm.Close();
            // An exception thrown in DoWork arrives here as e.Error, and the dialog then stays
            // open after the message.
            if (e.Error == null)
                this.DialogResult = DialogResult.OK;
            else
            {
                XtraMessageBox.Show(e.Error.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
