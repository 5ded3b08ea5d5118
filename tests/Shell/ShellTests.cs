using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;
using Garderio.Workbench;
using Microsoft.Win32;
using SimulatedHost;
using Xunit;

namespace Workbench.Tests.Shell
{
    public class ShellTests
    {
        class Applet : RibbonAppletForm { }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null) return (T)f.GetValue(o);
            }
        }

        static bool CheckSupport(WorkbenchRibbonForm form, string name)
        {
            return (bool)typeof(WorkbenchRibbonForm).GetMethod("checkSupport", Any).Invoke(form, new object[] { name });
        }

        // Runs the action and puts the Workbench setting back as it was (removed if it was not set).
        static void KeepSetting(string key, Action action)
        {
            string before = Settings.GetSetting(key);
            try { action(); }
            finally
            {
                using (RegistryKey rk = Registry.LocalMachine.CreateSubKey("Software\\Garderio\\Workbench"))
                    if (before == null) rk.DeleteValue(key, false); else rk.SetValue(key, before);
            }
        }

        [Fact]
        public void CheckSupportAllowsThePrnViewerAlwaysAndOtherAppletsOnlyWhereThePrinterHasThem()
        {
            using (new FreshPrinters())
            using (WorkbenchRibbonForm form = new WorkbenchRibbonForm())
            {
                Assert.True(CheckSupport(form, "PRNViewer"));
                Assert.False(CheckSupport(form, "Mifare"));
                form.Globals["PrinterName"] = "Garderio-CX310";
                Assert.True(CheckSupport(form, "Mifare"));
                Assert.False(CheckSupport(form, "Password_Control"));
            }
        }

        [Fact]
        public void SelectionIsRefusedWhileNoPrinterIsChosen()
        {
            using (WorkbenchRibbonForm form = new WorkbenchRibbonForm())
            using (RibbonAppletForm applet = new Applet())
            using (System.Windows.Forms.Timer cancel = new System.Windows.Forms.Timer())
            {
                cancel.Interval = 100;
                cancel.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is PrinterSelectForm) { f.DialogResult = DialogResult.Cancel; break; }
                };
                cancel.Start();
                form.SelectApplet(applet);
                Assert.Null(form.CurrentApplet);
                Assert.False(form.Globals.ContainsKey("PrinterName"));
            }
        }

        [Fact]
        public void ChildMenuItemsAreMergedBeforeSelectPrinterAndRemovedOnUnmerge()
        {
            using (WorkbenchRibbonForm form = new WorkbenchRibbonForm())
            using (RibbonAppletForm applet = new Applet())
            {
                RibbonControl ribbon = Field<RibbonControl>(form, "ribbon");
                ApplicationMenu menu = Field<ApplicationMenu>(form, "applicationMenu1");
                BarButtonItem childItem = new BarButtonItem();
                ApplicationMenu childMenu = new ApplicationMenu(null);
                applet.AppletRibbon.Items.AddRange(new BarItem[] { childItem });
                childMenu.ItemLinks.Add(childItem);
                applet.AppletRibbon.ApplicationButtonDropDownControl = childMenu;

                ribbon.MergeRibbon(applet.AppletRibbon);
                Assert.Equal(3, menu.ItemLinks.Count);
                Assert.Same(childItem, menu.ItemLinks[1].Item);
                Assert.Same(Field<BarButtonItem>(form, "barButtonItemSelectPrinter"), menu.ItemLinks[2].Item);

                ribbon.UnMergeRibbon();
                Assert.Equal(2, menu.ItemLinks.Count);
                Assert.Same(Field<BarButtonItem>(form, "barButtonItemSelectPrinter"), menu.ItemLinks[1].Item);
            }
        }

        [Fact]
        public void LanguagePageStoresItsChoiceOnOkOnly()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            KeepSetting(Settings.LanguageSetting, delegate
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
                Settings.UpdateSetting(Settings.LanguageSetting, "de-DE");
                using (OptionsLanguageControl page = new OptionsLanguageControl())
                {
                    page.OnOptionsDialogClosing(DialogResult.Cancel);
                    Assert.Equal("de-DE", Settings.GetSetting(Settings.LanguageSetting));
                    page.OnOptionsDialogClosing(DialogResult.OK);
                    Assert.Equal("en-US", Settings.GetSetting(Settings.LanguageSetting));
                }
            });
            Thread.CurrentThread.CurrentCulture = culture;
        }

        [Fact]
        public void ThemesPagePreviewsAndStoresItsChoiceOnOkOnly()
        {
            string skin = UserLookAndFeel.Default.SkinName;
            KeepSetting(Settings.SkinSetting, delegate
            {
                UserLookAndFeel.Default.SkinName = "Blue";
                Settings.UpdateSetting(Settings.SkinSetting, "Blue");
                using (OptionsThemesControl page = new OptionsThemesControl())
                {
                    RadioGroup radio = Field<RadioGroup>(page, "radioGroup1");
                    int black = 0;
                    while (!"Black".Equals(radio.Properties.Items[black].Value)) black++;

                    radio.SelectedIndex = black;
                    Assert.Equal("Black", UserLookAndFeel.Default.SkinName);
                    page.OnOptionsDialogClosing(DialogResult.Cancel);
                    Assert.Equal("Blue", UserLookAndFeel.Default.SkinName);
                    Assert.Equal("Blue", Settings.GetSetting(Settings.SkinSetting));

                    radio.SelectedIndex = black;
                    page.OnOptionsDialogClosing(DialogResult.OK);
                    Assert.Equal("Black", Settings.GetSetting(Settings.SkinSetting));
                }
            });
            UserLookAndFeel.Default.SkinName = skin;
        }
    }
}
