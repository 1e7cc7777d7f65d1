/*
 * Checks how the adjustment form starts and queries: default dates and captions, restored user
 * choices, the shop and output-item pickers, tab navigation, the party bands and rows built by the
 * query, and the side panels that follow the focused row. The constructor seeds one saved output
 * item for user U1 so that opening can restore it. Dialogs are answered by queued handlers that
 * act on the dialog form and press its buttons.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Regent.Report.Component;
using Torvoza.Core;
using Torvoza.Eip.Controls;
using Torvoza.Fgs.Agent;
using Xunit;

namespace Torvoza.Tests
{
    public class OpenAndQueryTests : FormTest
    {
        /// <summary>
        /// This saved row for U1 and this module is what the opening test expects to find already
        /// chosen.
        /// </summary>
        public OpenAndQueryTests() : base("INSERT INTO OutItemSaved VALUES ('U1', 'AdjustGoodsFlat', 0, 'G.Season');")
        {
        }

        [Fact]
        public void OpeningSetsDatesTypeCaptionsAndRestoresSavedChoices()
        {
            // This is written before Open because the saved value is read while the form opens.
            LocalDataOper.WriteDataXml("AdjustGoodsFlatForm", "chkFixLeftColumn", "True");
            Open();

            Assert.Equal(DateTime.Today, form.Get<DateEdit>("deSorting_Date").DateTime.Date);
            Assert.Equal("补货", form.Get<ComboBoxEdit>("cboType").Text);
            Assert.Equal(DateTime.Today.AddMonths(-1), form.Get<DateEdit>("deOrderFrom").DateTime);
            // The upper bound covers the whole of today: midnight plus 23*60+59 minutes is 23:59.
            Assert.Equal(DateTime.Today.AddMinutes(23 * 60 + 59), form.Get<DateEdit>("deOrderTo").DateTime);
            Assert.Equal("店铺选择", form.Get<ButtonEditSelect>("customerTreeButtonEdit1").Caption);
            PopupEditE outItems = form.Get<PopupEditE>("popupEditE1");
            // DataTable2 holds the chosen output items and DataTable1 the rest, so the seeded
            // G.Season must sit only on the chosen side.
            Assert.Equal(new[] { "G.Season" }, outItems.DataTable2.Rows.Cast<DataRow>().Select(r => r["ID"]));
            Assert.DoesNotContain("G.Season", outItems.DataTable1.Rows.Cast<DataRow>().Select(r => r["ID"]));
            Assert.True(form.Get<CheckEdit>("chkFixLeftColumn").Checked);
        }

        [Fact]
        public void SelectorsAndOutputItemsAreChosenInTheirDialogs()
        {
            Open();
            ButtonEditSelect shops = form.Get<ButtonEditSelect>("customerTreeButtonEdit1");
            // The handler checks list item 1, which is S2, and confirms; it is queued before the
            // button click that opens the dialog.
            Answer(f => { f.Find<CheckedListBox>().First().SetItemChecked(1, true); f.Press("确定"); });
            shops.Find<Button>().First().PerformClick();

            Assert.Equal("S2", shops.Text);
            // GetData returns the picked ids in a table named after the customer key, together
            // with a table that lists that key column.
            DataSet chosen = (DataSet)shops.GetData();
            Assert.Equal("S2", chosen.Tables["__customer__$customer_id$"].Rows[0]["Customer_ID"]);
            Assert.Equal("customer_id", chosen.Tables["__customer__"].Rows[1]["ID"]);

            // The handler moves the first available item across with > and confirms; together with
            // the seeded G.Season, this must give G.Brand and G.Season.
            Answer(f => { ListBox available = f.Find<ListBox>().First(l => l.Parent.Text == "可选项"); available.SelectedIndex = 0; f.Press(">"); f.Press("确定"); });
            form.Get<PopupEditE>("popupEditE1").Find<Button>().First().PerformClick();

            // The choice is stored per user and module; the captions are sorted because the stored
            // order is not what is being checked.
            Assert.Equal(new[] { "G.Brand", "G.Season" }, Report.GetSavedOutItem("U1", "AdjustGoodsFlat").Rows.Cast<DataRow>().Select(r => r["Caption"]).OrderBy(c => c));
        }

        [Fact]
        public void LeavingTheFirstTabNeedsWarehouseShopAndGoods()
        {
            Open();
            XtraTabControl tabs = form.Get<XtraTabControl>("xtraTabControl1");
            Answer(Reply());
            // Without a query no warehouse is chosen, so moving to the next page is refused and
            // the first page stays selected.
            form.Call("btnNext_Click", null, null);

            Assert.Equal(new[] { "请选择仓库" }, Messages);
            Assert.Same(form.Get<XtraTabPage>("xtraTabPage1"), tabs.SelectedTabPage);

            Query();
            form.Call("btnNext_Click", null, null);
            Assert.Same(form.Get<XtraTabPage>("xtraTabPage2"), tabs.SelectedTabPage);
            form.Call("btnPrevious_Click", null, null);
            Assert.Same(form.Get<XtraTabPage>("xtraTabPage1"), tabs.SelectedTabPage);
        }

        [Fact]
        public void QueryShowsPartyBandsWithoutUnknownSuppliersAndFiltersZeroStock()
        {
            Open();
            Query();

            Assert.Equal("Shop1", View.Bands["C+S1"].Caption);
            Assert.Equal("Main", View.Bands["W+W1"].Caption);
            // These two rows are the whole result, in this order, so row 1 is G1 in size M
            // throughout the other tests.
            Assert.Equal(new[] { "G1/S", "G1/M" }, Enumerable.Range(0, View.RowCount).Select(i => View.GetRowCellValue(i, "Goods_No") + "/" + View.GetRowCellValue(i, "Size")));
            Assert.Equal(5, Cell(1, "C+S1$StockQt"));
            Assert.Equal("可用库存", View.Columns["W+W1$StockQt"].Caption);

            // With the filter set before the query is rerun, S2's band goes while the Shop1 band
            // stays.
            form.Get<CheckEdit>("chkFilterZeroSotckSaleCustomer").Checked = true;
            Query();
            Assert.Null(View.Bands["C+S2"]);
            Assert.NotNull(View.Bands["C+S1"]);
        }

        [Fact]
        public void FocusedRowShowsItsOtherInfoSkuCountAndPicture()
        {
            PictureFile();
            Open();
            Query();
            Click(1, "C+S1$StockQt");

            GridView otherInfo = form.Get<GridView>("gvOtherInfo");
            Assert.Equal(3, otherInfo.RowCount);
            // The picture arrives asynchronously, so the test polls for it instead of asserting at
            // once.
            WaitFor(() => form.Get<PictureEdit>("pictureEdit1").Image != null);
            // The SKU table has one row per item key and size and one column per party; for size
            // M, Shop1 has 1.
            DataRow sku = ((DataTable)otherInfo.GridControl.DataSource).Select("ItemKey = 'SKUQuantity' AND Size = 'M'")[0];
            Assert.Equal(1, ConvertService.ConvertToInt(sku["C+S1"]));

            // The SKU counts are written on the form's thread, not on the worker's.
            var writers = new List<Thread>();
            // The handler records every thread that changes a column, so a write from any other
            // thread would fail the check below.
            sku.Table.ColumnChanged += (s, e) => { lock (writers) writers.Add(Thread.CurrentThread); };
            Click(0, "C+S1$StockQt");
            WaitFor(() => writers.Count > 0);
            Assert.All(writers, t => Assert.Same(Thread.CurrentThread, t));

            // Rows 0 and 1 share Goods_No G1 but differ in Size; the handler leaves Goods_No to
            // the grid's own merging and decides Size itself.
            var merge = new CellMergeEventArgs(View.Columns["Goods_No"], 0, 1);
            form.Call("gvDetailHorz_CellMerge", View, merge);
            Assert.False(merge.Handled);
            merge = new CellMergeEventArgs(View.Columns["Size"], 0, 1);
            form.Call("gvDetailHorz_CellMerge", View, merge);
            Assert.True(merge.Handled);
        }
    }
}
