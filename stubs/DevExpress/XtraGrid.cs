// Stand-in for DevExpress.XtraGrid (the grid control) and DevExpress.XtraGrid.Columns: the control is
// a DataGridView in virtual mode; its main view reads the rows and paints the cells.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        private object dataSource;
        private BaseView mainView;

        public GridControl()
        {
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.CellSelect;
            RowHeadersWidth = 24;
            BackgroundColor = SystemColors.Window;
            DoubleBuffered = true;
            HorizontalScrollBar.ValueChanged += (s, e) => View?.Scrolled();
        }

        // Raises DataSourceChanged only when the value changes.
        public new object DataSource
        {
            get { return dataSource; }
            set
            {
                if (ReferenceEquals(dataSource, value)) return;
                dataSource = value;
                View?.Bind();
                DataSourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public new event EventHandler DataSourceChanged;

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView == value) return;
                mainView = value;
                if (value != null) value.GridControl = this;
            }
        }

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();

        private GridView View => mainView as GridView;

        // Re-reads the data (a new table in DataSource is bound afresh) and repaints.
        public void RefreshDataSource()
        {
            GridView view = View;
            if (view == null) return;
            if (view.data == null || view.data.Table != dataSource)
                view.Bind();
            else
                view.SyncRows();
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            if (View != null) e.Value = View.GetRowCellValue(e.RowIndex, View.ColumnOf(e.ColumnIndex));
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValuePushed(e);
            // An ArgumentException or FormatException from the view is swallowed here, so text the
            // column cannot take is dropped silently. By default the DevExpress grid instead
            // reports the value as invalid and keeps the editor open.
            try
            {
                View?.SetRowCellValue(e.RowIndex, View.ColumnOf(e.ColumnIndex), e.Value);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException)
            {
                // Text that the column's type does not take: the old value stays.
            }
        }

        // Changes made while there was no handle are shown now.
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            View?.SyncRows();
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (View == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            e.Value = View.GetRowCellDisplayText(e.RowIndex, View.ColumnOf(e.ColumnIndex));
            e.FormattingApplied = true;
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (View == null || e.Handled || e.ColumnIndex < 0) return;
            if (e.RowIndex >= 0)
                View.PaintCell(e);
            else
                View.PaintHeader(e);
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) View?.Scrolled();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            View?.Scrolled();
        }

        // The horizontal scroll value, the largest the scroll bar takes, and the width left for
        // columns beside the row headers and the vertical scroll bar.
        internal int ScrollValue => HorizontalScrollBar.Value;
        internal int LastScrollValue => HorizontalScrollBar.Maximum - HorizontalScrollBar.LargeChange + 1;
        internal int ColumnRoom => ClientSize.Width - (RowHeadersVisible ? RowHeadersWidth : 0) - (VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0);

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            View?.CurrentCellMoved();
        }

        // A right button press focuses the cell as a left one does.
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDown(e);
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[e.ColumnIndex].Visible)
                CurrentCell = this[e.ColumnIndex, e.RowIndex];
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            View?.MouseClicked(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mainView?.RaiseMouseUp(e);
        }
    }

    public class ViewRepositoryCollection
    {
        private readonly List<BaseView> list = new List<BaseView>();

        public void AddRange(BaseView[] views)
        {
            list.AddRange(views);
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// Has only None and Left, while the DevExpress FixedStyle enum also has Right.
    /// </summary>
    public enum FixedStyle
    {
        None,
        Left
    }

    public class GridColumn
    {
        internal readonly DataGridViewTextBoxColumn Col = new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.NotSortable };
        internal GridView View;
        private string fieldName = "", caption;
        private bool visible = true;
        private ColumnSortOrder sortOrder;

        public GridColumn()
        {
            Col.Tag = this;
            AppearanceCell.Changed = () => View?.GridControl?.Invalidate();
        }

        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value ?? "";
                Col.Name = fieldName;
                if (caption == null) Col.HeaderText = fieldName;
            }
        }

        public string Caption
        {
            get { return caption ?? fieldName; }
            set { caption = value; Col.HeaderText = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Col.Visible = value; View?.GridControl?.Invalidate(); }
        }

        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set { sortOrder = value; View?.ApplySort(); }
        }

        // Position among the visible columns as shown, -1 when hidden.
        public int VisibleIndex => View == null ? -1 : View.VisibleColumns.IndexOf(this);
    }

    public class GridColumnCollection : IEnumerable
    {
        internal readonly List<GridColumn> List = new List<GridColumn>();

        public int Count => List.Count;

        // Null for a field the view has no column for.
        public GridColumn this[string fieldName] => List.Find(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));

        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }
}
