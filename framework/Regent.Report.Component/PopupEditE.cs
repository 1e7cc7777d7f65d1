/*
 * A read-only text box with a "..." button shows the chosen rows of DataTable2, joined by commas.
 * The button opens a two-list dialog that moves rows between the available table DataTable1 and
 * the chosen one. Rows are matched by key, which is the ID column when a table has one and
 * otherwise the caption. On OK, Apply copies moved rows into their target tables and drops them
 * from the source ones. It then reassigns DataTable2 so the text refreshes, and saves the chosen
 * table for ReportHelper.Operator and Module.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Regent.Report.Define;

namespace Regent.Report.Component
{
    /// <summary>
    /// Shows the chosen items (DataTable2, by ID and Caption); its dialog moves items between them and
    /// the available ones (DataTable1) and saves the choice per operator and Module.
    /// </summary>
    public class PopupEditE : UserControl
    {
        private readonly TextBox txt = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
        private DataTable dataTable2;

        public PopupEditE()
        {
            Button btn = new Button { Dock = DockStyle.Right, Width = 22, TabStop = false };
            btn.Click += (s, e) => ShowDialog();
            // Painted here: on Mono a 20-pixel-high button leaves no room for its own text.
            btn.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, "...", btn.Font, btn.ClientRectangle, btn.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            Controls.AddRange(new Control[] { txt, btn });
            Size = new Size(200, 20);
        }

        public string Caption { get; set; }

        /// <summary>
        /// The available items (ID, Caption, ...).
        /// </summary>
        public DataTable DataTable1 { get; set; }

        /// <summary>
        /// The chosen items, shown by Caption. Items of a replaced table that the new one lacks go back to DataTable1.
        /// </summary>
        public DataTable DataTable2
        {
            get { return dataTable2; }
            set
            {
                // Rows of the old table that are neither in the new table nor already available
                // are copied back to DataTable1, so no item is lost when a caller replaces the
                // chosen set. E.g. old {A,B}, new {B}, available {C}: A is added to DataTable1.
                if (dataTable2 != null && DataTable1 != null && value != null && value != dataTable2)
                {
                    HashSet<string> keep = new HashSet<string>(Keys(value).Concat(Keys(DataTable1)));
                    foreach (DataRow row in dataTable2.Rows.Cast<DataRow>().Where(r => !keep.Contains(Key(r))).ToList()) CopyRow(row, DataTable1);
                }
                dataTable2 = value;
                txt.Text = string.Join(",", Rows(value).Select(CaptionOf));
            }
        }

        public ReportHelper.DataValueType DataValueType { get; set; }

        public string KeyName { get; set; }

        /// <summary>
        /// The module the choice is saved for (not saved when empty).
        /// </summary>
        public string Module { get; set; }

        /// <summary>
        /// Whether the text is read-only; the button works either way.
        /// </summary>
        public bool ReadOnly
        {
            get { return txt.ReadOnly; }
            set { txt.ReadOnly = value; }
        }

        /// <summary>
        /// ToArray takes a snapshot, so callers such as Apply can remove rows from the table while
        /// walking the result.
        /// </summary>
        private static IEnumerable<DataRow> Rows(DataTable dt) => dt == null ? new DataRow[0] : dt.Rows.Cast<DataRow>().ToArray();

        private static string CaptionOf(DataRow row) => Convert.ToString(row.Table.Columns.Contains("Caption") ? row["Caption"] : row[0]);

        /// <summary>
        /// Keys compare across tables only when both use the same kind, so an ID in one table never
        /// matches a caption in another.
        /// </summary>
        private static string Key(DataRow row) => row.Table.Columns.Contains("ID") ? Convert.ToString(row["ID"]) : CaptionOf(row);

        private static IEnumerable<string> Keys(DataTable dt) => Rows(dt).Select(Key);

        private static void CopyRow(DataRow row, DataTable to)
        {
            DataRow copy = to.NewRow();
            // Only columns present in both tables are copied and the others keep the target's
            // defaults, so tables with different columns can exchange rows.
            foreach (DataColumn column in to.Columns.Cast<DataColumn>().Where(c => row.Table.Columns.Contains(c.ColumnName))) copy[column] = row[column.ColumnName];
            to.Rows.Add(copy);
        }

        private static ListBox List(Form form, string title, DockStyle dock, IEnumerable<DataRow> rows)
        {
            ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, SelectionMode = SelectionMode.MultiExtended };
            list.Items.AddRange(rows.Select(r => (object)new Item(r)).ToArray());
            GroupBox box = new GroupBox { Text = title, Dock = dock, Width = 200 };
            box.Controls.Add(list);
            form.Controls.Add(box);
            return list;
        }

        private void ShowDialog()
        {
            if (DataTable1 == null && dataTable2 == null) return;
            // Rows whose key is already chosen are left out of the left list, so an item present
            // in both tables is offered once.
            HashSet<string> chosen = new HashSet<string>(Keys(dataTable2));
            using (Form form = new Form { Text = string.IsNullOrEmpty(Caption) ? "输出项" : Caption, ClientSize = new Size(470, 340), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, Padding = new Padding(6) })
            {
                Panel middle = new Panel { Dock = DockStyle.Fill };
                form.Controls.Add(middle);
                ListBox left = List(form, "可选项", DockStyle.Left, Rows(DataTable1).Where(r => !chosen.Contains(Key(r))));
                ListBox right = List(form, "已选项", DockStyle.Right, Rows(dataTable2));
                string[] texts = { ">", ">>", "<", "<<" };
                for (int i = 0; i < texts.Length; i++)
                {
                    // Buttons 0 and 1 move left to right and 2 and 3 move back, and odd indexes
                    // move every item; e.g. i = 3 is "<<", with toRight false and all true.
                    bool toRight = i < 2, all = i % 2 == 1;
                    Button b = new Button { Text = texts[i], Bounds = new Rectangle(8, 50 + i * 32, 40, 26) };
                    b.Click += (s, e) => MoveItems(toRight ? left : right, toRight ? right : left, all);
                    middle.Controls.Add(b);
                }
                left.DoubleClick += (s, e) => MoveItems(left, right, false);
                right.DoubleClick += (s, e) => MoveItems(right, left, false);
                FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 6, 0, 0) };
                Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK }, cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
                bar.Controls.AddRange(new Control[] { cancel, ok });
                form.Controls.Add(bar);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                // Cancel or closing leaves both tables untouched, since the moves so far changed
                // only the dialog's list items.
                if (form.ShowDialog(FindForm()) != DialogResult.OK) return;
                Apply(right.Items.Cast<Item>().Select(i => i.Row).ToList(), left.Items.Cast<Item>().Select(i => i.Row));
            }
        }

        private static void MoveItems(ListBox from, ListBox to, bool all)
        {
            // The items are copied to a list first because removing from the collection being
            // enumerated would throw.
            foreach (object item in (all ? from.Items : (System.Collections.IList)from.SelectedItems).Cast<object>().ToList())
            {
                from.Items.Remove(item);
                to.Items.Add(item);
            }
        }

        /// <summary>
        /// Moves the rows into their new tables (keeping each table's columns) and saves the choice.
        /// </summary>
        private void Apply(List<DataRow> chosenRows, IEnumerable<DataRow> availableRows)
        {
            // With no chosen table yet, a schema clone of DataTable1 receives the chosen rows.
            DataTable table = dataTable2 ?? DataTable1.Clone();
            HashSet<string> chosen = new HashSet<string>(chosenRows.Select(Key));
            // Rows moved left out of the chosen table are copied into DataTable1, and rows already
            // in DataTable1 stay where they are.
            foreach (DataRow row in availableRows.Where(r => DataTable1 != null && r.Table != DataTable1)) CopyRow(row, DataTable1);
            foreach (DataRow row in chosenRows.Where(r => r.Table != table)) CopyRow(row, table);
            // Removal runs after copying: rows whose key is not chosen leave the chosen table and
            // rows whose key is chosen leave DataTable1, so each key ends up in one table.
            foreach (DataRow row in Rows(table).Where(r => !chosen.Contains(Key(r)))) table.Rows.Remove(row);
            foreach (DataRow row in Rows(DataTable1).Where(r => chosen.Contains(Key(r)))) DataTable1.Rows.Remove(row);
            // Going through the property refreshes the text, and its return-to-available step is
            // skipped because table is either the current table or a new clone with no previous
            // one.
            DataTable2 = table;
            // Saving needs both a Module and an ID column in the table.
            if (!string.IsNullOrEmpty(Module) && table.Columns.Contains("ID")) Torvoza.Fgs.Agent.Report.SaveOutItem(ReportHelper.Operator, Module, table);
        }

        private class Item
        {
            public readonly DataRow Row;

            public Item(DataRow row)
            {
                Row = row;
            }

            public override string ToString() => CaptionOf(Row);
        }
    }
}
