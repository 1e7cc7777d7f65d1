/*
 * Saves a three-row bill list directly through AdjustGoodsFlat.Save, then reads the written
 * AdjustBill, AdjustBillDetail and AdjustBillAccounting rows back by the returned IDs. Rows with
 * the same bill type and parties become one bill. Each size quantity column becomes a detail row
 * under its SizeIndex.
 */
using System;
using System.Data;
using Torvoza.Fgs.Agent;
using Xunit;

namespace Torvoza.Tests
{
    public class SaveTests : DatabaseTest
    {
        /// <summary>
        /// Size group A supplies size indexes 1 and 2, which the S1 and S2 quantity columns map to.
        /// </summary>
        public SaveTests() : base("INSERT INTO SizeGroup VALUES ('A', 1, 'S'), ('A', 2, 'M');")
        {
        }

        [Fact]
        public void BillListIsSavedAsOneBillPerTypeAndPartiesWithItsAccounting()
        {
            DataSet bills = new DataSet();
            const string columns = "ID,BillType,BillName,OutItem,OutAbbrev,InItem,InAbbrev,Goods_No,Goods_Name,ColorID,Color,Long,S1,S2";
            // Rows 00000 and 00002 share type Sorting and the parties W1 and S1, so one bill is
            // expected for them; 00001 is a separate ShopApplyOut bill.
            Table(bills, "BillList", columns,
                new object[] { "00000", "Sorting", "配货单", "W1", "Main", "S1", "Shop 1", "G1", "Coat", "R", "红", "", 2, 0 },
                new object[] { "00001", "ShopApplyOut", "店铺调出通知", "S1", "Shop 1", "S2", "Shop 2", "G1", "Coat", "R", "红", "", 0, 4 },
                new object[] { "00002", "Sorting", "配货单", "W1", "Main", "S1", "Shop 1", "G2", "Hat", "B", "蓝", "", 1, 3 });
            // Accounting rows point at source bills by ModuleID and BillID; the Sorting accounting
            // row names only 00000.
            Table(bills, "Accounting", "ModuleID,BillID,RegistrationID,AccountingType,PriceType",
                new object[] { "Sorting", "00000", "S1", "1", "补货" },
                new object[] { "ShopApplyOut", "00001", "S2", "1", "补货" },
                new object[] { "ShopApplyOut", "00001", "S1", "2", "补货" });
            DataSet parameters = new DataSet();
            DataTable p = parameters.Tables.Add("Filter");
            p.Columns.Add("Name", typeof(string));
            p.Columns.Add("Value", typeof(object));
            // These filter rows supply the header values: the date, type, manual ID and posted
            // flag are all read back below, and the operator comes from the U1 argument.
            p.Rows.Add("BillDate", new DateTime(2024, 2, 1));
            p.Rows.Add("Type", "补货");
            p.Rows.Add("Manual_ID", "M1");
            p.Rows.Add("Remark", "[扁平调货自动生成]x");
            p.Rows.Add("Posted", 1);

            string[] ids = AdjustGoodsFlat.Save(bills, "U1", parameters);

            Assert.Equal(2, ids.Length);
            // Puts the bill ID into the SQL text and returns the single resulting value as a
            // string.
            Func<string, string, string> one = (sql, id) => Convert.ToString(Scalar(sql.Replace("@id", id)));
            Assert.Equal("Sorting|W1|S1|2024-02-01|补货|M1|1|U1", one("SELECT BillType || '|' || OutItem || '|' || InItem || '|' || date(BillDate) || '|' || Type || '|' || Manual_ID || '|' || Posted || '|' || Operator FROM AdjustBill WHERE BillID = @id", ids[0]));
            // Zero quantities write no detail: 00000 has 2 and 0, so G1 keeps only size 1, while
            // 00002 has 1 and 3, which gives two G2 rows.
            Assert.Equal("G1 R 1 2,G2 B 1 1,G2 B 2 3", one("SELECT group_concat(Goods_No || ' ' || ColorID || ' ' || SizeIndex || ' ' || Quantity) FROM (SELECT * FROM AdjustBillDetail WHERE BillID = @id ORDER BY Goods_No, SizeIndex)", ids[0]));
            // The merged Sorting bill carries one accounting row, the one given for 00000.
            Assert.Equal("S1 1", one("SELECT group_concat(RegistrationID || ' ' || AccountingType) FROM AdjustBillAccounting WHERE BillID = @id", ids[0]));
            Assert.Equal("ShopApplyOut|S1|S2", one("SELECT BillType || '|' || OutItem || '|' || InItem FROM AdjustBill WHERE BillID = @id", ids[1]));
            Assert.Equal("G1 R 2 4", one("SELECT group_concat(Goods_No || ' ' || ColorID || ' ' || SizeIndex || ' ' || Quantity) FROM AdjustBillDetail WHERE BillID = @id", ids[1]));
            // The ShopApplyOut bill keeps both of its accounting rows, type 2 at S1 and type 1 at
            // S2.
            Assert.Equal("S1 2,S2 1", one("SELECT group_concat(RegistrationID || ' ' || AccountingType) FROM (SELECT * FROM AdjustBillAccounting WHERE BillID = @id ORDER BY RegistrationID)", ids[1]));
        }
    }
}
