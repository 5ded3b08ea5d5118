using System;

namespace Garderio.Common
{
    /// <summary>
    /// An ordered list of applets shown as one band of the applets bar under its Name.
    /// </summary>
    public class AppletGroup
    {
        private string m_name;
        private Applet[] m_applets;

        public AppletGroup(string name, Applet[] applets)
        {
            m_name = name;
            m_applets = applets;
        }

        public AppletGroup(string name)
            : this(name, new Applet[0])
        {
        }

        /// <summary>
        /// Adds an applet to the end of the group.
        /// </summary>
        public void Add(Applet applet)
        {
            Array.Resize<Applet>(ref m_applets, m_applets.Length + 1);
            m_applets[m_applets.Length - 1] = applet;
        }

        public string Name
        {
            get { return m_name; }
        }

        public Applet[] Applets
        {
            get { return m_applets; }
        }
    }
}
