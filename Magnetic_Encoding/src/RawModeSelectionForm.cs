/*
 * Edits the raw-mode character size and bit reversal of one track. It reads the current values
 * from rawEncodeMode's per-track fields when built and writes them back only on OK. The track
 * number picks the set of fields in both places: 1 and 2 choose their own, and any other number
 * falls to track 3. Cancel leaves rawEncodeMode unchanged.
 */
namespace Garderio.Workbench
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// The raw binary options of one track for ReadMag: the character size (index 0 four bits, 1 eight bits) and
    /// whether the character bits are reversed. OK stores them in rawEncodeMode for that track.
    /// </summary>
    public class RawModeSelectionForm : XtraForm
    {
        private int track;
        private LabelControl lblCharacterSize;
        private ComboBoxEdit cmbCharacterSize;
        private CheckEdit chkReverseCharBits;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public RawModeSelectionForm(int track)
        {
            this.track = track;
            this.InitializeComponent();
            int size = track == 1 ? rawEncodeMode.characterSizeTrack1 : track == 2 ? rawEncodeMode.characterSizeTrack2 : rawEncodeMode.characterSizeTrack3;
            // Any stored size other than 0 shows as the second item, so a stored 2 is written back
            // as 1 if the user presses OK.
            this.cmbCharacterSize.SelectedIndex = size == 0 ? 0 : 1;
            this.chkReverseCharBits.Checked = track == 1 ? rawEncodeMode.reverseCharBitsTrack1 : track == 2 ? rawEncodeMode.reverseCharBitsTrack2 : rawEncodeMode.reverseCharBitsTrack3;
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RawModeSelectionForm));
            this.lblCharacterSize = new LabelControl();
            this.cmbCharacterSize = new ComboBoxEdit();
            this.chkReverseCharBits = new CheckEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            base.SuspendLayout();
            resources.ApplyResources(this.lblCharacterSize, "lblCharacterSize");
            resources.ApplyResources(this.cmbCharacterSize, "cmbCharacterSize");
            this.cmbCharacterSize.Properties.Items.AddRange(new object[] { resources.GetString("cmbCharacterSize.Properties.Items"), resources.GetString("cmbCharacterSize.Properties.Items1") });
            this.cmbCharacterSize.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            resources.ApplyResources(this.chkReverseCharBits, "chkReverseCharBits");
            this.chkReverseCharBits.Properties.Caption = resources.GetString("chkReverseCharBits.Properties.Caption");
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            resources.ApplyResources(this, "$this");
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnCancel;
            base.Controls.Add(this.lblCharacterSize);
            base.Controls.Add(this.cmbCharacterSize);
            base.Controls.Add(this.chkReverseCharBits);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.ShowInTaskbar = false;
            base.ResumeLayout(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int size = this.cmbCharacterSize.SelectedIndex;
            bool reverse = this.chkReverseCharBits.Checked;
            switch (this.track)
            {
                case 1:
                    rawEncodeMode.characterSizeTrack1 = size;
                    rawEncodeMode.reverseCharBitsTrack1 = reverse;
                    break;
                case 2:
                    rawEncodeMode.characterSizeTrack2 = size;
                    rawEncodeMode.reverseCharBitsTrack2 = reverse;
                    break;
                // This is default rather than case 3, matching the constructor: track 0 or 4 reads
                // and writes track 3's fields.
                default:
                    rawEncodeMode.characterSizeTrack3 = size;
                    rawEncodeMode.reverseCharBitsTrack3 = reverse;
                    break;
            }
            base.DialogResult = DialogResult.OK;
        }
    }
}
