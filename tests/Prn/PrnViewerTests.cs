/*
 * Tests the PRN viewer applet by building job files in memory, loading them into the applet
 * through its private fields and methods, and reading the results back from its labels, buttons
 * and image viewer. Job writes the bytes, and Load puts them into an applet and runs ProcessPRN.
 * Field, Call and Label reach the private members by reflection. Closing and the message-box and
 * file-dialog helpers answer the modal windows the applet opens, so no test waits for a user.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Garderio.Common.PrinterJobDataParser;
using Garderio.PRNUtilities;
using Garderio.Workbench;
using Xunit;

namespace Workbench.Tests.Prn
{
    public class PrnViewerTests
    {
        /// <summary>A job in the stand-in format (README): panels of `lines` equal lines (marker + bytes).</summary>
        static byte[] Job(char start, int ribbon, int panels, int width, int lines, params byte[] line)
        {
            // All parts go into one stream in order: a header with the ribbon number, then for
            // each panel an opening escape with the start letter, panel index and width, `lines`
            // copies of the line bytes and a closing escape with the lower-case letter, then a
            // trailer. For example Job('P', 3, 1, 1, 1, 0xa1, 0) gives ESC J 3 ; ESC P 0 ; 1 ;
            // 0xa1 0x00 ESC p ESC j.
            MemoryStream m = new MemoryStream();
            // Numbers are written as decimal ASCII digits, so a ribbon of 1035 takes four bytes.
            Action<string> a = s => { byte[] b = Encoding.ASCII.GetBytes(s); m.Write(b, 0, b.Length); };
            a("\x1bJ" + ribbon + ";");
            for (int p = 0; p < panels; p++)
            {
                a("\x1b" + start + p + ";" + width + ";");
                for (int l = 0; l < lines; l++)
                    m.Write(line, 0, line.Length);
                a("\x1b" + char.ToLower(start));
            }
            a("\x1bj");
            return m.ToArray();
        }

        static T Field<T>(object o, string name)
        {
            // Looks only at non-public instance fields of the runtime type; with a wrong name
            // GetField returns null and the call throws.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        // What Open job file... does once a file is chosen.
        static PRNViewerApplet Load(byte[] file, PRNViewerApplet applet = null)
        {
            // Passing an applet that already shows a job loads the new bytes into that same
            // applet, which the refusal test uses.
            applet = applet ?? new PRNViewerApplet();
            applet.Show();
            applet.GetType().GetField("m_pages", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(applet, new ArrayList());
            applet.GetType().GetField("m_fileData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(applet, file);
            Call(applet, "ProcessPRN");
            return applet;
        }

        static string Label(PRNViewerApplet applet, string name)
        {
            return Field<Control>(applet, name).Text;
        }

        [Theory]
        [InlineData('C', 7, 1035, 0x8c, "Armstrong", "YMCKO")]
        [InlineData('C', 7, 1034, 0x8c, "DTC400", "YMCKO")]
        [InlineData('P', 19, 2, 0x8f, "Neo", "YMCFKO")]
        [InlineData('P', 3, 2, 0xa2, "HDP600", "YMCKH")]
        [InlineData('C', 18, 2, 0x8f, "DTC550", "YMCK")]
        public void EachFormatIsShownAsItsPrinterWithPagesAndRibbon(char start, int ribbon, int lines, int marker, string printer, string ribbonName)
        {
            // The 0xa2 case uses a five-byte line and the others a four-byte line; each job has
            // two panels three wide, so the labels read 3 by lines and Page 1 of 2.
            byte[] line = marker == 0xa2 ? new byte[] { 0xa2, 2, 255, 1, 0 } : new byte[] { (byte)marker, 255, 128, 0 };
            using (PRNViewerApplet applet = Load(Job(start, ribbon, 2, 3, lines, line)))
            {
                Assert.Equal("Printer Type: " + printer, Label(applet, "lblPrinterType"));
                Assert.Equal("Ribbon Type: " + ribbonName, Label(applet, "lblRibbonType"));
                Assert.Equal("Image Size: 3 by " + lines, Label(applet, "lblImageSize"));
                Assert.Equal("Page 1 of 2", Label(applet, "lblPageNumber"));
                Assert.True(Field<Control>(applet, "lblImageSize").Visible && Field<Control>(applet, "btnSaveAsJpg").Enabled);
                Assert.Equal(System.Drawing.Color.Yellow.ToArgb(), ((System.Drawing.Bitmap)Field<DorbeNex.DorbeNex>(applet, "dorbeNex1").CardImage).GetPixel(0, 0).ToArgb());
            }
        }

        // Runs the action while a timer closes the dialog or box it shows; returns its caption.
        static string Closing(Action action)
        {
            string caption = null;
            // A Windows Forms timer ticks on the UI thread only while messages are pumped, which a
            // modal dialog or box does while the action waits in it; disposing the timer stops it
            // once the action returns.
            using (Timer closer = new Timer { Interval = 100 })
            {
                closer.Tick += delegate
                {
                    // One modal form is closed per tick; a later box is closed on a later tick and
                    // its caption replaces the earlier one.
                    foreach (Form f in Application.OpenForms)
                        if (f.Modal) { caption = f.Text; f.Close(); break; }
                };
                closer.Start();
                action();
            }
            return caption;
        }

        [Theory]
        [InlineData("")]
        [InlineData("Hello, printer")]
        public void UnknownFileIsRefusedWithTheErrorBox(string text)
        {
            // After a file that was shown: nothing of it stays.
            using (PRNViewerApplet applet = Load(Job('P', 3, 1, 1, 1, 0xa1, 0)))
            {
                // The text becomes the file bytes, and an empty string gives an empty file.
                Assert.Equal("PRN Viewer", Closing(() => Load(Encoding.GetEncoding(28591).GetBytes(text), applet)));
                Assert.False(Field<Control>(applet, "dorbeNex1").Enabled);
                Assert.False(Field<Control>(applet, "btnSaveAsJpg").Enabled);
                Assert.Equal("", Label(applet, "lblRibbonType"));
            }
        }

        [Fact]
        public void AJobFileThatCannotBeReadIsRefusedWithTheErrorBox()
        {
            string file = Path.GetTempFileName() + ".prn";
            // The file is held open with FileShare.None, so the applet's read of the chosen path
            // fails.
            File.WriteAllBytes(file, Job('P', 3, 1, 1, 1, 0xa1, 0));
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            using (PRNViewerApplet applet = Load(Job('P', 3, 1, 1, 1, 0xa1, 0)))
            {
                Assert.Equal(new[] { "PRN Viewer" }, MessageBoxes.Answering(() => FileDialogs.Choosing(file, () => Call(applet, "btnLoad_Click", null, EventArgs.Empty))).Select(b => b.Caption));
                Assert.False(Field<Control>(applet, "dorbeNex1").Enabled);
            }
            File.Delete(file);
        }

        [Fact]
        public void PagingStopsAtTheEndsAndSaveWritesTheCurrentPage()
        {
            string dir = Path.Combine(Path.GetTempPath(), "prn-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            using (PRNViewerApplet applet = Load(Job('C', 7, 3, 4, 5, 0x8c, 0, 0, 0, 0)))
            {
                DorbeNex.DorbeNex viewer = Field<DorbeNex.DorbeNex>(applet, "dorbeNex1");
                // Open job file... cancelled keeps the pages.
                Closing(() => Call(applet, "btnLoad_Click", null, EventArgs.Empty));
                // Three NextImage calls from page 1 would pass page 3, so the label staying at
                // Page 3 of 3 shows paging stops at the last page.
                for (int i = 0; i < 3; i++)
                    Call(viewer, "NextImage");
                Assert.Equal("Page 3 of 3", Label(applet, "lblPageNumber"));
                Assert.False(viewer.NextButtonEnabled);
                Assert.True(viewer.PreviousButtonEnabled);
                Call(viewer, "PreviousImage");
                try
                {
                    // The save writes Bitmap1.jpg to the current directory, so a fresh folder is
                    // made current and the old one restored in finally.
                    Environment.CurrentDirectory = dir;
                    Call(applet, "btnSaveAsJpg_Click", null, EventArgs.Empty);
                }
                finally { Environment.CurrentDirectory = cwd; }
                // The saved page is as high as a panel has lines, five here.
                using (System.Drawing.Image jpg = System.Drawing.Image.FromFile(Path.Combine(dir, "Bitmap1.jpg")))
                    Assert.Equal(5, jpg.Height);
                for (int i = 0; i < 3; i++)
                    Call(viewer, "PreviousImage");
                Assert.Equal("Page 1 of 3", Label(applet, "lblPageNumber"));
                Assert.False(viewer.PreviousButtonEnabled);
            }
            Directory.Delete(dir, true);
        }
    }
}
