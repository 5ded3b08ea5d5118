// Stand-in (see README): an LED dot-matrix text control. The text fills NumberOfLines lines of
// XCharsPerLine characters in order; each character is a 5x7 cell of dots (plus one dot of gap)
// drawn in OnColor when lit and OffColor when dark, on BkColor. The dot pitch follows the control size.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MatrixLib
{
    public enum ScrollDirection { Left, Right, Up, Down }

    public class MatrixControl : Control
    {
        public enum MatrixSize { Small, Medium, Large }

        const int CellW = 6, CellH = 8;
        Color onColor = Color.Lime, offColor = Color.DarkGreen, bkColor = Color.Black;
        string text = string.Empty;
        int lines = 2, charsPerLine = 16;
        bool[,] dots;

        // Characters 0x20-0x7F, five columns each (bit 0 = top row). As on the printer's panel,
        // '^', '~' and '`' are the up, down and up-down arrows and 0x7F is a full block.
        const string Font5x7 =
            "000000000000005F00000007000700147F147F14242A7F2A12231308646236495522500005030000001C2241000041221C00" +
            "082A1C2A0808083E080800503000000808080808006060000020100804023E5149453E00427F400042615149462141454B31" +
            "1814127F1027454545393C4A49493001710905033649494936064949291E0036360000005636000008142241001414141414" +
            "00412214080201510906324979413E7E1111117E7F494949363E414141227F4141221C7F494949417F090909013E4149497A" +
            "7F0808087F00417F41002040413F017F081422417F404040407F020C027F7F0408107F3E4141413E7F090909063E4151215E" +
            "7F09192946464949493101017F01013F4040403F1F2040201F3F4038403F631408146307087008076151494543007F414100" +
            "02040810200041417F0004027F0204404040404014227F221420545454787F484444383844444420384444487F3854545418" +
            "087E0901020C5252523E7F0804047800447D40002040443D007F1028440000417F40007C041804787C080404783844444438" +
            "7C14141408081414187C7C080404084854545420043F4440203C4040207C1C2040201C3C4030403C44281028440C5050503C" +
            "4464544C44000836410000007F0000004136080010207F20107F7F7F7F7F";

        public MatrixControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        public Color OnColor { get { return onColor; } set { onColor = value; Invalidate(); } }
        public Color OffColor { get { return offColor; } set { offColor = value; Invalidate(); } }
        public Color BkColor { get { return bkColor; } set { bkColor = value; Invalidate(); } }
        // Kept for the designer: the text is shown as a still page, like the printer's own LCD.
        public ScrollDirection Direction { get; set; }
        public MatrixSize TextSize { get; set; }

        public void SetText(string value) { text = value ?? string.Empty; dots = null; Invalidate(); }
        public void SetMatrixSize(MatrixSize size) { TextSize = size; Invalidate(); }
        public void SetNumberOfLines(int value) { lines = Math.Max(1, value); dots = null; Invalidate(); }
        public void SetXCharsPerLine(int value) { charsPerLine = Math.Max(1, value); dots = null; Invalidate(); }

        // The lit dots of the whole matrix: charsPerLine*6 by lines*8.
        bool[,] Dots
        {
            get
            {
                if (dots == null)
                    dots = Render();
                return dots;
            }
        }

        bool[,] Render()
        {
            int w = charsPerLine * CellW, h = lines * CellH;
            bool[,] result = new bool[w, h];
            for (int i = 0; i < text.Length && i < charsPerLine * lines; i++)
            {
                int c = text[i] < 0x20 || text[i] > 0x7F ? 0 : text[i] - 0x20;
                int cx = (i % charsPerLine) * CellW, cy = (i / charsPerLine) * CellH;
                for (int x = 0; x < 5; x++)
                {
                    int column = Convert.ToInt32(Font5x7.Substring((c * 5 + x) * 2, 2), 16);
                    for (int y = 0; y < 7; y++)
                        result[cx + x, cy + y] = (column & (1 << y)) != 0;
                }
            }
            return result;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            bool[,] d = Dots;
            int w = d.GetLength(0), h = d.GetLength(1);
            int pitch = Math.Max(1, Math.Min(Width / w, Height / h));
            int dot = pitch > 2 ? pitch - 1 : pitch;
            int ox = (Width - pitch * w) / 2, oy = (Height - pitch * h) / 2;
            e.Graphics.Clear(bkColor);
            using (Brush on = new SolidBrush(onColor))
            using (Brush off = new SolidBrush(offColor))
                for (int x = 0; x < w; x++)
                    for (int y = 0; y < h; y++)
                        e.Graphics.FillRectangle(d[x, y] ? on : off, ox + x * pitch, oy + y * pitch, dot, dot);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }
    }
}
