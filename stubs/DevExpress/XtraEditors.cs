// Stand-in for DevExpress.XtraEditors (editors, panels, buttons, message box) and its Controls and
// Mask namespaces: each editor hosts a System.Windows.Forms control docked inside it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : Control
    {
        internal readonly RepositoryItem props;
        internal readonly Control Inner;

        protected BaseEdit()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            props = CreateProperties();
            Inner = CreateInner();
            Inner.Dock = DockStyle.Fill;
            Inner.Click += (s, e) => OnClick(e);
            Inner.DoubleClick += (s, e) => OnDoubleClick(e);
            Inner.TextChanged += (s, e) => OnTextChanged(e);
            Inner.KeyDown += InnerKeyDown;
            Controls.Add(Inner);
            props.Owner = this;
            ApplyProperties();
        }

        protected override Size DefaultSize => new Size(100, 20);

        /// <summary>
        /// The value is kept only as text in this stub: setting 5 reads back the string "5", and
        /// null or DBNull read back "". DevExpress returns EditValue as it was assigned, keeping
        /// its type.
        /// </summary>
        public virtual object EditValue
        {
            get { return Text; }
            set { Text = value == null || value is DBNull ? "" : Convert.ToString(value); }
        }

        public override string Text
        {
            get { return Inner == null ? base.Text : Inner.Text; }
            set { if (Inner == null) base.Text = value; else Inner.Text = value; }
        }

        public bool EnterMoveNextControl { get; set; }
        public IDXMenuManager MenuManager { get; set; }
        /// <summary>
        /// ToolTipTitle and MenuManager are only stored in this stub; no tooltip or menu manager is
        /// used.
        /// </summary>
        public string ToolTipTitle { get; set; }

        internal virtual RepositoryItem CreateProperties() => new RepositoryItemTextEdit();

        internal virtual Control CreateInner() => new TextBox();

        internal virtual void ApplyProperties()
        {
            // Only Appearance.BackColor is applied in this stub, and an empty colour leaves the
            // editor as it is. ForeColor is never applied, and Options.UseBackColor is not
            // checked, unlike DevExpress, which applies both colours according to the Use flags.
            Color back = props.Appearance.BackColor;
            if (back.IsEmpty) return;
            BackColor = back;
            try
            {
                Inner.BackColor = back;
            }
            catch (ArgumentException)
            {
                // The inner control does not take a transparent colour.
            }
        }

        private void InnerKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
            if (EnterMoveNextControl && e.KeyCode == Keys.Enter && !e.Handled)
            {
                FindForm()?.SelectNextControl(this, true, true, true, true);
                e.Handled = e.SuppressKeyPress = true;
            }
        }
    }

    public class TextEdit : BaseEdit
    {
        public RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)props;

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is TextBox box)
                box.ReadOnly = props.ReadOnly || (props as RepositoryItemButtonEdit)?.TextEditStyle == TextEditStyles.HideTextEditor;
        }
    }

    public class ButtonEdit : TextEdit
    {
        private readonly List<Button> buttons = new List<Button>();

        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)props;

        public event ButtonPressedEventHandler ButtonClick;

        internal override RepositoryItem CreateProperties() => new RepositoryItemButtonEdit();

        // Raised on a button click, also while the editor is read-only.
        protected virtual void OnButtonClick(ButtonPressedEventArgs e)
        {
            ButtonClick?.Invoke(this, e);
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            // Date and combo editors have their own drop-down arrow.
            List<EditorButton> list = Properties.Buttons.List;
            if (!(Inner is TextBox) || buttons.Count == list.Count) return;
            foreach (Button b in buttons)
            {
                Controls.Remove(b);
                b.Dispose();
            }
            buttons.Clear();
            foreach (EditorButton eb in list)
            {
                Button b = new Button { Dock = DockStyle.Right, Width = 22, TabStop = false, Padding = Padding.Empty };
                string text = eb.Kind == ButtonPredefines.Combo ? "v" : "...";
                // Mono draws no text on a button this low, so the glyph is painted here.
                b.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, text, b.Font, b.ClientRectangle, b.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                b.Click += (s, e) => OnButtonClick(new ButtonPressedEventArgs(eb));
                buttons.Add(b);
                Controls.Add(b);
            }
            Inner.BringToFront();
        }
    }

    public class DateEdit : ButtonEdit
    {
        private bool isNull = true;
        private bool setting;

        private DateTimePicker Picker => (DateTimePicker)Inner;

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)props;

        public DateTime DateTime
        {
            get { return isNull ? DateTime.MinValue : Picker.Value; }
            set { SetDate(value); }
        }

        public override object EditValue
        {
            get { return isNull ? null : (object)Picker.Value; }
            set
            {
                DateTime d;
                if (value is DateTime)
                    SetDate((DateTime)value);
                else if (value is string && DateTime.TryParse((string)value, out d))
                    SetDate(d);
                else
                    SetNull();
            }
        }

        public override string Text
        {
            get { return Inner == null || isNull ? "" : Picker.Value.ToString(Format); }
            set { EditValue = value; }
        }

        /// <summary>
        /// An empty DisplayFormat gives yyyy-MM-dd in this stub; DevExpress falls back to the
        /// current culture's short date pattern. For example, 5 March 2024 shows as 2024-03-05.
        /// </summary>
        private string Format => Properties.DisplayFormat.FormatString.Length > 0 ? Properties.DisplayFormat.FormatString : "yyyy-MM-dd";

        internal override RepositoryItem CreateProperties() => new RepositoryItemDateEdit();

        internal override Control CreateInner()
        {
            DateTimePicker p = new DateTimePicker { Format = DateTimePickerFormat.Custom };
            p.ValueChanged += (s, e) =>
            {
                if (setting) return;
                isNull = false;
                ApplyProperties();
            };
            return p;
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            Picker.Enabled = !props.ReadOnly;
            // A blank custom format shows an empty editor.
            Picker.CustomFormat = isNull ? " " : Format;
        }

        private void SetDate(DateTime d)
        {
            if (d < DateTimePicker.MinimumDateTime || d > DateTimePicker.MaximumDateTime)
            {
                SetNull();
                return;
            }
            setting = true;
            Picker.Value = d;
            setting = false;
            isNull = false;
            ApplyProperties();
        }

        private void SetNull()
        {
            isNull = true;
            ApplyProperties();
        }
    }

    public class ComboBoxEdit : ButtonEdit
    {
        private string value = "";
        private bool applying;

        private ComboBox Combo => (ComboBox)Inner;

        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)props;

        public override string Text
        {
            get { return value; }
            set { this.value = value ?? ""; ShowValue(); }
        }

        internal override RepositoryItem CreateProperties() => new RepositoryItemComboBox();

        internal override Control CreateInner()
        {
            ComboBox c = new ComboBox();
            EventHandler changed = (s, e) =>
            {
                if (!applying) value = c.Text;
            };
            c.TextChanged += changed;
            c.SelectedIndexChanged += changed;
            return c;
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            applying = true;
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.HideTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            if (Combo.Items.Count != Properties.Items.List.Count)
            {
                Combo.Items.Clear();
                Combo.Items.AddRange(Properties.Items.List.ToArray());
            }
            Combo.Enabled = !props.ReadOnly;
            applying = false;
            ShowValue();
        }

        private void ShowValue()
        {
            if (Inner == null) return;
            applying = true;
            int i = Combo.FindStringExact(value);
            if (i >= 0)
                Combo.SelectedIndex = i;
            else if (Combo.DropDownStyle == ComboBoxStyle.DropDownList)
                Combo.SelectedIndex = -1;
            else
                Combo.Text = value;
            applying = false;
        }
    }

    public class MemoEdit : TextEdit
    {
        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)props;

        internal override RepositoryItem CreateProperties() => new RepositoryItemMemoEdit();

        internal override Control CreateInner() => new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical };
    }

    public class CheckEdit : BaseEdit
    {
        private CheckBox Box => (CheckBox)Inner;

        public RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)props;

        public bool Checked
        {
            get { return Box.Checked; }
            set { Box.Checked = value; }
        }

        public override object EditValue
        {
            get { return Checked; }
            set
            {
                string s = value == null || value is DBNull ? "" : Convert.ToString(value).Trim();
                Checked = value is bool ? (bool)value : s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }

        public bool AutoSizeInLayoutControl { get; set; }

        public event EventHandler CheckedChanged;

        internal override RepositoryItem CreateProperties() => new RepositoryItemCheckEdit();

        internal override Control CreateInner()
        {
            CheckBox c = new CheckBox();
            c.CheckedChanged += (s, e) => CheckedChanged?.Invoke(this, e);
            return c;
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            Box.Text = Properties.Caption;
            Box.AutoCheck = !props.ReadOnly;
            if (Properties.AutoWidth) Width = Box.PreferredSize.Width + 4;
        }
    }

    public class PictureEdit : BaseEdit
    {
        private PictureBox Box => (PictureBox)Inner;

        public RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)props;

        public Image Image
        {
            get { return Box.Image; }
            set { Box.Image = value; }
        }

        // Takes an Image or the bytes of one.
        public override object EditValue
        {
            // The getter always returns the Image, also after a byte array was set, and bytes that
            // do not decode read back as null. DevExpress keeps EditValue as the value that was
            // assigned.
            get { return Image; }
            set
            {
                byte[] bytes = value as byte[];
                Image image = value as Image;
                if (image == null && bytes != null && bytes.Length > 0)
                {
                    try
                    {
                        image = Image.FromStream(new MemoryStream(bytes));
                    }
                    catch (ArgumentException)
                    {
                        image = null;
                    }
                }
                Image = image;
            }
        }

        internal override RepositoryItem CreateProperties() => new RepositoryItemPictureEdit();

        internal override Control CreateInner() => new PictureBox();

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            Box.SizeMode = Properties.SizeMode == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
            Box.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? BorderStyle.None : BorderStyle.FixedSingle;
        }
    }

    public class SimpleButton : Button
    {
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed = () =>
            {
                if (!Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
                if (!Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            BorderStyle = BorderStyle.FixedSingle;
            Padding = new Padding(1);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    // A panel with its Text painted as a caption bar.
    public class GroupControl : PanelControl
    {
        private const int CaptionHeight = 20;

        public GroupControl()
        {
            Padding = new Padding(2, CaptionHeight + 1, 2, 2);
            ResizeRedraw = true;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, r);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, CaptionHeight, r.Right, CaptionHeight);
            r.Inflate(-4, 0);
            TextRenderer.DrawText(e.Graphics, Text, Font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    // Panel1 docked to the left (or top when Horizontal is false), a splitter, Panel2 filling the rest.
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private readonly Splitter splitter = new Splitter();
        private bool horizontal = true;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel();
            Panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
            Controls.AddRange(new Control[] { Panel2, splitter, Panel1 });
            Panel1.Dock = splitter.Dock = DockStyle.Left;
        }

        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }

        public bool Horizontal
        {
            get { return horizontal; }
            set
            {
                int position = SplitterPosition;
                horizontal = value;
                Panel1.Dock = splitter.Dock = value ? DockStyle.Left : DockStyle.Top;
                SplitterPosition = position;
            }
        }

        // The size of Panel1.
        public int SplitterPosition
        {
            get { return horizontal ? Panel1.Width : Panel1.Height; }
            set { if (horizontal) Panel1.Width = value; else Panel1.Height = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SplitGroupPanel : Panel
    {
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // Both overloads show the standard Windows Forms message box rather than the skinned
            // dialog of DevExpress. The buttons, icon and result are passed through unchanged.
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Ellipsis,
        Combo
    }

    public enum TextEditStyles
    {
        Standard,
        HideTextEditor
    }

    public enum PictureSizeMode
    {
        Clip,
        Zoom
    }

    public enum BorderStyles
    {
        Default,
        NoBorder
    }

    public class EditorButton
    {
        internal readonly ButtonPredefines Kind;

        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }
    }

    public class EditorButtonCollection
    {
        private readonly RepositoryItem owner;
        internal readonly List<EditorButton> List = new List<EditorButton>();

        internal EditorButtonCollection(RepositoryItem owner)
        {
            this.owner = owner;
        }

        public void AddRange(EditorButton[] buttons)
        {
            List.AddRange(buttons);
            owner.OnChanged();
        }
    }

    public class ComboBoxItemCollection
    {
        private readonly RepositoryItem owner;
        internal readonly List<object> List = new List<object>();

        internal ComboBoxItemCollection(RepositoryItem owner)
        {
            this.owner = owner;
        }

        public void AddRange(object[] items)
        {
            List.AddRange(items);
            owner.OnChanged();
        }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public string EditMask { get; set; }
    }
}
