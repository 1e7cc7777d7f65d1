/*
 * Covers drafts saved and loaded back, the final save with its bills, accounting, draft removal
 * and log, the frozen item columns remembered on close, and the exit question. A second class
 * checks the picture preview. A draft outlives the disposed form, so a test can reopen the form
 * and load the draft through the bteTemp picker.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Torvoza.Core;
using Xunit;

namespace Torvoza.Tests
{
    public class SaveAndCloseTests : FormTest
    {
        private const string Shop1 = "C+S1$StockQt", Shop2 = "C+S2$StockQt";

        [Fact]
        public void DraftKeepsHeaderConditionsFiltersAndMovesAndIsLoadedAgain()
        {
            Open();
            form.Get<TextEdit>("txtManual_ID").Text = "M1";
            form.Get<CheckEdit>("chkFilterZeroSotckSaleGoods").Checked = true;
            Query();
            // The manual ID, the zero-stock filter, the shops picked by the query and this move
            // are all things the reload below must bring back.
            Move(1, Shop1, Shop2, 2);
            Answer(Reply());
            form.Call("btnTempSave_Click", null, null);
            Assert.StartsWith("临时保存成功", Messages.Single());
            // Disposing before reopening shows that the draft comes from storage and not from the
            // old form.
            form.Dispose();

            Open();
            Answer(f => f.Press("确定"));
            // Pressing the picker's button opens the draft list, and the queued handler confirms
            // it.
            form.Get<ButtonEdit>("bteTemp").Find<Button>().First().PerformClick();

            Assert.Equal("M1", form.Get<TextEdit>("txtManual_ID").Text);
            Assert.Equal("S1,S2", form.Get<ButtonEdit>("customerTreeButtonEdit1").Text);
            Assert.True(form.Get<CheckEdit>("chkFilterZeroSotckSaleGoods").Checked);
            Assert.Equal(new[] { 3, 2 }, new[] { Cell(1, Shop1), Cell(1, Shop2) });
            // The bill list is rebuilt too, with the 2 moved in size column S2.
            Assert.Equal(2, BillList.Rows[0]["S2"]);
        }

        [Fact]
        public void SaveWritesBillsWithAccountingDeletesTheDraftLogsAndCloses()
        {
            Open();
            Answer(Reply());
            // With no moves the save is refused before anything is written.
            form.Call("btnSaveSorting_Click", null, null);
            Assert.Equal("请输入调货单明细!", Messages[0]);

            Query();
            Move(1, Shop1, Shop2, 2);
            Answer(Reply());
            form.Call("btnTempSave_Click", null, null);
            // The draft key is the text after the full-width colon in the temp-save message;
            // putting it in bteTemp ties the later save to this draft.
            form.Get<ButtonEdit>("bteTemp").Text = Messages[1].Split('：').Last();
            Answer(Reply());
            form.Call("btnSaveSorting_Click", null, null);

            Assert.Equal("保存成功", Messages[2]);
            Assert.Equal("ShopApplyOut|S1|S2|补货|[扁平调货自动生成]", Scalar("SELECT BillType || '|' || OutItem || '|' || InItem || '|' || Type || '|' || Remark FROM AdjustBill"));
            // Row 1 is size M, so the 2 moved are stored as SizeIndex 2 of colour R.
            Assert.Equal("G1 R 2 2", Scalar("SELECT Goods_No || ' ' || ColorID || ' ' || SizeIndex || ' ' || Quantity FROM AdjustBillDetail"));
            // The franchise S2 is billed at S1: its receivable rises, S1's own falls.
            Assert.Equal("S1 1,S1 2", Scalar("SELECT group_concat(RegistrationID || ' ' || AccountingType) FROM (SELECT * FROM AdjustBillAccounting ORDER BY AccountingType)"));
            // The draft linked through bteTemp is deleted once the bills are saved, which leaves
            // SmartSorting empty.
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM SmartSorting"));
            // Both the temporary save and the final save are logged, in that order.
            Assert.Equal("临时保存,保存", Scalar("SELECT group_concat(Action) FROM OperateLog"));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void FreezePinsTheItemColumnsAndIsRememberedOnClose()
        {
            // The value starts as False, so a True read after closing can only have come from the
            // close.
            LocalDataOper.WriteDataXml("AdjustGoodsFlatForm", "chkFixLeftColumn", "False");
            Open();
            Query();
            CheckEdit freeze = form.Get<CheckEdit>("chkFixLeftColumn");
            freeze.Checked = true;
            // Only the item band is pinned left; party bands such as Shop1's stay scrollable.
            Assert.Equal(FixedStyle.Left, View.Columns["Goods_No"].OwnerBand.Fixed);
            Assert.Equal(FixedStyle.None, View.Columns[Shop1].OwnerBand.Fixed);
            freeze.Checked = false;
            Assert.Equal(FixedStyle.None, View.Columns["Goods_No"].OwnerBand.Fixed);
            freeze.Checked = true;

            // The grid has rows, so closing asks first; the queued Yes lets the form close and
            // store the checkbox.
            Answer(Reply("Yes"));
            form.Close();
            Assert.Equal("True", LocalDataOper.ReadDataXml("AdjustGoodsFlatForm", "chkFixLeftColumn"));
        }

        [Fact]
        public void ClosingAsksWhileTheGridHasRows()
        {
            Open();
            // An empty grid closes without a question.
            form.Close();
            Assert.True(form.IsDisposed);

            Open();
            Query();
            // No cancels the close and the form stays visible; the same question is asked again on
            // the next attempt.
            Answer(Reply("No"));
            form.Close();
            Assert.True(form.Visible);
            Answer(Reply("Yes"));
            form.Close();
            Assert.True(form.IsDisposed);
            Assert.Equal(new[] { "配货未完成，请确认是否退出？", "配货未完成，请确认是否退出？" }, Messages);
        }
    }

    public class PictureTests : FormTest
    {
        /// <summary>
        /// G3 is seeded so that the query yields a third row, which is used to move the preview
        /// away from G1.
        /// </summary>
        public PictureTests() : base(@"
            INSERT INTO Goods (Goods_No, Goods_Name, Supply_No, SizeGroup) VALUES ('G3', 'Cap', 'P1', 'A');
            INSERT INTO GoodsColor (Goods_No, ColorID) VALUES ('G3', 'R');")
        {
        }

        [Fact]
        public void PreviewOpensOnDoubleClickOrCtrl3AndFollowsTheFocusedRow()
        {
            PictureFile();
            Open();
            Query();
            form.Call("pictureEdit1_DoubleClick", null, null);
            // The preview is the only other visible form.
            Form preview = Application.OpenForms.Cast<Form>().Single(f => f != form && f.Visible);
            PictureBox picture = preview.Find<PictureBox>().Single();
            Assert.NotNull(picture.Image);

            View.FocusedRowHandle = 2;
            Assert.Contains("G3", preview.Text);
            // The preview follows the focus: it is retitled for G3 and its image is emptied.
            Assert.Null(picture.Image);

            preview.Hide();
            // Ctrl+3 pressed in the grid: the key message goes up to the form before the grid handles it.
            using (HoldCtrl())
            {
                // ModifierKeys reads the real keyboard state, so the test waits until the held
                // Ctrl is seen.
                WaitFor(() => Control.ModifierKeys == Keys.Control);
                // 0x100 is WM_KEYDOWN; ProcessKeyPreview is protected, so it is invoked on the
                // grid through reflection.
                object[] key = { Message.Create(Grid.Handle, 0x100, (IntPtr)Keys.D3, IntPtr.Zero) };
                typeof(Control).GetMethod("ProcessKeyPreview", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Grid, key);
            }
            Assert.True(preview.Visible);
        }
    }
}
