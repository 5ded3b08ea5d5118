using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Splash screen form.
    /// </summary>
    public class SplashForm : Form
    {
        // Fields
        private static SplashForm s_splashForm = null;
        /// <summary>
        /// Records a close request that arrived before the splash form had a window handle, so
        /// ShowForm skips running the form, or the form closes as soon as it has loaded.
        /// </summary>
        private static bool s_formClosed = false;
        private static SplashScreenOptions s_options;
        private static float s_fadeInOpacityIncrement;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmrFadeIn;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Timer tmrCloseForm;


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
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tmrFadeIn = new System.Windows.Forms.Timer(this.components);
            this.lblStatus = new System.Windows.Forms.Label();
            this.tmrCloseForm = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrFadeIn
            // 
            this.tmrFadeIn.Interval = 25;
            this.tmrFadeIn.Tick += new System.EventHandler(this.tmrFadeIn_Tick);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.Black;
            this.lblStatus.Location = new System.Drawing.Point(9, 9);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(46, 13);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "[Status]";
            this.lblStatus.Visible = false;
            // 
            // tmrCloseForm
            // 
            this.tmrCloseForm.Interval = 500;
            this.tmrCloseForm.Tick += new System.EventHandler(this.tmrCloseForm_Tick);
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(380, 169);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashForm";
            this.Load += new System.EventHandler(this.SplashForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Static methods

        /// <summary>
        /// Kick off thread to open splash form.
        /// </summary>
        /// <param name="options">Additional display options for splash form.</param>
        internal static void ShowSplashScreen(SplashScreenOptions options) {
            s_options = options;

            // The splash runs its own message loop on a separate thread. Marking the thread as
            // background keeps it from holding the process open if the splash is never closed.
            new System.Threading.Thread(new System.Threading.ThreadStart(ShowForm)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Create an instance form form and show it.
        /// </summary>
        private static void ShowForm() {
            // s_splashForm is assigned on the splash thread and read from other threads by
            // CloseSplashScreen and UpdateStatusText.
            s_splashForm = new SplashForm(s_options);

            if (!s_formClosed) {
                // Run blocks this thread until the form closes. The form's handle, and so every
                // Invoke on it, belongs to this thread.
                Application.Run(s_splashForm);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Initialize form controls based on provided options.
        /// </summary>
        /// <param name="options">splash form initialization options.</param>
        private SplashForm(SplashScreenOptions options) {
            InitializeComponent();

            // Set up base display properties of form
            Cursor = Cursors.WaitCursor;
            // Background.Image must be set, because the form takes the image's size.
            Size = options.Background.Image.Size;
            BackgroundImage = options.Background.Image;

            // Only a transparency key other than Color.Empty clips the form to the image's non-key
            // pixels.
            if (options.Background.IsTransparent) {
                // Set the region of the form to be the same as the image
                Region = GetRegion(options.Background.Image, options.Background.TransparencyKey);
            }

            // Set status label properties if supplied in options
            if (options.StatusTextOptions != null) {
                // A visible label marks that status options were supplied, and UpdateStatusText
                // checks for this.
                lblStatus.Visible = true;
                lblStatus.Text = string.Empty;
                lblStatus.Font = options.StatusTextOptions.Font;
                lblStatus.ForeColor = options.StatusTextOptions.ForeColor;
                lblStatus.Location = options.StatusTextOptions.Location;
            }
        }

        /// <summary>
        /// Close the splashscreen.  If called from a different thread than the splashscreen's thread, 
        /// we need to use Invoke to call the fade code in the target thread.
        /// </summary>
        public static void CloseSplashScreen() {
            // Invoke needs the handle to exist. It blocks the calling thread until DelayedClose
            // has run on the splash thread.
            if (s_splashForm != null && s_splashForm.IsHandleCreated) {
                s_splashForm.Invoke(new System.Threading.ThreadStart(s_splashForm.DelayedClose));
            } else {
                s_formClosed = true;
            }
        }

        /// <summary>
        /// Prepare form to be closed by the timer.
        /// </summary>
        private void DelayedClose() {
            // Close the splashscreen.
            Cursor = System.Windows.Forms.Cursors.Default;
            // Hiding at once makes the splash disappear immediately. The actual Close follows on
            // the next 500 ms timer tick.
            Hide();
            tmrCloseForm.Start();
        }

        /// <summary>
        /// Close the form.
        /// </summary>
        /// <param name="sender">sender reference.</param>
        /// <param name="e">Common event arguments.</param>
        private void tmrCloseForm_Tick(object sender, EventArgs e) {
            tmrCloseForm.Stop();
            // Closing the form ends Application.Run, which lets the splash thread finish.
            Close();
        }

        /// <summary>
        /// Update text within status label.
        /// </summary>
        /// <param name="status">Text to display.</param>
        public static void UpdateStatusText(string status) {
            // Does nothing before the form has its window handle, which Invoke requires, or after
            // the splash has closed and its handle is gone.
            if (s_splashForm == null || !s_splashForm.IsHandleCreated)
                return;

            s_splashForm.Invoke(new MethodInvoker(delegate {
                // An exception thrown inside Invoke is passed back to the calling thread.
                if (!s_splashForm.lblStatus.Visible) {
                    throw new System.InvalidOperationException("The UpdateStatusText method can only be used if the SplashScreenOptions constructor included a StatusTextOptions type parameter to specify the status text label's position and appearance.");
                }
                s_splashForm.lblStatus.Text = status;
            }));
        }

        /// <summary>
        /// Takes a bitmap and converts it to a region, ignoring the transparency key and using the specified color instead.  
        /// This method is a lot faster than comparing each pixel's color in the bitmap to the transparency key.  
        /// It achieves this by using Graphics Paths to define the region.  Regions are a bit like a vectorized outline of 
        /// a bitmap in that they outline the parts of a bitmap that we want to see.  To create the region, we use the following 
        /// algorithm:<BR>
        /// <EM>For each horizontal pixel row in the bitmap</EM><BR>
        /// 	_<EM>For each pixel within that row</EM><BR>
        /// 	__<EM>Determine the start of a region - a pixel that needs showing that isn't the transparency key color</EM><BR>
        /// 	__<EM>Determine the end of a region - either the first tranparent pixel, or the end of the row of pixels if
        /// 	      the remaining pixels in the row are not the transparency key color</EM><BR>
        /// 	__<EM>For the ends that were found, create rectangles that are 1 pixel high and at least 1 pixel wide 
        /// 	      (to speed up region creation, create rectangles that are more than one pixel wide if possible) and 
        /// 	      add them to the graphics path</EM><BR>
        /// The resulting GraphicsPath object, holds a collection of 1 pixel rows that together create the 
        /// vectorized outline of the bitmap.  We then construct a Region object from the GraphicsPath object.
        /// </summary>
        /// <param name="bitmap">Bitmap</param>
        /// <param name="transparencyKey">Transparency key.</param>
        /// <returns>Region around unobscured pixels within supplied bitmap.</returns>
        private static unsafe Region GetRegion(Bitmap bitmap, Color transparencyKey)
        {
            // convert transparencyKey to common type.
            uint transparencyKeyAsUInt = ((uint)transparencyKey.A << 24) |
                                      ((uint)transparencyKey.R << 16) |
                                      ((uint)transparencyKey.G << 8) |
                                      ((uint)transparencyKey.B << 0);

            // lock down bitmap bits.
            GraphicsUnit pixel = GraphicsUnit.Pixel;
            RectangleF rectangle = bitmap.GetBounds(ref pixel);
            Rectangle target = new Rectangle((int)rectangle.Left, (int)rectangle.Top, (int)rectangle.Width, (int)rectangle.Height);
            // Locking as 32bppArgb gives one uint per pixel whatever the bitmap's own format. Each
            // pixel then compares directly with the key packed as 0xAARRGGBB; for example,
            // Color.Magenta becomes 0xFFFF00FF.
            System.Drawing.Imaging.BitmapData lockData = bitmap.LockBits(target, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            uint* imageBits = (uint*)lockData.Scan0.ToPointer();

            // cache height and width.
            int height = (int)rectangle.Height;
            int width = (int)rectangle.Width;

            // create a working graph path.
            GraphicsPath path = new GraphicsPath();

            // evaluate every horizontal pixel row of image.
            for (int row = 0; row < height; row++) {
                // Rows may be padded, so the next row starts at this row's start plus Stride, not
                // where the pixel pointer stopped.
                byte* startOfRow = (byte*)imageBits;
                int column = 0;

                while (column < width) {
                    if (*imageBits != transparencyKeyAsUInt) {
                        int startOfSegment = column;

                        // After this loop, column points at a key pixel or at the row end, and the
                        // increments below step past it. A row A A K B gives the rectangles
                        // (0,row,2,1) and (3,row,1,1).
                        for (; column < width && *imageBits != transparencyKeyAsUInt; column++, imageBits++) { } //Skip past all the non-transaparecny-key pixels
                        path.AddRectangle(new Rectangle(startOfSegment, row, column - startOfSegment, 1));
                    }
                    column++;
                    imageBits++;
                }

                // adjust imageBits clock to point to the first pixel of the next row.
                imageBits = (uint*)(startOfRow + lockData.Stride);
            }

            // build region and release working path.
            Region mappedRegion = new Region(path);
            // The region no longer needs the path once it is built.
            path.Dispose();

            // unlock bitmap bits.
            bitmap.UnlockBits(lockData);

            // return region.
            return mappedRegion;
        }

        private void SplashForm_Load(object sender, EventArgs e)
        {
            // This is the opacity gained per tick. A 25 ms interval over a 750 ms fade gives about
            // 0.033, reaching full opacity after 30 ticks. The 10 ms floor on the duration keeps
            // the divisor above zero.
            s_fadeInOpacityIncrement = Convert.ToSingle(tmrFadeIn.Interval) / Convert.ToSingle(s_options.Background.FadeInDurationMilliseconds);
            tmrFadeIn.Start();
            // A close request that came after ShowForm checked the flag but before the handle
            // existed only set the flag; it is carried out now.
            if (s_formClosed)
                DelayedClose();
        }

        private void tmrFadeIn_Tick(object sender, EventArgs e)
        {
            this.Opacity += s_fadeInOpacityIncrement;
            // Opacity stops growing at 1.0, which ends the fade.
            if (this.Opacity >= 1.0) {
                tmrFadeIn.Stop();
            }
        }
        #endregion

    }
}
