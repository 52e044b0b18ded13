/*
 * Maintains the income or expense categories kept in the ACTI01 table. The window shows one type
 * at a time in a grid, and can optionally return the chosen row to its caller. The checked radio
 * button picks the type, and every change to it rebuilds the grid from a fresh query in LoadData.
 * Add and edit open a frmAddActi dialog in a loop until the name is accepted or the dialog is
 * cancelled. They then write to the database and copy the change into the grid by hand, so the
 * grid is not reloaded. Nothing is checked when the window is built, so InitButton or the refresh
 * button must run before the grid shows any rows. m_context supplies the database and message
 * boxes. The caller reads m_bDataChanged and the two selection strings after the window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using ERP.Plugins;
using System.Resources;
using UILibrary;

namespace ActPlugins
{
    public class ACTI01 : UILibrary.SkinForm.VistaSkinForm
    {
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
        private UILibrary.WinControls.VistaButton vistaButton3;
        private UILibrary.WinControls.VistaButton vistaButton4;
        private UILibrary.WinControls.VistaButton vistaButton5;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column4;
        /// <summary>
        /// Every handler except LoadData uses this without a null check. LoadData alone returns
        /// early when it is null.
        /// </summary>
        public ERP.Plugins.IPluginContext m_context = null;
        /// <summary>
        /// Set to true while LoadData fills the grid and back to false when the load ends normally.
        /// </summary>
        private bool m_bLoading = false;
        /// <summary>
        /// Both selection strings stay empty unless the select button closed the window.
        /// </summary>
        public string m_TextSelect = "";
        public string m_TextSelect2 = "";
        /// <summary>
        /// Only a successful add, edit or delete sets this. A refresh does not, and nothing in the
        /// window clears it after the constructor.
        /// </summary>
        public bool m_bDataChanged = false;
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// The context is stored before InitializeComponent builds the controls. No radio button
        /// starts checked, so no load happens here.
        /// </summary>
        public ACTI01(ERP.Plugins.IPluginContext context)
        {
            m_bDataChanged = false;
            m_context = context;
            InitializeComponent();
        }

        /// <summary>
        /// 0 hides the select button and any other value shows it.
        /// </summary>
        public void SetEanbleSelectData(int enableSelect)
        {
            if (enableSelect == 0)
                vistaButton4.Visible = false;
            else
                vistaButton4.Visible = true;
        }

        /// <summary>
        /// FromWhere 1 locks the window to income and 2 to expense, and both show the select
        /// button. Any other value allows both types and hides it. Checking a radio button raises
        /// CheckedChanged, which reloads the grid.
        /// </summary>
        public void InitButton()
        {
            if (m_context.FromWhere == 1)
            {
                // Setting Checked to the value it already has raises no CheckedChanged event. So a
                // repeated call with the same FromWhere does not reload the grid.
                radioButton1.Checked = true;
                radioButton2.Enabled = false;
                vistaButton4.Visible = true;
            }
            else if (m_context.FromWhere == 2)
            {
                radioButton2.Checked = true;
                radioButton1.Enabled = false;
                vistaButton4.Visible = true;
            }
            else
            {
                radioButton1.Checked = true;
                radioButton1.Enabled = true;
                radioButton2.Enabled = true;
                vistaButton4.Visible = false;
            }
        }

        public void LoadData()
        {
            // The grid columns are type, name, note and sort number, in the same order as IK001 to
            // IK004 here. Rows come back sorted by sort number, so right after a load the last row
            // holds the largest one.
            string strSql = string.Format("select IK001,IK002,IK003,IK004 from ACTI01 where IK001='{0}' order by IK004 ASC", 
                radioButton1.Checked ? "收入" : "支出");
            // The grid is cleared before the null-context check, so a window with no context shows
            // an empty grid rather than stale rows.
            dataGridViewEx1.Rows.Clear();
            // Auto-sizing is turned off while rows are added one by one and turned back on after
            // the loop.
            dataGridViewEx1.EnabledAutoSizeMode(false);

            if (m_context == null)
                return;

            if (strSql != "")
            {
                m_bLoading = true;
                try
                {
                    // A null result ends the load with the grid already cleared.
                    DataSet ds = m_context.m_IDataBase.GetDataSet(strSql);
                    if (ds == null)
                    {
                        m_bLoading = false;
                        return;
                    }

                    int nTotal = ds.Tables[0].Rows.Count;

                    for (int i = 0; i < nTotal; i++)
                    {
                        // Rows.Add returns the index of the new row. Its four cells are then
                        // filled by column position, in the same order as the query's fields.
                        int r = dataGridViewEx1.Rows.Add();
                        dataGridViewEx1[0, r].Value = ds.Tables[0].Rows[i][0].ToString();
                        dataGridViewEx1[1, r].Value = ds.Tables[0].Rows[i][1].ToString();
                        dataGridViewEx1[2, r].Value = ds.Tables[0].Rows[i][2].ToString();
                        dataGridViewEx1[3, r].Value = ds.Tables[0].Rows[i][3].ToString();
                    }
                    ds.Dispose();
                    ds = null;
                }
                catch (System.Exception exp)
                {
                    // The grid keeps the rows added before the error.
                    m_context.MessageBoxEx(exp.ToString(), "", "0");
                }
                dataGridViewEx1.EnabledAutoSizeMode(true);
                m_bLoading = false;
            }
        }

        /// <summary>
        /// Doubles single quotes so the text can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null gives an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Any text that does not parse as an int, including overflow, is written as 0. For example
        /// "12" gives "12" and "abc" gives "0".
        /// </summary>
        private static string SqlNumber(string value)
        {
            int n;
            return int.TryParse(value, out n) ? n.ToString() : "0";
        }

        /// <summary>
        /// Asks the database, not the grid, so it also sees rows that are in the table but were not
        /// loaded into the grid. It is true when GetRecordCount reports more than zero.
        /// </summary>
        bool IsExistRecord(string sql)
        {
            return m_context.m_IDataBase.GetRecordCount(sql) > 0;
        }

        /// <summary>
        /// Checks names only in the grid, which holds just the current type, with an exact string
        /// match. If any row fails to read, the error is shown and false is returned.
        /// </summary>
        bool IsExistRecordE(int rowE,string strText)
        {
            try
            {
                int nCount = dataGridViewEx1.Rows.Count;
                for (int i = 0; i < nCount; i++)
                {
                    // Passing -1 as rowE skips no row, so every row is compared.
                    if (i == rowE)
                    {
                        continue;
                    }

                    if (dataGridViewEx1.Rows[i].Cells[1].Value.ToString() == strText)
                    {
                        return true;
                    }
                }
            }
            catch (System.Exception exp)
            {
                m_context.MessageBoxEx(exp.ToString(), "", "0");
            }
            return false;
        }

        /// <summary>
        /// Returns the last row's sort number plus one, e.g. "7" gives "8". An empty cell counts as
        /// 0 and gives "1", and an empty grid gives "0". Added rows go to the end without
        /// re-sorting, so this reads whatever row is last.
        /// </summary>
        string GetNextIndex()
        {
            //取最大值
            string num = "0";

            int nCount = dataGridViewEx1.Rows.Count;
            // The placeholder row for new entries is not a real category and must not be read.
            if (dataGridViewEx1.AllowUserToAddRows)
                nCount = nCount - 1;

            // With AllowUserToAddRows set to false in InitializeComponent, nCount is the number of
            // real rows. Zero rows keeps the starting "0".
            if (nCount > 0)
            {
                num = dataGridViewEx1[3, nCount-1].Value.ToString();
                if (num == "")
                    num = "0";

                num = string.Format("{0}", int.Parse(num) + 1);
            }
            return num;
        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            string strText1 = "";
            string strText2 = "";
            // The proposed number is worked out once, before the loop. A retry then shows the
            // number the user typed, not a fresh one.
            string strNum = GetNextIndex();
            // The type comes from the radio button, so new rows always belong to the type on
            // display.
            string strA = radioButton1.Checked ? "收入" : "支出";

            // A duplicate name reopens the dialog with the entered values. Success, failure and
            // cancel all leave the loop through the break below.
            while (true)
            {
                frmAddActi form = new frmAddActi(m_context);
                // The title, name, note and number are prefilled. On the first pass name and note
                // are empty.
                form.SetText("新增加" + strA + "种类", strText1, strText2, strNum);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The duplicate test is scoped to the current type, so the same name may exist
                    // once as income and once as expense.
                    string strSql = string.Format("select count(IK001) AS TNUM from ACTI01 where IK001='{0}' AND IK002='{1}'", SqlText(strA), SqlText(form.m_strText1));

                    if (IsExistRecord(strSql))
                    {
                        m_context.MessageBoxEx("该" + strA + "种类已经存在!", "", "0");
                        // The values just entered are kept so the reopened dialog shows them
                        // again.
                        strNum = form.m_strNum1;
                        strText1 = form.m_strText1;
                        strText2 = form.m_strText2;

                        continue;
                    }
                    else
                    {

                        string sql = "Insert into ACTI01(IK001,IK002,IK003,IK004) Values('{0}','{1}','{2}',{3})";
                        // The sort number goes into the SQL unquoted, so it passes through
                        // SqlNumber. For example "5" stays 5, and "x" becomes 0. The text fields
                        // are quoted, so they pass through SqlText.
                        sql = string.Format(sql, SqlText(strA), SqlText(form.m_strText1), SqlText(form.m_strText2), SqlNumber(form.m_strNum1));

                        if (m_context.m_IDataBase.ExecuteNonquery(sql) > 0)
                        {
                            //增加到列表
                            int r = dataGridViewEx1.Rows.Add();
                            dataGridViewEx1.Rows[r].Cells[0].Value = strA;
                            dataGridViewEx1.Rows[r].Cells[1].Value = form.m_strText1;
                            dataGridViewEx1.Rows[r].Cells[2].Value = form.m_strText2;
                            // The grid stores the same SqlNumber output that was written, so the
                            // cell matches the table. The new row is appended at the end without
                            // re-sorting.
                            dataGridViewEx1.Rows[r].Cells[3].Value = SqlNumber(form.m_strNum1);
                            // Tells the caller that categories changed while the window was open.
                            // It is set only after the database write succeeds.
                            m_bDataChanged = true;
                        }
                        else
                        {
                            m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                        }
                    }
                }
                break; 
            }
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            // strA is the type on display, used for messages and the new type cell. strA1 is the
            // row's stored type, used to find the row in the database.
            string strA = radioButton1.Checked ? "收入" : "支出";

            if (dataGridViewEx1.CurrentCell == null)
            {
                m_context.MessageBoxEx("请先选择要修改的" + strA + "种类!", "", "0");
                return;
            }

            // The row's values are read once, before the loop. After a duplicate, the WHERE clause
            // still uses the name the row had when editing began.
            int r = dataGridViewEx1.CurrentCell.RowIndex;

            string strA1 = dataGridViewEx1.Rows[r].Cells[0].Value.ToString();
            string strText1 = dataGridViewEx1.Rows[r].Cells[1].Value.ToString();
            string strText2 = dataGridViewEx1.Rows[r].Cells[2].Value.ToString();
            string strNum = dataGridViewEx1.Rows[r].Cells[3].Value.ToString();

            while (true)
            {
                frmAddActi form = new frmAddActi(m_context);
                form.SetText("修改" + strA + "种类", strText1, strText2, strNum);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The row being edited is skipped, so keeping the same name does not count as
                    // a duplicate of itself.
                    if (IsExistRecordE(r,form.m_strText1))
                    {
                        m_context.MessageBoxEx("该"+strA + "种类已经存在,不允许重复!", "", "0");
                        // On a duplicate the dialog reopens with the entered note. Name and number
                        // go back to the grid values.
                        strText2 = form.m_strText2;
                        continue;
                    }
                    else
                    {
                        // The row is matched by its type and old name as loaded from the grid.
                        // This lets the name itself be changed.
                        string sql = "Update ACTI01 set IK002='{0}',IK003='{1}',IK004={2} where IK001='{3}' AND IK002='{4}'";
                        // Add checks for duplicates in the database, but edit checks only the
                        // grid's rows.
                        sql = string.Format(sql, SqlText(form.m_strText1), SqlText(form.m_strText2), SqlNumber(form.m_strNum1), SqlText(strA1), SqlText(strText1));

                        if (m_context.m_IDataBase.ExecuteNonquery(sql) > 0)
                        {
                            // The type cell is set from the radio button, not from strA1. For rows
                            // loaded under the current radio button the two hold the same text.
                            dataGridViewEx1.Rows[r].Cells[0].Value = strA;
                            dataGridViewEx1.Rows[r].Cells[1].Value = form.m_strText1;
                            dataGridViewEx1.Rows[r].Cells[2].Value = form.m_strText2;
                            dataGridViewEx1.Rows[r].Cells[3].Value = SqlNumber(form.m_strNum1);
                            m_bDataChanged = true;
                        }
                        else
                        {
                            m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                        }
                    }
                }
                break; 
            }
        }

        private void vistaButton3_Click(object sender, EventArgs e)
        {
            // All three locals are overwritten before use, and only when a row is selected.
            int nRow = -1;
            string strA = "";
            string strText1 = "";

            if (dataGridViewEx1.CurrentCell == null)
            {
                m_context.MessageBoxEx("请先选择要删除的种类!", "", "0");
                return;
            }

            nRow = dataGridViewEx1.CurrentCell.RowIndex;

            // The type and name of the selected row together identify the database row to delete.
            strA = dataGridViewEx1.Rows[nRow].Cells[0].Value.ToString();
            strText1 = dataGridViewEx1.Rows[nRow].Cells[1].Value.ToString();


            string strText2 = string.Format("确定要删除 {0}-{1} ?", strA, strText1);

            // The "2" style gives a Yes/No question, and only Yes goes on to delete.
            if (m_context.MessageBoxEx(strText2, "提示", "2") == DialogResult.Yes)
            {
                string sql = string.Format("delete from ACTI01 where IK001='{0}' AND IK002='{1}'", SqlText(strA), SqlText(strText1));
                // The grid row is removed only when the database reports a deleted row, so the
                // grid and the table stay matched.
                if (m_context.m_IDataBase.ExecuteNonquery(sql) > 0)
                {
                    // When no row is deleted, the grid keeps its row and no message is shown.
                    dataGridViewEx1.Rows.RemoveAt(nRow);
                    m_bDataChanged = true;
                }
            }
        }

        private void vistaButton4_Click(object sender, EventArgs e)
        {
            int nRow = -1;
            if (dataGridViewEx1.CurrentCell == null)
            {
                m_context.MessageBoxEx("请先选择一个种类!", "", "0");
                return;
            }

            // FullRowSelect is set, so any selected cell gives the whole row.
            nRow = dataGridViewEx1.CurrentCell.RowIndex;

            m_TextSelect = dataGridViewEx1.Rows[nRow].Cells[0].Value.ToString();
            m_TextSelect2 = dataGridViewEx1.Rows[nRow].Cells[1].Value.ToString();

            // The selection closes with Yes, not OK. Callers read m_TextSelect (type) and
            // m_TextSelect2 (name).
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void frmUnits_Load(object sender, EventArgs e)
        {
        }

        private void dataGridViewEx1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        private void vistaButton5_Click(object sender, EventArgs e)
        {
            // Reloads the type of the checked radio button. If neither is checked yet, this loads
            // the expense type, because the query chooses on radioButton1.Checked alone.
            LoadData();
        }

        /// <summary>
        /// Switching type raises CheckedChanged on both buttons, so the grid loads twice. Each load
        /// clears it first, so only the last one shows.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// When the type switches, this handler and radioButton1's both run LoadData.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            LoadData();
        }

        protected override void Dispose(bool disposing)
        {
            // components is still null after InitializeComponent, so disposal passes straight to
            // the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pictureBoxMax, pictureBoxMin and pictureBoxClose belong to the base skin form. Here they
        /// are only moved to the new width and brought forward.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ACTI01));
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.vistaButton4 = new UILibrary.WinControls.VistaButton();
            this.vistaButton5 = new UILibrary.WinControls.VistaButton();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            ((ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Location = new Point(538, 0);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Location = new Point(511, 0);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Location = new Point(564, 0);
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = Color.LightCyan;
            this.dataGridViewEx1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewEx1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.BorderStyle = BorderStyle.Fixed3D;
            this.dataGridViewEx1.CausesValidation = false;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEx1.Columns.AddRange(new DataGridViewColumn[] {
            this.Column3,
            this.Column1,
            this.Column2,
            this.Column4});
            this.dataGridViewEx1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx1.Location = new Point(12, 62);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(477, 312);
            this.dataGridViewEx1.TabIndex = 3;
            this.dataGridViewEx1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellContentClick);
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Column3.HeaderText = "类型";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 54;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Column1.FillWeight = 200F;
            this.Column1.HeaderText = "名称";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 54;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 120F;
            this.Column2.HeaderText = "备注";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Column4.HeaderText = "序号";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 54;
            // 
            // vistaButton1
            // 
            this.vistaButton1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonChecked = false;
            this.vistaButton1.ButtonCheckedBackColor = Color.FromArgb(156, 188, 220);
            this.vistaButton1.ButtonText = "添加";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(504, 73);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(94, 31);
            this.vistaButton1.TabIndex = 5;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonChecked = false;
            this.vistaButton2.ButtonCheckedBackColor = Color.FromArgb(156, 188, 220);
            this.vistaButton2.ButtonText = "修改";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(504, 110);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(94, 31);
            this.vistaButton2.TabIndex = 5;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // vistaButton3
            // 
            this.vistaButton3.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.vistaButton3.BackColor = Color.Transparent;
            this.vistaButton3.BaseColor = Color.Transparent;
            this.vistaButton3.ButtonChecked = false;
            this.vistaButton3.ButtonCheckedBackColor = Color.FromArgb(156, 188, 220);
            this.vistaButton3.ButtonText = "删除";
            this.vistaButton3.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton3.GlowColor = Color.MintCream;
            this.vistaButton3.Location = new Point(504, 147);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new Size(94, 31);
            this.vistaButton3.TabIndex = 5;
            this.vistaButton3.Click += new EventHandler(this.vistaButton3_Click);
            // 
            // vistaButton4
            // 
            this.vistaButton4.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.vistaButton4.BackColor = Color.Transparent;
            this.vistaButton4.BaseColor = Color.Transparent;
            this.vistaButton4.ButtonChecked = false;
            this.vistaButton4.ButtonCheckedBackColor = Color.FromArgb(156, 188, 220);
            this.vistaButton4.ButtonText = "选择";
            this.vistaButton4.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton4.GlowColor = Color.MintCream;
            this.vistaButton4.Location = new Point(504, 339);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new Size(94, 31);
            this.vistaButton4.TabIndex = 5;
            this.vistaButton4.Click += new EventHandler(this.vistaButton4_Click);
            // 
            // vistaButton5
            // 
            this.vistaButton5.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.vistaButton5.BackColor = Color.Transparent;
            this.vistaButton5.BaseColor = Color.Transparent;
            this.vistaButton5.ButtonChecked = false;
            this.vistaButton5.ButtonCheckedBackColor = Color.FromArgb(156, 188, 220);
            this.vistaButton5.ButtonText = "刷新";
            this.vistaButton5.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton5.GlowColor = Color.MintCream;
            this.vistaButton5.Location = new Point(504, 184);
            this.vistaButton5.Name = "vistaButton5";
            this.vistaButton5.Size = new Size(94, 31);
            this.vistaButton5.TabIndex = 5;
            this.vistaButton5.Click += new EventHandler(this.vistaButton5_Click);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.BackColor = Color.Transparent;
            this.radioButton1.Location = new Point(23, 40);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(47, 16);
            this.radioButton1.TabIndex = 6;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "收入";
            this.radioButton1.UseVisualStyleBackColor = false;
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.BackColor = Color.Transparent;
            this.radioButton2.Location = new Point(95, 40);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(47, 16);
            this.radioButton2.TabIndex = 6;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "支出";
            this.radioButton2.UseVisualStyleBackColor = false;
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton2_CheckedChanged);
            // 
            // ACTI01
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(610, 392);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.dataGridViewEx1);
            this.Controls.Add(this.vistaButton5);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Controls.Add(this.vistaButton3);
            this.Controls.Add(this.vistaButton4);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ACTI01";
            this.Text = "收支种类设置";
            this.Load += new EventHandler(this.frmUnits_Load);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            this.Controls.SetChildIndex(this.vistaButton4, 0);
            this.Controls.SetChildIndex(this.vistaButton3, 0);
            this.Controls.SetChildIndex(this.vistaButton2, 0);
            this.Controls.SetChildIndex(this.vistaButton1, 0);
            this.Controls.SetChildIndex(this.vistaButton5, 0);
            this.Controls.SetChildIndex(this.dataGridViewEx1, 0);
            this.Controls.SetChildIndex(this.radioButton1, 0);
            this.Controls.SetChildIndex(this.radioButton2, 0);
            ((ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
