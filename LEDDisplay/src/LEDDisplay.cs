using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace LED_Display
{
    public partial class LEDDisplay : UserControl
    {
        // Declarations
        private BitArray bits;
        private Bitmap _LCDImage;
        private Rectangle[,] OLEDArray = new Rectangle[128, 32];
        private Color _ForeColor = Color.Aqua;
        private Color _BackColor = Color.Black;
        private Color _GapColor = Color.Black;
        private int _PixelSize = 5;
        private int _GapSize = 1;

        /// <summary> 
        /// Constructor
        /// </summary>
        public LEDDisplay()
        {
            InitializeComponent();
            // Gaps are the panel background showing between dots, so it carries the gap colour.
            panel1.BackColor = _GapColor; // Set Gap Color
        }

        /// <summary>
        /// ForeColor Property
        /// </summary>
        [Browsable(true), Category("Appearance")]
        [Description("Color of LEDs.")]
        public Color ForeColor
        {
            get { return _ForeColor; }
            set { _ForeColor = value; }
        }

        /// <summary>
        /// BackColor Property
        /// </summary>
        [Browsable(true), Category("Appearance")]
        [Description("LEDs Background Color.")]
        public Color BackColor
        {
            get { return _BackColor; }
            set { _BackColor = value; }
        }

        /// <summary>
        /// GapColor Property
        /// </summary>
        [Browsable(true), Category("Appearance")]
        [Description("Color of the LED Gap.")]
        public Color GapColor
        {
            get { return _GapColor; }
            // Gaps are drawn by the panel, so its background must follow GapColor.
            set { _GapColor = value; panel1.BackColor = _GapColor; }
        }

        /// <summary>
        /// PixelSize Property
        /// </summary>
        [Browsable(true), Category("Layout")]
        [Description("Size of LED.")]
        public int PixelSize
        {
            get { return _PixelSize; }
            set { _PixelSize = value; }
        }

        /// <summary>
        /// GapSize Property
        /// </summary>
        [Browsable(true), Category("Layout")]
        [Description("Size of Gap Between LEDs.")]
        public int GapSize
        {
            get { return _GapSize; }
            set { _GapSize = value; }
        }

        /// <summary>
        /// LCDImage Property
        /// </summary>
        [Browsable(true), Category("Appearance")]
        [Description("LCD Image")]
        public Bitmap LCDImage
        {
            get { return _LCDImage; }
            set 
            {
                _LCDImage = value;
                if (_LCDImage != null)
                {
                    // One dot rectangle for each pixel of the image, whatever its size
                    OLEDArray = new Rectangle[_LCDImage.Width, _LCDImage.Height];

                    // Calculate image size
                    panel1.Width = _LCDImage.Width * (_PixelSize + _GapSize);
                    panel1.Height = _LCDImage.Height * (_PixelSize + _GapSize);

                    // Read new bits from bitbap
                    ReadBitmapBits(_LCDImage);

                    // Bits are read before the repaint because painting reads them.
                    panel1.Invalidate(); // Refresh Image
                }
            }
        }

        /// <summary>
        /// Read bits from bitmap using a brightness threshold
        /// </summary>
        /// <param name="bitmap"> Bitmap </param>
        /// <returns> Bitarray </returns>
        private BitArray ReadBitmapBits(Bitmap bitmap)
        {
            int refcolor = 127; //Brightness reference from 0-255;
            int ii = 0;
            int length = bitmap.Height * bitmap.Width;
            bits = new BitArray(length);

            // Bits are stored row by row, so index = y * Width + x. CreateLargeBitmap walks rows
            // in the same order and must stay matched.
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color pixel = bitmap.GetPixel(x, y);
                    // The weights sum to 1.0, so grayscale stays within 0-255. Pure red (255,0,0)
                    // gives 76 and stays dark, while pure green gives 150 and is lit.
                    int grayscale = ((int)((pixel.R * .3) + (pixel.G * .59) + (pixel.B * .11)));

                    // The test is strictly greater than, so a grey of exactly 127 is dark and 128
                    // is lit.
                    if (grayscale > refcolor)
                        bits[ii] = true;
                    else
                        bits[ii] = false;

                    ii++;
                }
            }

            return bits;
        }

        /// <summary>
        /// Paint Event for Panel
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Create a bitmap that is compatible with LCD
            Bitmap createdBitmap = CreateLargeBitmap();
            
            // If bitmap is created
            if (createdBitmap != null)
            {
                e.Graphics.DrawImage(createdBitmap, new Point(0, 0));
                createdBitmap.Dispose();
            }
        }

        /// <summary>
        /// Create a PixelSize x PixelSize bitmap out of created bits
        /// </summary>
        /// <returns> Large Bitmap </returns>
        private Bitmap CreateLargeBitmap()
        {
            // With no image there is nothing to draw, and bits may not exist yet.
            if (_LCDImage == null)
                return null;

            // Each dot occupies a PixelSize + GapSize cell. With the defaults of 5 + 1, a
            // 128-pixel-wide image becomes 768 pixels wide. The gap strip in each cell is never
            // filled, so the panel's gap colour shows through there.
            Bitmap createdBitmap = new Bitmap(_LCDImage.Width * (_PixelSize + _GapSize), _LCDImage.Height * (_PixelSize + _GapSize));

            int x = 0;
            int y = 0;
            int ii = 0;

            for (int j = 0; j < _LCDImage.Height; j++)
            {  
                for (int i = 0; i < _LCDImage.Width; i++)
                {
                    // Create a frame/canvas
                    OLEDArray[i, j] = new Rectangle(x, y, _PixelSize, _PixelSize);
                    OLEDArray[i, j].Size = new Size(_PixelSize, _PixelSize);
                    OLEDArray[i, j].Location = new Point(x, y);

                    Graphics g = Graphics.FromImage(createdBitmap);

                    if (bits[ii] == true)
                    {
                        using (SolidBrush brush = new SolidBrush(_ForeColor))
                            g.FillRectangle(brush, OLEDArray[i, j]);
                    }
                    else
                    {
                        using (SolidBrush brush = new SolidBrush(_BackColor))
                            g.FillRectangle(brush, OLEDArray[i, j]);
                    } 
                    g.Dispose();

                    ii++; // Increment bit counter
                    x += _PixelSize + _GapSize; // Increment x coordinate      
                }

                y += _PixelSize + _GapSize; // Increment y coordinate  
                x = 0; // Reset x coordinate      
            }

            return createdBitmap;
        }
    }
}
