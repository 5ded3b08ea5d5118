using System;

using System.Windows.Forms;
using System.Drawing;

namespace Garderio.Common
{
    /// <summary>
    /// Shortcut that is just like the Outlook shortcuts with a picture box
    /// centered on top of a label
    /// </summary>
    public class Shortcut
    {
        #region Protected Fields
        protected Band m_band;
        protected string m_name;
        protected Image m_icon;

        protected TableLayoutPanel m_panel;
        protected Label m_label;
        protected PictureBox m_pictureBox;

        protected bool m_mouseOver;
        protected bool m_mouseDown;
        #endregion

        #region Constructors
        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// <param name="name">Text to be stored in a Label</param>
        /// <param name="icon">Image to be stored in a PictureBox</param>
        /// <param name="onClick">Method to call on Clicks</param>
        internal Shortcut(string name, Image icon, EventHandler onClick, Band band)
        {
            this.m_name = name;
            this.m_icon = icon;
            // The caller's handler is subscribed here, so a null onClick just leaves Click with no
            // subscribers.
            this.Click += onClick;
            this.m_band = band;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Property Linking for ease of access of OutlookBarEx
        /// </summary>
        private OutlookBarEx OutlookBar
        {
            get { return this.m_band.OutlookBarEx; }
        }

        /// <summary>
        /// Property linking if ease of access of parent band 
        /// </summary>
        public Band Band
        {
            get { return this.m_band; }
        }

        /// <summary>
        /// Gets or sets the display text of the shortcuts label
        /// </summary>
        public string Name
        {
            get
            {
                return this.m_name;
            }
            set
            {
                this.m_name = value;
                if (m_label != null)
                {
                    m_label.Text = this.m_name;
                }
            }
        }

        /// <summary>
        /// Gets or sets the display image of the shortcuts icon
        /// </summary>
        public Image Icon
        {
            get
            {
                return this.m_icon;
            }
            set
            {
                this.m_icon = value;
                if (m_pictureBox != null)
                {
                    m_pictureBox.Image = this.m_icon;
                }
            }
        }
        /// <summary>
        /// Returns a TableLayoutPanel with three columns that
        /// has a picturebox then has a label under it
        /// </summary>
        internal TableLayoutPanel Panel
        {
            get
            {
                if (m_panel == null)
                {
                    m_panel = new TableLayoutPanel();
                    m_panel.BackColor = this.OutlookBar.BackColor;
                    m_panel.AutoSize = true;
                    m_panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;

                    // The two 50 percent outer columns take up the remaining width equally, which
                    // centres the auto-sized icon in the middle column.
                    m_panel.ColumnCount = 3;
                    m_panel.ColumnStyles.Add((new ColumnStyle(SizeType.Percent, 50)));
                    m_panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                    m_panel.ColumnStyles.Add((new ColumnStyle(SizeType.Percent, 50)));
                    m_panel.Size = new Size(0, 0);

                    m_panel.Location = new Point(0, 0);
                    m_panel.RowCount = 2;
                    m_panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                    m_panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                    // Only vertical margins are set; horizontal placement comes from the band
                    // layout's centring.
                    m_panel.Margin = new Padding(0, OutlookBar.ShortcutVerticalMargin, 0, OutlookBar.ShortcutVerticalMargin);
                    

                    // Reading PictureBox and Label here creates them, so the Name and Icon setters
                    // update these same controls from then on.
                    m_panel.Controls.Add(this.PictureBox, 1, 0);
                    m_panel.Controls.Add(this.Label, 0, 1);
                    // The label spans all three columns so its text can be centred across the full
                    // width of the panel.
                    m_panel.SetColumnSpan(this.Label, 3);

                    // Clicks on the panel, the icon and the label all raise the same Click event,
                    // so any part of the shortcut runs the handler.
                    m_panel.Click += new EventHandler(this.panel_Click);

                    // The same enter and leave handlers go on all three controls, so the highlight
                    // follows the cursor across the icon, the label and the panel gaps.
                    m_panel.MouseEnter += new EventHandler(this.shortcut_MouseEnter);
                    m_panel.MouseLeave += new EventHandler(this.shortcut_MouseLeave);

                    m_panel.MouseDown += new MouseEventHandler(this.shortcut_MouseDown);
                    m_panel.MouseUp += new MouseEventHandler(this.shortcut_MouseUp);
                }
                return m_panel;
            }
        }

        /// <summary>
        /// Returns a new PictureBox that is centered horizontally with the Icon
        /// as its image
        /// </summary>
        internal PictureBox PictureBox
        {
            get
            {
                if (m_pictureBox == null)
                {
                    m_pictureBox = new PictureBox();
                    m_pictureBox.BackColor = Color.Transparent;
                    m_pictureBox.Image = this.m_icon;
                    m_pictureBox.Location = new Point(0, 0);
                    // The bottom margin sets the gap between the icon and its caption.
                    m_pictureBox.Margin = new Padding(0, 0, 0, OutlookBar.ShortcutIconLabelSpace);
                    m_pictureBox.Padding = OutlookBar.ShortcutIconPadding;
                    // Reads the icon's size, so a null icon fails when the picture box is created;
                    // AutoSize then sizes it to the image.
                    m_pictureBox.Size = this.m_icon.Size;
                    m_pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;

                    m_pictureBox.Click += new EventHandler(this.pictureBox_Click);

                    m_pictureBox.MouseEnter += new EventHandler(this.shortcut_MouseEnter);
                    m_pictureBox.MouseLeave += new EventHandler(this.shortcut_MouseLeave);

                    m_pictureBox.MouseDown += new MouseEventHandler(this.shortcut_MouseDown);
                    m_pictureBox.MouseUp += new MouseEventHandler(this.shortcut_MouseUp);

                    m_pictureBox.Paint += new PaintEventHandler(this.pictureBox_Paint);
                }
                return m_pictureBox;
            }
        }

        /// <summary>
        /// Returns a new Label that is filled hrizontally and centered over the
        /// PictureBox image
        /// </summary>
        internal Label Label
        {
            get
            {
                if (m_label == null)
                {
                    m_label = new Label();
                    m_label.BackColor = Color.Transparent;
                    m_label.AutoSize = true;
                    m_label.Dock = DockStyle.Fill;
                    m_label.Location = new Point(0, 0);
                    m_label.Size = new Size(0, 0);
                    m_label.Text = this.m_name;
                    m_label.TextAlign = ContentAlignment.TopCenter;
                    m_label.Margin = new Padding(0);

                    m_label.Click += new EventHandler(this.label_Click);

                    m_label.MouseEnter += new EventHandler(this.shortcut_MouseEnter);
                    m_label.MouseLeave += new EventHandler(this.shortcut_MouseLeave);

                    m_label.MouseDown += new MouseEventHandler(this.shortcut_MouseDown);
                    m_label.MouseUp += new MouseEventHandler(this.shortcut_MouseUp);
                }
                return m_label;
            }
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Event that is fired when the shortcut is clicked
        /// </summary>
        public event EventHandler Click;
        #endregion

        #region Protected Methods
        /// <summary>
        /// Fires the Click event
        /// </summary>
        /// <param name="e">Passthrough System.EventArgs reference</param>
        protected void OnClick(EventArgs e)
        {
            // No handler is called when no subscriber is attached.
            if (this.Click != null)
            {
                this.Click(this, e);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Overide drawing the outline of the PictureBox
        /// </summary>
        /// <param name="sender">Reference to the picture box</param>
        /// <param name="e">Graphics object drawing on the PictureBox</param>
        private void pictureBox_Paint(Object sender, PaintEventArgs e)
        {
            // The outline is drawn only while the cursor is over the shortcut; pressing changes
            // its colour from the hover colour to the press colour.
            if (m_mouseOver)
            {
                Color outlineColor = m_mouseDown ? this.OutlookBar.ShortcutMouseDownOutlineColor : this.OutlookBar.ShortcutMouseOverOutlineColor;
                // One less than the width and height keeps the 1-pixel outline's right and bottom
                // edges inside the control.
                using (Pen pen = new Pen(outlineColor, 1))
                    e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, m_pictureBox.Width - 1, m_pictureBox.Height - 1));
            }
        }
        /// <summary>
        /// Overide the procedure to run when the label is clicked
        /// </summary>
        /// <param name="sender">Reference to the label being clicked on</param>
        /// <param name="e">Passthrough System.EventArgs</param>
        private void label_Click(Object sender, EventArgs e)
        {
            this.OnClick(EventArgs.Empty);
        }
        /// <summary>
        /// Overide this procedure to run when the table layout panel is clicked
        /// </summary>
        /// <param name="sender">Reference to the table layout panel</param>
        /// <param name="e">Passthrough System.EventArgs</param>
        private void panel_Click(Object sender, EventArgs e)
        {
            this.OnClick(EventArgs.Empty);
        }
        /// <summary>
        /// Overide this method to run when the picture box is clicked
        /// </summary>
        /// <param name="sender">Reference to the picture box</param>
        /// <param name="e">Passthrough System.EventArgs</param>
        private void pictureBox_Click(Object sender, EventArgs e)
        {
            this.OnClick(EventArgs.Empty);
        }
        /// <summary>
        /// Overide the mouse down event to provide visual cues
        /// </summary>
        /// <param name="sender">Whatever the mouseclick is on</param>
        /// <param name="e">Passthrough the MouseEventArgs</param>
        private void shortcut_MouseDown(Object sender, MouseEventArgs e)
        {
            // Sets the flag used to choose the outline colour, alongside the press background.
            m_mouseDown = true;
            // Both this and the hover handlers use the picture box field, so the picture box must
            // exist, which creating Panel ensures.
            m_pictureBox.BackColor = OutlookBar.ShortcutMouseDownColor;
        }
        /// <summary>
        /// Overide method to setup the end of down cues
        /// </summary>
        /// <param name="sender">Whatever the MouseUp event if fired on</param>
        /// <param name="e">Passthrough the MouseEventArgs</param>
        private void shortcut_MouseUp(Object sender, MouseEventArgs e)
        {
            m_mouseDown = false;

            // The cursor is tested against the panel bounds to decide whether to return to the
            // hover colour or leave the press colour.
            Point point = m_panel.PointToClient(Cursor.Position);
            // Only the right and bottom edges are compared here.
            if (point.X <= m_panel.Width && point.Y <= m_panel.Height)
            {
                m_pictureBox.BackColor = OutlookBar.ShortcutMouseOverColor;
            }
        }
        /// <summary>
        /// Overide method to provide over cues
        /// </summary>
        private void shortcut_MouseEnter(Object sender, EventArgs e)
        {
            // The flag enables the outline in pictureBox_Paint.
            m_mouseOver = true;
            m_pictureBox.BackColor = OutlookBar.ShortcutMouseOverColor;

        }
        /// <summary>
        /// Overide method to roll back the overcues
        /// </summary>
        private void shortcut_MouseLeave(Object sender, EventArgs e)
        {
            // Moving between child controls raises leave and then enter, so the highlight is
            // cleared and then set again.
            m_mouseOver = false;
            // The background goes back to the bar colour rather than Transparent, which the
            // picture box was given on creation.
            m_pictureBox.BackColor = OutlookBar.BackColor;
        }
        #endregion
    }
}
