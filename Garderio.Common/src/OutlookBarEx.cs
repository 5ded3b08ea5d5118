using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.ComponentModel;

namespace Garderio.Common
{
	/// <summary>
	/// Expandable Outlook-like Navigation Pane for Windows Forms
	/// </summary>
    public partial class OutlookBarEx : UserControl
    {
        #region Fields

        /// <summary>
        /// Band order here matches row order in outlookBarPanel: band i has its button in row 2i
        /// and its panel in row 2i + 1.
        /// </summary>
        List<Band> m_bands = new List<Band>();

        /// <summary>The vertical space between the shortcuts in each band</summary>
        protected int m_shortcutVerticalMargin = 5;

        /// <summary>The vertical space between the icon and the label within each shortcut</summary>
        protected int m_shortcutIconLabelSpace = 2;

        /// <summary>The interior space between the band edge and the band contents</summary>
        protected Padding m_bandPadding = new Padding(3, 0, 3, 0);

        /// <summary>The interior space between the icon picture box and the edges of the shortcut</summary>
        protected Padding m_shortcutIconPadding = new Padding(2);

        /// <summary>The color to draw the shortcut background when the mouse is hovering over it</summary>
		protected Color m_shortcutMouseOverColor = Color.FromArgb(193, 210, 238);

        /// <summary>The color to draw the shortcut outline when the mouse is hovering over it</summary>
		protected Color m_shortcutMouseOverOutlineColor = Color.FromArgb(49, 106, 197);

        /// <summary>The color to draw the shortcut background when the mouse button is being held down on it</summary>
		protected Color m_shortcutMouseDownColor = Color.FromArgb(152, 181, 226);

        /// <summary>The color to draw the shortcut outline when the mouse button is being held down on it</summary>
		protected Color m_shortcutMouseDownOutlineColor = Color.FromArgb(49, 106, 197);

        /// <summary>Wrap shortcut labels to multiple lines</summary>
        protected bool m_wrapShortcutLabel = false;

        #endregion // Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the OutlookBarEx class
        /// </summary>
        public OutlookBarEx()
        {
            // Creates outlookBarPanel with one column, RowCount 1 and a single row style, and
            // AddBand and Clear both depend on that starting state.
            InitializeComponent();
        }

        #endregion // Constructor

        #region Methods - Manipulating Bands

        /// <summary>Add a new Band to the contol</summary>
        /// <param name="name">The name of the band</param>
        public Band AddBand(string name)
        {
            // Layout is suspended so that the row count, the styles and both controls are laid out
            // once, at ResumeLayout.
            outlookBarPanel.SuspendLayout();

            Band b = new Band(name, this);
            m_bands.Add(b);

            int rowsToAdd = 2; // the button row and the band's panel

            // The first band added to the control is always selected (kind of pointless, but not illegal)
            if (m_bands.Count == 1)
            {
                // Select the band *before* inserting it in the control
                b.Select();

                // When there's only one band, we only need one row (because the one band takes up all the space)
                rowsToAdd = 1;
            }

            // Update the table's row count
            outlookBarPanel.RowCount += rowsToAdd;

            // Make sure the row styles are set up correctly
            if (m_bands.Count > 1)
                outlookBarPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            // The designer's starting row becomes the first band's button row, so the first band
            // adds only one row and no AutoSize style. Example: after the first band, RowCount is
            // 2 with styles [AutoSize, Percent 100]. After the second band it is 4, with AutoSize
            // for row 2 and Percent 0 for row 3.
            outlookBarPanel.Controls.Add(b.Button, 0, outlookBarPanel.RowCount - 2);

            // Only the first band is selected at this point, so every later band's panel row
            // starts with no share of the free space.
            float height = b.Selected ? 100f : 0.0f;
            outlookBarPanel.RowStyles.Add(new RowStyle(SizeType.Percent, height));
            outlookBarPanel.Controls.Add(b.Panel, 0, outlookBarPanel.RowCount - 1);
            // The handler is attached only once the panel sits in the table, because
            // band_BandSelected finds each panel's row with GetPositionFromControl.
            b.BandSelected += new EventHandler(band_BandSelected);

            outlookBarPanel.ResumeLayout();

            return b;
        }

        /// <summary>Clears all the bands and shortcuts from the OutlookBarEx control</summary>
        public void Clear()
        {
            // Returns the table to its designer state of one row and the first row style, which
            // the next AddBand reuses as its button row.
            outlookBarPanel.SuspendLayout();

            m_bands.Clear();
            // The bands' buttons and panels, with their shortcuts, are not used again: disposing
            // one also takes it out of the table. The shortcuts' icons stay with their owners.
            while (outlookBarPanel.Controls.Count > 0)
                outlookBarPanel.Controls[0].Dispose();
            outlookBarPanel.Controls.Clear();
            outlookBarPanel.RowCount = 1;
            // Index 0 is kept and every later style is removed.
            while (outlookBarPanel.RowStyles.Count > 1)
                outlookBarPanel.RowStyles.RemoveAt(1);

            outlookBarPanel.ResumeLayout();
        }

