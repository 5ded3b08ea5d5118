/*
 * Shows a tool window that reads the magnetic stripe tracks from one printer and displays each
 * track decoded in the encoding chosen for it. On load, the three combo boxes get the same four
 * items, and confirmEncodeMode selects each track's stored encoding. Each selection change runs
 * UpdateMagData, and for raw binary it first opens a dialog. The Read button fills the three raw
 * track fields through SDKInfo.get_MagData and then calls UpdateMagData. UpdateMagData maps each
 * combo index to a set of DecodeMag.Decode arguments and writes each result into the matching text
 * box.
 */
namespace Garderio.Workbench
{
    using DecodeMagData;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.DXErrorProvider;
    using Garderio.Workbench.Printer;
    using Garderio.Workbench.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Reads the three stripe tracks from the printer named at construction and shows each one
    /// decoded in the encoding picked in its combo box.
    /// </summary>
    public class ReadMag : XtraForm
    {
        /// <summary>
        /// InitializeComponent never assigns this container, so the null check in Dispose skips it.
        /// </summary>
        private IContainer components;
        private SimpleButton btnReadMag;
        private CheckEdit chkDecodeMag;
        private ComboBoxEdit MagTypeTrack1;
        private ComboBoxEdit MagTypeTrack2;
        private ComboBoxEdit MagTypeTrack3;
        private LabelControl lblTrack1;
        private LabelControl lblTrack2;
        private LabelControl lblTrack3;
        /// <summary>
        /// Set once by the constructor and read only when the Read button builds an SDKInfo, so the
        /// form talks to one printer for its whole life.
        /// </summary>
        private string m_strPrinterName = string.Empty;
        /// <summary>
        /// The raw track fields start empty, so the decodes that the combo boxes trigger during
        /// Load run on empty strings before any read; get_MagData later overwrites them by
        /// reference.
        /// </summary>
        private string track1data = string.Empty;
        private string track2data = string.Empty;
        private string track3data = string.Empty;
        private TextEdit txtTrack1;
        private TextEdit txtTrack2;
        private TextEdit txtTrack3;

        public ReadMag(string PrinterName)
        {
            this.InitializeComponent();
            // The name is only stored here; nothing contacts the printer until the Read button is
            // clicked.
            this.m_strPrinterName = PrinterName;
        }

        /// <summary>
        /// The raw track strings are kept in fields, so changing an encoding later decodes them
        /// again without another read from the printer.
        /// </summary>
        private void btnReadMag_Click(object sender, EventArgs e)
        {
            // The wait cursor covers both the printer read and the decoding, which run on the UI
            // thread before the cursor is restored.
            base.Cursor = Cursors.WaitCursor;
            SDKInfo info = new SDKInfo(this.m_strPrinterName);
            // The three fields are passed by reference, so the SDK call writes the raw strings
            // straight into the form state that UpdateMagData and the combo handlers decode later.
            info.get_MagData(ref this.track1data, ref this.track2data, ref this.track3data);
            this.UpdateMagData();
            base.Cursor = Cursors.Default;
        }

        /// <summary>
        /// If no encoding is stored for a track, it defaults to index 1 (ISO). Setting
        /// SelectedIndex fires SelectedIndexChanged, so a stored raw mode opens the raw options
        /// dialog while the form loads. Convert.ToInt32 throws on a stored value that is not
        /// numeric.
        /// </summary>
        private void confirmEncodeMode()
        {
            // Each stored value is used directly as a combo index in ReadMag_Load's item order: a
            // stored "3" selects JIS II, and an empty value selects ISO.
            string setting = Settings.GetSetting(Settings.EncodeModeTrack1);
            // Track 1 is set first, so its change handler runs UpdateMagData while tracks 2 and 3
            // have not yet been given their stored selection.
            this.MagTypeTrack1.SelectedIndex = string.IsNullOrEmpty(setting) ? 1 : Convert.ToInt32(setting);
            setting = Settings.GetSetting(Settings.EncodeModeTrack2);
            this.MagTypeTrack2.SelectedIndex = string.IsNullOrEmpty(setting) ? 1 : Convert.ToInt32(setting);
            setting = Settings.GetSetting(Settings.EncodeModeTrack3);
            this.MagTypeTrack3.SelectedIndex = string.IsNullOrEmpty(setting) ? 1 : Convert.ToInt32(setting);
        }

