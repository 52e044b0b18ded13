/*
 * Tests SDK helpers on their own, without the shared fixture. It covers AES and DES round trips,
 * SpreadsheetML output from the Excel writer with header, grid and footer rows, and restoring a
 * database file from a backup.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using _DatabaseFactory;
using ERP.Plugins;
using Xunit;

namespace ErpTests
{
    public class SdkTests
    {
        [Fact]
        public void AesAndDesDecryptWhatTheyEncrypt()
        {
            MyAES aes = new MyAES("erp-key");
            MyDES des = new MyDES("erp-key");
            string text = "采购单 PURI09 2026";
            // Only AES is checked to change the text; for both ciphers, decrypting the encrypted
            // text must return the original, Chinese characters included.
            Assert.NotEqual(text, aes.Encrypt(text));
            Assert.Equal(text, aes.Decrypt(aes.Encrypt(text)));
            Assert.Equal(text, des.Decrypt(des.Encrypt(text)));
        }

        [Fact]
        public void ExcelExportHoldsHeaderGridAndFooterRows()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            grid.Columns.Add("c1", "品号");
            grid.Columns.Add("c2", "数量");
            grid.Rows.Add("A01", "3");
            grid.Rows.Add("A02", "5");

            MyExcelWriter writer = new MyExcelWriter(path);
            Assert.True(writer.ToExcel(path));
            writer.BeginWrite();
            writer.WriteString(0, 0, "单号");
            writer.WriteString(0, 2, "P001");
            // The grid starts at row 2: its captions go on row 2 and its two data rows on rows 3
            // and 4, so GetRowsCount returns 5.
            writer.ExplortDateGridView(grid, 2);
            short row = writer.GetRowsCount();
            Assert.Equal(5, row);
            // Writing the footer at row + 1, which is row 6, leaves row 5 empty. The file still
            // holds seven ss:Row elements, so the blank row is written out.
            writer.WriteString((short)(row + 1), 0, "合计");
            writer.EndWrite();

            XmlDocument doc = new XmlDocument();
            doc.Load(writer.GetFilePath());
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
            XmlNodeList rows = doc.SelectNodes("//ss:Row", ns);
            Assert.Equal(7, rows.Count);
            // P001 written at column 2 must be the third child of row 0, so the empty column 1 is
            // present as a node.
            Assert.Equal("P001", rows[0].ChildNodes[2].InnerText);
            Assert.Equal("品号", rows[2].ChildNodes[0].InnerText);
            Assert.Equal("5", rows[4].ChildNodes[1].InnerText);
            Assert.Equal("合计", rows[6].ChildNodes[0].InnerText);
            File.Delete(path);
        }

        [Fact]
        public void DatabaseRecoverReplacesTheFileAndDropsTheSetAsideCopy()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string backup = Path.Combine(dir, "backup.bak");
            string current = Path.Combine(dir, "erp.db");
            File.WriteAllText(backup, "restored");
            File.WriteAllText(current, "current");
            DatabaseFactory factory = new DatabaseFactory("erp", "sa", "", "", 1);

            // After restore, the target holds the backup's content, and no "(1).BAK" copy of the
            // replaced file remains beside it.
            Assert.True(factory.DatabaseRecover(backup, current));
            Assert.Equal("restored", File.ReadAllText(current));
            Assert.False(File.Exists(current + "(1).BAK"));
            // A missing backup file makes DatabaseRecover return false rather than throw.
            Assert.False(factory.DatabaseRecover(Path.Combine(dir, "missing.bak"), current));
            Directory.Delete(dir, true);
        }
    }
}
