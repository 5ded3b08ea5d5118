using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Skins;
using System.Collections;
using DevExpress.XtraBars.Ribbon.Handler;

namespace ELBETO.RibbonApp
{
	/// <summary>
	/// The <c>SuiteRibbonForm</c> class represents a normal winform extended by the ribbon control
	/// system available from <a href="http://www.devexpress.com">DevExpress</a>.  In addition to the
	/// ribbon UI object's of <c>MainForm</c> the <c>SuiteRibbonForm</c> allows the containment of
	/// \"applets\" which are self-contained programs that run within the same process as the base
	/// <c>SuiteRibbonForm</c>.  The <c>SuiteRibbonForm</c> is meant to provide a type of exchange for
	/// programs that are potentially related in some way.  An example of this follows:<br><br>
	/// <div style="width:300px;margin:10px;padding:10px;background-color:#ffffd0;border:1px solid #404040;color:#202020;font-size:12px;font-family:Trebuchet MS"><c>SuiteRibbonForm</c>
	/// acts as a front-end for three separate programs; each is an applet as they just function as part
	/// of the package manged by the <c>SuiteRibbonForm</c>.  The first applet is a weather prediction
	/// program called \"Weather Forecast\", the second applet is a personal calendar system, the final
	/// applet is a RTF editor called \"Letter Writer\".  In the Weather Forecast applet, a user is
	/// able to select a day's forecast from a visual interface.  As the forecast is being examined the
	/// user decides he wants to print a note to his friend in Sweden reminding him of their planed
	/// vacation in the upcoming week.  The user switches to the calendar applet to remember to call
	/// his friend later and then writes the note to his friend in the Letter Writer applet easily
	/// accessing the weather forecast data so that the user knows whether his friend should expect
	/// snow or rain during their vacation.
	/// </div>
	/// <br/>
	/// The <c>SuiteRibbonForm</c> forces a base application look and feel on applets while allowing
	/// full customization of certain features indirectly available by the ribbon control such as
	/// the status bar.  The ribbon system is given full and unobstructed control over window
	/// (applet) management; applets are initialized as minimal UserControls allowing great
	/// flexibility in the design of an attractive and easy to use interface.
	/// </summary>
	public partial class SuiteRibbonForm : BaseRibbonForm
	{
        private RibbonPage homePage;
        protected DefaultApplicationMenuBottomPanel m_applicationMenuBottomPanel;
        private IDictionary<string, IRibbonApplet> m_shortcutToApplet = new Dictionary<string, IRibbonApplet>(10);

        protected SuiteRibbonForm()
        {
			// SetUICulture is virtual and runs before InitializeComponent, so the culture is in
			// place before resources are applied. An override runs before the derived class's
			// constructor body, so it must not depend on that class's fields.
			s_localized = SetUICulture();
            InitializeComponent();

            m_applicationMenuBottomPanel = new DefaultApplicationMenuBottomPanel();
            this.m_applicationMenuBottomPanel.ExitButton.Click += new EventHandler(ExitButton_Click);
            this.m_applicationMenuBottomPanel.OptionsButton.Click += new EventHandler(OptionsButton_Click);
            this.applicationMenu1.BottomPaneControlContainer = this.m_applicationMenuBottomPanel.TheControlContainer;
        }

		private void SuiteMainForm_Load(object sender, EventArgs e)
		{
            // Setting AppletGroups assigns AppletParentForm to every applet, so each applet can
            // reach this form by the time AppletLoad is called below.
            AppletGroups = SuiteGetAppletGroups();
			this.m_applicationMenuBottomPanel.OptionsButton.Text = Properties.Resources.ApplicationMenuOptionsButtonText;
			this.m_applicationMenuBottomPanel.ExitButton.Text = Properties.Resources.ApplicationMenuExitButtonText;

			this.navDockPanel.Text = ELBETO.RibbonApp.Properties.Resources.Navigation;
			
			// ShowDefaultRibbon is read only here, so it must be set before Load to take effect.
			if (!m_ShowDefaultRibbon)
			{
                homePage = new RibbonPage(Properties.Resources.HomePageCategory);
                ribbon.Pages.Add(homePage);
			}

			foreach (RibbonAppletGroup g in AppletGroups)
			{
				foreach (IRibbonApplet a in g.Applets)
				{
					a.AppletLoad();
				}
			}

			AddAppletsToOutlookBar();
		}

