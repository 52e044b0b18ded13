/*
 * Shows the member level table CMSI03 in a grid and lets the user refresh, edit and pick a level.
 * Its columns are MK001 name, MK002 discount rate and MK003 remark. Add and delete handlers exist,
 * but their buttons are created hidden. LoadData fills the grid from the database. Every add, edit
 * or delete writes to the database first, and only when some rows are affected does it change the
 * grid and set m_bDataChanged. After the modal dialog closes, the caller reads m_bDataChanged,
 * m_TextSelect and m_TextSelect2.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using UILibrary.SkinForm;
using ERP;
using ERP.Plugins;
namespace CmsPlugins
{
    public partial class CMSI03 : VistaSkinForm
    {

        public IPluginContext m_context = null;
        private bool m_bLoading = false;
        /// <summary>
        /// Name (column 0) of the row picked with the pick button; it stays empty if the dialog is
        /// closed any other way.
        /// </summary>
        public String m_TextSelect = "";
        /// <summary>
        /// Discount-rate text (column 1) of the picked row.
        /// </summary>
        public String m_TextSelect2 = "";
        /// <summary>
        /// Set true after any successful insert, update or delete, so the caller can tell that the
        /// table changed even when nothing was picked.
        /// </summary>
        public bool m_bDataChanged = false;

        public CMSI03(IPluginContext context)
        {
            m_bDataChanged = false;
            m_context = context;
            InitializeComponent();
        }
        /// <summary>
        /// Any non-zero value shows the pick button and zero hides it; the button is visible until
        /// this is called with 0.
        /// </summary>
        public void SetEanbleSelectData(int enableSelect)
        {
            if (enableSelect == 0)
                this.vistaButton4.Visible = false;
            else
                this.vistaButton4.Visible = true;
        }

        /// <summary>
        /// Rebuilds the grid from scratch: rows are cleared first, so calling it again from the
        /// refresh button never duplicates rows. Auto-sizing is off while rows are added one by one
        /// and is turned back on afterward. Fields 0, 1 and 2 of each DataSet row go to the name,
        /// rate and remark columns as strings. A null DataSet leaves the grid empty, and an
        /// exception is shown in a message box, keeping the rows added so far.
        /// </summary>
        public void LoadData()
        {
            string sql = "select MK001,MK002,MK003 from CMSI03";
            this.dataGridViewEx1.Rows.Clear();
            this.dataGridViewEx1.EnabledAutoSizeMode(false);
            if (m_context == null)
                return;
            if (sql != "")
            {
                m_bLoading = true;
                try
                {
                    System.Data.DataSet ds1 = m_context.m_IDataBase.GetDataSet(sql);
                    if (ds1 == null)
                    {
                        m_bLoading = false;
                        return;
                    }
                    int count = ds1.Tables[0].Rows.Count;
                    for (int count1 = 0; count1 < count; count1++)
                    {
                        int r = this.dataGridViewEx1.Rows.Add();
                        this.dataGridViewEx1[0, r].Value = ds1.Tables[0].Rows[count1][0].ToString();
                        this.dataGridViewEx1[1, r].Value = ds1.Tables[0].Rows[count1][1].ToString();
                        this.dataGridViewEx1[2, r].Value = ds1.Tables[0].Rows[count1][2].ToString();
                    }
                    ds1.Dispose();
                    ds1 = null;
                }
                catch (Exception ex)
                {
                    m_context.MessageBoxEx(ex.ToString(), "", "0");
                }
                dataGridViewEx1.EnabledAutoSizeMode(true);
                m_bLoading = false;
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Formats a number with invariant culture for unquoted use in SQL. "12.50" gives 12.50,
        /// and "1,000" gives 1000 because NumberStyles.Number allows a thousands separator.
        /// Anything that can't be parsed, including null or empty, gives the literal NULL.
        /// </summary>
        private static string SqlNum(string value)
        {
            decimal d;
            if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
                return d.ToString(CultureInfo.InvariantCulture);
            return "NULL";
        }

        /// <summary>
        /// The sql must be a count query; any count above zero means the record exists.
        /// </summary>
        private bool IsExistRecord(string sql)
        {
            if (m_context.m_IDataBase.GetRecordCount(sql) > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Looks for duplicates in the grid, not the database: it compares column 0 of every row
        /// except rowE with strText, exactly and case-sensitively. Skipping rowE lets an edited row
        /// keep its own name. An exception during the scan is reported and counts as no duplicate.
        /// </summary>
        private bool IsExistRecordE(int rowE, string strText)
        {
            try
            {
                int count = dataGridViewEx1.Rows.Count;
                for (int i = 0; i < count; i++)
                {
                    if (rowE == i)
                        continue;
                    if (dataGridViewEx1.Rows[i].Cells[0].Value.ToString() == strText)
                        return true;
                }
            }
            catch (Exception ex)
            {
                m_context.MessageBoxEx(ex.ToString(), "", "0");
            }
            return false;
        }
        /// <summary>
        /// Reopens the input dialog until the user cancels or a name not yet in the database is
        /// saved. After a duplicate, the dialog keeps the user's entries, and the rate starts at
        /// 100. The grid shows the rate as typed, while the database gets the value from SqlNum.
        /// </summary>
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            string strText1 = "", strText2 = "", strNum = "100";
            while (true)
            {
                frmCKInfo info = new frmCKInfo(m_context);
                info.SetText("新增加会员级别", strText1, strText2, strNum);
                if (info.ShowDialog() == DialogResult.OK)
                {
                    //重复检查
                    string sql = string.Format("select count(MK001) AS TNUM from CMSI03 where MK001='{0}'", SqlText(info.m_strText1));
                    if (IsExistRecord(sql))
                    {
                        m_context.MessageBoxEx("该会员级别已经存在!", "", "0");
                        strNum = info.m_strNum1;
                        strText1 = info.m_strText1;
                        strText2 = info.m_strText2;
                        continue;
                    }
                    else
                    {
                        sql = string.Format("Insert into CMSI03(MK001,MK002,MK003) Values('{0}',{1},'{2}')", SqlText(info.m_strText1), SqlNum(info.m_strNum1), SqlText(info.m_strText2));
                        if (m_context.m_IDataBase.ExecuteNonquery(sql) > 0)
                        {
                            int r = dataGridViewEx1.Rows.Add();
                            dataGridViewEx1.Rows[r].Cells[0].Value = info.m_strText1;
                            dataGridViewEx1.Rows[r].Cells[1].Value = info.m_strNum1;
                            dataGridViewEx1.Rows[r].Cells[2].Value = info.m_strText2;
                            m_bDataChanged = true;
                        }
                        else
                        {
                            m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                        }
                        // Both outcomes of the insert end the loop; a failed insert shows the
                        // database's last error.
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Edits the selected row, checking for duplicates against the other grid rows. After a
        /// duplicate, only the typed remark is kept for the retry, so name and rate reopen with the
        /// row's stored values.
        /// </summary>
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            if (dataGridViewEx1.CurrentCell == null)
            {
                m_context.MessageBoxEx("请先选择要修改的会员级别!", "", "0");
                return;
            }
            int r = dataGridViewEx1.CurrentCell.RowIndex;
            string strNum = dataGridViewEx1.Rows[r].Cells[1].Value.ToString();
            string strText1 = dataGridViewEx1.Rows[r].Cells[0].Value.ToString();
            string strText2 = dataGridViewEx1.Rows[r].Cells[2].Value.ToString();
            string sql;
            while (true)
            {
                frmCKInfo info = new frmCKInfo(m_context);
                info.SetText("修改会员级别", strText1, strText2, strNum);

                if (info.ShowDialog() == DialogResult.OK)
                {

                    if (IsExistRecordE(r, info.m_strText1))
                    {
                        m_context.MessageBoxEx("该会员级别已经存在,不允许重复!", "", "0");
                        strText2 = info.m_strText2;
                        continue;
                    }
                    else
                    {
                        // The WHERE clause uses the name from before the edit (strText1), because
                        // this same update may change MK001.
                        sql = string.Format("Update CMSI03 set MK001='{0}',MK002={1},MK003='{2}' where MK001='{3}'",
                            SqlText(info.m_strText1),
                            SqlNum(info.m_strNum1),
                            SqlText(info.m_strText2),
                            SqlText(strText1));
                        if (m_context.m_IDataBase.ExecuteNonquery(sql) > 0)
                        {
                            dataGridViewEx1.Rows[r].Cells[1].Value = info.m_strNum1;
                            dataGridViewEx1.Rows[r].Cells[0].Value = info.m_strText1;
                            dataGridViewEx1.Rows[r].Cells[2].Value = info.m_strText2;
                            m_bDataChanged = true;
                        }
                        else
                        {
                            m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                        }
                        break;
                    }


                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation and deletes by name. The grid row is removed only if the database
        /// reports at least one deleted row; otherwise nothing is shown.
        /// </summary>
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            int r = -1;
            string strCode = "";
            if (dataGridViewEx1.CurrentCell == null)
            {
                m_context.MessageBoxEx("请先选择要删除的会员级别!", "", "0");
                return;
            }
            r = dataGridViewEx1.CurrentCell.RowIndex;
            strCode = dataGridViewEx1.Rows[r].Cells[0].Value.ToString();

            string strMsg = string.Format("确定要删除 {0} ?", strCode);
            if (m_context.MessageBoxEx(strMsg, "提示", "2") == DialogResult.Yes)
            {
                string sql = string.Format("delete from CMSI03 where MK001='{0}'", SqlText(strCode));
                if (m_context.m_IDataBase.ExecuteNonquery(sql) > 0)
                {
                    dataGridViewEx1.Rows.RemoveAt(r);
                    m_bDataChanged = true;
                }
            }

        }
        /// <summary>
        /// Hands the selected level to the caller. DialogResult.Yes is what PerformAction counts as
        /// a successful pick.
        /// </summary>
        private void vistaButton4_Click(object sender, EventArgs e)
        {
            int r = -1;
            if (dataGridViewEx1.CurrentCell == null)
            {
                m_context.MessageBoxEx("请先选择一个会员级别!", "", "0");
                return;
            }
            r = dataGridViewEx1.CurrentCell.RowIndex;
            m_TextSelect = dataGridViewEx1.Rows[r].Cells[0].Value.ToString();
            m_TextSelect2 = dataGridViewEx1.Rows[r].Cells[1].Value.ToString();
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }
        private void CheckVipStep(string strName)
        {
        }
        private void frmUnits_Load(object sender, EventArgs e)
        {

        }

        private void dataGridViewEx1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Re-reads the table, so rows changed elsewhere appear.
        /// </summary>
        private void vistaButton5_Click(object sender, EventArgs e)
        {
            this.LoadData();
        }


    }
}
