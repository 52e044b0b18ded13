/*
 * Manages purchase receipts in two grids: a list of receipt headers (dataGridViewEx1, 16 columns)
 * and the detail lines of the receipt on show (dataGridViewEx2). LoadData or a query fills the
 * list through ShowDataSet. Moving to a list row runs SelectRow, which copies the header into the
 * edit fields and loads the lines with LoadPURI10. m_oprType is -1 while browsing, 0 while adding
 * (entered through StartAddFrom) and 1 while modifying. btnOK checks the lines, then OnAdd or
 * OnModify writes the header and rewrites every line inside one database transaction. m_bLoading
 * keeps the list's row events from reloading the header while rows are filled or saved.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.SkinForm;
using UILibrary.DataGridViewEx;

namespace PurPlugins
{
    public partial class PURI09 : VistaSkinForm
    {
        #region 校验
        /// <summary>
        /// 校验DLL的MD5: AstPlugins.dll 的MD5由授权库(AstPlugins.dll)与授权服务库(WsckPlugins.dll)各算一次,
        /// 两者都成功且一致才通过. 取不到(库不存在、无法加载、出错)即不通过. bShowMsg为true时不通过则提示重装并退出程序.
        /// </summary>
        public bool CheckDllMD5(bool bShowMsg)
        {
            // Stays false unless the try block gets through both library calls; every early exit
            // and every exception keeps the check failing.
            bool bOK = false;
            string strPath = string.Format("{0}\\AstPlugins.dll", Application.StartupPath.ToLower());
            // The key is the two-digit day, four-digit year and two-digit month, eight characters
            // in all. After they are reversed, both library calls get the same key, and it changes
            // from one calendar day to the next.
            char[] key = string.Format("{0:00}{1:0000}{2:00}", DateTime.Now.Day, DateTime.Now.Year, DateTime.Now.Month).ToCharArray();
            Array.Reverse(key);
            string strKey = new string(key);
            // The two buffers start with different characters, so a match cannot come from their
            // starting contents alone; each library must have written its result.
            string strMD5 = new string('0', 60);
            string strMD5Check = new string('1', 60);
            try
            {
                // The calls short-circuit: the file must exist, and Ast_Mud runs only when get_md5
                // returned more than zero. A result of zero or less from either call leaves bOK
                // false.
                if (System.IO.File.Exists(strPath) && get_md5(strPath, ref strMD5, strKey) > 0 && Ast_Mud(strPath, ref strMD5Check, strKey) > 0)
                {
                    // An empty or blank digest fails even when both sides are equal.
                    bOK = strMD5 != null && strMD5.Trim() != "" && strMD5 == strMD5Check;
                }
            }
            catch
            {
                // Any exception counts as failure, for example a library that cannot be loaded or
                // called.
                bOK = false;
            }
            // bShowMsg only decides whether the reinstall path runs; the value returned is the
            // same either way.
            if (!bOK && bShowMsg)
            {
                ShowNeedReInstall();
            }
            return bOK;
        }
        #endregion

        #region 加载
        /// <summary>
        /// LoadConfig runs first so that the two option menu items match the stored settings before
        /// the form is used.
        /// </summary>
        private void PURI09_Load(object sender, EventArgs e)
        {
            LoadConfig();
            // 采购人员: 操作员姓名
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MD002 from ADMI03 order by MD001");
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows) comboBoxEx2.Items.Add(dr[0].ToString());
                ds.Dispose();
            }
        }

        /// <summary>
        /// Each option is stored as "1" or "0". Any other value, including a missing one, reads as
        /// false. mbtnPayWhenVerify_Click writes its flag back with SetConfigString.
        /// </summary>
        private void LoadConfig()
        {
            m_bPayWhenVerify = m_context.GetConfigValue("PurPayWhenVerify") == "1";
            mbtnPayWhenVerify.Checked = m_bPayWhenVerify;
            m_bVerifyWhenSave = m_context.GetConfigValue("PurVerifyWhenSave") == "1";
            mbtnVerifyWhenSave.Checked = m_bVerifyWhenSave;
        }

        /// <summary>
        /// Always paired with m_strQueryNow. ShowDataSet binds these values whatever SQL it is
        /// given, so each place that sets the query (LoadData, btnQuery_Click) sets the values too,
        /// and btnRefresh_Click reruns both.
        /// </summary>
        private object[] m_QueryValues = new object[0];   //当前查询(m_strQueryNow)的参数值

        /// <summary>
        /// 加载进货单列表; strPurID不为空时只加载该单据.
        /// </summary>
        public void LoadData(string strPurID)
        {
            // Rebuilds the permission table (q_table), then puts the form into browse mode with
            // the edit buttons off, before any data is read.
            InitQTable();
            Q_Control();
            m_oprType = -1;
            EnableButton(false);
            tabPage2.Enabled = true;
            // Without view permission, clears the header fields and the list and returns without
            // querying.
            if (!q_table.enable_view)
            {
                ClearButtonText();
                dataGridViewEx1.Rows.Clear();
                return;
            }
            // An empty id lists every receipt. Otherwise only the receipt whose TG001 is bound to
            // @p0 from m_QueryValues is listed.
            string strWhere = strPurID == "" ? "" : " where TG001=@p0";
            m_QueryValues = new object[] { strPurID };
            // The 16 selected columns land index for index in dataGridViewEx1. SelectRow, OnAdd,
            // OnModify and btnOK_Click rely on these positions, for example 8 = TG008 verify flag,
            // 12 = TG012 pay flag, 9 and 11 = the two operator names. ADMI03 is joined twice, once
            // under QADMI03 with renamed columns, so that the names for TG010 and TG009 can sit
            // side by side. Results are capped at 1000 rows, newest TG003 first.
            m_strQueryNow = "select TOP 1000 TG001,TG002,MA003,TG005,TG006,TG003,TG004,TG007,TG008,MD002,TG011,QMD002,TG012,TG017,TG018,TG019 FROM ((PURI09 LEFT JOIN PURI01 ON PURI09.TG002 = PURI01.MA001) LEFT JOIN ADMI03 ON PURI09.TG010 = ADMI03.MD001) LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON PURI09.TG009 = QADMI03.QMD001" + strWhere + " order by TG003 DESC";
            ShowDataSet(m_strQueryNow);
        }

        private void ShowWorkingMode(string strMsg)
        {
            toolStripStatusLabel2.Text = strMsg;
        }

        /// <summary>
        /// now is the 1-based position; 0 means the list is empty.
        /// </summary>
        private void ShowRecordNumber(int now, int count)
        {
            toolStripStatusLabel4.Text = string.Format(" {0} / {1} ", now, count);
        }

        private void ShowDataSet(string strSQL)
        {
            if (!q_table.enable_view) return;
            // Set before the grid is cleared and refilled, so RowEnter and CellClick ignore the
            // rows being added.
            m_bLoading = true;
            try
            {
                dataGridViewEx1.Rows.Clear();
                dataGridViewEx1.EnabledAutoSizeMode(false);
                // Uses m_QueryValues, not values passed in, so the caller must have set them to
                // match strSQL.
                DataSet ds = m_context.m_IDataBase.GetDataSet(strSQL, 0, m_QueryValues);
                if (ds != null)
                {
                    int iCount = ds.Tables[0].Rows.Count;
                    for (int i = 0; i < iCount; i++)
                    {
                        int rowIndex = dataGridViewEx1.Rows.Add();
                        // Copies exactly the first 16 result columns into the first 16 grid
                        // columns; both must have at least that many.
                        for (int j = 0; j < 16; j++)
                        {
                            dataGridViewEx1[j, rowIndex].Value = ds.Tables[0].Rows[i][j].ToString();
                        }
                    }
                    // Shows 1 / n when rows were found, else 0 / 0.
                    ShowRecordNumber(iCount > 0 ? 1 : 0, iCount);
                    ds.Dispose();
                    ds = null;
                }
            }
            catch (Exception err)
            {
                // The exception is caught here, so the lines below still run and m_bLoading is
                // always reset.
                m_context.MessageBoxEx(err.ToString(), "", "0");
            }
            m_bLoading = false;
            dataGridViewEx1.EnabledAutoSizeMode(true);
            // Runs after m_bLoading is cleared, so any row events it raises are handled and not
            // ignored.
            GotoFirest();
            ShowWorkingMode("浏览");
        }

        /// <summary>
        /// 把列表中的一行显示到表头,并加载其明细.
        /// </summary>
        private void SelectRow(int rowIndex)
        {
            // A null cell value throws on ToString. The catch then leaves the fields set so far
            // and skips the rest, including the line load and the counter.
            try
            {
                // Negative or stale indexes from grid events are ignored.
                if (rowIndex >= 0 && rowIndex < dataGridViewEx1.RowCount)
                {
                    textBox0.Text = dataGridViewEx1[0, rowIndex].Value.ToString();
                    textBox1.Text = dataGridViewEx1[1, rowIndex].Value.ToString();
                    textBox2.Text = dataGridViewEx1[2, rowIndex].Value.ToString();
                    // Column 3 (TG005) goes to comboBoxEx1 and column 4 (TG006) to the purchaser
                    // list. Column 5 (TG003, the creation time) is not shown; column 6 (TG004) is
                    // the receipt date.
                    comboBoxEx1.Text = dataGridViewEx1[3, rowIndex].Value.ToString();
                    comboBoxEx2.Text = dataGridViewEx1[4, rowIndex].Value.ToString();
                    dateTimePicker1.SetDateTime(dataGridViewEx1[6, rowIndex].Value.ToString());
                    textBox3.Text = dataGridViewEx1[7, rowIndex].Value.ToString();
                    textBox4.Text = dataGridViewEx1[9, rowIndex].Value.ToString();
                    textBox5.Text = dataGridViewEx1[10, rowIndex].Value.ToString();
                    textBox8.Text = dataGridViewEx1[11, rowIndex].Value.ToString();
                    // Column 8 holds the verify flag and column 12 the pay flag; together they
                    // decide which buttons are enabled.
                    ShowVerifyInfo(dataGridViewEx1[8, rowIndex].Value.ToString(), dataGridViewEx1[12, rowIndex].Value.ToString());
                    // Uses the number just written to textBox0, so the lines always match the
                    // header on show.
                    LoadPURI10(textBox0.Text);
                    ShowRecordNumber(rowIndex + 1, dataGridViewEx1.RowCount);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 加载进货单明细
        /// </summary>
        private void LoadPURI10(string strID)
        {
            // Result columns: 0 product, 1–2 product texts, 3 unit, 4–8 TH005, TH006, TH007, TH008
            // and TH010, 9 cost MB013, 10–12 TH011 to TH013, 13–16 the product's unit data MB005
            // to MB008, 17 TH025. UpdateBodyData writes the same cells back to these fields.
            string strSQL = "select TH003,MB002,MB003,TH004,TH005,TH006,TH007,TH008,TH010,MB013,TH011,TH012,TH013,MB005,MB006,MB007,MB008,TH025 FROM PURI10 LEFT JOIN INVI15 ON PURI10.TH003 = INVI15.MB001 where TH001=@p0 order by TH002 asc";
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSQL, 0, strID);
            // The grid is cleared before the null check, so a failed query leaves no lines on
            // screen.
            dataGridViewEx2.Rows.Clear();
            if (ds == null) return;
            dataGridViewEx2.EnabledAutoSizeMode(false);
            try
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = ds.Tables[0].Rows[i];
                    int rowIndex = dataGridViewEx2.Rows.Add();
                    DataGridViewRow row = dataGridViewEx2.Rows[rowIndex];
                    row.Cells[0].Value = dr[0].ToString();
                    // TH025 rides in the product cell's Tag; the gift buttons set it to "GIFT" or
                    // "", and UpdateBodyData saves it back as TH025.
                    row.Cells[0].Tag = dr[17].ToString();
                    row.Cells[1].Value = dr[1].ToString();
                    row.Cells[2].Value = dr[2].ToString();
                    string strUnit = dr[3].ToString(), strMB005 = dr[13].ToString(), strMB006 = dr[14].ToString(), strMB007 = dr[15].ToString(), strMB008 = dr[16].ToString();
                    ((DataGridViewComboBoxCell)row.Cells[3]).Items.Clear();
                    ((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(strMB005);
                    // When MB006 is "1" the product has two units, and the cell Tag holds MB008,
                    // the number of MB007 units in one MB005 unit. Otherwise the Tag is "1".
                    // ComboBox_SelectedIndexChanged reads this Tag as the conversion rate.
                    if (strMB006 == "1")
                    {
                        ((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(strMB007);
                        row.Cells[3].Tag = strMB008;
                    }
                    else row.Cells[3].Tag = "1";
                    // A stored unit that is not among the items leaves the cell empty, and
                    // CheckBodyDataIsOK then rejects the line on save.
                    if (((DataGridViewComboBoxCell)row.Cells[3]).Items.Contains(strUnit)) row.Cells[3].Value = strUnit;
                    row.Cells[4].Value = dr[4].ToString();
                    row.Cells[5].Value = dr[5].ToString();
                    row.Cells[6].Value = string.Format("{0:f2}", dr[6]);
                    row.Cells[7].Value = string.Format("{0:f2}", dr[7]);
                    // Fills the warehouse list of this row's cell, one INVI12 query per line,
                    // before the stored warehouse is matched against it.
                    LoadCK(rowIndex, 8);
                    if (((DataGridViewComboBoxCell)row.Cells[8]).Items.Contains(dr[8].ToString())) row.Cells[8].Value = dr[8].ToString();
                    // 成本价按所选单位显示,Tag保存原值
                    string strCost = dr[9].ToString();
                    // The Tag keeps the cost for one MB005 unit, so that unit changes can
                    // recompute from it. Example: MB013 "24.00", MB008 "12" and the line in MB007
                    // gives 2.00 on screen.
                    row.Cells[9].Tag = strCost;
                    row.Cells[9].Value = strCost;
                    if (strUnit == strMB007 && strMB006 == "1" && strCost != "")
                    {
                        row.Cells[9].Value = string.Format("{0:f2}", double.Parse(strCost, System.Globalization.NumberStyles.Number) / int.Parse(strMB008));
                    }
                    row.Cells[10].Value = dr[10].ToString();
                    row.Cells[11].Value = dr[11].ToString();
                    // TH013 is shown only for lines that carry an order number in TH012.
                    row.Cells[12].Value = dr[11].ToString() == "" ? "" : dr[12].ToString();
                }
            }
            catch
            {
            }
            // Reached even after the catch; lines filled before a parse failure (for example a
            // non-numeric MB008) stay in the grid.
            ds.Dispose();
            dataGridViewEx2.EnabledAutoSizeMode(true);
            SetGiftMode();
            ShowTotalInfo();
        }

        /// <summary>
        /// 载入仓库列表到明细的仓库下拉格
        /// </summary>
        private void LoadCK(int rowIndex, int colIndex)
        {
            DataGridViewComboBoxCell cell = dataGridViewEx2.Rows[rowIndex].Cells[colIndex] as DataGridViewComboBoxCell;
            if (cell == null) return;
            cell.Items.Clear();
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MR001 from INVI12 order by MR003");
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    cell.Items.Add(dr[0].ToString());
                }
                ds.Dispose();
            }
        }

        public void ShowTotalInfo()
        {
            // Sums lines, quantity and amount for the footer; the new-row placeholder is left out
            // of the count.
            int iCount = 0;
            double dMoney = 0;
            int iRowCount = dataGridViewEx2.Rows.Count;
            if (dataGridViewEx2.AllowUserToAddRows) iRowCount--;
            for (int i = 0; i < iRowCount; i++)
            {
                try
                {
                    // EditedFormattedValue includes text still being typed in the quantity cell. A
                    // value int.Parse rejects adds nothing, and the other lines are still counted.
                    iCount += int.Parse(dataGridViewEx2[4, i].EditedFormattedValue.ToString(), System.Globalization.NumberStyles.Number);
                }
                catch { }
                try
                {
                    // The amount comes from column 7's committed Value; a blank or bad value adds
                    // 0.
                    dMoney += double.Parse(dataGridViewEx2[7, i].Value.ToString(), System.Globalization.NumberStyles.Number);
                }
                catch { }
            }
            // The guard keeps the line count from showing a negative number.
            textBox9.Text = iRowCount < 0 ? "0" : iRowCount.ToString();
            textBox6.Text = iCount.ToString();
            // OnAdd and OnModify save this text as TG016, so the footer must be current before a
            // save.
            textBox7.Text = string.Format("{0:f2}", dMoney);
        }

        /// <summary>
        /// 审核状态: Y 已审核, V 已作废, 其他未审核; 付款码 Y 为已付款.
        /// </summary>
        private void ShowVerifyInfo(string strIsVerify, string strIsPay)
        {
            // The paid icon depends only on the pay flag, whatever the verify state is.
            picPayOK.Visible = strIsPay == "Y";
            // Verified: the receipt can no longer be changed, deleted or verified again, but it
            // can be unverified, frozen and printed. Payment is allowed only while it is unpaid.
            if (strIsVerify == "Y")
            {
                picVerify.Visible = true;
                picVerify.BackgroundImage = Resource1.Verify;
                btnModify.Enabled = false;
                mbtnModify.Enabled = false;
                btnDelete.Enabled = false;
                mbtnDelete.Enabled = false;
                btnVerify.Enabled = false;
                btnVerifyCancel.Enabled = true;
                btnFreeze.Enabled = true;
                btnPayment.Enabled = strIsPay != "Y";
                btnPrint.Enabled = true;
            }
            else if (strIsVerify == "V")
            {
                picVerify.Visible = true;
                picVerify.BackgroundImage = Resource1.Freeze;
                btnModify.Enabled = false;
                mbtnModify.Enabled = false;
                btnDelete.Enabled = false;
                mbtnDelete.Enabled = false;
                btnVerify.Enabled = false;
                btnVerifyCancel.Enabled = false;
                btnFreeze.Enabled = false;
                btnPayment.Enabled = false;
                btnPrint.Enabled = false;
            }
            else
            {
                picVerify.Visible = false;
                btnModify.Enabled = true;
                mbtnModify.Enabled = true;
                btnDelete.Enabled = true;
                mbtnDelete.Enabled = true;
                btnVerify.Enabled = true;
                btnVerifyCancel.Enabled = false;
                btnFreeze.Enabled = true;
                btnPayment.Enabled = false;
                btnPrint.Enabled = true;
            }
        }
        #endregion

        #region 编码
        private void GetCodingNow()
        {
            // Cleared first, so a failed plugin call leaves "no coding rule" and a manually typed
            // number in effect.
            m_strCodingNow = "";
            m_strCodingIndex = "0";
            // Asks CmsPlugin for the next number of the PURI09 coding rule. ResultString1 is the
            // number and ResultString2 the index that UseCodingNow later hands back with
            // USECODING.
            IPluginReturn ret = m_context.evExcutePluginEx("CmsPlugin", "GETCODING", 1, "PURI09", "", "", "", "", "", "", "");
            if (ret != null && ret.ResultOK)
            {
                m_strCodingNow = ret.ResultString1;
                m_strCodingIndex = ret.ResultString2;
                textBox0.Text = m_strCodingNow;
                // An empty number means no automatic numbering, so the user types the number;
                // otherwise the box is locked and focus moves on to the supplier.
                if (m_strCodingNow == "")
                {
                    textBox0.ReadOnly = false;
                }
                else
                {
                    textBox0.ReadOnly = true;
                    textBox1.Focus();
                }
            }
        }

        private bool UseCodingNow()
        {
            // Nothing is used up when the box no longer holds the number that was offered, for
            // example after the user typed another one.
            if (textBox0.Text != m_strCodingNow) return false;
            IPluginReturn ret = m_context.evExcutePluginEx("CmsPlugin", "USECODING", 1, "PURI09", m_strCodingIndex, "", "", "", "", "", "");
            return ret != null && ret.ResultOK;
        }
        #endregion

        #region 保存
        /// <summary>
        /// Returns "" when every line is complete; otherwise returns a message, with the first bad
        /// cell made current.
        /// </summary>
        private string CheckBodyDataIsOK()
        {
            int rowCount = dataGridViewEx2.RowCount;
            if (dataGridViewEx2.AllowUserToAddRows) rowCount--;
            if (rowCount <= 0) return "请输入进货明细!";
            try
            {
                // Moving the current cell ends an edit in progress, so the checks below read
                // committed values.
                dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[rowCount - 1].Cells[0];
                for (int i = 0; i < rowCount; i++)
                {
                    int iErrorCol = -1;
                    string strHint = "";
                    string strName = dataGridViewEx2[1, i].Value == null ? "" : dataGridViewEx2[1, i].Value.ToString().Trim();
                    string strUnit = dataGridViewEx2[3, i].Value == null ? "" : dataGridViewEx2[3, i].Value.ToString().Trim();
                    string strQty = dataGridViewEx2[4, i].Value == null ? "" : dataGridViewEx2[4, i].Value.ToString().Trim();
                    string strCK = dataGridViewEx2[8, i].Value == null ? "" : dataGridViewEx2[8, i].Value.ToString().Trim();
                    int iQty = 0;
                    // Checks run in this order and the first failure on a line wins: a product
                    // name (empty when the code matched no product), a unit, a positive whole
                    // quantity, then a warehouse.
                    if (strName == "")
                    {
                        iErrorCol = 0;
                        strHint = dataGridViewEx2.Columns[0].HeaderText + "不正确或者已经停用";
                    }
                    else if (strUnit == "")
                    {
                        iErrorCol = 3;
                        strHint = dataGridViewEx2.Columns[3].HeaderText + "请选择正确,如果不存在可选单位,请先给商品添加单位.";
                    }
                    else if (!int.TryParse(strQty, System.Globalization.NumberStyles.Number, null, out iQty) || iQty <= 0)
                    {
                        iErrorCol = 4;
                        strHint = dataGridViewEx2.Columns[4].HeaderText + "必须为大于零的整数";
                    }
                    else if (strCK == "")
                    {
                        iErrorCol = 8;
                        strHint = dataGridViewEx2.Columns[8].HeaderText + "请选择正确";
                    }
                    if (iErrorCol != -1)
                    {
                        dataGridViewEx2.SetCurrentCell(i, iErrorCol);
                        // Example: the third line without a warehouse reports row 3 and the header
                        // text of column 8.
                        return string.Format("第 {0} 行的进货信息不完整\r\n\r\n原因: <{1}> .", i + 1, strHint);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception text is returned as the message, so btnOK_Click treats it as a
                // failed check.
                return e.ToString();
            }
            return "";
        }

        private static string CellText(DataGridViewCell cell)
        {
            return cell.Value == null ? "" : cell.Value.ToString().Trim();
        }

        private static double ToNumber(string strValue)
        {
            // Text that does not parse gives 0; "" gives 0 and "1,234.50" gives 1234.5.
            double d = 0;
            double.TryParse(strValue, System.Globalization.NumberStyles.Number, null, out d);
            return d;
        }

        /// <summary>
        /// 重写进货单明细(PURI10), 在调用者的事务内. 成功返回1.
        /// </summary>
        private int UpdateBodyData(string strID, int TransID)
        {
            // Lines are rewritten as a whole: delete them all, then insert from the grid, all on
            // the caller's TransID. Only -1 counts as failure, so a new receipt with no stored
            // lines (0 rows deleted) goes on. A return of 0 tells the caller to roll back.
            if (m_context.m_IDataBase.ExecuteNonquery("delete from PURI10 where TH001=@p0", TransID, strID) == -1) return 0;
            int rowCount = dataGridViewEx2.RowCount;
            if (dataGridViewEx2.AllowUserToAddRows) rowCount--;
            // Every line gets the header's date as TH023.
            string strDate = dateTimePicker1.GetShortDateString();
            for (int i = 0; i < rowCount; i++)
            {
                DataGridViewRow row = dataGridViewEx2.Rows[i];
                string strOrderID = CellText(row.Cells[11]);
                // TH002 is the 1-based grid position, which LoadPURI10's order by TH002 uses to
                // restore line order. TH018 is always 'N'. The displayed cost (column 9) and
                // product texts are not saved.
                string strSQL = "insert into PURI10(TH001,TH002,TH003,TH004,TH005,TH006,TH007,TH008,TH010,TH011,TH012,TH013,TH018,TH023,TH025) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,'N',@p12,@p13)";
                // Numbers go through ToNumber, so bad cell text is saved as 0. TH013 is 0 when the
                // line has no order number, and TH025 is the product cell's Tag.
                if (m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID,
                    strID, i + 1, CellText(row.Cells[0]), CellText(row.Cells[3]), ToNumber(CellText(row.Cells[4])), ToNumber(CellText(row.Cells[5])),
                    ToNumber(CellText(row.Cells[6])), ToNumber(CellText(row.Cells[7])), CellText(row.Cells[8]), CellText(row.Cells[10]),
                    strOrderID, strOrderID == "" ? 0 : ToNumber(CellText(row.Cells[12])), strDate, row.Cells[0].Tag == null ? "" : row.Cells[0].Tag.ToString()) == -1) return 0;
            }
            return 1;
        }

        /// <summary>
        /// Returns 0 when a check fails and its message was already shown, -1 when the database
        /// write failed (btnOK_Click then shows GetLastError), and a positive row count on success.
        /// </summary>
        private int OnAdd()
        {
            if (textBox0.Text == "")
            {
                m_context.MessageBoxEx("单据编号不能为空", "", "0");
                textBox0.Focus();
                return 0;
            }
            // textBox2 holds the supplier name found for the code in textBox1; an empty name means
            // no valid supplier, so focus goes to the code box.
            if (textBox2.Text == "")
            {
                m_context.MessageBoxEx("请选择一个正确的供应商.", "", "0");
                textBox1.Focus();
                return 0;
            }
            int i = 0;
            // A taken number with manual numbering stops the save. With a coding rule, a new
            // number is fetched on each pass. After more than five passes, a still-taken number is
            // used up through UseCodingNow, so the next GETCODING moves past it. The loop gives up
            // when i reaches 100.
            while (IsExistRecord(textBox0.Text) && i < 100)
            {
                // Also reached when GetCodingNow failed on an earlier pass and cleared
                // m_strCodingNow.
                if (m_strCodingNow == "")
                {
                    m_context.MessageBoxEx("该单据编号已经存在,请使用其他编号!", "", "0");
                    textBox0.Focus();
                    return 0;
                }
                GetCodingNow();
                if (i > 5 && IsExistRecord(textBox0.Text)) UseCodingNow();
                i++;
            }
            if (i > 98)
            {
                m_context.MessageBoxEx("根据编码原则取单据编码时出错,单据编号已经存在,请改为其他编号后再保存!", "", "0");
                textBox0.Focus();
                textBox0.ReadOnly = false;
                return 0;
            }
            // Saved as TG003, the creation time the list sorts by, and also put into list column 5
            // below.
            string strNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // A new receipt starts unverified (TG008 'N') and unpaid (TG012 'N'). TG009 gets the
            // current user through @p7, TG016 gets the footer total, and TG010 and TG011 start
            // empty.
            string strSQL = "insert into PURI09(TG001,TG002,TG003,TG004,TG005,TG006,TG007,TG008,TG009,TG010,TG011,TG012,TG015,TG016,TG017,TG018,TG019) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,'N',@p7,'','','N','N',@p8,0,0,0)";
            // Every statement of this save uses this id, and each path ends in exactly one commit
            // or rollback.
            int TransID = m_context.m_IDataBase.TransBegin();
            int iRet = m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID,
                textBox0.Text, textBox1.Text, strNow, dateTimePicker1.GetShortDateString(), comboBoxEx1.Text, comboBoxEx2.Text, textBox3.Text, m_context.ErpUserID, ToNumber(textBox7.Text));
            // The header insert must touch at least one row and every line must be written before
            // anything is committed.
            if (iRet > 0 && UpdateBodyData(textBox0.Text, TransID) > 0)
            {
                m_context.m_IDataBase.TransCommit(TransID);
                // Appends the new receipt to the list instead of querying again, using the same
                // 16-column layout as LoadData's query, so SelectRow and ShowVerifyInfo can read
                // it.
                int rowIndex = dataGridViewEx1.Rows.Add();
                string[] values = { textBox0.Text, textBox1.Text, textBox2.Text, comboBoxEx1.Text, comboBoxEx2.Text, strNow, dateTimePicker1.GetShortDateString(), textBox3.Text, "N", "", "", textBox8.Text, "N", "0", "0", "0" };
                for (int j = 0; j < values.Length; j++) dataGridViewEx1[j, rowIndex].Value = values[j];
                // Verity and the next save find the new receipt's list row through this index.
                m_iLastSelectRow = rowIndex;
                // Runs only after the commit, so a failed save does not use up the number.
                UseCodingNow();
                return iRet;
            }
            m_context.m_IDataBase.TransRollback(TransID);
            return -1;
        }

        /// <summary>
        /// Same return codes as OnAdd: 0 when the supplier check fails, -1 on a database failure,
        /// positive on success.
        /// </summary>
        private int OnModify()
        {
            if (textBox2.Text == "")
            {
                m_context.MessageBoxEx("请选择一个正确的供应商.", "", "0");
                textBox1.Focus();
                return 0;
            }
            // Only supplier, date, the two combo fields, memo and total change. TG001 is the key
            // and is locked during modify. The flags, creator and creation time stay as they are.
            string strSQL = "update PURI09 set TG002=@p0,TG004=@p1,TG005=@p2,TG006=@p3,TG007=@p4,TG016=@p5 where TG001=@p6";
            int TransID = m_context.m_IDataBase.TransBegin();
            int iRet = m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID,
                textBox1.Text, dateTimePicker1.GetShortDateString(), comboBoxEx1.Text, comboBoxEx2.Text, textBox3.Text, ToNumber(textBox7.Text), textBox0.Text);
            // iRet is 0 when no receipt has this number, which skips the line rewrite and rolls
            // back.
            if (iRet > 0 && UpdateBodyData(textBox0.Text, TransID) > 0)
            {
                m_context.m_IDataBase.TransCommit(TransID);
                // Set by btnModify_Click; column 0 is not updated because the number cannot change
                // during modify.
                int rowIndex = m_iLastSelectRow;
                dataGridViewEx1[1, rowIndex].Value = textBox1.Text;
                dataGridViewEx1[2, rowIndex].Value = textBox2.Text;
                dataGridViewEx1[3, rowIndex].Value = comboBoxEx1.Text;
                dataGridViewEx1[4, rowIndex].Value = comboBoxEx2.Text;
                dataGridViewEx1[6, rowIndex].Value = dateTimePicker1.GetShortDateString();
                dataGridViewEx1[7, rowIndex].Value = textBox3.Text;
                return iRet;
            }
            m_context.m_IDataBase.TransRollback(TransID);
            return -1;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            HideToolTip();
            // Lines are checked before the mode, so neither save path runs with incomplete lines.
            string strMsg = CheckBodyDataIsOK();
            if (strMsg != "")
            {
                m_context.MessageBoxEx(strMsg, "", "0");
                return;
            }
            // Set for the whole save so that list changes do not reload the header. Every return
            // below clears it again.
            m_bLoading = true;
            int iRet = 0;
            // m_oprType 0 saves a new receipt, 1 saves a change; in browse mode (-1) nothing is
            // written.
            if (m_oprType == 0)
            {
                if (!q_table.enable_add)
                {
                    m_context.MessageBoxEx("您没有新增加的权限", "", "0");
                    m_bLoading = false;
                    return;
                }
                iRet = OnAdd();
                // After an add the form stays in add mode for the next receipt: fields cleared,
                // creator name refilled and a new number fetched.
                if (iRet > 0)
                {
                    // 保存后立刻自动审核
                    if (m_bVerifyWhenSave && q_table.enable_verify)
                    {
                        // Automatic verify needs both the save-and-verify option and verify
                        // permission.
                        Verity(textBox0.Text, 0, m_iLastSelectRow);
                    }
                    m_bAddFromTempl = false;
                    ClearButtonText();
                    ShowRecordNumber(m_iLastSelectRow + 1, dataGridViewEx1.RowCount);
                    SetToolTip(textBox0, "可以继续添加下一条. 要退出编辑请点击<取消>.", "添加成功!                        ", UILibrary.BalloonToolTip.BalloonAlignment.BottomMiddle);
                    ShowToolTip(5000);
                    textBox8.Text = GetPersionName(m_context.ErpUserID);
                    GetCodingNow();
                }
            }
            else if (m_oprType == 1)
            {
                if (!q_table.enable_modify)
                {
                    m_context.MessageBoxEx("您没有修改的权限", "", "0");
                    m_bLoading = false;
                    return;
                }
                iRet = OnModify();
                if (iRet > 0)
                {
                    // A successful change returns the form to browse mode and updates the buttons
                    // from the list row's flags in columns 8 and 12.
                    EnableButton(false);
                    tabPage2.Enabled = true;
                    tabControlEx1.Refresh();
                    m_oprType = -1;
                    ShowVerifyInfo(dataGridViewEx1[8, m_iLastSelectRow].Value.ToString(), dataGridViewEx1[12, m_iLastSelectRow].Value.ToString());
                    SetToolTip(textBox0, "已成功修改!", "修改成功!", UILibrary.BalloonToolTip.BalloonAlignment.BottomMiddle);
                    ShowToolTip(5000);
                    ShowWorkingMode("浏览");
                }
            }
            // 0 means a message was already shown; only -1 fetches the database error.
            if (iRet == -1)
            {
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
            }
            m_bLoading = false;
        }
        #endregion

        #region 功能操作
        private void btnAddMenu_Click(object sender, EventArgs e)
        {
            HideToolTip();
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!q_table.enable_modify)
            {
                m_context.MessageBoxEx("您没有修改的权限!", "", "0");
                return;
            }
            int rowIndex = dataGridViewEx1.CurrentCell == null ? -1 : dataGridViewEx1.CurrentCell.RowIndex;
            // Needs both a receipt in the header and a current list row; otherwise it switches to
            // the list tab.
            if (textBox0.Text == "" || rowIndex < 0)
            {
                m_context.MessageBoxEx("请先选择要修改的进货单", "", "0");
                tabControlEx1.SelectTab(1);
                return;
            }
            m_iLastSelectRow = rowIndex;
            EnableButton(true);
            ShowWorkingMode("修改");
            tabControlEx1.SelectTab(0);
            // The list tab is disabled and tabControlEx1_Selecting cancels tab changes while
            // m_oprType is not -1, which keeps the user on the edit tab until save or cancel.
            tabPage2.Enabled = false;
            tabControlEx1.Refresh();
            // The number is locked because OnModify uses it as the key in its where clause.
            textBox0.ReadOnly = true;
            textBox1.Focus();
            m_oprType = 1;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!q_table.enable_delete)
            {
                m_context.MessageBoxEx("您没有删除的权限!", "", "0");
                return;
            }
            int rowIndex = dataGridViewEx1.CurrentCell == null ? -1 : dataGridViewEx1.CurrentCell.RowIndex;
            if (textBox0.Text == "" || rowIndex < 0)
            {
                m_context.MessageBoxEx("请先选择要删除的进货单!", "", "0");
                tabControlEx1.SelectTab(1);
                return;
            }
            // Style "2" is a yes/no prompt, and No cancels.
            if (m_context.MessageBoxEx("你确定要删除进货单:" + textBox0.Text, "提示!", "2") == DialogResult.No) return;
            int TransID = m_context.m_IDataBase.TransBegin();
            // Header and lines are deleted in one transaction; only a -1 from either statement
            // rolls back both.
            if (m_context.m_IDataBase.ExecuteNonquery("delete from PURI09 where TG001=@p0", TransID, textBox0.Text) != -1
                && m_context.m_IDataBase.ExecuteNonquery("delete from PURI10 where TH001=@p0", TransID, textBox0.Text) != -1)
            {
                m_context.m_IDataBase.TransCommit(TransID);
                ClearButtonText();
                dataGridViewEx1.Rows.RemoveAt(rowIndex);
                // Selects the row that moved into the deleted one's place, or the one before it
                // when the last row was deleted. Example: deleting index 4 of 5 rows leaves 4 rows
                // and goes to index 3.
                GotoRow(rowIndex < dataGridViewEx1.RowCount ? rowIndex : rowIndex - 1);
            }
            else
            {
                m_context.m_IDataBase.TransRollback(TransID);
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!q_table.enable_view)
            {
                m_context.MessageBoxEx("您没有查询的权限!", "", "0");
                return;
            }
            // The query dialog is created once and kept, so it keeps its settings between queries.
            if (m_frmQueryPur09 == null) m_frmQueryPur09 = new frmQueryPur09(m_context);
            if (m_frmQueryPur09.ShowDialog() == DialogResult.OK)
            {
                m_strQueryNow = m_frmQueryPur09.SQL;
                // SQL and values are stored together so that btnRefresh_Click reruns the same
                // query.
                m_QueryValues = m_frmQueryPur09.Values;
                ShowDataSet(m_strQueryNow);
                if (dataGridViewEx1.RowCount == 0) ClearButtonText();
                // Called directly so that the header shows the first result even when the current
                // row did not change.
                SelectRow(0);
                tabControlEx1.SelectTab(1);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            HideToolTip();
            ClearButtonText();
            // Reruns the last query with its stored values.
            ShowDataSet(m_strQueryNow);
        }

        private void GotoFirest()
        {
            if (dataGridViewEx1.Rows.Count > 0) GotoRow(0);
        }

        private void btnFirest_Click(object sender, EventArgs e)
        {
            HideToolTip();
            GotoFirest();
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            HideToolTip();
            GotoRow(dataGridViewEx1.Rows.Count - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            HideToolTip();
            // With no current row the index is -1, so Next goes to the first row when rows exist.
            int rowIndex = dataGridViewEx1.CurrentCell == null ? -1 : dataGridViewEx1.CurrentCell.RowIndex;
            if (rowIndex < dataGridViewEx1.Rows.Count - 1)
            {
                GotoRow(rowIndex + 1);
            }
            else
            {
                SetToolTip(toolStrip1, "已经是最后一条记录!", "提示! ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                ShowToolTip(1000, true);
            }
        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            HideToolTip();
            // Both the first row and "no current row" show the tip instead of moving.
            int rowIndex = dataGridViewEx1.CurrentCell == null ? -1 : dataGridViewEx1.CurrentCell.RowIndex;
            if (rowIndex > 0)
            {
                GotoRow(rowIndex - 1);
            }
            else
            {
                SetToolTip(toolStrip1, "已经是到第一条记录!", "提示! ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                ShowToolTip(1000, true);
            }
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Ignored while ShowDataSet or a save is running.
            if (m_bLoading) return;
            SelectRow(e.RowIndex);
        }

        private void dataGridViewEx1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (m_bLoading) return;
            // Handles only the single-row list; with more rows, selection goes through RowEnter.
            if (dataGridViewEx1.RowCount == 1) SelectRow(e.RowIndex);
        }

        private void dataGridViewEx1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            tabControlEx1.SelectTab(0);
        }

        private void tabControlEx1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Cancels every tab change while adding or modifying.
            if (m_oprType != -1) e.Cancel = true;
        }
        #endregion

        #region 从采购订单、模版生成
        /// <summary>
        /// Common start of adding from an order or a template. Callers then fill supplier,
        /// purchaser, memo and lines, and call GetCodingNow last.
        /// </summary>
        private void StartAddFrom()
        {
            EnableButton(true);
            ClearButtonText();
            textBox0.Focus();
            ShowWorkingMode("新增");
            tabControlEx1.SelectTab(0);
            tabPage2.Enabled = false;
            tabControlEx1.Refresh();
            dateTimePicker1.SetDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            // Remembers the list row in view so the form can return to it.
            if (dataGridViewEx1.CurrentCell != null)
            {
                m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
            }
            m_oprType = 0;
            // Shows the creator's name, which OnAdd also puts into list column 11.
            textBox8.Text = GetPersionName(m_context.ErpUserID);
        }

        private void btnAddFromPur_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }
            frmSelectVerifyPur dlg = new frmSelectVerifyPur(m_context);
            // Only DialogResult.Yes from the order picker starts an add; its supplier, purchaser,
            // memo and chosen order are copied over.
            if (dlg.ShowDialog() == DialogResult.Yes)
            {
                StartAddFrom();
                textBox1.Text = dlg.m_TextSuplierID;
                comboBoxEx2.Text = dlg.m_TextPurPersionID;
                textBox3.Text = dlg.m_TextMemo;
                AddFromPurid(dlg.m_TextSelect);
                Column13.Visible = false;
                GetCodingNow();
            }
        }

        /// <summary>
        /// 读取采购订单未交的明细
        /// </summary>
        private void AddFromPurid(string strPurID)
        {
            // Result columns: 0–1 order number and line, 2 product, 3–4 product texts, 5 order
            // unit, 6 ordered quantity, 7 the amount already subtracted as delivered, 8 price, 9
            // warehouse, 10–13 unit data MB005 to MB008, 14 cost MB013, 15 TD012. A null DataSet
            // returns before the grid is cleared, so the previous lines stay.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TD001,TD002,TD003,MB002,MB003,TD004,TD005,TD006,TD007,TD010,MB005,MB006,MB007,MB008,MB013,TD012 FROM PURI08 LEFT JOIN INVI15 ON PURI08.TD003 = INVI15.MB001 where TD001=@p0 order by TD002 asc", 0, strPurID);
            if (ds == null) return;
            dataGridViewEx2.Rows.Clear();
            dataGridViewEx2.EnabledAutoSizeMode(false);
            try
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string strUnit = dr[5].ToString(), strPrice = dr[8].ToString(), strMB005 = dr[10].ToString(), strMB006 = dr[11].ToString(), strMB007 = dr[12].ToString(), strMB008 = dr[13].ToString(), strMB013 = dr[14].ToString();
                    // nRate stays 1 unless the order line is in the first unit (MB005) of a
                    // two-unit product; then it becomes MB008.
                    int nRate = 1;
                    // The cast to int drops any fraction, so 2.5 becomes 2.
                    int nQty = (int)double.Parse(dr[6].ToString(), System.Globalization.NumberStyles.Number);
                    if (strMB006 == "1" && strUnit == strMB005)
                    {
                        nRate = int.Parse(strMB008);
                        nQty *= nRate;
                    }
                    // 未交数量(基本单位)
                    nQty -= (int)double.Parse(dr[7].ToString(), System.Globalization.NumberStyles.Number);
                    // Lines already fully delivered are skipped.
                    if (nQty <= 0) continue;
                    string strShowUnit = strUnit, strShowPrice = strPrice;
                    int nShowQty = nQty;
                    // Example with MB008 = 12 and 3 ordered in MB005: 36 − 10 delivered = 26, not
                    // a multiple of 12, so 26 are shown in MB007 at the price divided by 12. With
                    // 12 delivered, 24 remain and show as 2 in MB005 at the order price.
                    if (strMB006 == "1")
                    {
                        if (nQty % nRate != 0)
                        {
                            strShowUnit = strMB007;
                            if (strUnit != strMB007) strShowPrice = string.Format("{0:f2}", double.Parse(strPrice, System.Globalization.NumberStyles.Number) / nRate);
                        }
                        else nShowQty = nQty / nRate;
                    }
                    int rowIndex = dataGridViewEx2.Rows.Add();
                    DataGridViewRow row = dataGridViewEx2.Rows[rowIndex];
                    row.Cells[0].Value = dr[2].ToString();
                    row.Cells[0].Tag = dr[15].ToString();
                    row.Cells[1].Value = dr[3].ToString();
                    row.Cells[2].Value = dr[4].ToString();
                    ((DataGridViewComboBoxCell)row.Cells[3]).Items.Clear();
                    ((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(strMB005);
                    if (strMB006 == "1")
                    {
                        ((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(strMB007);
                        row.Cells[3].Tag = strMB008;
                    }
                    else row.Cells[3].Tag = "1";
                    if (((DataGridViewComboBoxCell)row.Cells[3]).Items.Contains(strShowUnit)) row.Cells[3].Value = strShowUnit;
                    // Amount (column 7) is the shown quantity times the shown price; column 5
                    // starts at 0.
                    row.Cells[4].Value = nShowQty.ToString();
                    row.Cells[5].Value = "0";
                    row.Cells[6].Value = string.Format("{0:f2}", double.Parse(strShowPrice, System.Globalization.NumberStyles.Number));
                    row.Cells[7].Value = string.Format("{0:f2}", nShowQty * double.Parse(strShowPrice, System.Globalization.NumberStyles.Number));
                    row.Cells[9].Tag = strMB013;
                    row.Cells[9].Value = strMB013;
                    if (strShowUnit == strMB007 && strMB006 == "1") row.Cells[9].Value = string.Format("{0:f2}", double.Parse(strMB013, System.Globalization.NumberStyles.Number) / nRate);
                    LoadCK(rowIndex, 8);
                    if (((DataGridViewComboBoxCell)row.Cells[8]).Items.Contains(dr[9].ToString())) row.Cells[8].Value = dr[9].ToString();
                    row.Cells[10].Value = "";
                    // The order number and line go to columns 11 and 12, which UpdateBodyData
                    // saves as TH012 and TH013.
                    row.Cells[11].Value = dr[0].ToString();
                    row.Cells[12].Value = dr[1].ToString();
                }
            }
            catch
            {
            }
            ds.Dispose();
            dataGridViewEx2.EnabledAutoSizeMode(true);
            dataGridViewEx2.RefreshEdit();
            SetGiftMode();
            ShowTotalInfo();
        }

        private void btnAddFromTempl_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }
            PURI16 dlg = new PURI16(m_context);
            dlg.LoadData();
            // Only DialogResult.Yes from the template picker starts an add.
            if (dlg.ShowDialog() == DialogResult.Yes)
            {
                StartAddFrom();
                textBox1.Text = dlg.m_TextSuplierID;
                comboBoxEx2.Text = dlg.m_TextPurPersionID;
                textBox3.Text = dlg.m_TextMemo;
                AddFromPurTempl(dlg.m_TextSelect);
                Column13.Visible = false;
                GetCodingNow();
                // Set after the lines are loaded; btnOK_Click clears it after a successful add.
                m_bAddFromTempl = true;
            }
        }

        /// <summary>
        /// 读取进货单模版(PURI17)的明细
        /// </summary>
        private void AddFromPurTempl(string strTemplID)
        {
            // Result columns: 0 product, 1–2 product texts, 3 unit, 4 quantity, 5 price, 6 amount,
            // 7 warehouse, 8 TM011, 9–12 unit data, 13 cost, 14 TM025. Quantities are copied as
            // stored, and no order link is set.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TM003,MB002,MB003,TM004,TM005,TM007,TM008,TM010,TM011,MB005,MB006,MB007,MB008,MB013,TM025 FROM PURI17 LEFT JOIN INVI15 ON PURI17.TM003 = INVI15.MB001 where TM001=@p0 order by TM002 asc", 0, strTemplID);
            if (ds == null) return;
            dataGridViewEx2.Rows.Clear();
            dataGridViewEx2.EnabledAutoSizeMode(false);
            try
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string strUnit = dr[3].ToString(), strMB005 = dr[9].ToString(), strMB006 = dr[10].ToString(), strMB007 = dr[11].ToString(), strMB008 = dr[12].ToString(), strMB013 = dr[13].ToString();
                    int rowIndex = dataGridViewEx2.Rows.Add();
                    DataGridViewRow row = dataGridViewEx2.Rows[rowIndex];
                    row.Cells[0].Value = dr[0].ToString();
                    row.Cells[0].Tag = dr[14].ToString();
                    row.Cells[1].Value = dr[1].ToString();
                    row.Cells[2].Value = dr[2].ToString();
                    ((DataGridViewComboBoxCell)row.Cells[3]).Items.Clear();
                    ((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(strMB005);
                    if (strMB006 == "1")
                    {
                        ((DataGridViewComboBoxCell)row.Cells[3]).Items.Add(strMB007);
                        row.Cells[3].Tag = strMB008;
                    }
                    else row.Cells[3].Tag = "1";
                    if (((DataGridViewComboBoxCell)row.Cells[3]).Items.Contains(strUnit)) row.Cells[3].Value = strUnit;
                    row.Cells[4].Value = dr[4].ToString();
                    row.Cells[5].Value = "0";
                    row.Cells[6].Value = string.Format("{0:f2}", dr[5]);
                    row.Cells[7].Value = string.Format("{0:f2}", dr[6]);
                    row.Cells[9].Tag = strMB013;
                    row.Cells[9].Value = strMB013;
                    if (strUnit == strMB007 && strMB006 == "1") row.Cells[9].Value = string.Format("{0:f2}", double.Parse(strMB013, System.Globalization.NumberStyles.Number) / int.Parse(strMB008));
                    LoadCK(rowIndex, 8);
                    if (((DataGridViewComboBoxCell)row.Cells[8]).Items.Contains(dr[7].ToString())) row.Cells[8].Value = dr[7].ToString();
                    row.Cells[10].Value = dr[8].ToString();
                    // With no order number, UpdateBodyData saves TH013 as 0.
                    row.Cells[11].Value = "";
                    row.Cells[12].Value = "";
                }
            }
            catch
            {
            }
            ds.Dispose();
            dataGridViewEx2.EnabledAutoSizeMode(true);
            dataGridViewEx2.RefreshEdit();
            SetGiftMode();
            ShowTotalInfo();
        }
        #endregion

        #region 明细操作
        private void btnIsGiftGoods_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_gift)
            {
                m_context.MessageBoxEx("您没有设置赠品的权限!", "", "0");
                return;
            }
            if (dataGridViewEx2.CurrentCell == null) return;
            int rowIndex = dataGridViewEx2.CurrentCell.RowIndex;
            // The "GIFT" Tag is saved as TH025 for this line.
            dataGridViewEx2[0, rowIndex].Tag = "GIFT";
            dataGridViewEx2.SetIsGiftRow(rowIndex, 6, true, Color.FromArgb(234, 234, 234));
            // A gift line has zero price and amount, so the footer total drops by its former
            // amount.
            dataGridViewEx2[6, rowIndex].Value = "0.00";
            dataGridViewEx2[7, rowIndex].Value = "0.00";
            ShowTotalInfo();
        }

        private void btnIsNotGiftGoods_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_gift)
            {
                m_context.MessageBoxEx("您没有设置赠品的权限!", "", "0");
                return;
            }
            if (dataGridViewEx2.CurrentCell == null) return;
            int rowIndex = dataGridViewEx2.CurrentCell.RowIndex;
            // Only the marker and the row style change; the zeroed price and amount stay until
            // they are edited.
            dataGridViewEx2[0, rowIndex].Tag = "";
            dataGridViewEx2.SetIsGiftRow(rowIndex, 6, false, Color.FromArgb(234, 234, 234));
            ShowTotalInfo();
        }

        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            if (dataGridViewEx2.CurrentCell == null) return;
            DeleteRow(dataGridViewEx2.CurrentCell.RowIndex);
        }

        private void DeleteRow(int rowIndex)
        {
            // The new-row placeholder cannot be removed, so its cells are blanked instead, all but
            // the last column.
            if (dataGridViewEx2.AllowUserToAddRows && rowIndex == dataGridViewEx2.RowCount - 1)
            {
                for (int i = 0; i < dataGridViewEx2.ColumnCount - 1; i++) dataGridViewEx2[i, rowIndex].Value = null;
            }
            else if (rowIndex < dataGridViewEx2.RowCount)
            {
                dataGridViewEx2.Rows.RemoveAt(rowIndex);
            }
            ShowTotalInfo();
        }

        private void dataGridViewEx2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicking column 13 of a data row deletes that line, but only while the grid is
            // editable.
            if (e.RowIndex > -1 && e.ColumnIndex == 13 && !dataGridViewEx2.ReadOnly)
            {
                DeleteRow(e.RowIndex);
            }
        }

        private void dataGridViewEx2_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGridViewEx2_CurrentCellChanged(object sender, EventArgs e)
        {
            m_bComboChange = false;
        }

        public void DataGridViewEditButton_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            // An empty quantity becomes "0" before GetProductInfo fills the line from the typed
            // code.
            if (dataGridViewEx2[4, rowIndex].Value == null) dataGridViewEx2[4, rowIndex].Value = "0";
            GetProductInfo(rowIndex, strTextValue);
        }

        /// <summary>
        /// 单位改变: 数量、单价和成本价按包装数换算
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            // Reacts only to the unit column's editor.
            if (comboBox == null || dataGridViewEx2.CurrentCell == null || dataGridViewEx2.CurrentCell.ColumnIndex != 3) return;
            int rowIndex = dataGridViewEx2.CurrentCell.RowIndex;
            try
            {
                string strOld = CellText(dataGridViewEx2[3, rowIndex]);
                // A repeat event for the unit already in the cell changes nothing, so the numbers
                // are not converted twice.
                if (strOld == comboBox.Text) return;
                dataGridViewEx2[3, rowIndex].Value = comboBox.Text;
                // The rate comes from the Tag set when the line was loaded: MB008 for two-unit
                // products, else "1".
                int nRate = int.Parse(dataGridViewEx2[3, rowIndex].Tag.ToString());
                double dCost = double.Parse(dataGridViewEx2[9, rowIndex].Tag.ToString(), System.Globalization.NumberStyles.Number);
                int nQty = int.Parse(CellText(dataGridViewEx2[4, rowIndex]), System.Globalization.NumberStyles.Number);
                double dPrice = double.Parse(CellText(dataGridViewEx2[6, rowIndex]), System.Globalization.NumberStyles.Number);
                // Item 0 is MB005. Example with rate 12: 30 in MB007 at 2.00 becomes 30/12 = 2
                // (integer division drops 6) at 24.00, amount 48.00. The other direction turns 2
                // at 24.00 into 24 at 2.00. Cost is recomputed from the Tag value, not from the
                // shown cost.
                if (comboBox.SelectedIndex == 0)
                {
                    nQty = nQty / nRate;
                    dPrice = dPrice * nRate;
                    dataGridViewEx2[9, rowIndex].Value = string.Format("{0:f2}", dCost);
                }
                else
                {
                    nQty = nQty * nRate;
                    dPrice = dPrice / nRate;
                    dataGridViewEx2[9, rowIndex].Value = string.Format("{0:f2}", dCost / nRate);
                }
                dataGridViewEx2[4, rowIndex].Value = nQty.ToString();
                dataGridViewEx2[6, rowIndex].Value = string.Format("{0:f2}", dPrice);
                dataGridViewEx2[7, rowIndex].Value = string.Format("{0:f2}", nQty * dPrice);
            }
            catch
            {
            }
            ShowTotalInfo();
        }

        private void dataGridViewEx2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dataGridViewEx2.CurrentCell == null || dataGridViewEx2.CurrentCell.RowIndex == -1) return;
            int col = dataGridViewEx2.CurrentCell.ColumnIndex;
            // Editing controls are reused between cells, so each handler is removed before it is
            // added, which keeps it attached only once. Columns 0, 3, 4 and 6 each get their own
            // handlers.
            if (col == 0 && e.Control is DataGridViewEditButtonEditingControl)
            {
                DataGridViewEditButtonEditingControl c = (DataGridViewEditButtonEditingControl)e.Control;
                c.ButtonClick -= new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
                c.TextChanged -= new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
                c.ButtonClick += new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
                c.TextChanged += new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
            }
            else if (col == 3 && e.Control is ComboBox)
            {
                ((ComboBox)e.Control).SelectedIndexChanged -= new EventHandler(ComboBox_SelectedIndexChanged);
                ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
            }
            else if (col == 4 && e.Control is DataGridViewNumTextBoxEditingControl)
            {
                ((DataGridViewNumTextBoxEditingControl)e.Control).TextChanged -= new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit4_TextChanged);
                ((DataGridViewNumTextBoxEditingControl)e.Control).TextChanged += new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit4_TextChanged);
            }
            else if (col == 6 && e.Control is DataGridViewNumTextBoxEditingControl)
            {
                ((DataGridViewNumTextBoxEditingControl)e.Control).TextChanged -= new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit6_TextChanged);
                ((DataGridViewNumTextBoxEditingControl)e.Control).TextChanged += new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit6_TextChanged);
            }
        }
        #endregion

        #region 付款、打印
        private void mbtnPayWhenVerify_Click(object sender, EventArgs e)
        {
            m_bPayWhenVerify = !m_bPayWhenVerify;
            mbtnPayWhenVerify.Checked = m_bPayWhenVerify;
            // Saved at once as "1" or "0" for LoadConfig to read next time.
            m_context.SetConfigString("PurPayWhenVerify", m_bPayWhenVerify ? "1" : "0");
        }

        private void OnPay(int rowIndex)
        {
            if (!q_table.enable_payment)
            {
                m_context.MessageBoxEx("您没有付款的权限!", "", "0");
                return;
            }
            if (textBox0.Text == "") return;
            frmPayment02 frm = new frmPayment02(m_context);
            // Type "100" is passed to the payment window along with the receipt number.
            frm.m_strType = "100";
            frm.LoadPurInfo(textBox0.Text);
            // Only a confirmed payment updates list column 12 and the paid icon here, which keeps
            // ShowVerifyInfo consistent for this row.
            if (frm.ShowDialog() == DialogResult.Yes && frm.m_payok && rowIndex != -1)
            {
                dataGridViewEx1[12, rowIndex].Value = "Y";
                picPayOK.Visible = true;
                btnPayment.Enabled = false;
            }
        }

        private void btnPayment_Click(object sender, EventArgs e)
        {
            HideToolTip();
            // Uses the list's current row; without one, nothing happens.
            int rowIndex = dataGridViewEx1.CurrentRow == null ? -1 : dataGridViewEx1.CurrentRow.Index;
            if (rowIndex == -1) return;
            OnPay(rowIndex);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }
            // Toolbar print passes 0 as the last argument; the menu item below passes 1, and only
            // preview passes true.
            if (textBox0.Text != "") OnPrint(textBox0.Text, false, 0);
        }

        private void mbtnPrint_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }
            if (textBox0.Text != "") OnPrint(textBox0.Text, false, 1);
        }

        private void mbtnPreview_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }
            if (textBox0.Text != "") OnPrint(textBox0.Text, true, 0);
        }
        #endregion
    }
}
