using System;
using System.Drawing;

namespace Garderio.Common
{
    /// <summary>
    /// An applet hosted by a <see cref="SuiteMainForm"/>: the name and icon shown on its shortcut,
    /// and the <see cref="AppletForm"/> that is created the first time it is needed.
    /// </summary>
    public class Applet
    {
        private string m_name;
        private Image m_icon;
        private Type m_startupFormType;
        private AppletForm m_startupForm;

        /// <param name="name">Text of the applet's shortcut.</param>
        /// <param name="icon">Image of the applet's shortcut (must not be null).</param>
        /// <param name="startupFormType">An <see cref="AppletForm"/> type with a parameterless constructor.</param>
        public Applet(string name, Image icon, Type startupFormType)
        {
            m_name = name;
            m_icon = icon;
            m_startupFormType = startupFormType;
        }

        public string Name
        {
            get { return m_name; }
        }

        public Image Icon
        {
            get { return m_icon; }
        }

        /// <summary>
        /// True while the applet's form exists; false before first use and after the form has closed.
        /// </summary>
        public bool Loaded
        {
            get { return m_startupForm != null && !m_startupForm.IsDisposed; }
        }

        /// <summary>
        /// The applet's form, created on first use and again after the previous one has closed.
        /// </summary>
        public AppletForm StartupForm
        {
            get
            {
                if (!Loaded)
                {
                    AppletForm form = (AppletForm)Activator.CreateInstance(m_startupFormType);
                    form.Applet = this;
                    form.FormClosed += delegate { if (m_startupForm == form) m_startupForm = null; };
                    m_startupForm = form;
                }
                return m_startupForm;
            }
        }
    }
}
