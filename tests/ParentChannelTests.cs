/*
 * Checks how move pairs are turned into receivable rows registered at the channel that accounts
 * for each party. Shops are handled by bill type, and warehouses through the shop that owns them.
 */
using System.Data;
using System.Linq;
using Torvoza.Fgs.Agent;
using Xunit;

namespace Torvoza.Tests
{
    public class ParentChannelTests : DatabaseTest
    {
        // F1 is a franchise billed at the shop S9; W1 belongs to F1, W2 to S1, W3 to no channel.
        public ParentChannelTests() : base(@"
            INSERT INTO Customer (Customer_ID, Abbrev, Mathod, AccountCustomer_ID) VALUES ('S1', 'Own', '自营', ''), ('F1', 'Franchise', '加盟', 'S9'), ('S9', 'Parent', '加盟', '');
            INSERT INTO Warehouse (Warehouse_No, Customer_ID) VALUES ('W1', 'F1'), ('W2', 'S1'), ('W3', '');")
        {
        }

        /// <summary>
        /// Builds the Pairs table from a flat argument list read two at a time, so an odd count
        /// fails on the last index.
        /// </summary>
        private static DataSet Pairs(params string[] fromTo)
        {
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add("Pairs");
            dt.Columns.Add("FromID");
            dt.Columns.Add("ToID");
            for (int i = 0; i < fromTo.Length; i += 2) dt.Rows.Add(fromTo[i], fromTo[i + 1]);
            return ds;
        }

        private static string Rows(DataTable dt)
        {
            // Each row becomes from>to, then the accounting name, then the registering customer,
            // joined in the order returned.
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => r["OldFrom_ID"] + ">" + r["OldCustomer_ID"] + " " + r["AccountingName"] + " " + r["Customer_ID"]));
        }

        [Theory]
        [InlineData(1, "S1>F1 应收增加 S9")]
        [InlineData(2, "S1>F1 应收减少 S9")]
        [InlineData(3, "S1>F1 应收增加 S9,S1>F1 应收减少 S1")]
        public void ShopsRegisterAtTheirAccountChannel(int billType, string expected)
        {
            // F1's account customer is S9, so types 1 and 2 register their rise or fall at S9;
            // type 3 adds a fall at S1 itself.
            Assert.Equal(expected, Rows(Customer.SelectParentChannelByBatch(Pairs("S1", "F1"), billType, "cus.Customer_ID,cus.Abbrev")));
        }

        [Fact]
        public void WarehousesRegisterThroughTheirOwningChannel()
        {
            DataTable dt = ApplyOut.SelectParentChannelByBatch(Pairs("W1", "W2", "W3", "W2"), "Customer_ID,Abbrev").Tables[0];
            // W2 belongs to S1, so both rises land at S1; W1's owner F1 is accounted at S9, which
            // takes the fall, and W3 with no channel yields no fall row.
            Assert.Equal("W1>W2 应收增加 S1,W3>W2 应收增加 S1,W1>W2 应收减少 S9", Rows(dt));
        }
    }
}
