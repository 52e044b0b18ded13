/*
 * Handles one header/body table pair of inventory documents. The upper grid lists headers, and the
 * lower grid shows or edits the lines of the selected one. A document goes through 新增 (edit mode,
 * number from the CmsPlugin coding rule), 选择商品 (lines from the SPT01 selector), 保存 (header and
 * lines inserted in one transaction with state 'N') and 审核 (VerifyBill). m_iSign, m_bTransfer and
 * m_bCheck, fixed by the subclass constructor, set the direction of the stock move, the second
 * warehouse and the 盘点 columns. m_bLoading and m_bAdding keep the row-enter handler from replacing
 * the shown document during a refill or while one is typed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ERP.Plugins;

namespace InvPlugins
{
    /// <summary>
    /// 库存单据: the window shared by loss (INVI89/90), surplus (INVI91/92), stocktaking (INVI93/94),
    /// transfer (INVI95/96) and opening stock (INVI97/98). A document is added with its lines, saved
    /// unverified ('N') and verified ('Y'): verifying moves the stock in INVI99 (in the product's
    /// smallest unit) and recalculates INVI15.MB027/MB028, all in one transaction.
    /// </summary>
    public class InvBill : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        private string m_strHead;               //单据表头
        private string m_strBody;               //单据明细
        private string m_strCoding;             //编码原则
        private int m_iSign;                    //1:入库;-1:出库(调库从IA004调入IA007)
        private bool m_bTransfer;               //调库单
        private bool m_bCheck;                  //盘点单:账面数量,实盘数量,盈亏数量
        private bool m_bAdding = false;
        private bool m_bLoading = false;
        /// <summary>
        /// The header condition of the current list, kept so that refreshes after saving or
        /// verifying show the same documents.
        /// </summary>
        private string m_strWhere = "";
        private object[] m_WhereValues = new object[0];   //m_strWhere 的参数值(@p0...)
        /// <summary>
        /// The number proposed by GETCODING; it goes back to USECODING, with m_strCodingIndex, only
        /// if the saved number is still this one.
        /// </summary>
        private string m_strCodingNow = "";
        private string m_strCodingIndex = "0";

        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
        private UILibrary.WinControls.VistaButton vistaButton3;
        private UILibrary.WinControls.VistaButton vistaButton4;
        private UILibrary.WinControls.VistaButton vistaButton5;
        private UILibrary.WinControls.VistaButton vistaButton6;
        private UILibrary.WinControls.VistaButton vistaButton7;
        private UILibrary.WinControls.VistaButton vistaButton8;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox textBox1;
        private UILibrary.WinControls.DateTimePickerEx dateTimePicker1;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx2;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// A header table of INVI95 turns on the second warehouse (label, combo and list column 3).
        /// INVI93 turns on the 实盘数量 and 盈亏数量 columns, relabels 数量 as 账面数量 and makes the unit and
        /// 账面数量 read-only.
        /// </summary>
        protected InvBill(IPluginContext context, string strHead, string strBody, string strCoding, int iSign, string strCaption)
        {
            m_context = context;
            m_strHead = strHead;
            m_strBody = strBody;
            m_strCoding = strCoding;
            m_iSign = iSign;
            m_bTransfer = strHead == "INVI95";
            m_bCheck = strHead == "INVI93";
            InitializeComponent();
            this.Text = strCaption;
            label3.Text = m_bTransfer ? "调出仓库" : "仓库";
            label4.Visible = comboBox2.Visible = m_bTransfer;
            dataGridViewEx1.Columns[3].Visible = m_bTransfer;
            dataGridViewEx2.Columns[4].HeaderText = m_bCheck ? "账面数量" : "数量";
            dataGridViewEx2.Columns[5].Visible = dataGridViewEx2.Columns[6].Visible = m_bCheck;
            dataGridViewEx2.Columns[3].ReadOnly = dataGridViewEx2.Columns[4].ReadOnly = m_bCheck;
            EnableEdit(false);
        }

        /// <summary>
        /// Parses with the current culture and NumberStyles.Number, so thousands separators are
        /// accepted; null, empty or unparsable input gives 0.
        /// </summary>
        private static double ToNumber(object value)
        {
            double d;
            return value != null && double.TryParse(value.ToString(), NumberStyles.Number, CultureInfo.CurrentCulture, out d) ? d : 0;
        }

        /// <summary>
        /// Zero-padded year-month-day text, for example month 3 and day 2 give "-03-02"; MoveStock
        /// stores it in INVI99.MC006.
        /// </summary>
        private static string Today()
        {
            return string.Format("{0:0000}-{1:00}-{2:00}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        }

        /// <summary>
        /// Lists the documents that match strWhere (a condition on the header, "" = all; values are its @p0...).
        /// </summary>
        public void LoadData(string strWhere, params object[] values)
        {
            // Keeps the condition and its values for every later ShowDataSet, then leaves edit
            // mode before reloading.
            m_strWhere = strWhere;
            m_WhereValues = values;
            OnCancel();
            comboBox1.Items.Clear();
            comboBox2.Items.Clear();
            // Both warehouse combos get the same INVI12 list, in MR003 order.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MR001 from INVI12 order by MR003 asc");
            if (ds != null)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    comboBox1.Items.Add(row[0].ToString());
                    comboBox2.Items.Add(row[0].ToString());
                }
                ds.Dispose();
            }
            ShowDataSet();
        }

        /// <summary>
        /// Shows the one document strID.
        /// </summary>
        public void Query(string strID)
        {
            // Reuses the list path with a one-document condition on IA001 bound as @p0.
            LoadData("IA001=@p0", strID);
        }

        private void ShowDataSet()
        {
            // Column 3 is IA007 only for transfers and an empty literal otherwise, so the list
            // always has six columns. IA005 (the state) and MD002 from ADMI03, joined on IA008,
            // fill columns 4 and 5. The newest date comes first, then the highest number.
            string strSql = string.Format("select IA001,IA002,IA004,{0},IA005,MD002 from {1} LEFT JOIN ADMI03 ON {1}.IA008 = ADMI03.MD001 {2} order by IA002 DESC,IA001 DESC",
                m_bTransfer ? "IA007" : "''", m_strHead, m_strWhere == "" ? "" : "where " + m_strWhere);
            // m_bLoading keeps RowEnter from loading lines during the fill; the first document is
            // shown explicitly at the end instead.
            m_bLoading = true;
            dataGridViewEx1.Rows.Clear();
            dataGridViewEx2.Rows.Clear();
            dataGridViewEx1.EnabledAutoSizeMode(false);
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSql, 0, m_WhereValues);
            if (ds != null)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    int r = dataGridViewEx1.Rows.Add();
                    for (int i = 0; i < 6; i++)
                        dataGridViewEx1[i, r].Value = row[i].ToString();
                }
                ds.Dispose();
            }
            dataGridViewEx1.EnabledAutoSizeMode(true);
            m_bLoading = false;
            // An empty list passes -1, which clears the number and state fields.
            ShowBill(dataGridViewEx1.Rows.Count > 0 ? 0 : -1);
        }

        /// <summary>
        /// Shows the header of list row rowIndex and its lines.
        /// </summary>
        private void ShowBill(int rowIndex)
        {
            dataGridViewEx2.Rows.Clear();
            if (rowIndex < 0 || rowIndex >= dataGridViewEx1.Rows.Count)
            {
                textBox1.Text = "";
                label5.Text = "";
                return;
            }
            string strID = dataGridViewEx1[0, rowIndex].Value.ToString();
            textBox1.Text = strID;
            dateTimePicker1.SetDateTime(dataGridViewEx1[1, rowIndex].Value.ToString());
            comboBox1.Text = dataGridViewEx1[2, rowIndex].Value.ToString();
            comboBox2.Text = dataGridViewEx1[3, rowIndex].Value.ToString();
            string strState = dataGridViewEx1[4, rowIndex].Value.ToString();
            // Any state other than 'Y' or 'V' is shown as 未审核; 审核 itself acts only on 'N'.
            label5.Text = strState == "Y" ? "已审核" : (strState == "V" ? "已作废" : "未审核");
            // 盘点 lines bring IB007 (实盘) and IB005 (盈亏) into columns 5 and 6 and are ordered by
            // IB006, where 保存 puts the line index. Other lines select two zeros and are ordered by
            // IB005, which holds their index.
            string strSql = string.Format("select IB002,MB002,MB003,IB003,IB004,{0} from {1} LEFT JOIN INVI15 ON {1}.IB002 = INVI15.MB001 where IB001=@p0 order by {2} ASC",
                m_bCheck ? "IB007,IB005" : "0,0", m_strBody, m_bCheck ? "IB006" : "IB005");
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSql, 0, strID);
            if (ds == null) return;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int r = dataGridViewEx2.Rows.Add();
                ((DataGridViewComboBoxCell)dataGridViewEx2[3, r]).Items.Add(row[3].ToString());
                for (int i = 0; i < 7; i++)
                    dataGridViewEx2[i, r].Value = row[i].ToString();
            }
            ds.Dispose();
        }

        private void EnableEdit(bool bEdit)
        {
            m_bAdding = bEdit;
            // 新增, 审核, 刷新, 打印 and 打印预览 work only outside edit mode; 选择商品, 保存 and 取消 work only
            // inside it.
            vistaButton1.Enabled = vistaButton4.Enabled = vistaButton6.Enabled = vistaButton7.Enabled = vistaButton8.Enabled = !bEdit;
            vistaButton2.Enabled = vistaButton3.Enabled = vistaButton5.Enabled = bEdit;
            comboBox1.Enabled = comboBox2.Enabled = dateTimePicker1.Enabled = bEdit;
            // Disabling the list while editing keeps its selection, and so the lower grid, from
            // changing under the new document.
            dataGridViewEx1.Enabled = !bEdit;
            dataGridViewEx2.ReadOnly = !bEdit;
            if (bEdit)
            {
                // Code, name, spec and 盈亏 are never typed. For 盘点 the unit and 账面数量 are also
                // fixed, which leaves only 实盘数量 editable.
                dataGridViewEx2.Columns[0].ReadOnly = dataGridViewEx2.Columns[1].ReadOnly = dataGridViewEx2.Columns[2].ReadOnly = dataGridViewEx2.Columns[6].ReadOnly = true;
                dataGridViewEx2.Columns[3].ReadOnly = dataGridViewEx2.Columns[4].ReadOnly = m_bCheck;
            }
        }

        private void OnCancel()
        {
            EnableEdit(false);
            textBox1.ReadOnly = true;
        }

        //新增
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            HideToolTip();
            EnableEdit(true);
            textBox1.Text = "";
            textBox1.ReadOnly = false;
            label5.Text = "新增";
            dateTimePicker1.Value = DateTime.Now;
            // Clearing both warehouses makes 保存 refuse until one is chosen.
            comboBox1.SelectedIndex = comboBox2.SelectedIndex = -1;
            dataGridViewEx2.Rows.Clear();
            // When the coding rule returns a number, the box shows it and becomes read-only again.
            GetCodingNow();
        }

        //选择商品
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            // Opens the SPT01 selector in select mode; ResultString1 is split on ';' and each code
            // becomes a line.
            IPluginReturn ret = m_context.evExcutePluginEx("InvPlugin", "SPT01", (int)PluginTypePara.sSelectMode, "", "", "", "", "", "", "", "");
            if (ret == null || ret.ResultOK == false || ret.ResultString1 == "") return;
            foreach (string strID in ret.ResultString1.Split(';'))
                AddProductRow(strID);
        }

        private void AddProductRow(string strID)
        {
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MB001,MB002,MB003,MB005 from INVI15 where MB001=@p0", 0, strID);
            // A code not found in INVI15 adds no line.
            if (ds == null || ds.Tables[0].Rows.Count == 0) return;
            DataRow row = ds.Tables[0].Rows[0];
            int r = dataGridViewEx2.Rows.Add();
            dataGridViewEx2[0, r].Value = row[0].ToString();
            dataGridViewEx2[1, r].Value = row[1].ToString();
            dataGridViewEx2[2, r].Value = row[2].ToString();
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dataGridViewEx2[3, r];
            // A 盘点 line offers only the unit GetMinUnits returns. It takes the stock of the header
            // warehouse as both 账面 and 实盘, so 盈亏 starts at 0.
            if (m_bCheck)
            {
                // 盘点按最小单位:账面数量取该仓库的库存.
                string strMain = "";
                int iZHL = 1;
                string strUnits = m_context.m_pGlobalFuntions.GetMinUnits(strID, -1, ref strMain, ref iZHL);
                cell.Items.Add(strUnits);
                cell.Value = strUnits;
                double dBook = GetBookNumber(0, strID, comboBox1.Text, strUnits);
                dataGridViewEx2[4, r].Value = dBook.ToString();
                dataGridViewEx2[5, r].Value = dBook.ToString();
                dataGridViewEx2[6, r].Value = "0";
            }
            else
            {
                // Other lines start with the product's MB005 unit, plus the units
                // AddUnitsToComboBox adds, and quantity 0, which 保存 rejects until it is changed.
                cell.Items.Add(row[3].ToString());
                m_context.m_pGlobalFuntions.AddUnitsToComboBox(strID, cell);
                cell.Value = row[3].ToString();
                dataGridViewEx2[4, r].Value = "0";
            }
            ds.Dispose();
        }

        /// <summary>
        /// 账面数量: the stock of strProduct in warehouse strCK and unit strUnits (INVI99), read in transaction id (0 = none).
        /// </summary>
        private double GetBookNumber(int id, string strProduct, string strCK, string strUnits)
        {
            // Reads MC003 from the INVI99 row matching product MC001, warehouse MC002 and unit
            // MC005; no row gives 0.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MC003 from INVI99 where MC001=@p0 and MC002=@p1 and MC005=@p2", id, strProduct, strCK, strUnits);
            return ds != null && ds.Tables[0].Rows.Count > 0 ? ToNumber(ds.Tables[0].Rows[0][0]) : 0;
        }

        // 盘点单: the book quantities are read again from the warehouse now chosen.
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a 盘点 document being edited has book quantities to refresh.
            if (!m_bCheck || !m_bAdding) return;
            for (int r = 0; r < dataGridViewEx2.Rows.Count; r++)
            {
                double dBook = GetBookNumber(0, Convert.ToString(dataGridViewEx2[0, r].Value), comboBox1.Text, Convert.ToString(dataGridViewEx2[3, r].Value));
                dataGridViewEx2[4, r].Value = dBook.ToString();
                // 盈亏 = 实盘 − 账面; for example, 实盘 8 and a new 账面 10 give -2.
                dataGridViewEx2[6, r].Value = (ToNumber(dataGridViewEx2[5, r].Value) - dBook).ToString();
            }
        }

        private void dataGridViewEx2_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Recomputes 盈亏 when 实盘数量 (column 5) has been edited, against the 账面 in column 4.
            if (m_bCheck && e.ColumnIndex == 5)
                dataGridViewEx2[6, e.RowIndex].Value = (ToNumber(dataGridViewEx2[5, e.RowIndex].Value) - ToNumber(dataGridViewEx2[4, e.RowIndex].Value)).ToString();
        }

        //保存
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            dataGridViewEx2.EndEditForSave();
            string strID = textBox1.Text.Trim();
            string strMsg = "";
            // Checks, in order, the number, the warehouse (a transfer's two must differ), that
            // lines exist, and that the number is new in the header table; the first failure is
            // shown and nothing is written.
            if (strID == "") strMsg = "单号不能为空";
            else if (comboBox1.Text == "" || (m_bTransfer && (comboBox2.Text == "" || comboBox2.Text == comboBox1.Text))) strMsg = "请选择正确的仓库";
            else if (dataGridViewEx2.Rows.Count == 0) strMsg = "请选择商品";
            else if (m_context.m_IDataBase.GetRecordCount(string.Format("select count(IA001) from {0} where IA001=@p0", m_strHead), 0, strID) > 0) strMsg = "该单号已经存在,请使用其他编号!";
            // Non-盘点 lines need a unit and a quantity above zero; 盘点 lines are not checked here.
            for (int i = 0; strMsg == "" && i < dataGridViewEx2.Rows.Count; i++)
            {
                if (!m_bCheck && (ToNumber(dataGridViewEx2[4, i].Value) <= 0 || dataGridViewEx2[3, i].Value == null))
                    strMsg = string.Format("第 {0} 行的单位和数量必须正确,数量必须大于零", i + 1);
            }
            if (strMsg != "")
            {
                m_context.MessageBoxEx(strMsg, "", "0");
                return;
            }
            // Rereads the book quantities from the chosen warehouse just before writing, so the
            // stored 账面 and 盈亏 match the stock at save time.
            comboBox1_SelectedIndexChanged(comboBox1, EventArgs.Empty);
            int id = m_context.m_IDataBase.TransBegin();
            // The header goes in as unverified 'N', with IA003 set to the current ERP user.
            // comboBox2.Text is always passed and is bound only by the transfer form, as @p4 into
            // IA007.
            string strSql = string.Format("insert into {0}(IA001,IA002,IA003,IA004,IA005{1}) values(@p0,@p1,@p2,@p3,'N'{2})", m_strHead, m_bTransfer ? ",IA007" : "", m_bTransfer ? ",@p4" : "");
            bool bOK = m_context.m_IDataBase.ExecuteNonquery(strSql, id,
                strID, dateTimePicker1.GetShortDateString(), m_context.ErpUserID, comboBox1.Text, comboBox2.Text) > 0;
            // Stops at the first failed insert; the whole document is then rolled back.
            for (int i = 0; bOK && i < dataGridViewEx2.Rows.Count; i++)
            {
                string strProduct = Convert.ToString(dataGridViewEx2[0, i].Value);
                string strUnits = Convert.ToString(dataGridViewEx2[3, i].Value);
                double dQty = ToNumber(dataGridViewEx2[4, i].Value);
                if (m_bCheck)
                {
                    double dReal = ToNumber(dataGridViewEx2[5, i].Value);
                    // IB004 gets 账面, IB005 the difference, IB006 the line index, IB007 实盘 and
                    // IB008 the unit again (@p2); for example, 账面 10 and 实盘 8 store IB005 = -2.
                    strSql = "insert into INVI94(IB001,IB002,IB003,IB004,IB005,IB006,IB007,IB008) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p2)";
                    bOK = m_context.m_IDataBase.ExecuteNonquery(strSql, id,
                        strID, strProduct, strUnits, dQty, dReal - dQty, i, dReal) > 0;
                }
                else
                {
                    // IB005 holds the line index i, which ShowBill orders by.
                    strSql = string.Format("insert into {0}(IB001,IB002,IB003,IB004,IB005) values(@p0,@p1,@p2,@p3,@p4)", m_strBody);
                    bOK = m_context.m_IDataBase.ExecuteNonquery(strSql, id,
                        strID, strProduct, strUnits, dQty, i) > 0;
                }
            }
            if (!bOK)
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            m_context.m_IDataBase.TransCommit(id);
            // The proposed number is marked used only after the commit succeeds.
            UseCodingNow();
            OnCancel();
            ShowDataSet();
        }

        //审核
        private void vistaButton4_Click(object sender, EventArgs e)
        {
            if (dataGridViewEx1.CurrentRow == null) return;
            int r = dataGridViewEx1.CurrentRow.Index;
            // Only a document in state 'N' is verified; others are ignored without a message.
            if (dataGridViewEx1[4, r].Value.ToString() != "N") return;
            if (!VerifyBill(dataGridViewEx1[0, r].Value.ToString(), dataGridViewEx1[2, r].Value.ToString(), dataGridViewEx1[3, r].Value.ToString()))
            {
                m_context.MessageBoxEx("审核失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            ShowDataSet();
            SetToolTip(vistaButton4, "单据审核后库存已经更新.", "审核成功!", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
            ShowToolTip(5000);
        }

        /// <summary>
        /// Verifies one document inside a transaction: the header becomes 'Y', each line moves its
        /// quantity (converted to the smallest unit) in INVI99, and every product's MB027/MB028 is
        /// recalculated. Any failure rolls all of it back.
        /// </summary>
        private bool VerifyBill(string strID, string strCK, string strCK2)
        {
            GlobalFunction gf = m_context.m_pGlobalFuntions;
            int id = m_context.m_IDataBase.TransBegin();
            bool bOK = false;
            try
            {
                // The IA005='N' condition means a document already verified updates no row, so bOK
                // is false and no stock moves.
                bOK = m_context.m_IDataBase.ExecuteNonquery(string.Format("update {0} set IA005='Y',IA008=@p0 where IA001=@p1 AND IA005='N'",
                    m_strHead), id, m_context.ErpUserID, strID) > 0;
                // 盘点 reads IB007 (实盘) and IB006 (the line index); other documents read IB004.
                DataSet ds = !bOK ? null : m_context.m_IDataBase.GetDataSet(string.Format("select IB002,IB003,{0} from {1} where IB001=@p0",
                    m_bCheck ? "IB007,IB006" : "IB004", m_strBody), id, strID);
                bOK = ds != null;
                List<string> products = new List<string>();
                // Each line's quantity is multiplied by iZHLV, the factor GetUnitsZHLV gives for
                // the line's unit; for example, 3 of a unit with factor 12 gives 36 in the
                // smallest unit.
                for (int i = 0; bOK && i < ds.Tables[0].Rows.Count; i++)
                {
                    string strProduct = ds.Tables[0].Rows[i][0].ToString();
                    string strMain = "";
                    int iZHL = 1;
                    DataSet dsUnits = null;
                    string strMinUnits = gf.GetMinUnits(strProduct, id, ref strMain, ref iZHL);
                    gf.CalcUnistCHL(strProduct, id, strMinUnits, strMain, iZHL, ref dsUnits);
                    int iZHLV = gf.GetUnitsZHLV(dsUnits, ds.Tables[0].Rows[i][1].ToString());
                    double dNumber = ToNumber(ds.Tables[0].Rows[i][2]) * iZHLV;
                    // For 盘点 the book stock is read inside this transaction. dNumber becomes 实盘 −
                    // 账面 in smallest units, and IB004 and IB005 are rewritten in the line's unit
                    // by dividing by iZHLV. For example, 3 × 12 = 36 against a book of 40 gives
                    // dNumber -4 and IB005 = -4/12.
                    if (m_bCheck && iZHLV != 0)
                    {
                        // 盘点:账面数量取审核时该仓库的库存,盈亏数量 = 实盘数量 - 账面数量
                        double dBook = GetBookNumber(id, strProduct, strCK, strMinUnits);
                        dNumber -= dBook;
                        bOK = m_context.m_IDataBase.ExecuteNonquery("update INVI94 set IB004=@p0,IB005=@p1 where IB001=@p2 and IB006=@p3", id,
                            dBook / iZHLV, dNumber / iZHLV, strID, ds.Tables[0].Rows[i][3]) > 0;
                    }
                    // A zero factor fails the line. The stock in strCK changes by m_iSign ×
                    // dNumber. For a transfer (sign -1), the same dNumber is also added in strCK2.
                    bOK = bOK && iZHLV != 0 && MoveStock(id, strProduct, strMinUnits, strCK, m_iSign * dNumber)
                        && (!m_bTransfer || MoveStock(id, strProduct, strMinUnits, strCK2, dNumber));
                    if (!products.Contains(strProduct)) products.Add(strProduct);
                }
                // Passed by reference to every ReCalcProductPrices call. The recalculation runs
                // once per distinct product and is skipped once bOK is false.
                int totalNumber = 0;
                double totalMoneys = 0;
                foreach (string strProduct in products)
                {
                    if (bOK) gf.ReCalcProductPrices(id, strProduct, ref totalNumber, ref totalMoneys);
                }
            }
            catch
            {
                // An exception anywhere counts as failure, so the transaction is rolled back
                // instead of committed.
                bOK = false;
            }
            if (bOK) m_context.m_IDataBase.TransCommit(id);
            else m_context.m_IDataBase.TransRollback(id);
            return bOK;
        }

        /// <summary>
        /// Calls AddProcductToInvi99 in the same transaction, then adds dNumber (negative for
        /// outgoing) to MC003 and sets MC006 to today. The update must change a row or the move
        /// fails.
        /// </summary>
        private bool MoveStock(int id, string strProduct, string strUnits, string strCK, double dNumber)
        {
            m_context.m_pGlobalFuntions.AddProcductToInvi99(id, strProduct, strUnits, strCK);
            return m_context.m_IDataBase.ExecuteNonquery("update INVI99 set MC003=MC003+(@p0),MC006=@p1 where MC001=@p2 and MC002=@p3 and MC005=@p4",
                id, dNumber, Today(), strProduct, strCK, strUnits) > 0;
        }

        //打印
        private void vistaButton7_Click(object sender, EventArgs e)
        {
            // Uses the number in the header box; does nothing while it is empty.
            if (textBox1.Text != "") OnPrint(textBox1.Text, false, 0);
        }

        //打印预览
        private void vistaButton8_Click(object sender, EventArgs e)
        {
            if (textBox1.Text != "") OnPrint(textBox1.Text, true, 0);
        }

        // As PURI09/COPI09 print: PrintPlugin picks the template by the document kind (盘点单: INVI93_1).
        private void OnPrint(string strID, bool bPreview, int SelectPrintDialog)
        {
            // The template key is INVI93_1 for 盘点 and the header table name otherwise, followed by
            // the document number.
            m_context.evExcutePluginEx("PrintPlugin", bPreview ? "PRINT_PREVIEW" : "PRINT_ONLY", SelectPrintDialog, m_bCheck ? "INVI93_1" : m_strHead, strID, "2", "", "", "", "", "");
        }

        //取消
        private void vistaButton5_Click(object sender, EventArgs e)
        {
            // Drops the unsaved document without marking its coding number used, and reloads the
            // list, which shows the first document again.
            OnCancel();
            ShowDataSet();
        }

        //刷新
        private void vistaButton6_Click(object sender, EventArgs e)
        {
            ShowDataSet();
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores row changes during a refill or while a new document is typed.
            if (!m_bLoading && !m_bAdding) ShowBill(e.RowIndex);
        }

        private void GetCodingNow()
        {
            // Reset first, so a failed GETCODING call leaves the box empty and editable, as 新增
            // left it.
            m_strCodingNow = "";
            m_strCodingIndex = "0";
            IPluginReturn ret = m_context.evExcutePluginEx("CmsPlugin", "GETCODING", 1, m_strCoding, "", "", "", "", "", "", "");
            if (ret != null && ret.ResultOK == true)
            {
                m_strCodingNow = ret.ResultString1;
                m_strCodingIndex = ret.ResultString2;
                textBox1.Text = m_strCodingNow;
                // An empty number from the rule leaves the box editable for manual entry.
                textBox1.ReadOnly = m_strCodingNow != "";
            }
        }

        private void UseCodingNow()
        {
            // A hand-typed number, or one changed after GETCODING, leaves the proposed coding
            // index unused.
            if (m_strCodingNow != "" && textBox1.Text == m_strCodingNow)
                m_context.evExcutePluginEx("CmsPlugin", "USECODING", 1, m_strCoding, m_strCodingIndex, "", "", "", "", "", "");
        }

        // A modeless window is kept and only hidden; the one shown modally by Query just closes.
        private void InvBill_FormClosing(object sender, FormClosingEventArgs e)
        {
            HideToolTip();
            if (this.Modal) return;
            e.Cancel = true;
            // Leaving edit mode before hiding means a reopened window never starts in a half-typed
            // document.
            OnCancel();
            this.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the eight buttons 86 pixels apart and the four header labels 182 apart. The list
        /// grid gets the six columns ShowDataSet fills, and the line grid gets a combo column for
        /// 单位 and numeric columns for 数量 and 实盘数量.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InvBill));
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.vistaButton4 = new UILibrary.WinControls.VistaButton();
            this.vistaButton5 = new UILibrary.WinControls.VistaButton();
            this.vistaButton6 = new UILibrary.WinControls.VistaButton();
            this.vistaButton7 = new UILibrary.WinControls.VistaButton();
            this.vistaButton8 = new UILibrary.WinControls.VistaButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.textBox1 = new TextBox();
            this.dateTimePicker1 = new UILibrary.WinControls.DateTimePickerEx();
            this.comboBox1 = new ComboBox();
            this.comboBox2 = new ComboBox();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.dataGridViewEx2 = new UILibrary.DataGridViewEx.DataGridViewEx();
            ((ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx2)).BeginInit();
            this.SuspendLayout();
            // 
            // vistaButton1..8
            // 
            UILibrary.WinControls.VistaButton[] buttons = { vistaButton1, vistaButton2, vistaButton3, vistaButton4, vistaButton5, vistaButton6, vistaButton7, vistaButton8 };
            string[] texts = { "新增", "选择商品", "保存", "审核", "取消", "刷新", "打印", "打印预览" };
            EventHandler[] clicks = { vistaButton1_Click, vistaButton2_Click, vistaButton3_Click, vistaButton4_Click, vistaButton5_Click, vistaButton6_Click, vistaButton7_Click, vistaButton8_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].BackColor = Color.Transparent;
                buttons[i].BaseColor = Color.Transparent;
                buttons[i].ButtonCheckedBackColor = Color.FromArgb(156, 188, 220);
                buttons[i].ButtonText = texts[i];
                buttons[i].ForeColor = Color.FromArgb(64, 0, 0);
                buttons[i].GlowColor = Color.MintCream;
                buttons[i].Location = new Point(12 + i * 86, 36);
                buttons[i].Name = "vistaButton" + (i + 1);
                buttons[i].Size = new Size(80, 28);
                buttons[i].TabIndex = i;
                buttons[i].Click += clicks[i];
            }
            // 
            // label1..5, textBox1, dateTimePicker1, comboBox1, comboBox2
            // 
            Label[] labels = { label1, label2, label3, label4 };
            string[] captions = { "单号", "日期", "仓库", "调入仓库" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].BackColor = Color.Transparent;
                labels[i].Location = new Point(12 + i * 182, 76);
                labels[i].Name = "label" + (i + 1);
                labels[i].Size = new Size(60, 16);
                labels[i].Text = captions[i];
            }
            this.label5.BackColor = Color.Transparent;
            this.label5.ForeColor = Color.Red;
            this.label5.Location = new Point(740, 76);
            this.label5.Name = "label5";
            this.label5.Size = new Size(60, 16);
            this.textBox1.Location = new Point(72, 72);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(110, 21);
            this.textBox1.TabIndex = 6;
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new Point(254, 72);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(110, 21);
            this.dateTimePicker1.TabIndex = 7;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(436, 72);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(110, 20);
            this.comboBox1.TabIndex = 8;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.Location = new Point(618, 72);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(110, 20);
            this.comboBox2.TabIndex = 9;
            // 
            // dataGridViewEx1: 单据列表
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            foreach (string strHeader in new string[] { "单号", "日期", "仓库", "调入仓库", "状态", "审核人" })
                this.dataGridViewEx1.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = strHeader, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells });
            this.dataGridViewEx1.Location = new Point(12, 102);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(786, 160);
            this.dataGridViewEx1.TabIndex = 10;
            this.dataGridViewEx1.RowEnter += new DataGridViewCellEventHandler(this.dataGridViewEx1_RowEnter);
            // 
            // dataGridViewEx2: 单据明细
            // 
            this.dataGridViewEx2.AllowUserToAddRows = false;
            this.dataGridViewEx2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx2.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            foreach (string strHeader in new string[] { "商品编号", "商品名称", "规格", "单位", "数量", "实盘数量", "盈亏数量" })
            {
                DataGridViewColumn column = strHeader == "单位" ? new DataGridViewComboBoxColumn() : strHeader == "数量" || strHeader == "实盘数量" ? new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                column.HeaderText = strHeader;
                column.Width = strHeader == "商品名称" ? 180 : 100;
                this.dataGridViewEx2.Columns.Add(column);
            }
            this.dataGridViewEx2.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx2.Location = new Point(12, 270);
            this.dataGridViewEx2.Name = "dataGridViewEx2";
            this.dataGridViewEx2.RowTemplate.Height = 23;
            this.dataGridViewEx2.Size = new Size(786, 260);
            this.dataGridViewEx2.TabIndex = 11;
            this.dataGridViewEx2.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewEx2_CellEndEdit);
            // 
            // InvBill
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(810, 542);
            this.Controls.AddRange(new Control[] { vistaButton1, vistaButton2, vistaButton3, vistaButton4, vistaButton5, vistaButton6, vistaButton7, vistaButton8,
                label1, label2, label3, label4, label5, textBox1, dateTimePicker1, comboBox1, comboBox2, dataGridViewEx1, dataGridViewEx2 });
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InvBill";
            this.FormClosing += new FormClosingEventHandler(this.InvBill_FormClosing);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            ((ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEx2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>报损单: goods lost out of the warehouse (INVI89/INVI90).</summary>
    public class INVI89 : InvBill
    {
        /// <summary>
        /// Sign -1: verifying takes the quantities out of the warehouse.
        /// </summary>
        public INVI89(IPluginContext context) : base(context, "INVI89", "INVI90", "INVI89", -1, "报损单") { }
    }

    /// <summary>报溢单: goods found over the stock (INVI91/INVI92).</summary>
    public class INVI91 : InvBill
    {
        /// <summary>
        /// Sign 1: verifying adds the quantities to the warehouse.
        /// </summary>
        public INVI91(IPluginContext context) : base(context, "INVI91", "INVI92", "INVI91", 1, "报溢单") { }
    }

    /// <summary>盘点单: counted stock against the book stock (INVI93/INVI94).</summary>
    public class INVI93 : InvBill
    {
        /// <summary>
        /// Sign 1 with the 盘点 columns: verifying adds the signed difference 实盘 − 账面.
        /// </summary>
        public INVI93(IPluginContext context) : base(context, "INVI93", "INVI94", "INVI93", 1, "盘点单") { }
    }

    /// <summary>调库单: goods moved from one warehouse to another (INVI95/INVI96).</summary>
    public class INVI95 : InvBill
    {
        /// <summary>
        /// Sign -1 out of the 调出 warehouse, with the same quantity added to the IA007 warehouse.
        /// </summary>
        public INVI95(IPluginContext context) : base(context, "INVI95", "INVI96", "INVI95", -1, "调库单") { }
    }

    /// <summary>库存期初表: opening stock (INVI97/INVI98, numbered by the INVI98 rule).</summary>
    public class INVI97 : InvBill
    {
        /// <summary>
        /// Numbered by the INVI98 coding rule, not INVI97; verifying adds the quantities to the
        /// warehouse.
        /// </summary>
        public INVI97(IPluginContext context) : base(context, "INVI97", "INVI98", "INVI98", 1, "库存期初表") { }
    }
}
