/*
 * Builds the main ribbon window from the DevExpress-based suite form: it loads the applet
 * assemblies into three labelled groups and wires the application menu, the status bar and the
 * help button. The constructor sets the thread culture and skin from Settings, and when the form
 * is first shown it forces a printer choice, exiting the application if none is made. The chosen
 * printer lives in Globals["PrinterName"], and the PrinterSelected flag decides whether
 * SelectPrinter shows its dialog again. Every applet selection passes through SelectPrinter and
 * checkSupport and is cancelled if either fails. Merge and UnMerge copy a child ribbon's
 * application menu items in and take them out again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;

namespace Garderio.Workbench
{
   public class WorkbenchRibbonForm : SuiteRibbonForm
   {
      const string DEFAULT_SKIN_NAME = "Blue";
      const string DEFAULT_LANG_CODE = "en-US";

      private IContainer components;
      private ApplicationMenu applicationMenu1;
      private BarButtonItem barButtonItemSelectPrinter;
      private BarButtonItem barButtonItemUpgradeFirmware;
      private BarStaticItem barStaticItemPrinter;
      private BarButtonItem barButtonItemHelp;
      private BarStaticItem barStaticItem1;
      
      /// <summary>
      /// Once true, SelectPrinter returns at once without a dialog; only the Select Printer button
      /// resets it to false.
      /// </summary>
      private bool PrinterSelected = false;
      private string m_SelectedPrinter = string.Empty;
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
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
      /// Required method for Designer support - do not modify the contents of this
      /// method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkbenchRibbonForm));
         this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
         this.barButtonItemUpgradeFirmware = new DevExpress.XtraBars.BarButtonItem();
         this.barButtonItemSelectPrinter = new DevExpress.XtraBars.BarButtonItem();
         this.barStaticItemPrinter = new DevExpress.XtraBars.BarStaticItem();
         this.barButtonItemHelp = new DevExpress.XtraBars.BarButtonItem();
         this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
         ((System.ComponentModel.ISupportInitialize)(this.navigationBarAndDockingController)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
         this.SuspendLayout();
         // 
         // navigationBarAndDockingController
         // 
         this.navigationBarAndDockingController.PropertiesBar.AllowLinkLighting = false;
         // 
         // pictureEdit1
         // 
         resources.ApplyResources(this.pictureEdit1, "pictureEdit1");
         this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
         this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
         // 
         // clientPanel
         // 
         resources.ApplyResources(this.clientPanel, "clientPanel");
         // 
         // ribbon
         // 
         this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu1;
         resources.ApplyResources(this.ribbon, "ribbon");
         this.ribbon.ApplicationIcon = global::Garderio.Workbench.Properties.Resources.Workbench;
         this.ribbon.BackgroundImage = global::Garderio.Workbench.Properties.Resources.Diagnostics_Utility;
         this.ribbon.Controller = this.navigationBarAndDockingController;
         this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemSelectPrinter,
            this.barButtonItemUpgradeFirmware,
            this.barStaticItemPrinter,
            this.barButtonItemHelp,
            this.barStaticItem1});
         this.ribbon.MaxItemId = 8;
         this.ribbon.MdiMergeStyle = DevExpress.XtraBars.Ribbon.RibbonMdiMergeStyle.Always;
         this.ribbon.PageHeaderItemLinks.Add(this.barButtonItemHelp);
         this.ribbon.ShowToolbarCustomizeItem = false;
         this.ribbon.Toolbar.ShowCustomizeItem = false;
         this.ribbon.UnMerge += new DevExpress.XtraBars.Ribbon.RibbonMergeEventHandler(this.ribbon_UnMerge);
         this.ribbon.Merge += new DevExpress.XtraBars.Ribbon.RibbonMergeEventHandler(this.ribbon_Merge);
         // 
         // ribbonStatusBar
         // 
         this.ribbonStatusBar.ItemLinks.Add(this.barStaticItem1);
         this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemPrinter);
         resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
         // 
         // applicationMenu1
         // 
         this.applicationMenu1.BottomPaneControlContainer = null;
         this.applicationMenu1.ItemLinks.Add(this.barButtonItemUpgradeFirmware);
         this.applicationMenu1.ItemLinks.Add(this.barButtonItemSelectPrinter);
         this.applicationMenu1.Name = "applicationMenu1";
         this.applicationMenu1.Ribbon = this.ribbon;
         this.applicationMenu1.RightPaneControlContainer = null;
         // 
         // barButtonItemUpgradeFirmware
         // 
         resources.ApplyResources(this.barButtonItemUpgradeFirmware, "barButtonItemUpgradeFirmware");
         this.barButtonItemUpgradeFirmware.Id = 4;
         this.barButtonItemUpgradeFirmware.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemUpgradeFirmware.LargeGlyph")));
         this.barButtonItemUpgradeFirmware.Name = "barButtonItemUpgradeFirmware";
         this.barButtonItemUpgradeFirmware.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemUpgradeFirmware_ItemClick);
         // 
         // barButtonItemSelectPrinter
         // 
         resources.ApplyResources(this.barButtonItemSelectPrinter, "barButtonItemSelectPrinter");
         this.barButtonItemSelectPrinter.Id = 3;
         this.barButtonItemSelectPrinter.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemSelectPrinter.LargeGlyph")));
         this.barButtonItemSelectPrinter.Name = "barButtonItemSelectPrinter";
         this.barButtonItemSelectPrinter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSelectPrinter_ItemClick);
         // 
         // barStaticItemPrinter
         // 
         resources.ApplyResources(this.barStaticItemPrinter, "barStaticItemPrinter");
         this.barStaticItemPrinter.Id = 5;
         this.barStaticItemPrinter.Name = "barStaticItemPrinter";
         this.barStaticItemPrinter.TextAlignment = System.Drawing.StringAlignment.Far;
         // 
         // barButtonItemHelp
         // 
         resources.ApplyResources(this.barButtonItemHelp, "barButtonItemHelp");
         this.barButtonItemHelp.Glyph = global::Garderio.Workbench.Properties.Resources.Help__faq;
         this.barButtonItemHelp.Id = 6;
         this.barButtonItemHelp.Name = "barButtonItemHelp";
         this.barButtonItemHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelp_ItemClick);
         // 
         // barStaticItem1
         // 
         resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
         this.barStaticItem1.Id = 7;
         this.barStaticItem1.Name = "barStaticItem1";
         this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
         // 
         // WorkbenchRibbonForm
         // 
         this.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.Appearance.Options.UseFont = true;
         this.AppletRegionBackgroundImage = global::Garderio.Workbench.Properties.Resources.Diagnostics_Utility;
         this.AppletRegionBackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
         resources.ApplyResources(this, "$this");
         this.Name = "WorkbenchRibbonForm";
         this.UseLargeNavBarIcons = true;
         this.Load += new System.EventHandler(this.WorkbenchRibbonForm_Load);
         ((System.ComponentModel.ISupportInitialize)(this.navigationBarAndDockingController)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion

      #region Applet management

      /// <summary>
      /// When overridden in a derived class, gets all resource applets and groups them together by function.
      /// </summary>
      /// <returns>Defines a collection of groups containing sample applets.</returns>
      protected override ELBETO.RibbonApp.RibbonAppletGroup[] SuiteGetAppletGroups()
      {
         // This sample uses a Helper class (RibbonAppletHelper) to load each resource applet
         // dynamically.
         List<RibbonAppletGroup> groups = new List<RibbonAppletGroup>(3);

         // Each helper is given an assembly file name and creates the applet from it; the three
         // groups below use all fifteen applets, each exactly once.
         IRibbonApplet sampleCards = new RibbonAppletHelper("Card_Samples.dll").CreateApplet();

         IRibbonApplet cardEraser = new RibbonAppletHelper("CardEraser.dll").CreateApplet();
         IRibbonApplet testPrinter = new RibbonAppletHelper("Run_Tests.dll").CreateApplet();
         IRibbonApplet spooler = new RibbonAppletHelper("Spooler.dll").CreateApplet();
         IRibbonApplet inhibitLayout = new RibbonAppletHelper("InhibitLayout.dll").CreateApplet();
         IRibbonApplet prnViewer = new RibbonAppletHelper("PRNViewer.dll").CreateApplet();
         IRibbonApplet printerInformation = new RibbonAppletHelper("Printer_Information.dll").CreateApplet();
         IRibbonApplet magEncApplet = new RibbonAppletHelper("Magnetic_Encoding.dll").CreateApplet();
         IRibbonApplet contactSmartCardApplet = new RibbonAppletHelper("Contact_Smart_Card.dll").CreateApplet();
         IRibbonApplet iClassApplet = new RibbonAppletHelper("iClass.dll").CreateApplet();
         IRibbonApplet proxApplet = new RibbonAppletHelper("Prox.dll").CreateApplet();
         IRibbonApplet mifareApplet = new RibbonAppletHelper("Mifare.dll").CreateApplet();
         IRibbonApplet secureMarkApplet = new RibbonAppletHelper("EnableSecureMark.dll").CreateApplet();
         IRibbonApplet passwordApplet = new RibbonAppletHelper("Password_Control.dll").CreateApplet();
         IRibbonApplet secureImagingApplet = new RibbonAppletHelper("Secure_Imaging.dll").CreateApplet();

         groups.Add(new RibbonAppletGroup(Properties.Resources.GroupUtilites, new IRibbonApplet[] { cardEraser, testPrinter, printerInformation, spooler, inhibitLayout, sampleCards, prnViewer }));
         groups.Add(new RibbonAppletGroup(Properties.Resources.GroupEncoding, new IRibbonApplet[] { magEncApplet, proxApplet, contactSmartCardApplet, iClassApplet, mifareApplet }));
         groups.Add(new RibbonAppletGroup(Properties.Resources.GroupPrintSecurity, new IRibbonApplet[] { passwordApplet, secureImagingApplet, secureMarkApplet }));

         return groups.ToArray();
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="WorkbenchRibbonForm"/> class.
      /// </summary>
      public WorkbenchRibbonForm()
      {
         // The culture must be set before InitializeComponent so that the resources it applies
         // load in that language; an empty setting falls back to en-US.
         string langCode = Settings.GetSetting(Settings.LanguageSetting);
         // Set our language on startup, otherwise nothing will display until the language
         // is changed from the Options dialog.
         Thread.CurrentThread.CurrentCulture = string.IsNullOrEmpty(langCode) ? System.Globalization.CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE) : System.Globalization.CultureInfo.GetCultureInfo(langCode);
         Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

         InitializeComponent();

         if (!string.IsNullOrEmpty(m_SelectedPrinter))
         {
            Globals.Add("PrinterName", m_SelectedPrinter);
         }

         // Applet selection is gated by printer choice and support; the Shown handler attached
         // below forces the first printer choice.
         this.BeforeAppletSelected += new BeforeAppletSelectedEventHandler(WorkbenchRibbonForm_BeforeAppletSelected);
         this.LastAppletClosed += new LastAppletClosedEventHandler(WorkbenchRibbonForm_LastAppletClosed);

         // since we cannot set the content on the form in the designer change the appllication menu button so that we can add what we
         // want
         PopupControlContainer popupControlContainer = new PopupControlContainer();
         // The application menu's bottom pane gets Options and Exit buttons built here, docked to
         // the right of a 200x25 transparent container.
         popupControlContainer.Size = new Size(200, 25);
         popupControlContainer.BackColor = Color.Transparent;
         SimpleButton exit = new SimpleButton();
         exit.Margin = new Padding(10);
         exit.Height = 10;
         exit.Text = Properties.Resources.Exit;
         exit.Dock = DockStyle.Right;
         exit.Click += new EventHandler(ExitButton_Click);
         SimpleButton options = new SimpleButton();
         options.Height = 10;
         options.Text = Properties.Resources.Options;
         options.Margin = new Padding(10);
         options.Dock = DockStyle.Right;
         options.Click += new EventHandler(OptionsButton_Click);
         popupControlContainer.Controls.Add(options);
         popupControlContainer.Controls.Add(exit);
         applicationMenu1.BottomPaneControlContainer = popupControlContainer;
         this.Shown += new EventHandler(Workbench_Shown);

         // An empty or missing skin setting falls back to the "Blue" skin.
         string skinName = Settings.GetSetting(Settings.SkinSetting);
         UserLookAndFeel.Default.SkinName = string.IsNullOrEmpty(skinName) ? DEFAULT_SKIN_NAME : skinName;   
         
      }

      private void Workbench_Shown(object sender, EventArgs e)
      {
         // If the user cancels the first printer dialog, the whole application exits.
         if (!SelectPrinter())
         {
            Application.Exit();
         }
      }

      private void WorkbenchRibbonForm_LastAppletClosed(object sender, EventArgs e)
      {
      }

      private void ExitButton_Click(object sender, EventArgs e)
      {
         Application.Exit();
      }

      #endregion
      #region Printer Selection

      /// <summary>
      /// When no printer is selected it shows the dialog, and on OK it stores the choice in
      /// Globals, shows it in the status bar and sets the flag. On cancel nothing changes and false
      /// is returned.
      /// </summary>
      private bool SelectPrinter()
      {
         if (!PrinterSelected)
         {
            using (PrinterSelectForm printerSelectForm = new PrinterSelectForm())
            {
               if (printerSelectForm.ShowDialog() == DialogResult.OK)
               {
                  // The old entry is removed first so that Add never meets an existing
                  // "PrinterName" key.
                  if (Globals.ContainsKey("PrinterName"))
                  {
                     Globals.Remove("PrinterName");
                  }
                  Globals.Add("PrinterName", printerSelectForm.lstPrinters.SelectedItem.ToString());
                  // The status bar caption reads the name back from Globals, so it matches what
                  // applets and checkSupport will see.
                  barStaticItemPrinter.Caption = Globals["PrinterName"].ToString();
                  ribbon.Refresh();
                  PrinterSelected = true;
               }
            }
         }
         
         return PrinterSelected;

      }

      #endregion

      void WorkbenchRibbonForm_BeforeAppletSelected(object sender, BeforeAppletSelectedEventArgs e)
      {


         // With no printer chosen the dialog is offered again, and declining it cancels the applet
         // switch.
         if (!SelectPrinter())
         {
            e.Cancel = true;
         }
         else
         {

            // Unsupported applets are refused with a message naming both the applet and the
            // current printer.
            if (!checkSupport(e.Applet.AssemblyName))
            {
               e.Cancel = true;
               string errorMessage = string.Format(Workbench.Properties.Resources.strAppLoadError, e.Applet.AppletName, Globals["PrinterName"]);
               XtraMessageBox.Show(errorMessage, Workbench.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

         }
         
         
      

      }

      /// <summary>
      /// Handles the Merge event of the ribbon control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="DevExpress.XtraBars.Ribbon.RibbonMergeEventArgs"/> instance containing the event data.</param>
      private void ribbon_Merge(object sender, DevExpress.XtraBars.Ribbon.RibbonMergeEventArgs e)
      {
         // Child ribbons without an ApplicationMenu drop-down add nothing here.
         ApplicationMenu applicationButtonDropDown = e.MergedChild.ApplicationButtonDropDownControl as ApplicationMenu;
         if (applicationButtonDropDown != null)
         {
            BarItemLink selectPrinterLink = null;

            // This finds the Select Printer link in this form's own menu, so child items can be
            // placed at its position rather than at the end.
            foreach (BarItemLink blink in applicationMenu1.ItemLinks)
            {
               if (blink.Item == barButtonItemSelectPrinter)
               {
                  selectPrinterLink = blink;
                  break;
               }
            }


            // Every child item is inserted at the same Select Printer link, so the child items
            // keep their relative order; if that link is absent they are appended instead.
            foreach (BarItemLink link in applicationButtonDropDown.ItemLinks)
            {
               if (selectPrinterLink != null)
               {
                  applicationMenu1.InsertItem(selectPrinterLink, link.Item);
               }
               else
               {
                  applicationMenu1.AddItem(link.Item);
               }
            }
         }
      }

      /// <summary>
      /// Handles the UnMerge event of the ribbon control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="DevExpress.XtraBars.Ribbon.RibbonMergeEventArgs"/> instance containing the event data.</param>
      private void ribbon_UnMerge(object sender, DevExpress.XtraBars.Ribbon.RibbonMergeEventArgs e)
      {
         // The loop runs backwards so RemoveAt does not shift entries that are still to be
         // checked; it removes only links owned by a different bar manager, which are the ones
         // added during a merge.
         for (int i = applicationMenu1.ItemLinks.Count - 1; i >= 0; i--)
         {
            if (applicationMenu1.ItemLinks[i].Manager != ribbon.Manager)
            {
               applicationMenu1.ItemLinks.RemoveAt(i);
            }
         }
      }

      private void barButtonItemUpgradeFirmware_ItemClick(object sender, ItemClickEventArgs e)
      {
         // The dialog is shown only when no printer name has been stored; cancelling it skips the
         // upgrade.
         if (!Globals.ContainsKey("PrinterName"))
         {
            if (!SelectPrinter())
               return;
         }
         using (UpgradeFirmware frmUpgrade = new UpgradeFirmware(Globals["PrinterName"].ToString()))
         {
            frmUpgrade.ShowDialog();
         }
      }

      private void barButtonItemSelectPrinter_ItemClick(object sender, ItemClickEventArgs e)
      {
         // Clearing the flag makes SelectPrinter show its dialog again, and the open applets are
         // closed first. If the dialog is cancelled, Globals keeps the previous name but the flag
         // stays false, so the next applet selection prompts again.
         PrinterSelected = false;
         CloseAllApplets();
         SelectPrinter();
      }

      private bool checkSupport(string appName)
      {
         bool supported = false;
         // The check is a case-insensitive substring test, so "PRNViewer.dll" becomes
         // "PRNVIEWER.DLL" and passes without any printer being chosen.
         if (appName.ToUpperInvariant().Contains("PRNVIEWER"))
         {
            return true;
         }

         // With no printer name stored, every other applet is reported as unsupported.
         if (Globals.ContainsKey("PrinterName"))
         {
            // Support is decided by the printer model behind the stored name, checked against the
            // applet's assembly name.
            Workbench.Printer.Printers myPrinters = new Workbench.Printer.Printers(Globals["PrinterName"].ToString());
            supported = myPrinters.SupportsOption(appName);
         }

         return supported;
      }

      /// <summary>
      /// Handles the Click event of the HelpButton control.
      /// </summary>
      /// <remarks>
      /// Attempt to find the help file that has a matching two letter language
      /// extention (ex: WorkbenchHLP_de.chm), if that fails try finding a help
      /// file that matches the full culture name (ex: WorkbenchHLP_de-AT.chm).
      /// </remarks>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
      private void barButtonItemHelp_ItemClick(object sender, ItemClickEventArgs e)
      {
         string helpFileName = string.Format("{0}_{1}.chm", "WorkbenchHLP", System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);

         if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "Help\\" +  helpFileName))
            helpFileName = string.Format("{0}_{1}.chm", "WorkbenchHLP", System.Threading.Thread.CurrentThread.CurrentCulture.Name);

         // Both tries look in the Help folder under the application base directory; if neither
         // file exists, a warning is shown instead.
         string fullHelpName = AppDomain.CurrentDomain.BaseDirectory + "Help\\" + helpFileName;
         if (File.Exists(fullHelpName))
         {
            Help.ShowHelp(this, fullHelpName);
         }
         else
         {
            XtraMessageBox.Show(Workbench.Properties.Resources.HelpFileNotFound, Workbench.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
      }

      protected override List<IOptionsDialogControl> SuiteGenerateOptionsDialogControls()
      {
         // Open ribbon menus are closed before the options dialog is built.
         ribbon.Manager.CloseMenus();

         List<IOptionsDialogControl> dlgControls = new List<IOptionsDialogControl>(3);
         List<IRibbonApplet> Applets = new List<IRibbonApplet>();
         // The base Applets are copied into a new list, and that list is handed to the resources
         // page.
         foreach (IRibbonApplet appletNew in base.Applets)
            Applets.Add(appletNew);

         dlgControls.Add(new OptionsLanguageControl());
         dlgControls.Add(new OptionsThemesControl());
         dlgControls.Add(new OptionsResourcesControl(Applets));
         return dlgControls;
      }

      private void WorkbenchRibbonForm_Load(object sender, EventArgs e)
      {

      }
   }
}
