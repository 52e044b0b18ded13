/*
 * Maintains delivery notes: a list of up to 1000 COPI09 headers, or only one when LoadData is
 * given a number, and a detail view with lines from COPI10. m_oprType sets the mode (-1 browsing,
 * 0 adding, 1 modifying). btnOK_Click checks the lines with CheckBodyDataIsOK, then OnAdd or
 * OnModify writes the header and UpdateBodyData replaces the lines in the same transaction, after
 * which the list row is written in place instead of reloading. Lines carrying a sales order
 * reference in column 11 keep their product and unit locked while modifying. ProcessCmdKey moves
 * the focus through the edit fields in a fixed order on Enter.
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
    public partial class COPI09 : VistaSkinForm
    {
        public IPluginContext m_context = null;
        private Q_table q_table = new Q_table();
        /// <summary>
        /// -1 browsing, 0 adding, 1 modifying; OnCancel, btnOK_Click and ProcessCmdKey branch on
        /// it.
        /// </summary>
        private int m_oprType = -1;
        /// <summary>
        /// True while the list is refilled and while a save adds or updates list rows, so RowEnter
        /// does not reload the detail during those changes.
        /// </summary>
        private bool m_bLoading = false;
        private int m_iLastSelectRow = -1;
        /// <summary>
        /// The select LoadData built, kept so Refresh runs the same query again.
        /// </summary>
        private string m_strQueryNow = "";
        private string m_strQueryID = "";
        public bool m_bPayWhenVerify = false;
        /// <summary>
        /// When true, a successful save goes straight on to btnVerify_Click if the user may verify.
        /// </summary>
        public bool m_bVerifyWhenSave = false;
        /// <summary>
        /// Cleared after the first ShowHelpInfo call, so the guide balloon shows once per window.
        /// </summary>
        private bool m_bFirestRun = true;
        /// <summary>
        /// Set while the mouse is over the line grid, or when Enter leaves textBox3; ProcessCmdKey
        /// moves between grid cells only while it is set.
        /// </summary>
        private bool m_dataGridViewFocused = false;
        /// <summary>
        /// Cleared on save and on cancel.
        /// </summary>
        private bool m_bAddFromTempl = false;
        /// <summary>
        /// Number proposed by GetCodingNow when adding.
        /// </summary>
        private string m_strCodingNow = "";
        private string m_strCodingIndex = "0";
        private string m_strXmlConfigPath = "";
        /// <summary>
        /// MA015 of the shown customer, taken from the row GetCustomInfo returns; cleared with the
        /// fields.
        /// </summary>
        private string m_strMA015 = "";
        private int m_IntegralPerRMB = 0;

        public COPI09(IPluginContext context)
        {
            m_context = context;
            this.InitializeComponent();
            this.ClearButtonText();
            this.EnableButton(false);
            // Read before any note is loaded.
            this.LoadConfig();
            // For SystemClass 11 or 22 there are no sales orders to take a note from.
            if ((this.m_context.SystemClass == 11) || (this.m_context.SystemClass == 22))
            {
                this.btnAddFromCop.Visible = false;
                this.mbtnAddFromCop.Visible = false;
            }
        }

        public void ShowHelpInfo()
        {
            if (this.m_bFirestRun)
            {
                base.SetToolTip(this.toolStrip1, "    新增加资料请从这里开始.", "向导!    ", UILibrary.BalloonToolTip.BalloonAlignment.LeftTop);
                // m_bFirestRun is cleared below, so later calls show nothing.
                base.ShowToolTip(20000, true);
                this.m_bFirestRun = false;
            }
        }

        private void COPI09_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The cached window only hides, so the plugin can show it again; the query dialog closes.
            if (this.Modal) return;
            // Answering No while editing leaves the window open and still editing.
            e.Cancel = true;
            if (this.m_oprType != -1)
            {
                if (this.m_context.MessageBoxEx("当前正在编辑状态下,你是否要取消编辑后退出", "提示!", "2") == DialogResult.No)
                {
                    return;
                }
                this.OnCancel();
            }
            base.Visible = false;
        }

        private void mbtnExit_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void InitQTable()
        {
            CopPlugin.InitQTable(m_context, "COPI09", q_table);
        }

        /// <summary>
        /// true switches to edit mode: the record commands are off, save and cancel on, and the
        /// header and lines can be edited. false does the reverse.
        /// </summary>
        private void EnableButton(bool bEnable)
        {
            this.btnAddMenu.Enabled = !bEnable;
            this.btnModify.Enabled = !bEnable;
            this.btnDelete.Enabled = !bEnable;
            this.btnPrint.Enabled = !bEnable;
            this.btnRefresh.Enabled = !bEnable;
            this.btnVerify.Enabled = !bEnable;
            this.btnVerifyCancel.Enabled = !bEnable;
            this.btnFreeze.Enabled = !bEnable;
            this.btnPayment.Enabled = !bEnable;
            this.dataGridViewEx1.Enabled = !bEnable;
            this.mbtnAddMenu.Enabled = !bEnable;
            this.mbtnModify.Enabled = !bEnable;
            this.mbtnDelete.Enabled = !bEnable;
            this.mbtnPrint.Enabled = !bEnable;
            this.mbtnPreview.Enabled = !bEnable;
            this.mbtnRefresh.Enabled = !bEnable;
            this.btnOK.Enabled = bEnable;
            this.btnCancel.Enabled = bEnable;
            this.mbtnOK.Enabled = bEnable;
            this.mbtnCancel.Enabled = bEnable;
            this.button1.Enabled = bEnable;
            // These columns are set read-only after the grid-level ReadOnly, so they stay locked
            // in edit mode.
            this.dataGridViewEx2.ReadOnly = !bEnable;
            this.Column25.ReadOnly = true;
            this.Column16.ReadOnly = true;
            this.Column13.ReadOnly = true;
            this.Column14.ReadOnly = true;
            this.Column18.ReadOnly = true;
            this.Column26.ReadOnly = true;
            this.Column27.ReadOnly = true;
            this.dataGridViewEx2.AllowUserToAddRows = bEnable;
            this.comboBoxEx1.Enabled = bEnable;
            this.comboBoxEx2.Enabled = bEnable;
            this.dateTimePicker1.Enabled = bEnable;
            this.textBox0.ReadOnly = !bEnable;
            this.textBox1.ReadOnly = !bEnable;
            this.textBox3.ReadOnly = !bEnable;
            // White while editable and light grey otherwise; the customer code box is yellow while
            // editing.
            Color color = bEnable ? Color.FromArgb(0xff, 0xff, 0xff) : Color.FromArgb(240, 240, 240);
            this.comboBoxEx1.BackColor = color;
            this.comboBoxEx2.BackColor = color;
            this.textBox0.BackColor = color;
            this.textBox3.BackColor = color;
            this.textBox1.BackColor = bEnable ? Color.FromArgb(0xff, 0xff, 0x80) : color;
            this.dataGridViewEx2.ContextMenuStrip = bEnable ? this.contextMenuStrip1 : null;
            // The sales order columns are shown only for SystemClass 12 or 23.
            this.Column26.Visible = (this.m_context.SystemClass == 12) || (this.m_context.SystemClass == 23);
            this.Column27.Visible = this.Column26.Visible;
        }

        private void ClearButtonText()
        {
            this.textBox0.Text = "";
            this.textBox1.Text = "";
            this.textBox2.Text = "";
            // The Tag carries the customer's membership discount, which the product lookups
            // receive, so it is reset together with the name.
            this.textBox2.Tag = null;
            this.textBox3.Text = "";
            this.textBox4.Text = "";
            this.textBox5.Text = "";
            this.textBox6.Text = "";
            this.textBox7.Text = "";
            this.textBox8.Text = "";
            this.textBox9.Text = "";
            this.comboBoxEx1.Text = "";
            this.comboBoxEx2.Text = "";
            this.m_strMA015 = "";
            this.picVerify.Visible = false;
            this.picPayOK.Visible = false;
            this.dataGridViewEx2.Rows.Clear();
        }

        private void ShowWorkingMode(string strMsg)
        {
            toolStripStatusLabel2.Text = strMsg;
        }

        private void ShowRecordNumber(int now, int count)
        {
            // e.g. the third of 25 notes shows " 3 / 25 ".
            toolStripStatusLabel4.Text = string.Format(" {0} / {1} ", now, count);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.HideToolTip();
            if (!this.q_table.enable_add)
            {
                this.m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }
            this.EnableButton(true);
            this.ClearButtonText();
            this.textBox0.Focus();
            this.ShowWorkingMode("新增");
            this.tabControlEx1.SelectTab(0);
            // With the list tab disabled, RowEnter also stops reloading the detail while adding.
            this.tabPage2.Enabled = false;
            this.tabControlEx1.Refresh();
            this.dateTimePicker1.SetDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            // Hidden while adding; save and cancel show it again.
            this.Column13.Visible = false;
            if (this.dataGridViewEx1.CurrentCell != null)
            {
                // Remembered so a cancel can return to the row that was current before adding.
                this.m_iLastSelectRow = this.dataGridViewEx1.CurrentCell.RowIndex;
            }
            this.m_oprType = 0;
            this.textBox8.Text = this.GetPersionName(this.m_context.ErpUserID);
            this.GetCodingNow();
        }

        private void GotoRow(int rowIndex)
        {
            // An empty list leaves the detail cleared, since no row can be selected below.
            if (this.dataGridViewEx1.Rows.Count == 0)
            {
                this.ClearButtonText();
            }
            if ((rowIndex >= 0) && (rowIndex < this.dataGridViewEx1.RowCount))
            {
                this.dataGridViewEx1.Rows[rowIndex].Selected = true;
                this.dataGridViewEx1.CurrentCell = this.dataGridViewEx1.Rows[rowIndex].Cells[0];
                this.SelectRow(rowIndex);
            }
        }

        private void OnCancel()
        {
            this.EnableButton(false);
            // After a modify the fields are kept and GotoRow reloads the same note; after an add
            // they are cleared first.
            if (this.m_oprType != 1)
            {
                this.ClearButtonText();
            }
            // When not editing (-1) the selection is left as it is.
            if ((this.m_oprType == 0) || (this.m_oprType == 1))
            {
                this.GotoRow(this.m_iLastSelectRow);
            }
            this.ShowWorkingMode("浏览");
            // Reopens the list tab so RowEnter selects notes again.
            this.tabPage2.Enabled = true;
            this.tabControlEx1.Refresh();
            this.m_oprType = -1;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.HideToolTip();
            // Shows the column that btnAdd_Click hid.
            this.Column13.Visible = true;
            this.m_bAddFromTempl = false;
            this.OnCancel();
        }

        private bool IsExistRecord(string strID)
        {
            string cmdText = "select count(TG001) from COPI09 where TG001=@p0";
            return (this.m_context.m_IDataBase.GetRecordCount(cmdText, 0, strID) > 0);
        }

        /// <summary>
        /// Returns "" when every line has a product, unit, quantity above zero and warehouse;
        /// otherwise the reason for the first bad line, whose cell becomes current.
        /// </summary>
        private string CheckBodyDataIsOK()
        {
            int rowCount = dataGridViewEx2.RowCount;
            // The new-row placeholder is not a line.
            if (dataGridViewEx2.AllowUserToAddRows) rowCount--;
            if (rowCount <= 0)
            {
                return "出库单没有商品明细,不能保存!";
            }
            // Changing the current cell ends the edit in progress, so the values read below
            // include the cell being typed.
            dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[rowCount - 1].Cells[0];
            for (int i = 0; i < rowCount; i++)
            {
                int ErrorCol = -1;
                string hintString = "";
                string strQty = CellText(dataGridViewEx2, 4, i);
                double dQty = 0;
                if (CellText(dataGridViewEx2, 1, i) == "")
                {
                    ErrorCol = 0;
                    hintString = dataGridViewEx2.Columns[ErrorCol].HeaderText + "不正确或者已经停用";
                }
                else if (CellText(dataGridViewEx2, 3, i) == "")
                {
                    ErrorCol = 3;
                    hintString = dataGridViewEx2.Columns[ErrorCol].HeaderText + "请选择正确,如果不存在可选单位,请先给商品添加单位.";
                }
                else if (!double.TryParse(strQty, NumberStyles.Number, CultureInfo.CurrentCulture, out dQty) || dQty <= 0)
                {
                    ErrorCol = 4;
                    hintString = dataGridViewEx2.Columns[ErrorCol].HeaderText + "必须大于零";
                }
                else if (CellText(dataGridViewEx2, 8, i) == "")
                {
                    ErrorCol = 8;
                    hintString = dataGridViewEx2.Columns[ErrorCol].HeaderText + "必须选择";
                }
                if (ErrorCol != -1)
                {
                    // The bad cell becomes current so the user lands on it.
                    this.dataGridViewEx2.SetCurrentCell(i, ErrorCol);
                    return string.Format("第 {0} 行的出库信息不完整\r\n\r\n原因: <{1}> .", i + 1, hintString);
                }
            }
            return "";
        }

        /// <summary>
        /// Replaces the lines of note strID inside TransID; 1 on success, 0 on a failed statement.
        /// </summary>
        private int UpdateBodyData(string strID, int TransID)
        {
            // Only -1 counts as failure, so a note with no stored lines yet (0 deleted) goes on.
            if (m_context.m_IDataBase.ExecuteNonquery("delete from COPI10 where TH001=@p0", TransID, strID) == -1) return 0;
            int rowCount = dataGridViewEx2.RowCount;
            if (dataGridViewEx2.AllowUserToAddRows) rowCount--;
            // Every line gets the note's date in TH023.
            string strDate = dateTimePicker1.GetShortDateString();
            for (int i = 0; i < rowCount; i++)
            {
                string strGift = dataGridViewEx2[0, i].Tag == null ? "" : dataGridViewEx2[0, i].Tag.ToString();
                // TH013 takes column 12 only when column 11 (the sales order reference) is filled;
                // otherwise 0.
                double dCopRow = CellText(dataGridViewEx2, 11, i) == "" ? 0 : SqlNumber(CellText(dataGridViewEx2, 12, i));
                string strSql = "insert into COPI10(TH001,TH002,TH003,TH004,TH005,TH006,TH007,TH008,TH010,TH011,TH012,TH013,TH018,TH023,TH025) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,'N',@p12,@p13)";
                // TH002 is the 1-based grid position, TH018 starts at 'N', and TH025 gets the gift
                // mark from the Tag of the line's first cell.
                if (m_context.m_IDataBase.ExecuteNonquery(strSql, TransID,
                    strID, i + 1, CellText(dataGridViewEx2, 0, i), CellText(dataGridViewEx2, 3, i), SqlNumber(CellText(dataGridViewEx2, 4, i)),
                    SqlNumber(CellText(dataGridViewEx2, 5, i)), SqlNumber(CellText(dataGridViewEx2, 6, i)), SqlNumber(CellText(dataGridViewEx2, 7, i)), CellText(dataGridViewEx2, 8, i),
                    CellText(dataGridViewEx2, 10, i), CellText(dataGridViewEx2, 11, i), dCopRow, strDate, strGift) == -1) return 0;
            }
            return 1;
        }

        /// <summary>
        /// Returns 0 when a check stops it (its message already shown), -1 when the database fails
        /// (the caller shows GetLastError), and the header insert's count on success.
        /// </summary>
        private int OnAdd()
        {
            if (textBox0.Text == "")
            {
                m_context.MessageBoxEx("出库单编号不能为空", "", "0");
                textBox0.Focus();
                return 0;
            }
            if (textBox2.Text == "")
            {
                m_context.MessageBoxEx("请选择一个正确的客户.", "", "0");
                textBox1.Focus();
                return 0;
            }
            if (IsExistRecord(textBox0.Text))
            {
                m_context.MessageBoxEx("该出库单编号已经存在,请使用其他编号!", "", "0");
                textBox0.Focus();
                textBox0.ReadOnly = false;
                return 0;
            }
            string strTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // New notes start with TG008 and TG012 at 'N'; TG016 takes the total from textBox7 and
            // TG017 starts at 0.
            string strSql = "insert into COPI09(TG001,TG002,TG003,TG004,TG005,TG006,TG007,TG008,TG009,TG012,TG016,TG017) Values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,'N',@p7,'N',@p8,0)";
            int id = m_context.m_IDataBase.TransBegin();
            int iRet = m_context.m_IDataBase.ExecuteNonquery(strSql, id,
                textBox0.Text, textBox1.Text, strTime, dateTimePicker1.GetShortDateString(), comboBoxEx1.Text,
                comboBoxEx2.Text, textBox3.Text, m_context.ErpUserID, SqlNumber(textBox7.Text));
            if (iRet > 0 && UpdateBodyData(textBox0.Text, id) > 0)
            {
                m_context.m_IDataBase.TransCommit(id);
                // The list gets a new row instead of a reload; columns 8 and 12 are 'N', column 11
                // the creator's name, and columns 9 and 10 stay empty.
                int rowIndex = this.dataGridViewEx1.Rows.Add();
                ShowListRow(rowIndex, strTime);
                this.dataGridViewEx1[8, rowIndex].Value = "N";
                this.dataGridViewEx1[11, rowIndex].Value = textBox8.Text;
                this.dataGridViewEx1[12, rowIndex].Value = "N";
                m_iLastSelectRow = rowIndex;
                // Called only after the commit, so a failed save does not use up the number.
                UseCodingNow();
                return iRet;
            }
            m_context.m_IDataBase.TransRollback(id);
            return -1;
        }

        private int OnModify()
        {
            if (textBox2.Text == "")
            {
                m_context.MessageBoxEx("请选择一个正确的客户.", "", "0");
                textBox1.Focus();
                return 0;
            }
            string strSql = "update COPI09 set TG002=@p0,TG004=@p1,TG005=@p2,TG006=@p3,TG007=@p4,TG016=@p5 where TG001=@p6";
            int id = m_context.m_IDataBase.TransBegin();
            int iRet = m_context.m_IDataBase.ExecuteNonquery(strSql, id,
                textBox1.Text, dateTimePicker1.GetShortDateString(), comboBoxEx1.Text, comboBoxEx2.Text,
                textBox3.Text, SqlNumber(textBox7.Text), textBox0.Text);
            if (iRet > 0 && UpdateBodyData(textBox0.Text, id) > 0)
            {
                m_context.m_IDataBase.TransCommit(id);
                // The list is disabled while editing, so its current row is still the note being
                // modified.
                int rowIndex = this.dataGridViewEx1.CurrentCell.RowIndex;
                // Column 5 keeps the note's original creation time.
                ShowListRow(rowIndex, CellText(dataGridViewEx1, 5, rowIndex));
                m_iLastSelectRow = rowIndex;
                return iRet;
            }
            m_context.m_IDataBase.TransRollback(id);
            return -1;
        }

        /// <summary>
        /// Writes the header fields into list row rowIndex, in the column order of LoadData.
        /// </summary>
        private void ShowListRow(int rowIndex, string strTime)
        {
            this.dataGridViewEx1[0, rowIndex].Value = textBox0.Text;
            this.dataGridViewEx1[1, rowIndex].Value = textBox1.Text;
            this.dataGridViewEx1[2, rowIndex].Value = textBox2.Text;
            this.dataGridViewEx1[3, rowIndex].Value = comboBoxEx1.Text;
            this.dataGridViewEx1[4, rowIndex].Value = comboBoxEx2.Text;
            this.dataGridViewEx1[5, rowIndex].Value = strTime;
            this.dataGridViewEx1[6, rowIndex].Value = dateTimePicker1.GetShortDateString();
            this.dataGridViewEx1[7, rowIndex].Value = textBox3.Text;
        }

        /// <summary>
        /// Saves the note being added or modified; with 单据保存后立刻自动审核 on, the saved note is
        /// verified at once.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int iRet = 0;
            string msg = CheckBodyDataIsOK();
            if (msg != "")
            {
                m_context.MessageBoxEx(msg, "", "0");
                return;
            }
            // Permissions are checked again after the line check, for the mode being saved.
            if ((m_oprType == 0 && !q_table.enable_add) || (m_oprType == 1 && !q_table.enable_modify))
            {
                m_context.MessageBoxEx("您没有保存的权限!", "", "0");
                return;
            }
            m_bLoading = true;
            // RowEnter stays idle while OnAdd and OnModify add or rewrite list rows.
            iRet = m_oprType == 0 ? OnAdd() : OnModify();
            m_bLoading = false;
            if (iRet > 0)
            {
                EnableButton(false);
                tabPage2.Enabled = true;
                tabControlEx1.Refresh();
                m_oprType = -1;
                Column13.Visible = true;
                m_bAddFromTempl = false;
                ShowWorkingMode("浏览");
                // Reselects the saved row, which reloads its detail from the database.
                GotoRow(m_iLastSelectRow);
                if (m_bVerifyWhenSave && q_table.enable_verify)
                {
                    // Verifying right after the save replaces the success balloon.
                    btnVerify_Click(sender, e);
                }
                else
                {
                    SetToolTip(toolStrip1, "已成功保存!", "保存成功!", UILibrary.BalloonToolTip.BalloonAlignment.BottomRight);
                    ShowToolTip(5000, true);
                }
            }
            else if (iRet == -1)
            {
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        private void ShowDataSet(string sql)
        {
            m_bLoading = true;
            this.dataGridViewEx1.Rows.Clear();
            // Auto-sizing stays off during the bulk add and is turned back on afterwards.
            dataGridViewEx1.EnabledAutoSizeMode(false);
            DataSet data = this.m_context.m_IDataBase.GetDataSet(sql, 0, m_strQueryID);
            int count = 0;
            if (data != null)
            {
                count = data.Tables[0].Rows.Count;
                for (int i = 0; i < count; i++)
                {
                    int rowIndex = this.dataGridViewEx1.Rows.Add();
                    // The 13 list columns follow the select list in LoadData in order.
                    for (int j = 0; j < 13; j++)
                    {
                        this.dataGridViewEx1[j, rowIndex].Value = data.Tables[0].Rows[i][j].ToString();
                    }
                }
                data.Dispose();
            }
            dataGridViewEx1.EnabledAutoSizeMode(true);
            m_bLoading = false;
            // An empty result shows " 0 / 0 ".
            ShowRecordNumber(count > 0 ? 1 : 0, count);
            GotoRow(0);
            ShowWorkingMode("浏览");
        }

        /// <summary>
        /// Loads the list, newest first (at most 1000 notes), or only note strID when it is given.
        /// Without view permission the window stays empty.
        /// </summary>
        public void LoadData(string strID)
        {
            InitQTable();
            EnableButton(false);
            m_oprType = -1;
            tabPage2.Enabled = true;
            ClearButtonText();
            if (!q_table.enable_view)
            {
                dataGridViewEx1.Rows.Clear();
                return;
            }
            // An empty strID selects the whole list; any other value selects that note only.
            string strWhere = strID == "" ? "" : " where TG001=@p0";
            m_strQueryID = strID;
            m_strQueryNow = string.Format("select TOP 1000 TG001,TG002,MA002,TG005,TG006,TG003,TG004,TG007,TG008,ADMI03.MD002,TG011,QADMI03.MD002,TG012 FROM ((COPI09 LEFT JOIN ADMI03 ON COPI09.TG010 = ADMI03.MD001) LEFT JOIN ADMI03 AS QADMI03 ON COPI09.TG009 = QADMI03.MD001) LEFT JOIN COPI01 ON COPI09.TG002 = COPI01.MA001{0} order by TG004 DESC,TG001 DESC", strWhere);
            ShowDataSet(m_strQueryNow);
        }

        /// <summary>
        /// Shows note strCopID read-only (COPI09_QUERY): only printing is left on.
        /// </summary>
        public void QueryCop(string strCopID)
        {
            // LoadData enables the record commands through EnableButton(false); they are turned
            // off again below.
            LoadData(strCopID);
            this.btnAddMenu.Enabled = false;
            this.mbtnAddMenu.Enabled = false;
            this.btnModify.Enabled = false;
            this.mbtnModify.Enabled = false;
            this.btnDelete.Enabled = false;
            this.mbtnDelete.Enabled = false;
            this.btnRefresh.Enabled = false;
            this.mbtnRefresh.Enabled = false;
            this.btnVerify.Enabled = false;
            this.btnVerifyCancel.Enabled = false;
            this.btnFreeze.Enabled = false;
            this.btnPayment.Enabled = false;
            // With the list tab disabled, RowEnter leaves the queried note in place.
            this.tabPage2.Enabled = false;
            this.btnPrint.Enabled = true;
            this.mbtnPrint.Enabled = true;
            this.mbtnPreview.Enabled = true;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            HideToolTip();
            ClearButtonText();
            // Runs the last query again with the same number, so a query window refreshes only its
            // own note.
            ShowDataSet(m_strQueryNow);
        }

        /// <summary>
        /// "Y" verified: only cancel-verify, void, payment (until paid) and print stay on. "V"
        /// void: nothing does. Otherwise modify, delete, verify and void are on.
        /// </summary>
        private void ShowVerifyInfo(string strIsVerify, string strIsPay)
        {
            bool bVerify = strIsVerify == "Y";
            bool bOpen = strIsVerify != "Y" && strIsVerify != "V";
            picVerify.Visible = !bOpen;
            picVerify.BackgroundImage = bVerify ? Resource1.Verify : Resource1.Freeze;
            // The Tag keeps the pay flag, whether or not the paid stamp is visible.
            picPayOK.Tag = strIsPay;
            picPayOK.Visible = strIsPay == "Y";
            btnModify.Enabled = bOpen;
            mbtnModify.Enabled = bOpen;
            btnDelete.Enabled = bOpen;
            mbtnDelete.Enabled = bOpen;
            btnVerify.Enabled = bOpen;
            btnVerifyCancel.Enabled = bVerify;
            btnFreeze.Enabled = strIsVerify != "V";
            btnPrint.Enabled = strIsVerify != "V";
            btnPayment.Enabled = bVerify && strIsPay != "Y";
        }

        private void SelectRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= dataGridViewEx1.RowCount)
            {
                return;
            }
            textBox0.Text = CellText(dataGridViewEx1, 0, rowIndex);
            textBox1.Text = CellText(dataGridViewEx1, 1, rowIndex);
            textBox2.Text = CellText(dataGridViewEx1, 2, rowIndex);
            comboBoxEx1.Text = CellText(dataGridViewEx1, 3, rowIndex);
            comboBoxEx2.Text = CellText(dataGridViewEx1, 4, rowIndex);
            // List column 5 (creation time) is not shown in the fields; column 6 is the note date.
            dateTimePicker1.SetDateTime(CellText(dataGridViewEx1, 6, rowIndex));
            textBox3.Text = CellText(dataGridViewEx1, 7, rowIndex);
            ShowVerifyInfo(CellText(dataGridViewEx1, 8, rowIndex), CellText(dataGridViewEx1, 12, rowIndex));
            textBox4.Text = CellText(dataGridViewEx1, 9, rowIndex);
            textBox5.Text = CellText(dataGridViewEx1, 10, rowIndex);
            textBox8.Text = CellText(dataGridViewEx1, 11, rowIndex);
            // Loads the lines and the totals for the shown note.
            LoadCOPI10(textBox0.Text);
            ShowRecordNumber(rowIndex + 1, dataGridViewEx1.RowCount);
        }

        /// <summary>
        /// Fills the line grid with the COPI10 lines of note strID.
        /// </summary>
        private void LoadCOPI10(string strID)
        {
            // Result columns used by position below: 0-8 the line fields, 9 MB013, 10-12
            // TH011-TH013, 13-16 MB005-MB008 for the units, 17 the gift mark TH025.
            string strSQL = "select TH003,MB002,MB003,TH004,TH005,TH006,TH007,TH008,TH010,MB013,TH011,TH012,TH013,MB005,MB006,MB007,MB008,TH025 FROM COPI10 LEFT JOIN INVI15 ON COPI10.TH003 = INVI15.MB001 where TH001=@p0 order by TH002 asc";
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSQL, 0, strID);
            dataGridViewEx2.Rows.Clear();
            if (ds == null) return;
            dataGridViewEx2.EnabledAutoSizeMode(false);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr = ds.Tables[0].Rows[i];
                int nRow = dataGridViewEx2.Rows.Add();
                DataGridViewRow row = dataGridViewEx2.Rows[nRow];
                row.Cells[0].Value = dr[0].ToString();
                // The gift mark is kept in the first cell's Tag; SetGiftMode and UpdateBodyData
                // read it back from there.
                row.Cells[0].Tag = dr[17].ToString();
                row.Cells[1].Value = dr[1].ToString();
                row.Cells[2].Value = dr[2].ToString();
                SetUnits(row, dr[13].ToString(), dr[14].ToString(), dr[15].ToString(), dr[16].ToString(), dr[3].ToString());
                for (int j = 4; j <= 7; j++)
                {
                    row.Cells[j].Value = dr[j].ToString();
                }
                LoadCK(nRow, 8);
                SelectComboItem(row, 8, dr[8].ToString());
                // The Tag keeps MB013 as read, while the value may be converted below.
                row.Cells[9].Tag = dr[9].ToString();
                row.Cells[9].Value = dr[9].ToString();
                // When the line's unit equals MB007 and MB006 is "1", the value shown is MB013
                // divided by MB008 with two decimals; e.g. MB013 12.00 and MB008 6 show 2.00.
                if (dr[15].ToString() == dr[3].ToString() && dr[14].ToString() == "1")
                {
                    row.Cells[9].Value = string.Format("{0:f2}", double.Parse(dr[9].ToString(), NumberStyles.Number) / int.Parse(dr[16].ToString(), NumberStyles.Number));
                }
                row.Cells[10].Value = dr[10].ToString();
                row.Cells[11].Value = dr[11].ToString();
                // Column 12 is shown only when column 11 holds a sales order reference.
                row.Cells[12].Value = dr[11].ToString() == "" ? "" : dr[12].ToString();
            }
            ds.Dispose();
            dataGridViewEx2.EnabledAutoSizeMode(true);
            // Runs after all rows exist, so every gift line is marked.
            SetGiftMode();
            ShowTotalInfo();
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // While editing or querying (list page off) the shown note stays.
            if (m_bLoading || !tabPage2.Enabled) return;
            SelectRow(e.RowIndex);
        }

        private void dataGridViewEx1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column header (row -1) are ignored; a row double-click opens its
            // detail tab.
            if (e.RowIndex < 0) return;
            SelectRow(e.RowIndex);
            tabControlEx1.SelectTab(0);
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!q_table.enable_modify)
            {
                m_context.MessageBoxEx("您没有修改的权限!", "", "0");
                return;
            }
            if (textBox0.Text == "" || dataGridViewEx1.CurrentCell == null)
            {
                m_context.MessageBoxEx("请先选择要修改的出库单", "", "0");
                // Switches to the list so the user can pick a note.
                tabControlEx1.SelectTab(1);
                return;
            }
            m_iLastSelectRow = dataGridViewEx1.CurrentCell.RowIndex;
            EnableButton(true);
            ShowWorkingMode("修改");
            tabPage2.Enabled = false;
            tabControlEx1.SelectTab(0);
            textBox0.ReadOnly = true;
            textBox1.Focus();
            // Locks product and unit on lines that came from a sales order.
            CheckIsFromCop();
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
            if (textBox0.Text == "" || dataGridViewEx1.CurrentCell == null)
            {
                m_context.MessageBoxEx("请先选择要删除的出库单!", "", "0");
                tabControlEx1.SelectTab(1);
                return;
            }
            int rowIndex = dataGridViewEx1.CurrentCell.RowIndex;
            if (m_context.MessageBoxEx("你确定要删除出库单:" + textBox0.Text, "提示!", "2") != DialogResult.Yes)
            {
                return;
            }
            int id = m_context.m_IDataBase.TransBegin();
            // TG008='N' limits deletion to unverified notes; for any other status the header
            // delete hits 0 rows and everything is rolled back.
            if (m_context.m_IDataBase.ExecuteNonquery("delete from COPI09 where TG001=@p0 AND TG008='N'", id, textBox0.Text) > 0
                && m_context.m_IDataBase.ExecuteNonquery("delete from COPI10 where TH001=@p0", id, textBox0.Text) != -1)
            {
                m_context.m_IDataBase.TransCommit(id);
                ClearButtonText();
                this.dataGridViewEx1.Rows.RemoveAt(rowIndex);
                // Selects the row now at the same place, or the new last one; e.g. deleting index
                // 4 of 5 rows selects index 3, and deleting the only row gives -1, leaving the
                // detail cleared.
                GotoRow(Math.Min(rowIndex, dataGridViewEx1.RowCount - 1));
            }
            else
            {
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("删除失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        private void LoadCK(int rowIndex, int colIndex)
        {
            CopBill.LoadCK(m_context, dataGridViewEx2, rowIndex, colIndex);
        }

        private void ShowTotalInfo()
        {
            CopBill.ShowTotalInfo(dataGridViewEx2, textBox9, textBox6, textBox7);
        }

        /// <summary>
        /// The promotion price (COPI03) of the item in the current line's unit.
        /// </summary>
        private bool GetProductIsCX(string strID, ref double dPrice)
        {
            // With no current cell the unit passed on is empty.
            string strUnit = dataGridViewEx2.CurrentCell == null ? "" : CellText(dataGridViewEx2, 3, dataGridViewEx2.CurrentCell.RowIndex);
            return m_context.m_pGlobalFuntions.GetProductIsCX(strID, strUnit, ref dPrice);
        }

        private void SetGiftMode()
        {
            int num = this.dataGridViewEx2.Rows.Count;
            for (int i = 0; i < num; i++)
            {
                // A row without a Tag, such as the new-row placeholder, counts as not a gift.
                string str = (this.dataGridViewEx2[0, i].Tag == null) ? "" : this.dataGridViewEx2[0, i].Tag.ToString();
                if (str == "GIFT")
                {
                    this.dataGridViewEx2.SetIsGiftRow(i, 6, true, Color.FromArgb(234, 234, 234));
                }
            }
        }

        /// <summary>
        /// Lines taken from a sales order keep the order's product and unit: those cells are locked.
        /// </summary>
        private void CheckIsFromCop()
        {
            int nRowCount = dataGridViewEx2.Rows.Count;
            // The new-row placeholder is skipped.
            if (dataGridViewEx2.AllowUserToAddRows) nRowCount--;
            for (int i = 0; i < nRowCount; i++)
            {
                bool bFromCop = CellText(dataGridViewEx2, 11, i) != "";
                dataGridViewEx2[0, i].ReadOnly = bFromCop;
                dataGridViewEx2[3, i].ReadOnly = bFromCop;
            }
        }

        private string GetPersionName(string Id)
        {
            return CopBill.GetPersionName(m_context, Id);
        }

        /// <summary>
        /// Sales amount per point from SystemInfo 'INTEGRAL'; 0 (no points) without a row.
        /// </summary>
        private int GetIntegral()
        {
            int num = 0;
            try
            {
                DataSet dataSet = this.m_context.m_IDataBase.GetDataSet("select N_0001,N_0002 from SystemInfo where S_CLASS='INTEGRAL'");
                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    string s = dataSet.Tables[0].Rows[0][0].ToString();
                    // An empty N_0001 counts as 0; text that does not parse throws, its text is
                    // shown, and 0 is returned.
                    num = int.Parse(s == "" ? "0" : s, NumberStyles.Number);
                }
            }
            catch (Exception exception)
            {
                this.m_context.MessageBoxEx(exception.ToString(), "", "0");
            }
            return num;
        }

        /// <summary>
        /// Shows the customer; its membership discount goes to textBox2.Tag and its points flag
        /// MA015 to m_strMA015.
        /// </summary>
        private bool GetCustomInfo(string strID)
        {
            DataRow dr = CopBill.GetCustomInfo(m_context, strID, textBox1, textBox2);
            // The name goes to textBox2 through CopBill.GetCustomInfo; dr[2] is kept as MA015, and
            // no row clears it.
            m_strMA015 = dr == null ? "" : dr[2].ToString();
            return dr != null;
        }

        private void SelectCustom()
        {
            string strCus = CopBill.SelectCustom(m_context, this.textBox1.Text);
            if (strCus != "")
            {
                // The chosen code goes to GetCustomInfo.
                this.GetCustomInfo(strCus);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.SelectCustom();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            this.GetCustomInfo(this.textBox1.Text);
        }

        private void dataGridViewEx2_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the grid stops Enter from moving between its cells.
            this.m_dataGridViewFocused = false;
        }

        private void dataGridViewEx2_MouseEnter(object sender, EventArgs e)
        {
            this.m_dataGridViewFocused = true;
        }

        /// <summary>
        /// Enter steps through the header fields, then grid columns 0, 3, 4, 6 and 8, then column 0
        /// of the next row.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Outside edit mode, or for any key but Enter, the normal key handling runs.
            if (keyData != Keys.Return || this.m_oprType == -1)
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            if (this.textBox0.Focused)
            {
                this.textBox1.Focus();
            }
            else if (this.textBox1.Focused)
            {
                // With no customer name shown yet, Enter opens the customer picker instead of
                // moving on.
                if (this.textBox2.Text == "")
                    this.SelectCustom();
                else
                    this.comboBoxEx1.Focus();
            }
            else if (this.comboBoxEx1.Focused)
            {
                this.comboBoxEx2.Focus();
            }
            else if (this.comboBoxEx2.Focused)
            {
                this.dateTimePicker1.Focus();
            }
            else if (this.dateTimePicker1.Focused)
            {
                this.textBox3.Focus();
            }
            else if (this.textBox3.Focused)
            {
                this.m_dataGridViewFocused = true;
                this.dataGridViewEx2.Focus();
            }
            else if (this.m_dataGridViewFocused && this.dataGridViewEx2.CurrentCell != null)
            {
                int rowIndex = this.dataGridViewEx2.CurrentCell.RowIndex;
                int columnIndex = this.dataGridViewEx2.CurrentCell.ColumnIndex;
                // Enter on a line with no product name opens the product picker with the typed
                // code.
                if (columnIndex == 0 && CellText(dataGridViewEx2, 1, rowIndex) == "")
                    this.DataGridViewEditButton_Click(rowIndex, CellText(dataGridViewEx2, 0, rowIndex), null);
                else if (columnIndex == 0)
                    this.dataGridViewEx2.CurrentCell = this.dataGridViewEx2[3, rowIndex];
                else if (columnIndex == 3)
                    this.dataGridViewEx2.CurrentCell = this.dataGridViewEx2[4, rowIndex];
                else if (columnIndex == 4)
                    this.dataGridViewEx2.CurrentCell = this.dataGridViewEx2[6, rowIndex];
                else if (columnIndex == 6)
                    this.dataGridViewEx2.CurrentCell = this.dataGridViewEx2[8, rowIndex];
                else if (columnIndex == 8 && rowIndex < this.dataGridViewEx2.RowCount - 1)
                    this.dataGridViewEx2.CurrentCell = this.dataGridViewEx2[0, rowIndex + 1];
            }
            // In edit mode Enter is always consumed, even when no move applies.
            return true;
        }

        private void dataGridViewEx2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Nothing is wired when there is no current cell or it is on the header row.
            if (dataGridViewEx2.CurrentCell == null || dataGridViewEx2.CurrentCell.RowIndex == -1)
                return;
            int col = dataGridViewEx2.CurrentCell.ColumnIndex;
            if (col == 0 && e.Control is DataGridViewEditButtonEditingControl)
            {
                DataGridViewEditButtonEditingControl ctrl = (DataGridViewEditButtonEditingControl)e.Control;
                // Removing before adding keeps a reused editing control from being subscribed
                // twice.
                ctrl.ButtonClick -= new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
                ctrl.ButtonClick += new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
                ctrl.TextChanged -= new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
                ctrl.TextChanged += new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
            }
            else if ((col == 4 || col == 6) && e.Control is DataGridViewNumTextBoxEditingControl)
            {
                DataGridViewNumTextBoxEditingControl ctrl = (DataGridViewNumTextBoxEditingControl)e.Control;
                ctrl.TextChanged -= new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit_TextChanged);
                ctrl.TextChanged += new DataGridViewNumTextBoxEditingControl.TextChangedEvent(DataGridViewNumEdit_TextChanged);
            }
        }

        public void DataGridViewEditButton_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            // GetProductInfo also refreshes the totals.
            GetProductInfo(rowIndex, strTextValue);
        }

        /// <summary>
        /// Quantity (column 4) or price (column 6) changed: amount = price × quantity.
        /// </summary>
        public void DataGridViewNumEdit_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            // e.g. typing 3 in column 4 while column 6 holds 2.50 passes ("3", "2.50") to
            // CalcMoney.
            bool bQty = dataGridViewEx2.CurrentCell.ColumnIndex == 4;
            CalcMoney(dataGridViewEx2, rowIndex, bQty ? strTextValue : CellText(dataGridViewEx2, 4, rowIndex), bQty ? CellText(dataGridViewEx2, 6, rowIndex) : strTextValue);
            ShowTotalInfo();
        }

        public void DataGridViewEditButton_Click(int rowIndex, string strTextValue, EventArgs e)
        {
            // The customer's discount in textBox2.Tag goes to the product picker.
            SelectProducts(m_context, dataGridViewEx2, rowIndex, strTextValue, textBox2.Tag);
            ShowTotalInfo();
        }

        private bool GetProductInfo(int rowIndex, string strID)
        {
            // The totals are refreshed whatever the lookup returns.
            bool bRet = CopBill.GetProductInfo(m_context, dataGridViewEx2, rowIndex, strID, textBox2.Tag);
            ShowTotalInfo();
            return bRet;
        }
    }
}
