using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.LookAndFeel;

namespace ELBETO.RibbonApp
{
	/// <summary>
	/// Skinned button with pressed and highlighted states.
	/// </summary>
	public class TwoStateButton : DevExpress.XtraEditors.CheckButton
	{
		// Fields
        /// <summary>
        /// Very important to fit inside button outline squares.
        /// </summary> 
        private const int BUTTON_OUTLINE_BUFFER = 1;

        /// <summary>
        /// How far from button outline to inset focus rectangle.
        /// </summary>
        private const int BUTTON_FOCUS_BUFFER = 4;

        /// <summary>
        /// How far to inset content within button.
        /// </summary>
        private const int BUTTON_CONTENT_BUFFER = 5;

        /// <summary>
        /// Width (in pixels) of each corner in the rouded rectangle.
        /// </summary>
        private const int BUTTON_CORNER_RADIUS = 2;

        private System.ComponentModel.IContainer components;

        System.Drawing.Image m_highlightImage;
        System.Drawing.Image m_pressedImage;
        System.Drawing.Image m_buttonImage;

        // Field.
        private bool m_bMouseHover = false;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// Hides the base CheckStateChanged. Code that holds the button through a base-class
        /// reference subscribes to the base event instead. This one is raised from CheckedChanged.
        /// </summary>
        public new event EventHandler CheckStateChanged;

        public TwoStateButton()
            : base()
        {
            // This required call is used by the Windows Forms Designer.
            InitializeComponent();

            // Images are read once from the default look-and-feel skin, at construction. Switching
            // skins later does not update them.
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel);

            // Initialize appropriate images.
            m_buttonImage = skin[CommonSkins.SkinButton].Image.GetImages().Images[0];
            // The highlighted-item skin must supply at least two images: index 0 is the hover
            // image and index 1 the pressed image.
            DevExpress.Utils.ImageCollection hilightImages = skin[CommonSkins.SkinHighlightedItem].Image.GetImages();
            m_highlightImage = hilightImages.Images[0];
            m_pressedImage = hilightImages.Images[1];

            // Hook-up method event handlers.
            MouseEnter += new System.EventHandler(TwoStateButton_MouseEnter);
            MouseLeave += new System.EventHandler(TwoStateButton_MouseLeave);
            KeyUp += new KeyEventHandler(TwoStateButton_KeyUp);
            CheckedChanged += new EventHandler(TwoStateButton_CheckedChanged);
        }

        public TwoStateButton(IContainer container)
            : this()
        {
            // Adding the button to the container ties its disposal to the container's.
            container.Add(this);
        }

        #region Two-State Button Interface

        /// <summary>
        /// Defines the behavior of the radio button group to which this instance
        /// belongs.
        /// </summary>
        /// <remarks>
        /// This property specifies whether all radio buttons into which this
        /// instance has been added can be unpressed. If this property is false,
        /// then at least one button in the radio button group must always be
        /// pressed.
        /// </remarks>
        public bool AllowAllUnpressed
        {
            // Maps directly onto the base AllowAllUnchecked, so both names control the same group
            // rule.
            get { return AllowAllUnchecked; }
            set { AllowAllUnchecked = value; }
        }

        /// <summary>
        /// Gets or sets the pressed state of this instance.
        /// </summary>
        /// <remarks>
        /// This property gets or sets a value indicating if this instance is
        /// pressed or not (it is not pressed by default).
        /// 
        /// Implementation of standard <see cref="Checked" /> property to
        /// return a more descriptive property name with respect to button
        /// behavior.
        /// </remarks>
        public bool Pressed
        {
            get { return Checked; }
            set { Checked = value; }
        }

        public string Description
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        #endregion

