using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using Regent.Report.Define;
using Torvoza.Core;
using Torvoza.Eip;
using Torvoza.Eip.Controls;
using Xunit;

namespace Torvoza.Tests
{
    /// <summary>
    /// Runs the form as the program joins it, on a small database of its own: the user is logged in,
    /// the form is shown, its handlers are called, and its dialogs are answered as a user would.
    /// Grid rows: 0 = G1/R size S (stock W1 8), 1 = G1/R size M (stock S1 5); G2's supplier is unknown.
    /// </summary>
    public abstract class FormTest : DatabaseTest, IDisposable
    {
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private readonly HashSet<Form> answered = new HashSet<Form>();
        private System.Windows.Forms.Timer timer;
        private string unexpected;
        protected readonly List<string> Messages = new List<string>();
        protected AdjustGoodsFlatForm form;

        protected FormTest(string rows = "") : base(@"
            INSERT INTO Users (UserID, UserName) VALUES ('U1', 'Anna');
            INSERT INTO Customer (Customer_ID, Abbrev, Mathod, AccountCustomer_ID) VALUES ('S1', 'Shop1', '自营', ''), ('S2', 'Shop2', '加盟', 'S1');
            INSERT INTO Warehouse (Warehouse_No, Warehouse_Na) VALUES ('W1', 'Main');
            INSERT INTO Supply (Supply_No) VALUES ('P1');
            INSERT INTO SizeGroup VALUES ('A', 1, 'S'), ('A', 2, 'M');
            INSERT INTO Color VALUES ('R', '红');
            INSERT INTO Goods (Goods_No, Goods_Name, Supply_No, SizeGroup, Brand) VALUES ('G1', 'Coat', 'P1', 'A', 'BR'), ('G2', 'Hat', 'PX', 'A', '');
            INSERT INTO GoodsColor (Goods_No, ColorID) VALUES ('G1', 'R'), ('G2', 'R');
            INSERT INTO GoodsPicture VALUES ('G1', 'R', 'test-red.png');
            INSERT INTO Stock (Kind, Party_ID, Goods_No, ColorID, SizeIndex, Quantity) VALUES ('W', 'W1', 'G1', 'R', 1, 8), ('C', 'S1', 'G1', 'R', 2, 5);" + rows)
        {
            GlobalObject.UserID = "U1";
            ReportHelper.Operator = "U1";
        }

        protected GridControl Grid => form.Get<BandGridControl>("bandGridControl1").gridControl1;

        protected AdvBandedGridView View => form.Get<BandGridControl>("bandGridControl1").advBandedGridView1;

        protected DataTable BillList => (DataTable)form.Get<GridControl>("dgBillList").DataSource;

        /// <summary>
        /// Shows the form on this thread, with its message queue as the thread's synchronization
        /// context so that the form's background workers report back here.
        /// </summary>
        protected AdjustGoodsFlatForm Open()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            form = new AdjustGoodsFlatForm { Size = new Size(1600, 900) };
            form.Show();
            Application.DoEvents();
            if (timer == null)
            {
                timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => AnswerOpenDialog();
                timer.Start();
            }
            return form;
        }

        /// <summary>
        /// Chooses all shops, goods G1 to G3 and W1 as the program's selectors hold them, and queries.
        /// </summary>
        protected void Query()
        {
            form.Get<ButtonEditSelect>("customerTreeButtonEdit1").ResetDisplayText(Condition("__customer__$customer_id$", "Customer_ID", "S1", "S2"));
            form.Get<ButtonEditSelect>("bmsGoods").ResetDisplayText(Condition("__goods__$goods_no$", "Goods_No", "G1", "G2", "G3"));
            form.Get<ButtonEditSelect>("bmsWarehouse").ResetDisplayText(Condition("__warehouse__$warehouse_No$", "Warehouse_No", "W1"));
            form.Call("btnSerchDetail_Click", null, null);
            WaitIdle();
        }

        /// <summary>
        /// A click on a cell, as the grid raises it: the focus moves there, then RowCellClick.
        /// </summary>
        protected void Click(int row, string field)
        {
            View.FocusedRowHandle = row;
            View.FocusedColumn = View.Columns[field];
            Application.DoEvents();
            int index = Grid.Columns.Cast<DataGridViewColumn>().First(c => c.Tag == View.Columns[field]).Index;
            Rectangle cell = Grid.GetCellDisplayRectangle(index, row, false);
            MouseEventArgs mouse = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            form.Call("advBandedGridView1_RowCellClick", View, new DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs(mouse));
            WaitIdle();
        }

