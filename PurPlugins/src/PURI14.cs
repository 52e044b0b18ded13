using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using UILibrary;
using UILibrary.DataGridViewEx;
using ERP.Plugins;

namespace PurPlugins
{
    /// <summary>
    /// Supplier quotation screen. It keeps the header table PURI14 and the line table PURI15 in
    /// step, and it gates each action on the q_table permission flags that InitQTable loads.
    /// </summary>
    public class PURI14 : UILibrary.SkinForm.VistaSkinForm
    {
        /// <summary>
        /// Host context set by the constructor. Every database call, message box, plugin call and
        /// the current user ID go through it, so it must be set before LoadData or any button
        /// handler runs.
        /// </summary>
        public IPluginContext m_context = null;

        /// <summary>
        /// Edit state is 0 for adding, 1 for modifying and -1 for browsing. Closing the form,
        /// switching tabs and cancelling all branch on this value.
        /// </summary>
        private int m_oprType = -1;                 //0:新增;1:修改;-1:浏览
        /// <summary>
        /// While this is true, RowEnter and CellClick do nothing, so filling or saving the grid
        /// does not reload the detail panel for every row.
        /// </summary>
        private bool m_bLoading = false;            //正在加载数据
        /// <summary>
        /// Row to go back to when an add or modify is cancelled. After a successful save it is the
        /// saved row.
        /// </summary>
        private int m_iLastSelectRow = -1;          //记录上次选择的数据的行．
        /// <summary>
        /// SQL of the list currently shown. LoadData sets the default query, the query dialog
        /// replaces it, and Refresh runs it again so the list keeps the user's last filter.
        /// </summary>
        private string m_strQueryNow = "";          //当前查询的SQL
        /// <summary>
        /// Parameter values passed with m_strQueryNow to GetDataSet. It starts as an empty array
        /// and is replaced together with the SQL by the query dialog.
        /// </summary>
        private object[] m_QueryValues = new object[0];  //当前查询的参数值
        /// <summary>
        /// Permission flags read by the action handlers before they do anything. InitQTable writes
        /// all fourteen flags each time it runs, so a reload never keeps values from a previous
        /// user or session.
        /// </summary>
        private ERP.Plugins.Q_table q_table = new ERP.Plugins.Q_table();
        /// <summary>
        /// Set to false by ShowHelpInfo after the first balloon, so later calls return at once.
        /// </summary>
        private bool m_bFirestRun = true;           //首次运行提示
        /// <summary>
        /// Query dialog created on the first query and then reused, so the same instance is shown
        /// on every later query.
        /// </summary>
        private frmQueryPur14 dlg = null;
        /// <summary>
        /// Tells ProcessCmdKey that Enter should move through the line grid. Mouse enter and leave
        /// on the grid and Enter from the supplier box set it.
        /// </summary>
        private bool m_dataGridViewFocused = false;
        /// <summary>
        /// Number handed out by the numbering rule for the current add. It is empty when no rule
        /// applies, and the user then types the number by hand.
        /// </summary>
        private string m_strCodingNow = "";
        /// <summary>
        /// Index returned together with m_strCodingNow. It is passed back on USECODING so the
        /// number counts as used.
        /// </summary>
        private string m_strCodingIndex = "0";
        /// <summary>
        /// Designer container that owns the ToolTip; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Plugin key written into ADMI02.MF002 in both permission queries of InitQTable.
        /// </summary>
        private string GetPluginName
        {
            get { return "PURI14"; }
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a '...' SQL literal. For example O'Neil
        /// becomes O''Neil. Null gives an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            // ToString is applied to any non-null value, so numbers and other objects can be
            // quoted as text too.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Fills q_table. A user holding QADMIN gets every flag. Everyone else starts with every
        /// flag false. The MF003=0 row for this plugin must exist and not be "0". Only then are the
        /// MF003=1 rows read, one per permission code.
        /// </summary>
        public void InitQTable()
        {
            // A QADMIN holder skips the ADMI02 lookups entirely; the empty first argument is
            // passed as it stands.
            if (m_context.evGetUserQuanXian("", "QADMIN") == true)
            {
                // The admin branch also sets enable_view_price, which no permission code in the
                // loop below sets, so for other users that flag stays false.
                q_table.enable_add = true;
                q_table.enable_modify = true;
                q_table.enable_delete = true;
                q_table.enable_print = true;
                q_table.enable_verify = true;
                q_table.enable_verifyCancel = true;
                q_table.enable_freeze = true;
                q_table.enable_view_price = true;
                q_table.enable_view = true;
                q_table.enable_payment = true;
                q_table.enable_gift = true;
                q_table.enable_lowercost = true;
                q_table.enable_lowerprices = true;
                q_table.enable_viewprices = true;
            }
            else
            {
                // Every flag is reset to false first, so a user with no access row, or access "0",
                // ends with nothing allowed, not with leftovers from an earlier load.
                bool bDef = false;
                // The plugin key is a constant, so it is put into the SQL without SqlText; the
                // user ID is quoted.
                string strPlugsID = GetPluginName;
                // The MF003=0 row is the plugin-level switch for this user; its MF005 decides
                // whether the per-code rows are read at all.
                string strSQl = string.Format("select MF005 from ADMI02 where MF001='{0}' AND MF002='{1}' AND MF003=0", SqlText(m_context.ErpUserID), strPlugsID);
                q_table.enable_add = bDef;
                q_table.enable_modify = bDef;
                q_table.enable_delete = bDef;
                q_table.enable_print = bDef;
                q_table.enable_verify = bDef;
                q_table.enable_verifyCancel = bDef;
                q_table.enable_freeze = bDef;
                q_table.enable_view_price = bDef;
                q_table.enable_view = bDef;
                q_table.enable_payment = bDef;
                q_table.enable_gift = bDef;
                q_table.enable_lowercost = bDef;
                q_table.enable_lowerprices = bDef;
                q_table.enable_viewprices = bDef;

                // GetDataSet can return null, which the next test handles as locked.
                DataSet dataSet = m_context.m_IDataBase.GetDataSet(strSQl);
                // A missing dataset, no row, or MF005 "0" means the plugin is locked for this
                // user. Every flag stays false.
                if (dataSet == null || dataSet.Tables[0].Rows.Count == 0 || dataSet.Tables[0].Rows[0][0].ToString() == "0")
                {
                    //敬告:没有权限，如有需要请与管理员联系
                }
                else
                {
                    // The first dataset is released before the variable is reused for the per-code
                    // query.
                    if (dataSet != null)
                    {
                        dataSet.Dispose();
                        dataSet = null;
                    }

                    //加载权限设定.
                    string bqx = "";
                    string code = "";
                    string def = "";
                    // The left join returns every permission code in ADMI00, even where the user
                    // has no ADMI02 row. For such a code MF005 comes back empty and MJ004 holds
                    // the default.
                    strSQl = string.Format("SELECT MF005,MJ002,MJ004  FROM ADMI00 LEFT JOIN ADMI02 ON (ADMI02.MF004=ADMI00.MJ002 AND MF003=1 AND MF001='{0}'AND MF002='{1}')", SqlText(m_context.ErpUserID), strPlugsID);
                    // A null result here leaves every flag at the false set above.
                    dataSet = m_context.m_IDataBase.GetDataSet(strSQl);
                    if (dataSet != null)
                    {
                        // Each row is one permission code. If a code comes back twice, the later
                        // row wins, because each match simply overwrites the flag.
                        for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                        {
                            // Columns follow the SELECT order: user setting MF005, code MJ002,
                            // default MJ004.
                            bqx = dataSet.Tables[0].Rows[i][0].ToString();
                            code = dataSet.Tables[0].Rows[i][1].ToString();
                            def = dataSet.Tables[0].Rows[i][2].ToString();
                            // Codes are matched in upper case. A code not listed below is ignored
                            // and its flag stays false.
                            code = code.ToUpper();
                            // enable_view gates LoadData, ShowDataSet and the query button, so
                            // without it the list stays empty.
                            if (code == "VIEW")
                            {
                                // An empty user setting falls back to the code default (def). Only
                                // the text "1" grants the permission.
                                if (bqx == "" || bqx == null)
                                {
                                    // Worked case: bqx "" and def "1" gives true; bqx "" and def
                                    // "0" gives false.
                                    q_table.enable_view = (def == "1");
                                }
                                else
                                {
                                    // Worked case: bqx "0" with def "1" gives false, so a user
                                    // setting overrides the default. Any text other than "1", such
                                    // as "Y", also gives false.
                                    q_table.enable_view = (bqx == "1");
                                }
                            }
                            else if (code == "ADD")
                            {
                                // enable_add is checked by btnAdd_Click and again by btnOK_Click
                                // before OnAdd runs.
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_add = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_add = (bqx == "1");
                                }
                            }
                            else if (code == "MODIFY")
                            {
                                // enable_modify is checked by btnModify_Click and again by
                                // btnOK_Click before OnModify runs.
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_modify = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_modify = (bqx == "1");
                                }
                            }
                            else if (code == "DELETE")
                            {
                                // enable_delete is checked by btnDelete_Click before the
                                // confirmation dialog.
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_delete = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_delete = (bqx == "1");
                                }
                            }
                            else if (code == "PRINT")
                            {
                                // enable_print gates toolbar print, menu print, preview and the
                                // spreadsheet export.
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_print = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_print = (bqx == "1");
                                }
                            }
                            else if (code == "VERIFY")
                            {
                                // enable_verify gates btnVerify_Click, which sets status "Y".
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_verify = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_verify = (bqx == "1");
                                }
                            }
                            else if (code == "VERIFYCANCEL")
                            {
                                // enable_verifyCancel gates btnVerifyCancel_Click, which sets
                                // status back to "N".
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_verifyCancel = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_verifyCancel = (bqx == "1");
                                }
                            }
                            else if (code == "FREEZE")
                            {
                                // enable_freeze gates btnFreeze_Click, which sets status "V" after
                                // a confirmation.
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_freeze = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_freeze = (bqx == "1");
                                }
                            }
                            else if (code == "PAYMENT")
                            {
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_payment = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_payment = (bqx == "1");
                                }
                            }
                            else if (code == "GIFT")
                            {
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_gift = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_gift = (bqx == "1");
                                }
                            }
                            else if (code == "LOWERCOST")
                            {
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_lowercost = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_lowercost = (bqx == "1");
                                }
                            }
                            else if (code == "LOWPRICES")
                            {
                                // The code LOWPRICES feeds enable_lowerprices. The code text and
                                // the flag name differ.
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_lowerprices = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_lowerprices = (bqx == "1");
                                }
                            }
                            else if (code == "VIEWPRICES")
                            {
                                if (bqx == "" || bqx == null)
                                {
                                    q_table.enable_viewprices = (def == "1");
                                }
                                else
                                {
                                    q_table.enable_viewprices = (bqx == "1");
                                }
                            }

                        }//end for
                    }//end dataSet.
                }
                // This final release covers both the locked path and the dataset from the per-code
                // query.
                if (dataSet != null)
                {
                    dataSet.Dispose();
                    dataSet = null;
                }
            }
        }

        /// <summary>
        /// The form opens in browse mode with empty fields. Data only appears after LoadData is
        /// called.
        /// </summary>
        public PURI14(IPluginContext context)
        {
            // InitializeComponent must run before ClearButtonText and EnableButton, because both
            // touch controls that it creates.
            m_context = context;
            InitializeComponent();

            ClearButtonText();
            // Only the button layout is set here; q_table is not loaded until LoadData calls
            // InitQTable.
            EnableButton(false);
        }

        /// <summary>
        /// Shows the first-run balloon one time. The m_bFirestRun flag stops it from showing again.
        /// </summary>
        public void ShowHelpInfo()
        {
            if (!m_bFirestRun) return;
            // The balloon is attached to the toolbar; the coordinates below only place it.
            SetToolTip(toolStrip1, "    新增加资料请从这里开始.", "向导!    ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
            Point point = toolStrip1.Location;

            //点的X坐标为窗体加上按钮的x坐标再加上按钮宽度的2/3,这样提示的左边就在<新增>
            //点的y坐标为窗体加上按钮的y坐标再加上按钮高度的3/4,这样提示的底部就在<新增>按钮.
            int x = this.Location.X + point.X + btnAdd.Width * 2 / 3;
            // Worked case: form Y 50, toolbar Y 52, toolbar height 36 gives 50 + 52 + 27 = 129.
            int y = this.Location.Y + point.Y + toolStrip1.Height * 3 / 4;
            // The balloon stays up for 20000 ms unless hidden earlier; most button handlers call
            // HideToolTip first.
            ShowToolTip(20000, x, y);


            m_bFirestRun = false;
        }
        #region "工具"

        /// <summary>
        /// Closing is always cancelled and the form is only hidden, so the same instance, with its
        /// loaded grid and permissions, is reused. When an edit is open, the user must agree to
        /// drop it. Answering No keeps the form open.
        /// </summary>
        private void PURI14_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel is set before the prompt, so answering No also leaves the form open.
            e.Cancel = true;
            if (m_oprType != -1)
            {
                // Style "2" asks a yes/no question; only No stops the hide.
                if (m_context.MessageBoxEx("当前正在编辑状态下,你是否要取消编辑后退出", "提示!", "2") == DialogResult.No)
                {
                    return;
                }
                // OnCancel restores browse mode before hiding, so the form reappears in browse
                // mode with the last selected row.
                OnCancel();
            }
            this.Visible = false;
        }

        private void mbtnExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which hides the form rather than closing it.
            this.Close();
        }

        /// <summary>
        /// True switches to edit mode and false to browse mode. Navigation and record actions are
        /// the opposite of Save and Cancel. Allowing new rows in the line grid also adds a trailing
        /// blank row, which the save code skips.
        /// </summary>
        private void EnableButton(bool bEnable)
        {
            btnAdd.Enabled = !bEnable;
            btnModify.Enabled = !bEnable;
            btnQuery.Enabled = !bEnable;
            btnPrint.Enabled = !bEnable;

            btnPre.Enabled = !bEnable;
            btnFirest.Enabled = !bEnable;
            btnNext.Enabled = !bEnable;
            btnLast.Enabled = !bEnable;

            btnVerify.Enabled = !bEnable;
            btnVerifyCancel.Enabled = !bEnable;
            btnFreeze.Enabled = !bEnable;

            // The list grid is disabled during edits, so RowEnter cannot load another quotation
            // over the fields being typed.
            dataGridViewEx1.Enabled = !bEnable;
            btnRefresh.Enabled = !bEnable;
            btnDelete.Enabled = !bEnable;

            // Save and Cancel are the exact mirror of the browse actions, so exactly one of the
            // two groups is usable at a time.
            btnOK.Enabled = bEnable;
            btnCancel.Enabled = bEnable;
            button1.Enabled = bEnable;

            mbtnAdd.Enabled = !bEnable;
            mbtnModify.Enabled = !bEnable;
            mbtnQuery.Enabled = !bEnable;
            mbtnPrint.Enabled = !bEnable;
            mbtnPreview.Enabled = !bEnable;

            mbtnPre.Enabled = !bEnable;
            mbtnFirest.Enabled = !bEnable;
            mbtnNext.Enabled = !bEnable;
            mbtnLast.Enabled = !bEnable;

            mbtnVerify.Enabled = !bEnable;
            mbtnVerifyCancel.Enabled = !bEnable;
            mbtnFreeze.Enabled = !bEnable;

            mbtnRefresh.Enabled = !bEnable;
            mbtnDelete.Enabled = !bEnable;

            mbtnOK.Enabled = bEnable;
            mbtnCancel.Enabled = bEnable;

            // The line grid becomes editable only in edit mode; in browse mode it just shows the
            // loaded lines.
            dataGridViewEx2.ReadOnly = !bEnable;
            // Product name, spec and current price are filled from the product lookup. They stay
            // read-only even while the grid is editable.
            Column25.ReadOnly = true;
            Column16.ReadOnly = true;
            Column18.ReadOnly = true;
            // This trailing new row is why CheckBodyDataIsOK and UpdateBodyData both leave out the
            // last row.
            dataGridViewEx2.AllowUserToAddRows = bEnable;

            // The delete-button column only shows while editing.
            Column15.Visible = bEnable;

            button1.Enabled = bEnable;
            // comboBox1 starts disabled in the designer; it is only enabled here in edit mode.
            comboBox1.Enabled = bEnable;
            dateTimePicker1.Enabled = bEnable;

            // In edit mode the number box becomes writable here, but GetCodingNow and
            // btnModify_Click may lock it again right after this call.
            textBox0.ReadOnly = !bEnable;
            textBox1.ReadOnly = !bEnable;
            textBox3.ReadOnly = !bEnable;
            textBox4.ReadOnly = !bEnable;
            textBox3.ReadOnly = !bEnable;

            // Grey 240,240,240 marks browse mode; white 255,255,255 marks edit mode.
            Color bColor = Color.FromArgb(240, 240, 240);
            if (bEnable)
            {
                bColor = Color.FromArgb(255, 255, 255);
            }
            comboBox1.BackColor = bColor;
            textBox3.BackColor = bColor;
            textBox4.BackColor = bColor;
            // textBox5 only gets a colour here; its read-only state is not changed, and the
            // designer leaves it disabled.
            textBox5.BackColor = bColor;
            textBox0.BackColor = bColor;
            textBox1.BackColor = bColor;
            if (bEnable)
            {
                // In edit mode the supplier code box is highlighted, overriding the plain white
                // set just above.
                textBox1.BackColor = Color.FromArgb(255, 255, 128);
            }
            
        }
        private void Q_Control()
        {

        }
        /// <summary>
        /// Clears the header fields, the approval stamp and every line row. Add, refresh and delete
        /// use it before new content is shown.
        /// </summary>
        private void ClearButtonText()
        {
            // The supplier name in textBox2 is cleared too, which on its own is enough to fail the
            // supplier check in OnAdd and OnModify.
            textBox0.Text = "";
            textBox1.Text = "";
            textBox2.Text = "";
            textBox3.Text = "";
            textBox4.Text = "";
            textBox5.Text = "";
            comboBox1.Text = "";
            // Hiding the stamp keeps a cleared panel from showing the approval image of the
            // previous quotation.
            picVerify.Visible = false;
            // Setting SelectedIndex to -1 after the text clears any selected item as well.
            comboBox1.SelectedIndex = -1;
            textBox0.Focus();
            textBox3.Text = "";
            // Rows.Clear removes the data rows; while new rows are allowed the grid still shows
            // its trailing blank row.
            dataGridViewEx2.Rows.Clear();

        }
        #endregion

        #region 功能操作
        /// <summary>
        /// Add: checks permission, then clears the form and asks the numbering rule for a new
        /// number. The list tab is disabled so the selection cannot change while entering.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Any balloon left from an earlier action is closed first.
            HideToolTip();
            if (q_table.enable_add == false)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }

            // EnableButton runs first so ClearButtonText and GetCodingNow act on fields that are
            // already editable.
            EnableButton(true);
            ClearButtonText();
            textBox0.Focus();

            ShowWorkingMode("新增");
            // The tab is selected while m_oprType is still -1, so tabControlEx1_Selecting does not
            // cancel this switch.
            tabControlEx1.SelectTab(0);
            tabPage2.Enabled = false;
            tabControlEx1.Refresh();

            // The string is built in yyyy-MM-dd HH:mm:ss form for SetDateTime; each part reads
            // DateTime.Now separately.
            dateTimePicker1.SetDateTime(string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second));


            // Remembers the list row so that Cancel can return to it.
            if (this.dataGridViewEx1.CurrentCell != null)
            {
                // With no current cell, m_iLastSelectRow keeps its earlier value.
                m_iLastSelectRow = this.dataGridViewEx1.CurrentCell.RowIndex;
            }

            // Setting the mode after the tab switch is what lets that switch through; from here on
            // tab changes are blocked.
            m_oprType = 0;

            // GetCodingNow may fill textBox0 with a generated number and lock it.
            GetCodingNow();

        }
        /// <summary>
        /// Selects a list row and loads it into the detail panel. An index outside the list loads
        /// nothing. An empty list clears the panel first.
        /// </summary>
        private void GotoRow(int rowIndex)
        {
            // An empty list leaves nothing to show, so the panel is blanked instead.
            if (dataGridViewEx1.Rows.Count == 0)
            {
                ClearButtonText();
            }
            try
            {
                // Worked case: rowIndex -1, for example after cancelling an add on an empty list,
                // loads nothing.
                if (rowIndex >= 0 && rowIndex < dataGridViewEx1.RowCount)
                {
                    // Setting CurrentCell raises RowEnter; SelectRow is also called directly, so
                    // the panel is filled even while m_bLoading is true or when the row was
                    // already current.
                    dataGridViewEx1.Rows[rowIndex].Selected = true;
                    dataGridViewEx1.CurrentCell = dataGridViewEx1.Rows[rowIndex].Cells[0];
                    SelectRow(rowIndex);
                }
            }
            catch (System.Exception err)
            {
                // The full exception text, stack trace included, is shown to the user.
                m_context.MessageBoxEx(err.ToString(), "", "0");
            }
        }
        /// <summary>
        /// Leaves edit mode. After an add or modify, the row chosen before editing is shown again.
        /// </summary>
        private void OnCancel()
        {
            // EnableButton(false) turns every record action back on; the GotoRow call below then
            // lets ShowVerifyInfo switch off the ones the row's status forbids.
            EnableButton(false);

            // Cancelling from browse mode does not move the selection.
            if (m_oprType == 0 || m_oprType == 1)
            {
                GotoRow(m_iLastSelectRow);
            }

            // The status bar shows the browse mode label again.
            ShowWorkingMode("浏览");
            tabPage2.Enabled = true;
            tabControlEx1.Refresh();
            // The mode is reset last; until then tabControlEx1_Selecting still blocks tab changes.
            m_oprType = -1;
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            HideToolTip();
            OnCancel();
        }
        /// <summary>
        /// True when a header with this number already exists.
        /// </summary>
        private bool IsExistRecord(string strID)
        {
            // Any count above zero means the number is taken.
            string strSql = string.Format("select count(TA001) from PURI14 where TA001='{0}'", SqlText(strID));
            return m_context.m_IDataBase.GetRecordCount(strSql) > 0;
        }


        /// <summary>
        /// Saves a new quotation. It returns 0 when validation fails, since a message has already
        /// been shown. It returns -1 when the database fails, and a positive count on success.
        /// </summary>
        private int OnAdd()
        {
            // The number is checked before the supplier, so only the first missing field is
            // reported.
            if (textBox0.Text == "")
            {
                m_context.MessageBoxEx("报价单编号不能为空", "", "0");
                textBox0.Focus();
                return 0;
            }
            // textBox2 holds the supplier name that GetSupplierInfo looked up; it is empty
            // whenever the code in textBox1 matched no active supplier.
            if (textBox2.Text == "")
            {
                m_context.MessageBoxEx("请选择一个正确的供应商.", "", "0");
                textBox1.Focus();
                return 0;
            }
            string newid = textBox0.Text;

            int i = 0;
            // A taken number is replaced by asking the numbering rule again, for at most 100
            // tries. A number the user typed, with no rule, is refused instead.
            while (IsExistRecord(textBox0.Text) && i < 100)
            {
                // With no rule the user typed the number, so there is nothing to fetch and the
                // save is refused.
                if (m_strCodingNow == "")
                {
                    m_context.MessageBoxEx("该报价单编号已经存在,请使用其他编号!", "", "0");
                    textBox0.Focus();
                    return 0;
                }

                // GetCodingNow overwrites textBox0 only when the plugin answers with ResultOK.
                GetCodingNow();

                // After 5 tries a taken number is marked used, so the rule moves past it and does
                // not keep returning the same value.
                if (i > 5)
                {
                    if (IsExistRecord(textBox0.Text))
                    {
                        UseCodingNow();
                    }
                }

                i++;
            }

            // The loop ran out of tries. The number box is reopened so the user can type a free
            // number.
            if (i > 98)
            {
                m_context.MessageBoxEx("根据编码原则取订单编码时出错,订单编号已经存在,请改为其他编号后再保存!", "", "0");
                textBox0.Focus();
                // The box is unlocked here because GetCodingNow locked it when it handed out a
                // number.
                textBox0.ReadOnly = false;
                return 0;
            }

            // Ten placeholders map to TA001 to TA010 in order; all values are written as quoted
            // text.
            string strSql = "insert into PURI14(TA001,TA002,TA003,TA004,TA005,TA006,TA007,TA008,TA009,TA010)   Values('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}')";
            string strNewSql;
            // New headers start with TA005 "N", which is not approved, TA006 "RMB" and TA007 "N".
            // The approver and approval date fields stay empty.
            strNewSql = string.Format(strSql, SqlText(textBox0.Text), SqlText(textBox1.Text), SqlText(comboBox1.Text), SqlText(dateTimePicker1.GetShortDateString()), "N", "RMB","N","","", SqlText(textBox3.Text));
            // Header and lines share one transaction. If either fails, both are rolled back.
            int id = m_context.m_IDataBase.TransBegin();
            // ExecuteNonquery returns the affected row count, and -1 on failure; the header insert
            // must affect at least one row.
            int iRet = m_context.m_IDataBase.ExecuteNonquery(strNewSql, id);
            // The lines are written even if the header insert failed; both results are tested
            // together below.
            int body = UpdateBodyData(textBox0.Text, id);
            if (iRet > 0 && body > 0)
            {
                m_context.m_IDataBase.TransCommit(id);
                // Rows.Add appends at the end, so the new quotation appears last even though
                // LoadData sorts by date descending.
                int rowIndex = this.dataGridViewEx1.Rows.Add();

                // The new row is added to the list by hand, in the same column order as the query
                // in LoadData, so no reload is needed.
                this.dataGridViewEx1[0, rowIndex].Value = textBox0.Text;
                this.dataGridViewEx1[1, rowIndex].Value = textBox1.Text;
                this.dataGridViewEx1[2, rowIndex].Value = textBox2.Text;
                this.dataGridViewEx1[3, rowIndex].Value = comboBox1.Text;
                this.dataGridViewEx1[4, rowIndex].Value = dateTimePicker1.GetShortDateString();
       
                this.dataGridViewEx1[5, rowIndex].Value = textBox3.Text;
    
                // Column 6 gets the same "N" status written to TA005, so ShowVerifyInfo treats the
                // new row as open.
                this.dataGridViewEx1[6, rowIndex].Value = "N";
                this.dataGridViewEx1[7, rowIndex].Value = textBox4.Text;
                this.dataGridViewEx1[8, rowIndex].Value = textBox5.Text;           


       
                // Pointing m_iLastSelectRow at the new row lets a later Cancel return to it.
                m_iLastSelectRow = rowIndex;
                // The number is only marked used after the commit, so a rolled-back save does not
                // consume it.
                UseCodingNow();
                // iRet is the header row count, which is positive here.
                return iRet;
            }
            else
            {
                // Rolling back also undoes the line delete and inserts done by UpdateBodyData in
                // this transaction.
                m_context.m_IDataBase.TransRollback(id);
                return -1;
            }
        }

        /// <summary>
        /// Saves changes to the current quotation. The number TA001 is the key and cannot be
        /// changed. Return values match OnAdd.
        /// </summary>
        private int OnModify()
        {
            if (textBox0.Text == "")
            {
                m_context.MessageBoxEx("报价单编号不能为空", "", "0");
                textBox0.Focus();
                return 0;
            }
            if (textBox2.Text == "")
            {
                m_context.MessageBoxEx("请选择一个正确的供应商.", "", "0");
                textBox1.Focus();
                return 0;
            }
            // Only supplier, quoter, date and remark change; status, approver and approval date
            // stay as they were.
            string strSql = "update PURI14 set TA002='{0}',TA003='{1}',TA004='{2}',TA010='{3}' where TA001='{4}'";
            string strNewSql;
            strNewSql = string.Format(strSql, SqlText(textBox1.Text), SqlText(comboBox1.Text), SqlText(dateTimePicker1.GetShortDateString()), SqlText(textBox3.Text), SqlText(textBox0.Text));                 
            int id = m_context.m_IDataBase.TransBegin();
            // iRet is 0 when no header has this number, for example if it was deleted elsewhere,
            // which leads to the rollback path and -1.
            int iRet = m_context.m_IDataBase.ExecuteNonquery(strNewSql, id);
            // The lines are rewritten inside the same transaction as the header update.
            int body = UpdateBodyData(textBox0.Text, id);
            if (iRet > 0 && body > 0)
            {
                m_context.m_IDataBase.TransCommit(id);
                // The list row that is updated is the current cell row, which btnModify_Click
                // recorded when editing began.
                int rowIndex = this.dataGridViewEx1.CurrentCell.RowIndex;
                // Columns 0 and 6 to 8 keep their values, since number and approval data are not
                // edited here.
                this.dataGridViewEx1[1, rowIndex].Value = textBox1.Text;
                this.dataGridViewEx1[2, rowIndex].Value = textBox2.Text;
                this.dataGridViewEx1[3, rowIndex].Value = comboBox1.Text;
                this.dataGridViewEx1[4, rowIndex].Value = dateTimePicker1.GetShortDateString();                
                this.dataGridViewEx1[5, rowIndex].Value = textBox3.Text;

                // The edited row becomes the row Cancel or GotoRow would return to.
                m_iLastSelectRow = rowIndex;
                return iRet;
            }
            else
            {
                m_context.m_IDataBase.TransRollback(id);
                return -1;
            }
        }
        /// <summary>
        /// Checks each line before saving and returns an empty string when all lines are valid.
        /// Otherwise it returns a message for the first bad row and moves the cursor to the bad
        /// cell.
        /// </summary>
        private string CheckBodyDataIsOK()
        {
            string strReturn = "";
            // RowCount includes the trailing blank row while new rows are allowed; the next lines
            // adjust for it.
            int rowCount = dataGridViewEx2.RowCount;
            string strInvID;
            string strInvName;
            string strInvUnit;
            string strPrice;
            string hintString = "";
            int ErrorCol = 0;
            try
            {
                // The trailing blank row that appears while new rows are allowed is not checked.
                if (dataGridViewEx2.AllowUserToAddRows == true) rowCount--;
                // Moving the current cell to another row forces any cell still being edited to
                // commit its value before it is read.
                if (rowCount > 0) dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[rowCount - 1].Cells[0];
                for (int i = 0; i < rowCount; i++)
                {
                    hintString = "";
                    strInvID = dataGridViewEx2[0, i].Value == null ? "" : dataGridViewEx2[0, i].Value.ToString().Trim();
                    strInvName = dataGridViewEx2[1, i].Value == null ? "" : dataGridViewEx2[1, i].Value.ToString().Trim();
                    strInvUnit = dataGridViewEx2[3, i].Value == null ? "" : dataGridViewEx2[3, i].Value.ToString().Trim();
                    strPrice = dataGridViewEx2[4, i].Value == null ? "" : dataGridViewEx2[4, i].Value.ToString().Trim();
                    
                    // An empty name means the product code did not resolve, because GetProductInfo
                    // writes an empty name for an unknown code.
                    if (strInvName == "")
                    {
                        ErrorCol = 0;
                        hintString = dataGridViewEx2.Columns[ErrorCol].HeaderText + "不正确或者已经停用";
                    }
                    else if (strInvUnit == "")
                    {
                        ErrorCol = 3;
                        hintString = dataGridViewEx2.Columns[ErrorCol].HeaderText + "请选择正确,如果不存在可选单位,请先给商品添加单位.";
                    }
                    else if (strPrice == "" || double.Parse(strPrice, System.Globalization.NumberStyles.Number) <= 0)
                    {
                        ErrorCol = 4;
                        hintString = dataGridViewEx2.Columns[ErrorCol].HeaderText + "必须大于零";
                    }
                    if (hintString != "")
                    {
                        // i + 1 makes the message 1-based, so grid row 0 is reported as row 1.
                        strReturn = string.Format("第 {0} 行的订单信息不完整\r\n\r\n原因: <{1}> .", i + 1, hintString);
                        // The cursor lands on the failing cell so the user can correct it at once.
                        this.dataGridViewEx2.SetCurrentCell(i, ErrorCol);
                        return strReturn;
                    }
                }
            }
            catch (System.Exception e)
            {
                // The exception text is non-empty, so btnOK_Click shows it and does not save.
                strReturn = e.ToString();
            }
            return strReturn;
        }
        /// <summary>
        /// Replaces all lines of a quotation inside TransID. It deletes the old lines, then inserts
        /// one row per grid line. It returns 1 on success and 0 on any failure, so the caller can
        /// roll back.
        /// </summary>
        private int UpdateBodyData(string strID, int TransID)
        {
            //先删除该订单的以前明细数据.
            string strDel = string.Format("delete from PURI15 where TB001='{0}'", SqlText(strID));
            // Only -1 counts as failure, so deleting zero old lines, as for a new quotation,
            // passes.
            if (m_context.m_IDataBase.ExecuteNonquery(strDel, TransID) == -1) return 0;
            int rowCount = dataGridViewEx2.RowCount;
            // During an edit the trailing row is present, so RowCount is at least 1; a grid with
            // just that blank row saves no lines and still returns 1.
            if (rowCount == 0)
                return 1;
            string strInvID;
            string strInvUnits;
            string strPrice;
            // Stops at RowCount - 1 so the trailing blank row is not saved. Without it, the blank
            // row would fail the price parse and cancel the whole save.
            for (int i = 0; i < rowCount - 1; i++)
            {
                strInvID = dataGridViewEx2[0, i].Value == null ? "" : dataGridViewEx2[0, i].Value.ToString().Trim();
                strInvUnits = dataGridViewEx2[3, i].Value == null ? "" : dataGridViewEx2[3, i].Value.ToString().Trim();
                strPrice = dataGridViewEx2[4, i].Value == null ? "" : dataGridViewEx2[4, i].Value.ToString().Trim();
                
                decimal price;
                // The price is read in the user's culture but written in invariant culture, so the
                // SQL always uses "." as the decimal point. For example, 12,50 read in a comma
                // culture is written as 12.50.
                if (!decimal.TryParse(strPrice, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out price)) return 0;
                // TB004 and TB005 are written unquoted, as numbers.
                string strSql = "insert into PURI15(TB001,TB002,TB003,TB004,TB005) values('{0}','{1}','{2}',{3},{4})";
                string strNewSql;
                // TB005 stores the grid position. LoadPURI15 sorts by it, so lines come back in
                // the order they were entered.
                strNewSql = string.Format(strSql, SqlText(strID), SqlText(strInvID), SqlText(strInvUnits), price.ToString(System.Globalization.CultureInfo.InvariantCulture), i);
                // Any failed insert returns 0 at once; the caller then rolls back all earlier
                // inserts.
                if (m_context.m_IDataBase.ExecuteNonquery(strNewSql, TransID) == -1) return 0;
            }
            // Worked case: RowCount 3 during an edit saves grid rows 0 and 1 with TB005 values 0
            // and 1.
            return 1;
        }
        /// <summary>
        /// Save button. It validates the lines first, then adds or modifies depending on m_oprType.
        /// m_bLoading stays true during the save so that list row events do not reload the panel.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int iRet = 0;
            // Lines are checked before m_bLoading is set, so a failed check returns with the flag
            // untouched.
            string msg = CheckBodyDataIsOK();
            if (msg != "")
            {
                m_context.MessageBoxEx(msg, "", "0");
                return;
            }
            // From here on, row changes caused by the save do not reload the panel.
            m_bLoading = true;
            if (m_oprType == 0)
            {
                if (q_table.enable_add == false)
                {
                    m_context.MessageBoxEx("您没有新增加的权限", "", "0");
                    // This early return leaves m_bLoading true, which blocks RowEnter and
                    // CellClick until a later load resets it.
                    return;
                }

                // OnAdd returns 0 after it has shown its own message, so only -1 needs the
                // database error here.
                iRet = OnAdd();
                if (iRet > 0)
                {
                    // After an add the form stays in add mode with a fresh number, so the next
                    // quotation can be typed straight away.
                    ClearButtonText();
                    // Worked case: after the add the list has 5 rows and m_iLastSelectRow is 4, so
                    // the status bar shows 5 / 5.
                    ShowRecordNumber(m_iLastSelectRow + 1, this.dataGridViewEx1.RowCount);
                    SetToolTip(textBox0, "可以继续添加下一条. 要退出编辑请点击<取消>.", "添加成功!                        ", UILibrary.BalloonToolTip.BalloonAlignment.BottomMiddle);
                    ShowToolTip(5000);
                    // A fresh number is fetched for the next quotation.
                    GetCodingNow();
                }
                else if (iRet == -1)
                {
                    // GetLastError supplies the database message for the failed transaction.
                    m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                }
            }
            else if (m_oprType == 1)
            {

                if (q_table.enable_modify == false)
                {
                    m_context.MessageBoxEx("您没有新增加的权限", "", "0");
                    return;
                }

                // As with OnAdd, 0 means a validation message was already shown.
                iRet = OnModify();
                if (iRet > 0)
                {
                    // After a successful modify the form returns to browse mode, unlike after an
                    // add.
                    EnableButton(false);
                    tabPage2.Enabled = true;
                    tabControlEx1.Refresh();
                    m_oprType = -1;
                    SetToolTip(textBox0, "已成功修改!", "修改成功!", UILibrary.BalloonToolTip.BalloonAlignment.BottomMiddle);
                    ShowToolTip(5000);
                    ShowWorkingMode("浏览");
                }
                else if (iRet == -1)
                {
                    m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                }
            }
            // The flag is cleared on every path that reaches here, including failed saves.
            m_bLoading = false;
        }

        /// <summary>
        /// Column 2 (supplier name) is shown as asterisks of the same length. For example, a
        /// 4-character name shows as ****. The cell value itself is unchanged.
        /// </summary>
        private void dataGridViewEx1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // Column 2 holds the supplier name from PURI01.MA003.
                if (e.ColumnIndex == 2)
                {
                    if (e.Value != null && e.Value.ToString().Length > 0)
                    {
                        e.Value = new string('*', e.Value.ToString().Length);
                    }
                }

            }
            catch
            {

            }
        }

        private void ShowWorkingMode(string strMsg)
        {
            // toolStripStatusLabel2 shows the current mode label.
            toolStripStatusLabel2.Text = strMsg;
        }
        private void ShowRecordNumber(int now, int count)
        {
            // Worked case: ShowRecordNumber(3, 10) shows " 3 / 10 ".
            toolStripStatusLabel4.Text = string.Format(" {0} / {1} ", now, count);
        }
        /// <summary>
        /// Reloads the list from sql and then selects the first row. It does nothing without view
        /// permission. The status bar shows 1/n, or 0/0 for an empty result.
        /// </summary>
        private void ShowDataSet(string sql)
        {
            if (q_table.enable_view == false)
            {
                return;
            }
            // While true, RowEnter ignores the rows being added one by one below.
            m_bLoading = true;
            try
            {
                this.dataGridViewEx1.Rows.Clear();
                // Auto-size is turned off while rows are added one by one and turned back on at
                // the end.
                dataGridViewEx1.EnabledAutoSizeMode(false);
                // This GetDataSet overload takes the query values, so a dialog query keeps its
                // parameters on refresh.
                System.Data.DataSet data = this.m_context.m_IDataBase.GetDataSet(sql, 0, m_QueryValues);
                // A null result leaves the list empty and skips the first-row selection below.
                if (data == null)
                {
                    m_bLoading = false;
                    return;
                }
                int count = data.Tables[0].Rows.Count;

                for (int i = 0; i < count; i++)
                {
                    int rowIndex = this.dataGridViewEx1.Rows.Add();

                    // ToString turns database nulls into "", so SelectRow can later read each cell
                    // without a null value.
                    this.dataGridViewEx1[0, rowIndex].Value = data.Tables[0].Rows[i][0].ToString();
                    this.dataGridViewEx1[1, rowIndex].Value = data.Tables[0].Rows[i][1].ToString();
                    this.dataGridViewEx1[2, rowIndex].Value = data.Tables[0].Rows[i][2].ToString();
                    this.dataGridViewEx1[3, rowIndex].Value = data.Tables[0].Rows[i][3].ToString();
                    this.dataGridViewEx1[4, rowIndex].Value = data.Tables[0].Rows[i][4].ToString();

                    this.dataGridViewEx1[5, rowIndex].Value = data.Tables[0].Rows[i][5].ToString();
                    this.dataGridViewEx1[6, rowIndex].Value = data.Tables[0].Rows[i][6].ToString();
                    this.dataGridViewEx1[7, rowIndex].Value = data.Tables[0].Rows[i][7].ToString();
                    this.dataGridViewEx1[8, rowIndex].Value = data.Tables[0].Rows[i][8].ToString();        

         
                }
                // Worked case: 0 rows shows 0 / 0; 12 rows shows 1 / 12.
                ShowRecordNumber(count > 0 ? 1 : count, count);
                data.Dispose();
                data = null;
            }
            catch (System.Exception e)
            {
                // A failure part-way leaves the rows already added in the list.
                m_context.MessageBoxEx(e.ToString(), "", "0");
            }
            m_bLoading = false;
            dataGridViewEx1.EnabledAutoSizeMode(true);
            // m_bLoading is already false here, so moving to row 0 raises RowEnter and loads the
            // detail panel.
            GotoFirest();
            // SelectRow(0) fills the panel even if moving to row 0 did not raise RowEnter.
            SelectRow(0);
            ShowWorkingMode("浏览");
        }
        /// <summary>
        /// Entry point after the form is created. It reloads permissions and then shows at most
        /// 1000 quotations, newest date first. Without view permission the form stays empty.
        /// </summary>
        public void LoadData()
        {
            // Permissions are read again on each load, so changes made in the database apply
            // without reopening the form.
            InitQTable();
            Q_Control();
            if (q_table.enable_view == false)
            {
                // Without view permission the panel and the list are both emptied.
                ClearButtonText();
                dataGridViewEx1.Rows.Clear();
                return;
            }
            // Column order here must match the list grid columns 0–8 and the cells read by
            // SelectRow: number, supplier code, supplier name, quoter, date, remark, status,
            // approver, approval date.
            m_strQueryNow = "select TOP 1000 TA001,TA002,MA003,TA003,TA004,TA010,TA005,MD002,TA009  FROM (PURI14 LEFT JOIN ADMI03 ON PURI14.TA008 = ADMI03.MD001) LEFT JOIN PURI01 ON PURI14.TA002 = PURI01.MA001 order by TA004 DESC";
            // ShowDataSet already selects row 0; GotoRow(0) below selects it again and reloads the
            // panel.
            ShowDataSet(m_strQueryNow);

            GotoRow(0);
           
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            HideToolTip();
            // Clearing first means an empty result leaves a blank panel rather than the old
            // quotation.
            ClearButtonText();
            // The refresh reruns the last query with its stored parameter values.
            ShowDataSet(m_strQueryNow);
            GotoRow(0);
        }

        private void gataGridViewEx1_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {

        }
        /// <summary>
        /// Status "Y" means approved and "V" means voided. Any other value counts as open. Approved
        /// quotations allow cancel-approve, void and print. Voided ones allow none of the record
        /// actions. Open ones allow modify, delete, approve, void and print.
        /// </summary>
        private void ShowVerifyInfo(string strIsVerify)
        {
            if (strIsVerify == "Y")
            {
                picVerify.Visible = true;
                // Approved quotations show the approval image.
                picVerify.BackgroundImage = Resource1.Verify;
                btnModify.Enabled = false;
                mbtnModify.Enabled = false;
                btnDelete.Enabled = false;
                mbtnDelete.Enabled = false;
                btnVerify.Enabled = false;
                btnVerifyCancel.Enabled = true;
                btnFreeze.Enabled = true;
                btnPrint.Enabled = true;
            }
            else if (strIsVerify == "V")
            {
                picVerify.Visible = true;
                // Voided quotations show the void image in the same picture box.
                picVerify.BackgroundImage = Resource1.Freeze;
                // The approve, cancel-approve and void menu items are hidden in the designer, so
                // only the toolbar buttons are switched in these branches.
                btnModify.Enabled = false;
                mbtnModify.Enabled = false;
                btnDelete.Enabled = false;
                mbtnDelete.Enabled = false;
                btnVerify.Enabled = false;
                btnVerifyCancel.Enabled = false;
                btnFreeze.Enabled = false;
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
                btnPrint.Enabled = true;
            }
        }
        /// <summary>
        /// Copies list row rowIndex into the detail panel and loads its lines. A null cell throws
        /// and the load stops part-way, because the exception is swallowed.
        /// </summary>
        private void SelectRow(int rowIndex)
        {
            try
            {
                // An index past the last row throws inside the try, and nothing further is loaded.
                if (rowIndex >= 0 && dataGridViewEx1.RowCount > 0)
                {
                    textBox0.Text = dataGridViewEx1[0, rowIndex].Value.ToString();
                    textBox1.Text = dataGridViewEx1[1, rowIndex].Value.ToString();
                    textBox2.Text = dataGridViewEx1[2, rowIndex].Value.ToString();
                    comboBox1.Text = dataGridViewEx1[3, rowIndex].Value.ToString();
                    string time = dataGridViewEx1[4, rowIndex].Value.ToString();
                    // Column 4 holds the date text from TA004, which SetDateTime parses.
                    dateTimePicker1.SetDateTime(time);
                    textBox3.Text = dataGridViewEx1[5, rowIndex].Value.ToString();
                    // The status column decides which record buttons are enabled for this row.
                    ShowVerifyInfo(dataGridViewEx1[6, rowIndex].Value.ToString());
                    textBox4.Text = dataGridViewEx1[7, rowIndex].Value.ToString();
                    textBox5.Text = dataGridViewEx1[8, rowIndex].Value.ToString();
                    
                    // Lines are loaded after the header fields, keyed by the number just put in
                    // textBox0.
                    LoadPURI15(textBox0.Text);

                    ShowRecordNumber(rowIndex + 1, dataGridViewEx1.RowCount);
                }
            }
            catch
            {
            }
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (m_bLoading) return;
            // e.RowIndex is the row being entered, so the panel follows keyboard and mouse moves
            // in the list.
            SelectRow(e.RowIndex);
        }

        /// <summary>
        /// Starts modify mode on the selected quotation. It needs a current list row and a loaded
        /// number. The number box is locked because it is the key.
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            HideToolTip();

            if (q_table.enable_modify == false)
            {
                m_context.MessageBoxEx("您没有修改的权限!", "", "0");
                return;
            }

            int rowIndex = -1;
            try
            {
                // With no current cell this throws, and the catch turns it into -1.
                rowIndex = dataGridViewEx1.CurrentCell.RowIndex;
            }
            catch
            {
                rowIndex = -1;
            }
            if (textBox0.Text == "" || rowIndex < 0)
            {
                m_context.MessageBoxEx("请先选择要修改的报价单", "", "0");
                // The list tab is shown so the user can pick a row; m_oprType is still -1, so the
                // switch is allowed.
                tabControlEx1.SelectTab(1);
                return;
            }

            //记录上次选择的视线,当取消修改时回到上次选择行.
            m_iLastSelectRow = rowIndex;

            // EnableButton makes every field writable, and the number box is locked again just
            // below.
            EnableButton(true);
            ShowWorkingMode("修改");
            tabPage2.Enabled = false;
            tabControlEx1.Refresh();
            // The tab switch happens before m_oprType is set to 1, so tabControlEx1_Selecting does
            // not block it.
            tabControlEx1.SelectTab(0);
            textBox0.ReadOnly = true;
            textBox1.Focus();
            m_oprType = 1;
        }


        private void btnNext_Click(object sender, EventArgs e)
        {
            HideToolTip();
            int rowIndex = 0;
            try
            {
                // With no current cell this throws and the catch ignores the click.
                rowIndex = dataGridViewEx1.CurrentCell.RowIndex;
                if (rowIndex < dataGridViewEx1.Rows.Count - 1)
                {
                    dataGridViewEx1.Rows[rowIndex].Selected = false;
                    dataGridViewEx1.Rows[rowIndex + 1].Selected = true;
                    // Setting CurrentCell raises RowEnter, which loads the row into the panel.
                    dataGridViewEx1.CurrentCell = dataGridViewEx1.Rows[rowIndex + 1].Cells[0];
                }
                else
                {
                    // Worked case: with 10 rows and row 9 current, no move happens and this
                    // balloon is shown.
                    SetToolTip(toolStrip1, "已经是最后一条记录!", "提示! ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                    ShowToolTip(1000, true);
                }
            }
            catch
            {

            }
        }

        private void btnPre_Click(object sender, EventArgs e)
        {
            HideToolTip();
            try
            {
                int rowIndex = dataGridViewEx1.CurrentCell.RowIndex;
                if (rowIndex > 0)
                {
                    dataGridViewEx1.Rows[rowIndex].Selected = false;
                    dataGridViewEx1.Rows[rowIndex - 1].Selected = true;
                    // As with Next, RowEnter loads the new current row.
                    dataGridViewEx1.CurrentCell = dataGridViewEx1.Rows[rowIndex - 1].Cells[0];
                }
                else
                {
                    SetToolTip(toolStrip1, "已经是到第一条记录!", "提示! ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                    ShowToolTip(1000, true);
                }
            }
            catch
            {

            }
        }

        private void GotoFirest()
        {
            try
            {
                if (dataGridViewEx1.Rows.Count > 0)
                {
                    // The old row is deselected first so only one row stays highlighted.
                    if (dataGridViewEx1.CurrentCell != null) dataGridViewEx1.Rows[dataGridViewEx1.CurrentCell.RowIndex].Selected = false;
                    dataGridViewEx1.Rows[0].Selected = true;
                    // Moving to row 0 raises RowEnter unless row 0 is already current.
                    dataGridViewEx1.CurrentCell = dataGridViewEx1.Rows[0].Cells[0];
                }
            }
            catch
            {

            }
        }

        private void btnFirest_Click(object sender, EventArgs e)
        {
            HideToolTip();
            GotoFirest();
        }

        private void GotoLast()
        {
            try
            {
                if (dataGridViewEx1.Rows.Count > 0)
                {
                    if (dataGridViewEx1.CurrentCell != null)
                    {
                        int row = dataGridViewEx1.CurrentCell.RowIndex;
                        dataGridViewEx1.Rows[row].Selected = false;
                    }
                    // The last index is Count - 1; the list grid allows no new rows, so this is a
                    // real row.
                    int i = dataGridViewEx1.Rows.Count - 1;
                    dataGridViewEx1.Rows[i].Selected = true;
                    dataGridViewEx1.CurrentCell = dataGridViewEx1.Rows[i].Cells[0];
                }
            }
            catch
            {

            }
        }
        private void btnLast_Click(object sender, EventArgs e)
        {
            HideToolTip();
            GotoLast();
        }

        /// <summary>
        /// Deletes the current quotation and its lines in one transaction, after the user confirms.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (q_table.enable_delete == false)
            {
                m_context.MessageBoxEx("您没有删除的权限!", "", "0");
                return;
            }

            // Any open edit state is dropped before deleting.
            m_oprType = -1;

            int rowIndex = -1;
            try
            {
                // With no current cell this throws, and rowIndex becomes -1.
                rowIndex = dataGridViewEx1.CurrentCell.RowIndex;
            }
            catch
            {
                rowIndex = -1;
            }
            if (textBox0.Text == "" || rowIndex < 0)
            {
                m_context.MessageBoxEx("请先选择要删除的报价单!", "", "0");
                tabControlEx1.SelectTab(1);
                return;



            }
            // strID is only used for the prompt; the SQL below reads textBox0 again.
            string strID = textBox0.Text;


            string strHint = "你确定要删除报价单:" + strID;
            // Answering No leaves both the database and the list unchanged.
            if (m_context.MessageBoxEx(strHint, "提示!", "2") == DialogResult.No)
            {
                return;
            }

            string strSql = string.Format("delete from PURI14 where TA001='{0}'", SqlText(textBox0.Text));
            string strSqlDetail = string.Format("delete from PURI15 where TB001='{0}'", SqlText(textBox0.Text));
            int id = m_context.m_IDataBase.TransBegin();
            // The header is deleted first; the && skips the line delete if the header delete
            // fails. A delete that removes zero rows still passes.
            if (m_context.m_IDataBase.ExecuteNonquery(strSql, id)!=-1 && m_context.m_IDataBase.ExecuteNonquery(strSqlDetail, id)!=-1)
            {
                m_context.m_IDataBase.TransCommit(id);
                // The panel is cleared before the message, so the deleted quotation is no longer
                // shown.
                ClearButtonText();
                m_context.MessageBoxEx("删除成功","","0");
                // The list row is removed only after the commit. rowIndex was read before the
                // confirmation dialog was shown.
                this.dataGridViewEx1.Rows.RemoveAt(rowIndex);
            }
            else
            {
                // The rollback also restores the header if only the line delete failed.
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }
        //过滤数据
        private void btnQuery_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (q_table.enable_view == false)
            {
                m_context.MessageBoxEx("您没有查询的权限!", "", "0");
                return;
            }
            // The dialog is created once and the same instance is shown again on later queries.
            if (dlg == null) dlg = new frmQueryPur14(m_context);
            dlg.ShowDialog();
            if (dlg.DialogResult == DialogResult.OK)
            {
                // The dialog's SQL and values replace the current query, so Refresh reruns this
                // filter.
                m_strQueryNow = dlg.SQL;
                m_QueryValues = dlg.Values;
                ShowDataSet(m_strQueryNow);
                // An empty result would otherwise leave the previous quotation in the panel.
                if (this.dataGridViewEx1.RowCount == 0) ClearButtonText();
                // SelectRow(0) does nothing when the result is empty.
                SelectRow(0);
                // The list tab is shown so the user sees the result.
                tabControlEx1.SelectTab(1);
            }
        }

        #endregion

        private void dataGridViewEx1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (m_bLoading) return;
            try
            {
                // With exactly one row, RowEnter does not fire again when that row is clicked, so
                // the click reloads it here.
                if (this.dataGridViewEx1.RowCount == 1)
                {
                    // SelectRow runs for the single row whenever it is clicked and no load is in
                    // progress.
                    SelectRow(e.RowIndex);
                }
            }
            catch
            {
            }
        }

        private void toolTip2_Popup(object sender, PopupEventArgs e)
        {

        }

        /// <summary>
        /// Tab switching is blocked while adding or modifying.
        /// </summary>
        private void tabControlEx1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            try
            {
                if (m_oprType != -1)
                {
                    // Cancelling Selecting keeps the current tab; this covers clicks and every
                    // SelectTab call made while editing.
                    e.Cancel = true;
                }
            }
            catch (System.Exception err)
            {
                m_context.MessageBoxEx(err.ToString(), "", "0");
            }
        }

        private void dataGridViewEx1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // During an edit tabControlEx1_Selecting cancels this switch.
            tabControlEx1.SelectTab(0);
        }
        /// <summary>
        /// Loads the lines of one quotation into the line grid, ordered by TB005. Each unit cell
        /// gets the product's first unit, plus the second unit when MB006 is "1". The conversion
        /// rate is kept in the unit cell Tag.
        /// </summary>
        private void LoadPURI15(string strID)
        {
            try
            {
                // Result columns 0 to 9: product, name, spec, saved unit, price, first unit,
                // second-unit switch, second unit, rate and cost. The left join keeps a line whose
                // product is gone, with empty product fields.
                string strSql = string.Format("select TB002,MB002,MB003,TB003,TB004,MB005,MB006,MB007,MB008,MB013 FROM PURI15 LEFT JOIN INVI15 ON PURI15.TB002 = INVI15.MB001 where TB001='{0}' order by TB005 asc", SqlText(strID));
                System.Data.DataSet dataSet = m_context.m_IDataBase.GetDataSet(strSql);
                // A null result returns before the grid is cleared, so the previous lines stay on
                // screen.
                if (dataSet == null)
                {
                    return;
                }
                int count = dataSet.Tables[0].Rows.Count;
                // Existing lines are removed before the new ones are added.
                dataGridViewEx2.Rows.Clear();
                dataGridViewEx2.EnabledAutoSizeMode(false);
                for (int i = 0; i < count; i++)
                {
                    int rowIndex = this.dataGridViewEx2.Rows.Add();
                    // Raw values are stored here, so a database null stays a DBNull in the cell.
                    dataGridViewEx2[0, rowIndex].Value = dataSet.Tables[0].Rows[i][0];
                    dataGridViewEx2[1, rowIndex].Value = dataSet.Tables[0].Rows[i][1];
                    dataGridViewEx2[2, rowIndex].Value = dataSet.Tables[0].Rows[i][2];
                    string unit1 = dataSet.Tables[0].Rows[i][5].ToString();                 //定义好的第一单位
                    string changecode = dataSet.Tables[0].Rows[i][6].ToString();            //是否启用第二单位
                    string unit2 = dataSet.Tables[0].Rows[i][7].ToString();                 //定义好的第二单位
                    string xiaoshu = dataSet.Tables[0].Rows[i][8].ToString();               //换算率
                    string cost = dataSet.Tables[0].Rows[i][9].ToString();                  //成本价
                    DataGridViewRow gridRow = dataGridViewEx2.Rows[rowIndex];
                    ((DataGridViewComboBoxCell)gridRow.Cells[3]).Items.Clear();
                    ((DataGridViewComboBoxCell)gridRow.Cells[3]).Items.Add(unit1);
                    // Only the text "1" enables the second unit.
                    if (changecode == "1")
                    {
                        ((DataGridViewComboBoxCell)gridRow.Cells[3]).Items.Add(unit2);
                        // Tag is "1" when only one unit exists. ComboBox_SelectedIndexChanged
                        // divides by this Tag.
                        dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = xiaoshu;
                    }
                    else dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = "1";
                    // The saved unit from TB003 is compared with the product's current units
                    // below.
                    string orgunit = dataSet.Tables[0].Rows[i][3].ToString();
                    for (int j = 0; j < ((DataGridViewComboBoxCell)gridRow.Cells[3]).Items.Count; j++)
                    {
                        // The saved unit is only selected if it is still one of the product's
                        // units. Otherwise the cell stays empty and the line fails the unit check
                        // on save.
                        if (orgunit == ((DataGridViewComboBoxCell)gridRow.Cells[3]).Items[j].ToString())
                        {
                            dataGridViewEx2.Rows[rowIndex].Cells[3].Value = orgunit;
                        }
                    }
  
                    // The saved price goes into column 4 unchanged.
                    dataGridViewEx2[4, rowIndex].Value = dataSet.Tables[0].Rows[i][4];
                    // The Tag keeps the cost per first unit, and the Value shows the cost per
                    // selected unit.
                    dataGridViewEx2[5, rowIndex].Tag = cost;
                    dataGridViewEx2[5, rowIndex].Value = cost;
                    // When the second unit is saved, the shown cost is the first-unit cost divided
                    // by the rate. For example, 12.00 / 6 = 2.00.
                    if (orgunit == unit2 && changecode == "1")
                    {
                        double cost1;
                        double xiaoshu1;
                        // Both texts are parsed in the current culture; if either fails, the
                        // undivided cost set above stays.
                        if (double.TryParse(cost, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.CurrentInfo, out cost1)
                            && double.TryParse(xiaoshu, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.CurrentInfo, out xiaoshu1))
                        {
                            // The f2 format rounds to two decimals, for example 10 / 3 shows 3.33.
                            dataGridViewEx2[5, rowIndex].Value = string.Format("{0:f2}", cost1 / xiaoshu1);
                        }
                    }

                }//end for
            }
            catch
            {

            }
            // This runs outside the try, so auto-size comes back on even after an exception.
            dataGridViewEx2.EnabledAutoSizeMode(true);
        }

        private void PURI14_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Column 6 is the row button. On the trailing blank row it clears the cells. On any other
        /// row it removes that row.
        /// </summary>
        private void dataGridViewEx2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

            // Focusing the grid first ends any edit in another control.
            dataGridViewEx2.Focus();
            //增加或删除一行.
            try
            {
                // Clicks on the header row have RowIndex -1 and are ignored.
                if (dataGridViewEx2.Columns[e.ColumnIndex] is System.Windows.Forms.DataGridViewButtonColumn && e.RowIndex > -1 && e.ColumnIndex == 6)
                {
                    //加号按钮.
                    if (e.RowIndex == dataGridViewEx2.RowCount - 1)
                    {
                        // Runs up to ColumnCount - 1 so the button column itself is not cleared.
                        for (int x = 0; x < dataGridViewEx2.ColumnCount - 1; x++)
                        {
                            // Worked case: with 7 columns, cells 0 to 5 are cleared and the button
                            // cell 6 is left.
                            dataGridViewEx2[x, e.RowIndex].Value = null;
                        }
                    }
                    else
                    {
                        //减号按钮.
                        if (e.RowIndex < dataGridViewEx2.RowCount) dataGridViewEx2.Rows.RemoveAt(e.RowIndex);
                    }
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// A unit change in the line grid updates the current price column. Index 0 is the first
        /// unit and shows the stored cost. Any other index shows the cost divided by the rate. For
        /// example, 12.00 at rate 6 shows 2.00.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stays empty unless a cost is worked out below.
            string ghjcost = "";
            int rowcurrent = -1;
            try
            {
                // sender is the grid's editing ComboBox, hooked up in
                // dataGridViewEx2_EditingControlShowing.
                ComboBox c1 = sender as ComboBox;
                // The row comes from the grid's current cell, which is the unit cell being edited.
                rowcurrent = dataGridViewEx2.CurrentCell.RowIndex;
                int index = c1.SelectedIndex;
                if (index == 0)
                {
                    // The first unit shows the cost stored in the price cell Tag unchanged.
                    ghjcost = dataGridViewEx2[5, rowcurrent].Tag.ToString();
                }
                else
                {
                    string strCost = dataGridViewEx2[5, rowcurrent].Tag.ToString();
                    string strxiaoshu = dataGridViewEx2[3, rowcurrent].Tag.ToString();
                    double cost = double.Parse(strCost, System.Globalization.NumberStyles.Number);
                    // int.Parse takes whole rates only; a rate such as "2.5" throws, and the catch
                    // leaves the price empty.
                    int xiaoshu = int.Parse(strxiaoshu);
                    // Worked case: cost "10" and rate "4" give 10 / 4 = 2.50.
                    ghjcost = string.Format("{0:f2}", cost / xiaoshu);
                }
            }
            catch
            {

            }
            // A failed parse leaves ghjcost empty, which clears the price cell.
            if (rowcurrent != -1) dataGridViewEx2[5, rowcurrent].Value = ghjcost;
        }

        /// <summary>
        /// The grid reuses editing controls across cells. Handlers are removed before they are
        /// added again, so each event fires once, not once per edit.
        /// </summary>
        private void dataGridViewEx2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Column 0 uses the button editing control, so its picker button and text changes lead
            // to the product lookups.
            if (dataGridViewEx2.CurrentCell != null
                && dataGridViewEx2.CurrentCell.ColumnIndex == 0
                && dataGridViewEx2.CurrentCell.RowIndex != -1)
            {
                ((DataGridViewEditButtonEditingControl)e.Control).ButtonClick -= new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
                ((DataGridViewEditButtonEditingControl)e.Control).TextChanged -= new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
                ((DataGridViewEditButtonEditingControl)e.Control).ButtonClick += new DataGridViewEditButtonEditingControl.ButtonClickEvent(DataGridViewEditButton_Click);
                ((DataGridViewEditButtonEditingControl)e.Control).TextChanged += new DataGridViewEditButtonEditingControl.TextChangedEvent(DataGridViewEditButton_TextChanged);
            }
            if (dataGridViewEx2.CurrentCell != null
               && dataGridViewEx2.CurrentCell.ColumnIndex == 3
               && dataGridViewEx2.CurrentCell.RowIndex != -1)
            {
                // Only a combo box cell has a ComboBox editing control, so the cast below is
                // guarded by this name check.
                if (dataGridViewEx2.CurrentCell.GetType().Name == "DataGridViewComboBoxCell")
                {
                    ((ComboBox)e.Control).SelectedIndexChanged -= new EventHandler(ComboBox_SelectedIndexChanged);
                    ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
                }
            }
        }

        public void DataGridViewEditButton_TextChanged(int rowIndex, string strTextValue, System.EventArgs e)
        {

            // Every text change reported by the editing control runs one product lookup for that
            // row.
            GetProductInfo(rowIndex, strTextValue);

        }


        /// <summary>
        /// Opens the product picker. Several products come back separated by ';'. The first fills
        /// the row that was clicked, and each further product gets a new row. Each row starts with
        /// a quantity of "0".
        /// </summary>
        public void DataGridViewEditButton_Click(int rowIndex, string strTextValue, System.EventArgs e)
        {
            // The product picker opens in select mode with the typed text as its starting filter.
            IPluginReturn ret = m_context.evExcutePluginEx("InvPlugin", "SPT01", (int)PluginTypePara.sSelectMode, strTextValue, "", "", "", "", "", "", "");//选择商品弹出框
            if (ret != null)
            {
                if (ret.ResultOK == true)
                {
                    string strID = ret.ResultString1;       //返回的品号
                    if (strID != "")
                    {
                        string input = strID;
                        // Worked case: "A01;A02" fills the clicked row with A01 and adds a new row
                        // for A02.
                        string[] words = input.Split(';');
                        // Ending the edit of the new row commits it, so the cells written below
                        // belong to a real row.
                        dataGridViewEx2.EndEditOfNewRow(rowIndex);
                        int auu = 0;
                        foreach (string word in words)
                        {
                            if (auu != 0)
                            {
                                // While new rows are allowed, Rows.Add places the row above the
                                // trailing blank row.
                                rowIndex = dataGridViewEx2.Rows.Add();
                            }
                            // Convert.ToString turns a null cell into "", so only empty cells in
                            // column 4 get "0".
                            if (Convert.ToString(dataGridViewEx2.Rows[rowIndex].Cells[4].Value) == "")
                                dataGridViewEx2.Rows[rowIndex].Cells[4].Value = "0";
                            // Each product code fills its own row through the same lookup used for
                            // typed codes.
                            GetProductInfo(rowIndex, word);
                            auu++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a line from product strID, limited to MB023=0. An ID longer than 5 characters is
        /// also matched against MB009, which the product column tooltip calls a barcode. It returns
        /// true when a product was found.
        /// </summary>
        private bool GetProductInfo(int rowIndex, string strID)
        {
            bool bFind = false;
            string strSql = "";
            // Worked case: "12345" has 5 characters and is matched on MB001 only; "123456" is
            // matched on MB001 or MB009.
            if (strID.Length > 5)
                strSql = string.Format("select MB001,MB002,MB003,MB004,MB005,MB006,MB007,MB008,MB013,MB018 FROM INVI15 WHERE MB023=0 AND (MB001='{0}' or MB009='{1}')", SqlText(strID), SqlText(strID));
            else
                strSql = string.Format("select MB001,MB002,MB003,MB004,MB005,MB006,MB007,MB008,MB013,MB018 FROM INVI15 WHERE MB023=0 AND MB001='{0}'", SqlText(strID));
            // A null dataset or no rows leaves every field empty below.
            System.Data.DataSet dataSet = m_context.m_IDataBase.GetDataSet(strSql);
            string ghjID = "";
            string ghjName = "";
            string ghjGuige = "";
            string ghjMin = "";
            string ghjUnit1 = "";
            string ghjChangecode = "";
            string ghjUnit2 = "";
            string ghjXiaoshu = "";
            string ghjCost = "";
            // If several products match, the first row returned is used.
            if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
            {
                ghjID = dataSet.Tables[0].Rows[0][0].ToString();
                ghjName = dataSet.Tables[0].Rows[0][1].ToString();
                ghjGuige = dataSet.Tables[0].Rows[0][2].ToString();
                ghjMin = dataSet.Tables[0].Rows[0][3].ToString();
                ghjUnit1 = dataSet.Tables[0].Rows[0][4].ToString();
                ghjChangecode = dataSet.Tables[0].Rows[0][5].ToString();
                ghjUnit2 = dataSet.Tables[0].Rows[0][6].ToString();
                ghjXiaoshu = dataSet.Tables[0].Rows[0][7].ToString();
                ghjCost = dataSet.Tables[0].Rows[0][8].ToString();
                dataSet.Dispose();
                dataSet = null;

                bFind = true;

                // The new row is committed before the code cell is written.
                dataGridViewEx2.EndEditOfNewRow(rowIndex);
                //将编码填充到<商品编号>.
                this.dataGridViewEx2[0, rowIndex].Value = ghjID;
            }

            // The name already in the row is kept to detect whether the product changed.
            string old = this.dataGridViewEx2.Rows[rowIndex].Cells[1].Value == null ? "" : this.dataGridViewEx2.Rows[rowIndex].Cells[1].Value.ToString();
            // If the name is unchanged, the row is left alone, so an edit that does not change the
            // product keeps its chosen unit and price. A code that is not found with an empty name
            // also stops here.
            if (ghjName == old)
            {
                // This also returns false when the product was found but its name matches the
                // row's current name.
                return false;
            }
 
            // An unknown code writes an empty name and spec, which CheckBodyDataIsOK later
            // rejects.
            this.dataGridViewEx2[1, rowIndex].Value = ghjName;
            this.dataGridViewEx2[2, rowIndex].Value = ghjGuige;
                DataGridViewRow grow = dataGridViewEx2.Rows[rowIndex];
                ((DataGridViewComboBoxCell)grow.Cells[3]).Items.Clear();
                ((DataGridViewComboBoxCell)grow.Cells[3]).Items.Add(ghjUnit1);
                if (ghjChangecode == "1")
                {
                    ((DataGridViewComboBoxCell)grow.Cells[3]).Items.Add(ghjUnit2);
                    // The rate goes into the unit cell Tag and the base cost into the price cell
                    // Tag. ComboBox_SelectedIndexChanged reads both.
                    dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = ghjXiaoshu;
                }
                else dataGridViewEx2.Rows[rowIndex].Cells[3].Tag = "1";
                // The first unit is selected by default, so the price column shows the first-unit
                // cost.
                this.dataGridViewEx2[3, rowIndex].Value = ghjUnit1;
                this.dataGridViewEx2[5, rowIndex].Value = ghjCost;
                dataGridViewEx2.Rows[rowIndex].Cells[5].Tag = ghjCost;
            // Reaching here with bFind false means the code was not found and the row was emptied.
            return bFind;
        }

        /// <summary>
        /// Looks up supplier strID, limited to MA023=0, and shows its name in textBox2. textBox1 is
        /// written back with strID even when nothing is found. In that case the name is cleared,
        /// and that empty name is what blocks saving.
        /// </summary>
        private bool GetSupplierInfo(string strID)
        {
            bool bFind = false;
            // MA023=0 limits the lookup to suppliers with that flag; others count as not found.
            string strSql = string.Format("select MA001,MA002,MA003 FROM PURI01 WHERE MA023=0 AND MA001='{0}'", SqlText(strID));
            System.Data.DataSet dataSet = m_context.m_IDataBase.GetDataSet(strSql);
            string ghjID = "";
            string ghjName = "";
            if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
            {
                ghjID = dataSet.Tables[0].Rows[0][1].ToString();
                ghjName = dataSet.Tables[0].Rows[0][2].ToString();
                
                dataSet.Dispose();
                dataSet = null;

                bFind = true;
            }

            // Writing textBox1 raises textBox1_TextChanged, which calls this method once more with
            // the same ID.
            textBox1.Text = strID;
            // An empty name is what OnAdd and OnModify test to refuse a save.
            textBox2.Text = ghjName;

            return bFind;
        }

        private void SelectSupplier()
        {
            // The text in the supplier box is passed as the picker's starting filter.
            string strFilter = textBox1.Text;
            // The supplier picker opens in select mode and returns the chosen ID in ResultString1.
            IPluginReturn ret = m_context.evExcutePluginEx("PurPlugin", "SPL01", (int)PluginTypePara.sSelectMode, strFilter, "", "", "", "", "", "", "");//选择供应商弹出框
            if (ret != null)
            {
                if (ret.ResultOK == true)
                {
                    string strID = ret.ResultString1;       //返回的供应商ID
                    if (strID != "")
                    {
                        // The chosen ID is written into textBox1 and its name into textBox2.
                        GetSupplierInfo(strID);
                    }
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // button1 is enabled only in edit mode, by EnableButton.
            SelectSupplier();
        }

        private void dataGridViewEx2_CellLeave(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void dataGridViewEx1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Enter moves through number, then supplier, then the line grid. In the grid it moves from
        /// product code to unit, then to price, then to the next row. Returning true swallows the
        /// key so the grid does not also act on it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Only plain Enter is handled; any other key goes straight to the base class.
                if (keyData == Keys.Enter)
                {
                    if (textBox0.Focused)
                    {
                        // Enter moves from the number box to the supplier box.
                        textBox1.Focus();
                    }
                    else if (textBox1.Focused)
                    {
                        // An empty supplier name means the code did not match. Enter then opens
                        // the supplier picker and does not move on.
                        if (textBox2.Text == "")//文本框2显示的是对应编码的供应商名称.
                        {
                            // The picker fills textBox1 and textBox2 when the user picks a
                            // supplier.
                            SelectSupplier();
                        }
                        else
                        {
                            dataGridViewEx2.Focus();
                            // Setting the flag here lets the next Enter work in the grid even if
                            // the mouse is elsewhere.
                            m_dataGridViewFocused = true;
                        }
                    }
                    else if (comboBox1.Focused)
                    {
                        // Enter moves from quoter to date.
                        dateTimePicker1.Focus();
                    }
                    else if (m_dataGridViewFocused)
                    {
                        //在表身的某行顺序只按下  <回车键>   时，按《指定顺序》. 商品编码--单位--数量.--下一行
                        if (dataGridViewEx2.CurrentRow != null && dataGridViewEx2.CurrentCell != null)
                        {
                            //当前行
                            int row = dataGridViewEx2.CurrentRow.Index;
                            //当前列
                            int col = dataGridViewEx2.CurrentCell.ColumnIndex;
                            //保证可用性
                            if (row < 0)
                                return true;
                            ////根据当前列判断该如何做
                            if (col == 0 )//商品编码
                            {
                                // An empty product name means the code was not resolved, so Enter
                                // opens the product picker for the typed text.
                                if (dataGridViewEx2[1, row].Value != null && dataGridViewEx2[1, row].Value.ToString() != "")
                                {
                                    // A resolved product moves the cursor to the unit cell.
                                    dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[row].Cells[3];
                                }
                                else
                                {
                                    // A null code cell throws here; the catch then lets the base
                                    // class handle Enter.
                                    DataGridViewEditButton_Click(row, dataGridViewEx2[0, row].Value.ToString(), null);
                                }
                            }
                            else if (col == 3)//单位
                            {
                                // From the unit cell Enter moves to the price cell.
                                dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[row].Cells[4];
                            }
                            else if (col == 4)//数量
                            {
                                // On the last row the cursor stays where it is.
                                if (row < dataGridViewEx2.RowCount - 1)
                                {
                                    dataGridViewEx2.CurrentCell = dataGridViewEx2.Rows[row + 1].Cells[0];
                                }
                            }

                        }
                        


                        
                    }
                    // Returning true stops Enter from also reaching the focused control.
                    return true;
                }
            }
            catch
            {
            }

            // Reached for other keys and after an exception inside the Enter handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// The grid counts as focused for Enter handling only while the mouse is over it, or after
        /// Enter moved focus into it.
        /// </summary>
        private void dataGridViewEx2_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the grid with the mouse stops the grid Enter handling until the mouse or
            // Enter brings it back.
            m_dataGridViewFocused = false;
        }

        private void dataGridViewEx2_MouseEnter(object sender, EventArgs e)
        {
            m_dataGridViewFocused = true;
        }
        //供应商
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Each change to the supplier code, typed or set in code, runs one supplier lookup.
            GetSupplierInfo(textBox1.Text);
        }

           private string GetPersionName(string Id)
        {
            string strSql;
            System.Data.DataSet dataSet;
            // ADMI03 maps a user ID to a name, the same join LoadData uses for the approver
            // column.
            strSql = string.Format("select MD002 from ADMI03 where MD001='{0}'", SqlText(Id));
            dataSet = m_context.m_IDataBase.GetDataSet(strSql);
            string persionName = "";
            if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
            {
                persionName = dataSet.Tables[0].Rows[0][0].ToString();
                dataSet.Dispose();
                dataSet = null;
            }
            // An unknown ID gives an empty name.
            return persionName;
        }

           /// <summary>
           /// Sets the approval status. type 0 gives "Y" (approved), 1 gives "N" (open) and 2 gives
           /// "V" (voided). The user and today's date are saved as approver and approval date, and
           /// the current list row is updated to match.
           /// </summary>
           private void Verity(string strID, int type)
           {
               // With no quotation loaded there is nothing to update.
               if (strID == "") return;
               string strType = "";
               if (type == 0) strType = "Y";
               else if (type == 1) strType = "N";
               else if (type == 2) strType = "V";

               // The date is stored as yyyy-MM-dd text, for example 2024-03-05.
               string Time = string.Format("{0:0000}-{1:00}-{2:00}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
               // TA005 holds the status, TA008 the approver ID and TA009 the approval date.
               string strSql = "UPDATE PURI14 set TA005='{0}',TA008='{1}',TA009='{2}' where TA001='{3}'";
               // strType is one of three fixed letters, so it is written without SqlText.
               string strNewSql = string.Format(strSql, strType, SqlText(m_context.ErpUserID), Time, SqlText(strID));
               // This update runs outside a transaction; it must affect at least one row to count
               // as done.
               if (m_context.m_IDataBase.ExecuteNonquery(strNewSql) > 0)
               {
                   // ShowVerifyInfo switches the buttons to match the new status at once.
                   ShowVerifyInfo(strType);
                   // The list row updated is the list's current row, which SelectRow loaded into
                   // the panel.
                   int rowIndex = dataGridViewEx1.CurrentRow.Index;
                   // The approver box shows the user's name, while TA008 stores the ID.
                   textBox4.Text = GetPersionName(m_context.ErpUserID);
                   textBox5.Text = Time;

                   // Columns 6 to 8 are updated in place, so the list matches the database without
                   // a reload.
                   dataGridViewEx1[6, rowIndex].Value = strType;
                   dataGridViewEx1[7, rowIndex].Value = textBox4.Text;
                   dataGridViewEx1[8, rowIndex].Value = Time;


                   // Cancel-approve, type 1, shows no balloon.
                   if (type == 0)
                   {
                       SetToolTip(toolStrip1, "单据审核后将不能进行修改和删除.\r\n如果需要修改必须先撤销审核!", "审核成功!", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                       ShowToolTip(8000, true);
                   }
                   else if (type == 2)
                   {
                       SetToolTip(toolStrip1, "单据作废后将永久不能使用,如果是误操作请和客服联系!", "已作废成功!    ", UILibrary.BalloonToolTip.BalloonAlignment.BottomLeft);
                       ShowToolTip(8000, true);
                   }
               }
               else
               {
                   
                   m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
               }

           }
        private void btnVerify_Click(object sender, EventArgs e)
        {
            if (q_table.enable_verify == false)
            {
                m_context.MessageBoxEx("您没有审核的权限!", "", "0");
                //敬告:没有审核权限,如有需要请与管理员联系!
                return;
            }
            // With no number loaded the button does nothing.
            if (textBox0.Text == "") return;
            Verity(textBox0.Text, 0);
        }

        private void btnVerifyCancel_Click(object sender, EventArgs e)
        {

            if (q_table.enable_verifyCancel == false)
            {
                m_context.MessageBoxEx("您没有撤销审核的权限!", "", "0");
                return;
            }
            if (textBox0.Text == "") return;
            // Type 1 writes "N", which ShowVerifyInfo treats as open again.
            Verity(textBox0.Text, 1);
        }

        private void btnFreeze_Click(object sender, EventArgs e)
        {
            if (q_table.enable_freeze == false)
            {
                m_context.MessageBoxEx("您没有作废的权限!", "", "0");
                return;
            }
            if (textBox0.Text == "") return;
            // Voiding asks for confirmation; only Yes continues.
            string strMsg = string.Format("作废是个很严肃的问题,订单作废后将无法恢复!\r\n\r\n你确定要作废订单( {0} )吗?", textBox0.Text);
            if (m_context.MessageBoxEx(strMsg, "警告!", "2") == DialogResult.Yes)
            {
                Verity(textBox0.Text, 2);
            }
        }


        /// <summary>
        /// Hands printing to the print plugin under report key "PURI14" for quotation strCopID.
        /// SelectPrintDialog is passed on unchanged. The toolbar uses 0, the menu uses 1.
        /// </summary>
        private void OnPrint(string strCopID, bool bPreview, int SelectPrintDialog)
        {
            // The report key is passed where the other plugin calls pass their filter text.
            string strSQL = "PURI14";
            string strPrintState = bPreview ? "PRINT_PREVIEW" : "PRINT_ONLY";
            // The quotation number and "0" are passed to the print plugin with the state and
            // dialog flag.
            IPluginReturn ret = m_context.evExcutePluginEx("PrintPlugin", strPrintState, SelectPrintDialog, strSQL, strCopID, "0", "", "", "", "", "");//打印确认框
            if (ret != null)
            {
                if (ret.ResultOK == true)
                {
                }
            }
        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (q_table.enable_print == false)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }
            // Toolbar print prints directly with dialog flag 0.
            if (textBox0.Text != "") OnPrint(textBox0.Text, false, 0);
        }

        private void picVerify_MouseEnter(object sender, EventArgs e)
        {

        }

        private void picVerify_MouseLeave(object sender, EventArgs e)
        {

        }

        private void picVerify_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Asks the numbering rule for the next PURI14 number. An empty result opens the number box
        /// for typing by hand. A filled result locks the box. The values are only reset when the
        /// plugin answers with ResultOK.
        /// </summary>
        private void GetCodingNow()
        {
            // Both values are cleared on every call; only textBox0 and its lock wait for ResultOK.
            m_strCodingNow = "";
            m_strCodingIndex = "0";
            // Rule "PURI14" is asked for a number; mode 1 is passed as it stands.
            IPluginReturn ret = m_context.evExcutePluginEx("CmsPlugin", "GETCODING", 1, "PURI14", "", "", "", "", "", "", "");
            if (ret != null)
            {
                if (ret.ResultOK == true)
                {
                    m_strCodingNow = ret.ResultString1;
                    m_strCodingIndex = ret.ResultString2;
                    // The number is shown in the box so the user sees what will be saved.
                    textBox0.Text = m_strCodingNow;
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
        }
        /// <summary>
        /// Marks the generated number as used. This only happens while the number box still holds
        /// that number, so a number the user typed never uses up a rule slot.
        /// </summary>
        private bool UseCodingNow()
        {
            bool bRet = false;
            // A hand-typed or changed number never matches, so the rule slot is not used.
            if (textBox0.Text == m_strCodingNow)
            {
                // The index from GETCODING identifies which number is marked used.
                IPluginReturn ret = m_context.evExcutePluginEx("CmsPlugin", "USECODING", 1, "PURI14", m_strCodingIndex, "", "", "", "", "", "");
                if (ret != null)
                {
                    if (ret.ResultOK == true)
                    {
                        bRet = true;
                    }
                }
            }
            // False when the number differs or the plugin fails.
            return bRet;
        }

        private void mbtnPreview_Click(object sender, EventArgs e)
        {
            if (q_table.enable_print == false)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }
            // Menu preview opens the print preview with dialog flag 1.
            if (textBox0.Text != "") OnPrint(textBox0.Text, true, 1);
        }

        private void mbtnPrint_Click(object sender, EventArgs e)
        {
            if (q_table.enable_print == false)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }
            // Menu print uses dialog flag 1; toolbar print uses 0.
            if (textBox0.Text != "") OnPrint(textBox0.Text, false, 1);
        }

        /// <summary>
        /// Exports to a spreadsheet. From the list tab it writes the whole list. From the detail
        /// tab it writes two header rows, then the lines two rows below them, then a footer two
        /// rows after the last written row.
        /// </summary>
        private void mbtnToExcel2003_Click(object sender, EventArgs e)
        {
            // Ending the edit first commits a cell still being typed, so the export sees its
            // value.
            dataGridViewEx2.EndEditForSave();
            if (q_table.enable_print == false)
            {
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
                return;
            }
            // The output path is fixed, so each export writes over the previous file.
            string str = "c:\\123.xls";
            // The writer is created for the fixed path and prepared by ToExcel.
            ERP.Plugins.MyExcelWriter newExcel = new ERP.Plugins.MyExcelWriter(str);
            // A false result from ToExcel stops the export before anything is written.
            if (!newExcel.ToExcel(str))
            {
                return;
            }
            // BeginWrite and EndWrite wrap all writes below.
            newExcel.BeginWrite();

            // Tab index 1 is the list tab; any other tab exports the detail layout.
            if (tabControlEx1.SelectedIndex == 1)
            {
                // The whole list grid is written from row 0.
                newExcel.ExplortDateGridView(this.dataGridViewEx1, 0);
            }
            else
            {
                short rowIndex = 0;
                string strMsg = "";
                strMsg = label1.Text;
                // Row 0 holds number label and value in columns 0 and 1, quoter label and value in
                // columns 5 and 6.
                newExcel.WriteString(rowIndex, 0, strMsg);
                strMsg = this.textBox0.Text;
                newExcel.WriteString(rowIndex, 1, strMsg);
                strMsg = label3.Text;
                newExcel.WriteString(rowIndex, 5, strMsg);
                strMsg = this.comboBox1.Text;
                newExcel.WriteString(rowIndex, 6, strMsg);
                rowIndex++;

                strMsg = label2.Text;
                // Row 1 holds supplier label, code and name in columns 0 to 2, date label and date
                // in columns 5 and 6.
                newExcel.WriteString(rowIndex, 0, strMsg);
                strMsg = this.textBox1.Text;
                newExcel.WriteString(rowIndex, 1, strMsg);
                strMsg = this.textBox2.Text;
                newExcel.WriteString(rowIndex, 2, strMsg);
                strMsg = label26.Text;
                newExcel.WriteString(rowIndex, 5, strMsg);
                strMsg = this.dateTimePicker1.GetShortDateString();
                newExcel.WriteString(rowIndex, 6, strMsg);
      
                // Worked case: rowIndex goes from 1 to 3, so row 2 stays blank and the line grid
                // starts at row 3.
                rowIndex +=2;
                //单身的表名支取.
                newExcel.ExplortDateGridView(this.dataGridViewEx2, rowIndex);
                // The footer position comes from the row count after the lines are written, so it
                // moves down as the lines grow.
                rowIndex = newExcel.GetRowsCount();
                // Worked case: if GetRowsCount returns 8, the footer goes on row 10.
                rowIndex +=2;

                strMsg = label4.Text;
                // The footer holds remark, approver and approval date labels and values in columns
                // 0 to 6.
                newExcel.WriteString(rowIndex, 0, strMsg);
                strMsg = this.textBox3.Text;
                newExcel.WriteString(rowIndex, 1, strMsg);
                strMsg = label5.Text;
                newExcel.WriteString(rowIndex, 3, strMsg);
                strMsg = this.textBox4.Text;
                newExcel.WriteString(rowIndex, 4, strMsg);
                strMsg = label6.Text;
                newExcel.WriteString(rowIndex, 5, strMsg);
                strMsg = this.textBox5.Text;
                newExcel.WriteString(rowIndex, 6, strMsg);
            }
            // EndWrite finishes the file before the user is asked to open it.
            newExcel.EndWrite();


            if (m_context.MessageBoxEx("汇出完成,是否打开文件?", "提示", "2") == DialogResult.Yes)
            {
                try
                {
                    // Process.Start opens the file with its associated program; any failure is
                    // ignored.
                    System.Diagnostics.Process.Start(newExcel.GetFilePath());
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Releases the designer container and then the base form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; the form's controls are released by
            // the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the handlers: menu items reuse the toolbar handlers, F12
        /// saves and Ctrl+P prints, RowEnter and CellClick on the list load rows,
        /// EditingControlShowing hooks the line-grid editors, textBox1 TextChanged looks up the
        /// supplier and FormClosing turns closing into hiding. The line grid columns 0 to 6 are
        /// product code, name, spec, unit, price, current price and delete button, the indices the
        /// code reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PURI14));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnModify = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.mbtnPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtnFirest = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnPre = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnNext = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnLast = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtnRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnShowToolbar = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnShowStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtnOK = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtnVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnVerifyCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnFreeze = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnToExcel2003 = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnToExcel2007 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtnExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnQuery = new System.Windows.Forms.ToolStripButton();
            this.btnModify = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFirest = new System.Windows.Forms.ToolStripButton();
            this.btnPre = new System.Windows.Forms.ToolStripButton();
            this.btnNext = new System.Windows.Forms.ToolStripButton();
            this.btnLast = new System.Windows.Forms.ToolStripButton();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOK = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnVerify = new System.Windows.Forms.ToolStripButton();
            this.btnVerifyCancel = new System.Windows.Forms.ToolStripButton();
            this.btnFreeze = new System.Windows.Forms.ToolStripButton();
            this.tabControlEx1 = new UILibrary.WinControls.TabControlEx();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.picVerify = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new UILibrary.WinControls.DateTimePickerEx();
            this.textBox0 = new UILibrary.WinControls.TextBoxEx();
            this.textBox2 = new UILibrary.WinControls.TextBoxEx();
            this.textBox1 = new UILibrary.WinControls.TextBoxEx();
            this.label26 = new System.Windows.Forms.Label();
            this.comboBox1 = new UILibrary.WinControls.ComboBoxEx();
            this.dataGridViewEx2 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column5 = new UILibrary.DataGridViewEx.DataGridViewEditButtonColumn();
            this.Column25 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column16 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column19 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column17 = new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn();
            this.Column18 = new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn();
            this.Column15 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox5 = new UILibrary.WinControls.TextBoxEx();
            this.textBox4 = new UILibrary.WinControls.TextBoxEx();
            this.textBox3 = new UILibrary.WinControls.TextBoxEx();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControlEx1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picVerify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx2)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Location = new System.Drawing.Point(747, 0);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Location = new System.Drawing.Point(720, 0);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Location = new System.Drawing.Point(773, 0);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.menuStrip1.AutoSize = false;
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(214, 231, 247);
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(7, 27);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(804, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mbtnAdd,
            this.mbtnQuery,
            this.mbtnModify,
            this.mbtnDelete,
            this.toolStripSeparator,
            this.mbtnPrint,
            this.mbtnPreview,
            this.toolStripMenuItem1,
            this.mbtnFirest,
            this.mbtnPre,
            this.mbtnNext,
            this.mbtnLast,
            this.toolStripSeparator2,
            this.mbtnRefresh});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.fileToolStripMenuItem.Text = "文件(&F)";
            // 
            // mbtnAdd
            // 
            this.mbtnAdd.Image = ((System.Drawing.Image)(resources.GetObject("mbtnAdd.Image")));
            this.mbtnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mbtnAdd.Name = "mbtnAdd";
            this.mbtnAdd.Size = new System.Drawing.Size(136, 22);
            this.mbtnAdd.Text = "新增(&A)";
            this.mbtnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // mbtnQuery
            // 
            this.mbtnQuery.Image = Resource1.icon10;
            this.mbtnQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mbtnQuery.Name = "mbtnQuery";
            this.mbtnQuery.Size = new System.Drawing.Size(136, 22);
            this.mbtnQuery.Text = "查询(&Q)";
            this.mbtnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // mbtnModify
            // 
            this.mbtnModify.Image = Resource1.icon18;
            this.mbtnModify.Name = "mbtnModify";
            this.mbtnModify.Size = new System.Drawing.Size(136, 22);
            this.mbtnModify.Text = "修改(E)";
            this.mbtnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // mbtnDelete
            // 
            this.mbtnDelete.Image = Resource1.icon25;
            this.mbtnDelete.Name = "mbtnDelete";
            this.mbtnDelete.Size = new System.Drawing.Size(136, 22);
            this.mbtnDelete.Text = "删除";
            this.mbtnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(133, 6);
            // 
            // mbtnPrint
            // 
            this.mbtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("mbtnPrint.Image")));
            this.mbtnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mbtnPrint.Name = "mbtnPrint";
            this.mbtnPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.mbtnPrint.Size = new System.Drawing.Size(136, 22);
            this.mbtnPrint.Text = "打印";
            this.mbtnPrint.Click += new System.EventHandler(this.mbtnPrint_Click);
            // 
            // mbtnPreview
            // 
            this.mbtnPreview.Image = ((System.Drawing.Image)(resources.GetObject("mbtnPreview.Image")));
            this.mbtnPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mbtnPreview.Name = "mbtnPreview";
            this.mbtnPreview.Size = new System.Drawing.Size(136, 22);
            this.mbtnPreview.Text = "打印预览";
            this.mbtnPreview.Click += new System.EventHandler(this.mbtnPreview_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(133, 6);
            // 
            // mbtnFirest
            // 
            this.mbtnFirest.Image = Resource1.iconf;
            this.mbtnFirest.Name = "mbtnFirest";
            this.mbtnFirest.Size = new System.Drawing.Size(136, 22);
            this.mbtnFirest.Text = "第一条(&F)";
            this.mbtnFirest.Click += new System.EventHandler(this.btnFirest_Click);
            // 
            // mbtnPre
            // 
            this.mbtnPre.Image = Resource1.icon17;
            this.mbtnPre.Name = "mbtnPre";
            this.mbtnPre.Size = new System.Drawing.Size(136, 22);
            this.mbtnPre.Text = "上一条(&P)";
            this.mbtnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // mbtnNext
            // 
            this.mbtnNext.Image = Resource1.icon16;
            this.mbtnNext.Name = "mbtnNext";
            this.mbtnNext.Size = new System.Drawing.Size(136, 22);
            this.mbtnNext.Text = "下一条(&N)";
            this.mbtnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // mbtnLast
            // 
            this.mbtnLast.Image = Resource1.icon4;
            this.mbtnLast.Name = "mbtnLast";
            this.mbtnLast.Size = new System.Drawing.Size(136, 22);
            this.mbtnLast.Text = "最后一条(&L)";
            this.mbtnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(133, 6);
            // 
            // mbtnRefresh
            // 
            this.mbtnRefresh.Image = Resource1.rf;
            this.mbtnRefresh.Name = "mbtnRefresh";
            this.mbtnRefresh.Size = new System.Drawing.Size(136, 22);
            this.mbtnRefresh.Text = "刷新";
            this.mbtnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mbtnShowToolbar,
            this.mbtnShowStatus,
            this.toolStripSeparator4,
            this.mbtnOK,
            this.mbtnCancel,
            this.toolStripSeparator5,
            this.mbtnVerify,
            this.mbtnVerifyCancel,
            this.mbtnFreeze});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.editToolStripMenuItem.Text = "功能(&S)";
            // 
            // mbtnShowToolbar
            // 
            this.mbtnShowToolbar.Name = "mbtnShowToolbar";
            this.mbtnShowToolbar.Size = new System.Drawing.Size(118, 22);
            this.mbtnShowToolbar.Text = "工具栏";
            // 
            // mbtnShowStatus
            // 
            this.mbtnShowStatus.Name = "mbtnShowStatus";
            this.mbtnShowStatus.Size = new System.Drawing.Size(118, 22);
            this.mbtnShowStatus.Text = "状态栏";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(115, 6);
            // 
            // mbtnOK
            // 
            this.mbtnOK.Image = Resource1.icon33;
            this.mbtnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mbtnOK.Name = "mbtnOK";
            this.mbtnOK.ShortcutKeys = System.Windows.Forms.Keys.F12;
            this.mbtnOK.Size = new System.Drawing.Size(118, 22);
            this.mbtnOK.Text = "确定";
            this.mbtnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // mbtnCancel
            // 
            this.mbtnCancel.Image = Resource1.icon37;
            this.mbtnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mbtnCancel.Name = "mbtnCancel";
            this.mbtnCancel.Size = new System.Drawing.Size(118, 22);
            this.mbtnCancel.Text = "取消";
            this.mbtnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(115, 6);
            this.toolStripSeparator5.Visible = false;
            // 
            // mbtnVerify
            // 
            this.mbtnVerify.Image = Resource1.VerifyIcon;
            this.mbtnVerify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mbtnVerify.Name = "mbtnVerify";
            this.mbtnVerify.Size = new System.Drawing.Size(118, 22);
            this.mbtnVerify.Text = "单据审核";
            this.mbtnVerify.Visible = false;
            // 
            // mbtnVerifyCancel
            // 
            this.mbtnVerifyCancel.Image = Resource1.VerifyCancelIcon;
            this.mbtnVerifyCancel.Name = "mbtnVerifyCancel";
            this.mbtnVerifyCancel.Size = new System.Drawing.Size(118, 22);
            this.mbtnVerifyCancel.Text = "撤销审核";
            this.mbtnVerifyCancel.Visible = false;
            // 
            // mbtnFreeze
            // 
            this.mbtnFreeze.Image = Resource1.icon27;
            this.mbtnFreeze.Name = "mbtnFreeze";
            this.mbtnFreeze.Size = new System.Drawing.Size(118, 22);
            this.mbtnFreeze.Text = "单据作废";
            this.mbtnFreeze.Visible = false;
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mbtnToExcel2003,
            this.mbtnToExcel2007});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.toolsToolStripMenuItem.Text = "汇出(&E)";
            // 
            // mbtnToExcel2003
            // 
            this.mbtnToExcel2003.Name = "mbtnToExcel2003";
            this.mbtnToExcel2003.Size = new System.Drawing.Size(160, 22);
            this.mbtnToExcel2003.Text = "汇出到Excel";
            this.mbtnToExcel2003.Click += new System.EventHandler(this.mbtnToExcel2003_Click);
            // 
            // mbtnToExcel2007
            // 
            this.mbtnToExcel2007.Name = "mbtnToExcel2007";
            this.mbtnToExcel2007.Size = new System.Drawing.Size(160, 22);
            this.mbtnToExcel2007.Text = "汇出到Excel2007";
            this.mbtnToExcel2007.Visible = false;
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mbtnExit});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
            this.helpToolStripMenuItem.Text = "退出(&X)";
            // 
            // mbtnExit
            // 
            this.mbtnExit.Name = "mbtnExit";
            this.mbtnExit.Size = new System.Drawing.Size(112, 22);
            this.mbtnExit.Text = "退出(&x)";
            this.mbtnExit.Click += new System.EventHandler(this.mbtnExit_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(214, 231, 247);
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnQuery,
            this.btnModify,
            this.btnDelete,
            this.btnPrint,
            this.toolStripSeparator1,
            this.btnFirest,
            this.btnPre,
            this.btnNext,
            this.btnLast,
            this.btnRefresh,
            this.toolStripSeparator7,
            this.btnOK,
            this.btnCancel,
            this.toolStripSeparator8,
            this.btnVerify,
            this.btnVerifyCancel,
            this.btnFreeze});
            this.toolStrip1.Location = new System.Drawing.Point(8, 52);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(803, 36);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.Image = Resource1.icon1;
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(33, 33);
            this.btnAdd.Text = "新增";
            this.btnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAdd.ToolTipText = "新增";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.Image = Resource1.icon10;
            this.btnQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(33, 33);
            this.btnQuery.Text = "查询";
            this.btnQuery.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // btnModify
            // 
            this.btnModify.Image = Resource1.icon18;
            this.btnModify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(33, 33);
            this.btnModify.Text = "修改";
            this.btnModify.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = Resource1.icon25;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(33, 33);
            this.btnDelete.Text = "删除";
            this.btnDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = Resource1.icon11;
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(33, 33);
            this.btnPrint.Text = "打印";
            this.btnPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 36);
            // 
            // btnFirest
            // 
            this.btnFirest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFirest.Image = Resource1.iconf;
            this.btnFirest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFirest.Name = "btnFirest";
            this.btnFirest.Size = new System.Drawing.Size(23, 33);
            this.btnFirest.Text = "跳到第一条";
            this.btnFirest.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnFirest.Click += new System.EventHandler(this.btnFirest_Click);
            // 
            // btnPre
            // 
            this.btnPre.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPre.Image = Resource1.icon17;
            this.btnPre.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(23, 33);
            this.btnPre.Text = "上一条";
            this.btnPre.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // btnNext
            // 
            this.btnNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNext.Image = Resource1.icon16;
            this.btnNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(23, 33);
            this.btnNext.Text = "下一条";
            this.btnNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLast.Image = Resource1.icon4;
            this.btnLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(23, 33);
            this.btnLast.Text = "跳到最后一个";
            this.btnLast.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRefresh.Image = Resource1.rf;
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(23, 33);
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 36);
            // 
            // btnOK
            // 
            this.btnOK.Image = Resource1.icon33;
            this.btnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(33, 33);
            this.btnOK.Text = "保存";
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = Resource1.icon37;
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(33, 33);
            this.btnCancel.Text = "取消";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 36);
            // 
            // btnVerify
            // 
            this.btnVerify.Image = Resource1.VerifyIcon;
            this.btnVerify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(33, 33);
            this.btnVerify.Text = "审核";
            this.btnVerify.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnVerify.ToolTipText = "审核";
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // btnVerifyCancel
            // 
            this.btnVerifyCancel.Image = Resource1.VerifyCancelIcon;
            this.btnVerifyCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVerifyCancel.Name = "btnVerifyCancel";
            this.btnVerifyCancel.Size = new System.Drawing.Size(57, 33);
            this.btnVerifyCancel.Text = "撤销审核";
            this.btnVerifyCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnVerifyCancel.ToolTipText = "撤销审核";
            this.btnVerifyCancel.Click += new System.EventHandler(this.btnVerifyCancel_Click);
            // 
            // btnFreeze
            // 
            this.btnFreeze.Image = Resource1.icon27;
            this.btnFreeze.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFreeze.Name = "btnFreeze";
            this.btnFreeze.Size = new System.Drawing.Size(33, 33);
            this.btnFreeze.Text = "作废";
            this.btnFreeze.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnFreeze.ToolTipText = "作废";
            this.btnFreeze.Click += new System.EventHandler(this.btnFreeze_Click);
            // 
            // tabControlEx1
            // 
            this.tabControlEx1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlEx1.Controls.Add(this.tabPage1);
            this.tabControlEx1.Controls.Add(this.tabPage2);
            this.tabControlEx1.DisplayStyle = UILibrary.WinControls.TabStyle.Angled;
            this.tabControlEx1.DisplayStyleProvider.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.BorderColorHot = System.Drawing.SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.BorderColorSelected = System.Drawing.Color.FromArgb(127, 157, 185);
            this.tabControlEx1.DisplayStyleProvider.CloserColor = System.Drawing.Color.DarkGray;
            this.tabControlEx1.DisplayStyleProvider.FocusTrack = false;
            this.tabControlEx1.DisplayStyleProvider.HotTrack = true;
            this.tabControlEx1.DisplayStyleProvider.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tabControlEx1.DisplayStyleProvider.Opacity = 1F;
            this.tabControlEx1.DisplayStyleProvider.Overlap = 7;
            this.tabControlEx1.DisplayStyleProvider.Padding = new System.Drawing.Point(10, 3);
            this.tabControlEx1.DisplayStyleProvider.Radius = 10;
            this.tabControlEx1.DisplayStyleProvider.ShowTabCloser = false;
            this.tabControlEx1.DisplayStyleProvider.TextColor = System.Drawing.SystemColors.ControlText;
            this.tabControlEx1.DisplayStyleProvider.TextColorDisabled = System.Drawing.SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.TextColorSelected = System.Drawing.SystemColors.ControlText;
            this.tabControlEx1.HotTrack = true;
            this.tabControlEx1.Location = new System.Drawing.Point(7, 91);
            this.tabControlEx1.Name = "tabControlEx1";
            this.tabControlEx1.SelectedIndex = 0;
            this.tabControlEx1.Size = new System.Drawing.Size(804, 411);
            this.tabControlEx1.TabIndex = 10;
            this.tabControlEx1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlEx1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.BackgroundImage = Resource1.Page;
            this.tabPage1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabPage1.Controls.Add(this.picVerify);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.dateTimePicker1);
            this.tabPage1.Controls.Add(this.textBox0);
            this.tabPage1.Controls.Add(this.textBox2);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Controls.Add(this.label26);
            this.tabPage1.Controls.Add(this.comboBox1);
            this.tabPage1.Controls.Add(this.dataGridViewEx2);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.textBox5);
            this.tabPage1.Controls.Add(this.textBox4);
            this.tabPage1.Controls.Add(this.textBox3);
            this.tabPage1.Font = new System.Drawing.Font("宋体", 9F);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(796, 385);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "详细字段";
            this.tabPage1.ToolTipText = "订单的详细内容以及编写等.";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // picVerify
            // 
            this.picVerify.BackgroundImage = Resource1.Verify;
            this.picVerify.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picVerify.Location = new System.Drawing.Point(489, 15);
            this.picVerify.Name = "picVerify";
            this.picVerify.Size = new System.Drawing.Size(66, 50);
            this.picVerify.TabIndex = 55;
            this.picVerify.TabStop = false;
            this.picVerify.Visible = false;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("宋体", 5.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(200, 43);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(27, 23);
            this.button1.TabIndex = 47;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 53;
            this.label2.Text = "供应商编号";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(5, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 16);
            this.label1.TabIndex = 52;
            this.label1.Text = "单据编号";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(591, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.TabIndex = 54;
            this.label3.Text = "报价人";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePicker1.BackDisabledColor = System.Drawing.SystemColors.Window;
            this.dateTimePicker1.ForeColor = System.Drawing.Color.FromArgb(49, 108, 197);
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(653, 42);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(88, 21);
            this.dateTimePicker1.TabIndex = 50;
            // 
            // textBox0
            // 
            this.textBox0.BackColor = System.Drawing.Color.DarkTurquoise;
            this.textBox0.ForeColor = System.Drawing.Color.FromArgb(49, 108, 197);
            this.textBox0.Location = new System.Drawing.Point(70, 16);
            this.textBox0.Name = "textBox0";
            this.textBox0.Size = new System.Drawing.Size(123, 21);
            this.textBox0.TabIndex = 45;
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox2.ForeColor = System.Drawing.Color.FromArgb(49, 108, 197);
            this.textBox2.Location = new System.Drawing.Point(232, 44);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(249, 21);
            this.textBox2.TabIndex = 48;
            this.textBox2.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.textBox1.ForeColor = System.Drawing.Color.FromArgb(49, 108, 197);
            this.textBox1.Location = new System.Drawing.Point(70, 43);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(123, 21);
            this.textBox1.TabIndex = 46;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label26
            // 
            this.label26.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label26.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label26.Location = new System.Drawing.Point(583, 44);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(64, 16);
            this.label26.TabIndex = 51;
            this.label26.Text = "报价日期";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.comboBox1.Enabled = false;
            this.comboBox1.ForeColor = System.Drawing.Color.FromArgb(49, 108, 197);
            this.comboBox1.ItemHeight = 12;
            this.comboBox1.Location = new System.Drawing.Point(651, 14);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(88, 20);
            this.comboBox1.TabIndex = 49;
            // 
            // dataGridViewEx2
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightCyan;
            this.dataGridViewEx2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewEx2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewEx2.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridViewEx2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewEx2.CausesValidation = false;
            this.dataGridViewEx2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEx2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column5,
            this.Column25,
            this.Column16,
            this.Column19,
            this.Column17,
            this.Column18,
            this.Column15});
            this.dataGridViewEx2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx2.Location = new System.Drawing.Point(11, 75);
            this.dataGridViewEx2.Name = "dataGridViewEx2";
            this.dataGridViewEx2.RowTemplate.Height = 23;
            this.dataGridViewEx2.Size = new System.Drawing.Size(773, 263);
            this.dataGridViewEx2.TabIndex = 43;
            this.dataGridViewEx2.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx2_CellContentClick);
            this.dataGridViewEx2.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx2_CellLeave);
            this.dataGridViewEx2.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewEx2_EditingControlShowing);
            this.dataGridViewEx2.MouseEnter += new System.EventHandler(this.dataGridViewEx2_MouseEnter);
            this.dataGridViewEx2.MouseLeave += new System.EventHandler(this.dataGridViewEx2_MouseLeave);
            // 
            // Column5
            // 
            this.Column5.FillWeight = 200F;
            this.Column5.HeaderText = "品号";
            this.Column5.Name = "Column5";
            this.Column5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column5.ToolTipText = "可以在品号栏直接输入品号或条码都行.";
            // 
            // Column25
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.Column25.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column25.FillWeight = 400F;
            this.Column25.HeaderText = "品名";
            this.Column25.Name = "Column25";
            this.Column25.ReadOnly = true;
            this.Column25.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column25.Width = 250;
            // 
            // Column16
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.Column16.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column16.FillWeight = 200F;
            this.Column16.HeaderText = "规格";
            this.Column16.Name = "Column16";
            this.Column16.ReadOnly = true;
            this.Column16.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column19
            // 
            this.Column19.DividerWidth = 1;
            this.Column19.FillWeight = 150F;
            this.Column19.HeaderText = "单位";
            this.Column19.Name = "Column19";
            this.Column19.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column19.Width = 60;
            // 
            // Column17
            // 
            this.Column17.DecimalLength = 2;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "F2";
            this.Column17.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column17.FillWeight = 150F;
            this.Column17.HeaderText = "单价";
            this.Column17.IsReadOnly = false;
            this.Column17.Name = "Column17";
            this.Column17.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column17.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column17.Width = 60;
            // 
            // Column18
            // 
            this.Column18.DecimalLength = 2;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            dataGridViewCellStyle5.Format = "F2";
            this.Column18.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column18.FillWeight = 150F;
            this.Column18.HeaderText = "当前售价";
            this.Column18.IsReadOnly = false;
            this.Column18.Name = "Column18";
            this.Column18.ReadOnly = true;
            this.Column18.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column18.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column15
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.NullValue = "删除";
            this.Column15.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column15.FillWeight = 50F;
            this.Column15.HeaderText = "";
            this.Column15.Name = "Column15";
            this.Column15.Width = 50;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(635, 346);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 16);
            this.label6.TabIndex = 42;
            this.label6.Text = "审核日期";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(499, 347);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 16);
            this.label5.TabIndex = 42;
            this.label5.Text = "审核人";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(9, 347);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 16);
            this.label4.TabIndex = 42;
            this.label4.Text = "备注";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox5
            // 
            this.textBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox5.BackColor = System.Drawing.Color.White;
            this.textBox5.Enabled = false;
            this.textBox5.ForeColor = System.Drawing.Color.FromArgb(49, 108, 197);
            this.textBox5.Location = new System.Drawing.Point(694, 341);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(88, 21);
            this.textBox5.TabIndex = 9;
            // 
            // textBox4
            // 
            this.textBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox4.BackColor = System.Drawing.Color.White;
            this.textBox4.Enabled = false;
            this.textBox4.ForeColor = System.Drawing.Color.FromArgb(49, 108, 197);
            this.textBox4.Location = new System.Drawing.Point(554, 345);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(75, 21);
            this.textBox4.TabIndex = 8;
            // 
            // textBox3
            // 
            this.textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox3.BackColor = System.Drawing.Color.White;
            this.textBox3.ForeColor = System.Drawing.Color.FromArgb(49, 108, 197);
            this.textBox3.Location = new System.Drawing.Point(56, 345);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(439, 21);
            this.textBox3.TabIndex = 7;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridViewEx1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(796, 385);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "信息浏览";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.LightCyan;
            this.dataGridViewEx1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewEx1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewEx1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridViewEx1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewEx1.CausesValidation = false;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEx1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column7,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column9,
            this.Column10,
            this.Column6,
            this.Column8});
            this.dataGridViewEx1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx1.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.Size = new System.Drawing.Size(790, 382);
            this.dataGridViewEx1.TabIndex = 10;
            this.dataGridViewEx1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx1_CellClick);
            this.dataGridViewEx1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx1_CellContentClick);
            this.dataGridViewEx1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx1_CellDoubleClick);
            this.dataGridViewEx1.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx1_RowEnter);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "报价单编号";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column1.Width = 120;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "供应商编号";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // Column2
            // 
            dataGridViewCellStyle8.NullValue = null;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle8;
            this.Column2.HeaderText = "供应商名称";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 90;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "报价人";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 70;
            // 
            // Column4
            // 
            dataGridViewCellStyle9.Format = "F0";
            this.Column4.DefaultCellStyle = dataGridViewCellStyle9;
            this.Column4.HeaderText = "报价日期";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Column9
            // 
            this.Column9.HeaderText = "备注";
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            // 
            // Column10
            // 
            this.Column10.HeaderText = "审核码";
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "审核人";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column6.Width = 80;
            // 
            // Column8
            // 
            this.Column8.HeaderText = "审核日期";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.BackColor = System.Drawing.Color.FromArgb(214, 231, 247);
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3,
            this.toolStripStatusLabel4});
            this.statusStrip1.Location = new System.Drawing.Point(7, 501);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(804, 22);
            this.statusStrip1.TabIndex = 11;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(4, 17);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(648, 17);
            this.toolStripStatusLabel2.Spring = true;
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(57, 17);
            this.toolStripStatusLabel3.Text = "当前记录";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.AutoSize = false;
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(80, 17);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 500;
            this.toolTip1.InitialDelay = 4500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // PURI14
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(819, 532);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.tabControlEx1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PURI14";
            this.Text = "供应商报价单录入及查询";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PURI14_FormClosing);
            this.Load += new System.EventHandler(this.PURI14_Load);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            this.Controls.SetChildIndex(this.statusStrip1, 0);
            this.Controls.SetChildIndex(this.tabControlEx1, 0);
            this.Controls.SetChildIndex(this.menuStrip1, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControlEx1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picVerify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx2)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mbtnAdd;
        private System.Windows.Forms.ToolStripMenuItem mbtnQuery;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem mbtnDelete;
        private System.Windows.Forms.ToolStripMenuItem mbtnPrint;
        private System.Windows.Forms.ToolStripMenuItem mbtnPreview;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mbtnShowToolbar;
        private System.Windows.Forms.ToolStripMenuItem mbtnShowStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mbtnOK;
        private System.Windows.Forms.ToolStripMenuItem mbtnCancel;
        private System.Windows.Forms.ToolStripMenuItem mbtnVerify;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mbtnVerifyCancel;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mbtnToExcel2003;
        private System.Windows.Forms.ToolStripMenuItem mbtnToExcel2007;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mbtnExit;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripButton btnQuery;
        private System.Windows.Forms.ToolStripButton btnModify;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnPrint;
        private System.Windows.Forms.ToolStripButton btnFirest;
        private System.Windows.Forms.ToolStripButton btnNext;
        private System.Windows.Forms.ToolStripButton btnPre;
        private System.Windows.Forms.ToolStripButton btnLast;
        private System.Windows.Forms.ToolStripButton btnOK;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnVerify;
        private System.Windows.Forms.ToolStripButton btnFreeze;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem mbtnFreeze;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.ToolStripMenuItem mbtnModify;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mbtnFirest;
        private System.Windows.Forms.ToolStripMenuItem mbtnPre;
        private System.Windows.Forms.ToolStripMenuItem mbtnNext;
        private System.Windows.Forms.ToolStripMenuItem mbtnLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private UILibrary.WinControls.TabControlEx tabControlEx1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ToolStripButton btnVerifyCancel;
        private System.Windows.Forms.ToolStripMenuItem mbtnRefresh;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// List grid with nine read-only columns in the order of the LoadData query.
        /// </summary>
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Approval date, filled from TA009 and by Verity.
        /// </summary>
        private UILibrary.WinControls.TextBoxEx textBox5;
        /// <summary>
        /// Approver name, filled from ADMI03.MD002 and by Verity.
        /// </summary>
        private UILibrary.WinControls.TextBoxEx textBox4;
        /// <summary>
        /// Remark saved to TA010.
        /// </summary>
        private UILibrary.WinControls.TextBoxEx textBox3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Stamp image shown for approved or voided quotations by ShowVerifyInfo.
        /// </summary>
        private System.Windows.Forms.PictureBox picVerify;
        /// <summary>
        /// Opens the supplier picker; enabled only in edit mode.
        /// </summary>
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Quotation date saved to TA004 as short date text.
        /// </summary>
        private UILibrary.WinControls.DateTimePickerEx dateTimePicker1;
        /// <summary>
        /// Quotation number TA001, the key for header and lines.
        /// </summary>
        private UILibrary.WinControls.TextBoxEx textBox0;
        /// <summary>
        /// Read-only supplier name looked up from PURI01; an empty value blocks saving.
        /// </summary>
        private UILibrary.WinControls.TextBoxEx textBox2;
        /// <summary>
        /// Supplier code saved to TA002; each text change looks up the name.
        /// </summary>
        private UILibrary.WinControls.TextBoxEx textBox1;
        private System.Windows.Forms.Label label26;
        /// <summary>
        /// Quoter text saved to TA003.
        /// </summary>
        private UILibrary.WinControls.ComboBoxEx comboBox1;
        /// <summary>
        /// Line grid for PURI15 rows; editable only in edit mode.
        /// </summary>
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx2;
        /// <summary>
        /// Product code column, index 0, with a picker button in its editor.
        /// </summary>
        private UILibrary.DataGridViewEx.DataGridViewEditButtonColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column25;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column16;
        /// <summary>
        /// Unit column, index 3; each cell gets its own unit list and keeps the rate in its Tag.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn Column19;
        /// <summary>
        /// Price column, index 4, saved to TB004 and required to be above zero.
        /// </summary>
        private UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn Column17;
        /// <summary>
        /// Cost column, index 5, read-only; its Tag keeps the first-unit cost.
        /// </summary>
        private UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn Column18;
        /// <summary>
        /// Delete button column, index 6, shown only in edit mode.
        /// </summary>
        private System.Windows.Forms.DataGridViewButtonColumn Column15;
    }
}