        /// <summary>
        /// Builds the controls and takes their layout and captions from the form's localized
        /// resources. The BeginInit/EndInit pairs and SuspendLayout/ResumeLayout bracket the setup.
        /// This method also wires Load and the three SelectedIndexChanged handlers, which is what
        /// links ReadMag_Load and the combo boxes to UpdateMagData. DisableTextEditor limits each
        /// combo to picking a listed item.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReadMag));
            this.btnReadMag = new SimpleButton();
            this.chkDecodeMag = new CheckEdit();
            this.txtTrack3 = new TextEdit();
            this.txtTrack2 = new TextEdit();
            this.txtTrack1 = new TextEdit();
            this.lblTrack3 = new LabelControl();
            this.lblTrack2 = new LabelControl();
            this.lblTrack1 = new LabelControl();
            this.MagTypeTrack1 = new ComboBoxEdit();
            this.MagTypeTrack2 = new ComboBoxEdit();
            this.MagTypeTrack3 = new ComboBoxEdit();
            this.chkDecodeMag.Properties.BeginInit();
            this.txtTrack3.Properties.BeginInit();
            this.txtTrack2.Properties.BeginInit();
            this.txtTrack1.Properties.BeginInit();
            this.MagTypeTrack1.Properties.BeginInit();
            this.MagTypeTrack2.Properties.BeginInit();
            this.MagTypeTrack3.Properties.BeginInit();
            base.SuspendLayout();
            resources.ApplyResources(this.btnReadMag, "btnReadMag");
            this.btnReadMag.Name = "btnReadMag";
            this.btnReadMag.Click += new EventHandler(this.btnReadMag_Click);
            resources.ApplyResources(this.chkDecodeMag, "chkDecodeMag");
            this.chkDecodeMag.Name = "chkDecodeMag";
            this.chkDecodeMag.Properties.Caption = resources.GetString("chkDecodeMag.Properties.Caption");
            resources.ApplyResources(this.txtTrack3, "txtTrack3");
            this.txtTrack3.Name = "txtTrack3";
            resources.ApplyResources(this.txtTrack2, "txtTrack2");
            this.txtTrack2.Name = "txtTrack2";
            resources.ApplyResources(this.txtTrack1, "txtTrack1");
            this.txtTrack1.Name = "txtTrack1";
            resources.ApplyResources(this.lblTrack3, "lblTrack3");
            this.lblTrack3.Name = "lblTrack3";
            resources.ApplyResources(this.lblTrack2, "lblTrack2");
            this.lblTrack2.Name = "lblTrack2";
            resources.ApplyResources(this.lblTrack1, "lblTrack1");
            this.lblTrack1.Name = "lblTrack1";
            resources.ApplyResources(this.MagTypeTrack1, "MagTypeTrack1");
            this.MagTypeTrack1.Name = "MagTypeTrack1";
            this.MagTypeTrack1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines) resources.GetObject("MagTypeTrack1.Properties.Buttons")) });
            this.MagTypeTrack1.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.MagTypeTrack1.SelectedIndexChanged += new EventHandler(this.MagTypeTrack1_SelectedIndexChanged);
            resources.ApplyResources(this.MagTypeTrack2, "MagTypeTrack2");
            this.MagTypeTrack2.Name = "MagTypeTrack2";
            this.MagTypeTrack2.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines) resources.GetObject("MagTypeTrack2.Properties.Buttons")) });
            this.MagTypeTrack2.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.MagTypeTrack2.SelectedIndexChanged += new EventHandler(this.MagTypeTrack2_SelectedIndexChanged);
            resources.ApplyResources(this.MagTypeTrack3, "MagTypeTrack3");
            this.MagTypeTrack3.Name = "MagTypeTrack3";
            this.MagTypeTrack3.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines) resources.GetObject("MagTypeTrack3.Properties.Buttons")) });
            this.MagTypeTrack3.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.MagTypeTrack3.SelectedIndexChanged += new EventHandler(this.MagTypeTrack3_SelectedIndexChanged);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.MagTypeTrack3);
            base.Controls.Add(this.MagTypeTrack2);
            base.Controls.Add(this.MagTypeTrack1);
            base.Controls.Add(this.txtTrack3);
            base.Controls.Add(this.txtTrack2);
            base.Controls.Add(this.txtTrack1);
            base.Controls.Add(this.lblTrack3);
            base.Controls.Add(this.lblTrack2);
            base.Controls.Add(this.lblTrack1);
            base.Controls.Add(this.chkDecodeMag);
            base.Controls.Add(this.btnReadMag);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "ReadMag";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Load += new EventHandler(this.ReadMag_Load);
            this.chkDecodeMag.Properties.EndInit();
            this.txtTrack3.Properties.EndInit();
            this.txtTrack2.Properties.EndInit();
            this.txtTrack1.Properties.EndInit();
            this.MagTypeTrack1.Properties.EndInit();
            this.MagTypeTrack2.Properties.EndInit();
            this.MagTypeTrack3.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// The text is compared to the resource string rather than the index. When raw binary is
        /// chosen, the modal dialog collects the options before UpdateMagData reads rawEncodeMode.
        /// </summary>
        private void MagTypeTrack1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.MagTypeTrack1.Text == Resources.RawBinaryEncoding)
            {
                // The argument is the track this handler serves; the track 2 and track 3 handlers
                // pass 2 and 3.
                using (RawModeSelectionForm form = new RawModeSelectionForm(1))
                {
                    // The dialog result is not checked, so UpdateMagData below runs whether the
                    // dialog is confirmed or closed.
                    form.ShowDialog();
                }
            }
            // Runs on every selection, so changing one track's encoding decodes all three tracks
            // again.
            this.UpdateMagData();
        }

        /// <summary>
        /// Same steps as the track 1 handler, using track number 2 for the raw options dialog.
        /// </summary>
        private void MagTypeTrack2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.MagTypeTrack2.Text == Resources.RawBinaryEncoding)
            {
                using (RawModeSelectionForm form = new RawModeSelectionForm(2))
                {
                    form.ShowDialog();
                }
            }
            this.UpdateMagData();
        }

        /// <summary>
        /// Same steps as the track 1 handler, using track number 3 for the raw options dialog.
        /// </summary>
        private void MagTypeTrack3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.MagTypeTrack3.Text == Resources.RawBinaryEncoding)
            {
                using (RawModeSelectionForm form = new RawModeSelectionForm(3))
                {
                    form.ShowDialog();
                }
            }
            this.UpdateMagData();
        }

        /// <summary>
        /// The order of the items defines the indexes that UpdateMagData switches on: 0 none, 1
        /// ISO, 2 raw binary, 3 JIS II. The items must be added before confirmEncodeMode sets
        /// SelectedIndex.
        /// </summary>
        private void ReadMag_Load(object sender, EventArgs e)
        {
            // One array feeds all three combos, so the same index means the same encoding on every
            // track and matches the switch cases in UpdateMagData.
            string[] items = new string[] { Resources.NoData, Resources.ISOEncoding, Resources.RawBinaryEncoding, Resources.JISIIEncoding };
            this.MagTypeTrack1.Properties.Items.AddRange(items);
            this.MagTypeTrack2.Properties.Items.AddRange(items);
            this.MagTypeTrack3.Properties.Items.AddRange(items);
            // This must run after the items exist, because setting SelectedIndex on an empty list
            // has nothing to select.
            this.confirmEncodeMode();
        }

        /// <summary>
        /// These locals are shared by all three tracks and are never reset between them. A case
        /// that sets only encodingFormat passes the previous track's parity, bit-order, LRC and
        /// sentinel values on to Decode.
        /// </summary>
        private void UpdateMagData()
        {
            // A single decoder instance serves all three Decode calls below.
            DecodeMag mag = new DecodeMag();
            // rawBitCount is never passed to Decode. It only chooses the encoding format in the
            // raw-binary case.
            int rawBitCount = 0;
            bool rawModeParity = false;
            bool reverseBitOrder = false;
            bool reverseCharacterBits = false;
            bool checkFullLRC = false;
            string startSentinalCharacter = "";
            string endSentinalCharacter = "";
            // These defaults reach track 1's Decode when its combo has no selection (index -1): no
            // case matches, so Decode gets the six-bit format, no parity, false flags and empty
            // sentinels.
            DecodeMag.EncodingFormatType encodingFormat = DecodeMag.EncodingFormatType.DEC_SIX_BIT_PLUS_PARITY;
            DecodeMag.ParityType parityType = DecodeMag.ParityType.NO_PARITY;
            // The case numbers follow the item order set in ReadMag_Load.
            switch (this.MagTypeTrack1.SelectedIndex)
            {
                case 0:
                    // Only the format changes, so the other locals keep their initial values and
                    // are passed along with DO_NOT_DECODE.
                    encodingFormat = DecodeMag.EncodingFormatType.DO_NOT_DECODE;
                    break;

                // ISO track 1 uses 7-bit characters (six data bits plus odd parity), framed by '%'
                // and '?'.
                case 1:
                    rawBitCount = 7;
                    rawModeParity = true;
                    startSentinalCharacter = "%";
                    endSentinalCharacter = "?";
                    reverseBitOrder = false;
                    reverseCharacterBits = false;
                    checkFullLRC = false;
                    parityType = DecodeMag.ParityType.ODD_PARITY;
                    encodingFormat = DecodeMag.EncodingFormatType.DEC_SIX_BIT_PLUS_PARITY;
                    break;

                case 2:
                    // Example: characterSizeTrack1 = 0 gives 4 bits, which decodes as ABA four-bit
                    // plus parity; any other value gives 8 bits, which decodes as JIS eight-bit
                    // plus parity.
                    rawBitCount = (rawEncodeMode.characterSizeTrack1 == 0) ? 4 : 8;
                    rawModeParity = true;
                    // The dialog's reverse-character-bits option drives reverseBitOrder here,
                    // while reverseCharacterBits stays false.
                    reverseBitOrder = rawEncodeMode.reverseCharBitsTrack1;
                    reverseCharacterBits = false;
                    checkFullLRC = false;
                    parityType = DecodeMag.ParityType.ODD_PARITY;
                    // rawBitCount is 4 or 8 here, so these two cases cover every result of the
                    // line above.
                    switch (rawBitCount)
                    {
                        case 4:
                            encodingFormat = DecodeMag.EncodingFormatType.ABA_FOUR_BIT_PLUS_PARITY;
                            break;

                        case 8:
                            encodingFormat = DecodeMag.EncodingFormatType.JIS_EIGHT_BIT_PLUS_PARITY;
                            break;
                    }
                    break;

                // JIS II is not decoded on track 1. Track 3 does the same, and only track 2
                // decodes JIS II.
                case 3:
                    encodingFormat = DecodeMag.EncodingFormatType.DO_NOT_DECODE;
                    break;

                case 4:
                    rawBitCount = 4;
                    rawModeParity = false;
                    reverseBitOrder = true;
                    reverseCharacterBits = false;
                    checkFullLRC = false;
                    parityType = DecodeMag.ParityType.NO_PARITY;
                    encodingFormat = DecodeMag.EncodingFormatType.VING_FOUR_BIT_NO_PARITY;
                    break;
            }
            // Decode's result replaces the whole text box contents.
            this.txtTrack1.Text = mag.Decode(this.track1data, rawModeParity, reverseBitOrder, reverseCharacterBits, checkFullLRC, startSentinalCharacter, endSentinalCharacter, parityType, encodingFormat);
            // Track 2 inherits track 1's locals. For example, if track 1 is ISO and track 2 is raw
            // binary, Decode for track 2 gets the sentinels "%" and "?", because case 2 never sets
            // them.
            switch (this.MagTypeTrack2.SelectedIndex)
            {
                case 0:
                    encodingFormat = DecodeMag.EncodingFormatType.DO_NOT_DECODE;
                    break;

                // ISO tracks 2 and 3 use 5-bit characters (four data bits plus odd parity), framed
                // by ';' and '?'.
                case 1:
                    rawBitCount = 5;
                    rawModeParity = true;
                    startSentinalCharacter = ";";
                    endSentinalCharacter = "?";
                    reverseBitOrder = false;
                    reverseCharacterBits = false;
                    checkFullLRC = false;
                    parityType = DecodeMag.ParityType.ODD_PARITY;
                    encodingFormat = DecodeMag.EncodingFormatType.ABA_FOUR_BIT_PLUS_PARITY;
                    break;

                case 2:
                    // Reads the track 2 settings of rawEncodeMode, which the dialog opened by the
                    // track 2 handler fills.
                    rawBitCount = (rawEncodeMode.characterSizeTrack2 == 0) ? 4 : 8;
                    rawModeParity = true;
                    reverseBitOrder = rawEncodeMode.reverseCharBitsTrack2;
                    reverseCharacterBits = false;
                    checkFullLRC = false;
                    parityType = DecodeMag.ParityType.ODD_PARITY;
                    switch (rawBitCount)
                    {
                        case 4:
                            encodingFormat = DecodeMag.EncodingFormatType.ABA_FOUR_BIT_PLUS_PARITY;
                            break;

                        case 8:
                            encodingFormat = DecodeMag.EncodingFormatType.JIS_EIGHT_BIT_PLUS_PARITY;
                            break;
                    }
                    break;

                // JIS II on track 2 uses 8-bit odd-parity characters with 0x7F as both sentinels.
                // It reverses the bits within each character and checks the full LRC.
                case 3:
                    rawBitCount = 8;
                    rawModeParity = true;
                    startSentinalCharacter = "\u007F";
                    endSentinalCharacter = "\u007F";
                    reverseBitOrder = false;
                    // This case sets reverseCharacterBits true and reverseBitOrder false, the
                    // opposite of the raw binary cases.
                    reverseCharacterBits = true;
                    checkFullLRC = true;
                    parityType = DecodeMag.ParityType.ODD_PARITY;
                    encodingFormat = DecodeMag.EncodingFormatType.JIS_EIGHT_BIT_PLUS_PARITY;
                    break;

                case 4:
                    rawBitCount = 4;
                    rawModeParity = false;
                    reverseBitOrder = true;
                    reverseCharacterBits = false;
                    checkFullLRC = false;
                    parityType = DecodeMag.ParityType.NO_PARITY;
                    encodingFormat = DecodeMag.EncodingFormatType.VING_FOUR_BIT_NO_PARITY;
                    break;
            }
            // Track 2's locals carry into track 3. After JIS II on track 2, a raw binary track 3
            // resets checkFullLRC to false but still passes the 0x7F start and end sentinels.
            this.txtTrack2.Text = mag.Decode(this.track2data, rawModeParity, reverseBitOrder, reverseCharacterBits, checkFullLRC, startSentinalCharacter, endSentinalCharacter, parityType, encodingFormat);
            // Track 3's cases match track 2's, except that JIS II is not decoded here.
            switch (this.MagTypeTrack3.SelectedIndex)
            {
                case 0:
                    encodingFormat = DecodeMag.EncodingFormatType.DO_NOT_DECODE;
                    break;

                case 1:
                    rawBitCount = 5;
                    rawModeParity = true;
                    startSentinalCharacter = ";";
                    endSentinalCharacter = "?";
                    reverseBitOrder = false;
                    reverseCharacterBits = false;
                    checkFullLRC = false;
                    parityType = DecodeMag.ParityType.ODD_PARITY;
                    encodingFormat = DecodeMag.EncodingFormatType.ABA_FOUR_BIT_PLUS_PARITY;
                    break;

                case 2:
                    rawBitCount = (rawEncodeMode.characterSizeTrack3 == 0) ? 4 : 8;
                    rawModeParity = true;
                    reverseBitOrder = rawEncodeMode.reverseCharBitsTrack3;
                    reverseCharacterBits = false;
                    checkFullLRC = false;
                    parityType = DecodeMag.ParityType.ODD_PARITY;
                    switch (rawBitCount)
                    {
                        case 4:
                            encodingFormat = DecodeMag.EncodingFormatType.ABA_FOUR_BIT_PLUS_PARITY;
                            break;

                        case 8:
                            encodingFormat = DecodeMag.EncodingFormatType.JIS_EIGHT_BIT_PLUS_PARITY;
                            break;
                    }
                    break;

                case 3:
                    // Only the format changes, so track 2's sentinels and flags still reach Decode
                    // along with DO_NOT_DECODE.
                    encodingFormat = DecodeMag.EncodingFormatType.DO_NOT_DECODE;
                    break;

                case 4:
                    rawBitCount = 4;
                    rawModeParity = false;
                    reverseBitOrder = true;
                    reverseCharacterBits = false;
                    checkFullLRC = false;
                    parityType = DecodeMag.ParityType.NO_PARITY;
                    encodingFormat = DecodeMag.EncodingFormatType.VING_FOUR_BIT_NO_PARITY;
                    break;
            }
            // Every track's text box is written, even for DO_NOT_DECODE, so each box shows
            // whatever Decode returns for its mode.
            this.txtTrack3.Text = mag.Decode(this.track3data, rawModeParity, reverseBitOrder, reverseCharacterBits, checkFullLRC, startSentinalCharacter, endSentinalCharacter, parityType, encodingFormat);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; base.Dispose disposes the child
            // controls held in the form's Controls collection.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
