namespace Garderio.Workbench
{
    partial class EncodingModeSelect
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EncodingModeSelect));
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.grpOptions = new DevExpress.XtraEditors.GroupControl();
            this.MagTypeTrack3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.MagTypeTrack2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.MagTypeTrack1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).BeginInit();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MagTypeTrack3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MagTypeTrack2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MagTypeTrack1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // grpOptions
            // 
            this.grpOptions.AccessibleDescription = null;
            this.grpOptions.AccessibleName = null;
            resources.ApplyResources(this.grpOptions, "grpOptions");
            this.grpOptions.Controls.Add(this.MagTypeTrack3);
            this.grpOptions.Controls.Add(this.MagTypeTrack2);
            this.grpOptions.Controls.Add(this.MagTypeTrack1);
            this.grpOptions.Controls.Add(this.label4);
            this.grpOptions.Controls.Add(this.label3);
            this.grpOptions.Controls.Add(this.label2);
            this.grpOptions.Controls.Add(this.label1);
            this.grpOptions.Name = "grpOptions";
            // 
            // MagTypeTrack3
            // 
            resources.ApplyResources(this.MagTypeTrack3, "MagTypeTrack3");
            this.MagTypeTrack3.BackgroundImage = null;
            this.MagTypeTrack3.EditValue = null;
            this.MagTypeTrack3.Name = "MagTypeTrack3";
            this.MagTypeTrack3.Properties.AccessibleDescription = null;
            this.MagTypeTrack3.Properties.AccessibleName = null;
            this.MagTypeTrack3.Properties.AutoHeight = ((bool)(resources.GetObject("MagTypeTrack3.Properties.AutoHeight")));
            this.MagTypeTrack3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("MagTypeTrack3.Properties.Buttons"))))});
            this.MagTypeTrack3.Properties.NullValuePrompt = resources.GetString("MagTypeTrack3.Properties.NullValuePrompt");
            this.MagTypeTrack3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // MagTypeTrack2
            // 
            resources.ApplyResources(this.MagTypeTrack2, "MagTypeTrack2");
            this.MagTypeTrack2.BackgroundImage = null;
            this.MagTypeTrack2.EditValue = null;
            this.MagTypeTrack2.Name = "MagTypeTrack2";
            this.MagTypeTrack2.Properties.AccessibleDescription = null;
            this.MagTypeTrack2.Properties.AccessibleName = null;
            this.MagTypeTrack2.Properties.AutoHeight = ((bool)(resources.GetObject("MagTypeTrack2.Properties.AutoHeight")));
            this.MagTypeTrack2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("MagTypeTrack2.Properties.Buttons"))))});
            this.MagTypeTrack2.Properties.NullValuePrompt = resources.GetString("MagTypeTrack2.Properties.NullValuePrompt");
            this.MagTypeTrack2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // MagTypeTrack1
            // 
            resources.ApplyResources(this.MagTypeTrack1, "MagTypeTrack1");
            this.MagTypeTrack1.BackgroundImage = null;
            this.MagTypeTrack1.EditValue = null;
            this.MagTypeTrack1.Name = "MagTypeTrack1";
            this.MagTypeTrack1.Properties.AccessibleDescription = null;
            this.MagTypeTrack1.Properties.AccessibleName = null;
            this.MagTypeTrack1.Properties.AutoHeight = ((bool)(resources.GetObject("MagTypeTrack1.Properties.AutoHeight")));
            this.MagTypeTrack1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("MagTypeTrack1.Properties.Buttons"))))});
            this.MagTypeTrack1.Properties.NullValuePrompt = resources.GetString("MagTypeTrack1.Properties.NullValuePrompt");
            this.MagTypeTrack1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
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
            // btnOk
            // 
            this.btnOk.AccessibleDescription = null;
            this.btnOk.AccessibleName = null;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackgroundImage = null;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // popupMenu1
            // 
            this.popupMenu1.Name = "popupMenu1";
            // 
            // EncodingModeSelect
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.grpOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = null;
            this.Name = "EncodingModeSelect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.EncodingModeSelect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).EndInit();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MagTypeTrack3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MagTypeTrack2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MagTypeTrack1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.LabelControl label3;
        private DevExpress.XtraEditors.GroupControl grpOptions;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.ComboBoxEdit MagTypeTrack3;
        private DevExpress.XtraEditors.ComboBoxEdit MagTypeTrack2;
        private DevExpress.XtraEditors.ComboBoxEdit MagTypeTrack1;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
    }
}
