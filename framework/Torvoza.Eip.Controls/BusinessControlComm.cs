/*
 * Keeps one preview window in static fields and shows the picture for the goods and colour in a
 * grid view's focused row. The window is created lazily and rebuilt after it has been closed and
 * disposed. Each call reloads the title and the image from the focused row.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Common;
using Torvoza.Core;
using Torvoza.Fgs.Agent;

namespace Torvoza.Eip.Controls
{
    /// <summary>
    /// Business helpers used with controls.
    /// </summary>
    public static class BusinessControlComm
    {
        private static System.Windows.Forms.Form pictureForm;
        private static PictureBox pictureBox;

        /// <summary>
        /// Shows the picture of the view's focused goods and colour in one preview window: refresh only
        /// updates the open window; otherwise it is opened or brought to the front.
        /// </summary>
        public static void ShowPicture(bool refresh, GridView view)
        {
            bool open = pictureForm != null && !pictureForm.IsDisposed && pictureForm.Visible;
            // A refresh while the window is hidden does nothing, so focus changes never open the
            // window.
            if (refresh && !open) return;
            if (pictureForm == null || pictureForm.IsDisposed)
            {
                pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White };
                pictureForm = new System.Windows.Forms.Form { ClientSize = new Size(400, 400), ShowInTaskbar = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterScreen };
                pictureForm.Controls.Add(pictureBox);
            }
            // v holds goods number, colour ID and colour name, in that order. A null view gives
            // three "" values.
            string[] v = new[] { "Goods_No", "ColorID", "Color" }.Select(f => view == null ? "" : ConvertService.ConvertToString(view.GetFocusedRowCellValue(f)).Trim()).ToArray();
            pictureForm.Text = string.Format("货号 {0}  颜色 {1} {2}", v[0], v[1], v[2]).Trim();
            // With no goods number no lookup is made, and the picture box is cleared.
            GoodsPicture.PictureData data = v[0] == "" ? null : GoodsPicture.GetGoodsPictureData(v[0], v[1], true);
            Image old = pictureBox.Image;
            pictureBox.Image = data == null ? null : GenericCommon.GetPictureFromWebUrl(data.Url);
            // The old image is disposed only after the box holds its replacement, so the box never
            // displays a disposed image.
            if (old != null) old.Dispose();
            if (refresh) return;
            // The grid's form is the owner, so the window stays above it. Show runs only when the
            // window is not already visible.
            if (!open) pictureForm.Show(view == null || view.GridControl == null ? null : view.GridControl.FindForm());
            pictureForm.Activate();
        }
    }
}
