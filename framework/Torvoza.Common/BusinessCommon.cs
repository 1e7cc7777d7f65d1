using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Core;
using Torvoza.Fgs.Agent;

namespace Torvoza.Common
{
    /// <summary>
    /// 业务通用方法：提示、日志、条件集、尺码列、导出。
    /// </summary>
    public static class BusinessCommon
    {
        private static readonly string[] HeaderColumns = { "ID", "Data", "ConditionType" };

        public static void ShowMessage(string message, string caption)
        {
            XtraMessageBox.Show(message, string.IsNullOrEmpty(caption) ? "提示" : caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Captions S1..S-max with the item's sizes. Size columns the item has no size for are
        /// hidden when hideUnusedSizes is set, and show their field name when showFieldName is set.
        /// </summary>
        public static void SetGridViewSizeFieldCaption(GridView gridView, string[] sizes, int maxSizeCount, bool hideUnusedSizes, bool showFieldName)
        {
            for (int i = 1; i <= maxSizeCount; i++)
            {
                GridColumn column = gridView.Columns["S" + i];
                if (column == null) continue;
                bool used = sizes != null && i <= sizes.Length;
                column.Caption = used ? sizes[i - 1] : (showFieldName ? column.FieldName : " ");
                if (hideUnusedSizes) column.Visible = used;
            }
        }

        /// <summary>
        /// Shows the size columns that hold a quantity in some row and hides the empty ones, then
        /// fits the columns to their content.
        /// </summary>
        public static void SizeDetailGridSetting(GridView gridView)
        {
            foreach (GridColumn column in gridView.Columns)
            {
                if (!IsSizeField(column.FieldName)) continue;
                column.Visible = Enumerable.Range(0, gridView.RowCount).Any(i => ConvertService.ConvertToInt(gridView.GetRowCellValue(i, column)) != 0);
            }
            gridView.BestFitColumns();
        }

        public static void RecordOperateLogData(short logType, string fileName, string moduleName, string action, string remark1, string remark2)
        {
            Generic.InsertOperateLog(logType, GlobalObject.UserID, fileName, moduleName, action, remark1, remark2);
        }

        /// <summary>
        /// The parameter set that AddFilter fills: one table of Name/Value rows.
        /// </summary>
        public static DataSet GetFilterDataSet()
        {
            DataTable dt = new DataTable("Filter");
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("Value", typeof(object));
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        public static void AddFilter(string name, object value, DataTable filterTable)
        {
            filterTable.Rows.Add(name, value);
        }

        /// <summary>
        /// Flattens a condition set into one table of cells (TableName, RowNo, FieldName, Data).
        /// Without includeListTables only the header tables (ID, Data, ConditionType) are kept.
        /// </summary>
        public static DataTable GetConditionDataSetToTable(DataSet ds, bool includeListTables)
        {
            DataTable flat = new DataTable("Condition");
            flat.Columns.Add("TableName", typeof(string));
            flat.Columns.Add("RowNo", typeof(int));
            flat.Columns.Add("FieldName", typeof(string));
            flat.Columns.Add("Data", typeof(string));
            if (ds == null) return flat;
            foreach (DataTable dt in ds.Tables)
            {
                if (!includeListTables && !HeaderColumns.All(dt.Columns.Contains)) continue;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    foreach (DataColumn column in dt.Columns)
                    {
                        object value = dt.Rows[i][column];
                        flat.Rows.Add(dt.TableName, i, column.ColumnName, value == DBNull.Value ? null : Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                }
            }
            return flat;
        }

        /// <summary>
        /// Rebuilds the condition set that GetConditionDataSetToTable flattened.
        /// </summary>
        public static DataSet GetConditionTableToDataSet(DataTable flat)
        {
            DataSet ds = new DataSet();
            if (flat == null) return ds;
            foreach (DataRow cell in flat.Rows)
            {
                string tableName = ConvertService.ConvertToString(cell["TableName"]);
                string fieldName = ConvertService.ConvertToString(cell["FieldName"]);
                int rowNo = ConvertService.ConvertToInt(cell["RowNo"]);
                DataTable dt = ds.Tables.Contains(tableName) ? ds.Tables[tableName] : ds.Tables.Add(tableName);
                if (!dt.Columns.Contains(fieldName)) dt.Columns.Add(fieldName, typeof(string));
                while (dt.Rows.Count <= rowNo) dt.Rows.Add(dt.NewRow());
                dt.Rows[rowNo][fieldName] = cell["Data"];
            }
            return ds;
        }

        /// <summary>
        /// The channel's value of a channel option, or "" when it has none.
        /// </summary>
        public static string GetChannelOption(string optionName, string customerID)
        {
            DataTable dt = Generic.SelectTableDataByID("ChannelOption", "Name, Value", "Customer_ID", customerID.Trim());
            DataRow row = dt.Rows.Cast<DataRow>().FirstOrDefault(r => ConvertService.ConvertToString(r["Name"]) == optionName);
            return row == null ? "" : ConvertService.ConvertToString(row["Value"]);
        }

        /// <summary>
        /// Writes the view's visible columns and rows, as shown, to a CSV file that Excel opens,
        /// in a file the user picks. With showMessage the user is told when it is written.
        /// </summary>
        public static void GridViewExportToExcel(GridView gridView, bool showMessage)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "CSV (*.csv)|*.csv", FileName = "导出.csv" })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                List<GridColumn> columns = gridView.VisibleColumns.Cast<GridColumn>().ToList();
                StringBuilder text = new StringBuilder();
                // A banded column's header names its band too, as in "旗舰店销售".
                text.AppendLine(string.Join(",", columns.Select(c => CsvField(((c as BandedGridColumn)?.OwnerBand?.Caption ?? "") + c.Caption))));
                for (int i = 0; i < gridView.RowCount; i++)
                {
                    text.AppendLine(string.Join(",", columns.Select(c => CsvField(gridView.GetRowCellDisplayText(i, c)))));
                }
                File.WriteAllText(dialog.FileName, text.ToString(), new UTF8Encoding(true));
                if (showMessage) ShowMessage("导出成功：" + dialog.FileName, "");
            }
        }

        /// <summary>
        /// IsNull(S1,0)+...+IsNull(Sn,0), the expression of a row's total over its sizes.
        /// </summary>
        public static string GetSizeTotalExpression(int maxSizeCount)
        {
            return string.Join("+", Enumerable.Range(1, maxSizeCount).Select(i => "IsNull(S" + i + ",0)"));
        }

        /// <summary>
        /// Self-run shops and counters settle inside the company and need no credit check.
        /// </summary>
        public static bool IsCheck(string mathod)
        {
            mathod = ConvertService.ConvertToString(mathod).Trim();
            return mathod == "自营" || mathod == "专柜";
        }

        private static string CsvField(string value)
        {
            value = value ?? "";
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        private static bool IsSizeField(string fieldName)
        {
            return fieldName.Length > 1 && fieldName[0] == 'S' && fieldName.Skip(1).All(char.IsDigit);
        }
    }
}