        /// <summary>
        /// This method returns a list of ribbon applets available in the suite.  It's meant to be
        /// overridden by the base suite class.
        /// </summary>
        /// <returns>A new array of ribbon applet groups</returns>
        protected virtual RibbonAppletGroup[] SuiteGetAppletGroups()
        {
            // Outside design mode a derived suite must override this method; the base version
            // throws.
            if (Misc.DesignMode) return new RibbonAppletGroup[]{};
            throw new MissingAppletListException();
        }

        #region Property AppletGroups
        private RibbonAppletGroup[] m_appletGroups = new RibbonAppletGroup[]{};
        /// <summary>
        /// Gets or sets the list of ribbon applet groups in the suite.  When setting control
        /// references to this form are set in each applet.  This does not actually initialize
        /// each applet's control.
        /// </summary>
        /// <value>An array of ribbon applets to be managed by the suite framework</value>
        public RibbonAppletGroup[] AppletGroups
        {
            get { return m_appletGroups; }
            protected set
            {
                m_appletGroups = value;
                this.SetAppletParentFormReference();
            }
        }
        #endregion

        /// <summary>Retrieves an enumerable list of all the applets in the suite.</summary>
        /// <value>An enumerable list, the IEnumerable interface, of <see cref="IRibbonApplet"/>
        /// objects contained in the AppletGroups</value>
        public IEnumerable<IRibbonApplet> Applets
        {
            // The iterator reads m_appletGroups each time it is enumerated, so it always reflects
            // the latest AppletGroups assignment.
            get
            {
                foreach (RibbonAppletGroup RAG in m_appletGroups)
                    foreach (IRibbonApplet app in RAG.Applets)
                        yield return app;
            }
        }

        #region Property OpenApplets
        private List<IRibbonApplet> m_openedApplets = new List<IRibbonApplet>();
        /// <summary>
        /// Gets or sets a list of all the applets which are currently open.
        /// </summary>
        /// <value>A list of references to the open applets</value>
        public List<IRibbonApplet> OpenedApplets
        {
            get { return m_openedApplets; }
            set { m_openedApplets = value; }
        }
        #endregion

        /// <summary>
        /// Attempts to find an applet by it's short name.
        /// </summary>
        /// <param name="name">The short name used to identify the applet</param>
        /// <returns>Null if not found; otherwise the first applet that matched</returns>
        public IRibbonApplet FindApplet(string name)
        {
            // The comparison is ordinal and case-sensitive, and the first match in group order is
            // returned.
            foreach (var app in Applets)
                if (app.AppletName == name)
                    return app;
            return null;
        }

        /// <summary>
        /// Attempts to locate an applet by evaluating each applet using a lambda function
        /// </summary>
        /// <param name="match">The lambda function</param>
        public IRibbonApplet FindApplet(Predicate<IRibbonApplet> match)
        {
            foreach (var app in Applets)
                if (match(app))
                    return app;
            return null;
        }

        #region Property CurrentApplet
        private IRibbonApplet m_currentApplet = null;
		/// <summary>
        /// Gets or sets the currently selected applet.
        /// </summary>
        /// <value>The currently selected ribbon applet</value>
		public IRibbonApplet CurrentApplet
		{
			// Setting this directly does not merge the ribbon or status bar and sends no
			// notifications. SelectApplet does all of that.
			get { return m_currentApplet; }
			set { m_currentApplet = value; }
		}
        #endregion

