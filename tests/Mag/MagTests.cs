/*
 * Drives the magnetic encoding applet, the mag read dialog, the card samples applet and the
 * password applet through reflection on their private fields and handlers, then checks registry
 * settings, the simulated printer description and the printed output. Setting records each
 * registry value before its first change, and Restore writes those values back. Dispose disposes
 * the printers first and then calls Restore. Answering runs a UI action while a WinForms timer
 * closes message boxes and answers the other dialogs. Printed sends print jobs under a unique CUPS
 * user and returns the text of the PDF that cups-pdf wrote for that user.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using Garderio.Workbench;
using Microsoft.Win32;
using SimulatedHost;
using Xunit;

namespace Workbench.Tests.Mag
{
    // Magnetic Encoding, Card Samples and Password Control on a fresh copy of the simulated printers.
    public class MagTests : IDisposable
    {
        /// <summary>
        /// Lets the reflection helpers reach private and public instance members alike.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Names of the simulated printers, used both as CUPS queue names and as keys into the host
        /// description.
        /// </summary>
        const string CX = "Garderio-CX310", LX = "Garderio-LX520";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own copy, which Dispose
        /// releases.
        /// </summary>
        readonly FreshPrinters printers = new FreshPrinters();
        /// <summary>
        /// Maps a registry value name to the value it had before this test first changed it; a null
        /// entry makes Restore delete the value rather than write it.
        /// </summary>
        readonly Dictionary<string, string> settings = new Dictionary<string, string>();

        public void Dispose()
        {
            printers.Dispose();
            // Restore clears the map, so calling it again here after a test has already called it
            // does nothing.
            Restore();
        }

        // Sets registry settings (key, value, ...) the test depends on; Restore puts back the values found.
        void Setting(params string[] keyValues)
        {
            // Takes name/value pairs, so the array must have an even length.
            for (int i = 0; i < keyValues.Length; i += 2)
            {
                // Only the first value found for a name is kept, so changing a setting twice still
                // restores what was there before the test.
                if (!settings.ContainsKey(keyValues[i])) settings[keyValues[i]] = Settings.GetSetting(keyValues[i]);
                Settings.UpdateSetting(keyValues[i], keyValues[i + 1]);
            }
        }

        void Restore()
        {
            // Writes the key directly rather than going through Settings, so a null can delete the
            // value.
            using (RegistryKey rk = Registry.LocalMachine.CreateSubKey("Software\\Garderio\\Workbench"))
                foreach (var s in settings)
                    if (s.Value == null) rk.DeleteValue(s.Key, false); else rk.SetValue(s.Key, s.Value);
            settings.Clear();
        }

        /// <summary>
        /// GetField gives null for an unknown name, which ends in a NullReferenceException and
        /// fails the test.
        /// </summary>
        static T F<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        static void Set(object o, string name, object value) { o.GetType().GetField(name, Any).SetValue(o, value); }
        static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

        // A dialog step: fills the named text boxes of a form of type T, then clicks its button (after the tick returns).
        static Func<Form, bool> Fill<T>(string button, params string[] nameValues)
        {
            // Returns false for forms of other types, so Answering keeps offering this step until
            // its dialog appears.
            return f =>
            {
                if (!(f is T)) return false;
                for (int i = 0; i < nameValues.Length; i += 2)
                    F<Control>(f, nameValues[i]).Text = nameValues[i + 1];
                // The click is queued, so the step returns true and Answering advances before the
                // dialog closes.
                f.BeginInvoke((Action)(() => F<Button>(f, button).PerformClick()));
                return true;
            };
        }

        // Runs the action while a timer closes the message boxes it shows and answers its other dialogs with
        // the steps, in order; returns the texts of the message boxes.
        static List<string> Answering(Action action, params Func<Form, bool>[] steps)
        {
            // A box stays open until its queued DialogResult takes effect, so the set keeps later
            // ticks from recording it twice.
            List<string> shown = new List<string>();
            HashSet<Form> closed = new HashSet<Form>();
            int next = 0;
            // A Windows Forms timer ticks on the UI thread, and the modal dialogs opened by the
            // action keep pumping messages, so ticks still fire while the action blocks.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                    // Message boxes are recognised only by having a msgbox_text field.
                    Form box = open.FirstOrDefault(f => f.GetType().GetField("msgbox_text", Any) != null);
                    // While a box that was already answered is still visible, box is not null, so
                    // no step is tried until it is gone.
                    if (box != null && closed.Add(box))
                    {
                        shown.Add(F<string>(box, "msgbox_text"));
                        box.BeginInvoke((Action)(() => box.DialogResult = DialogResult.OK));
                    }
                    else if (box == null && next < steps.Length && open.Any(steps[next]))
                        next++;
                };
                timer.Start();
                action();
            }
            // Fails the test if any step's dialog never appeared.
            Assert.Equal(steps.Length, next);
            return shown;
        }

        static string Run(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Reading all output before WaitForExit keeps a full pipe from blocking the child.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// libcups call that sets the user name sent with later CUPS requests from this process.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libcups.so.2")]
        static extern void cupsSetUser(string user);

        // Runs the action and waits for the jobs it sends to the printer's queue, sent as a user of its own (cups-pdf
        // writes an unknown user's PDF into its ANONYMOUS folder, with the user as Author); returns the text of the
        // last job's PDF, pages split by form feeds, without blanks.
        static string Printed(string queue, int jobs, Action action)
        {
            // A user name unique to this call, so its jobs and PDF cannot be mixed up with earlier
            // ones.
            string user = "magtests" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // Counts lines of lpstat's completed-jobs list that start with a job id on this queue
            // and name this user.
            Func<int> done = () => Run("lpstat", "-W completed -o " + queue).Split('\n').Count(l => l.StartsWith(queue + "-") && l.Contains(" " + user + " "));
            cupsSetUser(user);
            // The user is reset even if the action throws.
            try { action(); } finally { cupsSetUser(null); }
            // Polls up to 300 times at 100 ms, which is about 30 seconds.
            for (int i = 0; i < 300 && done() < jobs; i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal(jobs, done());
            // Picks the newest PDF whose pdfinfo output names the user; Last throws if there is
            // none.
            FileInfo pdf = new DirectoryInfo("/var/spool/cups-pdf/ANONYMOUS").GetFiles("*.pdf").OrderBy(p => p.LastWriteTime)
                .Last(p => Run("pdfinfo", "\"" + p.FullName + "\"").Contains(user));
            // pdftotext writes to standard output; stripping blanks and line breaks lets the test
            // compare whole runs such as "~1 ABC\n" as "~1ABC", and only trailing form feeds are
            // trimmed, so the inner ones still separate the pages.
            return Regex.Replace(Run("pdftotext", "-raw \"" + pdf.FullName + "\" -"), "[ \t\r\n]", "").TrimEnd('\f');
        }

        /// <summary>
        /// Combo indexes for tracks 1 to 3, which the tests use as 0 none, 1 ISO, 2 raw and 3 JIS
        /// II.
        /// </summary>
        static Func<Form, bool> Modes(int t1, int t2, int t3)
        {
            return f =>
            {
                if (!(f is EncodingModeSelect)) return false;
                F<ComboBoxEdit>(f, "MagTypeTrack1").SelectedIndex = t1;
                F<ComboBoxEdit>(f, "MagTypeTrack3").SelectedIndex = t3;
                F<ComboBoxEdit>(f, "MagTypeTrack2").SelectedIndex = t2;
                f.BeginInvoke((Action)(() => F<Button>(f, "btnOk").PerformClick()));
                return true;
            };
        }

        [Fact]
        public void TheModesChosenForAutoFillReachTheEncodedTracksPrintedToThePrinter()
        {
            // Starts all three tracks in ISO so the dialog opens from a known state.
            Setting(Settings.EncodeModeTrack1, "1", Settings.EncodeModeTrack2, "1", Settings.EncodeModeTrack3, "1");
            using (Magnetic_EncodingApplet applet = new Magnetic_EncodingApplet())
            {
                Set(applet, "m_strPrinterName", CX);
                // ISO, raw and none: sentinels the user typed are not doubled, raw gets them too, none gets only the tag.
                Answering(() => Call(applet, "btnAutoFill_Click", null, EventArgs.Empty), Modes(1, 2, 0));
                // The modes chosen in the dialog are written back to the registry settings.
                Assert.Equal(new[] { "1", "2", "0" }, new[] { Settings.EncodeModeTrack1, Settings.EncodeModeTrack2, Settings.EncodeModeTrack3 }.Select(Settings.GetSetting));
                Assert.Equal("1234567890", F<TextEdit>(applet, "txtTrack2").Text);
                F<TextEdit>(applet, "txtTrack1").Text = "%%ABC??";
                F<TextEdit>(applet, "txtTrack3").Text = "XYZ";
                string text = Printed(CX, 1, () => Call(applet, "btnEncode_Click", null, EventArgs.Empty));
                // Each track is prefixed by its ~n tag: ISO track 1 keeps the user's "%ABC?", raw
                // track 2 gets ";" and "?" around the auto-filled digits, and track 3 in none mode
                // is sent as typed.
                Assert.Equal("~1%ABC?~2;1234567890?~3XYZ", text);
                // JIS II keeps the other tracks empty and has no sentinels.
                Answering(() => Call(applet, "btnAutoFill_Click", null, EventArgs.Empty), Modes(1, 3, 1));
                Assert.Equal("~20123456789ABCDEF", Printed(CX, 1, () => Call(applet, "btnEncode_Click", null, EventArgs.Empty)));
            }
            // The modes kept (ISO, JIS II, raw) after a restart, which leaves no mode chosen in the process; the
            // readable copy of the tracks prints whole.
            Setting(Settings.EncodeModeTrack2, "3", Settings.EncodeModeTrack3, "2");
            // Sets each static mode field to 1, so the modes expected below can only come from the
            // registry values just written (ISO, JIS II, raw).
            foreach (string field in new[] { "encodeModeTrack1", "encodeModeTrack2", "encodeModeTrack3" })
                typeof(Magnetic_EncodingApplet).Assembly.GetType("Garderio.Workbench.trackEncodeMode").GetField(field).SetValue(null, 1);
            using (Magnetic_EncodingApplet applet = new Magnetic_EncodingApplet())
            {
                Set(applet, "m_strPrinterName", CX);
                F<TextEdit>(applet, "txtTrack1").Text = "ABC";
                F<TextEdit>(applet, "txtTrack2").Text = "XYZ";
                F<TextEdit>(applet, "txtTrack3").Text = "123";
                F<CheckEdit>(applet, "chkPrint").Checked = true;
                // With chkPrint checked, the encoded tracks are followed by the labels Track1 to
                // Track3 and then the three texts.
                Assert.Equal("~1ABC~2XYZ~3;123?Track1Track2Track3ABCXYZ123", Printed(CX, 1, () => Call(applet, "btnEncode_Click", null, EventArgs.Empty)));
            }
        }

        [Fact]
        public void AReadDecodesEachTrackOfTheDescribedCardInTheModeChosen()
        {
            // Track 2 of the card as stored in the CX310's host description, found by its n
            // attribute.
            XElement track2 = HostDescription.Printer(CX).Descendants("track").First(t => (int)t.Attribute("n") == 2);
            // ISO for tracks 1 and 2, none for track 3, so track 3 is shown as bits.
            Setting(Settings.EncodeModeTrack1, "1", Settings.EncodeModeTrack2, "1", Settings.EncodeModeTrack3, "0");
            using (ReadMag read = new ReadMag(CX))
            {
                read.Show();
                Call(read, "btnReadMag_Click", null, EventArgs.Empty);
                Assert.Equal("%B4111111111111111^PUBLIC/JOHN^2812101000000000?", F<TextEdit>(read, "txtTrack1").Text);
                Assert.Equal(track2.Value, F<TextEdit>(read, "txtTrack2").Text);
                // Track 3 in none mode is a run of bits: ten zeros, the bits 11010, more bits,
                // then ten zeros.
                Assert.Matches("^0{10}11010[01]+0{10}$", F<TextEdit>(read, "txtTrack3").Text);
                // Raw 4-bit characters, bits in order, no sentinels (not those of ISO track 1): every character with the LRC.
                Answering(() => F<ComboBoxEdit>(read, "MagTypeTrack2").SelectedIndex = 2, f =>
                {
                    if (!(f is RawModeSelectionForm)) return false;
                    F<CheckEdit>(f, "chkReverseCharBits").Checked = false;
                    f.BeginInvoke((Action)(() => F<Button>(f, "btnOK").PerformClick()));
                    return true;
                });
                Assert.StartsWith(track2.Value, F<TextEdit>(read, "txtTrack2").Text);
                // One character longer than the stored track, which is the LRC.
                Assert.Equal(track2.Value.Length + 1, F<TextEdit>(read, "txtTrack2").Text.Length);
                // A raw track 3 recorded without sentinels, after an ISO track 2 (whose sentinels it is given).
                HostDescription.Printer(CX).Descendants("track").First(t => (int)t.Attribute("n") == 3).Value = "=0123";
                // Reads again so the new track 3 value reaches the dialog before track 2 goes back
                // to ISO and track 3 is switched to raw.
                Call(read, "btnReadMag_Click", null, EventArgs.Empty);
                F<ComboBoxEdit>(read, "MagTypeTrack2").SelectedIndex = 1;
                Answering(() => F<ComboBoxEdit>(read, "MagTypeTrack3").SelectedIndex = 2, f =>
                {
                    if (!(f is RawModeSelectionForm)) return false;
                    F<CheckEdit>(f, "chkReverseCharBits").Checked = false;
                    f.BeginInvoke((Action)(() => F<Button>(f, "btnOK").PerformClick()));
                    return true;
                });
                Assert.StartsWith("=0123", F<TextEdit>(read, "txtTrack3").Text);
                // A JIS II track 2.
                track2.SetAttributeValue("format", "JIS");
                track2.Value = "\u007FJIS II 2026\u007F";
                Call(read, "btnReadMag_Click", null, EventArgs.Empty);
                F<ComboBoxEdit>(read, "MagTypeTrack2").SelectedIndex = 3;
                // Once track 2 is switched to JIS II, the dialog shows the stored value as it is.
                Assert.Equal(track2.Value, F<TextEdit>(read, "txtTrack2").Text);
            }
        }

        [Fact]
        public void SamplesAreListedFromTheFolderLandscapeByNameAndPrintedWithCopies()
        {
            // Unique folder, so runs cannot see each other's files.
            string folder = Path.Combine(Path.GetTempPath(), "mag-samples-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Three images with mixed-case extensions, plus a text file that must not be listed.
            foreach (string name in new[] { "Front_Landscape.bmp", "back.JPG", "wide_landscape.tif", "notes.txt" })
                using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(31, 20))
                    b.Save(Path.Combine(folder, name));
            try
            {
                using (Card_SamplesApplet applet = new Card_SamplesApplet())
                {
                    Setting("CardSamples", folder);
                    applet.AppletLoad();
                    // Restored straight away because only AppletLoad reads the setting.
                    Restore();
                    // Each picture's FileName and orientation are read by reflection and keyed by
                    // file name; ToDictionary would throw on a duplicate name.
                    var pictures = F<System.Collections.CollectionBase>(applet, "picList").Cast<object>()
                        .ToDictionary(p => Path.GetFileName((string)p.GetType().GetProperty("FileName").GetValue(p)), p => p.GetType().GetProperty("orientation").GetValue(p).ToString());
                    Assert.Equal(3, pictures.Count);
                    Assert.Equal("LANDSCAPE", pictures["Front_Landscape.bmp"]);
                    Assert.Equal("PORTRAIT", pictures["back.JPG"]);
                    // Only "Landscape" with a capital L in the name counts, so wide_landscape.tif
                    // stays portrait.
                    Assert.Equal("PORTRAIT", pictures["wide_landscape.tif"]);
                    F<SpinEdit>(applet, "numCopies").Text = "2";  // typed, not yet validated
                    F<CheckEdit>(applet, "chkDuplex").Checked = true;
                    F<CheckEdit>(applet, "chkIncludeText").Checked = true;
                    Set(applet, "m_strPrinterName", CX);
                    // Two copies make two jobs; in the last job's PDF, two pages carry the sample
                    // sentence, with its spaces removed by Printed.
                    string text = Printed(CX, 2, () => Call(applet, "PrintCard"));
                    Assert.Equal(2, text.Split('\f').Count(p => p.Contains("Thisisasampleimageofacardsample.")));
                    // No printer chosen: an error for each copy.
                    Set(applet, "m_strPrinterName", "");
                    // With no printer name, each of the two copies shows its own error box.
                    Assert.Equal(new[] { "Error Printing Sample", "Error Printing Sample" }, Answering(() => Call(applet, "PrintCard")));
                }
            }
            finally
            {
                // Runs even when an assertion fails, so no temp folder is left behind.
                Directory.Delete(folder, true);
            }
        }

        // A samples setting that names no folder there, or has no value: the applet loads with no samples.
        [Fact]
        public void WithoutItsSamplesFolderTheAppletLoadsWithNoSamples()
        {
            using (Card_SamplesApplet applet = new Card_SamplesApplet())
            {
                Setting("CardSamples", Path.Combine(Path.GetTempPath(), "no-samples-" + Guid.NewGuid().ToString("N")));
                // First load: the setting names a folder that does not exist.
                applet.AppletLoad();
                using (RegistryKey rk = Registry.LocalMachine.CreateSubKey("Software\\Garderio\\Workbench"))
                    rk.DeleteValue("CardSamples");
                // Second load: the setting has no value at all.
                applet.AppletLoad();
                Restore();
                Assert.Null(F<object>(applet, "picList"));
            }
        }

        [Fact]
        public void ThePasswordIsTurnedOnAndOffAndChangedOnlyWithTheRightPasswords()
        {
            // The password element of the LX520 in the host description; its value is set to 1234.
            XElement password = HostDescription.Printer(LX).Element("password");
            password.SetAttributeValue("value", "1234");
            using (PasswordControlApplet applet = new PasswordControlApplet())
            {
                Set(applet, "m_strPrinterName", LX);
                CheckEdit enable = F<CheckEdit>(applet, "chkEnablePrinterPassword");
                // Starts checked, so the first click asks for the password to turn it off.
                enable.Checked = true;
                // Invokes the protected OnClick by reflection, as a user's click would.
                Action click = () => typeof(CheckEdit).GetMethod("OnClick", Any).Invoke(enable, new object[] { EventArgs.Empty });
                // The right password turns the password off with no message box.
                Assert.Empty(Answering(click, Fill<Password>("btnOK", "txtPassword", "1234")));
                Assert.False(enable.Checked);
                Assert.Equal("false", (string)password.Attribute("enabled"));
                // A wrong password shows one message box and leaves the printer unchanged.
                Assert.Single(Answering(click, Fill<Password>("btnOK", "txtPassword", "0000")));
                Assert.Equal("false", (string)password.Attribute("enabled"));
                Answering(click, Fill<Password>("btnOK", "txtPassword", "1234"));
                Assert.True(enable.Checked);
                Assert.Equal("true", (string)password.Attribute("enabled"));

                Func<string, string, string, Func<Form, bool>> change = (current, neu, confirm) => Fill<ChangePasswordForm>("btnOK",
                    "txtCurrentPassword", current, "txtNewPassword", neu, "txtConfirmPassword", confirm);
                // The change dialog comes back after each refused attempt, so the four steps
                // answer four showings in turn, and the messages come back in the same order.
                List<string> shown = Answering(() => Call(applet, "ChangePassword"), change("9999", "abcd", "abcd"),
                    change("1234", "abcd", "abce"), change("1234", "abcdefghijklmnopq", "abcdefghijklmnopq"), change("1234", "abcd", "abcd"));
                Assert.Equal(new[] { "The password could not be changed. Check the current password.", "The new password and its confirmation do not match.",
                    "The new password can have at most 16 characters.", "The printer's password was changed." }, shown);
                Assert.Equal("abcd", (string)password.Attribute("value"));
            }
        }
    }
}
