/*
 * Tests the Workbench ribbon shell: which applets the chosen printer supports, refusing a
 * selection until a printer is chosen, merging an applet's menu items into the shell's application
 * menu, upgrading printer firmware, and the language and themes option pages. Timers play the
 * user, answering the modal dialogs that the shell opens. FreshPrinters supplies simulated
 * printers for the tests that need them. KeepSetting and the restore lines at the ends of tests
 * put back the registry settings, culture and skin they change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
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
            // Walks from the runtime type up through its base types and returns the first field of
            // that name, public or not; a name found on no type ends in a NullReferenceException
            // once the walk passes object.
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
                // DeleteValue with false does not throw when the value is absent, so a setting
                // that was unset before ends up unset again.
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
                // The PRN viewer is allowed with no printer chosen; Mifare is allowed only once
                // the printer global names the CX310, and the password applet stays refused for
                // it.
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
                // While selection waits on the printer selection form, the tick sets its
                // DialogResult to Cancel, which closes a modal form.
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
                // The shell's menu starts with two links, Select Printer second; merging puts the
                // child's item at index 1, before Select Printer.
                Assert.Equal(3, menu.ItemLinks.Count);
                Assert.Same(childItem, menu.ItemLinks[1].Item);
                Assert.Same(Field<BarButtonItem>(form, "barButtonItemSelectPrinter"), menu.ItemLinks[2].Item);

                ribbon.UnMergeRibbon();
                Assert.Equal(2, menu.ItemLinks.Count);
                Assert.Same(Field<BarButtonItem>(form, "barButtonItemSelectPrinter"), menu.ItemLinks[1].Item);
            }
        }

        // Upgrade Firmware as the shell's menu opens it: the printer's version is shown; a file that does not exist
        // gives its message and leaves the dialog open; a firmware file is sent as the print job "Firmware Update", and
        // the dialog closes once the printer has taken the job, after which the printer reports the file's version.
        [Fact]
        public void UpgradeFirmwareSendsTheFileAndThePrinterTakesItsVersion()
        {
            const string CX = "Garderio-CX310";
            string file = Path.GetTempFileName(), missing = file + "-gone";
            File.WriteAllText(file, "version=3.2.0");
            List<string> seen = new List<string>();
            // Once this deadline passes, the dialog is cancelled so the test cannot hang.
            DateTime giveUp = DateTime.Now.AddSeconds(60);
            using (new FreshPrinters())
            using (WorkbenchRibbonForm form = new WorkbenchRibbonForm())
            using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 })
            {
                form.Globals["PrinterName"] = CX;
                // Each tick plays the next user step from what is on screen and how many entries
                // seen holds: type the missing path, record and answer its box, type the real
                // file, then count print jobs named Firmware Update while the busy form shows.
                user.Tick += delegate
                {
                    List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                    // A message box is recognized by its msgbox_text field rather than by its
                    // type.
                    Form box = open.FirstOrDefault(f => f.GetType().GetField("msgbox_text", Any) != null);
                    UpgradeFirmware dialog = open.OfType<UpgradeFirmware>().FirstOrDefault();
                    TextEdit path = dialog == null ? null : Field<TextEdit>(dialog, "txtFirmwareFile");
                    // With 0 entries the missing path comes next, and with 2 (version and box
                    // text) the real file; a path is typed only while the box holds different
                    // text, so nothing is submitted twice.
                    string next = seen.Count == 0 ? missing : seen.Count == 2 ? file : null;
                    // A box already answered but not yet closed still has a result, so it is not
                    // recorded again.
                    if (box != null && box.DialogResult == DialogResult.None)
                    {
                        seen.Add(Field<string>(box, "msgbox_text"));
                        box.DialogResult = DialogResult.OK;
                    }
                    else if (open.Any(f => f is DXBusyForm) && seen.Count == 2)
                        using (ManagementObjectSearcher jobs = new ManagementObjectSearcher("SELECT * FROM Win32_PrintJob WHERE Document = 'Firmware Update'"))
                            seen.Add("jobs: " + jobs.Get().Count);
                    else if (box == null && dialog != null && next != null && path.Text != next)
                    {
                        if (seen.Count == 0) seen.Add(Field<LabelControl>(dialog, "lbFirmwareVersion").Text);
                        path.Text = next;
                        // BeginInvoke defers the OK click until this tick handler returns, so a
                        // box or busy form the click opens does not block the handler.
                        dialog.BeginInvoke((Action)(() => Field<SimpleButton>(dialog, "btnOK").PerformClick()));
                    }
                    else if (dialog != null && DateTime.Now > giveUp)
                        dialog.DialogResult = DialogResult.Cancel;
                };
                user.Start();
                typeof(WorkbenchRibbonForm).GetMethod("barButtonItemUpgradeFirmware_ItemClick", Any).Invoke(form, new object[] { null, null });

                // Expects the version shown before, the text of the box for the missing file, and
                // one matching print job seen while the busy form was up.
                Assert.Equal(new[] { "3.1.4", "Unable to find requested applet.", "jobs: 1" }, seen);
                // A new dialog reads the printer's version again, now the one written in the file.
                using (UpgradeFirmware again = new UpgradeFirmware(CX))
                    Assert.Equal("3.2.0", Field<LabelControl>(again, "lbFirmwareVersion").Text);
            }
            File.Delete(file);
        }

        [Fact]
        public void LanguagePageStoresItsChoiceOnOkOnly()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            KeepSetting(Settings.LanguageSetting, delegate
            {
                // The page is created under en-US while de-DE is stored, so the two values differ.
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
                Settings.UpdateSetting(Settings.LanguageSetting, "de-DE");
                using (OptionsLanguageControl page = new OptionsLanguageControl())
                {
                    // Cancel leaves the stored language alone; OK stores the page's choice, en-US.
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
                    // Scans the radio items for the one whose value is Black.
                    int black = 0;
                    while (!"Black".Equals(radio.Properties.Items[black].Value)) black++;

                    // Selecting an item applies the skin at once, before any OK.
                    radio.SelectedIndex = black;
                    Assert.Equal("Black", UserLookAndFeel.Default.SkinName);
                    // Cancel puts the previous skin back and stores nothing.
                    page.OnOptionsDialogClosing(DialogResult.Cancel);
                    Assert.Equal("Blue", UserLookAndFeel.Default.SkinName);
                    Assert.Equal("Blue", Settings.GetSetting(Settings.SkinSetting));

                    radio.SelectedIndex = black;
                    page.OnOptionsDialogClosing(DialogResult.OK);
                    Assert.Equal("Black", Settings.GetSetting(Settings.SkinSetting));
                }
            });
            // KeepSetting restores only the stored setting, so the skin in use is put back
            // separately.
            UserLookAndFeel.Default.SkinName = skin;
        }
    }
}
