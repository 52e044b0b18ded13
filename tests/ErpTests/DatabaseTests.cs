using System;
using System.Data;
using System.IO;
using _DatabaseFactory;
using ErpKernel;
using Xunit;

namespace ErpTests
{
    /// <summary>
    /// The SQL Server access of _DatabaseFactory (type 1) against the program's database.
    /// </summary>
    [Collection("erp")]
    public class DatabaseTests
    {
        private readonly IDataBase m_db;
        private readonly DatabaseFactory m_factory;

        public DatabaseTests(ErpFixture fixture)
        {
            MainFrame frame = fixture.NewMainFrame();
            m_factory = new DatabaseFactory(frame.GetConfigValue("DatabaseName"), "sa", "", "127.0.0.1," + fixture.Port, 1);
            m_db = m_factory.CreateIDatabase();
        }

        [Fact]
        public void LogonSystemCountsOnlyTheRightPassword()
        {
            Assert.Equal(1, m_db.LogonSystem("admin", "123"));
            Assert.Equal(0, m_db.LogonSystem("admin", "12"));
        }

        [Fact]
        public void TransactionIsKeptOnCommitAndDroppedOnRollback()
        {
            int tid = m_db.TransBegin();
            Assert.Equal(1, m_db.ExecuteNonquery("insert into INVI12(MR001,MR003) values('总仓',0)", tid));
            m_db.TransCommit(tid);
            tid = m_db.TransBegin();
            m_db.ExecuteNonquery("insert into INVI12(MR001,MR003) values('分仓',0)", tid);
            m_db.TransRollback(tid);
            // Only the committed row may remain, so INVI12 must be empty when this test starts.
            Assert.Equal(1, m_db.GetRecordCount("select count(*) from INVI12"));
        }

        [Fact]
        public void DataSetColumnsKeepTheirTypes()
        {
            m_db.ExecuteNonquery("insert into INVI15(MB001,MB002,MB006,MB013) values('A01','矿泉水',1,2.5)");
            // The aggregate count(*) must come back as int and MB013 as double.
            DataTable table = m_db.GetDataSet("select MB001,MB006,MB013,count(*) from INVI15 group by MB001,MB006,MB013").Tables[0];
            Assert.Equal(typeof(string), table.Columns[0].DataType);
            Assert.Equal(typeof(int), table.Columns[1].DataType);
            Assert.Equal(typeof(double), table.Columns[2].DataType);
            Assert.Equal(typeof(int), table.Columns[3].DataType);
            // Non-ASCII text must read back unchanged.
            Assert.Equal("矿泉水", m_db.GetDataSet("select MB002 from INVI15").Tables[0].Rows[0][0]);
        }

        [Fact]
        public void ABadStatementReachesGetLastError()
        {
            // A failing statement returns null or 0 instead of throwing, and its message is kept
            // for GetLastError.
            Assert.Null(m_db.GetDataSet("select * from NO_SUCH_TABLE"));
            Assert.Contains("NO_SUCH_TABLE", m_db.GetLastError());
            Assert.Equal(0, m_db.ExecuteNonquery("update NO_SUCH_TABLE2 set A=1"));
            Assert.Contains("NO_SUCH_TABLE2", m_db.GetLastError());
        }

        [Fact]
        public void BackupCopiesTheFileAndLogsIt()
        {
            // A new GUID-named directory for each run keeps runs from sharing a backup file.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string file = Path.Combine(dir, "erp.mdf");
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, "data");

            Assert.True(m_factory.DatabaseBackup("erp", file, dir, "admin"));
            Assert.Equal(1, m_db.GetRecordCount("select count(*) from BackupLog where S_AccountName='erp' AND S_WhoBackup='admin'"));
            Directory.Delete(dir, true);
        }
    }
}
