/*
 * A modal selection dialog. A padded host panel fills the client area above a bottom bar holding
 * OK and Cancel, whose DialogResult values close the dialog under ShowDialog. The caller sets
 * QueryControl, IsMultiSelect and QueryCondition before showing it. Each time the form becomes
 * visible it passes the last two on to the hosted control.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Torvoza.Eip.Controls
{
    /// <summary>
    /// The selection dialog that hosts a query control, with OK and Cancel.
    /// </summary>
    public class FormSelect : System.Windows.Forms.Form
    {
        private readonly Panel host = new Panel { Dock = DockStyle.Fill, Padding = new Padding(6, 6, 6, 0) };
        private IQueryControl queryControl;

        public FormSelect()
        {
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(3) };
            // Right-to-left flow puts Cancel at the far right with OK to its left.
            bar.Controls.AddRange(new Control[] { cancel, ok });
            // The host panel comes first in the collection, so the bar docks first and the panel
            // fills only the space left above it.
            Controls.AddRange(new Control[] { host, bar });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(360, 440);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
        }

        /// <summary>
        /// The hosted selection list (a Control).
        /// </summary>
        public IQueryControl QueryControl
        {
            get { return queryControl; }
            set
            {
                // The previous control is removed but not disposed; it stays with whoever created
                // it.
                host.Controls.Clear();
                queryControl = value;
                Control control = value as Control;
                // A value that is null or not a Control is still stored, but nothing is shown in
                // the host.
                if (control == null) return;
                control.Dock = DockStyle.Fill;
                host.Controls.Add(control);
            }
        }

        public bool IsMultiSelect { get; set; }

        /// <summary>
        /// The condition the query control pre-selects when the dialog opens.
        /// </summary>
        public DataSet QueryCondition { get; set; }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // OnVisibleChanged fires on hide as well as show, so this acts only when showing.
            // MultiSelect is set before SetFilterValue so that single-select mode keeps only one
            // preset ID.
            if (!Visible || queryControl == null) return;
            queryControl.MultiSelect = IsMultiSelect;
            if (QueryCondition != null) queryControl.SetFilterValue(QueryCondition);
        }
    }
}
