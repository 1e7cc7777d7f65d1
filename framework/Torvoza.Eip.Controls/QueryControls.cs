/*
 * Defines the selection-list contract used by FormSelect and a base control that implements it as
 * a filter box over a checked list of one table's ID and name columns. Three subclasses supply the
 * table, the columns and the condition names. Checked IDs are kept in chosen, apart from the
 * filter, so filtering only changes which rows are listed; shown maps list indexes back to IDs.
 * The table is read once, on the first fill after the handle exists. GetCondition turns chosen
 * into a header table and an ID table named header$key$.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Torvoza.Core;
using Torvoza.Fgs.Agent;

namespace Torvoza.Eip.Controls
{
    /// <summary>
    /// A selection list that FormSelect hosts; it builds a condition DataSet.
    /// </summary>
    public interface IQueryControl
    {
        /// <summary>
        /// Checks the IDs of the condition's list table (none for null or an empty set).
        /// </summary>
        void SetFilterValue(DataSet condition);

        /// <summary>
        /// The checked IDs as a condition set; an empty DataSet when nothing is checked.
        /// </summary>
        DataSet GetCondition();

        bool MultiSelect { get; set; }
    }

    /// <summary>
    /// A filter box and a checked list of the IDs and names of one table.
    /// </summary>
    public abstract class QueryControlBase : UserControl, IQueryControl
    {
        /// <summary>
        /// table, idField and nameField pick the source rows. header and key name the condition
        /// tables, and caption goes into the header table's second row.
        /// </summary>
        private readonly string table, idField, nameField, header, key, caption;
        private readonly TextBox txtFilter = new TextBox { Dock = DockStyle.Top };
        private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        private readonly List<string> chosen = new List<string>(), shown = new List<string>();
        private DataTable data;
        /// <summary>
        /// While filling is set, ItemCheck handling and re-entrant fills are skipped, so changes
        /// the code makes to the list do not edit chosen.
        /// </summary>
        private bool multiSelect = true, filling;

        protected QueryControlBase(string table, string idField, string nameField, string header, string key, string caption)
        {
            this.table = table;
            this.idField = idField;
            this.nameField = nameField;
            this.header = header;
            this.key = key;
            this.caption = caption;
            Controls.AddRange(new Control[] { list, txtFilter, new Label { Dock = DockStyle.Top, Text = "查找 (编号/名称)", Height = 18 } });
            txtFilter.TextChanged += (s, e) => Fill();
            list.ItemCheck += List_ItemCheck;
        }

        public bool MultiSelect
        {
            get { return multiSelect; }
            set
            {
                multiSelect = value;
                // Switching to single selection keeps only the first chosen ID.
                if (!value && chosen.Count > 1) chosen.RemoveRange(1, chosen.Count - 1);
                Fill();
            }
        }

        public void SetFilterValue(DataSet condition)
        {
            chosen.Clear();
            // Single mode takes at most one ID. For example, a condition listing A, B and C gives
            // chosen = [A].
            chosen.AddRange(AdjustGoodsFlat.ConditionIDs(condition, header, idField).Take(multiSelect ? int.MaxValue : 1));
            // Clearing the filter with filling set stops TextChanged from filling early. The one
            // Fill call below then lists everything.
            filling = true;
            txtFilter.Text = "";
            filling = false;
            Fill();
        }

        public DataSet GetCondition()
        {
            DataSet ds = new DataSet();
            // Once the table is loaded, IDs come out in the table's order, and any ID not in the
            // table is dropped. Before loading, chosen is used as it stands.
            List<string> ids = data == null ? chosen : data.Rows.Cast<DataRow>().Select(Id).Where(chosen.Contains).ToList();
            if (ids.Count == 0) return ds;
            DataTable dt = ds.Tables.Add(header);
            foreach (string column in new[] { "ID", "Data", "ConditionType", "Caption" }) dt.Columns.Add(column);
            dt.Rows.Add(new object[] { "userno", GlobalObject.UserID, 0, "" });
            dt.Rows.Add(new object[] { key, "", 4, caption });
            // The list table name is, for example, "__goods__$goods_no$" with one Goods_No column.
            // ConditionIDs finds it by the header + "$" prefix.
            dt = ds.Tables.Add(header + "$" + key + "$");
            dt.Columns.Add(idField);
            ids.ForEach(id => dt.Rows.Add(id));
            return ds;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Fill();
        }

        private string Id(DataRow row) => ConvertService.ConvertToString(row[idField]).Trim();

        /// <summary>
        /// Lists the rows that match the filter text (reading the table the first time it is shown).
        /// </summary>
        private void Fill()
        {
            // Fill does nothing while filling is set. It also does nothing before the handle
            // exists while the table is still unread; OnLoad performs the first fill.
            if (filling || !IsHandleCreated && data == null) return;
            if (data == null)
            {
                data = Generic.GetTableData(table, idField + "," + nameField, "ORDER BY " + idField).Tables[0];
                // Chosen IDs that are not in the table are dropped once, when the table is read.
                chosen.RemoveAll(id => !data.Rows.Cast<DataRow>().Any(r => Id(r) == id));
            }
            string filter = txtFilter.Text.Trim();
            filling = true;
            list.BeginUpdate();
            list.Items.Clear();
            shown.Clear();
            foreach (DataRow row in data.Rows)
            {
                string id = Id(row), text = id + "  " + ConvertService.ConvertToString(row[nameField]);
                // The match is case-insensitive over "ID  name". An empty filter matches every
                // row, because IndexOf("") is 0.
                if (text.IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0) continue;
                shown.Add(id);
                // Check marks come from chosen, so they survive filter changes.
                list.Items.Add(text, chosen.Contains(id));
            }
            list.EndUpdate();
            filling = false;
        }

        private void List_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (filling) return;
            // ItemCheck fires before the state changes, and NewValue is the coming state. The ID
            // is removed first and added again only when it is being checked, so it never appears
            // twice.
            chosen.Remove(shown[e.Index]);
            if (e.NewValue != CheckState.Checked) return;
            if (!multiSelect)
            {
                // In single mode, chosen is emptied, which also drops IDs hidden by the filter.
                // Other visible checks are then cleared with filling set, so their events leave
                // chosen alone.
                chosen.Clear();
                filling = true;
                foreach (int i in list.CheckedIndices.Cast<int>().Where(i => i != e.Index).ToList()) list.SetItemChecked(i, false);
                filling = false;
            }
            chosen.Add(shown[e.Index]);
        }
    }

    /// <summary>
    /// Chooses shops (channels) from Customer.
    /// </summary>
    public class QueryCustomer : QueryControlBase
    {
        public QueryCustomer() : base("Customer", "Customer_ID", "Abbrev", "__customer__", "customer_id", "渠道编号")
        {
        }
    }

    /// <summary>
    /// Chooses goods from Goods.
    /// </summary>
    public class QueryGoods : QueryControlBase
    {
        public QueryGoods() : base("Goods", "Goods_No", "Goods_Name", "__goods__", "goods_no", "货品编号")
        {
        }
    }

    /// <summary>
    /// Chooses warehouses from Warehouse.
    /// </summary>
    public class QueryWarehouse : QueryControlBase
    {
        public QueryWarehouse() : base("Warehouse", "Warehouse_No", "Warehouse_Na", "__warehouse__", "warehouse_No", "仓库编号")
        {
        }
    }
}
