/*
 * Drives the sales plugin's windows end to end through reflection. Each test builds a freshly
 * seeded shop on a new MainFrame, opens a window through ExecutePlugin and reads the form the
 * plugin holds in a field. It then calls the form's private event handlers directly. Dialogs that
 * a click opens are answered by handlers registered with DialogDriver before that click, and
 * message boxes go into arrays that are read only after the click. Results are checked on the
 * window's controls and in the database, where Value flattens the first row into a pipe-joined
 * string. NewShop, NoteFromOrder and VerifiedReturn build on one another, so later tests start
 * from a saved, verified or returned note.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DalveRa;
using ERP.Plugins;
using ErpKernel;
using Xunit;

namespace ErpTests
{
    /// <summary>
    /// The sales windows of CopPlugin (DalveRa), driven as the main window and CopForm open them.
    /// </summary>
    [Collection("erp")]
    public class CopTests
    {
        /// <summary>
        /// Handed in by xUnit for the "erp" collection; each test asks it for a new MainFrame
        /// rather than keeping one on the class.
        /// </summary>
        private readonly ErpFixture fixture;
        /// <summary>
        /// Takes in public and private instance members, so the tests can reach designer fields and
        /// event handlers; static members are not found with these flags.
        /// </summary>
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// "__Internal" binds to a symbol of the running process itself, so this call resolves only
        /// when the tests run inside the Mono runtime.
        /// </summary>
        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>
        /// A static constructor runs once, before the first instance of the class is made, so the
        /// argument vector is set before any test prints.
        /// </summary>
        static CopTests()
        {
            // The print form reads Report\*.grf beside the started exe (see PrintTests).
            mono_runtime_set_main_args(1, new string[] { Path.Combine(ErpFixture.RepoRoot, "bin", "ErpKernel.exe") });
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor only stores the shared
        /// fixture and no per-test state lives on the class.
        /// </summary>
        public CopTests(ErpFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Looks the field up on the object's runtime type. GetField returns null for an unknown
        /// name, so a misspelt name fails with a NullReferenceException. The cast throws when the
        /// field's value is not a T, while a null value comes back as null.
        /// </summary>
        private static T F<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        /// <summary>
        /// Calls a handler as WinForms would, but with a null sender and EventArgs.Empty. A handler
        /// whose second parameter is a narrower EventArgs type makes Invoke throw
        /// ArgumentException. An exception raised inside the handler comes back wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static void Click(object o, string handler)
        {
            o.GetType().GetMethod(handler, All).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Each statement must change at least one row. The first statement that doesn't stops the
        /// test, and the failure message is that statement followed by the database's last error.
        /// </summary>
        private static void Sql(MainFrame frame, params string[] sqls)
        {
            foreach (string sql in sqls)
                Assert.True(frame.m_context.m_IDataBase.ExecuteNonquery(sql) > 0, sql + frame.m_context.m_IDataBase.GetLastError());
        }

        /// <summary>The first row of sql, its columns joined by "|".</summary>
        private static string Value(MainFrame frame, string sql)
        {
            DataSet ds = frame.m_context.m_IDataBase.GetDataSet(sql);
            // A null DataSet is treated as a failed query; a query that simply returns no rows is
            // not a failure.
            Assert.True(ds != null, sql + frame.m_context.m_IDataBase.GetLastError());
            // Only the first row counts, and no rows gives null. A DBNull column joins as an empty
            // string, and numbers are joined through their own ToString, so the expected strings
            // below show values such as 12.5 in that form.
            return ds.Tables[0].Rows.Count == 0 ? null : string.Join("|", ds.Tables[0].Rows[0].ItemArray);
        }

        /// <summary>
        /// Finds the plugin named CopPlugin among the frame's loaded plugins and reads one of its
        /// fields; the tests use these fields to reach the window an ExecutePlugin call opened.
        /// </summary>
        private static T Cached<T>(MainFrame frame, string field) where T : class
        {
            foreach (IPlugin plugin in frame.m_plugins)
                if (plugin.Name == "CopPlugin")
                    return F<T>(plugin, field);
            // Without a CopPlugin this returns null, and the caller's next member access on it
            // fails the test.
            return null;
        }

        // A member customer of level 金卡 (90%), screws A01 (25 a piece) and bottles B01 sold by the
        // box of 12, a warehouse with 50 screws and 10 boxes' worth of bottles, 1 point per 10 yuan,
        // and the verified sales order SO1 of 5 screws at 20.
        private MainFrame NewShop()
        {
            // A new frame for each shop; every seed row below goes through this frame's database.
            MainFrame frame = fixture.NewMainFrame();
            // The expected numbers in the tests trace back to these rows. The level 90 makes a
            // screw cost 25 × 0.9 = 22.5 and a box of bottles 120 × 0.9 = 108. The 120 bottles on
            // hand are 10 boxes of 12. The INTEGRAL rate of 10 turns a 100 sale into 10 points.
            // SO1's one line of 5 at 20 comes to 100, with 0 delivered and the line open.
            Sql(frame, "insert into CMSI03(MK001,MK002) values('金卡',90)",
                "insert into COPI01(MA001,MA002,MA010,MA015) values('C01','张三','金卡',1)",
                "insert into INVI15(MB001,MB002,MB003,MB005,MB006,MB013,MB018) values('A01','螺丝','M3','个',0,25,'总仓')",
                "insert into INVI15(MB001,MB002,MB005,MB006,MB007,MB008,MB013) values('B01','酒','箱',1,'瓶',12,120)",
                "insert into INVI12(MR001,MR003) values('总仓',1)",
                "insert into INVI99(MC001,MC002,MC003,MC004,MC005) values('A01','总仓',50,500,'个')",
                "insert into INVI99(MC001,MC002,MC003,MC004,MC005) values('B01','总仓',120,1200,'瓶')",
                "insert into SystemInfo(S_CLASS,N_0001) values('INTEGRAL',10)",
                "insert into COPI07(TC001,TC002,TC004,TC006,TC007,TC008) values('SO1','C01','2024-01-02','李四','加急','Y')",
                "insert into COPI08(TD001,TD002,TD003,TD004,TD005,TD006,TD007,TD008,TD010,TD011) values('SO1',1,'A01','个',5,0,20,100,'总仓','N')");
            return frame;
        }

        // Opens 销售出库 and takes SO1 into the new note XS001, saved and, when bVerify, verified.
        private static COPI09 NoteFromOrder(MainFrame frame, bool bVerify)
        {
            // Opens the delivery window through the plugin; the form itself is then read from the
            // plugin's frmCopi09 field.
            frame.ExecutePlugin("CopPlugin", "COPI09");
            COPI09 f = Cached<COPI09>(frame, "frmCopi09");
            // The selector opens during btnAddFromCop_Click, so its answer, taking the order with
            // the second button, is set up before that click.
            DialogDriver.On<frmSelectVerifyCop>(d => Click(d, "vistaButton2_Click"));
            Click(f, "btnAddFromCop_Click");
            // The number is typed after the order's lines are in and before saving; btnOK_Click
            // saves the note under it.
            F<TextBox>(f, "textBox0").Text = "XS001";
            Click(f, "btnOK_Click");
            // Verifying is its own click after the save, so a caller passing false can look at the
            // saved, unverified note first.
            if (bVerify)
                Click(f, "btnVerify_Click");
            return f;
        }

        private static string Stock(MainFrame frame, string strItem)
        {
            // Reads MC003 of the item's INVI99 row as text; each seeded item has exactly one row,
            // in 总仓.
            return Value(frame, "select MC003 from INVI99 where MC001='" + strItem + "'");
        }

        // Job: 销售出库 from a verified sales order, saved and verified: the stock falls, the order
        // line counts the delivery and is closed, the customer earns points and turnover.
        [Fact]
        public void DeliveryFromSalesOrderVerifiedTakesStockAndGivesPoints()
        {
            MainFrame frame = NewShop();
            COPI09 f = NoteFromOrder(frame, false);
            Assert.True(f.Visible);
            DataGridView lines = F<DataGridView>(f, "dataGridViewEx2");
            // Columns 0, 1, 4, 6 and 7 of the first line hold code, name, quantity, price and
            // amount: 5 × 20 = 100.
            Assert.Equal("A01|螺丝|5|20|100", string.Join("|", lines[0, 0].Value, lines[1, 0].Value, lines[4, 0].Value, lines[6, 0].Value, lines[7, 0].Value));
            // Saved but not verified (TG008 N). The LEFT JOIN shows the note line keeps the order
            // number and order line it came from.
            Assert.Equal("N|C01|李四|加急|XS001|SO1|1", Value(frame, "select TG008,TG002,TG006,TG007,TH001,TH012,TH013 from COPI09 LEFT JOIN COPI10 ON TG001=TH001 where TG001='XS001'"));
            Click(f, "btnVerify_Click");

            // Verifying sets TG008 to Y, records the current user, and puts the total of 100 in
            // TG016.
            Assert.Equal("Y|admin|100", Value(frame, "select TG008,TG010,TG016 from COPI09 where TG001='XS001'"));
            // 50 screws less the 5 delivered.
            Assert.Equal("45", Stock(frame, "A01"));
            // The order line now counts all 5 as delivered and is closed with Y.
            Assert.Equal("5|Y", Value(frame, "select TD006,TD011 from COPI08 where TD001='SO1'"));
            // At 1 point per 10 yuan, 100 / 10 = 10 points, and the 100 is added to the customer's
            // turnover in MA012.
            Assert.Equal("10|100", Value(frame, "select MA013,MA012 from COPI01 where MA001='C01'"));
            // The list grid shows the verified flag in column 8 without the window being reopened.
            Assert.Equal("Y", F<DataGridView>(f, "dataGridViewEx1")[8, 0].Value);
        }

        // Job: a note of two lines picked with "..." in the new line; the totals follow each
        // quantity typed.
        [Fact]
        public void NoteOfTwoPickedLinesIsSavedWithBoth()
        {
            MainFrame frame = NewShop();
            frame.ExecutePlugin("CopPlugin", "COPI09");
            COPI09 f = Cached<COPI09>(frame, "frmCopi09");
            Click(f, "btnAdd_Click");
            F<TextBox>(f, "textBox0").Text = "XS009";
            F<TextBox>(f, "textBox1").Text = "C01";
            DataGridView grid = F<DataGridView>(f, "dataGridViewEx2");
            // The product picker hands back both selected rows, A01 and B01, as two note lines.
            DialogDriver.On<InvPlugins.frmSelectProduct>(d =>
            {
                DataGridView list = F<DataGridView>(d, "dataGridViewEx1");
                list.Rows[0].Selected = true;
                list.Rows[1].Selected = true;
                Click(d, "vistaButton1_Click");
            });
            // Opens the code cell of the new row for editing and presses its ellipsis button
            // through the editing control's private OnButtonClick; that press is what shows the
            // picker set up above.
            PurTests.Edit(grid, 0, grid.NewRowIndex).GetType().GetMethod("OnButtonClick", All).Invoke(grid.EditingControl, new object[] { EventArgs.Empty });
            // 3 screws at the member price 22.5 make 67.50.
            PurTests.Edit(grid, 4, 0).Text = "3";
            Assert.Equal("3|67.50", F<TextBox>(f, "textBox6").Text + "|" + F<TextBox>(f, "textBox7").Text);
            // One box at 108 brings the count to 4 pieces and the total to 67.50 + 108 = 175.50.
            PurTests.Edit(grid, 4, 1).Text = "1";
            Assert.Equal("4|175.50", F<TextBox>(f, "textBox6").Text + "|" + F<TextBox>(f, "textBox7").Text);
            // A second pick on the first line before saving; the saved quantities below must still
            // be the 3 and 1 typed.
            PurTests.PickAgain(grid, 0);
            Click(f, "btnOK_Click");
            // Lines ordered by TH002, each as code, space and whole quantity, joined by commas.
            Assert.Equal("A01 3,B01 1", Value(frame, "select group_concat(TH003||' '||cast(TH005 as int)) from (select TH003,TH005 from COPI10 where TH001='XS009' order by TH002)"));
        }

        // Job: a note from a two-line sales order while the first line's 品号 is being edited:
        // both codes are saved and the note verifies; the totals show the order.
        [Fact]
        public void NoteFromTwoLineOrderInEditIsSavedAndVerified()
        {
            MainFrame frame = NewShop();
            // A second order line: one box of bottles at 100.
            Sql(frame, "insert into COPI08(TD001,TD002,TD003,TD004,TD005,TD006,TD007,TD008,TD010,TD011) values('SO1',2,'B01','箱',1,0,100,100,'总仓','N')");
            frame.ExecutePlugin("CopPlugin", "COPI09");
            COPI09 f = Cached<COPI09>(frame, "frmCopi09");
            DataGridView grid = F<DataGridView>(f, "dataGridViewEx2");
            Click(f, "btnAdd_Click");
            // Leaves the new row's first cell in edit while the order is taken in, which is the
            // case this test covers.
            PurTests.Edit(grid, 0, grid.NewRowIndex);
            DialogDriver.On<frmSelectVerifyCop>(d => Click(d, "vistaButton2_Click"));
            Click(f, "btnAddFromCop_Click");
            // 5 screws and 1 box make 6 pieces; 100 + 100 = 200.
            Assert.Equal("6|200.00", F<TextBox>(f, "textBox6").Text + "|" + F<TextBox>(f, "textBox7").Text);
            F<TextBox>(f, "textBox0").Text = "XS001";
            Click(f, "btnOK_Click");
            Click(f, "btnVerify_Click");
            // The line codes joined, plus the header's flag: both lines were saved and the note
            // verified.
            Assert.Equal("A01,B01|Y", Value(frame, "select group_concat(TH003)||'|'||max(TG008) from COPI10 join COPI09 on TG001=TH001 where TH001='XS001'"));
        }

        // Job: a template made in COPI16 from a two-line sales order, chosen and loaded into a
        // note whose first 品号 is in edit; the note is saved and verified.
        [Fact]
        public void TemplateFromOrderLoadedIntoANoteIsSavedAndVerified()
        {
            MainFrame frame = NewShop();
            Sql(frame, "insert into COPI08(TD001,TD002,TD003,TD004,TD005,TD006,TD007,TD008,TD010,TD011) values('SO1',2,'B01','箱',1,0,100,100,'总仓','N')");
            frame.ExecutePlugin("CopPlugin", "COPI09");
            COPI09 f = Cached<COPI09>(frame, "frmCopi09");
            // Everything in this handler runs while COPI16 is open as a dialog: template MB9 is
            // built from SO1 and then chosen.
            DialogDriver.On<COPI16>(d =>
            {
                DialogDriver.On<frmSelectVerifyCop>(o => Click(o, "vistaButton2_Click"));
                Click(d, "btnAddFromCop_Click");
                // 5 + 1 = 6 pieces, taken from the two order lines before any edit.
                Assert.Equal("6", F<TextBox>(d, "textBox6").Text);
                F<TextBox>(d, "textBox0").Text = "MB9";
                // The box line goes from 1 to 2, so the saved template holds 2 boxes of B01.
                PurTests.Edit(F<DataGridView>(d, "dataGridViewEx2"), 4, 1).Text = "2";
                Click(d, "btnOK_Click");
                Assert.Equal("2", Value(frame, "select cast(TM005 as int) from COPI17 where TM001='MB9' and TM003='B01'"));
                // The first button chooses the template for the note.
                Click(d, "vistaButton1_Click");
            });
            Click(f, "btnAddFromTempl_Click");
            DataGridView grid = F<DataGridView>(f, "dataGridViewEx2");
            // The first code cell is put in edit, and the totals are then read while it is open.
            PurTests.Edit(grid, 0, 0);
            // 5 screws at 20 and 2 boxes at 100: 7 pieces, 100 + 200 = 300.
            Assert.Equal("7|300.00", F<TextBox>(f, "textBox6").Text + "|" + F<TextBox>(f, "textBox7").Text);
            F<TextBox>(f, "textBox0").Text = "XS002";
            Click(f, "btnOK_Click");
            Click(f, "btnVerify_Click");
            Assert.Equal("A01,B01|Y", Value(frame, "select group_concat(TH003)||'|'||max(TG008) from COPI10 join COPI09 on TG001=TH001 where TH001='XS002'"));
        }

        // Job: 从出库单模版生成 — the template chosen in COPI16 gives the customer, salesperson and
        // lines; the number comes from the numbering rule; two boxes take 24 bottles out of stock.
        [Fact]
        public void DeliveryFromTemplateNumberedAndVerified()
        {
            MainFrame frame = NewShop();
            // Sets up numbering for COPI09 through the CMS plugin; the test then expects the
            // note's number to be filled in without typing.
            frame.ExecutePlugin("CmsPlugin", "INITCODE", 0, "COPI09");
            // Template MB1 has customer and salesperson in its header and one line of 2 boxes at
            // 100 = 200.
            Sql(frame, "insert into COPI16(TL001,TL002,TL004,TL006,TL007,TL008) values('MB1','C01','2024-01-01','王五','每周','N')",
                "insert into COPI17(TM001,TM002,TM003,TM004,TM005,TM007,TM008,TM010) values('MB1',1,'B01','箱',2,100,200,'总仓')");
            frame.ExecutePlugin("CopPlugin", "COPI09");
            COPI09 f = Cached<COPI09>(frame, "frmCopi09");
            // The first button chooses MB1, the template already in the table.
            DialogDriver.On<COPI16>(d => Click(d, "vistaButton1_Click"));
            Click(f, "btnAddFromTempl_Click");
            string strID = F<TextBox>(f, "textBox0").Text;
            Assert.NotEqual("", strID);
            // Customer and salesperson come from the template header.
            Assert.Equal("C01|王五", F<TextBox>(f, "textBox1").Text + "|" + F<ComboBox>(f, "comboBoxEx2").Text);
            Click(f, "btnOK_Click");
            Click(f, "btnVerify_Click");

            Assert.Equal("Y|C01|200", Value(frame, "select TG008,TG002,TG016 from COPI09 where TG001='" + strID + "'"));
            // 2 boxes × 12 bottles = 24 taken from 120 leaves 96.
            Assert.Equal("96", Stock(frame, "B01"));
            // The item row of B01 records 24 and 200 from this delivery.
            Assert.Equal("24|200", Value(frame, "select MB029,MB030 from INVI15 where MB001='B01'"));
            // Asking the numbering rule again gives a different number, so the number the note
            // used was taken up.
            Assert.NotEqual(strID, frame.ExecutePlugin("CmsPlugin", "GETCODING", 1, "COPI09").ResultString1);
        }

        // Jobs: cancelling the verification gives back stock, order quantity and points; voiding
        // (after the 警告 is answered Yes) leaves the note void without touching stock again.
        [Fact]
        public void VerifyCancelledThenVoidedGivesEverythingBack()
        {
            MainFrame frame = NewShop();
            COPI09 f = NoteFromOrder(frame, true);
            // Cancelling the verification reverses each effect of verifying.
            Click(f, "btnVerifyCancel_Click");
            Assert.Equal("N", Value(frame, "select TG008 from COPI09 where TG001='XS001'"));
            // The 5 screws come back: 45 + 5 = 50.
            Assert.Equal("50", Stock(frame, "A01"));
            // The order line is back to 0 delivered and open again.
            Assert.Equal("0|N", Value(frame, "select TD006,TD011 from COPI08 where TD001='SO1'"));
            // Both the 10 points and the 100 of turnover are taken off again.
            Assert.Equal("0|0", Value(frame, "select MA013,MA012 from COPI01 where MA001='C01'"));

            // Verified again, so the void below is made on a verified note.
            Click(f, "btnVerify_Click");
            // The Yes answer is set up before the click, so the warning btnFreeze_Click shows is
            // accepted.
            DialogDriver.Message(DialogResult.Yes);
            Click(f, "btnFreeze_Click");
            // A void note has TG008 V and TG015 Y.
            Assert.Equal("V|Y", Value(frame, "select TG008,TG015 from COPI09 where TG001='XS001'"));
            // Stock reads 50 after the void.
            Assert.Equal("50", Stock(frame, "A01"));
            // With the note void, the void button is disabled.
            Assert.False(F<ToolStripButton>(f, "btnFreeze").Enabled);
        }

        // Job: 收款 on a verified note: the receipt is booked, the note is paid; a paid note can be
        // neither un-verified nor voided.
        [Fact]
        public void PaidNoteRecordsReceiptAndCannotBeUnverified()
        {
            MainFrame frame = NewShop();
            COPI09 f = NoteFromOrder(frame, true);
            // The dialog's first button accepts the amount it proposes, which the asserts below
            // show to be the full 100.
            DialogDriver.On<frmPayment>(d => Click(d, "vistaButton1_Click"));
            Click(f, "btnPayment_Click");
            // 100 received on the header, TG012 paid, and the line flag TH018 set too.
            Assert.Equal("100|Y|Y", Value(frame, "select TG017,TG012,TH018 from COPI09 LEFT JOIN COPI10 ON TG001=TH001 where TG001='XS001'"));
            // The receipt row in ACTI100 is linked to the note through MI007 and carries the
            // account, amount, customer and booking user.
            Assert.Equal("200|现金|100|C01|Y|系统管理员", Value(frame, "select MI004,MI003,MI008,MI022,MI011,MI010 from ACTI100 where MI007='XS001'"));
            // List column 12 shows the note as paid without a reload.
            Assert.Equal("Y", F<DataGridView>(f, "dataGridViewEx1")[12, 0].Value);
            // A fully paid note can't take another receipt.
            Assert.False(F<ToolStripButton>(f, "btnPayment").Enabled);

            // The message shown during the next click lands in this array, which is read only
            // after the click.
            string[] msg = DialogDriver.Message(DialogResult.OK);
            Click(f, "btnVerifyCancel_Click");
            // The refusal names the existing receipt, and the note stays verified.
            Assert.Contains("已经存在收款", msg[0]);
            Assert.Equal("Y", Value(frame, "select TG008 from COPI09 where TG001='XS001'"));
        }

        // Job: 收款 of 12.50 typed on a verified note of 100: booked with the cents, the note stays unpaid.
        [Fact]
        public void ReceiptWithCentsIsBookedInPart()
        {
            MainFrame frame = NewShop();
            COPI09 f = NoteFromOrder(frame, true);
            DialogDriver.On<frmPayment>(d =>
            {
                TextBox box = F<TextBox>(d, "numTextBox1");
                // Cleared first, so the typed text replaces the amount the dialog proposes instead
                // of adding to it.
                box.Text = "";
                // Entered through DialogDriver.Type instead of a Text assignment, with cents.
                DialogDriver.Type(box, "12.50");
                Click(d, "vistaButton1_Click");
            });
            Click(f, "btnPayment_Click");
            // 12.5 of 100 leaves the note unpaid: TG012 stays N.
            Assert.Equal("12.5|N", Value(frame, "select TG017,TG012 from COPI09 where TG001='XS001'"));
            // Both ACTI100 columns hold 12.5, with the fraction kept.
            Assert.Equal("12.5|12.5", Value(frame, "select MI008,MI019 from ACTI100 where MI007='XS001'"));
        }

        // Job: a product name and memos that hold a quote (') survive saving, verifying and paying
        // a note, and read back in its window and in the database.
        [Fact]
        public void QuoteInProductNameAndMemoSurvivesSaveVerifyAndPayment()
        {
            MainFrame frame = NewShop();
            // The doubled quote is SQL's escape, so the stored name holds one single quote.
            Sql(frame, "update INVI15 set MB002='O''Neil 螺丝' where MB001='A01'");
            frame.ExecutePlugin("CopPlugin", "COPI09");
            COPI09 f = Cached<COPI09>(frame, "frmCopi09");
            DialogDriver.On<frmSelectVerifyCop>(d => Click(d, "vistaButton2_Click"));
            Click(f, "btnAddFromCop_Click");
            F<TextBox>(f, "textBox0").Text = "XS001";
            // A memo holding a single quote, which the window's own save has to write.
            F<TextBox>(f, "textBox3").Text = "周一's 送货";
            Click(f, "btnOK_Click");
            Click(f, "btnVerify_Click");
            // The payment memo holds a quote as well.
            DialogDriver.On<frmPayment>(d => { F<TextBox>(d, "textBox5").Text = "it's paid"; Click(d, "vistaButton1_Click"); });
            Click(f, "btnPayment_Click");

            Assert.Equal("Y|周一's 送货|100|Y", Value(frame, "select TG008,TG007,TG017,TG012 from COPI09 where TG001='XS001'"));
            Assert.Equal("it's paid|100", Value(frame, "select MI017,MI008 from ACTI100 where MI007='XS001'"));
            // Stock still falls by 5, so the verification ran in full despite the quotes.
            Assert.Equal("45", Stock(frame, "A01"));
            string shown = null;
            // The query opens a COPI09 of its own as a dialog; the handler reads the memo and the
            // first line's name, then closes it.
            DialogDriver.On<COPI09>(q =>
            {
                shown = F<TextBox>(q, "textBox3").Text + "|" + F<DataGridView>(q, "dataGridViewEx2")[1, 0].Value;
                q.Close();
            });
            // COPI09_QUERY with 1 and the note number opens that note for viewing.
            frame.ExecutePlugin("CopPlugin", "COPI09_QUERY", 1, "XS001");
            Assert.Equal("周一's 送货|O'Neil 螺丝", shown);
        }

        // Jobs: export to Excel (c:\123.xls, not opened) and print (the receipt of the note).
        [Fact]
        public void NoteIsExportedAndPrinted()
        {
            MainFrame frame = NewShop();
            COPI09 f = NoteFromOrder(frame, true);
            string xls = @"c:\123.xls";
            // Deleted first, so the read below can only see what this export writes.
            File.Delete(xls);
            // The export asks a question; No is set up as its answer before the click.
            DialogDriver.Message(DialogResult.No);
            Click(f, "mbtnToExcel2003_Click");
            // Read as plain text: the note number, the product name and the amount with two
            // decimals must appear.
            string text = File.ReadAllText(xls);
            Assert.Contains("XS001", text);
            Assert.Contains("螺丝", text);
            Assert.Contains("100.00", text);
            File.Delete(xls);

            // The print goes to a text file under the application's startup folder; deleting it
            // first makes the check see only this print.
            string printed = Path.Combine(Application.StartupPath, "Printer", "copi05_80mm.txt");
            File.Delete(printed);
            Click(f, "btnPrint_Click");
            // Some printed line must start with the note number followed by a tab.
            Assert.Contains(File.ReadAllLines(printed), l => l.StartsWith("XS001\t"));
        }

        // Job: 销售出库 queried by number (as the cash ledger opens it): shown read-only in a window
        // of its own, so the window of 销售出库 keeps its note.
        [Fact]
        public void NoteQueriedByNumberIsShownReadOnly()
        {
            MainFrame frame = NewShop();
            COPI09 f = NoteFromOrder(frame, false);
            // The delivery window is closed but still holds XS001, which is checked after the
            // query.
            f.Close();
            // XS002 is written straight into the table: unverified and without lines.
            Sql(frame, "insert into COPI09(TG001,TG002,TG004,TG008) values('XS002','C01','2024-02-02','N')");
            string shown = null;
            DialogDriver.On<COPI09>(q =>
            {
                // Number, list row count, and the verify and print button states are captured
                // before the dialog closes.
                shown = F<TextBox>(q, "textBox0").Text + "|" + F<DataGridView>(q, "dataGridViewEx1").RowCount + "|" + F<ToolStripButton>(q, "btnVerify").Enabled + "|" + F<ToolStripButton>(q, "btnPrint").Enabled;
                q.Close();
            });
            frame.ExecutePlugin("CopPlugin", "COPI09_QUERY", 1, "XS002");
            // The list holds only the queried note, verifying is off and printing is on.
            Assert.Equal("XS002|1|False|True", shown);
            // The delivery window's own note is untouched by the query window.
            Assert.Equal("XS001", F<TextBox>(f, "textBox0").Text);
        }

        // Job: the customer picker (SPL01) finds by code or name and hands back the code.
        [Fact]
        public void CustomerPickerReturnsTheChosenCustomer()
        {
            MainFrame frame = NewShop();
            // C02 also matches 张 but has MA023=1, the mark the delete test shows a deleted
            // customer gets, so the picker lists one row.
            Sql(frame, "insert into COPI01(MA001,MA002,MA023) values('C02','张四',1)");
            int rows = -1;
            DialogDriver.On<frmSelectCustom>(d => { rows = F<DataGridView>(d, "dataGridViewEx1").RowCount; Click(d, "vistaButton2_Click"); });
            // 1 with the search text opens the picker already filtered on 张.
            IPluginReturn ret = frame.ExecutePlugin("CopPlugin", "SPL01", 1, "张");
            Assert.Equal(1, rows);
            Assert.True(ret.ResultOK);
            // The chosen code comes back in ResultString1.
            Assert.Equal("C01", ret.ResultString1);
        }

        // Job: every button of the sales page (CopForm) opens its window.
        [Fact]
        public void EachCopFormButtonOpensItsWindow()
        {
            MainFrame frame = NewShop();
            // The page is built directly on the frame, not opened through a plugin.
            CopForm page = new CopForm(frame);
            bool bSetting = false;
            // The settings button opens COPI20 as a dialog, which this handler notes and closes.
            DialogDriver.On<COPI20>(d => { bSetting = true; d.Close(); });
            Click(page, "vistaButton13_Click");
            Assert.True(bSetting);
            // Each pair is a button handler and the plugin field where the window it opens is
            // found.
            string[,] buttons = { { "vistaButton2_Click", "frmCopi01" }, { "vistaButton3_Click", "frmCopi14" }, { "vistaButton14_Click", "frmCopi07" },
                { "vistaButton4_Click", "frmCopi09" }, { "vistaButton5_Click", "frmCopi11" }, { "vistaButton15_Click", "frmCopi03" },
                { "vistaButton12_Click", "frmCopi05" }, { "vistaButton11_Click", "frmCopi04" } };
            for (int i = 0; i < buttons.GetLength(0); i++)
            {
                Click(page, buttons[i, 0]);
                Form f = Cached<Form>(frame, buttons[i, 1]);
                // The field name is the failure message, so a failing button is named.
                Assert.True(f != null && f.Visible, buttons[i, 1]);
                f.Close();
                // Each window must hide on Close before the next button is tried.
                Assert.False(f.Visible);
            }
        }

        // The trial period: 60 days after the oldest note 销售出库 stays closed, from the ledger too; after 50 it warns.
        [Fact]
        public void TrialPeriodOverKeepsDeliveryNotesClosed()
        {
            MainFrame frame = NewShop();
            // An unverified note dated 55 days back makes the oldest note older than 50 days but
            // not 60.
            Sql(frame, "insert into COPI09(TG001,TG003,TG008) values('OLD','" + DateTime.Now.AddDays(-55).ToString("yyyy-MM-dd") + "','N')");
            // Past 50 days the window warns but still opens.
            string[] msg = DialogDriver.Message(DialogResult.OK);
            frame.ExecutePlugin("CopPlugin", "COPI09");
            Assert.Contains("即将结束", msg[0]);
            COPI09 f = Cached<COPI09>(frame, "frmCopi09");
            Assert.True(f.Visible);
            f.Close();
            // The note moves to 61 days back, past the 60-day limit.
            Sql(frame, "update COPI09 set TG003='" + DateTime.Now.AddDays(-61).ToString("yyyy-MM-dd") + "'");
            msg = DialogDriver.Message(DialogResult.OK);
            frame.ExecutePlugin("CopPlugin", "COPI09");
            Assert.Contains("试用期已过", msg[0]);
            // After the refusal the window stays hidden.
            Assert.False(f.Visible);
            msg = DialogDriver.Message(DialogResult.OK);
            // The query entry point refuses the same way once the limit is passed.
            frame.ExecutePlugin("CopPlugin", "COPI09_QUERY", 1, "OLD");
            Assert.Contains("试用期已过", msg[0]);
        }

        // Job: 销售退货 from a verified note: verified, the goods go back to stock and count as
        // returned on the note, which then can no longer be un-verified; more than shipped is refused.
        [Fact]
        public void SalesReturnGivesStockBackAndLocksTheNote()
        {
            MainFrame frame = NewShop();
            COPI09 note = NoteFromOrder(frame, true);
            frame.ExecutePlugin("CopPlugin", "COPI11");
            COPI11 f = Cached<COPI11>(frame, "frmCopi11");
            DialogDriver.On<frmSelectVerifyCopIn>(d => Click(d, "vistaButton2_Click"));
            Click(f, "btnAdd_Click");
            DataGridView lines = F<DataGridView>(f, "dataGridViewEx2");
            // Taken in from XS001: the code, the quantity 5, the 5 shipped, and the note number in
            // column 10.
            Assert.Equal("A01|5|5|XS001", string.Join("|", lines[0, 0].Value, lines[4, 0].Value, lines[5, 0].Value, lines[10, 0].Value));
            F<TextBox>(f, "textBox0").Text = "TH1";
            // 6 is one more than the 5 shipped.
            lines[4, 0].Value = "6";
            string[] msg = DialogDriver.Message(DialogResult.OK);
            Click(f, "btnOK_Click");
            Assert.Contains("不能超过出库数量", msg[0]);
            // 2 of the 5 are returned.
            lines[4, 0].Value = "2";
            Click(f, "btnOK_Click");
            Click(f, "btnVerify_Click");
            Assert.Equal("Y|C01", Value(frame, "select TI008,TI002 from COPI11 where TI001='TH1'"));
            // 45 + 2 = 47 after the return is verified.
            Assert.Equal("47", Stock(frame, "A01"));
            // TH006 on the note line now counts the 2 returned.
            Assert.Equal("2", Value(frame, "select TH006 from COPI10 where TH001='XS001'"));

            msg = DialogDriver.Message(DialogResult.OK);
            // The delivery note can't be un-verified while a verified return against it exists.
            Click(note, "btnVerifyCancel_Click");
            Assert.Contains("已经存在退货", msg[0]);
            // Un-verifying the return takes the 2 out again: stock 45 and 0 returned on the note.
            Click(f, "btnVerifyCancel_Click");
            Assert.Equal("45|0", Stock(frame, "A01") + "|" + Value(frame, "select TH006 from COPI10 where TH001='XS001'"));
        }

        // The whole of the verified note XS001 (5 screws, 100) returned as TH1 and verified.
        private static COPI11 VerifiedReturn(MainFrame frame)
        {
            // The verified note leaves 45 screws before the return.
            NoteFromOrder(frame, true);
            frame.ExecutePlugin("CopPlugin", "COPI11");
            COPI11 f = Cached<COPI11>(frame, "frmCopi11");
            DialogDriver.On<frmSelectVerifyCopIn>(d => Click(d, "vistaButton2_Click"));
            // All 5 from XS001 are taken back unchanged.
            Click(f, "btnAdd_Click");
            F<TextBox>(f, "textBox0").Text = "TH1";
            Click(f, "btnOK_Click");
            // Once this is verified, stock is back to 50 and 100 is left to refund.
            Click(f, "btnVerify_Click");
            return f;
        }

        /// <summary>
        /// Types strMoney into the refund dialog as Text and accepts it, replacing the amount the
        /// dialog proposed.
        /// </summary>
        private static void Refund(COPI11 f, string strMoney)
        {
            DialogDriver.On<frmPayment>(d => { F<TextBox>(d, "numTextBox1").Text = strMoney; Click(d, "vistaButton1_Click"); });
            Click(f, "btnPayment_Click");
        }

        // Job: 退款 of a verified return in two parts: each is a 销售退货付款 row paid out of 现金,
        // the second marks the return refunded; in 现金日记账 a row opens the return.
        [Fact]
        public void ReturnRefundedInTwoPartsOpensFromTheLedger()
        {
            MainFrame frame = NewShop();
            COPI11 f = VerifiedReturn(frame);
            // 40 of 100 leaves 60, so payment stays enabled.
            Refund(f, "40");
            Assert.True(F<ToolStripButton>(f, "btnPayment").Enabled);
            // 60 more refunds the rest and marks the return refunded.
            Refund(f, "60");
            Assert.Equal("Y", Value(frame, "select TI012 from COPI11 where TI001='TH1'"));
            Assert.Equal("Y", F<DataGridView>(f, "dataGridViewEx1")[10, 0].Value);
            Assert.False(F<ToolStripButton>(f, "btnPayment").Enabled);

            // INVI100 opens the cash ledger, which is then read from ActPlugin's m_frmInvi100
            // field.
            frame.ExecutePlugin("ActPlugin", "INVI100");
            ActPlugins.ACTI100 ledger = null;
            foreach (IPlugin plugin in frame.m_plugins)
                if (plugin.Name == "ActPlugin")
                    ledger = F<ActPlugins.ACTI100>(plugin, "m_frmInvi100");
            DataGridView grid = F<DataGridView>(ledger, "dataGridViewEx1");
            string rows = "";
            // Only 销售退货付款 rows are collected: account, amount, balance and linked number.
            for (int i = 0; i < grid.RowCount; i++)
                if ((string)grid[2, i].Value == "销售退货付款")
                    rows += string.Join("|", grid[1, i].Value, grid[5, i].Value, grid[6, i].Value, grid[11, i].Value) + ";";
            // The balance runs 0 − 40 = −40, then −40 − 60 = −100, as cash goes out.
            Assert.Equal("现金|40.00|-40.00|TH1;现金|60.00|-100.00|TH1;", rows);
            string strOpened = null;
            DialogDriver.On<COPI11>(d => { strOpened = F<TextBox>(d, "textBox0").Text; d.Close(); });
            // A content click in column 12 of the first row; the return it opens as a dialog is
            // read by the handler set up above.
            ledger.GetType().GetMethod("dataGridViewEx1_CellContentClick", All).Invoke(ledger, new object[] { null, new DataGridViewCellEventArgs(12, 0) });
            Assert.Equal("TH1", strOpened);
        }

        // 退款 beyond what is left to refund is refused in refund words.
        [Fact]
        public void RefundBeyondTheReturnIsRefusedAsARefund()
        {
            COPI11 f = VerifiedReturn(NewShop());
            string[] msg = DialogDriver.Message(DialogResult.OK);
            // 101 is one above the 100 left; the dialog is closed by hand after the refused click.
            DialogDriver.On<frmPayment>(d => { F<TextBox>(d, "numTextBox1").Text = "101"; Click(d, "vistaButton1_Click"); d.Close(); });
            Click(f, "btnPayment_Click");
            Assert.StartsWith("退款金额必须大于零且不能超过未退金额 100.00", msg[0]);
        }

        // A return refunded in part can be neither un-verified nor voided.
        [Fact]
        public void PartlyRefundedReturnCannotBeUnverified()
        {
            MainFrame frame = NewShop();
            COPI11 f = VerifiedReturn(frame);
            // 40 refunded, 60 still open.
            Refund(f, "40");
            string[] msg = DialogDriver.Message(DialogResult.OK);
            Click(f, "btnVerifyCancel_Click");
            Assert.Contains("已经退款", msg[0]);
            // The return stays verified and stock stays 50, since all 5 came back.
            Assert.Equal("Y|50", Value(frame, "select TI008 from COPI11 where TI001='TH1'") + "|" + Stock(frame, "A01"));
        }

        // The return picker compares in bottles: a note of 2 boxes with 12 bottles returned still
        // has 12 to return; with 24 returned it is gone.
        [Fact]
        public void ReturnPickerCountsBoxesInBottles()
        {
            MainFrame frame = NewShop();
            Sql(frame, "insert into COPI09(TG001,TG002,TG004,TG008) values('XS7','C01','2024-03-01','Y')",
                "insert into COPI10(TH001,TH002,TH003,TH004,TH005) values('XS7',1,'B01','箱',2)",
                "insert into COPI11(TI001,TI008) values('TH7','Y')",
                "insert into COPI12(TJ001,TJ003,TJ004,TJ005,TJ011,TJ012) values('TH7','B01','瓶',12,'XS7',1)");
            // The picker fills its grid when it is built. 2 boxes = 24 bottles, and 24 − 12 = 12
            // are still returnable, so the note is listed.
            Assert.Equal(1, F<DataGridView>(new frmSelectVerifyCopIn(frame.m_context), "dataGridViewEx1").RowCount);
            Sql(frame, "update COPI12 set TJ005=24");
            // 24 − 24 = 0, so nothing is listed.
            Assert.Equal(0, F<DataGridView>(new frmSelectVerifyCopIn(frame.m_context), "dataGridViewEx1").RowCount);
        }

        // Job: 销售订单 entered (the product by its code, priced at the member's 90%), saved and
        // verified; once goods are delivered it can no longer be un-verified.
        [Fact]
        public void SalesOrderEnteredVerifiedAndLockedOnceDelivered()
        {
            MainFrame frame = NewShop();
            frame.ExecutePlugin("CopPlugin", "COPI07");
            COPI07 f = Cached<COPI07>(frame, "frmCopi07");
            Click(f, "btnAdd_Click");
            F<TextBox>(f, "textBox0").Text = "SO2";
            F<TextBox>(f, "textBox1").Text = "C01";
            DataGridView lines = F<DataGridView>(f, "dataGridViewEx2");
            // Types the code into the first cell; DialogDriver.Tab then moves 4 cells on, to the
            // quantity.
            lines.CurrentCell = lines[0, 0];
            lines.BeginEdit(true);
            lines.EditingControl.Text = "A01";
            DialogDriver.Tab(lines, 4);
            lines.EditingControl.Text = "4";
            // Moving the current cell to the new row ends the edit, so the typed 4 is committed
            // before saving.
            lines.CurrentCell = lines[4, lines.NewRowIndex];
            Click(f, "btnOK_Click");
            Assert.Equal("N|C01", Value(frame, "select TC008,TC002 from COPI07 where TC001='SO2'"));
            // The member price is 25 × 0.9 = 22.5, and 4 × 22.5 = 90; unit and warehouse come from
            // the item.
            Assert.Equal("A01|个|4|22.5|90|总仓", Value(frame, "select TD003,TD004,TD005,TD007,TD008,TD010 from COPI08 where TD001='SO2'"));
            Click(f, "btnVerify_Click");
            Assert.Equal("Y", Value(frame, "select TC008 from COPI07 where TC001='SO2'"));
            // One piece is marked delivered directly in the table.
            Sql(frame, "update COPI08 set TD006=1 where TD001='SO2'");
            string[] msg = DialogDriver.Message(DialogResult.OK);
            Click(f, "btnVerifyCancel_Click");
            Assert.Contains("已经出库", msg[0]);
            Assert.Equal("Y", Value(frame, "select TC008 from COPI07 where TC001='SO2'"));
            Click(f, "btnAdd_Click");
            // Drawing the grid to a bitmap makes it lay out as it would when shown; a new order
            // must then start with only the new row.
            lines.DrawToBitmap(new System.Drawing.Bitmap(lines.Width, lines.Height), lines.ClientRectangle);
            Assert.Equal(0, lines.NewRowIndex);
        }

        // Job: 报价单 — a quotation whose last price is still being typed when 保存 is clicked.
        [Fact]
        public void QuotationSavedWithThePriceBeingTyped()
        {
            MainFrame frame = NewShop();
            frame.ExecutePlugin("CopPlugin", "COPI14");
            COPI14 f = Cached<COPI14>(frame, "frmCopi14");
            Click(f, "btnAdd_Click");
            F<TextBox>(f, "textBox0").Text = "BJ1";
            F<TextBox>(f, "textBox1").Text = "C01";
            DataGridView lines = F<DataGridView>(f, "dataGridViewEx2");
            PurTests.Edit(lines, 0, 0).Text = "A01";
            // 5.8 is still in edit in column 6 when saving, so the save has to commit it.
            PurTests.Edit(lines, 6, 0).Text = "5.8";
            Click(f, "btnOK_Click");
            Assert.Equal("A01|5.8", Value(frame, "select TB002,TB004 from COPI15 where TB001='BJ1'"));
        }

        // Job: POS销售 — two scans of a screw for a member: the sale is a verified, paid note, the
        // stock falls, the cash is booked with 经办人 and the 现金 balance, and the member earns points.
        [Fact]
        public void PosSaleBooksAVerifiedPaidNote()
        {
            MainFrame frame = NewShop();
            // An earlier 现金 row with balance 100, so the sale's booking shows 100 + 45 = 145.
            Sql(frame, "insert into ACTI100(MI001,MI003,MI004,MI008,MI009,MI011) values('SZ1','现金','300',100,0,'Y')");
            frame.ExecutePlugin("CopPlugin", "COPI05");
            COPI05 f = Cached<COPI05>(frame, "frmCopi05");
            F<TextBox>(f, "textBox1").Text = "C01";
            TextBox scan = F<TextBox>(f, "textBox3");
            MethodInfo keyDown = typeof(COPI05).GetMethod("textBox3_KeyDown", All);
            // Each Enter in the scan box adds a screw at the member price 22.5; two scans make
            // 45.00.
            for (int i = 0; i < 2; i++)
            {
                scan.Text = "A01";
                keyDown.Invoke(f, new object[] { scan, new KeyEventArgs(Keys.Enter) });
            }
            Assert.Equal("45.00", F<TextBox>(f, "textBox4").Text);
            DialogDriver.Type(F<TextBox>(f, "numTextBox1"), "50.5");
            // 50.5 − 45 = 5.50 change.
            Assert.Equal("找零: 5.50", F<Label>(f, "label5").Text);
            Click(f, "vistaButton1_Click");
            // The sale made the only COPI09 row.
            string strID = Value(frame, "select TG001 from COPI09");
            Assert.Equal("Y|Y|45|C01", Value(frame, "select TG008,TG012,TG017,TG002 from COPI09"));
            Assert.Equal("A01|2|Y", Value(frame, "select TH003,TH005,TH018 from COPI10 where TH001='" + strID + "'"));
            Assert.Equal("48", Stock(frame, "A01"));
            // 45 is booked with the user's name, and the cash balance is 100 + 45 = 145.
            Assert.Equal("200|45|系统管理员|145", Value(frame, "select MI004,MI008,MI010,MI019 from ACTI100 where MI007='" + strID + "'"));
            // 45 / 10 = 4.5, kept as 4 points.
            Assert.Equal("4", Value(frame, "select MA013 from COPI01 where MA001='C01'"));
            // The sale grid is emptied for the next customer.
            Assert.Equal(0, F<DataGridView>(f, "dataGridViewEx1").RowCount);
        }

        // Job: 客户资料 — a customer added, then deleted (kept with MA023=1, gone from the list).
        [Fact]
        public void CustomerAddedAndDeleted()
        {
            MainFrame frame = NewShop();
            frame.ExecutePlugin("CopPlugin", "COPI01");
            COPI01 f = Cached<COPI01>(frame, "frmCopi01");
            Click(f, "btnAdd_Click");
            F<TextBox>(f, "textBox1").Text = "C09";
            F<TextBox>(f, "textBox2").Text = "李雷";
            F<ComboBox>(f, "comboBox1").Text = "金卡";
            F<CheckBox>(f, "checkBox1").Checked = true;
            Click(f, "btnOK_Click");
            // A new customer gets MA023 0.
            Assert.Equal("李雷|金卡|1|0", Value(frame, "select MA002,MA010,MA015,MA023 from COPI01 where MA001='C09'"));
            // C01 and C09 are listed.
            Assert.Equal(2, F<DataGridView>(f, "dataGridViewEx1").RowCount);
            // Yes answers the delete confirmation, set up before the click.
            DialogDriver.Message(DialogResult.Yes);
            Click(f, "btnDelete_Click");
            // The row stays in the table with MA023 1, and the list drops it.
            Assert.Equal("1", Value(frame, "select MA023 from COPI01 where MA001='C09'"));
            Assert.Equal(1, F<DataGridView>(f, "dataGridViewEx1").RowCount);
        }

        // Job: 促销 — a promotion price saved for today; a note line that stops being a gift takes it.
        [Fact]
        public void PromotionPriceTakenWhenAGiftLineIsUnmarked()
        {
            MainFrame frame = NewShop();
            frame.ExecutePlugin("CopPlugin", "COPI03");
            COPI03 p = Cached<COPI03>(frame, "frmCopi03");
            DataGridView promo = F<DataGridView>(p, "dataGridViewEx1");
            // The code goes in the first cell, then Tab 3 reaches the price.
            promo.CurrentCell = promo[0, 0];
            promo.BeginEdit(true);
            promo.EditingControl.Text = "A01";
            DialogDriver.Tab(promo, 3);
            promo.EditingControl.Text = "18";
            PurTests.Edit(promo, 0, promo.NewRowIndex).Text = "B01";
            DialogDriver.Tab(promo, 3);
            promo.EditingControl.Text = "110";
            Click(p, "btnOK_Click");
            // Dated today, with the unit taken from the item.
            Assert.Equal("A01|个|18|" + DateTime.Now.ToString("yyyy-MM-dd"), Value(frame, "select MF001,MF002,MF003,MF005 from COPI03"));
            Assert.Equal("箱|110", Value(frame, "select MF002,MF003 from COPI03 where MF001='B01'"));

            // A saved, unverified note of 5 screws at the order's 20, then opened for editing.
            COPI09 f = NoteFromOrder(frame, false);
            Click(f, "btnModify_Click");
            DataGridView lines = F<DataGridView>(f, "dataGridViewEx2");
            // With the first line's price cell current, the gift buttons act on that line.
            lines.CurrentCell = lines[6, 0];
            Click(f, "btnIsGiftGoods_Click");
            // As a gift the line is tagged GIFT and costs 0.00.
            Assert.Equal("GIFT|0.00", lines[0, 0].Tag + "|" + lines[7, 0].Value);
            Click(f, "btnIsNotGiftGoods_Click");
            // Unmarked, it takes the promotion price 18 and the tag TPCX, and 5 × 18 = 90.00.
            Assert.Equal("TPCX|18|90.00", lines[0, 0].Tag + "|" + lines[6, 0].Value + "|" + lines[7, 0].Value);
        }

        // Jobs: 积分兑现设置 then 积分兑现 — points cashed at the set rate; more than held is refused.
        [Fact]
        public void PointsAreCashedAtTheSetRate()
        {
            MainFrame frame = NewShop();
            // The customer holds 500 points.
            Sql(frame, "update COPI01 set MA013=500");
            // 100 is typed into the settings dialog and saved with its first button.
            DialogDriver.On<COPI20>(d => { F<TextBox>(d, "numTextBox2").Text = "100"; Click(d, "vistaButton1_Click"); });
            Assert.True(frame.ExecutePlugin("CopPlugin", "COPI20").ResultOK);
            // N_0001 stays 10 and N_0002 becomes the 100 just set.
            Assert.Equal("10|100", Value(frame, "select N_0001,N_0002 from SystemInfo where S_CLASS='INTEGRAL'"));

            frame.ExecutePlugin("CopPlugin", "COPI04");
            COPI04 f = Cached<COPI04>(frame, "frmCopi04");
            F<TextBox>(f, "textBox1").Text = "C01";
            // The customer's 500 points are shown once the code is typed.
            Assert.Equal("500", F<TextBox>(f, "textBox3").Text);
            F<TextBox>(f, "numTextBox1").Text = "200";
            string[] msg = DialogDriver.Message(DialogResult.OK);
            Click(f, "vistaButton1_Click");
            // 200 points at the set rate of 100 give 2.00.
            Assert.Contains("2.00", msg[0]);
            // 500 − 200 = 300 points left.
            Assert.Equal("300", Value(frame, "select MA013 from COPI01 where MA001='C01'"));
            F<TextBox>(f, "numTextBox1").Text = "400";
            msg = DialogDriver.Message(DialogResult.OK);
            Click(f, "vistaButton1_Click");
            // 400 is more than the 300 held, so it is refused.
            Assert.Contains("积分不足", msg[0]);
        }
    }
}