        /// <summary>
        /// This function determines the availability based on the applet in question.  It's generally
        /// overridden by the derived type.  By default always available.
        /// </summary>
        /// <param name="applet">The applet which needs availability information</param>
        /// <param name="tooltipMessage">A detailed hint message for unavailability</param>
        /// <returns>The availability of the applet</returns>
        protected virtual AppletAvailability GetAppletAvailability(IRibbonApplet applet, out string tooltipMessage)
        {
            tooltipMessage = string.Empty;
            return AppletAvailability.Available;
        }

		protected void UpdateAppletAvailabilityInNavBar()
		{
			foreach(NavBarGroup navBarGroup in this.NavBar.Groups)
			{
				foreach (NavBarItemLink itemLink in navBarGroup.ItemLinks)
				{
					// Captions are the applet names registered in AddAppletsToOutlookBar. The
					// dictionary indexer throws KeyNotFoundException for a caption that was never
					// registered.
					IRibbonApplet applet = this.m_shortcutToApplet[itemLink.Caption];
					if (applet != null)
					{
						string message;
						AppletAvailability availability = GetAppletAvailability(applet, out message);
						itemLink.Item.Enabled = (availability == AppletAvailability.Available);
						itemLink.Item.Hint = message;
					}
				}
			}
		}

		protected NavBarControl NavBar
		{
			get { return this.navBarControl1; }
		}
		#region Property UseLargeIcons
		private bool m_useLargeIcons = false;
		/// <summary>
		/// Gets or sets a true or false value for the display size of the navigation bar
		/// </summary>
		[Browsable(true),
		 Category("Navigation")]
		public bool UseLargeNavBarIcons
		{
			get { return m_useLargeIcons; }
			set { m_useLargeIcons = value; }
		}
		#endregion

		#region Property SuiteApplicationName
		string m_suiteApplicationName = string.Empty;
		protected string SuiteApplicationName
		{
			get { return m_suiteApplicationName; }
			set
			{
				m_suiteApplicationName = value;
				// The exit button text is rebuilt from the resource prefix and the name. With an
				// empty name the text ends in a trailing space.
				this.m_applicationMenuBottomPanel.ExitButton.Text = string.Format("{0} {1}", Properties.Resources.SuiteExitButtonPrefix, m_suiteApplicationName);
			}
		}
		#endregion

		private void SetAppletParentFormReference()
		{
			foreach (RibbonAppletGroup g in this.m_appletGroups)
			{
				foreach (IRibbonApplet applet in g.Applets)
				{
					applet.AppletParentForm = this;
				}
			}
		}

		private void AddAppletsToOutlookBar()
		{
			// Groups and the name map are both cleared, so calling this again rebuilds the bar
			// without adding duplicates.
			this.NavBar.Groups.Clear();

			this.m_shortcutToApplet.Clear();
			foreach (RibbonAppletGroup g in this.m_appletGroups)
			{
				NavBarGroup outlookGroup = this.NavBar.Groups.Add(new NavBarGroup(g.Name));
				outlookGroup.GroupStyle = (this.UseLargeNavBarIcons) ? NavBarGroupStyle.LargeIconsText : NavBarGroupStyle.SmallIconsText;

				foreach (IRibbonApplet applet in g.Applets)
				{
					NavBarItemLink itemLink = outlookGroup.AddItem();

					itemLink.Item.Caption = applet.AppletName;
					itemLink.Item.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;

					// Icons are rescaled to 32x32 for large icons or 24x24 for small ones. Only
					// the image matching the current UseLargeNavBarIcons setting is set.
					if (UseLargeNavBarIcons)
						itemLink.Item.LargeImage = new Bitmap(applet.AppletIconImage, new Size(32, 32));
					else
						itemLink.Item.SmallImage = new Bitmap(applet.AppletIconImage, new Size(24, 24));
					itemLink.Item.LinkClicked += this.Applet_Click;

					// Dictionary.Add throws ArgumentException on a duplicate key, so applet names
					// must be unique across all groups. The name is also the link caption used to
					// look the applet up again.
					this.m_shortcutToApplet.Add(applet.AppletName, applet);
				}
				// This runs once per group and covers only the groups added so far. The call made
				// after the last group covers every link.
				UpdateAppletAvailabilityInNavBar();

				outlookGroup.Expanded = true;
			}

			// please call after all outlooBarGroups have been initialized
			if (this.NavBar.Groups.Count > 0)
			{
				this.NavBar.ActiveGroup = this.NavBar.Groups[0];
				if (this.NavBar.ActiveGroup.ItemLinks.Count > 0)
					this.NavBar.SelectedLink = this.NavBar.ActiveGroup.ItemLinks[0];
			}

		}

