/*
 * A user control that, when loaded, fills a sorted drop-down list with the serial port names the
 * system reports and selects the first one. It keeps the chosen name in PortSelection as the
 * selection changes, and PortCount holds how many names were added.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace ComPortLister
{
    public partial class ComPortLister : UserControl
    {
        public ComPortLister()
        {
            InitializeComponent();
        }

        int iPortCount;
        string SelectedPort;

        public int PortCount
        {
            get
            {
                return iPortCount;
            }
            set
            {
                iPortCount = value;
            }
        }

        public string PortSelection
        {
            get
            {
                return SelectedPort;
            }
            set
            {
                SelectedPort = value;
            }
        }

        private void ComPortLister_Load(object sender, EventArgs e)
        {
            // Reset first, because getCommPorts adds one per name to the existing count rather
            // than assigning it.
            PortCount = 0;
            getCommPorts(cboComPort);
        }

        private void getCommPorts(ComboBox cb)
        {
            string[] ports = SerialPort.GetPortNames();

            foreach (string port in ports)
            {
                cb.Items.Add(port);
                iPortCount++;
            }

            if (cb.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which stores the name. The list
                // is sorted, so this picks COM1 before COM3.
                cb.SelectedIndex = 0;
            }
            else
            {
                // With no ports the list is disabled and PortSelection keeps its prior value,
                // which is null unless a caller set it.
                cb.Enabled = false;
            }
        }

        private void cboComPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Get the selected item as a string and save it to our
            // property
            SelectedPort = cboComPort.SelectedItem.ToString();
        }
    }

}
