using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garderio.Workbench.Printer;
using Garderio.Workbench.Properties;

namespace Garderio.Workbench
{
    /// <summary>
    /// The contact smart card applet: the printer's contact station read through its PC/SC reader. There is no serial path for these cards: the base shows the PC/SC reader and its actions only.
    /// </summary>
    public class ContactSmartCardForm : ECardBaseApplet
    {
        public ContactSmartCardForm()
        {
            new System.ComponentModel.ComponentResourceManager(typeof(ContactSmartCardForm)).ApplyResources(this, "$this");
            SupportsCom = false;
        }

        public override string AssemblyName
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name; }
        }

        public override void AppletSelectionNotification(bool selected)
        {
            if (selected)
            {
                if (AppletParentForm.Globals.ContainsKey("PrinterName"))
                    m_strPrinterName = AppletParentForm.Globals["PrinterName"].ToString();
                station = ECardBase.Stations.SmartCard;
                if (!new SDKInfo(m_strPrinterName).HasSmartCard)
                    XtraMessageBox.Show(Resources.WarningNoEncoderFound, Resources.NoEncoderFound, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                base.AppletSelectionNotification(selected);
            }
        }
    }
}
