/*
 * Lists a printer's tests of one of two kinds and runs the one the user picks, inside a ribbon
 * applet. When the applet is selected, it reads a printer name from the parent form's Globals,
 * builds a Printers object, checks the Mech radio and loads that kind of test. GetTests asks the
 * printer for mech or self tests and binds its TestList to the list box. The run button or a
 * double-click passes the selected position to Runtest. m_printer is null until the first
 * selection, so loading or running before then ends in the error message box, as do any other
 * failures.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ELBETO.RibbonApp;
using DevExpress.XtraEditors;

namespace Garderio.Workbench
{
	public class Run_TestsApplet : RibbonAppletForm
	{
		//
		// -------- Instance variable declarations -------------
		//
		private System.ComponentModel.IContainer components;

        DevExpress.XtraEditors.GroupControl groupboxChooseTest;
        DevExpress.XtraEditors.ListBoxControl listBoxTests;
        DevExpress.XtraEditors.SimpleButton btnRunTest;
        DevExpress.XtraEditors.GroupControl groupBoxTestType;
        DevExpress.XtraEditors.CheckEdit rdoMech;
        DevExpress.XtraEditors.CheckEdit rdoSelfTest;
		//
		//-------------- business logic ---------------
		//
	    private string m_strPrinterName;
	    /// <summary>
	    /// Rebuilt on every selection; its TestList is the list box's data source, so list
	    /// positions match the indexes passed to Runtest.
	    /// </summary>
	    private Garderio.Workbench.Printer.Printers m_printer;
		
		
		#region Windows Form Designer generated code

		/// <summary>
		/// Releases the designer container only on an explicit dispose, then lets the base form
		/// release the rest.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Both radios use RadioGroupIndex 1, so checking one clears the other, and both are wired
		/// to the same handler. The applet gets the Ctrl+Alt+R shortcut, and captions and layout
		/// come from the form's resources.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Run_TestsApplet));
            this.groupboxChooseTest = new DevExpress.XtraEditors.GroupControl();
            this.listBoxTests = new DevExpress.XtraEditors.ListBoxControl();
            this.btnRunTest = new DevExpress.XtraEditors.SimpleButton();
            this.groupBoxTestType = new DevExpress.XtraEditors.GroupControl();
            this.rdoMech = new DevExpress.XtraEditors.CheckEdit();
            this.rdoSelfTest = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupboxChooseTest)).BeginInit();
            this.groupboxChooseTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxTests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxTestType)).BeginInit();
            this.groupBoxTestType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdoMech.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoSelfTest.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.AccessibleDescription = null;
            this.ribbonStatusBar.AccessibleName = null;
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.ribbonStatusBar.BackgroundImage = null;
            this.ribbonStatusBar.Font = null;
            // 
            // clientPanel
            // 
            this.clientPanel.AccessibleDescription = null;
            this.clientPanel.AccessibleName = null;
            resources.ApplyResources(this.clientPanel, "clientPanel");
            this.clientPanel.Controls.Add(this.groupboxChooseTest);
            this.clientPanel.Controls.Add(this.groupBoxTestType);
            // 
            // ribbon
            // 
            this.ribbon.AccessibleDescription = null;
            this.ribbon.AccessibleName = null;
            resources.ApplyResources(this.ribbon, "ribbon");
            this.ribbon.BackgroundImage = null;
            this.ribbon.Font = null;
            // 
            // groupboxChooseTest
            // 
            this.groupboxChooseTest.AccessibleDescription = null;
            this.groupboxChooseTest.AccessibleName = null;
            resources.ApplyResources(this.groupboxChooseTest, "groupboxChooseTest");
            this.groupboxChooseTest.Controls.Add(this.listBoxTests);
            this.groupboxChooseTest.Controls.Add(this.btnRunTest);
            this.groupboxChooseTest.Name = "groupboxChooseTest";
            // 
            // listBoxTests
            // 
            this.listBoxTests.AccessibleDescription = null;
            this.listBoxTests.AccessibleName = null;
            resources.ApplyResources(this.listBoxTests, "listBoxTests");
            this.listBoxTests.BackgroundImage = null;
            this.listBoxTests.Name = "listBoxTests";
            this.listBoxTests.DoubleClick += new System.EventHandler(this.lstTests_DoubleClick);
            // 
            // btnRunTest
            // 
            this.btnRunTest.AccessibleDescription = null;
            this.btnRunTest.AccessibleName = null;
            resources.ApplyResources(this.btnRunTest, "btnRunTest");
            this.btnRunTest.BackgroundImage = null;
            this.btnRunTest.Name = "btnRunTest";
            this.btnRunTest.Click += new System.EventHandler(this.btnRunTest_Click);
            // 
            // groupBoxTestType
            // 
            this.groupBoxTestType.AccessibleDescription = null;
            this.groupBoxTestType.AccessibleName = null;
            resources.ApplyResources(this.groupBoxTestType, "groupBoxTestType");
            this.groupBoxTestType.Controls.Add(this.rdoMech);
            this.groupBoxTestType.Controls.Add(this.rdoSelfTest);
            this.groupBoxTestType.Name = "groupBoxTestType";
            // 
            // rdoMech
            // 
            resources.ApplyResources(this.rdoMech, "rdoMech");
            this.rdoMech.BackgroundImage = null;
            this.rdoMech.Name = "rdoMech";
            // 
            // rdoMech.Properties
            // 
            this.rdoMech.Properties.AccessibleDescription = null;
            this.rdoMech.Properties.AccessibleName = null;
            this.rdoMech.Properties.AutoHeight = ((bool)(resources.GetObject("rdoMech.Properties.AutoHeight")));
            this.rdoMech.Properties.AutoWidth = true;
            this.rdoMech.Properties.Caption = resources.GetString("rdoMech.Properties.Caption");
            this.rdoMech.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rdoMech.Properties.DisplayValueChecked = resources.GetString("rdoMech.Properties.DisplayValueChecked");
            this.rdoMech.Properties.DisplayValueGrayed = resources.GetString("rdoMech.Properties.DisplayValueGrayed");
            this.rdoMech.Properties.DisplayValueUnchecked = resources.GetString("rdoMech.Properties.DisplayValueUnchecked");
            this.rdoMech.Properties.RadioGroupIndex = 1;
            this.rdoMech.TabStop = false;
            this.rdoMech.CheckedChanged += new System.EventHandler(this.rdoMech_CheckedChanged);
            // 
            // rdoSelfTest
            // 
            resources.ApplyResources(this.rdoSelfTest, "rdoSelfTest");
            this.rdoSelfTest.BackgroundImage = null;
            this.rdoSelfTest.Name = "rdoSelfTest";
            // 
            // rdoSelfTest.Properties
            // 
            this.rdoSelfTest.Properties.AccessibleDescription = null;
            this.rdoSelfTest.Properties.AccessibleName = null;
            this.rdoSelfTest.Properties.AutoHeight = ((bool)(resources.GetObject("rdoSelfTest.Properties.AutoHeight")));
            this.rdoSelfTest.Properties.AutoWidth = true;
            this.rdoSelfTest.Properties.Caption = resources.GetString("rdoSelfTest.Properties.Caption");
            this.rdoSelfTest.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rdoSelfTest.Properties.DisplayValueChecked = resources.GetString("rdoSelfTest.Properties.DisplayValueChecked");
            this.rdoSelfTest.Properties.DisplayValueGrayed = resources.GetString("rdoSelfTest.Properties.DisplayValueGrayed");
            this.rdoSelfTest.Properties.DisplayValueUnchecked = resources.GetString("rdoSelfTest.Properties.DisplayValueUnchecked");
            this.rdoSelfTest.Properties.RadioGroupIndex = 1;
            this.rdoSelfTest.TabStop = false;
            this.rdoSelfTest.CheckedChanged += new System.EventHandler(this.rdoMech_CheckedChanged);
            // 
            // Run_TestsApplet
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AppletApplicationShortcut = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt;
            this.AppletIconImage = global::Garderio.Workbench.Properties.Resources.run_tests;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Icon = null;
            this.Name = "Run_TestsApplet";
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupboxChooseTest)).EndInit();
            this.groupboxChooseTest.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxTests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxTestType)).EndInit();
            this.groupBoxTestType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdoMech.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoSelfTest.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		public Run_TestsApplet()
		{
			InitializeComponent();
		}

        public override string AssemblyName
        {
            get
            {
                // In the designer, fixed placeholder values are returned instead of reading the
                // running assembly.
                if (!this.DesignMode)
                {
                    return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public override Version AppletVersion
        {
            get
            {
                if (!this.DesignMode)
                {
                    return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                }
                else
                {
                    // Fixed designer version, paired with the empty assembly name above.
                    return new Version("1.0.0.0");
                }
            }
        }

        private void GetTests()
        {
            try
            {
                // The Get call fills m_printer.TestList, so it must run before the list is bound to it.
                if (rdoMech.Checked)
                {
                    m_printer.GetMechTests();
                }
                else
                {
                    m_printer.GetSelfTests();
                }

                listBoxTests.BeginUpdate();
                // DataSource is cleared before rebinding so the list redraws even if TestList is
                // the same collection object it was already bound to.
                listBoxTests.DataSource = null;
                listBoxTests.DataSource = m_printer.TestList;
                // Each TestList item must have a Text property for the list to show a caption.
                listBoxTests.DisplayMember = "Text";

                listBoxTests.EndUpdate();
            }
            catch (Exception ex)
            {
                // The exception source is shown with the message so the user can tell which
                // component failed to load the tests.
                string strMessage = string.Format("Message: {0} \nSource: {1}", ex.Message, ex.Source); 
                MessageBox.Show(strMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } 

        /// <summary>
        /// Both radio buttons share this handler. Switching type raises CheckedChanged on the one
        /// being cleared and the one being set, so GetTests can run twice per switch.
        /// </summary>
        private void rdoMech_CheckedChanged(object sender, EventArgs e)
        {
            GetTests();
        }

        private void btnRunTest_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndex is the position in the bound list, which is the same as the
                // position in m_printer.TestList.
                m_printer.Runtest(listBoxTests.SelectedIndex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Message: {0} \nSource: {1}", ex.Message, ex.Source), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lstTests_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no selected item does nothing.
            if (listBoxTests.SelectedItems.Count > 0)
            {
                btnRunTest_Click(sender, e);
            }
        }

        /// <summary>
        /// Only selection does anything; deselection leaves the current printer and list as they
        /// are.
        /// </summary>
        public override void AppletSelectionNotification(bool selected)
        {
            if (selected)
            {
                if (AppletParentForm.Globals.ContainsKey("PrinterName"))
                {
                    m_strPrinterName = AppletParentForm.Globals["PrinterName"].ToString();
                }
                // A new Printers object is built on every selection. If Globals has no
                // PrinterName, the name kept from the previous selection is used, or null the
                // first time.
                m_printer = new Printer.Printers(m_strPrinterName);

                // Setting Checked raises CheckedChanged only when the value changes. The explicit
                // GetTests call below makes sure the list still loads when Mech was already
                // checked.
                rdoMech.Checked = true;
                GetTests();
            }
        }
	}
}
