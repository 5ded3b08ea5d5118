/*
 * Provides a Mifare encoder test applet that runs one of five actions picked from a combo box:
 * dock the card, read its serial number, run a write-then-read test, show the reader version, or
 * eject the card. When the applet is selected, it takes the printer name from the parent form's
 * Globals, sets the RFID station and warns if no Mifare encoder is reported. m_strPrinterName and
 * the COM port chosen in cmbComPorts are the shared state. Each action builds its own
 * SDK_Mifare_Card from them. The serial read and the write test first confirm the link through
 * verifyComm and only then dock the card.
 */
#region System References
using System;
using System.Collections.Generic;
using System.ComponentModel;
#endregion

#region Using Directives
using DevExpress.XtraEditors;
#endregion

#region Project References
using Garderio.Workbench.Printer;
using Garderio.Workbench.Properties;
#endregion

namespace Garderio.Workbench
{
    /// <summary>
    /// MifareForm
    /// </summary>
    public class MifareForm : ECardBaseApplet
    {
        #region Designer Generated Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose; the base cleanup runs in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The five combo items are added in an order that matches cases 0 to 4 of
        /// btnCommRunTest_Click, so reordering them changes which action each entry runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MifareForm));
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.SuspendLayout();

            # region Control Event Handlers

            this.btnCommRunTest.Click += new System.EventHandler(this.btnCommRunTest_Click);

            #endregion

            #region Prepare Form-Level Resources
            this.cboCommActions.Properties.Items.AddRange(
                new object[] { resources.GetString("cboCommActions.Items"),
                                resources.GetString("cboCommActions.Items1"),
                                resources.GetString("cboCommActions.Items2"),
                                resources.GetString("cboCommActions.Items3"),
                                resources.GetString("cboCommActions.Items4")
                });
            #endregion

            #region Load Localized Properties
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            resources.ApplyResources(this.clientPanel, "clientPanel");
            resources.ApplyResources(this.ribbon, "ribbon");
            #endregion

            #region Misc...
            this.AppletApplicationShortcut = (System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt);
            this.AppletIconImage = Resources.mifare;

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MifareForm";
            #endregion

            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public MifareForm() 
            : base()
        {
            // Must run before any control is used, because the selection handler and the actions
            // read the combo boxes it sets up.
            InitializeComponent();
        }

