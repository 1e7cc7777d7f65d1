using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using DevExpress.XtraGrid.Views.Grid;

namespace Torvoza.Common
{
    /// <summary>
    /// 通用方法：数据表查找、拆分编号、图片下载。
    /// </summary>
    public static class GenericCommon
    {
        /// <summary>
        /// The first row that matches the filter, or null.
        /// </summary>
        public static DataRow GetDataRowByDataTableSelect(DataTable dt, string filter)
        {
            if (dt == null) return null;
            DataRow[] rows = dt.Select(filter);
            return rows.Length > 0 ? rows[0] : null;
        }

        public static void GridViewBestFitColumns(GridView gridView)
        {
            gridView.BestFitColumns();
        }

        /// <summary>
        /// The part before the separator, or the whole value when it has none.
        /// </summary>
        public static string SplitID(string value, string separator)
        {
            if (value == null) return "";
            int index = value.IndexOf(separator, StringComparison.Ordinal);
            return index < 0 ? value : value.Substring(0, index);
        }

        /// <summary>
        /// The image at the URL, or null for an empty URL or a failed download.
        /// </summary>
        public static Image GetPictureFromWebUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return null;
            try
            {
                using (WebClient client = new WebClient())
                using (MemoryStream stream = new MemoryStream(client.DownloadData(url)))
                using (Image image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A new DataSet holding a copy of the table.
        /// </summary>
        public static DataSet GetDataTableDataSet(DataTable dt)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(dt.Copy());
            return ds;
        }

        public static bool IsHasRow(DataTable dt)
        {
            return dt != null && dt.Rows.Count > 0;
        }

        /// <summary>
        /// The value column of the first row whose key columns equal the key values, or null.
        /// </summary>
        public static object GetValueFromDataTableByKey(DataTable dt, string valueColumn, object[] keyColumns, object[] keyValues)
        {
            if (dt == null) return null;
            foreach (DataRow row in dt.Rows)
            {
                bool found = true;
                for (int i = 0; i < keyColumns.Length && found; i++)
                {
                    found = Convert.ToString(row[Convert.ToString(keyColumns[i])]) == Convert.ToString(keyValues[i]);
                }
                if (found) return row[valueColumn];
            }
            return null;
        }
    }
}
