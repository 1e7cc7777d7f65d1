/*
 * Checks AdjustGoodsFlat.SelectAdjustData against a small seeded database. The constructor writes
 * sizes, goods, colors, shops, warehouses, stock, transit, sales and receipts, and each fact
 * builds its condition sets with the DatabaseTest helpers. The first fact turns on both zero
 * stock/sale filters and checks which shops, warehouses, rows and columns are kept, along with the
 * GoodsInformation table. The second passes empty condition sets and checks that nothing is
 * filtered out.
 */
using System;
using System.Data;
using System.Linq;
using Torvoza.Fgs.Agent;
using Xunit;

namespace Torvoza.Tests
{
    public class AdjustDataTests : DatabaseTest
    {
        /// <summary>
        /// The query range runs from the start of January 2024 to 23:59 on the 31st, so the sale on
        /// 2024-01-10 counts and the one on 2023-12-01 does not.
        /// </summary>
        private static readonly DateTime From = new DateTime(2024, 1, 1), To = new DateTime(2024, 1, 31, 23, 59, 0);

        /// <summary>
        /// G1 comes in two colors and G2 in one, each in sizes S and M, so the unfiltered grid has
        /// 2×2 + 1×2 = 6 rows. S3 has no stock, transit, sales or receipts.
        /// </summary>
        public AdjustDataTests() : base(@"
            INSERT INTO SizeGroup VALUES ('A', 1, 'S'), ('A', 2, 'M');
            INSERT INTO Goods (Goods_No, Goods_Name, SizeGroup, DpPrice, Brand) VALUES ('G1', 'Coat', 'A', 99, 'BR'), ('G2', 'Hat', 'A', 10, '');
            INSERT INTO Color VALUES ('R', '红'), ('B', '蓝');
            INSERT INTO GoodsColor (Goods_No, ColorID) VALUES ('G1', 'R'), ('G1', 'B'), ('G2', 'R');
            INSERT INTO Customer (Customer_ID, Abbrev) VALUES ('S1', 'Shop 1'), ('S2', 'Shop 2'), ('S3', 'Shop 3');
            INSERT INTO Warehouse (Warehouse_No, Warehouse_Na) VALUES ('W1', 'Main'), ('W2', 'Back');
            INSERT INTO Stock (Kind, Party_ID, Goods_No, ColorID, SizeIndex, Quantity) VALUES ('C', 'S1', 'G1', 'R', 1, 5), ('W', 'W1', 'G1', 'B', 2, 3);
            INSERT INTO ForWay (Kind, Party_ID, Goods_No, ColorID, SizeIndex, Quantity) VALUES ('C', 'S1', 'G1', 'R', 2, 7);
            INSERT INTO Sale (Customer_ID, SaleDate, Goods_No, ColorID, SizeIndex, Quantity) VALUES ('S2', '2024-01-10 12:00:00', 'G1', 'R', 1, 2), ('S2', '2023-12-01', 'G1', 'R', 2, 4);
            INSERT INTO Receipt (Kind, Party_ID, Goods_No, ColorID, SizeIndex, ReceiptDate) VALUES ('C', 'S1', 'G1', 'R', 1, '2024-01-05'), ('C', 'S1', 'G1', 'R', 1, '2024-01-02');")
        {
        }

        [Fact]
        public void BothZeroFiltersDropShopsAndRowsWithoutStockOrSalesInRange()
        {
            DataSet goods = Condition("__goods__$goods_no$", "Goods_No", "G1");
            Table(goods, "GoodsZeroStockSaleFilter", "FilterZeroStockSale", new object[] { true });
            // Of the two output items, only G.Brand becomes a column, under its caption 品牌. The
            // unknown G.Nope adds no column, as the column list asserted below shows.
            Table(goods, "OutSelectItem", "ID,Caption,GroupName", new object[] { "G.Brand", "品牌", "" }, new object[] { "G.Nope", "X", "" });
            DataSet customers = Condition("__customer__$customer_id$", "Customer_ID", "S1", "S2", "S3");
            // With this filter on, S3 is dropped from the Customer table because it has no stock
            // or sales.
            Table(customers, "CustomerZeroStockSaleFilter", "FilterZeroStockSale", new object[] { true });

            DataSet ds = AdjustGoodsFlat.SelectAdjustData(Condition("__warehouse__$warehouse_No$", "Warehouse_No", "W1"), customers, goods, From, To);

            DataTable main = ds.Tables[0];
            Assert.Equal(new[] { "S1", "S2" }, ds.Tables["Customer"].Rows.Cast<DataRow>().Select(r => (string)r["Customer_ID"]));
            Assert.Equal(new[] { "W1" }, ds.Tables["Warehouse"].Rows.Cast<DataRow>().Select(r => (string)r["Warehouse_No"]));
            // The fixed columns come first, then three per shop (SaleQt, ForWay, StockQt), then
            // two for W1, which has no SaleQt column.
            Assert.Equal("Goods_No,Goods_Name,ColorID,Color,Long,Size,FieldName,Supply_No,DpPrice,品牌,C+S1$SaleQt,C+S1$ForWay,C+S1$StockQt,C+S2$SaleQt,C+S2$ForWay,C+S2$StockQt,W+W1$ForWay,W+W1$StockQt",
                string.Join(",", main.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            // Kept: R/S (stock at S1, sale at S2) and B/M (stock at W1); R/M has only transit and an old sale.
            Assert.Equal(new[] { "B/M/S2", "R/S/S1" }, main.Rows.Cast<DataRow>().Select(r => r["ColorID"] + "/" + r["Size"] + "/" + r["FieldName"]));
            // Rows are ordered as asserted above, so index 1 is R/S at S1.
            DataRow red = main.Rows[1];
            // W1 holds only B/M stock, so R/S reads 0 there, and the S2 sale of 2 is the one
            // inside the range.
            Assert.Equal(new object[] { "BR", "", 5, 2, 0 }, new[] { red["品牌"], red["Long"], red["C+S1$StockQt"], red["C+S2$SaleQt"], red["W+W1$StockQt"] });

            // Sorting by ItemKey puts the two S1 receipt dates first, oldest first, and the
            // SKUQuantity row third.
            DataRow[] info = ds.Tables["GoodsInformation"].Select("ColorID = 'R' AND Size = 'S'", "ItemKey");
            Assert.Equal(new DateTime(2024, 1, 2), info[0]["C+S1"]);
            Assert.Equal(new DateTime(2024, 1, 5), info[1]["C+S1"]);
            Assert.Equal(new object[] { "SKUQuantity", 1, 0, 1, 2 }, new[] { info[2]["ItemKey"], info[2]["C+S1"], info[2]["C+S2"], info[2]["W+W1"], info[2]["Quantity"] });
        }

        [Fact]
        public void SidesThatChoseNothingAreNotFiltered()
        {
            // Empty data sets have no list tables, so every shop, every warehouse and every goods
            // row is returned.
            DataSet ds = AdjustGoodsFlat.SelectAdjustData(new DataSet(), new DataSet(), new DataSet(), From, To);

            Assert.Equal(3, ds.Tables["Customer"].Rows.Count);
            Assert.Equal(2, ds.Tables["Warehouse"].Rows.Count);
            Assert.Equal(6, ds.Tables[0].Rows.Count);
            // Ordered by FieldName, red[0] is size S and red[1] is size M. The in-range S2 sale of
            // 2 lands on S, and the December sale on M is left out. S3 is still present, with 0
            // stock.
            DataRow[] red = ds.Tables[0].Select("Goods_No = 'G1' AND ColorID = 'R'", "FieldName");
            Assert.Equal(new object[] { 2, 0, 0 }, new[] { red[0]["C+S2$SaleQt"], red[1]["C+S2$SaleQt"], red[0]["C+S3$StockQt"] });
            // The only transit row is S1's G1/R at size 2, which is M.
            Assert.Equal(7, red[1]["C+S1$ForWay"]);
        }
    }
}
