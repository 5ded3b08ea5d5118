/*
 * When the applet is selected, it reads the printer name from the host's globals, clears the last
 * result and shows whether SecureMark is on. The button asks the SDK to enable SecureMark, shows
 * whether that worked and then reads the state again. Each SDK call builds a new SDK_Security from
 * the stored printer name, and that name is set only on selection.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;
using Garderio.Workbench.Printer;

namespace Garderio.Workbench
{
    /// <summary>
    /// Shows whether the selected printer's SecureMark (OEM security) is on and switches it on.
    /// </summary>
    public class EnableSecureMarkApplet : RibbonAppletForm
    {
        /// <summary>
        /// One resource manager serves both the control layout and the state and result texts that
        /// ShowState and the click handler look up by key.
        /// </summary>
        private ComponentResourceManager resources = new ComponentResourceManager(typeof(EnableSecureMarkApplet));
        private Label lblState = new Label();
        private Label lblResult = new Label();
        private SimpleButton btnEnable = new SimpleButton();
        private string m_strPrinterName;

        public EnableSecureMarkApplet()
        {
            resources.ApplyResources(this.lblState, "lblState");
            resources.ApplyResources(this.btnEnable, "btnEnable");
            resources.ApplyResources(this.lblResult, "lblResult");
            this.btnEnable.Click += new EventHandler(this.btnEnable_Click);
            this.clientPanel.Controls.AddRange(new Control[] { this.lblState, this.btnEnable, this.lblResult });
            resources.ApplyResources(this, "$this");
        }

        public override string AssemblyName
        {
            get
            {
                if (!DesignMode)
                    return Assembly.GetExecutingAssembly().GetName().Name;

                return string.Empty;
            }
        }

        public override void AppletSelectionNotification(bool selected)
        {
            if (selected)
            {
                m_strPrinterName = AppletParentForm.Globals["PrinterName"].ToString();
                // Clearing the result here stops the outcome of an earlier enable from still
                // showing after the applet is selected again.
                this.lblResult.Text = string.Empty;
                ShowState();
            }
        }

        private void ShowState()
        {
            // The state is queried from the printer on every call. It is not cached, so the label
            // reflects what the printer reports now.
            bool on = new SDK_Security(m_strPrinterName).get_OEMSecurityEnabled();
            this.lblState.Text = resources.GetString(on ? "StateOn" : "StateOff");
        }

        private void btnEnable_Click(object sender, EventArgs e)
        {
            bool enabled = new SDK_Security(m_strPrinterName).EnableSecureMark();
            this.lblResult.Text = resources.GetString(enabled ? "ResultEnabled" : "ResultNotEnabled");
            // The label is refreshed from the printer rather than from the returned value, so it
            // shows the real state even when enabling failed.
            ShowState();
        }
    }
}
