using System;
using System.Windows.Forms;

namespace Garderio.Common
{
    /// <summary>
    /// The form of an applet, shown by <see cref="SuiteMainForm"/> as a borderless MDI child that
    /// fills the applet region.
    /// </summary>
    public class AppletForm : Form
    {
        private Applet m_applet;
        private bool m_opened;

        public AppletForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            // The suite places the form on the applet region itself.
            StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// The applet this form belongs to.
        /// </summary>
        public Applet Applet
        {
            get { return m_applet; }
            internal set { m_applet = value; }
        }

        /// <summary>
        /// True from the time the form is shown until it has closed.
        /// </summary>
        public bool Opened
        {
            get { return m_opened; }
        }

        protected override void OnLoad(EventArgs e)
        {
            m_opened = true;
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_opened = false;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Called by the suite each time the applet has been selected.
        /// </summary>
        internal void SelectAppletInternal(EventArgs e)
        {
            OnAppletSelected(e);
        }

        /// <summary>
        /// Tells the applet that it was selected, with the arguments passed to SelectApplet.
        /// </summary>
        protected virtual void OnAppletSelected(EventArgs e)
        {
        }
    }
}