        /// <summary>
        /// Click on the out party's stock, Ctrl+click on the in party's, the quantity typed in, then the
        /// answers to what follows.
        /// </summary>
        protected void Move(int row, string outField, string inField, int quantity, params Action<Form>[] then)
        {
            Click(row, outField);
            Answer(f => { f.Find<TextBox>().First().Text = quantity.ToString(); f.Press("确定"); });
            Answer(then);
            using (HoldCtrl())
            {
                Click(row, inField);
            }
        }

        protected int Cell(int row, string field) => ConvertService.ConvertToInt(View.GetRowCellValue(row, field));

        /// <summary>
        /// Holds the left Ctrl key down on the X display (xdotool) until disposed.
        /// </summary>
        protected static IDisposable HoldCtrl()
        {
            Process xdotool = Process.Start(new ProcessStartInfo("xdotool", "keydown ctrl sleep 30 keyup ctrl") { UseShellExecute = false });
            WaitFor(() => AdjustGoodsFlatForm.GetKeyState(0xA2) < 0);
            return new Releaser(() =>
            {
                xdotool.Kill();
                Process.Start(new ProcessStartInfo("xdotool", "keyup ctrl") { UseShellExecute = false }).WaitForExit();
            });
        }

        /// <summary>
        /// Queues the answers to the next modal dialogs, in the order they open.
        /// </summary>
        protected void Answer(params Action<Form>[] steps)
        {
            foreach (Action<Form> step in steps) answers.Enqueue(step);
        }

        /// <summary>
        /// A message box answer: notes its text and presses the button.
        /// </summary>
        protected Action<Form> Reply(string button = "OK")
        {
            return f =>
            {
                Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                f.Press(button);
            };
        }

        /// <summary>
        /// A save-file dialog answer: the file name typed in, then Save.
        /// </summary>
        protected static Action<Form> SaveAs(string fileName)
        {
            return f =>
            {
                f.Find<ComboBox>().First(c => c.Text.EndsWith(".csv")).Text = fileName;
                f.Press("Save");
            };
        }

        protected string PictureFile()
        {
            string file = Path.Combine(Path.GetDirectoryName(Torvoza.Fgs.Agent.AgentDatabase.FileName), "test-red.png");
            using (Bitmap bitmap = new Bitmap(4, 4)) bitmap.Save(file, ImageFormat.Png);
            return file;
        }

        protected static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Lets queued messages and posted worker results run.
        /// </summary>
        protected static void WaitIdle()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public new void Dispose()
        {
            timer?.Dispose();
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList()) open.Dispose();
            Assert.Empty(answers);
            Assert.Null(unexpected);
            base.Dispose();
        }

        /// <summary>
        /// Answers a dialog that has opened; one that no answer waits for is closed and fails the test.
        /// </summary>
        private void AnswerOpenDialog()
        {
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
            if (dialog == null) return;
            answered.Add(dialog);
            if (answers.Count > 0)
            {
                answers.Dequeue()(dialog);
                return;
            }
            unexpected = dialog.Text + " " + dialog.GetType().Name;
            dialog.DialogResult = DialogResult.Cancel;
        }

        private class Releaser : IDisposable
        {
            private readonly Action release;

            public Releaser(Action release)
            {
                this.release = release;
            }

            public void Dispose() => release();
        }
    }

    internal static class FormExtensions
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(this AdjustGoodsFlatForm form, string field) => (T)typeof(AdjustGoodsFlatForm).GetField(field, Private).GetValue(form);

        public static object Call(this AdjustGoodsFlatForm form, string method, params object[] args)
        {
            try
            {
                return typeof(AdjustGoodsFlatForm).GetMethod(method, Private).Invoke(form, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static IEnumerable<T> Find<T>(this Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T) yield return (T)child;
                foreach (T inner in child.Find<T>()) yield return inner;
            }
        }

        public static void Press(this Control root, string text) => root.Find<Button>().First(b => b.Text == text).PerformClick();
    }
}
