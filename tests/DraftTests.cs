/*
 * Round-trips a draft through AdjustGoodsFlat. An empty id gives empty tables shaped by the seeded
 * sizes. A filled draft is then saved, listed per operator, read back, and deleted along with its
 * child rows.
 */
using System;
using System.Data;
using System.Linq;
using Torvoza.Fgs.Agent;
using Xunit;

namespace Torvoza.Tests
{
    public class DraftTests : DatabaseTest
    {
        public DraftTests() : base("INSERT INTO SizeGroup VALUES ('A', 1, 'S'), ('A', 2, 'M'); INSERT INTO Users (UserID, UserName) VALUES ('U1', 'Anna');")
        {
        }

        [Fact]
        public void DraftRoundTrip()
        {
            // An empty id yields the draft's tables with no rows, ready to fill.
            DataSet ds = AdjustGoodsFlat.SelectSmartSortingByID("");
            Assert.All(ds.Tables.Cast<DataTable>(), t => Assert.Empty(t.Rows));
            // Size columns follow the SizeGroup rows: two sizes give S1 and S2, typed int, and no
            // S3.
            Assert.Equal(typeof(int), ds.Tables["SmartSortingFlatDetail"].Columns["S2"].DataType);
            Assert.False(ds.Tables["SmartSortingFlatDetail"].Columns.Contains("S3"));

            DataRow head = ds.Tables["SmartSorting"].Rows.Add();
            head["BillDate"] = new DateTime(2024, 3, 1);
            head["Remark"] = "draft";
            head["Operator"] = "U1";
            head["Type"] = "补货";
            // Option, condition and detail rows are added by position, in the column order the
            // tables are built with.
            ds.Tables["SmartSortingOptions"].Rows.Add("Posted", "1");
            ds.Tables["CustomerCondition"].Rows.Add("__customer__$customer_id$", 0, "Customer_ID", "S1");
            DataTable flat = ds.Tables["SmartSortingFlatDetail"];
            // The last three values are S1, S2 and Quantity: 2 + 3 = 5.
            flat.Rows.Add("00000", "Sorting", "配货单", "W1", "Main", "S1", "Shop 1", "G1", "Coat", "R", "红", "", 2, 3, 5);
            // A size quantity of 0 comes back as DBNull, as asserted below.
            flat.Rows.Add("00000", "Renotice", "店铺退货通知", "S1", "Shop 1", "W1", "Main", "G1", "Coat", "R", "红", "", 0, 1, 1);

            // Saving returns the new draft's id, which the list, read-back and delete steps then
            // use.
            string id = AdjustGoodsFlat.SaveSmartSorting(ds);

            // The list is per operator and brings in the user name from Users, so another user
            // gets no rows.
            DataTable list = AdjustGoodsFlat.SelectSmartSortingList("U1").Tables[0];
            Assert.Equal(id + " Anna draft", list.Rows[0]["SmartSortingID"] + " " + list.Rows[0]["UserName"] + " " + list.Rows[0]["Remark"]);
            Assert.Empty(AdjustGoodsFlat.SelectSmartSortingList("U2").Tables[0].Rows);

            DataSet back = AdjustGoodsFlat.SelectSmartSortingByID(id);
            Assert.Equal(new DateTime(2024, 3, 1), back.Tables["SmartSorting"].Rows[0]["BillDate"]);
            Assert.Equal("Posted=1", back.Tables["SmartSortingOptions"].Rows[0]["Name"] + "=" + back.Tables["SmartSortingOptions"].Rows[0]["Data"]);
            Assert.Equal(new object[] { "__customer__$customer_id$", 0, "Customer_ID", "S1" }, back.Tables["CustomerCondition"].Rows[0].ItemArray);
            Assert.Empty(back.Tables["GoodsCondition"].Rows);
            DataTable detail = back.Tables["SmartSortingFlatDetail"];
            Assert.Equal(2, detail.Rows.Count);
            Assert.Equal(new object[] { "Sorting", 2, 3, 5 }, new[] { detail.Rows[0]["BillType"], detail.Rows[0]["S1"], detail.Rows[0]["S2"], detail.Rows[0]["Quantity"] });
            Assert.Equal(new object[] { "Renotice", DBNull.Value, 1, 1 }, new[] { detail.Rows[1]["BillType"], detail.Rows[1]["S1"], detail.Rows[1]["S2"], detail.Rows[1]["Quantity"] });

            AdjustGoodsFlat.DeleteByID(id);
            // After the delete, the lookup gives null rather than the empty set that an empty id
            // gives.
            Assert.Null(AdjustGoodsFlat.SelectSmartSortingByID(id));
            // SQLite's COUNT yields a long, hence 0L. The sum checks that the detail, condition
            // and option rows were all removed.
            Assert.Equal(0L, Scalar("SELECT (SELECT COUNT(*) FROM SmartSortingFlatDetail) + (SELECT COUNT(*) FROM SmartSortingCondition) + (SELECT COUNT(*) FROM SmartSortingOptions)"));
        }
    }
}
