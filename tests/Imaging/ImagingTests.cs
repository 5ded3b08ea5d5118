/*
 * Tests the card image editor control and the Secure Imaging and Inhibit Layout applets against a
 * fresh copy of the simulated printer description. The editor is driven through its private mouse
 * and menu handlers, found by reflection, and its shapes are read from its private object list, so
 * drawing, moving, resizing, serializing and the menu commands run as they do in use. Each test
 * instance gets its own FreshPrinters and may create the Data folder. Dispose restores the printer
 * description, deletes the files that the applets' saves leave for the LX printer, and removes the
 * folder only if this instance created it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using Garderio.Workbench;
using Garderio.Workbench.Printer;
using Xunit;

namespace Workbench.Tests.Imaging
{
    // The card image control, Secure Imaging and Inhibit Layout on a fresh copy of the simulated printers.
    public class ImagingTests : IDisposable
    {
        /// <summary>
        /// Public and non-public instance members alike, for every reflection helper below.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        const string LX = "Garderio-LX520";
        /// <summary>
        /// A field initializer, so each test, which xUnit runs on a new instance of the class,
        /// starts from its own copy of the printer description.
        /// </summary>
        readonly FreshPrinters printers = new FreshPrinters();
        // The applets keep their files in the Data folder of the program (here the test domain's), named as they do.
        readonly string data = AppDomain.CurrentDomain.BaseDirectory + "Data";
        /// <summary>
        /// True only when the constructor had to create the Data folder, so Dispose leaves alone a
        /// folder that was already there.
        /// </summary>
        readonly bool madeData;

        public ImagingTests()
        {
            madeData = !Directory.Exists(data);
            Directory.CreateDirectory(data);
        }

        public void Dispose()
        {
            printers.Dispose();
            // The LX printer's files that the save tests write: its config plus the front image
            // and front inhibit layouts with their bitmaps.
            foreach (string f in new[] { "_Config.xml", "_ImageFront.xml", "_ImageFront.bmp", "_Front_I_Image.xml", "_Front_I_Image.bmp" })
                File.Delete(Path.Combine(data, LX + f));
            if (madeData)
                Directory.Delete(data);
        }

        /// <summary>
        /// F reads a field and Call invokes a method, public or private, by name on the object's
        /// runtime type. A wrong name makes GetField or GetMethod return null, and the call then
        /// throws.
        /// </summary>
        static T F<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }
        /// <summary>
        /// The control keeps its shapes in the private ArrayList m_objList, in the order they were
        /// drawn.
        /// </summary>
        static List<DrawObj> Shapes(CardImageControl c) { return F<ArrayList>(c, "m_objList").Cast<DrawObj>().ToList(); }

        static void Mouse(CardImageControl c, string handler, int x, int y)
        {
            // Looking the handler up by its (object, MouseEventArgs) signature selects the
            // control's event handler rather than Control's protected OnMouseDown(MouseEventArgs),
            // which takes a single argument.
            typeof(CardImageControl).GetMethod(handler, Any, null, new[] { typeof(object), typeof(MouseEventArgs) }, null)
                .Invoke(c, new object[] { c, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        // Presses the left button at the first point, moves to the second and lets go, through the control's handlers.
        static void Drag(CardImageControl c, int x0, int y0, int x1, int y1)
        {
            Mouse(c, "OnMouseDown", x0, y0);
            // A move at the press point comes before the move to the release point, so the control
            // sees the drag start where the button went down.
            Mouse(c, "OnMouseMove", x0, y0);
            Mouse(c, "OnMouseMove", x1, y1);
            Mouse(c, "OnMouseUp", x1, y1);
        }

        // A rectangle, a text, a logo and a Secure ID field; a new shape is a 6x6 square at the press, its
        // top-left corner dragged to the release.
        static void DrawAll(CardImageControl c)
        {
            // Each line sets the tool anew before its drag; the shapes come out as rectangle,
            // text, picture and Secure ID, in drawing order.
            c.DrawObject = DrawObject.Rectangle; Drag(c, 10, 10, 60, 40);
            c.DrawObject = DrawObject.Text; Drag(c, 70, 10, 170, 40);
            c.DrawObject = DrawObject.Logo; Drag(c, 10, 100, 60, 150);
            c.DrawObject = DrawObject.SecureId; Drag(c, 100, 100, 200, 130);
        }

        [Fact]
        public void ShapesAreDrawnMovedAndResizedWithTheMouse()
        {
            using (CardImageControl c = new CardImageControl { EditMode = true })
            {
                DrawAll(c);
                // The 6x6 square at 250,150 reaches to 256,156, and with its top-left dragged to
                // 255,155 it becomes 1x1, too small to keep, so only four shapes remain.
                c.DrawObject = DrawObject.Rectangle; Drag(c, 250, 150, 255, 155);  // too small: dropped
                List<DrawObj> shapes = Shapes(c);
                Assert.Equal(new[] { "Rect", "Text", "Picture", "SecureId" }, shapes.Select(s => s.Name));
                // After the last drag the tool is back to None.
                Assert.Equal(DrawObject.None, c.DrawObject);
                // The rectangle's square covers 10,10 to 16,16; dragging its top-left corner to
                // 60,40 spans 16,16 to 60,40, which normalizes to 16,16 with size 44x24.
                Assert.Equal(new Rectangle(16, 16, 44, 24), shapes[0].DrawRectNormalized);
                Assert.Equal("Text Item", ((DrawText)shapes[1]).Text);
                Assert.Same(shapes[3], c.GetSecureID().Single());
                // The body moves the rectangle; its handle 1 (now at 70,45) then resizes it.
                Drag(c, 30, 25, 40, 30);
                Assert.Equal(new Rectangle(26, 21, 44, 24), shapes[0].DrawRectNormalized);
                // The handle sits at 26+44, 21+24 = 70,45. Dragging it by 10,5 keeps the top-left
                // and grows the size to 54x29.
                Drag(c, 70, 45, 80, 50);
                Assert.Equal(new Rectangle(26, 21, 54, 29), shapes[0].DrawRectNormalized);
                // A text edited in place, given another font (as Font... does on OK), is edited in place again.
                shapes.ForEach(s => s.IsSelected = s == shapes[1]);
                // The in-place editor is opened twice with a font change in between, and the
                // second opening must take the new 16-point font into the edit box.
                Call(c, "m_menuEdit_Click", null, EventArgs.Empty);
                ((DrawText)shapes[1]).Font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold);
                Call(c, "m_menuEdit_Click", null, EventArgs.Empty);
                Assert.Equal(16, F<TextBox>(c, "txtEditBox").Font.Size);
            }
        }

        [Fact]
        public void ALayoutComesBackFromItsFile()
        {
            // GetTempFileName creates an empty file; Serialize writes over it, and the finally
            // block deletes it.
            string file = Path.GetTempFileName();
            try
            {
                using (CardImageControl c = new CardImageControl { EditMode = true })
                {
                    DrawAll(c);
                    List<DrawObj> shapes = Shapes(c);
                    ((DrawPicture)shapes[2]).Image = new Bitmap(8, 5);
                    ((DrawPicture)shapes[2]).FitToFrame = true;
                    // The Secure ID field is rotated 90 degrees so the round trip can check both
                    // its angle and its panel.
                    shapes[3].Rotate(90);
                    c.Serialize(file);
                    using (CardImageControl back = new CardImageControl())
                    {
                        // A second control, starting with no shapes, loads the file; the shapes'
                        // types, rectangles, picture size, fit-to-frame, angle and panel must all
                        // come back.
                        back.Deserialize(file);
                        List<DrawObj> loaded = Shapes(back);
                        Assert.Equal(shapes.Select(s => s.GetType()), loaded.Select(s => s.GetType()));
                        Assert.Equal(shapes.Select(s => s.DrawRect), loaded.Select(s => s.DrawRect));
                        Assert.Equal(new Size(8, 5), ((DrawPicture)loaded[2]).Image.Size);
                        Assert.True(((DrawPicture)loaded[2]).FitToFrame);
                        Assert.Equal(90, loaded[3].RotateAngle);
                        Assert.True(((DrawSecureId)loaded[3]).FPanel);
                        // A file that holds a shape but no list, or a list with something no layout holds, leaves the
                        // shapes as they are.
                        IFormatter soap = (IFormatter)Activator.CreateInstance(Type.GetType("System.Runtime.Serialization.Formatters.Soap.SoapFormatter, System.Runtime.Serialization.Formatters.Soap, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"));
                        using (FileStream stream = File.Create(file))
                            soap.Serialize(stream, new DrawRect(new Rectangle(1, 2, 30, 40)));
                        // Loading the file with the lone shape must leave back's four shapes in
                        // place.
                        back.Deserialize(file);
                        // A FileName object added to the first control's list is serialized with
                        // the shapes; loading that file also leaves back's shapes as they were, as
                        // the next assertion checks.
                        F<ArrayList>(c, "m_objList").Add(new FileName());
                        c.Serialize(file);
                        back.Deserialize(file);
                        Assert.Equal(shapes.Select(s => s.DrawRect), Shapes(back).Select(s => s.DrawRect));
                    }
                }
            }
            finally { File.Delete(file); }
        }

        // Select Logo... on a logo frame: a file that is no picture is refused and the frame stays; a picture takes
        // the frame's place.
        [Fact]
        public void SelectLogoPutsThePictureInTheFrameAndKeepsTheFrameForAFileThatIsNoPicture()
        {
            // Two .png names: one file holds plain text, the other a real 8x5 PNG.
            string text = Path.GetTempFileName() + ".png", picture = Path.GetTempFileName() + ".png";
            File.WriteAllText(text, "no picture");
            using (Bitmap bmp = new Bitmap(8, 5))
                bmp.Save(picture, ImageFormat.Png);
            try
            {
                using (CardImageControl c = new CardImageControl { EditMode = true })
                {
                    c.DrawObject = DrawObject.Logo; Drag(c, 10, 100, 60, 150);
                    DrawObj frame = Shapes(c).Single();
                    frame.IsSelected = true;
                    // The menu handler opens the file dialog; FileDialogs.Choosing types the name
                    // and presses Open, and MessageBoxes.Answering gathers any message box shown
                    // meanwhile.
                    Action select = () => Call(c, "m_menuSelectLogo_Click", null, EventArgs.Empty);
                    // The text file raises a single box captioned Invalid Image, and the same
                    // frame object stays the only shape.
                    Assert.Equal(new[] { "Invalid Image" }, MessageBoxes.Answering(() => FileDialogs.Choosing(text, select)).Select(b => b.Caption));
                    Assert.Same(frame, Shapes(c).Single());
                    // The real picture raises no box and replaces the frame with a DrawPicture
                    // that has the frame's rectangle and the 8x5 image.
                    Assert.Empty(MessageBoxes.Answering(() => FileDialogs.Choosing(picture, select)));
                    DrawPicture logo = (DrawPicture)Shapes(c).Single();
                    Assert.Equal(frame.DrawRect, logo.DrawRect);
                    Assert.Equal(new Size(8, 5), logo.Image.Size);
                }
            }
            finally { File.Delete(text); File.Delete(picture); }
        }

        [Fact]
        public void AFileNameIsTakenAsTypedOrAsPickedInTheDialog()
        {
            string file = Path.GetTempFileName();
            try
            {
                // The type converter wraps a typed string in a FileName unchanged, while the
                // editor takes the name picked in the dialog.
                Assert.Equal("logo.bmp", ((FileName)new FileNameConverter().ConvertFrom("logo.bmp")).Name);
                object picked = null;
                // EditValue opens the file dialog, which the timer in Choosing answers with the
                // temporary file that GetTempFileName created.
                FileDialogs.Choosing(file, () => picked = new FileEditor().EditValue(null, null, new FileName()));
                Assert.Equal(file, ((FileName)picked).Name);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void SecureImagingSavesTheConfigLayoutAndBitmapAndLoadsThemBack()
        {
            // Gives the LX printer's config and image file paths, which are checked after Save.
            SDK_Security security = new SDK_Security(LX);
            using (Secure_ImagingApplet si = new Secure_ImagingApplet())
            {
                // The printer name goes straight into the private field, as a selection by the
                // shell would set it, before LoadConfiguration reads that printer's settings.
                si.GetType().GetField("m_strPrinterName", Any).SetValue(si, LX);
                Call(si, "LoadConfiguration");
                F<CheckEdit>(si, "chkEnableSecureImagingFront").Checked = true;
                DrawAll(F<CardImageControl>(si, "cardImageControlFront"));
                Call(si, "Save");
                // Single fails unless exactly one child of the config root has ModuleName
                // SecurityImagingFront.
                XElement front = XDocument.Load(security.ConfigFile).Root.Elements().Single(e => (string)e.Attribute("ModuleName") == "SecurityImagingFront");
                Assert.Equal("True", (string)front.Attribute("Enabled"));
                XElement id = front.Element("SecurityIDs").Elements("SecurityID").Single();
                Assert.Equal("FPanel", (string)id.Attribute("Panel"));
                // The Secure ID field's top on the control is 106, the far corner of its 6x6
                // square, while the saved Top is 318, so the saved value differs from the
                // control's pixel value.
                Assert.Equal("318", (string)id.Element("DrawingPoint").Attribute("Top"));
                // With only the front enabled, the back image file name is expected to be empty.
                Assert.Equal("", security.ImageFileBack);
                using (Bitmap bmp = new Bitmap(security.ImageFileFront.Replace('\\', '/')))
                {
                    Assert.Equal(PixelFormat.Format1bppIndexed, bmp.PixelFormat);
                    // The rectangle is black, a corner of the card white; the Secure ID is printed by the driver.
                    Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(bmp.Width * 38 / 338, bmp.Height * 28 / 213).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(bmp.Width * 150 / 338, bmp.Height * 115 / 213).ToArgb());
                }
            }
            // A new applet for the same printer must read back the enabled front and all four
            // shapes from the saved files.
            using (Secure_ImagingApplet again = new Secure_ImagingApplet())
            {
                again.GetType().GetField("m_strPrinterName", Any).SetValue(again, LX);
                Call(again, "LoadConfiguration");
                Assert.True(F<CheckEdit>(again, "chkEnableSecureImagingFront").Checked);
                Assert.Equal(4, Shapes(F<CardImageControl>(again, "cardImageControlFront")).Count);
                // A front-only printer has no Back tab; a front-and-back one, chosen next, shows it again after Front.
                TabPage backTab = F<TabPage>(again, "xtraTabPageSecurityImagingBack");
                // Configurations load in order, the front-only printer first and then LX, so the
                // Back tab is checked after being removed and restored.
                foreach (string printer in new[] { "Garderio-CX310", LX })
                {
                    again.GetType().GetField("m_strPrinterName", Any).SetValue(again, printer);
                    Call(again, "LoadConfiguration");
                }
                Assert.Equal(1, F<TabControl>(again, "xtraTabControl1").TabPages.IndexOf(backTab));
            }
        }

        [Fact]
        public void InhibitLayoutSavesTheConfigLayoutAndBitmapAndLoadsThemBack()
        {
            SDK_Security security = new SDK_Security(LX);
            using (InhibitPanelApplet ip = new InhibitPanelApplet())
            {
                ip.GetType().GetField("m_strPrinterName", Any).SetValue(ip, LX);
                // Only the front is enabled and given one rectangle, so the config is expected to
                // list Inhibit Front as enabled and Inhibit Back as not, in that order.
                F<CheckEdit>(ip, "chkEnableFront").Checked = true;
                CardImageControl card = F<CardImageControl>(ip, "cardControlFront");
                card.DrawObject = DrawObject.Rectangle; Drag(card, 10, 10, 60, 40);
                Call(ip, "Save");
                Assert.Equal(new[] { "Inhibit Front:True", "Inhibit Back:False" }, XDocument.Load(security.ConfigFile).Root.Elements()
                    .Select(e => e.Attribute("ModuleName").Value + ":" + e.Attribute("Enabled").Value));
                using (Bitmap bmp = new Bitmap(security.InhibitFileFront.Replace('\\', '/')))
                {
                    Assert.Equal(PixelFormat.Format1bppIndexed, bmp.PixelFormat);
                    // The same sample point as in the Secure Imaging test, 38,28, lies inside the
                    // rectangle at 16,16 to 60,40 and must be black in the 1-bit bitmap.
                    Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(bmp.Width * 38 / 338, bmp.Height * 28 / 213).ToArgb());
                }
            }
            using (InhibitPanelApplet again = new InhibitPanelApplet())
            {
                again.GetType().GetField("m_strPrinterName", Any).SetValue(again, LX);
                Call(again, "LoadConfiguration");
                Assert.True(F<CheckEdit>(again, "chkEnableFront").Checked);
                // The reloaded front layout must hold exactly the one rectangle.
                Assert.Equal("Rect", Shapes(F<CardImageControl>(again, "cardControlFront")).Single().Name);
            }
        }

        [Fact]
        public void DecryptSecureIdFillsSerialDateAndTimeOrSaysWhatIsWrong()
        {
            using (Secure_ImagingApplet si = new Secure_ImagingApplet())
            {
                si.GetType().GetField("m_strPrinterName", Any).SetValue(si, LX);
                TextEdit input = F<TextEdit>(si, "txtSecureID");
                Action decrypt = () => Call(si, "btnDecryptSecureID_Click", null, EventArgs.Empty);
                // The Secure ID is typed as the hexadecimal form of ASCII text: a serial, a
                // semicolon, then date and time digits. A valid entry raises no box and fills the
                // serial, date and time fields.
                input.Text = BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes("LX520B000877;20261213101500")).Replace("-", "");
                Assert.Empty(MessageBoxes.Answering(decrypt));
                Assert.Equal("LX520B000877", F<TextEdit>(si, "txtPrinterSN").Text);
                // The expected date uses the current culture's short date format, as the applet's
                // field is compared against it.
                Assert.Equal(new DateTime(2026, 12, 13).ToShortDateString(), F<TextEdit>(si, "txtDate").Text);
                Assert.Equal("10:15:00", F<TextEdit>(si, "txtTime").Text);
                // ZZ is not hexadecimal and must give the invalid message; an empty field gives
                // the prompt to enter an ID instead.
                input.Text = "ZZ";
                Assert.Equal(new[] { "The Secure ID entered is not valid." }, MessageBoxes.Answering(decrypt).Select(b => b.Text));
                input.Text = "";
                Assert.Equal(new[] { "Please enter a Secure ID." }, MessageBoxes.Answering(decrypt).Select(b => b.Text));
            }
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsksAndCancelKeepsTheAppletOpen()
        {
            // Both applets go through the same steps, and using disposes each one when its checks
            // end.
            foreach (Form applet in new Form[] { new Secure_ImagingApplet(), new InhibitPanelApplet() })
                using (applet)
                {
                    applet.Show();
                    // Setting the private dirty flag makes Close ask about unsaved changes.
                    applet.GetType().GetField("dirty", Any).SetValue(applet, true);
                    // Cancel on the one question keeps the applet shown; answering No lets the
                    // close go ahead.
                    Assert.Single(MessageBoxes.Answering(applet.Close, DialogResult.Cancel));
                    Assert.True(applet.Visible);
                    Assert.Single(MessageBoxes.Answering(applet.Close, DialogResult.No));
                    Assert.False(applet.Visible);
                }
        }
    }
}
