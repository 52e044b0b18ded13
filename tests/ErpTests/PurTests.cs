/*
 * Drives the purchasing windows end to end against the database the shared ErpFixture provides,
 * filling text boxes, grid cells and dialogs and pressing buttons the way a user would. Private
 * fields and handlers are reached by reflection through F, Call and Click, and modal dialogs are
 * answered through DialogDriver handlers that must be registered before the click that opens them.
 * Each test builds a fresh MainFrame with NewFrame's supplier, product, warehouse and empty stock
 * row, then checks the tables with Value and the window fields. Some tests open windows through
 * PurPlugin and then read or replace the window it keeps in a field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ERP.Plugins;
using ErpKernel;
using InvPlugins;
using PurPlugins;
using Xunit;

namespace ErpTests
{
    /// <summary>
    /// Purchasing: receipts (PURI09), returns (PURI11), quotations (PURI14), templates (PURI16) and
    /// the plan (PURI09G). PURI09 is opened as PurPlugin opens it once its licence check has passed
    /// (new PURI09, LoadData, shown): the check itself fails closed here.
    /// </summary>
    [Collection("erp")]
    public class PurTests
    {
        /// <summary>
        /// Shared by every test in the "erp" collection; xUnit runs the tests of one collection one
        /// after another, so they never touch this fixture at the same time.
        /// </summary>
        private readonly ErpFixture fixture;
        /// <summary>
        /// Instance members only, public or not; static fields and methods are not found with these
        /// flags.
        /// </summary>
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// "__Internal" binds against the running process, so this resolves only when the tests run
        /// under Mono.
        /// </summary>
        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>
        /// A static constructor runs once, before the first instance of the class is built, so the
        /// main arguments are set before any test opens a window or prints.
        /// </summary>
        static PurTests()
        {
            // Printing reads Report\ beside the started exe: start "from" bin/ErpKernel.exe.
            mono_runtime_set_main_args(1, new string[] { Path.Combine(ErpFixture.RepoRoot, "bin", "ErpKernel.exe") });
        }

        /// <summary>
        /// xUnit builds a new instance for each test but passes the same collection fixture every
        /// time.
        /// </summary>
        public PurTests(ErpFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// GetField with instance flags only sees fields declared on the runtime type, not private
        /// fields of its base types. A missing name makes GetValue run on null and throw
        /// NullReferenceException, and a wrong T throws InvalidCastException.
        /// </summary>
        private static T F<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        private static object Call(object o, string method, params object[] args)
        {
            // Walks up the base types, because GetMethod with these flags does not return private
            // methods that a base class declares.
            Type t = o.GetType();
            while (t.GetMethod(method, All) == null) t = t.BaseType;
            // If no type in the chain declares the method, t becomes null past object and this
            // throws NullReferenceException. An overloaded name makes GetMethod throw
            // AmbiguousMatchException, and an exception from the handler reaches the test wrapped
            // in TargetInvocationException.
            return t.GetMethod(method, All).Invoke(o, args);
        }

        private static void Click(object o, string handler)
        {
            // Fits handlers shaped (object sender, EventArgs e); the sender is null, so a handler
            // that reads it would fail.
            Call(o, handler, null, EventArgs.Empty);
        }

        private static void Sql(MainFrame frame, params string[] sqls)
        {
            // Stops at the first statement that affects no rows, so later statements in the same
            // call are not run. The failure message joins the statement with the database's last
            // error.
            foreach (string sql in sqls)
                Assert.True(frame.m_context.m_IDataBase.ExecuteNonquery(sql) > 0, sql + frame.m_context.m_IDataBase.GetLastError());
        }

        private static string Value(MainFrame frame, string sql)
        {
            DataSet ds = frame.m_context.m_IDataBase.GetDataSet(sql);
            Assert.True(ds != null, sql + frame.m_context.m_IDataBase.GetLastError());
            // Returns null when there is no row, and otherwise the first column of the first row
            // as text. For example, a count of 48 comes back as "48", so assertions compare
            // strings.
            return ds.Tables[0].Rows.Count == 0 ? null : ds.Tables[0].Rows[0][0].ToString();
        }

        private static T Cached<T>(MainFrame frame, string field) where T : class
        {
            // Returns the named field of the first plugin called "PurPlugin", or null when that
            // plugin is not loaded.
            foreach (IPlugin plugin in frame.m_plugins)
                if (plugin.Name == "PurPlugin")
                    return F<T>(plugin, field);
            return null;
        }

        // Makes receipt the window PurPlugin keeps, as after its licence check passed.
        private static void Checked(MainFrame frame, PURI09 receipt)
        {
            // Sets the field on every plugin named "PurPlugin", so a later PURI09_QUERY or PURI09Q
            // request works with this window.
            foreach (IPlugin plugin in frame.m_plugins)
                if (plugin.Name == "PurPlugin")
                    plugin.GetType().GetField("frmPuri09", All).SetValue(plugin, receipt);
        }

        // A supplier, a product sold by the box of 12 (箱) or singly (个) at 24 a box, a warehouse
        // and its empty stock row in the small unit.
        private static MainFrame NewFrame(ErpFixture fixture)
        {
            // Rows are inserted in order, and each must affect at least one row or the test fails
            // here. The stock row starts at 0 in the small unit, so the stock values later tests
            // expect come only from receipts and returns.
            MainFrame frame = fixture.NewMainFrame();
            Sql(frame, "insert into PURI01(MA001,MA002,MA003) values('S01','华南','华南五金厂')",
                "insert into INVI15(MB001,MB002,MB003,MB005,MB006,MB007,MB008,MB013,MB016,MB018) values('A01','螺丝','M3','箱',1,'个',12,30,24,'主仓')",
                "insert into INVI12(MR001,MR003) values('主仓',1)",
                "insert into INVI99(MC001,MC002,MC003,MC004,MC005) values('A01','主仓',0,0,'个')");
            return frame;
        }

        private static string Stock(MainFrame frame)
        {
            // Reads the first stock row for A01 whatever its warehouse; NewFrame creates only one.
            return Value(frame, "select MC003 from INVI99 where MC001='A01'");
        }

        /// <summary>Sets a line's quantity as the quantity editor does.</summary>
        private static void SetQty(Form form, int row, string qty, string callback)
        {
            // The value goes into column 4 before the callback runs, so the handler already sees
            // the new quantity in the cell.
            DataGridView grid = F<DataGridView>(form, "dataGridViewEx2");
            grid[4, row].Value = qty;
            // The callback gets the row, the text and EventArgs.Empty in that order.
            Call(form, callback, row, qty, EventArgs.Empty);
        }

        /// <summary>
        /// Opens PURI09, adds receipt no with the supplier picked from SPL01 and qty boxes of A01
        /// typed into a new line, saves it and leaves the edit, as a user does.
        /// </summary>
        private static PURI09 NewReceipt(MainFrame frame, string no, string qty, string memo = "")
        {
            // Built directly rather than through PurPlugin, so the licence check is not run.
            PURI09 form = new PURI09(frame.m_context);
            form.Show();
            form.LoadData("");
            Click(form, "btnAdd_Click");
            F<TextBox>(form, "textBox0").Text = no;
            // Registered before button1_Click opens the supplier picker; the handler confirms the
            // picker's default choice.
            DialogDriver.On<frmSelectSupplier>(f => Click(f, "vistaButton2_Click"));
            Click(form, "button1_Click");
            DataGridView grid = F<DataGridView>(form, "dataGridViewEx2");
            int row = grid.Rows.Add();
            // Fills the line from product A01 as the product editor's text change would.
            form.DataGridViewEditButton_TextChanged(row, "A01", EventArgs.Empty);
            SetQty(form, row, qty, "DataGridViewNumEdit4_TextChanged");
            F<TextBox>(form, "textBox3").Text = memo;
            // Save is answered Yes. An empty list means no message was shown, so the save went
            // through without a warning.
            Assert.Empty(DialogDriver.Answer(DialogResult.Yes, () => Click(form, "btnOK_Click")));
            // Leaves edit mode so that buttons such as verify can be used.
            Click(form, "btnCancel_Click");
            return form;
        }

        /// <summary>Puts cell (col, row) in edit as a click does (EditOnEnter) and returns its editor.</summary>
        internal static Control Edit(DataGridView grid, int col, int row)
        {
            grid.CurrentCell = grid[col, row];
            // BeginEdit(true) selects the editor's text, so text set afterwards replaces the old
            // cell value.
            if (!grid.IsCurrentCellInEditMode) grid.BeginEdit(true);
            // Returns null if editing could not start, so callers would then fail on a null
            // control.
            return grid.EditingControl;
        }

        /// <summary>Picks the line's product again with its "..." button, as a user does.</summary>
        internal static void PickAgain(DataGridView grid, int row)
        {
            // The handler is set up first, because OnButtonClick opens the product picker modally.
            DialogDriver.On<frmSelectProduct>(f =>
            {
                // The picker's first row is chosen, so the line gets the product listed first
                // again.
                F<DataGridView>(f, "dataGridViewEx1").Rows[0].Selected = true;
                Click(f, "vistaButton1_Click");
            });
            Call(Edit(grid, 0, row), "OnButtonClick", EventArgs.Empty);
        }

        // Job: a receipt with two lines typed into the new line and two picked with "..." (Tab from
        // the picked code to its quantity), saved and verified; the totals follow each quantity typed.
        [Fact]
        public void ReceiptLinesTypedAndPickedInTheNewLineAreSavedAndVerified()
        {
            MainFrame frame = NewFrame(fixture);
            Sql(frame, "insert into INVI15(MB001,MB002,MB005,MB006,MB016,MB018) values('A02','螺母','个',0,2,'主仓')");
            PURI09 form = new PURI09(frame.m_context);
            form.Show();
            form.LoadData("");
            Click(form, "btnAdd_Click");
            F<TextBox>(form, "textBox0").Text = "JH010";
            F<TextBox>(form, "textBox1").Text = "S01";
            DataGridView grid = F<DataGridView>(form, "dataGridViewEx2");
            foreach (string code in new[] { "A01", "A02" })
            {
                // The new row index moves down each time the previous new row gets a code, so
                // every product goes into the row that is new at that moment.
                int row = grid.NewRowIndex;
                Edit(grid, 0, row).Text = code;
                Edit(grid, 4, row).Text = "2";
            }
            // 4 is the sum of the two quantities of 2 typed in the loop.
            Assert.Equal("4", F<TextBox>(form, "textBox6").Text);
            DialogDriver.On<frmSelectProduct>(f =>
            {
                DataGridView list = F<DataGridView>(f, "dataGridViewEx1");
                list.Rows[0].Selected = true;
                // Selecting two rows adds two lines, rows 2 and 3, from one pick.
                list.Rows[1].Selected = true;
                Click(f, "vistaButton1_Click");
            });
            Call(Edit(grid, 0, grid.NewRowIndex), "OnButtonClick", EventArgs.Empty);
            // Tab moves from the picked code to the quantity in column 4 of row 2, where "1" is
            // typed.
            DialogDriver.Tab(grid, 4);
            grid.EditingControl.Text = "1";
            Edit(grid, 4, 3).Text = "1";
            // 6 is 2 + 2 + 1 + 1 after both picked lines get a quantity of 1.
            Assert.Equal("6", F<TextBox>(form, "textBox6").Text);
            PickAgain(grid, 0);
            // Picking the product again on row 0 leaves its quantity at 2.
            Assert.Equal("2", grid[4, 0].Value);
            Assert.Equal(new List<string>(), DialogDriver.Answer(DialogResult.Yes, () => Click(form, "btnOK_Click")));
            // Lines are ordered by TH002, so the saved order follows the grid: the two typed
            // lines, then the two picked ones.
            Assert.Equal("A01,A02,A01,A02", Value(frame, "select group_concat(TH003) from (select TH003 from PURI10 where TH001='JH010' order by TH002)"));
            Click(form, "btnCancel_Click");
            // Leaves edit mode before verifying; the verify question is answered No.
            DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerify_Click"));
            Assert.Equal("Y", Value(frame, "select TG008 from PURI09 where TG001='JH010'"));
        }

        // Job: an order of two lines typed into the new line (code, Tab to the quantity), whose
        // untouched quantity cell is entered and left (moved away, Enter pressed, clicked away):
        // saved with both lines only, at the prices typed with their decimals.
        [Fact]
        public void OrderLinesTypedPastTheUntouchedNewLineAreSavedWithoutAnEmptyLine()
        {
            MainFrame frame = NewFrame(fixture);
            Sql(frame, "insert into INVI15(MB001,MB002,MB005,MB006,MB016,MB018) values('A02','螺母','个',0,2,'主仓')");
            // Opens the order window through the plugin and reads back the window the plugin
            // keeps.
            frame.ExecutePlugin("PurPlugin", "PURI07");
            PURI07 form = Cached<PURI07>(frame, "frmPuri07");
            Click(form, "btnAdd_Click");
            F<TextBox>(form, "textBox0").Text = "CG9";
            F<TextBox>(form, "textBox1").Text = "S01";
            DataGridView grid = F<DataGridView>(form, "dataGridViewEx2");
            foreach (string code in new[] { "A01", "A02" })
            {
                Edit(grid, 0, grid.NewRowIndex).Text = code;
                // Tab moves from the code to column 3, the quantity in this window.
                DialogDriver.Tab(grid, 3);
                grid.EditingControl.Text = "2";
                // The price goes into column 4 of the line just filled, one row above the new row.
                DialogDriver.Type((TextBox)Edit(grid, 4, grid.NewRowIndex - 1), "27.5");
            }
            // The new row's quantity is entered and left without typing in three ways: by moving
            // to row 0, by pressing Enter, and by a mouse press inside cell (3, 0).
            Edit(grid, 3, grid.NewRowIndex);
            Edit(grid, 3, 0);
            Edit(grid, 3, grid.NewRowIndex);
            Call(grid, "ProcessDataGridViewKey", new KeyEventArgs(Keys.Enter));
            Edit(grid, 3, grid.NewRowIndex);
            // The cell's on-screen rectangle gives the point for the mouse press, 5 pixels inside
            // its top-left corner.
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(3, 0, false);
            Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));
            // OK answers the save dialog here, where the receipt window is answered Yes.
            Assert.Empty(DialogDriver.Answer(DialogResult.OK, () => Click(form, "btnOK_Click")));
            // Each line shows code, quantity, price and amount: 2 × 27.5 gives 55.0, and no third
            // line from the untouched new row is saved.
            Assert.Equal("A01 2 27.5 55.0,A02 2 27.5 55.0", Value(frame, "select group_concat(TD003||' '||cast(TD005 as int)||' '||TD007||' '||TD008) from (select TD003,TD005,TD007,TD008 from PURI08 where TD001='CG9' order by TD002)"));
        }

        [Fact]
        public void ReceiptIsSavedAndItsVerifyRaisesTheStockItsCancelLowersIt()
        {
            MainFrame frame = NewFrame(fixture);
            PURI09 form = NewReceipt(frame, "JH001", "2");
            Assert.Equal("S01", Value(frame, "select TG002 from PURI09 where TG001='JH001'"));
            // The line amount 48 is 2 boxes at 24 a box.
            Assert.Equal("48", Value(frame, "select TH008 from PURI10 where TH001='JH001' AND TH003='A01' AND TH004='箱' AND TH010='主仓'"));
            Assert.Equal("JH001", F<TextBox>(form, "textBox0").Text);

            Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerify_Click")));
            Assert.Equal("Y", Value(frame, "select TG008 from PURI09 where TG001='JH001'"));
            // Verifying books 2 boxes of 12 into the stock row as 24 single units.
            Assert.Equal("24", Stock(frame));
            Assert.Equal("24", Value(frame, "select MB017 from INVI15 where MB001='A01'"));

            Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerifyCancel_Click")));
            Assert.Equal("N", Value(frame, "select TG008 from PURI09 where TG001='JH001'"));
            // Cancelling the verify takes the 24 units back out, to the starting 0.
            Assert.Equal("0", Stock(frame));
        }

        // Job: a receipt whose product name and memo hold a quote is saved, verified and read back.
        [Fact]
        public void ReceiptWithQuotesIsSavedVerifiedAndReadBack()
        {
            MainFrame frame = NewFrame(fixture);
            // The doubled quote in the SQL literal stores the name with a single quote, O'Neil.
            Sql(frame, "update INVI15 set MB002='O''Neil 螺丝' where MB001='A01'");
            PURI09 form = NewReceipt(frame, "JH009", "1", "老王's 备注");
            Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerify_Click")));
            Assert.Equal("老王's 备注", Value(frame, "select TG007 from PURI09 where TG001='JH009' AND TG008='Y'"));
            // One box adds 12 single units.
            Assert.Equal("12", Stock(frame));

            // Reloads the saved receipt, so both quoted texts are read back from the tables.
            form.LoadData("JH009");
            Assert.Equal("老王's 备注", F<TextBox>(form, "textBox3").Text);
            Assert.Equal("O'Neil 螺丝", F<DataGridView>(form, "dataGridViewEx2")[1, 0].Value);
        }

        [Fact]
        public void VerifiedReceiptIsVoidedWithItsStockTakenBack()
        {
            MainFrame frame = NewFrame(fixture);
            PURI09 form = NewReceipt(frame, "JH002", "1");
            DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerify_Click"));
            // The void is confirmed with Yes and exactly one message is shown.
            Assert.Single(DialogDriver.Answer(DialogResult.Yes, () => Click(form, "btnFreeze_Click")));
            Assert.Equal("V", Value(frame, "select TG008 from PURI09 where TG001='JH002'"));
            Assert.Equal("Y", Value(frame, "select TG015 from PURI09 where TG001='JH002'"));
            // The 12 units booked by the verify are removed when the receipt is voided.
            Assert.Equal("0", Stock(frame));
        }

        [Fact]
        public void PaidReceiptIsBookedAndItsVerifyCancelIsRefused()
        {
            MainFrame frame = NewFrame(fixture);
            PURI09 form = NewReceipt(frame, "JH003", "1");
            DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerify_Click"));
            // The payment dialog is confirmed with its default amount, which the checks below show
            // to be the full 24.
            DialogDriver.On<frmPayment02>(f => Click(f, "vistaButton1_Click"));
            Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnPayment_Click")));
            Assert.Equal("Y", Value(frame, "select TG012 from PURI09 where TG001='JH003'"));
            Assert.Equal("24", Value(frame, "select TG017 from PURI09 where TG001='JH003'"));
            // A payment of 24, the receipt total for one box, is expected in ACTI100 for this
            // receipt and supplier.
            Assert.Equal("24", Value(frame, "select MI009 from ACTI100 where MI004='100' AND MI007='JH003' AND MI022='S01'"));
            Assert.Equal("系统管理员", Value(frame, "select MI010 from ACTI100 where MI007='JH003'"));
            Assert.Equal("Y", Value(frame, "select TH018 from PURI10 where TH001='JH003'"));

            List<string> msgs = DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerifyCancel_Click"));
            // Exactly one message is shown, and it refuses because a payment exists; the status
            // and stock below stay unchanged.
            Assert.Contains("已经存在付款", Assert.Single(msgs));
            Assert.Equal("Y", Value(frame, "select TG008 from PURI09 where TG001='JH003'"));
            Assert.Equal("12", Stock(frame));
        }

        // Job: 付款 of 0.75 typed on a verified receipt of 24: booked with the cents, the receipt stays unpaid.
        [Fact]
        public void PaymentWithCentsIsBookedInPart()
        {
            MainFrame frame = NewFrame(fixture);
            PURI09 form = NewReceipt(frame, "JH005", "1");
            DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerify_Click"));
            DialogDriver.On<frmPayment02>(f =>
            {
                TextBox box = F<TextBox>(f, "numTextBox1");
                // The box is emptied first so that the typed text replaces its default amount.
                box.Text = "";
                DialogDriver.Type(box, "0.75");
                Click(f, "vistaButton1_Click");
            });
            Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnPayment_Click")));
            // 0.75 of a 24 receipt leaves TG012 at N.
            Assert.Equal("0.75|N", Value(frame, "select TG017 || '|' || TG012 from PURI09 where TG001='JH005'"));
            Assert.Equal("0.75", Value(frame, "select MI009 from ACTI100 where MI007='JH005'"));
        }

        [Fact]
        public void VerifyIsRefusedWithoutTheVerifyRight()
        {
            MainFrame frame = NewFrame(fixture);
            // The receipt is saved as the administrator before the user is switched, and its
            // window is closed.
            NewReceipt(frame, "JH004", "1").Close();
            Sql(frame, "insert into ADMI03(MD001,MD002,MD003) values('u1','张三','1')",
                "insert into ADMI02(MF001,MF002,MF003,MF005) values('u1','PURI09',0,1)",
                "insert into ADMI02(MF001,MF002,MF003,MF004,MF005) values('u1','PURI09',1,'VERIFY',0)");
            // Both the frame and the context get the new user, so this window's rights are checked
            // for u1.
            frame.m_strErpUserID = frame.m_context.ErpUserID = "u1";
            PURI09 form = new PURI09(frame.m_context);
            form.Show();
            form.LoadData("");
            // LoadData("") shows JH004, the only receipt saved.
            Assert.Equal("JH004", F<TextBox>(form, "textBox0").Text);
            Assert.Equal("您没有审核的权限!", Assert.Single(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerify_Click"))));
            Assert.Equal("N", Value(frame, "select TG008 from PURI09 where TG001='JH004'"));
        }

        [Fact]
        public void LicenceCheckFailsClosed()
        {
            MainFrame frame = fixture.NewMainFrame();
            // CheckDllMD5(false) returns false in this environment.
            Assert.False(new PURI09(frame.m_context).CheckDllMD5(false));
        }

        [Fact]
        public void ReceiptIsExportedPrintedAndQueriedByNumber()
        {
            MainFrame frame = NewFrame(fixture);
            PURI09 form = NewReceipt(frame, "JH005", "3");
            // File.Delete does not throw when the file is missing, so a leftover export from an
            // earlier run is removed first.
            File.Delete("c:\\123.xls");
            DialogDriver.Answer(DialogResult.No, () => Click(form, "mbtnToExcel2003_Click"));
            string xls = File.ReadAllText("c:\\123.xls");
            Assert.Contains("JH005", xls);
            // The export is spreadsheet XML; the cell after the 合计金额 label must hold 72.00, which
            // is 3 boxes at 24.
            Assert.Matches("合计金额</Data>\\s*</Cell>\\s*<Cell>\\s*<Data ss:Type=\"String\">72.00<", xls);

            // The window is hidden and handed to the plugin, so PURI09_QUERY shows this same
            // window.
            form.Hide();
            Checked(frame, form);
            string shown = null;
            // Records the receipt number shown, followed by the row count of dataGridViewEx1, and
            // closes the window; "JH0051" means JH005 and one row.
            DialogDriver.On<PURI09>(f => { shown = F<TextBox>(f, "textBox0").Text + F<DataGridView>(f, "dataGridViewEx1").RowCount; f.Close(); });
            frame.ExecutePlugin("PurPlugin", "PURI09_QUERY", 1, "JH005");
            Assert.Equal("JH0051", shown);

            // The printout is written under the Printer folder beside the started program.
            string printed = Path.Combine(Application.StartupPath, "Printer", "puri09_A4.txt");
            File.Delete(printed);
            Click(form, "btnPrint_Click");
            Assert.Contains(File.ReadAllLines(printed), l => l.StartsWith("JH005"));
        }

        // Closing the receipt opened from 采购入库查询 leaves the query usable, twice.
        [Fact]
        public void ReceiptClosedTwiceFromTheQueryLeavesTheQueryEnabled()
        {
            MainFrame frame = NewFrame(fixture);
            PURI09 form = NewReceipt(frame, "JH009", "1");
            // Closed before it is handed to the plugin, so the query has to work with a window
            // that was already closed.
            form.Close();
            Checked(frame, form);
            frame.ExecutePlugin("PurPlugin", "PURI09Q");
            PURI09Q query = Cached<PURI09Q>(frame, "frmPuri09Q");
            for (int i = 0; i < 2; i++)
            {
                // Each double click on row 0 opens the receipt, and this handler closes it again;
                // it is registered anew each time round the loop.
                DialogDriver.On<PURI09>(f => f.Close());
                Call(query, "dataGridViewEx1_CellDoubleClick", null, new DataGridViewCellEventArgs(0, 0));
            }
            Assert.True(query.Enabled);
            // The window kept by the plugin still shows the receipt opened from the query.
            Assert.Equal("JH009", F<TextBox>(form, "textBox0").Text);
        }

        // The receipt window made first by PURI09_QUERY runs the licence check, which fails here,
        // tells to reinstall and ends the program: the test stops it at the message.
        [Fact]
        public void ReceiptQueryRunsTheLicenceCheck()
        {
            MainFrame frame = fixture.NewMainFrame();
            // Whatever the plugin asks the host to run throws instead, with the text it passes as
            // its message, so the test gets that text as an exception.
            frame.m_context.evExcutePluginEx = (p, f, w, t1, t2, t3, t4, t5, t6, t7, t8) => { throw new OperationCanceledException(t1); };
            // Assert.Throws needs exactly OperationCanceledException, and the message must hold
            // 请重新安装.
            Assert.Contains("请重新安装", Assert.Throws<OperationCanceledException>(() => frame.ExecutePlugin("PurPlugin", "PURI09_QUERY", 1, "JH001")).Message);
        }

        [Fact]
        public void ReceiptFromAnOrderDeliversTheOrderLines()
        {
            MainFrame frame = NewFrame(fixture);
            // The order row and its line of 2 boxes at 20 are inserted directly, with the line
            // marked N.
            Sql(frame, "insert into PURI07(TC001,TC002,TC004,TC008) values('CG1','S01','2024-01-01','Y')",
                "insert into PURI08(TD001,TD002,TD003,TD004,TD005,TD006,TD007,TD010,TD011) values('CG1',1,'A01','箱',2,0,20,'主仓','N')");
            PURI09 form = new PURI09(frame.m_context);
            form.Show();
            form.LoadData("");
            // The order picker is answered with its default choice, which fills the receipt from
            // CG1.
            DialogDriver.On<frmSelectVerifyPur>(f => Click(f, "vistaButton2_Click"));
            Click(form, "btnAddFromPur_Click");
            F<TextBox>(form, "textBox0").Text = "JH008";
            Assert.Empty(DialogDriver.Answer(DialogResult.Yes, () => Click(form, "btnOK_Click")));
            Click(form, "btnCancel_Click");
            Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerify_Click")));
            // Verifying the receipt records 24 single units, 2 boxes of 12, as delivered on the
            // order line, and the line turns to Y.
            Assert.Equal("24", Value(frame, "select TD006 from PURI08 where TD001='CG1'"));
            Assert.Equal("Y", Value(frame, "select TD011 from PURI08 where TD001='CG1'"));
            // The receipt line keeps its order number and line, with the amount 40 from 2 boxes at
            // 20.
            Assert.Equal("40", Value(frame, "select TH008 from PURI10 where TH001='JH008' AND TH012='CG1' AND TH013=1"));
        }

        [Fact]
        public void TemplateFillsANewReceipt()
        {
            MainFrame frame = NewFrame(fixture);
            Sql(frame, "insert into PURI16(TL001,TL002,TL006,TL007,TL008) values('MB1','S01','系统管理员','月初','N')",
                "insert into PURI17(TM001,TM002,TM003,TM004,TM005,TM007,TM008,TM010) values('MB1',1,'A01','个',30,2,60,'主仓')");
            PURI09 form = new PURI09(frame.m_context);
            form.Show();
            form.LoadData("");
            // The template picker is confirmed, so it fills the receipt with template MB1.
            DialogDriver.On<PURI16>(f => Click(f, "vistaButton1_Click"));
            Click(form, "btnAddFromTempl_Click");
            F<TextBox>(form, "textBox0").Text = "JH006";
            Assert.Empty(DialogDriver.Answer(DialogResult.Yes, () => Click(form, "btnOK_Click")));
            Assert.Equal("系统管理员", Value(frame, "select TG006 from PURI09 where TG001='JH006' AND TG002='S01'"));
            // The line keeps the template's unit and columns, amount 60 included.
            Assert.Equal("60", Value(frame, "select TH008 from PURI10 where TH001='JH006' AND TH004='个' AND TH005=30"));
        }

        // Job: a template of two lines made in 进货单模版 (PURI16, from the menu) is offered by
        // 从进货单模版生成 and fills a receipt, whose verify books both lines into stock.
        [Fact]
        public void TemplateMadeInPuri16FillsAVerifiedReceipt()
        {
            MainFrame frame = NewFrame(fixture);
            // B02 is sold in packs with a conversion of 1, so its stock rises by the quantity
            // itself.
            Sql(frame, "insert into INVI15(MB001,MB002,MB005,MB006,MB008,MB013,MB016,MB018) values('B02','螺母','包',0,1,8,5,'主仓')");
            // The template is built inside the PURI16 window that the plugin opens below; the
            // handler runs while that window is shown and closes it at the end.
            DialogDriver.On<PURI16>(f =>
            {
                Click(f, "btnAdd_Click");
                F<TextBox>(f, "textBox0").Text = "MB2";
                DialogDriver.On<frmSelectSupplier>(d => Click(d, "vistaButton2_Click"));
                Click(f, "button1_Click");
                DataGridView grid = F<DataGridView>(f, "dataGridViewEx2");
                foreach (string strID in new string[] { "A01", "B02" })
                {
                    int row = grid.Rows.Add();
                    f.DataGridViewEditButton_TextChanged(row, strID, EventArgs.Empty);
                    SetQty(f, row, "2", "DataGridViewNumEdit4_TextChanged");
                }
                // Picking A01 again on row 0 leaves its line as it was.
                PickAgain(grid, 0);
                // The price of the B02 line is typed into column 6.
                DialogDriver.Type((TextBox)Edit(grid, 6, 1), "14.5");
                Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(f, "btnOK_Click")));
                Assert.Equal("14.5", Value(frame, "select TM007 from PURI17 where TM001='MB2' AND TM003='B02'"));
                f.Close();
            });
            // Opening PURI16 from the menu shows the window that the handler above fills.
            frame.ExecutePlugin("PurPlugin", "PURI16");

            PURI09 form = new PURI09(frame.m_context);
            form.Show();
            form.LoadData("");
            DialogDriver.On<PURI16>(f => Click(f, "vistaButton1_Click"));
            Click(form, "btnAddFromTempl_Click");
            F<TextBox>(form, "textBox0").Text = "JH009";
            Assert.Empty(DialogDriver.Answer(DialogResult.Yes, () => Click(form, "btnOK_Click")));
            Click(form, "btnCancel_Click");
            Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerify_Click")));
            Assert.Equal("Y", Value(frame, "select TG008 from PURI09 where TG001='JH009' AND TG002='S01'"));
            // Verifying books 2 boxes of A01 as 24 units and 2 packs of B02 as 2.
            Assert.Equal("24", Stock(frame));
            Assert.Equal("2", Value(frame, "select MC003 from INVI99 where MC001='B02'"));
        }

        [Fact]
        public void ReturnFromAReceiptTakesStockOutAndIsBoundedByTheReceipt()
        {
            MainFrame frame = NewFrame(fixture);
            // Receipt JH007 of 2 boxes is verified, so stock stands at 24 before the return.
            DialogDriver.Answer(DialogResult.No, () => Click(NewReceipt(frame, "JH007", "2"), "btnVerify_Click"));
            frame.ExecutePlugin("PurPlugin", "PURI11");
            PURI11 form = Cached<PURI11>(frame, "frmPuri11");
            // 设为非赠品 on the new line of a new return.
            Click(form, "btnAdd_Click");
            DataGridView grid = F<DataGridView>(form, "dataGridViewEx2");
            grid.CurrentCell = grid[2, grid.NewRowIndex];
            Click(form, "btnIsNotGiftGoods_Click");
            Click(form, "btnCancel_Click");
            // The picker of verified receipts is confirmed, so the return is filled from JH007.
            DialogDriver.On<frmSelectVerifyPurIn>(f => Click(f, "vistaButton2_Click"));
            Click(form, "btnAddFromPur_Click");
            F<TextBox>(form, "textBox0").Text = "TH001";
            SetQty(form, 0, "3", "DataGridViewNumEdit_TextChanged");
            // 3 boxes exceed the 2 received, so saving is refused with one message naming 2 as the
            // quantity that can be returned.
            Assert.Contains("可退数量 2", Assert.Single(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnOK_Click"))));
            SetQty(form, 0, "1", "DataGridViewNumEdit_TextChanged");
            Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnOK_Click")));
            // One box returned is worth 24.
            Assert.Equal("24", Value(frame, "select TJ007 from PURI12 where TJ001='TH001' AND TJ011='JH007'"));

            Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnVerify_Click")));
            Assert.Equal("Y", Value(frame, "select TI008 from PURI11 where TI001='TH001'"));
            // Verifying the return takes 12 units out of 24.
            Assert.Equal("12", Stock(frame));
            // The receipt line records the 1 box returned.
            Assert.Equal("1", Value(frame, "select TH006 from PURI10 where TH001='JH007'"));

            // A receipt with a return can no longer be taken back.
            PURI09 receipt = new PURI09(frame.m_context);
            receipt.Show();
            receipt.LoadData("JH007");
            // Exactly one message refuses the verify cancel because a return exists.
            Assert.Contains("已经存在退货", Assert.Single(DialogDriver.Answer(DialogResult.No, () => Click(receipt, "btnVerifyCancel_Click"))));
        }

        [Fact]
        public void QuotationIsSavedAndVerified()
        {
            MainFrame frame = NewFrame(fixture);
            // The quotation window is opened through the plugin and read back from it.
            frame.ExecutePlugin("PurPlugin", "PURI14");
            PURI14 form = Cached<PURI14>(frame, "frmPuri14");
            Click(form, "btnAdd_Click");
            F<TextBox>(form, "textBox0").Text = "BJ001";
            F<TextBox>(form, "textBox1").Text = "S01";
            DataGridView grid = F<DataGridView>(form, "dataGridViewEx2");
            int row = grid.Rows.Add();
            form.DataGridViewEditButton_TextChanged(row, "A01", EventArgs.Empty);
            // The price is written straight into column 4 of the line without going through an
            // editor.
            grid[4, row].Value = "23.5";
            // Picking the product again keeps the typed price, which is saved as 23.5.
            PickAgain(grid, row);
            Assert.Empty(DialogDriver.Answer(DialogResult.No, () => Click(form, "btnOK_Click")));
            Click(form, "btnCancel_Click");
            Assert.Equal("23.5", Value(frame, "select TB004 from PURI15 where TB001='BJ001' AND TB002='A01'"));
            // Verify is clicked without a dialog handler, and the header turns to Y.
            Click(form, "btnVerify_Click");
            Assert.Equal("Y", Value(frame, "select TA005 from PURI14 where TA001='BJ001' AND TA002='S01'"));
        }

        [Fact]
        public void PlanCountsBoxesSoldAsSingleUnits()
        {
            MainFrame frame = NewFrame(fixture);
            // The sale is dated today so that it falls in the range the plan looks at.
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // An update without a where clause sets every stock row; here only A01 has one, which
            // then holds 5 units. C03 gets a conversion of 0, 3 packs in stock and a sale of 7.
            Sql(frame, "insert into COPI09(TG001,TG004,TG008) values('XS1','" + today + "','Y')",
                "insert into COPI10(TH001,TH002,TH003,TH004,TH005) values('XS1',1,'A01','箱',2)",
                "update INVI99 set MC003=5",
                "insert into INVI15(MB001,MB002,MB005,MB006,MB008,MB016) values('C03','垫片','包',0,0,1)",
                "insert into INVI99(MC001,MC002,MC003,MC004,MC005) values('C03','主仓',3,0,'包')",
                "insert into COPI10(TH001,TH002,TH003,TH004,TH005) values('XS1',2,'C03','包',7)");
            frame.ExecutePlugin("PurPlugin", "PURI09G");
            PURI09G form = Cached<PURI09G>(frame, "frmPuri09G");
            // Picks the first option before the plan is worked out.
            F<RadioButton>(form, "radioButton1").Checked = true;
            Click(form, "vistaButton3_Click");
            DataGridView grid = F<DataGridView>(form, "dataGridViewEx1");
            // One row is expected for each of the two products sold.
            Assert.Equal(2, grid.RowCount);
            Assert.Equal("A01", grid[0, 0].Value.ToString());
            Assert.Equal("2 箱 ", grid[3, 0].Value.ToString());
            // 19 is consistent with 2 boxes sold, 24 units, less the 5 in stock.
            Assert.Equal("19", grid[6, 0].Value.ToString());
            // An item with a conversion rate of 0 is counted as TransDH counts it, at 1.
            Assert.Equal("C03 4", grid[0, 1].Value + " " + grid[6, 1].Value);
        }
    }
}