        /// <summary>
        /// The friendly, human-readible name of this Applet.
        /// </summary>
        public override string AssemblyName
        {
            get
            {
                // In the designer the name lookup is skipped and an empty string is returned.
                if (!this.DesignMode)
                {
                    return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The current version of this Applet.
        /// </summary>
        public override Version AppletVersion
        {
            get
            {
                if (!this.DesignMode)
                {
                    return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                }

                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Toggles the Applet's selection state.
        /// </summary>
        /// <param name="selected">true=the Applet is selected, false=the Applet is not selected.</param>
        public override void AppletSelectionNotification(bool selected)
        {
            // Deselection does nothing here, and the base notification is also skipped.
            if (selected)
            {
                // If Globals has no "PrinterName" key, m_strPrinterName keeps whatever value it
                // already had.
                if (this.AppletParentForm.Globals.ContainsKey("PrinterName"))
                {
                    m_strPrinterName = this.AppletParentForm.Globals["PrinterName"].ToString();
                }

                // Each selection resets the action to index 0, which is the dock action.
                this.cboCommActions.SelectedIndex = 0; //Custom PopUp Menu

                // Set the default station
                this.station = ECardBase.Stations.RFIDStation;

                // Maintain the SDK collection
                SDKInfo sdkInfo = new SDKInfo(m_strPrinterName);

                // The missing-encoder warning is only informational, and selection carries on to
                // the base call.
                if (!sdkInfo.HasMifareEncoder)
                {
                    XtraMessageBox.Show(Resources.WarningNoEncoderFound,
                                        "No Encoder Found", 
                                        System.Windows.Forms.MessageBoxButtons.OK, 
                                        System.Windows.Forms.MessageBoxIcon.Warning);
                }

                base.AppletSelectionNotification(selected);
            }
        }

        #region EventHandlers
        /// <summary>
        /// Handles btnCommRunTest.Click event.
        /// </summary>
        /// <param name="sender">.</param>
        /// <param name="e">.</param>
        private void btnCommRunTest_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Any index outside 0 to 4, such as -1 when nothing is selected, runs no action.
            switch (this.cboCommActions.SelectedIndex)
            {
                case 0:
                    base.DockCard(this.station);
                    break;
                case 1:
                    this.runGetCardSN();
                    break;
                case 2:
                    this.RunReadWriteTest();
                    break;
                case 3:
                    this.getGetReaderInfo();
                    break;
                case 4:
                    base.EjectCard();
                    break;
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// runGetCardSN
        /// </summary>
        private void runGetCardSN()
        {
            // Each action gets its own SDK_Mifare_Card for the currently selected COM port and
            // printer.
            SDK_Mifare_Card mifare = new SDK_Mifare_Card(this.cmbComPorts.SelectedItem.ToString(), m_strPrinterName);
            string serialNumber = string.Empty;
            string message = string.Empty;

            try
            {
                // A failed check returns here, skipping the status message and the eject below;
                // verifyComm has already posted the failure text.
                if (!this.verifyComm()) return;

                base.DockCard(this.station);

                // If docking throws, this call never runs and serialNumber stays empty, which the
                // check below reports as unreadable.
                mifare.SelectFirstCard(ref serialNumber);
            }

            catch (Exception ex)
            {
                // Exceptions are only written to the console, so the status update and eject below
                // still run.
                System.Console.WriteLine(ex.Message);
            }

            // An empty serial (the dock or the read failed) or one containing "Unknown" counts as a
            // failed read; any other serial is shown as the card's serial number.
            if (serialNumber != string.Empty && serialNumber.IndexOf("Unknown") == -1)
            {
                message = string.Format(Resources.CardSerialNumber, serialNumber);
            }
            else
            {
                message = Resources.UnableToReadCard;
            }

            base.UpdateStatusText(message);
            // The card is ejected whether or not the serial was read.
            base.EjectCard();
        }

        /// <summary>
        /// verifyComm
        /// </summary>
        /// <returns></returns>
        private bool verifyComm()
        {
            bool rValue = false;
            // verifyComm creates a separate SDK_Mifare_Card from the one its caller holds.
            SDK_Mifare_Card mifare = new SDK_Mifare_Card(this.cmbComPorts.SelectedItem.ToString(), m_strPrinterName);

            base.UpdateStatusText(Resources.VerifyingCommunicationsWithReader);

            string version = mifare.getEncoderVersion();
            // Both null and empty count as failure; any other version string confirms the link.
            if ((version != "") && (version != null))
            {
                base.UpdateStatusText(Resources.CommunicationConfirmed);
                rValue = true;
            }
            else
            {
                base.UpdateStatusText(Resources.CommunicationFailed);
                rValue = false;
            }

            return rValue;
        }

        /// <summary>
        /// RunReadWriteTest
        /// </summary>
        private void RunReadWriteTest()
        {
            SDK_Mifare_Card mifare = new SDK_Mifare_Card(this.cmbComPorts.SelectedItem.ToString(), m_strPrinterName);
            string message = string.Empty;

            try
            {
                // As in runGetCardSN, a failed check returns without ejecting.
                if (!verifyComm()) return;

                // Dock the Card in the Mifare Station
                base.DockCard(ECardBase.Stations.RFIDStation);

                // Obtain Serial Number of the card in the reader
                string serial = string.Empty;
                mifare.SelectFirstCard(ref serial);

                // This uses the same rule as runGetCardSN: an empty serial or one containing
                // "Unknown" is a failed read.
                if (serial != string.Empty && serial.IndexOf("Unknown") == -1)
                {
                    message = string.Format(Resources.CardSerialNumber, serial);
                    base.UpdateStatusText(message);
                }
                else
                {
                    base.UpdateStatusText(Resources.UnableToReadCard);
                    // The card is ejected here because the early return skips the eject at the
                    // end.
                    base.EjectCard();
                    return;
                }

                message = Resources.WritingDatatoCard;
                base.UpdateStatusText(message); 
                
                // The block and the data written are chosen inside SDK_Mifare_Card; the status
                // text then shows whatever ReadBlock returns after the write.
                mifare.writeBlock();

                message = string.Format(Resources.DataReturnedFromCard, mifare.ReadBlock());
                base.UpdateStatusText(message);
            }

            catch (Exception ex)
            {
                // Exceptions from docking, writing or reading are logged to the console, and the
                // eject below still runs.
                System.Console.WriteLine(ex.Message);
            }
            
            // Eject the card
            base.EjectCard();
        }

        /// <summary>
        /// getGetReaderInfo
        /// </summary>
        private void getGetReaderInfo()
        {
            // Get Firmware Version/Dll Version
            SDK_Mifare_Card mifare = new SDK_Mifare_Card(this.cmbComPorts.SelectedItem.ToString(), m_strPrinterName);
            try
            {
                // The reader query neither docks nor ejects a card and needs no prior verifyComm.
                string version = mifare.getEncoderVersion();
                // Unlike verifyComm, this posts no success or failure text of its own; an empty or
                // null version shows the cannot-communicate message instead.
                if ((version == "") || (version == null))
                {
                    base.UpdateStatusText(Resources.UnabletoCommunicateWithReader);
                }
                else
                {
                    base.UpdateStatusText(string.Format(Resources.ReaderInformation, version));
                }
            }

            catch (Exception) { }
        }
        #endregion
    }
}