		private NavBarItemLink FindNavBarItemFromAppletName(string appletName)
		{
			foreach (NavBarGroup navBarGroup in this.NavBar.Groups)
			{
				foreach (NavBarItemLink link in navBarGroup.ItemLinks)
				{
					if (link.Caption.Equals(appletName))
						return link;
				}
			}
			return null;
		}

		private void Applet_Click(object sender, NavBarLinkEventArgs e)
		{
			IRibbonApplet applet = this.m_shortcutToApplet[e.Link.Caption];

			SelectApplet(applet);
		}

		public void SelectApplet(IRibbonApplet applet)
		{
			this.SelectApplet(applet, EventArgs.Empty);
		}

        /// <summary>
        /// BeforeAppletSelected is raised before the checks in SelectAppletInternal. Handlers
        /// therefore also see re-selections of the current applet and selections of unavailable
        /// applets, even though both end up doing nothing.
        /// </summary>
        public void SelectApplet(IRibbonApplet applet, EventArgs e)
        {
            BeforeAppletSelectedEventArgs be = new BeforeAppletSelectedEventArgs(applet);
            OnBeforeAppletSelected(be);
            if (!be.Cancel)
                SelectAppletInternal(applet, e);
        }

        protected void SelectAppletInternal(IRibbonApplet applet, EventArgs e)
        {
            // Re-selecting the current applet does nothing. An unavailable applet is ignored
            // without a message, and the current applet stays selected.
            if (applet == this.CurrentApplet)
                return;

            string errorMessage;

            AppletAvailability availability = GetAppletAvailability(applet, out errorMessage);

            if (availability == AppletAvailability.Available)
            {
                // The outgoing applet's control is only sent to the back, not removed, so its
                // state is kept for the next time it is selected.
                if (this.CurrentApplet != null)
                {
                    this.CurrentApplet.AppletControl.SendToBack();
                    if (this.CurrentApplet.AppletApplicationMenu != null)
                        this.CurrentApplet.AppletApplicationMenu.CloseUp -= new EventHandler(this.AppletApplicationMenu_CloseUp);
                }

                // The ribbon and status bar are unmerged before OpenApplet merges the new
                // applet's, so only the selected applet's items are shown.
                this.Ribbon.UnMergeRibbon();
                this.StatusBar.UnMergeStatusBar();

                // Select the first Ribbon Page which is the default
                if (this.ribbon.Pages.Count > 0)
                {
                    this.Ribbon.Pages[0].Visible = true;
                    this.Ribbon.SelectedPage = this.ribbon.Pages[0];
                }

                this.OpenApplet(applet, e);
            }
        }