        /// <summary>Event Handler - Responds to a band being selected/rendered</summary>
        /// <param name="sender">The Band that was (re)selected</param>
        /// <param name="e">Standard EventArgs</param>
		protected void band_BandSelected(object sender, EventArgs e)
		{
			outlookBarPanel.SuspendLayout();

			Band selectedBand = (Band)sender;

			// Adjust the row heights to give the selected band panel all the free space
			// and give the other bands zero height
			foreach (Band b in m_bands)
			{
				// The row is looked up from the panel's position rather than computed from the
				// band's index.
				int row = outlookBarPanel.GetPositionFromControl(b.Panel).Row;
				RowStyle rs = outlookBarPanel.RowStyles[row];
				if (b == selectedBand)
				{
					rs.SizeType = SizeType.Percent;
					// A 100 percent row takes all the space left after the AutoSize button rows.
					rs.Height = 100;
				}
				else
				{
					// Un-select the band
					b.Selected = false;

					// Scroll back to the top of the control.  This keeps the layout tidy, otherwise 
					// you can have graphics issues when the band is auto-sized.
					b.Panel.ScrollControlIntoView(b.Panel.Controls[0]);

					rs.SizeType = SizeType.Absolute;
					// A zero absolute height collapses the panel so that only its button row stays
					// visible.
					rs.Height = 0;
				}
			}

			// Resume layout/flush updates
			outlookBarPanel.ResumeLayout();
		}

		/// <summary>
		/// The Win32 mouse-wheel message.
		/// </summary>
		const int WM_MOUSEWHEEL = 0x20A;

		[DllImport("User32", SetLastError = true)]
		static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Keeps the debugger from stepping into this override, which runs for every window
		/// message.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		protected override void WndProc(ref Message m)
		{
			// Pass mouse wheel messages on to the visible band panel
			if (m.Msg == WM_MOUSEWHEEL)
			{
				Band band = SelectedBand;
				if (band != null)
				{
					// The wheel is forwarded only when the open panel can scroll. WM_MOUSEWHEEL
					// carries screen coordinates in lParam, so wParam and lParam are passed on
					// unchanged. SendMessage returns only after the panel has handled the message.
					if (band.Panel.VerticalScroll.Visible)
						SendMessage(SelectedBand.Panel.Handle, m.Msg, m.WParam, m.LParam);
				}
			}
			// The message still goes to the base class whether or not it was forwarded.
			base.WndProc(ref m);
		}
        #endregion // Methods - Manipulating Bands

        #region Properties

        /// <summary>The interior space of the icon picture box (controls the visible distance between the edges of the 
        /// icon and the edges of the shortcut)</summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Specifies the space around shortcut icons.")]
        [System.ComponentModel.DefaultValue(typeof(Padding), "2, 2, 2, 2")]
        public Padding ShortcutIconPadding
        {
            set
            {
                // Only shortcuts in bands that already exist are updated by the loop below.
                m_shortcutIconPadding = value;

                outlookBarPanel.SuspendLayout();

                // Each band panel is suspended too, so its shortcuts are laid out once per band
                // rather than once per shortcut.
                foreach (Band b in Bands)
                {
                    b.Panel.SuspendLayout();

                    foreach (Shortcut s in b.Shortcuts)
                        s.PictureBox.Padding = m_shortcutIconPadding;

                    b.Panel.ResumeLayout();
                }

                outlookBarPanel.ResumeLayout();
            }

            get
            {
                return m_shortcutIconPadding;
            }
        }

        /// <summary>The vertical space between the shortcuts in each band</summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Specifies the vertical space between shortcuts.")]
        [System.ComponentModel.DefaultValue(5)]
        public int ShortcutVerticalMargin
        {
            set
            {
                // Zero is allowed.
                if (value < 0)
                    throw new ArgumentException("The spacing between shortcuts cannot be less than zero.");

                m_shortcutVerticalMargin = value;

                outlookBarPanel.SuspendLayout();

                foreach (Band b in Bands)
                {
                    b.Panel.SuspendLayout();

                    // The value goes above and below each shortcut, so for 5 every shortcut panel
                    // gets Padding(0, 5, 0, 5).
                    foreach (Shortcut s in b.Shortcuts)
                        s.Panel.Margin = new Padding(0, m_shortcutVerticalMargin, 0, m_shortcutVerticalMargin);

                    b.Panel.ResumeLayout();
                }

                outlookBarPanel.ResumeLayout();
            }

            get
            {
                return m_shortcutVerticalMargin;
            }
        }

