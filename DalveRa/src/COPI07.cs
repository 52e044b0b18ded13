/*
 * Maintains sales orders: a browse list of up to 1000 order headers on one tab, and a detail view
 * of the selected header with its lines read from COPI08. m_oprType sets the mode (-1 browsing, 0
 * adding, 1 modifying), and EnableButton switches the controls between browsing and editing. Row
 * changes in the list reload the detail only while browsing. Saving writes the header, deletes
 * every line and reinserts the grid's lines in one transaction, then reloads the list and
 * reselects the saved order. Verify, cancel-verify and void rewrite TC008 on the current header
 * and patch the list row in place instead of reloading.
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
    /// 销售订单 (COPI07 header, COPI08 lines). A verified order (TC008 'Y') is what a delivery note
    /// is taken from; the notes count what they deliver in TD006.
    /// </summary>
    public partial class COPI07 : VistaSkinForm
    {
        public IPluginContext m_context = null;
        /// <summary>
        /// Permission flags, filled for "COPI07" by CopPlugin.InitQTable in LoadData; each command
        /// checks its enable_ flag before it acts.
        /// </summary>
        private Q_table q_table = new Q_table();
        /// <summary>
        /// -1 browsing, 0 adding, 1 modifying; FormClosing, RowEnter and btnOK_Click branch on it.
        /// </summary>
        private int m_oprType = -1;
        /// <summary>
        /// True while LoadData refills the list, so the RowEnter events raised by Rows.Add do not
        /// each run SelectRow and its line query.
        /// </summary>
        private bool m_bLoading = false;
        /// <summary>
        /// List row to go back to after a cancel; -1 (nothing was current) makes GotoRow do
        /// nothing.
        /// </summary>
        private int m_iLastSelectRow = -1;
        /// <summary>
        /// Number proposed by GetCodingNow for a new order, kept so UseCoding runs only when the
        /// saved number is still this one.
        /// </summary>
        private string m_strCodingNow = "";
        /// <summary>
        /// Passed by ref to GetCodingNow and handed back to UseCoding after a successful insert.
        /// </summary>
        private string m_strCodingIndex = "0";

        public COPI07(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            ClearButtonText();
            EnableButton(false);
        }

        private void COPI07_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is always cancelled and the form hidden, so the same instance can be shown
            // again; answering No while editing leaves it open and still in edit mode.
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
            // Permissions are read before the view check below.
            CopPlugin.InitQTable(m_context, "COPI07", q_table);
            m_bLoading = true;
            dataGridViewEx1.Rows.Clear();
            // Without view permission the list stays empty, and the detail is cleared just below.
            if (q_table.enable_view)
            {
                // The grid's list columns 0-9 must follow this select list one to one, because
                // each row is added positionally from ItemArray.
                DataSet ds = m_context.m_IDataBase.GetDataSet("select TOP 1000 TC001,TC002,MA002,TC006,TC004,TC007,TC008,ADMI03.MD002,TC011,QADMI03.MD002 FROM ((COPI07 LEFT JOIN ADMI03 ON COPI07.TC010 = ADMI03.MD001) LEFT JOIN ADMI03 AS QADMI03 ON COPI07.TC009 = QADMI03.MD001) LEFT JOIN COPI01 ON COPI07.TC002 = COPI01.MA001 order by TC004 DESC,TC001 DESC");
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
            // Clearing first means an empty list leaves no stale detail; GotoRow(0) then does
            // nothing.
            ClearButtonText();
            GotoRow(0);
        }

        private void GotoRow(int rowIndex)
        {
            if (rowIndex >= 0 && rowIndex < dataGridViewEx1.RowCount)
            {
                dataGridViewEx1.CurrentCell = dataGridViewEx1.Rows[rowIndex].Cells[0];
                SelectRow(rowIndex);
            }
        }

        private void SelectRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= dataGridViewEx1.RowCount)
                return;
            // Setting textBox1 raises its TextChanged, which passes the code to GetCustomInfo
            // together with textBox2, so the customer name (list column 2) is not copied directly.
            textBox0.Text = CellText(dataGridViewEx1, 0, rowIndex);
            textBox1.Text = CellText(dataGridViewEx1, 1, rowIndex);
            comboBoxEx2.Text = CellText(dataGridViewEx1, 3, rowIndex);
            dateTimePicker1.SetDateTime(CellText(dataGridViewEx1, 4, rowIndex));
            textBox3.Text = CellText(dataGridViewEx1, 5, rowIndex);
            ShowVerifyInfo(CellText(dataGridViewEx1, 6, rowIndex));
            textBox4.Text = CellText(dataGridViewEx1, 7, rowIndex);
            textBox5.Text = CellText(dataGridViewEx1, 8, rowIndex);
            textBox8.Text = CellText(dataGridViewEx1, 9, rowIndex);
            // The result columns are used by position below: 0-9 go to grid cells, 3 and 10-13 to
            // SetUnits, 8 to the column-8 combo, and 14 is the gift mark.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TD003,MB002,MB003,TD004,TD005,TD006,TD007,TD008,TD010,MB013,MB005,MB006,MB007,MB008,TD012 FROM COPI08 LEFT JOIN INVI15 ON COPI08.TD003 = INVI15.MB001 where TD001=@p0 order by TD002", 0, textBox0.Text);
            dataGridViewEx2.Rows.Clear();
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    int nRow = dataGridViewEx2.Rows.Add();
                    DataGridViewRow row = dataGridViewEx2.Rows[nRow];
                    for (int j = 0; j <= 9; j++)
                    {
                        // Cells 3 and 8 are combo cells, filled by SetUnits and by LoadCK with
                        // SelectComboItem instead of a plain value.
                        if (j != 3 && j != 8)
                            row.Cells[j].Value = dr[j].ToString();
                    }
                    SetUnits(row, dr[10].ToString(), dr[11].ToString(), dr[12].ToString(), dr[13].ToString(), dr[3].ToString());
                    LoadCK(m_context, dataGridViewEx2, nRow, 8);
                    SelectComboItem(row, 8, dr[8].ToString());
                    // Lines whose TD012 is "GIFT" are marked through SetIsGiftRow on column 6 with
                    // the grey back colour.
                    if (dr[14].ToString() == "GIFT")
                        dataGridViewEx2.SetIsGiftRow(nRow, 6, true, Color.FromArgb(234, 234, 234));
                }
                ds.Dispose();
            }
            // Totals are recomputed from the lines just loaded.
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // While editing, moving in the list must not overwrite the fields being edited.
            if (!m_bLoading && m_oprType == -1)
                SelectRow(e.RowIndex);
        }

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
            // These five columns are set read-only after the grid-level ReadOnly, so they stay
            // locked in edit mode too.
            Column25.ReadOnly = true;
            Column16.ReadOnly = true;
            Column13.ReadOnly = true;
            Column14.ReadOnly = true;
            Column18.ReadOnly = true;
            dataGridViewEx2.AllowUserToAddRows = bEnable;
            // The line context menu is attached only while editing.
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
            foreach (TextBox box in new TextBox[] { textBox0, textBox1, textBox2, textBox3, textBox4, textBox5, textBox8 })
                box.Text = "";
            comboBoxEx2.Text = "";
            picVerify.Visible = false;
            dataGridViewEx2.Rows.Clear();
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        /// <summary>
        /// "Y" verified: cancel-verify, void and print on. "V" void: only print. Otherwise modify,
        /// delete, verify and void on.
        /// </summary>
        private void ShowVerifyInfo(string strIsVerify)
        {
            // Any status other than "Y" or "V", including an empty one, counts as an open order.
            bool bOpen = strIsVerify != "Y" && strIsVerify != "V";
            picVerify.Visible = !bOpen;
            // The stamp is visible only for "Y" or "V", so the Freeze image shows for a voided
            // order.
            picVerify.BackgroundImage = strIsVerify == "Y" ? Resource1.Verify : Resource1.Freeze;
            btnModify.Enabled = bOpen;
            btnDelete.Enabled = bOpen;
            btnVerify.Enabled = bOpen;
            btnVerifyCancel.Enabled = strIsVerify == "Y";
            // Void stays enabled for a verified order; Verity refuses it when any line has
            // delivered goods.
            btnFreeze.Enabled = strIsVerify != "V";
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }
            // Remembered so a cancel can return to the row that was current before adding.
            if (dataGridViewEx1.CurrentCell != null)
                m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
            EnableButton(true);
            ClearButtonText();
            tabControlEx1.SelectTab(0);
            dateTimePicker1.SetDateTime(DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            textBox8.Text = GetPersionName(m_context, m_context.ErpUserID);
            // When GetCodingNow proposes no number (""), the number box stays editable and the
            // user types one.
            m_strCodingNow = GetCodingNow(m_context, "COPI07", ref m_strCodingIndex);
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
            // Modify needs a shown order and a current list row.
            if (textBox0.Text == "" || dataGridViewEx1.CurrentCell == null)
                return;
            m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
            EnableButton(true);
            tabControlEx1.SelectTab(0);
            // The order number is the key in the update's where clause, so it cannot change while
            // modifying.
            textBox0.ReadOnly = true;
            m_oprType = 1;
        }

        private void OnCancel()
        {
            EnableButton(false);
            m_oprType = -1;
            ClearButtonText();
            // m_oprType is already -1 here, so the reselected row's detail is reloaded from the
            // database, dropping unsaved edits.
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
            if (textBox0.Text == "" || m_context.MessageBoxEx("你确定要删除销售订单:" + textBox0.Text, "提示!", "2") != DialogResult.Yes)
                return;
            int id = m_context.m_IDataBase.TransBegin();
            // TC008='N' limits deletion to unverified orders; for a verified or void one the
            // header delete hits 0 rows and the transaction is rolled back with the failure
            // message.
            if (m_context.m_IDataBase.ExecuteNonquery("delete from COPI07 where TC001=@p0 AND TC008='N'", id, textBox0.Text) > 0
                && m_context.m_IDataBase.ExecuteNonquery("delete from COPI08 where TD001=@p0", id, textBox0.Text) != -1)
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
        /// Saves the order being added or modified, header and lines in one transaction.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Ends the cell edit in progress so the checks and inserts below read its value.
            dataGridViewEx2.EndEditForSave();
            int nRows = RowCount(dataGridViewEx2);
            for (int i = 0; i < nRows; i++)
            {
                if (CellText(dataGridViewEx2, 1, i) == "" || CellText(dataGridViewEx2, 3, i) == "" || SqlNumber(CellText(dataGridViewEx2, 4, i)) == 0)
                {
                    m_context.MessageBoxEx(string.Format("第 {0} 行的订单信息不完整(品号、单位、数量)!", i + 1), "", "0");
                    return;
                }
            }
            // textBox2 holds the customer name filled through GetCustomInfo from textBox1, so
            // saving is refused while it is empty.
            if (textBox0.Text == "" || textBox2.Text == "" || nRows == 0)
            {
                m_context.MessageBoxEx("订单编号、客户和商品明细不能为空!", "", "0");
                return;
            }
            string strSql;
            object[] values;
            if (m_oprType == 0)
            {
                // A taken number stops the save and makes the number box editable so another can
                // be typed.
                if (m_context.m_IDataBase.GetRecordCount("select count(TC001) from COPI07 where TC001=@p0", 0, textBox0.Text) > 0)
                {
                    m_context.MessageBoxEx("该订单编号已经存在,请使用其他编号!", "", "0");
                    textBox0.ReadOnly = false;
                    return;
                }
                // New orders start as 'N' (unverified); TC003 gets the creation time and TC009 the
                // current user.
                strSql = "insert into COPI07(TC001,TC002,TC003,TC004,TC006,TC007,TC008,TC009) Values(@p0,@p1,@p2,@p3,@p4,@p5,'N',@p6)";
                values = new object[] { textBox0.Text, textBox1.Text, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    dateTimePicker1.GetShortDateString(), comboBoxEx2.Text, textBox3.Text, m_context.ErpUserID };
            }
            else
            {
                // Modifying leaves the status, creation time and creator as they were.
                strSql = "update COPI07 set TC002=@p0,TC004=@p1,TC006=@p2,TC007=@p3 where TC001=@p4";
                values = new object[] { textBox1.Text, dateTimePicker1.GetShortDateString(), comboBoxEx2.Text, textBox3.Text, textBox0.Text };
            }
            int id = m_context.m_IDataBase.TransBegin();
            // All lines are deleted and reinserted, so TD002 is renumbered 1..n in grid order
            // after every save.
            bool bOK = m_context.m_IDataBase.ExecuteNonquery(strSql, id, values) > 0
                && m_context.m_IDataBase.ExecuteNonquery("delete from COPI08 where TD001=@p0", id, textBox0.Text) != -1;
            // The loop stops at the first failed insert, and the whole transaction is then rolled
            // back.
            for (int i = 0; bOK && i < nRows; i++)
            {
                string strGift = dataGridViewEx2[0, i].Tag == null ? "" : dataGridViewEx2[0, i].Tag.ToString();
                // Each inserted line gets TD006 = 0 and TD011 = 'N'; the gift mark comes from the
                // Tag of the line's first cell.
                bOK = m_context.m_IDataBase.ExecuteNonquery("insert into COPI08(TD001,TD002,TD003,TD004,TD005,TD006,TD007,TD008,TD010,TD011,TD012) values(@p0,@p1,@p2,@p3,@p4,0,@p5,@p6,@p7,'N',@p8)", id,
                    textBox0.Text, i + 1, CellText(dataGridViewEx2, 0, i), CellText(dataGridViewEx2, 3, i), SqlNumber(CellText(dataGridViewEx2, 4, i)),
                    SqlNumber(CellText(dataGridViewEx2, 6, i)), SqlNumber(CellText(dataGridViewEx2, 7, i)), CellText(dataGridViewEx2, 8, i), strGift) > 0;
            }
            if (!bOK)
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("保存失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            m_context.m_IDataBase.TransCommit(id);
            // A number the user typed over the proposal does not consume the coding sequence.
            if (m_oprType == 0 && textBox0.Text == m_strCodingNow)
                UseCoding(m_context, "COPI07", m_strCodingIndex);
            // Kept before LoadData rebuilds the list, so the saved order can be found and
            // reselected; if no row matches, nothing is selected.
            string strID = textBox0.Text;
            EnableButton(false);
            m_oprType = -1;
            LoadData();
            for (int i = 0; i < dataGridViewEx1.RowCount; i++)
            {
                if (CellText(dataGridViewEx1, 0, i) == strID)
                    GotoRow(i);
            }
        }

        /// <summary>
        /// 0 verify, 1 cancel the verification, 2 void. An order that has delivered goods (TD006)
        /// can be neither un-verified nor voided.
        /// </summary>
        private void Verity(int type)
        {
            if (textBox0.Text == "" || dataGridViewEx1.CurrentCell == null)
                return;
            // Only cancel (1) and void (2) check delivered quantities; verifying (0) skips this
            // query.
            if (type != 0 && m_context.m_IDataBase.GetRecordCount("select count(TD001) from COPI08 where TD001=@p0 AND TD006>0", 0, textBox0.Text) > 0)
            {
                m_context.MessageBoxEx("该订单已经出库,不能撤销审核或作废!", "", "0");
                return;
            }
            // e.g. type 2 gives "V", type 1 gives "N".
            string strV = type == 0 ? "Y" : (type == 1 ? "N" : "V");
            string strDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            // All three actions record the acting user in TC010 and today's date in TC011.
            if (m_context.m_IDataBase.ExecuteNonquery("update COPI07 set TC008=@p0,TC010=@p1,TC011=@p2 where TC001=@p3", 0, strV, m_context.ErpUserID, strDate, textBox0.Text) <= 0)
            {
                m_context.MessageBoxEx("操作失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            // The list row is patched instead of reloaded: column 6 the status, 7 the user's name,
            // 8 the date; SelectRow then reapplies ShowVerifyInfo and reloads the lines.
            int rowIndex = dataGridViewEx1.CurrentCell.RowIndex;
            dataGridViewEx1[6, rowIndex].Value = strV;
            dataGridViewEx1[7, rowIndex].Value = GetPersionName(m_context, m_context.ErpUserID);
            dataGridViewEx1[8, rowIndex].Value = strDate;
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
            // Voiding asks for a confirmation; any answer but Yes does nothing.
            if (!q_table.enable_freeze)
                m_context.MessageBoxEx("您没有作废的权限!", "", "0");
            else if (m_context.MessageBoxEx(string.Format("作废是个很严肃的问题,订单作废后将无法恢复!\r\n\r\n你确定要作废订单( {0} )吗?", textBox0.Text), "警告!", "2") == DialogResult.Yes)
                Verity(2);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_print)
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
            else if (textBox0.Text != "")
                PrintBill(m_context, "COPI07", textBox0.Text, false, 0);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Runs both when the user types and when SelectRow fills the box.
            GetCustomInfo(m_context, textBox1.Text, textBox1, textBox2);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string strCus = SelectCustom(m_context, textBox1.Text);
            // An empty result from the picker keeps the typed code.
            if (strCus != "")
                textBox1.Text = strCus;
        }

        private void btnIsGiftGoods_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_gift)
            {
                m_context.MessageBoxEx("您没有设置赠品的权限!", "", "0");
            }
            else if (dataGridViewEx2.CurrentCell != null)
            {
                dataGridViewEx2.SetIsGiftRow(dataGridViewEx2.CurrentCell.RowIndex, 6, true, Color.FromArgb(234, 234, 234));
                // Column 7 is set to 0.00 on the gift line before the totals are recomputed.
                dataGridViewEx2[7, dataGridViewEx2.CurrentCell.RowIndex].Value = "0.00";
                ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
            }
        }

        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            // The grid's new-row placeholder cannot be removed.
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
                // Removing before adding keeps a reused editing control from being subscribed
                // twice.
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
            // Any numeric column other than 4 is passed as the price; e.g. typing 3 in column 4
            // while column 6 holds 2.50 passes ("3", "2.50") to CalcMoney.
            bool bQty = dataGridViewEx2.CurrentCell.ColumnIndex == 4;
            CalcMoney(dataGridViewEx2, rowIndex, bQty ? strTextValue : CellText(dataGridViewEx2, 4, rowIndex), bQty ? CellText(dataGridViewEx2, 6, rowIndex) : strTextValue);
            ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components before the base form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
