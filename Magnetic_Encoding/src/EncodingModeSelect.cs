/*
 * Lets the user choose an encoding mode for each of three tracks from one shared list of four
 * entries. On load it restores each choice from Settings and then wires the change handlers.
 * Choosing the JIS II entry on any track resets the other two to the first entry. On OK,
 * SaveChanges copies each selected index into the matching property and writes it back to
 * Settings.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace Garderio.Workbench
{
    public partial class EncodingModeSelect : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// These hold the selected modes only after OK has run SaveChanges; until then they keep
        /// the enum's default value.
        /// </summary>
        public TrackEncodeMode Track1EncodeMode { get; set; }
        public TrackEncodeMode Track2EncodeMode { get; set; }
        public TrackEncodeMode Track3EncodeMode { get; set; }


        public EncodingModeSelect()
        {
            InitializeComponent();
        }

        private void SaveChanges()
        {
            // Enum.ToObject takes the combo index as the numeric enum value, so index 3 becomes
            // value 3; this only works while the item order in the load handler matches the enum's
            // numbering.
            Track1EncodeMode = (TrackEncodeMode)Enum.ToObject(typeof(TrackEncodeMode), MagTypeTrack1.SelectedIndex);
            Track2EncodeMode = (TrackEncodeMode)Enum.ToObject(typeof(TrackEncodeMode), MagTypeTrack2.SelectedIndex);
            Track3EncodeMode = (TrackEncodeMode)Enum.ToObject(typeof(TrackEncodeMode), MagTypeTrack3.SelectedIndex);

            // The index is stored as a decimal string, which the load handler parses back with
            // Convert.ToInt32.
            Settings.UpdateSetting(Settings.EncodeModeTrack1, MagTypeTrack1.SelectedIndex.ToString());
            Settings.UpdateSetting(Settings.EncodeModeTrack2, MagTypeTrack2.SelectedIndex.ToString());
            Settings.UpdateSetting(Settings.EncodeModeTrack3, MagTypeTrack3.SelectedIndex.ToString());
        }

        private void EncodingModeSelect_Load(object sender, EventArgs e)
        {
            // Position in this array is the index that is saved to Settings and converted to
            // TrackEncodeMode.
            String[] encodingTypes = { Properties.Resources.NoData, 
                Properties.Resources.ISOEncoding, 
                Properties.Resources.RawBinaryEncoding, 
                Properties.Resources.JISIIEncoding };
            this.MagTypeTrack1.Properties.Items.AddRange(encodingTypes);
            this.MagTypeTrack2.Properties.Items.AddRange(encodingTypes);
            this.MagTypeTrack3.Properties.Items.AddRange(encodingTypes);

            String encodingMode = Settings.GetSetting(Settings.EncodeModeTrack1);
            // A missing or empty setting selects index 1, the second entry.
            this.MagTypeTrack1.SelectedIndex = (String.IsNullOrEmpty(encodingMode)) ? 1 : Convert.ToInt32(encodingMode);
            encodingMode = Settings.GetSetting(Settings.EncodeModeTrack2);
            this.MagTypeTrack2.SelectedIndex = (String.IsNullOrEmpty(encodingMode)) ? 1 : Convert.ToInt32(encodingMode);
            encodingMode = Settings.GetSetting(Settings.EncodeModeTrack3);
            this.MagTypeTrack3.SelectedIndex = (String.IsNullOrEmpty(encodingMode)) ? 1 : Convert.ToInt32(encodingMode);

            // Handlers are attached after the saved indices are restored, so restoring never
            // triggers the JIS II reset of the other tracks.
            MagTypeTrack1.SelectedIndexChanged += new EventHandler(MagTypeTrack1_SelectedIndexChanged);
            MagTypeTrack2.SelectedIndexChanged += new EventHandler(MagTypeTrack2_SelectedIndexChanged);
            MagTypeTrack3.SelectedIndexChanged += new EventHandler(MagTypeTrack3_SelectedIndexChanged);
            this.ResumeLayout();
        }

        /// <summary>
        /// btnOk has DialogResult set to OK, so the form closes after this handler saves.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            SaveChanges();
        }

        private void MagTypeTrack1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The check compares displayed text with the resource string, not the index; if it
            // matches, tracks 2 and 3 go to index 0, which raises their own handlers.
            if (MagTypeTrack1.Text == Garderio.Workbench.Properties.Resources.JISIIEncoding)
            {
                MagTypeTrack2.SelectedIndex = 0;
                MagTypeTrack3.SelectedIndex = 0;
            }

        }

        private void MagTypeTrack2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (MagTypeTrack2.Text == Garderio.Workbench.Properties.Resources.JISIIEncoding)
            {
                MagTypeTrack1.SelectedIndex = 0;
                MagTypeTrack3.SelectedIndex = 0;
            }
        }

        private void MagTypeTrack3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (MagTypeTrack3.Text == Garderio.Workbench.Properties.Resources.JISIIEncoding)
            {
                MagTypeTrack1.SelectedIndex = 0;
                MagTypeTrack2.SelectedIndex = 0;
            }
        }
    }
}