        private void OpenApplet(IRibbonApplet applet, EventArgs e)
        {
            // If the applet is already loaded and in the appletPanel, move it to the front and return
            if (this.appletPanel.Controls.Contains(applet.AppletControl))
            {
                applet.AppletControl.BringToFront();
            }
            else
            {
                applet.AppletControl.Dock = DockStyle.Fill;
                this.appletPanel.Controls.Add(applet.AppletControl);

                applet.AppletControl.BringToFront();

                this.OpenedApplets.Add(applet);
            }
            {
                // Its menu's CloseUp is detached again when another applet is selected.
                if (applet.AppletApplicationMenu != null)
                    applet.AppletApplicationMenu.CloseUp += new EventHandler(this.AppletApplicationMenu_CloseUp);

                // If the selected applet has a Ribbon interface - add it
                this.Ribbon.MergeRibbon(applet.AppletRibbon);

                // If the selected applet has a statusbar interface - add it
                this.StatusBar.MergeStatusBar(applet.AppletStatusBar);

                // Find the applet in the Navigation Bar and select it
                this.NavBar.SelectedLink = FindNavBarItemFromAppletName(applet.AppletName);

                // The background picture is hidden once an applet's control fills the panel.
                this._picBackground.Visible = false;

                // AfterAppletSelected is raised before CurrentApplet changes. Handlers still see
                // the previous applet in CurrentApplet and should read the new one from the event
                // arguments.
                AfterAppletSelectedEventArgs eventArgs = new AfterAppletSelectedEventArgs(applet);
                OnAfterAppletSelected(eventArgs);

                UseWaitCursor = false;

                // The previous applet is told it lost selection before the new one is told it
                // gained it. Nothing is sent the first time, when CurrentApplet is null.
                if (CurrentApplet != null)
                    CurrentApplet.AppletSelectionNotification(false);

                CurrentApplet = applet;

                applet.AppletSelectionNotification(true);
            }
        }

        protected void CloseAllApplets()
        {
            foreach (IRibbonApplet app in OpenedApplets.ToArray())
                CloseApplet(app);
            _picBackground.Show();
            _picBackground.BringToFront();
        }

        protected void CloseApplet(IRibbonApplet applet)
        {
            // Layout is suspended while the applet is taken out and resumed afterwards. The applet
            // is kept (not disposed), so it can be selected again.
            base.SuspendLayout();

            if (applet == CurrentApplet)
            {
                this.Ribbon.UnMergeRibbon();
                this.StatusBar.UnMergeStatusBar();
                applet.AppletSelectionNotification(false);
                CurrentApplet = null;
            }
            this.appletPanel.Controls.Remove(applet.AppletControl);
            OpenedApplets.Remove(applet);

            if (OpenedApplets.Count == 0)
            {
                _picBackground.Show();
                _picBackground.BringToFront();
                OnLastAppletClosed(EventArgs.Empty);
            }

            base.ResumeLayout();
        }

        internal void BroadcastAppletMessage(IRibbonApplet originatingApplet,
            string messageName, params object[] messageInfo)
        {
            // Every applet in the suite receives the message, open or not. Only the sender,
            // compared by reference, is skipped.
            foreach (IRibbonApplet applet in this.Applets)
            {
                // The originating applet doesn't care about the message
                if (applet != originatingApplet)
                    applet.AppletProcessMessage(messageName, messageInfo);
            }
        }

        #region Event LastAppletClosed

		public delegate void LastAppletClosedEventHandler(object sender, EventArgs e);

		/// <summary>
		/// Occurs when all applets have been closed.
		/// </summary>
		[Description("Occurs when all applets have been closed.")]
		[Category("Applets")]
		public event LastAppletClosedEventHandler LastAppletClosed;

		/// <summary>
		/// Raises the <see cref="LastAppletClosed"/> event.
		/// </summary>

		protected virtual void OnLastAppletClosed(EventArgs e)
		{
			if(LastAppletClosed != null)
				LastAppletClosed(this, e);
		}
        #endregion

        #region Property BeforeAppletSelected
		public delegate void BeforeAppletSelectedEventHandler(object sender, BeforeAppletSelectedEventArgs e);

		/// <summary>
		/// Occurs before an applet is selected.
		/// </summary>
		[Category("Applets"),
		 Description("Occurs before an applet is selected.")]
		public event BeforeAppletSelectedEventHandler BeforeAppletSelected;

