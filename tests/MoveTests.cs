/*
 * Drives the flat adjustment form through stock moves between party columns, then checks the grid
 * cells, the bill list, the cell colours and the exported files. Each test opens the form and runs
 * the query first, because the moves act on the rows that the query loads. Results are read back
 * through cell values, BillList rows and the message texts collected in Messages.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Torvoza.Tests
{
    public class MoveTests : FormTest
    {
        /// <summary>
        /// Each grid field name is a band key, a dollar sign and a column name; after the query,
        /// row 1 holds 5 in Shop1.
        /// </summary>
        private const string Shop1 = "C+S1$StockQt", Shop2 = "C+S2$StockQt", Main = "W+W1$StockQt";

        [Fact]
        public void CtrlClickMovesStockListsTheBillAndColoursBothCells()
        {
            Open();
            Query();
            Move(1, Shop1, Shop2, 2);

            Assert.Equal(new[] { 3, 2 }, new[] { Cell(1, Shop1), Cell(1, Shop2) });
            DataRow bill = BillList.Rows.Cast<DataRow>().Single();
            // Row 1 is G1 in size M (see the query test), so the 2 moved land in the bill's second
            // size column, S2.
            Assert.Equal(new object[] { "ShopApplyOut", "S1", "Shop1", "S2", "Shop2", "G1", 2 }, new[] { bill["BillType"], bill["OutItem"], bill["OutAbbrev"], bill["InItem"], bill["InAbbrev"], bill["Goods_No"], bill["S2"] });
            // Style runs the grid's colour handler for one cell: the giving cell is painted red
            // and the receiving cell green.
            Assert.Equal(Color.Red, Style(1, Shop1).ForeColor);
            Assert.Equal(Color.Green, Style(1, Shop2).ForeColor);
        }

        [Fact]
        public void TooMuchAndGivingAfterReceivingAreRefused()
        {
            Open();
            Query();
            Move(1, Shop1, Shop2, 2);
            // After the first move Shop1 has 3 left, so asking for 4 is refused; the reply is
            // queued before the call because the message box opens during it.
            Move(1, Shop1, Main, 4, Reply());
            Answer(Reply());
            // Shop2 has just received from Shop1, so a Ctrl-click that would make it give to Main
            // is refused and no second bill is written.
            Click(1, Shop2);
            using (HoldCtrl())
            {
                Click(1, Main);
            }

            Assert.Equal(new[] { "库存不足", "调出方已经做过调货，不能继续！" }, Messages);
            Assert.Equal(new[] { 3, 2, 0 }, new[] { Cell(1, Shop1), Cell(1, Shop2), Cell(1, Main) });
            Assert.Single(BillList.Rows);
        }

        [Fact]
        public void UndoPutsTheStockBackAndIsRefusedElsewhere()
        {
            Open();
            Query();
            Move(0, Main, Shop1, 3);
            Move(1, Shop1, Shop2, 1);
            Assert.Equal("Sorting", BillList.Rows[0]["BillType"]);

            // Undo acts on the focused cell, row 0 of Shop1, which received 3 from Main; Main
            // returns to 8, Shop1 returns to 0, and only that move's Sorting bill is dropped.
            View.FocusedRowHandle = 0;
            View.FocusedColumn = View.Columns[Shop1];
            form.Call("barCannel_ItemClick", null, null);
            Assert.Equal(new[] { 8, 0 }, new[] { Cell(0, Main), Cell(0, Shop1) });
            Assert.Equal("ShopApplyOut", BillList.Rows.Cast<DataRow>().Single()["BillType"]);

            Answer(Reply(), Reply());
            // A sales column is not a stock column, and once row 0's move is undone that cell has
            // nothing left to undo, which gives the two messages in this order.
            View.FocusedColumn = View.Columns["C+S1$SaleQt"];
            form.Call("barCannel_ItemClick", null, null);
            View.FocusedColumn = View.Columns[Shop1];
            form.Call("barCannel_ItemClick", null, null);
            Assert.Equal(new[] { "请选择库存列进行撤销", "没有可撤销的数据" }, Messages);

            // A move after the undo gets an ID of its own, so its accounting stays on its own bill.
            Move(0, Main, Shop1, 2);
            // The undone move held 00000 and the Shop1-to-Shop2 move held 00001, so the new move
            // takes 00002 rather than reusing the freed number.
            Assert.Equal(new[] { "00001", "00002" }, BillList.Rows.Cast<DataRow>().Select(r => (string)r["ID"]));
        }

        [Fact]
        public void ExportsWriteTheDetailGridAndTheBillList()
        {
            string detail = Path.GetTempFileName() + ".csv", bills = Path.GetTempFileName() + ".csv";
            Open();
            Query();
            // The first export needs a file name and then a confirmation; exporting the bill list
            // before any move only raises a message, which becomes Messages[1].
            Answer(SaveAs(detail), Reply());
            form.Call("btnExport_ItemClick", null, null);
            Answer(Reply());
            form.Call("exportDetail_Click", null, null);
            Move(1, Shop1, Main, 1);
            Answer(SaveAs(bills), Reply());
            form.Call("exportDetail_Click", null, null);

            string[] lines = File.ReadAllLines(detail);
            Assert.Contains("Shop1可用库存", lines[0]);
            // There is one header line plus the two queried rows; the header joins band caption
            // and column caption, as in Shop1 followed by the stock caption.
            Assert.Equal(3, lines.Length);
            Assert.Equal("请输入调货单明细!", Messages[1]);
            // Index 0 is the header, so index 1 is the single bill; a move from a shop to a
            // warehouse gets the return-notice bill name rather than ShopApplyOut.
            Assert.StartsWith("00000,店铺退货通知,S1,Shop1,W1,Main,G1,Coat,R,红,,,1,1", File.ReadAllLines(bills)[1]);
        }

        [Fact]
        public void BillListCaptionsTheSizesOfTheFocusedItem()
        {
            Open();
            Query();
            Move(1, Shop1, Shop2, 1);
            // Tab page index 2 holds the bill list; its size columns S1 and S2 take the size names
            // of the focused item, S and M for G1.
            form.Get<DevExpress.XtraTab.XtraTabControl>("xtraTabControl1").SelectedTabPageIndex = 2;

            GridView bills = form.Get<GridView>("gvBillList");
            Assert.Equal(new[] { "S", "M" }, new[] { bills.Columns["S1"].Caption, bills.Columns["S2"].Caption });
            Assert.Equal(1, bills.RowCount);
        }

        private AppearanceObject Style(int row, string field)
        {
            // The handler is called directly with a fresh appearance, and whatever colours it
            // writes into that object are returned.
            RowCellStyleEventArgs e = new RowCellStyleEventArgs(row, View.Columns[field], new AppearanceObject());
            form.Call("advBandedGridView1_RowCellStyle", View, e);
            return e.Appearance;
        }
    }
}
