namespace Garderio.Workbench
{
    partial class Magnetic_EncodingApplet
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Form designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Magnetic_EncodingApplet));
            this.labelTrack3 = new DevExpress.XtraEditors.LabelControl();
            this.labelTrack2 = new DevExpress.XtraEditors.LabelControl();
            this.lblTrack1 = new DevExpress.XtraEditors.LabelControl();
            this.btnReadMag = new DevExpress.XtraEditors.SimpleButton();
            this.btnAutoFill = new DevExpress.XtraEditors.SimpleButton();
            this.grpOptions = new DevExpress.XtraEditors.GroupControl();
            this.btnSentinelInfo = new DevExpress.XtraEditors.SimpleButton();
            this.chkAutoSentinel = new DevExpress.XtraEditors.CheckEdit();
            this.chkPrint = new DevExpress.XtraEditors.CheckEdit();
            this.btnEncode = new DevExpress.XtraEditors.SimpleButton();
            this.txtTrack3 = new DevExpress.XtraEditors.TextEdit();
            this.txtTrack2 = new DevExpress.XtraEditors.TextEdit();
            this.txtTrack1 = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).BeginInit();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoSentinel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTrack3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTrack2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTrack1.Properties)).BeginInit();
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
            this.clientPanel.Controls.Add(this.labelTrack3);
            this.clientPanel.Controls.Add(this.labelTrack2);
            this.clientPanel.Controls.Add(this.lblTrack1);
            this.clientPanel.Controls.Add(this.btnReadMag);
            this.clientPanel.Controls.Add(this.btnAutoFill);
            this.clientPanel.Controls.Add(this.grpOptions);
            this.clientPanel.Controls.Add(this.btnEncode);
            this.clientPanel.Controls.Add(this.txtTrack3);
            this.clientPanel.Controls.Add(this.txtTrack2);
            this.clientPanel.Controls.Add(this.txtTrack1);
            // 
            // ribbon
            // 
            this.ribbon.AccessibleDescription = null;
            this.ribbon.AccessibleName = null;
            resources.ApplyResources(this.ribbon, "ribbon");
            this.ribbon.BackgroundImage = null;
            this.ribbon.Font = null;
            // 
            // labelTrack3
            // 
            this.labelTrack3.AccessibleDescription = null;
            this.labelTrack3.AccessibleName = null;
            resources.ApplyResources(this.labelTrack3, "labelTrack3");
            this.labelTrack3.Name = "labelTrack3";
            // 
            // labelTrack2
            // 
            this.labelTrack2.AccessibleDescription = null;
            this.labelTrack2.AccessibleName = null;
            resources.ApplyResources(this.labelTrack2, "labelTrack2");
            this.labelTrack2.Name = "labelTrack2";
            // 
            // lblTrack1
            // 
            this.lblTrack1.AccessibleDescription = null;
            this.lblTrack1.AccessibleName = null;
            resources.ApplyResources(this.lblTrack1, "lblTrack1");
            this.lblTrack1.Name = "lblTrack1";
            // 
            // btnReadMag
            // 
            this.btnReadMag.AccessibleDescription = null;
            this.btnReadMag.AccessibleName = null;
            resources.ApplyResources(this.btnReadMag, "btnReadMag");
            this.btnReadMag.BackgroundImage = null;
            this.btnReadMag.Name = "btnReadMag";
            this.btnReadMag.Click += new System.EventHandler(this.btnReadMag_Click);
            // 
            // btnAutoFill
            // 
            this.btnAutoFill.AccessibleDescription = null;
            this.btnAutoFill.AccessibleName = null;
            resources.ApplyResources(this.btnAutoFill, "btnAutoFill");
            this.btnAutoFill.BackgroundImage = null;
            this.btnAutoFill.Name = "btnAutoFill";
            this.btnAutoFill.Click += new System.EventHandler(this.btnAutoFill_Click);
            // 
            // grpOptions
            // 
            this.grpOptions.AccessibleDescription = null;
            this.grpOptions.AccessibleName = null;
            resources.ApplyResources(this.grpOptions, "grpOptions");
            this.grpOptions.Controls.Add(this.btnSentinelInfo);
            this.grpOptions.Controls.Add(this.chkAutoSentinel);
            this.grpOptions.Controls.Add(this.chkPrint);
            this.grpOptions.Name = "grpOptions";
            // 
            // btnSentinelInfo
            // 
            this.btnSentinelInfo.AccessibleDescription = null;
            this.btnSentinelInfo.AccessibleName = null;
            resources.ApplyResources(this.btnSentinelInfo, "btnSentinelInfo");
            this.btnSentinelInfo.BackgroundImage = null;
            this.btnSentinelInfo.Name = "btnSentinelInfo";
            this.btnSentinelInfo.Click += new System.EventHandler(this.btnSentinelInfo_Click);
            // 
            // chkAutoSentinel
            // 
            resources.ApplyResources(this.chkAutoSentinel, "chkAutoSentinel");
            this.chkAutoSentinel.BackgroundImage = null;
            this.chkAutoSentinel.Name = "chkAutoSentinel";
            this.chkAutoSentinel.Properties.AccessibleDescription = null;
            this.chkAutoSentinel.Properties.AccessibleName = null;
            this.chkAutoSentinel.Properties.AutoHeight = ((bool)(resources.GetObject("chkAutoSentinel.Properties.AutoHeight")));
            this.chkAutoSentinel.Properties.AutoWidth = true;
            this.chkAutoSentinel.Properties.Caption = resources.GetString("chkAutoSentinel.Properties.Caption");
            this.chkAutoSentinel.Properties.DisplayValueChecked = resources.GetString("chkAutoSentinel.Properties.DisplayValueChecked");
            this.chkAutoSentinel.Properties.DisplayValueGrayed = resources.GetString("chkAutoSentinel.Properties.DisplayValueGrayed");
            this.chkAutoSentinel.Properties.DisplayValueUnchecked = resources.GetString("chkAutoSentinel.Properties.DisplayValueUnchecked");
            this.chkAutoSentinel.CheckedChanged += new System.EventHandler(this.chkAutoSentinel_CheckedChanged);
            // 
            // chkPrint
            // 
            resources.ApplyResources(this.chkPrint, "chkPrint");
            this.chkPrint.BackgroundImage = null;
            this.chkPrint.Name = "chkPrint";
            this.chkPrint.Properties.AccessibleDescription = null;
            this.chkPrint.Properties.AccessibleName = null;
            this.chkPrint.Properties.AutoHeight = ((bool)(resources.GetObject("chkPrint.Properties.AutoHeight")));
            this.chkPrint.Properties.AutoWidth = true;
            this.chkPrint.Properties.Caption = resources.GetString("chkPrint.Properties.Caption");
            this.chkPrint.Properties.DisplayValueChecked = resources.GetString("chkPrint.Properties.DisplayValueChecked");
            this.chkPrint.Properties.DisplayValueGrayed = resources.GetString("chkPrint.Properties.DisplayValueGrayed");
            this.chkPrint.Properties.DisplayValueUnchecked = resources.GetString("chkPrint.Properties.DisplayValueUnchecked");
            // 
            // btnEncode
            // 
            this.btnEncode.AccessibleDescription = null;
            this.btnEncode.AccessibleName = null;
            resources.ApplyResources(this.btnEncode, "btnEncode");
            this.btnEncode.BackgroundImage = null;
            this.btnEncode.Name = "btnEncode";
            this.btnEncode.Click += new System.EventHandler(this.btnEncode_Click);
            // 
            // txtTrack3
            // 
            resources.ApplyResources(this.txtTrack3, "txtTrack3");
            this.txtTrack3.BackgroundImage = null;
            this.txtTrack3.EditValue = null;
            this.txtTrack3.Name = "txtTrack3";
            this.txtTrack3.Properties.AccessibleDescription = null;
            this.txtTrack3.Properties.AccessibleName = null;
            this.txtTrack3.Properties.AutoHeight = ((bool)(resources.GetObject("txtTrack3.Properties.AutoHeight")));
            this.txtTrack3.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtTrack3.Properties.Mask.AutoComplete")));
            this.txtTrack3.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtTrack3.Properties.Mask.BeepOnError")));
            this.txtTrack3.Properties.Mask.EditMask = resources.GetString("txtTrack3.Properties.Mask.EditMask");
            this.txtTrack3.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtTrack3.Properties.Mask.IgnoreMaskBlank")));
            this.txtTrack3.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtTrack3.Properties.Mask.MaskType")));
            this.txtTrack3.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtTrack3.Properties.Mask.PlaceHolder")));
            this.txtTrack3.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtTrack3.Properties.Mask.SaveLiteral")));
            this.txtTrack3.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtTrack3.Properties.Mask.ShowPlaceHolders")));
            this.txtTrack3.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtTrack3.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtTrack3.Properties.NullValuePrompt = resources.GetString("txtTrack3.Properties.NullValuePrompt");
            // 
            // txtTrack2
            // 
            resources.ApplyResources(this.txtTrack2, "txtTrack2");
            this.txtTrack2.BackgroundImage = null;
            this.txtTrack2.EditValue = null;
            this.txtTrack2.Name = "txtTrack2";
            this.txtTrack2.Properties.AccessibleDescription = null;
            this.txtTrack2.Properties.AccessibleName = null;
            this.txtTrack2.Properties.AutoHeight = ((bool)(resources.GetObject("txtTrack2.Properties.AutoHeight")));
            this.txtTrack2.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtTrack2.Properties.Mask.AutoComplete")));
            this.txtTrack2.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtTrack2.Properties.Mask.BeepOnError")));
            this.txtTrack2.Properties.Mask.EditMask = resources.GetString("txtTrack2.Properties.Mask.EditMask");
            this.txtTrack2.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtTrack2.Properties.Mask.IgnoreMaskBlank")));
            this.txtTrack2.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtTrack2.Properties.Mask.MaskType")));
            this.txtTrack2.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtTrack2.Properties.Mask.PlaceHolder")));
            this.txtTrack2.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtTrack2.Properties.Mask.SaveLiteral")));
            this.txtTrack2.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtTrack2.Properties.Mask.ShowPlaceHolders")));
            this.txtTrack2.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtTrack2.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtTrack2.Properties.NullValuePrompt = resources.GetString("txtTrack2.Properties.NullValuePrompt");
            // 
            // txtTrack1
            // 
            resources.ApplyResources(this.txtTrack1, "txtTrack1");
            this.txtTrack1.BackgroundImage = null;
            this.txtTrack1.EditValue = null;
            this.txtTrack1.Name = "txtTrack1";
            this.txtTrack1.Properties.AccessibleDescription = null;
            this.txtTrack1.Properties.AccessibleName = null;
            this.txtTrack1.Properties.AutoHeight = ((bool)(resources.GetObject("txtTrack1.Properties.AutoHeight")));
            this.txtTrack1.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtTrack1.Properties.Mask.AutoComplete")));
            this.txtTrack1.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtTrack1.Properties.Mask.BeepOnError")));
            this.txtTrack1.Properties.Mask.EditMask = resources.GetString("txtTrack1.Properties.Mask.EditMask");
            this.txtTrack1.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtTrack1.Properties.Mask.IgnoreMaskBlank")));
            this.txtTrack1.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtTrack1.Properties.Mask.MaskType")));
            this.txtTrack1.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtTrack1.Properties.Mask.PlaceHolder")));
            this.txtTrack1.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtTrack1.Properties.Mask.SaveLiteral")));
            this.txtTrack1.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtTrack1.Properties.Mask.ShowPlaceHolders")));
            this.txtTrack1.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtTrack1.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtTrack1.Properties.NullValuePrompt = resources.GetString("txtTrack1.Properties.NullValuePrompt");
            // 
            // Magnetic_EncodingApplet
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AppletApplicationShortcut = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control) 
            | System.Windows.Forms.Keys.Alt)));
            this.AppletIconImage = Garderio.Workbench.Properties.Resources.magnetic_encoding;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Icon = null;
            this.Name = "Magnetic_EncodingApplet";
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            this.clientPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).EndInit();
            this.grpOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoSentinel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTrack3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTrack2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTrack1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelTrack3;
        private DevExpress.XtraEditors.LabelControl labelTrack2;
        private DevExpress.XtraEditors.LabelControl lblTrack1;
        private DevExpress.XtraEditors.SimpleButton btnReadMag;
        private DevExpress.XtraEditors.SimpleButton btnAutoFill;
        private DevExpress.XtraEditors.GroupControl grpOptions;
        private DevExpress.XtraEditors.SimpleButton btnSentinelInfo;
        private DevExpress.XtraEditors.CheckEdit chkAutoSentinel;
        private DevExpress.XtraEditors.CheckEdit chkPrint;
        private DevExpress.XtraEditors.SimpleButton btnEncode;
        private DevExpress.XtraEditors.TextEdit txtTrack3;
        private DevExpress.XtraEditors.TextEdit txtTrack2;
        private DevExpress.XtraEditors.TextEdit txtTrack1;
    }
}
