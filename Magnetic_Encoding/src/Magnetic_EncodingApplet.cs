/*
 * A ribbon applet for writing data to the three magnetic stripe tracks of a card through the
 * printer named in the host's globals. Selecting the applet stores that printer name in a field
 * and warns if the printer has no magnetic encoder. The read and encode buttons both use the
 * stored name, so they assume a selection has happened first. Auto-fill asks for a mode per track,
 * fills the text boxes with sample data and records the modes in static fields. Encode instead
 * reads its modes from the settings.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Printing;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;
using Garderio.Workbench.Properties;

namespace Garderio.Workbench
{
    public partial class Magnetic_EncodingApplet : RibbonAppletForm
    {
        // Member variables
        private IntPtr hDevInstance = IntPtr.Zero;
        /// <summary>
        /// Stays empty until the applet is selected and the host globals hold a "PrinterName"
        /// entry.
        /// </summary>
        private string m_strPrinterName = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public Magnetic_EncodingApplet()
        {
            InitializeComponent();
        }

        #region RibbonAppletForm Overrides

        /// <summary>
        /// In design mode this returns an empty string instead of reading the executing assembly's
        /// name.
        /// </summary>
        public override string AssemblyName
        {
            get
            {
                if (!DesignMode)
                    return Assembly.GetExecutingAssembly().GetName().Name;
                else return string.Empty;
            }
        }

        public override System.Version AppletVersion
        {
            get
            {
                if (!DesignMode)
                    return Assembly.GetExecutingAssembly().GetName().Version;
                else return new System.Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// Runs only on selection; deselection does nothing. A missing "PrinterName" key leaves the
        /// previous name, or empty, in place.
        /// </summary>
        public override void AppletSelectionNotification(bool selected)
        {
            if (selected)
            {
                // Get the globals
                if (AppletParentForm.Globals.ContainsKey("PrinterName"))
                    m_strPrinterName = AppletParentForm.Globals["PrinterName"].ToString();

                // If user does not have a MAG encoder, show warning
                Printer.SDKInfo sdkInfo = new Printer.SDKInfo(m_strPrinterName);
                if (!sdkInfo.HasMag)
                {
                    XtraMessageBox.Show(Resources.NoEncoderWarning, Resources.NoEncoderFound,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        #endregion

        #region UI Events

        private void btnAutoFill_Click(object sender, EventArgs e)
        {
            using (EncodingModeSelect ecm = new EncodingModeSelect())
            {
                if (ecm.ShowDialog() == DialogResult.OK)
                {                   
                    // Track 1 gets alphanumeric sample data under ISO, while tracks 2 and 3 get
                    // numeric data.
                    txtTrack1.Text = trackEncodeMode.GetTrackEncodeModeData(ecm.Track1EncodeMode, 1);
                    txtTrack2.Text = trackEncodeMode.GetTrackEncodeModeData(ecm.Track2EncodeMode, 2);
                    txtTrack3.Text = trackEncodeMode.GetTrackEncodeModeData(ecm.Track3EncodeMode, 3);                   
                    // The enum values are stored as ints in shared static fields that live for the
                    // whole process.
                    trackEncodeMode.encodeModeTrack1 = (int)ecm.Track1EncodeMode;
                    trackEncodeMode.encodeModeTrack2 = (int)ecm.Track2EncodeMode;
                    trackEncodeMode.encodeModeTrack3 = (int)ecm.Track3EncodeMode;
                }
            }
        }

        private void btnEncode_Click(object sender, EventArgs e)
        {           
            // The encode modes are the ones last chosen in the auto-fill dialog, kept in the settings
            // (1, ISO, where none is kept).
            string mode1 = Settings.GetSetting(Settings.EncodeModeTrack1);
            string mode2 = Settings.GetSetting(Settings.EncodeModeTrack2);
            string mode3 = Settings.GetSetting(Settings.EncodeModeTrack3);
            // Each mode falls back to 1 when its setting is empty. For example, mode1 "3" and
            // mode2 "" give modes 3 and 1. A non-numeric setting makes Convert.ToDecimal throw a
            // FormatException.
            MagJob magJob = new MagJob(string.IsNullOrEmpty(mode1) ? 1 : Convert.ToDecimal(mode1), txtTrack1.Text,
                 string.IsNullOrEmpty(mode2) ? 1 : Convert.ToDecimal(mode2), txtTrack2.Text,
                 string.IsNullOrEmpty(mode3) ? 1 : Convert.ToDecimal(mode3), txtTrack3.Text);

            magJob.PrintTrackData = chkPrint.Checked;
            // A handle is passed to the job only when it is non-zero, so a zero handle leaves the
            // job's own value in place.
            if (hDevInstance != IntPtr.Zero)
                magJob.hDevModeInst = hDevInstance;

            // With no applet selection yet, the printer name here is empty.
            magJob.PrintMagJob(m_strPrinterName);
        }

        private void btnSentinelInfo_Click(object sender, EventArgs e)
        {
            using (frmSentinels sentFrm = new frmSentinels())
            {
                sentFrm.ShowDialog();
            }
        }

        private void chkAutoSentinel_CheckedChanged(object sender, EventArgs e)
        {
            // The sentinel info button is usable only while automatic sentinels are checked.
            btnSentinelInfo.Enabled = chkAutoSentinel.Checked;
        }

        private void btnReadMag_Click(object sender, EventArgs e)
        {
            using (ReadMag rm = new ReadMag(m_strPrinterName))
            {
                rm.ShowDialog();
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }

    /// <summary>
    /// Process-wide track modes, which default to 1, and type names, which default to "ISO". The
    /// auto-fill button sets the mode fields.
    /// </summary>
    internal static class trackEncodeMode
    {
        public static int encodeModeTrack1 = 1;
        public static int encodeModeTrack2 = 1;
        public static int encodeModeTrack3 = 1;
        public static string encodeTypeTrack1 = "ISO";
        public static string encodeTypeTrack2 = "ISO";
        public static string encodeTypeTrack3 = "ISO";

        /// <summary>
        /// Gets the sample track data for an encode mode
        /// </summary>
        public static string GetTrackEncodeModeData(TrackEncodeMode mode, int track)
        {
            // eNONE and any value without a case both give an empty string. For example, eRAW
            // gives decimal sample data on any track, and eJIS_II gives hex sample data.
            switch(mode)
            {
                case TrackEncodeMode.eNONE:
                    return string.Empty;
                case TrackEncodeMode.eISO:
                    if (track == 1)
                        return Resources.TrackDataAlpha;                
                    else
                        return Resources.TrackDataNumeric;
                case TrackEncodeMode.eRAW:
                    return Resources.TrackDataDEC;
                case TrackEncodeMode.eJIS_II:
                    return Resources.TrackDataHex;
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Sentinel start and stop data
    /// </summary>
    public static class sentinalData
    {
        /// <summary>
        /// Start and end sentinel characters per track. Track 1 opens with "%", tracks 2 and 3 open
        /// with ";", and all three close with "?". These are public mutable statics, so any change
        /// affects every user.
        /// </summary>
        public static string track1Start = "%";
        public static string track2Start = ";";
        public static string track3Start = ";";
        public static string track1End = "?";
        public static string track2End = "?";
        public static string track3End = "?";
    }
}
