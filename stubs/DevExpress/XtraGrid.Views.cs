// Stand-in for DevExpress.XtraGrid.Views (Base, Grid, Grid.ViewInfo, BandedGrid): the views that
// bind a DataTable to the GridControl (a DataGridView in virtual mode), keep the focused cell,
// paint cells (styles, display text, merged cells) and band captions, and raise the view events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl grid;

        public GridControl GridControl
        {
            get { return grid; }
            set
            {
                if (grid == value) return;
                grid = value;
                if (value == null) return;
                value.MainView = this;
                Attach();
            }
        }

        public string Name { get; set; }

        public event MouseEventHandler MouseUp;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal virtual void Attach()
        {
        }

        internal void RaiseMouseUp(MouseEventArgs e)
        {
            MouseUp?.Invoke(this, e);
        }
    }

    public enum ShowFilterPanelMode
    {
        Default,
        Never
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>
    /// Carries no data in this stub, while the DevExpress class gives the previous and new row
    /// handles (PrevFocusedRowHandle, FocusedRowHandle); a handler here has to read
    /// FocusedRowHandle from the view instead.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    /// <summary>
    /// Only the newly focused column is passed here; the DevExpress class also gives
    /// PrevFocusedColumn.
    /// </summary>
    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn focusedColumn)
        {
            FocusedColumn = focusedColumn;
        }

        public GridColumn FocusedColumn { get; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, int listSourceRowIndex, object value, string displayText)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Value = value;
            DisplayText = displayText;
        }

        public GridColumn Column { get; }
        // Index of the row in the DataTable's Rows, whatever the filter and sort.
        public int ListSourceRowIndex { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    // Row handle = index of the row in the view's own DataView (after filter and sort). The rows
    // are read from a copy of that order, taken on the thread that changed the table, so that the
    // UI thread never reads the DataView while a worker thread writes the table.
    public class GridView : BaseView
    {
        private const int InvalidRowHandle = int.MinValue;
        private static readonly Color FocusedRowColor = Color.FromArgb(222, 232, 252);
        private static readonly Color FocusedCellColor = Color.FromArgb(180, 204, 244);
        // Mono's DataGridView ignores Frozen and paints from this display position on.
        private static readonly FieldInfo MonoFirstColumn = typeof(DataGridView).GetField("first_col_index", BindingFlags.NonPublic | BindingFlags.Instance);

        internal DataView data;
        private DataRow[] rows = new DataRow[0];
        private readonly Thread uiThread = Thread.CurrentThread;
        private readonly GridColumnCollection columns;
        private string filter = "";
        private int focusedRow = InvalidRowHandle;
        private GridColumn focusedColumn;
        private int updateLock, refreshQueued;
        private bool inCellChange;

        public GridView()
        {
            columns = CreateColumnCollection();
            OptionsBehavior = new GridOptionsBehavior(this);
            OptionsView = new GridOptionsView(this);
        }

        public GridColumnCollection Columns => columns;
        public GridOptionsBehavior OptionsBehavior { get; }
        public GridOptionsView OptionsView { get; }
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowCellStyleEventHandler RowCellStyle;
        public event CellMergeEventHandler CellMerge;
        public event RowCellClickEventHandler RowCellClick;

        // Fields only, so that a worker thread may read them.
        public GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set { SetFocus(focusedRow, value); }
        }

        public int FocusedRowHandle
        {
            get { return focusedRow; }
            set { if (value >= 0 && value < RowCount) SetFocus(value, focusedColumn ?? FirstVisible()); }
        }

        public int RowCount => rows.Length;

        /// <summary>
        /// The string goes straight to DataView.RowFilter, so it is read as an ADO.NET expression
        /// and a bad one throws from this setter, whereas DevExpress parses the filter in its own
        /// criteria language.
        /// </summary>
        public string ActiveFilterString
        {
            get { return filter; }
            set
            {
                filter = value ?? "";
                if (data != null) data.RowFilter = filter;
            }
        }

        // Visible columns in display order.
        public List<GridColumn> VisibleColumns => DisplayOrder().FindAll(c => c.Visible);

        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(focusedRow, fieldName);

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            DataRow row = GetDataRow(rowHandle);
            int i = row == null ? -1 : row.Table.Columns.IndexOf(fieldName);
            try
            {
                return i < 0 ? null : row[i];
            }
            catch (DataException)
            {
                // Removed by another thread since the rows were taken.
                return null;
            }
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName);

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            DataRow row = GetDataRow(rowHandle);
            int i = row == null || column == null ? -1 : row.Table.Columns.IndexOf(column.FieldName);
            if (i >= 0) row[i] = value ?? DBNull.Value;
        }

        public DataRow GetDataRow(int rowHandle)
        {
            DataRow[] r = rows;
            return rowHandle >= 0 && rowHandle < r.Length ? r[rowHandle] : null;
        }

        // The text as shown, after CustomColumnDisplayText.
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            DataRow row = GetDataRow(rowHandle);
            if (row == null || column == null) return "";
            object value = GetRowCellValue(rowHandle, column);
            string text = value == null || value is DBNull ? "" : Convert.ToString(value);
            if (CustomColumnDisplayText == null) return text;
            CustomColumnDisplayTextEventArgs e = new CustomColumnDisplayTextEventArgs(column, row.Table.Rows.IndexOf(row), value, text);
            CustomColumnDisplayText(this, e);
            return e.DisplayText ?? "";
        }

        public void PopulateColumns()
        {
            ClearColumns();
            DataTable table = data?.Table ?? GridControl?.DataSource as DataTable;
            if (table != null)
            {
                foreach (DataColumn dc in table.Columns)
                {
                    GridColumn c = CreateColumn();
                    c.View = this;
                    c.FieldName = dc.ColumnName;
                    columns.List.Add(c);
                    GridControl?.Columns.Add(c.Col);
                }
            }
            LayoutColumns();
            SyncRows();
            SetFocus(focusedRow, FirstVisible());
        }

        public void BeginUpdate()
        {
            updateLock++;
        }

        public void EndUpdate()
        {
            if (updateLock == 0 || --updateLock > 0) return;
            LayoutColumns();
            SyncRows();
        }

        public bool PostEditor()
        {
            return GridControl == null || GridControl.EndEdit();
        }

        public void BestFitColumns()
        {
            if (GridControl == null) return;
            GridControl.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            FitBands(GridControl);
        }

        public GridHitInfo CalcHitInfo(Point pt) => CalcHitInfo(pt.X, pt.Y);

        public GridHitInfo CalcHitInfo(int x, int y)
        {
            GridHitInfo hit = new GridHitInfo { RowHandle = InvalidRowHandle };
            if (GridControl == null) return hit;
            DataGridView.HitTestInfo t = GridControl.HitTest(x, y);
            if (t.RowIndex >= 0) hit.RowHandle = t.RowIndex;
            if (t.ColumnIndex >= 0) hit.Column = ColumnOf(t.ColumnIndex);
            hit.InRowCell = t.Type == DataGridViewHitTestType.Cell;
            hit.InDataRow = t.RowIndex >= 0 && (hit.InRowCell || t.Type == DataGridViewHitTestType.RowHeader);
            return hit;
        }

        private void ClearColumns()
        {
            foreach (GridColumn c in columns.List)
            {
                c.View = null;
                if (c is BandedGrid.BandedGridColumn) ((BandedGrid.BandedGridColumn)c).OwnerBand = null;
            }
            columns.List.Clear();
            GridControl?.Columns.Clear();
        }

        internal virtual GridColumnCollection CreateColumnCollection() => new GridColumnCollection();

        internal virtual GridColumn CreateColumn() => new GridColumn();

        internal virtual List<GridColumn> DisplayOrder() => new List<GridColumn>(columns.List);

        internal virtual bool IsFixed(GridColumn column) => false;

        internal GridColumn ColumnOf(int index) => index >= 0 && GridControl != null && index < GridControl.Columns.Count ? GridControl.Columns[index].Tag as GridColumn : null;

        internal override void Attach()
        {
            foreach (GridColumn c in columns.List)
                if (c.Col.DataGridView == null) GridControl.Columns.Add(c.Col);
            ApplyOptions();
            Bind();
        }

        internal void ApplyOptions()
        {
            GridControl grid = GridControl;
            if (grid == null) return;
            grid.ReadOnly = !OptionsBehavior.Editable;
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            grid.Invalidate();
        }

        // Takes the control's DataSource: a table gets a DataView of its own (columns made from it
        // when the view has none); the focus goes to the first row and first visible column.
        internal void Bind()
        {
            if (data != null) data.ListChanged -= OnListChanged;
            DataTable table = GridControl?.DataSource as DataTable;
            data = table == null ? null : new DataView(table);
            if (data != null)
            {
                try
                {
                    data.RowFilter = filter;
                }
                catch (EvaluateException)
                {
                    data.RowFilter = filter = "";
                }
                ApplySort();
                data.ListChanged += OnListChanged;
            }
            TakeRows();
            if (data != null && columns.Count == 0) PopulateColumns();
            SyncRows();
            SetFocus(RowCount > 0 ? 0 : InvalidRowHandle, FirstVisible());
        }

        /// <summary>
        /// Only ascending columns take part in the sort: a column set to ColumnSortOrder.Descending
        /// is left unsorted in this stub, while DevExpress sorts it in descending order.
        /// </summary>
        internal void ApplySort()
        {
            if (data == null) return;
            List<string> keys = new List<string>();
            foreach (GridColumn c in columns.List)
                if (c.SortOrder == ColumnSortOrder.Ascending && data.Table.Columns.Contains(c.FieldName)) keys.Add("[" + c.FieldName + "] ASC");
            data.Sort = string.Join(",", keys.ToArray());
        }

        // Changes from a worker thread are brought to the UI thread.
        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            TakeRows();
            if (Thread.CurrentThread == uiThread)
            {
                SyncRows();
                return;
            }
            GridControl grid = GridControl;
            if (grid == null || !grid.IsHandleCreated || Interlocked.Exchange(ref refreshQueued, 1) == 1) return;
            grid.BeginInvoke((MethodInvoker)delegate
            {
                refreshQueued = 0;
                SyncRows();
            });
        }

        private void TakeRows()
        {
            DataView d = data;
            DataRow[] r = new DataRow[d == null ? 0 : d.Count];
            for (int i = 0; i < r.Length; i++) r[i] = d[i].Row;
            rows = r;
        }

        // Makes the control's row count follow the DataView, keeps the focus on a row, repaints.
        internal void SyncRows()
        {
            GridControl grid = GridControl;
            if (grid == null || updateLock > 0) return;
            int n = grid.Columns.Count == 0 ? 0 : RowCount;
            if (grid.RowCount != n)
            {
                if (n == 0)
                    grid.Rows.Clear();
                else
                    grid.RowCount = n;
            }
            GridColumn column = focusedColumn != null && focusedColumn.Visible && columns.List.Contains(focusedColumn) ? focusedColumn : FirstVisible();
            SetFocus(n == 0 ? InvalidRowHandle : Math.Min(Math.Max(focusedRow, 0), n - 1), column);
            grid.Invalidate();
        }

        // Shows the columns in DisplayOrder, the fixed ones frozen.
        internal void LayoutColumns()
        {
            GridControl grid = GridControl;
            if (grid == null || updateLock > 0) return;
            List<GridColumn> order = DisplayOrder();
            List<GridColumn> fixedColumns = order.FindAll(IsFixed);
            if (MonoFirstColumn != null)
            {
                // Mono's DataGridView takes the first painted column for a scroll value by column
                // index, counting hidden and fixed columns, stops short of the last one and keeps it
                // once the scroll bar goes. Here it is the first unfixed column, in display order,
                // that starts at or after the value, so that each step moves at least one column;
                // the scroll bar's end, or a grid wide enough for all, stops at the column from which
                // the rest fits beside the fixed ones. These are placed where painting starts.
                int room = grid.ColumnRoom, first = 0, start = 0, rest = 0;
                fixedColumns.FindAll(c => c.Col.Visible).ForEach(c => room -= c.Col.Width);
                order.RemoveAll(IsFixed);
                order.FindAll(c => c.Col.Visible).ForEach(c => rest += c.Col.Width);
                for (; first < order.Count && rest > room && (start < grid.ScrollValue || grid.ScrollValue >= grid.LastScrollValue); first++)
                {
                    int width = order[first].Col.Visible ? order[first].Col.Width : 0;
                    start += width;
                    rest -= width;
                }
                order.InsertRange(first, fixedColumns);
                MonoFirstColumn.SetValue(grid, first);
            }
            foreach (GridColumn c in order)
            {
                c.Col.Frozen = false;
                // A frozen column may not fill.
                c.Col.AutoSizeMode = IsFixed(c) ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.NotSet;
            }
            if (order.Exists(c => c.Col.DisplayIndex != order.IndexOf(c)))
            {
                for (int i = 0; i < order.Count; i++) order[i].Col.DisplayIndex = i;
                // Mono renumbers after each change, putting ties in column order: move each to the end instead.
                if (order.Exists(c => c.Col.DisplayIndex != order.IndexOf(c)))
                    foreach (GridColumn c in order) c.Col.DisplayIndex = order.Count;
            }
            if (MonoFirstColumn == null && fixedColumns.Count > 0) fixedColumns[fixedColumns.Count - 1].Col.Frozen = true;
            SetHeaderHeight(grid);
            grid.Invalidate();
        }

        internal void Scrolled()
        {
            if (MonoFirstColumn != null) LayoutColumns();
        }

        internal virtual void SetHeaderHeight(GridControl grid)
        {
        }

        internal virtual void FitBands(GridControl grid)
        {
        }

        private GridColumn FirstVisible()
        {
            List<GridColumn> visible = VisibleColumns;
            return visible.Count > 0 ? visible[0] : null;
        }

        // Moves the control's current cell there (when it can) and raises the focus events.
        private void SetFocus(int row, GridColumn column)
        {
            GridControl grid = GridControl;
            if (grid != null && !inCellChange && row >= 0 && row < grid.RowCount && column != null && column.Visible && column.Col.DataGridView == grid)
            {
                Point p = grid.CurrentCellAddress;
                if (p.Y != row || p.X != column.Col.Index) grid.CurrentCell = grid[column.Col.Index, row];
            }
            UpdateFocus(row, column);
        }

        private void UpdateFocus(int row, GridColumn column)
        {
            bool rowChanged = row != focusedRow, columnChanged = column != focusedColumn;
            focusedRow = row;
            focusedColumn = column;
            if (rowChanged)
            {
                GridControl?.Invalidate();
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
            }
            if (columnChanged) FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(column));
        }

        internal void CurrentCellMoved()
        {
            Point p = GridControl.CurrentCellAddress;
            if (p.X < 0 || p.Y < 0) return;
            inCellChange = true;
            try
            {
                UpdateFocus(p.Y, ColumnOf(p.X));
            }
            finally
            {
                inCellChange = false;
            }
        }

        internal void MouseClicked(MouseEventArgs e)
        {
            if (GridControl.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.Cell) RowCellClick?.Invoke(this, new RowCellClickEventArgs(e));
        }

        // Neighbouring cells merge when merging is on, no CellMerge handler set Handled, and the values are equal.
        private bool Merges(GridColumn column, int row1, int row2)
        {
            if (!OptionsView.AllowCellMerge || row1 < 0 || row2 >= RowCount) return false;
            CellMergeEventArgs e = new CellMergeEventArgs(column, row1, row2);
            CellMerge?.Invoke(this, e);
            return !e.Handled && Equals(GetRowCellValue(row1, column), GetRowCellValue(row2, column));
        }

        // Paints a data cell with the colours RowCellStyle leaves, the display text, and merged
        // neighbours as one cell (text once, centred over the group; no border between).
        internal void PaintCell(DataGridViewCellPaintingEventArgs e)
        {
            GridColumn column = ColumnOf(e.ColumnIndex);
            if (column == null) return;
            int above = 0, below = 0;
            while (Merges(column, e.RowIndex - above - 1, e.RowIndex - above)) above++;
            while (Merges(column, e.RowIndex + below, e.RowIndex + below + 1)) below++;
            // A merged group is painted in one style: the focused row's when it holds it, else its first row's.
            int row = focusedRow >= e.RowIndex - above && focusedRow <= e.RowIndex + below ? focusedRow : e.RowIndex - above;
            AppearanceObject cell = column.AppearanceCell;
            AppearanceObject appearance = new AppearanceObject { BackColor = cell.BackColor, ForeColor = cell.ForeColor };
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(row, column, appearance));
            Color back = appearance.BackColor;
            if (row == focusedRow && OptionsSelection.EnableAppearanceFocusedRow && back == cell.BackColor) back = FocusedRowColor;
            if (row == focusedRow && column == focusedColumn) back = FocusedCellColor;
            if (back.IsEmpty) back = e.CellStyle.BackColor;
            Color fore = appearance.ForeColor.IsEmpty ? e.CellStyle.ForeColor : appearance.ForeColor;

            Rectangle r = e.CellBounds;
            Rectangle textBounds = new Rectangle(r.X + 2, r.Y - above * r.Height, r.Width - 4, (above + below + 1) * r.Height);
            Graphics g = e.Graphics;
            GraphicsState state = g.Save();
            g.SetClip(r, CombineMode.Intersect);
            using (SolidBrush brush = new SolidBrush(back))
                g.FillRectangle(brush, r);
            using (Pen pen = new Pen(GridControl.GridColor))
            {
                g.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                if (below == 0) g.DrawLine(pen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            }
            Type type = data == null || !data.Table.Columns.Contains(column.FieldName) ? null : data.Table.Columns[column.FieldName].DataType;
            bool number = type != null && type.IsPrimitive && type != typeof(bool) || type == typeof(decimal);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | (number ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(g, Convert.ToString(e.FormattedValue), e.CellStyle.Font, textBounds, fore, flags);
            g.Restore(state);
            e.Handled = true;
        }

        internal virtual void PaintHeader(DataGridViewCellPaintingEventArgs e)
        {
        }
    }

    public class GridOptionsBehavior
    {
        private readonly GridView view;
        private bool editable = true;

        internal GridOptionsBehavior(GridView view)
        {
            this.view = view;
        }

        public bool Editable
        {
            get { return editable; }
            set { editable = value; view.ApplyOptions(); }
        }
    }

    public class GridOptionsView
    {
        private readonly GridView view;
        private bool columnAutoWidth = true, allowCellMerge;

        internal GridOptionsView(GridView view)
        {
            this.view = view;
        }

        public bool ColumnAutoWidth
        {
            get { return columnAutoWidth; }
            set { columnAutoWidth = value; view.ApplyOptions(); }
        }

        public bool AllowCellMerge
        {
            get { return allowCellMerge; }
            set { allowCellMerge = value; view.ApplyOptions(); }
        }

        /// <summary>
        /// ShowFooter, ShowGroupPanel and ShowFilterPanelMode are only stored here and change
        /// nothing on screen, unlike DevExpress, where they show or hide the footer, the group
        /// panel and the filter panel.
        /// </summary>
        public bool ShowFooter { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public GridColumn Column { get; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);

    /// <summary>
    /// The DevExpress class also has a Merge property, and a handler that sets Handled decides
    /// through it whether the two cells join; this stub has no Merge, so a handler can only keep
    /// cells apart and never join cells with unequal values.
    /// </summary>
    public class CellMergeEventArgs : EventArgs
    {
        public CellMergeEventArgs(GridColumn column, int rowHandle1, int rowHandle2)
        {
            Column = column;
            RowHandle1 = rowHandle1;
            RowHandle2 = rowHandle2;
        }

        public GridColumn Column { get; }
        public int RowHandle1 { get; }
        public int RowHandle2 { get; }
        // Set by a handler, the two cells stay apart.
        public bool Handled { get; set; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    // The mouse button and the position in the grid control's coordinates.
    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InDataRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    using DevExpress.XtraGrid.Views.Grid;

    // Bands are shown left to right in band order (Fixed = Left ones first, frozen), each band's
    // columns together, with the band captions painted above their columns.
    public class AdvBandedGridView : GridView
    {
        private const TextFormatFlags Centered = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;

        public AdvBandedGridView()
        {
            Bands = new GridBandCollection(this);
        }

        public GridBandCollection Bands { get; }

        public new BandedGridColumnCollection Columns => (BandedGridColumnCollection)base.Columns;

        internal override GridColumnCollection CreateColumnCollection() => new BandedGridColumnCollection();

        internal override GridColumn CreateColumn() => new BandedGridColumn();

        internal override List<GridColumn> DisplayOrder()
        {
            List<GridColumn> order = new List<GridColumn>();
            foreach (GridBand band in Bands.List)
                if (band.Fixed == FixedStyle.Left) order.AddRange(band.Columns.List);
            foreach (GridBand band in Bands.List)
                if (band.Fixed != FixedStyle.Left) order.AddRange(band.Columns.List);
            foreach (GridColumn c in Columns.List)
                if (!order.Contains(c)) order.Add(c);
            return order.FindAll(c => Columns.List.Contains(c));
        }

        internal override bool IsFixed(GridColumn column) => ((BandedGridColumn)column).OwnerBand?.Fixed == FixedStyle.Left;

        internal override void SetHeaderHeight(GridControl grid)
        {
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grid.ColumnHeadersHeight = 2 * (grid.Font.Height + 8);
        }

        // Widens the last column of a band whose caption is wider than its columns.
        internal override void FitBands(GridControl grid)
        {
            foreach (GridBand band in Bands.List)
            {
                List<GridColumn> shown = band.Columns.List.FindAll(c => c.Visible && c.Col.DataGridView == grid);
                if (band.Caption.Length == 0 || shown.Count == 0) continue;
                int need = TextRenderer.MeasureText(band.Caption, grid.Font).Width + 8;
                foreach (GridColumn c in shown) need -= c.Col.Width;
                if (need > 0) shown[shown.Count - 1].Col.Width += need;
            }
        }

        // Upper half: the band caption, centred over the band's shown columns; lower half: the column caption.
        internal override void PaintHeader(DataGridViewCellPaintingEventArgs e)
        {
            BandedGridColumn column = ColumnOf(e.ColumnIndex) as BandedGridColumn;
            if (column == null) return;
            GridBand band = column.OwnerBand;
            GridControl grid = GridControl;
            Rectangle r = e.CellBounds;
            Graphics g = e.Graphics;
            GraphicsState state = g.Save();
            g.SetClip(r, CombineMode.Intersect);
            g.FillRectangle(SystemBrushes.Control, r);
            Pen pen = SystemPens.ControlDark;
            Rectangle captionBounds = r;
            bool lastOfBand = true;
            if (band != null && band.Caption.Length > 0)
            {
                int half = r.Height / 2, left = int.MaxValue, right = int.MinValue, lastIndex = -1;
                foreach (GridColumn c in band.Columns.List)
                {
                    if (!c.Visible || c.Col.DataGridView != grid) continue;
                    if (c.Col.DisplayIndex > lastIndex) lastIndex = c.Col.DisplayIndex;
                    Rectangle cr = grid.GetColumnDisplayRectangle(c.Col.Index, false);
                    if (cr.Width == 0) continue;
                    left = Math.Min(left, cr.Left);
                    right = Math.Max(right, cr.Right);
                }
                if (left > right)
                {
                    left = r.Left;
                    right = r.Right;
                }
                lastOfBand = column.Col.DisplayIndex == lastIndex;
                Rectangle bandBounds = new Rectangle(left, r.Top, right - left, half);
                TextRenderer.DrawText(g, band.Caption, e.CellStyle.Font, bandBounds, SystemColors.ControlText, Centered);
                g.DrawLine(pen, r.Left, r.Top + half - 1, r.Right - 1, r.Top + half - 1);
                if (!lastOfBand) g.DrawLine(pen, r.Right - 1, r.Top + half, r.Right - 1, r.Bottom - 1);
                captionBounds = new Rectangle(r.X, r.Y + half, r.Width, r.Height - half);
            }
            if (lastOfBand) g.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            g.DrawLine(pen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            TextRenderer.DrawText(g, column.Caption, e.CellStyle.Font, captionBounds, SystemColors.ControlText, Centered);
            g.Restore(state);
            e.Handled = true;
        }
    }

    public class GridBand
    {
        internal AdvBandedGridView View;
        private string caption = "";
        private FixedStyle fixedStyle;

        public string Name { get; set; } = "";

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? ""; View?.GridControl?.Invalidate(); }
        }

        /// <summary>
        /// Only FixedStyle.Left changes the layout in this stub, so a band set to FixedStyle.Right
        /// scrolls like an unfixed one, while DevExpress keeps such a band pinned at the right
        /// edge.
        /// </summary>
        public FixedStyle Fixed
        {
            get { return fixedStyle; }
            set
            {
                if (fixedStyle == value) return;
                fixedStyle = value;
                View?.LayoutColumns();
            }
        }

        public BandedGridColumnCollection Columns { get; } = new BandedGridColumnCollection();
    }

    public class BandedGridColumn : GridColumn
    {
        private GridBand ownerBand;

        // Moves the column under the band.
        public GridBand OwnerBand
        {
            get { return ownerBand; }
            set
            {
                if (ownerBand == value) return;
                ownerBand?.Columns.List.Remove(this);
                ownerBand = value;
                value?.Columns.List.Add(this);
                View?.LayoutColumns();
            }
        }
    }

    public class BandedGridColumnCollection : GridColumnCollection
    {
        public new BandedGridColumn this[string fieldName] => (BandedGridColumn)base[fieldName];
    }

    public class GridBandCollection : IEnumerable
    {
        private readonly AdvBandedGridView view;
        internal readonly List<GridBand> List = new List<GridBand>();

        internal GridBandCollection(AdvBandedGridView view)
        {
            this.view = view;
        }

        public GridBand this[string name] => List.Find(b => b.Name == name);

        public void Add(GridBand band)
        {
            band.View = view;
            List.Add(band);
            view.LayoutColumns();
        }

        public void Clear()
        {
            foreach (GridBand band in List.ToArray())
            {
                foreach (BandedGridColumn c in band.Columns.List.ToArray()) c.OwnerBand = null;
                band.View = null;
            }
            List.Clear();
            view.LayoutColumns();
        }

        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }
}
