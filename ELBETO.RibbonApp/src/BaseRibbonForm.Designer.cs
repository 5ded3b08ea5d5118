namespace ELBETO.RibbonApp
{
	partial class BaseRibbonForm
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseRibbonForm));
			this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
			this.clientPanel = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
			this.SuspendLayout();
			// 
			// ribbon
			// 
			this.ribbon.ApplicationButtonKeyTip = "";
			this.ribbon.ApplicationIcon = null;
			resources.ApplyResources(this.ribbon, "ribbon");
			this.ribbon.Name = "ribbon";
			this.ribbon.StatusBar = this.ribbonStatusBar;
			// 
			// ribbonStatusBar
			// 
			resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
			this.ribbonStatusBar.Name = "ribbonStatusBar";
			this.ribbonStatusBar.Ribbon = this.ribbon;
			// 
			// clientPanel
			// 
			this.clientPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.clientPanel, "clientPanel");
			this.clientPanel.Name = "clientPanel";
			// 
			// BaseRibbonForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.clientPanel);
			this.Controls.Add(this.ribbonStatusBar);
			this.Controls.Add(this.ribbon);
			this.IsMdiContainer = true;
			this.Name = "BaseRibbonForm";
			this.Ribbon = this.ribbon;
			this.StatusBar = this.ribbonStatusBar;
			((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		protected DevExpress.XtraEditors.PanelControl clientPanel;
		protected DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
		protected DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
	}
}