        /// <summary>The space between the band edges and the band contents</summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Specifies the interior space of the band regions.")]
        [System.ComponentModel.DefaultValue(typeof(Padding), "3, 0, 3, 0")]
        public Padding BandPadding
        {
            set
            {
                m_bandPadding = value;

                outlookBarPanel.SuspendLayout();

                // Only the band panels change here, so no per-band suspend is needed.
                foreach (Band b in m_bands)
                    b.Panel.Padding = m_bandPadding;

                outlookBarPanel.ResumeLayout();
            }

            get
            {
                return m_bandPadding;
            }
        }

        /// <summary>The vertical distance between a shorcut's icon and its label</summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Specifies the space between a shortcut's icon and label.")]
        [System.ComponentModel.DefaultValue(2)]
        public int ShortcutIconLabelSpace
        {
            set
            {
                m_shortcutIconLabelSpace = value;

                outlookBarPanel.SuspendLayout();

                foreach (Band b in Bands)
                {
                    b.Panel.SuspendLayout();

                    // The space is the bottom margin of the icon picture box, so for 2 it becomes
                    // Padding(0, 0, 0, 2).
                    foreach (Shortcut s in b.Shortcuts)
                        s.PictureBox.Margin = new Padding(0, 0, 0, m_shortcutIconLabelSpace);

                    b.Panel.ResumeLayout();
                }

                outlookBarPanel.ResumeLayout();
            }

            get
            {
                return m_shortcutIconLabelSpace;
            }
        }

        /// <summary>Specifies the shortcut button background color when the mouse is hovering over it</summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The color of the shortcut button when the mouse is over the shortcut.")]
        [System.ComponentModel.DefaultValue(typeof(Color), "193, 210, 238")]
        public Color ShortcutMouseOverColor
		{
			get { return m_shortcutMouseOverColor; }
			set { m_shortcutMouseOverColor = value; }
		}

        /// <summary>Specifies the shortcut button outline color when the mouse is hovering over it</summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The color of the shortcut button outline when the mouse is over the shortcut.")]
        [System.ComponentModel.DefaultValue(typeof(Color), "49, 106, 197")]
        public Color ShortcutMouseOverOutlineColor
		{
			get { return m_shortcutMouseOverOutlineColor; }
			set { m_shortcutMouseOverOutlineColor = value; }
		}

        /// <summary>Specifies the shortcut button background color when the shortcut is being pressed</summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The color of the shortcut button when the mouse button is pressed over the shortcut.")]
        [System.ComponentModel.DefaultValue(typeof(Color), "152, 181, 226")]
        public Color ShortcutMouseDownColor
		{
			get { return m_shortcutMouseDownColor; }
			set { m_shortcutMouseDownColor = value; }
		}

        /// <summary>Specifies the shortcut button outline color when the shortcut is being pressed</summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The color of the shortcut button outline when the mouse button is pressed over the shortcut.")]
        [System.ComponentModel.DefaultValue(typeof(Color), "49, 106, 197")]
        public Color ShortcutMouseDownOutlineColor
		{
			get { return m_shortcutMouseDownOutlineColor; }
			set { m_shortcutMouseDownOutlineColor = value; }
		}

        /// <summary>Wrap shortcut labels to multiple lines</summary>
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.Description("If true, shortcut label text will automatically wrap to multiple lines.")]
        [System.ComponentModel.DefaultValue(false)]
        public bool WrapShortcutLabel
        {
            get { return m_wrapShortcutLabel; }
            set { m_wrapShortcutLabel = value; }
        }

        /// <summary>Gets a read-only collection of the bands that are in the control</summary>		
        [System.ComponentModel.Browsable(false)]
        public ReadOnlyCollection<Band> Bands
        {
            // AsReadOnly wraps m_bands without copying. The collection therefore reflects later
            // AddBand and Clear calls and cannot be changed through it.
            get { return m_bands.AsReadOnly(); }
        }

        /// <summary>Gets an enumeration of all the shortcuts across all the bands</summary>
        [System.ComponentModel.Browsable(false)]
        public IEnumerable<Shortcut> Shortcuts
        {
            get
            {
                // This runs lazily on each enumeration. Adding a band while enumerating makes the
                // list enumerator throw InvalidOperationException.
                foreach (Band b in Bands)
                    foreach (Shortcut s in b.Shortcuts)
                        yield return s;
            }
        }

        /// <summary>Gets the currently-selected band</summary>
        [System.ComponentModel.Browsable(false)]
        public Band SelectedBand
        {
            get
            {
                // Returns the first band marked Selected, or null when there are no bands or none
                // is selected.
                foreach (Band b in m_bands)
                    if (b.Selected)
                        return b;

                return null;
            }
        }

        #endregion // Properties
    }
}
