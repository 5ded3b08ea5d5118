// Stand-in (see README): DevExpress.XtraEditors controls as thin subclasses of the matching WinForms controls (not the vendor's library).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleLeft }
    public enum HighlightStyle { Skinned }
    public enum HotTrackSelectMode { SelectItemOnlyWhenHovered }

    /// <summary>A form with an Appearance (its font and colours).</summary>
    public class XtraForm : Form
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        public XtraForm() { appearance.Bind(this); }
        public AppearanceObject Appearance { get { return appearance; } }
    }

    public class XtraUserControl : UserControl { }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl() { AutoScroll = true; }
    }

    /// <summary>Message boxes: shown with the WinForms MessageBox.</summary>
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
    }

    /// <summary>A push button (a WinForms Button, so it is an IButtonControl).</summary>
    public class SimpleButton : Button
    {
        private ImageLocation imageLocation;

        public SimpleButton() { UseVisualStyleBackColor = true; }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                switch (value)
                {
                    case ImageLocation.MiddleLeft: ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = TextImageRelation.ImageBeforeText; break;
                    default: ImageAlign = ContentAlignment.MiddleCenter; break;
                }
            }
        }

        /// <summary>Size that fits the text (and image) with the usual padding.</summary>
        public Size CalcBestSize()
        {
            Size text = TextRenderer.MeasureText(Text ?? string.Empty, Font);
            int w = text.Width + 16, h = Math.Max(text.Height + 10, 23);
            if (Image != null)
                w += Image.Width + 4;
            return new Size(w, h);
        }
    }

    /// <summary>A button that stays pressed: Click toggles Checked; buttons with the same GroupIndex (>= 0) in one parent
    /// act as radio buttons, and a pressed one is only released by another unless AllowAllUnchecked.</summary>
    public class CheckButton : SimpleButton
    {
        private bool isChecked;
        private int groupIndex = -1;

        public event EventHandler CheckedChanged;

        public bool AllowAllUnchecked { get; set; }
        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; } }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                if (value && groupIndex >= 0 && Parent != null)
                {
                    foreach (Control c in Parent.Controls)
                    {
                        CheckButton other = c as CheckButton;
                        if (other != null && other != this && other.groupIndex == groupIndex)
                            other.Checked = false;
                    }
                }
                Invalidate();
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!isChecked)
                Checked = true;
            else if (groupIndex < 0 || AllowAllUnchecked)
                Checked = false;
        }
    }

    /// <summary>A panel with a DevExpress border style.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private BorderStyles borderStyle = BorderStyles.Default;

        public PanelControl() { appearance.Bind(this); }
        public AppearanceObject Appearance { get { return appearance; } }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A panel with a caption: a GroupBox.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A label that sizes itself to its text (once created, so a size from resources shows until then) unless its text wraps.</summary>
    public class LabelControl : Label
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private bool autoSizeSet;

        public LabelControl() { appearance.Bind(this); }

        public AppearanceObject Appearance { get { return appearance; } }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { autoSizeSet = true; base.AutoSize = value; }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            bool wraps = appearance.Options.UseTextOptions && appearance.TextOptions.WordWrap == WordWrap.Wrap;
            if (!autoSizeSet && !wraps)
                base.AutoSize = true;
        }
    }

    /// <summary>A text box whose value is EditValue.</summary>
    public class TextEdit : TextBox
    {
        private RepositoryItemTextEdit properties;

        public TextEdit() { Properties = CreateProperties(); }

        internal virtual RepositoryItemTextEdit CreateProperties() { return new RepositoryItemTextEdit(); }

        public RepositoryItemTextEdit Properties
        {
            get { return properties; }
            private set { properties = value; properties.Attach(this); }
        }

        internal virtual void ApplyProperties()
        {
            ReadOnly = properties.ReadOnly;
            properties.Appearance.ApplyTo(this);
        }

        /// <summary>
        /// Always a string in this stub, read back from Text: an int 5 set here comes back as "5",
        /// and null comes back as an empty string, whereas DevExpress keeps the object that was
        /// assigned.
        /// </summary>
        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? string.Empty : value.ToString(); }
        }
    }

    /// <summary>A link: shows Properties.Caption as a link and raises OpenLink when clicked.</summary>
    public class HyperLinkEdit : LinkLabel
    {
        private readonly RepositoryItemHyperLinkEdit properties = new RepositoryItemHyperLinkEdit();

        public HyperLinkEdit() { properties.Attach(this); }

        public RepositoryItemHyperLinkEdit Properties { get { return properties; } }
        public event OpenLinkEventHandler OpenLink;

        internal void ApplyProperties()
        {
            Text = properties.Caption;
            properties.Appearance.ApplyTo(this);
        }

        /// <summary>
        /// Only raises OpenLink; DevExpress also opens the link itself unless a handler sets
        /// Handled, and these event args have no Handled.
        /// </summary>
        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            if (OpenLink != null)
                OpenLink(this, new OpenLinkEventArgs());
        }
    }

    /// <summary>A picture box showing EditValue (an Image).</summary>
    public class PictureEdit : PictureBox
    {
        private readonly RepositoryItemPictureEdit properties = new RepositoryItemPictureEdit();
        private object editValue;

        public PictureEdit() { properties.Attach(this); SizeMode = PictureBoxSizeMode.CenterImage; }

        public RepositoryItemPictureEdit Properties { get { return properties; } }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value;
                Image = value as Image;
                if (value is byte[])
                {
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream((byte[])value))
                        Image = new Bitmap(System.Drawing.Image.FromStream(ms));
                }
                ApplyProperties();
            }
        }

        internal void ApplyProperties()
        {
            properties.Appearance.ApplyTo(this);
            BorderStyle = properties.BorderStyle == BorderStyles.NoBorder || properties.BorderStyle == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            switch (properties.SizeMode)
            {
                case PictureSizeMode.Stretch: SizeMode = PictureBoxSizeMode.StretchImage; break;
                case PictureSizeMode.Squeeze:
                    // fit without enlarging
                    SizeMode = Image != null && (Image.Width > ClientSize.Width || Image.Height > ClientSize.Height) ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.CenterImage;
                    break;
                default: SizeMode = PictureBoxSizeMode.Normal; break;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (properties.SizeMode == PictureSizeMode.Squeeze)
                ApplyProperties();
        }
    }

    /// <summary>A list box; SelectedValue gives the selected item itself when no ValueMember is set.</summary>
    public class ListBoxControl : ListBox, ISupportInitialize
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        public ListBoxControl() { IntegralHeight = false; appearance.Bind(this); }
        public AppearanceObject Appearance { get { return appearance; } }

        public new object SelectedValue
        {
            get { return string.IsNullOrEmpty(ValueMember) ? SelectedItem : base.SelectedValue; }
            set { base.SelectedValue = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ImageListBoxControl : ListBoxControl
    {
        /// <summary>
        /// These three are only stored in this stub: hovered items are not highlighted or selected
        /// as they are in DevExpress.
        /// </summary>
        public HighlightStyle HighlightedItemStyle { get; set; }
        public bool HotTrackItems { get; set; }
        public HotTrackSelectMode HotTrackSelectMode { get; set; }
    }

    /// <summary>A group of radio buttons built from Properties.Items; SelectedIndex selects one.</summary>
    public class RadioGroup : Panel
    {
        private readonly RepositoryItemRadioGroup properties = new RepositoryItemRadioGroup();
        private readonly List<RadioButton> buttons = new List<RadioButton>();
        private int selectedIndex = -1;
        private bool building;

        public RadioGroup()
        {
            properties.Attach(this);
            properties.Items.Changed += delegate { BuildButtons(); };
        }

        public RepositoryItemRadioGroup Properties { get { return properties; } }
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || value >= properties.Items.Count)
                    value = -1;
                if (selectedIndex == value)
                    return;
                selectedIndex = value;
                building = true;
                for (int i = 0; i < buttons.Count; i++)
                    buttons[i].Checked = i == value;
                building = false;
                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        internal void ApplyProperties() { properties.Appearance.ApplyTo(this); }

        private void BuildButtons()
        {
            SuspendLayout();
            foreach (RadioButton b in buttons)
            {
                Controls.Remove(b);
                b.Dispose();
            }
            buttons.Clear();
            int y = 4;
            for (int i = 0; i < properties.Items.Count; i++)
            {
                RadioButton b = new RadioButton();
                b.Text = properties.Items[i].Description;
                b.AutoSize = true;
                b.Location = new Point(6, y);
                b.Checked = i == selectedIndex;
                b.Tag = i;
                b.CheckedChanged += delegate(object s, EventArgs e)
                {
                    RadioButton rb = (RadioButton)s;
                    if (!building && rb.Checked)
                        SelectedIndex = (int)rb.Tag;
                };
                y += 22;
                buttons.Add(b);
                Controls.Add(b);
            }
            if (selectedIndex >= properties.Items.Count)
                selectedIndex = -1;
            ResumeLayout();
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Style3D }
    public enum PictureSizeMode { Clip, Stretch, Squeeze }

    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        /// <summary>
        /// Internal in this stub, so code outside this library can neither read nor set it, unlike
        /// DevExpress, where Description is public.
        /// </summary>
        internal string Description { get; set; }
        public override string ToString() { return Description; }
    }

    /// <summary>The items of a radio group; any change rebuilds the group's buttons.</summary>
    public class RadioGroupItemCollection : CollectionBase
    {
        internal event EventHandler Changed;
        public RadioGroupItem this[int index] { get { return (RadioGroupItem)List[index]; } }
        public int Add(RadioGroupItem item) { return List.Add(item); }
        protected override void OnClearComplete() { Raise(); }
        protected override void OnInsertComplete(int index, object value) { Raise(); }
        protected override void OnRemoveComplete(int index, object value) { Raise(); }
        private void Raise() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    public class OpenLinkEventArgs : EventArgs
    {
        internal OpenLinkEventArgs() { }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None }
    public enum AutoCompleteType { Default }

    /// <summary>Mask settings of an editor (kept, not enforced).</summary>
    public class MaskProperties
    {
        public AutoCompleteType AutoComplete { get; set; }
        public bool BeepOnError { get; set; }
        public string EditMask { get; set; }
        public bool IgnoreMaskBlank { get; set; }
        public MaskType MaskType { get; set; }
        public char PlaceHolder { get; set; }
        public bool SaveLiteral { get; set; }
        public bool ShowPlaceHolders { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    using DevExpress.XtraEditors.Mask;

    /// <summary>Settings of an editor (its .Properties); a change is handed to the editor at once.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private readonly AppearanceObject appearance = new AppearanceObject();
        private bool readOnly;
        internal Action ApplyToOwner;

        internal RepositoryItem() { appearance.Changed += delegate { Changed(); }; }

        internal void Changed()
        {
            if (ApplyToOwner != null)
                ApplyToOwner();
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public bool AutoHeight { get; set; }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; Changed(); } }
        public void BeginInit() { }
        public void EndInit() { Changed(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly MaskProperties mask = new MaskProperties();
        public MaskProperties Mask { get { return mask; } }
        /// <summary>
        /// Only stored: this stub never shows the prompt, while DevExpress draws it in the editor
        /// while the editor is empty.
        /// </summary>
        public string NullValuePrompt { get; set; }
        internal void Attach(TextEdit edit) { ApplyToOwner = edit.ApplyProperties; }

        private char passwordChar;

        /// <summary>The character the editor shows in place of each typed one ('\0': the text itself).</summary>
        public char PasswordChar
        {
            get { return passwordChar; }
            set
            {
                passwordChar = value;
                System.Windows.Forms.TextBox owner = ApplyToOwner == null ? null : ApplyToOwner.Target as System.Windows.Forms.TextBox;
                if (owner != null)
                    owner.PasswordChar = value;
            }
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit
    {
        private string caption;
        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        internal void Attach(HyperLinkEdit edit) { ApplyToOwner = edit.ApplyProperties; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private BorderStyles borderStyle;
        private PictureSizeMode sizeMode;
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; Changed(); } }
        public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; Changed(); } }
        /// <summary>
        /// Only stored: no context menu appears here, whereas DevExpress shows the picture editor's
        /// menu when this is true.
        /// </summary>
        public bool ShowMenu { get; set; }
        internal void Attach(PictureEdit edit) { ApplyToOwner = edit.ApplyProperties; }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private readonly RadioGroupItemCollection items = new RadioGroupItemCollection();
        public RadioGroupItemCollection Items { get { return items; } }
        internal void Attach(RadioGroup edit) { ApplyToOwner = edit.ApplyProperties; }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    internal static class NamespaceAnchor { }
}
