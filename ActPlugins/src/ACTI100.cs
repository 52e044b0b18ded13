/*
 * Shows a cash-flow ledger: a tree on the left picks an asset account or an income/expense
 * category, two date pickers set the range, and the grid lists matching ACTI100 rows with income
 * and expense totals below. LoadData resets the mode and the month and builds the tree.
 * LoadTreeType0 or LoadTreeType1 fills the tree from INVI100 or ACTI01 and ends by selecting the
 * root, whose AfterSelect runs Search. Search turns the selected node's tag or text, the dates and
 * the void checkbox into SQL and hands it to ShowDataSet, which formats each row and sums the
 * amounts. All of these share m_bEnableSerch, which is switched off while the tree or the start
 * date changes and back on just before the one change that should query; a row's button cell or a
 * double-click opens its source document through the plugin context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.DataGridViewEx;
using UILibrary.WinControls;

namespace ActPlugins {
    /// <summary>
    /// Hidden-on-close ledger form. Browses cash-flow entries by asset account or by income/expense
    /// category over a date range. m_bEnableSerch decides whether date and tree changes run a
    /// query.
    /// </summary>
    public class ACTI100 : UILibrary.SkinForm.VistaSkinForm {

        private         UILibrary.WinControls.TabControlEx tabControlEx1;
        private         System.Windows.Forms.TabPage tabPage1;
        private         UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private         UILibrary.WinControls.VistaButton vistaButton1;
        private         UILibrary.WinControls.TreeViewEx treeViewEx1;
        private         System.Windows.Forms.Label label1;
        private         UILibrary.WinControls.DateTimePickerEx dateTimePickerEx2;
        private         UILibrary.WinControls.DateTimePickerEx dateTimePickerEx1;
        private         System.Windows.Forms.Label label2;
        private         UILibrary.WinControls.VistaButton vistaButton2;
        private         System.Windows.Forms.RadioButton radioButton1;
        private         System.Windows.Forms.RadioButton radioButton2;
        private         System.Windows.Forms.CheckBox checkBox1;
        private         System.Windows.Forms.Label label3;
        private         UILibrary.WinControls.TextBoxEx textBoxEx1;
        private         System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private         System.Windows.Forms.ToolStripMenuItem TlMenuItem1;
        private         System.Windows.Forms.ToolStripMenuItem TlMenuItem2;
        private         System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private         System.Windows.Forms.ToolStripMenuItem TlMenuItem3;
        private         System.Windows.Forms.ToolStripMenuItem TlMenuItem4;
        private         System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private         System.Windows.Forms.ToolStripMenuItem TlMenuItem5;
        private         System.Windows.Forms.ToolStripMenuItem TlMenuItem6;
        private         System.Windows.Forms.ToolStripMenuItem TlMenuItem7;
        private         System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        /// <summary>
        /// The menu items map to ranges by the handlers wired to them, not by their names:
        /// TlMenuItem8, for instance, runs 本年ToolStripMenuItem_Click.
        /// </summary>
        private         System.Windows.Forms.ToolStripMenuItem TlMenuItem8;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        /// <summary>
        /// Grid column 10; ShowDataSet ticks it for rows whose MI011 is "V".
        /// </summary>
        private         System.Windows.Forms.DataGridViewCheckBoxColumn Column11;
        private         System.Windows.Forms.DataGridViewTextBoxColumn Column12;
        /// <summary>
        /// Grid column 12 and the only button column; clicks on its "..." cells are the ones
        /// CellContentClick acts on.
        /// </summary>
        private         System.Windows.Forms.DataGridViewButtonColumn Column17;
        /// <summary>
        /// Supplies m_IDataBase for every query here and evExcutePluginEx for opening source
        /// documents, so it must be set before LoadData or any search runs.
        /// </summary>
        public IPluginContext m_context = null;
        /// <summary>
        /// Starts true. The tree loaders and each date-range setter turn it off for intermediate
        /// changes and on again just before the last one, so a batch of changes runs one query;
        /// Search returns early while it is off.
        /// </summary>
        private bool m_bEnableSerch = true;

        /// <summary>
        /// Only stores the context and builds the controls; nothing is queried until LoadData or a
        /// control event runs.
        /// </summary>
        public ACTI100(IPluginContext context) {
            this.m_context = context;
            this.InitializeComponent();
        }
        #region 加载事件
        /// <summary>
        /// Resets the view to asset mode and the current month, then rebuilds the tree. The form is
        /// hidden rather than closed, so this can run again on the same instance.
        /// </summary>
        public void LoadData() {
            //默认按资金类型
            this.radioButton1.Checked = true;
            //默认查询全部
            DateTime dt = DateTime.Now;
            // Gives the first day of the current month; on day 15, AddDays(-14) lands on day 1.
            DateTime d1Date = dt.AddDays(1 - dt.Day);
            // Day 1 plus one month minus one day is the last day of this month, so 28, 29, 30 or
            // 31 all come out right.
            DateTime d2Date = d1Date.AddMonths(1).AddDays(-1);

            // The start date is set with searching off, so it does not query with the old end
            // date. Setting the end date with searching on then runs one search. If the end date
            // is unchanged, no ValueChanged fires and no search runs from here.
            m_bEnableSerch = false;
            this.dateTimePickerEx1.Value = d1Date;
            m_bEnableSerch = true;
            // When the end date does change, that search uses whatever node is selected before
            // LoadTree rebuilds the tree, and the rebuild's root selection then searches a second
            // time.
            this.dateTimePickerEx2.Value = d2Date;
            //加载树
            this.LoadTree();
        }
        /// <summary>
        /// The handler does not look at CloseReason, so each close request that reaches FormClosing
        /// becomes a hide.
        /// </summary>
        private void INVI100_FormClosing(object sender, FormClosingEventArgs e) {
            // Cancelling the close and hiding keeps the instance, its tree and its grid alive for
            // the next LoadData.
            e.Cancel = true;
            this.Visible = false;
        }
        /// <summary>
        /// The try block is empty, so every key goes straight to the base form's handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            try {
            } catch {
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #region 方法事件
        /// <summary>
        /// Shared Click handler of both date labels; its body is empty.
        /// </summary>
        private void label1_Click(object sender, EventArgs e) {

        }
        /// <summary>
        /// Both radio buttons are wired here, so one switch fires twice: once for the button losing
        /// its check and once for the one gaining it. LoadTree reads radioButton1 each time, so
        /// both calls build the same tree.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e) {
            // The tree rebuild ends by selecting its root, which triggers the search. Leaving
            // searching off here keeps the cleared tree from being queried half-built.
            m_bEnableSerch = false;
            this.LoadTree();
        }
        private void vistaButton2_Click(object sender, EventArgs e) {
            // An explicit click turns searching back on, even if a failed tree load left it off.
            m_bEnableSerch = true;
            this.Search();
        }
        /// <summary>
        /// Builds the WHERE clause from the date pickers, the selected tree node and the void
        /// checkbox, then refills the grid. When no node is selected, no search runs.
        /// </summary>
        private void Search() {
            // Callers that change several inputs in a row depend on this early exit, because each
            // input's event ends up here.
            if (!m_bEnableSerch) return;
            //获取查询条件

            string strWhere0 = string.Format(" MI002>='{0}' AND MI002<='{1}' ",
                   dateTimePickerEx1.GetShortDateString(), dateTimePickerEx2.GetShortDateString());
            // In asset mode, root "200" means all assets and "201" is the fixed-asset group. Other
            // nodes are filtered by their visible text against MI003. Category mode uses its own
            // tags, listed below.
            TreeNode node = treeViewEx1.SelectedNode;
            if (node == null) return;
            // A null tag becomes "", which matches none of the fixed tags below and so falls
            // through to the text filter; the untagged nodes built in InitializeComponent would,
            // in asset mode, give MI003='现金' for the 现金 node.
            string strNodeTag = node.Tag == null ? "" : node.Tag.ToString();
            string strNodeText = node.Text;
            string strWhere = "";
            //按类型查找
            if (radioButton1.Checked) {
                // The whole-tree views always leave out MI004 types 502 to 505.
                if (strNodeTag == "200") {
                    strWhere = " (MI004<>'502' AND MI004<>'503' AND MI004<>'504' AND MI004<>'505') ";
                  
                } else if (strNodeTag == "201") {
                    // "201" drops cash and fixed-asset rows by account name, as well as types 502
                    // to 505.
                    strWhere = " (MI003 <>'现金' AND MI003<>'固定资产' AND MI004<>'502' AND MI004<>'503' AND MI004<>'504' AND MI004<>'505' ) ";
                } else {
                    // Single quotes in the node text are doubled so the text stays inside the SQL
                    // literal; O'Neil becomes O''Neil.
                    strWhere = string.Format(" MI003='{0}' ", strNodeText.Replace("'", "''"));
                }
            } else if (radioButton2.Checked) {
                // Category tags: "ALL" is the root, "1" and "2" are the income and expense groups,
                // and the fixed codes map straight to MI004. Any other node, including rows loaded
                // from ACTI01 whose tag is their type name, filters MI005 by its text.
                if (strNodeTag == "ALL") {
                    strWhere = " (MI004<>'502' AND MI004<>'503' AND MI004<>'504' AND MI004<>'505') ";
                } else if (strNodeTag == "1") {
                    // The 收入 group (tag "1") gives MI004 in 101, 200 or 300: the codes of its two
                    // fixed children plus 300, the code ShowDataSet labels 收入.
                    strWhere = " (MI004='101' OR MI004='200' OR MI004='300') ";
                } else if (strNodeTag == "2") {
                    // The 支出 group (tag "2") mirrors it with 100 and 201 from its fixed children
                    // and 301, the code ShowDataSet labels 支出.
                    strWhere = " (MI004='100' OR MI004='201' OR MI004='301') ";
                } else if (strNodeTag == "200" || strNodeTag == "201" || strNodeTag == "100" || strNodeTag == "101" || strNodeTag == "400") {
                    // Here tag "200" is the 销售收款 leaf and gives MI004='200', while in asset mode
                    // the same tag is the root, so the radio button decides what a tag means. Tag
                    // "400" is the 流转 node and matches code 400 only, not 401.
                    strWhere = string.Format(" MI004='{0}' ", strNodeTag);
                } else {
                    // A leaf loaded from ACTI01 shows IK002, so its rows appear only when MI005
                    // holds exactly that category name.
                    strWhere = string.Format(" MI005='{0}' ", strNodeText.Replace("'", "''"));
                }
            }
            // The date condition is always present, so the category part is joined with AND only
            // when it is non-empty.
            if (strWhere != "") strWhere = strWhere0 + " AND " + strWhere; else strWhere = strWhere0;
            // For the asset root the final condition is the date range AND the 502 to 505
            // exclusion; for a leaf named 现金 it is the date range AND MI003='现金'. The LEFT JOIN
            // adds ADMI03.MD002 as the tenth selected column.
            string sql = string.Format("select MI002,MI003,MI004,MI005,MI008,MI009,MI019,MI010,MI017,MD002,MI011,MI007 " +
                     "from ACTI100 LEFT JOIN ADMI03 ON ACTI100.MI012 = ADMI03.MD001 where MI011='Y' AND {0} order by MI003, MI002,SID", strWhere);
            // Ticking the void checkbox widens the status filter from 'Y' to 'Y' or 'V'. The query
            // is otherwise identical, so both strings must be kept in step. The ORDER BY sorts by
            // account, then date, then SID.
            if (this.checkBox1.Checked) {
                // checkBox1 has no change handler, so ticking it takes effect only when the next
                // search runs from the button, a date or the tree.
                sql = string.Format("select MI002,MI003,MI004,MI005,MI008,MI009,MI019,MI010,MI017,MD002,MI011,MI007 " +
                         "from ACTI100 LEFT JOIN ADMI03 ON ACTI100.MI012 = ADMI03.MD001 where (MI011='Y' OR MI011='V') AND {0}  order by MI003, MI002,SID", strWhere);
            }
            ShowDataSet(sql);
        }

        /// <summary>
        /// Both loaders clear and refill treeViewEx1 and finish by selecting the root, so this also
        /// refreshes the grid unless the tree query fails.
        /// </summary>
        public void LoadTree() {
            if (radioButton1.Checked) {
                LoadTreeType0();
            } else
                LoadTreeType1();
        }
        /// <summary>
        /// Category tree. Fixed nodes for the sale and purchase codes come first, followed by
        /// ACTI01 rows whose first column is exactly "收入" or "支出". Rows with any other value are
        /// skipped.
        /// </summary>
        public void LoadTreeType1() {
            m_bEnableSerch = false;
            // IK001 decides the group, IK002 becomes the leaf text, and IK004 sets the order of
            // leaves within each group.
            string sql = "select IK001,IK002,IK004 from ACTI01 order by IK004 ASC";
            DataSet ds = m_context.m_IDataBase.GetDataSet(sql);
            treeViewEx1.Nodes.Clear();
            TreeNode root = new TreeNode();
            root.Tag = "ALL";
            root.Text = "所有种类";
            treeViewEx1.Nodes.Add(root);
            // When the query fails, only the root is shown and nothing is selected, so no search
            // runs.
            if (ds == null) {
                m_bEnableSerch = true;
                return;
            }
            int num = ds.Tables[0].Rows.Count;
            string type, typeName, name;

            TreeNode Gathering = null;
            TreeNode Payment = null;
            TreeNode Governement = null;
            if (Gathering == null) {
                Gathering = new TreeNode();
                Gathering.Tag = "1";
                Gathering.Text = "收入";
                root.Nodes.Add(Gathering);
                TreeNode n1 = new TreeNode();
                n1.Text = "销售收款";
                n1.Tag = "200";
                Gathering.Nodes.Add(n1);
                TreeNode n2 = new TreeNode();
                n2.Text = "采购退货收款";
                n2.Tag = "101";
                Gathering.Nodes.Add(n2);
            }
            if (Payment == null) {
                Payment = new TreeNode();
                Payment.Tag = "2";
                Payment.Text = "支出";
                root.Nodes.Add(Payment);
                TreeNode n1 = new TreeNode();
                n1.Text = "采购付款";
                n1.Tag = "100";
                Payment.Nodes.Add(n1);
                TreeNode n2 = new TreeNode();
                n2.Text = "销售退货付款";
                n2.Tag = "201";
                Payment.Nodes.Add(n2);
            }
            if (Governement == null) {
                Governement = new TreeNode();
                Governement.Tag = "400";
                Governement.Text = "流转";
                root.Nodes.Add(Governement);
            }
            // Rows keep the IK004 order, so ACTI01 leaves follow the two fixed children under 收入
            // or 支出 in that order.
            for (int i = 0; i < num; i++) {
                type = ds.Tables[0].Rows[i][0].ToString();
                typeName = ds.Tables[0].Rows[i][1].ToString();
                name = ds.Tables[0].Rows[i][2].ToString();
                if (type == "收入") {
                    TreeNode n = new TreeNode();
                    n.Text = typeName;
                    n.Tag = type;
                    Gathering.Nodes.Add(n);
                } else if (type == "支出") {
                    TreeNode n = new TreeNode();
                    n.Text = typeName;
                    n.Tag = type;
                    Payment.Nodes.Add(n);
                }
            }
            // The rows have been copied into nodes as strings by now, so the data set is no longer
            // needed.
            ds.Dispose();
            ds = null;
            // Searching is switched on just before the root is selected, so that selection runs
            // exactly one search.
            treeViewEx1.Select();
            m_bEnableSerch = true;
            // ExpandAll comes after the selection here, so the search has already run before the
            // tree is expanded.
            this.treeViewEx1.SelectedNode = root;
            treeViewEx1.ExpandAll();
        }
        /// <summary>
        /// Asset tree. Types "100" and "101" become direct children of the root, named by the third
        /// column. All "102" rows go under one fixed-asset group, created on first sight and named
        /// by the second column.
        /// </summary>
        public void LoadTreeType0() {
            m_bEnableSerch = false;
            // Ordering by MD001 puts all "100" rows first, then "101", then "102", so cash
            // accounts come before bank accounts and the fixed-asset group is added last under the
            // root.
            string sql = "select MD001,MD002,MD003 from INVI100 order by MD001 ASC,MD004 ASC";
            DataSet ds = m_context.m_IDataBase.GetDataSet(sql);
            treeViewEx1.Nodes.Clear();
            TreeNode root = new TreeNode();
            root.Tag = "200";
            root.Text = "所有资产";
            treeViewEx1.Nodes.Add(root);
            if (ds == null) {
                m_bEnableSerch = true;
                return;
            }
            int num = ds.Tables[0].Rows.Count;
            string type, typeName, name;

            TreeNode node1 = null;  //固定资产
            TreeNode node2 = null;
            for (int i = 0; i < num; i++) {
                type = ds.Tables[0].Rows[i][0].ToString();
                typeName = ds.Tables[0].Rows[i][1].ToString();
                name = ds.Tables[0].Rows[i][2].ToString();
                //现金银行存款
                if (type == "100" || type == "101") {
                    TreeNode n = new TreeNode();
                    n.Text = name;
                    n.Tag = type;
                    root.Nodes.Add(n);
                    if (type == "100") node2 = n;
                }
                //固定资产
                if (type == "102") {
                    // The group is created only once, so later "102" rows join the same node.
                    if (node1 == null) {
                        node1 = new TreeNode();
                        node1.Tag = "201";
                        // The group takes its text from the MD002 of the first "102" row it meets;
                        // the MD002 of later rows is not used.
                        node1.Text = typeName;
                        root.Nodes.Add(node1);
                    }
                    TreeNode n = new TreeNode();
                    n.Text = name;
                    n.Tag = type;
                    node1.Nodes.Add(n);
                }
            }
            ds.Dispose();
            ds = null;
            // Here ExpandAll runs before the flag is set, and the root is selected last, which
            // starts the search.
            treeViewEx1.Select();
            treeViewEx1.ExpandAll();
            m_bEnableSerch = true;
            this.treeViewEx1.SelectedNode = root;
        }

        /// <summary>
        /// Fills the grid from the query and sums income and expense for rows that are not voided.
        /// The column order of the SELECT must match the index reads below.
        /// </summary>
        public void ShowDataSet(string sql) {
            DataSet ds = m_context.m_IDataBase.GetDataSet(sql);
            // Rows are cleared before anything is added, so each call replaces the whole listing.
            dataGridViewEx1.Rows.Clear();
            dataGridViewEx1.EnabledAutoSizeMode(false);
            // A failed query returns here with an empty grid, and the totals text keeps its
            // previous value.
            if (ds == null) return;
            int num = ds.Tables[0].Rows.Count;
            string MI002, MI003, MI004, MI005, MI008, MI009, MI019, MI010, MI017, MI012, MI011, MI007;
            double SumIn = 0, InValue = 0, SumOut = 0, OutValue = 0;
            for (int r = 0; r < num; r++) {
                MI002 = ds.Tables[0].Rows[r][0].ToString();
                MI003 = ds.Tables[0].Rows[r][1].ToString();
                MI004 = ds.Tables[0].Rows[r][2].ToString();
                MI005 = ds.Tables[0].Rows[r][3].ToString();
                MI008 = ds.Tables[0].Rows[r][4].ToString();
                MI009 = ds.Tables[0].Rows[r][5].ToString();
                MI019 = ds.Tables[0].Rows[r][6].ToString();
                MI010 = ds.Tables[0].Rows[r][7].ToString();
                MI017 = ds.Tables[0].Rows[r][8].ToString();
                // Column 9 of the result is ADMI03.MD002 from the join, held in the variable named
                // MI012; when no ADMI03 row matches it is DBNull, whose ToString gives "".
                MI012 = ds.Tables[0].Rows[r][9].ToString();
                MI011 = ds.Tables[0].Rows[r][10].ToString();
                MI007 = ds.Tables[0].Rows[r][11].ToString();
                // Grid columns: 0 date, 1 account, 2 type label, 3 category, 4 in, 5 out, 6
                // balance, 7 handler, 8 note, 9 reviewer, 10 voided, 11 source number, 12 button.
                int index = dataGridViewEx1.Rows.Add();
                dataGridViewEx1[0, index].Value = MI002;
                dataGridViewEx1[1, index].Value = MI003;
                dataGridViewEx1[7, index].Value = MI010;
                dataGridViewEx1[8, index].Value = MI017;
                dataGridViewEx1[9, index].Value = MI012;
                // Voided rows stay listed, ticked and drawn in red, but they are left out of the
                // totals.
                dataGridViewEx1[10, index].Value = MI011 == "V" ? true : false;
                if (MI011 == "V") {
                    this.dataGridViewEx1.SetRowsTextColor(index, Color.Red);
                }
                dataGridViewEx1[11, index].Value = MI007;
                string RecordState = MI004;
                // Empty amounts count as zero, so blank cells parse and add nothing.
                if (MI008 == "") MI008 = "0";
                if (MI009 == "") MI009 = "0";
                if (MI019 == "") MI019 = "0";
                // NumberStyles.Number accepts signs, decimals and group separators for the current
                // culture; "1,234.5" parses as 1234.5 and is shown as "1234.50".
                InValue = double.Parse(MI008, System.Globalization.NumberStyles.Number);
                OutValue = double.Parse(MI009, System.Globalization.NumberStyles.Number);
                MI008 = string.Format("{0:f2}", InValue);
                MI009 = string.Format("{0:f2}", OutValue);
                // The balance is parsed only to be shown with two decimals; it takes no part in
                // the totals.
                MI019 = string.Format("{0:f2}", double.Parse(MI019, System.Globalization.NumberStyles.Number));
                // The totals use the parsed values from before the switch below, so the "\\"
                // placeholders never reach the sums.
                if (MI011 != "V") {
                    SumIn = SumIn + InValue;
                    SumOut = SumOut + OutValue;
                }
                string sNowTypeName = MI005;
                // Maps MI004 to a label and puts "\\" in the amount column that does not apply.
                // Transfers show the direction as account->other, and the reverse for "401". Codes
                // not listed keep the raw code as their label and both amounts.
                switch (MI004) {
                    case "300":
                        RecordState = "收入";
                        MI009 = "\\";
                        break;
                    case "301":
                        RecordState = "支出";
                        MI008 = "\\";
                        break;
                    case "400":
                        RecordState = "流转(出)";
                        MI008 = "\\";
                        sNowTypeName = MI003 + "->" + MI005;
                        break;
                    case "401":
                        RecordState = "流转(入)";
                        sNowTypeName = MI005 + "->" + MI003;
                        MI009 = "\\";
                        break;
                    case "100":
                        RecordState = "采购付款";
                        MI008 = "\\";
                        break;
                    case "101":
                        RecordState = "采购退货收款";
                        MI009 = "\\";
                        break;
                    case "200":
                        RecordState = "销售收款";
                        MI009 = "\\";
                        break;
                    case "201":
                        RecordState = "销售退货付款";
                        MI008 = "\\";
                        break;
                    case "500":
                        RecordState = "预收款";
                        MI009 = "\\";
                        break;
                    case "501":
                        RecordState = "预付款";
                        MI008 = "\\";
                        break;
                }
                dataGridViewEx1[3, index].Value = sNowTypeName;
                dataGridViewEx1[2, index].Value = RecordState;
                // The raw MI004 code is kept in the tag, because the label text cannot be mapped
                // back when a source document is opened.
                dataGridViewEx1[2, index].Tag = MI004;

                dataGridViewEx1[4, index].Value = MI008;
                dataGridViewEx1[5, index].Value = MI009;
                dataGridViewEx1[6, index].Value = MI019;
            }
            ds.Dispose();
            ds = null;
            dataGridViewEx1.EnabledAutoSizeMode(true);
            // Both totals exclude voided rows, whether or not they are shown.
            textBoxEx1.Text = string.Format(" 合计收入:{0:f2}    合计支出:{1:f2}  (不含已作废单据)  ", SumIn, SumOut);
        }

        #endregion

        /// <summary>
        /// Every node selection, by the user or by a tree loader, comes through here, and the flag
        /// check inside Search decides whether a query runs.
        /// </summary>
        private void treeViewEx1_AfterSelect(object sender, TreeViewEventArgs e) {
            this.Search();
        }
        #region 右键菜单的点击事件


        private void dateTimePickerEx1_ValueChanged(object sender, EventArgs e) {
            if (m_bEnableSerch)
                this.Search();
        }

        private void dateTimePickerEx2_ValueChanged(object sender, EventArgs e) {
            // Changing the end date, by hand or from a menu item, runs one search; if a menu item
            // leaves the end date as it was, only the quiet start change happens and no query
            // runs.
            if (m_bEnableSerch)
                this.Search();
        }

        /// <summary>
        /// Shows the quick-range menu one pixel below the button. Screen coordinates are added up
        /// by hand from the form, the tab control, the page and the button offsets.
        /// </summary>
        private void vistaButton1_Click(object sender, EventArgs e) {
            Point pt = this.vistaButton1.Location;
            // Example: form at (100, 50), tab control at (12, 34), page at (4, 22), and the button
            // at (458, 14) with height 19 give x = 100 + 458 + 12 + 4 = 574 and y = 50 + 34 + 22 +
            // 14 + 19 + 1 = 140.
            int x = this.Location.X + pt.X + this.tabControlEx1.Left + this.tabPage1.Left;
            int y = this.Location.Y + this.tabControlEx1.Top + this.tabPage1.Top + pt.Y + this.vistaButton1.Height + 1;
            this.contextMenuStrip1.Show(x, y);
        }

        private void TlMenuItem1_Click(object sender, EventArgs e) {
            //本周1
            DateTime dt = DateTime.Now;
            // DayOfWeek counts Sunday as 0 and Monday as 1, so 1 - day gives Monday. On a
            // Wednesday that is 1 - 3 = -2 days back.
            DateTime d1Date = dt.AddDays(1 - Convert.ToInt32(dt.DayOfWeek.ToString("d")));
            // On Sunday, 1 - 0 gives the next day. Going back 7 days gives the Monday that starts
            // this Monday-to-Sunday week.
            if (dt.DayOfWeek == DayOfWeek.Sunday) d1Date = d1Date.AddDays(-7);
            // Monday plus six days is the Sunday that ends the same week.
            DateTime d2Date = d1Date.AddDays(6);
            m_bEnableSerch = false;
            this.dateTimePickerEx1.Value = d1Date;
            m_bEnableSerch = true;
            this.dateTimePickerEx2.Value = d2Date;
        }

        private void TlMenuItem2_Click(object sender, EventArgs e) {
            //上周
            DateTime dt = DateTime.Now;
            // The same Monday, moved back one more week.
            DateTime d1Date = dt.AddDays(1 - Convert.ToInt32(dt.DayOfWeek.ToString("d")) - 7);
            // Example: on a Wednesday, 1 - 3 - 7 = -9 days gives last week's Monday; on a Sunday,
            // 1 - 0 - 7 = -6 lands on this week's Monday, so the extra -7 is needed here as well.
            if (dt.DayOfWeek == DayOfWeek.Sunday) d1Date = d1Date.AddDays(-7);
            DateTime d2Date = d1Date.AddDays(6);
            m_bEnableSerch = false;
            this.dateTimePickerEx1.Value = d1Date;
            m_bEnableSerch = true;
            this.dateTimePickerEx2.Value = d2Date;
        }

        private void TlMenuItem3_Click(object sender, EventArgs e) {
            //今天
            DateTime dt = DateTime.Now;
            // Start and end are both the current moment, so the range is today's date at both
            // ends.
            DateTime d1Date = dt;
            DateTime d2Date = dt;
            m_bEnableSerch = false;
            this.dateTimePickerEx1.Value = d1Date;
            m_bEnableSerch = true;
            this.dateTimePickerEx2.Value = d2Date;
        }

        private void TlMenuItem5_Click(object sender, EventArgs e) {
            //本月
            DateTime dt = DateTime.Now;
            DateTime d1Date = dt.AddDays(1 - dt.Day);
            DateTime d2Date = d1Date.AddMonths(1).AddDays(-1);
            // If the pickers already hold this month, neither value changes and no query runs.
            m_bEnableSerch = false;
            this.dateTimePickerEx1.Value = d1Date;
            m_bEnableSerch = true;
            this.dateTimePickerEx2.Value = d2Date;
        }

        private void 本年ToolStripMenuItem_Click(object sender, EventArgs e) {
            //本年
            DateTime dt = DateTime.Now;
            // The year range is built from fixed month and day numbers, so it needs no leap-year
            // handling.
            DateTime d1Date = new DateTime(dt.Year, 1, 1);
            DateTime d2Date = new DateTime(dt.Year, 12, 31);
            m_bEnableSerch = false;
            this.dateTimePickerEx1.Value = d1Date;
            m_bEnableSerch = true;
            this.dateTimePickerEx2.Value = d2Date;
        }

        private void TlMenuItem4_Click(object sender, EventArgs e) {
            //昨天
            DateTime dt = DateTime.Now;
            // Both ends are set to the same day, so the range covers only yesterday, provided
            // GetShortDateString drops the time.
            DateTime d1Date = dt.AddDays(-1);
            DateTime d2Date = dt.AddDays(-1);
            m_bEnableSerch = false;
            this.dateTimePickerEx1.Value = d1Date;
            m_bEnableSerch = true;
            this.dateTimePickerEx2.Value = d2Date;
        }

        private void TlMenuItem7_Click(object sender, EventArgs e) {
            //最近一个月
            DateTime dt = DateTime.Now;
            // A fixed 31-day span ending today, not a calendar month.
            DateTime d1Date = dt.AddDays(-31);
            DateTime d2Date = dt;
            m_bEnableSerch = false;
            this.dateTimePickerEx1.Value = d1Date;
            m_bEnableSerch = true;
            this.dateTimePickerEx2.Value = d2Date;
        }

        private void TlMenuItem6_Click(object sender, EventArgs e) {
            //上一个月
            DateTime dt = DateTime.Now;
            // The first day of this month, moved back one month; the end is that day plus one
            // month minus one day.
            DateTime d1Date = dt.AddDays(1 - dt.Day).AddMonths(-1);
            // Example: on day 31 of a 31-day month, the start goes to day 1 and then back one
            // month; the end is the last day of that earlier month, whether it has 28, 29, 30 or
            // 31 days.
            DateTime d2Date = d1Date.AddMonths(1).AddDays(-1);
            m_bEnableSerch = false;
            this.dateTimePickerEx1.Value = d1Date;
            m_bEnableSerch = true;
            this.dateTimePickerEx2.Value = d2Date;
        }

        #endregion

        /// <summary>
        /// Only the button column, index 12, opens the source document. Any exception from a
        /// missing value is swallowed.
        /// </summary>
        private void dataGridViewEx1_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            try {
                // Only clicks on the button column go further; a click on any other cell's content
                // does nothing.
                if (this.dataGridViewEx1.Columns[e.ColumnIndex] is System.Windows.Forms.DataGridViewButtonColumn) {
                    // Column 11 holds the source number and the tag of column 2 holds the raw
                    // MI004 code, both written by ShowDataSet.
                    string strPurID = this.dataGridViewEx1.Rows[e.RowIndex].Cells[11].Value.ToString();
                    string strType = this.dataGridViewEx1.Rows[e.RowIndex].Cells[2].Tag == null ? "" : this.dataGridViewEx1.Rows[e.RowIndex].Cells[2].Tag.ToString();
                    if (e.ColumnIndex == 12) {
                        ShowPurInfo(strType, strPurID);
                    }
                }
            } catch { }
        }
        /// <summary>
        /// Opens the source document by the MI004 code kept in the type cell's tag. Codes with no
        /// branch, such as "500" and "501", do nothing.
        /// </summary>
        private void ShowPurInfo(string strType, string strPurID) {
            // Each branch passes the source number to evExcutePluginEx together with a plugin name
            // and a query command; the 1 and the seven trailing empty strings are the same in
            // every branch.
            if (strType == "100") {//采购//
                this.m_context.evExcutePluginEx("PurPlugin", "PURI09_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            } else if (strType == "101") {//退货
                this.m_context.evExcutePluginEx("PurPlugin", "PURI11_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            } else if (strType == "200") {//销售
                this.m_context.evExcutePluginEx("CopPlugin", "COPI09_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            } else if (strType == "201") {//退货
                this.m_context.evExcutePluginEx("CopPlugin", "COPI11_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            } else if (strType == "300" || strType == "301" || strType == "400" || strType == "401") {//收支
                // Income, expense and both transfer directions all open the same ACTI98 query.
                this.m_context.evExcutePluginEx("ActPlugin", "ACTI98_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            } else if (strType == "5") {//其他出入库
                this.m_context.evExcutePluginEx("InvPlugin", "INVI97_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            } else if (strType == "6") {//盘点
                this.m_context.evExcutePluginEx("InvPlugin", "INVI93_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            } else if (strType == "7") {//组装或拆卸
                this.m_context.evExcutePluginEx("InvPlugin", "INVI95_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            } else if (strType == "8") {//期初库存
                this.m_context.evExcutePluginEx("InvPlugin", "INVI89_QUERY", 1, strPurID, "", "", "", "", "", "", "");
            }
        }


        /// <summary>
        /// A double-click on any cell opens the source. On a header, RowIndex is -1; that throws,
        /// the exception is swallowed, and nothing happens.
        /// </summary>
        private void dataGridViewEx1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e) {
            try {
                if (dataGridViewEx1.Rows.Count > 0) {
                    string strPurID = this.dataGridViewEx1.Rows[e.RowIndex].Cells[11].Value.ToString();
                    string strType = this.dataGridViewEx1.Rows[e.RowIndex].Cells[2].Tag == null ? "" : this.dataGridViewEx1.Rows[e.RowIndex].Cells[2].Tag.ToString();
                    // Unlike the button click, this runs for a double-click on any column of the
                    // row.
                    ShowPurInfo(strType, strPurID);
                }
            } catch {
            }
        }

        /// <summary>
        /// Wired to Load but empty, so showing the form loads nothing; data arrives only through
        /// LoadData.
        /// </summary>
        private void ACTI100_Load(object sender, EventArgs e) {

        }
        #region 窗口设计
        private IContainer components = null;

        /// <summary>
        /// components owns contextMenuStrip1, which was created with it, so disposing the form
        /// disposes the menu too.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the events the rest of the class relies on: both radio
        /// buttons share one CheckedChanged handler, both labels share label1_Click, and
        /// FormClosing goes to INVI100_FormClosing. The four tree nodes added here carry no tags
        /// and are replaced as soon as LoadTree runs.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("现金");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("银行");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("固定资产");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("所有资产", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ACTI100));
            this.tabControlEx1 = new UILibrary.WinControls.TabControlEx();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.textBoxEx1 = new UILibrary.WinControls.TextBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePickerEx2 = new UILibrary.WinControls.DateTimePickerEx();
            this.dateTimePickerEx1 = new UILibrary.WinControls.DateTimePickerEx();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column11 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column17 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.treeViewEx1 = new UILibrary.WinControls.TreeViewEx();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TlMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.TlMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.TlMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.TlMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TlMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.TlMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.TlMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.TlMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.tabControlEx1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Location = new System.Drawing.Point(701, 0);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Location = new System.Drawing.Point(674, 0);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Location = new System.Drawing.Point(727, 0);
            // 
            // tabControlEx1
            // 
            this.tabControlEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tabControlEx1.Controls.Add(this.tabPage1);
            this.tabControlEx1.DisplayStyle = UILibrary.WinControls.TabStyle.Angled;
            this.tabControlEx1.DisplayStyleProvider.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.BorderColorHot = System.Drawing.SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.BorderColorSelected = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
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
            this.tabControlEx1.Location = new System.Drawing.Point(12, 34);
            this.tabControlEx1.Name = "tabControlEx1";
            this.tabControlEx1.SelectedIndex = 0;
            this.tabControlEx1.Size = new System.Drawing.Size(749, 450);
            this.tabControlEx1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.textBoxEx1);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.checkBox1);
            this.tabPage1.Controls.Add(this.radioButton2);
            this.tabPage1.Controls.Add(this.radioButton1);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.dateTimePickerEx2);
            this.tabPage1.Controls.Add(this.dateTimePickerEx1);
            this.tabPage1.Controls.Add(this.dataGridViewEx1);
            this.tabPage1.Controls.Add(this.vistaButton2);
            this.tabPage1.Controls.Add(this.vistaButton1);
            this.tabPage1.Controls.Add(this.treeViewEx1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(741, 424);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "资金流水账目";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // textBoxEx1
            // 
            this.textBoxEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxEx1.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxEx1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(108)))), ((int)(((byte)(197)))));
            this.textBoxEx1.Location = new System.Drawing.Point(199, 398);
            this.textBoxEx1.Name = "textBoxEx1";
            this.textBoxEx1.ReadOnly = true;
            this.textBoxEx1.Size = new System.Drawing.Size(536, 21);
            this.textBoxEx1.TabIndex = 9;
            this.textBoxEx1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Location = new System.Drawing.Point(655, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(149, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "(双击可显示关联单据信息)";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(558, 16);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(96, 16);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "显示作废单据";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(97, 12);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(83, 16);
            this.radioButton2.TabIndex = 5;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "按收支分类";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(8, 12);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(83, 16);
            this.radioButton1.TabIndex = 5;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "按资产分类";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(340, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "到";
            this.label2.Click += new System.EventHandler(this.label1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(197, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "日期从";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // dateTimePickerEx2
            // 
            this.dateTimePickerEx2.BackDisabledColor = System.Drawing.SystemColors.Window;
            this.dateTimePickerEx2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(108)))), ((int)(((byte)(197)))));
            this.dateTimePickerEx2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEx2.LineStyle = false;
            this.dateTimePickerEx2.Location = new System.Drawing.Point(363, 13);
            this.dateTimePickerEx2.Name = "dateTimePickerEx2";
            this.dateTimePickerEx2.Size = new System.Drawing.Size(91, 21);
            this.dateTimePickerEx2.TabIndex = 3;
            this.dateTimePickerEx2.ValueChanged += new System.EventHandler(this.dateTimePickerEx2_ValueChanged);
            // 
            // dateTimePickerEx1
            // 
            this.dateTimePickerEx1.BackDisabledColor = System.Drawing.SystemColors.Window;
            this.dateTimePickerEx1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(108)))), ((int)(((byte)(197)))));
            this.dateTimePickerEx1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEx1.LineStyle = false;
            this.dateTimePickerEx1.Location = new System.Drawing.Point(243, 12);
            this.dateTimePickerEx1.Name = "dateTimePickerEx1";
            this.dateTimePickerEx1.Size = new System.Drawing.Size(91, 21);
            this.dateTimePickerEx1.TabIndex = 3;
            this.dateTimePickerEx1.ValueChanged += new System.EventHandler(this.dateTimePickerEx1_ValueChanged);
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewEx1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridViewEx1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewEx1.CausesValidation = false;
            this.dataGridViewEx1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9,
            this.Column10,
            this.Column11,
            this.Column12,
            this.Column17});
            this.dataGridViewEx1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx1.Location = new System.Drawing.Point(196, 38);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.Size = new System.Drawing.Size(540, 355);
            this.dataGridViewEx1.TabIndex = 2;
            this.dataGridViewEx1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx1_CellContentClick);
            this.dataGridViewEx1.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewEx1_CellMouseDoubleClick);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column1.HeaderText = "日期";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 35;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column2.HeaderText = "资金帐户";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 59;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column3.HeaderText = "记账类型";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 59;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "收支种类";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Column5.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column5.HeaderText = "收入金额";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column5.Width = 59;
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.DarkRed;
            this.Column6.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column6.HeaderText = "支出金额";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column6.Width = 59;
            // 
            // Column7
            // 
            this.Column7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Column7.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column7.FillWeight = 500F;
            this.Column7.HeaderText = "   余额   ";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column7.Width = 71;
            // 
            // Column8
            // 
            this.Column8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column8.HeaderText = "经办人";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column8.Width = 47;
            // 
            // Column9
            // 
            this.Column9.HeaderText = "备注";
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column10
            // 
            this.Column10.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column10.HeaderText = "审核人";
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            this.Column10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column10.Width = 47;
            // 
            // Column11
            // 
            this.Column11.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column11.HeaderText = "已作废";
            this.Column11.Name = "Column11";
            this.Column11.ReadOnly = true;
            this.Column11.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column11.Width = 47;
            // 
            // Column12
            // 
            this.Column12.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column12.HeaderText = "来源单号";
            this.Column12.Name = "Column12";
            this.Column12.ReadOnly = true;
            this.Column12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column12.Width = 59;
            // 
            // Column17
            // 
            this.Column17.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column17.HeaderText = "";
            this.Column17.Name = "Column17";
            this.Column17.ReadOnly = true;
            this.Column17.Text = "...";
            this.Column17.UseColumnTextForButtonValue = true;
            this.Column17.Width = 5;
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton2.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton2.ButtonChecked = false;
            this.vistaButton2.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton2.ButtonText = "查询";
            this.vistaButton2.CornerRadius = 5;
            this.vistaButton2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vistaButton2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton2.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton2.Location = new System.Drawing.Point(490, 8);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new System.Drawing.Size(61, 27);
            this.vistaButton2.TabIndex = 1;
            this.vistaButton2.Click += new System.EventHandler(this.vistaButton2_Click);
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton1.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton1.ButtonChecked = false;
            this.vistaButton1.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton1.ButtonText = "↓";
            this.vistaButton1.CornerRadius = 2;
            this.vistaButton1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.vistaButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton1.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton1.Location = new System.Drawing.Point(458, 14);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new System.Drawing.Size(24, 19);
            this.vistaButton1.TabIndex = 1;
            this.vistaButton1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.vistaButton1.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // treeViewEx1
            // 
            this.treeViewEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewEx1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewEx1.HideSelection = false;
            this.treeViewEx1.Location = new System.Drawing.Point(7, 38);
            this.treeViewEx1.Name = "treeViewEx1";
            treeNode1.Name = "节点1";
            treeNode1.Text = "现金";
            treeNode2.Name = "节点2";
            treeNode2.Text = "银行";
            treeNode3.Name = "节点3";
            treeNode3.Text = "固定资产";
            treeNode4.Name = "节点0";
            treeNode4.Text = "所有资产";
            this.treeViewEx1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode4});
            this.treeViewEx1.Size = new System.Drawing.Size(183, 380);
            this.treeViewEx1.TabIndex = 0;
            this.treeViewEx1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewEx1_AfterSelect);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TlMenuItem1,
            this.TlMenuItem2,
            this.toolStripMenuItem1,
            this.TlMenuItem3,
            this.TlMenuItem4,
            this.toolStripSeparator1,
            this.TlMenuItem5,
            this.TlMenuItem6,
            this.TlMenuItem7,
            this.toolStripMenuItem2,
            this.TlMenuItem8});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(119, 198);
            // 
            // TlMenuItem1
            // 
            this.TlMenuItem1.Name = "TlMenuItem1";
            this.TlMenuItem1.Size = new System.Drawing.Size(118, 22);
            this.TlMenuItem1.Text = "本周";
            this.TlMenuItem1.Click += new System.EventHandler(this.TlMenuItem1_Click);
            // 
            // TlMenuItem2
            // 
            this.TlMenuItem2.Name = "TlMenuItem2";
            this.TlMenuItem2.Size = new System.Drawing.Size(118, 22);
            this.TlMenuItem2.Text = "上周";
            this.TlMenuItem2.Click += new System.EventHandler(this.TlMenuItem2_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(115, 6);
            // 
            // TlMenuItem3
            // 
            this.TlMenuItem3.Name = "TlMenuItem3";
            this.TlMenuItem3.Size = new System.Drawing.Size(118, 22);
            this.TlMenuItem3.Text = "今天";
            this.TlMenuItem3.Click += new System.EventHandler(this.TlMenuItem3_Click);
            // 
            // TlMenuItem4
            // 
            this.TlMenuItem4.Name = "TlMenuItem4";
            this.TlMenuItem4.Size = new System.Drawing.Size(118, 22);
            this.TlMenuItem4.Text = "昨天";
            this.TlMenuItem4.Click += new System.EventHandler(this.TlMenuItem4_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(115, 6);
            // 
            // TlMenuItem5
            // 
            this.TlMenuItem5.Name = "TlMenuItem5";
            this.TlMenuItem5.Size = new System.Drawing.Size(118, 22);
            this.TlMenuItem5.Text = "本月";
            this.TlMenuItem5.Click += new System.EventHandler(this.TlMenuItem5_Click);
            // 
            // TlMenuItem6
            // 
            this.TlMenuItem6.Name = "TlMenuItem6";
            this.TlMenuItem6.Size = new System.Drawing.Size(118, 22);
            this.TlMenuItem6.Text = "上一个月";
            this.TlMenuItem6.Click += new System.EventHandler(this.TlMenuItem6_Click);
            // 
            // TlMenuItem7
            // 
            this.TlMenuItem7.Name = "TlMenuItem7";
            this.TlMenuItem7.Size = new System.Drawing.Size(118, 22);
            this.TlMenuItem7.Text = "最近一月";
            this.TlMenuItem7.Click += new System.EventHandler(this.TlMenuItem7_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(115, 6);
            // 
            // TlMenuItem8
            // 
            this.TlMenuItem8.Name = "TlMenuItem8";
            this.TlMenuItem8.Size = new System.Drawing.Size(118, 22);
            this.TlMenuItem8.Text = "本年";
            this.TlMenuItem8.Click += new System.EventHandler(this.本年ToolStripMenuItem_Click);
            // 
            // ACTI100
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(773, 495);
            this.Controls.Add(this.tabControlEx1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ACTI100";
            this.Text = "资金流水帐";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.INVI100_FormClosing);
            this.Load += new System.EventHandler(this.ACTI100_Load);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.tabControlEx1, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.tabControlEx1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
