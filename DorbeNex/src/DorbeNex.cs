using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace DorbeNex 
{
	/// <summary>
	/// Displays a card image with a toolbar for navigation, rotation and zoom.
	/// </summary>
	public class DorbeNex : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// This is the top-left corner where the image is drawn, and it is recomputed during paint.
		/// </summary>
		private PointF MyPoint = new PointF(320, 240);
		private Image _cardImage = null;
		/// <summary>
		/// This is the step added or subtracted per zoom click. The next two fields are the bounds
		/// tested before stepping.
		/// </summary>
		private float _zoomPercent = 0.1f;
		private float _zoomMinSize = 0.1f;
		private float _zoomMaxSize = 10.0f;
		private bool _sizeToFit = true;
        private bool _watermarkEnabled = false;
        private string _watermarkText = "";
        bool _previousButtonEnabled = false;
        bool _previousButtonVisible = true;
        bool _nextButtonEnabled = false;
        bool _nextButtonVisible = true;
        bool _rotateButtonEnabled = false;
        bool _rotateButtonVisible = true;
        bool _zoomInButtonEnabled = false;
        bool _zoomInButtonVisible = true;
        bool _zoomOutButtonEnabled = false;
        bool _zoomOutButtonVisible = true;
        bool _zoomNoneButtonEnabled = false;
        bool _zoomNoneButtonVisible = true;
        string _printerModel = "";

        /// <summary>
        /// This is the current scale factor, where 1.0 draws the image pixel for pixel. Drawing,
        /// scrolling and the watermark font size all use it.
        /// </summary>
        float fScale = 1.0f;

        /// <summary>
        /// Occurs when the Previous button is clicked.
        /// </summary>
        [Description("Occurs when the Previous button is clicked.")]
        public event System.EventHandler PreviousButtonClick;
        /// <summary>
        /// Occurs when the Next button is clicked.
        /// </summary>
        [Description("Occurs when the Next button is clicked.")]
        public event System.EventHandler NextButtonClick;
        /// <summary>
        /// Occurs when the Rotate button is clicked.
        /// </summary>
        [Description("Occurs when the Rotate button is clicked.")]
        public event System.EventHandler RotateButtonClick;
        /// <summary>
        /// Occurs when the ZoomIn button is clicked.
        /// </summary>
        [Description("Occurs when the ZoomIn button is clicked.")]
        public event System.EventHandler ZoomInButtonClick;
        /// <summary>
        /// Occurs when the ZoomOut button is clicked.
        /// </summary>
        [Description("Occurs when the ZoomOut button is clicked.")]
        public event System.EventHandler ZoomOutButtonClick;
        /// <summary>
        /// Occurs when the ZoomNone button is clicked.
        /// </summary>
        [Description("Occurs when the ZoomNone button is clicked.")]
        public event System.EventHandler ZoomNoneButtonClick;

        /// <summary>
        /// Occurs when the Previous button is clicked.
        /// </summary>
        protected void OnPreviousButtonClick(Object sender,  System.EventArgs e) 
        {
            if (PreviousButtonClick != null)
                PreviousButtonClick(sender, e);
        }
        /// <summary>
        /// Occurs when the Next button is clicked.
        /// </summary>
        protected void OnNextButtonClick(Object sender,  System.EventArgs e) 
        {
            if (this.NextButtonClick != null)
                NextButtonClick(sender, e);
        }
        /// <summary>
        /// Occurs when the Rotate button is clicked.
        /// </summary>
        protected void OnRotateButtonClick(Object sender, System.EventArgs e) 
        {
            if (RotateButtonClick != null)
                RotateButtonClick(sender, e);
        }
        /// <summary>
        /// Occurs when the ZoomIn button is clicked.
        /// </summary>
        protected void OnZoomInButtonClick(Object sender, System.EventArgs e) 
        {
            if (ZoomInButtonClick != null)
                ZoomInButtonClick(sender, e);
        }
        /// <summary>
        /// Occurs when the ZoomOut button is clicked.
        /// </summary>
        protected void OnZoomOutButtonClick(Object sender, System.EventArgs e) 
        {
            if (ZoomOutButtonClick != null)
                ZoomOutButtonClick(sender, e);
        }
        /// <summary>
        /// Occurs when the ZoomNone button is clicked.
        /// </summary>
        protected void OnZoomNoneButtonClick(Object sender, System.EventArgs e) 
        {
            if (ZoomNoneButtonClick != null)
                ZoomNoneButtonClick(sender, e);
        }

        /// <summary>
        /// Occurs when the image panel is resized.
        /// </summary>
        private void OnResize(object sender, System.EventArgs e) 
        {
            // The panel is anchored on all four sides, so resizing the control resizes it, and the
            // repaint recomputes the layout and fit scale.
            _imagePanel.Invalidate();
        }

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList _toolBarImageList;
        private System.Windows.Forms.Panel _imagePanel;
        private System.Windows.Forms.ToolBar _toolBar;
        private System.Windows.Forms.ToolBarButton _previousButton;
        private System.Windows.Forms.ToolBarButton _nextButton;
        private System.Windows.Forms.ToolBarButton _rotateButton;
        private System.Windows.Forms.ToolBarButton _zoomInButton;
        private System.Windows.Forms.ToolBarButton _zoomOutButton;
        private System.Windows.Forms.ToolBarButton _zoomNoneButton;
        private System.Windows.Forms.ImageList imageList1;

        /// <summary>
        /// Gets or sets the card image to display.
        /// </summary>
        [Browsable(false)]
		public Image CardImage 
		{
			get 
			{
				return _cardImage;
			}

			set 
			{
				// Any Image is accepted, including null, which leaves the panel blank. The panel
				// is repainted immediately.
				_cardImage = value;
                _imagePanel.Invalidate();
			}
		}

        /// <summary>
        /// Indicates if a watermark is displayed over the preview image.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines if a watermark is displayed over the preview image.")]
        public bool WatermarkEnabled 
        {
            get 
            {
                return _watermarkEnabled;
            }

            set 
            {
                // This is shown from the next repaint of the image panel.
                _watermarkEnabled = value;
            }
        }

        /// <summary>
        /// Indicates the watermark text to display.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines the watermark text to display.")]
        public string WatermarkText
        {
            get 
            {
                return _watermarkText;
            }

            set 
            {
                // The text is drawn only while WatermarkEnabled is true.
                _watermarkText = value;
            }
        }

        /// <summary>
        /// Indicates whether the Previous button is enabled.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Previous button is visible or hidden.")]
        public bool PreviousButtonEnabled
        {
            get 
            {
                return _previousButtonEnabled;    
            }
            set
            {
                // One chained assignment keeps the field and the toolbar button in step.
                _previousButton.Enabled = _previousButtonEnabled = value;
            }
        }

        /// <summary>
        /// Indicates whether the Previous button is visible or hidden.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Previous button is visible or hidden.")]
        public bool PreviousButtonVisible
        {
            get
            {
                return _previousButtonVisible;
            }
            set
            {
                _previousButton.Visible = _previousButtonVisible = value;
            }
        }

        /// <summary>
        /// Indicates whether the Next button is enabled.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Next button is enabled.")]
        public bool NextButtonEnabled
        {
            get
            {
                return _nextButtonEnabled;
            }
            set
            {
                _nextButton.Enabled = _nextButtonEnabled = value;
            }
        }

        /// <summary>
        /// Indicates whether the Next button is visible or hidden.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Next button is visible or hidden.")]
        public bool NextButtonVisible
        {
            get
            {
                return _nextButtonVisible;
            }
            set
            {
                _nextButton.Visible = _nextButtonVisible = value;
            }
        }

        /// <summary>
        /// Indicates whether the Rotate button is enabled.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Rotate button is visible or hidden.")]
        public bool RotateButtonEnabled
        {
            get
            {
                return _rotateButtonEnabled;
            }
            set
            {
                _rotateButton.Enabled = _rotateButtonEnabled = value;
            }
        }

        /// <summary>
        /// Indicates whether the Rotate button is visible or hidden.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Rotate button is visible or hidden.")]
        public bool RotateButtonVisible
        {
            get
            {
                return _rotateButtonVisible;
            }
            set
            {
                _rotateButton.Visible = _rotateButtonVisible = value;
            }
        }

        /// <summary>
        /// Indicates whether the Zoom In button is enabled.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Zoom In button is enabled.")]
        public bool ZoomInButtonEnabled
        {
            get
            {
                return _zoomInButtonEnabled;
            }
            set
            {
                _zoomInButton.Enabled = _zoomInButtonEnabled = value;
            }
        }

        /// <summary>
        /// Indicates whether the Zoom In button is visible or hidden.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Zoom In button is visible or hidden.")]
        public bool ZoomInButtonVisible
        {
            get
            {
                return _zoomInButtonVisible;
            }
            set
            {
                _zoomInButton.Visible = _zoomInButtonVisible = value;
            }
        }

        /// <summary>
        /// Indicates whether the Zoom Out button is enabled.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Zoom Out button is enabled.")]
        public bool ZoomOutButtonEnabled
        {
            get
            {
                return _zoomOutButtonEnabled;
            }
            set
            {
                _zoomOutButton.Enabled = _zoomOutButtonEnabled = value;
            }
        }

        /// <summary>
        /// Indicates whether the Zoom Out button is visible or hidden.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Zoom Out button is visible or hidden.")]
        public bool ZoomOutButtonVisible
        {
            get
            {
                return _zoomOutButtonVisible;
            }
            set
            {
                _zoomOutButton.Visible = _zoomOutButtonVisible = value;
            }
        }

        /// <summary>
        /// Indicates whether the Zoom None button is enabled.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Zoom None button is enabled.")]
        public bool ZoomNoneButtonEnabled
        {
            get
            {
                return _zoomNoneButtonEnabled;
            }
            set
            {
                _zoomNoneButton.Enabled = _zoomNoneButtonEnabled = value;
            }
        }

        /// <summary>
        /// Indicates whether the Zoom None button is visible or hidden.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("Determines whether the Zoom None button is visible or hidden.")]
        public bool ZoomNoneButtonVisible
        {
            get
            {
                return _zoomNoneButtonVisible;
            }
            set
            {
                _zoomNoneButton.Visible = _zoomNoneButtonVisible = value;
            }
        }

        /// <summary>
        /// Displays the current printer model.
        /// </summary>
        [DescriptionAttribute("Displays the printer model.")]
        public string PrinterModel
        {
            get 
            {
                return _printerModel;
            }

            set 
            {
                _printerModel = value;
            }
        }

        /// <summary>
		/// Constructor
		/// </summary>
		public DorbeNex()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
			
			// This must run after InitializeComponent, because it uses the toolbar's ImageList
			// created there.
			UpdateToolbarButtons();
		}

        /// <summary>
		/// Constructor from file.
		/// </summary>
		public DorbeNex(string imageFilename)
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

            // Image.FromFile keeps the file open for as long as the image is in use. The CardImage
            // setter also repaints the panel.
            CardImage = Image.FromFile(imageFilename);
            
			UpdateToolbarButtons();
		}

		/// <summary>
		/// Constructor from image.
		/// </summary>
		public DorbeNex(Image imageFile)
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

            CardImage = imageFile;
            
			UpdateToolbarButtons();
		}

		/// <summary>
		/// Constructor from byte array image.
		/// </summary>
		public DorbeNex(byte[] byteArray)
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			// The stream is created with the array's length as capacity and filled byte by byte.
			// GDI+ needs the stream to stay open for the image's lifetime, so it is not disposed
			// here.
			MemoryStream image = new MemoryStream(byteArray.Length);

			for (int i = 0; i < byteArray.Length; i++) 
			{
				image.WriteByte(byteArray[i]);
			}
			image.Position = 0;

			CardImage = Image.FromStream(image);

			UpdateToolbarButtons();
		}

		/// <summary>
		/// Make sure only the required images are visible.
		/// </summary>
		private void UpdateToolbarButtons() 
		{
			// The toolbar's ImageList is imageList1, not _toolBarImageList. It is cleared first so
			// that repeated calls do not add duplicate images.
			_toolBar.ImageList.Images.Clear();
			// White pixels in the button bitmaps are shown as transparent.
			_toolBar.ImageList.TransparentColor = Color.White;
            // The bitmaps are embedded resources, looked up by name relative to this control's
            // type. They are added in the same order as the ImageIndex values 0 to 5 set on the
            // buttons.
            _toolBar.ImageList.Images.Add(new Bitmap(this.GetType(), "32x32 Left Arrow Color.bmp"));
            _toolBar.ImageList.Images.Add(new Bitmap(this.GetType(), "32x32 Right Arrow Color.bmp"));
            _toolBar.ImageList.Images.Add(new Bitmap(this.GetType(), "32x32 Rotate Color.bmp"));
            _toolBar.ImageList.Images.Add(new Bitmap(this.GetType(), "32x32 Zoom In Color.bmp"));
            _toolBar.ImageList.Images.Add(new Bitmap(this.GetType(), "32x32 Zoom Full Screen Color.bmp"));
            _toolBar.ImageList.Images.Add(new Bitmap(this.GetType(), "32x32 Zoom Out Color.bmp"));

            // The keys repeat the resource names in the same index order as the images added
            // above.
            _toolBar.ImageList.Images.SetKeyName(0, "32x32 Left Arrow Color.bmp");			
            _toolBar.ImageList.Images.SetKeyName(1, "32x32 Right Arrow Color.bmp");
            _toolBar.ImageList.Images.SetKeyName(2, "32x32 Rotate Color.bmp");
            _toolBar.ImageList.Images.SetKeyName(3, "32x32 Zoom In Color.bmp");
            _toolBar.ImageList.Images.SetKeyName(4, "32x32 Zoom Full Screen Color.bmp");
            _toolBar.ImageList.Images.SetKeyName(5, "32x32 Zoom Out Color.bmp");

            if (!_nextButtonVisible && !_previousButtonVisible && 
                !_rotateButtonVisible && !_zoomInButtonVisible && 
                !_zoomNoneButtonVisible && !_zoomOutButtonVisible) 
            {
                _toolBar.Visible = false;
            }
            else
                _toolBar.Visible = true;		
		}

		/// <summary> 
		/// This method paints the image.
		/// </summary>
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// With no image set, nothing is painted.
			if (_cardImage != null) 
			{
				Graphics g = e.Graphics;

				// The available height is the control height minus the toolbar height, not the
				// panel height. With the default sizes this is 325 - 42 = 283.
				int clientheight = this.Height - _toolBar.Height;

				RectangleF MyRect = new RectangleF(this.MyPoint.X, this.MyPoint.Y, _cardImage.Width * fScale, _cardImage.Height * fScale);
				// The scroll range is the scaled image size on every paint. Only MyRect's size is
				// used here, not its location.
				this._imagePanel.AutoScrollMinSize = MyRect.Size.ToSize();

				if (!this._sizeToFit) 
				{
						//Image is small enough to fit into client area of the control.
					if (_cardImage.Width * fScale <= this._imagePanel.Width && _cardImage.Height * fScale <= clientheight) 
					{
						_imagePanel.AutoScroll = false;
						MyPoint.X = (this._imagePanel.Width - _cardImage.Width * fScale) / 2;
						MyPoint.Y = (clientheight - _cardImage.Height * fScale) / 2;
						
						g.DrawImage(_cardImage, new RectangleF(MyPoint.X, MyPoint.Y, _cardImage.Width * fScale, _cardImage.Height * fScale));

                        //Draw watermark
                        DrawWatermark(g, _imagePanel.Width / 2, _imagePanel.Height / 2);  
					}
						//Image width fits but height doesn't.
					else if (_cardImage.Width * fScale <= this._imagePanel.Width && _cardImage.Height * fScale > clientheight) 
					{
						_imagePanel.AutoScroll = true;
						MyPoint.X = (this._imagePanel.Width - _cardImage.Width * fScale) / 2;
						// AutoScrollPosition is zero or negative once scrolled, so drawing at it
						// shifts the image up by the scrolled amount.
						MyPoint.Y = this._imagePanel.AutoScrollPosition.Y == 0 ? 0 : this._imagePanel.AutoScrollPosition.Y;					

						g.DrawImage(_cardImage, new RectangleF(MyPoint.X, MyPoint.Y, _cardImage.Width * fScale, _cardImage.Height * fScale));

                        //Draw watermark
                        DrawWatermark(g, _imagePanel.Width / 2, _imagePanel.AutoScrollPosition.Y + _cardImage.Height * fScale / 2);
					}
						//Image height fits but width doesn't
					else if (_cardImage.Height * fScale <= clientheight && _cardImage.Width * fScale > this._imagePanel.Width) 
					{
						_imagePanel.AutoScroll = true;
						MyPoint.X = this._imagePanel.AutoScrollPosition.X == 0 ? 0 : this._imagePanel.AutoScrollPosition.X;
						MyPoint.Y = (clientheight - _cardImage.Height * fScale) / 2;

						g.DrawImage(_cardImage, new RectangleF(MyPoint.X, MyPoint.Y, _cardImage.Width * fScale, _cardImage.Height * fScale));

                        //Draw watermark
                        DrawWatermark(g, _imagePanel.AutoScrollPosition.X + _cardImage.Width * fScale / 2, _imagePanel.Height / 2);
					}
						//Image is larger than client area
					else 
					{
						this._imagePanel.AutoScroll = true;
						
						// When the image overflows both ways, it is drawn at the scroll offset
						// with no centring.
						g.DrawImage(_cardImage, this._imagePanel.AutoScrollPosition.X, this._imagePanel.AutoScrollPosition.Y, _cardImage.Width * fScale, _cardImage.Height * fScale);

                        //Draw watermark
                        DrawWatermark(g, _imagePanel.AutoScrollPosition.X + _cardImage.Width * fScale / 2, _imagePanel.AutoScrollPosition.Y + _cardImage.Height * fScale / 2);
					}
				}
				else
				{
					// In fit mode fScale is recomputed on every paint, so a later zoom in or out
					// steps from the fitted scale. For example, 0.452 becomes 0.552 after zooming
					// in.
					this._imagePanel.AutoScroll = false;
					
					// Fit mode picks the smaller of the two ratios, so the whole image fits and
					// keeps its aspect ratio. For example, with a 452 x 283 area and a 1000 x 600
					// image, 452/1000 = 0.452 is below 283/600 = 0.472, so fScale becomes 0.452.
					if ((float)(this._imagePanel.Width) / (float)(_cardImage.Width) < (float)(clientheight) / (float)(_cardImage.Height)) 
						fScale = (float)(this._imagePanel.Width) / (float)(_cardImage.Width);
					else 
						fScale = (float)(clientheight) / (float)(_cardImage.Height);

					// This centres the fitted image. With the numbers above, X = (452 - 452) / 2 =
					// 0 and Y = (283 - 271.2) / 2 = 5.9.
					MyPoint.X = (this._imagePanel.Width - _cardImage.Width * fScale) / 2;
					MyPoint.Y = (clientheight - _cardImage.Height * fScale) / 2;

					g.DrawImage(_cardImage, new RectangleF(MyPoint.X, MyPoint.Y, _cardImage.Width * fScale, _cardImage.Height * fScale));

                    //Draw watermark
                    DrawWatermark(g, _imagePanel.Width / 2, _imagePanel.Height / 2);
				}
			}
        }

        /// <summary>
        /// Draw watermark
        /// </summary>
        private void DrawWatermark(Graphics g,  float xPos, float yPos) 
        {
            if (_watermarkEnabled) 
            {
                // The watermark font scales with the image. At fScale 0.452 the size is 48 * 0.452
                // = 21.7.
                Font DrawFont = new Font("arial", 48 * fScale, FontStyle.Bold);
                g.MeasureString(_watermarkText, DrawFont);
                StringFormat fmt = new StringFormat();
                // Only horizontal alignment is set, so xPos is the text's centre but yPos is its
                // top edge.
                fmt.Alignment = StringAlignment.Center;

                // A black copy is drawn 1 pixel down and right first, then a white copy on top.
                // The white copy is what is seen, with the black one as a shadow. Both use alpha
                // 110 of 255, which is about 43 percent opaque.
                SolidBrush drawBrush = new SolidBrush(Color.FromArgb(110, 0, 0, 0));
                g.DrawString(_watermarkText, DrawFont, drawBrush, xPos + 1, yPos + 1, fmt);

                SolidBrush drawBrush2 = new SolidBrush(Color.FromArgb(110, 255, 255, 255));
                g.DrawString(_watermarkText, DrawFont, drawBrush2, xPos, yPos, fmt);

                drawBrush2.Dispose();
                drawBrush.Dispose();
                fmt.Dispose();
                DrawFont.Dispose();
            }
        }

		/// <summary> 
		/// This method handles toobar bottons click event.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The switch goes by each button's position in the toolbar, not by the button object.
			// So the order in Buttons.AddRange (previous, next, rotate, zoom in, zoom none, zoom
			// out) must match these cases. Index 4 is fit-to-window and 5 is zoom out.
			switch (this._toolBar.Buttons.IndexOf(e.Button))
			{
				case 0: 
					PreviousImage();
					break;
				case 1: 
					NextImage();
					break;
				case 2: 
					RotateImage();
					break;
				case 3: 
					ZoomIn();
					break;	
				case 4: 
					ZoomNone();
					break;					
				case 5: 
					ZoomOut();
					break;
			}
		}

		/// <summary> 
		/// This method raises the PreviousButtonClick event.
		/// </summary>
		private void PreviousImage()
		{
            OnPreviousButtonClick(this, EventArgs.Empty);
		}

		/// <summary> 
		/// This method raises the NextButtonClick event.
		/// </summary>
		private void NextImage()
		{
            OnNextButtonClick(this, EventArgs.Empty);
		}

		/// <summary> 
		/// This method rotates the image by 90 degree. 
		/// </summary>
		private void RotateImage()
		{
            // The event is raised before the rotation, so handlers see the image as it was.
            OnRotateButtonClick(this, EventArgs.Empty);
			if (_cardImage != null)
				_cardImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
			_imagePanel.Invalidate();
		}

		/// <summary> 
		/// This method zooms the image by factors of .1. 
		/// </summary>
		private void ZoomIn()
		{
            // The event is raised before the scale changes.
            OnZoomInButtonClick(this, EventArgs.Empty);
			_sizeToFit = false;

			// The limit is tested before the step is added, so the last step may end just past
			// 10.0.
			if (fScale < _zoomMaxSize)
				fScale = fScale + _zoomPercent;

			_imagePanel.Invalidate();
		}

		/// <summary> 
		/// This method Fit image to the window . 
		/// </summary>
		private void ZoomNone()
		{
            OnZoomNoneButtonClick(this, EventArgs.Empty);
			_sizeToFit = true;
			// This leaves the zoom mode. In fit mode the next paint replaces this value with the
			// fitted scale.
			fScale = 1;
			_imagePanel.Invalidate();
		}

		/// <summary> 
		/// This method zooms the image by factors of .1. 
		/// </summary>
		private void ZoomOut()
		{
            OnZoomOutButtonClick(this, EventArgs.Empty);
			_sizeToFit = false;

			// The limit is tested before the step is subtracted, so the last step may end just
			// below 0.1.
			if (fScale > _zoomMinSize)
				fScale = fScale - _zoomPercent;

			_imagePanel.Invalidate();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// components owns both ImageLists. The card image is not disposed here.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._toolBarImageList = new System.Windows.Forms.ImageList(this.components);
            this._toolBar = new System.Windows.Forms.ToolBar();
            this._previousButton = new System.Windows.Forms.ToolBarButton();
            this._nextButton = new System.Windows.Forms.ToolBarButton();
            this._rotateButton = new System.Windows.Forms.ToolBarButton();
            this._zoomInButton = new System.Windows.Forms.ToolBarButton();
            this._zoomNoneButton = new System.Windows.Forms.ToolBarButton();
            this._zoomOutButton = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this._imagePanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();

            // 
            // _toolBarImageList
            // 
            this._toolBarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this._toolBarImageList.ImageSize = new System.Drawing.Size(32, 32);
            this._toolBarImageList.TransparentColor = System.Drawing.Color.Transparent;

            // 
            // _toolBar
            // 
            this._toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this._previousButton,
																						this._nextButton,
																						this._rotateButton,
																						this._zoomInButton,
																						this._zoomNoneButton,
																						this._zoomOutButton});
            this._toolBar.ButtonSize = new System.Drawing.Size(40, 38);
            this._toolBar.Cursor = System.Windows.Forms.Cursors.Default;
            this._toolBar.Divider = false;
            this._toolBar.DropDownArrows = true;
            this._toolBar.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._toolBar.ImageList = this.imageList1;
            this._toolBar.Location = new System.Drawing.Point(0, 0);
            this._toolBar.Name = "_toolBar";
            this._toolBar.ShowToolTips = true;
            this._toolBar.Size = new System.Drawing.Size(452, 42);
            this._toolBar.TabIndex = 1;
            this._toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);

            // 
            // _previousButton
            // 
            this._previousButton.ImageIndex = 0;
            this._previousButton.Name = "_previousButton";
            this._previousButton.ToolTipText = "Back to previous image";

            // 
            // _nextButton
            // 
            this._nextButton.ImageIndex = 1;
            this._nextButton.Name = "_nextButton";
            this._nextButton.ToolTipText = "Forward to next image";

            // 
            // _rotateButton
            // 
            this._rotateButton.ImageIndex = 2;
            this._rotateButton.Name = "_rotateButton";
            this._rotateButton.ToolTipText = "Rotate image 90-Degrees counterclockwise";

            // 
            // _zoomInButton
            // 
            this._zoomInButton.ImageIndex = 3;
            this._zoomInButton.Name = "_zoomInButton";
            this._zoomInButton.ToolTipText = "Zoom in image";

            // 
            // _zoomNoneButton
            // 
            this._zoomNoneButton.ImageIndex = 4;
            this._zoomNoneButton.Name = "_zoomNoneButton";
            this._zoomNoneButton.ToolTipText = "Fit to window";

            // 
            // _zoomOutButton
            // 
            this._zoomOutButton.ImageIndex = 5;
            this._zoomOutButton.Name = "_zoomOutButton";
            this._zoomOutButton.ToolTipText = "Zoom out image";

            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;

            // 
            // _imagePanel
            // 
            this._imagePanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this._imagePanel.Location = new System.Drawing.Point(0, 42);
            this._imagePanel.Name = "_imagePanel";
            this._imagePanel.Size = new System.Drawing.Size(452, 280);
            this._imagePanel.TabIndex = 3;
            this._imagePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this._imagePanel.Resize += new System.EventHandler(OnResize);

            // 
            // DorbeNex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._imagePanel);
            this.Controls.Add(this._toolBar);
            this.Name = "DorbeNex";
            this.Size = new System.Drawing.Size(452, 325);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion		
	}
}
