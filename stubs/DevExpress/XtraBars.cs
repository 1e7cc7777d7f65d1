// Stand-in for DevExpress.XtraBars: the bar manager, bar items and popup menus (a ContextMenuStrip).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// BeginInit and EndInit are empty in this stub, so nothing is deferred while the designer code
    /// sets properties up.
    /// </summary>
    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        public BarManager(IContainer container)
        {
            container?.Add(this);
        }

        public BarDockControls DockControls { get; } = new BarDockControls();
        public Control Form { get; set; }
        public BarItems Items { get; } = new BarItems();
        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class BarDockControls
    {
        private readonly List<BarDockControl> list = new List<BarDockControl>();

        public void Add(BarDockControl control)
        {
            list.Add(control);
        }
    }

    public class BarItems
    {
        private readonly List<BarItem> list = new List<BarItem>();

        public void AddRange(BarItem[] items)
        {
            list.AddRange(items);
        }
    }

    // The bars themselves are not drawn: the dock areas take no room.
    public class BarDockControl : Control
    {
    }

    public class BarItem : Component
    {
        public string Caption { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }

        public event ItemClickEventHandler ItemClick;

        internal void RaiseItemClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip strip;

        public PopupMenu(IContainer container)
        {
            container?.Add(this);
        }

        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        public void ShowPopup(Point screenPoint)
        {
            if (strip == null) strip = new ContextMenuStrip();
            strip.Items.Clear();
            foreach (LinkPersistInfo link in LinksPersistInfo.List)
            {
                BarItem item = link.Item;
                strip.Items.Add(item.Caption, null, (s, e) => item.RaiseItemClick());
            }
            if (strip.Items.Count > 0) strip.Show(screenPoint);
        }

        /// <summary>
        /// The manager argument is ignored in this stub, and the menu is shown as a plain
        /// ContextMenuStrip; DevExpress shows the popup through the given BarManager.
        /// </summary>
        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            ShowPopup(screenPoint);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) strip?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class LinksInfo
    {
        internal readonly List<LinkPersistInfo> List = new List<LinkPersistInfo>();

        public void AddRange(LinkPersistInfo[] links)
        {
            List.AddRange(links);
        }
    }

    public class LinkPersistInfo
    {
        internal readonly BarItem Item;

        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
    }
}
