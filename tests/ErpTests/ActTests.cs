/*
 * Drives the ActPlugin windows of a fresh main frame through reflection and checks both their
 * controls and the database rows they write. Private control fields are read with F and private
 * handlers are called with Click. Rows are seeded straight into ACTI100, INVI100 and ACTI01 with
 * plain SQL. Windows that ActPlugin shows modally are handled by callbacks passed to
 * DialogDriver.On before the call that opens them. Windows it keeps open are fetched afterwards
 * from the plugin's fields with Cached. Each test starts from its own fixture.NewMainFrame().
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using ActPlugins;
using ERP.Plugins;
using ErpKernel;
using Xunit;

namespace ErpTests
{
    /// <summary>
    /// Sharing the "erp" collection with the other test classes makes xUnit run them one at a time
    /// instead of in parallel, so the UI and the database are never touched by two tests at once.
    /// </summary>
    [Collection("erp")]
    public class ActTests
    {
        /// <summary>
        /// Injected by xUnit from the collection; each test asks it for a new main frame.
        /// </summary>
        private readonly ErpFixture fixture;
        /// <summary>
        /// Lets reflection reach the designer's private control fields and private handlers as well
        /// as public instance members.
        /// </summary>
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public ActTests(ErpFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Reads an instance field by name, public or private, and casts it. A misspelt name makes
        /// GetField return null, and the following GetValue throws, failing the test.
        /// </summary>
        private static T F<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        /// <summary>
        /// Invokes a named event handler directly with a null sender and EventArgs.Empty, as a
        /// button press would, without going through a message loop.
        /// </summary>
        private static void Click(object o, string handler)
        {
            o.GetType().GetMethod(handler, All).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        /// <summary>The window ActPlugin keeps in field for this main frame.</summary>
        private static T Cached<T>(MainFrame frame, string field) where T : class
        {
            foreach (IPlugin plugin in frame.m_plugins)
                if (plugin.Name == "ActPlugin")
                    return F<T>(plugin, field);
            // Null when no loaded plugin has the name ActPlugin; with several, the first match is
            // used.
            return null;
        }

        private static void Sql(MainFrame frame, params string[] sqls)
        {
            // Each statement must report more than zero affected rows. Otherwise the assertion
            // fails with the SQL and the database's last error text, so this helper can't run
            // statements that legitimately change nothing.
            foreach (string sql in sqls)
                Assert.True(frame.m_context.m_IDataBase.ExecuteNonquery(sql) > 0, sql + frame.m_context.m_IDataBase.GetLastError());
        }

        private static DataTable Rows(MainFrame frame, string sql)
        {
            // Returns the first table of the result; callers index columns by their place in the
            // select list.
            return frame.m_context.m_IDataBase.GetDataSet(sql).Tables[0];
        }

        private static string Today
        {
            // Today's local date in the yyyy-MM-dd form that Ledger writes into MI002 and the
            // voucher test reads back.
            get { return DateTime.Now.ToString("yyyy-MM-dd"); }
        }

        private static void Ledger(MainFrame frame, string account, string type, string other, string doc, double dIn, double dOut, string state, string date = null)
        {
            // Writes one ACTI100 row: doc goes into both MI001 and MI007, the date into MI002,
            // account/type/other into MI003–MI005, dIn and dOut into MI008 and MI009, and state
            // into MI011; MI010, MI012, MI017, MI019 and SID are fixed. InvariantCulture keeps a
            // dot as the decimal separator on any machine, so 12.5 stays 12.5 rather than 12,5.
            // Text values are put between quotes as they are, so the arguments must not contain a
            // single quote.
            Sql(frame, string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "Insert into ACTI100(MI001,MI002,MI003,MI004,MI005,MI007,MI008,MI009,MI010,MI011,MI012,MI017,MI019,SID) Values('{3}','{7}','{0}','{1}','{2}','{3}',{4},{5},'经办','{6}','admin','',0,0)",
                account, type, other, doc, dIn, dOut, state, date ?? Today));
        }

        private static void SelectRow(DataGridView grid, int col, string text)
        {
            // Makes the matching row in column col current; with several matches the last wins,
            // with none the current cell is left unchanged.
            foreach (DataGridViewRow row in grid.Rows)
                if (row.Cells[col].Value.ToString() == text)
                    grid.CurrentCell = row.Cells[col];
        }

        private static void Accounts(MainFrame frame)
        {
            // Seeds two fund accounts in INVI100 (现金 and 工商银行), plus one category each in ACTI01:
            // 工资 under 收入 and 房租 under 支出. The ledger and voucher tests rely on these names.
            Sql(frame, "Insert into INVI100(MD001,MD002,MD003,MD004) Values('100','现金','现金',1)",
                "Insert into INVI100(MD001,MD002,MD003,MD004) Values('101','银行','工商银行',2)",
                "Insert into ACTI01(IK001,IK002,IK003,IK004) Values('收入','工资','',1)",
                "Insert into ACTI01(IK001,IK002,IK003,IK004) Values('支出','房租','',2)");
        }

        private static void NewCategory(string name, string note)
        {
            // Prepares the answer for the next frmAddActi dialog: it fills the name and note, then
            // presses the confirm handler. The caller sets this up before the click that opens the
            // dialog.
            DialogDriver.On<frmAddActi>(d =>
            {
                F<TextBox>(d, "textBox1").Text = name;
                F<TextBox>(d, "textBox2").Text = note;
                Click(d, "vistaButton1_Click");
            });
        }

        // Job: income/expense categories — add, edit, delete, then pick one for the calling window.
        [Fact]
        public void CategoriesAddEditDeleteAndSelect()
        {
            MainFrame frame = fixture.NewMainFrame();
            // The steps inside act on the ACTI01 window that the ExecutePlugin call below opens,
            // so they are queued ahead of that call.
            DialogDriver.On<ACTI01>(f =>
            {
                DataGridView grid = F<DataGridView>(f, "dataGridViewEx1");
                // 工资 and then 利息 are each added through button 1, and each gets its own frmAddActi
                // answer.
                NewCategory("工资", "月薪");
                Click(f, "vistaButton1_Click");
                NewCategory("利息", "");
                Click(f, "vistaButton1_Click");
                // With 利息 current, button 2 opens the same dialog to edit it into 存款利息 with note
                // 活期.
                SelectRow(grid, 1, "利息");
                NewCategory("存款利息", "活期");
                Click(f, "vistaButton2_Click");
                // Deleting 工资 through button 3 needs its confirmation answered Yes before the
                // click.
                SelectRow(grid, 1, "工资");
                DialogDriver.Message(DialogResult.Yes);
                Click(f, "vistaButton3_Click");
                // Button 4 picks the current row; its values come back in the plugin return
                // checked below.
                SelectRow(grid, 1, "存款利息");
                Click(f, "vistaButton4_Click");
            });
            IPluginReturn ret = frame.ExecutePlugin("ActPlugin", "ACTI01", 1);

            Assert.True(ret.ResultOK);
            Assert.True(ret.ResultDataChanged);
            // No group is chosen in any step above, so 收入 is what the window uses by default.
            Assert.Equal("收入", ret.ResultString1);
            Assert.Equal("存款利息", ret.ResultString2);
            DataTable t = Rows(frame, "select IK001,IK002,IK003,IK004 from ACTI01");
            // Only one row is left: 工资 was deleted and 利息 was renamed in place rather than added
            // again.
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal("活期", t.Rows[0][2].ToString());
            Assert.Equal("1", t.Rows[0][3].ToString());
        }

        // Fund accounts set up under 资金帐户 are the ledger's asset tree; a name is taken only once.
        [Fact]
        public void AccountsSetUpInActi02FormTheLedgerTree()
        {
            MainFrame frame = fixture.NewMainFrame();
            // Set by the MessageBoxEx callback when the duplicate name is turned down.
            bool refused = false;
            DialogDriver.On<ACTI02>(f =>
            {
                F<TextBox>(f, "textBox1").Text = "现金";
                Click(f, "vistaButton1_Click");
                F<RadioButton>(f, "radioButton2").Checked = true;
                F<TextBox>(f, "textBox1").Text = "工商银行";
                Click(f, "vistaButton1_Click");
                // Adding 现金 a second time must bring up a MessageBoxEx. The callback records that
                // and closes the box, and the count of two INVI100 rows below shows nothing was
                // written.
                F<TextBox>(f, "textBox1").Text = "现金";
                DialogDriver.On<CmsPlugins.MessageBoxEx>(m => { refused = true; m.Close(); });
                Click(f, "vistaButton1_Click");
                // Closing here ends the ACTI02 session that the ExecutePlugin call below opens.
                f.Close();
            });
            Assert.True(frame.ExecutePlugin("ActPlugin", "ACTI02").ResultDataChanged);
            Assert.True(refused);
            Assert.Equal(2, Rows(frame, "select MD001 from INVI100").Rows.Count);

            // INVI100 opens the ledger, which is then fetched from the plugin's m_frmInvi100
            // field. The first root of its tree lists the accounts in the order they were added.
            frame.ExecutePlugin("ActPlugin", "INVI100");
            ACTI100 ledger = Cached<ACTI100>(frame, "m_frmInvi100");
            TreeNodeCollection nodes = F<TreeView>(ledger, "treeViewEx1").Nodes[0].Nodes;
            Assert.Equal("现金", nodes[0].Text);
            Assert.Equal("工商银行", nodes[1].Text);
            ledger.Close();
        }

        // Job: the cash ledger (menu 现金日记账) with its tree filters and totals.
        [Fact]
        public void LedgerFiltersByAccountAndCategoryAndTotalsApprovedRows()
        {
            MainFrame frame = fixture.NewMainFrame();
            Accounts(frame);
            // Five rows are seeded: approved cash income of 100, approved bank income of 50, an
            // approved cash payment of 30, a voided expense of 999, and an approved income of 7
            // dated 2000-01-01. The default view shows only the three approved rows from today.
            // Their totals are income 100+50=150 and expense 30.
            Ledger(frame, "现金", "300", "工资", "SZ1", 100, 0, "Y");
            Ledger(frame, "工商银行", "200", "", "XS1", 50, 0, "Y");
            Ledger(frame, "现金", "100", "", "CG1", 0, 30, "Y");
            Ledger(frame, "现金", "301", "房租", "SZ2", 0, 999, "V");
            Ledger(frame, "现金", "300", "工资", "SZ0", 7, 0, "Y", "2000-01-01");

            frame.ExecutePlugin("ActPlugin", "INVI100");
            ACTI100 f = Cached<ACTI100>(frame, "m_frmInvi100");
            DataGridView grid = F<DataGridView>(f, "dataGridViewEx1");
            TreeView tree = F<TreeView>(f, "treeViewEx1");
            TextBox total = F<TextBox>(f, "textBoxEx1");
            Assert.True(f.Visible);
            Assert.Equal(3, grid.Rows.Count);
            Assert.Contains("合计收入:150.00    合计支出:30.00", total.Text);

            // Selecting the first account node narrows the grid to today's two approved cash rows.
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Assert.Equal("现金", tree.SelectedNode.Text);
            Assert.Equal(2, grid.Rows.Count);
            // Row order isn't assumed: p picks whichever row shows 采购付款. Column 4 of that row
            // holds a single backslash, and column 5 holds the 30 paid, formatted with two
            // decimals.
            int p = grid[2, 0].Value.ToString() == "采购付款" ? 0 : 1;
            Assert.Equal("采购付款", grid[2, p].Value);
            Assert.Equal("\\", grid[4, p].Value);
            Assert.Equal("30.00", grid[5, p].Value);

            // radioButton2 switches the tree to categories, so the first child of the root becomes
            // 收入; selecting it leaves two rows.
            F<RadioButton>(f, "radioButton2").Checked = true;
            TreeNode income = tree.Nodes[0].Nodes[0];
            Assert.Equal("收入", income.Text);
            tree.SelectedNode = income;
            Assert.Equal(2, grid.Rows.Count);
            // The third child of 收入 is 工资, and of today's approved rows only SZ1 is booked to it.
            tree.SelectedNode = income.Nodes[2];
            Assert.Equal("工资", income.Nodes[2].Text);
            Assert.Equal(1, grid.Rows.Count);
            f.Close();
            // The ledger is expected to survive Close without being disposed, so the plugin's
            // cached instance stays usable.
            Assert.False(f.IsDisposed);
        }

        // Voided rows show only on request, in red, and never count in the totals; the date range
        // keeps older rows out.
        [Fact]
        public void LedgerShowsVoidedRowsOnRequestButLeavesThemOutOfTotals()
        {
            MainFrame frame = fixture.NewMainFrame();
            Accounts(frame);
            // Only SZ3 is both approved and dated today, so the default view shows it alone.
            Ledger(frame, "现金", "301", "房租", "SZ2", 0, 999, "V");
            Ledger(frame, "现金", "301", "房租", "SZ3", 0, 20, "Y");
            Ledger(frame, "现金", "300", "工资", "SZ0", 7, 0, "Y", "2000-01-01");
            frame.ExecutePlugin("ActPlugin", "INVI100");
            ACTI100 f = Cached<ACTI100>(frame, "m_frmInvi100");
            DataGridView grid = F<DataGridView>(f, "dataGridViewEx1");
            Assert.Equal(1, grid.Rows.Count);

            // checkBox1 asks for voided rows and vistaButton2 runs the query again. The voided SZ2
            // then joins SZ3, while the 2000-01-01 row stays outside the date range.
            F<CheckBox>(f, "checkBox1").Checked = true;
            Click(f, "vistaButton2_Click");
            Assert.Equal(2, grid.Rows.Count);
            // Column 10 holds the void flag. v finds the voided row without assuming an order, and
            // that row must be painted red.
            int v = (bool)grid[10, 0].Value ? 0 : 1;
            Assert.Equal(true, grid[10, v].Value);
            Assert.Equal(System.Drawing.Color.Red, grid.Rows[v].DefaultCellStyle.ForeColor);
            // The totals still count only SZ3, giving expense 20.00 rather than 20+999.
            Assert.Contains("合计收入:0.00    合计支出:20.00", F<TextBox>(f, "textBoxEx1").Text);
            f.Close();
        }

        // Job: a voucher (menu 收支单) — an income entry typed with cents goes into the ledger with the account balance.
        [Fact]
        public void VoucherBooksIncomeIntoTheLedger()
        {
            MainFrame frame = fixture.NewMainFrame();
            Accounts(frame);
            // An earlier cash income of 40 lets the new row's balance be checked as 40 + 12.34 =
            // 52.34.
            Ledger(frame, "现金", "300", "工资", "SZ0", 40, 0, "Y");
            frame.ExecutePlugin("ActPlugin", "ACTI98");
            ACTI98 f = Cached<ACTI98>(frame, "m_frmActi98");
            Assert.True(f.Visible);
            // The operator box starts with the logged-in user, admin.
            Assert.Equal("admin", F<TextBox>(f, "textBox1").Text);
            F<TextBox>(f, "textBox0").Text = "SZ9";
            // Choosing the cash account must leave comboBox2 showing the income category 工资.
            F<ComboBox>(f, "comboBox1").SelectedItem = "现金";
            Assert.Equal("工资", F<ComboBox>(f, "comboBox2").Text);
            // The amount has cents, so the assertion below shows 12.34 reaching MI008 intact.
            DialogDriver.Type(F<TextBox>(f, "numTextBox1"), "12.34");
            Click(f, "vistaButton2_Click");

            DataTable t = Rows(frame, "select MI002,MI003,MI004,MI005,MI008,MI009,MI011,MI012,MI019 from ACTI100 where MI007='SZ9'");
            Assert.Equal(1, t.Rows.Count);
            // The saved row holds, in order: today's date, account 现金, type 300, category 工资,
            // income 12.34, expense 0, state Y, operator admin and balance 52.34.
            Assert.Equal(new object[] { Today, "现金", "300", "工资", 12.34, 0.0, "Y", "admin", 52.34 }, t.Rows[0].ItemArray);
            // After saving, the grid lists both cash rows and the amount box is cleared for the
            // next entry.
            Assert.Equal(2, F<DataGridView>(f, "dataGridViewEx1").Rows.Count);
            Assert.Equal("", F<TextBox>(f, "numTextBox1").Text);
            f.Close();
            Assert.False(f.IsDisposed);
        }

        // Job: a voucher whose number and memo hold a quote is booked, listed by its number and voided.
        [Fact]
        public void VoucherWithQuotesIsBookedListedAndVoided()
        {
            MainFrame frame = fixture.NewMainFrame();
            Accounts(frame);
            frame.ExecutePlugin("ActPlugin", "ACTI98");
            ACTI98 f = Cached<ACTI98>(frame, "m_frmActi98");
            // The number and the memo each contain a single quote, and the save must still put the
            // row into ACTI100.
            F<TextBox>(f, "textBox0").Text = "SZ'7";
            F<ComboBox>(f, "comboBox1").SelectedItem = "现金";
            F<TextBox>(f, "numTextBox1").Text = "8";
            F<TextBox>(f, "textBox2").Text = "老王's 奖金";
            Click(f, "vistaButton2_Click");
            // The lookup doubles the quote, which is SQL's way of writing a quote inside a
            // literal.
            Assert.Equal(new object[] { "老王's 奖金", "Y" }, Rows(frame, "select MI017,MI011 from ACTI100 where MI007='SZ''7'").Rows[0].ItemArray);

            // LoadData is given the raw quoted number and must list just that voucher, with its
            // memo in column 8.
            f.LoadData("SZ'7");
            DataGridView grid = F<DataGridView>(f, "dataGridViewEx1");
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("老王's 奖金", grid[8, 0].Value);
            // With the voucher selected and Yes answered in advance, vistaButton3 voids it.
            // Voiding sets MI011 to V instead of deleting the row.
            SelectRow(grid, 0, "SZ'7");
            DialogDriver.Message(DialogResult.Yes);
            Click(f, "vistaButton3_Click");
            Assert.Equal("V", Rows(frame, "select MI011 from ACTI100 where MI007='SZ''7'").Rows[0][0]);
            f.Close();
        }

        // A transfer moves money out of one account into another as one 400/401 pair; a used
        // number is refused; voiding takes the voucher out of the ledger.
        [Fact]
        public void TransferWritesBothSidesAndVoidingRemovesIt()
        {
            MainFrame frame = fixture.NewMainFrame();
            Accounts(frame);
            // Cash starts at 100, so after 30 moves out the cash row's balance is 70 and the bank
            // row's is 30.
            Ledger(frame, "现金", "300", "工资", "SZ0", 100, 0, "Y");
            frame.ExecutePlugin("ActPlugin", "ACTI98");
            ACTI98 f = Cached<ACTI98>(frame, "m_frmActi98");
            // radioButton3 turns the voucher into a transfer, in which comboBox2 names the
            // receiving account.
            F<RadioButton>(f, "radioButton3").Checked = true;
            F<TextBox>(f, "textBox0").Text = "ZZ1";
            F<ComboBox>(f, "comboBox1").SelectedItem = "现金";
            F<ComboBox>(f, "comboBox2").SelectedItem = "工商银行";
            F<TextBox>(f, "numTextBox1").Text = "30";
            Click(f, "vistaButton2_Click");
            DataTable t = Rows(frame, "select MI003,MI004,MI005,MI008,MI009,MI019 from ACTI100 where MI007='ZZ1' order by SID");
            // In SID order, the first row is the out side: 现金 with type 400, counterpart 工商银行 and
            // 30 out. The second is the in side: 工商银行 with type 401 and 30 in.
            Assert.Equal(new object[] { "现金", "400", "工商银行", 0.0, 30.0, 70.0 }, t.Rows[0].ItemArray);
            Assert.Equal(new object[] { "工商银行", "401", "现金", 30.0, 0.0, 30.0 }, t.Rows[1].ItemArray);

            F<TextBox>(f, "textBox0").Text = "ZZ1";
            F<TextBox>(f, "numTextBox1").Text = "5";
            bool refused = false;
            // refused turns true only if the box text contains 已经存在. The row count below shows the
            // second save under ZZ1 added nothing.
            DialogDriver.On<CmsPlugins.MessageBoxEx>(m => { refused = F<Label>(m, "label1").Text.Contains("已经存在"); m.Close(); });
            Click(f, "vistaButton2_Click");
            Assert.True(refused);
            Assert.Equal(2, Rows(frame, "select MI001 from ACTI100 where MI007='ZZ1'").Rows.Count);

            // Voiding ZZ1 must mark both rows of the pair V.
            SelectRow(F<DataGridView>(f, "dataGridViewEx1"), 0, "ZZ1");
            DialogDriver.Message(DialogResult.Yes);
            Click(f, "vistaButton3_Click");
            Assert.Equal(2, Rows(frame, "select MI001 from ACTI100 where MI007='ZZ1' AND MI011='V'").Rows.Count);
            f.Close();
        }

        // The ledger opens a voucher row's source through ACTI98_QUERY, modally, on that voucher.
        [Fact]
        public void LedgerDoubleClickOpensTheVoucher()
        {
            MainFrame frame = fixture.NewMainFrame();
            Accounts(frame);
            Ledger(frame, "现金", "300", "工资", "SZ1", 10, 0, "Y");
            Ledger(frame, "现金", "301", "房租", "SZ2", 0, 4, "Y");
            frame.ExecutePlugin("ActPlugin", "INVI100");
            ACTI100 ledger = Cached<ACTI100>(frame, "m_frmInvi100");
            DataGridView grid = F<DataGridView>(ledger, "dataGridViewEx1");
            // Column 11 holds the voucher number; r is the row of SZ2 whichever order the grid
            // used.
            int r = grid[11, 0].Value.ToString() == "SZ2" ? 0 : 1;
            int shown = -1;
            bool modal = false;
            // Records how many rows the opened voucher window lists and whether it was shown
            // modally, then closes it.
            DialogDriver.On<ACTI98>(v => { shown = F<DataGridView>(v, "dataGridViewEx1").Rows.Count; modal = v.Modal; v.Close(); });
            // Calls the private double-click handler with a left double click on column 3 of row
            // r.
            ledger.GetType().GetMethod("dataGridViewEx1_CellMouseDoubleClick", All).Invoke(ledger,
                new object[] { null, new DataGridViewCellMouseEventArgs(3, r, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)) });
            // One row means the voucher window opened on SZ2 alone.
            Assert.Equal(1, shown);
            Assert.True(modal);
            ledger.Close();
        }

        // 收支单 opened from the menu and closed opens enabled from the ledger, twice, and the
        // ledger is usable after.
        [Fact]
        public void VoucherOpenedFromTheMenuFirstOpensEnabledFromTheLedger()
        {
            MainFrame frame = fixture.NewMainFrame();
            Accounts(frame);
            Ledger(frame, "现金", "300", "工资", "SZ1", 10, 0, "Y");
            // Opening and closing the voucher from the menu first leaves a closed instance in
            // m_frmActi98 before the ledger asks for one.
            frame.ExecutePlugin("ActPlugin", "ACTI98");
            Cached<ACTI98>(frame, "m_frmActi98").Close();
            frame.ExecutePlugin("ActPlugin", "INVI100");
            ACTI100 ledger = Cached<ACTI100>(frame, "m_frmInvi100");
            // Two rounds of double-click, each opening a voucher window that the callback closes
            // at once.
            for (int i = 0; i < 2; i++)
            {
                DialogDriver.On<ACTI98>(v => v.Close());
                ledger.GetType().GetMethod("dataGridViewEx1_CellMouseDoubleClick", All).Invoke(ledger,
                    new object[] { null, new DataGridViewCellMouseEventArgs(3, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)) });
            }
            // After both modal rounds the ledger must be enabled again.
            Assert.True(ledger.Enabled);
        }

        // Job: the payments of one document, as the purchase note's 查看付款记录 asks for them.
        [Fact]
        public void DocumentPaymentsListOnlyThatDocumentsRows()
        {
            MainFrame frame = fixture.NewMainFrame();
            // CG1 has two approved payments of type 100 (30 and 50), a voided one of 9, and a type
            // 101 row; CG2 belongs to another document.
            Ledger(frame, "现金", "100", "", "CG1", 0, 30, "Y");
            Ledger(frame, "现金", "100", "", "CG1", 0, 50, "Y");
            Ledger(frame, "现金", "100", "", "CG1", 0, 9, "V");
            Ledger(frame, "现金", "100", "", "CG2", 0, 70, "Y");
            Ledger(frame, "现金", "101", "", "CG1", 5, 0, "Y");
            int count = 0;
            string total = "", title = "";
            DialogDriver.On<ACTI100Q>(q =>
            {
                count = F<DataGridView>(q, "dataGridViewEx1").Rows.Count;
                total = F<TextBox>(q, "textBoxEx1").Text;
                title = F<Label>(q, "label1").Text;
                q.Close();
            });
            // Type 100 and document CG1 choose the rows; the trailing values are passed through
            // ExecutePlugin to ActPlugin.
            frame.ExecutePlugin("ActPlugin", "ACTI100Q", 1, "100", "CG1");
            // Three rows are listed: the two approved payments and the void. The total is only
            // 30+50=80.00, so the void is not counted.
            Assert.Equal(3, count);
            Assert.Contains("合计支出:80.00", total);
            Assert.Contains("CG1", title);
        }

        // Job: shift handover from the sales page — one ACTI08 row of the amount typed with cents, then the next operator logs in.
        [Fact]
        public void HandoverRecordsTheShiftAndLogsInTheNextOperator()
        {
            MainFrame frame = fixture.NewMainFrame();
            frame.UpdateDatabase();
            // A second operator, u2, with password 456 to hand the shift over to.
            Sql(frame, "Insert into ADMI03(MD001,MD002,MD003,MD008) Values('u2','王五','456',0)");
            string from = "", user = "";
            DialogDriver.On<ACTI08>(d =>
            {
                // The handover window starts with the current operator, admin.
                from = F<TextBox>(d, "textBox1").Text;
                F<ComboBox>(d, "comboBox1").SelectedItem = "u2";
                DialogDriver.Type(F<TextBox>(d, "numTextBox1"), "88.50");
                // The login window that follows the handover gets u2's password; if the login does
                // not succeed, it is closed.
                DialogDriver.On<LoginForm>(l =>
                {
                    user = F<TextBox>(l, "textUser").Text;
                    F<TextBox>(l, "textPassword").Text = "456";
                    Click(l, "btnOK_Click");
                    if (F<int>(l, "m_iResult") != LoginForm.LOGIN_OK)
                        l.Close();
                });
                Click(d, "vistaButton1_Click");
                // If the handover window did not set a result of its own, it is closed here.
                if (d.DialogResult == DialogResult.None)
                    d.Close();
            });
            // The handover starts from vistaButton6 of a new CopForm built on this frame.
            Click(new CopForm(frame), "vistaButton6_Click");

            Assert.Equal("admin", from);
            Assert.Equal("u2", user);
            Assert.Equal("u2", frame.m_context.ErpUserID);
            DataTable t = Rows(frame, "select MI002,MI003,MI004 from ACTI08");
            // One ACTI08 row: from admin, to u2, amount 88.5.
            Assert.Equal(new object[] { "admin", "u2", 88.5 }, t.Rows[0].ItemArray);
        }

        // A cancelled handover keeps the operator; without an operator chosen nothing is written.
        [Fact]
        public void HandoverCancelledOrIncompleteKeepsTheOperator()
        {
            MainFrame frame = fixture.NewMainFrame();
            frame.UpdateDatabase();
            bool open = false;
            DialogDriver.On<ACTI08>(d =>
            {
                // Confirming with no operator chosen brings up a MessageBoxEx, which is closed,
                // and the handover window must still be visible.
                DialogDriver.On<CmsPlugins.MessageBoxEx>(m => m.Close());
                Click(d, "vistaButton1_Click");
                open = d.Visible;
                // vistaButton2 cancels the handover.
                Click(d, "vistaButton2_Click");
            });
            IPluginReturn ret = frame.ExecutePlugin("ActPlugin", "ACTI08");
            Assert.True(open);
            // After the cancel, ResultOK is false, admin stays logged in and ACTI08 has no row.
            Assert.False(ret.ResultOK);
            Assert.Equal("admin", frame.m_context.ErpUserID);
            Assert.Equal(0, Rows(frame, "select MI001 from ACTI08").Rows.Count);
        }
    }
}
