/*
 * A user control wrapping a grid with a read-only advanced banded view. Columns are grouped into
 * bands by the part of each field name before BandedSeparator. Setting DataSource binds the table,
 * regenerates the columns, builds the bands, applies visibility and then optional left fixing.
 * ApplyVisible applies NoVisibleFieldList and ShowBands, and the NoVisibleFieldList setter also
 * calls it. A context menu exports the view through BusinessCommon.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Common;

namespace Torvoza.Eip
{
    /// <summary>
    /// 分组表格：按列名中分隔符前的部分（如 "C+S01$StockQt" 的 "C+S01"）把列归入表头分组。
    /// </summary>
    public class BandGridControl : UserControl
    {
        public GridControl gridControl1;
        public AdvBandedGridView advBandedGridView1;
        private readonly ContextMenuStrip exportMenu = new ContextMenuStrip();
        private DataTable dataSource;
        private string[] noVisibleFieldList;
        private bool showExportMenu;

        public BandGridControl()
        {
            gridControl1 = new GridControl { Dock = DockStyle.Fill, Name = "gridControl1" };
            advBandedGridView1 = new AdvBandedGridView { Name = "advBandedGridView1" };
            advBandedGridView1.OptionsView.AllowCellMerge = true;
            advBandedGridView1.OptionsView.ColumnAutoWidth = false;
            advBandedGridView1.OptionsView.ShowGroupPanel = false;
            advBandedGridView1.OptionsBehavior.Editable = false;
            gridControl1.MainView = advBandedGridView1;
            exportMenu.Items.Add("导出", null, (s, e) => Export());
            Controls.Add(gridControl1);
            // This goes through the property rather than the field so that the export menu is
            // actually attached to the grid.
            ShowExportMenu = true;
        }

        public bool AddTopEmptyBand { get; set; }
        public bool AloneWhenEmptyBand { get; set; }
        public char BandedSeparator { get; set; } = '$';
        public string[] DefaultFixFieldList { get; set; }
        public bool DefaultFixToLeft { get; set; }
        public GridView GridView { get; set; }
        /// <summary>
        /// Setting ShowBands does not reapply visibility; it takes effect on the next DataSource or
        /// NoVisibleFieldList assignment.
        /// </summary>
        public string[] ShowBands { get; set; }

        /// <summary>
        /// 不显示的列；在绑定数据之后设置也生效。
        /// </summary>
        public string[] NoVisibleFieldList
        {
            get { return noVisibleFieldList; }
            set
            {
                noVisibleFieldList = value;
                ApplyVisible();
            }
        }

        /// <summary>
        /// 为 true 时表格有自己的右键菜单（导出）。
        /// </summary>
        public bool ShowExportMenu
        {
            get { return showExportMenu; }
            set
            {
                showExportMenu = value;
                gridControl1.ContextMenuStrip = value ? exportMenu : null;
            }
        }

        /// <summary>
        /// 绑定的表（原样返回）；设置时重建列和分组，焦点在第一个可见列。
        /// </summary>
        public DataTable DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                AdvBandedGridView view = advBandedGridView1;
                // The update lock avoids a repaint at each step, and EndUpdate in finally releases
                // it even if a step throws.
                view.BeginUpdate();
                try
                {
                    // Bound first: the focus events of the binding still find every old column in a band.
                    gridControl1.DataSource = value;
                    // Old bands are cleared before PopulateColumns regenerates the columns from
                    // the newly bound table.
                    view.Bands.Clear();
                    view.PopulateColumns();
                    BuildBands();
                    ApplyVisible();
                    // Fixing sets the whole owning band to the left, so every column sharing that
                    // field's band moves with it. Fields not in the table are skipped.
                    if (DefaultFixToLeft && DefaultFixFieldList != null)
                    {
                        foreach (string field in DefaultFixFieldList)
                        {
                            BandedGridColumn column = view.Columns[field];
                            if (column != null) column.OwnerBand.Fixed = FixedStyle.Left;
                        }
                    }
                    List<GridColumn> visible = view.VisibleColumns;
                    // An empty table has no visible columns, so focus is left unchanged.
                    if (visible.Count > 0) view.FocusedColumn = visible[0];
                }
                finally
                {
                    view.EndUpdate();
                }
            }
        }

        public void RefreshDataSource()
        {
            gridControl1.RefreshDataSource();
        }

        public void Export()
        {
            BusinessCommon.GridViewExportToExcel(advBandedGridView1, true);
        }

        /// <summary>
        /// 一个分组键一个分组（Name = Caption = 键）；无分隔符的列进名称为空的分组。
        /// </summary>
        private void BuildBands()
        {
            // bands keeps bands in creation order, keyed maps a name prefix to its band, and
            // shared is the single band for separator-less columns.
            List<GridBand> bands = new List<GridBand>();
            Dictionary<string, GridBand> keyed = new Dictionary<string, GridBand>();
            GridBand shared = null;
            int top = 0;
            foreach (BandedGridColumn column in advBandedGridView1.Columns)
            {
                int index = column.FieldName.IndexOf(BandedSeparator);
                string key = index < 0 ? "" : column.FieldName.Substring(0, index);
                // Example: fields Goods_No, C+S01$SaleQt, C+S01$StockQt and W+01$StockQt give
                // bands "", "C+S01" and "W+01". With AloneWhenEmptyBand set, each separator-less
                // column gets its own "" band instead of sharing one.
                GridBand band = index < 0 ? (AloneWhenEmptyBand ? null : shared) : keyed.ContainsKey(key) ? keyed[key] : null;
                if (band == null)
                {
                    band = new GridBand { Name = key, Caption = key };
                    if (index >= 0)
                        keyed[key] = band;
                    else if (!AloneWhenEmptyBand)
                        shared = band;
                    // With AddTopEmptyBand, unkeyed bands go to the front, kept in their own order
                    // by the top counter. Otherwise every band is added in first-seen order.
                    if (index < 0 && AddTopEmptyBand)
                        bands.Insert(top++, band);
                    else
                        bands.Add(band);
                }
                column.OwnerBand = band;
            }
            foreach (GridBand band in bands) advBandedGridView1.Bands.Add(band);
        }

        /// <summary>
        /// 隐藏 NoVisibleFieldList 的列和 ShowBands 未列出的分组的列。
        /// </summary>
        private void ApplyVisible()
        {
            foreach (BandedGridColumn column in advBandedGridView1.Columns)
            {
                string band = column.OwnerBand == null ? "" : column.OwnerBand.Name;
                // Columns in unnamed bands always pass the band test. The field list is compared
                // case-insensitively, so "goods_no" hides Goods_No.
                bool shown = ShowBands == null || band.Length == 0 || Array.IndexOf(ShowBands, band) >= 0;
                column.Visible = shown && (noVisibleFieldList == null || Array.FindIndex(noVisibleFieldList, f => string.Equals(f, column.FieldName, StringComparison.OrdinalIgnoreCase)) < 0);
            }
        }
    }
}
