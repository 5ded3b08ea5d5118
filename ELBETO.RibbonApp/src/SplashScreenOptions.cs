/*
 * Carries the splash screen's settings from the caller to SplashForm, which reads them through
 * these internal getters while building and fading in its window. SplashScreenOptions pairs a
 * background with optional status text settings. SplashScreenBackground holds the image, whose
 * size sets the form size, along with the fade-in length and a transparency key.
 * SplashScreenStatusTextOptions gives the status label's position, colour and font. All values are
 * fixed at construction.
 */
using System.Drawing;

namespace ELBETO.RibbonApp
{
    /// <summary>
    /// Defines the look and feel of the splash screen.
    /// Combination of SplashScreenBackground and SplashScreenStatusTextOptions.
    /// </summary>
    public class SplashScreenOptions
    {
        // Fieldss
        private SplashScreenBackground m_background;
        private SplashScreenStatusTextOptions m_statusTextOptions;

        /// <summary>
        /// Passes null status options, so the splash's status label stays hidden and
        /// SplashForm.UpdateStatusText throws InvalidOperationException.
        /// </summary>
        public SplashScreenOptions(SplashScreenBackground background)
            : this(background, null) {
        }

        public SplashScreenOptions(SplashScreenBackground background, SplashScreenStatusTextOptions statusTextOptions)
        {
            m_background = background;
            m_statusTextOptions = statusTextOptions;
        }

        #region Properties

        internal SplashScreenBackground Background
        {
            get { return m_background; }
        }
     
        internal SplashScreenStatusTextOptions StatusTextOptions
        {
            get { return m_statusTextOptions; }
        }

        #endregion
    }

    /// <summary>
    /// Provides background options for each pixel used in splash screen.
    /// </summary>
    public class SplashScreenBackground
    {
        // Fields
        private Bitmap m_image;
        /// <summary>
        /// SplashForm_Load divides the 25 ms fade timer interval by this value, so 750 gives an
        /// opacity step of 25/750 ≈ 0.033, reaching full opacity after 30 ticks.
        /// </summary>
        private int m_fadeInDurationMilliseconds = 750;
        private Color m_transparencyKey = Color.Empty;

        public SplashScreenBackground(Bitmap image)
        {
            m_image = image;
        }

        public SplashScreenBackground(Bitmap image, int fadeInDurationMilliseconds, Color transparencyKey)
        {
            m_image = image;
            this.m_fadeInDurationMilliseconds = fadeInDurationMilliseconds;
            // Keeps the divisor positive. Any value below 10 becomes 10, which gives a step of
            // 2.5, so the form is fully opaque on the first tick.
            if (m_fadeInDurationMilliseconds < 10) {
                m_fadeInDurationMilliseconds = 10;
            }

            m_transparencyKey = transparencyKey;
        }

        #region Properties

        internal Bitmap Image
        {
            get { return m_image; }
        }

        internal int FadeInDurationMilliseconds
        {
            get { return m_fadeInDurationMilliseconds; }
        }

        internal Color TransparencyKey
        {
            get { return m_transparencyKey; }
        }

        /// <summary>
        /// When true, SplashForm clips its window to the image pixels that differ from
        /// TransparencyKey. The one-argument constructor leaves the key as Color.Empty, so that
        /// background is shown as a full rectangle.
        /// </summary>
        internal bool IsTransparent
        {
            get { return m_transparencyKey != Color.Empty; }
        }

        #endregion
    }

    /// <summary>
    /// How to display status messages on the splash screen.
    /// </summary>
    public class SplashScreenStatusTextOptions
    {
        // Fields
        private Point m_location;
        private Color m_foreColor;
        private Font m_font;

        /// <summary>
        /// Location is applied unchanged as the status label's position on the splash form.
        /// </summary>
        public SplashScreenStatusTextOptions(Point location, Color foreColor, Font font)
        {
            m_location = location;
            m_foreColor = foreColor;
            m_font = font;
        }

        #region Properties

        internal Point Location
        {
            get { return m_location; }
        }

        internal Color ForeColor
        {
            get { return m_foreColor; }
        }

        internal Font Font
        {
            get { return m_font; }
        }

        #endregion
    }

}
