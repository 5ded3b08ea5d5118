using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Defines a ribbon form-based BarCopilot applet.
    /// </summary>
    public class RibbonAppletForm : DevExpress.XtraBars.Ribbon.RibbonForm, IRibbonApplet
    {
        // Fields
        private string m_AppletName = "Unnamed Applet";
        private System.Version m_AppletVersion = new System.Version(0, 0);
        /// <summary>
        /// Each instance converts the system application icon into its own bitmap, which is used
        /// until AppletIconImage is assigned.
        /// </summary>
        private Image m_AppletImage = System.Drawing.SystemIcons.Application.ToBitmap();
        private bool m_AppletModified;
        private Keys m_appletControlShortcutKey;
        private SuiteRibbonForm m_parentRibbonForm;

        /// <summary>
        /// Localizable lets the designer store the applet name in culture-specific resources.
        /// </summary>
        [System.ComponentModel.Localizable(true)]
        public string AppletName
        {
            get { return this.m_AppletName; }
            set { this.m_AppletName = value; }
        }

        public System.Drawing.Image AppletIconImage
        {
            get { return this.m_AppletImage; }
            set { this.m_AppletImage = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public System.Windows.Forms.Control AppletControl
        {
            // The applet exposes the client panel, not the whole form, as its control, so applet
            // content belongs inside clientPanel.
            get { return this.clientPanel; }
        }

        [System.ComponentModel.Browsable(false)]
        public Form AppletForm
        {
            get { return this; }
        }

        /// <summary>
        /// Gets the version of the entry assembly.
        /// </summary>
        public virtual Version AppletVersion
        {
            // Outside the designer this reports the version of the entry assembly, which is the
            // running executable and need not be the assembly defining the applet. The designer
            // gets a fixed 1.0.0.0.
            get
            {
                if (!DesignMode)
                    return System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
                else
                    return new Version("1.0.0.0");
            }
            set { this.m_AppletVersion = value; }
        }


        /// <summary>
        /// Gets the managed parent form for this applet. 
        /// </summary>
        /// <returns>>The reference to the parent ribbon form of this applet.</returns>
        [System.ComponentModel.Browsable(false)]
        public SuiteRibbonForm AppletParentForm
        {
            get { return this.m_parentRibbonForm; }
            set { this.m_parentRibbonForm = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual string AssemblyName
        {
            // GetExecutingAssembly names the assembly that contains this base class. Applets
            // derived in another assembly get that same name unless they override this property.
            get
            {
                if (!DesignMode)
                    return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                else
                    return string.Empty;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool AppletModified { get { return this.m_AppletModified; } set { this.m_AppletModified = value; } }

        [System.ComponentModel.Browsable(false)]
        public virtual DevExpress.XtraBars.Ribbon.RibbonControl AppletRibbon { get { return this.Ribbon; } }

        [System.ComponentModel.Browsable(false)]
        public virtual DevExpress.XtraBars.Ribbon.RibbonStatusBar AppletStatusBar { get { return this.ribbonStatusBar; } }

        [System.ComponentModel.Browsable(false)]
        public virtual DevExpress.XtraBars.Ribbon.ApplicationMenu AppletApplicationMenu
        {
            get
            {
                // Yields null when the ribbon has no application drop-down or when it is some
                // other control type.
                if (this.Ribbon.ApplicationButtonDropDownControl != null)
                    if (this.Ribbon.ApplicationButtonDropDownControl is DevExpress.XtraBars.Ribbon.ApplicationMenu)
                        return this.Ribbon.ApplicationButtonDropDownControl as DevExpress.XtraBars.Ribbon.ApplicationMenu;
                return null;
            }
        }

        public virtual Keys AppletApplicationShortcut { get { return this.m_appletControlShortcutKey; } set { this.m_appletControlShortcutKey = value; } }

        /// <summary>
        /// Default Constructor
        /// </summary>
        protected RibbonAppletForm()
        {
            // This call is required by the Windows Form Designer.
            this.InitializeComponent();
        }

        /// <summary>
        /// Allow clients to know when a applet element is selected.
        /// </summary>
        /// <param name="selected">Selcted state of applet.</param>
        public virtual void AppletSelectionNotification(bool selected)
        {
        }

        public virtual void AppletLoad()
        {
        }

        /// <summary>
        /// Allow clients to generate an options dialog control that is valid for
        /// their applet.
        /// </summary>
        /// <returns>A DevExpress IOptionsDialogControl object.
        /// A null value will indicates no dialog exists.</returns>
        public virtual IOptionsDialogControl AppletGenerateOptionsDialogControl()
        {
            // Base applets offer no options page.
            return null;
        }

        public virtual bool AppletKeyUp(KeyEventArgs e)
        {
            // The base form returns false for every key.
            return false;
        }

        public void AppletBroadcastMessage(string messageName, params object[] messageInfo)
        {
            // AppletParentForm must be assigned before broadcasting. The parent receives this
            // applet as the sender, along with the name and data.
            this.AppletParentForm.BroadcastAppletMessage(this, messageName, messageInfo);
        }

        /// <summary>
        /// Allow clients to respond to messages.
        /// </summary>
        /// <param name="messageName">Message name.</param>
        /// <param name="messageInfo">Message data.</param>
        public virtual void AppletProcessMessage(string messageName, params object[] messageInfo)
        {
        }

        /// <summary>
        /// Perform managed close with parent control.
        /// </summary>
        public virtual void AppletClose()
        {
            // Closing goes through the normal form close path, so FormClosing handlers still run
            // and can cancel it.
            this.Close();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        protected DevExpress.XtraEditors.PanelControl clientPanel;
        protected DevExpress.XtraBars.Ribbon.RibbonControl ribbon;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbonAppletForm));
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
            // RibbonAppletForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.clientPanel);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbon);
            this.Name = "RibbonAppletForm";
            this.Ribbon = this.ribbon;
            this.StatusBar = this.ribbonStatusBar;
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }

}
