using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Torvoza.Eip.Controls
{
    /// <summary>
    /// A button edit whose button opens its FormSelect; it keeps the chosen condition set and shows its IDs.
    /// </summary>
    public class ButtonEditSelect : ButtonEdit
    {
        private DataSet condition;
        private FormSelect formSelect;
        private bool isSingleSelect;

        public ButtonEditSelect()
        {
            Properties.TextEditStyle = TextEditStyles.HideTextEditor;
        }

        public bool AllowShutOut { get; set; }

        /// <summary>
        /// The dialog's title.
        /// </summary>
        public string Caption { get; set; }

        public FormSelect FormSelect
        {
            get { return formSelect; }
            set
            {
                if (formSelect != null && formSelect != value) formSelect.Dispose();
                formSelect = value;
            }
        }

        /// <summary>
        /// True: one choice only (set on the current FormSelect).
        /// </summary>
        public bool IsSingleSelect
        {
            get { return isSingleSelect; }
            set
            {
                isSingleSelect = value;
                if (formSelect != null) formSelect.IsMultiSelect = !value;
            }
        }

        /// <summary>
        /// Clearing the text drops the kept condition.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (string.IsNullOrEmpty(value)) condition = null;
            }
        }

        /// <summary>
        /// The kept condition DataSet, or a new empty one when nothing is chosen.
        /// </summary>
        public object GetData() => condition ?? new DataSet();

        /// <summary>
        /// Keeps the condition set and shows the IDs of its list table.
        /// </summary>
        public void ResetDisplayText(DataSet condition)
        {
            Text = string.Join(",", Torvoza.Fgs.Agent.AdjustGoodsFlat.ConditionIDs(condition, null, null));
            this.condition = condition == null || condition.Tables.Count == 0 ? null : condition;
        }

        protected override void OnButtonClick(ButtonPressedEventArgs e)
        {
            base.OnButtonClick(e);
            if (formSelect == null || formSelect.QueryControl == null) return;
            formSelect.Text = Caption ?? "";
            formSelect.QueryCondition = (DataSet)GetData();
            if (formSelect.ShowDialog(FindForm()) == DialogResult.OK) ResetDisplayText(formSelect.QueryControl.GetCondition());
            Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && formSelect != null) formSelect.Dispose();
            base.Dispose(disposing);
        }
    }
}
