/*
 * Lets an administrator set which menu functions and which finer rights each operator has, using
 * an operator grid, a menu tree of up to three levels and a detail grid of rights. Picking an
 * operator reads its menu rows (ADMI02 with MF003=0) into the tree's check marks. Picking a tree
 * node fills the detail grid from ADMI00, joined with that operator's MF003=1 rows for the node.
 * Ticking a node writes its menu row at once, while detail edits only mark the grid dirty;
 * UpdateMXTable writes them before the grid is cleared or its operator or menu changes. No
 * database write happens unless the edit-mode check box is ticked, and loading flags keep grid
 * events from acting while code fills the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using ERP.Plugins;
using UILibrary.SkinForm;
using ErpKernel;



namespace AdmPlugins
{
    /// <summary>
    /// One instance is meant to live on: closing only hides it, so LoadData can be called again to
    /// refresh the same window.
    /// </summary>
    public class ADMI01 : VistaSkinForm
    {
        #region 全局变量与接口

        /// <summary>
        /// 改用插件名称存储窗口名称,方便管理
        /// </summary>
        private string GetPluginName
        {
            get
            {
                return "ADMI01";
            }
        }
        /// <summary>
        /// 故意声明成全局变量,是为了让CHECKVIEW中的代码变少
        /// </summary>
        private bool m_bLoading1 = false;
        /// <summary>
        /// True while FillQxMx fills the detail grid, so dataGridViewEx2_CellValueChanged does not
        /// take the filled values for user edits.
        /// </summary>
        private bool m_bLoadingMX = false;
        /// <summary>
        /// True while LoadADMI03 rebuilds the operator grid, so RowEnter and the apply button do
        /// nothing during clearing and adding of rows.
        /// </summary>
        private bool m_bLoading3 = false;
        /// <summary>
        /// Dirty flag for the detail grid: set by a change in its check column and cleared by
        /// UpdateMXTable once it starts writing.
        /// </summary>
        private bool m_bNeedUpdateMX = false;
        /// <summary>
        /// Source of the database, message boxes, the SystemClass value and the permission check
        /// used throughout the form.
        /// </summary>
        public IPluginContext m_context = null;
        /// <summary>
        /// Operator whose rights the tree and detail grid show; UpdateQX and UpdateMXTable write
        /// under this ID, so it must change only after pending detail edits are saved.
        /// </summary>
        private string m_strUserID = "";
        /// <summary>
        /// Menu ID of the node whose rights the detail grid shows; set by FillQxMXB after each fill
        /// and read by UpdateMXTable.
        /// </summary>
        private string m_strMenuID = "";
        #endregion

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="context">主框架提供的插件运行上下文.</param>
        public ADMI01(IPluginContext context)
        {
            // The context is stored before InitializeComponent so that no handler raised during
            // setup finds it null.
            this.m_context = context;
            InitializeComponent();
            // Column 0 of the detail grid is its check box column, so the header check box sits
            // over the rights' check marks.
            this.dataGridViewEx2.AddHeaderCheckBox(0);
        }

        //元件
        private System.Windows.Forms.Label label1;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private UILibrary.WinControls.TextBoxEx textBoxEx1;
        private UILibrary.WinControls.TreeViewEx treeViewEx1;
        private Label lbLable1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx2;
        private UILibrary.WinControls.VistaButton vistaButton4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private UILibrary.WinControls.VistaButton vistaButton3;
        private Label label3;
        private CheckBox checkBox1;
        private Label label2;

        /// <summary>
        /// 将值中的单引号转义后再拼入SQL
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private static string SqlText(string strValue)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal; for
            // example O'Neil becomes O''Neil, and null becomes an empty literal.
            return strValue == null ? "" : strValue.Replace("'", "''");
        }

        /// <summary>
        /// 窗口关闭之前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ADMI01_FormClosing(object sender, FormClosingEventArgs e)
        {
            //若用户的权限变动,那号此步可以截获最后的一次用户变动
            //修改过权限以后,切换时记得在DB保存
            UpdateMXTable();

            // Cancelling the close and hiding keeps the controls and loaded data, so the host can
            // show the form again without rebuilding it.
            e.Cancel = true;
            this.Visible = false;
        }
        /// <summary>
        /// 加载功能树,加载数据
        /// </summary>
        public void LoadData()
        {
            // The tree must be built before any operator is selected, because selecting reads the
            // operator's rights into existing tree nodes.
            LoadADMI01();
            LoadADMI03("");
            // Selecting the first node raises BeforeSelect and AfterSelect, which save and refill
            // the detail grid; this throws if the menu query returned no top-level rows.
            this.treeViewEx1.SelectedNode = this.treeViewEx1.Nodes[0];
            // Loads row 0's operator explicitly; SelectAUser checks the row index, so an empty
            // operator grid is left as it is.
            this.SelectAUser(0);
        }


        /// <summary>
        /// 加载操作员
        /// </summary>
        /// <param name="strID"></param>
        public void LoadADMI03(string strID = "")
        {
            string strSQL;
            // An empty search lists every operator; any other text matches ID or name anywhere,
            // e.g. "ab" becomes LIKE '%ab%' on both columns.
            if (strID == "")///说明是直接加载的
            {
                strSQL = "select MD001,MD002 from ADMI03 ";

            }
            else
            {
                //模糊搜索			
                strSQL = string.Format("SELECT MD001,MD002 from ADMI03 WHERE MD001 like '%{0}%' or MD002 like '%{0}%' ", SqlText(strID), SqlText(strID));
            }

            // Raised before the grid is cleared, because clearing and adding rows raise RowEnter,
            // which would otherwise load every row's rights in turn.
            this.m_bLoading3 = true;

            DataSet oDataSet = this.m_context.m_IDataBase.GetDataSet(strSQL);
            // On a failed query the flag is reset and both grids keep their old rows.
            if (oDataSet == null)
            {
                this.m_bLoading3 = false;
                return;
            }

            int fNum = oDataSet.Tables[0].Rows.Count;
            //清空明细之前,保存当前明细的改动
            UpdateMXTable();
            this.dataGridViewEx1.Rows.Clear();
            this.dataGridViewEx2.Rows.Clear();



            // Auto-sizing is off during the bulk add and turned back on afterwards.
            this.dataGridViewEx1.EnabledAutoSizeMode(false);

            for (int i = 0; i < fNum; ++i)
            {
                int nIndex = this.dataGridViewEx1.Rows.Add();
                this.dataGridViewEx1[0, nIndex].Value = oDataSet.Tables[0].Rows[i][0].ToString();
                this.dataGridViewEx1[1, nIndex].Value = oDataSet.Tables[0].Rows[i][1].ToString();
            }

            oDataSet.Dispose();
            oDataSet = null;

            this.dataGridViewEx1.EnabledAutoSizeMode(true);

            this.m_bLoading3 = false;

            if (this.dataGridViewEx1.CurrentCell != null)
            {
                // The detail grid edits on enter, which under Mono takes the focus from the
                // search box while the user types in it.
                bool bSearching = this.textBoxEx1.Focused;
                // RowEnter was suppressed during loading, so the current row's operator is loaded
                // here once the grid is complete.
                SelectAUser(this.dataGridViewEx1.CurrentCell.RowIndex);
                if (bSearching) this.textBoxEx1.Focus();
            }
        }

        /// <summary>
        /// 迭代添加树节点
        /// </summary>
        /// <param name="nodeCollection"></param>
        /// <param name="strParent"></param>
        /// <param name="node"></param>
        public void FillNode(TreeNodeCollection nodeCollection, string strParent, ref TreeNode node)
        {
            string strSQL;

            // Reads the children of one parent: MG002 becomes the node's tag, MG003 its text and
            // MG007 a semicolon list of the detail right IDs that FillQxMx shows for it.
            strSQL = string.Format("SELECT MG002,MG003,MG007 from ADMI01 WHERE MG005='{0}' order by MG001 ASC", SqlText(strParent));

            // For SystemClass 11 or 22, menu rows with MG008=1 are left out of the tree.
            if (this.m_context.SystemClass == 11 || this.m_context.SystemClass == 22)
            {
                strSQL = string.Format("SELECT MG002,MG003,MG007 from ADMI01 WHERE  MG008<>1 and MG005='{0}' order by MG001 ASC", SqlText(strParent));
            }

            DataSet oDataSet = this.m_context.m_IDataBase.GetDataSet(strSQL);

            // A failed query adds nothing and leaves node as it was.
            if (oDataSet == null)
            {
                return;
            }

            int fNum = oDataSet.Tables[0].Rows.Count;
            for (int i = 0; i < fNum; ++i)
            {
                string strMenuID = oDataSet.Tables[0].Rows[i][0].ToString();
                string strMenuText = oDataSet.Tables[0].Rows[i][1].ToString();

                //该节点的细分权限
                string strQX = oDataSet.Tables[0].Rows[i][2].ToString();
                TreeNodeEx newNode = new TreeNodeEx();//只是保存功能ID
                newNode.Text = strMenuText;
                newNode.Tag = strMenuID;
                newNode.strQX = strQX;
                nodeCollection.Add(newNode);
                // After the loop node refers to the last node added, which LoadADMI01 uses as the
                // parent of the next level; with no rows node stays unchanged.
                node = newNode;
            }
            oDataSet.Dispose();
            oDataSet = null;
        }

        /// <summary>
        /// 加载权限树
        /// </summary>
        public void LoadADMI01()
        {
            this.treeViewEx1.Nodes.Clear();
            TreeNodeCollection baseCollection = this.treeViewEx1.Nodes;
            TreeNode node = null;
            this.m_bLoading1 = true;

            // Top-level nodes are the rows whose parent value is "TOPLEVEL".
            FillNode(baseCollection, "TOPLEVEL", ref node);

            //baseCollection从debug视图中可以看成处于汇总父类视图下的一组节点。每个节点单独区分开strMenuID,strParentID另存入TAG，而不是作为每个节点的属性.
            if (node != null)
            {
                // The second level is read by parent value "ROOT" and hung under the last
                // top-level node; if there was none, baseCollection stays the empty root
                // collection and the loop below does nothing.
                baseCollection = node.Nodes;
                FillNode(baseCollection, "ROOT", ref node);//生成  所有二级节点
            }
            // Third-level nodes are read per second-level node, using that node's menu ID as the
            // parent value, so the tree is never deeper than three levels.
            foreach (TreeNode tNode in baseCollection)
            {
                //可以认为每个二级节点的父类是当前节点，然后遍历它的三级节点
                FillNode(tNode.Nodes, tNode.Tag.ToString(), ref node);
            }


            this.treeViewEx1.ExpandAll();

            this.m_bLoading1 = false;
        }

        /// <summary>
        /// 迭代设置父子节点
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="nodeChecked"></param>
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                // Setting Checked from code raises AfterCheck with action Unknown, which the
                // handler does not act on, so each node's row is written here instead, one
                // transaction per node.
                node.Checked = nodeChecked;
                UpdateQX(m_strUserID, node.Tag.ToString(), node.Checked);

                if (node.Nodes.Count > 0)
                {
                    this.CheckAllChildNodes(node, nodeChecked);
                }
            }
        }

        /// <summary>
        /// 控制DataGridView2是否可用
        /// </summary>
        /// <param name="bEnabled"></param>
        private void EnableDataGridView2(bool bEnabled)
        {
            // The detail grid is editable only when enabled; disabled rows are also greyed and the
            // header check box is turned off.
            this.dataGridViewEx2.Enabled = bEnabled;
            Color MyColor;
            int iRecordNum = this.dataGridViewEx2.Rows.Count;

            MyColor = bEnabled ? Color.Black : Color.Gray;

            for (int i = 0; i < iRecordNum; i++)
            {
                this.dataGridViewEx2.SetRowsTextColor(i, MyColor);
            }

            this.dataGridViewEx2.EnableHeaderCheckBox(bEnabled);

            //恢复单元格第一个行列的选择位置
            this.dataGridViewEx2.SetCurrentCell(0, 1);
        }

        /// <summary>
        /// check事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewEx1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only a mouse or keyboard check is handled; changes made by code (cascades,
            // FillTopQX, ClearCheck) arrive as Unknown and cause no writes.
            if (e.Action != TreeViewAction.Unknown)//只用自己手动点时，能触发一次事件
            {
                if (!this.checkBox1.Checked)
                {
                    // Undoing the click comes back as Unknown on Windows but again as the click under
                    // Mono, so the handler is off while it runs.
                    this.treeViewEx1.AfterCheck -= new TreeViewEventHandler(this.treeViewEx1_AfterCheck);
                    // The click is reverted, so the tree keeps matching the stored rights while
                    // edit mode is off.
                    e.Node.Checked = !e.Node.Checked;
                    this.treeViewEx1.AfterCheck += new TreeViewEventHandler(this.treeViewEx1_AfterCheck);
                    this.m_context.MessageBoxEx("未进入修改模式,无法进行修改! \r\n\r\n(如果需要修改,请勾选<进入修改模式> )", "", "0");
                    return;
                }


                if (e.Node.Nodes.Count > 0)
                {
                    // Checking or unchecking a parent applies the same state to its whole subtree
                    // and saves every node.
                    CheckAllChildNodes(e.Node, e.Node.Checked);
                }
                // Selecting the node saves pending detail edits of the previous node
                // (BeforeSelect) and loads this node's rights (AfterSelect).
                this.treeViewEx1.SelectedNode = e.Node;//这一步会触发AfterSelect,但其他的操作引发的则不一定

                // Rights of a node can be edited only if the node itself is ticked and edit mode
                // is on.
                EnableDataGridView2(e.Node.Checked && this.checkBox1.Checked);

                UpdateQX(m_strUserID, e.Node.Tag.ToString(), e.Node.Checked);
            }

            if (e.Action != TreeViewAction.Unknown)
            {
                // A parent becomes ticked only when all of its children are; e.g. with children A
                // and B both ticked, unticking A unticks the parent and writes its row.
                TreeNode parentNode = e.Node.Parent;
                if (parentNode != null)
                {
                    bool tempNodeChecked = true;
                    foreach (TreeNode node in parentNode.Nodes)
                    {
                        if (!node.Checked)
                        {
                            tempNodeChecked = false;
                            break;
                        }
                    }
                    // The row is written only when the parent's state actually changes; setting
                    // Checked from code arrives as Unknown, so it does not cascade further.
                    if (parentNode.Checked != tempNodeChecked)
                        UpdateQX(m_strUserID, parentNode.Tag.ToString(), tempNodeChecked);
                    parentNode.Checked = tempNodeChecked;



                    // The same rule is applied once more to the grandparent, which covers every
                    // level a three-level tree can have.
                    parentNode = parentNode.Parent;
                    if (parentNode != null)
                    {
                        tempNodeChecked = true;
                        foreach (TreeNode node in parentNode.Nodes)
                        {
                            if (!node.Checked)
                            {
                                tempNodeChecked = false;
                                break;
                            }
                        }
                        if (parentNode.Checked != tempNodeChecked)
                            UpdateQX(m_strUserID, parentNode.Tag.ToString(), tempNodeChecked);
                        parentNode.Checked = tempNodeChecked;
                    }
                }
            }

        }

        /// <summary>
        /// 递归查找菜单ID对应的节点,bClear为true时清除子节点的勾选
        /// </summary>
        /// <param name="tnParent"></param>
        /// <param name="strMenuID"></param>
        /// <param name="bClear"></param>
        /// <returns></returns>
        private TreeNode FindNode2(TreeNode tnParent, string strMenuID, bool bClear = false)
        {
            // Only the direct children of tnParent are unchecked when bClear is true, because the
            // recursive calls pass the default false; with bClear true tnParent itself is never
            // matched.
            if (tnParent == null)
            {
                return null;
            }

            if (bClear == false)
            {
                if ((tnParent.Tag != null) && tnParent.Tag.ToString() == strMenuID)
                {
                    return tnParent;
                }
            }

            TreeNode tnValue = null;
            foreach (TreeNode tnSub in tnParent.Nodes)
            {
                if (bClear)
                    tnSub.Checked = false;

                tnValue = FindNode2(tnSub, strMenuID);
                if (tnValue != null)
                    break;
            }

            return tnValue;
        }

        /// <summary>
        /// 根据菜单ID－－功能ID查找TreeView菜单树结点，并设置成bChecked的状态。
        /// </summary>
        /// <param name="strMenuID"></param>
        /// <param name="bChecked"></param>
        private void SetMenuCheck(string strMenuID, bool bChecked)
        {
            TreeNode tnValue = null;
            // Each root subtree is searched with type 1, which only finds; the first match is set
            // and the search stops, and an ID not in the tree changes nothing.
            foreach (TreeNode tnSub in this.treeViewEx1.Nodes)
            {
                tnValue = FindNode(tnSub, strMenuID, 1);//1为查找节点并设置为指定状态
                if (tnValue != null)
                {
                    // Setting Checked from code raises AfterCheck as Unknown, so this does not
                    // write to the database.
                    tnValue.Checked = bChecked;
                    break;
                }
            }
        }

        /// <summary>
        /// 遍历所有节点
        /// </summary>
        /// <param name="tnParent">父类节点</param>
        /// <param name="strValue">要查找的节点的值</param>
        /// <param name="iType">0:清空checked;1:设置为指点值 ; 2:保存</param>
        /// <returns></returns>
        private TreeNode FindNode(TreeNode tnParent, string strValue, int iType, string strOperID = "")
        {
            // Type 2 saves and is a no-op outside edit mode.
            if (iType == 2)
            {
                if (checkBox1.Checked == false)
                {
                    return null;
                }
            }

            if (tnParent == null)
            {
                return null;
            }

            // Type 0 unchecks every node it passes, including tnParent, until a tag matches, so a
            // value no tag carries unchecks the whole subtree.
            if (iType == 0)
            {
                tnParent.Checked = false;
            }

            //如果当前节点的tag值=所查找的tag值，那么直接退出。

            if ((tnParent.Tag != null) && tnParent.Tag.ToString() == strValue)
            {
                return tnParent;
            }

            // A leaf that does not match returns before any type 2 work, so nothing is deleted or
            // written for it.
            if (tnParent.Nodes.Count == 0)
            {
                return null;
            }

            TreeNode tnCur = tnParent;
            TreeNode tnNextFind = tnCur.FirstNode;
            int iTrans = -1;

            //如果是保存权限,应该首先删除这个人

            if (iType == 2)
            {
                //DELETFROM  权限表ADMI02    WHERE MF001='操作员编号'
                string strSQL = string.Format("delete from ADMI02 where MF001='{0}'", SqlText(strOperID));
                iTrans = this.m_context.m_IDataBase.TransBegin();
                // A delete result of 0 is accepted (no earlier rows), but an insert must affect at
                // least one row or the whole transaction is rolled back.
                if (this.m_context.m_IDataBase.ExecuteNonquery(strSQL, iTrans) < 0)
                {
                    this.m_context.m_IDataBase.TransRollback(iTrans);
                    this.m_context.MessageBoxEx(this.m_context.m_IDataBase.GetLastError(), "保存失败", "0");
                    return null;
                }
                int bChecked = tnParent.Checked ? 1 : 0;

                string strMenuID = tnParent.Tag != null ? tnParent.Tag.ToString() : "";
                strSQL = String.Format("Insert into ADMI02(MF001,MF002,MF003,MF005) values('{0}','{1}',{2},{3})", SqlText(strOperID), SqlText(strMenuID), "0", bChecked);
                if (this.m_context.m_IDataBase.ExecuteNonquery(strSQL, iTrans) <= 0)
                {
                    this.m_context.m_IDataBase.TransRollback(iTrans);
                    this.m_context.MessageBoxEx(this.m_context.m_IDataBase.GetLastError(), "保存失败", "0");
                    return null;

                }
            }


            // Iterative pre-order walk. Example: tnParent P with children A (child a1) and B
            // visits A, a1, climbs to A, moves to B, climbs to P and stops.
            while (tnNextFind != null && tnNextFind != tnParent)
            {
                while (tnNextFind != null)
                {
                    if (iType == 0)
                    {
                        tnNextFind.Checked = false;
                    }
                    else if (iType == 2)
                    {
                        int bChecked = tnNextFind.Checked ? 1 : 0;

                        string strMenuID = tnNextFind.Tag != null ? tnNextFind.Tag.ToString() : "";
                        string strSQL = String.Format("Insert into ADMI02(MF001,MF002,MF003,MF005) values('{0}','{1}',{2},{3})", SqlText(strOperID), SqlText(strMenuID), "0", bChecked);
                        if (this.m_context.m_IDataBase.ExecuteNonquery(strSQL, iTrans) <= 0)
                        {
                            this.m_context.m_IDataBase.TransRollback(iTrans);
                            this.m_context.MessageBoxEx(this.m_context.m_IDataBase.GetLastError(), "保存失败", "0");
                            return null;
                        }
                    }

                    if (tnNextFind.Tag != null && tnNextFind.Tag.ToString() == strValue)
                    {
                        return tnNextFind;
                    }

                    // Steps down to the first child, otherwise across to the next sibling, and
                    // leaves the inner loop at a last child with no children.
                    if (tnNextFind.Nodes.Count > 0)
                    {
                        tnCur = tnNextFind;
                        tnNextFind = tnNextFind.FirstNode;
                    }
                    else if (tnNextFind != tnCur.LastNode)//当前TreeNode不是它的父类节点的最后一个节点
                    {
                        tnNextFind = tnNextFind.NextNode;
                    }
                    else
                        break;
                }

                // Climbs while the current node is its parent's last child; on reaching tnParent
                // the condition stops before tnCur, which may then be null, is read.
                while (tnNextFind != tnParent && tnNextFind == tnCur.LastNode)
                {
                    tnNextFind = tnCur;
                    tnCur = tnCur.Parent;
                }



                // Moves on to the sibling of the subtree just finished; when back at tnParent the
                // outer loop ends.
                if (tnNextFind != tnParent)
                    tnNextFind = tnNextFind.NextNode;
            }

            // The commit is reached only when no tag matched; a match returns earlier and leaves
            // the transaction open.
            if (iType == 2)
            {
                this.m_context.m_IDataBase.TransCommit(iTrans);
            }
            return null;
        }

        /// <summary>
        /// 更新权限
        /// </summary>
        /// <param name="strUserID">不同操作员,访问DB存储时MF001存储唯一不同的ID</param>
        /// <param name="strMenuID">不同的功能,存储在MF002中</param>
        /// <param name="bChecked">操作的标志位置存储在MF005(1才是跟菜单功能相关的权限)</param>
        /// <returns></returns>
        private bool UpdateQX(string strUserID, string strMenuID, bool bChecked)
        {
            // Outside edit mode nothing is written and the call reports success.
            if (checkBox1.Checked == false)
            {
                return true;
            }

            string strSQL;

            //DELETFROM  权限表ADMI02    WHERE MF001='操作员编号'
            strSQL = string.Format("delete from ADMI02 where MF001='{0}' AND MF002='{1}' AND MF003=0", SqlText(strUserID), SqlText(strMenuID));
            int iTrans = this.m_context.m_IDataBase.TransBegin();
            // Deleting zero rows is fine, since the operator may have no row for this menu yet;
            // only a negative result is a failure.
            if (this.m_context.m_IDataBase.ExecuteNonquery(strSQL, iTrans) < 0)
            {
                this.m_context.m_IDataBase.TransRollback(iTrans);
                this.m_context.MessageBoxEx(this.m_context.m_IDataBase.GetLastError(), "保存失败", "0");
                return false;
            }

            strSQL = String.Format("Insert into ADMI02(MF001,MF002,MF003,MF005) values('{0}','{1}',{2},{3})", SqlText(strUserID), SqlText(strMenuID), "0", bChecked ? 1 : 0);
            if (this.m_context.m_IDataBase.ExecuteNonquery(strSQL, iTrans) <= 0)
            {
                this.m_context.m_IDataBase.TransRollback(iTrans);
                this.m_context.MessageBoxEx(this.m_context.m_IDataBase.GetLastError(), "保存失败", "0");
                return false;

            }

            // Both statements share one transaction, so a failed insert also restores the deleted
            // row.
            this.m_context.m_IDataBase.TransCommit(iTrans);
            return true;
        }

        /// <summary>
        /// 清楚勾选状态
        /// </summary>
        private void ClearCheck()
        {
            TreeNode tnValue = null;
            foreach (TreeNode tnSub in this.treeViewEx1.Nodes)
            {
                // Type 0 with a value that no tag is expected to equal unchecks every node; each
                // root node is walked separately.
                tnValue = FindNode(tnSub, "~123~", 0);
            }
        }

        /// <summary>
        /// 设置头部节点来自ROOT
        /// 即ROOT的子树的子树的全部节点,全部满足勾选条件
        /// </summary>
        private void SetTopCheck()
        {
            TreeNode topNode = null;

            //找出ROOT节点
            foreach (TreeNode tNode in this.treeViewEx1.Nodes)
            {
                // The top node is found among the root nodes by its tag "ROOT".
                if ((tNode.Tag != null) && tNode.Tag.ToString() == "ROOT")
                {
                    topNode = tNode;
                    break;
                }
            }


            //遍历该节点下的每个子节点
            if (topNode != null)
            {
                // The top node is ticked only if every child, other than one tagged "ROOT", is
                // ticked.
                bool bChecked = true;
                foreach (TreeNode node in topNode.Nodes)
                {
                    if (node.Tag.ToString() == "ROOT")
                        continue;
                    if (node.Checked)
                        continue;
                    else
                    {
                        bChecked = false;
                        break;
                    }
                }
                topNode.Checked = bChecked;
            }
        }

        /// <summary>
        /// 读取操作员的菜单权限,设置树上各节点的勾选状态
        /// </summary>
        private void FillTopQX(string strOperatorID)
        {
            // All marks are cleared first, so a menu without a stored row shows as unticked.
            ClearCheck();

            //并未筛选，是因为父类虽无该权限，却有子类权限
            string strSQL = string.Format("SELECT MF002,MF005 FROM ADMI02 WHERE MF001='{0}' AND MF003=0 ", SqlText(strOperatorID));
            DataSet oDataSet = this.m_context.m_IDataBase.GetDataSet(strSQL);

            if (oDataSet == null)
            {
                return;
            }

            int fNum = oDataSet.Tables[0].Rows.Count;
            for (int i = 0; i < fNum; ++i)
            {
                string strMenuID = oDataSet.Tables[0].Rows[i][0].ToString();

                string strValue = oDataSet.Tables[0].Rows[i][1].ToString();
                // Only MF005 "1" ticks a node; rows whose menu ID is not in the tree are ignored
                // by SetMenuCheck.
                bool bChecked = (strValue == "1") ? true : false;


                SetMenuCheck(strMenuID, bChecked);
            }

            oDataSet.Dispose();
            oDataSet = null;
        }

        /// <summary>
        /// 横向选第rowIndex行,即选某一个操作员
        /// </summary>
        /// <param name="rowIndex">0~该表行数</param>
        private void SelectAUser(int rowIndex)
        {
            // -1 comes from events without a valid row; indexes past the end are ignored too.
            if (rowIndex != -1 && rowIndex < this.dataGridViewEx1.Rows.Count)
            {
                //0是操作员编号
                string strUserID = this.dataGridViewEx1[0, rowIndex].Value == null ? "" : this.dataGridViewEx1[0, rowIndex].Value.ToString();

                // FillTopQX runs before m_strUserID is updated, and FillQxMXB runs after it, so
                // the detail grid reads the new operator.
                //切换操作员之前,保存当前明细的改动
                UpdateMXTable();
                this.FillTopQX(strUserID);//生成树的所有节点的勾选位置
                m_strUserID = strUserID;
                this.FillQxMXB();
            }
        }

        /// <summary>
        /// 每点击一个操作员(DataGridView里面的一行横向的),更新树
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // During LoadADMI03 the rows change by code, and that method loads the current
            // operator itself once done.
            if (this.m_bLoading3)
                return;

            int rowIndex = e.RowIndex;

            SelectAUser(rowIndex);
        }

        /// <summary>
        /// 保存树所有节点的勾选性
        /// </summary>
        /// <param name="strOperID"></param>
        private void SaveMenuToDatabase(string strOperID)
        {
            // Each root node is saved with a walk that visits its whole subtree.
            foreach (TreeNode tn in this.treeViewEx1.Nodes)
            {
                TreeNode tnValue = FindNode(tn, "~123~", 2, strOperID);
            }
        }

        /// <summary>
        /// 应用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            if (this.m_bLoading3)
                return;

            // Saves the tree for the operator on the current row; without a current cell nothing
            // happens.
            int rowIndex = this.dataGridViewEx1.CurrentCell != null ? this.dataGridViewEx1.CurrentCell.RowIndex : -1;
            if (rowIndex != -1)
            {
                string strUserID = this.dataGridViewEx1[0, rowIndex].Value == null ? "" : this.dataGridViewEx1[0, rowIndex].Value.ToString();
                SaveMenuToDatabase(strUserID);
            }
        }
        /// <summary>
        /// 填充权限细分表
        /// </summary>
        /// <param name="strMenuID"></param>
        private void FillQxMx(string strUserID, string strMenuID, string strQX, string strName, bool bRootChecked)
        {
            // Set before clearing, because clearing and filling rows would otherwise mark the
            // detail grid dirty.
            this.m_bLoadingMX = true;

            lbLable1.Text = "";
            this.dataGridViewEx2.Rows.Clear();

            //判断是否保存至服务器
            string strSQL = string.Format("SELECT MJ002,MJ003,MF005,MJ004" +
                                                " FROM ADMI00" +
                                                " LEFT JOIN ADMI02" +
                                                " ON (ADMI02.MF004=ADMI00.MJ002 AND MF003=1" +
                                                        " AND MF001='{0}'AND MF002='{1}')", SqlText(strUserID), SqlText(strMenuID));


            //获取对应表中该菜单项的权限

            string strFind = strQX;
            // The node's MG007 list restricts the rights, e.g. "A;B" adds WHERE MJ002='A' OR
            // MJ002='B'.
            string[] strQXArray = strFind.Split(';');
            string tempQX = "";
            string tempQX2 = "";
            foreach (string strQXMenu in strQXArray)
            {
                tempQX2 = string.Format(" MJ002='{0}' ", SqlText(strQXMenu));
                if (tempQX == "")
                    tempQX = tempQX2;
                else
                    tempQX = tempQX + " OR " + tempQX2;
            }
            if (tempQX != "")
            {
                strSQL = strSQL + " WHERE " + tempQX;
            }

            strSQL = strSQL + "    ORDER BY MJ001 ASC";


            DataSet oDataSet = this.m_context.m_IDataBase.GetDataSet(strSQL);

            if (oDataSet == null)
            {
                this.m_bLoadingMX = false;
                return;
            }

            int fNum = oDataSet.Tables[0].Rows.Count;
            bool bChecked = false;

            if (fNum > 0)
                lbLable1.Text = "<" + strName + ">的权限:";
            for (int i = 0; i < fNum; ++i)
            {
                string strID = oDataSet.Tables[0].Rows[i][0].ToString();
                string strText = oDataSet.Tables[0].Rows[i][1].ToString();

                string strMenuValue = oDataSet.Tables[0].Rows[i][2].ToString();
                string strQXValue = oDataSet.Tables[0].Rows[i][3].ToString();

                //未保存过操作员的权限时,取权限的默认值
                if (strMenuValue == "" || strMenuValue == null)
                {
                    bChecked = (strQXValue == "1") ? true : false;
                }
                else
                {
                    bChecked = (strMenuValue == "1") ? true : false;
                }

                int iRowID = this.dataGridViewEx2.Rows.Add();
                this.dataGridViewEx2[0, iRowID].Value = bChecked;
                this.dataGridViewEx2[1, iRowID].Value = strText;//功能信息
                // The cell tag keeps the right's MJ002 ID, which UpdateMXTable stores in MF004.
                this.dataGridViewEx2[1, iRowID].Tag = strID;//选项服务器权限名称
            }

            //确保根为true根据操作员编号以及菜单ID--》操作員選擇
            EnableDataGridView2(bRootChecked && this.checkBox1.Checked);

            oDataSet.Dispose();
            oDataSet = null;

            this.m_bLoadingMX = false;
        }

        /// <summary>
        /// 类似这种一句话只做一件事情的函数名称,一般书写方法是动词在前,如FillQxMxb
        /// </summary>
        private void FillQxMXB()
        {
            // Every node is created by FillNode as TreeNodeEx, so the cast holds; with no
            // selection the grid is filled with empty values.
            TreeNodeEx tn = (TreeNodeEx)this.treeViewEx1.SelectedNode;
            string strMenuID = tn == null ? "" : tn.Tag.ToString();
            string strQX = tn == null ? "" : tn.strQX;
            string strName = tn == null ? "" : tn.Text;
            bool bRootChecked = tn == null ? false : tn.Checked;

            this.FillQxMx(m_strUserID, strMenuID, strQX, strName, bRootChecked);

            // Updated after the fill so that later UpdateMXTable calls write under the menu now
            // shown.
            this.m_strMenuID = strMenuID;
        }

        private void treeViewEx1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // BeforeSelect has already saved the previous node's edits, so the grid can be
            // refilled at once.
            FillQxMXB();
        }

        private void ADMI01_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// m_strMenuID still names the node being left here, so its pending edits are written under
        /// the right menu.
        /// </summary>
        private void treeViewEx1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            //切换节点之前,保存当前节点的权限明细
            UpdateMXTable();
        }

        /// <summary>
        /// 保存到权限明细表
        /// 如果权限明细表没有变动，则不需要更新
        /// 这样做是为了避免，用户选操作员的时候，大量的判断
        /// </summary>
        private void UpdateMXTable()
        {
            // Outside edit mode nothing is written and the dirty flag stays set.
            if (checkBox1.Checked == false)
            {
                return;
            }
            if (m_bNeedUpdateMX == true)
            {
                // Cleared before writing, so a failed write is not retried on the next call.
                m_bNeedUpdateMX = false;

                if (m_strMenuID != "" && m_strUserID != "")
                {
                    // Replaces all MF003=1 rows for the current operator and menu with one row per
                    // detail grid row, in one transaction.
                    string strSQL = string.Format("DELETE FROM ADMI02 WHERE MF003=1 AND MF001='{0}' AND MF002='{1}'", SqlText(m_strUserID), SqlText(m_strMenuID));

                    int iTrans = this.m_context.m_IDataBase.TransBegin();
                    // A failure of the delete or of any insert rolls back silently, with no
                    // message to the user.
                    if (this.m_context.m_IDataBase.ExecuteNonquery(strSQL, iTrans) < 0)
                    {
                        this.m_context.m_IDataBase.TransRollback(iTrans);
                        return;
                    }
                    int iRowCount = dataGridViewEx2.Rows.Count;
                    for (int i = 0; i < iRowCount; ++i)
                    {

                        string strRightID = dataGridViewEx2.Rows[i].Cells[1].Tag.ToString();//权限名
                        string strChecked = dataGridViewEx2.Rows[i].Cells[0].Value.ToString().ToLower();//权限值
                        // The check cell holds a bool, whose text lowercased is "true" or "false",
                        // stored as 1 or 0.
                        strChecked = strChecked == "true" ? "1" : "0";

                        strSQL = "INSERT INTO ADMI02(MF001,MF002,MF003,MF004,MF005) VALUES('{0}','{1}',1,'{2}',{3}) ";

                        strSQL = string.Format(strSQL, SqlText(m_strUserID), SqlText(m_strMenuID), SqlText(strRightID), strChecked);

                        if (this.m_context.m_IDataBase.ExecuteNonquery(strSQL, iTrans) <= 0)
                        {
                            this.m_context.m_IDataBase.TransRollback(iTrans);
                            return;
                        }
                    }
                    this.m_context.m_IDataBase.TransCommit(iTrans);
                }
            }
        }

        private void dataGridViewEx2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_bLoadingMX)
                return;

            // Only the check column counts as an edit; the text column is read-only.
            if (!m_bLoadingMX)
            {
                if (e.ColumnIndex == 0)
                {
                    m_bNeedUpdateMX = true;
                }
            }
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            // Close goes through ADMI01_FormClosing, which saves pending detail edits and hides
            // the form instead of closing it.
            this.Close();
        }

        private void textBoxEx1_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke re-runs the operator search, saving pending detail edits before the
            // grids are cleared.
            string strName = this.textBoxEx1.Text;
            LoadADMI03(strName);
        }

        private void vistaButton4_Click(object sender, EventArgs e)
        {
            // Without the MODIFY right the copy is refused and edit mode is turned off.
            if (this.m_context.evGetUserQuanXian("ADMI01", "MODIFY") == false)
            {
                this.checkBox1.Checked = false;
                return;
            }

            ADMI01COPY dlg = new ADMI01COPY(this.m_context);
            dlg.LoadADMI03();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string strFromUserID = dlg.m_strFromID;
                string strToUserID = dlg.m_strToID;

                // Replaces all of the target operator's rows with a copy of the source's rows,
                // menu and detail alike, with only MF001 changed.
                string strSQL1 = string.Format("DELETE FROM ADMI02 where MF001='{0}'", SqlText(strToUserID));
                string strSQL2 = string.Format("INSERT INTO ADMI02 SELECT '{0}' AS MF001,MF002,MF003,MF004,MF005 FROM ADMI02 WHERE MF001='{1}'", SqlText(strToUserID), SqlText(strFromUserID));

                int iTrans = this.m_context.m_IDataBase.TransBegin();
                int iResult1 = this.m_context.m_IDataBase.ExecuteNonquery(strSQL1, iTrans);
                int iResult2 = this.m_context.m_IDataBase.ExecuteNonquery(strSQL2, iTrans);


                // Only -1 counts as failure here; zero rows copied is still committed.
                if (iResult1 != -1 && iResult2 != -1)
                {
                    this.m_context.m_IDataBase.TransCommit(iTrans);
                    this.m_context.MessageBoxEx("成功复制!", "", "0");

                    int iRowCount = this.dataGridViewEx1.Rows.Count;
                    for (int i = 0; i < iRowCount; ++i)
                    {
                        // The target is shown again in the grid the same way SelectAUser does, but
                        // no UpdateMXTable runs before its rights are reloaded.
                        if (this.dataGridViewEx1[0, i].Value.ToString() == strToUserID)
                        {
                            this.dataGridViewEx1.SetCurrentCell(i, 0);
                            this.FillTopQX(strToUserID);
                            m_strUserID = strToUserID;
                            this.FillQxMXB();
                            break;
                        }
                    }
                }
                else
                {
                    this.m_context.m_IDataBase.TransRollback(iTrans);
                    this.m_context.MessageBoxEx("复制失败! " + this.m_context.m_IDataBase.GetLastError(), "", "0");
                }
            }
        }

        private void dataGridViewEx1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBox1_Click(object sender, EventArgs e)
        {
            // The check box has already toggled when Click is raised; without the MODIFY right it
            // is forced back to unticked.
            if (!m_context.evGetUserQuanXian("ADMI01", "MODIFY"))
            {
                this.checkBox1.Checked = false;
                return;
            }

            // The detail grid is refilled so its enabled state follows the new edit mode.
            FillQxMXB();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源,则为 true;否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here; base.Dispose releases the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ADMI01));
            this.label1 = new Label();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.textBoxEx1 = new UILibrary.WinControls.TextBoxEx();
            this.treeViewEx1 = new UILibrary.WinControls.TreeViewEx();
            this.lbLable1 = new Label();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.dataGridViewEx2 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.dataGridViewTextBoxColumn1 = new DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.vistaButton4 = new UILibrary.WinControls.VistaButton();
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.label3 = new Label();
            this.checkBox1 = new CheckBox();
            this.label2 = new Label();
            ((ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx2)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Location = new Point(680,0);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Location = new Point(653,0);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Location = new Point(706,0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(28,54);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65,12);
            this.label1.TabIndex = 3;
            this.label1.Text = "操作员列表";
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.BorderStyle = BorderStyle.Fixed3D;
            this.dataGridViewEx1.CausesValidation = false;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEx1.Columns.AddRange(new DataGridViewColumn[] 
            {
            this.Column1,
            this.Column2});
            this.dataGridViewEx1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx1.Location = new Point(27,72);
            this.dataGridViewEx1.MultiSelect = false;
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(209,377);
            this.dataGridViewEx1.TabIndex = 4;
            this.dataGridViewEx1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellContentClick);
            this.dataGridViewEx1.RowEnter += new DataGridViewCellEventHandler(this.dataGridViewEx1_RowEnter);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Column1.HeaderText = "编号";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 54;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Column2.HeaderText = "操作员名称";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 90;
            // 
            // textBoxEx1
            // 
            this.textBoxEx1.ForeColor = Color.FromArgb(49,108,197);
            this.textBoxEx1.Location = new Point(96,47);
            this.textBoxEx1.Name = "textBoxEx1";
            this.textBoxEx1.Size = new Size(140,21);
            this.textBoxEx1.TabIndex = 5;
            this.textBoxEx1.TextChanged += new EventHandler(this.textBoxEx1_TextChanged);
            // 
            // treeViewEx1
            // 
            this.treeViewEx1.CheckBoxes = true;
            this.treeViewEx1.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.treeViewEx1.FullRowSelect = true;
            this.treeViewEx1.HideSelection = false;
            this.treeViewEx1.Location = new Point(242,72);
            this.treeViewEx1.Name = "treeViewEx1";
            this.treeViewEx1.Size = new Size(226,377);
            this.treeViewEx1.TabIndex = 6;
            this.treeViewEx1.AfterCheck += new TreeViewEventHandler(this.treeViewEx1_AfterCheck);
            this.treeViewEx1.BeforeSelect += new TreeViewCancelEventHandler(this.treeViewEx1_BeforeSelect);
            this.treeViewEx1.AfterSelect += new TreeViewEventHandler(this.treeViewEx1_AfterSelect);
            // 
            // lbLable1
            // 
            this.lbLable1.BackColor=Color.Transparent;
            this.lbLable1.Location = new Point(472,54);
            this.lbLable1.Name = "lbLable1";
            this.lbLable1.Size = new Size(257,12);
            this.lbLable1.TabIndex = 3;
            this.lbLable1.Text = "细分权限";
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor=Color.Transparent;
            this.vistaButton1.BaseColor=Color.Transparent;
            this.vistaButton1.ButtonChecked=false;
            this.vistaButton1.ButtonCheckedBackColor = Color.FromArgb(156,188,220);
            this.vistaButton1.ButtonText = "应用";
            this.vistaButton1.ForeColor = Color.FromArgb(64,0,0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(474,455);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(151,40);
            this.vistaButton1.TabIndex = 7;
            this.vistaButton1.Visible = false;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor=Color.Transparent;
            this.vistaButton2.BaseColor=Color.Transparent;
            this.vistaButton2.ButtonChecked=false;
            this.vistaButton2.ButtonCheckedBackColor = Color.FromArgb(156,188,220);
            this.vistaButton2.ButtonText = "关闭";
            this.vistaButton2.ForeColor = Color.FromArgb(64,0,0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(633,455);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(102,40);
            this.vistaButton2.TabIndex = 7;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // dataGridViewEx2
            // 
            this.dataGridViewEx2.AllowUserToAddRows = false;
            this.dataGridViewEx2.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx2.BorderStyle = BorderStyle.Fixed3D;
            this.dataGridViewEx2.CausesValidation = false;
            this.dataGridViewEx2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEx2.Columns.AddRange(new DataGridViewColumn[] 
            {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.dataGridViewEx2.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx2.Location = new Point(474,72);
            this.dataGridViewEx2.Name = "dataGridViewEx2";
            this.dataGridViewEx2.RowTemplate.Height = 23;
            this.dataGridViewEx2.Size = new Size(266,377);
            this.dataGridViewEx2.TabIndex = 4;
            this.dataGridViewEx2.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewEx2_CellValueChanged);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn1.HeaderText = "";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 40;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.Automatic;
            this.dataGridViewTextBoxColumn1.Width = 40;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "功能";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 100;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 150;
            // 
            // vistaButton4
            // 
            this.vistaButton4.BackColor=Color.Transparent;
            this.vistaButton4.BaseColor=Color.Transparent;
            this.vistaButton4.ButtonChecked=false;
            this.vistaButton4.ButtonCheckedBackColor = Color.FromArgb(156,188,220);
            this.vistaButton4.ButtonText = "复制权限";
            this.vistaButton4.ForeColor = Color.FromArgb(64,0,0);
            this.vistaButton4.GlowColor = Color.MintCream;
            this.vistaButton4.Location = new Point(393,47);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new Size(73,22);
            this.vistaButton4.TabIndex = 7;
            this.vistaButton4.Click += new EventHandler(this.vistaButton4_Click);
            // 
            // vistaButton3
            // 
            this.vistaButton3.BackColor=Color.Transparent;
            this.vistaButton3.BaseColor=Color.Transparent;
            this.vistaButton3.ButtonChecked=false;
            this.vistaButton3.ButtonCheckedBackColor = Color.FromArgb(156,188,220);
            this.vistaButton3.ButtonText = "设为..";
            this.vistaButton3.ForeColor = Color.FromArgb(64,0,0);
            this.vistaButton3.GlowColor = Color.MintCream;
            this.vistaButton3.Location = new Point(27,475);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new Size(73,22);
            this.vistaButton3.TabIndex = 7;
            this.vistaButton3.Visible = false;
            // 
            // label3
            // 
            this.label3.BackColor=Color.Transparent;
            this.label3.Enabled = false;
            this.label3.ForeColor = SystemColors.ActiveCaption;
            this.label3.Location = new Point(240,32);
            this.label3.Name = "label3";
            this.label3.Size = new Size(310,12);
            this.label3.TabIndex = 3;
            this.label3.Text = "(*请先点击进入修改模式后设置权限才会保存)";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.BackColor = Color.Transparent;
            this.checkBox1.ForeColor = Color.Red;
            this.checkBox1.Location = new Point(242,52);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(96,16);
            this.checkBox1.TabIndex = 8;
            this.checkBox1.Text = "进入修改模式";
            this.checkBox1.UseVisualStyleBackColor = false;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            this.checkBox1.Click += new EventHandler(this.checkBox1_Click);
            // 
            // label2
            // 
            this.label2.BackColor=Color.Transparent;
            this.label2.Enabled = false;
            this.label2.ForeColor = SystemColors.ActiveCaption;
            this.label2.Location = new Point(240,455);
            this.label2.Name = "label2";
            this.label2.Size = new Size(165,12);
            this.label2.TabIndex = 3;
            this.label2.Text = "(*未进入修改模式,无法修改)";
            this.label2.Visible = false;
            // 
            // ADMI01
            // 
            this.AutoScaleDimensions = new SizeF(6F,12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(752,509);
            this.Controls.Add(this.dataGridViewEx1);
            this.Controls.Add(this.textBoxEx1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridViewEx2);
            this.Controls.Add(this.treeViewEx1);
            this.Controls.Add(this.lbLable1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.vistaButton4);
            this.Controls.Add(this.vistaButton2);
            this.Controls.Add(this.vistaButton3);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ADMI01";
            this.Text = "权限设置";
            this.FormClosing += new FormClosingEventHandler(this.ADMI01_FormClosing);
            this.Load += new EventHandler(this.ADMI01_Load);
            this.Controls.SetChildIndex(this.label2,0);
            this.Controls.SetChildIndex(this.label3,0);
            this.Controls.SetChildIndex(this.vistaButton1,0);
            this.Controls.SetChildIndex(this.vistaButton3,0);
            this.Controls.SetChildIndex(this.vistaButton2,0);
            this.Controls.SetChildIndex(this.vistaButton4,0);
            this.Controls.SetChildIndex(this.checkBox1,0);
            this.Controls.SetChildIndex(this.lbLable1,0);
            this.Controls.SetChildIndex(this.treeViewEx1,0);
            this.Controls.SetChildIndex(this.dataGridViewEx2,0);
            this.Controls.SetChildIndex(this.label1,0);
            this.Controls.SetChildIndex(this.textBoxEx1,0);
            this.Controls.SetChildIndex(this.dataGridViewEx1,0);
            this.Controls.SetChildIndex(this.pictureBoxClose,0);
            this.Controls.SetChildIndex(this.pictureBoxMin,0);
            this.Controls.SetChildIndex(this.pictureBoxMax,0);
            ((ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEx2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