        public class BeforeAppletSelectedEventArgs : System.ComponentModel.CancelEventArgs
        {
            private IRibbonApplet m_applet;

            /// <summary>
            /// Cancel starts out false. A handler sets it to true to stop the selection.
            /// </summary>
            public BeforeAppletSelectedEventArgs(IRibbonApplet applet)
                : base(false)
            {
                m_applet = applet;
            }

            public IRibbonApplet Applet
            {
                get { return m_applet; }
            }
        }

        protected virtual void OnBeforeAppletSelected(BeforeAppletSelectedEventArgs e)
        {
            if (BeforeAppletSelected != null)
                BeforeAppletSelected(this, e);
        }

        #endregion

        #region Property BeginAppletLoad
		public delegate void BeginAppletLoadEventHandler(object sender, BeginAppletLoadEventArgs e);

		/// <summary>
		/// Occurs just before a selected applet begins loading.
		/// </summary>
		[Category("Applets"),
		 Description("Occurs just before a selected applet begins loading.")]
		public event BeginAppletLoadEventHandler BeginAppletLoad;

        public class BeginAppletLoadEventArgs : System.EventArgs
        {
            private IRibbonApplet m_applet;

            public BeginAppletLoadEventArgs(IRibbonApplet applet)
            {
                m_applet = applet;
            }

			public IRibbonApplet Applet
			{
				get { return m_applet; }
			}
        }

        protected virtual void OnBeginAppletLoad(BeginAppletLoadEventArgs e)
        {
            if (BeginAppletLoad != null)
                BeginAppletLoad(this, e);
        }
        #endregion

        #region Property AfterAppletSelected
		public delegate void AfterAppletSelectedEventHandler(object sender, AfterAppletSelectedEventArgs e);

		/// <summary>
		/// Occurs after an applet has been selected.
		/// </summary>
		[Category("Applets"),
		 Description("Occurs after an applet has been selected.")]
		public event AfterAppletSelectedEventHandler AfterAppletSelected;

		public class AfterAppletSelectedEventArgs : System.EventArgs
		{
			private IRibbonApplet m_applet;

			public AfterAppletSelectedEventArgs(IRibbonApplet applet)
			{
				m_applet = applet;
			}

			public IRibbonApplet Applet
			{
				get { return m_applet; }
			}
		}

		protected virtual void OnAfterAppletSelected(AfterAppletSelectedEventArgs e)
		{
			if (AfterAppletSelected != null)
				AfterAppletSelected(this, e);
		}


		#endregion

        #region Class BackgroundSelectAppletArgument
        class BackgroundSelectAppletArgument
        {
            public IRibbonApplet Applet;
            public EventArgs Arguments;

            public BackgroundSelectAppletArgument(IRibbonApplet applet, EventArgs arguments)
            {
                Applet = applet;
                Arguments = arguments;
            }
        }
        #endregion

        #region Class BackgroundSelectAppletResult
        class BackgroundSelectAppletResult
        {
            public IRibbonApplet Applet;
            public EventArgs Arguments;

            public BackgroundSelectAppletResult(IRibbonApplet applet, EventArgs arguments)
            {
                Applet = applet;
                Arguments = arguments;
            }
        }
        #endregion

        private void ribbon_ApplicationButtonClick(object sender, EventArgs e)
        {
            OpenAppletMenu();
        }

        #region AppletApplicationMenu_CloseUp
        /// <summary>
        /// Because this starts at construction time, a click on the application button within 100
        /// ms of creating the form is also ignored.
        /// </summary>
        private DateTime m_appMenuLastCloseTime = DateTime.Now;

        private void AppletApplicationMenu_CloseUp(object sender, EventArgs e)
        {
            this.Ribbon.Refresh();
            m_appMenuLastCloseTime = DateTime.Now;
        }
        #endregion

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // The applet menu is hidden before the form closes.
            this.CloseAppletMenu();
            this.Close();
        }

