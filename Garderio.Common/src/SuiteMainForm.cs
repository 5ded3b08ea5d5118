using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Threading;
using ELBETO.RibbonApp;

namespace Garderio.Common
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Member 'm_shortcutToApplet' contains only Shortcut references")]
    public class SuiteMainForm : MainForm
    {
        #region Child Types
        /// <summary>
        /// Defines arguments for the <see cref="BeforeAppletSelectedEventHandler"/>.
        /// </summary>
        /// <seealso cref="BeforeAppletSelectedEventHandler"/>
        public class BeforeAppletSelectedEventArgs : CancelEventArgs
        {
            #region Member Variables

            private Applet m_applet;

            #endregion

            #region Constructors

            /// <summary>
            /// Creates a new <see cref="BeforeAppletSelectedEventArgs"/>.
            /// </summary>
            /// <param name="applet">The applet about to be selected.</param>
            public BeforeAppletSelectedEventArgs(Applet applet)
                : base(false)
            {
                // Cancel starts false. A handler that sets it true stops SelectApplet from opening
                // the applet.
                m_applet = applet;
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets the applet about to be selected.
            /// </summary>
            public Applet Applet
            {
                get
                {
                    return m_applet;
                }
            }

            #endregion
        }

        /// <summary>
        /// Defines arguments for the <see cref="BeginAppletLoadEventHandler"/>.
        /// </summary>
        /// <seealso cref="BeginAppletLoadEventHandler"/>
        public class BeginAppletLoadEventArgs : EventArgs
        {
            #region Member Variables

            private Applet m_applet;

            #endregion

            #region Constructors

            /// <summary>
            /// Creates a new <see cref="BeginAppletLoadEventArgs"/>.
            /// </summary>
            /// <param name="applet">The applet begining to load.</param>
            public BeginAppletLoadEventArgs(Applet applet)
            {
                m_applet = applet;
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets the applet that is begining to load.
            /// </summary>
            public Applet Applet
            {
                get
                {
                    return m_applet;
                }
            }

            #endregion
        }

        /// <summary>
        /// Defines arguments for the <see cref="AfterAppletSelectedEventHandler"/>.
        /// </summary>
        /// <seealso cref="AfterAppletSelectedEventHandler"/>
        public class AfterAppletSelectedEventArgs : EventArgs
        {
            #region Member Variables

            private Applet m_applet;

            #endregion

            #region Constructors

            /// <summary>
            /// Creates a new <see cref="AfterAppletSelectedEventArgs"/>.
            /// </summary>
            /// <param name="applet">The applet just selected.</param>
            public AfterAppletSelectedEventArgs(Applet applet)
            {
                m_applet = applet;
            }

            #endregion

            #region Properties

            /// <summary>
            /// Gets the applet that was just selected.
            /// </summary>
            public Applet Applet
            {
                get
                {
                    return m_applet;
                }
            }

            #endregion
        }

        /// <summary>
        /// The delegate for the the <see cref="LastAppletClosed"/> event.
        /// </summary>
        /// <param name="sender">
        /// The source of the <see cref="LastAppletClosed"/> event that invoked this event delegate.
        /// </param>
        /// <param name="e">The <see cref="System.EventArgs"/> that contain the event data.</param>
        /// <seealso cref="LastAppletClosed"/>
        /// <seealso cref="System.EventArgs"/>
        public delegate void LastAppletClosedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The delegate for the the <see cref="BeforeAppletSelected"/> event.
        /// </summary>
        /// <param name="sender">
        /// The source of the <see cref="BeforeAppletSelected"/> event that invoked this event delegate.
        /// </param>
        /// <param name="e">
        /// The <see cref="BeforeAppletSelectedEventArgs"/> that contain the event data.
        /// </param>
        /// <seealso cref="BeforeAppletSelected"/>
        /// <seealso cref="BeforeAppletSelectedEventArgs"/>
        public delegate void BeforeAppletSelectedEventHandler(object sender, BeforeAppletSelectedEventArgs e);

        /// <summary>
        /// The delegate for the the <see cref="BeginAppletLoad"/> event.
        /// </summary>
        /// <param name="sender">
        /// The source of the <see cref="BeginAppletLoad"/> event that invoked this event delegate.
        /// </param>
        /// <param name="e">
        /// The <see cref="BeginAppletLoadEventArgs"/> that contain the event data.
        /// </param>
        /// <seealso cref="BeginAppletLoad"/>
        /// <seealso cref="BeginAppletLoadEventArgs"/>
        public delegate void BeginAppletLoadEventHandler(object sender, BeginAppletLoadEventArgs e);

        /// <summary>
        /// The delegate for the the <see cref="AfterAppletSelected"/> event.
        /// </summary>
        /// <param name="sender">
        /// The source of the <see cref="AfterAppletSelected"/> event that invoked this event delegate.
        /// </param>
        /// <param name="e">
        /// The <see cref="AfterAppletSelectedEventArgs"/> that contain the event data.
        /// </param>
        /// <seealso cref="AfterAppletSelected"/>
        /// <seealso cref="AfterAppletSelectedEventArgs"/>
        public delegate void AfterAppletSelectedEventHandler(object sender, AfterAppletSelectedEventArgs e);

        #endregion

        #region Designer Declarations

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.StatusStrip _statusStrip1;
        private System.Windows.Forms.PictureBox _picBackground;
        private OutlookBarEx _outlookBarEx1;
        private System.Windows.Forms.Label _lblLoadingApplet;
        private System.ComponentModel.BackgroundWorker _bwrkLoadApplet;
        private System.Windows.Forms.PictureBox _picLoadingApplet;
        private System.Windows.Forms.TableLayoutPanel _panAppletCover;
        private System.Windows.Forms.Timer _tmrShowLoadAppletAnimation;
        private System.Windows.Forms.ToolStrip _tbrAppletNav;
        private System.Windows.Forms.ToolStripSplitButton _btnBack;
        private System.Windows.Forms.ToolStripSplitButton _btnForward;

        #endregion

        #region Member Variables

        /// <summary>
        /// Starts empty, so Applets, FindApplet and the bar rebuild work before any groups are
        /// assigned.
        /// </summary>
        private AppletGroup[] m_appletGroups = new AppletGroup[0];
        private IDictionary<Shortcut, Applet> m_shortcutToApplet = new Dictionary<Shortcut, Applet>(10);
        private BrowserNavigator<Applet> m_appletNav = new BrowserNavigator<Applet>();
        private bool m_statusBarVisible = true, m_navToolbarVisible = true;
        public readonly Dictionary<string, object> Globals = new Dictionary<string, object>();
        private static bool s_localized;
        private int m_appletsBarWidth = 160;

        #endregion

        #region Construction

        /// <summary>
        /// Construction order matters. SetUICulture runs first, so resources loaded in
        /// InitializeComponent follow any UI culture an override sets on the thread. Both virtual
        /// calls run from this base constructor, before the derived constructor body.
        /// </summary>
        protected SuiteMainForm()
        {
            #region Localize

            // Localize
            s_localized = SetUICulture();

            #endregion

            // Must come before GetAppletGroups, because the AppletGroups setter fills the bar
            // created here.
            InitializeComponent();

            // Load applet groups from the derived class
            AppletGroups = GetAppletGroups();

            #region Init Applet Nav

            // The back and forward buttons start disabled in the designer and change only when the
            // navigator raises PageChanged.
            m_appletNav.PageChanged += m_appletNav_PageChanged;

            #endregion

            // Resize controls
            ResizeControls();
        }
        
        private void SuiteMainForm_Load(object sender, EventArgs e)
        {
            // The sizing grip is shown only for a sizable border; the designer turns it off.
            _statusStrip1.SizingGrip = FormBorderStyle == FormBorderStyle.Sizable;
        }

        #endregion

        #region Applets

        /// <summary>
        /// When overridden in a derived class, specifies the applets
        /// to be hosted by the containing suite application.
        /// </summary>
        /// <returns>
        /// An array of <see cref="AppletGroup"/>, each of which contains one or more <see cref="Applet"/>
        /// object(s) to be hosted in the outlook bar.
        /// </returns>
        protected virtual AppletGroup[] GetAppletGroups()
        {
            // Do not throw an exception if in the designer
            if (Misc.DesignMode)
                return new AppletGroup[0];

            // Applets are required
            throw new MissingAppletListException();
        }

        /// <summary>
        /// Gets or sets the current array of applet groups.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public AppletGroup[] AppletGroups
        {
            get
            {
                return m_appletGroups;
            }
            private set
            {
                m_appletGroups = value;

                // Setting the groups always rebuilds the bar, so the setter can only run after
                // InitializeComponent has created it.
                AddAppletsToOutlookBar();
            }
        }

        /// <summary>
        /// Returns an enumeration of applets currently loaded.
        /// </summary>
        public IEnumerable<Applet> Applets
        {
            get
            {
                // Iteration is lazy and walks whichever group array is current when enumeration
                // starts.
                foreach (AppletGroup appletGroup in m_appletGroups)
                    foreach (Applet applet in appletGroup.Applets)
                        yield return applet;
            }
        }

        /// <summary>
        /// Finds an applet with the given name; otherwise, null.
        /// </summary>
        /// <param name="name">Name of applet to find.</param>
        public Applet FindApplet(string name)
        {
            foreach (Applet applet in Applets)
            {
                // The comparison is ordinal and case-sensitive. The first match in group order
                // wins, so a later applet with the same name is never returned.
                if (applet.Name == name)
                    return applet;
            }

            // Did not find applet
            return null;
        }

        /// <summary>
        /// Finds an applet with the given match condition; otherwise, null.
        /// </summary>
        public Applet FindApplet(Predicate<Applet> match)
        {
            foreach (Applet applet in Applets)
            {
                // match is called for each applet in group order until one returns true. With no
                // applets it is never called, and null is returned.
                if (match(applet))
                    return applet;
            }

            // Did not find applet
            return null;
        }

        /// <summary>
        /// Returns all currently opened applets.
        /// </summary>
        public Applet[] OpenedApplets
        {
            get
            {
                // Every MDI child must be an AppletForm. Any other child type makes this cast
                // throw InvalidCastException.
                Applet[] applets = new Applet[MdiChildren.Length];

                for (int i = 0; i < applets.Length; i++)
                    applets[i] = ((AppletForm)MdiChildren[i]).Applet;

                return applets;
            }
        }

        /// <summary>
        /// Returns the current/active applet.
        /// </summary>
        public Applet CurrentApplet
        {
            get
            {
                // Returns null when no MDI child is active, including when none is open.
                if (ActiveMdiChild == null)
                    return null;

                return ((AppletForm)ActiveMdiChild).Applet;
            }
        }

        /// <summary>
        /// Rebuilds the bar from scratch, with one band per group in array order and one shortcut
        /// per applet. The bar and the shortcut map are both cleared first, so shortcuts from an
        /// earlier group list never resolve. An empty group array leaves the bar empty.
        /// </summary>
        private void AddAppletsToOutlookBar()
        {
            // Clear outlook bar
            _outlookBarEx1.Clear();

            // Clear shortcut to applet mapping
            m_shortcutToApplet.Clear();

            foreach (AppletGroup appletGroup in m_appletGroups)
            {
                // Add band for applet group
                Band band = _outlookBarEx1.AddBand(appletGroup.Name);

                foreach (Applet applet in appletGroup.Applets)
                {
                    // Add shortcut for applet
                    Shortcut shortcut = band.AddShortcut(applet.Name, applet.Icon, new EventHandler(Applet_Click));

                    // Cache shortcut so users can easily find it later
                    m_shortcutToApplet.Add(shortcut, applet);
                }
            }
        }

        private void Applet_Click(object sender, EventArgs e)
        {
            // The sender must be a Shortcut added by AddAppletsToOutlookBar. Any other sender
            // fails the cast or the lookup.
            Applet applet = m_shortcutToApplet[(Shortcut)sender]; // Mapping shortcut to applet

            SelectApplet(applet);
        }

        /// <summary>
        /// Selects an applet and navigates to it (i.e., adds it in sequence to the back button list).
        /// </summary>
        /// <param name="applet">Applet to select.</param>
        public void SelectApplet(Applet applet)
        {
            SelectApplet(applet, EventArgs.Empty);
        }

        /// <summary>
        /// Selects an applet and navigates to it (i.e., adds it in sequence to the back button list).
        /// </summary>
        /// <param name="applet">Applet to select.</param>
        /// <param name="e">Arguments, if any, to pass into applet.</param>
        public void SelectApplet(Applet applet, EventArgs e)
        {
            // Make sure select has not been cancelled
            BeforeAppletSelectedEventArgs args = new BeforeAppletSelectedEventArgs(applet);
            // Only this public path raises BeforeAppletSelected. Back, forward, drop-down and
            // SelectAppletInternal calls skip it and cannot be cancelled.
            OnBeforeAppletSelected(args);

            // Select applet if not cancelled
            if (!args.Cancel)
                SelectAppletInternal(m_appletNav.Navigate(applet), e);
        }

        /// <summary>
        /// Goes directly to the applet without navigating (i.e., adding the navigation list).
        /// </summary>
        /// <param name="applet">Applet to select.</param>
        protected void SelectAppletInternal(Applet applet)
        {
            SelectAppletInternal(applet, EventArgs.Empty);
        }

        /// <summary>
        /// Goes directly to the applet without navigating (i.e., adding the navigation list).
        /// </summary>
        /// <param name="applet">Applet to select.</param>
        /// <param name="e">Arguments, if any, to pass into applet.</param>
        protected void SelectAppletInternal(Applet applet, EventArgs e)
        {
            #region Select Applet

            // Make sure another background operation isn't already running
            if (_bwrkLoadApplet.IsBusy)
                return;

            // Load applet in same thread if not yet loaded
            if (!applet.Loaded)
            {
                // Notify of begin applet load
                OnBeginAppletLoad(new BeginAppletLoadEventArgs(applet));

                // Display wait cursor
                UseWaitCursor = true;

                // Show applet cover while the applet loads
                ShowAppletCover();
            }
            else
            {
                // No need to create new applet instance, just go to page
                if (ReferenceEquals(applet, CurrentApplet))
                    return;
            }

            // Open applet
            OpenApplet(applet.StartupForm, e);

            #endregion
        }

        /// <summary>
        /// A form that is already open is only activated. Otherwise the form becomes an MDI child
        /// sized to the applet region, is shown, and the cover is hidden. AfterAppletSelected is
        /// raised and the cursor restored before the form receives e.
        /// </summary>
        private void OpenApplet(AppletForm form, EventArgs e)
        {
            // Show or activate applet
            if (form.Opened)
            {
                form.Activate();
            }
            else
            {
                form.MdiParent = this;
                form.Location = AppletRegion.Location;
                form.Size = AppletRegion.Size;
                form.Show();

                // Hide applet cover
                HideAppletCover();
            }

            // Notify applet load complete
            OnAfterAppletSelected(new AfterAppletSelectedEventArgs(form.Applet));

            // Restores default cursor
            UseWaitCursor = false;

            // Applet notification after selection
            form.SelectAppletInternal(e);
        }

        private void _bwrkLoadApplet_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void _bwrkLoadApplet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Covers the applet region while an applet loads and hides the background picture.
        /// CloseApplet shows the picture again when the last applet closes.
        /// </summary>
        private void ShowAppletCover()
        {
            // The cover uses the same 2 px offset as ResizeControls, over the area where the
            // applet form will appear.
            _panAppletCover.Location = new Point(AppletRegion.X + 2, AppletRegion.Y + 2);
            _panAppletCover.Size = AppletRegion.Size;
            _panAppletCover.Show();

            // Hide applet load animation for a bit in case loading time is short...
            _lblLoadingApplet.Visible = _picLoadingApplet.Visible = false;
            // The label and animation stay hidden until the first tick, 250 ms after start, so a
            // quick load only shows the blank cover.
            _tmrShowLoadAppletAnimation.Start();

            // Hide application background
            if (_picBackground.Visible)
                _picBackground.Hide();
        }

        private void HideAppletCover()
        {
            _panAppletCover.Hide();
        }

        private void _tmrShowLoadAppletAnimation_Tick(object sender, EventArgs e)
        {
            // Display applet load animation if still processing...
            _lblLoadingApplet.Visible = _picLoadingApplet.Visible = true;
            // Stopping here makes the timer fire once per ShowAppletCover call.
            _tmrShowLoadAppletAnimation.Stop();
        }

        /// <summary>
        /// Closes all applets.
        /// </summary>
        protected void CloseAllApplets()
        {
            // OpenedApplets builds a new array, so closing forms inside this loop does not change
            // what is being enumerated.
            foreach (Applet applet in OpenedApplets)
                CloseApplet(applet);
        }

        /// <summary>
        /// Closes one applet, and if it the last to close, fires
        /// the the <see cref="LastAppletClosed"/> event.
        /// </summary>
        protected void CloseApplet(Applet applet)
        {
            // Layout stays suspended while the form closes and the background picture returns,
            // then runs once.
            SuspendLayout();

            // Close the applet form
            applet.StartupForm.Close();

            // Did last applet close?
            if (OpenedApplets.Length == 0)
            {
                // Show background image
                _picBackground.Show();

                // Fire last applet closed event
                OnLastAppletClosed(EventArgs.Empty);
            }

            ResumeLayout();
        }

        #endregion

        #region Properties

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [Category("Appearance"), Description("Determines whether the applet navigation toolbar is visible or hidden."), DefaultValue(true)]
        public bool NavigationToolbarVisible
        {
            get
            {
                return m_navToolbarVisible;
            }
            // The toolbar flag changes the bar's top and height, so layout is recomputed after
            // every change.
            set
            {
                _tbrAppletNav.Visible = m_navToolbarVisible = value;
                ResizeControls();
            }
        }

        #endregion

        #region Navigation

        private void _btnBack_ButtonClick(object sender, EventArgs e)
        {
            SelectAppletInternal(m_appletNav.Back());
        }

        private void _btnForward_ButtonClick(object sender, EventArgs e)
        {
            SelectAppletInternal(m_appletNav.Forward());
        }

        /// <summary>
        /// Button state and drop-downs are refreshed together, so an enabled button always has a
        /// drop-down that matches its history.
        /// </summary>
        private void m_appletNav_PageChanged(object sender, PageChangedEventArgs<Applet> e)
        {
            _btnBack.Enabled = m_appletNav.BackEnabled;
            _btnForward.Enabled = m_appletNav.ForwardEnabled;

            PopulateBackForwardDropDowns();
        }

        private void PopulateBackForwardDropDowns()
        {
            // Both drop-downs are rebuilt from the navigator on every page change. That keeps the
            // item indexes used by the click handlers in step with the current history.
            _btnBack.DropDown = CreateBackForwardDropDown(m_appletNav.BackPages, delegate(object sender, EventArgs e)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                // Items are listed in BackPages order, so the last item is one page back. With 3
                // items, index 0 goes back 3 - 0 = 3 pages and index 2 goes back 3 - 2 = 1 page.
                int pageCount = _btnBack.DropDown.Items.Count - _btnBack.DropDown.Items.IndexOf(item);

                SelectAppletInternal(m_appletNav.Back(pageCount));
            });

            _btnForward.DropDown = CreateBackForwardDropDown(m_appletNav.ForwardPages, delegate(object sender, EventArgs e)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                // Forward items run nearest first. Index 0 moves forward 1 page and index 2 moves
                // forward 3 pages.
                int pageCount = _btnForward.DropDown.Items.IndexOf(item) + 1;

                SelectAppletInternal(m_appletNav.Forward(pageCount));
            });
        }

        /// <summary>
        /// Creates one menu item per page, labelled with the applet name. All items share
        /// itemHandler, which finds its page from the item's index.
        /// </summary>
        private ToolStripDropDown CreateBackForwardDropDown(IEnumerable<Applet> pages, EventHandler itemHandler)
        {
            ToolStripDropDown dropDown = new ToolStripDropDown();

            foreach (Applet page in pages)
            {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = page.Name;
                item.Click += itemHandler;

                dropDown.Items.Add(item);
            }

            return dropDown;
        }

        #endregion

        #region Misc

        /// <summary>
        /// Gets dimensions for the visible applet region for a starting applet form.
        /// </summary>
        /// <remarks>Can be used to size and orient the position of an applet form.</remarks>
        private Rectangle AppletRegion
        {
            get
            {
                // The region starts one pixel inside the right edge of the applets bar and leaves
                // margins of 3 px in width and 4 px in height. With a 595x341 client, a 150 px bar
                // and a visible 22 px status strip, it is (149, 0, 442, 315).
                Rectangle rect = new Rectangle(new Point(_outlookBarEx1.Width - 1, 0), 
                    new Size(ClientSize.Width - _outlookBarEx1.Width - 3, 
                    ClientSize.Height - (m_statusBarVisible ? _statusStrip1.Height : 0) - 4));

                // A client area smaller than the bar plus margins would give a negative size.
                // Clamping keeps the size handed to applet forms at zero or more.
                if (rect.Width < 0)
                    rect.Width = 0;

                if (rect.Height < 0)
                    rect.Height = 0;

                return rect;
            }
        }

        private void SuiteMainForm_Resize(object sender, EventArgs e)
        {
            ResizeControls();
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private void ResizeControls()
        {
            // Exit if MainForm has just been minimized
            if (WindowState != FormWindowState.Minimized)
            {
                // Update outlook bar height
                _outlookBarEx1.Height = AppletRegion.Height - (m_navToolbarVisible ? _tbrAppletNav.Height - 2 : 0);

                // Set outlook bar top and nav toolbar position
                _outlookBarEx1.Top = m_navToolbarVisible ? _tbrAppletNav.Height : 2;
                _tbrAppletNav.Top = m_navToolbarVisible ? 0 : 2;

                // Update position of applet image
                Rectangle appletRect = AppletRegion;
                // The background picture and the cover sit 2 px right and down from the region.
                // ShowAppletCover uses the same offset, so the two stay aligned.
                appletRect.Offset(2, 2);
                _picBackground.Bounds = appletRect;
                _panAppletCover.Bounds = appletRect;

                // Update form size and region
                foreach (Applet applet in OpenedApplets)
                {
                    // Every relayout moves and sizes each open applet form to the region, so
                    // applet forms always fill it.
                    applet.StartupForm.Location = AppletRegion.Location;
                    applet.StartupForm.Size = AppletRegion.Size;
                }
            }
        }

        /// <summary>
        /// Once the form is closed, resizes no longer lay out controls or applet forms.
        /// </summary>
        private void SuiteMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Suspend form resizing
            Resize -= SuiteMainForm_Resize;
        }


        #endregion

        #region Events

        /// <summary>
        /// Occurs when all applets have been closed.
        /// </summary>
        [Category("Applets"), Description("Occurs when all applets have been closed.")]
        public event LastAppletClosedEventHandler LastAppletClosed;

        /// <summary>
        /// Raises the <see cref="LastAppletClosed"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> that contain the event data.</param>
        protected virtual void OnLastAppletClosed(EventArgs e)
        {
            if (LastAppletClosed != null)
                LastAppletClosed(this, e);
        }

        /// <summary>
        /// Occurs before an applet is selected.
        /// </summary>
        [Category("Applets"), Description("Occurs before an applet is selected.")]
        public event BeforeAppletSelectedEventHandler BeforeAppletSelected;

        /// <summary>
        /// Raises the <see cref="BeforeAppletSelected"/> event.
        /// </summary>
        /// <param name="e">The <see cref="BeforeAppletSelectedEventArgs"/> that contains the event data.</param>
        protected virtual void OnBeforeAppletSelected(BeforeAppletSelectedEventArgs e)
        {
            // Handlers run in turn on the same args object, so a later handler can reset a Cancel
            // set by an earlier one.
            if (BeforeAppletSelected != null)
                BeforeAppletSelected(this, e);
        }

        /// <summary>
        /// Occurs just before a selected applet begins loading.
        /// </summary>
        [Category("Applets"), Description("Occurs just before a selected applet begins loading.")]
        public event BeginAppletLoadEventHandler BeginAppletLoad;

        /// <summary>
        /// Raises the <see cref="BeginAppletLoad"/> event.
        /// </summary>
        /// <param name="e">The <see cref="BeginAppletLoadEventArgs"/> that contains the event data.</param>
        protected virtual void OnBeginAppletLoad(BeginAppletLoadEventArgs e)
        {
            if (BeginAppletLoad != null)
                BeginAppletLoad(this, e);
        }

        /// <summary>
        /// Occurs after an applet has been selected.
        /// </summary>
        [Category("Applets"), Description("Occurs after an applet has been selected.")]
        public event AfterAppletSelectedEventHandler AfterAppletSelected;

        /// <summary>
        /// Raises the <see cref="AfterAppletSelected"/> event.
        /// </summary>
        /// <param name="e">The <see cref="AfterAppletSelectedEventArgs"/> that contains the event data.</param>
        protected virtual void OnAfterAppletSelected(AfterAppletSelectedEventArgs e)
        {
            if (AfterAppletSelected != null)
                AfterAppletSelected(this, e);
        }

        #endregion

        #region Visual

        /// <summary>
        /// Hidden from the property grid. AppletRegionBackColor takes the BackColor display name
        /// and colors the background picture instead.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the background color for the visible applet region.
        /// </summary>
        /// <seealso cref="BackgroundImage"/>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [Description("The background color of the component."), DisplayName("BackColor"), Category("Appearance")]
        public Color AppletRegionBackColor
        {
            get
            {
                return _picBackground.BackColor;
            }
            set
            {
                _picBackground.BackColor = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid. AppletRegionBackgroundImage takes this display name and
        /// sets the image on the background picture.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Gets or sets the background image displayed inside the visible applet region.
        /// </summary>
        [Description("The background image used for the control."), DisplayName("BackgroundImage"), Category("Appearance")]
        public Image AppletRegionBackgroundImage
        {
            get
            {
                return _picBackground.BackgroundImage;
            }
            set
            {
                _picBackground.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid. AppletRegionBackgroundImageLayout takes this display name
        /// and sets the layout on the background picture.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Gets or sets the image layout used for the visible applet region's background image.
        /// </summary>
        [Category("Appearance"), Description("The background image layout used for the component."), DisplayName("BackgroundImageLayout")]
        public ImageLayout AppletRegionBackgroundImageLayout
        {
            get
            {
                return _picBackground.BackgroundImageLayout;
            }
            set
            {
                _picBackground.BackgroundImageLayout = value;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly"), SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [Category("Appearance"), Description("Determines whether the status bar is visible or hidden."), DefaultValue(true)]
        public bool StatusBarVisible
        {
            get
            {
                return m_statusBarVisible;
            }
            // AppletRegion subtracts the status strip height only while this flag is true, so
            // layout is recomputed after every change.
            set
            {
                _statusStrip1.Visible = m_statusBarVisible = value;
                ResizeControls();
            }
        }

        #endregion

        #region Localization

        /// <summary>
        /// Returns true if base garderio classes have been localized;
        /// otherwise false.
        /// </summary>
        public static bool Localized
        {
            get
            {
                // Static, so it holds the SetUICulture result of the most recently constructed
                // main form.
                return s_localized;
            }
        }

        /// <summary>
        /// When overridden in a derived class, sets the current culture to be used
        /// for applets in this user interface (UI).
        /// </summary>
        /// <returns>True if sucessful; otherwise false.</returns>
        /// <remarks>Return value is not used, just informational</remarks>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        protected virtual bool SetUICulture()
        {
            // The base class returns false, so Localized stays false unless an override returns
            // true.
            return false;
        }

        #endregion

        #region Locals

        /// <summary>
        /// Gets or sets the width of the outlook applets bar.
        /// </summary>
        [Category("Appearance"), Description("The width of the applets bar."), DefaultValue(160)]
        public int AppletsBarWidth
        {
            get
            {
                return m_appletsBarWidth;
            }
            set
            {
                // The width must be at least the bar's MinimumSize width, which is 50 in the
                // designer. A smaller value throws, and nothing is changed.
                if (value < _outlookBarEx1.MinimumSize.Width)
                    throw new ArgumentException("The width of the applets bar cannot be less than " + _outlookBarEx1.MinimumSize.Width);

                // The toolbar gets the same width as the bar, so the navigation buttons span the
                // bar below them.
                _outlookBarEx1.Width = _tbrAppletNav.Width = m_appletsBarWidth = value;
                ResizeControls();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuiteMainForm));
            this._statusStrip1 = new System.Windows.Forms.StatusStrip();
            this._picBackground = new System.Windows.Forms.PictureBox();
            this._lblLoadingApplet = new System.Windows.Forms.Label();
            this._bwrkLoadApplet = new System.ComponentModel.BackgroundWorker();
            this._picLoadingApplet = new System.Windows.Forms.PictureBox();
            this._panAppletCover = new System.Windows.Forms.TableLayoutPanel();
            this._tmrShowLoadAppletAnimation = new System.Windows.Forms.Timer(this.components);
            this._outlookBarEx1 = new OutlookBarEx();
            this._tbrAppletNav = new System.Windows.Forms.ToolStrip();
            this._btnBack = new System.Windows.Forms.ToolStripSplitButton();
            this._btnForward = new System.Windows.Forms.ToolStripSplitButton();
            ((System.ComponentModel.ISupportInitialize)(this._picBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._picLoadingApplet)).BeginInit();
            this._panAppletCover.SuspendLayout();
            this._tbrAppletNav.SuspendLayout();
            this.SuspendLayout();
            // 
            // _statusStrip1
            // 
            this._statusStrip1.Location = new System.Drawing.Point(0, 319);
            this._statusStrip1.Name = "_statusStrip1";
            this._statusStrip1.Size = new System.Drawing.Size(595, 22);
            this._statusStrip1.SizingGrip = false;
            this._statusStrip1.TabIndex = 2;
            this._statusStrip1.Text = "statusStrip1";
            // 
            // _picBackground
            // 
            this._picBackground.BackColor = System.Drawing.SystemColors.Control;
            this._picBackground.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._picBackground.Location = new System.Drawing.Point(168, 115);
            this._picBackground.Name = "_picBackground";
            this._picBackground.Size = new System.Drawing.Size(153, 86);
            this._picBackground.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._picBackground.TabIndex = 8;
            this._picBackground.TabStop = false;
            // 
            // _lblLoadingApplet
            // 
            this._lblLoadingApplet.AutoSize = true;
            this._lblLoadingApplet.Location = new System.Drawing.Point(25, 35);
            this._lblLoadingApplet.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this._lblLoadingApplet.Name = "_lblLoadingApplet";
            this._lblLoadingApplet.Size = new System.Drawing.Size(77, 13);
            this._lblLoadingApplet.TabIndex = 0;
            this._lblLoadingApplet.Text = "Loading applet";
            this._lblLoadingApplet.Visible = false;
            // 
            // _bwrkLoadApplet
            // 
            this._bwrkLoadApplet.DoWork += new System.ComponentModel.DoWorkEventHandler(this._bwrkLoadApplet_DoWork);
            this._bwrkLoadApplet.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._bwrkLoadApplet_RunWorkerCompleted);
            // 
            // _picLoadingApplet
            // 
            this._picLoadingApplet.Image = ((System.Drawing.Image)(resources.GetObject("_picLoadingApplet.Image")));
            this._picLoadingApplet.Location = new System.Drawing.Point(107, 35);
            this._picLoadingApplet.Margin = new System.Windows.Forms.Padding(0);
            this._picLoadingApplet.Name = "_picLoadingApplet";
            this._picLoadingApplet.Size = new System.Drawing.Size(45, 11);
            this._picLoadingApplet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._picLoadingApplet.TabIndex = 1;
            this._picLoadingApplet.TabStop = false;
            this._picLoadingApplet.Visible = false;
            // 
            // _panAppletCover
            // 
            this._panAppletCover.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._panAppletCover.ColumnCount = 4;
            this._panAppletCover.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._panAppletCover.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._panAppletCover.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._panAppletCover.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._panAppletCover.Controls.Add(this._picLoadingApplet, 2, 1);
            this._panAppletCover.Controls.Add(this._lblLoadingApplet, 1, 1);
            this._panAppletCover.Location = new System.Drawing.Point(356, 163);
            this._panAppletCover.Name = "_panAppletCover";
            this._panAppletCover.RowCount = 3;
            this._panAppletCover.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._panAppletCover.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._panAppletCover.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._panAppletCover.Size = new System.Drawing.Size(178, 84);
            this._panAppletCover.TabIndex = 2;
            this._panAppletCover.Visible = false;
            // 
            // _tmrShowLoadAppletAnimation
            // 
            this._tmrShowLoadAppletAnimation.Interval = 250;
            this._tmrShowLoadAppletAnimation.Tick += new System.EventHandler(this._tmrShowLoadAppletAnimation_Tick);
            // 
            // _outlookBarEx1
            // 
            this._outlookBarEx1.BackColor = System.Drawing.SystemColors.Window;
            this._outlookBarEx1.Location = new System.Drawing.Point(0, 25);
            this._outlookBarEx1.Margin = new System.Windows.Forms.Padding(0);
            this._outlookBarEx1.MinimumSize = new System.Drawing.Size(50, 0);
            this._outlookBarEx1.Name = "_outlookBarEx1";
            this._outlookBarEx1.Size = new System.Drawing.Size(150, 294);
            this._outlookBarEx1.TabIndex = 6;
            this._outlookBarEx1.WrapShortcutLabel = true;
            // 
            // _tbrAppletNav
            // 
            this._tbrAppletNav.AutoSize = false;
            this._tbrAppletNav.BackColor = System.Drawing.SystemColors.Control;
            this._tbrAppletNav.CanOverflow = false;
            this._tbrAppletNav.Dock = System.Windows.Forms.DockStyle.None;
            this._tbrAppletNav.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._btnBack,
            this._btnForward});
            this._tbrAppletNav.Location = new System.Drawing.Point(0, 0);
            this._tbrAppletNav.Name = "_tbrAppletNav";
            this._tbrAppletNav.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._tbrAppletNav.Size = new System.Drawing.Size(150, 25);
            this._tbrAppletNav.TabIndex = 10;
            // 
            // _btnBack
            // 
            this._btnBack.AutoSize = false;
            this._btnBack.AutoToolTip = false;
            this._btnBack.Enabled = false;
            this._btnBack.Image = ((System.Drawing.Image)(resources.GetObject("_btnBack.Image")));
            this._btnBack.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnBack.Name = "_btnBack";
            this._btnBack.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this._btnBack.Size = new System.Drawing.Size(71, 22);
            this._btnBack.Text = "Back";
            this._btnBack.ButtonClick += new System.EventHandler(this._btnBack_ButtonClick);
            // 
            // _btnForward
            // 
            this._btnForward.AutoSize = false;
            this._btnForward.AutoToolTip = false;
            this._btnForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnForward.Enabled = false;
            this._btnForward.Image = ((System.Drawing.Image)(resources.GetObject("_btnForward.Image")));
            this._btnForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._btnForward.Name = "_btnForward";
            this._btnForward.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this._btnForward.Size = new System.Drawing.Size(42, 22);
            this._btnForward.ButtonClick += new System.EventHandler(this._btnForward_ButtonClick);
            // 
            // SuiteMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 341);
            this.Controls.Add(this._picBackground);
            this.Controls.Add(this._panAppletCover);
            this.Controls.Add(this._outlookBarEx1);
            this.Controls.Add(this._tbrAppletNav);
            this.Controls.Add(this._statusStrip1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IsMdiContainer = true;
            this.Name = "SuiteMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Garderio Application";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SuiteMainForm_FormClosed);
            this.Resize += new System.EventHandler(this.SuiteMainForm_Resize);
            this.Load += new System.EventHandler(this.SuiteMainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._picBackground)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._picLoadingApplet)).EndInit();
            this._panAppletCover.ResumeLayout(false);
            this._panAppletCover.PerformLayout();
            this._tbrAppletNav.ResumeLayout(false);
            this._tbrAppletNav.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Child Types

        private class BackgroundSelectAppletArgument
        {
            public Applet Applet;
            public EventArgs Arguments;

            public BackgroundSelectAppletArgument(Applet applet, EventArgs arguments)
            {
                Applet = applet;
                Arguments = arguments;
            }
        }

        private class BackgroundSelectAppletResult
        {
            public AppletForm AppletForm;
            public EventArgs Arguments;

            public BackgroundSelectAppletResult(AppletForm appletForm, EventArgs arguments)
            {
                AppletForm = appletForm;
                Arguments = arguments;
            }
        }

        #endregion
    }
}
