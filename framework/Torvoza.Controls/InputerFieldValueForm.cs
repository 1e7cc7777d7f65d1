/*
 * A fixed dialog that names the sending and receiving sides and reads a transfer quantity. OK
 * accepts only an integer of at least 1, and only then sets Value and closes with OK. Cancel or
 * Escape closes without setting Value, which then stays 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torvoza.Common;

namespace Torvoza.Controls
{
    /// <summary>
    /// 调货数量输入：显示调出方和调入方，输入不小于 1 的整数。
    /// </summary>
    public class InputerFieldValueForm : System.Windows.Forms.Form
    {
        private readonly TextBox txtValue = new TextBox { Location = new Point(80, 72) };

        public InputerFieldValueForm(string outCaption, string inCaption)
        {
            Text = "调货数量";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Label lblOut = new Label { Text = "调出方：" + outCaption, Location = new Point(12, 12), AutoSize = true };
            Label lblIn = new Label { Text = "调入方：" + inCaption, Location = new Point(12, 40), AutoSize = true };
            // The form grows with the longer label plus a 24-pixel margin and is never narrower
            // than 300. E.g. a 340-pixel label gives width 364, a text box 272 wide, and buttons
            // placed from that width.
            int width = Math.Max(300, Math.Max(lblOut.PreferredWidth, lblIn.PreferredWidth) + 24);
            ClientSize = new Size(width, 150);
            txtValue.Width = width - 92;
            // OK has no DialogResult of its own, so invalid input keeps the dialog open, and
            // btnOK_Click sets the result only after the value checks pass.
            Button btnOK = new Button { Text = "确定", Location = new Point(width - 176, 110), Width = 75 };
            Button btnCancel = new Button { Text = "取消", Location = new Point(width - 95, 110), Width = 75, DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { lblOut, lblIn, new Label { Text = "数量：", Location = new Point(12, 75), AutoSize = true }, txtValue, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ActiveControl = txtValue;
        }

        /// <summary>
        /// 输入的数量。
        /// </summary>
        public int Value { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int value;
            if (!int.TryParse(txtValue.Text.Trim(), out value) || value < 1)
            {
                BusinessCommon.ShowMessage("请输入大于 0 的整数！", "");
                txtValue.Focus();
                txtValue.SelectAll();
                return;
            }
            Value = value;
            DialogResult = DialogResult.OK;
        }
    }
}
