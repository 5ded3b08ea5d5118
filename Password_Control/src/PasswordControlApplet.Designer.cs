namespace Garderio.Workbench
{
    partial class PasswordControlApplet
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordControlApplet));
            this.grpSettings = new DevExpress.XtraEditors.GroupControl();
            this.cmbDelay = new DevExpress.XtraEditors.ComboBoxEdit();
            this.rdoFirstPrintofDay = new DevExpress.XtraEditors.CheckEdit();
            this.rdoBeforeEachPrint = new DevExpress.XtraEditors.CheckEdit();
            this.rdoDelay = new DevExpress.XtraEditors.CheckEdit();
            this.chkEnablePrinterPassword = new DevExpress.XtraEditors.CheckEdit();
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.barButtonSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonChangePassword = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSettings)).BeginInit();
            this.grpSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoFirstPrintofDay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoBeforeEachPrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoDelay.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnablePrinterPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.grpSettings);
            this.clientPanel.Controls.Add(this.chkEnablePrinterPassword);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu1;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonSave,
            this.barButtonChangePassword});
            this.ribbon.MaxItemId = 2;
            resources.ApplyResources(this.ribbon, "ribbon");
            // 
            // grpSettings
            // 
            resources.ApplyResources(this.grpSettings, "grpSettings");
            this.grpSettings.Controls.Add(this.cmbDelay);
            this.grpSettings.Controls.Add(this.rdoFirstPrintofDay);
            this.grpSettings.Controls.Add(this.rdoBeforeEachPrint);
            this.grpSettings.Controls.Add(this.rdoDelay);
            this.grpSettings.Name = "grpSettings";
            // 
            // cmbDelay
            // 
            resources.ApplyResources(this.cmbDelay, "cmbDelay");
            this.cmbDelay.Name = "cmbDelay";
            this.cmbDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cmbDelay.Properties.Buttons"))))});
            this.cmbDelay.Properties.Items.AddRange(new object[] {
            resources.GetString("cmbDelay.Properties.Items"),
			resources.GetString("cmbDelay.Properties.Items1"),
			resources.GetString("cmbDelay.Properties.Items2"),
			resources.GetString("cmbDelay.Properties.Items3")});
            this.cmbDelay.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbDelay.SelectedIndexChanged += new System.EventHandler(this.cmbDelay_SelectedIndexChanged);
            // 
            // rdoFirstPrintofDay
            // 
            resources.ApplyResources(this.rdoFirstPrintofDay, "rdoFirstPrintofDay");
            this.rdoFirstPrintofDay.Name = "rdoFirstPrintofDay";
            this.rdoFirstPrintofDay.Properties.AutoWidth = true;
            this.rdoFirstPrintofDay.Properties.Caption = resources.GetString("rdoFirstPrintofDay.Properties.Caption");
            this.rdoFirstPrintofDay.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rdoFirstPrintofDay.Properties.RadioGroupIndex = 1;
            this.rdoFirstPrintofDay.TabStop = false;
            this.rdoFirstPrintofDay.CheckedChanged += new System.EventHandler(this.rdoBeforeEachPrint_CheckedChanged);
            // 
            // rdoBeforeEachPrint
            // 
            resources.ApplyResources(this.rdoBeforeEachPrint, "rdoBeforeEachPrint");
            this.rdoBeforeEachPrint.Name = "rdoBeforeEachPrint";
            this.rdoBeforeEachPrint.Properties.AutoWidth = true;
            this.rdoBeforeEachPrint.Properties.Caption = resources.GetString("rdoBeforeEachPrint.Properties.Caption");
            this.rdoBeforeEachPrint.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rdoBeforeEachPrint.Properties.RadioGroupIndex = 1;
            this.rdoBeforeEachPrint.TabStop = false;
            this.rdoBeforeEachPrint.CheckedChanged += new System.EventHandler(this.rdoBeforeEachPrint_CheckedChanged);
            // 
            // rdoDelay
            // 
            resources.ApplyResources(this.rdoDelay, "rdoDelay");
            this.rdoDelay.Name = "rdoDelay";
            this.rdoDelay.Properties.AutoWidth = true;
            this.rdoDelay.Properties.Caption = resources.GetString("rdoDelay.Properties.Caption");
            this.rdoDelay.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rdoDelay.Properties.RadioGroupIndex = 1;
            this.rdoDelay.CheckedChanged += new System.EventHandler(this.rdoDelay_CheckedChanged);
            // 
            // chkEnablePrinterPassword
            // 
            resources.ApplyResources(this.chkEnablePrinterPassword, "chkEnablePrinterPassword");
            this.chkEnablePrinterPassword.Name = "chkEnablePrinterPassword";
            this.chkEnablePrinterPassword.Properties.AutoWidth = true;
            this.chkEnablePrinterPassword.Properties.Caption = resources.GetString("chkEnablePrinterPassword.Properties.Caption");
            this.chkEnablePrinterPassword.CheckedChanged += new System.EventHandler(this.chkEnablePrinterPassword_CheckedChanged);
            this.chkEnablePrinterPassword.Click += new System.EventHandler(this.chkEnablePrinterPassword_Click);
            // 
            // applicationMenu1
            // 
            this.applicationMenu1.BottomPaneControlContainer = null;
            this.applicationMenu1.ItemLinks.Add(this.barButtonSave);
            this.applicationMenu1.ItemLinks.Add(this.barButtonChangePassword);
            this.applicationMenu1.Name = "applicationMenu1";
            this.applicationMenu1.Ribbon = this.ribbon;
            this.applicationMenu1.RightPaneControlContainer = null;
            // 
            // barButtonSave
            // 
            resources.ApplyResources(this.barButtonSave, "barButtonSave");
            this.barButtonSave.Glyph = global::Garderio.Workbench.Properties.Resources.Save;
            this.barButtonSave.Id = 0;
            this.barButtonSave.Name = "barButtonSave";
            this.barButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSave_ItemClick);
            // 
            // barButtonChangePassword
            // 
            resources.ApplyResources(this.barButtonChangePassword, "barButtonChangePassword");
            this.barButtonChangePassword.Glyph = global::Garderio.Workbench.Properties.Resources.Key;
            this.barButtonChangePassword.Id = 1;
            this.barButtonChangePassword.Name = "barButtonChangePassword";
            this.barButtonChangePassword.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonChangePassword_ItemClick);
            // 
            // PasswordControlApplet
            // 
            this.AppletApplicationShortcut = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control)
                        | System.Windows.Forms.Keys.Alt)));
            this.AppletIconImage = global::Garderio.Workbench.Properties.Resources.password;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PasswordControlApplet";
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSettings)).EndInit();
            this.grpSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoFirstPrintofDay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoBeforeEachPrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoDelay.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnablePrinterPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl grpSettings;
        private DevExpress.XtraEditors.CheckEdit rdoFirstPrintofDay;
        private DevExpress.XtraEditors.CheckEdit rdoBeforeEachPrint;
        private DevExpress.XtraEditors.CheckEdit rdoDelay;
        private DevExpress.XtraEditors.CheckEdit chkEnablePrinterPassword;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonSave;
        private DevExpress.XtraBars.BarButtonItem barButtonChangePassword;
        private DevExpress.XtraEditors.ComboBoxEdit cmbDelay;
    }
}
