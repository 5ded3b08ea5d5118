using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms.Layout;

namespace Garderio.Common
{
    /// <summary>
    /// Uses FlowLayoutPanel to create a custom mannor that allows Shortcuts
    /// to be shifted to the correct possition when exceeding bounds
    /// </summary>
    public class Band
    {
        #region Protected Fields
        protected OutlookBarEx m_outlookBar;
        protected string m_name;
        protected Button m_bandButton;
        protected FlowLayoutPanel m_bandPanel;
        #endregion
        #region Internal Fields
        internal bool m_selected = false;
        #endregion
        #region Private Fields
        private List<Shortcut> m_shortcuts = new List<Shortcut>();
        #endregion
        #region Constructors

        internal Band(string name, OutlookBarEx outlookBar)
        {
            this.m_name = name;
            this.m_selected = false;
            this.m_outlookBar = outlookBar;
        }

        #endregion
        #region Public Properties
        /// <summary>
        /// Returns the parent OutlookBarEx
        /// </summary>
        public OutlookBarEx OutlookBarEx
        {
            get { return this.m_outlookBar; }
        }
        /// <summary>
        /// Contains the current Shortcuts on the band, all Shortcuts must be
        /// added by using <see cref="AddShortcut" />
        /// </summary>
        public ReadOnlyCollection<Shortcut> Shortcuts
        {
            // A read-only view over the live list, so it reflects shortcuts added later.
            get { return this.m_shortcuts.AsReadOnly(); }
        }
        /// <summary>
        /// Returns the Control that is displyed as the band's button
        /// </summary>
        /// <remarks>
        /// Uses System.Windows.Forms.Button
        /// </remarks>
        internal Button Button
        {
            get
            {
                // Created on first access, so Name changes before then are picked up from the name
                // field.
                if (m_bandButton == null)
                {
                    m_bandButton = new Button();
                    // The zero width is overridden by Dock Fill; only the 23-pixel height matters.
                    m_bandButton.Size = new System.Drawing.Size(0, 23);
                    m_bandButton.Dock = DockStyle.Fill;
                    m_bandButton.Location = new Point(0, 0);
                    m_bandButton.Margin = new Padding(0);
                    m_bandButton.Text = this.m_name;
                    m_bandButton.TabStop = false;
                    m_bandButton.BackColor = System.Drawing.SystemColors.Control;
                    m_bandButton.UseVisualStyleBackColor = true;
                    m_bandButton.AutoEllipsis = true;
                    // The handler is attached once, when the button is first created.
                    m_bandButton.Click += new EventHandler(this.bandButton_Click);
                }
                return m_bandButton;
            }
        }
        /// <summary>
        /// Returns the Control that is diplyed when the band is selected
        /// </summary>
        /// <remarks>
        /// Uses System.Windows.Forms.FlowLayoutPanel
        /// </remarks>
        internal FlowLayoutPanel Panel
        {
            get
            {
                if (m_bandPanel == null)
                {
                    // BandPanel supplies the centring layout engine; the other settings only apply
                    // the bar's colour and padding.
                    m_bandPanel = new BandPanel(this.m_outlookBar);
                    m_bandPanel.AutoScroll = true;
                    m_bandPanel.BackColor = this.m_outlookBar.BackColor;
                    m_bandPanel.Dock = DockStyle.Fill;
                    m_bandPanel.Location = new Point(0, 0);
                    m_bandPanel.Margin = new Padding(0);
                    m_bandPanel.Padding = this.m_outlookBar.BandPadding;

                    // A 10 by 1 blank label is the first child of every band panel, and it sits
                    // above all shortcuts.
                    Label spacingLabel = new Label();
                    spacingLabel.Size = new System.Drawing.Size(10, 1);
                    spacingLabel.Text = string.Empty;
                    spacingLabel.BackColor = this.m_outlookBar.BackColor;
                    spacingLabel.Location = new Point(0, 0);
                    spacingLabel.Margin = new Padding(0);

                    m_bandPanel.Controls.Add(spacingLabel);
                }
                return m_bandPanel;
            }
        }
        /// <summary>
        /// Gets or sets the display text of the band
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
                // Only an existing button is updated; a button created later reads the current
                // name.
                if (m_bandButton != null)
                {
                    m_bandButton.Text = this.m_name;
                }
            }
        }
        /// <summary>
        /// Get a value weather of not this band is the selected band
        /// </summary>
        /// <remarks>
        /// Use this to set the selected band
        /// ?band.Selected == true
        ///  band.Select()
        ///</remarks>
        public bool Selected
        {
            get
            {
                return this.m_selected;
            }
            // An internal setter lets the owning bar clear the flag without raising BandSelected.
            internal set
            {
                this.m_selected = value;
            }
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Selects the current band
        /// </summary>
        public void Select()
        {
            // Sets only this band's flag and raises BandSelected. Clearing other bands is left to
            // the event's subscribers.
            this.m_selected = true;
            OnBandSelected(EventArgs.Empty);
        }
        /// <summary>
        /// Adds a shortcut to the current Panel with inital values
        /// </summary>
        /// <param name="name">Sets the Label Text</param>
        /// <param name="icon">Sets the PictureBox Image</param>
        /// <param name="onClick">Sets the delegate for onClick events</param>
        /// <returns>A new Shortcut</returns>
        public Shortcut AddShortcut(string name, Image icon, EventHandler onClick)
        {
            // Writes to the panel field directly rather than through Panel, so Panel must have
            // been read at least once before the first shortcut is added; layout is suspended so
            // the new shortcut is placed in a single pass.
            m_bandPanel.SuspendLayout();
            Shortcut shortcut = new Shortcut(name, icon, onClick, this);
            m_shortcuts.Add(shortcut);
            m_bandPanel.Controls.Add(shortcut.Panel);
            m_bandPanel.ResumeLayout();
            return shortcut;
        }
        #endregion
        #region Public Events
        /// <summary>
        /// Event that is fired when the band is selected
        /// </summary>
        public event EventHandler BandSelected;
        #endregion
        #region Protected Methods
        /// <summary>
        /// Fires the BandSelected event with EventArgs
        /// </summary>
        /// <param name="e">Passthrough System.EventArgs</param>
        protected void OnBandSelected(EventArgs e)
        {
            if (this.BandSelected != null)
            {
                this.BandSelected(this, e);
            }
        }
        /// <summary>
        /// Selects the band when its button is clicked
        /// </summary>
        /// <param name="sender">Reference to the button that was clicked</param>
        /// <param name="e">Passthrough event reference</param>
        protected void bandButton_Click(Object sender, EventArgs e)
        {
            this.Select();
        }
        #endregion

        #region Private Classes
        /// <summary>
        /// Exists only to replace FlowLayoutPanel's engine with BandPanelLayout.
        /// </summary>
        private class BandPanel : FlowLayoutPanel
        {
            #region Private Fields
            private BandPanelLayout m_layoutEngine;
            private OutlookBarEx m_outlookBarEx;
            #endregion

            #region Constructors
            public BandPanel(OutlookBarEx outlookBarEx)
            {
                this.m_outlookBarEx = outlookBarEx;
            }
            #endregion

            #region Public Properties
            public override LayoutEngine LayoutEngine
            {
                get
                {
                    // The engine is created on first request and then reused for every layout
                    // pass.
                    if (m_layoutEngine == null)
                    {
                        m_layoutEngine = new BandPanelLayout(this.m_outlookBarEx);
                    }
                    return m_layoutEngine;
                }
            }
            #endregion
        }
        #endregion

        #region Public Classes
        /// <summary>
        /// Use this object to create a custom layout for the shortcut band panels
        /// </summary>
        /// <remarks>
        /// This is a very volatile set of code and should be changed infregential
        /// </remarks>
        public class BandPanelLayout : LayoutEngine
        {
            #region Private Fields
            private OutlookBarEx m_outlookBarEx;
            #endregion

            #region Constructors
            public BandPanelLayout(OutlookBarEx outlookBarEx)
            {
                this.m_outlookBarEx = outlookBarEx;
            }
            #endregion

            #region Public Methods
            /// <summary>
            /// Overides the current layout method of the BandPanel
            /// </summary>
            /// <remarks>
            /// This is a very volatile set of code and should be changed infregential
            /// </remarks>
            /// <param name="container">An object representing the container</param>
            /// <param name="layoutEventArgs">Passthrough event references</param>
            /// <returns>Weather the event needs to be passed to the parent control</returns>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                Control containerControl = container as Control;

                // DisplayRectangle includes the panel padding and the scroll offset, so locations
                // follow the scrolled view.
                Rectangle clientArea = containerControl.DisplayRectangle;
                // The width is the client width inside the padding: DisplayRectangle also grows with
                // the scrolled extent, and shortcuts sized to it would keep the panel scrolling sideways.
                clientArea.Width = containerControl.ClientSize.Width - containerControl.Padding.Horizontal;
                Point nextControlLocation = clientArea.Location;

                // Children are laid out in collection order, so the spacing label added first
                // stays at the top.
                foreach (Control control in containerControl.Controls)
                {
                    if (control.Visible)
                    {
                        Padding margin = control.Margin;
                        // Only the left and top margins are applied here; the bottom margin is
                        // added after the control's height.
                        nextControlLocation.Offset(margin.Left, control.Margin.Top);

                        // Offset that centres the control in the client area. For example, a
                        // 200-wide area, an 80-wide control and a left margin of 0 give 100 - 40 -
                        // 0 = 60.
                        int centerOffset = (clientArea.Width / 2) - (control.Width / 2) - control.Margin.Left;

                        // If the control is as wide as the area or wider, the offset is zero or
                        // negative, and the control is left-aligned at the margin instead of being
                        // pushed off the left edge.
                        if (centerOffset > 0)
                        {
                            control.Location = new Point(nextControlLocation.X + centerOffset, nextControlLocation.Y);
                        }
                        else
                        {
                            control.Location = nextControlLocation;
                        }

                        // Auto-sized controls are resized after placement, so the centring above
                        // uses the width from the previous pass.
                        if (control.AutoSize)
                        {
                            if (m_outlookBarEx.WrapShortcutLabel)
                            {
                                // Passing the client size lets the shortcut's label wrap within
                                // the panel width.
                                control.Size = control.GetPreferredSize(clientArea.Size);
                            }
                            else
                            {
                                // An empty proposed size asks for the unconstrained size, so the
                                // label stays on one line and may exceed the panel width.
                                control.Size = control.GetPreferredSize(Size.Empty);
                            }
                        }

                        // Each visible control starts a new row, which gives a single vertical
                        // column.
                        nextControlLocation.X = clientArea.X;
                        nextControlLocation.Y += (control.Height + control.Margin.Bottom);
                    }
                }
                // Returning false tells the container that its parent does not need a new layout.
                return false;
            }
            #endregion
        }
        #endregion
    }
}
