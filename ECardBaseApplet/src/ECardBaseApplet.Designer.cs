namespace Garderio.Workbench {
    partial class ECardBaseApplet {
        
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl grpComPort;
        private DevExpress.XtraEditors.GroupControl grpPCSC;
        private DevExpress.XtraEditors.CheckEdit chkUsePCSC;
        private DevExpress.XtraEditors.GroupControl groupBox1;
        private DevExpress.XtraEditors.PanelControl pnlComm;
        protected DevExpress.XtraEditors.SimpleButton btnCommRunTest;
        private DevExpress.XtraEditors.PanelControl pnlPCSC;
        private DevExpress.XtraEditors.SimpleButton btnPCSCRunTests;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.ListBoxControl lstData;
        protected DevExpress.XtraEditors.ComboBoxEdit cmbPCSCReader;
        protected DevExpress.XtraEditors.ComboBoxEdit cboCommActions;
        protected DevExpress.XtraEditors.ComboBoxEdit cmbComPorts;
        private DevExpress.XtraEditors.ComboBoxEdit cboPCSCActions;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ECardBaseApplet));
            this.grpComPort = new DevExpress.XtraEditors.GroupControl();
            this.cmbComPorts = new DevExpress.XtraEditors.ComboBoxEdit();
            this.grpPCSC = new DevExpress.XtraEditors.GroupControl();
            this.cmbPCSCReader = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkUsePCSC = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.pnlPCSC = new DevExpress.XtraEditors.PanelControl();
            this.cboPCSCActions = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnPCSCRunTests = new DevExpress.XtraEditors.SimpleButton();
            this.pnlComm = new DevExpress.XtraEditors.PanelControl();
            this.cboCommActions = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnCommRunTest = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.lstData = new DevExpress.XtraEditors.ListBoxControl();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpComPort)).BeginInit();
            this.grpComPort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbComPorts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPCSC)).BeginInit();
            this.grpPCSC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPCSCReader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePCSC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPCSC)).BeginInit();
            this.pnlPCSC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboPCSCActions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlComm)).BeginInit();
            this.pnlComm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboCommActions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstData)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.AccessibleName = null;
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.groupBox1);
            this.clientPanel.Controls.Add(this.chkUsePCSC);
            this.clientPanel.Controls.Add(this.grpComPort);
            this.clientPanel.Controls.Add(this.grpPCSC);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // ribbon
            // 
            resources.ApplyResources(this.ribbon, "ribbon");
            // 
            // grpComPort
            // 
            this.grpComPort.Controls.Add(this.cmbComPorts);
            resources.ApplyResources(this.grpComPort, "grpComPort");
            this.grpComPort.Name = "grpComPort";
            // 
            // cmbComPorts
            // 
            resources.ApplyResources(this.cmbComPorts, "cmbComPorts");
            this.cmbComPorts.MenuManager = this.ribbon;
            this.cmbComPorts.Name = "cmbComPorts";
            this.cmbComPorts.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbComPorts.Properties.Buttons"))))});
            this.cmbComPorts.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // grpPCSC
            // 
            this.grpPCSC.Controls.Add(this.cmbPCSCReader);
            resources.ApplyResources(this.grpPCSC, "grpPCSC");
            this.grpPCSC.Name = "grpPCSC";
            // 
            // cmbPCSCReader
            // 
            resources.ApplyResources(this.cmbPCSCReader, "cmbPCSCReader");
            this.cmbPCSCReader.MenuManager = this.ribbon;
            this.cmbPCSCReader.Name = "cmbPCSCReader";
            this.cmbPCSCReader.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbPCSCReader.Properties.Buttons"))))});
            this.cmbPCSCReader.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // chkUsePCSC
            // 
            resources.ApplyResources(this.chkUsePCSC, "chkUsePCSC");
            this.chkUsePCSC.Name = "chkUsePCSC";
            this.chkUsePCSC.Properties.Caption = resources.GetString("chkUsePCSC.Properties.Caption");
            this.chkUsePCSC.CheckedChanged += new System.EventHandler(this.chkUsePCSC_CheckedChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.pnlPCSC);
            this.groupBox1.Controls.Add(this.pnlComm);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnClear);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lstData);
            this.groupBox1.Name = "groupBox1";
            // 
            // pnlPCSC
            // 
            this.pnlPCSC.Controls.Add(this.cboPCSCActions);
            this.pnlPCSC.Controls.Add(this.btnPCSCRunTests);
            resources.ApplyResources(this.pnlPCSC, "pnlPCSC");
            this.pnlPCSC.Name = "pnlPCSC";
            // 
            // cboPCSCActions
            // 
            resources.ApplyResources(this.cboPCSCActions, "cboPCSCActions");
            this.cboPCSCActions.MenuManager = this.ribbon;
            this.cboPCSCActions.Name = "cboPCSCActions";
            this.cboPCSCActions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboPCSCActions.Properties.Buttons"))))});
            this.cboPCSCActions.Properties.Items.AddRange(new object[] {
            resources.GetString("cboPCSCActions.Properties.Items"),
            resources.GetString("cboPCSCActions.Properties.Items1"),
            resources.GetString("cboPCSCActions.Properties.Items2"),
            resources.GetString("cboPCSCActions.Properties.Items3"),
            resources.GetString("cboPCSCActions.Properties.Items4"),
            resources.GetString("cboPCSCActions.Properties.Items5"),
            resources.GetString("cboPCSCActions.Properties.Items6"),
            resources.GetString("cboPCSCActions.Properties.Items7"),
            resources.GetString("cboPCSCActions.Properties.Items8")});
            this.cboPCSCActions.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // btnPCSCRunTests
            // 
            resources.ApplyResources(this.btnPCSCRunTests, "btnPCSCRunTests");
            this.btnPCSCRunTests.Name = "btnPCSCRunTests";
            this.btnPCSCRunTests.Click += new System.EventHandler(this.btnPCSCRunTests_Click);
            // 
            // pnlComm
            // 
            this.pnlComm.Controls.Add(this.cboCommActions);
            this.pnlComm.Controls.Add(this.btnCommRunTest);
            resources.ApplyResources(this.pnlComm, "pnlComm");
            this.pnlComm.Name = "pnlComm";
            // 
            // cboCommActions
            // 
            resources.ApplyResources(this.cboCommActions, "cboCommActions");
            this.cboCommActions.MenuManager = this.ribbon;
            this.cboCommActions.Name = "cboCommActions";
            this.cboCommActions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboCommActions.Properties.Buttons"))))});
            this.cboCommActions.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // btnCommRunTest
            // 
            resources.ApplyResources(this.btnCommRunTest, "btnCommRunTest");
            this.btnCommRunTest.Name = "btnCommRunTest";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lstData
            // 
            resources.ApplyResources(this.lstData, "lstData");
            this.lstData.HorizontalScrollbar = true;
            this.lstData.Name = "lstData";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // ECardBaseApplet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ECardBaseApplet";
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpComPort)).EndInit();
            this.grpComPort.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbComPorts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPCSC)).EndInit();
            this.grpPCSC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbPCSCReader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUsePCSC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPCSC)).EndInit();
            this.pnlPCSC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboPCSCActions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlComm)).EndInit();
            this.pnlComm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboCommActions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstData)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
