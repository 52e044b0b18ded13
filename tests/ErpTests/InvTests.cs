using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using ErpKernel;
using ERP.Plugins;
using InvPlugins;
using Xunit;

namespace ErpTests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel. These need that because they share the
    /// fixture, Application.OpenForms and the Printer files.
    /// </summary>
    [Collection("erp")]
    public class InvTests
    {
        private readonly ErpFixture fixture;

        public InvTests(ErpFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Every statement must touch at least one row, so only inserts or matching updates belong
        /// here. A failure shows the statement with the database's last error.
        /// </summary>
        private static void Sql(MainFrame frame, params string[] statements)
        {
            foreach (string s in statements)
                Assert.True(frame.m_context.m_IDataBase.ExecuteNonquery(s) > 0, s + "\n" + frame.m_context.m_IDataBase.GetLastError());
        }

        /// <summary>
        /// Flattens each row of the first table to "a|b|c", and DBNull prints as an empty field. A
        /// null DataSet fails with the database's last error.
        /// </summary>
        private static List<string> Rows(MainFrame frame, string sql)
        {
            DataSet ds = frame.m_context.m_IDataBase.GetDataSet(sql);
            Assert.True(ds != null, frame.m_context.m_IDataBase.GetLastError());
            List<string> rows = new List<string>();
            foreach (DataRow row in ds.Tables[0].Rows)
                rows.Add(string.Join("|", Array.ConvertAll(row.ItemArray, v => v.ToString())));
            return rows;
        }

        /// <summary>
        /// Searches all descendants and takes the first match. A missing name throws instead of
        /// returning null.
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Raises Click through the protected OnClick, which every Control has, so it also works on
        /// controls that are not Buttons.
        /// </summary>
        private static void Click(Control form, string button)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Find<Control>(form, button), new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Reads only the given column indexes, in that order. Convert.ToString turns a null cell
        /// into an empty field.
        /// </summary>
        private static List<string> Cells(Control form, string grid, params int[] columns)
        {
            List<string> rows = new List<string>();
            foreach (DataGridViewRow row in Find<DataGridView>(form, grid).Rows)
                rows.Add(string.Join("|", Array.ConvertAll(columns, c => Convert.ToString(row.Cells[c].Value))));
            return rows;
        }

        // Products, with P2 sold by the box (箱) of 12 bottles (瓶), and a warehouse.
        private MainFrame NewFrame(bool bUpgrade)
        {
            MainFrame frame = fixture.NewMainFrame();
            Sql(frame, "insert into INVI15(MB001,MB002,MB005,MB006) values('P1','螺丝','个',0)",
                "insert into INVI15(MB001,MB002,MB005,MB006,MB007,MB008) values('P2','啤酒','箱',1,'瓶',12)",
                "insert into INVI12(MR001,MR003) values('W1',1)");
            // Only the tests that verify or recalculate stock pass true.
            if (bUpgrade)
                frame.UpdateDatabase();     // version 2: INVI17 units and INVI94.IB008, as at start-up
            return frame;
        }

        [Fact]
        public void ProductPickerReturnsTheCodesPickedAmongTheMatchingProducts()
        {
            MainFrame frame = fixture.NewMainFrame();
            // A03 is kept out of the picker by MB023 = 1, and B01 by not matching "A0", so three
            // rows are listed.
            Sql(frame, "insert into INVI15(MB001,MB002,MB005) values('A01','苹果','个')",
                "insert into INVI15(MB001,MB002,MB005) values('A02','香蕉','个')",
                "insert into INVI15(MB001,MB002,MB005) values('A04','橙子','个')",
                "insert into INVI15(MB001,MB002,MB005,MB023) values('A03','停用','个',1)",
                "insert into INVI15(MB001,MB002,MB005) values('B01','梨','个')");
            List<string> listed = null;
            // Set up before ExecutePlugin opens the picker. The callback reads the grid and
            // confirms.
            DialogDriver.On<frmSelectProduct>(f =>
            {
                listed = Cells(f, "dataGridViewEx1", 0);
                DataGridView grid = Find<DataGridView>(f, "dataGridViewEx1");
                // Cleared so that only the two rows selected below are returned.
                grid.ClearSelection();
                // Row 2 is selected before row 0, yet the result is A01;A04. Codes follow the grid
                // order, not the order of selection.
                grid.Rows[2].Selected = true;
                grid.Rows[0].Selected = true;
                Click(f, "vistaButton1");
            });
            // As PURI09/PURI14/PURI16 call it: the text typed in the cell, then split on ';'.
            IPluginReturn ret = frame.ExecutePlugin("InvPlugin", "SPT01", 1, "A0", "", "", "", "", "", "", "");

            Assert.Equal(new[] { "A01", "A02", "A04" }, listed);
            Assert.True(ret.ResultOK);
            // Codes come back in ResultString1 and names in ResultString2, each joined by ';'.
            Assert.Equal(new[] { "A01", "A04" }, ret.ResultString1.Split(';'));
            Assert.Equal("苹果;橙子", ret.ResultString2);
        }

        [Fact]
        public void StockRowsAreAddedOncePerProductAndWarehouseInTheSmallestUnit()
        {
            MainFrame frame = NewFrame(false);
            // W2 makes two warehouses, so two products give four stock rows. P1/W1 already exists
            // with 5.
            Sql(frame, "insert into INVI12(MR001,MR003) values('W2',2)",
                "insert into INVI99(MC001,MC002,MC003,MC004,MC005) values('P1','W1',5,0,'个')");

            // Run twice: the second run must add nothing, and the existing 5 must stay.
            frame.ExecutePlugin("InvPlugin", "APTI99");
            frame.ExecutePlugin("InvPlugin", "APTI99");

            // P2 rows use 瓶, its MB007, rather than 箱, because MB006 = 1. New rows start at 0.
            Assert.Equal(new[] { "P1|W1|5|个", "P1|W2|0|个", "P2|W1|0|瓶", "P2|W2|0|瓶" },
                Rows(frame, "select MC001,MC002,MC003,MC005 from INVI99 order by MC001,MC002"));
        }

        [Fact]
        public void RecalculateStockTotalsEveryVerifiedDocumentInTheSmallestUnit()
        {
            MainFrame frame = NewFrame(true);
            // G2 has TG008 'N', so its 100 units and 500 are left out of both totals.
            Sql(frame, "insert into PURI09(TG001,TG008) values('G1','Y')",
                "insert into PURI10(TH001,TH003,TH004,TH005,TH008) values('G1','P2','箱',2,240)",
                "insert into PURI10(TH001,TH003,TH004,TH005,TH008) values('G1','P1','个',10,50)",
                "insert into PURI09(TG001,TG008) values('G2','N')",
                "insert into PURI10(TH001,TH003,TH004,TH005,TH008) values('G2','P1','个',100,500)",
                "insert into PURI11(TI001,TI008) values('R1','Y')",
                "insert into PURI12(TJ001,TJ003,TJ004,TJ005,TJ007) values('R1','P1','个',1,5)",
                "insert into INVI89(IA001,IA005) values('L1','Y')",
                "insert into INVI90(IB001,IB002,IB003,IB004) values('L1','P2','瓶',3)",
                "insert into INVI91(IA001,IA005) values('S1','Y')",
                "insert into INVI92(IB001,IB002,IB003,IB004) values('S1','P1','个',2)",
                "insert into INVI93(IA001,IA005) values('C1','Y')",
                "insert into INVI94(IB001,IB002,IB003,IB005,IB008) values('C1','P2','瓶',-1,'瓶')");

            // MB028 sums the amounts of verified documents: P1 is 50 bought - 5 returned = 45, and
            // P2 is 240.
            Assert.True(frame.ExecutePlugin("InvPlugin", "INVICALC").ResultOK);

            // P1: 10 bought - 1 returned + 2 surplus; P2: 2 boxes (24) - 3 lost - 1 short at stocktaking.
            Assert.Equal(new[] { "P1|11|45", "P2|20|240" }, Rows(frame, "select MB001,MB027,MB028 from INVI15 order by MB001"));
        }

        [Fact]
        public void StockDocumentQueryShowsThatDocumentAndItsLines()
        {
            MainFrame frame = NewFrame(false);
            // Both documents are in the same warehouse, so the query has to filter by number, not
            // by warehouse.
            Sql(frame, "insert into INVI91(IA001,IA002,IA004,IA005) values('S1','2024-05-01','W1','N')",
                "insert into INVI91(IA001,IA002,IA004,IA005) values('S2','2024-05-02','W1','N')",
                "insert into INVI92(IB001,IB002,IB003,IB004,IB005) values('S1','P2','瓶',5,1)",
                "insert into INVI92(IB001,IB002,IB003,IB004,IB005) values('S1','P1','个',2,0)",
                "insert into INVI92(IB001,IB002,IB003,IB004,IB005) values('S2','P1','个',9,0)");
            List<string> heads = null, lines = null;
            DialogDriver.On<INVI91>(f =>
            {
                heads = Cells(f, "dataGridViewEx1", 0, 2, 4);
                lines = Cells(f, "dataGridViewEx2", 0, 1, 3, 4);
                f.Close();
            });

            // The document number goes in as TransString1. S2 and its line for 9 must not appear.
            frame.ExecutePlugin("InvPlugin", "INVI91_QUERY", 1, "S1");

            Assert.Equal(new[] { "S1|W1|N" }, heads);
            // Lines come back with P1 before P2, although P2 was inserted first. Names are taken
            // from INVI15.
            Assert.Equal(new[] { "P1|螺丝|个|2", "P2|啤酒|瓶|5" }, lines);
        }

        // Job: a stock document whose number, warehouse and product name hold a quote is saved,
        // verified and shown again by its number; its quantity takes whole numbers only (3.5 typed is 35).
        [Fact]
        public void StockDocumentWithQuotesIsSavedVerifiedAndShown()
        {
            MainFrame frame = fixture.NewMainFrame();
            // Doubled quotes are SQL escapes, so the stored values are P'1, W'1 and O'Neil 螺丝.
            Sql(frame, "insert into INVI15(MB001,MB002,MB005,MB006) values('P''1','O''Neil 螺丝','个',0)",
                "insert into INVI12(MR001,MR003) values('W''1',1)");
            frame.UpdateDatabase();
            frame.ExecutePlugin("InvPlugin", "INVI91");
            INVI91 form = null;
            // ExecutePlugin returns with the window open, and the window is found among the
            // visible open forms.
            foreach (Form f in Application.OpenForms)
                if (f is INVI91 && f.Visible) form = (INVI91)f;
            Click(form, "vistaButton1");
            Find<TextBox>(form, "textBox1").Text = "S'1";
            Find<ComboBox>(form, "comboBox1").Text = "W'1";
            DialogDriver.On<frmSelectProduct>(f =>
            {
                Find<DataGridView>(f, "dataGridViewEx1").Rows[0].Selected = true;
                Click(f, "vistaButton1");
            });
            Click(form, "vistaButton2");
            DialogDriver.Type((TextBox)PurTests.Edit(Find<DataGridView>(form, "dataGridViewEx2"), 4, 0), "3.5");
            Click(form, "vistaButton3");
            DataGridView list = Find<DataGridView>(form, "dataGridViewEx1");
            // Making the first list row current selects the saved document for the next button.
            list.CurrentCell = list[0, 0];
            Click(form, "vistaButton4");

            Assert.Equal(new[] { "S'1|W'1|Y" }, Rows(frame, "select IA001,IA004,IA005 from INVI91"));
            Assert.Equal(new[] { "35" }, Rows(frame, "select MC003 from INVI99 where MC001='P''1' and MC002='W''1'"));
            // Looking the document up again by its quoted number shows that the number works as a
            // key.
            form.Query("S'1");
            Assert.Equal(new[] { "S'1|W'1|Y" }, Cells(form, "dataGridViewEx1", 0, 2, 4));
            Assert.Equal(new[] { "P'1|O'Neil 螺丝|个|35" }, Cells(form, "dataGridViewEx2", 0, 1, 3, 4));
            form.Close();
        }

        // Verifying runs in a transaction: the stock row that exists is updated, not doubled
        // (GlobalFunction.AddProcductToInvi99), and the stocktaking line itself counts in MB027
        // (ReCalcProductPrices reads INVI94 inside the transaction).
        [Fact]
        public void VerifyingAStocktakingMovesTheStockRowAndRecalculatesTheProduct()
        {
            MainFrame frame = NewFrame(true);
            // Stock of 30 瓶 already exists in W1. The line books 30, differs by -4 and counts 26.
            Sql(frame, "insert into INVI99(MC001,MC002,MC003,MC004,MC005) values('P2','W1',30,0,'瓶')",
                "insert into PURI09(TG001,TG008) values('G1','Y')",
                "insert into PURI10(TH001,TH003,TH004,TH005,TH008) values('G1','P2','箱',2,240)",
                "insert into INVI93(IA001,IA002,IA004,IA005) values('C1','2024-05-01','W1','N')",
                "insert into INVI94(IB001,IB002,IB003,IB004,IB005,IB006,IB007,IB008) values('C1','P2','瓶',30,-4,0,26,'瓶')");
            frame.ExecutePlugin("InvPlugin", "INVI93");
            Form form = null;
            foreach (Form f in Application.OpenForms)
                if (f is INVI93 && f.Visible) form = f;
            DataGridView list = Find<DataGridView>(form, "dataGridViewEx1");
            list.CurrentCell = list[0, 0];

            Click(form, "vistaButton4");
            form.Close();

            // IA008 records the user who verified the document.
            Assert.Equal(new[] { "Y|admin" }, Rows(frame, "select IA005,IA008 from INVI93"));
            // The one existing row becomes 26, rather than a second row or 30 + 26.
            Assert.Equal(new[] { "26|瓶" }, Rows(frame, "select MC003,MC005 from INVI99 where MC001='P2' and MC002='W1'"));
            // 2 箱 bought = 24 瓶, minus the 4 short, gives 20.
            Assert.Equal(new[] { "20" }, Rows(frame, "select MB027 from INVI15 where MB001='P2'"));
        }

        /// <summary>
        /// Returns the first visible open form of type T, or null when there is none.
        /// </summary>
        private static T Shown<T>() where T : Form
        {
            foreach (Form f in Application.OpenForms)
                if (f is T && f.Visible) return (T)f;
            return null;
        }

        // Picked while the combo shows W2 (book 20), saved in W1 (stock 18) and
        // counted 18; then a second stocktaking, which starts without a warehouse, in W2.
        [Fact]
        public void StocktakingCountsAgainstTheStockOfTheDocumentsWarehouse()
        {
            MainFrame frame = NewFrame(true);
            Sql(frame, "insert into INVI12(MR001,MR003) values('W2',2)",
                "insert into INVI99(MC001,MC002,MC003,MC004,MC005) values('P1','W1',18,0,'个')",
                "insert into INVI99(MC001,MC002,MC003,MC004,MC005) values('P1','W2',20,0,'个')");
            frame.ExecutePlugin("InvPlugin", "INVI93");
            INVI93 form = Shown<INVI93>();
            ComboBox ck = Find<ComboBox>(form, "comboBox1");
            // Each take holds the document number, the warehouse shown while picking, the
            // warehouse saved, and the counted quantity.
            string[][] takes = { new[] { "C1", "W2", "W1", "18" }, new[] { "C2", "W2", "W2", "15" } };
            List<string> warehouses = new List<string>();
            foreach (string[] take in takes)
            {
                DialogDriver.Click(form, "新增");
                // Recorded right after 新增 to show that each new stocktaking starts with no
                // warehouse.
                warehouses.Add(ck.Text);
                // A number is typed only when 新增 has not filled one in.
                if (Find<TextBox>(form, "textBox1").Text == "") Find<TextBox>(form, "textBox1").Text = take[0];
                ck.SelectedItem = take[1];
                DialogDriver.On<frmSelectProduct>(f =>
                {
                    DataGridView picker = Find<DataGridView>(f, "dataGridViewEx1");
                    picker.ClearSelection();
                    picker.Rows[0].Selected = true;
                    Click(f, "vistaButton1");
                });
                DialogDriver.Click(form, "选择商品");
                // Column 5 takes the counted quantity, which is stored as IB007.
                Find<DataGridView>(form, "dataGridViewEx2")[5, 0].Value = take[3];
                // The warehouse is switched after picking. The book quantity must then follow the
                // saved warehouse (W1, 18), not the one shown at pick time (W2, 20).
                ck.SelectedItem = take[2];
                DialogDriver.Click(form, "保存");
                DataGridView list = Find<DataGridView>(form, "dataGridViewEx1");
                list.CurrentCell = list[0, 0];
                DialogDriver.Click(form, "审核");
                // Takes a stock snapshot after each verification, as "warehouse|quantity" per row.
                warehouses.Add(string.Join(",", Rows(frame, "select MC002,MC003 from INVI99 where MC001='P1' order by MC002")));
            }
            form.Close();

            Assert.Equal(new[] { "", "W1|18,W2|20", "", "W1|18,W2|15" }, warehouses);
            // C1 books 18 and counts 18, a difference of 0. C2 books 20 in W2 and counts 15, a
            // difference of -5.
            Assert.Equal(new[] { "W1|18|18|0", "W2|20|15|-5" }, Rows(frame, "select IA004,IB004,IB007,IB005 from INVI93 JOIN INVI94 ON IB001=IA001 order by IA004"));
        }

        // Job: 商品资料 — an edit thrown away by 刷新 is not written when a new product is saved.
        [Fact]
        public void ProductSavedAfterRefreshKeepsTheEditThrownAway()
        {
            MainFrame frame = NewFrame(false);
            frame.ExecutePlugin("InvPlugin", "INVI15");
            INVI15 form = Shown<INVI15>();
            DataGridView grid = Find<DataGridView>(form, "dataGridViewEx1");
            PurTests.Edit(grid, 1, 0).Text = "Changed";
            grid.EndEdit();
            DialogDriver.Click(form, "刷新");
            PurTests.Edit(grid, 0, grid.NewRowIndex).Text = "P3";
            // Row 2 is the row just begun for P3, after P1 and P2.
            PurTests.Edit(grid, 1, 2).Text = "螺母";
            DialogDriver.Click(form, "保存");

            // P1 keeps 螺丝: the thrown-away "Changed" must not be saved along with P3.
            Assert.Equal(new[] { "P1|螺丝", "P2|啤酒", "P3|螺母" }, Rows(frame, "select MB001,MB002 from INVI15 order by MB001"));
        }

        [Fact]
        public void DeletedProductLeavesNoRowInTheStockQuery()
        {
            MainFrame frame = NewFrame(false);
            Sql(frame, "insert into INVI99(MC001,MC002,MC003,MC004,MC005) values('P1','W1',5,0,'个')",
                "insert into INVI99(MC001,MC002,MC003,MC004,MC005) values('P2','W1',7,0,'瓶')");
            frame.ExecutePlugin("InvPlugin", "INVI15");
            INVI15 form = Shown<INVI15>();
            DataGridView grid = Find<DataGridView>(form, "dataGridViewEx1");
            grid.CurrentCell = grid[1, 0];
            // The Yes answer is queued before 删除 raises its confirmation.
            DialogDriver.Message(DialogResult.Yes);

            DialogDriver.Click(form, "删除");
            frame.ExecutePlugin("InvPlugin", "QINVI99");

            // P1's stock row (5) goes with the product. Columns 0, 1, 3 and 4 hold code, name,
            // warehouse and quantity.
            Assert.Equal(new[] { "P2|啤酒|W1|7" }, Cells(Shown<frmQueryInv99>(), "dataGridViewEx1", 0, 1, 3, 4));
        }

        // Each stock document window prints its current document and previews it (printed from the
        // preview), through PrintPlugin; the stand-in writes Printer/<template>.txt.
        [Fact]
        public void StockDocumentsPrintAndPreviewTheirTemplate()
        {
            MainFrame frame = NewFrame(false);
            // Each kind holds the header table, line table, plugin form index, template and window
            // title. INVI97 opens through INVI98.
            string[][] kinds = { new[] { "INVI89", "INVI90", "INVI89", "invi89_A4", "报损单" }, new[] { "INVI91", "INVI92", "INVI91", "invi91_A4", "报溢单" },
                new[] { "INVI95", "INVI96", "INVI95", "invi95_A4", "调库单" }, new[] { "INVI97", "INVI98", "INVI98", "invi97_A4", "库存期初表" },
                new[] { "INVI93", "INVI94", "INVI93", "invi93_1_A4", "盘点单" } };
            foreach (string[] kind in kinds)
            {
                // Stocktaking lines carry book, difference and counted (5, -2, 3). The others
                // carry only a quantity of 3.
                Sql(frame, string.Format("insert into {0}(IA001,IA002,IA003,IA004,IA005,IA008) values('D1','2024-05-01','admin','W1','Y','admin')", kind[0]),
                    kind[0] == "INVI93" ? "insert into INVI94(IB001,IB002,IB003,IB004,IB005,IB006,IB007) values('D1','P1','个',5,-2,0,3)"
                    : string.Format("insert into {0}(IB001,IB002,IB003,IB004,IB005) values('D1','P1','个',3,0)", kind[1]));
                frame.ExecutePlugin("InvPlugin", kind[2]);
                Form form = null;
                foreach (Form f in Application.OpenForms)
                    if (f is InvBill && f.Visible && f.Text == kind[4]) form = f;
                string path = System.IO.Path.Combine(Application.StartupPath, "Printer", kind[3] + ".txt");
                foreach (string button in new[] { "打印", "打印预览" })
                {
                    // Deleted before each button so that a file left by the previous print cannot
                    // pass. File.Delete ignores a missing file.
                    System.IO.File.Delete(path);
                    if (button == "打印预览")
                        DialogDriver.On<PrintPlugins.frmPrintPreview>(p => DialogDriver.Click(p, "打印"));
                    DialogDriver.Click(form, button);
                    string[] lines = System.IO.File.ReadAllLines(path);
                    Assert.Equal(kind[4], lines[0]);
                    // 螺丝 is filled in from INVI15, and 已审核 follows IA005 'Y'.
                    Assert.Contains(lines, l => l.StartsWith("D1\t2024-05-01\tW1\t") && l.Contains("\t螺丝\t") && l.Contains("已审核"));
                }
                form.Close();
            }
        }
    }
}
