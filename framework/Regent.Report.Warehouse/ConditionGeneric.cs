using System.Data;

namespace Regent.Report.Warehouse
{
    /// <summary>
    /// Output items of the warehouse reports.
    /// </summary>
    public static class ConditionGeneric
    {
        private static readonly string[,] GoodsItems = { { "Brand", "品牌" }, { "Season", "季节" }, { "Year", "年份" } };

        /// <summary>
        /// An empty output-item table: ID, Caption, GroupName.
        /// </summary>
        public static DataTable CreateOutItemTable()
        {
            DataTable dt = new DataTable("OutItem");
            dt.Columns.Add("ID", typeof(string));
            dt.Columns.Add("Caption", typeof(string));
            dt.Columns.Add("GroupName", typeof(string));
            return dt;
        }

        /// <summary>
        /// Adds the goods attributes offered as output items: ID prefix + Goods column (e.g. "G.Brand").
        /// </summary>
        public static void OutItemAddGoodsItem(DataTable outItems, string prefix, string groupCaption)
        {
            for (int i = 0; i < GoodsItems.GetLength(0); i++)
            {
                string id = prefix + GoodsItems[i, 0];
                if (outItems.Select("ID = '" + id.Replace("'", "''") + "'").Length == 0) outItems.Rows.Add(id, GoodsItems[i, 1], groupCaption);
            }
        }
    }

    /// <summary>
    /// Decimal places of the report values.
    /// </summary>
    public static class DecimalPalces
    {
        public static int Discount_DecimalPlaces { get; set; } = 2;
    }
}
