/*
 * A Windows Forms window for sales return slips: a header grid lists the returns, and a detail tab
 * shows the selected return's lines, joined to the delivery note lines they came from. Adding
 * starts from a picked verified delivery note, offering only what is still unreturned. Modifying
 * reuses the same editor, and saving rewrites the header and all lines in one transaction. Verify,
 * cancel-verify and void run through one routine that moves stock and note quantities together
 * with the status change. The mode field and the loading flag decide which buttons and events are
 * live, so EnableButton, SelectRow and ShowVerifyInfo must run in the order the handlers use.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.DataGridViewEx;
using UILibrary.SkinForm;
using static DalveRa.CopBill;

namespace DalveRa
{
    /// <summary>
    /// 销售退货单 (COPI11 header, COPI12 lines), taken from a verified delivery note. Verifying a
    /// return puts its goods back into stock (INVI99) and counts them as returned on the note line
    /// (COPI10 TH006); cancelling the verification or voiding takes both back.
    /// </summary>
    public partial class COPI11 : VistaSkinForm
    {
        /// <summary>
        /// Plugin host used for every database call, message box and cross-plugin call in this
        /// form.
        /// </summary>
        public IPluginContext m_context = null;
        /// <summary>
        /// Permission flags for this form, refilled by CopPlugin.InitQTable on every LoadData and
        /// checked by each button handler.
        /// </summary>
        private Q_table q_table = new Q_table();
        /// <summary>
        /// Edit mode: -1 browsing, 0 adding, 1 modifying; btnOK_Click uses it to choose insert or
        /// update, and FormClosing uses it to ask before leaving an edit.
        /// </summary>
        private int m_oprType = -1;
        /// <summary>
        /// Set while LoadData refills the header grid, so the RowEnter events raised by Rows.Add do
        /// not each query the detail lines.
        /// </summary>
        private bool m_bLoading = false;
        /// <summary>
        /// Header row to return to when an add or modify is cancelled.
        /// </summary>
        private int m_iLastSelectRow = -1;
        /// <summary>
        /// Number proposed by GetCodingNow for a new return; it is consumed with UseCoding only if
        /// the saved number still equals it.
        /// </summary>
        private string m_strCodingNow = "";
        /// <summary>
        /// Index passed by ref to GetCodingNow and later handed to UseCoding for the same proposal.
        /// </summary>
        private string m_strCodingIndex = "0";

        public COPI11(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            ClearButtonText();
            // Starts in browse mode with empty fields; the data appears only once LoadData or
            // QueryCop is called.
            EnableButton(false);
        }

        private void COPI11_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When shown modally the close goes ahead; otherwise the close is cancelled and the
            // window is only hidden, so it can be shown again with its state.
            if (Modal) return;
            e.Cancel = true;
            if (m_oprType != -1)
            {
                // Option "2" asks a yes/no question; answering No keeps the form open and in edit
                // mode.
                if (m_context.MessageBoxEx("当前正在编辑状态下,你是否要取消编辑后退出", "提示!", "2") == DialogResult.No)
                    return;
                OnCancel();
            }
            Visible = false;
        }

        /// <summary>
        /// Lists the returns, newest first, or only return strID when it is given.
        /// </summary>
        public void LoadData(string strID)
        {
            // Permissions are reloaded on each call, so a change in rights shows on the next
            // refresh.
            CopPlugin.InitQTable(m_context, "COPI11", q_table);
            EnableButton(false);
            m_oprType = -1;
            m_bLoading = true;
            dataGridViewEx1.Rows.Clear();
            if (q_table.enable_view)
            {
                // With an empty strID there is no filter and the TOP 1000 limit applies; otherwise
                // the single return is matched through parameter @p0.
                string strWhere = strID == "" ? "" : " where TI001=@p0";
                // The selected columns map by position to the header grid: 6 is the status TI008,
                // 7 and 8 the verifier name and date, 9 the creator name and 10 the refund flag
                // TI012, which SelectRow and Verity read by these indexes.
                DataSet ds = m_context.m_IDataBase.GetDataSet("select TOP 1000 TI001,TI002,MA002,TI006,TI004,TI007,TI008,ADMI03.MD002,TI011,QADMI03.MD002,TI012 FROM ((COPI11 LEFT JOIN ADMI03 ON COPI11.TI010 = ADMI03.MD001) LEFT JOIN ADMI03 AS QADMI03 ON COPI11.TI009 = QADMI03.MD001) LEFT JOIN COPI01 ON COPI11.TI002 = COPI01.MA001" + strWhere + " order by TI004 DESC,TI001 DESC", 0, strID);
                if (ds != null)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        dataGridViewEx1.Rows.Add(dr.ItemArray);
                    }
                    ds.Dispose();
                }
            }
            m_bLoading = false;
            // Clears the detail fields before GotoRow(0) fills them; if there are no rows, they
            // stay empty.
            ClearButtonText();
            GotoRow(0);
        }

        /// <summary>
        /// Shows return strID read-only (COPI11_QUERY): only printing and 查看退款记录 are left on.
        /// </summary>
        public void QueryCop(string strID)
        {
            // LoadData sets browse mode and the row buttons first; these lines then switch off
            // everything that would change data.
            LoadData(strID);
            btnAdd.Enabled = false;
            btnModify.Enabled = false;
            btnDelete.Enabled = false;
            btnVerify.Enabled = false;
            btnVerifyCancel.Enabled = false;
            btnFreeze.Enabled = false;
            btnPayment.Enabled = false;
            // Disabling the tab also stops dataGridViewEx1_RowEnter from reloading the detail.
            tabPage2.Enabled = false;
        }

        private void GotoRow(int rowIndex)
        {
            if (rowIndex >= 0 && rowIndex < dataGridViewEx1.RowCount)
            {
                dataGridViewEx1.CurrentCell = dataGridViewEx1.Rows[rowIndex].Cells[0];
                // Setting CurrentCell can already fire RowEnter, so this direct call makes sure
                // the detail is filled even while the RowEnter handler is suppressed.
                SelectRow(rowIndex);
            }
        }

        private void SelectRow(int rowIndex)
        {
            // Out-of-range rows (for example -1 from an empty grid or a never-set last row) are
            // ignored.
            if (rowIndex < 0 || rowIndex >= dataGridViewEx1.RowCount)
                return;
            textBox0.Text = CellText(dataGridViewEx1, 0, rowIndex);
            textBox1.Text = CellText(dataGridViewEx1, 1, rowIndex);
            comboBoxEx2.Text = CellText(dataGridViewEx1, 3, rowIndex);
            dateTimePicker1.SetDateTime(CellText(dataGridViewEx1, 4, rowIndex));
            textBox3.Text = CellText(dataGridViewEx1, 5, rowIndex);
            // Sets the status picture and the verify, cancel, void and refund buttons from the
            // status and refund flag of this row.
            ShowVerifyInfo(CellText(dataGridViewEx1, 6, rowIndex), CellText(dataGridViewEx1, 10, rowIndex));
            textBox4.Text = CellText(dataGridViewEx1, 7, rowIndex);
            textBox5.Text = CellText(dataGridViewEx1, 8, rowIndex);
            textBox8.Text = CellText(dataGridViewEx1, 9, rowIndex);
            // TH005 comes from the delivery note line named by TJ011/TJ012, so each line shows how
            // much was shipped beside how much is returned; the MB005 to MB008 columns feed the
            // unit choices.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TJ003,MB002,MB003,TJ004,TJ005,TH005,TJ006,TJ007,TJ010,MB013,TJ011,TJ012,MB005,MB006,MB007,MB008 FROM (COPI12 LEFT JOIN INVI15 ON COPI12.TJ003 = INVI15.MB001) LEFT JOIN COPI10 ON (COPI12.TJ011 = COPI10.TH001 AND COPI12.TJ012 = COPI10.TH002) where TJ001=@p0 order by TJ002", 0, textBox0.Text);
            dataGridViewEx2.Rows.Clear();
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    AddLine(dr[0].ToString(), dr[1].ToString(), dr[2].ToString(), dr[3].ToString(), dr[4].ToString(), dr[5].ToString(), dr[6].ToString(), dr[7].ToString(), dr[8].ToString(),
                        dr[9].ToString(), dr[10].ToString(), dr[11].ToString(), dr[12].ToString(), dr[13].ToString(), dr[14].ToString(), dr[15].ToString());
                }
                ds.Dispose();
            }
            // Recomputes the totals boxes from the lines just loaded.
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        private void AddLine(string strItem, string strName, string strSpec, string strUnit, string strQty, string strOutQty, string strPrice, string strMoney, string strCK,
            string strMB013, string strCopID, string strCopRow, string strMB005, string strMB006, string strMB007, string strMB008)
        {
            int nRow = dataGridViewEx2.Rows.Add();
            DataGridViewRow row = dataGridViewEx2.Rows[nRow];
            row.Cells[0].Value = strItem;
            row.Cells[1].Value = strName;
            row.Cells[2].Value = strSpec;
            // Column 4 is the return quantity and column 5 the shipped quantity; btnOK_Click
            // checks the first against the second.
            row.Cells[4].Value = strQty;
            row.Cells[5].Value = strOutQty;
            row.Cells[6].Value = strPrice;
            row.Cells[7].Value = strMoney;
            row.Cells[9].Value = strMB013;
            // Columns 10 and 11 keep the delivery note number and line number that saving writes
            // to TJ011 and TJ012.
            row.Cells[10].Value = strCopID;
            row.Cells[11].Value = strCopRow;
            // Column 3, the unit, is set through SetUnits from the item's unit columns rather than
            // assigned directly.
            SetUnits(row, strMB005, strMB006, strMB007, strMB008, strUnit);
            // The warehouse combo in column 8 is filled first, so SelectComboItem can then pick
            // strCK from its list.
            LoadCK(m_context, dataGridViewEx2, nRow, 8);
            SelectComboItem(row, 8, strCK);
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Ignored while LoadData fills the grid and while the tab is disabled (edit mode or
            // QueryCop), so an edit in progress is not overwritten.
            if (!m_bLoading && tabPage2.Enabled)
                SelectRow(e.RowIndex);
        }

        private void EnableButton(bool bEnable)
        {
            // Each row-level button is the inverse of edit mode; ShowVerifyInfo later narrows them
            // per row from its status.
            btnAdd.Enabled = !bEnable;
            btnModify.Enabled = !bEnable;
            btnDelete.Enabled = !bEnable;
            btnPrint.Enabled = !bEnable;
            btnVerify.Enabled = !bEnable;
            btnVerifyCancel.Enabled = !bEnable;
            btnFreeze.Enabled = !bEnable;
            // Refund is always switched off here; only ShowVerifyInfo turns it back on, for a
            // verified return that is not fully refunded.
            btnPayment.Enabled = false;
            btnViewPayInfo.Enabled = !bEnable;
            btnOK.Enabled = bEnable;
            btnCancel.Enabled = bEnable;
            button1.Enabled = false;
            // The customer comes from the picked delivery note and is never typed in.
            textBox1.ReadOnly = true;
            tabPage2.Enabled = !bEnable;
            dataGridViewEx2.ReadOnly = !bEnable;
            // These columns stay read-only even in edit mode, so only the return quantity, price
            // and warehouse can be edited.
            Column5.ReadOnly = true;
            Column25.ReadOnly = true;
            Column16.ReadOnly = true;
            Column19.ReadOnly = true;
            Column13.ReadOnly = true;
            Column14.ReadOnly = true;
            Column18.ReadOnly = true;
            Column20.ReadOnly = true;
            Column21.ReadOnly = true;
            dataGridViewEx2.AllowUserToAddRows = false;
            // The row context menu (delete row) is only there while editing.
            dataGridViewEx2.ContextMenuStrip = bEnable ? contextMenuStrip1 : null;
            comboBoxEx2.Enabled = bEnable;
            dateTimePicker1.Enabled = bEnable;
            textBox0.ReadOnly = !bEnable;
            textBox3.ReadOnly = !bEnable;
            textBox0.BackColor = EditColor(bEnable);
            textBox3.BackColor = EditColor(bEnable);
        }

        private void ClearButtonText()
        {
            // Only the visible header fields are cleared; the header grid and the mode are left as
            // they are.
            foreach (TextBox box in new TextBox[] { textBox0, textBox1, textBox2, textBox3, textBox4, textBox5, textBox8 })
                box.Text = "";
            comboBoxEx2.Text = "";
            picVerify.Visible = false;
            dataGridViewEx2.Rows.Clear();
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        /// <summary>
        /// 审核码 Y 已审核, V 已作废; 退款码 Y 为已退清, 已审核而未退清的才能退款.
        /// </summary>
        private void ShowVerifyInfo(string strIsVerify, string strIsPay)
        {
            // Only a return that is neither verified nor voided can be modified, deleted or
            // verified.
            bool bOpen = strIsVerify != "Y" && strIsVerify != "V";
            picVerify.Visible = !bOpen;
            // The same picture box shows Verify for 'Y' and Freeze for 'V'; it is hidden while the
            // return is open.
            picVerify.BackgroundImage = strIsVerify == "Y" ? Resource1.Verify : Resource1.Freeze;
            btnModify.Enabled = bOpen;
            btnDelete.Enabled = bOpen;
            btnVerify.Enabled = bOpen;
            btnVerifyCancel.Enabled = strIsVerify == "Y";
            // Voiding is offered for open and verified returns, but not a second time.
            btnFreeze.Enabled = strIsVerify != "V";
            btnPayment.Enabled = strIsVerify == "Y" && strIsPay != "Y";
        }

        /// <summary>
        /// 从出库单生成: the lines of a verified delivery note that are not returned yet, each with
        /// what is left to return (shipped less the quantity on returns not voided).
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }
            frmSelectVerifyCopIn frmSelect = new frmSelectVerifyCopIn(m_context);
            // Nothing changes unless the picker returns Yes; its fields then carry the note
            // number, customer, salesperson and memo.
            if (frmSelect.ShowDialog() != DialogResult.Yes)
                return;
            // Remembers the current row so Cancel can go back to it.
            if (dataGridViewEx1.CurrentCell != null)
                m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
            EnableButton(true);
            ClearButtonText();
            tabControlEx1.SelectTab(0);
            dateTimePicker1.SetDateTime(DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            textBox8.Text = GetPersionName(m_context, m_context.ErpUserID);
            textBox1.Text = frmSelect.m_TextSuplierID;
            comboBoxEx2.Text = frmSelect.m_TextCopPersionID;
            textBox3.Text = frmSelect.m_TextMemo;
            // The subquery adds up TJ005 over every return line tied to this note line whose
            // return is not voided, including verified and unverified ones; it is NULL when there
            // are none.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TH003,MB002,MB003,TH004,TH005,TH007,TH010,MB013,TH002,MB005,MB006,MB007,MB008,(select SUM(TJ005) from COPI12 LEFT JOIN COPI11 ON COPI12.TJ001 = COPI11.TI001 where TJ011=TH001 AND TJ012=TH002 AND TI008<>'V') FROM COPI10 LEFT JOIN INVI15 ON COPI10.TH003 = INVI15.MB001 where TH001=@p0 order by TH002", 0, frmSelect.m_TextSelect);
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // An empty shipped quantity is read as 0.
                    double dOut = double.Parse(dr[4].ToString() == "" ? "0" : dr[4].ToString(), NumberStyles.Number);
                    double dBack = dr[13].ToString() == "" ? 0 : double.Parse(dr[13].ToString(), NumberStyles.Number);
                    // Lines with nothing left are skipped; for example, shipped 10 and already
                    // returned 4 gives 6 to return, while shipped 10 and returned 10 gives nothing
                    // and no row.
                    if (dOut - dBack <= 0)
                        continue;
                    string strQty = (dOut - dBack).ToString();
                    // The remainder goes into the return quantity column and the shipped quantity
                    // into column 5, so btnOK_Click can cap any edit at what was shipped.
                    AddLine(dr[0].ToString(), dr[1].ToString(), dr[2].ToString(), dr[3].ToString(), strQty, dr[4].ToString(), dr[5].ToString(), "", dr[6].ToString(), dr[7].ToString(),
                        frmSelect.m_TextSelect, dr[8].ToString(), dr[9].ToString(), dr[10].ToString(), dr[11].ToString(), dr[12].ToString());
                    // The money starts empty in AddLine and is computed here from the remainder
                    // and the note price.
                    CalcMoney(dataGridViewEx2, dataGridViewEx2.RowCount - 1, strQty, dr[5].ToString());
                }
                ds.Dispose();
            }
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
            m_strCodingNow = GetCodingNow(m_context, "COPI11", ref m_strCodingIndex);
            textBox0.Text = m_strCodingNow;
            // If a number was generated it is fixed; if none came back the user must type one.
            textBox0.ReadOnly = m_strCodingNow != "";
            // Set last, after the editor is filled, so a return during the picker leaves browse
            // mode untouched.
            m_oprType = 0;
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_modify)
            {
                m_context.MessageBoxEx("您没有修改的权限!", "", "0");
                return;
            }
            // Needs a loaded return; ShowVerifyInfo has already disabled this button for verified
            // or voided ones.
            if (textBox0.Text == "" || dataGridViewEx1.CurrentCell == null)
                return;
            m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
            EnableButton(true);
            tabControlEx1.SelectTab(0);
            // The return number is the key used by the update and the line rewrite, so it cannot
            // change when modifying.
            textBox0.ReadOnly = true;
            m_oprType = 1;
        }

        private void OnCancel()
        {
            EnableButton(false);
            m_oprType = -1;
            ClearButtonText();
            // Returns to the row remembered when the edit began; if it no longer exists, GotoRow
            // does nothing.
            GotoRow(m_iLastSelectRow);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_delete)
            {
                m_context.MessageBoxEx("您没有删除的权限!", "", "0");
                return;
            }
            if (textBox0.Text == "" || m_context.MessageBoxEx("你确定要删除退货单:" + textBox0.Text, "提示!", "2") != DialogResult.Yes)
                return;
            int id = m_context.m_IDataBase.TransBegin();
            // Only a return still at status 'N' is deleted; if the header delete hits no row, for
            // example because it was verified meanwhile, the whole transaction is rolled back and
            // the lines stay.
            if (m_context.m_IDataBase.ExecuteNonquery("delete from COPI11 where TI001=@p0 AND TI008='N'", id, textBox0.Text) > 0
                && m_context.m_IDataBase.ExecuteNonquery("delete from COPI12 where TJ001=@p0", id, textBox0.Text) != -1)
            {
                m_context.m_IDataBase.TransCommit(id);
                LoadData("");
            }
            else
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("删除失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        /// <summary>
        /// Saves the return being added or modified; a line may return no more than was shipped.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited so its value is part of the checks below.
            dataGridViewEx2.EndEditForSave();
            int nRows = RowCount(dataGridViewEx2);
            for (int i = 0; i < nRows; i++)
            {
                double dQty = SqlNumber(CellText(dataGridViewEx2, 4, i));
                // Each line must return more than zero, no more than the shipped quantity in
                // column 5, and name a warehouse; the first bad line stops the save.
                if (dQty <= 0 || dQty > SqlNumber(CellText(dataGridViewEx2, 5, i)) || CellText(dataGridViewEx2, 8, i) == "")
                {
                    m_context.MessageBoxEx(string.Format("第 {0} 行的退货数量必须大于零且不能超过出库数量,并选择退回仓库!", i + 1), "", "0");
                    return;
                }
            }
            if (textBox0.Text == "" || nRows == 0)
            {
                m_context.MessageBoxEx("退货单号和商品明细不能为空!", "", "0");
                return;
            }
            string strSql;
            object[] values;
            if (m_oprType == 0)
            {
                // For a new return the number must not exist yet; this check runs outside the save
                // transaction.
                if (m_context.m_IDataBase.GetRecordCount("select count(TI001) from COPI11 where TI001=@p0", 0, textBox0.Text) > 0)
                {
                    m_context.MessageBoxEx("该退货单号已经存在,请使用其他编号!", "", "0");
                    // Makes the number box editable again, since a generated number may have been
                    // taken.
                    textBox0.ReadOnly = false;
                    return;
                }
                // New returns start with status 'N' and refund flag 'N'; TI009 records the
                // creating user.
                strSql = "insert into COPI11(TI001,TI002,TI004,TI006,TI007,TI008,TI009,TI012) Values(@p0,@p1,@p2,@p3,@p4,'N',@p5,'N')";
                values = new object[] { textBox0.Text, textBox1.Text, dateTimePicker1.GetShortDateString(), comboBoxEx2.Text, textBox3.Text, m_context.ErpUserID };
            }
            else
            {
                // Only the date, salesperson and memo are updated; the customer and number stay.
                strSql = "update COPI11 set TI004=@p0,TI006=@p1,TI007=@p2 where TI001=@p3";
                values = new object[] { dateTimePicker1.GetShortDateString(), comboBoxEx2.Text, textBox3.Text, textBox0.Text };
            }
            int id = m_context.m_IDataBase.TransBegin();
            bool bOK = m_context.m_IDataBase.ExecuteNonquery(strSql, id, values) > 0
                && m_context.m_IDataBase.ExecuteNonquery("delete from COPI12 where TJ001=@p0", id, textBox0.Text) != -1;
            // Lines are written again in grid order and numbered from 1, so TJ002 always follows
            // the current row order; any failed insert stops the loop.
            for (int i = 0; bOK && i < nRows; i++)
            {
                bOK = m_context.m_IDataBase.ExecuteNonquery("insert into COPI12(TJ001,TJ002,TJ003,TJ004,TJ005,TJ006,TJ007,TJ010,TJ011,TJ012) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)", id,
                    textBox0.Text, i + 1, CellText(dataGridViewEx2, 0, i), CellText(dataGridViewEx2, 3, i), SqlNumber(CellText(dataGridViewEx2, 4, i)),
                    SqlNumber(CellText(dataGridViewEx2, 6, i)), SqlNumber(CellText(dataGridViewEx2, 7, i)), CellText(dataGridViewEx2, 8, i),
                    CellText(dataGridViewEx2, 10, i), SqlNumber(CellText(dataGridViewEx2, 11, i))) > 0;
            }
            if (!bOK)
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("保存失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            m_context.m_IDataBase.TransCommit(id);
            // The proposed number is consumed only when a new return keeps it; a typed number
            // leaves the coding sequence alone.
            if (m_oprType == 0 && textBox0.Text == m_strCodingNow)
                UseCoding(m_context, "COPI11", m_strCodingIndex);
            string strID = textBox0.Text;
            LoadData("");
            // LoadData resets the mode and selection, so the saved return is looked up by number
            // and selected again.
            for (int i = 0; i < dataGridViewEx1.RowCount; i++)
            {
                if (CellText(dataGridViewEx1, 0, i) == strID)
                    GotoRow(i);
            }
        }

        /// <summary>
        /// Puts the goods of return strID back into stock (bAdd) or takes them out again, and moves
        /// the returned quantity TH006 of the note lines the same way, inside TransID.
        /// </summary>
        private bool VerifyData(string strID, int TransID, bool bAdd)
        {
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TJ003,TJ004,TJ005,TJ007,TJ010,TJ011,TJ012,MB005,MB006,MB007,MB008 FROM COPI12 LEFT JOIN INVI15 ON COPI12.TJ003 = INVI15.MB001 where TJ001=@p0", TransID, strID);
            if (ds == null)
                return false;
            // The same statements add on verify and subtract on cancel or void, so the two calls
            // undo each other.
            string strSign = bAdd ? "+" : "-";
            string strDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                double dQty = double.Parse(dr[2].ToString(), NumberStyles.Number);
                string strUnit = dr[1].ToString();
                // When the line's unit equals MB005 and MB006 is "1", stock is kept in MB007; for
                // example 2 in MB005 with MB008 of 12 books 24 in MB007.
                if (dr[1].ToString() == dr[7].ToString() && dr[8].ToString() == "1")
                {
                    dQty *= int.Parse(dr[10].ToString(), NumberStyles.Number);
                    strUnit = dr[9].ToString();
                }
                // An empty amount moves stock value by 0.
                double dMoney = dr[3].ToString() == "" ? 0 : SqlNumber(dr[3].ToString());
                // The stock row for item, warehouse and unit must already exist; if no row is
                // updated, false is returned and the caller rolls back.
                if (m_context.m_IDataBase.ExecuteNonquery(string.Format("update INVI99 set MC003=MC003{0}@p0,MC004=MC004{0}@p1,MC006=@p2 where MC001=@p3 and MC002=@p4 and MC005=@p5", strSign), TransID,
                    dQty, dMoney, strDate, dr[0].ToString(), dr[4].ToString(), strUnit) <= 0)
                    return false;
                // TH006 is moved by the line quantity in its own unit, without the stock
                // conversion above.
                if (m_context.m_IDataBase.ExecuteNonquery(string.Format("update COPI10 set TH006=TH006{0}@p0 where TH001=@p1 and TH002=@p2", strSign), TransID,
                    SqlNumber(dr[2].ToString()), dr[5].ToString(), SqlNumber(dr[6].ToString())) <= 0)
                    return false;
            }
            ds.Dispose();
            return true;
        }

        /// <summary>
        /// 0 verify, 1 cancel the verification, 2 void; neither of the last two once any of it is
        /// refunded (a type-201 row in ACTI100).
        /// </summary>
        private void Verity(int type)
        {
            if (textBox0.Text == "" || dataGridViewEx1.CurrentCell == null)
                return;
            // The row is captured before any change so the grid cells of the same return are
            // updated afterwards.
            int rowIndex = dataGridViewEx1.CurrentCell.RowIndex;
            string strOld = CellText(dataGridViewEx1, 6, rowIndex);
            // Cancel and void are refused when the grid's refund flag is 'Y' or an ACTI100 row of
            // type 201 with MI011 'Y' points to this return.
            if (type != 0 && (CellText(dataGridViewEx1, 10, rowIndex) == "Y"
                || m_context.m_IDataBase.GetRecordCount("select count(MI001) from ACTI100 where MI004='201' AND MI007=@p0 AND MI011='Y'", 0, textBox0.Text) > 0))
            {
                m_context.MessageBoxEx("该退货单已经退款,不能撤销审核或作废!", "", "0");
                return;
            }
            // Runs through the plugin host before the transaction begins and for verifying only.
            if (type == 0)
                m_context.evExcutePluginEx("InvPlugin", "APTI99", 1, "", "", "", "", "", "", "", "");
            string strV = type == 0 ? "Y" : (type == 1 ? "N" : "V");
            string strDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            int id = m_context.m_IDataBase.TransBegin();
            // Stock moves when verifying, or when cancelling or voiding a return that was
            // verified; voiding an open return only changes its status, since its goods never went
            // into stock.
            bool bOK = type == 0 || strOld == "Y" ? VerifyData(textBox0.Text, id, type == 0) : true;
            // The status, acting user and date are written in the same transaction as the stock
            // moves, so either all take effect or none.
            if (bOK && m_context.m_IDataBase.ExecuteNonquery("update COPI11 set TI008=@p0,TI010=@p1,TI011=@p2 where TI001=@p3", id, strV, m_context.ErpUserID, strDate, textBox0.Text) > 0)
            {
                m_context.m_IDataBase.TransCommit(id);
                // The grid row is updated in place instead of reloading, and SelectRow then
                // refreshes the buttons for the new status.
                dataGridViewEx1[6, rowIndex].Value = strV;
                dataGridViewEx1[7, rowIndex].Value = GetPersionName(m_context, m_context.ErpUserID);
                dataGridViewEx1[8, rowIndex].Value = strDate;
                SelectRow(rowIndex);
            }
            else
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("操作失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_verify)
                m_context.MessageBoxEx("您没有审核的权限!", "", "0");
            else
                Verity(0);
        }

        private void btnVerifyCancel_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_verifyCancel)
                m_context.MessageBoxEx("您没有撤销审核的权限!", "", "0");
            else
                Verity(1);
        }

        private void btnFreeze_Click(object sender, EventArgs e)
        {
            // Option "2" is a yes/no question; voiding goes ahead only on Yes.
            if (!q_table.enable_freeze)
                m_context.MessageBoxEx("您没有作废的权限!", "", "0");
            else if (m_context.MessageBoxEx(string.Format("作废是个很严肃的问题,退货单作废后将无法恢复!\r\n\r\n你确定要作废退货单( {0} )吗?", textBox0.Text), "警告!", "2") == DialogResult.Yes)
                Verity(2);
        }

        /// <summary>
        /// 退款: frmPayment as 销售退款 (type 201); once the whole amount is refunded the return is
        /// marked 退款码 'Y' and can be refunded no more.
        /// </summary>
        private void btnPayment_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_payment)
            {
                m_context.MessageBoxEx("您没有退款的权限!", "", "0");
                return;
            }
            if (textBox0.Text == "" || dataGridViewEx1.CurrentCell == null)
                return;
            int rowIndex = dataGridViewEx1.CurrentCell.RowIndex;
            frmPayment frm = new frmPayment(m_context);
            frm.m_strType = "201";
            frm.LoadPurInfo(textBox0.Text);
            // A closed or partial refund leaves the flag alone, so the button stays available for
            // the rest.
            if (frm.ShowDialog() == DialogResult.Yes && frm.m_payok)
            {
                // Only the grid cell and the button are changed here; the next SelectRow reads the
                // flag from this cell.
                dataGridViewEx1[10, rowIndex].Value = "Y";
                btnPayment.Enabled = false;
            }
        }

        private void btnViewPayInfo_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_payment)
                m_context.MessageBoxEx("您没有查看退款的权限!", "", "0");
            else if (textBox0.Text != "")
                m_context.evExcutePluginEx("ActPlugin", "ACTI100Q", 1, "201", textBox0.Text, "", "", "", "", "", "");
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_print)
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
            else if (textBox0.Text != "")
                PrintBill(m_context, "COPI11", textBox0.Text, false, 0);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Refreshes the customer name box whenever the customer number changes, including when
            // a row is selected.
            GetCustomInfo(m_context, textBox1.Text, textBox1, textBox2);
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            if (dataGridViewEx2.CurrentCell != null)
            {
                // Only the grid row is removed; the database is not touched until btnOK_Click
                // rewrites all lines.
                dataGridViewEx2.Rows.RemoveAt(dataGridViewEx2.CurrentCell.RowIndex);
                ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
            }
        }

        private void dataGridViewEx2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
        }

        private void dataGridViewEx2_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Money is recomputed from the return quantity in column 4 and the price in column 6
            // after any cell edit, and the totals follow.
            CalcMoney(dataGridViewEx2, e.RowIndex, CellText(dataGridViewEx2, 4, e.RowIndex), CellText(dataGridViewEx2, 6, e.RowIndex));
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
