/*
 * Opens a suite window whose single "Tools" group holds two applets, Notes and Reports, both shown
 * by TextApplet. Each time an applet is selected, its label gives the applet's name and how often
 * that form has been selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garderio.Common;

namespace SuiteDemo
{
    /// <summary>An applet that says how often it was selected.</summary>
    class TextApplet : AppletForm
    {
        private Label m_label = new Label();
        private int m_selections;

        public TextApplet()
        {
            m_label.Dock = DockStyle.Fill;
            m_label.TextAlign = ContentAlignment.MiddleCenter;
            m_label.Font = new Font(FontFamily.GenericSansSerif, 14);
            Controls.Add(m_label);
        }

        protected override void OnAppletSelected(EventArgs e)
        {
            // The pre-increment makes the first selection read as 1.
            m_label.Text = Applet.Name + ": selected " + (++m_selections) + " time(s)";
        }
    }

    class DemoSuite : SuiteMainForm
    {
        public DemoSuite()
        {
            Text = "Suite demo";
            ClientSize = new Size(640, 420);
        }

        protected override AppletGroup[] GetAppletGroups()
        {
            // Both entries use the same form type and differ only in name and icon, which
            // Applet.Name then puts into the label.
            return new AppletGroup[] {
                new AppletGroup("Tools", new Applet[] {
                    new Applet("Notes", SystemIcons.Information.ToBitmap(), typeof(TextApplet)),
                    new Applet("Reports", SystemIcons.Application.ToBitmap(), typeof(TextApplet)) })
            };
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Visual styles have to be enabled before the first window is created.
            Application.EnableVisualStyles();
            Application.Run(new DemoSuite());
        }
    }
}
