/*
 * A pick-one dialog over FilterTable that the caller configures through its properties before
 * showing it. OnLoad builds one read-only column per listed field, binds the grid to a DataView
 * and applies the initial filter text. Typing filters the view by a substring of the FilterFieldID
 * column. OK or a double-click on a row stores the current row in DataRowReturn and closes with
 * OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Torvoza.Controls
{
    /// <summary>
    /// 单选对话框：列出 FilterTable 的 FieldList 列，可按 FilterFieldID 过滤，返回选中的行。
    /// </summary>
    public class SelectFormEx : System.Windows.Forms.Form
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AutoGenerateColumns = false, AllowUserToAddRows = false,
            AllowUserToDeleteRows = false, MultiSelect = false, RowHeadersWidth = 24, BackgroundColor = SystemColors.Window,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };
        private readonly TextBox txtFilter = new TextBox { Location = new Point(100, 9), Width = 220 };
        private readonly Label lblFilter = new Label { Location = new Point(8, 12), Width = 90, TextAlign = ContentAlignment.TopRight };
        private DataView view;

        public SelectFormEx()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(760, 420);
            Panel top = new Panel { Dock = DockStyle.Top, Height = 38 };
            top.Controls.AddRange(new Control[] { lblFilter, txtFilter });
            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 6, 8, 0) };
            Button btnOK = new Button { Text = "确定", Width = 75 };
            Button btnCancel = new Button { Text = "取消", Width = 75, DialogResult = DialogResult.Cancel };
            bottom.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.AddRange(new Control[] { grid, top, bottom });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            btnOK.Click += (s, e) => Choose();
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Choose(); };
            txtFilter.TextChanged += (s, e) => ApplyFilter();
        }

        public string ModuleName { get; set; }
        public string FilterFieldID { get; set; }
        public string FilterTagID { get; set; }
        public string FilterValueID { get; set; }
        public DataTable FilterTable { get; set; }
        public string[] FieldCaptionList { get; set; }
        public string[] FieldList { get; set; }

        /// <summary>
        /// 选中的 FilterTable 行。
        /// </summary>
        public DataRow DataRowReturn { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            Text = ModuleName;
            lblFilter.Text = FilterTagID;
            if (FilterTable != null)
            {
                // Without FieldList every column of the table is shown. Fields the table lacks are
                // skipped but still advance the index, so captions stay paired with FieldList by
                // position.
                string[] fields = FieldList ?? FilterTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
                for (int i = 0; i < fields.Length; i++)
                {
                    if (!FilterTable.Columns.Contains(fields[i])) continue;
                    string caption = FieldCaptionList != null && i < FieldCaptionList.Length ? FieldCaptionList[i] : fields[i];
                    grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = fields[i], HeaderText = caption, Name = fields[i] });
                }
                view = new DataView(FilterTable);
                grid.DataSource = view;
            }
            // Setting the text filters through TextChanged only when the text changes, so the
            // explicit call also covers an unchanged value.
            txtFilter.Text = FilterValueID ?? "";
            ApplyFilter();
            grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            ActiveControl = txtFilter;
            base.OnLoad(e);
        }

        private void ApplyFilter()
        {
            // Without a view, or a FilterFieldID naming one of the table's columns, no filtering
            // happens and typing has no effect.
            if (view == null || string.IsNullOrEmpty(FilterFieldID) || !FilterTable.Columns.Contains(FilterFieldID)) return;
            StringBuilder text = new StringBuilder();
            // Wildcards and brackets are wrapped in brackets so they match literally, and quotes
            // are doubled for the string literal; e.g. "50%" becomes "50[%]".
            foreach (char c in txtFilter.Text)
                text.Append(c == '*' || c == '%' || c == '[' || c == ']' ? "[" + c + "]" : c == '\'' ? "''" : c.ToString());
            // The column is converted to text so numeric fields can be searched too, and an empty
            // text clears the filter. E.g. field Code with text A1 gives CONVERT([Code],
            // 'System.String') LIKE '%A1%'.
            view.RowFilter = text.Length == 0 ? "" : string.Format("CONVERT([{0}], 'System.String') LIKE '%{1}%'", FilterFieldID.Replace("]", "\\]"), text);
        }

        private void Choose()
        {
            // Without a current row, e.g. in an empty or fully filtered grid, OK does nothing and
            // the dialog stays open.
            DataRowView row = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
            if (row == null) return;
            DataRowReturn = row.Row;
            DialogResult = DialogResult.OK;
        }
    }
}
