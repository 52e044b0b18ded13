/*
 * A Windows form for browsing and editing quotations. LoadData fills the top grid with up to 1000
 * headers from a joined query, newest date first. Selecting a row copies its cells into the edit
 * controls and reloads that quotation's lines into the second grid. m_oprType holds the mode: -1
 * is browsing, 0 is adding and 1 is modifying. btnOK_Click writes the header, deletes every line
 * and reinserts them from the grid in one transaction, then reloads the list. Verity changes the
 * status in a single statement and patches the current grid row in place instead of reloading.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.DataGridViewEx;
using UILibrary.SkinForm;
using static DalveRa.CopBill;

namespace DalveRa
{
    /// <summary>
    /// 销售报价单 (COPI14 header, COPI15 lines): the price quoted to a customer for each product
    /// and unit, verified (TA005 'Y') or voided as a whole.
    /// </summary>
    public partial class COPI14 : VistaSkinForm
    {
        /// <summary>
        /// Provides the database access, message boxes and current ERP user used throughout the
        /// form.
        /// </summary>
        public IPluginContext m_context = null;
        /// <summary>
        /// Permission flags; InitQTable refills them on each LoadData, and every button handler
        /// checks its flag before acting.
        /// </summary>
        private Q_table q_table = new Q_table();
        /// <summary>
        /// -1 browsing, 0 adding, 1 modifying; btnOK_Click uses it to choose between insert and
        /// update.
        /// </summary>
        private int m_oprType = -1;
        /// <summary>
        /// True while the top grid is being refilled, so RowEnter events raised by Rows.Clear and
        /// Rows.Add do not run SelectRow for every row.
        /// </summary>
        private bool m_bLoading = false;
        /// <summary>
        /// Row to go back to when editing is cancelled.
        /// </summary>
        private int m_iLastSelectRow = -1;
        /// <summary>
        /// Number proposed by GetCodingNow when adding, and the index that GetCodingNow fills by
        /// ref; after a successful insert the index is passed to UseCoding, but only if the saved
        /// number still equals the proposed one.
        /// </summary>
        private string m_strCodingNow = "";
        private string m_strCodingIndex = "0";

        /// <summary>
        /// Starts in browsing state with empty fields.
        /// </summary>
        public COPI14(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            ClearButtonText();
            EnableButton(false);
        }

        private void COPI14_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is always cancelled and the form is hidden instead. If the user answers No
            // while editing, the form stays open in edit mode.
            e.Cancel = true;
            if (m_oprType != -1)
            {
                if (m_context.MessageBoxEx("当前正在编辑状态下,你是否要取消编辑后退出", "提示!", "2") == DialogResult.No)
                    return;
                OnCancel();
            }
            Visible = false;
        }

        public void LoadData()
        {
            CopPlugin.InitQTable(m_context, "COPI14", q_table);
            m_bLoading = true;
            dataGridViewEx1.Rows.Clear();
            if (q_table.enable_view)
            {
                // The select list order must match grid columns 0 to 8, because SelectRow and
                // Verity read and write those columns by index: 6 is the status TA005, 7 the name
                // joined through TA008, 8 is TA009.
                DataSet ds = m_context.m_IDataBase.GetDataSet("select TOP 1000 TA001,TA002,MA002,TA003,TA004,TA010,TA005,MD002,TA009 FROM (COPI14 LEFT JOIN ADMI03 ON COPI14.TA008 = ADMI03.MD001) LEFT JOIN COPI01 ON COPI14.TA002 = COPI01.MA001 order by TA004 DESC,TA001 DESC");
                if (ds != null)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // ItemArray is added positionally, one value per grid column.
                        dataGridViewEx1.Rows.Add(dr.ItemArray);
                    }
                    ds.Dispose();
                }
            }
            m_bLoading = false;
            ClearButtonText();
            // Clearing first means an empty result leaves blank fields, since GotoRow ignores an
            // out-of-range index.
            GotoRow(0);
        }

        private void GotoRow(int rowIndex)
        {
            if (rowIndex >= 0 && rowIndex < dataGridViewEx1.RowCount)
            {
                dataGridViewEx1.CurrentCell = dataGridViewEx1.Rows[rowIndex].Cells[0];
                // Called directly as well, so the fields refresh even when the row is already
                // current and no RowEnter is raised.
                SelectRow(rowIndex);
            }
        }

        private void SelectRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= dataGridViewEx1.RowCount)
                return;
            // Grid column 2 is not copied; textBox2 is filled through textBox1's TextChanged
            // handler, which passes it to GetCustomInfo.
            textBox0.Text = CellText(dataGridViewEx1, 0, rowIndex);
            textBox1.Text = CellText(dataGridViewEx1, 1, rowIndex);
            comboBoxEx2.Text = CellText(dataGridViewEx1, 3, rowIndex);
            dateTimePicker1.SetDateTime(CellText(dataGridViewEx1, 4, rowIndex));
            textBox3.Text = CellText(dataGridViewEx1, 5, rowIndex);
            ShowVerifyInfo(CellText(dataGridViewEx1, 6, rowIndex));
            textBox4.Text = CellText(dataGridViewEx1, 7, rowIndex);
            textBox5.Text = CellText(dataGridViewEx1, 8, rowIndex);
            // Lines come back ordered by TB005, which btnOK_Click writes as the grid row index, so
            // they reappear in the order they were entered.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TB002,MB002,MB003,TB003,TB004,MB013,MB005,MB006,MB007,MB008 FROM COPI15 LEFT JOIN INVI15 ON COPI15.TB002 = INVI15.MB001 where TB001=@p0 order by TB005", 0, textBox0.Text);
            dataGridViewEx2.Rows.Clear();
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    int nRow = dataGridViewEx2.Rows.Add();
                    DataGridViewRow row = dataGridViewEx2.Rows[nRow];
                    // Query columns map to cells: TB002 to 0, MB002 and MB003 to 1 and 2, TB004 to
                    // 6, MB013 to 9; TB003 and MB005 to MB008 go to SetUnits.
                    row.Cells[0].Value = dr[0].ToString();
                    row.Cells[1].Value = dr[1].ToString();
                    row.Cells[2].Value = dr[2].ToString();
                    row.Cells[6].Value = dr[4].ToString();
                    row.Cells[9].Value = dr[5].ToString();
                    SetUnits(row, dr[6].ToString(), dr[7].ToString(), dr[8].ToString(), dr[9].ToString(), dr[3].ToString());
                }
                ds.Dispose();
            }
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Skipped during the bulk load and while editing, so moving in the top grid cannot
            // overwrite fields being edited.
            if (!m_bLoading && m_oprType == -1)
                SelectRow(e.RowIndex);
        }

        /// <summary>
        /// True is edit mode: only OK, Cancel and the customer picker work, the second tab is
        /// locked and the lines become editable.
        /// </summary>
        private void EnableButton(bool bEnable)
        {
            btnAdd.Enabled = !bEnable;
            btnModify.Enabled = !bEnable;
            btnDelete.Enabled = !bEnable;
            btnPrint.Enabled = !bEnable;
            btnVerify.Enabled = !bEnable;
            btnVerifyCancel.Enabled = !bEnable;
            btnFreeze.Enabled = !bEnable;
            btnOK.Enabled = bEnable;
            btnCancel.Enabled = bEnable;
            button1.Enabled = bEnable;
            tabPage2.Enabled = !bEnable;
            dataGridViewEx2.ReadOnly = !bEnable;
            // These five line columns stay read-only in both modes.
            Column25.ReadOnly = true;
            Column16.ReadOnly = true;
            Column13.ReadOnly = true;
            Column14.ReadOnly = true;
            Column18.ReadOnly = true;
            dataGridViewEx2.AllowUserToAddRows = bEnable;
            dataGridViewEx2.ContextMenuStrip = bEnable ? contextMenuStrip1 : null;
            comboBoxEx2.Enabled = bEnable;
            dateTimePicker1.Enabled = bEnable;
            textBox0.ReadOnly = !bEnable;
            textBox1.ReadOnly = !bEnable;
            textBox3.ReadOnly = !bEnable;
            textBox0.BackColor = EditColor(bEnable);
            textBox1.BackColor = EditColor(bEnable);
            textBox3.BackColor = EditColor(bEnable);
        }

        private void ClearButtonText()
        {
            // textBox2, textBox4 and textBox5 are never editable here but are cleared too.
            foreach (TextBox box in new TextBox[] { textBox0, textBox1, textBox2, textBox3, textBox4, textBox5 })
                box.Text = "";
            comboBoxEx2.Text = "";
            picVerify.Visible = false;
            dataGridViewEx2.Rows.Clear();
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        /// <summary>
        /// "Y" verified: cancel-verify and void on. "V" void: neither. Otherwise modify, delete,
        /// verify and void on.
        /// </summary>
        private void ShowVerifyInfo(string strIsVerify)
        {
            // Anything other than "Y" or "V", including "N" or an empty string, counts as open;
            // for "N" the picture is hidden and modify, delete, verify and void are enabled.
            bool bOpen = strIsVerify != "Y" && strIsVerify != "V";
            picVerify.Visible = !bOpen;
            // Void status shows the Freeze image; for open statuses an image is still assigned but
            // stays hidden.
            picVerify.BackgroundImage = strIsVerify == "Y" ? Resource1.Verify : Resource1.Freeze;
            btnModify.Enabled = bOpen;
            btnDelete.Enabled = bOpen;
            btnVerify.Enabled = bOpen;
            btnVerifyCancel.Enabled = strIsVerify == "Y";
            btnFreeze.Enabled = strIsVerify != "V";
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }
            // Remembered so Cancel can return to it; with no current cell the previous value is
            // kept.
            if (dataGridViewEx1.CurrentCell != null)
                m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
            EnableButton(true);
            ClearButtonText();
            tabControlEx1.SelectTab(0);
            dateTimePicker1.SetDateTime(DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            comboBoxEx2.Text = GetPersionName(m_context, m_context.ErpUserID);
            // A non-empty proposed number locks the number box; an empty one lets the user type a
            // number.
            m_strCodingNow = GetCodingNow(m_context, "COPI14", ref m_strCodingIndex);
            textBox0.Text = m_strCodingNow;
            textBox0.ReadOnly = m_strCodingNow != "";
            m_oprType = 0;
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_modify)
            {
                m_context.MessageBoxEx("您没有修改的权限!", "", "0");
                return;
            }
            // Does nothing when no quotation is selected.
            if (textBox0.Text == "" || dataGridViewEx1.CurrentCell == null)
                return;
            m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
            EnableButton(true);
            tabControlEx1.SelectTab(0);
            textBox0.ReadOnly = true;
            m_oprType = 1;
        }

        private void OnCancel()
        {
            EnableButton(false);
            m_oprType = -1;
            ClearButtonText();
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
            // Does nothing when no quotation is shown or the user does not answer Yes.
            if (textBox0.Text == "" || m_context.MessageBoxEx("你确定要删除报价单:" + textBox0.Text, "提示!", "2") != DialogResult.Yes)
                return;
            int id = m_context.m_IDataBase.TransBegin();
            // The header delete only matches TA005='N', so a verified or void quotation deletes no
            // rows and the transaction is rolled back with the failure message.
            if (m_context.m_IDataBase.ExecuteNonquery("delete from COPI14 where TA001=@p0 AND TA005='N'", id, textBox0.Text) > 0
                && m_context.m_IDataBase.ExecuteNonquery("delete from COPI15 where TB001=@p0", id, textBox0.Text) != -1)
            {
                m_context.m_IDataBase.TransCommit(id);
                LoadData();
            }
            else
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("删除失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        /// <summary>
        /// Saves the quotation being added or modified, header and lines in one transaction.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Ends the cell being typed in so its value is included in the checks and the insert.
            dataGridViewEx2.EndEditForSave();
            int nRows = RowCount(dataGridViewEx2);
            for (int i = 0; i < nRows; i++)
            {
                // Line columns 1 and 3 must be filled; lines are checked before the header, so an
                // incomplete line is reported first.
                if (CellText(dataGridViewEx2, 1, i) == "" || CellText(dataGridViewEx2, 3, i) == "")
                {
                    m_context.MessageBoxEx(string.Format("第 {0} 行的报价信息不完整(品号、单位)!", i + 1), "", "0");
                    return;
                }
            }
            // textBox2 must be non-empty as well as the number, and at least one line is required.
            if (textBox0.Text == "" || textBox2.Text == "" || nRows == 0)
            {
                m_context.MessageBoxEx("报价单编号、客户和商品明细不能为空!", "", "0");
                return;
            }
            string strSql;
            object[] values;
            if (m_oprType == 0)
            {
                // The duplicate check runs outside the transaction; the number box is unlocked so
                // the user can choose another number.
                if (m_context.m_IDataBase.GetRecordCount("select count(TA001) from COPI14 where TA001=@p0", 0, textBox0.Text) > 0)
                {
                    m_context.MessageBoxEx("该报价单编号已经存在,请使用其他编号!", "", "0");
                    textBox0.ReadOnly = false;
                    return;
                }
                strSql = "insert into COPI14(TA001,TA002,TA003,TA004,TA005,TA006,TA007,TA010) Values(@p0,@p1,@p2,@p3,'N','RMB','N',@p4)";
                values = new object[] { textBox0.Text, textBox1.Text, comboBoxEx2.Text, dateTimePicker1.GetShortDateString(), textBox3.Text };
            }
            else
            {
                // TA001 is the key and is locked in modify mode, so only the other header fields
                // change.
                strSql = "update COPI14 set TA002=@p0,TA003=@p1,TA004=@p2,TA010=@p3 where TA001=@p4";
                values = new object[] { textBox1.Text, comboBoxEx2.Text, dateTimePicker1.GetShortDateString(), textBox3.Text, textBox0.Text };
            }
            int id = m_context.m_IDataBase.TransBegin();
            // The && short-circuits: if the header write affects no rows, the lines are left
            // untouched and everything rolls back.
            bool bOK = m_context.m_IDataBase.ExecuteNonquery(strSql, id, values) > 0
                && m_context.m_IDataBase.ExecuteNonquery("delete from COPI15 where TB001=@p0", id, textBox0.Text) != -1;
            // Lines are replaced wholesale, with TB005 set to the grid index; the loop stops at
            // the first insert that affects no rows.
            for (int i = 0; bOK && i < nRows; i++)
            {
                bOK = m_context.m_IDataBase.ExecuteNonquery("insert into COPI15(TB001,TB002,TB003,TB004,TB005) values(@p0,@p1,@p2,@p3,@p4)", id,
                    textBox0.Text, CellText(dataGridViewEx2, 0, i), CellText(dataGridViewEx2, 3, i), SqlNumber(CellText(dataGridViewEx2, 6, i)), i) > 0;
            }
            if (!bOK)
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("保存失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            m_context.m_IDataBase.TransCommit(id);
            // Typed numbers leave the numbering alone; only the number proposed by GetCodingNow is
            // consumed.
            if (m_oprType == 0 && textBox0.Text == m_strCodingNow)
                UseCoding(m_context, "COPI14", m_strCodingIndex);
            string strID = textBox0.Text;
            EnableButton(false);
            m_oprType = -1;
            LoadData();
            // If the saved quotation is not among the 1000 loaded rows, the first row selected by
            // LoadData stays current.
            for (int i = 0; i < dataGridViewEx1.RowCount; i++)
            {
                if (CellText(dataGridViewEx1, 0, i) == strID)
                    GotoRow(i);
            }
        }

        /// <summary>
        /// 0 verify, 1 cancel the verification, 2 void.
        /// </summary>
        private void Verity(int type)
        {
            if (textBox0.Text == "" || dataGridViewEx1.CurrentCell == null)
                return;
            // Type 0 gives "Y", 1 gives "N", and any other value gives "V".
            string strV = type == 0 ? "Y" : (type == 1 ? "N" : "V");
            string strDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            // Writes the status, the ERP user ID into TA008 and today's date into TA009 without a
            // transaction. The WHERE clause does not check the current status; which actions are
            // possible depends on the buttons ShowVerifyInfo enables.
            if (m_context.m_IDataBase.ExecuteNonquery("update COPI14 set TA005=@p0,TA008=@p1,TA009=@p2 where TA001=@p3", 0, strV, m_context.ErpUserID, strDate, textBox0.Text) <= 0)
            {
                m_context.MessageBoxEx("操作失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            int rowIndex = dataGridViewEx1.CurrentCell.RowIndex;
            // The grid row is patched instead of reloaded. Column 7 shows a name, so the user ID
            // is turned into one with GetPersionName.
            dataGridViewEx1[6, rowIndex].Value = strV;
            dataGridViewEx1[7, rowIndex].Value = GetPersionName(m_context, m_context.ErpUserID);
            dataGridViewEx1[8, rowIndex].Value = strDate;
            // Rereads the patched cells, which also makes ShowVerifyInfo reset the buttons for the
            // new status.
            SelectRow(rowIndex);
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
            // Asks for confirmation because for "V" ShowVerifyInfo disables every status button,
            // so no action on this form reopens a void quotation.
            if (!q_table.enable_freeze)
                m_context.MessageBoxEx("您没有作废的权限!", "", "0");
            else if (m_context.MessageBoxEx(string.Format("作废是个很严肃的问题,报价单作废后将无法恢复!\r\n\r\n你确定要作废报价单( {0} )吗?", textBox0.Text), "警告!", "2") == DialogResult.Yes)
                Verity(2);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_print)
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
            else if (textBox0.Text != "")
                PrintBill(m_context, "COPI14", textBox0.Text, false, 0);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Runs on every change of the customer number, including the one SelectRow makes when
            // a row is shown.
            GetCustomInfo(m_context, textBox1.Text, textBox1, textBox2);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string strCus = SelectCustom(m_context, textBox1.Text);
            // An empty return leaves the current customer unchanged.
            if (strCus != "")
                textBox1.Text = strCus;
        }

        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            // The grid's placeholder new row cannot be removed.
            if (dataGridViewEx2.CurrentCell != null && !dataGridViewEx2.CurrentRow.IsNewRow)
            {
                dataGridViewEx2.Rows.RemoveAt(dataGridViewEx2.CurrentCell.RowIndex);
                ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
            }
        }

        private void dataGridViewEx2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewEditButtonEditingControl)
            {
                DataGridViewEditButtonEditingControl ctrl = (DataGridViewEditButtonEditingControl)e.Control;
                // Removing before adding keeps a handler from being attached twice when the grid
                // reuses the same editing control.
                ctrl.ButtonClick -= DataGridViewEditButton_Click;
                ctrl.ButtonClick += DataGridViewEditButton_Click;
                ctrl.TextChanged -= DataGridViewEditButton_TextChanged;
                ctrl.TextChanged += DataGridViewEditButton_TextChanged;
            }
            else if (e.Control is DataGridViewNumTextBoxEditingControl)
            {
                DataGridViewNumTextBoxEditingControl ctrl = (DataGridViewNumTextBoxEditingControl)e.Control;
                ctrl.TextChanged -= DataGridViewNumEdit_TextChanged;
                ctrl.TextChanged += DataGridViewNumEdit_TextChanged;
            }
        }

        public void DataGridViewEditButton_Click(int rowIndex, string strTextValue, EventArgs e)
        {
            // textBox2.Tag is passed along with the selection.
            SelectProducts(m_context, dataGridViewEx2, rowIndex, strTextValue, textBox2.Tag);
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        public void DataGridViewEditButton_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            GetProductInfo(m_context, dataGridViewEx2, rowIndex, strTextValue, textBox2.Tag);
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        public void DataGridViewNumEdit_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            // The typed text is used in place of the cell being edited, since that cell is not yet
            // committed. Editing column 4 to "3" with column 6 holding "2.5" calls CalcMoney(row,
            // "3", "2.5"); editing any other numeric column uses column 4 and the typed text.
            bool bQty = dataGridViewEx2.CurrentCell.ColumnIndex == 4;
            CalcMoney(dataGridViewEx2, rowIndex, bQty ? strTextValue : CellText(dataGridViewEx2, 4, rowIndex), bQty ? CellText(dataGridViewEx2, 6, rowIndex) : strTextValue);
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components along with the form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
