/*
 * Hosts a ribbon applet that controls password protection for the printer named in the parent
 * form's "PrinterName" global, reading the on/off state from the printer through the SDK classes
 * and the prompt schedule from an XML configuration file. Selecting the applet loads the file,
 * overrides the master checkbox with the printer's live status and clears the dirty flag. Control
 * handlers set that flag, and Save writes the settings back to the file. While the applet is
 * selected it listens to BeforeAppletSelected, so unsaved changes trigger a Yes/No/Cancel prompt
 * before another applet can take over.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using DevExpress.XtraEditors;
using Garderio.Workbench.Printer;
using Microsoft.Win32;
using Garderio.Workbench.Properties;
using ELBETO.RibbonApp;

namespace Garderio.Workbench
{
    public partial class PasswordControlApplet : RibbonAppletForm
    {
        public PasswordControlApplet()
        {
            InitializeComponent();
        }

        public override string AssemblyName
        {
            get
            {
                // Outside the designer the name comes from the running assembly; in the designer
                // an empty string is returned instead.
                if (!DesignMode)
                    return Assembly.GetExecutingAssembly().GetName().Name;

                return string.Empty;
            }
        }

        public override Version AppletVersion
        {
            get
            {
                if (!DesignMode)
                    return Assembly.GetExecutingAssembly().GetName().Version;

                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Returns true only when a shortcut was handled, so the host can stop processing the key.
        /// </summary>
        public override bool AppletKeyUp(KeyEventArgs e)
        {
            // The test masks only the Control bit, so Ctrl+Shift+S or Ctrl+Alt+C also match.
            if ((e.Modifiers & Keys.Control) != 0)
            {
                switch (e.KeyCode)
                {
                    case Keys.S:
                        Save();
                        return true;

                    case Keys.C:
                        ChangePassword();
                        return true;

                    default:
                        return false;
                }
            }

            return false;
        }

        public override void AppletSelectionNotification(bool selected)
        {
            if (selected)
            {
                // The printer name is kept from the previous selection when the global is absent,
                // and stays empty if it was never set.
                if (AppletParentForm.Globals.ContainsKey("PrinterName"))
                {
                    m_strPrinterName = AppletParentForm.Globals["PrinterName"].ToString();
                }
                // Gives the delay combo a selected item before loading, so Save has one even when
                // the file holds no delay entry.
                cmbDelay.SelectedIndex = 0;
                LoadConfiguration();
                // The printer's live status wins over the Enabled value LoadConfiguration just
                // read from the file.
                chkEnablePrinterPassword.Checked = getPrinterPasswordEnabled();
                grpSettings.Enabled = chkEnablePrinterPassword.Checked;
                // Setting the controls above raises their changed handlers, which mark the applet
                // dirty, so the flag is cleared only after all loading is done.
                dirty = false;
                // The handler is attached on selection and removed on deselection; removal works
                // with a new delegate because delegates compare by target and method.
                AppletParentForm.BeforeAppletSelected += new SuiteRibbonForm.BeforeAppletSelectedEventHandler(AppletParentForm_BeforeAppletSelected);
            }
            else
            {
                AppletParentForm.BeforeAppletSelected -= new SuiteRibbonForm.BeforeAppletSelectedEventHandler(AppletParentForm_BeforeAppletSelected);
            }
        }

        void AppletParentForm_BeforeAppletSelected(object sender, SuiteRibbonForm.BeforeAppletSelectedEventArgs e)
        {
            // Re-selecting this applet needs no prompt.
            if (ReferenceEquals(e.Applet, this)) //Selecting the same applet
                return;

            if (!ReferenceEquals(AppletParentForm.CurrentApplet, this)) //Not Currently selected, somehow triggerd the event
                return;

            // Cancelling the prompt cancels the switch, so the user stays on this applet with the
            // unsaved edits.
            if (!PromptToSaveBeforeProceeding())
                e.Cancel = true;
        }

        /// <summary>
        /// Returns false only when the user picks Cancel; Yes saves first, and No continues and
        /// drops the edits.
        /// </summary>
        bool PromptToSaveBeforeProceeding()
        {
            bool bContinue = true;

            if (dirty)
            {
                DialogResult res = XtraMessageBox.Show(Resources.strSaveChangesQuestion, Resources.strSaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    Save();
                }
                else if (res == DialogResult.Cancel)
                    bContinue = false;
            }

            return bContinue;
        }

        #region Events (Buttons, Menus)

        void ChangePassword()
        {
            // The dialog is disposed when it closes.
            using (ChangePasswordForm frm = new ChangePasswordForm(m_strPrinterName))
                frm.ShowDialog();
        }

        private void chkEnablePrinterPassword_CheckedChanged(object sender, EventArgs e)
        {
            // The schedule group is usable only while protection is on.
            grpSettings.Enabled = chkEnablePrinterPassword.Checked;
            dirty = true;
        }

        private bool ChangePasswordstatus()
        {
            bool ret = false;
            // Asks for the printer password first; a cancelled dialog returns false without
            // contacting the printer.
            using (Password thepassword = new Password())
            {
                if (thepassword.ShowDialog() == DialogResult.OK)
                    strPassword = thepassword.txtPassword.Text;
                else
                    return false;
            }

            SDK_Password pass = new SDK_Password(m_strPrinterName);
            // Requests the opposite of the box's current Checked state. When the returned status
            // still equals Checked, the status is taken as unchanged, an error is shown and false
            // is returned. For example, with the box unchecked the call asks to enable, and a
            // false result shows the error.
            if (pass.ChangePasswordStatus(strPassword, !this.chkEnablePrinterPassword.Checked) == this.chkEnablePrinterPassword.Checked)
            {
                XtraMessageBox.Show(Resources.strErrorChangingPasswordStatus, Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
            else
            {
                ret = true;
            }
            return ret;
        }

        private bool getPrinterPasswordEnabled()
        {
            bool enabled = false;
            SDKInfo info = new SDKInfo(m_strPrinterName);
            enabled = info.PasswordStatus;
            return enabled;
        }

        private void rdoDelay_CheckedChanged(object sender, EventArgs e)
        {
            cmbDelay.Enabled = rdoDelay.Checked;
            dirty = true;
        }

        private void chkEnablePrinterPassword_Click(object sender, EventArgs e)
        {
            ChangePasswordstatus();
            // Re-reads the printer, so the box shows the device's actual state whether or not the
            // change succeeded.
            chkEnablePrinterPassword.Checked = getPrinterPasswordEnabled();
        }

        private string GetXMLFilePath()
        {
            // Reads the XMLPath value, with an empty string as the default when that value is
            // absent.
            return Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Garderio\Diagnostics Utility", "XMLPath", "").ToString();
        }

        private void Save()
        {
            SDK_Password pw = new SDK_Password(m_strPrinterName);
            // An empty or null path from the SDK means no file has been registered for this
            // printer yet.
            string configFile = pw.getConfigurationFile();
            if (configFile != null && configFile != "")
            {
                writeConfigFile(configFile);
            }
            else
            {
                //No config file path is known.  Write the file here and store its path.
                string configPath = string.Format("{0}Data\\{1}_Config.xml",AppDomain.CurrentDomain.BaseDirectory, m_strPrinterName);
                writeConfigFile(configPath);
                // Registers the new path with the SDK so later loads and saves find the same file.
                pw.setConfigurationFile(configPath);
            }
            dirty = false;
        }

        public void writeConfigFile(string filename)
        {
            XmlDocument doc = new XmlDocument(); 
            // With no resolver, external entities and DTDs referenced by the file are not fetched.
            doc.XmlResolver = null;
            try 
            { 
                doc.Load(filename);
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                //The directory does not exist!  This can happen if someone is using the drop down box to add a direcoty that doesn't exist.
                //Create the directory and then create an XML file again.
                System.IO.Directory.CreateDirectory(new System.IO.FileInfo(filename).DirectoryName);
                //Create XML File
                using (XmlTextWriter myXmlTextWriter = new XmlTextWriter(filename, System.Text.Encoding.UTF8))
                {

                    myXmlTextWriter.Formatting = Formatting.Indented;
                    myXmlTextWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    // Close ends the open element, so the new file is an empty Configurations root
                    // that the following Load can parse.
                    myXmlTextWriter.WriteStartElement("Configurations");
                    myXmlTextWriter.Close();
                }
                doc.Load(filename);
            }
            catch(System.IO.FileNotFoundException)
            { 
                //Create XML File
                using (XmlTextWriter myXmlTextWriter = new XmlTextWriter(filename, System.Text.Encoding.UTF8))
                {

                    myXmlTextWriter.Formatting = Formatting.Indented;
                    myXmlTextWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    myXmlTextWriter.WriteStartElement("Configurations");
                    myXmlTextWriter.Close();
                }
                doc.Load(filename);
            } 

            string strTrue = "True";
            string strFalse = "False";
            string delayTime = "";
            // The whole Password Protection block is rebuilt on each save. Other modules'
            // Configuration elements in the same file are left untouched.
            XmlElement configuration = doc.CreateElement("Configuration");
            configuration.SetAttribute("ModuleName", "Password Protection");
           
            configuration.SetAttribute("Enabled", chkEnablePrinterPassword.Checked ? strTrue : strFalse);
        
            string xpath = "/Configurations";            

            //Add Node
            XmlNode oldConfiguration = doc.SelectSingleNode(xpath + "/Configuration[@ModuleName='Password Protection']");
            XmlNode root = doc.SelectSingleNode(xpath);
            if (oldConfiguration != null)
            {
                // Replacing instead of appending keeps a single Password Protection block, however
                // many times Save runs.
                root.ReplaceChild(configuration, oldConfiguration);
            }
            else
            {
                root.AppendChild(configuration);
            }


            //Create Sub Nodes
            //Create delay
            XmlElement xe1 = doc.CreateElement("PassWordAfterDelay");
            // Each of the three schedule elements records its radio button as "True" or "False",
            // the exact strings LoadConfiguration compares against.
            string strEnabled;
            if (rdoDelay.Checked)
                strEnabled = strTrue;
            else
                strEnabled = strFalse;
            xe1.SetAttribute("Enabled", strEnabled);
            configuration.AppendChild(xe1);
            XmlElement xesub = doc.CreateElement("DelayHours");
            // Stores the combo's selected item text, which LoadConfiguration later assigns back to
            // the combo's Text.
            delayTime = cmbDelay.SelectedItem.ToString();
            xesub.SetAttribute("DelayTime", delayTime);
            xe1.AppendChild(xesub);

            // Resulting layout: Configuration ModuleName="Password Protection" Enabled, holding
            // PassWordAfterDelay with a DelayHours DelayTime child, then PassWordBeforePrint and
            // PassWordOnfirstCard, each with an Enabled attribute.
            XmlElement xe2 = doc.CreateElement("PassWordBeforePrint");
            if (rdoBeforeEachPrint.Checked)
                strEnabled = strTrue;
            else
                strEnabled = strFalse;
            xe2.SetAttribute("Enabled", strEnabled);            
            configuration.AppendChild(xe2);

            XmlElement xe3 = doc.CreateElement("PassWordOnfirstCard");
            if (rdoFirstPrintofDay.Checked)
                strEnabled = strTrue;
            else
                strEnabled = strFalse;
            xe3.SetAttribute("Enabled", strEnabled);            
            configuration.AppendChild(xe3);

            // Save to File            
            doc.Save(filename);
        }

        private void LoadConfiguration()
        {
            string fileName;
            SDK_Password pw = new SDK_Password(m_strPrinterName);

            //Get a Fully Qualified Path to the File Name
            fileName = pw.getConfigurationFile();

            // A missing registration or a missing file leaves the controls as they are, so the
            // defaults set by AppletSelectionNotification stay.
            if (fileName == null || fileName == "")
            {
                //Do Nothing
            }
            else
            {
                //Check if File Exists.
                System.IO.FileInfo newFile = new System.IO.FileInfo(fileName);
                if (newFile.Exists == false)
                {
                    fileName = null; //Does Not Exist
                }

            }

            if (fileName != null)
            {
                if (fileName != "")
                {
                    try
                    {
                        //Found the XML File and loading Configuration
                        XmlReaderSettings settings = new XmlReaderSettings();
                        settings.XmlResolver = null;
                        XPathDocument mydata;
                        using (XmlReader reader = XmlReader.Create(fileName, settings))
                            mydata = new XPathDocument(reader);
                        XPathNavigator nav = mydata.CreateNavigator();
                        XPathNodeIterator iter;

                        //Check if Component is supported
                        string xPath = "/Configurations/Configuration[@ModuleName='Password Protection']";
                        iter = nav.Select(xPath);
                        // Count reports all matches regardless of the MoveNext position. MoveNext
                        // is still needed so Current points at the first match.
                        iter.MoveNext();
                        if (iter.Count > 0)
                        {
                            //Found the Configuration
                            if ("True" == iter.Current.GetAttribute("Enabled", iter.Current.NamespaceURI))
                            {
                                chkEnablePrinterPassword.Checked = true;
                                grpSettings.Enabled = true;
                            }
                            else
                            {
                                chkEnablePrinterPassword.Checked = false;
                                grpSettings.Enabled = false;
                            }
                        }

                        iter = nav.Select(xPath + "/PassWordAfterDelay");
                        iter.MoveNext();
                        if (iter.Count > 0)
                        {
                            //Found the Configuration
                            if ("True" == iter.Current.GetAttribute("Enabled", iter.Current.NamespaceURI))
                            {
                                // Checking rdoDelay raises rdoDelay_CheckedChanged, which enables
                                // the delay combo.
                                rdoDelay.Checked = true;
                            }
                            else
                            {
                                rdoDelay.Checked = false;
                            }

                            //Loading the time data fot hour
                            XPathNodeIterator xi = iter.Current.SelectDescendants(XPathNodeType.Element, false);
                            xi.MoveNext();
                            string timetoSelect = xi.Current.GetAttribute("DelayTime", iter.Current.NamespaceURI);
                            cmbDelay.Text = timetoSelect;

                        }

                        iter = nav.Select(xPath + "/PassWordBeforePrint");
                        iter.MoveNext();
                        if (iter.Count > 0)
                        {
                            //Found the Configuration
                            if ("True" == iter.Current.GetAttribute("Enabled", iter.Current.NamespaceURI))
                            {
                                rdoBeforeEachPrint.Checked = true;
                                // With either of the other schedules set, the delay combo is
                                // disabled even if the file also marks the delay as enabled.
                                cmbDelay.Enabled = false;
                            }
                            else
                            {
                                rdoBeforeEachPrint.Checked = false;
                            }
                        }

                        iter = nav.Select(xPath + "/PassWordOnfirstCard");
                        iter.MoveNext();
                        if (iter.Count > 0)
                        {
                            //Found the Configuration
                            if ("True" == iter.Current.GetAttribute("Enabled", iter.Current.NamespaceURI))
                            {
                                rdoFirstPrintofDay.Checked = true;
                                cmbDelay.Enabled = false;
                            }
                            else
                            {
                                rdoFirstPrintofDay.Checked = false;
                            }
                        }
                    }
                    catch
                    { }
                }
            }
        }

        private void Password_ControlForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Follows the same Yes/No/Cancel rules as PromptToSaveBeforeProceeding; Cancel also
            // keeps the form open and brings it to the front.
            if (dirty)
            {
                DialogResult res = XtraMessageBox.Show(Resources.strSaveChangesQuestion, Resources.strSaveChanges, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    Save();
                }
                else if (res == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    this.Activate();
                }
            }
        }

        private void btnEnablePrint_Click(object sender, EventArgs e)
        {
            using (Password thepassword = new Password())
            {
                if (thepassword.ShowDialog() == DialogResult.OK)
                    strPassword = thepassword.txtPassword.Text;
                else
                    return;
            }

            SDK_Password pass = new SDK_Password(m_strPrinterName);
            // The error message is shown when enablePrint returns true.
            if (pass.enablePrint(strPassword))
            {
                XtraMessageBox.Show(Resources.strErrorChangingPasswordStatus, Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                
            }
        }

        #endregion

        /// <summary>
        /// Printer name passed to every SDK call, filled from the parent form's globals when the
        /// applet is selected.
        /// </summary>
        private string m_strPrinterName = string.Empty;
        /// <summary>
        /// Last password entered in the Password dialog, kept after the dialog closes.
        /// </summary>
        private string strPassword;
        /// <summary>
        /// Set by control handlers and cleared after loading and after Save; the save prompts read
        /// it.
        /// </summary>
        private bool dirty;
        /// <summary>
        /// Both the before-each-print and first-print-of-day radio buttons use this handler.
        /// </summary>
        private void rdoBeforeEachPrint_CheckedChanged(object sender, EventArgs e)
        {
            dirty = true;
        }

        private void barButtonChangePassword_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ChangePassword();
        }

        private void barButtonSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Save();
        }

        private void cmbDelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            dirty = true;
        }
    }
}