        /// <summary>
        /// Applet shortcuts are checked before the current applet sees the key, and the first
        /// applet in group order with a matching shortcut wins. Returning true consumes the key.
        /// Applets whose shortcut is Keys.None never match.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Check the shortcut keys of all applets
            foreach (IRibbonApplet applet in Applets)
            {
                if ((applet.AppletApplicationShortcut != Keys.None) &&
                    (applet.AppletApplicationShortcut == keyData))
                {
                    SelectApplet(applet);
                    return true;
                }
            }
            // The current applet gets the key only when no applet shortcut matched. If it reports
            // the key as handled, the key is consumed.
            if ((CurrentApplet != null) && CurrentApplet.AppletKeyUp(new KeyEventArgs(keyData)))
                return true;

            return base.ProcessCmdKey(ref msg, keyData);
        }

        [Browsable(false)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [Description("The background color of the component.")]
        [Category("Appearance")]
        [DisplayName("BackColor")]
        public Color AppletRegionBackColor
        {
            // These properties style the background picture shown when no applet is visible, not
            // the form itself. The form's own BackColor, BackgroundImage and BackgroundImageLayout
            // are hidden from the designer.
            get	{ return this._picBackground.BackColor; }
            set	{ this._picBackground.BackColor = value; }
        }

        [Browsable(false)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Description("The background image used for the control.")]
        [DisplayName("BackgroundImage")]
        [Category("Appearance")]
        public Image AppletRegionBackgroundImage
        {
            get { return this._picBackground.BackgroundImage; }
            set { this._picBackground.BackgroundImage = value; }
        }

        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        [Category("Appearance")]
        [DisplayName("BackgroundImageLayout")]
        [Description("The background image layout used for the component.")]
        public System.Windows.Forms.ImageLayout AppletRegionBackgroundImageLayout
        {
            get { return this._picBackground.BackgroundImageLayout; }
            set { this._picBackground.BackgroundImageLayout = value; }
        }

        #region Property StatusBarVisible
        bool m_statusBarVisible = true;

        [
        Description("Determines whether the status bar is visible or hidden."),
        DefaultValue(true), Category("Appearance")
        ]
        public bool StatusBarVisible
        {
            get { return m_statusBarVisible; }
            set
            {
                m_statusBarVisible = value;
                this.Invalidate();
            }
        }
        #endregion

        #region Property ShowDefaultRibbon
        bool m_ShowDefaultRibbon = true;

        [
        Description("Determines whether the ribbon is visible or hidden."),
        DefaultValue(true), Category("Appearance")
        ]
        public bool ShowDefaultRibbon
        {
            get { return m_ShowDefaultRibbon; }
            set
            {
                m_ShowDefaultRibbon = value;
                this.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// The field is readonly, so the dictionary instance is fixed, but its contents can be
        /// changed by any caller.
        /// </summary>
        public readonly Dictionary<string, object> Globals = new Dictionary<string, object>();

        /// <summary>
        /// Generates a set of options controls for display with the main options dialog.
        /// </summary>
        /// <returns>A generic list of suite applet controls.</returns>
        protected virtual List<IOptionsDialogControl> SuiteGenerateOptionsDialogControls()
        {
            return new List<IOptionsDialogControl>(0);
        }

        protected virtual void ShowOptionsDialog()
        {
            // Suite-level option pages are added first, then each applet's page in applet order.
            // Applets that return null add no page. The dialog is disposed when it closes.
            using (OptionsDialog od = new OptionsDialog())
            {
                List<IOptionsDialogControl> suiteControls = SuiteGenerateOptionsDialogControls();
                foreach (IOptionsDialogControl optionControl in suiteControls)
                    od.Add(optionControl);

				foreach (IRibbonApplet ctrl in Applets)
				{
					IOptionsDialogControl optDiagCtrl = ctrl.AppletGenerateOptionsDialogControl();
					if (optDiagCtrl != null)
						od.Add(optDiagCtrl); 
				}

                od.ShowDialog(this);
            }
        }

		protected virtual void OptionsButton_Click(object sender, EventArgs e)
		{
			// The applet's menu popup is hidden before the modal options dialog opens.
			if ((this.CurrentApplet != null) && (this.CurrentApplet.AppletApplicationMenu != null) )
				this.CurrentApplet.AppletApplicationMenu.HidePopup();
				
			ShowOptionsDialog();
		}

		public void SetGlobalString(string key, string value)
		{
			if (Globals.ContainsKey(key))
				Globals.Remove(key);
			Globals.Add(key, value);
		}

		public void SetGlobalValue(string key, object value)
		{
			// Dictionary.Remove returns false rather than throwing when the key is missing, so
			// both setters simply replace the value. A null key throws ArgumentNullException.
			Globals.Remove(key);
			Globals.Add(key, value);
		}

		private static bool s_localized = false;

		public static bool Localized { get { return s_localized; } }

		/// <summary>
		/// This function sets up the language specific settings for the GUI.
		/// </summary>
        protected virtual bool SetUICulture()
        {
            return false;
		}

        #region Property AppletsBarWidth
        /// <summary>
        /// DefaultValue only tells the designer when to serialize the property. The real starting
        /// width comes from the form's resources.
        /// </summary>
        [Description("The width of the applets bar."),
        Category("Appearance"),
        DefaultValue(160)]
        public int AppletsBarWidth
        {
            get { return this.navDockPanel.Width; }
            set 
            { 
                this.navDockPanel.Width = value;
                this.Invalidate(); 
            }
        }
        #endregion
        /// <summary>
        /// Queries for possible unsaved data before exiting the application.
        /// </summary>
        protected virtual bool SuiteQueryAllowExit()
        {
            // Each modified applet is asked about in turn. OK moves on to the next applet, and
            // Cancel stops the exit at once. With no modified applets the exit is allowed.
            foreach (IRibbonApplet applet in Applets)
            {
                if (applet.AppletModified)
                {
                    DialogResult result = XtraMessageBox.Show(this,
                        applet.AppletName + " - " + Properties.Resources.SuiteExitMessageSuffix,
                        Properties.Resources.SuiteWarningText, MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Exclamation);
                    if (result == DialogResult.Cancel)
                        return false;
                }
            }
            return true;

        }

        public PopupControlContainer ApplicationMenuBottomPanePopupContainer
        {
            get
            {
                if (this.m_applicationMenuBottomPanel != null)
                {
                    return this.m_applicationMenuBottomPanel.TheControlContainer;
                }
                return null;
            }
        }

        public DefaultApplicationMenuBottomPanel ApplicationMenuBottomPanel
        {
            get { return m_applicationMenuBottomPanel; }
        }

        public void OpenAppletMenu()
        {
            // The interval is 1,000,000 ticks of 100 ns each, which is 100 ms. A button click that
            // arrives within 100 ms of the applet menu closing does not reopen it, so the click
            // that dismissed the menu cannot bring it straight back.
            TimeSpan smallInterval = new System.TimeSpan(1000000);
            if (DateTime.Now - m_appMenuLastCloseTime > smallInterval)
                OpenAppletMenuInternal();
        }

        private void OpenAppletMenuInternal()
        {
        }

        public bool IsAppletMenuOpen()
        {
            // Returns false when there is no current applet or it has no application menu.
            return (CurrentApplet != null &&
                CurrentApplet.AppletApplicationMenu != null &&
                CurrentApplet.AppletApplicationMenu.Visible);
        }

        public void CloseAppletMenu()
        {
            if (this.CurrentApplet != null && this.CurrentApplet.AppletApplicationMenu != null)
                this.CurrentApplet.AppletApplicationMenu.HidePopup();
        }
    }
}
