namespace ELBETO.RibbonApp
{
    partial class SuiteRibbonForm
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuiteRibbonForm));
            this._picBackground = new System.Windows.Forms.PictureBox();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarItem1 = new DevExpress.XtraNavBar.NavBarItem();
            this.appletPanel = new System.Windows.Forms.Panel();
            this.DockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.navigationBarAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.navDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.appletPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationBarAndDockingController)).BeginInit();
            this.navDockPanel.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.appletPanel);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonAnimationLength = 100;
            this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu1;
            resources.ApplyResources(this.ribbon, "ribbon");
            this.ribbon.ApplicationButtonClick += new System.EventHandler(this.ribbon_ApplicationButtonClick);
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            // 
            // _picBackground
            // 
            this._picBackground.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this._picBackground, "_picBackground");
            this._picBackground.Name = "_picBackground";
            this._picBackground.TabStop = false;
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = null;
            this.navBarControl1.AllowSelectedLink = true;
            this.navBarControl1.Appearance.Background.BackColor = System.Drawing.Color.Transparent;
            this.navBarControl1.Appearance.Background.BackColor2 = System.Drawing.Color.Transparent;
            this.navBarControl1.Appearance.Background.Options.UseBackColor = true;
            this.navBarControl1.BackColor = System.Drawing.Color.Transparent;
            this.navBarControl1.ContentButtonHint = null;
            resources.ApplyResources(this.navBarControl1, "navBarControl1");
            this.navBarControl1.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 125;
            this.navBarControl1.OptionsNavPane.ShowExpandButton = false;
            this.navBarControl1.OptionsNavPane.ShowOverflowPanel = false;
            this.navBarControl1.OptionsNavPane.ShowSplitter = false;
            this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
            this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.SkinNavigationPaneViewInfoRegistrator();
            // 
            // navBarItem1
            // 
            resources.ApplyResources(this.navBarItem1, "navBarItem1");
            this.navBarItem1.Name = "navBarItem1";
            // 
            // appletPanel
            // 
            this.appletPanel.Controls.Add(this._picBackground);
            resources.ApplyResources(this.appletPanel, "appletPanel");
            this.appletPanel.Name = "appletPanel";
            // 
            // DockManager
            // 
            this.DockManager.Controller = this.navigationBarAndDockingController;
            this.DockManager.DockingOptions.FloatOnDblClick = false;
            this.DockManager.DockingOptions.HideImmediatelyOnAutoHide = true;
            this.DockManager.DockingOptions.ShowCloseButton = false;
            this.DockManager.DockingOptions.ShowMaximizeButton = false;
            this.DockManager.Form = this;
            this.DockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.navDockPanel});
            this.DockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // navigationBarAndDockingController
            // 
            this.navigationBarAndDockingController.PropertiesBar.AllowLinkLighting = false;
            // 
            // navDockPanel
            // 
            this.navDockPanel.Controls.Add(this.dockPanel1_Container);
            this.navDockPanel.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::ELBETO.RibbonApp.Properties.Settings.Default, "Navigation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.navDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.navDockPanel.ID = new System.Guid("8edb2cac-bdd5-45af-94a2-ac61972596e6");
            resources.ApplyResources(this.navDockPanel, "navDockPanel");
            this.navDockPanel.Name = "navDockPanel";
            this.navDockPanel.Options.AllowDockBottom = false;
            this.navDockPanel.Options.AllowDockFill = false;
            this.navDockPanel.Options.AllowDockRight = false;
            this.navDockPanel.Options.AllowDockTop = false;
            this.navDockPanel.Options.AllowFloating = false;
            this.navDockPanel.Options.FloatOnDblClick = false;
            this.navDockPanel.Options.ShowCloseButton = false;
            this.navDockPanel.Options.ShowMaximizeButton = false;
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.navBarControl1);
            this.dockPanel1_Container.Controls.Add(this.pictureEdit1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // pictureEdit1
            // 
            resources.ApplyResources(this.pictureEdit1, "pictureEdit1");
            this.pictureEdit1.EditValue = global::ELBETO.RibbonApp.Properties.Resources.elbeto_blue;
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.ReadOnly = true;
            this.pictureEdit1.Properties.ShowMenu = false;
            this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            // 
            // applicationMenu1
            // 
            this.applicationMenu1.BottomPaneControlContainer = null;
            this.applicationMenu1.Name = "applicationMenu1";
            this.applicationMenu1.Ribbon = this.ribbon;
            this.applicationMenu1.RightPaneControlContainer = null;
            // 
            // SuiteRibbonForm
            // 
            this.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.navDockPanel);
            this.Name = "SuiteRibbonForm";
            this.Load += new System.EventHandler(this.SuiteMainForm_Load);
            this.Controls.SetChildIndex(this.ribbon, 0);
            this.Controls.SetChildIndex(this.ribbonStatusBar, 0);
            this.Controls.SetChildIndex(this.navDockPanel, 0);
            this.Controls.SetChildIndex(this.clientPanel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._picBackground)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.appletPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationBarAndDockingController)).EndInit();
            this.navDockPanel.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox _picBackground;
        private System.Windows.Forms.Panel appletPanel;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraBars.Docking.DockPanel navDockPanel;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraNavBar.NavBarItem navBarItem1;
        protected DevExpress.XtraBars.BarAndDockingController navigationBarAndDockingController;
        public DevExpress.XtraBars.Docking.DockManager DockManager;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
        protected DevExpress.XtraEditors.PictureEdit pictureEdit1;
    }
}
