using Garderio.Workbench.Properties;


namespace Garderio.Workbench
{
    partial class Card_SamplesApplet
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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Card_SamplesApplet));
            this.panel1 = new DevExpress.XtraEditors.PanelControl();
            this.pictureBox1 = new DevExpress.XtraEditors.PictureEdit();
            this.groupBox2 = new DevExpress.XtraEditors.GroupControl();
            this.numCopies = new DevExpress.XtraEditors.SpinEdit();
            this.chkIncludeBarcode = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludeText = new DevExpress.XtraEditors.CheckEdit();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.chkDuplex = new DevExpress.XtraEditors.CheckEdit();
            this.barButtonItemNext = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPrevious = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPrint = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrevious = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.btnPrint = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCopies.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeBarcode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDuplex.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.AccessibleName = null;
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.btnPrint);
            this.clientPanel.Controls.Add(this.btnNext);
            this.clientPanel.Controls.Add(this.btnPrevious);
            this.clientPanel.Controls.Add(this.panel1);
            this.clientPanel.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // ribbon
            // 
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemNext,
            this.barButtonItemPrevious,
            this.barButtonItemPrint});
            this.ribbon.MaxItemId = 3;
            resources.ApplyResources(this.ribbon, "ribbon");
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Name = "panel1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.numCopies);
            this.groupBox2.Controls.Add(this.chkIncludeBarcode);
            this.groupBox2.Controls.Add(this.chkIncludeText);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.chkDuplex);
            this.groupBox2.Name = "groupBox2";
            // 
            // numCopies
            // 
            resources.ApplyResources(this.numCopies, "numCopies");
            this.numCopies.Name = "numCopies";
            this.numCopies.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numCopies.Properties.IsFloatValue = false;
            this.numCopies.Properties.Mask.EditMask = resources.GetString("numCopies.Properties.Mask.EditMask");
            this.numCopies.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numCopies.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkIncludeBarcode
            // 
            resources.ApplyResources(this.chkIncludeBarcode, "chkIncludeBarcode");
            this.chkIncludeBarcode.Name = "chkIncludeBarcode";
            this.chkIncludeBarcode.Properties.AutoWidth = true;
            this.chkIncludeBarcode.Properties.Caption = resources.GetString("chkIncludeBarcode.Properties.Caption");
            this.chkIncludeBarcode.CheckedChanged += new System.EventHandler(this.chkIncludeBarcode_CheckedChanged);
            // 
            // chkIncludeText
            // 
            resources.ApplyResources(this.chkIncludeText, "chkIncludeText");
            this.chkIncludeText.Name = "chkIncludeText";
            this.chkIncludeText.Properties.AutoWidth = true;
            this.chkIncludeText.Properties.Caption = resources.GetString("chkIncludeText.Properties.Caption");
            this.chkIncludeText.CheckedChanged += new System.EventHandler(this.chkIncludeText_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkDuplex
            // 
            resources.ApplyResources(this.chkDuplex, "chkDuplex");
            this.chkDuplex.Name = "chkDuplex";
            this.chkDuplex.Properties.AutoWidth = true;
            this.chkDuplex.Properties.Caption = resources.GetString("chkDuplex.Properties.Caption");
            // 
            // barButtonItemNext
            // 
            resources.ApplyResources(this.barButtonItemNext, "barButtonItemNext");
            this.barButtonItemNext.Id = 0;
            this.barButtonItemNext.LargeGlyph = global::Garderio.Workbench.Properties.Resources.Next1;
            this.barButtonItemNext.LargeGlyphDisabled = global::Garderio.Workbench.Properties.Resources.Next2;
            this.barButtonItemNext.Name = "barButtonItemNext";
            // 
            // barButtonItemPrevious
            // 
            resources.ApplyResources(this.barButtonItemPrevious, "barButtonItemPrevious");
            this.barButtonItemPrevious.Id = 1;
            this.barButtonItemPrevious.LargeGlyph = global::Garderio.Workbench.Properties.Resources.Previous;
            this.barButtonItemPrevious.LargeGlyphDisabled = global::Garderio.Workbench.Properties.Resources.Previous1;
            this.barButtonItemPrevious.Name = "barButtonItemPrevious";
            // 
            // barButtonItemPrint
            // 
            resources.ApplyResources(this.barButtonItemPrint, "barButtonItemPrint");
            this.barButtonItemPrint.Id = 2;
            this.barButtonItemPrint.LargeGlyph = global::Garderio.Workbench.Properties.Resources.Print;
            this.barButtonItemPrint.Name = "barButtonItemPrint";
            this.barButtonItemPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPrint_ItemClick);
            // 
            // btnPrevious
            // 
            resources.ApplyResources(this.btnPrevious, "btnPrevious");
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // Card_SamplesApplet
            // 
            this.AcceptButton = this.btnPrint;
            this.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Appearance.Options.UseFont = true;
            this.AppletApplicationShortcut = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.AppletIconImage = global::Garderio.Workbench.Properties.Resources.card_samples;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Card_SamplesApplet";
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCopies.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeBarcode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDuplex.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.PanelControl panel1;
        private DevExpress.XtraEditors.PictureEdit pictureBox1;
        private DevExpress.XtraEditors.GroupControl groupBox2;
        private DevExpress.XtraEditors.CheckEdit chkIncludeBarcode;
        private DevExpress.XtraEditors.CheckEdit chkIncludeText;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.CheckEdit chkDuplex;
        private DevExpress.XtraEditors.SpinEdit numCopies;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNext;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPrevious;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPrint;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnPrevious;
        private DevExpress.XtraEditors.SimpleButton btnPrint;
    }
}
