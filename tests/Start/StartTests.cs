/*
 * Drives the Workbench shell end to end and checks what it shows. Shell runs in a child process
 * started by StartedShell. It calls the program's Main while two timers on the same thread pick
 * the printer, close message boxes and select applets, and each of these steps writes a console
 * line. StartedShell runs that process once, with the registry pointing card samples beside the
 * test assembly, and caches the lines, which three tests then read by position. The SecureMark
 * test instead builds a shell and an applet in this process and clicks the applet's button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using ELBETO.RibbonApp;
using Garderio.Workbench;
using Garderio.Workbench.Printer;
using Microsoft.Win32;
using Xunit;

namespace Workbench.Tests.Start
{
    public class StartTests
    {
        /// <summary>
        /// These binding flags are wide enough to reach the non-public NavBar property, msgbox_text
        /// field, Program.Main and Control.OnClick used below.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Holds the output lines of the shell process, cached so the three shell tests start it
        /// only once; it stays null if the run threw, so the next test tries again.
        /// </summary>
        static List<string> s_shell;

        /// <summary>
        /// Runs in `mono bin/Workbench.Tests.exe` (program folder bin/, where the shell loads its applets from): starts
        /// the Workbench through Program.Main, chooses Garderio-CX310, then writes the nav bar's groups, and what
        /// selecting Mifare (the printer has it) and Password_Control (it has not) did.
        /// </summary>
        public static void Shell()
        {
            // one timer answers the dialogs, the other (not called again while it waits for one) does the steps
            Timer dialogs = new Timer { Interval = 100 }, steps = new Timer { Interval = 100 };
            dialogs.Tick += delegate
            {
                // ToArray takes a snapshot first, so closing a form inside the loop cannot change
                // the collection being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", Any);
                    if (f is PrinterSelectForm)
                    {
                        ((PrinterSelectForm)f).lstPrinters.SelectedItem = "Garderio-CX310";
                        // Setting DialogResult on a form shown with ShowDialog hides it and makes
                        // ShowDialog return that result.
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (text != null)
                    {
                        // Each message box becomes one "message: " line, which the refusal test
                        // expects at index 4.
                        Console.WriteLine("message: " + text.GetValue(f));
                        f.Close();
                    }
                }
            };
            steps.Tick += delegate
            {
                WorkbenchRibbonForm shell = Application.OpenForms.OfType<WorkbenchRibbonForm>().FirstOrDefault();
                // Nothing is done until a printer has been chosen, because the applets are
                // selected for that printer.
                if (shell == null || !shell.Globals.ContainsKey("PrinterName"))
                    return;
                steps.Stop();
                foreach (NavBarGroup g in ((NavBarControl)typeof(SuiteRibbonForm).GetProperty("NavBar", Any).GetValue(shell)).Groups)
                    Console.WriteLine(typeof(NavBarGroup).GetProperty("Caption", Any).GetValue(g) + ": " + string.Join(", ", g.ItemLinks.Cast<NavBarItemLink>().Select(l => l.Caption)));
                foreach (string name in new[] { "Mifare", "Password_Control" })
                {
                    // Per the expected output, Password_Control brings a message box that the
                    // dialogs timer writes and closes, and the next line still reports Mifare.
                    shell.SelectApplet(shell.FindApplet(a => a.AssemblyName == name));
                    Console.WriteLine("current: " + shell.CurrentApplet.AssemblyName);
                }
                shell.Close();
            };
            dialogs.Start();
            steps.Start();
            // Program and its Main are reached by reflection and given an empty argument array;
            // the Windows Forms timers started above tick only while a message loop runs on this
            // thread.
            typeof(WorkbenchRibbonForm).Assembly.GetType("Garderio.Workbench.Program").GetMethod("Main", Any).Invoke(null, new object[] { new string[0] });
        }

        static List<string> StartedShell()
        {
            if (s_shell != null)
                return s_shell;
            List<string> shell;
            using (new FreshPrinters())
            using (RegistryKey installed = Registry.LocalMachine.CreateSubKey("Software\\Garderio\\Workbench"))
            {
                // what the installer sets (the card samples beside the program), as it was again afterwards
                object samples = installed.GetValue("CardSamples");
                // Flush stores the value before the child process starts.
                installed.SetValue("CardSamples", Path.Combine(Path.GetDirectoryName(typeof(StartTests).Assembly.Location), "CardSamples"));
                installed.Flush();
                // The finally block restores the earlier value, or deletes it if there was none,
                // even when the run fails.
                try { shell = TestSetup.RunInAProcessOfItsOwn(typeof(StartTests), "Shell"); }
                finally { if (samples == null) installed.DeleteValue("CardSamples"); else installed.SetValue("CardSamples", samples); }
            }
            return s_shell = shell;
        }

        [Fact]
        public void TheStartedShellShowsTheThreeGroupsWithAllFifteenApplets()
        {
            Assert.Equal(new[]
            {
                "Utilities: Card Eraser, Run Tests, Printer Information, Spooler, Inhibit Layout, Card Samples, PRN Viewer",
                "Encoding: Magnetic Encoding, Prox, Contact Smart Card, i.Class, Mifare",
                "Print Security: Password Control, Secure Imaging, Enable SecureMark"
            }, StartedShell().Take(3));
        }

        [Fact]
        public void AnAppletThePrinterHasOpens()
        {
            Assert.Equal("current: Mifare", StartedShell()[3]);
        }

        [Fact]
        public void AnAppletThePrinterHasNotIsRefusedNamingAppletAndPrinter()
        {
            Assert.Equal(new[] { "message: Error While Loading Application Password Control for printer Garderio-CX310. Please Try Again.", "current: Mifare" },
                StartedShell().Skip(4).Take(2));
        }

        [Fact]
        public void EnableSecureMarkShowsTheStateAndSwitchesItOnWhereItIsOff()
        {
            using (new FreshPrinters())
            using (WorkbenchRibbonForm shell = new WorkbenchRibbonForm())
            using (EnableSecureMarkApplet applet = new EnableSecureMarkApplet())
            {
                shell.Globals["PrinterName"] = "Garderio-LX520";
                applet.AppletParentForm = shell;
                applet.AppletSelectionNotification(true);
                Label[] labels = applet.AppletControl.Controls.OfType<Label>().ToArray();
                SimpleButton enable = applet.AppletControl.Controls.OfType<SimpleButton>().Single();
                // OnClick is protected, so it is invoked by reflection; this raises Click without
                // showing any window.
                MethodInfo click = typeof(Control).GetMethod("OnClick", Any);
                Assert.Equal("SecureMark is off for this printer.", labels[0].Text);

                click.Invoke(enable, new object[] { EventArgs.Empty });
                Assert.True(new SDK_Security("Garderio-LX520").get_OEMSecurityEnabled());
                Assert.Equal(new[] { "SecureMark is on for this printer.", "SecureMark has been enabled." }, labels.Select(l => l.Text));

                // Clicking again, with SecureMark already on, keeps the state label and reports
                // failure in the second label.
                click.Invoke(enable, new object[] { EventArgs.Empty });
                Assert.Equal(new[] { "SecureMark is on for this printer.", "SecureMark could not be enabled (it is already on, or the printer refused)." },
                    labels.Select(l => l.Text));
            }
        }
    }
}
