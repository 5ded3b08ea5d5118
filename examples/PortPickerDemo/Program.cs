/*
 * Shows a window with a ComPortLister control, a button and a label, and writes the lister's
 * selected port and port count into the label on each click of the button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PortPickerDemo
{
    class PortForm : Form
    {
        private ComPortLister.ComPortLister m_lister = new ComPortLister.ComPortLister();
        private Button m_use = new Button();
        private Label m_result = new Label();

        public PortForm()
        {
            Text = "Port picker demo";
            ClientSize = new Size(300, 120);
            m_lister.Location = new Point(10, 10);
            m_use.Text = "Use port";
            m_use.Location = new Point(180, 28);
            // The port and the count are read when the button is clicked, so the label shows the
            // lister's state at that moment.
            m_use.Click += delegate { m_result.Text = "Port: " + m_lister.PortSelection + " (" + m_lister.PortCount + " found)"; };
            m_result.Location = new Point(10, 80);
            m_result.AutoSize = true;
            // None of the three controls appear until they are added here.
            Controls.AddRange(new Control[] { m_lister, m_use, m_result });
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new PortForm());
        }
    }
}
