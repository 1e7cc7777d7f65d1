/*
 * Drives a stock-transfer screen in three tab pages. The first page collects bill header fields
 * and warehouse, shop and goods selections. Its query builds a flat grid with one row per goods,
 * colour, length and size, and one band of columns per party. The user moves stock by clicking a
 * source stock cell and then Ctrl-clicking a target stock cell in the same row. Each move changes
 * both cells and is added to a bill list, keyed by goods, colour, length, out party, in party and
 * bill type. The bill list can be saved as real bills with accounting rows, saved and reloaded as
 * a draft, undone cell by cell, or exported. The form shares state across handlers in _DsMain,
 * _LastGridHitInfo and the table bound to dgBillList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Torvoza.Core;
using Torvoza.Common;
using Torvoza.Controls;
using Torvoza.Fgs.Agent;
using Torvoza.Eip.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace Torvoza.Eip
{
    /// <summary>
    /// 扁平调货
    /// </summary>
    public partial class AdjustGoodsFlatForm : Torvoza.Controls.Form
    {
        /// <summary>
        /// Passed to GetKeyState in advBandedGridView1_RowCellClick. A negative result for either
        /// key marks the click as the target of a move rather than the choice of a new source.
        /// </summary>
        private const int LCTRL = 0xA2;       //左CTRL键   
        private const int RCTRL = 0xA3;       //右CTRL键 
        /// <summary>
        /// Used as the form caption in the designer, as the module name of the draft picker dialog,
        /// and as the module of every operation-log entry.
        /// </summary>
        private const string ModuleName = "扁平调货";
        /// <summary>
        /// Only used as the file argument of BusinessCommon.RecordOperateLogData.
        /// </summary>
        private const string FileName = "Torvoza.Eip.AdjustGoodsFlat.dll";
        #region 外部函数
        /// <summary>
        /// Win32 key-state query. It reports the state as of the message being handled, and the
        /// high bit is set, so the short is negative, while the key is down.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern short GetKeyState(int nVirtKey);
        #endregion

        #region 变量
        /// <summary>
        /// Created once in the Load handler and reused for every focused-row change.
        /// BackgroupShowSKU waits until it is idle before starting it again.
        /// </summary>
        private BackgroundWorker backWorkShowSKU;
        /// <summary>
        /// Replaced by a new worker on every call to BackgroupShowPicture, so this field always
        /// refers to the most recent one.
        /// </summary>
        private BackgroundWorker backWorkShowPicture;
        /// <summary>
        /// Left-hand descriptive fields. The Fix Left checkbox freezes their bands and RowCellStyle
        /// shades those bands. The list is filled by InitData during Load, so both handlers depend
        /// on Load having run.
        /// </summary>
        List<string> FixColumns;
        /// <summary>
        /// Result of the last query. Tables[0] is the per-size detail bound to the band grid, and
        /// its DataSet also holds the Customer, Warehouse and GoodsInformation tables that the
        /// caption and display helpers read.
        /// </summary>
        private System.Data.DataSet _DsMain = null;

        /// <summary>
        /// Party columns and bands are named prefix + party ID, and columns add "$" + kind, as in
        /// C+S01$StockQt. The prefixes of the source and target columns decide the bill type of a
        /// move.
        /// </summary>
        private readonly string Customer_Prefix = "C+";
        private readonly string Warehouse_Prefix = "W+";

        /// <summary>
        /// A one-row, one-column table, created on first use and reused on every query. It carries
        /// the goods-side zero-stock/zero-sale checkbox value to the server inside the goods
        /// condition set.
        /// </summary>
        private DataTable DtGoodsZeroStockSaleFilter = null;

        /// <summary>
        /// The shop-side counterpart of DtGoodsZeroStockSaleFilter, carried inside the customer
        /// condition set.
        /// </summary>
        private DataTable DtCustomerZeroStockSaleFilter = null;

        /// <summary>
        /// Source cell of a pending move. A plain left click on a stock cell sets it, and a plain
        /// click on any other cell clears it. A new query also resets it. A Ctrl-click uses it
        /// without clearing it, so several Ctrl-clicks can move stock from the same source.
        /// </summary>
        private GridHitInfo _LastGridHitInfo = null;

        #endregion

        #region  构造函数
        /// <summary>
        /// 构造函数。
        /// </summary>
        public AdjustGoodsFlatForm()
        {
            // Only builds the controls. Defaults, selectors and event wiring beyond the designer
            // wait for the Load handler.
            InitializeComponent();
        }
        #endregion

        #region 		事件

        /// <summary>
        /// Wires events that the designer cannot reach, because they belong to the grid and view
        /// inside BandGridControl. It also creates the SKU worker, fills defaults and restores the
        /// Fix Left setting. InitData must run before chkFixLeftColumn is assigned, because setting
        /// Checked can raise CheckedChanged, which walks FixColumns.
        /// </summary>
        private void AdjustGoodsFlatForm_Load(object sender, EventArgs e)
        {
            // Ctrl+3 opens the goods picture in the same way as double-clicking the picture box.
            this.KeyDown += new KeyEventHandler(AdjustGoodsFlatForm_KeyDown);
            this.pictureEdit1.DoubleClick += new EventHandler(pictureEdit1_DoubleClick);

            //拖放事件
            bandGridControl1.gridControl1.MouseDown += new MouseEventHandler(gridControl1_MouseDown);
            bandGridControl1.gridControl1.DragEnter += new DragEventHandler(gridControl1_DragEnter);
            bandGridControl1.gridControl1.DragDrop += new DragEventHandler(gridControl1_DragDrop);

            // Paints fixed bands and marks stock cells that already take part in a move; see
            // advBandedGridView1_RowCellStyle.
            this.bandGridControl1.advBandedGridView1.RowCellStyle += new RowCellStyleEventHandler(advBandedGridView1_RowCellStyle);
            // Limits cell merging so that descriptive cells merge only inside the same goods, or
            // the same goods and colour.
            this.bandGridControl1.advBandedGridView1.CellMerge += new CellMergeEventHandler(gvDetailHorz_CellMerge);
            // Keeps the info grid's focused column in step with the shop band that has focus.
            this.bandGridControl1.advBandedGridView1.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(gvDetailHorz_FocusedColumnChanged);
            // Every row change refilters the info grid and refreshes the picture and SKU counts
            // for the new row.
            this.bandGridControl1.advBandedGridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(gvDetailHorz_FocusedRowChanged);
            // The click handler implements the click / Ctrl-click move gesture.
            this.bandGridControl1.advBandedGridView1.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(advBandedGridView1_RowCellClick);

            // Keeps the focused row highlighted, so the user can see which row the info panel and
            // the picture describe.
            bandGridControl1.advBandedGridView1.OptionsSelection.EnableAppearanceFocusedRow = true;
            // A right click on a data row opens popupMenu2, which holds Export and the per-cell
            // undo.
            bandGridControl1.advBandedGridView1.MouseUp += new MouseEventHandler(advBandedGridView1_MouseUp);

            // A single worker serves all SKU refreshes. DoWork hands the real work back to the UI
            // thread through Invoke.
            backWorkShowSKU = new BackgroundWorker();
            backWorkShowSKU.DoWork += new DoWorkEventHandler(backWorkShowSKU_DoWork);
            backWorkShowSKU.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorkShowSKU_RunWorkerCompleted);

            bandGridControl1.AddTopEmptyBand = false;

            //运行绘制统计数量
            DevExpress.Data.CurrencyDataController.DisableThreadingProblemsDetection = true;

            // Must precede the chkFixLeftColumn assignment below, which can reach
            // chkFixLeftColumn_CheckedChanged and its use of FixColumns.
            this.InitData();

            // Starts on the info page. The designer's button states (Previous disabled, Next
            // enabled) belong to this page.
            xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            // Turns off the band grid's own export menu. Export is offered through popupMenu2
            // instead.
            bandGridControl1.ShowExportMenu = false;
            // Reads back the value that the FormClosing handler writes under this form's name. A
            // missing entry is whatever ConvertToBool makes of it.
            chkFixLeftColumn.Checked = ConvertService.ConvertToBool(LocalDataOper.ReadDataXml(base.Name, "chkFixLeftColumn"));
        }

        private void pictureEdit1_DoubleClick(object sender, EventArgs e)
        {
            // Shared by the double-click and by the Ctrl+3 shortcut, which calls this handler with
            // null arguments.
            BusinessControlComm.ShowPicture(false, bandGridControl1.advBandedGridView1);
        }

        void AdjustGoodsFlatForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Accepts the 3 key on both the main row and the number pad, only while Ctrl is held.
            if (e.Control && (e.KeyCode == Keys.D3 || e.KeyCode == Keys.NumPad3))
            {
                pictureEdit1_DoubleClick(null, null);
            }
        }

        #endregion

        #region 		代码

        /// <summary>
        /// Fills default values and configures the selectors; runs once from Load. The bill date
        /// comes from the server. The order range uses the local clock and runs from midnight one
        /// month back to 23:59 today. For example, on 15 March at 14:20 it gives 15 February 00:00
        /// to 15 March 23:59.
        /// </summary>
        private void InitData()
        {
            //初始日期
            this.deSorting_Date.DateTime = Generic.GetServerDate();

            //初始类型
            this.cboType.Text = "补货";

            //初始日期
            this.deOrderFrom.DateTime = Convert.ToDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd 00:00"));
            // The end time is 23:59 with zero seconds, taken from the formatted string.
            this.deOrderTo.DateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59"));

            // The customer selector keeps single-select from the designer, but its FormSelect is
            // set up for multi-select. ShowTemp later switches IsSingleSelect off when it restores
            // a condition.
            this.customerTreeButtonEdit1.Caption = "店铺选择";

            this.customerTreeButtonEdit1.FormSelect = new FormSelect() { QueryControl = new QueryCustomer(), IsMultiSelect = true };

            this.bmsGoods.Caption = "货号选择";
            // Each selector gets its own query control. ShowTemp replaces these FormSelect objects
            // when it loads a draft.
            this.bmsGoods.FormSelect = new FormSelect() { QueryControl = new QueryGoods(), IsMultiSelect = true };

            this.bmsWarehouse.Caption = "仓库选择";
            this.bmsWarehouse.FormSelect = new FormSelect() { QueryControl = new QueryWarehouse(), IsMultiSelect = true };

            // These names must match columns of the query result. chkFixLeftColumn_CheckedChanged
            // and RowCellStyle skip any name the grid does not have.
            FixColumns = new List<string>(new string[] { "Goods_No", "Goods_Name", "ColorID", "Color", "Long", "Size", "DpPrice" });

            initializeOutItem();
            
        }

        /// <summary>
        /// Builds the two lists behind popupEditE1: items still available (DataTable1) and items
        /// already chosen (DataTable2). It starts with every goods output item, then moves each
        /// item saved for the operator under "AdjustGoodsFlat" out of the first list into the
        /// second. An item therefore ends up in exactly one list, and saved rows with no matching
        /// ID are ignored.
        /// </summary>
        private void initializeOutItem()
        {
            DataTable dtOutItem = Regent.Report.Warehouse.ConditionGeneric.CreateOutItemTable();
            // This is a static setting on a library type, so it applies to every user of that type
            // in the process, not only this form.
            Regent.Report.Warehouse.DecimalPalces.Discount_DecimalPlaces = 2;
            Regent.Report.Warehouse.ConditionGeneric.OutItemAddGoodsItem(dtOutItem, "G.", "货品明细");

            // Clone copies only the schema, so the chosen list starts empty with the same columns
            // as the available list.
            DataTable dtOutItem2 = dtOutItem.Clone();
            // The saved rows store the item ID in their Caption column, and the next loop matches
            // on that value.
            DataTable dt = Torvoza.Fgs.Agent.Report.GetSavedOutItem(Regent.Report.Define.ReportHelper.Operator, "AdjustGoodsFlat");

            foreach (DataRow row in dt.Rows)
            {
                DataRow[] rows = dtOutItem.Select(string.Format("ID = '{0}'", row["Caption"].ToString()));
                if (rows.Length == 0) continue;
                DataRow newRow = rows[0];
                // ImportRow adds a copy, so the original row can then be removed from the
                // available list without affecting the chosen list.
                dtOutItem2.ImportRow(newRow);
                dtOutItem.Rows.Remove(newRow);
            }

            this.popupEditE1.DataTable1 = dtOutItem;
            this.popupEditE1.DataTable2 = dtOutItem2;
            // The same module key as the saved-item lookup above, so the popup reads and stores
            // its choices under that key.
            this.popupEditE1.Module = "AdjustGoodsFlat";
        }

        /// <summary>
        /// Moving to the next page raises SelectedPageChanging, which can refuse to leave the first
        /// page, and then SelectedPageChanged, which sets the buttons. Next is disabled on the last
        /// page, so the index never runs past it.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            this.xtraTabControl1.SelectedTabPageIndex = this.xtraTabControl1.SelectedTabPageIndex + 1;
        }

        /// <summary>
        /// Previous is disabled on the first page, so the index never goes below zero.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            this.xtraTabControl1.SelectedTabPageIndex = this.xtraTabControl1.SelectedTabPageIndex - 1;
        }

        /// <summary>
        /// Returns only columns whose field name starts with the shop prefix (C+), ignoring case.
        /// Warehouse (W+) columns are never included, so the single-argument IsCustomerColumn and
        /// ShowSKU deal with shop bands only.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn[] GetCustomerHorzColumns(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            ArrayList list = new ArrayList();
            foreach (GridColumn column in gridView.Columns)
            {
                if (column.FieldName.StartsWith(Customer_Prefix, StringComparison.OrdinalIgnoreCase)) list.Add(column);
            }
            return (GridColumn[])list.ToArray(typeof(GridColumn));
        }

        /// <summary>
        /// Formats the band grid after each query. It sets captions for the descriptive fields and
        /// hides the size-key column. It then names each party band from the Customer or Warehouse
        /// table and captions and colours the band's columns by their kind suffix. It must run
        /// after the DataSource is assigned, because the bands exist only from then on.
        /// </summary>
        private void SetDetailHorzGrid()
        {
            LanguageManager.GridViewSetCaption(bandGridControl1.advBandedGridView1, "",
                new string[] { "Goods_No", "Goods_Name", "ColorID", "Color", "Long", "Size", "UsableStockQuantity", "SumAssignQuantity", "Quantity","DpPrice","Discount","UnitPrice","Amount" },
                new string[] { "货号", "货品名称", "颜色编号", "颜色说明", "内长", "尺码", "可用库存", "累计分配", "数量","吊牌价","折扣","结算价","结算额" });
            // FieldName holds each row's size slot key, such as S3. The bill list stores
            // quantities in a column of that same name, so IsMove, SetBillList, undo and draft
            // replay all read it.
            bandGridControl1.advBandedGridView1.Columns["FieldName"].Visible = false;
            // The Customer and Warehouse lookup tables are reached through the bound table's
            // DataSet, which is _DsMain.
            DataTable dt = bandGridControl1.DataSource;
            foreach (GridBand band in bandGridControl1.advBandedGridView1.Bands)
            {
                // Bands without a name, such as the one holding the descriptive columns, have no
                // party and are left as they are.
                if (string.IsNullOrEmpty(band.Name.Trim())) continue;
                // Band names carry the same prefix + ID as their columns' field names, so the
                // field-name helper also extracts the ID here.
                string customerID = GetCustomerID(band.Name);
                DataRow drTemp = GenericCommon.GetDataRowByDataTableSelect(dt.DataSet.Tables["Customer"], "Customer_ID = '" + customerID + "'");

                // The Abbrev caption applies only to bands with the shop prefix whose ID exists in
                // Customer. Anything else falls through to the Warehouse lookup, which also
                // requires its own prefix. A band that matches neither keeps its caption.
                if (drTemp != null && band.Name.StartsWith(Customer_Prefix, StringComparison.OrdinalIgnoreCase))
                    band.Caption = ConvertService.ConvertToString(drTemp["Abbrev"]);
                else
                {
                    drTemp = GenericCommon.GetDataRowByDataTableSelect(dt.DataSet.Tables["Warehouse"], "Warehouse_No = '" + customerID + "'");
                    if (drTemp != null && band.Name.StartsWith(Warehouse_Prefix, StringComparison.OrdinalIgnoreCase))
                        band.Caption = ConvertService.ConvertToString(drTemp["Warehouse_Na"]);
                }
                foreach (GridColumn column in band.Columns)
                {
					// Reads the kind after the first '$'; C+S01$StockQt gives StockQt. Every
					// column in a named band is expected to carry such a suffix.
					string kind = column.FieldName.Split('$')[1];
                    if (kind == "StockQt")
                    {
                        column.Caption = "可用库存";
                        // Orange marks the stock columns, the only cells the move gesture and undo
                        // accept.
                        column.AppearanceCell.BackColor = Color.Orange;
                    }
                    else if (kind == "SaleQt")
                        column.Caption = "销售";
                    else if (kind == "ForWay")
                        column.Caption = "在途";
                }
            }
            // Runs after all captions are set, so the column widths fit the final captions.
            GenericCommon.GridViewBestFitColumns(this.bandGridControl1.advBandedGridView1);
        }

        /// <summary>
        /// Applies the same party-caption lookup to a plain grid view whose party columns are named
        /// prefix + ID with no kind. It is used for the info grid after its columns are rebuilt.
        /// </summary>
        private void SetCustomerHorzCaption(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            DataTable dt = bandGridControl1.DataSource;
            foreach (GridColumn column in gridView.Columns)
            {
                // For a non-party column the ID matches nothing, or the prefix test fails, so its
                // caption is left unchanged.
                string customerID = GetCustomerID(column.FieldName);
                DataRow drTemp = GenericCommon.GetDataRowByDataTableSelect(dt.DataSet.Tables["Customer"], "Customer_ID = '" + customerID + "'");

                if (drTemp != null && column.FieldName.StartsWith(Customer_Prefix, StringComparison.OrdinalIgnoreCase))
                    column.Caption = ConvertService.ConvertToString(drTemp["Abbrev"]);
                else
                {
                    drTemp = GenericCommon.GetDataRowByDataTableSelect(dt.DataSet.Tables["Warehouse"], "Warehouse_No = '" + customerID + "'");
                    if (drTemp != null && column.FieldName.StartsWith(Warehouse_Prefix, StringComparison.OrdinalIgnoreCase))
                        column.Caption = ConvertService.ConvertToString(drTemp["Warehouse_Na"]);
                }
            }
        }

        private string GetCustomerID(string fieldName)
        {
            // Takes the band part of the field name, drops the two-character prefix and trims.
            // Assuming SplitID returns the text before '$', as its use as a band key implies,
            // W+A01$StockQt gives A01. IsMove and undo strip the prefix without trimming.
            return GenericCommon.SplitID(fieldName, "$").Substring(2).Trim();
        }
        /// <summary>
        /// 设置商品图片。
        /// </summary>
        private void BackgroupShowPicture(string goodsNo, string colorID)
        {
            // A new worker per row change lets picture downloads overlap. The field assignment is
            // what backWorkShowPicture_RunWorkerCompleted compares against.
            backWorkShowPicture = new BackgroundWorker();
            backWorkShowPicture.DoWork += new DoWorkEventHandler(backWorkShowPicture_DoWork);
            backWorkShowPicture.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorkShowPicture_RunWorkerCompleted);
            // Goods number and colour ID travel as a two-element array, which DoWork unpacks by
            // position.
            backWorkShowPicture.RunWorkerAsync(new string[] { goodsNo, colorID });
        }

        private void backWorkShowPicture_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The image comes from a separate worker for each row change. Only the latest worker's
            // image is shown, so a slow download that finishes after a later one is dropped.
            if (sender != backWorkShowPicture) return;
            this.pictureEdit1.Image = (Image)e.Result;
        }

        private void backWorkShowPicture_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread and touches no controls. It only looks up and downloads the
            // picture, and the completion handler assigns it on the UI thread.
            string[] argument = (string[])e.Argument;
            string goodsNo = ConvertService.ConvertToString(argument[0]);
            // Only the colour ID is trimmed before the lookup; the goods number is passed as read.
            string colorID = ConvertService.ConvertToString(argument[1]).Trim();
            GoodsPicture.PictureData data = GoodsPicture.GetGoodsPictureData(goodsNo, colorID, true);
            string url = string.Empty;
            // With no picture data the URL stays empty, and GetPictureFromWebUrl decides what that
            // yields.
            if (data != null)
                url = data.Url;
            e.Result = GenericCommon.GetPictureFromWebUrl(url);
        }

        /// <summary>
        /// Refreshes the side panel for the focused row. It filters the info grid to the row's
        /// goods, colour, length and size, starts a picture download and recounts SKUs.
        /// btnSerchDetail_Click also calls it with nulls after a query, so it must not use its
        /// arguments.
        /// </summary>
        private void gvDetailHorz_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Before the first query the view has no columns, and there is no row to describe.
            if (this.bandGridControl1.advBandedGridView1.Columns.Count == 0) return;
            string goodsNo = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetFocusedRowCellValue("Goods_No"));
            string colorID = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetFocusedRowCellValue("ColorID"));
            string longValue = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetFocusedRowCellValue("Long"));
            string size = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetFocusedRowCellValue("Size"));
            // The GoodsInformation table keeps these four key columns hidden, so the filter still
            // applies after SetOtherinfoHorzGrid hides them.
            string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Size = '{3}'", goodsNo, colorID, longValue, size);

            gvOtherInfo.ActiveFilterString = filter;

            BackgroupShowPicture(goodsNo, colorID);
            BackgroupShowSKU(goodsNo);

            BusinessControlComm.ShowPicture(true, bandGridControl1.advBandedGridView1);
        }

        /// <summary>
        /// Waits for the previous SKU run to finish and then starts the next one. The loop must
        /// pump messages, because the worker's DoWork blocks in Invoke until the UI thread runs
        /// ShowSKU. Without DoEvents, the UI thread and the worker would wait on each other. Other
        /// queued input can also be handled during this loop.
        /// </summary>
        private void BackgroupShowSKU(string goodsNo)
        {
            while (backWorkShowSKU.IsBusy) Application.DoEvents();
            // RunWorkerAsync throws when the worker is still busy, so it is started only once
            // IsBusy is false.
            if (!backWorkShowSKU.IsBusy)
                backWorkShowSKU.RunWorkerAsync(goodsNo);
        }

        /// <summary>
        /// Nothing to do here, because ShowSKU writes its counts straight into the info table on
        /// the UI thread.
        /// </summary>
        private void backWorkShowSKU_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void backWorkShowSKU_DoWork(object sender, DoWorkEventArgs e)
        {
            // Invoke blocks this worker thread until ShowSKU has finished on the UI thread.
            string goodsNo = ConvertService.ConvertToString(e.Argument);
            Invoke(new Action<string>(ShowSKU), goodsNo);
        }

        /// <summary>
        /// When the band grid's focused column belongs to a shop band, this focuses that shop's
        /// column in the info grid. The info column is named by the band part of the field name.
        /// The post-query call passes null, which is let through. A real event with no newly
        /// focused column does nothing.
        /// </summary>
        private void gvDetailHorz_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            if (this.bandGridControl1.advBandedGridView1.Columns.Count == 0) return;
            GridColumn column = this.bandGridControl1.advBandedGridView1.FocusedColumn;
            // The single-argument IsCustomerColumn accepts shop columns only, so focusing a
            // warehouse column leaves the info grid's focus unchanged.
            if (IsCustomerColumn(column))
            {
                if (e == null || e.FocusedColumn != null)
                    this.gvOtherInfo.FocusedColumn = this.gvOtherInfo.Columns[GenericCommon.SplitID(column.FieldName, "$")];
            }
        }

        private void ShowSKU(string goodsNo)
        {
            // BackgroundWorker.DoWork hands this to the UI thread, because it reads the focused
            // column and writes rows of a bound table.
            if (!IsCustomerColumn(this.bandGridControl1.advBandedGridView1.FocusedColumn)) return;
            // The same table as _DsMain.Tables[0]. Its DataSet also supplies the lookups used
            // elsewhere.
            DataTable table = this.bandGridControl1.DataSource;
            DevExpress.XtraGrid.Columns.GridColumn[] columns = GetCustomerHorzColumns(bandGridControl1.advBandedGridView1);
            // The colour counts below are taken from a snapshot copy of the detail table, not from
            // the live bound rows.
            DataTable tableClone = table.Copy();
            // The info grid's table. Rows whose ItemKey is SKUQuantity receive the computed
            // counts.
            DataTable dt = dgOtherInfo.DataSource as DataTable;
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in columns)
            {
                string customerID = column.FieldName;
                if (customerID.Split('$')[1] != "StockQt") continue;
                // Only the stock column of each party band counts. This counts the distinct colours
                // of this item that have positive stock at the party. For example, two colours of
                // one item with stock 4 and 0 at a shop give 1.
                var colorGroups = tableClone.AsEnumerable().Where(r => (ConvertService.ConvertToInt(r[customerID]) > 0 && ConvertService.ConvertToString(r["Goods_No"]) == goodsNo)).GroupBy(p => new { Goods_No = ConvertService.ConvertToString(p["Goods_No"]), ColorID = ConvertService.ConvertToString(p["ColorID"]) });
                int sku = colorGroups.Count();

                // Every SKUQuantity row of this goods number gets the same count, whatever its
                // colour, length or size.
                var skuQuantityRows = dt.AsEnumerable().Where(r => (ConvertService.ConvertToString(r["ItemKey"]) == "SKUQuantity" && ConvertService.ConvertToString(r["Goods_No"]) == goodsNo)).ToList();
                skuQuantityRows.ForEach(rs =>
                {
                    // Turns the field name into the info grid's column name, the part before '$'.
                    // This reassigns the captured loop variable, so later rows in this loop reuse
                    // the shortened name.
                    customerID = GenericCommon.SplitID(customerID, "$");

                    rs[customerID] = sku;
                });
            }
        }

        private void dgOtherInfo_DataSourceChanged(object sender, EventArgs e)
        {
            LanguageManager.GridViewSetCaption(gvOtherInfo, "", new string[] { "ItemName", "Quantity", "DpPrice", "Discount", "BalancePrice", "BalanceAmount" }, new string[] { " ", "合计", "吊牌价", "折扣", "结算价", "结算额" });
            GenericCommon.GridViewBestFitColumns(gvOtherInfo);

            gvOtherInfo.Columns["ItemKey"].Visible = false;
            gvOtherInfo.Columns["Goods_No"].Visible = false;
            gvOtherInfo.Columns["ColorID"].Visible = false;
            gvOtherInfo.Columns["Long"].Visible = false;
            gvOtherInfo.Columns["Customer_ID"].Visible = false;
        }

        private void dgOtherInfoHorz_DataSourceChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the info grid's columns after a new DataSource is assigned. It captions the
        /// fixed fields, hides the key columns used by the row filter, gives party columns their
        /// band captions and sorts by item name. The call order in btnSerchDetail_Click matters:
        /// the DataSource first, then this method.
        /// </summary>
        private void SetOtherinfoHorzGrid()
        {
            // PopulateColumns discards the earlier column objects and settings, so every caption
            // and visibility change must come after it.
            this.gvOtherInfo.PopulateColumns();
            LanguageManager.GridViewSetCaption(gvOtherInfo, "", new string[] { "ItemName", "Quantity", "DpPrice", "Discount", "BalancePrice", "BalanceAmount" }, new string[] { " ", "合计", "吊牌价", "折扣", "结算价", "结算额" });
            gvOtherInfo.Columns["ItemKey"].Visible = false;
            gvOtherInfo.Columns["Goods_No"].Visible = false;
            gvOtherInfo.Columns["ColorID"].Visible = false;
            gvOtherInfo.Columns["Long"].Visible = false;
            gvOtherInfo.Columns["Size"].Visible = false;
            // The info table has party columns named prefix + ID, and they get the same captions
            // as the matching bands.
            SetCustomerHorzCaption(gvOtherInfo);
            // Sorting by ItemName keeps the per-item rows in a fixed order, whatever order the
            // server returned them in.
            this.gvOtherInfo.Columns["ItemName"].SortOrder = ColumnSortOrder.Ascending;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close still goes through the FormClosing handler, which can cancel it.
            this.Close();
        }

        /// <summary>
        /// Asks for confirmation whenever the band grid has rows. No is the default button, and
        /// answering No cancels the close. The Fix Left checkbox is written back on every attempt,
        /// including one the user cancels.
        /// </summary>
        private void AdjustGoodsFlatForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bandGridControl1.advBandedGridView1.RowCount > 0)
            {
                if (DevExpress.XtraEditors.XtraMessageBox.Show("配货未完成，请确认是否退出？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) e.Cancel = true;
            }
            LocalDataOper.WriteDataXml(base.Name, "chkFixLeftColumn", chkFixLeftColumn.Checked.ToString());
        }

        /// <summary>
        /// Runs the query and rebinds both grids. It empties the bill list, collects the three
        /// selector conditions (with the filter flags and output items added), fetches the flat
        /// data and drops rows from suppliers not in the supplier list. It then formats the grids
        /// and replays focus events so the side panel matches the first row. A page change and
        /// ShowTemp also call it. Any exception goes to the caller after the wait dialog closes.
        /// </summary>
        private void btnSerchDetail_Click(object sender, EventArgs e)
        {
            DevExpress.Utils.WaitDialogForm wf = null;
            try
            {
                wf = new DevExpress.Utils.WaitDialogForm();
                wf.TopMost = false;
                wf.Caption = LanguageManager.GetLanguage("", "", "正在统计");
                // Row handles and columns are about to change, so a remembered source cell would
                // point at the wrong data.
                _LastGridHitInfo = null;

                // Clearing the bill list throws away every move from the previous query. The stock
                // values it relied on are being replaced, and GetBillListDataSource later builds a
                // fresh table.
                this.dgBillList.DataSource = null;
                // The zero-stock flag and the chosen output items are added to this condition set,
                // so the server receives them with the goods selection.
                DataSet dsGoodsCondition = (DataSet)this.bmsGoods.GetData();

                AppendGoodsZeroStockSaleFilterCondition(dsGoodsCondition);
                AppendGoodsOutItemField(dsGoodsCondition);

                DataSet dsCustomerCondition = (DataSet)this.customerTreeButtonEdit1.GetData();
                AppendCustomerZeroStockSaleFilterCondition(dsCustomerCondition);

                DataSet dsWarehouseCondition = (DataSet)this.bmsWarehouse.GetData();
                // Returns the detail table first, along with the GoodsInformation, Customer and
                // Warehouse tables that the rest of the form reads by name.
                _DsMain = AdjustGoodsFlat.SelectAdjustData(dsWarehouseCondition, dsCustomerCondition, dsGoodsCondition, this.deOrderFrom.DateTime, this.deOrderTo.DateTime);

                // Moves the descriptive columns to the front in this order so that they lead the
                // grid. Each named column must exist in the result.
                _DsMain.Tables[0].Columns["Goods_No"].SetOrdinal(0);
                _DsMain.Tables[0].Columns["Goods_Name"].SetOrdinal(1);
                _DsMain.Tables[0].Columns["ColorID"].SetOrdinal(2);
                _DsMain.Tables[0].Columns["Color"].SetOrdinal(3);
                _DsMain.Tables[0].Columns["Long"].SetOrdinal(4);
                _DsMain.Tables[0].Columns["Size"].SetOrdinal(5);
                bandGridControl1.NoVisibleFieldList = new string[] { "FieldName"};

                //获取终端供应商列表
                var supplyDS = Torvoza.Fgs.Agent.Generic.GetTableData("Supply", "Supply_No,Supply_Abv,Supply_Na", "AND 1 = 1 ");
                DataTable supplyData = supplyDS.Tables[0];

                //终端供应商列表转list
                var supplyList = supplyData.Rows.Cast<DataRow>().ToList();

                //根据raw查询条件，过滤尺码列表表对应的非终端供应商货号记录
                var dt = _DsMain.Tables[0].Copy().Rows.Cast<DataRow>().Where(x => string.IsNullOrEmpty(x["Supply_No"].ToString()) || supplyList.Any(y => y["Supply_No"].ToString().Trim() == x["Supply_no"].ToString().Trim())).ToList();

                // The kept rows come from a copy, so the table can be emptied and refilled from
                // their ItemArray values in the filtered order.
                _DsMain.Tables[0].Rows.Clear();
                foreach (var item in dt)
                {
                    _DsMain.Tables[0].Rows.Add(item.ItemArray);
                }

                //尺码汇总列表表，去除供应商编号
                _DsMain.Tables[0].Columns.Remove(_DsMain.Tables[0].Columns["Supply_no"]);

                // The designer sets BandedSeparator to '$', so field names such as C+S01$StockQt
                // are shown as columns of the C+S01 band.
                bandGridControl1.DataSource = _DsMain.Tables[0];

                try
                {
                    // The refresh runs between BeginUpdate and EndUpdate, so the view repaints
                    // once. The finally block makes sure EndUpdate runs even if the refresh fails.
                    this.bandGridControl1.advBandedGridView1.BeginUpdate();
                    bandGridControl1.RefreshDataSource();
                }
                finally
                {
                    this.bandGridControl1.advBandedGridView1.EndUpdate();
                }
                SetDetailHorzGrid();//设置横向显示

                this.dgOtherInfo.DataSource = _DsMain.Tables["GoodsInformation"];
                SetOtherinfoHorzGrid();

                // Replays the focus events with null arguments, so the info filter, picture and
                // SKU counts describe the first row of the new data.
                gvDetailHorz_FocusedRowChanged(null, null);
                gvDetailHorz_FocusedColumnChanged(null, null);
                // The bands were rebuilt, so the freeze state from the checkbox is applied again
                // to the new bands.
                this.chkFixLeftColumn_CheckedChanged(null, null);
                GenericCommon.GridViewBestFitColumns(this.gvOtherInfo);
            }
            finally
            {
                // Closes the wait dialog on success and on failure alike.
                if (wf != null)
                {
                    wf.Caption = LanguageManager.GetLanguage("", "", "完成");
                    wf.Close();
                }
            }
        }

        /// <summary>
        /// Writes the current checkbox value into the reused one-row table and attaches it to the
        /// given condition set.
        /// </summary>
        private void AppendGoodsZeroStockSaleFilterCondition(DataSet ds)
        {
            if (this.DtGoodsZeroStockSaleFilter == null)
            {
                DtGoodsZeroStockSaleFilter = new DataTable("GoodsZeroStockSaleFilter");
                DtGoodsZeroStockSaleFilter.Columns.Add("FilterZeroStockSale", typeof(bool));
                DtGoodsZeroStockSaleFilter.Rows.Add(new object[] { false });
            }
            DtGoodsZeroStockSaleFilter.Rows[0]["FilterZeroStockSale"] = this.chkFilterZeroSotckSaleGoods.Checked;
            // A DataTable can belong to only one DataSet, and adding it to a second one throws.
            // The table is therefore taken out of its previous set before it is added to this one.
            if (DtGoodsZeroStockSaleFilter.DataSet != null) DtGoodsZeroStockSaleFilter.DataSet.Tables.Remove(DtGoodsZeroStockSaleFilter);
            ds.Tables.Add(DtGoodsZeroStockSaleFilter);
        }

        private void AppendCustomerZeroStockSaleFilterCondition(DataSet ds)
        {
            if (this.DtCustomerZeroStockSaleFilter == null)
            {
                DtCustomerZeroStockSaleFilter = new DataTable("CustomerZeroStockSaleFilter");
                DtCustomerZeroStockSaleFilter.Columns.Add("FilterZeroStockSale", typeof(bool));
                DtCustomerZeroStockSaleFilter.Rows.Add(new object[] { false });
            }

            // The same one-row table is reused for every query. Only its value changes here, and
            // it is detached below before being added again.
            DtCustomerZeroStockSaleFilter.Rows[0]["FilterZeroStockSale"] = chkFilterZeroSotckSaleCustomer.Checked;
            if (DtCustomerZeroStockSaleFilter.DataSet != null) DtCustomerZeroStockSaleFilter.DataSet.Tables.Remove(DtCustomerZeroStockSaleFilter);
            ds.Tables.Add(DtCustomerZeroStockSaleFilter);
        }

        /// <summary>
        /// Adds a copy of the chosen output items to the goods condition as "OutSelectItem",
        /// replacing any table of that name already there. The popup's own table is renamed but
        /// stays outside the set. ShowTemp looks for this name when it restores a draft's goods
        /// condition.
        /// </summary>
        private void AppendGoodsOutItemField(DataSet ds)
        {
            DataTable dt = popupEditE1.DataTable2;
            dt.TableName = "OutSelectItem";
            if (ds.Tables.Contains("OutSelectItem"))
            {
                ds.Tables.Remove("OutSelectItem");
            }
            ds.Tables.Add(dt.Copy());
        }

        private void btnSorting_Click(object sender, EventArgs e)
        {
            this.popupMenu1.ShowPopup(this.barManager1, MousePosition);
            BusinessCommon.RecordOperateLogData(0, FileName, ModuleName, "配货", "", "");
        }

        /// <summary>
        /// True only for shop columns of the band grid, using the C+ list from
        /// GetCustomerHorzColumns. Null and warehouse columns give false. Compare the two-argument
        /// overload, which accepts both kinds.
        /// </summary>
        private bool IsCustomerColumn(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            DevExpress.XtraGrid.Columns.GridColumn[] columns = GetCustomerHorzColumns(bandGridControl1.advBandedGridView1);
            return Array.IndexOf(columns, column) >= 0;
        }

        private void btnBillList_Click(object sender, EventArgs e)
        {
            DataTable dt = this.bandGridControl1.DataSource;
            DataSet ds = GenericCommon.GetDataTableDataSet(dt.DefaultView.ToTable(false, new string[] { "Customer_ID" }));
            DataSet dsResult = SmartSorting.GetCreditInformationForMultipleCustomer(ds);
            this.dgBillList.DataSource = dsResult.Tables[0];
            GenericCommon.GridViewBestFitColumns(this.gvBillList);
        }

        /// <summary>
        /// Captions the bill-list columns and hides the internal bill type code. BillName shows the
        /// readable name instead.
        /// </summary>
        private void dgBillList_DataSourceChanged(object sender, EventArgs e)
        {
            LanguageManager.GridViewSetCaption(gvBillList, "",
                new string[] { "ID", "BillName", "OutItem", "OutAbbrev", "InItem", "InAbbrev", "Goods_No", "Goods_Name", "ColorID", "Color", "Long", "Quantity" },
                new string[] { "单号", "单据类型", "调出方编号", "调出方名称", "调入方编号", "调入方名称", "货号", "货品名称", "颜色编号", "颜色名称", "内长", "数量" });
            gvBillList.Columns["BillType"].Visible = false;
        }

        /// <summary>
        /// Saves the bill list as real bills. It commits any open editor, requires at least one
        /// bill row, packs the header fields into a filter set and attaches accounting rows. After
        /// the save it deletes the loaded draft, logs the action and disposes the form. The draft
        /// is deleted only after Save returns, so a failed save keeps it.
        /// </summary>
        private void btnSaveSorting_Click(object sender, EventArgs e)
        {
            DevExpress.Utils.WaitDialogForm wf = null;
            try
            {
                wf = new DevExpress.Utils.WaitDialogForm();
                wf.TopMost = false;
                wf.Caption = LanguageManager.GetLanguage("", "", "正在准备保存......");
                // Commits a value still being typed in a grid cell before the data is read.
                this.bandGridControl1.advBandedGridView1.PostEditor();
                DataTable dt = (DataTable)this.dgBillList.DataSource;
                // Returning here still closes the wait dialog through the finally block.
                if (!GenericCommon.IsHasRow(dt))
                {
                    BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请输入调货单明细!"), "");
                    return;
                }

                DataSet ds = GenericCommon.GetDataTableDataSet(dt);
                DataSet paramDs = BusinessCommon.GetFilterDataSet();

                BusinessCommon.AddFilter("BillDate", deSorting_Date.DateTime, paramDs.Tables[0]);
                BusinessCommon.AddFilter("Type", cboType.Text, paramDs.Tables[0]);
                BusinessCommon.AddFilter("Manual_ID", txtManual_ID.Text, paramDs.Tables[0]);
                // The remark is stored with a fixed tag in front of the user's text.
                BusinessCommon.AddFilter("Remark", "[扁平调货自动生成]" + txtRemark.Text, paramDs.Tables[0]);
                // The checkbox is sent as 1 or 0.
                BusinessCommon.AddFilter("Posted", chkPost.Checked ? 1 : 0, paramDs.Tables[0]);
                // Builds the accounting rows from the bill list. Any "Accounting" table already in
                // the set is replaced by a copy of this one.
                DataTable dtAccount = GetAccountData();
                if (ds.Tables.Contains("Accounting"))
                {
                    ds.Tables.Remove("Accounting");
                }
                ds.Tables.Add(dtAccount.Copy());
                wf.Caption = LanguageManager.GetLanguage("", "", "正在执行保存......");
                AdjustGoodsFlat.Save(ds, GlobalObject.UserID, paramDs);
                if (!string.IsNullOrEmpty(bteTemp.Text.Trim()))
                {
                    // A non-empty draft number means the bill list came from a draft, and that
                    // draft is removed once it has been turned into bills.
                    AdjustGoodsFlat.DeleteByID(bteTemp.Text);
                }

            }
            finally
            {
                if (wf != null)
                {
                    wf.Caption = LanguageManager.GetLanguage("", "", "完成");
                    wf.Close();
                }
            }
            BusinessCommon.RecordOperateLogData(0, FileName, ModuleName, "保存", "", "");
            BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "保存成功"), "");
            // Success ends the form directly with Dispose rather than Close.
            base.Dispose();
        }

        /// <summary>
        /// Returns a one-table set holding only the rows with a non-zero Quantity. A null table
        /// gives null.
        /// </summary>
        private DataSet GetSaveData(DataTable dt)
        {
            if (dt == null) return null;
            DataView dv = new DataView(dt);
            dv.RowFilter = "Quantity <> 0";
            DataTable newDt = dv.ToTable();
            DataSet ds = new DataSet();
            ds.Tables.Add(newDt);

            return ds;
        }

        /// <summary>
        /// Same as GetSaveData, but the filter is on SumAssignQuantity.
        /// </summary>
        private DataSet GetSaveDataHorz(DataTable dt)
        {
            if (dt == null) return null;
            DataView dv = new DataView(dt);
            dv.RowFilter = "SumAssignQuantity <> 0";
            DataTable newDt = dv.ToTable();
            DataSet ds = new DataSet();
            ds.Tables.Add(newDt);

            return ds;
        }

        /// <summary>
        /// Reads a customer's credit sheet, treating a missing item as 0. It returns true only when
        /// the "累计应收" value is strictly greater than the "信用额度" value. For example, 12000 against
        /// 10000 gives true, and 10000 against 10000 gives false. An empty sheet gives false.
        /// </summary>
        private bool IsOverCredit(string customerID)
        {
            //是否超额
            DataSet ds = SmartSorting.GetCreditInformation(customerID);
            DataRow dr = null;
            if (GenericCommon.IsHasRow(ds.Tables[0]))
            {
                decimal blance = 0;
                dr = GenericCommon.GetDataRowByDataTableSelect(ds.Tables[0], "ItemName = '累计应收'");
                if (dr != null) blance = ConvertService.ConvertToDecimal(dr["ItemValue"]);
                decimal credit = 0;
                dr = GenericCommon.GetDataRowByDataTableSelect(ds.Tables[0], "ItemName = '信用额度'");
                if (dr != null) credit = ConvertService.ConvertToDecimal(dr["ItemValue"]);
                //且余额大于信用额度
                if (blance > credit)
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Returns false only when the customer's method needs checking (IsCheck is false) and the
        /// customer is over the limit, and either the user answers No or saving is blocked. The
        /// option "AllowSaveWhenSortingOverAbate" equal to "1" lets the save go ahead. Otherwise
        /// the user must hold the super-power right.
        /// </summary>
        private bool CheckCredit(string customerID)
        {
            string mathod = Customer.GetCustomerMathod(customerID);
            if (!BusinessCommon.IsCheck(mathod))
            {
                if (IsOverCredit(customerID))
                {
                    if (DevExpress.XtraEditors.XtraMessageBox.Show(LanguageManager.GetLanguage("FormSorting", "BalanceAmountBeyondXYAmount"),
                        LanguageManager.GetLanguage("Common", "Message"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        return false;
                    }

                    string sOption = CacheManager.GetOption("AllowSaveWhenSortingOverAbate").Trim();
                    if (!sOption.Equals("1"))
                    {
                        // 是否有超额保存权限
                        bool hasSuperPowerRight = Torvoza.Fgs.Agent.Right.HasSuperPowerRight(GlobalObject.UserID);
                        if (!hasSuperPowerRight)
                        {
                            BusinessCommon.ShowMessage(LanguageManager.GetLanguage("FormSorting", "NotSaveBalanceAmountBeyondXYAmount"), "");
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks each row's customer in order and stops at the first failure, naming that customer
        /// in the message.
        /// </summary>
        private bool CheckCreditAllCustomer(DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                string customerID = ConvertService.ConvertToString(dr["Customer_ID"]).Trim();
                string abbrev = ConvertService.ConvertToString(dr["Abbrev"]);

                if (!CheckCredit(customerID))
                {
                    BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", customerID + "/" + abbrev + " 渠道信用余额不足！"), "");
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Only the five descriptive columns may merge. Setting Handled without setting Merge stops
        /// a merge. Goods_No and Goods_Name merge on equal values. ColorID and Color merge only
        /// inside the same goods. Long merges only inside the same goods and colour. This keeps a
        /// merged cell from spanning two different items.
        /// </summary>
        private void gvDetailHorz_CellMerge(object sender, DevExpress.XtraGrid.Views.Grid.CellMergeEventArgs e)
        {
            string colName = e.Column.FieldName;
            if (colName != "Goods_No" && colName != "Goods_Name" && colName != "ColorID" && colName != "Color" && colName != "Long")
            {
                e.Handled = true;
            }
            else
            {
                string goodsNo1 = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetRowCellValue(e.RowHandle1, "Goods_No"));
                string goodsNo2 = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetRowCellValue(e.RowHandle2, "Goods_No"));

                string colorId1 = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetRowCellValue(e.RowHandle1, "ColorID"));
                string colorId2 = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetRowCellValue(e.RowHandle2, "ColorID"));

                string long1 = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetRowCellValue(e.RowHandle1, "Long"));
                string long2 = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetRowCellValue(e.RowHandle2, "Long"));

                if (colName == "ColorID" || colName == "Color")
                {
                    if (!goodsNo1.Equals(goodsNo2, StringComparison.OrdinalIgnoreCase))
                    {
                        e.Handled = true;
                    }
                }
                if (colName == "Long")
                {
                    if (!goodsNo1.Equals(goodsNo2, StringComparison.OrdinalIgnoreCase) || !colorId1.Equals(colorId2, StringComparison.OrdinalIgnoreCase))
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        private bool CheckQantityHorz()
        {
            return true;
        }

        /// <summary>
        /// Adds the row to the table first and then fills it. The row's values come from the detail
        /// row plus the given size and quantities.
        /// </summary>
        private void AddDiffRow(DataRow drDetail, DataTable dtDiff, string size, object sortingQty, object ownQty, object stockQty)
        {
            DataRow dr1 = dtDiff.NewRow();
            dtDiff.Rows.Add(dr1);
            dr1["Goods_No"] = drDetail["Goods_No"];
            dr1["Goods_Name"] = drDetail["Goods_Name"];
            dr1["ColorID"] = drDetail["ColorID"];
            dr1["Color"] = drDetail["Color"];
            dr1["Long"] = drDetail["Long"];
            dr1["Size"] = size;
            dr1["SortingQty"] = sortingQty;
            dr1["OwnQty"] = ownQty;
            dr1["StockQty"] = stockQty;
        }

        /// <summary>
        /// Schema for a difference table. CanSortingQty is an expression column that takes OwnQty
        /// when it is not above StockQt, else StockQty, with nulls compared as 0.
        /// </summary>
        private DataTable CreateDiffTable()
        {
            DataTable dtDiff = new DataTable();
            dtDiff.Columns.Add("Goods_No", typeof(string));
            dtDiff.Columns.Add("Goods_Name", typeof(string));
            dtDiff.Columns.Add("ColorID", typeof(string));
            dtDiff.Columns.Add("Color", typeof(string));
            dtDiff.Columns.Add("Long", typeof(string));
            dtDiff.Columns.Add("Size", typeof(string));
            dtDiff.Columns.Add("SortingQty", typeof(string));
            dtDiff.Columns.Add("OwnQty", typeof(string));
            dtDiff.Columns.Add("StockQty", typeof(string));
            dtDiff.Columns.Add("CanSortingQty", typeof(string), "iif(IsNull(OwnQty,0) <= IsNull(StockQty,0), OwnQty, StockQty)");
            return dtDiff;
        }

        /// <summary>
        /// Loads a saved draft back into the form. It restores the header fields, rebuilds the
        /// three selector conditions and runs the query. It then replays every saved size quantity
        /// into the stock cells and the bill list. Stock is therefore shown as it would be after
        /// the saved moves, and the bill list ends up with the same rows.
        /// </summary>
        private void ShowTemp(string tempID)
        {
            DataSet ds = AdjustGoodsFlat.SelectSmartSortingByID(tempID);
            // When the draft cannot be read, nothing on the form changes.
            if (ds == null) return;

            this.deSorting_Date.EditValue = ds.Tables["SmartSorting"].Rows[0]["BillDate"];
            this.txtManual_ID.EditValue = ds.Tables["SmartSorting"].Rows[0]["Manual_ID"];
            this.txtRemark.EditValue = ds.Tables["SmartSorting"].Rows[0]["Remark"];
            this.cboType.EditValue = ds.Tables["SmartSorting"].Rows[0]["Type"];

            // The Posted flag is stored as a Name/Data option row; SaveTemp writes "1" or "0".
            object postedValue = GenericCommon.GetValueFromDataTableByKey(ds.Tables["SmartSortingOptions"], "Data", new object[] { "Name" }, new object[] { "Posted" });
            this.chkPost.EditValue = ConvertService.ConvertToBool(postedValue);

            this.deOrderFrom.EditValue = ds.Tables["SmartSorting"].Rows[0]["OrderBeginDate"];
            this.deOrderTo.EditValue = ds.Tables["SmartSorting"].Rows[0]["OrderEndDate"];

            // Starts from the stored customer condition. The saved ID list below takes over when
            // that condition has no "__customer__" table.
            DataSet paramDataSetCustomer = BusinessCommon.GetConditionTableToDataSet(ds.Tables["CustomerCondition"]);
            // Saved selections sit in SmartSortingFilter as one row per ID, tagged by FieldName.
            ds.Tables["SmartSortingFilter"].DefaultView.RowFilter = "FieldName = 'Customer_ID'";
            DataTable dtIDList = ds.Tables["SmartSortingFilter"].DefaultView.ToTable(false, new string[] { "Data" });
            // Builds the condition set in the form the selector reads: a "__customer__" table with
            // a user row and a customer_id row, plus the ID list. The ID list's Data column is
            // renamed Customer_ID and the table is named "__customer__$customer_id$".
            if (dtIDList?.Rows.Count > 0 && (paramDataSetCustomer == null || !paramDataSetCustomer.Tables.Contains("__customer__")))
            {
                paramDataSetCustomer = new DataSet();
                DataTable dt = new DataTable("__customer__");

                dt.Columns.Add("ID");
                dt.Columns.Add("Data");
                dt.Columns.Add("ConditionType");
                dt.Columns.Add("Caption");

                dt.Rows.Add(new object[] { "userno", GlobalObject.UserID, 0, "" });
                dt.Rows.Add(new object[] { "customer_id", "", 4, "渠道编号" });

                paramDataSetCustomer.Tables.Add(dt);


                dtIDList.Columns["Data"].ColumnName = "Customer_ID";
                dtIDList.TableName = "__customer__$customer_id$";

                paramDataSetCustomer.Tables.Add(dtIDList);
            }

            // The selector gets a fresh FormSelect, so nothing from the previous selection remains
            // before the restored condition is applied.
            this.customerTreeButtonEdit1.Text = "";
            this.customerTreeButtonEdit1.FormSelect = new FormSelect() { QueryControl = new QueryCustomer(), IsMultiSelect = true };
            if (paramDataSetCustomer.Tables.Count > 0)
            {
                // The zero-stock flag travels inside the condition set. It is read into its
                // checkbox and then removed, so the selector receives only selection tables.
                if (paramDataSetCustomer.Tables.Contains("CustomerZeroStockSaleFilter"))
                {
                    if (paramDataSetCustomer.Tables["CustomerZeroStockSaleFilter"].Rows.Count > 0)
                    {
                        this.chkFilterZeroSotckSaleCustomer.Checked = ConvertService.ConvertToBool(paramDataSetCustomer.Tables["CustomerZeroStockSaleFilter"].Rows[0]["FilterZeroStockSale"]);
                    }
                    paramDataSetCustomer.Tables.Remove("CustomerZeroStockSaleFilter");
                }
                this.customerTreeButtonEdit1.ResetDisplayText(paramDataSetCustomer);
                this.customerTreeButtonEdit1.FormSelect.QueryControl.SetFilterValue(paramDataSetCustomer);
                this.customerTreeButtonEdit1.FormSelect.QueryCondition = paramDataSetCustomer;

                // A restored condition can hold several shops, so single-select is turned off.
                this.customerTreeButtonEdit1.IsSingleSelect = false;
            }
            else
            {
                this.customerTreeButtonEdit1.Caption = "渠道选择";
            }

            // The goods condition follows the same pattern. It can also carry the zero-stock flag
            // and the chosen output items.
            DataSet paramDataSetGoods = BusinessCommon.GetConditionTableToDataSet(ds.Tables["GoodsCondition"]);
            ds.Tables["SmartSortingFilter"].DefaultView.RowFilter = "FieldName = 'Goods_No'";
            dtIDList = ds.Tables["SmartSortingFilter"].DefaultView.ToTable(false, new string[] { "Data" });
            if (dtIDList?.Rows.Count > 0 && (paramDataSetGoods == null || !paramDataSetGoods.Tables.Contains("__goods__")))
            {
                paramDataSetGoods = new DataSet();
                DataTable dt = new DataTable("__goods__");

                dt.Columns.Add("ID");
                dt.Columns.Add("Data");
                dt.Columns.Add("ConditionType");
                dt.Columns.Add("Caption");

                dt.Rows.Add(new object[] { "userno", GlobalObject.UserID, 0, "" });
                dt.Rows.Add(new object[] { "goods_no", "", 4, "货品编号" });

                paramDataSetGoods.Tables.Add(dt);


                dtIDList.Columns["Data"].ColumnName = "Goods_No";
                dtIDList.TableName = "__goods__$goods_no$";

                paramDataSetGoods.Tables.Add(dtIDList);
            }
            this.bmsGoods.Text = "";
            this.bmsGoods.FormSelect = new FormSelect() { QueryControl = new QueryGoods(), IsMultiSelect = true };
            if (paramDataSetGoods.Tables.Count > 0)
            {
                if (paramDataSetGoods.Tables.Contains("GoodsZeroStockSaleFilter"))
                {
                    if (paramDataSetGoods.Tables["GoodsZeroStockSaleFilter"].Rows.Count > 0)
                    {
                        this.chkFilterZeroSotckSaleGoods.Checked = ConvertService.ConvertToBool(paramDataSetGoods.Tables["GoodsZeroStockSaleFilter"].Rows[0]["FilterZeroStockSale"]);
                    }
                    paramDataSetGoods.Tables.Remove("GoodsZeroStockSaleFilter");
                }

                if (paramDataSetGoods.Tables.Contains("OutSelectItem"))
                {
                    // The stored table becomes the popup's chosen list and is then removed from
                    // the condition set. The popup keeps it as a table outside any set.
                    popupEditE1.DataTable2 = paramDataSetGoods.Tables["OutSelectItem"];
                    paramDataSetGoods.Tables.Remove("OutSelectItem");
                }

                this.bmsGoods.ResetDisplayText(paramDataSetGoods);
                this.bmsGoods.FormSelect.QueryControl.SetFilterValue(paramDataSetGoods);
                this.bmsGoods.FormSelect.QueryCondition = paramDataSetGoods;

                this.bmsGoods.IsSingleSelect = false;
            }
            else
            {
                this.bmsGoods.Caption = "货号选择";
            }

            // The warehouse condition follows the same pattern but carries no extra tables.
            DataSet paramDataSetWarehouse = BusinessCommon.GetConditionTableToDataSet(ds.Tables["WarehouseCondition"]);
            ds.Tables["SmartSortingFilter"].DefaultView.RowFilter = "FieldName = 'Warehouse_No'";
            dtIDList = ds.Tables["SmartSortingFilter"].DefaultView.ToTable(false, new string[] { "Data" });
            if (dtIDList?.Rows.Count > 0 && (paramDataSetWarehouse == null || !paramDataSetWarehouse.Tables.Contains("__warehouse__")))
            {
                paramDataSetWarehouse = new DataSet();
                DataTable dt = new DataTable("__warehouse__");

                dt.Columns.Add("ID");
                dt.Columns.Add("Data");
                dt.Columns.Add("ConditionType");
                dt.Columns.Add("Caption");

                dt.Rows.Add(new object[] { "userno", GlobalObject.UserID, 0, "" });
                dt.Rows.Add(new object[] { "warehouse_No", "", 4, "仓库编号" });

                paramDataSetWarehouse.Tables.Add(dt);


                dtIDList.Columns["Data"].ColumnName = "Warehouse_No";
                dtIDList.TableName = "__warehouse__$warehouse_No$";

                paramDataSetWarehouse.Tables.Add(dtIDList);
            }

            this.bmsWarehouse.Text = "";
            this.bmsWarehouse.FormSelect = new FormSelect() { QueryControl = new QueryWarehouse(), IsMultiSelect = true };
            if (paramDataSetWarehouse.Tables.Count > 0)
            {
                this.bmsWarehouse.ResetDisplayText(paramDataSetWarehouse);
                this.bmsWarehouse.FormSelect.QueryControl.SetFilterValue(paramDataSetWarehouse);
                this.bmsWarehouse.FormSelect.QueryCondition = paramDataSetWarehouse;

                this.bmsWarehouse.IsSingleSelect = false;
            }
            else
            {
                this.bmsWarehouse.Caption = "仓库选择";
            }

            // This page change raises the changing handler, which checks the selectors' text, and
            // the changed handler, which queries when the grid is empty.
            this.xtraTabControl1.SelectedTabPage = xtraTabPage2;

            // The query empties the bill list and the pending source cell, so the replay below
            // starts from unmodified stock.
            btnSerchDetail_Click(null, null);

            // Size quantities are stored in slots S1 to S{MaxSizeCount}, and each slot is one
            // detail row in the flat grid.
            int maxSizeCount = CacheManager.MaxSizeCount;
            // The same table as _DsMain.Tables[0], reached through the inner grid.
            DataTable dtDetail = (DataTable)this.bandGridControl1.gridControl1.DataSource;
            foreach (DataRow drTemp in ds.Tables["SmartSortingFlatDetail"].Rows)
            {
                string type = ConvertService.ConvertToString(drTemp["BillType"]);
                string outItem = ConvertService.ConvertToString(drTemp["OutItem"]);
                string inItem = ConvertService.ConvertToString(drTemp["InItem"]);
                string outItemAbbrev = "";
                string inItemAbbrev = "";
                string billName = "";
                string outItemName = "";
                string inItemName = "";
                for (int j = 1; j <= maxSizeCount; j++)
                {
                    string fieldName = "S" + j.ToString();
                    int qty = ConvertService.ConvertToInt(drTemp[fieldName]);
                    // Empty size slots produce neither a stock change nor a bill entry.
                    if (qty == 0)
                        continue;

                    // Finds the flat row for this goods, colour, length and size slot. FieldName
                    // holds the slot key.
                    string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND FieldName = '{3}'",
                        drTemp["Goods_No"], drTemp["ColorID"], drTemp["Long"], fieldName);
                    DataRow dr = GenericCommon.GetDataRowByDataTableSelect(dtDetail, filter);
                    if (dr != null)
                    {
                        // Builds the stock column names of both parties from the bill type,
                        // matching InputQuantity's prefix rules. Renotice moves from shop to
                        // warehouse, Sorting from warehouse to shop, ShopApplyOut from shop to
                        // shop and ApplyOut from warehouse to warehouse.
                        switch (type)
                        {
                            case "Renotice":
                                outItemAbbrev = Customer_Prefix + outItem + "$StockQt";
                                inItemAbbrev = Warehouse_Prefix + inItem + "$StockQt";

                                billName = "店铺退货通知";
                                break;
                            case "Sorting":
                                outItemAbbrev = Warehouse_Prefix + outItem + "$StockQt";
                                inItemAbbrev = Customer_Prefix + inItem + "$StockQt";

                                billName = "配货单";
                                break;
                            case "ShopApplyOut":
                                outItemAbbrev = Customer_Prefix + outItem + "$StockQt";
                                inItemAbbrev = Customer_Prefix + inItem + "$StockQt";

                                billName = "店铺调出通知";
                                break;
                            case "ApplyOut":
                                outItemAbbrev = Warehouse_Prefix + outItem + "$StockQt";
                                inItemAbbrev = Warehouse_Prefix + inItem + "$StockQt";

                                billName = "仓库调出通知";
                                break;
                        }

                        // Takes the quantity from the out party and adds it to the in party. For
                        // example, out stock 5, in stock 1 and quantity 2 give 3 and 3.
                        dr[outItemAbbrev] = ConvertService.ConvertToInt(dr[outItemAbbrev]) - qty;
                        dr[inItemAbbrev] = ConvertService.ConvertToInt(dr[inItemAbbrev]) + qty;
                    }
                    // Captions come from the owner bands. These name variables are declared once
                    // per saved row, so a size whose column is not found keeps the name from an
                    // earlier size.
                    if (this.bandGridControl1.advBandedGridView1.Columns[outItemAbbrev] != null)
                        outItemName = this.bandGridControl1.advBandedGridView1.Columns[outItemAbbrev].OwnerBand.Caption;
                    if (this.bandGridControl1.advBandedGridView1.Columns[inItemAbbrev] != null)
                        inItemName = this.bandGridControl1.advBandedGridView1.Columns[inItemAbbrev].OwnerBand.Caption;
                    // Passing the saved row makes SetBillList take the goods fields from it and
                    // use the loop's size slot instead of the focused grid row.
                    SetBillList(type, billName, outItem, outItemName, inItem, inItemName, qty, drTemp, fieldName);
                }

            }
        }

        private void AddTempOptionRow(string name, object data, DataTable dt)
        {
            // The row is added before its values are set, as in the other row builders here.
            DataRow dr = dt.NewRow();
            dt.Rows.Add(dr);
            dr["Name"] = name;
            dr["Data"] = data;
        }

        /// <summary>
        /// Adds one row per source row to dtTo, tagged with FieldName = name and holding that
        /// column's value. This is the layout ShowTemp reads from SmartSortingFilter.
        /// </summary>
        private void AddMutiFilter(DataTable dtFrom, DataTable dtTo, string name)
        {
            foreach (DataRow dr in dtFrom.Rows)
            {
                DataRow dr1 = dtTo.NewRow();
                dtTo.Rows.Add(dr1);
                dr1["FieldName"] = name;
                dr1["Data"] = dr[name];
            }
        }

        /// <summary>
        /// Saves the current state as a draft. An empty ID returns the draft tables with no rows,
        /// which gives the schema. The method adds one header row, the Posted option, the three
        /// flattened selector conditions and a copy of the bill list, and the server returns the
        /// new draft number. It returns early with a message when the bill list is empty.
        /// </summary>
        private void SaveTemp()
        {
            DataSet ds = AdjustGoodsFlat.SelectSmartSortingByID("");
            if (ds == null) return;
            // Exactly one header row. ShowTemp reads Rows[0] of this table.
            DataRow dr = ds.Tables["SmartSorting"].NewRow();
            ds.Tables["SmartSorting"].Rows.Add(dr);
            dr["BillDate"] = this.deSorting_Date.EditValue;
            dr["Manual_ID"] = this.txtManual_ID.EditValue;
            dr["Remark"] = this.txtRemark.EditValue;
            dr["Operator"] = GlobalObject.UserID;
            dr["Type"] = this.cboType.EditValue;

            AddTempOptionRow("Posted", chkPost.Checked ? "1" : "0", ds.Tables["SmartSortingOptions"]);

            dr["OrderBeginDate"] = this.deOrderFrom.EditValue;
            dr["OrderEndDate"] = this.deOrderTo.EditValue;

            // Flattens the selector's condition set into one table. ShowTemp rebuilds a set from
            // it and looks inside for the zero-stock and OutSelectItem tables.
            DataTable dtCustomerCondition = BusinessCommon.GetConditionDataSetToTable((DataSet)this.customerTreeButtonEdit1.GetData(), true);
            dtCustomerCondition.TableName = "CustomerCondition";
            // Any table of the same name returned with the schema is replaced by the current
            // condition.
            if (ds.Tables.Contains("CustomerCondition"))
            {
                ds.Tables.Remove("CustomerCondition");
            }
            if (dtCustomerCondition != null)
            {
                ds.Tables.Add(dtCustomerCondition);
            }

            DataTable dtGoodsCondition = BusinessCommon.GetConditionDataSetToTable((DataSet)this.bmsGoods.GetData(), true);
            dtGoodsCondition.TableName = "GoodsCondition";
            if (ds.Tables.Contains("GoodsCondition"))
            {
                ds.Tables.Remove("GoodsCondition");
            }
            if (dtGoodsCondition != null)
            {
                ds.Tables.Add(dtGoodsCondition);
            }

            DataTable dtWarehouseCondition = BusinessCommon.GetConditionDataSetToTable((DataSet)this.bmsWarehouse.GetData(), true);
            dtWarehouseCondition.TableName = "WarehouseCondition";
            if (ds.Tables.Contains("WarehouseCondition"))
            {
                ds.Tables.Remove("WarehouseCondition");
            }
            if (dtWarehouseCondition != null)
            {
                ds.Tables.Add(dtWarehouseCondition);
            }

            string tempID = "";

            DataTable dtBillList = (DataTable)this.dgBillList.DataSource;

            // The bill list is checked only after the condition tables are built. An empty list
            // stops here and nothing is sent.
            if (!GenericCommon.IsHasRow(dtBillList))
            {
                BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请输入调货单明细!"), "");
                return;
            }

            // Saves a renamed copy, so the table bound to the bill-list grid keeps its name and is
            // not moved into this set.
            DataTable dtBillListClone = dtBillList.Copy();
            // Drops the empty schema table so the copy can take its name.
            ds.Tables.Remove("SmartSortingFlatDetail");
            dtBillListClone.TableName = "SmartSortingFlatDetail";
            ds.Tables.Add(dtBillListClone);

            // The new draft number is only shown to the user. bteTemp keeps its value, so a later
            // final save still deletes whichever draft was loaded.
            tempID = AdjustGoodsFlat.SaveSmartSorting(ds);

            BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", string.Format("临时保存成功，临时单号为：{0}", tempID)), "");
        }

        private void bteTemp_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Lists this user's drafts for the picker. The internal bill type column is removed so
            // that it does not appear in the dialog.
            DataSet ds = AdjustGoodsFlat.SelectSmartSortingList(GlobalObject.UserID);
            if (ds.Tables[0].Columns.Contains("BillType")) ds.Tables[0].Columns.Remove("BillType");
            SelectFormEx form = new SelectFormEx();
            form.ModuleName = ModuleName;
            form.FilterFieldID = "SmartSortingID";
            form.FilterTagID = LanguageManager.GetLanguage("", "", "临时单");
            form.FilterValueID = "";
            form.FilterTable = ds.Tables[0];
            form.FieldCaptionList = new string[] { LanguageManager.GetLanguage("", "", "临时单"), LanguageManager.GetLanguage("", "", "手工单号"), LanguageManager.GetLanguage("", "", "单据日期"), LanguageManager.GetLanguage("", "", "订单日期开始"), LanguageManager.GetLanguage("", "", "订货日期截止"), LanguageManager.GetLanguage("", "", "仓库编号"), LanguageManager.GetLanguage("", "", "仓库名称"), "备注", "录入时间", "录入人", "录入人名称","订货类型" };
            form.FieldList = new string[] { "SmartSortingID", "Manual_ID", "BillDate", "OrderBeginDate", "OrderEndDate", "Warehouse_No", "Warehouse_Na", "Remark", "Input_Time", "Operator", "UserName", "Type"};

            if (form.ShowDialog() == DialogResult.OK)
            {
                DataRow curDataRow = form.DataRowReturn;
                // Besides loading the draft, this text marks the draft that btnSaveSorting_Click
                // deletes after a successful save.
                this.bteTemp.Text = ConvertService.ConvertToString(curDataRow["SmartSortingID"]);
                ShowTemp(this.bteTemp.Text);
            }
        }

        private void btnTempSave_Click(object sender, EventArgs e)
        {
            // The log entry below is written after SaveTemp returns, including when it returned
            // early with a message.
            SaveTemp();
            BusinessCommon.RecordOperateLogData(0, FileName, ModuleName, "临时保存", "", "");
        }

        /// <summary>
        /// Returns the table bound to the bill-list grid, creating and binding an empty one on
        /// first use. Binding raises dgBillList_DataSourceChanged, which sets the captions. After a
        /// query clears the DataSource, the next move starts a new table here.
        /// </summary>
        private DataTable GetBillListDataSource()
        {
            DataTable dt = null;
            if (this.dgBillList.DataSource != null) dt = this.dgBillList.DataSource as DataTable;
            else
            {
                dt = new DataTable();
                dt.Columns.Add("ID", typeof(string));
                dt.Columns.Add("BillType", typeof(string));
                dt.Columns.Add("BillName", typeof(string));
                dt.Columns.Add("OutItem", typeof(string));
                dt.Columns.Add("OutAbbrev", typeof(string));
                dt.Columns.Add("InItem", typeof(string));
                dt.Columns.Add("InAbbrev", typeof(string));
                dt.Columns.Add("Goods_No", typeof(string));
                dt.Columns.Add("Goods_Name", typeof(string));
                dt.Columns.Add("ColorID", typeof(string));
                dt.Columns.Add("Color", typeof(string));
                dt.Columns.Add("Long", typeof(string));
                // One integer column per size slot, matching the S1..Sn keys in the flat grid's
                // FieldName column.
                for (int j = 1; j <= CacheManager.MaxSizeCount; j++)
                {
                    dt.Columns.Add("S" + j.ToString(), typeof(int));
                }
                // Quantity is an expression column over the size slots, built by
                // GetSizeTotalExpression, so it always reflects the current size values.
                dt.Columns.Add("Quantity", typeof(int), BusinessCommon.GetSizeTotalExpression(CacheManager.MaxSizeCount));
                this.dgBillList.DataSource = dt;
            }
            return dt;
        }

        /// <summary>
        /// Records one move in the bill list. Rows are merged by goods, colour, length, out party,
        /// in party and bill type, and each size goes into its own slot. With drTemp null, the
        /// goods fields and the size slot come from the focused band-grid row, which is assumed to
        /// be the clicked row. With drTemp set, they come from the saved draft row and
        /// sizeFieldName.
        /// </summary>
        private void SetBillList(string type, string billName, string outItem, string outItemAbbrev, string inItem, string inItemAbbrev, int qty, DataRow drTemp, string sizeFieldName)
        {
            DataTable dtBillList = GetBillListDataSource();
            DataRow dr = dtBillList.NewRow();
            // The ID is one more than the largest ID in the list, padded to five digits, so the
            // first row gets "00000" and a row removed by undo never leaves its ID to a new row.
            // The ID is handed out before the merge check below. When the row merges into an
            // existing one, the new row and its ID are thrown away.
            dr["ID"] = dtBillList.Rows.Cast<DataRow>().Select(r => ConvertService.ConvertToInt(r["ID"]) + 1).DefaultIfEmpty(0).Max().ToString().PadLeft(5, '0');
            dr["BillType"] = type;
            dr["BillName"] = billName;
            dr["OutItem"] = outItem;
            dr["OutAbbrev"] = outItemAbbrev;
            dr["InItem"] = inItem;
            dr["InAbbrev"] = inItemAbbrev;
            // The focused row's slot key, such as S3. It is used for interactive moves and
            // overwritten below for draft replay.
            string fieldName = ConvertService.ConvertToString(this.bandGridControl1.advBandedGridView1.GetFocusedRowCellValue("FieldName"));
            if (drTemp == null)
            {
                dr["Goods_No"] = this.bandGridControl1.advBandedGridView1.GetFocusedRowCellValue("Goods_No");
                dr["Goods_Name"] = this.bandGridControl1.advBandedGridView1.GetFocusedRowCellValue("Goods_Name");
                dr["ColorID"] = this.bandGridControl1.advBandedGridView1.GetFocusedRowCellValue("ColorID");
                dr["Color"] = this.bandGridControl1.advBandedGridView1.GetFocusedRowCellValue("Color");
                dr["Long"] = this.bandGridControl1.advBandedGridView1.GetFocusedRowCellValue("Long");
            }
            else
            {
                dr["Goods_No"] = drTemp["Goods_No"];
                dr["Goods_Name"] = drTemp["Goods_Name"];
                dr["ColorID"] = drTemp["ColorID"];
                dr["Color"] = drTemp["Color"];
                dr["Long"] = drTemp["Long"];

                fieldName = sizeFieldName;
            }

            // The size is not part of the key. For example, moves of 2 and then 3 in slot S2
            // between the same parties give one row with S2 = 5. A move in S4 fills S4 of that
            // same row.
            string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND OutItem = '{3}' AND InItem = '{4}' AND BillType='{5}' ",
                dr["Goods_No"], dr["ColorID"], dr["Long"], outItem, inItem,type);
            DataRow drItem = GenericCommon.GetDataRowByDataTableSelect(dtBillList, filter);
            if (drItem == null)
            {
                // A new row gets only this slot's quantity. The other slots stay null, which
                // ConvertToInt treats as 0 elsewhere.
                dr[fieldName] = qty;
                dtBillList.Rows.Add(dr);
            }
            else
                drItem[fieldName] = ConvertService.ConvertToInt(drItem[fieldName]) + qty;
        }

        /// <summary>
        /// Builds the accounting table for the save. It works on a copy of the bill list with the
        /// party IDs normalised. For each bill type it takes the distinct (OutItem, InItem, ID)
        /// rows, asks the matching helper for accounting rows and merges the results. It returns
        /// null when no row has one of the four bill types.
        /// </summary>
        private DataTable GetAccountData()
        {
            DataTable dtBill = GetBillListDataSource();
            dtBill = dtBill.Copy();
            foreach (DataRow dr in dtBill.Rows)
            {
                // Party IDs are sent upper-case without trailing blanks, and the lookup rows are
                // matched against these values.
                dr["OutItem"] = dr["OutItem"].ToString().ToUpper().TrimEnd();
                dr["InItem"] = dr["InItem"].ToString().ToUpper().TrimEnd();
            }

            //配货
            DataTable dtAll = null;

            DataTable dtTemp = null;
            DataSet ds = null;


            DataView dv = dtBill.DefaultView;
            // The DefaultView of the copy is reused, and only its RowFilter changes for each bill
            // type.
            dv.RowFilter = "BillType = 'Sorting'";
            dtTemp = dv.ToTable(true, new string[] { "OutItem", "InItem","ID" });
            if (dtTemp != null && dtTemp.Rows.Count > 0)
            {
                ds = GenericCommon.GetDataTableDataSet(dtTemp);
                // The order type text is passed through as the PriceType of each accounting row.
                DataTable dtAccountAll = GetAccountingDataByBatchForSorting("Sorting", ds.Tables[0], cboType.Text);
                if (dtAll == null) dtAll = dtAccountAll;
                else dtAll.Merge(dtAccountAll);
            }

            //退货
            dv = dtBill.DefaultView;
            dv.RowFilter = "BillType = 'Renotice'";
            dtTemp = dv.ToTable(true, new string[] { "OutItem", "InItem","ID" });
            if (dtTemp != null && dtTemp.Rows.Count > 0)
            {
                // For returns the roles are swapped before the lookup. The temporary name OutItem1
                // is needed because two columns cannot share a name at the same time.
                dtTemp.Columns["InItem"].ColumnName = "OutItem1";
                dtTemp.Columns["OutItem"].ColumnName = "InItem";
                dtTemp.Columns["OutItem1"].ColumnName = "OutItem";

                ds = GenericCommon.GetDataTableDataSet(dtTemp);
                // The module is "Renotice" and the lookup type is 2.
                DataTable dtAccountAll = GetAccountingDataByBatchForBillType("Renotice", 2, ds.Tables[0], cboType.Text);
                if (dtAll == null) dtAll = dtAccountAll;
                else dtAll.Merge(dtAccountAll);
            }

            //仓库调出
            dv = dtBill.DefaultView;
            dv.RowFilter = "BillType = 'ApplyOut'";
            dtTemp = dv.ToTable(true, new string[] { "OutItem", "InItem","ID" });
            if (dtTemp != null && dtTemp.Rows.Count > 0)
            {
                ds = GenericCommon.GetDataTableDataSet(dtTemp);
                // Warehouse transfers use a separate lookup, see
                // GetAccountingDataByBatchForApplyOut.
                DataTable dtAccountAll = GetAccountingDataByBatchForApplyOut("ApplyOut", ds.Tables[0], cboType.Text);
                if (dtAll == null) dtAll = dtAccountAll;
                else dtAll.Merge(dtAccountAll);
            }

            //店铺调出
            dv = dtBill.DefaultView;
            dv.RowFilter = "BillType = 'ShopApplyOut'";
            dtTemp = dv.ToTable(true, new string[] { "OutItem", "InItem","ID" });
            if (dtTemp != null && dtTemp.Rows.Count > 0)
            {
                ds = GenericCommon.GetDataTableDataSet(dtTemp);
                // Shop transfers can drop party pairs before the lookup, see
                // GetAccountingDataByBatchForShopApplyOut.
                DataTable dtAccountAll = GetAccountingDataByBatchForShopApplyOut("ShopApplyOut", ds.Tables[0], cboType.Text);
                if (dtAll == null) dtAll = dtAccountAll;
                else dtAll.Merge(dtAccountAll);
            }
            return dtAll;
        }

        /// <summary>
        /// Builds accounting rows for warehouse-to-shop bills. The distinct out/in pairs are sent
        /// as FromID/ToID to the parent-channel lookup with type 1. Each result row matching a pair
        /// on OldCustomer_ID (in) and OldFrom_ID (out) gives one accounting row. That row records
        /// the registering party, the bill ID and the type: 1 for "应收增加", 2 otherwise.
        /// </summary>
        private static DataTable GetAccountingDataByBatchForSorting(string moduleID, DataTable dtOutInItem, string priceType)
        {
            DataTable dtAccounting = new DataTable("Accounting");
            dtAccounting.Columns.Add("ModuleID", typeof(string));
            dtAccounting.Columns.Add("BillID", typeof(string));
            dtAccounting.Columns.Add("RegistrationID", typeof(string));
            dtAccounting.Columns.Add("AccountingType", typeof(string));
            dtAccounting.Columns.Add("PriceType", typeof(string));

            // Accounting is decided per party pair, not per goods, so the pairs are reduced to
            // distinct rows.
            DataTable dtOutInItemDistinct = dtOutInItem.DefaultView.ToTable(true, new string[] { "OutItem", "InItem" });

            #region 调出与调入方关系

            DataTable dtOutIn = dtOutInItemDistinct.Copy();
            dtOutIn.Columns["InItem"].ColumnName = "ToID";
            dtOutIn.Columns["OutItem"].ColumnName = "FromID";

            DataSet dsInOuts = GenericCommon.GetDataTableDataSet(dtOutIn);
            DataTable dtInOutInfos = Customer.SelectParentChannelByBatch(dsInOuts, 1, "cus.Customer_ID,cus.Abbrev");
            #endregion

            foreach (DataRow dr in dtOutInItemDistinct.Rows)
            {
                // One pair can yield several registering parties, and each of them gets its own
                // accounting row.
                DataRow[] drRegs = dtInOutInfos.Select(string.Format("OldCustomer_ID = '{0}' AND OldFrom_ID = '{1}' ", dr["InItem"], dr["OutItem"]));
                foreach (DataRow drReg in drRegs)
                {
                    if (drReg == null)
                    {
                        continue;
                    }

                    DataRow drNew = dtAccounting.NewRow();
                    dtAccounting.Rows.Add(drNew);
                    drNew["RegistrationID"] = ConvertService.ConvertToString(drReg["Customer_ID"]).Trim();
                    drNew["ModuleID"] = moduleID;
                    // When a pair spans several bill rows, its accounting rows carry the ID of the
                    // first bill row the select returns.
                    DataRow drTemp = GenericCommon.GetDataRowByDataTableSelect(dtOutInItem, string.Format("OutItem = '{0}' AND InItem = '{1}'", dr["OutItem"], dr["InItem"]));
                    drNew["BillID"] = drTemp["ID"];

                    string accountingName = ConvertService.ConvertToString(drReg["AccountingName"]).Trim();
                    if (accountingName == "应收增加")
                    {
                        drNew["AccountingType"] = 1;
                    }
                    else
                    {
                        drNew["AccountingType"] = 2;
                    }

                    drNew["PriceType"] = priceType;
                }
            }
            return dtAccounting;
        }

        /// <summary>
        /// Same as GetAccountingDataByBatchForSorting, except that the caller chooses the
        /// parent-channel lookup type; returns use 2.
        /// </summary>
        private static DataTable GetAccountingDataByBatchForBillType(string moduleID, int billType, DataTable dtOutInItem, string priceType)
        {
            DataTable dtAccounting = new DataTable("Accounting");
            dtAccounting.Columns.Add("ModuleID", typeof(string));
            dtAccounting.Columns.Add("BillID", typeof(string));
            dtAccounting.Columns.Add("RegistrationID", typeof(string));
            dtAccounting.Columns.Add("AccountingType", typeof(string));
            dtAccounting.Columns.Add("PriceType", typeof(string));

            DataTable dtOutInItemDistinct = dtOutInItem.DefaultView.ToTable(true, new string[] { "OutItem", "InItem" });

            #region 调出与调入方关系

            DataTable dtOutIn = dtOutInItemDistinct.Copy();
            dtOutIn.Columns["InItem"].ColumnName = "ToID";
            dtOutIn.Columns["OutItem"].ColumnName = "FromID";

            DataSet dsInOuts = GenericCommon.GetDataTableDataSet(dtOutIn);
            DataTable dtInOutInfos = Customer.SelectParentChannelByBatch(dsInOuts, billType, "cus.Customer_ID,cus.Abbrev");
            #endregion

            foreach (DataRow dr in dtOutInItemDistinct.Rows)
            {
                DataRow[] drRegs = dtInOutInfos.Select(string.Format("OldCustomer_ID = '{0}' AND OldFrom_ID = '{1}' ", dr["InItem"], dr["OutItem"]));
                foreach (DataRow drReg in drRegs)
                {
                    if (drReg == null)
                    {
                        continue;
                    }

                    DataRow drNew = dtAccounting.NewRow();
                    dtAccounting.Rows.Add(drNew);
                    drNew["RegistrationID"] = ConvertService.ConvertToString(drReg["Customer_ID"]).Trim();
                    drNew["ModuleID"] = moduleID;
                    DataRow drTemp = GenericCommon.GetDataRowByDataTableSelect(dtOutInItem, string.Format("OutItem = '{0}' AND InItem = '{1}'", dr["OutItem"], dr["InItem"]));
                    drNew["BillID"] = drTemp["ID"];

                    string accountingName = ConvertService.ConvertToString(drReg["AccountingName"]).Trim();
                    if (accountingName == "应收增加")
                    {
                        drNew["AccountingType"] = 1;
                    }
                    else
                    {
                        drNew["AccountingType"] = 2;
                    }

                    drNew["PriceType"] = priceType;
                }
            }
            return dtAccounting;
        }

        /// <summary>
        /// Builds accounting rows for shop-to-shop bills, first removing from the caller's table
        /// the pairs that must not produce accounting. A pair is dropped when both shops have
        /// method "加盟" and the out shop's Cust_LeagueNoProduceAccountPrice option is "1". It is
        /// also dropped when the out shop's Cust_ShopLoadOutNoProduceAccountPrice option is "1",
        /// neither shop has method "自营" or "专柜", and both share an account customer. Lookups are
        /// cached per party.
        /// </summary>
        private static DataTable GetAccountingDataByBatchForShopApplyOut(string moduleID, DataTable dtOutInItem, string priceType)
        {
            #region 店铺调出户头转换 且单据处理方式非自营、专柜且双方加盟需考虑ShopLoadOut24上交成本
            DataTable dtOutInItemDistinct = dtOutInItem.DefaultView.ToTable(true, new string[] { "OutItem", "InItem" });

            // Cache keys are the trimmed party ID followed by what is cached, so option values and
            // customer rows for one party do not collide.
            Dictionary<string, object> htCache = new Dictionary<string, object>();
            foreach (DataRow dr in dtOutInItemDistinct.Rows)
            {
                bool Cust_ShopLoadOutNoProduceAccountPrice = false;

                if (htCache.ContainsKey(ConvertService.ConvertToString(dr["OutItem"]).Trim() + "Cust_ShopLoadOutNoProduceAccountPrice"))
                {
                    Cust_ShopLoadOutNoProduceAccountPrice = (bool)htCache[ConvertService.ConvertToString(dr["OutItem"]).Trim() + "Cust_ShopLoadOutNoProduceAccountPrice"];
                }
                else
                {
                    Cust_ShopLoadOutNoProduceAccountPrice = BusinessCommon.GetChannelOption("Cust_ShopLoadOutNoProduceAccountPrice", ConvertService.ConvertToString(dr["OutItem"])) == "1";
                    htCache.Add(ConvertService.ConvertToString(dr["OutItem"]).Trim() + "Cust_ShopLoadOutNoProduceAccountPrice", Cust_ShopLoadOutNoProduceAccountPrice);
                }

                DataTable dtCusDSResultOut = null;
                if (htCache.ContainsKey(ConvertService.ConvertToString(dr["OutItem"]).Trim() + "CustomerTable"))
                {
                    dtCusDSResultOut = (DataTable)htCache[ConvertService.ConvertToString(dr["OutItem"]).Trim() + "CustomerTable"];
                }
                else
                {
                    dtCusDSResultOut = Generic.SelectTableDataByID("Customer", "AccountCustomer_ID, Mathod, AccountCustomerFlag", "Customer_ID", ConvertService.ConvertToString(dr["OutItem"]).Trim());
                    htCache.Add(ConvertService.ConvertToString(dr["OutItem"]).Trim() + "CustomerTable", dtCusDSResultOut);
                }

                DataTable dtCusDSResultIn = null;
                if (htCache.ContainsKey(ConvertService.ConvertToString(dr["InItem"]).Trim() + "CustomerTable"))
                {
                    dtCusDSResultIn = (DataTable)htCache[ConvertService.ConvertToString(dr["InItem"]).Trim() + "CustomerTable"];
                }
                else
                {
                    dtCusDSResultIn = Generic.SelectTableDataByID("Customer", "AccountCustomer_ID, Mathod, AccountCustomerFlag", "Customer_ID", ConvertService.ConvertToString(dr["InItem"]).Trim());
                    htCache.Add(ConvertService.ConvertToString(dr["InItem"]).Trim() + "CustomerTable", dtCusDSResultIn);
                }

                if (dtCusDSResultOut != null && dtCusDSResultOut.Rows.Count > 0 && dtCusDSResultIn != null && dtCusDSResultIn.Rows.Count > 0)
                {
                    DataRow drCusOut = dtCusDSResultOut.Rows[0];
                    DataRow drCusIn = dtCusDSResultIn.Rows[0];

                    string outMathod = ConvertService.ConvertToString(drCusOut["Mathod"]);
                    string outAccountCustomerID = ConvertService.ConvertToString(drCusOut["AccountCustomer_ID"]).Trim();
                    // A blank account customer means the shop is its own account. For example, out
                    // S01 with account A9 and in S02 with a blank account compare A9 with S02, so
                    // the pair is kept.
                    if (string.IsNullOrWhiteSpace(outAccountCustomerID)) outAccountCustomerID = ConvertService.ConvertToString(dr["OutItem"]).Trim();

                    string inMathod = ConvertService.ConvertToString(drCusIn["Mathod"]);
                    string inAccountCustomerID = ConvertService.ConvertToString(drCusIn["AccountCustomer_ID"]).Trim();
                    if (string.IsNullOrWhiteSpace(inAccountCustomerID)) inAccountCustomerID = ConvertService.ConvertToString(dr["InItem"]).Trim();

                    //加盟商与加盟商之间调货按渠道参数决定是否扣成本
                    if (outMathod == "加盟" && inMathod == "加盟")
                    {
                        string Cust_LeagueNoProduceAccountPrice = "0";
                        if (htCache.ContainsKey(ConvertService.ConvertToString(dr["OutItem"]).Trim() + "Cust_LeagueNoProduceAccountPrice"))
                        {
                            Cust_LeagueNoProduceAccountPrice = (string)htCache[ConvertService.ConvertToString(dr["OutItem"]).Trim() + "Cust_LeagueNoProduceAccountPrice"];
                        }
                        else
                        {
                            Cust_LeagueNoProduceAccountPrice = BusinessCommon.GetChannelOption("Cust_LeagueNoProduceAccountPrice", ConvertService.ConvertToString(dr["OutItem"]));
                            htCache.Add(ConvertService.ConvertToString(dr["OutItem"]).Trim() + "Cust_LeagueNoProduceAccountPrice", Cust_LeagueNoProduceAccountPrice);
                        }

                        if (Cust_LeagueNoProduceAccountPrice == "1")
                        {
                            // Removes every bill row of this pair from the caller's table, so the
                            // loop below finds no bill ID for it and skips it.
                            dtOutInItem.AsEnumerable().Where(x => object.Equals(x["OutItem"], dr["OutItem"]) && object.Equals(x["InItem"], dr["InItem"])).ToList().ForEach(x => dtOutInItem.Rows.Remove(x)); 
                            dtOutInItem.AcceptChanges();
                        }
                    }

                    if (Cust_ShopLoadOutNoProduceAccountPrice)
                    {
                        if (outMathod != "自营" && outMathod != "专柜" && inMathod != "自营" && inMathod != "专柜")
                        {
                          if (outAccountCustomerID.Equals(inAccountCustomerID, StringComparison.OrdinalIgnoreCase))
                            {
                                dtOutInItem.AsEnumerable().Where(x => object.Equals(x["OutItem"], dr["OutItem"]) && object.Equals(x["InItem"], dr["InItem"])).ToList().ForEach(x => dtOutInItem.Rows.Remove(x));
                                dtOutInItem.AcceptChanges();
                            }
                        }  
                    }
                }
            }
            #endregion

            #region 调出与调入方关系

            DataTable dtAccounting = new DataTable("Accounting");
            dtAccounting.Columns.Add("ModuleID", typeof(string));
            dtAccounting.Columns.Add("BillID", typeof(string));
            dtAccounting.Columns.Add("RegistrationID", typeof(string));
            dtAccounting.Columns.Add("AccountingType", typeof(string));
            dtAccounting.Columns.Add("PriceType", typeof(string));


            DataTable dtOutIn = dtOutInItemDistinct.Copy();
            dtOutIn.Columns["InItem"].ColumnName = "ToID";
            // The distinct pair list still includes dropped pairs. They are filtered out later by
            // the missing bill row, not here.
            dtOutIn.Columns["OutItem"].ColumnName = "FromID";

            DataSet dsInOuts = GenericCommon.GetDataTableDataSet(dtOutIn);
            // Shop transfers use lookup type 3.
            DataTable dtInOutInfos = Customer.SelectParentChannelByBatch(dsInOuts, 3, "cus.Customer_ID,cus.Abbrev");

            foreach (DataRow dr in dtOutInItemDistinct.Rows)
            {
                DataRow[] drRegs = dtInOutInfos.Select(string.Format("OldCustomer_ID = '{0}' AND OldFrom_ID = '{1}' ", dr["InItem"], dr["OutItem"]));
                foreach (DataRow drReg in drRegs)
                {
                    if (drReg == null)
                    {
                        continue;
                    }

                    DataRow drTemp = GenericCommon.GetDataRowByDataTableSelect(dtOutInItem, string.Format("OutItem = '{0}' AND InItem = '{1}'", dr["OutItem"], dr["InItem"]));
                    // A null here means the pair was dropped above, so it gets no accounting row.
                    if (drTemp == null) continue;

                    DataRow drNew = dtAccounting.NewRow();
                    dtAccounting.Rows.Add(drNew);
                    drNew["RegistrationID"] = ConvertService.ConvertToString(drReg["Customer_ID"]).Trim();
                    drNew["ModuleID"] = moduleID;
                    drNew["BillID"] = drTemp["ID"];

                    string accountingName = ConvertService.ConvertToString(drReg["AccountingName"]).Trim();
                    if (accountingName == "应收增加")
                    {
                        drNew["AccountingType"] = 1;
                    }
                    else
                    {
                        drNew["AccountingType"] = 2;
                    }

                    drNew["PriceType"] = priceType;
                }
            }

            return dtAccounting;
            #endregion
        }

        /// <summary>
        /// Builds accounting rows for warehouse-to-warehouse bills through the ApplyOut service's
        /// own parent-channel lookup. That lookup returns a DataSet, and its first table is matched
        /// exactly as in the other helpers.
        /// </summary>
        private static DataTable GetAccountingDataByBatchForApplyOut(string moduleID, DataTable dtOutInItem, string priceType)
        {
            DataTable dtAccounting = new DataTable("Accounting");
            dtAccounting.Columns.Add("ModuleID", typeof(string));
            dtAccounting.Columns.Add("BillID", typeof(string));
            dtAccounting.Columns.Add("RegistrationID", typeof(string));
            dtAccounting.Columns.Add("AccountingType", typeof(string));
            dtAccounting.Columns.Add("PriceType", typeof(string));

            DataTable dtOutInItemDistinct = dtOutInItem.DefaultView.ToTable(true, new string[] { "OutItem", "InItem" });

            #region 调出与调入方关系

            DataTable dtOutIn = dtOutInItemDistinct.Copy();
            dtOutIn.Columns["InItem"].ColumnName = "ToID";
            dtOutIn.Columns["OutItem"].ColumnName = "FromID";

            DataSet dsInOuts = GenericCommon.GetDataTableDataSet(dtOutIn);
            DataTable dtInOutInfos = Torvoza.Fgs.Agent.ApplyOut.SelectParentChannelByBatch(dsInOuts, "Customer_ID,Abbrev").Tables[0];
            #endregion

            foreach (DataRow dr in dtOutInItemDistinct.Rows)
            {
                DataRow[] drRegs = dtInOutInfos.Select(string.Format("OldCustomer_ID = '{0}' AND OldFrom_ID = '{1}' ", dr["InItem"], dr["OutItem"]));
                foreach (DataRow drReg in drRegs)
                {
                    if (drReg == null)
                    {
                        continue;
                    }

                    DataRow drNew = dtAccounting.NewRow();
                    dtAccounting.Rows.Add(drNew);
                    drNew["RegistrationID"] = ConvertService.ConvertToString(drReg["Customer_ID"]).Trim();
                    drNew["ModuleID"] = moduleID;
                    DataRow drTemp = GenericCommon.GetDataRowByDataTableSelect(dtOutInItem, string.Format("OutItem = '{0}' AND InItem = '{1}'", dr["OutItem"], dr["InItem"]));
                    drNew["BillID"] = drTemp["ID"];

                    string accountingName = ConvertService.ConvertToString(drReg["AccountingName"]).Trim();
                    if (accountingName == "应收增加")
                    {
                        drNew["AccountingType"] = 1;
                    }
                    else
                    {
                        drNew["AccountingType"] = 2;
                    }

                    drNew["PriceType"] = priceType;
                }
            }
            return dtAccounting;
        }

        private void gridControl1_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void gridControl1_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void gridControl1_MouseDown(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Implements the move gesture, for the left button only. A plain click on a stock cell
        /// stores it as the source, and a plain click on any other cell clears the source. A
        /// Ctrl-click is taken as the target. It needs a stored source in the same row and a
        /// different column, that source must not have received stock in this size, and the target
        /// must be a stock cell. It then opens the quantity dialog.
        /// </summary>
        private void advBandedGridView1_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                GridHitInfo currentHit= this.bandGridControl1.advBandedGridView1.CalcHitInfo(e.X, e.Y);
        
                // The key state is read through Win32 instead of Control.ModifierKeys; either Ctrl
                // key counts.
                if (GetKeyState(LCTRL) < 0 || GetKeyState(RCTRL) < 0)
                {
                    if (currentHit != null)
                    {

                        if (_LastGridHitInfo != null)
                        {
                            GridHitInfo hitInfo1 = _LastGridHitInfo;
                            // Moves happen only within one flat row, that is, one goods, colour,
                            // length and size.
                            if (hitInfo1.RowHandle != currentHit.RowHandle) return;
                            // A Ctrl-click on the source cell itself does nothing.
                            if (hitInfo1.RowHandle == currentHit.RowHandle && hitInfo1.Column.FieldName == currentHit.Column.FieldName) return;

                            // IsMove with isOut false asks whether the source party already
                            // appears as the receiver of this item and size in the bill list.
                            // Stock moved into a cell cannot be passed on again.
                            if (IsMove(hitInfo1.RowHandle, hitInfo1.Column.FieldName, false))
                            {
                                BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "调出方已经做过调货，不能继续！"), "");
                                return;
                            }

                            // A field name without '$' is a descriptive column, and only StockQt
                            // columns can take part in a move.
                            if (currentHit.Column.FieldName.Split('$').Length == 1 || currentHit.Column.FieldName.Split('$')[1] != "StockQt") return;
                            // The call goes through Control.Invoke. On the UI thread this runs
                            // InputQuantity directly and waits for it to finish.
                            InvokeInputQuantity(hitInfo1, currentHit);
                        }
                    }
                }
                else
                {
                    if (currentHit != null && currentHit.InRowCell)
                    {
                        // Cleared before the checks, so a plain click outside a stock cell leaves
                        // no source behind.
                        _LastGridHitInfo = null;
                        if (currentHit.Column.FieldName.Split('$').Length == 1 || currentHit.Column.FieldName.Split('$')[1] != "StockQt") return;

                        _LastGridHitInfo = currentHit;
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a quantity and applies one move. The dialog shows each party as ID/band
        /// caption. If the source holds at least the entered amount, the target gains it and the
        /// source loses it. The bill type follows from the two prefixes, and the move is recorded
        /// in the bill list. For example, W+A01 stock 8 to C+S02 stock 1 with quantity 3 gives 5
        /// and 4, recorded as Sorting.
        /// </summary>
        private void InputQuantity(GridHitInfo hit1, GridHitInfo hit2)
        {
            string customer1 = GetCustomerID(hit1.Column.FieldName);
            string customer2 = GetCustomerID(hit2.Column.FieldName);

            // Bands are keyed by the part of the field name before '$', so this finds each party's
            // band and its caption.
            string caption1 = this.bandGridControl1.advBandedGridView1.Bands[GenericCommon.SplitID(hit1.Column.FieldName, "$")].Caption;
            string caption2 = this.bandGridControl1.advBandedGridView1.Bands[GenericCommon.SplitID(hit2.Column.FieldName, "$")].Caption;
            InputerFieldValueForm form = new InputerFieldValueForm(string.Format("{0}/{1}", customer1, caption1), string.Format("{0}/{1}", customer2, caption2));
            if (form.ShowDialog() == DialogResult.OK)
            {
                int qty1 = ConvertService.ConvertToInt(this.bandGridControl1.advBandedGridView1.GetRowCellValue(hit1.RowHandle, hit1.Column));
                int qty2 = ConvertService.ConvertToInt(this.bandGridControl1.advBandedGridView1.GetRowCellValue(hit2.RowHandle, hit2.Column));
                // Moving exactly the available stock is allowed and leaves the source at 0. More
                // than the source holds shows "库存不足" and changes nothing.
                if (qty1 >= form.Value)
                {
                    this.bandGridControl1.advBandedGridView1.SetRowCellValue(hit2.RowHandle, hit2.Column, qty2 + form.Value);
                    this.bandGridControl1.advBandedGridView1.SetRowCellValue(hit1.RowHandle, hit1.Column, qty1 - form.Value);


                    string type = "";
                    string billName = "";
                    // Shop to warehouse is Renotice, warehouse to warehouse is ApplyOut, shop to
                    // shop is ShopApplyOut and warehouse to shop is Sorting. ShowTemp and IsMove
                    // depend on the same mapping.
                    if (hit1.Column.FieldName.StartsWith(Customer_Prefix, StringComparison.OrdinalIgnoreCase) && hit2.Column.FieldName.StartsWith(Warehouse_Prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        type = "Renotice";
                        billName = "店铺退货通知";
                    }
                    else if (hit1.Column.FieldName.StartsWith(Warehouse_Prefix, StringComparison.OrdinalIgnoreCase) && hit2.Column.FieldName.StartsWith(Warehouse_Prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        type = "ApplyOut";
                        billName = "仓库调出通知";

                    }
                    else if (hit1.Column.FieldName.StartsWith(Customer_Prefix, StringComparison.OrdinalIgnoreCase) && hit2.Column.FieldName.StartsWith(Customer_Prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        type = "ShopApplyOut";
                        billName = "店铺调出通知";
                    }
                    else if (hit1.Column.FieldName.StartsWith(Warehouse_Prefix, StringComparison.OrdinalIgnoreCase) && hit2.Column.FieldName.StartsWith(Customer_Prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        type = "Sorting";
                        billName = "配货单";
                    }

                    // Null drTemp makes SetBillList take the goods fields and the size slot from
                    // the focused row.
                    SetBillList(type, billName, customer1, caption1, customer2, caption2, form.Value,null,"");

                }
                else
                {
                    BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "库存不足"), "");
                    return;
                }
            }
        }
        private delegate void DelegateInputQuantity(GridHitInfo hit1, GridHitInfo hit2);
        /// <summary>
        /// Wraps InputQuantity in a delegate so the click handler can run it through
        /// Control.Invoke.
        /// </summary>
        private void InvokeInputQuantity(GridHitInfo hit1, GridHitInfo hit2)
        {
            DelegateInputQuantity delegateInputQuantity = new DelegateInputQuantity(InputQuantity);
            Invoke(delegateInputQuantity, new object[] {  hit1, hit2});
        }

        /// <summary>
        /// Reports whether the bill list already has a non-zero quantity for this row's goods,
        /// colour, length and size slot, with the column's party on the requested side. Only bill
        /// types where that kind of party can stand on that side are considered. A shop as out
        /// party matches Renotice or ShopApplyOut, and as in party Sorting or ShopApplyOut. A
        /// warehouse as out party matches Sorting or ApplyOut, and as in party Renotice or
        /// ApplyOut.
        /// </summary>
        private bool IsMove(int rowHandle, string fieldName, bool isOut)
        {
            DataTable dt = this.dgBillList.DataSource as DataTable;
            if (dt != null)
            {
                DataRow drTemp = this.bandGridControl1.advBandedGridView1.GetDataRow(rowHandle);
                if (drTemp == null) return false;
                // The prefix is stripped without trimming, unlike GetCustomerID.
                string customerID = GenericCommon.SplitID(fieldName, "$").Substring(2);
                string fieldItem = "";
                if (isOut)
                    fieldItem = "OutItem";
                else
                    fieldItem = "InItem";
                string[] oType;
                // This prefix test is case-sensitive, and any other field name is treated as a
                // warehouse column.
                if (fieldName.StartsWith(Customer_Prefix))
                {
                    oType = isOut ? new string[2] { "Renotice", "ShopApplyOut" } : new string[2] { "Sorting", "ShopApplyOut" };
                }
                else
                {
                    oType = isOut ? new string[2] { "Sorting", "ApplyOut" } : new string[2] { "Renotice", "ApplyOut" };
                }
                // The size slot column is named by the row's FieldName value, and string.Join
                // turns the two types into the list 'Sorting','ApplyOut' inside IN (...).
                string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND {3} = '{4}' AND {5} <> 0 AND billType IN ('{6}')",
                    drTemp["Goods_No"], drTemp["ColorID"], drTemp["Long"], fieldItem, customerID, drTemp["FieldName"], string.Join("','", oType));
                DataRow drItem = GenericCommon.GetDataRowByDataTableSelect(dt, filter);
                if (drItem != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Paints each cell. Cells in frozen descriptive bands get a light background except on the
        /// focused row. Shop stock cells turn red when the shop has sent stock in this size and
        /// green when it has received some, and green wins when both are true because it is set
        /// last. Warehouse columns fail the single-argument IsCustomerColumn and are never
        /// coloured.
        /// </summary>
        private void advBandedGridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            #region  固定列的背景色

            FixColumns.ForEach(column =>
            {
                // Shading follows the freeze state, so unchecking Fix Left also removes the
                // background.
                if (this.bandGridControl1.advBandedGridView1.Columns[column] != null && this.bandGridControl1.advBandedGridView1.Columns[column].OwnerBand.Fixed == FixedStyle.Left )
                {
                    // Compares the painted cell's band with the fixed column's band, so every
                    // column in a frozen band is shaded.
                    if (this.bandGridControl1.advBandedGridView1.Columns[e.Column.FieldName].OwnerBand.Equals(this.bandGridControl1.advBandedGridView1.Columns[column].OwnerBand))
                        if (e.RowHandle != this.bandGridControl1.advBandedGridView1.FocusedRowHandle)
                            e.Appearance.BackColor = Color.MistyRose;
                }
            });
            #endregion

            if (!IsCustomerColumn(e.Column)) return;
            if (e.Column.FieldName.Split('$')[1] != "StockQt") return;
            if (IsMove(e.RowHandle, e.Column.FieldName, true)) e.Appearance.ForeColor = Color.Red;
            if (IsMove(e.RowHandle, e.Column.FieldName, false)) e.Appearance.ForeColor = Color.Green;
        }
        private string GenKey(object rowHandle, object fieldName)
        {
            // Joins a row handle and a field name with a comma; handle 3 and C+S01$StockQt give
            // "3,C+S01$StockQt".
            return string.Format("{0},{1}", rowHandle, fieldName);
        }

        /// <summary>
        /// Renames the bill list's size slot columns to the actual sizes of the focused bill row's
        /// goods, because slot meanings differ between goods. The page-3 handler calls it with
        /// nulls.
        /// </summary>
        private void gvBillList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (this.gvBillList.Columns.Count == 0) return;
            string goodsNo = ConvertService.ConvertToString(this.gvBillList.GetFocusedRowCellValue("Goods_No")).Trim();
            // A row without a goods number leaves the current captions in place.
            if (string.IsNullOrEmpty(goodsNo)) return;
            string[] sizeArray = Goods.GetGoodsSizeList(goodsNo);
            BusinessCommon.SetGridViewSizeFieldCaption(this.gvBillList, sizeArray, CacheManager.MaxSizeCount, false, false);
        }

        private void bandGridControl1_DragLeave(object sender, EventArgs e)
        {

        }

        private void bandGridControl1_DragOver(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Formats party columns of the info grid by the row's ItemKey. FirstReceiptDate and
        /// LastReceiptDate rows show a date only. Zero or empty values show blank. Rows whose key
        /// contains "Quantity" show a whole number, so 3.00 appears as 3. Other non-zero values
        /// keep their default text.
        /// </summary>
        private void gvOtherInfo_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // Uses the two-argument overload, which accepts both shop and warehouse columns, so
            // warehouse figures are formatted too.
            if (IsCustomerColumn(e.Column, (DataTable)gvOtherInfo.GridControl.DataSource))
            {
                // ListSourceRowIndex indexes the underlying table, so the lookup stays correct
                // while the view is filtered to one item and sorted by ItemName.
                string iteKey = ConvertService.ConvertToString(((DataTable)gvOtherInfo.GridControl.DataSource).Rows[e.ListSourceRowIndex]["ItemKey"]).Trim();

                if (!string.IsNullOrWhiteSpace(ConvertService.ConvertToString(e.Value)) && (new string[] { "FirstReceiptDate", "LastReceiptDate" }).Contains(iteKey, StringComparer.InvariantCultureIgnoreCase))
                {
                    e.DisplayText = ConvertService.ConvertToDateTime(e.Value).ToString("yyyy-MM-dd");
                }
                else if (ConvertService.ConvertToInt(e.Value) == 0)
                {
                    e.DisplayText = "";
                }
                else
                {
                    if (iteKey.Contains("Quantity"))
                    {
                        e.DisplayText = ConvertService.ConvertToInt(e.Value).ToString();
                    }
                }
            }
        }

        /// <summary>
        /// True for a C+ column whose ID is in the Customer table, or a W+ column whose ID is in
        /// the Warehouse table, of dtSource's DataSet. A null column gives false. Unlike the
        /// single-argument overload, this one also accepts warehouses.
        /// </summary>
        private bool IsCustomerColumn(DevExpress.XtraGrid.Columns.GridColumn column, DataTable dtSource)
        {
            if (column == null)
            {
                return false;
            }

            string customerID = GetCustomerID(column.FieldName);
            DataRow drTemp = GenericCommon.GetDataRowByDataTableSelect(dtSource.DataSet.Tables["Customer"], "Customer_ID = '" + customerID + "'");

            if (drTemp != null && column.FieldName.StartsWith(Customer_Prefix, StringComparison.OrdinalIgnoreCase)) return true;
            else
            {
                drTemp = GenericCommon.GetDataRowByDataTableSelect(dtSource.DataSet.Tables["Warehouse"], "Warehouse_No = '" + customerID + "'");
                if (drTemp != null && column.FieldName.StartsWith(Warehouse_Prefix, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the navigation and action buttons for the page now shown. The detail page runs the
        /// query only when the grid is empty, so returning to it keeps existing moves. The
        /// bill-list page prepares its size grid and captions.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (this.xtraTabControl1.SelectedTabPage.Equals(this.xtraTabPage1))
            {
                this.btnPrevious.Enabled = false;
                this.btnNext.Enabled = true;
                this.btnSaveSorting.Enabled = false;
                this.exportDetail.Enabled = false;
            }
            else if (this.xtraTabControl1.SelectedTabPage.Equals(this.xtraTabPage2))
            {
                this.xtraTabControl1.SelectedTabPage = xtraTabPage2;
                // An empty grid on the detail page means no query has run since the form opened,
                // so one runs now.
                if (this.bandGridControl1.advBandedGridView1.RowCount == 0) btnSerchDetail_Click(null, null);
                this.btnPrevious.Enabled = true;
                this.btnNext.Enabled = true;
                this.btnSaveSorting.Enabled = true;
                this.exportDetail.Enabled = false;
            }
            else if (this.xtraTabControl1.SelectedTabPage.Equals(this.xtraTabPage3))
            {
                this.btnNext.Enabled = false;
                this.btnPrevious.Enabled = true;
                this.btnSaveSorting.Enabled = true;
                this.exportDetail.Enabled = true;
                // The size layout is applied each time the bill-list page is shown, and the size
                // captions are then refreshed for the focused bill row.
                BusinessCommon.SizeDetailGridSetting(this.gvBillList);
                gvBillList_FocusedRowChanged(null, null);
            }
        }

        /// <summary>
        /// Only leaving the first page is checked, whatever the target page. The warehouse, shop
        /// and goods selectors must each show some text; otherwise the change is cancelled and the
        /// empty selector gets focus. The shop selector is checked without trimming, unlike the
        /// other two.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            if (e.PrevPage.Equals(this.xtraTabPage1))
            {
                if (this.bmsWarehouse.Text.Trim() == "")
                {
                    BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请选择仓库"), "");
                    this.bmsWarehouse.Focus();
                    e.Cancel = true;
                    return;
                }

                if (string.IsNullOrEmpty(this.customerTreeButtonEdit1.Text))
                {
                    BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请选择店铺"), "");
                    this.customerTreeButtonEdit1.Focus();
                    e.Cancel = true;
                    return;
                }

                if (this.bmsGoods.Text.Trim() == "")
                {
                    BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请选择货品"), "");
                    this.bmsGoods.Focus();
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Freezes or releases the bands that hold the descriptive columns. Bands are found through
        /// their columns, so a band holding several listed columns is set more than once. Names not
        /// present in the grid are skipped, so this is harmless before the first query.
        /// </summary>
        private void chkFixLeftColumn_CheckedChanged(object sender, EventArgs e)
        {
            if (chkFixLeftColumn.Checked)
            {
                FixColumns.ForEach(column =>
                {
                    if (this.bandGridControl1.advBandedGridView1.Columns[column] != null) this.bandGridControl1.advBandedGridView1.Columns[column].OwnerBand.Fixed = FixedStyle.Left;
                });
            }
            else
            {
                for (int i = FixColumns.Count - 1; i >= 0; i--)
                {
                    string column = FixColumns[i];
                    if (this.bandGridControl1.advBandedGridView1.Columns[column] != null) this.bandGridControl1.advBandedGridView1.Columns[column].OwnerBand.Fixed = FixedStyle.None;
                }
            }
        }

        private void btnExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Reached from popupMenu2, which right-clicking a data row opens.
            this.bandGridControl1.Export();
        }

        private void advBandedGridView1_MouseUp(object sender, MouseEventArgs e)
        {
            // Works out what lies under the pointer so the menu opens only over data rows.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = ((DevExpress.XtraGrid.Views.Grid.GridView)sender).CalcHitInfo(e.Location);
            if (hi.InDataRow && e.Button == MouseButtons.Right)
            {
                if (!DesignMode)
                {
                    popupMenu2.ShowPopup(this.bandGridControl1.PointToScreen(e.Location));
                }
            }
        }

        /// <summary>
        /// Undoes every move that touches the focused stock cell's party, for this row's goods,
        /// colour, length and size slot. For each matching bill row it adds the quantity back to
        /// the out party, takes it off the in party, zeroes the slot and drops the bill row once
        /// all slots are zero or less. For example, a Sorting row W+A01→C+S02 with S3 = 4, undone
        /// from C+S02, gives A01 +4, S02 −4 and S3 = 0.
        /// </summary>
        private void barCannel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            int handle = this.bandGridControl1.advBandedGridView1.FocusedRowHandle;
            DevExpress.XtraGrid.Columns.GridColumn column = this.bandGridControl1.advBandedGridView1.FocusedColumn;
            // Without a focused data row there is nothing to undo.
            if (handle < 0) return;
            string fieldName = column.FieldName;
            if (fieldName.Split('$').Length == 1 || fieldName.Split('$')[1] != "StockQt")
            {
                BusinessCommon.ShowMessage("请选择库存列进行撤销", "");
                return;
            }

            DataTable dt = this.dgBillList.DataSource as DataTable;
            if (dt != null)
            {
                DataRow drTemp = this.bandGridControl1.advBandedGridView1.GetDataRow(handle);
                string customerID = GenericCommon.SplitID(fieldName, "$").Substring(2);
                // A bill row matches when the party is on either side and the row has a non-zero
                // quantity in this size slot.
                string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND (OutItem = '{3}' or InItem= '{3}') AND {4} <> 0",
                    drTemp["Goods_No"], drTemp["ColorID"], drTemp["Long"], customerID, drTemp["FieldName"]);
                DataRow[] drItems = dt.Select(filter);
                if (drItems.Length == 0) { BusinessCommon.ShowMessage("没有可撤销的数据", ""); return; }

                // Copies the matched rows' values by index, so each row's parties and type can be
                // read from dtItem using the same j after the original row has been removed.
                DataTable dtItem = dt.Clone();
                for (int j = 0; j < drItems.Length; j++)
                {
                    dtItem.Rows.Add(drItems[j].ItemArray);
                }
                // Runs in reverse over the matched rows; dtItem.Rows[j] holds the values of
                // drItems[j].
                for (int j = drItems.Length - 1; j >= 0; j--)
                {
                    int qty = ConvertService.ConvertToInt(drItems[j][ConvertService.ConvertToString(drTemp["FieldName"])]);
                    foreach (DevExpress.XtraGrid.Columns.GridColumn gc in this.bandGridControl1.advBandedGridView1.Columns)
                    {
                        string fielName2 = gc.FieldName;
                        string outItem = ConvertService.ConvertToString(dtItem.Rows[j]["OutItem"]).Trim();
                        string inItem = ConvertService.ConvertToString(dtItem.Rows[j]["InItem"]).Trim();
                        string type = ConvertService.ConvertToString(dtItem.Rows[j]["billType"]).Trim();
                        // The undo matches columns by ID only. Shop transfers skip warehouse
                        // columns and warehouse transfers skip shop columns, so a party with the
                        // same ID on the other side is left alone.
                        if (type == "ShopApplyOut")
                        {
                            if (fielName2.Contains(Warehouse_Prefix))
                            {
                                continue;
                            }
                        }

                        if (type == "ApplyOut")
                        {
                            if (fielName2.Contains(Customer_Prefix))
                            {
                                continue;
                            }
                        }

                        // Returns the stock to the out party's column in the focused row.
                        if (fielName2.Contains("StockQt") && GenericCommon.SplitID(fielName2, "$").Substring(2) == outItem)
                        {
                            int stockQty = ConvertService.ConvertToInt(this.bandGridControl1.advBandedGridView1.GetRowCellValue(handle, gc));
                            this.bandGridControl1.advBandedGridView1.SetRowCellValue(handle, gc, stockQty + qty);
                        }
                        if (fielName2.Contains("StockQt") && GenericCommon.SplitID(fielName2, "$").Substring(2) == inItem)
                        {
                            int stockQty = ConvertService.ConvertToInt(this.bandGridControl1.advBandedGridView1.GetRowCellValue(handle, gc));
                            this.bandGridControl1.advBandedGridView1.SetRowCellValue(handle, gc, stockQty - qty);
                        }
                    }
                    // Only this size slot is cleared; other sizes of the same bill row stay.
                    drItems[j][ConvertService.ConvertToString(drTemp["FieldName"])] = 0;
                    bool hasZero = true;

                    for (int i = 1; i <= CacheManager.MaxSizeCount; i++)
                    {
                        hasZero = hasZero && ConvertService.ConvertToInt(drItems[j]["S" + i.ToString()]) <= 0;
                    }
                    // A bill row with no positive size left is removed from the list.
                    if (hasZero) dt.Rows.Remove(drItems[j]);
                }
            }
        }

        #endregion

        private void exportDetail_Click(object sender, EventArgs e)
        {
            // An empty bill list shows a message instead of exporting.
            if (this.gvBillList.RowCount == 0)
            {
                BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请输入调货单明细!"), "");
                return;
            }
            BusinessCommon.GridViewExportToExcel(this.gvBillList, true);
        }
    }
}
