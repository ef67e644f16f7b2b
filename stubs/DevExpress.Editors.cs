// Stand-in for DevExpress.XtraEditors (not served by any registry here): the editors the forms
// use, each built on the matching System.Windows.Forms control. Called members only.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft, MiddleRight, TopCenter, BottomCenter }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public FormIconOptions IconOptions { get; }
    }

    public class FormIconOptions
    {
        private readonly Form form;

        internal FormIconOptions(Form form) { this.form = form; }

        public bool ShowIcon
        {
            get { return form.ShowIcon; }
            set { form.ShowIcon = value; }
        }

        public Icon Icon
        {
            get { return form.Icon; }
            set { if (value != null) form.Icon = value; }
        }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons);
        }
    }

    public class SimpleButtonImageOptions
    {
        private readonly ButtonBase owner;

        internal SimpleButtonImageOptions(ButtonBase owner) { this.owner = owner; }

        public Image Image
        {
            get { return owner.Image; }
            set { owner.Image = value; }
        }

        /// <summary>
        /// In this stub the value is stored but never used: the image always sits left of the text,
        /// as set in the SimpleButton constructor. In DevExpress, ImageOptions.Location places the
        /// image.
        /// </summary>
        public ImageLocation Location { get; set; }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageOptions = new SimpleButtonImageOptions(this);
            Appearance = new AppearanceObject(this);
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public SimpleButtonImageOptions ImageOptions { get; }

        public AppearanceObject Appearance { get; }

        public string ToolTip
        {
            get { return ToolTips.Get(this); }
            set { ToolTips.Set(this, value); }
        }
    }

    public class LabelControl : Label
    {
        private BorderStyles borderStyle;

        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default
                    ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The editor's settings; those that show are handed on to the owner control.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        protected readonly Control owner;

        internal RepositoryItem(Control owner) { this.owner = owner; }

        /// <summary>Raised when the focus leaves the editor.</summary>
        public event EventHandler Leave;

        internal void RaiseLeave(EventArgs e)
        {
            Leave?.Invoke(owner, e);
        }

        /// <summary>
        /// In this stub Mask, DisplayFormat, EditFormat and Buttons are only stored and never reach
        /// the control, so input is neither masked nor formatted and no editor buttons are shown.
        /// In DevExpress, a mask restricts what can be typed into the editor.
        /// </summary>
        public MaskProperties Mask { get; } = new MaskProperties();

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public FormatInfo EditFormat { get; } = new FormatInfo();

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        internal RepositoryItemTextEdit(TextBox owner) : base(owner) { }

        public char PasswordChar
        {
            get { return ((TextBox)owner).PasswordChar; }
            set { ((TextBox)owner).PasswordChar = value; }
        }

        public int MaxLength
        {
            get { return ((TextBox)owner).MaxLength; }
            set { ((TextBox)owner).MaxLength = value; }
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }

        public bool EnterMoveNextControl { get; set; }

        public object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        public string ToolTip
        {
            get { return ToolTips.Get(this); }
            set { ToolTips.Set(this, value); }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (EnterMoveNextControl && e.KeyCode == Keys.Enter && Parent != null)
            {
                Parent.SelectNextControl(this, true, true, true, true);
                e.Handled = true;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Properties.RaiseLeave(e);
        }
    }

    public class ButtonEdit : TextEdit
    {
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        internal RepositoryItemComboBox(ComboBox owner) : base(owner) { }

        public ComboBox.ObjectCollection Items
        {
            get { return ((ComboBox)owner).Items; }
        }

        public TextEditStyles TextEditStyle
        {
            get { return ((ComboBox)owner).DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard; }
            set { ((ComboBox)owner).DropDownStyle = value == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(this);
        }

        public RepositoryItemComboBox Properties { get; }
    }

    public class RepositoryItemSpinEdit : RepositoryItem
    {
        internal RepositoryItemSpinEdit(NumericUpDown owner) : base(owner) { }

        public bool IsFloatValue
        {
            get { return ((NumericUpDown)owner).DecimalPlaces > 0; }
            set { ((NumericUpDown)owner).DecimalPlaces = value ? 2 : 0; }
        }

        public decimal MinValue
        {
            get { return ((NumericUpDown)owner).Minimum; }
            set { ((NumericUpDown)owner).Minimum = value; }
        }

        public decimal MaxValue
        {
            get { return ((NumericUpDown)owner).Maximum; }
            set { ((NumericUpDown)owner).Maximum = value; }
        }
    }

    public class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Properties = new RepositoryItemSpinEdit(this);
        }

        public RepositoryItemSpinEdit Properties { get; }

        public object EditValue
        {
            get { return Value; }
            set { Value = Convert.ToDecimal(value); }
        }

        private bool validating;

        /// <summary>Text set from code is held to MinValue and MaxValue at once.</summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (validating) return;
                validating = true;
                ValidateEditText();
                validating = false;
            }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private HorzAlignment glyphAlignment;

        internal RepositoryItemCheckEdit(CheckBox owner) : base(owner) { }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        public HorzAlignment GlyphAlignment
        {
            get { return glyphAlignment; }
            set
            {
                glyphAlignment = value;
                ((CheckBox)owner).CheckAlign = value == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            }
        }
    }

    /// <summary>Raises Click before its state toggles, as the forms expect.</summary>
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            AutoCheck = false;
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; }

        public string ToolTip
        {
            get { return ToolTips.Get(this); }
            set { ToolTips.Set(this, value); }
        }

        public SuperToolTip SuperTip
        {
            get { return superTip; }
            set
            {
                superTip = value;
                ToolTips.Set(this, value?.ToString());
            }
        }

        private SuperToolTip superTip;

        /// <summary>Set through CheckState, so that CheckStateChanged is raised as well.</summary>
        public new bool Checked
        {
            get { return base.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Checked = !Checked;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public enum ButtonPredefines { Glyph, Combo, Ellipsis }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Combo) { }

        public EditorButton(ButtonPredefines kind) { Kind = kind; }

        public ButtonPredefines Kind { get; }
    }

    public class EditorButtonCollection : System.Collections.Generic.List<EditorButton>
    {
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, DateTime, RegEx, Simple }

    public class MaskProperties
    {
        public string EditMask { get; set; }

        public MaskType MaskType { get; set; }

        public bool SaveLiteral { get; set; }
    }
}
