// Stand-in (see README): DevExpress.Utils, LookAndFeel and Skins on plain WinForms/GDI+ (not the vendor's library).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }

    /// <summary>Colours and font of a control part; a set value is applied to the owner at once.</summary>
    public class AppearanceObject
    {
        private Color backColor = Color.Empty, backColor2 = Color.Empty;
        private Font font;
        internal event EventHandler Changed;

        internal AppearanceObject()
        {
            Options = new AppearanceOptions(this);
            TextOptions = new TextOptions(this);
        }

        public Color BackColor { get { return backColor; } set { backColor = value; Options.useBackColor = true; OnChanged(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }
        public Font Font { get { return font; } set { font = value; Options.useFont = true; OnChanged(); } }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        /// <summary>Applies the values in use to a control.</summary>
        internal void ApplyTo(Control c)
        {
            if (Options.UseBackColor && !backColor.IsEmpty && c.BackColor != backColor)
            {
                try { c.BackColor = backColor; }
                catch (ArgumentException) { }
            }
            if (Options.UseFont && font != null)
                c.Font = font;
        }

        /// <summary>Keeps <paramref name="c"/> in step with this appearance.</summary>
        internal void Bind(Control c)
        {
            Changed += delegate { ApplyTo(c); };
        }
    }

    public class AppearanceOptions
    {
        private readonly AppearanceObject owner;
        internal bool useBackColor, useFont, useTextOptions;
        internal AppearanceOptions(AppearanceObject owner) { this.owner = owner; }
        public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; owner.OnChanged(); } }
        public bool UseFont { get { return useFont; } set { useFont = value; owner.OnChanged(); } }
        public bool UseTextOptions { get { return useTextOptions; } set { useTextOptions = value; owner.OnChanged(); } }
    }

    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private WordWrap wordWrap;
        internal TextOptions(AppearanceObject owner) { this.owner = owner; }
        public WordWrap WordWrap { get { return wordWrap; } set { wordWrap = value; owner.OnChanged(); } }
    }

    /// <summary>A list of images.</summary>
    public class ImageCollection
    {
        private readonly List<Image> images = new List<Image>();
        public List<Image> Images { get { return images; } }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Look-and-feel settings: the skin name is kept and gives the colours of the skin.</summary>
    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();
        private string skinName = "Blue";

        public static UserLookAndFeel Default { get { return defaultLookAndFeel; } }
        internal event EventHandler StyleChanged;

        public string SkinName
        {
            get { return skinName; }
            set
            {
                if (skinName == value)
                    return;
                skinName = value;
                if (StyleChanged != null)
                    StyleChanged(this, EventArgs.Empty);
            }
        }

        public UserLookAndFeel ActiveLookAndFeel { get { return this; } }

        /// <summary>Base colour of the active skin (the known skin names get their own tint).</summary>
        internal Color SkinColor
        {
            get
            {
                switch ((skinName ?? string.Empty).ToLowerInvariant())
                {
                    case "black": return Color.FromArgb(83, 83, 83);
                    case "caramel": return Color.FromArgb(232, 213, 180);
                    case "money twins": return Color.FromArgb(190, 215, 240);
                    case "lilian": return Color.FromArgb(220, 215, 235);
                    case "imaginary": return Color.FromArgb(205, 225, 235);
                    case "the asphalt world": return Color.FromArgb(170, 175, 185);
                    default: return Color.FromArgb(191, 219, 255);
                }
            }
        }

        /// <summary>Text colour readable on <see cref="SkinColor"/>.</summary>
        internal Color SkinTextColor { get { return SkinColor.GetBrightness() < 0.45f ? Color.White : Color.Black; } }
    }
}

namespace DevExpress.Skins
{
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;

    /// <summary>Element names of the common skin and access to a skin.</summary>
    public static class CommonSkins
    {
        public const string SkinButton = "Button";
        public const string SkinHighlightedItem = "HighlightedItem";

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            return new Skin((lookAndFeel ?? UserLookAndFeel.Default).SkinColor);
        }
    }

    /// <summary>A skin: its elements are looked up by name.</summary>
    public class Skin
    {
        private readonly Color color;
        internal Skin(Color color) { this.color = color; }

        public SkinElement this[string name] { get { return new SkinElement(name, color); } }
    }

    public class SkinElement
    {
        internal SkinElement(string name, Color color) { Image = new SkinImage(name, color); }
        public SkinImage Image { get; private set; }
    }

    /// <summary>The images of a skin element, drawn as gradients of the skin colour: for a button the normal face;
    /// for a highlighted item the hot and the pressed state.</summary>
    public class SkinImage
    {
        private readonly string name;
        private readonly Color color;
        internal SkinImage(string name, Color color) { this.name = name; this.color = color; }

        public ImageCollection GetImages()
        {
            ImageCollection images = new ImageCollection();
            if (name == CommonSkins.SkinHighlightedItem)
            {
                images.Images.Add(Gradient(Color.FromArgb(255, 244, 204), Color.FromArgb(255, 214, 154)));
                images.Images.Add(Gradient(Color.FromArgb(255, 189, 105), Color.FromArgb(255, 151, 61)));
            }
            else
            {
                images.Images.Add(Gradient(ControlPaint.LightLight(color), color));
            }
            return images;
        }

        private static Image Gradient(Color top, Color bottom)
        {
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(0, 0, 16, 16), top, bottom, LinearGradientMode.Vertical))
                g.FillRectangle(b, 0, 0, 16, 16);
            return bmp;
        }
    }
}
