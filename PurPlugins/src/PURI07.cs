/*
 * Purchase order entry form. A header grid lists up to 1000 orders, newest order date first.
 * Entering a row loads its header into the fields and its lines from PURI08 into the detail grid.
 * m_oprType holds the mode (-1 browsing, 0 adding, 1 modifying), and EnableButton switches between
 * browsing and editing controls to match. Saving writes the header, replaces all detail lines and
 * stores the total in one transaction, then reloads the list, which also returns to browsing.
 * Products are filled through the SPT01 picker or by typing a code or barcode; the supplier is
 * filled through SPL01 or by typing its code.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.WinControls;
using UILibrary.DataGridViewEx;

namespace PurPlugins
{
    /// <summary>
    /// 采购订单 (PURI07 表头, PURI08 明细): 列表, 新增、修改、保存、删除、审核、撤销审核、打印.
    /// 已交数量(TD006)由进货单审核时累加.
    /// </summary>
    public class PURI07 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        private bool m_bFirestRun = true;
        /// <summary>
        /// -1 while browsing, 0 for a new order, 1 while modifying; row changes in the list reload
        /// the fields only when it is -1.
        /// </summary>
        private int m_oprType = -1;
        /// <summary>
        /// Coding index from GETCODING for the order being added; it stays empty when the code was
        /// typed by hand.
        /// </summary>
        private string m_strCodingIndex = "";
        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripButton btnModify;
        private ToolStripButton btnOK;
        private ToolStripButton btnCancel;
        private ToolStripButton btnDelete;
        private ToolStripButton btnVerify;
        private ToolStripButton btnVerifyCancel;
        private ToolStripButton btnPrint;
        private ToolStripButton btnRefresh;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBoxEx textBox0;
        private TextBoxEx textBox1;
        private TextBoxEx textBox2;
        private TextBoxEx textBox3;
        private TextBoxEx textBox4;
        private Button button1;
        private DateTimePickerEx dateTimePicker1;
        private DataGridViewEx dataGridViewEx1;
        private DataGridViewEx dataGridViewEx2;
        private System.ComponentModel.IContainer components = null;

        public PURI07(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            EnableButton(false);
        }

        private static string CellText(DataGridViewCell cell)
        {
            // Null cell values read as an empty string; all others are trimmed.
            return cell.Value == null ? "" : cell.Value.ToString().Trim();
        }

        private static double ToDouble(string value)
        {
            double d;
            // Accepts group separators, a sign and surrounding spaces under the current culture;
            // unparsable or empty text counts as 0, e.g. "1,250.5" gives 1250.5 where ',' is the
            // group separator.
            return double.TryParse(value, System.Globalization.NumberStyles.Number, null, out d) ? d : 0;
        }

        public void ShowHelpInfo()
        {
            if (!m_bFirestRun) return;
            SetToolTip(toolStrip1, "    新增加资料请从这里开始.", "向导!    ", UILibrary.BalloonToolTip.BalloonAlignment.LeftTop);
            ShowToolTip(20000, Location.X + toolStrip1.Left + btnAdd.Width * 2 / 3, Location.Y + toolStrip1.Top + toolStrip1.Height * 3 / 4);
            m_bFirestRun = false;
        }

        private void EnableButton(bool bEnable)
        {
            // Browsing buttons and editing buttons are switched opposite to each other, and the
            // list grid is disabled while editing so a row change cannot overwrite the entered
            // fields.
            btnAdd.Enabled = btnModify.Enabled = btnDelete.Enabled = btnVerify.Enabled = btnVerifyCancel.Enabled = btnPrint.Enabled = btnRefresh.Enabled = !bEnable;
            btnOK.Enabled = btnCancel.Enabled = button1.Enabled = dateTimePicker1.Enabled = bEnable;
            // textBox0 is set by the add and modify handlers instead; textBox2 stays read-only
            // because it shows the name looked up from textBox1.
            textBox1.ReadOnly = textBox3.ReadOnly = textBox4.ReadOnly = !bEnable;
            dataGridViewEx1.Enabled = !bEnable;
            dataGridViewEx2.ReadOnly = !bEnable;
            // While editing, the detail grid offers a new-row line, which save leaves out when
            // counting lines.
            dataGridViewEx2.AllowUserToAddRows = bEnable;
            // Name, amount and delivered quantity (columns 1, 5, 7) stay read-only in every mode,
            // since they are filled by lookup or computed.
            foreach (int i in new int[] { 1, 5, 7 }) dataGridViewEx2.Columns[i].ReadOnly = true;
        }

        public void LoadData()
        {
            // Resets the mode first, so cancel, save and delete all end in browsing.
            m_oprType = -1;
            EnableButton(false);
            dataGridViewEx1.Rows.Clear();
            if (!m_context.evGetUserQuanXian("PURI07", "VIEW")) return;
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TOP 1000 TC001,TC002,MA003,TC004,TC006,TC007,TC008 FROM PURI07 LEFT JOIN PURI01 ON PURI07.TC002 = PURI01.MA001 order by TC004 DESC");
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                dataGridViewEx1.Rows.Add(dr[0].ToString(), dr[1].ToString(), dr[2].ToString(), dr[3].ToString(), dr[4].ToString(), dr[5].ToString(), dr[6].ToString());
            }
            ds.Dispose();
            // Loads the first order; with no rows, the header fields keep whatever they last
            // showed.
            if (dataGridViewEx1.RowCount > 0) SelectRow(0);
        }

        private void SelectRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= dataGridViewEx1.RowCount) return;
            DataGridViewRow row = dataGridViewEx1.Rows[rowIndex];
            textBox0.Text = CellText(row.Cells[0]);
            textBox1.Text = CellText(row.Cells[1]);
            textBox2.Text = CellText(row.Cells[2]);
            // The grid holds the date as text, which SetDateTime turns back into the picker's
            // value.
            dateTimePicker1.SetDateTime(CellText(row.Cells[3]));
            textBox3.Text = CellText(row.Cells[4]);
            textBox4.Text = CellText(row.Cells[5]);
            string strStatus = CellText(row.Cells[6]);
            // Status "N" enables modify, delete and verify; "Y" enables only cancelling
            // verification; any other value disables all four.
            btnModify.Enabled = btnDelete.Enabled = btnVerify.Enabled = strStatus == "N";
            btnVerifyCancel.Enabled = strStatus == "Y";
            dataGridViewEx2.Rows.Clear();
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TD003,MB002,TD004,TD005,TD007,TD008,TD010,TD006,MB005,MB006,MB007 FROM PURI08 LEFT JOIN INVI15 ON PURI08.TD003 = INVI15.MB001 where TD001=@p0 order by TD002", 0, textBox0.Text);
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int i = dataGridViewEx2.Rows.Add();
                // Passes the product's MB005, MB006 and MB007 (dr 8-10) with the stored unit and
                // warehouse (dr 2 and 6), then fills quantity, price and amount (two decimals) and
                // the delivered quantity.
                FillProduct(i, dr[0].ToString(), dr[1].ToString(), dr[8].ToString(), dr[9].ToString(), dr[10].ToString(), dr[2].ToString(), dr[6].ToString());
                dataGridViewEx2[3, i].Value = dr[3].ToString();
                dataGridViewEx2[4, i].Value = string.Format("{0:f2}", dr[4]);
                dataGridViewEx2[5, i].Value = string.Format("{0:f2}", dr[5]);
                dataGridViewEx2[7, i].Value = dr[7].ToString();
            }
            ds.Dispose();
        }

        /// <summary>
        /// 填一行的品号、品名、单位下拉和仓库下拉
        /// </summary>
        private void FillProduct(int rowIndex, string strID, string strName, string strMB005, string strMB006, string strMB007, string strUnit, string strCK)
        {
            dataGridViewEx2[0, rowIndex].Value = strID;
            dataGridViewEx2[1, rowIndex].Value = strName;
            // The unit list holds MB005, plus MB007 when MB006 is "1"; a stored unit not in that
            // list falls back to MB005, e.g. a line saved with MB007 after MB006 stopped being
            // "1".
            DataGridViewComboBoxCell unit = (DataGridViewComboBoxCell)dataGridViewEx2[2, rowIndex];
            unit.Items.Clear();
            unit.Items.Add(strMB005);
            if (strMB006 == "1") unit.Items.Add(strMB007);
            unit.Value = unit.Items.Contains(strUnit) ? strUnit : strMB005;
            DataGridViewComboBoxCell ck = (DataGridViewComboBoxCell)dataGridViewEx2[6, rowIndex];
            ck.Items.Clear();
            // The warehouse list is queried from INVI12 again for every row filled, ordered by
            // MR003; a warehouse not in that list is not assigned to the cell.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MR001 from INVI12 order by MR003");
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows) ck.Items.Add(dr[0].ToString());
                ds.Dispose();
            }
            if (ck.Items.Contains(strCK)) ck.Value = strCK;
        }

        private void GetProductInfo(int rowIndex, string strID)
        {
            // Matches in-use products by code or by barcode; only the first returned row is used.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MB001,MB002,MB005,MB006,MB007,MB016,MB018 FROM INVI15 WHERE MB023=0 AND (MB001=@p0 or MB009=@p0)", 0, strID);
            if (ds == null || ds.Tables[0].Rows.Count == 0) return;
            DataRow dr = ds.Tables[0].Rows[0];
            // If the name cell already equals the found name, nothing is changed, so quantity and
            // price typed on that line are kept.
            if (CellText(dataGridViewEx2[1, rowIndex]) == dr[1].ToString()) return;
            dataGridViewEx2.EndEditOfNewRow(rowIndex);
            // The unit defaults to MB005 and the warehouse to MB018; the price comes from MB016,
            // while quantity, amount and delivered quantity start at zero.
            FillProduct(rowIndex, dr[0].ToString(), dr[1].ToString(), dr[2].ToString(), dr[3].ToString(), dr[4].ToString(), dr[2].ToString(), dr[6].ToString());
            dataGridViewEx2[3, rowIndex].Value = "0";
            dataGridViewEx2[4, rowIndex].Value = string.Format("{0:f2}", dr[5]);
            dataGridViewEx2[5, rowIndex].Value = "0.00";
            dataGridViewEx2[7, rowIndex].Value = "0";
            ds.Dispose();
        }

        public void DataGridViewEditButton_Click(int rowIndex, string strTextValue, EventArgs e)
        {
            // Opens the product picker in select mode with the typed text as its search; a
            // cancelled or empty pick leaves the row as it is.
            IPluginReturn ret = m_context.evExcutePluginEx("InvPlugin", "SPT01", (int)PluginTypePara.sSelectMode, strTextValue, "", "", "", "", "", "", "");
            if (ret == null || !ret.ResultOK || ret.ResultString1 == "") return;
            int i = 0;
            // The first picked code fills the clicked row and each further code gets a newly added
            // row, e.g. "A;B;C" puts A on rowIndex and B and C on two new rows.
            foreach (string strID in ret.ResultString1.Split(';'))
            {
                if (i++ != 0) rowIndex = dataGridViewEx2.Rows.Add();
                GetProductInfo(rowIndex, strID);
            }
        }

        public void DataGridViewEditButton_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            // Every text change looks up the typed value at once, so a complete code or barcode
            // fills the row without the picker.
            GetProductInfo(rowIndex, strTextValue);
        }

        private void dataGridViewEx2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridViewEditButtonEditingControl c = e.Control as DataGridViewEditButtonEditingControl;
            if (c == null) return;
            // Handlers are removed before being added because the grid can hand back the same
            // editing control; adding twice would run each lookup twice.
            c.ButtonClick -= new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
            c.TextChanged -= new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
            c.ButtonClick += new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
            c.TextChanged += new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
        }

        private void dataGridViewEx2_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 3 || e.ColumnIndex == 4)
            {
                // After quantity or price is edited, amount = quantity × price to two decimals,
                // e.g. 3 × 12.5 gives "37.50"; a non-number counts as 0.
                dataGridViewEx2[5, e.RowIndex].Value = string.Format("{0:f2}", ToDouble(CellText(dataGridViewEx2[3, e.RowIndex])) * ToDouble(CellText(dataGridViewEx2[4, e.RowIndex])));
            }
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // While adding or modifying, moving in the list does not reload, keeping the entered
            // header and lines.
            if (m_oprType == -1) SelectRow(e.RowIndex);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Supplier picker from PurPlugin SPL01; setting textBox1 triggers the name lookup
            // below.
            IPluginReturn ret = m_context.evExcutePluginEx("PurPlugin", "SPL01", (int)PluginTypePara.sSelectMode, textBox1.Text, "", "", "", "", "", "", "");
            if (ret != null && ret.ResultOK && ret.ResultString1 != "") textBox1.Text = ret.ResultString1;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Only suppliers with MA023=0 resolve to a name; otherwise textBox2 is cleared, which
            // save treats as no valid supplier.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MA003 FROM PURI01 WHERE MA023=0 AND MA001=@p0", 0, textBox1.Text);
            textBox2.Text = (ds != null && ds.Tables[0].Rows.Count > 0) ? ds.Tables[0].Rows[0][0].ToString() : "";
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!m_context.evGetUserQuanXian("PURI07", "ADD")) return;
            m_oprType = 0;
            EnableButton(true);
            // textBox2 is not cleared here because it follows textBox1 through the TextChanged
            // lookup.
            textBox0.Text = textBox1.Text = textBox3.Text = textBox4.Text = "";
            dataGridViewEx2.Rows.Clear();
            dateTimePicker1.SetDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
            // The code field is editable unless GETCODING supplies a code, which is then locked.
            textBox0.ReadOnly = false;
            m_strCodingIndex = "";
            IPluginReturn ret = m_context.evExcutePluginEx("CmsPlugin", "GETCODING", 1, "PURI07", "", "", "", "", "", "", "");
            if (ret != null && ret.ResultOK && ret.ResultString1 != "")
            {
                textBox0.Text = ret.ResultString1;
                m_strCodingIndex = ret.ResultString2;
                textBox0.ReadOnly = true;
            }
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (textBox0.Text == "" || !m_context.evGetUserQuanXian("PURI07", "MODIFY")) return;
            m_oprType = 1;
            EnableButton(true);
            // The order code is the key for the header update and the line replacement, so it
            // stays locked.
            textBox0.ReadOnly = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits any cell still being edited, so its value is part of the checks and the
            // save.
            dataGridViewEx2.EndEditForSave();
            if (textBox0.Text.Trim() == "" || textBox2.Text == "")
            {
                m_context.MessageBoxEx("订单编号不能为空, 并请选择一个正确的供应商.", "", "0");
                return;
            }
            // Leaves out the empty new-row line that the grid shows while editing.
            int rowCount = dataGridViewEx2.RowCount - (dataGridViewEx2.AllowUserToAddRows ? 1 : 0);
            for (int i = 0; i < rowCount; i++)
            {
                // Each line needs a product name, which only a successful lookup sets, and a
                // quantity above 0; the first failing line is reported counting from 1.
                if (CellText(dataGridViewEx2[1, i]) == "" || ToDouble(CellText(dataGridViewEx2[3, i])) <= 0)
                {
                    m_context.MessageBoxEx(string.Format("第 {0} 行的品号或数量不正确.", i + 1), "", "0");
                    return;
                }
            }
            string strID = textBox0.Text.Trim();
            // Only a new order is checked for a duplicate code; a modified order keeps its code.
            if (m_oprType == 0 && m_context.m_IDataBase.GetRecordCount("select count(TC001) from PURI07 where TC001=@p0", 0, strID) > 0)
            {
                m_context.MessageBoxEx("该订单编号已经存在,请使用其他编号!", "", "0");
                return;
            }
            double dTotal = 0;
            int id = m_context.m_IDataBase.TransBegin();
            string strSQL = m_oprType == 0
                ? "insert into PURI07(TC001,TC002,TC003,TC004,TC006,TC007,TC008,TC009,TC010,TC011) values(@p0,@p1,@p2,@p3,@p4,@p5,'N',@p6,'','')"
                : "update PURI07 set TC002=@p1,TC004=@p3,TC006=@p4,TC007=@p5 where TC001=@p0";
            // The header write must affect a row. The old lines are then deleted, where zero rows
            // is fine and -1 is failure, before lines are rebuilt from the grid. An insert sets
            // TC003 to the save time and TC009 to the user; an update leaves those and TC008
            // untouched.
            bool bOK = m_context.m_IDataBase.ExecuteNonquery(strSQL, id, strID, textBox1.Text, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), dateTimePicker1.GetShortDateString(), textBox3.Text, textBox4.Text, m_context.ErpUserID) > 0 && m_context.m_IDataBase.ExecuteNonquery("delete from PURI08 where TD001=@p0", id, strID) != -1;
            for (int i = 0; bOK && i < rowCount; i++)
            {
                // Lines are numbered from 1 in grid order into TD002; TD006 keeps the delivered
                // quantity shown in the grid, and TD008 the line amount quantity × price.
                double dQty = ToDouble(CellText(dataGridViewEx2[3, i])), dPrice = ToDouble(CellText(dataGridViewEx2[4, i]));
                // The total sums unrounded products, e.g. 3 × 12.5 + 2 × 0.333 = 38.166, while the
                // amount cells showed values rounded to two decimals.
                dTotal += dQty * dPrice;
                strSQL = "insert into PURI08(TD001,TD002,TD003,TD004,TD005,TD006,TD007,TD008,TD010,TD011,TD012) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,'N','')";
                bOK = m_context.m_IDataBase.ExecuteNonquery(strSQL, id,
                    strID, i + 1, CellText(dataGridViewEx2[0, i]), CellText(dataGridViewEx2[2, i]), dQty, ToDouble(CellText(dataGridViewEx2[7, i])), dPrice, dQty * dPrice, CellText(dataGridViewEx2[6, i])) > 0;
            }
            // The header total TC016 is written only after every line insert succeeded.
            if (bOK) bOK = m_context.m_IDataBase.ExecuteNonquery("update PURI07 set TC016=@p0 where TC001=@p1", id, dTotal, strID) > 0;
            // Any failed step rolls back the whole save, so the header, old lines and total stay
            // as they were.
            if (!bOK)
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            m_context.m_IDataBase.TransCommit(id);
            // A generated code is confirmed only after the commit of a new order.
            if (m_oprType == 0 && m_strCodingIndex != "")
                m_context.evExcutePluginEx("CmsPlugin", "USECODING", 1, "PURI07", m_strCodingIndex, "", "", "", "", "", "");
            LoadData();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (textBox0.Text == "" || !m_context.evGetUserQuanXian("PURI07", "DELETE")) return;
            if (m_context.MessageBoxEx("你确定要删除采购订单:" + textBox0.Text, "提示!", "2") != DialogResult.Yes) return;
            // Header and lines are deleted inside one transaction.
            int id = m_context.m_IDataBase.TransBegin();
            m_context.m_IDataBase.ExecuteNonquery("delete from PURI07 where TC001=@p0", id, textBox0.Text);
            m_context.m_IDataBase.ExecuteNonquery("delete from PURI08 where TD001=@p0", id, textBox0.Text);
            m_context.m_IDataBase.TransCommit(id);
            LoadData();
        }

        /// <summary>
        /// 审核(Y)或撤销审核(N); 已有进货的订单不能撤销审核.
        /// </summary>
        private void Verity(bool bVerify)
        {
            if (textBox0.Text == "" || !m_context.evGetUserQuanXian("PURI07", bVerify ? "VERIFY" : "VERIFYCANCEL")) return;
            // The check counts lines of this order whose TD006 is above 0.
            if (!bVerify && m_context.m_IDataBase.GetRecordCount("select count(TD001) from PURI08 where TD001=@p0 AND TD006>0", 0, textBox0.Text) > 0)
            {
                m_context.MessageBoxEx("该订单已经有进货,不能撤销审核", "", "0");
                return;
            }
            // Writes the status, the current user and today's date, whether verifying or
            // cancelling.
            m_context.m_IDataBase.ExecuteNonquery("update PURI07 set TC008=@p0,TC010=@p1,TC011=@p2 where TC001=@p3", 0, bVerify ? "Y" : "N", m_context.ErpUserID, DateTime.Now.ToString("yyyy-MM-dd"), textBox0.Text);
            LoadData();
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            Verity(true);
        }

        private void btnVerifyCancel_Click(object sender, EventArgs e)
        {
            Verity(false);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (textBox0.Text != "" && m_context.evGetUserQuanXian("PURI07", "PRINT"))
                m_context.evExcutePluginEx("PrintPlugin", "PRINT_PREVIEW", 0, "PURI07", textBox0.Text, "2", "", "", "", "", "");
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void PURI07_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.btnAdd = new ToolStripButton("新增", Resource1.icon1, this.btnAdd_Click, "btnAdd");
            this.btnModify = new ToolStripButton("修改", Resource1.icon18, this.btnModify_Click, "btnModify");
            this.btnOK = new ToolStripButton("保存", Resource1.icon33, this.btnOK_Click, "btnOK");
            this.btnCancel = new ToolStripButton("取消", Resource1.icon37, this.btnCancel_Click, "btnCancel");
            this.btnDelete = new ToolStripButton("删除", Resource1.icon25, this.btnDelete_Click, "btnDelete");
            this.btnVerify = new ToolStripButton("审核", Resource1.VerifyIcon, this.btnVerify_Click, "btnVerify");
            this.btnVerifyCancel = new ToolStripButton("撤销审核", Resource1.VerifyCancelIcon, this.btnVerifyCancel_Click, "btnVerifyCancel");
            this.btnPrint = new ToolStripButton("打印", Resource1.icon11, this.btnPrint_Click, "btnPrint");
            this.btnRefresh = new ToolStripButton("刷新", Resource1.rf, this.btnRefresh_Click, "btnRefresh");
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.textBox0 = new TextBoxEx();
            this.textBox1 = new TextBoxEx();
            this.textBox2 = new TextBoxEx();
            this.textBox3 = new TextBoxEx();
            this.textBox4 = new TextBoxEx();
            this.button1 = new Button();
            this.dateTimePicker1 = new DateTimePickerEx();
            this.dataGridViewEx1 = new DataGridViewEx();
            this.dataGridViewEx2 = new DataGridViewEx();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx2)).BeginInit();
            this.SuspendLayout();
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnAdd, this.btnModify, this.btnOK, this.btnCancel, this.btnDelete, this.btnVerify, this.btnVerifyCancel, this.btnPrint, this.btnRefresh });
            this.toolStrip1.Location = new Point(8, 30);
            this.toolStrip1.Name = "toolStrip1";
            Label[] labels = { this.label1, this.label2, this.label3, this.label4, this.label5 };
            string[] texts = { "订单编号", "供应商", "订单日期", "采购人员", "备注" };
            Point[] points = { new Point(12, 70), new Point(250, 70), new Point(12, 98), new Point(250, 98), new Point(480, 98) };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = points[i];
                labels[i].Text = texts[i];
            }
            this.textBox0.Location = new Point(75, 66);
            this.textBox0.Size = new Size(150, 21);
            this.textBox1.Location = new Point(300, 66);
            this.textBox1.Size = new Size(100, 21);
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.button1.Location = new Point(402, 65);
            this.button1.Size = new Size(28, 23);
            this.button1.Text = "...";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.textBox2.Location = new Point(434, 66);
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(200, 21);
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new Point(75, 94);
            this.dateTimePicker1.Size = new Size(150, 21);
            this.textBox3.Location = new Point(300, 94);
            this.textBox3.Size = new Size(130, 21);
            this.textBox4.Location = new Point(515, 94);
            this.textBox4.Size = new Size(200, 21);
            this.dataGridViewEx2.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx2.Columns.Add(new DataGridViewEditButtonColumn());
            this.dataGridViewEx2.Columns.Add("Column2", "品名");
            this.dataGridViewEx2.Columns.Add(new DataGridViewComboBoxColumn());
            this.dataGridViewEx2.Columns.Add(new DataGridViewNumTextBoxColumn());
            this.dataGridViewEx2.Columns.Add(new DataGridViewNumTextBoxColumn { DecimalLength = 2 });
            this.dataGridViewEx2.Columns.Add("Column6", "金额");
            this.dataGridViewEx2.Columns.Add(new DataGridViewComboBoxColumn());
            this.dataGridViewEx2.Columns.Add("Column8", "已交数量");
            string[] headers = { "品号", "品名", "单位", "数量", "单价", "金额", "交货仓库", "已交数量" };
            for (int i = 0; i < headers.Length; i++) this.dataGridViewEx2.Columns[i].HeaderText = headers[i];
            this.dataGridViewEx2.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx2.Location = new Point(12, 124);
            this.dataGridViewEx2.Name = "dataGridViewEx2";
            this.dataGridViewEx2.Size = new Size(760, 200);
            this.dataGridViewEx2.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewEx2_CellEndEdit);
            this.dataGridViewEx2.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewEx2_EditingControlShowing);
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            foreach (string strHeader in new string[] { "订单编号", "供应商编号", "供应商名称", "订单日期", "采购人员", "备注", "审核码" })
            {
                this.dataGridViewEx1.Columns.Add("Column" + (10 + this.dataGridViewEx1.Columns.Count), strHeader);
            }
            this.dataGridViewEx1.Location = new Point(12, 334);
            this.dataGridViewEx1.MultiSelect = false;
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(760, 180);
            this.dataGridViewEx1.RowEnter += new DataGridViewCellEventHandler(this.dataGridViewEx1_RowEnter);
            this.ClientSize = new Size(784, 526);
            this.Controls.Add(this.toolStrip1);
            this.Controls.AddRange(labels);
            this.Controls.AddRange(new Control[] { this.textBox0, this.textBox1, this.button1, this.textBox2, this.dateTimePicker1, this.textBox3, this.textBox4, this.dataGridViewEx2, this.dataGridViewEx1 });
            this.Name = "PURI07";
            this.Text = "采购订单录入及查询";
            this.FormClosing += new FormClosingEventHandler(this.PURI07_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
