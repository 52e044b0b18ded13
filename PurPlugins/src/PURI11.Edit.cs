/*
 * Editing logic for a return document. It works with a header list grid (dataGridViewEx1), a
 * detail grid (dataGridViewEx2) and the header text boxes. LoadData resolves rights into q_table
 * and builds the list query, and ShowDataSet fills the list. Moving between rows calls SelectRow,
 * which copies list cells into the header controls and reloads the detail lines from the database.
 * m_oprType tracks the mode (-1 browse, 0 add, 1 modify) and gates closing, tab switching and
 * OnCancel. m_bLoading stops RowEnter from reloading while the list is refilled or saved. Saving
 * writes header and details in one transaction, and Verity posts or reverses stock, receipt and
 * supplier totals through VerifyData inside one transaction.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.DataGridViewEx;

namespace PurPlugins
{
    public partial class PURI11 : UILibrary.SkinForm.VistaSkinForm
    {
        /// <summary>
        /// Null cells read as empty text, so blank checks and number parsing treat unset and
        /// cleared cells the same way.
        /// </summary>
        private static string CellText(DataGridViewCell cell)
        {
            return cell.Value == null ? "" : cell.Value.ToString().Trim();
        }

        /// <summary>
        /// A failed parse leaves 0, so "" or "abc" is saved as 0. NumberStyles.Number with the
        /// current culture accepts group separators, such as "1,234.50".
        /// </summary>
        private static double ToNumber(string strValue)
        {
            double d = 0;
            double.TryParse(strValue, System.Globalization.NumberStyles.Number, null, out d);
            return d;
        }

        #region 权限
        /// <summary>
        /// Every flag is first set from the QADMIN right, and an administrator stops there. For
        /// anyone else, the flags stay false unless the ADMI02 row with MF003=0 exists and is not
        /// "0". In that case, each right listed in ADMI00 is set from the user's own MF005 value or
        /// from the MJ004 default.
        /// </summary>
        public void InitQTable()
        {
            bool bAll = m_context.evGetUserQuanXian("", "QADMIN");
            q_table.enable_add = q_table.enable_modify = q_table.enable_delete = q_table.enable_print = bAll;
            q_table.enable_verify = q_table.enable_verifyCancel = q_table.enable_freeze = q_table.enable_view_price = bAll;
            q_table.enable_view = q_table.enable_payment = q_table.enable_gift = bAll;
            q_table.enable_lowercost = q_table.enable_lowerprices = q_table.enable_viewprices = bAll;
            if (bAll) return;
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MF005 from ADMI02 where MF001=@p0 AND MF002='PURI11' AND MF003=0", 0, m_context.ErpUserID);
            if (ds == null || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0][0].ToString() == "0") return;
            ds = m_context.m_IDataBase.GetDataSet("SELECT MF005,MJ002,MJ004  FROM ADMI00 LEFT JOIN ADMI02 ON (ADMI02.MF004=ADMI00.MJ002 AND MF003=1 AND MF001=@p0 AND MF002='PURI11')", 0, m_context.ErpUserID);
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string strOwn = dr[0].ToString();
                // 用户没有设定时用默认值
                bool bCan = (strOwn == "" ? dr[2].ToString() : strOwn) == "1";
                // Codes are compared in upper case, and codes not listed below leave every flag
                // unchanged.
                switch (dr[1].ToString().ToUpper())
                {
                    case "VIEW": q_table.enable_view = bCan; break;
                    case "ADD": q_table.enable_add = bCan; break;
                    case "MODIFY": q_table.enable_modify = bCan; break;
                    case "DELETE": q_table.enable_delete = bCan; break;
                    case "PRINT": q_table.enable_print = bCan; break;
                    case "VERIFY": q_table.enable_verify = bCan; break;
                    case "VERIFYCANCEL": q_table.enable_verifyCancel = bCan; break;
                    case "FREEZE": q_table.enable_freeze = bCan; break;
                    case "PAYMENT": q_table.enable_payment = bCan; break;
                    case "GIFT": q_table.enable_gift = bCan; break;
                    case "LOWERCOST": q_table.enable_lowercost = bCan; break;
                    case "LOWPRICES": q_table.enable_lowerprices = bCan; break;
                    case "VIEWPRICES": q_table.enable_viewprices = bCan; break;
                }
            }
            ds.Dispose();
        }
        #endregion

        #region 界面状态
        private void PURI11_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is always cancelled and the form is only hidden. During add or modify,
            // answering No leaves the form visible and still in edit mode.
            e.Cancel = true;
            if (m_oprType != -1)
            {
                if (m_context.MessageBoxEx("当前正在编辑状态下,你是否要取消编辑后退出", "提示!", "2") == DialogResult.No) return;
                OnCancel();
            }
            Visible = false;
        }

        private void mbtnExit_Click(object sender, EventArgs e)
        {
            // Close goes through PURI11_FormClosing, so the menu exit gets the same edit-mode
            // prompt.
            Close();
        }

        /// <summary>
        /// bEnable true means edit mode: the navigation and command items and the list grid are
        /// disabled, OK and Cancel are enabled, and the detail grid becomes editable. False
        /// reverses all of this.
        /// </summary>
        private void EnableButton(bool bEnable)
        {
            foreach (ToolStripItem item in new ToolStripItem[] { btnAddMenu, btnAdd, btnAddFromPur, btnModify, btnQuery, btnPrint, btnPre, btnFirest, btnNext, btnLast, btnVerify, btnPayment,
                btnVerifyCancel, btnFreeze, btnRefresh, btnDelete, mbtnAddMenu, mbtnAdd, mbtnAddFromPur, mbtnModify, mbtnQuery, mbtnPrint, mbtnPreview, mbtnPre, mbtnFirest, mbtnNext,
                mbtnLast, mbtnVerify, mbtnVerifyCancel, mbtnFreeze, mbtnRefresh, mbtnDelete })
            {
                item.Enabled = !bEnable;
            }
            btnOK.Enabled = mbtnOK.Enabled = mbtnCancel.Enabled = btnCancel.Enabled = bEnable;
            dataGridViewEx1.Enabled = !bEnable;
            dataGridViewEx2.ReadOnly = !bEnable;
            // Columns 1, 2, 6, 8, 9 and 10 hold looked-up or computed values (product text, line
            // amount, source price, source document and line), so they stay read-only even while
            // editing.
            foreach (int i in new int[] { 1, 2, 6, 8, 9, 10 }) dataGridViewEx2.Columns[i].ReadOnly = true;
            // Column5 and Column19 are reopened on every call. In modify mode, CheckIsFromPur runs
            // afterwards and may lock them again.
            Column5.ReadOnly = false;
            Column19.ReadOnly = false;
            // The new-row placeholder exists only in edit mode. Row counts elsewhere subtract it
            // by checking AllowUserToAddRows.
            dataGridViewEx2.AllowUserToAddRows = bEnable;
            dataGridViewEx2.ContextMenuStrip = bEnable ? contextMenuStrip1 : null;
            Column15.Visible = bEnable;
            button1.Enabled = comboBoxEx1.Enabled = comboBoxEx2.Enabled = dateTimePicker1.Enabled = bEnable;
            textBox0.ReadOnly = textBox1.ReadOnly = textBox3.ReadOnly = textBox4.ReadOnly = !bEnable;
            Color color = bEnable ? Color.FromArgb(255, 255, 255) : Color.FromArgb(240, 240, 240);
            comboBoxEx1.BackColor = comboBoxEx2.BackColor = textBox0.BackColor = textBox3.BackColor = textBox4.BackColor = textBox5.BackColor = color;
            // The supplier code box turns yellow while editable and otherwise shares the read-only
            // grey.
            textBox1.BackColor = bEnable ? Color.FromArgb(255, 255, 128) : color;
        }

        private void ClearButtonText()
        {
            // Clearing covers the header fields and totals. The detail rows are cleared just
            // below.
            foreach (Control c in new Control[] { textBox0, textBox1, textBox2, textBox3, textBox4, textBox5, textBox6, textBox7, textBox8, textBox9, comboBoxEx1, comboBoxEx2 })
            {
                c.Text = "";
            }
            picVerify.Visible = false;
            picPayCancelOK.Visible = false;
            dataGridViewEx2.Rows.Clear();
            textBox0.Focus();
        }

        private void ShowWorkingMode(string strMsg)
        {
            toolStripStatusLabel2.Text = strMsg;
        }

        private void ShowRecordNumber(int now, int count)
        {
            // now is 1-based, so the label reads " 0 / 0 " for an empty list.
            toolStripStatusLabel4.Text = string.Format(" {0} / {1} ", now, count);
        }

        /// <summary>
        /// 审核状态: Y 已审核, V 已作废, 其他未审核; 退款码 Y 为已退款.
        /// </summary>
        private void ShowVerifyInfo(string strIsVerify, string strIsPay)
        {
            // "N" hides both stamps and enables modify, delete and verify. "Y" enables
            // cancel-verify, and also payment while the pay code is not "Y". "V" disables every
            // button set here, including freeze and print.
            picPayCancelOK.Visible = strIsPay == "Y";
            picVerify.Visible = strIsVerify == "Y" || strIsVerify == "V";
            picVerify.BackgroundImage = strIsVerify == "V" ? Resource1.Freeze : Resource1.Verify;
            bool bOpen = strIsVerify != "Y" && strIsVerify != "V";
            btnModify.Enabled = mbtnModify.Enabled = btnDelete.Enabled = mbtnDelete.Enabled = btnVerify.Enabled = bOpen;
            btnVerifyCancel.Enabled = strIsVerify == "Y";
            btnFreeze.Enabled = strIsVerify != "V";
            btnPayment.Enabled = strIsVerify == "Y" && strIsPay != "Y";
            btnPrint.Enabled = strIsVerify != "V";
        }
        #endregion

        #region 加载
        public void LoadData(string strPurID)
        {
            // Rights are re-read on each load, and browse mode is forced before any data is shown.
            InitQTable();
            m_oprType = -1;
            EnableButton(false);
            tabPage2.Enabled = true;
            mbtnPayWhenVerify.Checked = m_bPayWhenVerify;
            if (!q_table.enable_view)
            {
                ClearButtonText();
                dataGridViewEx1.Rows.Clear();
                return;
            }
            // An empty strPurID lists up to 1000 documents, newest TI003 first. Otherwise one
            // document number is matched. The one-value array is stored either way, and the
            // unfiltered statement does not use it.
            string strWhere = strPurID == "" ? "" : " where TI001=@p0";
            m_QueryValues = new object[] { strPurID };
            // These fourteen columns are copied by position. SelectRow, OnSave and Verity address
            // them by index (8 status, 12 pay code, 13 TI017), so the order must stay in step with
            // frmQueryPur11's select.
            m_strQueryNow = "select TOP 1000 TI001,TI002,MA003,TI005,TI006,TI003,TI004,TI007,TI008,MD002,TI011,QMD002,TI012,TI017 FROM ((PURI11 LEFT JOIN PURI01 ON PURI11.TI002 = PURI01.MA001) LEFT JOIN ADMI03 ON PURI11.TI010 = ADMI03.MD001) LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON PURI11.TI009 = QADMI03.QMD001" + strWhere + " order by TI003 DESC";
            ShowDataSet(m_strQueryNow);
        }

        private void ShowDataSet(string strSQL)
        {
            if (!q_table.enable_view) return;
            // m_bLoading keeps RowEnter from loading details for every row as it is added. Row 0
            // is selected explicitly once filling ends.
            m_bLoading = true;
            dataGridViewEx1.Rows.Clear();
            // The refresh button reuses the last statement and m_QueryValues, so the two must
            // always be stored together.
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSQL, 0, m_QueryValues);
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    int rowIndex = dataGridViewEx1.Rows.Add();
                    for (int j = 0; j < 14; j++) dataGridViewEx1[j, rowIndex].Value = dr[j].ToString();
                }
                ds.Dispose();
            }
            m_bLoading = false;
            ClearButtonText();
            // This count is provisional. GotoRow(0) then sets it to "1 / n" through SelectRow when
            // rows exist.
            ShowRecordNumber(dataGridViewEx1.RowCount > 0 ? 1 : 0, dataGridViewEx1.RowCount);
            GotoRow(0);
            ShowWorkingMode("浏览");
        }

        private void GotoRow(int rowIndex)
        {
            // An index outside the list, such as -1 after the last row is deleted, clears the
            // header only when the list is empty. Otherwise it is ignored.
            if (dataGridViewEx1.Rows.Count == 0) ClearButtonText();
            if (rowIndex >= 0 && rowIndex < dataGridViewEx1.RowCount)
            {
                dataGridViewEx1.Rows[rowIndex].Selected = true;
                dataGridViewEx1.CurrentCell = dataGridViewEx1.Rows[rowIndex].Cells[0];
                SelectRow(rowIndex);
            }
        }

        private void SelectRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= dataGridViewEx1.RowCount) return;
            DataGridViewRow row = dataGridViewEx1.Rows[rowIndex];
            // Cell 5 (the TI003 creation time) is not shown in a control. Cell 6 feeds the
            // document date, and cells 8 and 12 drive ShowVerifyInfo.
            textBox0.Text = CellText(row.Cells[0]);
            textBox1.Text = CellText(row.Cells[1]);
            textBox2.Text = CellText(row.Cells[2]);
            comboBoxEx1.Text = CellText(row.Cells[3]);
            comboBoxEx2.Text = CellText(row.Cells[4]);
            dateTimePicker1.SetDateTime(CellText(row.Cells[6]));
            textBox3.Text = CellText(row.Cells[7]);
            textBox4.Text = CellText(row.Cells[9]);
            textBox5.Text = CellText(row.Cells[10]);
            textBox8.Text = CellText(row.Cells[11]);
            ShowVerifyInfo(CellText(row.Cells[8]), CellText(row.Cells[12]));
            // Detail lines are always re-read from the database for the selected number, so
            // leaving a row discards unsaved grid edits.
            LoadPURI12(textBox0.Text);
            ShowRecordNumber(rowIndex + 1, dataGridViewEx1.RowCount);
        }

        /// <summary>
        /// 填一行明细的单位下拉、仓库下拉
        /// </summary>
        private void FillRow(int rowIndex, string strUnit, string strCK, string strMB005, string strMB006, string strMB007, string strMB008)
        {
            // The unit list always offers MB005, and adds MB007 when MB006 is "1". The Tag keeps
            // MB008 as the factor in that case, or "1" otherwise.
            DataGridViewComboBoxCell unit = (DataGridViewComboBoxCell)dataGridViewEx2[3, rowIndex];
            unit.Items.Clear();
            unit.Items.Add(strMB005);
            if (strMB006 == "1") unit.Items.Add(strMB007);
            unit.Tag = strMB006 == "1" ? strMB008 : "1";
            // A stored unit not in the list leaves the cell empty, and CheckBodyDataIsOK then
            // rejects the line.
            if (unit.Items.Contains(strUnit)) unit.Value = strUnit;
            // The warehouse list is queried again for each row. If the stored warehouse is not
            // among the results, the cell stays empty.
            LoadCK(rowIndex, 7);
            if (((DataGridViewComboBoxCell)dataGridViewEx2[7, rowIndex]).Items.Contains(strCK)) dataGridViewEx2[7, rowIndex].Value = strCK;
        }

        private void LoadPURI12(string strID)
        {
            dataGridViewEx2.Rows.Clear();
            // Columns 8, 9 and 10 come from the linked receipt line. They stay empty for lines
            // entered by hand.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TJ003,MB002,MB003,TJ004,TJ005,TJ006,TJ007,TJ010,TH007,TJ011,TJ012,MB005,MB006,MB007,MB008,TJ025 FROM (PURI12 LEFT JOIN INVI15 ON PURI12.TJ003 = INVI15.MB001) LEFT JOIN PURI10 ON (PURI12.TJ011 = PURI10.TH001 AND PURI12.TJ012 = PURI10.TH002) where TJ001=@p0 order by TJ002 asc", 0, strID);
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int rowIndex = dataGridViewEx2.Rows.Add();
                DataGridViewRow row = dataGridViewEx2.Rows[rowIndex];
                row.Cells[0].Value = dr[0].ToString();
                // The TJ025 marker is kept in the product cell's Tag so that UpdateBodyData writes
                // it back unchanged.
                row.Cells[0].Tag = dr[15].ToString();
                row.Cells[1].Value = dr[1].ToString();
                row.Cells[2].Value = dr[2].ToString();
                row.Cells[4].Value = dr[4].ToString();
                row.Cells[5].Value = string.Format("{0:f2}", dr[5]);
                row.Cells[6].Value = string.Format("{0:f2}", dr[6]);
                // A line without a matching receipt row shows an empty source price rather than
                // "0.00".
                row.Cells[8].Value = dr[8] == DBNull.Value ? "" : string.Format("{0:f2}", dr[8]);
                row.Cells[9].Value = dr[9].ToString();
                // The source line number is blanked when there is no source document, so
                // CheckIsFromPur and UpdateBodyData treat the line as free.
                row.Cells[10].Value = dr[9].ToString() == "" ? "" : dr[10].ToString();
                FillRow(rowIndex, dr[3].ToString(), dr[7].ToString(), dr[11].ToString(), dr[12].ToString(), dr[13].ToString(), dr[14].ToString());
                // Lines marked "GIFT" are shaded through SetIsGiftRow from column 5 onward.
                if (dr[15].ToString() == "GIFT") dataGridViewEx2.SetIsGiftRow(rowIndex, 5, true, Color.FromArgb(234, 234, 234));
            }
            ds.Dispose();
            ShowTotalInfo();
        }

        private void LoadCK(int rowIndex, int colIndex)
        {
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dataGridViewEx2[colIndex, rowIndex];
            cell.Items.Clear();
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MR001 from INVI12 order by MR003");
            // A failed query leaves the cell with no choices, so FillRow cannot set a warehouse.
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows) cell.Items.Add(dr[0].ToString());
            ds.Dispose();
        }

        private void ShowTotalInfo()
        {
            // The placeholder row is left out of the totals.
            int iRowCount = dataGridViewEx2.RowCount - (dataGridViewEx2.AllowUserToAddRows ? 1 : 0);
            int iQty = 0;
            double dMoney = 0;
            for (int i = 0; i < iRowCount; i++)
            {
                int q;
                double d;
                // EditedFormattedValue lets a quantity still being typed count. Integer parsing
                // skips values like "2.5". For example, quantities "3" and "2" with amounts
                // "10.00" and "4.50" give 2 lines, 5 units and "14.50".
                if (int.TryParse(Convert.ToString(dataGridViewEx2[4, i].EditedFormattedValue), System.Globalization.NumberStyles.Number, null, out q)) iQty += q;
                if (double.TryParse(CellText(dataGridViewEx2[6, i]), System.Globalization.NumberStyles.Number, null, out d)) dMoney += d;
            }
            textBox9.Text = Math.Max(iRowCount, 0).ToString();
            textBox6.Text = iQty.ToString();
            textBox7.Text = string.Format("{0:f2}", dMoney);
        }
        #endregion

        #region 新增、修改、删除、查询、浏览
        private void StartAdd()
        {
            // EditBtn comes before ClearButtonText, which also clears the detail rows and moves
            // focus to the number box.
            EnableButton(true);
            ClearButtonText();
            ShowWorkingMode("新增");
            tabControlEx1.SelectTab(0);
            tabPage2.Enabled = false;
            tabControlEx1.Refresh();
            dateTimePicker1.SetDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            // The list row is remembered so that OnCancel can return to it.
            if (dataGridViewEx1.CurrentCell != null) m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
            m_oprType = 0;
            // textBox8 shows the current user's name in the new document's list row after saving.
            textBox8.Text = GetPersionName(m_context.ErpUserID);
        }

        private void btnAddMenu_Click(object sender, EventArgs e)
        {
            HideToolTip();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }
            StartAdd();
            GetCodingNow();
        }

        /// <summary>
        /// 从进货单读取尚可退货的明细; 可退数量记在数量格的Tag.
        /// </summary>
        private void AddFromPurid(string strPurID)
        {
            dataGridViewEx2.Rows.Clear();
            // Only lines whose TH005 exceeds TH006 are read, meaning lines with quantity still
            // available to return.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TH003,MB002,MB003,TH004,TH005,TH006,TH007,TH010,TH001,TH002,MB005,MB006,MB007,MB008,TH025 FROM PURI10 LEFT JOIN INVI15 ON PURI10.TH003 = INVI15.MB001 where TH001=@p0 AND TH005>TH006 order by TH002 asc", 0, strPurID);
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // The available quantity is truncated to an integer. For example, TH005 10 and
                // TH006 3.5 give 6, not 6.5.
                int iQty = (int)(double.Parse(dr[4].ToString(), System.Globalization.NumberStyles.Number) - double.Parse(dr[5].ToString(), System.Globalization.NumberStyles.Number));
                double dPrice = double.Parse(dr[6].ToString(), System.Globalization.NumberStyles.Number);
                int rowIndex = dataGridViewEx2.Rows.Add();
                DataGridViewRow row = dataGridViewEx2.Rows[rowIndex];
                row.Cells[0].Value = dr[0].ToString();
                row.Cells[0].Tag = dr[14].ToString();
                row.Cells[1].Value = dr[1].ToString();
                row.Cells[2].Value = dr[2].ToString();
                row.Cells[4].Value = iQty.ToString();
                // The int Tag caps the quantity in CheckBodyDataIsOK. Lines added by hand have no
                // Tag and no cap.
                row.Cells[4].Tag = iQty;
                row.Cells[5].Value = string.Format("{0:f2}", dPrice);
                // For example, price 2.5 with 6 available gives an amount of "15.00". Column 8
                // keeps the receipt price for reference.
                row.Cells[6].Value = string.Format("{0:f2}", dPrice * iQty);
                row.Cells[8].Value = string.Format("{0:f2}", dPrice);
                row.Cells[9].Value = dr[8].ToString();
                // Cells 9 and 10 record the source document and line. VerifyData later uses them
                // to update the receipt's returned quantity.
                row.Cells[10].Value = dr[9].ToString();
                FillRow(rowIndex, dr[3].ToString(), dr[7].ToString(), dr[10].ToString(), dr[11].ToString(), dr[12].ToString(), dr[13].ToString());
                if (dr[14].ToString() == "GIFT") dataGridViewEx2.SetIsGiftRow(rowIndex, 5, true, Color.FromArgb(234, 234, 234));
            }
            ds.Dispose();
            dataGridViewEx2.RefreshEdit();
            ShowTotalInfo();
        }

        /// <summary>
        /// 从进货单生成的明细: 品号、单位不能改, 也不能再加行.
        /// </summary>
        private void CheckIsFromPur()
        {
            // A single line with a source document locks Column5 and Column19 for every line and
            // removes the placeholder row.
            bool bFromPur = false;
            for (int i = 0; i < dataGridViewEx2.RowCount; i++)
            {
                if (CellText(dataGridViewEx2[9, i]) != "") bFromPur = true;
            }
            Column5.ReadOnly = bFromPur;
            Column19.ReadOnly = bFromPur;
            if (bFromPur) dataGridViewEx2.AllowUserToAddRows = false;
            ShowTotalInfo();
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!q_table.enable_modify)
            {
                m_context.MessageBoxEx("您没有修改的权限!", "", "0");
                return;
            }
            // Both a loaded document number and a current list row are required before editing.
            int rowIndex = dataGridViewEx1.CurrentCell == null ? -1 : dataGridViewEx1.CurrentCell.RowIndex;
            if (textBox0.Text == "" || rowIndex < 0)
            {
                m_context.MessageBoxEx("请先选择要修改的退货单", "", "0");
                return;
            }
            m_iLastSelectRow = rowIndex;
            EnableButton(true);
            ShowWorkingMode("修改");
            tabControlEx1.SelectTab(0);
            tabPage2.Enabled = false;
            // The number is the key of the update, so it cannot change in modify mode.
            textBox0.ReadOnly = true;
            m_oprType = 1;
            // This must follow EditBtn, which reopens the columns that CheckIsFromPur may lock.
            CheckIsFromPur();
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
            if (textBox0.Text == "" || rowIndex < 0) return;
            if (m_context.MessageBoxEx("你确定要删除退货单:" + textBox0.Text, "提示!", "2") == DialogResult.No) return;
            // Header and detail lines are deleted in one transaction. Only -1 counts as failure,
            // so deleting zero rows still commits.
            int TransID = m_context.m_IDataBase.TransBegin();
            if (m_context.m_IDataBase.ExecuteNonquery("delete from PURI11 where TI001=@p0", TransID, textBox0.Text) != -1
                && m_context.m_IDataBase.ExecuteNonquery("delete from PURI12 where TJ001=@p0", TransID, textBox0.Text) != -1)
            {
                m_context.m_IDataBase.TransCommit(TransID);
                dataGridViewEx1.Rows.RemoveAt(rowIndex);
                ClearButtonText();
                // The same index is reselected, or the new last row. For example, deleting index 4
                // of five rows selects index 3. An emptied list passes -1 and clears the header.
                GotoRow(Math.Min(rowIndex, dataGridViewEx1.RowCount - 1));
            }
            else
            {
                m_context.m_IDataBase.TransRollback(TransID);
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        private void OnCancel()
        {
            EnableButton(false);
            // Modify keeps the header text. GotoRow then reloads the remembered row, which
            // restores the saved header and detail lines.
            if (m_oprType != 1) ClearButtonText();
            // After an add, the list returns to the row that was current before the add started.
            if (m_oprType == 0 || m_oprType == 1) GotoRow(m_iLastSelectRow);
            ShowWorkingMode("浏览");
            tabPage2.Enabled = true;
            m_oprType = -1;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HideToolTip();
            OnCancel();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!q_table.enable_view)
            {
                m_context.MessageBoxEx("您没有查询的权限!", "", "0");
                return;
            }
            frmQueryPur11 dlg = new frmQueryPur11(m_context);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The dialog's statement and values replace the stored pair, so refresh repeats
                // this query.
                m_strQueryNow = dlg.SQL;
                m_QueryValues = dlg.Values;
                ShowDataSet(m_strQueryNow);
                tabControlEx1.SelectTab(1);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            HideToolTip();
            ShowDataSet(m_strQueryNow);
        }

        private void btnFirest_Click(object sender, EventArgs e)
        {
            GotoRow(0);
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            GotoRow(dataGridViewEx1.RowCount - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            int rowIndex = dataGridViewEx1.CurrentCell == null ? -1 : dataGridViewEx1.CurrentCell.RowIndex;
            // With no current cell, rowIndex is -1, so Next moves to row 0.
            if (rowIndex < dataGridViewEx1.RowCount - 1) GotoRow(rowIndex + 1);
        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            int rowIndex = dataGridViewEx1.CurrentCell == null ? -1 : dataGridViewEx1.CurrentCell.RowIndex;
            if (rowIndex > 0) GotoRow(rowIndex - 1);
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // RowEnter is ignored while m_bLoading is set, during bulk fills and saves.
            if (!m_bLoading) SelectRow(e.RowIndex);
        }

        private void dataGridViewEx1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // With a single row, clicking it enters no new row and RowEnter does not fire, so the
            // row is reloaded here.
            if (!m_bLoading && dataGridViewEx1.RowCount == 1) SelectRow(e.RowIndex);
        }

        private void dataGridViewEx1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            tabControlEx1.SelectTab(0);
        }

        private void tabControlEx1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Tab changes are blocked during add or modify, so the list cannot move under an open
            // edit.
            if (m_oprType != -1) e.Cancel = true;
        }
        #endregion

        #region 保存
        private bool IsExistRecord(string strID)
        {
            return m_context.m_IDataBase.GetRecordCount("select count(TI001) from PURI11 where TI001=@p0", 0, strID) > 0;
        }

        private string CheckBodyDataIsOK()
        {
            // The placeholder row is excluded, so an edit grid with only the placeholder reports
            // that no detail lines were entered.
            int rowCount = dataGridViewEx2.RowCount - (dataGridViewEx2.AllowUserToAddRows ? 1 : 0);
            if (rowCount <= 0) return "请输入退货明细!";
            // Moving the current cell ends any pending cell edit, so typed but uncommitted values
            // are included in the checks below.
            if (dataGridViewEx2.CurrentCell != null) dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[rowCount - 1].Cells[1];
            for (int i = 0; i < rowCount; i++)
            {
                int iQty = 0;
                string strHint = "";
                if (CellText(dataGridViewEx2[1, i]) == "") strHint = "品号不正确或者已经停用";
                else if (CellText(dataGridViewEx2[3, i]) == "") strHint = "请选择退货单位";
                else if (!int.TryParse(CellText(dataGridViewEx2[4, i]), System.Globalization.NumberStyles.Number, null, out iQty) || iQty <= 0) strHint = "退货数量必须为大于零的整数";
                else if (dataGridViewEx2[4, i].Tag != null && iQty > (int)dataGridViewEx2[4, i].Tag) strHint = "退货数量不能大于可退数量 " + dataGridViewEx2[4, i].Tag;
                else if (CellText(dataGridViewEx2[7, i]) == "") strHint = "请选择退货仓库";
                if (strHint != "") return string.Format("第 {0} 行的退货信息不完整\r\n\r\n原因: <{1}> .", i + 1, strHint);
            }
            return "";
        }

        private int UpdateBodyData(string strID, int TransID)
        {
            // Existing lines are deleted and reinserted, so TJ002 is renumbered 1..n in grid
            // order. Any failure returns 0, and the caller rolls back.
            if (m_context.m_IDataBase.ExecuteNonquery("delete from PURI12 where TJ001=@p0", TransID, strID) == -1) return 0;
            int rowCount = dataGridViewEx2.RowCount - (dataGridViewEx2.AllowUserToAddRows ? 1 : 0);
            for (int i = 0; i < rowCount; i++)
            {
                DataGridViewRow row = dataGridViewEx2.Rows[i];
                string strSrc = CellText(row.Cells[9]);
                string strSQL = "insert into PURI12(TJ001,TJ002,TJ003,TJ004,TJ005,TJ006,TJ007,TJ010,TJ011,TJ012,TJ025) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)";
                // Without a source document, the source line number is saved as 0 and the TJ025
                // marker as "".
                if (m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID,
                    strID, i + 1, CellText(row.Cells[0]), CellText(row.Cells[3]), ToNumber(CellText(row.Cells[4])), ToNumber(CellText(row.Cells[5])),
                    ToNumber(CellText(row.Cells[6])), CellText(row.Cells[7]), strSrc, strSrc == "" ? 0 : ToNumber(CellText(row.Cells[10])), row.Cells[0].Tag == null ? "" : row.Cells[0].Tag.ToString()) == -1) return 0;
            }
            return 1;
        }

        private int OnSave()
        {
            // Returns 0 on a validation stop, -1 on a database failure (the caller shows the last
            // error) and 1 on success.
            if (textBox0.Text == "")
            {
                m_context.MessageBoxEx("单据编号不能为空", "", "0");
                return 0;
            }
            if (textBox2.Text == "")
            {
                m_context.MessageBoxEx("请选择一个正确的供应商.", "", "0");
                return 0;
            }
            // In add mode a number that is already taken triggers GetCodingNow once. If the number
            // is still empty or taken, the number box is unlocked for manual entry.
            if (m_oprType == 0 && IsExistRecord(textBox0.Text))
            {
                GetCodingNow();
                if (textBox0.Text == "" || IsExistRecord(textBox0.Text))
                {
                    m_context.MessageBoxEx("该单据编号已经存在,请使用其他编号!", "", "0");
                    textBox0.ReadOnly = false;
                    return 0;
                }
            }
            string strNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string strSQL;
            // The insert sets TI008, TI012 and TI015 to 'N' and TI017 to 0, and stores the detail
            // total from textBox7 in TI016. The update shares the same argument list but uses no
            // @p2 or @p7, so the creation time and creator stay as they were.
            if (m_oprType == 0)
                strSQL = "insert into PURI11(TI001,TI002,TI003,TI004,TI005,TI006,TI007,TI008,TI009,TI010,TI011,TI012,TI015,TI016,TI017) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,'N',@p7,'','','N','N',@p8,0)";
            else
                strSQL = "update PURI11 set TI002=@p1,TI004=@p3,TI005=@p4,TI006=@p5,TI007=@p6,TI016=@p8 where TI001=@p0";
            int TransID = m_context.m_IDataBase.TransBegin();
            // The header must affect at least one row. An update of a row that no longer exists
            // therefore rolls back along with the detail lines.
            if (m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID,
                    textBox0.Text, textBox1.Text, strNow, dateTimePicker1.GetShortDateString(), comboBoxEx1.Text, comboBoxEx2.Text, textBox3.Text, m_context.ErpUserID, ToNumber(textBox7.Text)) <= 0 || UpdateBodyData(textBox0.Text, TransID) <= 0)
            {
                m_context.m_IDataBase.TransRollback(TransID);
                return -1;
            }
            m_context.m_IDataBase.TransCommit(TransID);
            int rowIndex = m_iLastSelectRow;
            if (m_oprType == 0)
            {
                // A new document is appended to the list locally, without a reload. Its verifier
                // and verify-date cells stay empty.
                rowIndex = dataGridViewEx1.Rows.Add();
                dataGridViewEx1[0, rowIndex].Value = textBox0.Text;
                dataGridViewEx1[5, rowIndex].Value = strNow;
                dataGridViewEx1[8, rowIndex].Value = "N";
                dataGridViewEx1[11, rowIndex].Value = textBox8.Text;
                dataGridViewEx1[12, rowIndex].Value = "N";
                dataGridViewEx1[13, rowIndex].Value = "0";
                UseCodingNow();
            }
            // In both modes, the list row's supplier, terms, date and remark cells are refreshed
            // from the controls.
            dataGridViewEx1[1, rowIndex].Value = textBox1.Text;
            dataGridViewEx1[2, rowIndex].Value = textBox2.Text;
            dataGridViewEx1[3, rowIndex].Value = comboBoxEx1.Text;
            dataGridViewEx1[4, rowIndex].Value = comboBoxEx2.Text;
            dataGridViewEx1[6, rowIndex].Value = dateTimePicker1.GetShortDateString();
            dataGridViewEx1[7, rowIndex].Value = textBox3.Text;
            m_iLastSelectRow = rowIndex;
            return 1;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if ((m_oprType == 0 && !q_table.enable_add) || (m_oprType == 1 && !q_table.enable_modify))
            {
                m_context.MessageBoxEx("您没有保存的权限", "", "0");
                return;
            }
            string strMsg = CheckBodyDataIsOK();
            if (strMsg != "")
            {
                m_context.MessageBoxEx(strMsg, "", "0");
                return;
            }
            // m_bLoading stops RowEnter from reloading when OnSave adds a list row.
            m_bLoading = true;
            int iRet = OnSave();
            m_bLoading = false;
            if (iRet == -1) m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
            if (iRet > 0)
            {
                // Switching to modify mode makes OnCancel keep the header and reselect the saved
                // row in m_iLastSelectRow.
                m_oprType = 1;
                OnCancel();
                SetToolTip(toolStrip1, "保存成功!", "提示!", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                ShowToolTip(5000, true);
            }
        }
        #endregion

        #region 审核
        /// <summary>
        /// 审核(bAdd=false: 库存减少、进货单已退数量增加)或撤销(bAdd=true: 反向), 在调用者的事务内. 成功返回1.
        /// </summary>
        private int VerifyData(string strID, int TransID, bool bAdd, ref double TotalMoneys)
        {
            // Any exception or zero-row update returns 0, and the caller then rolls back the whole
            // transaction.
            TotalMoneys = 0;
            try
            {
                DataSet ds = m_context.m_IDataBase.GetDataSet("select TJ003,TJ004,TJ005,TJ007,TJ010,TJ011,TJ012,MB005,MB006,MB007,MB008 FROM PURI12 LEFT JOIN INVI15 ON PURI12.TJ003 = INVI15.MB001 where TJ001=@p0 order by TJ002 asc", TransID, strID);
                if (ds == null) return 0;
                string strNow = DateTime.Now.ToString("yyyy-MM-dd");
                string strSign = bAdd ? "+" : "-";
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string strMB001 = dr[0].ToString(), strUnit = dr[1].ToString();
                    double dMoney = ToNumber(dr[3].ToString());
                    int nQty = (int)double.Parse(dr[2].ToString(), System.Globalization.NumberStyles.Number);
                    int nBase = nQty;
                    string strPackage = strUnit;
                    // 大包装换算为基本单位
                    if (dr[7].ToString() == strUnit && dr[8].ToString() == "1")
                    {
                        // For example, 3 in unit MB005 with MB006 "1" and MB008 12 posts 36, and
                        // the stock row is looked up under MB007.
                        nBase = nQty * int.Parse(dr[10].ToString());
                        strPackage = dr[9].ToString();
                    }
                    TotalMoneys += dMoney;
                    // The stock row is matched by product, warehouse (TJ010) and unit. Quantity
                    // and money are added or subtracted by strSign, and MC006 gets today's date.
                    string strSQL = string.Format("update INVI99 set MC003=MC003{0}@p0,MC004=MC004{0}@p1,MC006=@p2 where MC001=@p3 and MC002=@p4 and MC005=@p5", strSign);
                    // A missing stock row updates zero rows and fails the whole posting.
                    if (m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID, nBase, dMoney, strNow, strMB001, dr[4].ToString(), strPackage) <= 0) return 0;
                    if (dr[5].ToString() != "")
                    {
                        // The sign is the reverse of the stock sign, so verifying adds the
                        // returned quantity to the receipt line. The quantity is in the document
                        // unit and is not converted.
                        strSQL = string.Format("update PURI10 set TH006=TH006{0}@p0 where TH001=@p1 and TH002=@p2", bAdd ? "-" : "+");
                        if (m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID, nQty, dr[5].ToString(), ToNumber(dr[6].ToString())) <= 0)
                        {
                            m_context.MessageBoxEx("更新进货单已退数量失败,进货单号:" + dr[5].ToString(), "", "0");
                            return 0;
                        }
                    }
                    strSQL = string.Format("UPDATE INVI15 set MB027=MB027{0}@p0,MB028=MB028{0}@p1 where MB001=@p2", strSign);
                    if (m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID, nBase, dMoney, strMB001) <= 0) return 0;
                }
                ds.Dispose();
                string strSupplier = string.Format("UPDATE PURI01 set MA022=MA022{0}@p0 where MA001=@p1", strSign);
                // The supplier total uses the sum of every line's amount, keyed by the supplier
                // code in the header box. That box must therefore show the document being
                // verified.
                if (m_context.m_IDataBase.ExecuteNonquery(strSupplier, TransID, TotalMoneys, textBox1.Text) <= 0) return 0;
                return 1;
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// type 0 审核(Y), 1 撤销审核(N), 2 作废(V).
        /// </summary>
        private bool Verity(string strID, int type, int rowIndex)
        {
            if (strID == "" || rowIndex < 0) return false;
            string strOld = CellText(dataGridViewEx1[8, rowIndex]);
            string strStatus = type == 0 ? "Y" : (type == 1 ? "N" : "V");
            // Cancelling or voiding is refused once TI017 is non-zero. Verifying skips this check.
            if (type != 0)
            {
                DataSet ds = m_context.m_IDataBase.GetDataSet("select TI017 from PURI11 where TI001=@p0", 0, strID);
                if (ds != null && ds.Tables[0].Rows.Count > 0 && ToNumber(ds.Tables[0].Rows[0][0].ToString()) != 0)
                {
                    m_context.MessageBoxEx(type == 1 ? "该退货单已经退款,不能撤销审核" : "该退货单已经退款,不能作废单据", "", "0");
                    return false;
                }
            }
            // Verifying first calls the InvPlugin APTI99 entry, outside the transaction.
            if (type == 0) m_context.evExcutePluginEx("InvPlugin", "APTI99", 1, "", "", "", "", "", "", "", "");
            int TransID = m_context.m_IDataBase.TransBegin();
            double dTotal = 0;
            int nRet = 1;
            // Voiding a verified document reverses its postings. Voiding or cancelling an
            // unverified document posts nothing, and nRet stays 1.
            if (type == 0) nRet = VerifyData(strID, TransID, false, ref dTotal);
            else if (strOld == "Y") nRet = VerifyData(strID, TransID, true, ref dTotal);
            string strNow = DateTime.Now.ToString("yyyy-MM-dd");
            // TI016 is rewritten with the posted total only on verify. TI015 takes the new status,
            // except on void, which keeps the old one. For example, voiding a "Y" document sets
            // TI008 "V" and keeps TI015 "Y".
            string strSQL = string.Format("UPDATE PURI11 set TI008=@p0,TI010=@p1,TI011=@p2,TI015=@p3{0} where TI001=@p4", type == 0 ? ",TI016=@p5" : "");
            if (nRet > 0 && m_context.m_IDataBase.ExecuteNonquery(strSQL, TransID, strStatus, m_context.ErpUserID, strNow, type == 2 ? strOld : strStatus, strID, dTotal) > 0)
            {
                m_context.m_IDataBase.TransCommit(TransID);
                textBox4.Text = GetPersionName(m_context.ErpUserID);
                textBox5.Text = strNow;
                // The list row's status, verifier and date cells are updated in place, so no
                // reload is needed.
                dataGridViewEx1[8, rowIndex].Value = strStatus;
                dataGridViewEx1[9, rowIndex].Value = textBox4.Text;
                dataGridViewEx1[10, rowIndex].Value = strNow;
                ShowVerifyInfo(strStatus, CellText(dataGridViewEx1[12, rowIndex]));
                // hints is indexed by type, so type must stay within 0..2.
                string[] hints = { "单据审核后相应商品库存将会减少.", "单据撤销审核后相应商品库存将会增加.", "单据作废后将永久不能使用." };
                SetToolTip(toolStrip1, hints[type], "操作成功!", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                ShowToolTip(8000, true);
                return true;
            }
            m_context.m_IDataBase.TransRollback(TransID);
            m_context.MessageBoxEx("操作失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
            return false;
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            if (textBox0.Text == "") return;
            if (!q_table.enable_verify)
            {
                m_context.MessageBoxEx("您没有审核的权限!", "", "0");
                return;
            }
            // Payment starts only after a successful verify, and only when pay-on-verify is
            // checked and the payment right is held.
            if (Verity(textBox0.Text, 0, dataGridViewEx1.CurrentRow.Index) && m_bPayWhenVerify && q_table.enable_payment)
            {
                HideToolTip();
                OnPay();
            }
        }

        private void btnVerifyCancel_Click(object sender, EventArgs e)
        {
            if (textBox0.Text == "") return;
            if (!q_table.enable_verifyCancel)
            {
                m_context.MessageBoxEx("您没有撤销审核的权限!", "", "0");
                return;
            }
            Verity(textBox0.Text, 1, dataGridViewEx1.CurrentRow.Index);
        }

        private void btnFreeze_Click(object sender, EventArgs e)
        {
            if (textBox0.Text == "") return;
            if (!q_table.enable_freeze)
            {
                m_context.MessageBoxEx("您没有作废的权限!", "", "0");
                return;
            }
            // Voiding needs an explicit Yes.
            if (m_context.MessageBoxEx(string.Format("作废是个很严肃的问题,单据作废后将无法恢复!\r\n\r\n你确定要作废单据( {0} )吗?", textBox0.Text), "警告!", "2") == DialogResult.Yes)
            {
                Verity(textBox0.Text, 2, dataGridViewEx1.CurrentRow.Index);
            }
        }
        #endregion

        #region 打印
        private void OnPrint(string strID, bool bPreview, int SelectPrintDialog)
        {
            // The third argument passes through whether a print dialog is wanted.
            m_context.evExcutePluginEx("PrintPlugin", bPreview ? "PRINT_PREVIEW" : "PRINT_ONLY", SelectPrintDialog, "PURI11", strID, "2", "", "", "", "", "");
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_print)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }
            if (textBox0.Text != "") OnPrint(textBox0.Text, false, 0);
        }
        #endregion

        #region 供应商、商品
        private string GetPersionName(string Id)
        {
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MD002 from ADMI03 where MD001=@p0", 0, Id);
            // An unknown id gives "" instead of a name.
            return (ds != null && ds.Tables[0].Rows.Count > 0) ? ds.Tables[0].Rows[0][0].ToString() : "";
        }

        private void GetSupplierInfo(string strID)
        {
            // Only suppliers with MA023=0 resolve. Any other code leaves textBox2 empty, and
            // OnSave rejects an empty textBox2.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MA003 FROM PURI01 WHERE MA023=0 AND MA001=@p0", 0, strID);
            textBox2.Text = (ds != null && ds.Tables[0].Rows.Count > 0) ? ds.Tables[0].Rows[0][0].ToString() : "";
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The name is looked up on every text change, including each keystroke and each load
            // through SelectRow.
            GetSupplierInfo(textBox1.Text);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            IPluginReturn ret = m_context.evExcutePluginEx("PurPlugin", "SPL01", (int)PluginTypePara.sSelectMode, textBox1.Text, "", "", "", "", "", "", "");
            // Writing textBox1 raises TextChanged, which fills in the supplier name.
            if (ret != null && ret.ResultOK && ret.ResultString1 != "") textBox1.Text = ret.ResultString1;
        }

        public void DataGridViewEditButton_Click(int rowIndex, string strTextValue, EventArgs e)
        {
            IPluginReturn ret = m_context.evExcutePluginEx("InvPlugin", "SPT01", (int)PluginTypePara.sSelectMode, strTextValue, "", "", "", "", "", "", "");
            if (ret == null || !ret.ResultOK || ret.ResultString1 == "") return;
            int i = 0;
            // Several picked codes arrive separated by semicolons. The first fills the clicked row
            // and each later one gets a new row, so "A;B;C" fills one row and adds two.
            foreach (string strID in ret.ResultString1.Split(';'))
            {
                if (i++ != 0) rowIndex = dataGridViewEx2.Rows.Add();
                GetProductInfo(rowIndex, strID);
            }
        }

        public void DataGridViewEditButton_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            GetProductInfo(rowIndex, strTextValue);
        }

        private bool GetProductInfo(int rowIndex, string strID)
        {
            // A product matches by MB001 or MB009, and only rows with MB023=0 are considered.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MB001,MB002,MB003,MB005,MB006,MB007,MB008,MB017,MB018 FROM INVI15 WHERE MB023=0 AND (MB001=@p0 or MB009=@p0)", 0, strID);
            if (ds == null || ds.Tables[0].Rows.Count == 0) return false;
            DataRow dr = ds.Tables[0].Rows[0];
            // If the row already holds this product, nothing is reset, so retyping the same code
            // keeps the quantity and price.
            if (CellText(dataGridViewEx2[0, rowIndex]) == dr[0].ToString() && CellText(dataGridViewEx2[1, rowIndex]) == dr[1].ToString()) return false;
            dataGridViewEx2.EndEditOfNewRow(rowIndex);
            DataGridViewRow row = dataGridViewEx2.Rows[rowIndex];
            row.Cells[0].Value = dr[0].ToString();
            row.Cells[1].Value = dr[1].ToString();
            row.Cells[2].Value = dr[2].ToString();
            // The quantity and amount are reset, the price comes from MB017, and the source is
            // cleared, so the line counts as entered by hand.
            row.Cells[4].Value = "0";
            row.Cells[5].Value = string.Format("{0:f2}", dr[7]);
            row.Cells[6].Value = "0.00";
            row.Cells[8].Value = string.Format("{0:f2}", dr[7]);
            row.Cells[9].Value = "";
            row.Cells[10].Value = "";
            // The default unit is MB005 and the default warehouse is MB018.
            FillRow(rowIndex, dr[3].ToString(), dr[8].ToString(), dr[3].ToString(), dr[4].ToString(), dr[5].ToString(), dr[6].ToString());
            ds.Dispose();
            ShowTotalInfo();
            return true;
        }

        public void DataGridViewNumEdit_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            // The column being edited supplies its live text, because its cell value is not
            // committed yet. With no current cell, the quantity column is assumed.
            int col = dataGridViewEx2.CurrentCell == null ? 4 : dataGridViewEx2.CurrentCell.ColumnIndex;
            double dQty, dPrice;
            double.TryParse(col == 4 ? strTextValue : CellText(dataGridViewEx2[4, rowIndex]), System.Globalization.NumberStyles.Number, null, out dQty);
            double.TryParse(col == 5 ? strTextValue : CellText(dataGridViewEx2[5, rowIndex]), System.Globalization.NumberStyles.Number, null, out dPrice);
            // For example, typing quantity "4" against a price of "2.50" sets the amount to
            // "10.00".
            dataGridViewEx2[6, rowIndex].Value = string.Format("{0:f2}", dQty * dPrice);
            ShowTotalInfo();
        }

        private void dataGridViewEx2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewEditButtonEditingControl)
            {
                DataGridViewEditButtonEditingControl c = (DataGridViewEditButtonEditingControl)e.Control;
                // Editing controls are reused between cells, so handlers are removed before being
                // added to keep them from firing twice.
                c.ButtonClick -= new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
                c.TextChanged -= new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
                c.ButtonClick += new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
                c.TextChanged += new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
            }
            else if (e.Control is DataGridViewNumTextBoxEditingControl)
            {
                DataGridViewNumTextBoxEditingControl c = (DataGridViewNumTextBoxEditingControl)e.Control;
                c.TextChanged -= new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit_TextChanged);
                c.TextChanged += new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit_TextChanged);
            }
        }

        private void dataGridViewEx2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 11 deletes a line, and only while the grid is editable. The clicked row is
            // made current before btnDeleteRow_Click runs.
            if (e.RowIndex > -1 && e.ColumnIndex == 11 && !dataGridViewEx2.ReadOnly)
            {
                dataGridViewEx2.CurrentCell = dataGridViewEx2[1, e.RowIndex];
                btnDeleteRow_Click(sender, e);
                ShowTotalInfo();
            }
        }
        #endregion
    }

    /// <summary>
    /// 采购退货单查询条件, 列表列与 PURI11.LoadData 相同.
    /// </summary>
    public class frmQueryPur11 : frmQueryPur14
    {
        public frmQueryPur11(IPluginContext context) : base(context)
        {
            // The base form receives the field names for the number, date and supplier conditions.
            // The {0} slot in the select sits where the WHERE clause goes, before the ordering.
            m_strNoField = "TI001";
            m_strDateField = "TI004";
            m_strSupplierField = "TI002";
            m_strSelect = "select TOP 1000 TI001,TI002,MA003,TI005,TI006,TI003,TI004,TI007,TI008,MD002,TI011,QMD002,TI012,TI017 FROM ((PURI11 LEFT JOIN PURI01 ON PURI11.TI002 = PURI01.MA001) LEFT JOIN ADMI03 ON PURI11.TI010 = ADMI03.MD001) LEFT JOIN (SELECT MD001 AS QMD001, MD002 AS QMD002 FROM ADMI03) AS QADMI03 ON PURI11.TI009 = QADMI03.QMD001 {0} order by TI003 DESC";
        }
    }
}
