// Stand-in (see README): more DevExpress.XtraEditors controls (check, combo, spin, progress, memo) as thin WinForms subclasses (not the vendor's library).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A check box. As in the original control, Click is raised before the box toggles, and a handler that sets Checked
    /// itself takes the place of the toggle. CheckStyle Radio makes check edits with one RadioGroupIndex in a parent act
    /// as radio buttons; UserDefined draws Properties.PictureChecked/Unchecked/Grayed.
    /// </summary>
    public class CheckEdit : CheckBox
    {
        private readonly RepositoryItemCheckEdit properties = new RepositoryItemCheckEdit();

        public CheckEdit()
        {
            AutoCheck = false;
            properties.Attach(this);
        }

        public RepositoryItemCheckEdit Properties { get { return properties; } }

        public object EditValue
        {
            get { return CheckState == CheckState.Indeterminate ? null : (object)Checked; }
            set
            {
                if (value == null || value is DBNull)
                    CheckState = properties.AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
                else
                    Checked = Convert.ToBoolean(value, CultureInfo.InvariantCulture);
            }
        }

        internal void ApplyProperties()
        {
            if (properties.Caption != null)
                Text = properties.Caption;
            ThreeState = properties.AllowGrayed;
            AutoSize = properties.AutoWidth;
            properties.Appearance.ApplyTo(this);
            Invalidate();
        }

        private bool setDuringClick;

        /// <summary>Checked; setting it from a Click handler takes the place of the toggle.</summary>
        public new bool Checked
        {
            get { return base.Checked; }
            set { setDuringClick = true; base.Checked = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            CheckState before = CheckState;
            setDuringClick = false;
            base.OnClick(e);
            if (properties.ReadOnly || setDuringClick || CheckState != before)
                return;
            if (properties.CheckStyle == CheckStyles.Radio)
                Checked = true;
            else if (before == CheckState.Unchecked)
                CheckState = CheckState.Checked;
            else if (before == CheckState.Checked && properties.AllowGrayed)
                CheckState = CheckState.Indeterminate;
            else
                CheckState = CheckState.Unchecked;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && properties.CheckStyle == CheckStyles.Radio && Parent != null)
            {
                foreach (Control c in Parent.Controls)
                {
                    CheckEdit other = c as CheckEdit;
                    if (other != null && other != this && other.properties.CheckStyle == CheckStyles.Radio
                        && other.properties.RadioGroupIndex == properties.RadioGroupIndex)
                        other.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image picture = null;
            if (properties.CheckStyle == CheckStyles.UserDefined)
                picture = CheckState == CheckState.Checked ? properties.PictureChecked : CheckState == CheckState.Indeterminate ? properties.PictureGrayed : properties.PictureUnchecked;
            if (properties.CheckStyle != CheckStyles.Radio && picture == null)
            {
                base.OnPaint(e);
                return;
            }
            using (Brush b = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(b, ClientRectangle);
            Rectangle box = new Rectangle(0, (Height - 13) / 2, 13, 13);
            if (picture != null)
                e.Graphics.DrawImage(picture, new Rectangle(0, (Height - 16) / 2, 16, 16));
            else
                ControlPaint.DrawRadioButton(e.Graphics, box, (Checked ? ButtonState.Checked : ButtonState.Normal) | (Enabled ? 0 : ButtonState.Inactive));
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(18, 0, Width - 18, Height), Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    /// <summary>A combo box; Properties.Items are its items, TextEditStyle DisableTextEditor makes it a drop-down list.</summary>
    public class ComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemComboBox properties;

        public ComboBoxEdit()
        {
            properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get { return properties; } }
        /// <summary>
        /// MenuManager is only stored here and nothing reads it; in DevExpress it sets the manager
        /// that supplies the editor's context menus.
        /// </summary>
        public object MenuManager { get; set; }

        public object EditValue
        {
            get { return SelectedItem ?? (object)Text; }
            set
            {
                int i = value == null ? -1 : Items.IndexOf(value);
                if (i >= 0 || value == null)
                    SelectedIndex = i;
                else if (DropDownStyle != ComboBoxStyle.DropDownList)
                    Text = value.ToString();
            }
        }

        internal void ApplyProperties()
        {
            DropDownStyle = properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            properties.Appearance.ApplyTo(this);
        }
    }

    /// <summary>A number box (NumericUpDown) limited by Properties.MinValue/MaxValue.</summary>
    public class SpinEdit : NumericUpDown
    {
        private readonly RepositoryItemSpinEdit properties = new RepositoryItemSpinEdit();

        public SpinEdit() { properties.Attach(this); }

        public RepositoryItemSpinEdit Properties { get { return properties; } }

        /// <summary>The number, with text typed but not yet validated taken in first.</summary>
        public new decimal Value { get { ValidateEditText(); return base.Value; } set { base.Value = value; } }

        internal void ApplyProperties()
        {
            bool unlimited = properties.MinValue == 0 && properties.MaxValue == 0;
            Minimum = unlimited ? decimal.MinValue : properties.MinValue;
            Maximum = unlimited ? decimal.MaxValue : properties.MaxValue;
            DecimalPlaces = properties.IsFloatValue ? 2 : 0;
            ReadOnly = properties.ReadOnly;
            properties.Appearance.ApplyTo(this);
        }
    }

    /// <summary>A progress bar; its Text is the position (as in the original control).</summary>
    public class ProgressBarControl : ProgressBar
    {
        private readonly RepositoryItemProgressBar properties = new RepositoryItemProgressBar();

        public ProgressBarControl() { properties.Attach(this); }

        public RepositoryItemProgressBar Properties { get { return properties; } }

        public override string Text
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
            set
            {
                int v;
                if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                    v = Minimum;
                Value = Math.Max(Minimum, Math.Min(Maximum, v));
            }
        }

        internal void ApplyProperties() { properties.Appearance.ApplyTo(this); }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum CheckStyles { Standard, Radio, UserDefined }
    public enum StyleIndeterminate { Grayed }
    public enum TextEditStyles { Standard, DisableTextEditor }
    public enum ButtonPredefines { Combo }

    /// <summary>A button of a button edit (the WinForms counterparts draw their own).</summary>
    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { }
    }

    public class EditorButtonCollection : CollectionBase
    {
        public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) List.Add(b); }
    }

    /// <summary>The items of a combo box: the combo box's own item list.</summary>
    public class ComboBoxItemCollection
    {
        private readonly ComboBox.ObjectCollection items;
        internal ComboBoxItemCollection(ComboBox.ObjectCollection items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public int Add(object item) { return items.Add(item); }
        public void AddRange(object[] newItems) { items.AddRange(newItems); }
        public void Clear() { items.Clear(); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption;
        private bool allowGrayed, autoWidth;
        private CheckStyles checkStyle;
        private int radioGroupIndex = -1;
        private Image pictureChecked, pictureUnchecked, pictureGrayed;

        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public bool AllowGrayed { get { return allowGrayed; } set { allowGrayed = value; Changed(); } }
        public bool AutoWidth { get { return autoWidth; } set { autoWidth = value; Changed(); } }
        public CheckStyles CheckStyle { get { return checkStyle; } set { checkStyle = value; Changed(); } }
        public int RadioGroupIndex { get { return radioGroupIndex; } set { radioGroupIndex = value; Changed(); } }
        /// <summary>
        /// NullStyle is stored but never read, so a null EditValue shows grayed only when
        /// AllowGrayed is set and unchecked otherwise; in DevExpress this property chooses how a
        /// null value is drawn.
        /// </summary>
        public StyleIndeterminate NullStyle { get; set; }
        public Image PictureChecked { get { return pictureChecked; } set { pictureChecked = value; Changed(); } }
        public Image PictureUnchecked { get { return pictureUnchecked; } set { pictureUnchecked = value; Changed(); } }
        public Image PictureGrayed { get { return pictureGrayed; } set { pictureGrayed = value; Changed(); } }
        /// <summary>
        /// The three DisplayValue properties are only stored and nothing reads them; in DevExpress
        /// they give the text shown for the checked, unchecked and grayed states.
        /// </summary>
        public object DisplayValueChecked { get; set; }
        public object DisplayValueUnchecked { get; set; }
        public object DisplayValueGrayed { get; set; }
        internal void Attach(CheckEdit edit) { ApplyToOwner = edit.ApplyProperties; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();
        private TextEditStyles textEditStyle;
        public EditorButtonCollection Buttons { get { return buttons; } }
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; Changed(); } }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection items;
        internal RepositoryItemComboBox(ComboBoxEdit edit)
        {
            items = new ComboBoxItemCollection(edit.Items);
            ApplyToOwner = edit.ApplyProperties;
        }
        public ComboBoxItemCollection Items { get { return items; } }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal minValue, maxValue;
        private bool isFloatValue = true;
        public decimal MinValue { get { return minValue; } set { minValue = value; Changed(); } }
        public decimal MaxValue { get { return maxValue; } set { maxValue = value; Changed(); } }
        public bool IsFloatValue { get { return isFloatValue; } set { isFloatValue = value; Changed(); } }
        internal void Attach(SpinEdit edit) { ApplyToOwner = edit.ApplyProperties; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        internal void Attach(ProgressBarControl edit) { ApplyToOwner = edit.ApplyProperties; }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    internal static class NamespaceAnchor { }
}
