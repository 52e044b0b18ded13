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
            db.ExecuteNonquery("insert into PURI09(TG001,TG002,TG008,TG012,TG009,TG010) values('P001','S01','Y','N','admin','admin')");
            db.ExecuteNonquery("insert into PURI10(TH001,TH002,TH003,TH005,TH007,TH008) values('P001',1,'A01',3,2.5,7.5)");
            db.ExecuteNonquery("insert into PURI10(TH001,TH002,TH003,TH005,TH007,TH008) values('P001',2,'B02',4,1,4)");
            db.ExecuteNonquery("insert into PURI10(TH001,TH002,TH003,TH005) values('P002',1,'A01',9)");

            string[] lines = Printed("puri09_A4", () => frame.ExecutePlugin("PrintPlugin", "PRINT_ONLY", 0, "PURI09", "P001", "2"));

            Assert.Equal("采购进货单", lines[0]);
            Assert.Contains("公司名称: 东方贸易公司", lines);
            string[] head = Array.Find(lines, l => l.StartsWith("单号\t")).Split('\t');
            string[] rows = Array.FindAll(lines, l => l.StartsWith("P0"));
            Assert.Equal(2, rows.Length);
            string[] row = rows[0].Split('\t');
            Assert.Equal("华南五金厂", row[Array.IndexOf(head, "供应商名称")]);
            Assert.Equal("螺丝", row[Array.IndexOf(head, "品名")]);
            Assert.Equal("3", row[Array.IndexOf(head, "进货数量")]);
            Assert.Equal("7.5", row[Array.IndexOf(head, "进货金额")]);
            Assert.Equal("已审核", row[Array.IndexOf(head, "审核状态")]);
            Assert.Equal("未付款", row[Array.IndexOf(head, "付款状态")]);
            Assert.Equal("系统管理员", row[Array.IndexOf(head, "审核人")]);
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
                shown = ((DataGridView)preview.Controls.Find("axGRPrintViewer1", true)[0].Controls[0]).Rows.Count;
                Control print = preview.Controls.Find("vistaButton1", true)[0];
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(print, new object[] { EventArgs.Empty });
            });

            string[] lines = Printed("puri14_A4", () => frame.ExecutePlugin("PrintPlugin", "PRINT_PREVIEW", 0, "PURI14", "Q001", "0"));

            Assert.Equal(1, shown);
            Assert.Contains(lines, l => l.StartsWith("Q001\t") && l.Contains("\t箱\t12\t") && l.Contains("未审核"));
        }

        [Fact]
        public void DeliveryNotePrintsOnTheReceiptPaperTheSettingsChoose()
        {
            MainFrame frame = fixture.NewMainFrame();
            IDataBase db = frame.m_context.m_IDataBase;
            db.ExecuteNonquery("insert into COPI09(TG001,TG002,TG008,TG012) values('S001','C01','Y','Y')");
            db.ExecuteNonquery("insert into COPI10(TH001,TH002,TH003,TH005,TH007,TH008) values('S001',1,'A01',2,3,6)");
            db.ExecuteNonquery("insert into ACTI100(MI001,MI004,MI007,MI020) values('R001','200','S001','现金')");

            string[] receipt = Printed("copi05_80mm", () => frame.ExecutePlugin("PrintPlugin", "PRINT_ONLY", 0, "COPI09", "S001", "2"));
            Assert.Contains(receipt, l => l.StartsWith("S001\t") && l.EndsWith("\t2\t3\t6"));

            db.ExecuteNonquery("insert into SystemInfo(S_CLASS,N_0005) values('POS_SETTING',2)");
            string[] a4 = Printed("copi09_A4", () => frame.ExecutePlugin("PrintPlugin", "PRINT_ONLY", 1, "COPI09", "S001", "2"));
            Assert.Single(a4, l => l.StartsWith("S001\t") && l.Contains("已收款"));
        }
    }
}
