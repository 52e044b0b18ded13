/*
 * Prints documents and records through PrintPlugin and checks the lines that reach the output
 * file. Each test seeds rows with plain SQL through the frame's IDataBase and calls ExecutePlugin
 * with PRINT_ONLY or PRINT_PREVIEW, a number, the form code, the key and a last argument. Columns
 * are found by caption in the header line that starts with 单号, and data lines by their leading
 * key. For preview, a handler for frmPrintPreview clicks the print button, so the print still ends
 * in the file. Paper is chosen either by inserting a SystemInfo row or by driving the CmsPlugin
 * SET_ALL dialog.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using _DatabaseFactory;
using ErpKernel;
using Xunit;

namespace ErpTests
{
    /// <summary>
    /// Printing as PURI09, PURI14 and COPI09 call it: plugin PrintPlugin with the report kind and the
    /// document number. The Grid++Report stand-in writes a print to Printer/&lt;template&gt;.txt.
    /// </summary>
    [Collection("erp")]
    public class PrintTests
    {
        private readonly ErpFixture fixture;

        public PrintTests(ErpFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Old output is deleted first so that only this print can satisfy the checks. If nothing
        /// is written, ReadAllLines throws and the test fails.
        /// </summary>
        private static string[] Printed(string strTemplate, Action print)
        {
            string path = Path.Combine(Application.StartupPath, "Printer", strTemplate + ".txt");
            File.Delete(path);
            print();
            return File.ReadAllLines(path);
        }

        [Fact]
        public void PrintedReceiptHoldsItsLinesStatusAndCompany()
        {
            MainFrame frame = fixture.NewMainFrame();
            IDataBase db = frame.m_context.m_IDataBase;
            db.ExecuteNonquery("insert into SystemInfo(S_CLASS,S_0002) values('ALL_SETTING','东方贸易公司')");
            db.ExecuteNonquery("insert into PURI01(MA001,MA003) values('S01','华南五金厂')");
            db.ExecuteNonquery("insert into INVI15(MB001,MB002,MB003) values('A01','螺丝','M3')");
            // TG008 'Y' prints as 已审核, TG012 'N' as 未付款, and TG009 admin as 系统管理员 under 审核人.
            db.ExecuteNonquery("insert into PURI09(TG001,TG002,TG008,TG012,TG009,TG010) values('P001','S01','Y','N','admin','admin')");
            db.ExecuteNonquery("insert into PURI10(TH001,TH002,TH003,TH005,TH007,TH008) values('P001',1,'A01',3,2.5,7.5)");
            db.ExecuteNonquery("insert into PURI10(TH001,TH002,TH003,TH005,TH007,TH008) values('P001',2,'B02',4,1,4)");
            // This line belongs to P002 and must not print. Counting two lines that start with
            // "P0" shows that only P001's detail rows are printed.
            db.ExecuteNonquery("insert into PURI10(TH001,TH002,TH003,TH005) values('P002',1,'A01',9)");

            string[] lines = Printed("puri09_A4", () => frame.ExecutePlugin("PrintPlugin", "PRINT_ONLY", 0, "PURI09", "P001", "2"));

            Assert.Equal("采购进货单", lines[0]);
            Assert.Contains("公司名称: 东方贸易公司", lines);
            // Looking up columns by caption in the tab-split header makes the assertions
            // independent of column order in the template.
            string[] head = Array.Find(lines, l => l.StartsWith("单号\t")).Split('\t');
            string[] rows = Array.FindAll(lines, l => l.StartsWith("P0"));
            Assert.Equal(2, rows.Length);
            string[] row = rows[0].Split('\t');
            Assert.Equal("华南五金厂", row[Array.IndexOf(head, "供应商名称")]);
            Assert.Equal("螺丝", row[Array.IndexOf(head, "品名")]);
            // TH005 3 and TH008 7.5 (3 × 2.5) must print unchanged as 3 and 7.5.
            Assert.Equal("3", row[Array.IndexOf(head, "进货数量")]);
            Assert.Equal("7.5", row[Array.IndexOf(head, "进货金额")]);
            Assert.Equal("已审核", row[Array.IndexOf(head, "审核状态")]);
            Assert.Equal("未付款", row[Array.IndexOf(head, "付款状态")]);
            Assert.Equal("系统管理员", row[Array.IndexOf(head, "审核人")]);
            // The second printed line carries B02, so detail rows follow TH002 order.
            Assert.Equal("B02", rows[1].Split('\t')[Array.IndexOf(head, "品号")]);
        }

        [Fact]
        public void QuotationPreviewListsItsLinesAndPrintsFromThePreview()
        {
            MainFrame frame = fixture.NewMainFrame();
            IDataBase db = frame.m_context.m_IDataBase;
            db.ExecuteNonquery("insert into PURI14(TA001,TA002,TA005) values('Q001','S01','N')");
            db.ExecuteNonquery("insert into PURI15(TB001,TB002,TB003,TB004) values('Q001','A01','箱',12)");
            int shown = -1;
            DialogDriver.On<PrintPlugins.frmPrintPreview>(preview =>
            {
                // The row count comes from the DataGridView that the viewer control holds as its
                // first child, and one row is expected for the single Q001 line.
                shown = ((DataGridView)preview.Controls.Find("axGRPrintViewer1", true)[0].Controls[0]).Rows.Count;
                Control print = preview.Controls.Find("vistaButton1", true)[0];
                // OnClick is protected on Control, so reflection raises it on vistaButton1. This
                // click is what writes puri14_A4.txt.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(print, new object[] { EventArgs.Empty });
            });

            string[] lines = Printed("puri14_A4", () => frame.ExecutePlugin("PrintPlugin", "PRINT_PREVIEW", 0, "PURI14", "Q001", "0"));

            Assert.Equal(1, shown);
            // TB003 箱 and TB004 12 must print as adjacent columns, and TA005 'N' must show as 未审核.
            Assert.Contains(lines, l => l.StartsWith("Q001\t") && l.Contains("\t箱\t12\t") && l.Contains("未审核"));
        }

        [Fact]
        public void DeliveryNotePrintsOnTheReceiptPaperTheSettingsChoose()
        {
            MainFrame frame = fixture.NewMainFrame();
            IDataBase db = frame.m_context.m_IDataBase;
            db.ExecuteNonquery("insert into COPI09(TG001,TG002,TG008,TG012) values('S001','C01','Y','Y')");
            db.ExecuteNonquery("insert into COPI10(TH001,TH002,TH003,TH005,TH007,TH008) values('S001',1,'A01',2,3,6)");
            // The receipt row points at S001 through MI007, and the A4 line below expects 已收款 for
            // that sale.
            db.ExecuteNonquery("insert into ACTI100(MI001,MI004,MI007,MI020) values('R001','200','S001','现金')");

            // With no POS_SETTING row, COPI09 printed with 0 uses the copi05_80mm template. The
            // line must end with TH005, TH007 and TH008: 2, 3, 6.
            string[] receipt = Printed("copi05_80mm", () => frame.ExecutePlugin("PrintPlugin", "PRINT_ONLY", 0, "COPI09", "S001", "2"));
            Assert.Contains(receipt, l => l.StartsWith("S001\t") && l.EndsWith("\t2\t3\t6"));

            db.ExecuteNonquery("insert into SystemInfo(S_CLASS,N_0005) values('POS_SETTING',2)");
            // With POS_SETTING N_0005 at 2, the same document called with 1 goes to copi09_A4.
            // Assert.Single checks that the line appears exactly once.
            string[] a4 = Printed("copi09_A4", () => frame.ExecutePlugin("PrintPlugin", "PRINT_ONLY", 1, "COPI09", "S001", "2"));
            Assert.Single(a4, l => l.StartsWith("S001\t") && l.Contains("已收款"));
        }

        // Job: 58 mm, then A4 chosen in 系统设置 (SET_ALL); a delivery note printed after each.
        [Fact]
        public void PaperChosenInTheSettingsPrintsTheDeliveryNote()
        {
            MainFrame frame = fixture.NewMainFrame();
            IDataBase db = frame.m_context.m_IDataBase;
            db.ExecuteNonquery("insert into COPI09(TG001,TG002,TG008,TG012) values('S001','C01','Y','Y')");
            db.ExecuteNonquery("insert into COPI10(TH001,TH002,TH003,TH005,TH007,TH008) values('S001',1,'A01',2,3,6)");
            int shown = -1;
            // choose runs SET_ALL. Inside frmAllSetting it records the paper index the dialog
            // opened with, selects the requested one, sets the greeting text and saves. For any
            // other form the selector returns null.
            Action<int> choose = paper => DialogDriver.Run(f => f is CmsPlugins.frmAllSetting ? (Action)delegate
            {
                shown = DialogDriver.Field<ComboBox>(f, "comboBoxEx1").SelectedIndex;
                DialogDriver.Field<ComboBox>(f, "comboBoxEx1").SelectedIndex = paper;
                DialogDriver.Field<TextBox>(f, "textBoxEx7").Text = "欢迎光临";
                DialogDriver.Click(f, "保存");
            } : null, () => frame.ExecutePlugin("CmsPlugin", "SET_ALL"));

            choose(0);
            string[] receipt = Printed("copi05_58mm", () => frame.ExecutePlugin("PrintPlugin", "PRINT_ONLY", 0, "COPI09", "S001", "2"));
            // The dialog first opened on index 1, and index 0 then sends the receipt to
            // copi05_58mm with the greeting as one of its lines.
            Assert.Equal(1, shown);
            Assert.Contains("欢迎光临", receipt);
            Assert.Contains(receipt, l => l.StartsWith("S001\t") && l.EndsWith("\t2\t3\t6"));

            choose(2);
            string[] a4 = Printed("copi09_A4", () => frame.ExecutePlugin("PrintPlugin", "PRINT_ONLY", 0, "COPI09", "S001", "2"));
            // Reopening shows 0, the index saved by choose(0), so the save persisted. Index 2
            // prints on copi09_A4.
            Assert.Equal(0, shown);
            Assert.Single(a4, l => l.StartsWith("S001\t") && l.Contains("已收款"));
        }

        // Job: 客户 打印 and 供应商 打印预览 — each prints its record on its own template.
        [Fact]
        public void CustomerAndSupplierPrintTheirRecord()
        {
            MainFrame frame = fixture.NewMainFrame();
            IDataBase db = frame.m_context.m_IDataBase;
            db.ExecuteNonquery("insert into COPI01(MA001,MA002,MA005,MA015) values('C01','张三','8888',1)");
            db.ExecuteNonquery("insert into PURI01(MA001,MA002,MA003) values('S01','华南','华南五金厂')");

            // MA015 1 must print as 正式会员 on the copi01_A4 template.
            string[] customer = Printed("copi01_A4", () => frame.ExecutePlugin("PrintPlugin", "PRINT_ONLY", 0, "COPI01", "C01", "2"));
            Assert.Equal("客户资料", customer[0]);
            Assert.Contains(customer, l => l.StartsWith("C01\t张三\t") && l.Contains("\t8888\t") && l.Contains("正式会员"));

            // This time OnClick is raised through DialogDriver.Call by name rather than through
            // reflection here.
            DialogDriver.On<PrintPlugins.frmPrintPreview>(preview => DialogDriver.Call(preview.Controls.Find("vistaButton1", true)[0], "OnClick", EventArgs.Empty));
            string[] supplier = Printed("puri01_A4", () => frame.ExecutePlugin("PrintPlugin", "PRINT_PREVIEW", 0, "PURI01", "S01", "2"));
            // No stop flag is seeded, and the supplier line must read 未停用.
            Assert.Contains("S01\t华南\t华南五金厂\t未停用", supplier);
        }

        // Job: 销售订单, 销售退货, 报价单, 采购订单, 采购退货单 of two lines each — every line is printed.
        [Fact]
        public void DocumentsPrintTheirTwoLines()
        {
            MainFrame frame = fixture.NewMainFrame();
            IDataBase db = frame.m_context.m_IDataBase;
            db.ExecuteNonquery("insert into INVI15(MB001,MB002) values('A01','螺丝')");
            db.ExecuteNonquery("insert into INVI15(MB001,MB002) values('B02','螺母')");
            db.ExecuteNonquery("insert into COPI07(TC001,TC008) values('SO1','Y')");
            db.ExecuteNonquery("insert into COPI08(TD001,TD002,TD003) values('SO1',1,'A01')");
            db.ExecuteNonquery("insert into COPI08(TD001,TD002,TD003) values('SO1',2,'B02')");
            db.ExecuteNonquery("insert into COPI11(TI001,TI008) values('SR1','N')");
            db.ExecuteNonquery("insert into COPI12(TJ001,TJ002,TJ003) values('SR1',1,'A01')");
            db.ExecuteNonquery("insert into COPI12(TJ001,TJ002,TJ003) values('SR1',2,'B02')");
            db.ExecuteNonquery("insert into COPI14(TA001,TA005) values('Q1','N')");
            db.ExecuteNonquery("insert into COPI15(TB001,TB002) values('Q1','A01')");
            db.ExecuteNonquery("insert into COPI15(TB001,TB002) values('Q1','B02')");
            db.ExecuteNonquery("insert into PURI07(TC001,TC008) values('PO1','Y')");
            db.ExecuteNonquery("insert into PURI08(TD001,TD002,TD003) values('PO1',1,'A01')");
            db.ExecuteNonquery("insert into PURI08(TD001,TD002,TD003) values('PO1',2,'B02')");
            db.ExecuteNonquery("insert into PURI11(TI001,TI008) values('PR1','N')");
            db.ExecuteNonquery("insert into PURI12(TJ001,TJ002,TJ003) values('PR1',1,'A01')");
            db.ExecuteNonquery("insert into PURI12(TJ001,TJ002,TJ003) values('PR1',2,'B02')");

            // Each entry holds the form code, the template file, the document number and the
            // expected title line. The PURI templates are named in upper case.
            foreach (string[] doc in new[] { new[] { "COPI07", "copi07_A4", "SO1", "销售订单" }, new[] { "COPI11", "copi11_A4", "SR1", "销售退货单" },
                new[] { "COPI14", "copi14_A4", "Q1", "销售报价单" }, new[] { "PURI07", "PURI07_A4", "PO1", "采购订单" }, new[] { "PURI11", "PURI11_A4", "PR1", "采购退货单" } })
            {
                string[] lines = Printed(doc[1], () => frame.ExecutePlugin("PrintPlugin", "PRINT_ONLY", 0, doc[0], doc[2], "2"));
                Assert.Equal(doc[3], lines[0]);
                // Product names come from INVI15 by code. Single checks that each of the two lines
                // is printed exactly once.
                Assert.Single(lines, l => l.StartsWith(doc[2] + "\t") && l.Contains("\t螺丝\t"));
                Assert.Single(lines, l => l.StartsWith(doc[2] + "\t") && l.Contains("\t螺母\t"));
            }
        }
    }
}
