/*
 * Shows one printer's details on a set of tabs and loads each tab's data only when that tab is
 * shown. When the host selects the applet, AppletSelectionNotification takes the printer name from
 * the parent form's globals and clears the per-tab flags if the name changed. It then checks that
 * the printer answers, lets SupportedOptions add or remove tabs, and calls updateTabData for the
 * selected tab. For most tabs updateTabData starts a BackgroundWorker whose DoWork reads through
 * SDKInfo into PrinterInformation and sets that tab's flag, while a modal busy dialog blocks
 * input; the completed handler then copies PrinterInformation into the controls and closes the
 * dialog. The two LCD tabs are read directly on the UI thread and are reread by a timer, check
 * boxes and buttons.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ELBETO.RibbonApp;
using Garderio.Workbench.Printer;
using System.Globalization;
using Garderio.Common.RemotePrinterPanel;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;

namespace Garderio.Workbench
{
    /// <summary>
    /// Ribbon applet that shows one printer's details on tabs. Each tab's data is read on its first
    /// view and cached until a refresh. Tabs are added or removed per printer by SupportedOptions.
    /// </summary>
    public class Printer_InformationApplet : RibbonAppletForm
    {
        #region Data Members

        // defiine this in here so that if the language isn't available, it doesn't crash before it defaults to English
        private const string DEFAULT_LANG_CODE = "en-US";
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabControlInfo;
        private DevExpress.XtraTab.XtraTabPage xtraTabPrinterInfo;
        private DevExpress.XtraTab.XtraTabPage xtraTabRibbonInfo;
        private DevExpress.XtraEditors.LabelControl lblSecureMark;
        private DevExpress.XtraEditors.LabelControl lblSecureMarkLabel;
        private DevExpress.XtraEditors.LabelControl lblFWVersion;
        private DevExpress.XtraEditors.LabelControl lblFWVersionLabel;
        private DevExpress.XtraEditors.LabelControl lblCardCount;
        private DevExpress.XtraEditors.LabelControl lblCardCountLabel;
        private DevExpress.XtraEditors.GroupControl grpInstalledOptions;
        private DevExpress.XtraEditors.CheckEdit checkEditPasswordProtection;
        private DevExpress.XtraEditors.CheckEdit checkEditSmartCardEncoder;
        private DevExpress.XtraEditors.CheckEdit checkEditiCLASSEncoder;
        private DevExpress.XtraEditors.CheckEdit checkEditMifareEncoder;
        private DevExpress.XtraEditors.CheckEdit checkEditProxEncoder;
        private DevExpress.XtraEditors.CheckEdit checkEditLaminationModule;
        private DevExpress.XtraEditors.CheckEdit checkEditDualSidedModule;
        private DevExpress.XtraEditors.CheckEdit checkEditMagneticEncoder;
        private DevExpress.XtraEditors.LabelControl lblPrinterSerial;
        private DevExpress.XtraEditors.LabelControl lblPrinterSerialLabel;
        private DevExpress.XtraEditors.GroupControl grpRibbonRemaining;
        private DevExpress.XtraEditors.ProgressBarControl pbRibbonRemaining;
        private DevExpress.XtraEditors.LabelControl lblPercentRemaining;
        private DevExpress.XtraEditors.LabelControl lblPercentRemainingLabel;
        private DevExpress.XtraEditors.GroupControl groupBox1;
        private DevExpress.XtraEditors.LabelControl lblSecureMarked;
        private DevExpress.XtraEditors.LabelControl lblSecureMarkedLabel;
        private DevExpress.XtraEditors.LabelControl lblReorderNum;
        private DevExpress.XtraEditors.LabelControl lblReorderLabel;
        private DevExpress.XtraEditors.LabelControl lblRibbonType;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageFilmInfo;
        private DevExpress.XtraTab.XtraTabPage xtraTabAdvancedSettings;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraTab.XtraTabPage xtraSensorInformation;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraTab.XtraTabPage xtraTabLCDInfo;
        private RemotePrinterPanel remotePrinterPanel2;
        private CheckEdit chkAutoLCDRefresh;
        /// <summary>
        /// Each tab that reads through SDKInfo has its own worker. Its DoWork runs off the UI
        /// thread and writes only to PrinterInformation and a flag. Its RunWorkerCompleted runs
        /// back on the UI thread and is the only place that tab's controls are filled.
        /// </summary>
        private BackgroundWorker backgroundWorkerPrinterInfo;
        private BackgroundWorker backgroundWorkerRibbonInfo;
        private BackgroundWorker backgroundWorkerFilmInfo;
        private BackgroundWorker backgroundWorkerSensorInfo;
        private BackgroundWorker backgroundWorkerAdvancedSettings;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageGraphicLCD;
        /// <summary>
        /// Shows the bitmap that LoadGraphicLCDInfo reads from the printer. InitializeComponent
        /// sets its pixel and gap sizes, and it starts with no image.
        /// </summary>
        private LED_Display.LEDDisplay ledDisplay1;
        private BarButtonItem barButtonItemRefresh;
        private SimpleButton btnRight;
        private SimpleButton btnLeftButton;
        private CheckEdit checkEditAutoRefresh;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so the tick handler can assign
        /// ledDisplay1.LCDImage directly. It runs only while checkEditAutoRefresh is checked.
        /// </summary>
        private System.Windows.Forms.Timer timerGraphicLCDUpdate;
        private DevExpress.XtraTab.XtraTabPage xtraTabLaminationInformation;
        private DevExpress.XtraEditors.GroupControl groupControlLam1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarLam1;
        private DevExpress.XtraEditors.LabelControl Lam1RemainingLabel;
        private DevExpress.XtraEditors.LabelControl Lam1ReorderNumber;
        private DevExpress.XtraEditors.LabelControl Lam1ReorderNumberLabel;
        private DevExpress.XtraEditors.LabelControl Lam1Type;
        private DevExpress.XtraEditors.LabelControl Lam1TypeLabel;
        private DevExpress.XtraEditors.GroupControl groupControlLam2;
        private DevExpress.XtraEditors.ProgressBarControl progressBarLam2;
        private DevExpress.XtraEditors.LabelControl Lam2RemainingLabel;
        private DevExpress.XtraEditors.LabelControl Lam2ReorderNumber;
        private DevExpress.XtraEditors.LabelControl Lam2ReorderNumberLabel;
        private DevExpress.XtraEditors.LabelControl Lam2Type;
        private DevExpress.XtraEditors.LabelControl Lam2TypeLabel;
        private BackgroundWorker backgroundWorkerLaminationSettings;
        private DevExpress.XtraEditors.LabelControl Lam2AmountRemaining;
        private DevExpress.XtraEditors.LabelControl Lam1AmountRemaining;
        private DevExpress.XtraEditors.GroupControl GroupFilmInfo;
        private DevExpress.XtraEditors.LabelControl labelFilmPercentRemaining;
        private ProgressBarControl progressBarFilmRemaining;
        private DevExpress.XtraEditors.LabelControl labelFilmPercentRemainingLabel;
        private DevExpress.XtraEditors.LabelControl labelFilmReorderNumber;
        private DevExpress.XtraEditors.LabelControl labelFilmReorderNumberLabel;
        private DevExpress.XtraEditors.LabelControl labelFilmType;
        private DevExpress.XtraEditors.LabelControl labelFilmTypeLabel;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private SimpleButton simpleButton1;
        /// <summary>
        /// Taken from the parent form's globals on selection; every SDK call in this class uses
        /// this name.
        /// </summary>
        private string m_strPrinterName;
        /// <summary>
        /// One flag per tab, set true once that tab's data has been read so reselecting the tab
        /// reuses it. A refresh clears it, and a failed read leaves it false.
        /// </summary>
        private bool bSensorsChecked = false;
        private bool bRibbonInfoChecked = false;
        private bool bEEChecked = false;
        private bool bPrinterInfoChecked = false;
        private bool bLCDInfoChecked = false;
        private bool bFilmInfoChecked = false;
        /// <summary>
        /// Unlike the flags above, this one is not a cache. It holds a capability of the printer
        /// and decides two things: whether the four secure mark labels are visible, and whether
        /// loadPrinterInfoUI writes lblSecureMark at all.
        /// </summary>
        private bool bSecureMarkCapable = false;
        /// <summary>
        /// The lamination tab can also be added or removed by loadPrinterInfoUI, so this flag may
        /// belong to a tab that is not currently shown.
        /// </summary>
        private bool bLamInfoChecked = false;

        #endregion
        /// <summary>
        /// Created on the first LCD tab load for the chosen printer and reused for every later
        /// load until another printer is chosen.
        /// </summary>
        DirectProxy ppProxy = null;
        /// <summary>
        /// The panel takes a proxy only once, so it is given this one, which passes its reads and
        /// button presses on to ppProxy.
        /// </summary>
        PanelProxy panelProxy = new PanelProxy();

        /// <summary>
        /// Forwards only the panel text and button presses, each to the DirectProxy in Proxy. Proxy
        /// must be assigned before the panel uses it, and LoadLCDInfo assigns it before handing
        /// this object to the panel.
        /// </summary>
        class PanelProxy : PrinterProxy
        {
            /// <summary>
            /// Reassigned on each LCD load. After another printer is chosen and ppProxy is rebuilt,
            /// the one proxy the panel holds therefore forwards to the new printer.
            /// </summary>
            internal DirectProxy Proxy;
            public override string PanelText { get { return Proxy.PanelText; } }
            public override void PressButton(Garderio.PrinterSDK.SimulateButtonPress button) { Proxy.PressButton(button); }
        }
        /// <summary>
        /// Modal wait dialog for the running worker. updateTabData sets it and each
        /// RunWorkerCompleted handler closes and clears it. Only one exists at a time because
        /// ShowDialog blocks the UI thread until it closes.
        /// </summary>
        DXBusyForm busyForm = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components holds the LCD update timer, so disposing it also frees the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls of the applet.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Printer_InformationApplet));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.tabControlInfo = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPrinterInfo = new DevExpress.XtraTab.XtraTabPage();
            this.lblSecureMark = new DevExpress.XtraEditors.LabelControl();
            this.lblSecureMarkLabel = new DevExpress.XtraEditors.LabelControl();
            this.lblFWVersion = new DevExpress.XtraEditors.LabelControl();
            this.lblFWVersionLabel = new DevExpress.XtraEditors.LabelControl();
            this.lblCardCount = new DevExpress.XtraEditors.LabelControl();
            this.lblCardCountLabel = new DevExpress.XtraEditors.LabelControl();
            this.grpInstalledOptions = new DevExpress.XtraEditors.GroupControl();
            this.checkEditPasswordProtection = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditSmartCardEncoder = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditiCLASSEncoder = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditMifareEncoder = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditProxEncoder = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditLaminationModule = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditDualSidedModule = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditMagneticEncoder = new DevExpress.XtraEditors.CheckEdit();
            this.lblPrinterSerial = new DevExpress.XtraEditors.LabelControl();
            this.lblPrinterSerialLabel = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabRibbonInfo = new DevExpress.XtraTab.XtraTabPage();
            this.grpRibbonRemaining = new DevExpress.XtraEditors.GroupControl();
            this.pbRibbonRemaining = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblPercentRemaining = new DevExpress.XtraEditors.LabelControl();
            this.lblPercentRemainingLabel = new DevExpress.XtraEditors.LabelControl();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.lblSecureMarked = new DevExpress.XtraEditors.LabelControl();
            this.lblSecureMarkedLabel = new DevExpress.XtraEditors.LabelControl();
            this.lblReorderNum = new DevExpress.XtraEditors.LabelControl();
            this.lblReorderLabel = new DevExpress.XtraEditors.LabelControl();
            this.lblRibbonType = new DevExpress.XtraEditors.LabelControl();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageFilmInfo = new DevExpress.XtraTab.XtraTabPage();
            GroupFilmInfo = new DevExpress.XtraEditors.GroupControl();
            labelFilmPercentRemaining = new DevExpress.XtraEditors.LabelControl();
            progressBarFilmRemaining = new ProgressBarControl();
            labelFilmPercentRemainingLabel = new DevExpress.XtraEditors.LabelControl();
            labelFilmReorderNumber = new DevExpress.XtraEditors.LabelControl();
            labelFilmReorderNumberLabel = new DevExpress.XtraEditors.LabelControl();
            labelFilmType = new DevExpress.XtraEditors.LabelControl();
            labelFilmTypeLabel = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabLaminationInformation = new DevExpress.XtraTab.XtraTabPage();
            groupControlLam2 = new DevExpress.XtraEditors.GroupControl();
            Lam2AmountRemaining = new DevExpress.XtraEditors.LabelControl();
            progressBarLam2 = new ProgressBarControl();
            Lam2RemainingLabel = new DevExpress.XtraEditors.LabelControl();
            Lam2ReorderNumber = new DevExpress.XtraEditors.LabelControl();
            Lam2ReorderNumberLabel = new DevExpress.XtraEditors.LabelControl();
            Lam2Type = new DevExpress.XtraEditors.LabelControl();
            Lam2TypeLabel = new DevExpress.XtraEditors.LabelControl();
            groupControlLam1 = new DevExpress.XtraEditors.GroupControl();
            Lam1AmountRemaining = new DevExpress.XtraEditors.LabelControl();
            progressBarLam1 = new ProgressBarControl();
            Lam1RemainingLabel = new DevExpress.XtraEditors.LabelControl();
            Lam1ReorderNumber = new DevExpress.XtraEditors.LabelControl();
            Lam1ReorderNumberLabel = new DevExpress.XtraEditors.LabelControl();
            Lam1Type = new DevExpress.XtraEditors.LabelControl();
            Lam1TypeLabel = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabAdvancedSettings = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraSensorInformation = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl2 = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabLCDInfo = new DevExpress.XtraTab.XtraTabPage();
            this.remotePrinterPanel2 = new Garderio.Common.RemotePrinterPanel.RemotePrinterPanel();
            this.chkAutoLCDRefresh = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabPageGraphicLCD = new DevExpress.XtraTab.XtraTabPage();
            this.checkEditAutoRefresh = new DevExpress.XtraEditors.CheckEdit();
            this.btnRight = new DevExpress.XtraEditors.SimpleButton();
            this.btnLeftButton = new DevExpress.XtraEditors.SimpleButton();
            ledDisplay1 = new LED_Display.LEDDisplay();
            this.backgroundWorkerPrinterInfo = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerRibbonInfo = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerFilmInfo = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSensorInfo = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerAdvancedSettings = new System.ComponentModel.BackgroundWorker();
            this.barButtonItemRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.timerGraphicLCDUpdate = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerLaminationSettings = new System.ComponentModel.BackgroundWorker();

            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();

            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlInfo)).BeginInit();
            this.tabControlInfo.SuspendLayout();
            this.xtraTabPrinterInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpInstalledOptions)).BeginInit();
            this.grpInstalledOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPasswordProtection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSmartCardEncoder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditiCLASSEncoder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMifareEncoder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditProxEncoder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLaminationModule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDualSidedModule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMagneticEncoder.Properties)).BeginInit();
            this.xtraTabRibbonInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpRibbonRemaining)).BeginInit();
            this.grpRibbonRemaining.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRibbonRemaining.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.xtraTabPageFilmInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(GroupFilmInfo)).BeginInit();
            GroupFilmInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(progressBarFilmRemaining.Properties)).BeginInit();
            this.xtraTabLaminationInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(groupControlLam2)).BeginInit();
            groupControlLam2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(progressBarLam2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(groupControlLam1)).BeginInit();
            groupControlLam1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(progressBarLam1.Properties)).BeginInit();
            this.xtraTabAdvancedSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.xtraSensorInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.xtraTabLCDInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoLCDRefresh.Properties)).BeginInit();
            this.xtraTabPageGraphicLCD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAutoRefresh.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            // 
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");

            // 
            // clientPanel
            // 
            this.clientPanel.Controls.Add(this.tabControlInfo);
            this.clientPanel.Controls.Add(this.panelControl1);

            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // ribbon
            // 
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemRefresh});
            this.ribbon.MaxItemId = 1;
            resources.ApplyResources(this.ribbon, "ribbon");

            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.simpleButton1);
                          
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
                        // 
            // tabControlInfo
            // 
            resources.ApplyResources(this.tabControlInfo, "tabControlInfo");
            this.tabControlInfo.Name = "tabControlInfo";
            this.tabControlInfo.SelectedTabPage = this.xtraTabPrinterInfo;
            this.tabControlInfo.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPrinterInfo,
            this.xtraTabRibbonInfo,
            this.xtraTabPageFilmInfo,
            this.xtraTabLaminationInformation,
            this.xtraTabAdvancedSettings,
            this.xtraSensorInformation,
            this.xtraTabLCDInfo,
            this.xtraTabPageGraphicLCD});
            this.tabControlInfo.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabControlInfo_SelectedPageChanged);
            // 
            // xtraTabPrinterInfo
            // 
            this.xtraTabPrinterInfo.Controls.Add(this.lblSecureMark);
            this.xtraTabPrinterInfo.Controls.Add(this.lblSecureMarkLabel);
            this.xtraTabPrinterInfo.Controls.Add(this.lblFWVersion);
            this.xtraTabPrinterInfo.Controls.Add(this.lblFWVersionLabel);
            this.xtraTabPrinterInfo.Controls.Add(this.lblCardCount);
            this.xtraTabPrinterInfo.Controls.Add(this.lblCardCountLabel);
            this.xtraTabPrinterInfo.Controls.Add(this.grpInstalledOptions);
            this.xtraTabPrinterInfo.Controls.Add(this.lblPrinterSerial);
            this.xtraTabPrinterInfo.Controls.Add(this.lblPrinterSerialLabel);
            this.xtraTabPrinterInfo.Name = "xtraTabPrinterInfo";
            resources.ApplyResources(this.xtraTabPrinterInfo, "xtraTabPrinterInfo");
            // 
            // lblSecureMark
            // 
            resources.ApplyResources(this.lblSecureMark, "lblSecureMark");
            this.lblSecureMark.Name = "lblSecureMark";
            // 
            // lblSecureMarkLabel
            // 
            this.lblSecureMarkLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblSecureMarkLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblSecureMarkLabel, "lblSecureMarkLabel");
            this.lblSecureMarkLabel.Name = "lblSecureMarkLabel";
            // 
            // lblFWVersion
            // 
            resources.ApplyResources(this.lblFWVersion, "lblFWVersion");
            this.lblFWVersion.Name = "lblFWVersion";
            // 
            // lblFWVersionLabel
            // 
            this.lblFWVersionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblFWVersionLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblFWVersionLabel, "lblFWVersionLabel");
            this.lblFWVersionLabel.Name = "lblFWVersionLabel";
            // 
            // lblCardCount
            // 
            resources.ApplyResources(this.lblCardCount, "lblCardCount");
            this.lblCardCount.Name = "lblCardCount";
            // 
            // lblCardCountLabel
            // 
            this.lblCardCountLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblCardCountLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblCardCountLabel, "lblCardCountLabel");
            this.lblCardCountLabel.Name = "lblCardCountLabel";
            // 
            // grpInstalledOptions
            // 
            resources.ApplyResources(this.grpInstalledOptions, "grpInstalledOptions");
            this.grpInstalledOptions.Controls.Add(this.checkEditPasswordProtection);
            this.grpInstalledOptions.Controls.Add(this.checkEditSmartCardEncoder);
            this.grpInstalledOptions.Controls.Add(this.checkEditiCLASSEncoder);
            this.grpInstalledOptions.Controls.Add(this.checkEditMifareEncoder);
            this.grpInstalledOptions.Controls.Add(this.checkEditProxEncoder);
            this.grpInstalledOptions.Controls.Add(this.checkEditLaminationModule);
            this.grpInstalledOptions.Controls.Add(this.checkEditDualSidedModule);
            this.grpInstalledOptions.Controls.Add(this.checkEditMagneticEncoder);
            this.grpInstalledOptions.Name = "grpInstalledOptions";
            // 
            // checkEditPasswordProtection
            // 
            this.checkEditPasswordProtection.EditValue = null;
            resources.ApplyResources(this.checkEditPasswordProtection, "checkEditPasswordProtection");
            this.checkEditPasswordProtection.Name = "checkEditPasswordProtection";
            this.checkEditPasswordProtection.Properties.AllowGrayed = true;
            this.checkEditPasswordProtection.Properties.Caption = resources.GetString("checkEditPasswordProtection.Properties.Caption");
            this.checkEditPasswordProtection.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.checkEditPasswordProtection.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
            this.checkEditPasswordProtection.Properties.PictureChecked = ((System.Drawing.Image)(resources.GetObject("checkEditPasswordProtection.Properties.PictureChecked")));
            this.checkEditPasswordProtection.Properties.PictureGrayed = ((System.Drawing.Image)(resources.GetObject("checkEditPasswordProtection.Properties.PictureGrayed")));
            this.checkEditPasswordProtection.Properties.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("checkEditPasswordProtection.Properties.PictureUnchecked")));
            this.checkEditPasswordProtection.Properties.ReadOnly = true;
            // 
            // checkEditSmartCardEncoder
            // 
            this.checkEditSmartCardEncoder.EditValue = null;
            resources.ApplyResources(this.checkEditSmartCardEncoder, "checkEditSmartCardEncoder");
            this.checkEditSmartCardEncoder.Name = "checkEditSmartCardEncoder";
            this.checkEditSmartCardEncoder.Properties.AllowGrayed = true;
            this.checkEditSmartCardEncoder.Properties.Caption = resources.GetString("checkEditSmartCardEncoder.Properties.Caption");
            this.checkEditSmartCardEncoder.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.checkEditSmartCardEncoder.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
            this.checkEditSmartCardEncoder.Properties.PictureChecked = ((System.Drawing.Image)(resources.GetObject("checkEditSmartCardEncoder.Properties.PictureChecked")));
            this.checkEditSmartCardEncoder.Properties.PictureGrayed = ((System.Drawing.Image)(resources.GetObject("checkEditSmartCardEncoder.Properties.PictureGrayed")));
            this.checkEditSmartCardEncoder.Properties.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("checkEditSmartCardEncoder.Properties.PictureUnchecked")));
            this.checkEditSmartCardEncoder.Properties.ReadOnly = true;
            // 
            // checkEditiCLASSEncoder
            // 
            this.checkEditiCLASSEncoder.EditValue = null;
            resources.ApplyResources(this.checkEditiCLASSEncoder, "checkEditiCLASSEncoder");
            this.checkEditiCLASSEncoder.Name = "checkEditiCLASSEncoder";
            this.checkEditiCLASSEncoder.Properties.AllowGrayed = true;
            this.checkEditiCLASSEncoder.Properties.Caption = resources.GetString("checkEditiCLASSEncoder.Properties.Caption");
            this.checkEditiCLASSEncoder.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.checkEditiCLASSEncoder.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
            this.checkEditiCLASSEncoder.Properties.PictureChecked = ((System.Drawing.Image)(resources.GetObject("checkEditiCLASSEncoder.Properties.PictureChecked")));
            this.checkEditiCLASSEncoder.Properties.PictureGrayed = ((System.Drawing.Image)(resources.GetObject("checkEditiCLASSEncoder.Properties.PictureGrayed")));
            this.checkEditiCLASSEncoder.Properties.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("checkEditiCLASSEncoder.Properties.PictureUnchecked")));
            this.checkEditiCLASSEncoder.Properties.ReadOnly = true;
            // 
            // checkEditMifareEncoder
            // 
            this.checkEditMifareEncoder.EditValue = null;
            resources.ApplyResources(this.checkEditMifareEncoder, "checkEditMifareEncoder");
            this.checkEditMifareEncoder.Name = "checkEditMifareEncoder";
            this.checkEditMifareEncoder.Properties.AllowGrayed = true;
            this.checkEditMifareEncoder.Properties.Caption = resources.GetString("checkEditMifareEncoder.Properties.Caption");
            this.checkEditMifareEncoder.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.checkEditMifareEncoder.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
            this.checkEditMifareEncoder.Properties.PictureChecked = ((System.Drawing.Image)(resources.GetObject("checkEditMifareEncoder.Properties.PictureChecked")));
            this.checkEditMifareEncoder.Properties.PictureGrayed = ((System.Drawing.Image)(resources.GetObject("checkEditMifareEncoder.Properties.PictureGrayed")));
            this.checkEditMifareEncoder.Properties.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("checkEditMifareEncoder.Properties.PictureUnchecked")));
            this.checkEditMifareEncoder.Properties.ReadOnly = true;
            // 
            // checkEditProxEncoder
            // 
            this.checkEditProxEncoder.EditValue = null;
            resources.ApplyResources(this.checkEditProxEncoder, "checkEditProxEncoder");
            this.checkEditProxEncoder.Name = "checkEditProxEncoder";
            this.checkEditProxEncoder.Properties.AllowGrayed = true;
            this.checkEditProxEncoder.Properties.Caption = resources.GetString("checkEditProxEncoder.Properties.Caption");
            this.checkEditProxEncoder.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.checkEditProxEncoder.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
            this.checkEditProxEncoder.Properties.PictureChecked = ((System.Drawing.Image)(resources.GetObject("checkEditProxEncoder.Properties.PictureChecked")));
            this.checkEditProxEncoder.Properties.PictureGrayed = ((System.Drawing.Image)(resources.GetObject("checkEditProxEncoder.Properties.PictureGrayed")));
            this.checkEditProxEncoder.Properties.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("checkEditProxEncoder.Properties.PictureUnchecked")));
            this.checkEditProxEncoder.Properties.ReadOnly = true;
            // 
            // checkEditLaminationModule
            // 
            this.checkEditLaminationModule.EditValue = null;
            resources.ApplyResources(this.checkEditLaminationModule, "checkEditLaminationModule");
            this.checkEditLaminationModule.Name = "checkEditLaminationModule";
            this.checkEditLaminationModule.Properties.AllowGrayed = true;
            this.checkEditLaminationModule.Properties.Caption = resources.GetString("checkEditLaminationModule.Properties.Caption");
            this.checkEditLaminationModule.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.checkEditLaminationModule.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
            this.checkEditLaminationModule.Properties.PictureChecked = ((System.Drawing.Image)(resources.GetObject("checkEditLaminationModule.Properties.PictureChecked")));
            this.checkEditLaminationModule.Properties.PictureGrayed = ((System.Drawing.Image)(resources.GetObject("checkEditLaminationModule.Properties.PictureGrayed")));
            this.checkEditLaminationModule.Properties.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("checkEditLaminationModule.Properties.PictureUnchecked")));
            this.checkEditLaminationModule.Properties.ReadOnly = true;
            // 
            // checkEditDualSidedModule
            // 
            this.checkEditDualSidedModule.EditValue = null;
            resources.ApplyResources(this.checkEditDualSidedModule, "checkEditDualSidedModule");
            this.checkEditDualSidedModule.Name = "checkEditDualSidedModule";
            this.checkEditDualSidedModule.Properties.AllowGrayed = true;
            this.checkEditDualSidedModule.Properties.Caption = resources.GetString("checkEditDualSidedModule.Properties.Caption");
            this.checkEditDualSidedModule.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.checkEditDualSidedModule.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
            this.checkEditDualSidedModule.Properties.PictureChecked = ((System.Drawing.Image)(resources.GetObject("checkEditDualSidedModule.Properties.PictureChecked")));
            this.checkEditDualSidedModule.Properties.PictureGrayed = ((System.Drawing.Image)(resources.GetObject("checkEditDualSidedModule.Properties.PictureGrayed")));
            this.checkEditDualSidedModule.Properties.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("checkEditDualSidedModule.Properties.PictureUnchecked")));
            this.checkEditDualSidedModule.Properties.ReadOnly = true;
            // 
            // checkEditMagneticEncoder
            // 
            this.checkEditMagneticEncoder.EditValue = null;
            resources.ApplyResources(this.checkEditMagneticEncoder, "checkEditMagneticEncoder");
            this.checkEditMagneticEncoder.Name = "checkEditMagneticEncoder";
            this.checkEditMagneticEncoder.Properties.AllowGrayed = true;
            this.checkEditMagneticEncoder.Properties.Caption = resources.GetString("checkEditMagneticEncoder.Properties.Caption");
            this.checkEditMagneticEncoder.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.checkEditMagneticEncoder.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Grayed;
            this.checkEditMagneticEncoder.Properties.PictureChecked = ((System.Drawing.Image)(resources.GetObject("checkEditMagneticEncoder.Properties.PictureChecked")));
            this.checkEditMagneticEncoder.Properties.PictureGrayed = ((System.Drawing.Image)(resources.GetObject("checkEditMagneticEncoder.Properties.PictureGrayed")));
            this.checkEditMagneticEncoder.Properties.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("checkEditMagneticEncoder.Properties.PictureUnchecked")));
            this.checkEditMagneticEncoder.Properties.ReadOnly = true;
            // 
            // lblPrinterSerial
            // 
            resources.ApplyResources(this.lblPrinterSerial, "lblPrinterSerial");
            this.lblPrinterSerial.Name = "lblPrinterSerial";
            // 
            // lblPrinterSerialLabel
            // 
            this.lblPrinterSerialLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblPrinterSerialLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblPrinterSerialLabel, "lblPrinterSerialLabel");
            this.lblPrinterSerialLabel.Name = "lblPrinterSerialLabel";
            // 
            // xtraTabRibbonInfo
            // 
            this.xtraTabRibbonInfo.Controls.Add(this.grpRibbonRemaining);
            this.xtraTabRibbonInfo.Controls.Add(this.groupBox1);
            this.xtraTabRibbonInfo.Name = "xtraTabRibbonInfo";
            resources.ApplyResources(this.xtraTabRibbonInfo, "xtraTabRibbonInfo");
            // 
            // grpRibbonRemaining
            // 
            resources.ApplyResources(this.grpRibbonRemaining, "grpRibbonRemaining");
            this.grpRibbonRemaining.Controls.Add(this.pbRibbonRemaining);
            this.grpRibbonRemaining.Controls.Add(this.lblPercentRemaining);
            this.grpRibbonRemaining.Controls.Add(this.lblPercentRemainingLabel);
            this.grpRibbonRemaining.Name = "grpRibbonRemaining";
            // 
            // pbRibbonRemaining
            // 
            resources.ApplyResources(this.pbRibbonRemaining, "pbRibbonRemaining");
            this.pbRibbonRemaining.Name = "pbRibbonRemaining";
            // 
            // lblPercentRemaining
            // 
            resources.ApplyResources(this.lblPercentRemaining, "lblPercentRemaining");
            this.lblPercentRemaining.Name = "lblPercentRemaining";
            // 
            // lblPercentRemainingLabel
            // 
            this.lblPercentRemainingLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblPercentRemainingLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblPercentRemainingLabel, "lblPercentRemainingLabel");
            this.lblPercentRemainingLabel.Name = "lblPercentRemainingLabel";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.lblSecureMarked);
            this.groupBox1.Controls.Add(this.lblSecureMarkedLabel);
            this.groupBox1.Controls.Add(this.lblReorderNum);
            this.groupBox1.Controls.Add(this.lblReorderLabel);
            this.groupBox1.Controls.Add(this.lblRibbonType);
            this.groupBox1.Controls.Add(this.label1);

            this.groupBox1.Name = "groupBox1";
          
            // 
            // lblSecureMarked
            // 
            resources.ApplyResources(this.lblSecureMarked, "lblSecureMarked");
            this.lblSecureMarked.Name = "lblSecureMarked";
            // 
            // lblSecureMarkedLabel
            // 
            this.lblSecureMarkedLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblSecureMarkedLabel.Appearance.Options.UseFont = true;
         
            resources.ApplyResources(this.lblSecureMarkedLabel, "lblSecureMarkedLabel");
            this.lblSecureMarkedLabel.Name = "lblSecureMarkedLabel";
       
            // 
            // lblReorderNum
            // 
            resources.ApplyResources(this.lblReorderNum, "lblReorderNum");
            this.lblReorderNum.Name = "lblReorderNum";
     
            // 
            // lblReorderLabel
            // 
            this.lblReorderLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblReorderLabel.Appearance.Options.UseFont = true;
   
            resources.ApplyResources(this.lblReorderLabel, "lblReorderLabel");
            this.lblReorderLabel.Name = "lblReorderLabel";
          
            // 
            // lblRibbonType
            // 
            resources.ApplyResources(this.lblRibbonType, "lblRibbonType");
            this.lblRibbonType.Name = "lblRibbonType";
       
            // 
            // label1
            // 
            this.label1.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.label1.Appearance.Options.UseFont = true;

            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
          
            // 
            // xtraTabPageFilmInfo
            // 
            this.xtraTabPageFilmInfo.Controls.Add(GroupFilmInfo);
            this.xtraTabPageFilmInfo.Name = "xtraTabPageFilmInfo";
            resources.ApplyResources(this.xtraTabPageFilmInfo, "xtraTabPageFilmInfo");
            // 
            // GroupFilmInfo
            // 
            GroupFilmInfo.Controls.Add(labelFilmPercentRemaining);
            GroupFilmInfo.Controls.Add(progressBarFilmRemaining);
            GroupFilmInfo.Controls.Add(labelFilmPercentRemainingLabel);
            GroupFilmInfo.Controls.Add(labelFilmReorderNumber);
            GroupFilmInfo.Controls.Add(labelFilmReorderNumberLabel);
            GroupFilmInfo.Controls.Add(labelFilmType);
            GroupFilmInfo.Controls.Add(labelFilmTypeLabel);
            resources.ApplyResources(GroupFilmInfo, "GroupFilmInfo");
            GroupFilmInfo.Name = "GroupFilmInfo";
            // 
            // labelFilmPercentRemaining
            // 
            resources.ApplyResources(labelFilmPercentRemaining, "labelFilmPercentRemaining");
            labelFilmPercentRemaining.Name = "labelFilmPercentRemaining";
            // 
            // progressBarFilmRemaining
            // 
            resources.ApplyResources(progressBarFilmRemaining, "progressBarFilmRemaining");
            progressBarFilmRemaining.Name = "progressBarFilmRemaining";
            // 
            // labelFilmPercentRemainingLabel
            // 
            labelFilmPercentRemainingLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            labelFilmPercentRemainingLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(labelFilmPercentRemainingLabel, "labelFilmPercentRemainingLabel");
            labelFilmPercentRemainingLabel.Name = "labelFilmPercentRemainingLabel";
            // 
            // labelFilmReorderNumber
            // 
            resources.ApplyResources(labelFilmReorderNumber, "labelFilmReorderNumber");
            labelFilmReorderNumber.Name = "labelFilmReorderNumber";
            // 
            // labelFilmReorderNumberLabel
            // 
            labelFilmReorderNumberLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            labelFilmReorderNumberLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(labelFilmReorderNumberLabel, "labelFilmReorderNumberLabel");
            labelFilmReorderNumberLabel.Name = "labelFilmReorderNumberLabel";
            // 
            // labelFilmType
            // 
            resources.ApplyResources(labelFilmType, "labelFilmType");
            labelFilmType.Name = "labelFilmType";
            // 
            // labelFilmTypeLabel
            // 
            labelFilmTypeLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            labelFilmTypeLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(labelFilmTypeLabel, "labelFilmTypeLabel");
            labelFilmTypeLabel.Name = "labelFilmTypeLabel";
            // 
            // xtraTabLaminationInformation
            // 
            this.xtraTabLaminationInformation.Controls.Add(groupControlLam2);
            this.xtraTabLaminationInformation.Controls.Add(groupControlLam1);
            this.xtraTabLaminationInformation.Name = "xtraTabLaminationInformation";
            resources.ApplyResources(this.xtraTabLaminationInformation, "xtraTabLaminationInformation");
            // 
            // groupControlLam2
            // 
            groupControlLam2.Controls.Add(Lam2AmountRemaining);
            groupControlLam2.Controls.Add(progressBarLam2);
            groupControlLam2.Controls.Add(Lam2RemainingLabel);
            groupControlLam2.Controls.Add(Lam2ReorderNumber);
            groupControlLam2.Controls.Add(Lam2ReorderNumberLabel);
            groupControlLam2.Controls.Add(Lam2Type);
            groupControlLam2.Controls.Add(Lam2TypeLabel);
            resources.ApplyResources(groupControlLam2, "groupControlLam2");
            groupControlLam2.Name = "groupControlLam2";
            // 
            // Lam2AmountRemaining
            // 
            resources.ApplyResources(Lam2AmountRemaining, "Lam2AmountRemaining");
            Lam2AmountRemaining.Name = "Lam2AmountRemaining";
            // 
            // progressBarLam2
            // 
            resources.ApplyResources(progressBarLam2, "progressBarLam2");
            progressBarLam2.Name = "progressBarLam2";
            // 
            // Lam2RemainingLabel
            // 
            Lam2RemainingLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            Lam2RemainingLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(Lam2RemainingLabel, "Lam2RemainingLabel");
            Lam2RemainingLabel.Name = "Lam2RemainingLabel";
            // 
            // Lam2ReorderNumber
            // 
            resources.ApplyResources(Lam2ReorderNumber, "Lam2ReorderNumber");
            Lam2ReorderNumber.Name = "Lam2ReorderNumber";
            // 
            // Lam2ReorderNumberLabel
            // 
            Lam2ReorderNumberLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            Lam2ReorderNumberLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(Lam2ReorderNumberLabel, "Lam2ReorderNumberLabel");
            Lam2ReorderNumberLabel.Name = "Lam2ReorderNumberLabel";
            // 
            // Lam2Type
            // 
            resources.ApplyResources(Lam2Type, "Lam2Type");
            Lam2Type.Name = "Lam2Type";
            // 
            // Lam2TypeLabel
            // 
            Lam2TypeLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            Lam2TypeLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(Lam2TypeLabel, "Lam2TypeLabel");
            Lam2TypeLabel.Name = "Lam2TypeLabel";
            // 
            // groupControlLam1
            // 
            groupControlLam1.Controls.Add(Lam1AmountRemaining);
            groupControlLam1.Controls.Add(progressBarLam1);
            groupControlLam1.Controls.Add(Lam1RemainingLabel);
            groupControlLam1.Controls.Add(Lam1ReorderNumber);
            groupControlLam1.Controls.Add(Lam1ReorderNumberLabel);
            groupControlLam1.Controls.Add(Lam1Type);
            groupControlLam1.Controls.Add(Lam1TypeLabel);
            resources.ApplyResources(groupControlLam1, "groupControlLam1");
            groupControlLam1.Name = "groupControlLam1";
            // 
            // Lam1AmountRemaining
            // 
            resources.ApplyResources(Lam1AmountRemaining, "Lam1AmountRemaining");
            Lam1AmountRemaining.Name = "Lam1AmountRemaining";
            // 
            // progressBarLam1
            // 
            resources.ApplyResources(progressBarLam1, "progressBarLam1");
            progressBarLam1.Name = "progressBarLam1";
            // 
            // Lam1RemainingLabel
            // 
            Lam1RemainingLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            Lam1RemainingLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(Lam1RemainingLabel, "Lam1RemainingLabel");
            Lam1RemainingLabel.Name = "Lam1RemainingLabel";
            // 
            // Lam1ReorderNumber
            // 
            resources.ApplyResources(Lam1ReorderNumber, "Lam1ReorderNumber");
            Lam1ReorderNumber.Name = "Lam1ReorderNumber";
            // 
            // Lam1ReorderNumberLabel
            // 
            Lam1ReorderNumberLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            Lam1ReorderNumberLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(Lam1ReorderNumberLabel, "Lam1ReorderNumberLabel");
            Lam1ReorderNumberLabel.Name = "Lam1ReorderNumberLabel";
            // 
            // Lam1Type
            // 
            resources.ApplyResources(Lam1Type, "Lam1Type");
            Lam1Type.Name = "Lam1Type";
            // 
            // Lam1TypeLabel
            // 
            Lam1TypeLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            Lam1TypeLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(Lam1TypeLabel, "Lam1TypeLabel");
            Lam1TypeLabel.Name = "Lam1TypeLabel";
            // 
            // xtraTabAdvancedSettings
            // 
            this.xtraTabAdvancedSettings.Controls.Add(this.gridControl1);
            this.xtraTabAdvancedSettings.Name = "xtraTabAdvancedSettings";
            resources.ApplyResources(this.xtraTabAdvancedSettings, "xtraTabAdvancedSettings");
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // xtraSensorInformation
            // 
            this.xtraSensorInformation.Controls.Add(this.gridControl2);
            this.xtraSensorInformation.Name = "xtraSensorInformation";
            resources.ApplyResources(this.xtraSensorInformation, "xtraSensorInformation");
            // 
            // gridControl2
            // 
            resources.ApplyResources(this.gridControl2, "gridControl2");
            this.gridControl2.MainView = this.gridView2;
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridControl2;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.Editable = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // xtraTabLCDInfo
            // 
            this.xtraTabLCDInfo.Controls.Add(this.remotePrinterPanel2);
            this.xtraTabLCDInfo.Controls.Add(this.chkAutoLCDRefresh);
            this.xtraTabLCDInfo.Name = "xtraTabLCDInfo";
            resources.ApplyResources(this.xtraTabLCDInfo, "xtraTabLCDInfo");
            // 
            // remotePrinterPanel2
            // 
            this.remotePrinterPanel2.AutoRefresh = false;
            this.remotePrinterPanel2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.remotePrinterPanel2, "remotePrinterPanel2");
            this.remotePrinterPanel2.Name = "remotePrinterPanel2";
            this.remotePrinterPanel2.PrinterProxy = null;
            this.remotePrinterPanel2.ButtonPressed += new Garderio.Common.RemotePrinterPanel.RemotePrinterPanel.ButtonPressedEventHandler(this.remotePrinterPanel2_ButtonPressed);
            this.xtraTabLCDInfo.Resize += new System.EventHandler(this.xtraTabLCDInfo_Resize);
            // 
            // chkAutoLCDRefresh
            // 
            resources.ApplyResources(this.chkAutoLCDRefresh, "chkAutoLCDRefresh");
            this.chkAutoLCDRefresh.Name = "chkAutoLCDRefresh";
            this.chkAutoLCDRefresh.Properties.Caption = resources.GetString("chkAutoLCDRefresh.Properties.Caption");
            this.chkAutoLCDRefresh.CheckedChanged += new System.EventHandler(this.chkAutoLCDRefresh_CheckedChanged);
            // 
            // xtraTabPageGraphicLCD
            // 
            this.xtraTabPageGraphicLCD.Controls.Add(this.checkEditAutoRefresh);
            this.xtraTabPageGraphicLCD.Controls.Add(this.btnRight);
            this.xtraTabPageGraphicLCD.Controls.Add(this.btnLeftButton);
            this.xtraTabPageGraphicLCD.Controls.Add(ledDisplay1);
            this.xtraTabPageGraphicLCD.Name = "xtraTabPageGraphicLCD";
            resources.ApplyResources(this.xtraTabPageGraphicLCD, "xtraTabPageGraphicLCD");
            // 
            // checkEditAutoRefresh
            // 
            resources.ApplyResources(this.checkEditAutoRefresh, "checkEditAutoRefresh");
            this.checkEditAutoRefresh.Name = "checkEditAutoRefresh";
            this.checkEditAutoRefresh.Properties.Caption = resources.GetString("checkEditAutoRefresh.Properties.Caption");
            this.checkEditAutoRefresh.CheckedChanged += new System.EventHandler(this.checkEditAutoRefresh_CheckedChanged);
            // 
            // btnRight
            // 
            resources.ApplyResources(this.btnRight, "btnRight");
            this.btnRight.Name = "btnRight";
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // btnLeftButton
            // 
            resources.ApplyResources(this.btnLeftButton, "btnLeftButton");
            this.btnLeftButton.Name = "btnLeftButton";
            this.btnLeftButton.Click += new System.EventHandler(this.btnLeftButton_Click);
            // 
            // ledDisplay1
            // 
            ledDisplay1.GapColor = System.Drawing.Color.Black;
            ledDisplay1.GapSize = 1;
            ledDisplay1.LCDImage = null;
            resources.ApplyResources(ledDisplay1, "ledDisplay1");
            ledDisplay1.Name = "ledDisplay1";
            ledDisplay1.PixelSize = 3;
            // 
            // backgroundWorkerPrinterInfo
            // 
            this.backgroundWorkerPrinterInfo.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerPrinterInfo_DoWork);
            this.backgroundWorkerPrinterInfo.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerPrinterInfo_RunWorkerCompleted);
            // 
            // backgroundWorkerRibbonInfo
            // 
            this.backgroundWorkerRibbonInfo.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRibbonInfo_DoWork);
            this.backgroundWorkerRibbonInfo.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRibbonInfo_RunWorkerCompleted);
            // 
            // backgroundWorkerFilmInfo
            // 
            this.backgroundWorkerFilmInfo.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerFilmInfo_DoWork);
            this.backgroundWorkerFilmInfo.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerFilmInfo_RunWorkerCompleted);
            // 
            // backgroundWorkerSensorInfo
            // 
            this.backgroundWorkerSensorInfo.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSensorInfo_DoWork);
            this.backgroundWorkerSensorInfo.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSensorInfo_RunWorkerCompleted);
            // 
            // backgroundWorkerAdvancedSettings
            // 
            this.backgroundWorkerAdvancedSettings.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAdvancedSettings_DoWork);
            this.backgroundWorkerAdvancedSettings.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAdvancedSettings_RunWorkerCompleted);
            // 
            // barButtonItemRefresh
            // 
            resources.ApplyResources(this.barButtonItemRefresh, "barButtonItemRefresh");
            this.barButtonItemRefresh.Id = 0;
            this.barButtonItemRefresh.LargeGlyph = global::Garderio.Workbench.Properties.Resources.Refresh;
            this.barButtonItemRefresh.Name = "barButtonItemRefresh";
            this.barButtonItemRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRefresh_ItemClick);
            // 
            // timerGraphicLCDUpdate
            // 
            this.timerGraphicLCDUpdate.Interval = 1000;
            this.timerGraphicLCDUpdate.Tick += new System.EventHandler(this.timerGraphicLCDUpdate_Tick);
            // 
            // backgroundWorkerLaminationSettings
            // 
            this.backgroundWorkerLaminationSettings.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLaminationSettings_DoWork);
            this.backgroundWorkerLaminationSettings.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLaminationSettings_RunWorkerCompleted);
            
            // set the shortcut
            this.AppletApplicationShortcut = Keys.I | Keys.Control | Keys.Alt;

            // set the printer information icon

            this.AppletIconImage = global::Garderio.Workbench.Properties.Resources.printer_info;

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Printer_InformationApplet";

            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);

            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlInfo)).EndInit();
            this.tabControlInfo.ResumeLayout(false);
            this.xtraTabPrinterInfo.ResumeLayout(false);
            this.xtraTabPrinterInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpInstalledOptions)).EndInit();
            this.grpInstalledOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditPasswordProtection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSmartCardEncoder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditiCLASSEncoder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMifareEncoder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditProxEncoder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditLaminationModule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDualSidedModule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMagneticEncoder.Properties)).EndInit();
            this.xtraTabRibbonInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpRibbonRemaining)).EndInit();
            this.grpRibbonRemaining.ResumeLayout(false);
            this.grpRibbonRemaining.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRibbonRemaining.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.xtraTabPageFilmInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(GroupFilmInfo)).EndInit();
            GroupFilmInfo.ResumeLayout(false);
            GroupFilmInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(progressBarFilmRemaining.Properties)).EndInit();
            this.xtraTabLaminationInformation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(groupControlLam2)).EndInit();
            groupControlLam2.ResumeLayout(false);
            groupControlLam2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(progressBarLam2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(groupControlLam1)).EndInit();
            groupControlLam1.ResumeLayout(false);
            groupControlLam1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(progressBarLam1.Properties)).EndInit();
            this.xtraTabAdvancedSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.xtraSensorInformation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.xtraTabLCDInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoLCDRefresh.Properties)).EndInit();
            this.xtraTabPageGraphicLCD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAutoRefresh.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #region RibbonApp

        /// <summary>
        /// For use by the designer.
        /// </summary>
        public Printer_InformationApplet()
        {
            // The constructor only builds the controls. The printer name, the tab set and all data
            // arrive later through AppletSelectionNotification.
            InitializeComponent();
        }

        /// <summary>
        /// Get the assembly name.
        /// </summary>
        public override string AssemblyName
        {
            get
            {
                // The form is also hosted by the designer, which gets fixed values instead of the
                // executing assembly's details.
                if (!this.DesignMode)
                {
                    // GetExecutingAssembly returns the assembly that contains this code, so the
                    // name is the applet's own and not the host's.
                    return Assembly.GetExecutingAssembly().GetName().Name;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Get the assembly version.
        /// </summary>
        public override Version AppletVersion
        {
            get
            {
                if (!this.DesignMode)
                {
                    return Assembly.GetExecutingAssembly().GetName().Version;
                }
                else
                {
                    return new Version(1, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Processes hot keys that are specific to this applet.
        /// </summary>
        /// <param name="e">Key event arguments.</param>
        /// <returns>True if the hot key has been processed.</returns>
        public override bool AppletKeyUp(KeyEventArgs e)
        {
            // force a refresh if F5 is pressied
            if (e.KeyCode == Keys.F5)
            {
                // Only the selected tab is reread; the other tabs keep their cached data.
                updateTabData(true);
                // True tells the host the key was handled.
                return true;
            }
            // Any other key returns false, so the host is free to handle it.
            return false;
        }

        /// <summary>
        /// Pull in all the lamination settings.
        /// </summary>
        private void LoadLaminationUI()
        {
            // Type names are shown as read. Only the part number decides whether the rest is
            // known: "-1" shows the unknown text and an empty bar.
            Lam1Type.Text = PrinterInformation.strLam1Name;
            
            //Lamination 1
            if (PrinterInformation.strLam1PN != "-1")
            {
                // Runs on the UI thread from the lamination completed handler and reads the values
                // its worker stored. If that worker threw, these are whatever PrinterInformation
                // held from an earlier read.
                Lam1ReorderNumber.Text = PrinterInformation.strLam1PN;
                // Example: iLam1Remaining of 75 shows "75%" in the label and sets the bar's Text
                // to "75".
                Lam1AmountRemaining.Text = string.Format("{0}%", PrinterInformation.iLam1Remaining.ToString());
                progressBarLam1.Text = PrinterInformation.iLam1Remaining.ToString();
            }
            else
            {
                Lam1ReorderNumber.Text = Properties.Resources.RBNUNKNOWN;
                Lam1AmountRemaining.Text = Properties.Resources.RBNUNKNOWN;
                // Setting "0" empties the bar, so a previous laminate's level is not left showing.
                progressBarLam1.Text = "0";
            }

            // Same rule for the second laminate.
            Lam2Type.Text = PrinterInformation.strLam2Name;
          

            //Lamination 2
            if (PrinterInformation.strLam2PN != "-1")
            {
                Lam2ReorderNumber.Text = PrinterInformation.strLam2PN;
                // Same layout as Lam1, with the bar set before the label; the order has no effect.
                progressBarLam2.Text = PrinterInformation.iLam2Remaining.ToString();
                Lam2AmountRemaining.Text = string.Format("{0}%", PrinterInformation.iLam2Remaining.ToString());
            }
            else
            {
                Lam2ReorderNumber.Text = Properties.Resources.RBNUNKNOWN;
                progressBarLam2.Text = "0";
                Lam2AmountRemaining.Text = Properties.Resources.RBNUNKNOWN;
            }
        }

        /// <summary>
        /// Pull in all the sensor Settings.
        /// </summary>
        private void LoadSensorsUI()
        {
           // The table was built on the worker thread and is bound here on the UI thread,
           // replacing the grid's previous source.
           gridControl2.DataSource = PrinterInformation.dtSensors;
        }

        /// <summary>
        /// Pull in all the advanced Settings.
        /// </summary>
        private void LoadAdvancedSettingsUI()
        {
            // Replaces the grid's source with the table from the advanced settings worker. Its
            // three columns are Label, Default and Current, in that order.
            gridControl1.DataSource = PrinterInformation.dtAdvancedSettings;
        }
        
        /// <summary>
        /// Display the FW version, Secure mark status and serial number of the printer.
        /// </summary>
        private void loadPrinterInfoUI()
        {
            // These three strings are shown exactly as the worker stored them, with no unknown
            // handling like the ribbon and film tabs use.
            lblPrinterSerial.Text = PrinterInformation.strSerialNumber;

            lblCardCount.Text = PrinterInformation.strCardCount;
 
            lblFWVersion.Text = PrinterInformation.strFirmwareVersion;

            // Left as it was when the printer cannot report a secure mark;
            // AppletSelectionNotification hides these labels in that case.
            if (bSecureMarkCapable)
            {

                lblSecureMark.Text = PrinterInformation.strSecureMark;
            }

            //Installed Options Section
            checkEditDualSidedModule.Checked = PrinterInformation.bHasFlipper;
            // These values replace the grayed null state the read-only check boxes start with.
            checkEditMagneticEncoder.Checked = PrinterInformation.bHasMag;
            // Each check box is read-only and grayed until this first assignment. After that it
            // shows only checked or unchecked.
            checkEditLaminationModule.Checked = PrinterInformation.bHasLam;
            checkEditSmartCardEncoder.Checked = PrinterInformation.bHasSCEncoder;                
            checkEditiCLASSEncoder.Checked = PrinterInformation.bHasIClass;
            checkEditMifareEncoder.Checked = PrinterInformation.bHasMifare;
            checkEditProxEncoder.Checked = PrinterInformation.bHasProx;
            checkEditPasswordProtection.Checked = PrinterInformation.bHasPassword;

            // This runs after SupportedOptions, so the laminator the printer reports has the last
            // word on whether this tab is present.
            if (PrinterInformation.bHasLam)
            {
                // Example: SupportsInfo("LamInfo") false but a laminator reported gives the tab
                // back here. SupportsInfo true with no laminator reported removes it.
                AddTab(this.xtraTabLaminationInformation);
            }
            else
            {
                RemoveTab(this.xtraTabLaminationInformation);
            }
        }

        /// <summary>
        /// Display the Ribbon type, percentage remaining and ribbon part number.
        /// </summary>
        private void loadRibbonInfoUI()
        {
            // The ribbon name is shown whatever the part number holds, including when the other
            // fields fall back to the unknown text.
            lblRibbonType.Text = PrinterInformation.strRibbonName;

            // A part number of "0" or "-1" means the ribbon could not be read, and every field
            // then shows the unknown text with an empty bar.
            if (PrinterInformation.strRibbonPN == "0" || PrinterInformation.strRibbonPN == "-1")
            {
                lblReorderNum.Text = Properties.Resources.RBNUNKNOWN;
                lblSecureMarked.Text = Properties.Resources.RBNUNKNOWN;
                lblPercentRemaining.Text = Properties.Resources.RBNUNKNOWN;
                pbRibbonRemaining.Text = "0";
            }
            else if (PrinterInformation.strRibbonPN != null && PrinterInformation.strRibbonOEMPN != null)
            {
                // Reached only when both part numbers are non-null; otherwise the labels keep what
                // they showed before.
                lblPercentRemaining.Text = string.Format("{0}%", PrinterInformation.iRibbonRemaining);
                // Example: iRibbonRemaining 42 shows "42%" and sets the bar's Text to "42".
                pbRibbonRemaining.Text = PrinterInformation.iRibbonRemaining.ToString();
                // A part number that differs from the OEM part number is shown as secure marked,
                // and the OEM number is the one to reorder. Example: PN "A" with OEM PN "B" shows
                // B and Yes; equal numbers show the PN and No.
                if (PrinterInformation.strRibbonPN != PrinterInformation.strRibbonOEMPN)
                {
                    lblReorderNum.Text = PrinterInformation.strRibbonOEMPN;
                    lblSecureMarked.Text = Properties.Resources.Yes;
                }
                else
                {
                    lblReorderNum.Text = PrinterInformation.strRibbonPN;
                    lblSecureMarked.Text = Properties.Resources.No;
                }
            }
        }

        /// <summary>
        /// Fills the film tab from PrinterInformation. Only "-1" counts as unknown here; a null
        /// part number leaves the labels unchanged.
        /// </summary>
        private void loadFilmInfoUI()
        {
            // The film name is always shown. The film OEM part number stored by the worker plays
            // no part here, unlike the ribbon tab.
            labelFilmType.Text = PrinterInformation.strFilmName;

            if (PrinterInformation.strFilmPN == "-1")
            {
                labelFilmReorderNumber.Text = Properties.Resources.RBNUNKNOWN;
                labelFilmPercentRemaining.Text = Properties.Resources.RBNUNKNOWN;
                progressBarFilmRemaining.Text = "0";
            }
            else if (PrinterInformation.strFilmPN != null)
            {
                labelFilmPercentRemaining.Text = string.Format("{0}%", PrinterInformation.iFilmRemaining);
                // The film part number itself is the reorder number. No secure mark comparison is
                // made for film.
                progressBarFilmRemaining.Text = PrinterInformation.iFilmRemaining.ToString();
                labelFilmReorderNumber.Text = PrinterInformation.strFilmPN;
            }
        }

        /// <summary>
        /// When the worker thread is completed, update the fields.
        /// </summary>
        private void backgroundWorkerSensorInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The grid is filled before the dialog closes, so the tab already shows its data when
            // input is allowed again.
            LoadSensorsUI();
            // busyForm is always set here because updateTabData creates it before the message loop
            // can deliver this handler.
            this.busyForm.Close();
            // The closed dialog is not reused; the next load creates a new one.
            this.busyForm = null;
        }

        /// <summary>
        /// When the worker thread is completed, update the fields.
        /// </summary>
        private void backgroundWorkerAdvancedSettings_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Same order as the sensor handler: bind the grid first, then close the dialog.
            LoadAdvancedSettingsUI();
            this.busyForm.Close();
            this.busyForm = null;
        }

        /// <summary>
        /// Grab sensor Data.
        /// </summary>
        private void backgroundWorkerSensorInfo_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Each worker builds its own SDKInfo for the current printer name.
                SDKInfo SDK = new SDKInfo(m_strPrinterName);
                
                // The collection is read once and then only enumerated, so the table is a snapshot
                // of that moment.
                Garderio.Workbench.Printer.SensorsCollection sensC = SDK.SensorStatus;

                DataTable dt = new DataTable();
                // Column names come from resource strings and become the grid's headers.
                dt.Columns.Add(Garderio.Workbench.Properties.Resources.ColLabel);
                dt.Columns.Add(Garderio.Workbench.Properties.Resources.ColCurrentValue);

                // One row per sensor, holding its label and current value as reported.
                foreach (Garderio.Workbench.Printer.Sensor tempSensor in sensC)
                {
                    string[] arr = new string[] { tempSensor.strLabel, tempSensor.strValue };
                    // A string[] converts to the object[] that DataRowCollection.Add takes, so
                    // element 0 fills the label column and element 1 the value column.
                    dt.Rows.Add(arr);
                }
                // The flag and the table are both set before DoWork returns, and
                // RunWorkerCompleted only runs after that. The order of these two lines therefore
                // does not matter to the UI thread.
                bSensorsChecked = true;
                PrinterInformation.dtSensors = dt;
            }
            catch (Exception ex)
            {
                // The exception goes to Result and the Checked flag stays false, so the next visit
                // to the tab reads again. The completed handler still runs and rebinds whatever
                // table PrinterInformation held before.
                e.Result = ex;
            }
        }

        /// <summary>
        /// Grab advanced settings Data.
        /// </summary>
        private void backgroundWorkerAdvancedSettings_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                SDKInfo SDK = new SDKInfo(m_strPrinterName);
                // The true read fills the current column and the false read fills the default
                // column.
                Garderio.Workbench.Printer.EECollection EESettings = SDK.get_EESettings(true);
                // Two separate reads from the printer. If either throws, no table is published and
                // bEEChecked stays false.
                Garderio.Workbench.Printer.EECollection DefaultEESettings = SDK.get_EESettings(false);

                // i counts every setting, listed or not, so a default is paired with the current
                // setting at the same position in the full collection.
                int i = 0;

                DataTable dt = new DataTable();
                dt.Columns.Add(Garderio.Workbench.Properties.Resources.ColLabel);
                dt.Columns.Add(Garderio.Workbench.Properties.Resources.ColDefaultValue);
                dt.Columns.Add(Garderio.Workbench.Properties.Resources.ColCurrentValue);

                foreach (Garderio.Workbench.Printer.EESettings tempSettings in EESettings)
                {
                    // Only level 1 settings are listed, but every setting advances i.
                    if (tempSettings.ILevel == 1)
                    {
                        string[] arr = new string[3];
                        arr[0] = tempSettings.StrLabel;
                        // The indexes follow the column order Label, Default, Current, so the
                        // current value goes in slot 2 and the default in slot 1.
                        arr[2] = tempSettings.IValue.ToString();
                        // A defaults list shorter than the current one yields "N/A". Example: with
                        // 10 current and 8 default entries, positions 8 and 9 get "N/A".
                        if (i < DefaultEESettings.Count)
                        {
                            // Pairing is by position only. The labels of the two collections are
                            // never compared.
                            arr[1] = DefaultEESettings[i].IValue.ToString();
                        }
                        else
                        {
                            arr[1] = "N/A";
                        }
                        dt.Rows.Add(arr);
                    }

                    // Incremented outside the level check, so skipped settings still move the
                    // index. Example: if entry 0 is level 2 and entry 1 is level 1, entry 1 is
                    // paired with default 1.
                    i++;
                }
                bEEChecked = true;
                // Published only after every row is added, so the completed handler never binds a
                // half-built table.
                PrinterInformation.dtAdvancedSettings = dt;
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// When the worker thread is completed, update the fields.
        /// </summary>
        private void backgroundWorkerFilmInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread, so loadFilmInfoUI may write to the film controls directly.
            this.loadFilmInfoUI();
            this.busyForm.Close();
            this.busyForm = null;
        }

        private void backgroundWorkerFilmInfo_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // get the language from settings and set it accordingly
                string szLanguage = Garderio.Workbench.Settings.GetSetting(Settings.LanguageSetting);
                // A worker thread does not inherit the UI thread's culture, so the saved language
                // is applied here before the SDK is read. With no saved language DEFAULT_LANG_CODE
                // is used. An unknown culture name throws and ends the read through the catch.
                if (string.IsNullOrEmpty(szLanguage))
                {
                    Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE);
                }
                else
                {
                    Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(szLanguage);
                }
                // The UI culture follows so that localized text matches the same language.
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

                // Read from the SDK Namespace
                SDKInfo SDK = new SDKInfo(m_strPrinterName);
                // The film part number decides in loadFilmInfoUI whether the tab shows values or
                // the unknown text.
                PrinterInformation.strFilmPN = SDK.FilmPN;
                PrinterInformation.strFilmOEMPN = SDK.FilmOEMPN;
                // A value Convert.ToInt32 cannot take throws and leaves bFilmInfoChecked false.
                PrinterInformation.iFilmRemaining = Convert.ToInt32(SDK.FilmRemaining);
                // Read last, so a failed conversion just above leaves the film name from an
                // earlier read.
                PrinterInformation.strFilmName = SDK.FilmType;
                bFilmInfoChecked = true;
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// When the worker thread is completed, update the ribbon info fields.
        /// </summary>
        private void backgroundWorkerRibbonInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.loadRibbonInfoUI();
            this.busyForm.Close();
            this.busyForm = null;
        }

        private void backgroundWorkerRibbonInfo_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // get the language from settings and set it accordingly
                string szLanguage = Garderio.Workbench.Settings.GetSetting(Settings.LanguageSetting);
                // Same culture setup as the film worker, for the same reason.
                if (string.IsNullOrEmpty(szLanguage))
                {
                    Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE);
                }
                else
                {
                    Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(szLanguage);
                }
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

                SDKInfo SDK = new SDKInfo(m_strPrinterName);
                // Each field is stored as soon as it is read, so a throw partway through leaves
                // the earlier fields updated and the later ones unchanged.
                PrinterInformation.strRibbonName = SDK.RibbonType;
                PrinterInformation.strRibbonPN = SDK.RibbonPN;
                PrinterInformation.strRibbonOEMPN = SDK.RibbonOEMPN;
                // Assigned without conversion, unlike the film and lamination levels, which pass
                // through Convert.ToInt32.
                PrinterInformation.iRibbonRemaining = SDK.RibbonRemaining;  
                // Set last, so the flag is true only when every read above succeeded. A failed
                // read leaves it false, and the next visit to the tab tries again.
                bRibbonInfoChecked = true;
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }
       
        /// <summary>
        /// Grab printer info from the printer.
        /// </summary>
        private void backgroundWorkerPrinterInfo_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // get the language from settings and set it accordingly
                string szLanguage = Garderio.Workbench.Settings.GetSetting(Settings.LanguageSetting);
                // Same culture setup as the film worker, for the same reason.
                if (string.IsNullOrEmpty(szLanguage))
                {
                    Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE);
                }
                else
                {
                    Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(szLanguage);
                }
               
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

                // Hook into the SDK.
                SDKInfo SDK = new SDKInfo(m_strPrinterName);
                // All printer fields go into PrinterInformation first; loadPrinterInfoUI copies
                // them to the labels and check boxes on the UI thread.
                PrinterInformation.strSerialNumber = SDK.SerialNumber;
                PrinterInformation.strSecureMark = SDK.SecureMark;
                PrinterInformation.strFirmwareVersion = SDK.FWVersion;
                PrinterInformation.strCardCount = SDK.CardCount;
                PrinterInformation.bHasSCEncoder = SDK.HasSmartCard;
                PrinterInformation.bHasProx = SDK.HasProxEncoder;
                PrinterInformation.bHasMifare = SDK.HasMifareEncoder;
                PrinterInformation.bHasMag = SDK.HasMag;
                // This value later decides in loadPrinterInfoUI whether the lamination tab is
                // present.
                PrinterInformation.bHasLam = SDK.HasLaminator;
                PrinterInformation.bHasIClass = SDK.HasIClassEncoder;
                PrinterInformation.bHasFlipper = SDK.HasFlipper;
                PrinterInformation.bHasPassword = SDK.PasswordStatus;
                // Only reached when all twelve reads succeeded.
                bPrinterInfoChecked = true;
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// When the worker thread is completed, update the printer info fields.
        /// </summary>
        private void backgroundWorkerPrinterInfo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On the UI thread, so loadPrinterInfoUI can change the tab set as well as the labels.
            loadPrinterInfoUI();
            this.busyForm.Close();
            this.busyForm = null;
        }

        private void backgroundWorkerLaminationSettings_DoWork(object sender, DoWorkEventArgs e)
        {      
            try
            {
                // get the language from settings and set it accordingly
                string szLanguage = Garderio.Workbench.Settings.GetSetting(Settings.LanguageSetting);
                // Same culture setup as the film worker, for the same reason.
                if (string.IsNullOrEmpty(szLanguage))
                {
                    Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE);
                }
                else
                {
                    Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(szLanguage);
                }
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

                SDKInfo SDK = new SDKInfo(m_strPrinterName);
                   
                // Index 0 feeds the Lam1 group and index 1 the Lam2 group.
                PrinterInformation.strLam1Name = SDK.get_LaminationType(0);
                // A part number of "-1" makes LoadLaminationUI show the unknown text for this
                // laminate.
                PrinterInformation.strLam1PN = SDK.get_LamPN(0);
                // If this conversion throws, the Lam2 reads below never run and the Lam2 fields
                // keep their earlier values.
                PrinterInformation.iLam1Remaining = Convert.ToInt32(SDK.get_LamRemaining(0));

                PrinterInformation.strLam2Name = SDK.get_LaminationType(1);
                PrinterInformation.strLam2PN = SDK.get_LamPN(1);
                // Same conversion for the second laminate.
                PrinterInformation.iLam2Remaining = Convert.ToInt32(SDK.get_LamRemaining(1));

                // Set only when both laminates were read without error.
                bLamInfoChecked = true;
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        private void backgroundWorkerLaminationSettings_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Fills both laminate groups from PrinterInformation, then closes the dialog.
            LoadLaminationUI();
            this.busyForm.Close();
            this.busyForm = null;
        }

        /// <summary>
        /// This gets fired off when the user slects this applet.
        /// </summary>
        /// <param name="selected"></param>
        public override void AppletSelectionNotification(bool selected)
        {
            // Only selection is handled. On deselection the flags and cached data are kept, so
            // returning to the same printer shows them without a read.
            if (selected)
            {
                // Without a "PrinterName" global the previous name is kept; on the first selection
                // it stays null.
                if (AppletParentForm.Globals.ContainsKey("PrinterName"))
                {
                    // What was read belongs to the printer it was read from: another printer's tabs are read again.
                    if (m_strPrinterName != AppletParentForm.Globals["PrinterName"].ToString())
                    {
                        // One chained assignment clears all seven cache flags. bSecureMarkCapable
                        // is not among them because SupportedOptions sets it again below.
                        bSensorsChecked = bRibbonInfoChecked = bEEChecked = bPrinterInfoChecked = bLCDInfoChecked = bFilmInfoChecked = bLamInfoChecked = false;
                        // A null proxy makes the next LoadLCDInfo build a DirectProxy for the new
                        // printer name.
                        ppProxy = null;
                    }
                    // The global is stored as an object, and ToString gives the name used by every
                    // later SDK call.
                    m_strPrinterName = AppletParentForm.Globals["PrinterName"].ToString();
                }

                // Presence is checked on every selection, before any tab is changed.
                SDKInfo SDK = new SDKInfo(m_strPrinterName);
                // Check Printer to see if it is connected
                if (SDK.isPrinterPresent())
                {
                    // Enables again what an earlier failed selection disabled.
                    foreach (Control c in this.clientPanel.Controls)
                    {
                        // The tab control and the panel holding simpleButton1 are among these
                        // direct children.
                        c.Enabled = true;
                    }
                    // This must run first because it sets bSecureMarkCapable, which the next line
                    // uses.
                    SupportedOptions();
                                        
                    // The four labels share one chained assignment, so they are always shown or
                    // hidden together.
                    lblSecureMark.Visible = lblSecureMarkLabel.Visible = lblSecureMarked.Visible = lblSecureMarkedLabel.Visible = bSecureMarkCapable;
                    // Loads only the tab selected now; the others load when they are chosen.
                    updateTabData(false);
                }
                else
                {
                    // The resource text holds backslash-n pairs, which are turned into real line
                    // breaks before the box is shown.
                    DevExpress.XtraEditors.XtraMessageBox.Show(Garderio.Workbench.Properties.Resources.err_UnableToCommunicate.Replace("\\n", "\n"), Garderio.Workbench.Properties.Resources.err_UnableToCommunicateHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Only direct children are disabled; nested controls follow their parent's
                    // state.
                    foreach (Control c in this.clientPanel.Controls)
                    {
                        // The ribbon's refresh button is not inside clientPanel, so it stays
                        // enabled.
                        c.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Determine what options are supported by the printer.
        /// </summary>
        private void SupportedOptions()
        {
            // Tab changes are batched between BeginUpdate and EndUpdate so the control redraws
            // once.
            this.tabControlInfo.BeginUpdate();
            // A separate Printers object, not SDKInfo, answers the capability questions. Each
            // question is asked by a fixed key string.
            Printers Printer = new Printers(m_strPrinterName);
            // The order of these checks does not set the tab order. Tabs already present keep
            // their places, and any tab added back goes to the end.
            if (Printer.SupportsInfo("RibbonInfo"))
            {
                this.AddTab(this.xtraTabRibbonInfo);
            }
            else
            {
                this.RemoveTab(this.xtraTabRibbonInfo);
            }
            if (Printer.SupportsInfo("Sensors"))
            {
                this.AddTab(this.xtraSensorInformation);
            }
            else
            {
                this.RemoveTab(this.xtraSensorInformation);
            }
            if (Printer.SupportsInfo("PrinterInfo"))
            {
                this.AddTab(this.xtraTabPrinterInfo);
            }
            else
            {
                this.RemoveTab(this.xtraTabPrinterInfo);
            }
            if (Printer.SupportsInfo("EESettings"))
            {
                this.AddTab(this.xtraTabAdvancedSettings);
            }
            else
            {
                this.RemoveTab(this.xtraTabAdvancedSettings);
            }
            if (Printer.SupportsInfo("LCDInfo"))
            {
                this.AddTab(this.xtraTabLCDInfo);
            }
            else
            {
                this.RemoveTab(this.xtraTabLCDInfo);
            }
            if (Printer.SupportsInfo("FilmInfo"))
            {
                this.AddTab(this.xtraTabPageFilmInfo);
            }
            else
            {
                this.RemoveTab(this.xtraTabPageFilmInfo);
            }
            if (Printer.SupportsInfo("GraphicLCD"))
            {
                this.AddTab(this.xtraTabPageGraphicLCD);
            }
            else
            {
                this.RemoveTab(this.xtraTabPageGraphicLCD);
            }
            if (Printer.SupportsInfo("LamInfo"))
            {
                this.AddTab(this.xtraTabLaminationInformation);
            }
            else
            {
                this.RemoveTab(this.xtraTabLaminationInformation);
            }
            // Capability is recomputed on every selection, so it always reflects the current
            // printer.
            if (Printer.SupportsInfo("SecureMarkCapable"))
            {
                // Read at 1567 to show or hide the secure mark labels, and in loadPrinterInfoUI to
                // decide whether lblSecureMark is written.
                bSecureMarkCapable = true;
            }
            else
            {
                bSecureMarkCapable = false;
            }
            this.tabControlInfo.EndUpdate();
        }

        /// <summary>
        /// Changes what data is displayed in the tab.
        /// </summary>
        /// <param name="refresh">determines whether or not the data is grabbed fresh or just reused if it has already been pull</param>
        private void updateTabData(bool refresh)
        {
            // Dispatches on the page Name, so these strings must match the Name values set in
            // InitializeComponent. A page not listed does nothing.
            switch (this.tabControlInfo.SelectedTabPage.Name)
            {
                // Every case follows the same pattern: a refresh clears the flag, and a cleared
                // flag starts a load.
                case "xtraSensorInformation":
                    if (refresh)
                    {
                        // Clearing the flag forces the read below even though the data is already
                        // cached.
                        bSensorsChecked = false;
                    }
                    if (!bSensorsChecked)
                    {
                        // RunWorkerAsync throws if this worker is still busy. The catch then skips
                        // creating and showing the dialog.
                        try
                        {
                            // The worker starts before the dialog exists, yet its completed
                            // handler cannot run until ShowDialog pumps messages, so busyForm is
                            // always set by then. ShowDialog returns once that handler closes the
                            // dialog.
                            backgroundWorkerSensorInfo.RunWorkerAsync();
                            // The dialog text names the data being loaded. Each case passes its
                            // own resource string.
                            busyForm = new DXBusyForm(Properties.Resources.LoadingSensorInfo);
                            busyForm.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // When the flag is already set, nothing is read and the grid keeps its earlier
                    // data.
                    break;
                case "xtraTabRibbonInfo":
                    if (refresh)
                    {
                        bRibbonInfoChecked = false;
                    }
                    if (!bRibbonInfoChecked)
                    {
                        try
                        {
                            this.backgroundWorkerRibbonInfo.RunWorkerAsync();
                            busyForm = new DXBusyForm(Properties.Resources.LoadingRibbonInfo);
                            busyForm.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    break;
                case "xtraTabPrinterInfo":
                    if (refresh)
                    {
                        bPrinterInfoChecked = false;
                    }
                    if (!bPrinterInfoChecked)
                    {
                        // While the dialog is shown, input to the rest of the applet is blocked
                        // until the completed handler closes it.
                        this.backgroundWorkerPrinterInfo.RunWorkerAsync();
                        busyForm = new DXBusyForm(Properties.Resources.LoadingPrinterInfo);
                        busyForm.ShowDialog();
                    }
                    break;
                case "xtraTabAdvancedSettings":
                    if (refresh)
                    {
                        bEEChecked = false;
                    }
                    if (!bEEChecked)
                    {
                        try
                        {
                            backgroundWorkerAdvancedSettings.RunWorkerAsync();
                            busyForm = new DXBusyForm(Properties.Resources.LoadingAdvancedSettings);
                            busyForm.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    break;
                case "xtraTabLCDInfo":
                    if (refresh)
                    {
                        bLCDInfoChecked = false;
                    }
                    // The text LCD tab needs no worker because the panel is read on the UI thread.
                    if (!bLCDInfoChecked)
                    {
                        // After this single read the text changes only through the panel's auto
                        // refresh, a button press or a forced refresh.
                        LoadLCDInfo();
                        RefreshLCDInfo();
                        // Set after both calls. RefreshLCDInfo swallows its own errors, so a
                        // failed text read still marks the tab as loaded.
                        bLCDInfoChecked = true;
                    }
                    
                    break;
                case "xtraTabPageGraphicLCD":
                     if (refresh)
                    {
                        // This tab shares bLCDInfoChecked with the text LCD tab, so a load of
                        // either counts for both until a refresh.
                        bLCDInfoChecked = false;
                    }
                    if (!bLCDInfoChecked)
                    {
                        // The image is read once here. After that, the timer and the two buttons
                        // reread it.
                        LoadGraphicLCDInfo();
                        bLCDInfoChecked = true;
                    }
                    break;
                case "xtraTabPageFilmInfo":
                     if (refresh)
                    {
                        bFilmInfoChecked = false;
                    }
                    if (!bFilmInfoChecked)
                    {
                        try
                        {
                            // The film worker sets its thread's culture from the saved language
                            // before reading.
                            this.backgroundWorkerFilmInfo.RunWorkerAsync();
                            busyForm = new DXBusyForm(Properties.Resources.LoadingFilmInfo);
                            busyForm.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    break;
                case "xtraTabLaminationInformation":
                    if (refresh)
                    {
                        bLamInfoChecked = false;
                    }
                    if (!bLamInfoChecked)
                    {
                        try
                        {
                            // Both laminates are read by this single worker run.
                            backgroundWorkerLaminationSettings.RunWorkerAsync();
                            busyForm = new DXBusyForm(Properties.Resources.LoadingLamInfo);
                            busyForm.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Remove a page (must pass function a page object).
        /// </summary>
        /// <param name="page"></param>
        private void RemoveTab(DevExpress.XtraTab.XtraTabPage page)
        {
            // The Contains check makes removing an absent page a no-op.
            if (this.tabControlInfo.TabPages.Contains(page))
            {
                // Removing the selected page changes which page is selected, which can raise
                // SelectedPageChanged.
                this.tabControlInfo.TabPages.Remove(page);
            }
        }

        /// <summary>
        /// Add a page (must pass function a page object).
        /// </summary>
        /// <param name="page"></param>
        private void AddTab(DevExpress.XtraTab.XtraTabPage page)
        {
            if (!this.tabControlInfo.TabPages.Contains(page))
            {
                // Add appends at the end, so a page that returns after removal may change position
                // among the tabs.
                this.tabControlInfo.TabPages.Add(page);
            }
        }
        
        /// <summary>
        /// Press the left button on the printer remotely.
        /// </summary>
        private void btnLeftButton_Click(object sender, EventArgs e)
        {
            // The press and the reread both run on the UI thread, with no worker and no busy
            // dialog.
            SDKInfo SDK = new SDKInfo(m_strPrinterName);
            // The image is reread right after the press so the display shows the printer's
            // response without waiting for the timer.
            SDK.PushLeftButton();
            LoadGraphicLCDInfo();
        }

        /// <summary>
        /// Press the right button on the printer remotely.
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e)
        {
            // A new SDKInfo is built for each press, using the current printer name.
            SDKInfo SDK = new SDKInfo(m_strPrinterName);
            // The image is reread right after the press, as with the left button.
            SDK.PushRightButton();
            LoadGraphicLCDInfo();
        }

        /// <summary>
        /// Creates the Printer object, and then sets it off to the Remote Printer Panel.
        /// </summary>
        private void LoadLCDInfo()
        {
            // Gives the LCD style and the newline character used by the proxy below.
            Printers Printer = new Printers(m_strPrinterName);

            // Other LCD types leave PanelStyle as it was.
            if (Printer.LCDStyle == Printers.LCDType.Text)
            {
                remotePrinterPanel2.PanelStyle = PanelStyle.Text;
            }
            else if (Printer.LCDStyle == Printers.LCDType.CText)
            {  
                // Each style maps to the panel style of the same name.
                remotePrinterPanel2.PanelStyle = PanelStyle.CText;
            }
            // The proxy is built with the printer name and newline of the first load for the
            // chosen printer, and reused afterwards.
            if (ppProxy == null)
            {
                ppProxy = new DirectProxy(m_strPrinterName);
                // The newline is set only when the proxy is created, so it follows the printer the
                // proxy was built for.
                ppProxy._panelCharNewLine = Printer.LCDNewline;
            }
            // Assigned on every load, so panelProxy always forwards to the current ppProxy.
            panelProxy.Proxy = ppProxy;
            // The panel keeps the first proxy it was given.
            if (remotePrinterPanel2.PrinterProxy == null)
            {
                // After the first load this assignment is skipped. Later printers reach the panel
                // only through panelProxy.Proxy.
                remotePrinterPanel2.PrinterProxy = panelProxy;
            }
            // Centers the panel in the tab. Example: a 600 px wide tab and a 400 px panel give
            // Left = 100. The check box sits 20 px below the panel, left-aligned with it.
            remotePrinterPanel2.Left = (xtraTabLCDInfo.Width - remotePrinterPanel2.Width) / 2;
            // Example: a tab 300 px high and a panel 200 px high give Top = 50. The check box then
            // goes at 50 + 200 + 20 = 270.
            remotePrinterPanel2.Top = (xtraTabLCDInfo.Height - remotePrinterPanel2.Height) / 2;
            chkAutoLCDRefresh.Location = new System.Drawing.Point(remotePrinterPanel2.Left, remotePrinterPanel2.Top + remotePrinterPanel2.Height + 20);
        }

        /// <summary>
        /// Creates the Printer object, and then draws the LCD buffer in the LEDDisplay panel.
        /// </summary>
        private void LoadGraphicLCDInfo()
        {
            // Called from the tab load, the two buttons and the timer. Each call builds a new
            // SDKInfo.
            SDKInfo SDK = new SDKInfo(m_strPrinterName);
            try
            {
                // Image.FromStream needs its stream open for as long as the image is used. Any
                // failure to read or decode leaves the previous image on screen.
                ledDisplay1.LCDImage = (Bitmap)Image.FromStream(SDK.LCDImageData);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turn the automatic refresh of the LCD panel on or off.
        /// </summary>
        private void chkAutoLCDRefresh_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Errors from setting the panel property are swallowed, and the check box keeps
                // its new state either way.
                if (chkAutoLCDRefresh.Checked)
                {
                    remotePrinterPanel2.AutoRefresh = true;
                }
                else
                {
                    remotePrinterPanel2.AutoRefresh = false;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Grab the status of the LCD from the Printer for display in the Window.
        /// </summary>     
        private void RefreshLCDInfo()
        {
            try
            {
                // Errors while reading the panel text are ignored and the old text stays.
                remotePrinterPanel2.RefreshText();
            }
            catch (Exception ex)
            {
            }       
        }

        /// <summary>
        /// Runs on the UI thread whenever the panel reports a button press.
        /// </summary>
        private void remotePrinterPanel2_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Rereads the text after a remote button press so the display shows the result.
            this.remotePrinterPanel2.RefreshText();
        }

        #endregion

        /// <summary>
        /// Does the same as F5 and simpleButton1: only the selected tab is reread.
        /// </summary>
        private void barButtonItemRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            updateTabData(true);
        }

        /// <summary>
        /// updateTabData may block here in ShowDialog until the read ends, so the new tab shows its
        /// data as soon as the dialog closes.
        /// </summary>
        private void tabControlInfo_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // A selection change never forces a reread; cached data is shown when present.
            updateTabData(false);            
        }

        private void checkEditAutoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            // The first image arrives about one interval after checking, unless a button or a tab
            // load reads one sooner.
            if (checkEditAutoRefresh.Checked)
            {
                // The interval is 1000 ms, so the image is reread once a second while checked.
                timerGraphicLCDUpdate.Start();
            }
            else
            {
                // Stopping leaves the last image on screen.
                timerGraphicLCDUpdate.Stop();
            }
           
        }

        /// <summary>
        /// Each tick reads the image on the UI thread, so a slow read holds up the interface for
        /// that tick.
        /// </summary>
        private void timerGraphicLCDUpdate_Tick(object sender, EventArgs e)
        {
            LoadGraphicLCDInfo();
        }

        /// <summary>
        /// simpleButton1 sits in panelControl1, next to the tab control inside clientPanel.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Forces a reread of the selected tab, like F5.
            updateTabData(true);
        }

        /// <summary>
        /// Only the panel's position is changed. Its size stays as InitializeComponent set it.
        /// </summary>
        private void xtraTabLCDInfo_Resize(object sender, EventArgs e)
        {
            // Same layout as LoadLCDInfo, repeated on each resize so the panel stays centered.
            remotePrinterPanel2.Left = (xtraTabLCDInfo.Width - remotePrinterPanel2.Width) / 2;
            remotePrinterPanel2.Top = (xtraTabLCDInfo.Height - remotePrinterPanel2.Height) / 2;
            // The check box follows the panel and stays 20 px below its bottom edge.
            chkAutoLCDRefresh.Location = new System.Drawing.Point(remotePrinterPanel2.Left, remotePrinterPanel2.Top + remotePrinterPanel2.Height + 20);
        }
                
    }
}
