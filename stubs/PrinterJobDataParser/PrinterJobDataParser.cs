// Stand-in (see README): the card printers' print-job parsers used by the PRN viewer. The real job
// languages are not in the repository; each parser reads the small format below, built on the
// command codes PRNConvert.cs declares.
//
// All numbers are ASCII decimal digits ended by ';'. ESC is 0x1B.
//   job   := ESC 'J' ribbon ';'  panel*  ESC 'j'        (one document event per job, any number of jobs)
//   panel := ESC S panel ';' width ';'  line+  ESC E     (one page event per panel)
//   line  := raw-marker  <width bytes>                   (one byte per pixel: ink 0 = none .. 255 = full)
//          | rle-marker  (count value)+                  (HDP600 only: runs of count (1..255) pixels, summing to width)
// Panel 0, 1, 2 are drawn in yellow, magenta, cyan; every other panel in black.
//
//   parser     S/E      raw marker   rle marker   ribbon codes
//   Armstrong  'C'/'c'  0x8C         -            as DTC400 (the viewer takes it only with >= 1035 lines a panel)
//   Neo        'P'/'p'  0x8F         -            as DTC550
//   DTC400     'C'/'c'  0x8C         -            DTC400RibbonCode
//   HDP600     'P'/'p'  0xA1, 0xA3   0xA2, 0xA4   HDPRibbonCode (0xA3/0xA4 are the CR100 records)
//   DTC550     'C'/'c'  0x8F         -            DTC550RibbonCode
// Anything else (bytes outside a job, an unknown command or ribbon code, a short line, a missing end) throws
// FormatException.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Garderio.Common.PrinterJobDataParser
{
    public delegate void PrinterDocumentRxFinishedEventHandler(object sender, PrinterDocumentRxFinishedEventArgs e);
    public delegate void PrinterPageRxFinishedEventHandler(object sender, PrinterPageRxFinishedEventArgs e);

    public interface IPrinterJobDataParserPublic
    {
        event PrinterDocumentRxFinishedEventHandler PrinterDocumentRxFinished;
        event PrinterPageRxFinishedEventHandler PrinterPageRxFinished;
        void ParseIncomingDataBuffer(byte[] data);
        void ConvertToBitmap(CParallelPrinterPage page);
    }

    public interface IParallelPrinterPagePublic
    {
        string RibbonType { get; set; }
        int PanelLineCount { get; }
        Bitmap RasterBitmap { get; }
    }

    /// <summary>One printed panel: its number, width and raster lines.</summary>
    public class CParallelPrinterPage : IParallelPrinterPagePublic
    {
        internal int Panel;
        internal int Width;
        internal List<byte[]> Lines = new List<byte[]>();
        internal Bitmap Bitmap;

        public string RibbonType { get; set; }
        public int PanelLineCount { get { return Lines.Count; } }
        public Bitmap RasterBitmap { get { return Bitmap; } }
    }

    /// <summary>One finished job.</summary>
    public class CParallelPrinterDocument
    {
        public CParallelPrinterDocument(string ribbonType) { RibbonType = ribbonType; }
        public string RibbonType { get; private set; }
    }

    public class PrinterDocumentRxFinishedEventArgs : EventArgs
    {
        public PrinterDocumentRxFinishedEventArgs(CParallelPrinterDocument document) { PrinterDocument = document; }
        public CParallelPrinterDocument PrinterDocument { get; private set; }
    }

    public class PrinterPageRxFinishedEventArgs : EventArgs
    {
        public PrinterPageRxFinishedEventArgs(CParallelPrinterPage page) { PrinterPage = page; }
        public CParallelPrinterPage PrinterPage { get; private set; }
    }

    /// <summary>The grammar above; each printer family gives its panel commands, line markers and ribbon names.</summary>
    public abstract class JobDataParser : IPrinterJobDataParserPublic
    {
        const byte ESC = 0x1b;
        readonly byte startPanel, endPanel;
        readonly byte[] rawMarkers, rleMarkers;
        readonly Dictionary<int, string> ribbons;
        byte[] data;
        int pos;

        public event PrinterDocumentRxFinishedEventHandler PrinterDocumentRxFinished;
        public event PrinterPageRxFinishedEventHandler PrinterPageRxFinished;

        protected JobDataParser(char startPanel, char endPanel, byte[] rawMarkers, byte[] rleMarkers, Dictionary<int, string> ribbons)
        {
            this.startPanel = (byte)startPanel;
            this.endPanel = (byte)endPanel;
            this.rawMarkers = rawMarkers;
            this.rleMarkers = rleMarkers;
            this.ribbons = ribbons;
        }

        protected static Dictionary<int, string> Names(int first, params string[] names)
        {
            Dictionary<int, string> d = new Dictionary<int, string>();
            for (int i = 0; i < names.Length; i++)
                if (names[i] != null)
                    d[first + i] = names[i];
            return d;
        }

        public void ParseIncomingDataBuffer(byte[] buffer)
        {
            data = buffer;
            pos = 0;
            while (pos < data.Length)
            {
                Expect(ESC, 'J');
                int code = Number();
                string ribbon;
                if (!ribbons.TryGetValue(code, out ribbon))
                    throw new FormatException("Unknown ribbon code " + code);
                while (!At(ESC, 'j'))
                {
                    Expect(ESC, (char)startPanel);
                    CParallelPrinterPage page = new CParallelPrinterPage();
                    page.Panel = Number();
                    page.Width = Number();
                    while (!At(ESC, (char)endPanel))
                        page.Lines.Add(Line(page.Width));
                    if (page.Width == 0 || page.Lines.Count == 0)
                        throw new FormatException("Empty panel");
                    if (PrinterPageRxFinished != null)
                        PrinterPageRxFinished(this, new PrinterPageRxFinishedEventArgs(page));
                }
                if (PrinterDocumentRxFinished != null)
                    PrinterDocumentRxFinished(this, new PrinterDocumentRxFinishedEventArgs(new CParallelPrinterDocument(ribbon)));
            }
        }

        public void ConvertToBitmap(CParallelPrinterPage page)
        {
            Color ink = page.Panel == 0 ? Color.Yellow : page.Panel == 1 ? Color.Magenta : page.Panel == 2 ? Color.Cyan : Color.Black;
            int[] pixels = new int[page.Width * page.Lines.Count];
            for (int y = 0; y < page.Lines.Count; y++)
                for (int x = 0; x < page.Width; x++)
                {
                    int d = page.Lines[y][x];
                    pixels[y * page.Width + x] = Color.FromArgb(255 - d * (255 - ink.R) / 255, 255 - d * (255 - ink.G) / 255, 255 - d * (255 - ink.B) / 255).ToArgb();
                }
            Bitmap bmp = new Bitmap(page.Width, page.Lines.Count, PixelFormat.Format32bppArgb);
            BitmapData bits = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < bmp.Height; y++)
                Marshal.Copy(pixels, y * bmp.Width, new IntPtr(bits.Scan0.ToInt64() + (long)y * bits.Stride), bmp.Width);
            bmp.UnlockBits(bits);
            page.Bitmap = bmp;
        }

        byte Next()
        {
            if (pos >= data.Length)
                throw new FormatException("Unexpected end of job data");
            return data[pos++];
        }

        /// <summary>True (and consumed) when the next two bytes are ESC and the given command.</summary>
        bool At(byte esc, char command)
        {
            if (pos + 1 < data.Length && data[pos] == esc && data[pos + 1] == command)
            {
                pos += 2;
                return true;
            }
            return false;
        }

        void Expect(byte esc, char command)
        {
            if (!At(esc, command))
                throw new FormatException("Expected ESC " + command + " at offset " + pos);
        }

        int Number()
        {
            int val = 0, digits = 0;
            byte b;
            while ((b = Next()) != ';')
            {
                if (b < '0' || b > '9' || ++digits > 4)
                    throw new FormatException("Bad number at offset " + (pos - 1));
                val = val * 10 + (b - '0');
            }
            if (digits == 0)
                throw new FormatException("Missing number at offset " + pos);
            return val;
        }

        byte[] Line(int width)
        {
            byte marker = Next();
            byte[] line = new byte[width];
            if (Array.IndexOf(rawMarkers, marker) >= 0)
            {
                for (int x = 0; x < width; x++)
                    line[x] = Next();
            }
            else if (Array.IndexOf(rleMarkers, marker) >= 0)
            {
                for (int x = 0; x < width; )
                {
                    int count = Next();
                    byte value = Next();
                    if (count == 0 || x + count > width)
                        throw new FormatException("Bad run at offset " + (pos - 2));
                    for (; count > 0; count--)
                        line[x++] = value;
                }
            }
            else
                throw new FormatException("Unknown line marker 0x" + marker.ToString("X2") + " at offset " + (pos - 1));
            return line;
        }
    }

    public class DTC400JobDataParser : JobDataParser
    {
        static readonly Dictionary<int, string> Ribbons = Names(0, "NO_RIBBON", "STANDARD_K_RESIN", "PREMIUM_K_RESIN", "COLORED_RESIN", "METALLIC_RESIN",
            "KO", "YMCKK", "YMCKO", "YMCKOK", "BO", null, null, null, null, null, null, null, null, null, "YMCFKO", "YMCFKOK");
        public DTC400JobDataParser() : base('C', 'c', new byte[] { 0x8c }, new byte[0], Ribbons) { }
    }

    /// <summary>Reads the DTC400 commands; the viewer tells the two apart by the panel length.</summary>
    public class ArmstrongJobDataParser : DTC400JobDataParser
    {
    }

    public class DTC550JobDataParser : JobDataParser
    {
        internal static readonly Dictionary<int, string> Ribbons = Names(0, "NO_RIBBON", "MONO_KSTD", "MONO_KPREMIUM", "MONO_COLOR", "MONO_METAL",
            "KO", "YMCKK", "YMCKO", "YMCKOK", null, null, null, null, null, null, null, null, null, "YMCK", "YMCFKO", "YMCFKOK", "YMCFKK");
        public DTC550JobDataParser() : base('C', 'c', new byte[] { 0x8f }, new byte[0], Ribbons) { }
    }

    public class NeoJobDataParser : JobDataParser
    {
        public NeoJobDataParser() : base('P', 'p', new byte[] { 0x8f }, new byte[0], DTC550JobDataParser.Ribbons) { }
    }

    public class HDP600JobDataParser : JobDataParser
    {
        static readonly Dictionary<int, string> Ribbons = Names(1, "YMC", "YMCK", "YMCKH", "YMCKK", "YMCKHKH");
        public HDP600JobDataParser() : base('P', 'p', new byte[] { 0xa1, 0xa3 }, new byte[] { 0xa2, 0xa4 }, Ribbons) { }
    }
}
