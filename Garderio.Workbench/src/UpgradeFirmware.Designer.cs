namespace Garderio.Workbench
{
    partial class UpgradeFirmware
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeFirmware));
            this.pictureBox1 = new DevExpress.XtraEditors.PictureEdit();
            this.lblUpgrade = new DevExpress.XtraEditors.LabelControl();
            this.grpFirmwareInfo = new DevExpress.XtraEditors.GroupControl();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.txtFirmwareFile = new DevExpress.XtraEditors.TextEdit();
            this.lblNewFirmare = new DevExpress.XtraEditors.LabelControl();
            this.lbFirmwareVersion = new DevExpress.XtraEditors.LabelControl();
            this.lblCurrentFirmwareVersion = new DevExpress.XtraEditors.LabelControl();
            this.lblCheckforUpdates = new DevExpress.XtraEditors.LabelControl();
            this.lnkGarderioSupport = new DevExpress.XtraEditors.HyperLinkEdit();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFirmwareInfo)).BeginInit();
            this.grpFirmwareInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFirmwareFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkGarderioSupport.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.EditValue = global::Garderio.Workbench.Properties.Resources.Print;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Properties.AccessibleDescription = null;
            this.pictureBox1.Properties.AccessibleName = null;
            // 
            // lblUpgrade
            // 
            this.lblUpgrade.AccessibleDescription = null;
            this.lblUpgrade.AccessibleName = null;
            resources.ApplyResources(this.lblUpgrade, "lblUpgrade");
            this.lblUpgrade.Appearance.Options.UseTextOptions = true;
            this.lblUpgrade.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblUpgrade.Name = "lblUpgrade";
            // 
            // grpFirmwareInfo
            // 
            this.grpFirmwareInfo.AccessibleDescription = null;
            this.grpFirmwareInfo.AccessibleName = null;
            resources.ApplyResources(this.grpFirmwareInfo, "grpFirmwareInfo");
            this.grpFirmwareInfo.Controls.Add(this.btnBrowse);
            this.grpFirmwareInfo.Controls.Add(this.txtFirmwareFile);
            this.grpFirmwareInfo.Controls.Add(this.lblNewFirmare);
            this.grpFirmwareInfo.Controls.Add(this.lbFirmwareVersion);
            this.grpFirmwareInfo.Controls.Add(this.lblCurrentFirmwareVersion);
            this.grpFirmwareInfo.Name = "grpFirmwareInfo";
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleDescription = null;
            this.btnBrowse.AccessibleName = null;
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.BackgroundImage = null;
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtFirmwareFile
            // 
            resources.ApplyResources(this.txtFirmwareFile, "txtFirmwareFile");
            this.txtFirmwareFile.BackgroundImage = null;
            this.txtFirmwareFile.EditValue = null;
            this.txtFirmwareFile.Name = "txtFirmwareFile";
            this.txtFirmwareFile.Properties.AccessibleDescription = null;
            this.txtFirmwareFile.Properties.AccessibleName = null;
            this.txtFirmwareFile.Properties.AutoHeight = ((bool)(resources.GetObject("txtFirmwareFile.Properties.AutoHeight")));
            this.txtFirmwareFile.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtFirmwareFile.Properties.Mask.AutoComplete")));
            this.txtFirmwareFile.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtFirmwareFile.Properties.Mask.BeepOnError")));
            this.txtFirmwareFile.Properties.Mask.EditMask = resources.GetString("txtFirmwareFile.Properties.Mask.EditMask");
            this.txtFirmwareFile.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtFirmwareFile.Properties.Mask.IgnoreMaskBlank")));
            this.txtFirmwareFile.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtFirmwareFile.Properties.Mask.MaskType")));
            this.txtFirmwareFile.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtFirmwareFile.Properties.Mask.PlaceHolder")));
            this.txtFirmwareFile.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtFirmwareFile.Properties.Mask.SaveLiteral")));
            this.txtFirmwareFile.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtFirmwareFile.Properties.Mask.ShowPlaceHolders")));
            this.txtFirmwareFile.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtFirmwareFile.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtFirmwareFile.Properties.NullValuePrompt = resources.GetString("txtFirmwareFile.Properties.NullValuePrompt");
            // 
            // lblNewFirmare
            // 
            this.lblNewFirmare.AccessibleDescription = null;
            this.lblNewFirmare.AccessibleName = null;
            resources.ApplyResources(this.lblNewFirmare, "lblNewFirmare");
            this.lblNewFirmare.Name = "lblNewFirmare";
            // 
            // lbFirmwareVersion
            // 
            this.lbFirmwareVersion.AccessibleDescription = null;
            this.lbFirmwareVersion.AccessibleName = null;
            resources.ApplyResources(this.lbFirmwareVersion, "lbFirmwareVersion");
            this.lbFirmwareVersion.Name = "lbFirmwareVersion";
            // 
            // lblCurrentFirmwareVersion
            // 
            this.lblCurrentFirmwareVersion.AccessibleDescription = null;
            this.lblCurrentFirmwareVersion.AccessibleName = null;
            resources.ApplyResources(this.lblCurrentFirmwareVersion, "lblCurrentFirmwareVersion");
            this.lblCurrentFirmwareVersion.Name = "lblCurrentFirmwareVersion";
            // 
            // lblCheckforUpdates
            // 
            this.lblCheckforUpdates.AccessibleDescription = null;
            this.lblCheckforUpdates.AccessibleName = null;
            resources.ApplyResources(this.lblCheckforUpdates, "lblCheckforUpdates");
            this.lblCheckforUpdates.Name = "lblCheckforUpdates";
            // 
            // lnkGarderioSupport
            // 
            resources.ApplyResources(this.lnkGarderioSupport, "lnkGarderioSupport");
            this.lnkGarderioSupport.BackgroundImage = null;
            this.lnkGarderioSupport.Name = "lnkGarderioSupport";
            this.lnkGarderioSupport.Properties.AccessibleDescription = null;
            this.lnkGarderioSupport.Properties.AccessibleName = null;
            this.lnkGarderioSupport.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lnkGarderioSupport.Properties.Appearance.Options.UseBackColor = true;
            this.lnkGarderioSupport.Properties.AutoHeight = ((bool)(resources.GetObject("lnkGarderioSupport.Properties.AutoHeight")));
            this.lnkGarderioSupport.Properties.Caption = resources.GetString("lnkGarderioSupport.Properties.Caption");
            this.lnkGarderioSupport.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("lnkGarderioSupport.Properties.Mask.AutoComplete")));
            this.lnkGarderioSupport.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("lnkGarderioSupport.Properties.Mask.BeepOnError")));
            this.lnkGarderioSupport.Properties.Mask.EditMask = resources.GetString("lnkGarderioSupport.Properties.Mask.EditMask");
            this.lnkGarderioSupport.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("lnkGarderioSupport.Properties.Mask.IgnoreMaskBlank")));
            this.lnkGarderioSupport.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("lnkGarderioSupport.Properties.Mask.MaskType")));
            this.lnkGarderioSupport.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("lnkGarderioSupport.Properties.Mask.PlaceHolder")));
            this.lnkGarderioSupport.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("lnkGarderioSupport.Properties.Mask.SaveLiteral")));
            this.lnkGarderioSupport.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("lnkGarderioSupport.Properties.Mask.ShowPlaceHolders")));
            this.lnkGarderioSupport.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("lnkGarderioSupport.Properties.Mask.UseMaskAsDisplayFormat")));
            this.lnkGarderioSupport.Properties.NullValuePrompt = resources.GetString("lnkGarderioSupport.Properties.NullValuePrompt");
            this.lnkGarderioSupport.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.lnkGarderioSupport_OpenLink);
            // 
            // ofd
            // 
            resources.ApplyResources(this.ofd, "ofd");
            this.ofd.RestoreDirectory = true;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.UpgradeFirmware_OKButtonClick);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // UpgradeFirmware
            // 
            this.AcceptButton = this.btnOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lnkGarderioSupport);
            this.Controls.Add(this.lblCheckforUpdates);
            this.Controls.Add(this.grpFirmwareInfo);
            this.Controls.Add(this.lblUpgrade);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.Name = "UpgradeFirmware";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFirmwareInfo)).EndInit();
            this.grpFirmwareInfo.ResumeLayout(false);
            this.grpFirmwareInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFirmwareFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lnkGarderioSupport.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.PictureEdit pictureBox1;
        private DevExpress.XtraEditors.LabelControl lblUpgrade;
        private DevExpress.XtraEditors.GroupControl grpFirmwareInfo;
        private DevExpress.XtraEditors.LabelControl lblCheckforUpdates;
        private DevExpress.XtraEditors.HyperLinkEdit lnkGarderioSupport;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private DevExpress.XtraEditors.TextEdit txtFirmwareFile;
        private DevExpress.XtraEditors.LabelControl lblNewFirmare;
        private DevExpress.XtraEditors.LabelControl lbFirmwareVersion;
        private DevExpress.XtraEditors.LabelControl lblCurrentFirmwareVersion;
        private System.Windows.Forms.OpenFileDialog ofd;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
