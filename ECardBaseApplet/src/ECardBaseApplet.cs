/*
 * A form applet that exercises a card through a PC/SC smart-card reader, with a serial-port mode
 * as the alternative. Selecting the applet creates the PC_SC_Contact_Card object, wires its test
 * events into the status list and picks the starting mode. The PC/SC checkbox switches which group
 * and panel are visible and refills the port or reader list. The run button dispatches on the
 * chosen action; the read test runs on the background worker and its completion ejects the card.
 * Every status line, from either thread, goes to lstData through UpdateStatusText.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ServiceProcess;
using System.IO.Ports;
using Garderio.Workbench.Printer;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;
namespace Garderio.Workbench
{
    /// <summary>
    /// Class to run a generic ECard Test.  Should utilize inheritance to support
    /// many different printers as well.
    /// </summary>
    public partial class ECardBaseApplet : ELBETO.RibbonApp.RibbonAppletForm
    {
        /// <summary>
        /// Created anew on each selection in AppletSelectionNotification; the reader queries and
        /// every card action dereference it, so that call must come first.
        /// </summary>
        private PC_SC_Contact_Card scCard;
        /// <summary>
        /// Passed to the PC_SC_Contact_Card constructor each time the applet is selected.
        /// </summary>
        protected string m_strPrinterName;

        /// <summary>
        /// Destination handed to DockCard by the run button for actions 0 and 1.
        /// </summary>
        protected ECardBase.Stations station;
        public ECardBaseApplet AppletInstance { get; set; }
        /// <summary>
        /// When false, selection forces PC/SC mode and hides the checkbox so the serial mode cannot
        /// be chosen.
        /// </summary>
        protected bool SupportsCom = true;

        public ECardBaseApplet()
        {
            InitializeComponent();
            AppletInstance = this;
        }

        /// <summary>
        /// Fills the port combo and selects the first port. With no ports and no reader, it shows
        /// an error and disables the panel's controls. With no ports but a reader, it checks the
        /// PC/SC box. That raises CheckedChanged and switches to the reader view, which can
        /// re-enter this class from inside chkUsePCSC_CheckedChanged.
        /// </summary>
        private void GetCommPorts()
        {
            this.cmbComPorts.Properties.Items.Clear();
            String[] ports = SerialPort.GetPortNames();
            foreach (String port in ports)
            {
                this.cmbComPorts.Properties.Items.Add(port);
            }
            if (this.cmbComPorts.Properties.Items.Count > 0)
                this.cmbComPorts.SelectedIndex = 0;
            else if(this.cmbComPorts.Properties.Items.Count == 0 & !IsPCSCReaderPresent())
            {
                XtraMessageBox.Show(Garderio.Workbench.Properties.Resources.Err_NoCommPortsFound,
                    Garderio.Workbench.Properties.Resources.Err_NoCommPortsFoundTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // The applet's own controls are disabled. The PC/SC checkbox is then
                // re-enabled so the user can switch modes.
                foreach (Control c in this.clientPanel.Controls)
                {
                    c.Enabled = false;
                }
                this.chkUsePCSC.Enabled = true;
            }
            else if (this.cmbComPorts.Properties.Items.Count == 0 & IsPCSCReaderPresent())
            {
                // Raises CheckedChanged, which hides the port group and calls GetPCSCReaders.
                this.chkUsePCSC.Checked = true;
            }
        }

        /// <summary>
        /// True only when the smart-card service is running and lists at least one reader; the
        /// service is checked first so getReaderList is not called while it is stopped.
        /// </summary>
        private bool IsPCSCReaderPresent()
        {
            bool boolret = false;
            if (DoesSCServiceExist())
            {
                if (scCard.getReaderList().Count > 0)
                    boolret = true;
            }
            return boolret;
        }

        /// <summary>
        /// Has three outcomes. Readers found: they are listed and the first is selected. Service
        /// running but no reader: an error is shown and the controls are disabled except the
        /// checkbox. Service not running: an error is shown and every control stays disabled.
        /// </summary>
        private void GetPCSCReaders()
        {
            this.cmbPCSCReader.Properties.Items.Clear();
            if (DoesSCServiceExist())
            {
                System.Collections.ArrayList readerList = scCard.getReaderList();
                if (readerList.Count >= 1)
                {
                    for (int i = 0; i < readerList.Count; i++)
                    {
                        this.cmbPCSCReader.Properties.Items.Add(readerList[i].ToString());
                    }
                    this.cmbPCSCReader.SelectedIndex = 0;
                }
                if (this.cmbPCSCReader.Properties.Items.Count == 0)
                {
                    XtraMessageBox.Show(Garderio.Workbench.Properties.Resources.Err_NoReaderFound, Garderio.Workbench.Properties.Resources.Err_NoReaderFoundTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    foreach (Control c in this.clientPanel.Controls)
                    {
                        c.Enabled = false;
                    }
                    this.chkUsePCSC.Enabled = true;
                }
            }
            else
            {
                XtraMessageBox.Show(Garderio.Workbench.Properties.Resources.Err_ServiceNotStarted, Garderio.Workbench.Properties.Resources.Err_ServiceNotStartedTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Unlike the no-reader case, the checkbox is not re-enabled here, so the user
                // cannot switch back to serial mode.
                foreach (Control c in this.clientPanel.Controls)
                {
                    c.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Any status other than Running, such as Stopped or Paused, yields false.
        /// </summary>
        private bool DoesSCServiceExist()
        {
            using (ServiceController service = new ServiceController("SCardSvr"))
            {
                return (service.Status == ServiceControllerStatus.Running);
            }
        }

        /// <summary>
        /// Order matters: the card object and its event handler must exist before
        /// IsPCSCReaderPresent and the list refreshes run.
        /// </summary>
        public override void AppletSelectionNotification(bool selected)
        {
            if (selected)
            {
                scCard = new PC_SC_Contact_Card(m_strPrinterName);
                scCard.ECardTestEvent += new ECardTestEventHandler(scCard_ECardTestEvent);
                if (!this.SupportsCom)
                {
                    this.chkUsePCSC.Checked = true;
                    this.chkUsePCSC.Visible = false;
                }
                else
                {
                    // With serial support but no reader, PC/SC mode is turned off and hidden,
                    // leaving only the port view.
                    if(!IsPCSCReaderPresent())
                    {
                        this.chkUsePCSC.Checked = false;
                        this.chkUsePCSC.Visible = false;
                    }
                    this.GetCommPorts();
                }
                // The handler is called directly because setting Checked to its current value
                // raises no event. This way the panels and lists refresh on every selection.
                this.cboPCSCActions.SelectedIndex = 0;
                this.chkUsePCSC_CheckedChanged(this, new EventArgs());
            }
        }

        private void scCard_ECardTestEvent(ECardTestEventArgs e)
        {
            UpdateStatusText(e.Message);
        }

        /// <summary>
        /// Called from the UI thread and from the worker during the read test. Invoke blocks the
        /// worker until the line is added, so messages keep their order.
        /// </summary>
        protected void UpdateStatusText(string strStatus)
        {
            if (lstData.InvokeRequired)
            {
                lstData.Invoke(new MethodInvoker(
                    delegate()
                    {
                        lstData.Items.Add(strStatus);
                    })
                );
            }
            else
            {
                lstData.Items.Add(strStatus);
            }
        }

        /// <summary>
        /// Controls disabled by an earlier failed search are enabled here. The refresh that follows
        /// disables them again if still no device is found.
        /// </summary>
        private void chkUsePCSC_CheckedChanged(object sender, EventArgs e)
        {
            // Controls disabled when no device was found are enabled again; the checks below
            // disable them once more if there is still none.
            foreach (Control c in this.clientPanel.Controls)
            {
                c.Enabled = true;
            }
            if (this.chkUsePCSC.Checked)
            {
                this.grpComPort.Visible = false;
                this.grpPCSC.Visible = true;
                this.pnlPCSC.Visible = true;
                this.pnlComm.Visible = false;
                this.GetPCSCReaders();
            }
            else
            {
                this.grpPCSC.Visible = false;
                this.grpComPort.Visible = true;
                this.pnlPCSC.Visible = false;
                this.pnlComm.Visible = true;
                this.GetCommPorts();
            }
        }

        /// <summary>
        /// Case numbers must match the order of the items loaded into cboPCSCActions. With no
        /// selection (index -1), nothing happens. Case 1 docks the card on the UI thread, then
        /// starts the read test on the worker. A click while the worker is busy is ignored.
        /// </summary>
        private void btnPCSCRunTests_Click(object sender, EventArgs e)
        {
            switch (this.cboPCSCActions.SelectedIndex)
            {
                case 0:
                    DockCard(station);
                    break;
                case 1:
                    if (!backgroundWorker1.IsBusy)
                    {
                        DockCard(station);
                        backgroundWorker1.RunWorkerAsync();
                    }
                    break;
                case 2:
                    EjectCard();
                    break;
                case 3:
                    GetVendorName();
                    break;
                case 4:
                    GetVendorIFDVersion();
                    break;
                case 5:
                    GetVendorIFDType();
                    break;
                case 6:
                    GetDeviceSystemName();
                    break;
                case 7:
                    GetDeviceFriendlyName();
                    break;
                case 8:
                    GetDeviceMaxDataRate();
                    break;
            }
        }

        /// <summary>
        /// Runs on the calling thread, so the UI waits until MoveTo returns. The two status lines
        /// bracket the move.
        /// </summary>
        protected void DockCard(ECardBase.Stations station)
        {
            UpdateStatusText(Garderio.Workbench.Properties.Resources.DockingCard);
            scCard.MoveTo(station);
            UpdateStatusText(Garderio.Workbench.Properties.Resources.Completed);
        }

        /// <summary>
        /// Also called from RunWorkerCompleted after every read test, successful or not.
        /// </summary>
        protected void EjectCard()
        {
            UpdateStatusText(Garderio.Workbench.Properties.Resources.EjectingCard);
            scCard.EjectCard();
            UpdateStatusText(Garderio.Workbench.Properties.Resources.Completed);
        }

        /// <summary>
        /// Passes the selected reader's name to the card object. With nothing selected, the
        /// ToString call throws, and the worker delivers that exception through e.Error.
        /// </summary>
        private void PerformReaderTest()
        {
            UpdateStatusText(Garderio.Workbench.Properties.Resources.StartingReaderTest);
            scCard.PerformReadTest(this.cmbPCSCReader.SelectedItem.ToString());
            UpdateStatusText(Garderio.Workbench.Properties.Resources.ReaderTestCompleted);
        }

        /// <summary>
        /// Each of the Get methods below queries the selected reader by name. Only
        /// InvalidOperationException is turned into the no-card message; any other exception
        /// propagates to the click handler.
        /// </summary>
        private void GetVendorName()
        {
            try
            {
                scCard.GetReaderVendorName(this.cmbPCSCReader.SelectedItem.ToString());
            }
            catch (InvalidOperationException)
            {
                UpdateStatusText(Garderio.Workbench.Properties.Resources.Err_NoCardFound);
            }
        }

        private void GetVendorIFDSerialNo()
        {
            try
            {
                scCard.GetReaderIFDSerialNo(this.cmbPCSCReader.SelectedItem.ToString());
            }
            catch (InvalidOperationException)
            {
                UpdateStatusText(Garderio.Workbench.Properties.Resources.Err_NoCardFound);
            }
        }

        private void GetVendorIFDVersion()
        {
            try
            {
                scCard.GetReaderIFDVersion(this.cmbPCSCReader.SelectedItem.ToString());
            }
            catch (InvalidOperationException)
            {
                UpdateStatusText(Garderio.Workbench.Properties.Resources.Err_NoCardFound);
            }
        }

        private void GetVendorIFDType()
        {
            try
            {
                scCard.GetReaderIFDType(this.cmbPCSCReader.SelectedItem.ToString());
            }
            catch (InvalidOperationException)
            {
                UpdateStatusText(Garderio.Workbench.Properties.Resources.Err_NoCardFound);
            }
        }

        private void GetDeviceFriendlyName()
        {
            try
            {
                scCard.GetReaderFriendlyName(this.cmbPCSCReader.SelectedItem.ToString());
            }
            catch (InvalidOperationException)
            {
                UpdateStatusText(Garderio.Workbench.Properties.Resources.Err_NoCardFound);
            }
        }

        private void GetDeviceMaxDataRate()
        {
            try
            {
                scCard.GetReaderMaxDataRate(this.cmbPCSCReader.SelectedItem.ToString());
            }
            catch (InvalidOperationException)
            {
                UpdateStatusText(Garderio.Workbench.Properties.Resources.Err_NoCardFound);
            }
            
        }

        private void GetDeviceSystemName()
        {
            try
            {
                scCard.GetReaderSystemName(this.cmbPCSCReader.SelectedItem.ToString());
            }
            catch (InvalidOperationException)
            {
                UpdateStatusText(Garderio.Workbench.Properties.Resources.Err_NoCardFound);
            }
        }

        /// <summary>
        /// Only clears the list; it does not touch the card or the worker.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            this.lstData.Items.Clear();
        }

        /// <summary>
        /// This runs on a pool thread. An exception thrown here reaches RunWorkerCompleted through
        /// e.Error, which reports it.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            PerformReaderTest();
        }

        /// <summary>
        /// Raised on the thread that started the worker, here the UI thread. An error's message is
        /// logged first, then the card docked by action 1 is ejected either way.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                UpdateStatusText(e.Error.Message);
            EjectCard();
        }
    }
}