        /// <summary>
        /// cornerWidth is the side of the square that bounds each corner arc, so the curve radius
        /// is half of it. Arcs are added clockwise from the top-left (180, 270, 0, 90 degrees), and
        /// CloseFigure draws the straight edges between them. For rect (1,1,79,39) and 2, the
        /// top-right arc sits in (78,1,2,2).
        /// </summary>
        private GraphicsPath CreateRoundedRectPath(Rectangle rect, int cornerWidth)
        {
            GraphicsPath path = new GraphicsPath();
            Rectangle corner = new Rectangle(rect.Left, rect.Top, cornerWidth, cornerWidth);

            path.AddArc(corner, 180, 90);
            corner = new Rectangle(rect.Right - cornerWidth, rect.Top, cornerWidth, cornerWidth);
            path.AddArc(corner, 270, 90);
            corner = new Rectangle(rect.Right - cornerWidth, rect.Bottom - cornerWidth, cornerWidth, cornerWidth);
            path.AddArc(corner, 0, 90);
            corner = new Rectangle(rect.Left, rect.Bottom - cornerWidth, cornerWidth, cornerWidth);
            path.AddArc(corner, 90, 90);
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// All painting is done here and base painting is not called. With Width 80 the clip
        /// outline spans x 1 to 80 (80 - 2 + 1 = 79 wide), so it reaches the right edge but starts
        /// one pixel in on the left.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // define entire button rectangle.
            Rectangle entireButton = new Rectangle(
                0,
                0,
                Width,
                Height);

            // define rounded rectangle in a modified button rectangle
            // to ensure it fit properly.
            GraphicsPath roundedButtonOutline = CreateRoundedRectPath(
                new Rectangle(
                    BUTTON_OUTLINE_BUFFER,
                    BUTTON_OUTLINE_BUFFER,
                    this.Width - (BUTTON_OUTLINE_BUFFER * 2) + BUTTON_OUTLINE_BUFFER,    // must include "+BUTTON_OUTLINE_BUFFER" to fit within button.
                    this.Height - (BUTTON_OUTLINE_BUFFER * 2) + BUTTON_OUTLINE_BUFFER), // must include "+BUTTON_OUTLINE_BUFFER" to fit within button.
                BUTTON_CORNER_RADIUS);

            // build virtual wall around entire button.
            e.Graphics.SetClip(roundedButtonOutline);
            roundedButtonOutline.Dispose();

            // paint entire button.
            Color entireButtonColor = BackColor;
            using (Pen entireButtonPen = new Pen(entireButtonColor))
            {
                // The pen strokes only the rectangle's edge, and the clip set above trims it to
                // the rounded outline.
                e.Graphics.DrawRectangle(entireButtonPen, entireButton);
            }

            // add additional image based on pressed or hilight state.
            if (Checked || m_bMouseHover)
            {
                // add a pressed or hilight image.
                e.Graphics.DrawImage(Checked ? m_pressedImage : m_highlightImage, entireButton);
                // Pressed takes precedence over hover. The border is inset on both sides: with
                // Width 80 it spans x 1 to 79, inside the clip.
                using (GraphicsPath borderPath = CreateRoundedRectPath(
                    new Rectangle(
                        BUTTON_OUTLINE_BUFFER,
                        BUTTON_OUTLINE_BUFFER,
                        this.Width - (BUTTON_OUTLINE_BUFFER * 2),
                        this.Height - (BUTTON_OUTLINE_BUFFER * 2)),
                    BUTTON_CORNER_RADIUS))
                    e.Graphics.DrawPath(Pens.Black, borderPath);
            }

            // add a focus rectangle, if necessary.
            if (this.Focused)
            {
                using (Pen focusPen = new Pen(Color.Black))
                {
                    focusPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    // The focus outline is inset 4 pixels on every side, so an 80x40 button gets a
                    // dotted path in (4,4,72,32).
                    using (GraphicsPath focusPath = CreateRoundedRectPath(new Rectangle(
                            BUTTON_FOCUS_BUFFER,
                            BUTTON_FOCUS_BUFFER,
                            this.Width - (BUTTON_FOCUS_BUFFER * 2),
                            this.Height - (BUTTON_FOCUS_BUFFER * 2)),
                        BUTTON_CORNER_RADIUS))
                        e.Graphics.DrawPath(focusPen, focusPath);
                }
            }

            {
                Rectangle imageRect = Rectangle.Empty;
                // The image is centred only for MiddleLeft and Default. Any other location leaves
                // imageRect empty.
                if (this.Image != null) {
                    switch (this.ImageLocation) {
                        case DevExpress.XtraEditors.ImageLocation.MiddleLeft:
                        case DevExpress.XtraEditors.ImageLocation.Default: {
                            imageRect = new Rectangle(
                                this.Width / 2 - this.Image.Width / 2,
                                this.Height / 2 - this.Image.Height / 2,
                                this.Image.Width,
                                this.Image.Height);
                            break;
                        }
                    }
                    e.Graphics.DrawImage(this.Image, imageRect);
                }

                {
                    SizeF textSize;
                    PointF textUpperLeft;

                    // Without an image, the text sits 5 pixels from the left edge and is centred
                    // vertically. With a centred image, it is centred horizontally instead, and
                    // vertically in the space between the image and the bottom of the button.
                    if (Text != null && Text.Length > 0) {
                        textSize = e.Graphics.MeasureString(Text, Font);
                        textUpperLeft = new PointF(BUTTON_CONTENT_BUFFER,
                            Height / 2 - textSize.Height / 2);
                        if (Image != null) {
                            switch (ImageLocation) {
                                case DevExpress.XtraEditors.ImageLocation.MiddleLeft:
                                case DevExpress.XtraEditors.ImageLocation.Default: {
                                    textUpperLeft = new PointF(Width / 2 - textSize.Width / 2,
                                        (imageRect.Bottom + Height) / 2 - textSize.Height / 2);
                                    break;
                                }
                            }
                        }

                        // Text is always drawn in black.
                        e.Graphics.DrawString(Text, Font, Brushes.Black, textUpperLeft);
                    }
                }
            }
        }

        /// <summary>
        /// Raise CheckStateChanged event to indicate that this instance has responded to the formal check state update.
        /// </summary>
        /// <param name="sender">Sender reference.</param>
        /// <param name="e">Common event arguments.</param>
        void TwoStateButton_CheckedChanged(object sender, EventArgs e)
        {
            // The null check covers the case with no subscribers. The original sender and
            // arguments are passed on.
            if (CheckStateChanged != null)
                CheckStateChanged(sender, e);
        }

        void TwoStateButton_KeyUp(object sender, KeyEventArgs e)
        {
            // Return can press the button but never releases it.
            if (e.KeyCode == Keys.Return)
            {
                if (!Checked)
                    Checked = true;
            }
        }

        void TwoStateButton_MouseLeave(object sender, EventArgs e)
        {
            m_bMouseHover = false;
        }

        void TwoStateButton_MouseEnter(object sender, EventArgs e)
        {
            m_bMouseHover = true;
        }
    }
}
