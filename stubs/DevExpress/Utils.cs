// Stand-in for DevExpress.Utils (appearance, format info, wait dialog) and DevExpress.Utils.Menu,
// built on System.Windows.Forms.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum FormatType
    {
        None,
        DateTime
    }

    public class FormatInfo
    {
        private string formatString = "";
        internal Action Changed;

        public string FormatString
        {
            get { return formatString; }
            set { formatString = value ?? ""; Changed?.Invoke(); }
        }

        public FormatType FormatType { get; set; }
    }

    public class AppearanceObject
    {
        private Color backColor, foreColor;
        internal Action Changed;

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Changed?.Invoke(); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; Changed?.Invoke(); }
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    // A small window with the caption; it shows itself when created, as callers never call Show.
    public class WaitDialogForm : Form
    {
        private string caption = "";

        public WaitDialogForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ClientSize = new Size(260, 60);
            Show();
            // Callers keep the UI thread busy: let the window map and paint once.
            Application.DoEvents();
        }

        // Drawn at once, as no paint message is handled while the caller works.
        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value ?? "";
                if (!IsHandleCreated) return;
                using (Graphics g = CreateGraphics())
                    PaintCaption(g);
                // Asking the X server for the pointer flushes the drawing out to it.
                Point unused = MousePosition;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintCaption(e.Graphics);
        }

        private void PaintCaption(Graphics g)
        {
            g.Clear(BackColor);
            TextRenderer.DrawText(g, caption, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}

namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
    }
}
