// Stand-in for DevExpress.XtraTab: a TabControl whose page changes raise SelectedPageChanging
// (cancellable) before and SelectedPageChanged after, once per change, from code or a click.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage current;
        private bool selecting;

        // Set before the pages are added (as the designer does), the value is ignored.
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectPage(value); }
        }

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { if (value >= 0 && value < TabCount) SelectPage(TabPages[value] as XtraTabPage); }
        }

        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (current == null) current = SelectedTab as XtraTabPage ?? e.Control as XtraTabPage;
        }

        // Mono raises this for clicks and, once the handle exists, for code; SelectPage has asked already.
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (!selecting && !e.Cancel && current != null && e.TabPage != current) e.Cancel = !AllowChange();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ReportChange();
        }

        private void SelectPage(XtraTabPage page)
        {
            if (page == null || page == current || !TabPages.Contains(page) || !AllowChange()) return;
            selecting = true;
            try
            {
                SelectedTab = page;
            }
            finally
            {
                selecting = false;
            }
            ReportChange();
        }

        private bool AllowChange()
        {
            TabPageChangingEventArgs e = new TabPageChangingEventArgs(current);
            SelectedPageChanging?.Invoke(this, e);
            return !e.Cancel;
        }

        private void ReportChange()
        {
            XtraTabPage page = SelectedTab as XtraTabPage;
            if (page == null || page == current) return;
            current = page;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs());
        }
    }

    public class XtraTabPage : TabPage
    {
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    /// <summary>
    /// Empty in this stub, while the DevExpress event args carry both the new page and the previous
    /// page.
    /// </summary>
    public class TabPageChangedEventArgs : EventArgs
    {
    }

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    /// <summary>
    /// Carries only the previous page, while the DevExpress class also gives the page about to be
    /// selected.
    /// </summary>
    public class TabPageChangingEventArgs : EventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage)
        {
            PrevPage = prevPage;
        }

        public XtraTabPage PrevPage { get; }
        public bool Cancel { get; set; }
    }
}
