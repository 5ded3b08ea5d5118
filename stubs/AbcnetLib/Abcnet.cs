// Stand-in (see README): the barcode library's Abcnet class, with the members the Card Samples applet calls.
// The barcode is drawn by the ZXing.Net package; the serial number is kept and not checked.
using System.Drawing;
using ZXing;
using ZXing.Common;

namespace AbcnetLib
{
    public class Abcnet
    {
        public enum bCode { Code128 }

        public bCode CodeType = bCode.Code128;
        public string Caption = "";
        public bool ShowText;
        public string SerialNo;
        public int ImageWidth;
        public int ImageHeight;

        /// <summary>
        /// Draws Caption as a barcode of CodeType (with the text under it when ShowText is set), one pixel a
        /// module; ImageWidth and ImageHeight give its size.
        /// </summary>
        public Image Barcode(Graphics g)
        {
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Height = 40, Margin = 0, PureBarcode = !ShowText }
            };
            Bitmap bitmap = writer.Write(Caption);
            ImageWidth = bitmap.Width;
            ImageHeight = bitmap.Height;
            return bitmap;
        }
    }
}
