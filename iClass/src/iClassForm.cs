namespace Garderio.Workbench
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Garderio.Workbench;
    using ELBETO.RibbonApp;
    using System.Resources;
    using System.ComponentModel;
    using Garderio.Workbench.Printer;
    using System.Reflection;

    public class iClassForm : ECardBaseApplet
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iClassForm));
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbComPorts.Properties
            // 
            this.cmbComPorts.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbComPorts.Items"),
            resources.GetString("cmbComPorts.Items1"),
            resources.GetString("cmbComPorts.Items2"),
            resources.GetString("cmbComPorts.Items3"),
            resources.GetString("cmbComPorts.Items4"),
            resources.GetString("cmbComPorts.Items5"),
            resources.GetString("cmbComPorts.Items6"),
            resources.GetString("cmbComPorts.Items7"),
            resources.GetString("cmbComPorts.Items8"),
            resources.GetString("cmbComPorts.Items9"),
            resources.GetString("cmbComPorts.Items10")});
            // 
            // btnCommRunTest
            // 
            this.btnCommRunTest.Click += new System.EventHandler(this.btnCommRunTest_Click);
            // 
            // cboCommActions.Properties
            // 
            this.cboCommActions.Properties.Items.AddRange(new object[] {
            resources.GetString("cboCommActions.Items"),
            resources.GetString("cboCommActions.Items1"),
            resources.GetString("cboCommActions.Items2"),
            resources.GetString("cboCommActions.Items3")});
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            // 
            // clientPanel
            // 
            resources.ApplyResources(this.clientPanel, "clientPanel");

            resources.ApplyResources(this.ribbon, "ribbon");
            this.AppletApplicationShortcut = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt;
            this.AppletIconImage = Garderio.Workbench.Properties.Resources.iclass;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "iClassForm";
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        System.Resources.ResourceManager resMgr;
        public iClassForm()
        {
            InitializeComponent();
        }

        public override string AssemblyName
        {
            get
            {
                if (!this.DesignMode)
                    return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                else
                    return string.Empty;
            }
        }

        public override Version AppletVersion
        {
            get
            {
                if (!this.DesignMode)
                    return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                else
                    return new Version(1, 0, 0, 0);
            }
        }

        #region IWorkbenchApplet Members

        public override void AppletSelectionNotification(bool Selected)
        {
            if (Selected)
            {
                // Without a PrinterName global, m_strPrinterName keeps the value it already held,
                // and the SDK objects below are built with that value.
                if (AppletParentForm.Globals.ContainsKey("PrinterName"))
                {
                    m_strPrinterName = AppletParentForm.Globals["PrinterName"].ToString();

                }
                // Each selection resets the station to ENC and the action list to its first entry,
                // which the click handler treats as docking a card.
                station = ECardBase.Stations.ENC;
                cboCommActions.SelectedIndex = 0;

                SDKInfo sInfo = new SDKInfo(m_strPrinterName);
                // A missing iClass encoder only gives a warning. The applet is still selected and
                // the base notification still runs.
                if (sInfo.HasIClassEncoder == false)
                {
                    XtraMessageBox.Show(Garderio.Workbench.Properties.Resources.WarningNoEncoderFound,
                        Garderio.Workbench.Properties.Resources.NoEncoderFound,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                base.AppletSelectionNotification(Selected);
            }

        }

        #endregion

        private bool verifyComm()
        {
            // A port must be chosen in cmbComPorts. With none selected, SelectedItem is null and
            // the ToString call throws.
            SDK_iClass m_scard = new SDK_iClass(cmbComPorts.SelectedItem.ToString(), m_strPrinterName);
            bool isConnected = false;

            UpdateStatusText(Garderio.Workbench.Properties.Resources.VerifyingCommwithReader);

            string str = m_scard.askRandom();

            // Only the "????????" reply reports a failure in the status text. A null reply also
            // returns false, but with no message.
            if (str != "????????" && str != null)
            {
                UpdateStatusText(Garderio.Workbench.Properties.Resources.CommunicationsConfirmed);
                isConnected = true;
            }
            else if (str == "????????")
            {
                UpdateStatusText(Garderio.Workbench.Properties.Resources.CommunicationsFailed);
                isConnected = false;
            }

            return isConnected;
        }

        private void btnCommRunTest_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            // The indexes follow the order of the cboCommActions items loaded from resources. Any
            // other index, such as -1 when nothing is selected, runs no action.
            switch (cboCommActions.SelectedIndex) // Action to perform
            {
                case 0: // Dock Card
                    DockCard(station);
                    break;

                case 1: // Read CardS/N
                    getCardSN();
                    break;

                case 2: // R & W Test
                    rnRWTest();
                    break;

                case 3: // Eject Card
                    EjectCard();
                    break;
            }

            this.Cursor = Cursors.Default;
        }

        private void getCardSN()
        {
            SDK_iClass m_scard = new SDK_iClass(cmbComPorts.SelectedItem.ToString(), m_strPrinterName);
            string cardSN = string.Empty;

            // The reader is checked before reading. If the check fails, nothing is read and no
            // eject is requested.
            if (!verifyComm())
                return;

            try
            {
                m_scard.readCard(ref cardSN);
            }
            catch (Exception exp)
            {
                // A failed read is reported as such, not as an empty serial number.
                UpdateStatusText(exp.Message);
                EjectCard();
                return;
            }

            UpdateStatusText(string.Format(Garderio.Workbench.Properties.Resources.CardSerialNumber, cardSN));
            EjectCard();
        }

        public void rnRWTest()
        {
            try
            {
                // The reader is checked first, so a failed check returns before DockCard is ever
                // called.
                if (!verifyComm())
                    return;

                SDK_iClass m_scard = new SDK_iClass(cmbComPorts.SelectedItem.ToString(), m_strPrinterName);

                DockCard(ECardBase.Stations.ENC);
                UpdateStatusText(Garderio.Workbench.Properties.Resources.PerformingWriteTest);
                UpdateStatusText(string.Format(Garderio.Workbench.Properties.Resources.WritingData, "Testing1"));
                m_scard.writeCard();

                string res = string.Empty;
                UpdateStatusText(Garderio.Workbench.Properties.Resources.ReadingDataBlock);

                res = m_scard.readBlock();

                UpdateStatusText(string.Format(Garderio.Workbench.Properties.Resources.DataReadfromCard, res));
                EjectCard();
            }
            catch (Exception exp)
            {
                // A failure in docking, writing or reading is shown as status text and the card is
                // ejected, so the exception does not reach the click handler.
                UpdateStatusText(exp.Message);
                EjectCard();
            }
        }
    }
}
