/*
 * Maintains customer records as a read-only grid above an edit panel, with two modes: browse and
 * edit. EnableButton switches between them and m_oprType tracks the current one. LoadData fills
 * the level list from CMSI03 and the grid from active COPI01 rows, and SelectRow copies the
 * current grid row into the panel. btnOK_Click inserts or updates depending on m_oprType, uses up
 * the reserved code after an add, reloads and reselects the saved customer. Closing only hides the
 * form and drops back to browse mode, so the same instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.DataGridViewEx;
using UILibrary.SkinForm;
using UILibrary.WinControls;
using static DalveRa.CopBill;

namespace DalveRa
{
    /// <summary>
    /// 客户资料: the customers (COPI01), their membership level (CMSI03) and points. A deleted
    /// customer keeps his row with MA023=1, so that old documents still show him.
    /// </summary>
    public class COPI01 : VistaSkinForm
    {
        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripButton btnModify;
        private ToolStripButton btnDelete;
        private ToolStripButton btnPrint;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnOK;
        private ToolStripButton btnCancel;
        private DataGridViewEx dataGridViewEx1;
        private Panel panel1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private TextBoxEx textBox1;
        private TextBoxEx textBox2;
        private TextBoxEx textBox3;
        private TextBoxEx textBox4;
        private TextBoxEx textBox5;
        private TextBoxEx textBox6;
        private TextBoxEx textBox7;
        private ComboBoxEx comboBox1;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        public IPluginContext m_context = null;
        /// <summary>
        /// Permission flags filled by InitQTable in LoadData. Each toolbar action checks its own
        /// flag first.
        /// </summary>
        private Q_table q_table = new Q_table();
        /// <summary>
        /// -1 is browse, 0 is adding and 1 is modifying. SelectRow and btnOK_Click branch on this
        /// value.
        /// </summary>
        private int m_oprType = -1;
        /// <summary>
        /// GetCodingNow fills this when an add starts, and UseCoding gets it back after the insert
        /// succeeds.
        /// </summary>
        private string m_strCodingIndex = "0";
        private IContainer components = null;

        public COPI01(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            // Starts in browse mode: the grid and the action buttons are enabled, and the panel,
            // Save and Cancel are disabled.
            EnableButton(false);
        }

        private void COPI01_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form alive. Any unsaved add or edit is dropped by the
            // reset to browse mode.
            e.Cancel = true;
            m_oprType = -1;
            EnableButton(false);
            Visible = false;
        }

        /// <summary>
        /// Lists the customers in use and the membership levels to choose from.
        /// </summary>
        public void LoadData()
        {
            // Permissions must load before the enable_view check below.
            CopPlugin.InitQTable(m_context, "COPI01", q_table);
            comboBox1.Items.Clear();
            // The blank first entry lets a customer have no membership level.
            comboBox1.Items.Add("");
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MK001 from CMSI03 order by MK004 asc");
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                    comboBox1.Items.Add(dr[0].ToString());
            }
            dataGridViewEx1.Rows.Clear();
            // Without view permission the grid stays empty, but the level list is still loaded.
            if (q_table.enable_view)
            {
                // Column order must match grid columns 0–13. MA001–MA008 go to columns 0–6, MA010
                // to the level column 7, MA012–MA014 to columns 8–10, and MA015–MA017 to the flags
                // 11–13. Rows with MA023=1 are left out.
                ds = m_context.m_IDataBase.GetDataSet("select MA001,MA002,MA003,MA004,MA005,MA006,MA008,MA010,MA012,MA013,MA014,MA015,MA016,MA017 from COPI01 where MA023=0 order by MA001");
                if (ds != null)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                        dataGridViewEx1.Rows.Add(dr.ItemArray);
                }
            }
            SelectRow();
        }

        private void SelectRow()
        {
            // Skipped during add or modify so typed values are not overwritten. With no current
            // cell, for example an empty grid, the panel keeps its old contents.
            if (dataGridViewEx1.CurrentCell == null || m_oprType != -1)
                return;
            int row = dataGridViewEx1.CurrentCell.RowIndex;
            // Box i mirrors grid column i, so textBox7 holds column 6 (mobile) and textBox6 holds
            // column 5 (address).
            TextBox[] boxes = { textBox1, textBox2, textBox3, textBox4, textBox5, textBox6, textBox7 };
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].Text = CellText(dataGridViewEx1, i, row);
            comboBox1.Text = CellText(dataGridViewEx1, 7, row);
            // Flags are stored as 1 or 0, and any other text shows unchecked.
            checkBox1.Checked = CellText(dataGridViewEx1, 11, row) == "1";
            checkBox2.Checked = CellText(dataGridViewEx1, 12, row) == "1";
            checkBox3.Checked = CellText(dataGridViewEx1, 13, row) == "1";
        }

        private void dataGridViewEx1_CurrentCellChanged(object sender, EventArgs e)
        {
            SelectRow();
        }

        /// <summary>
        /// true means edit mode: only Save, Cancel and the panel are usable, so the current row
        /// cannot change mid-edit.
        /// </summary>
        private void EnableButton(bool bEnable)
        {
            btnAdd.Enabled = !bEnable;
            btnModify.Enabled = !bEnable;
            btnDelete.Enabled = !bEnable;
            btnPrint.Enabled = !bEnable;
            btnOK.Enabled = bEnable;
            btnCancel.Enabled = bEnable;
            dataGridViewEx1.Enabled = !bEnable;
            panel1.Enabled = bEnable;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_add)
            {
                m_context.MessageBoxEx("您没有新增的权限!", "", "0");
                return;
            }
            foreach (TextBox box in new TextBox[] { textBox1, textBox2, textBox3, textBox4, textBox5, textBox6, textBox7 })
                box.Text = "";
            comboBox1.Text = "";
            checkBox1.Checked = checkBox2.Checked = checkBox3.Checked = false;
            // Proposes the next code and records its index. The box stays editable, so the user
            // may type another code; uniqueness is checked on save.
            textBox1.Text = GetCodingNow(m_context, "COPI01", ref m_strCodingIndex);
            textBox1.ReadOnly = false;
            m_oprType = 0;
            EnableButton(true);
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_modify)
            {
                m_context.MessageBoxEx("您没有修改的权限!", "", "0");
                return;
            }
            // An empty key means no customer is shown, as with an empty grid.
            if (textBox1.Text == "")
                return;
            // The key is locked because the update finds the row by MA001.
            textBox1.ReadOnly = true;
            m_oprType = 1;
            EnableButton(true);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_oprType = -1;
            EnableButton(false);
            // Refills the panel from the current row, which discards typed values. An abandoned
            // add never calls UseCoding.
            SelectRow();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == "" || textBox2.Text.Trim() == "")
            {
                m_context.MessageBoxEx("客户编号和客户名称不能为空!", "", "0");
                return;
            }
            string strSql;
            if (m_oprType == 0)
            {
                // The count includes soft-deleted rows, so a deleted customer's code cannot be
                // reused.
                if (m_context.m_IDataBase.GetRecordCount("select count(MA001) from COPI01 where MA001=@p0", 0, textBox1.Text.Trim()) > 0)
                {
                    m_context.MessageBoxEx("该客户编号已经存在,请使用其他编号!", "", "0");
                    return;
                }
                // MA001 is @p10 in both statements, so one argument list serves insert and update.
                // MA012–MA014 (totals, points, last purchase) are not written here.
                strSql = "insert into COPI01(MA002,MA003,MA004,MA005,MA006,MA008,MA010,MA015,MA016,MA017,MA001) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10)";
            }
            else
            {
                strSql = "update COPI01 set MA002=@p0,MA003=@p1,MA004=@p2,MA005=@p3,MA006=@p4,MA008=@p5,MA010=@p6,MA015=@p7,MA016=@p8,MA017=@p9 where MA001=@p10";
            }
            // Zero affected rows also counts as failure, for example an update that matched
            // nothing.
            if (m_context.m_IDataBase.ExecuteNonquery(strSql, 0, textBox2.Text, textBox3.Text, textBox4.Text, textBox5.Text, textBox6.Text, textBox7.Text,
                comboBox1.Text, checkBox1.Checked ? 1 : 0, checkBox2.Checked ? 1 : 0, checkBox3.Checked ? 1 : 0, textBox1.Text.Trim()) <= 0)
            {
                // The form stays in edit mode so the user can correct the input and retry.
                m_context.MessageBoxEx("保存失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            if (m_oprType == 0)
                UseCoding(m_context, "COPI01", m_strCodingIndex);
            // Captured before LoadData because SelectRow, now running in browse mode, overwrites
            // textBox1.
            string strID = textBox1.Text.Trim();
            m_oprType = -1;
            EnableButton(false);
            LoadData();
            foreach (DataGridViewRow row in dataGridViewEx1.Rows)
            {
                // Setting CurrentCell raises CurrentCellChanged, which runs SelectRow, so the
                // panel shows the saved customer.
                if (CellText(dataGridViewEx1, 0, row.Index) == strID)
                    dataGridViewEx1.CurrentCell = row.Cells[0];
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_delete)
            {
                m_context.MessageBoxEx("您没有删除的权限!", "", "0");
                return;
            }
            // Needs a shown customer, and only a Yes answer goes on.
            if (textBox1.Text == "" || m_context.MessageBoxEx("你确定要删除客户:" + textBox1.Text, "提示!", "2") != DialogResult.Yes)
                return;
            // Soft delete: the row stays but LoadData no longer lists it. The affected-row count
            // is not checked.
            m_context.m_IDataBase.ExecuteNonquery("update COPI01 set MA023=1 where MA001=@p0", 0, textBox1.Text);
            LoadData();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_print)
                m_context.MessageBoxEx("您没有打印输出的权限!", "", "0");
            else if (textBox1.Text != "")
                PrintBill(m_context, "COPI01", textBox1.Text, false, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has 14 unnamed columns that LoadData and SelectRow address by position.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(COPI01));
            this.toolStrip1 = new ToolStrip();
            this.btnAdd = new ToolStripButton();
            this.btnModify = new ToolStripButton();
            this.btnDelete = new ToolStripButton();
            this.btnPrint = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnOK = new ToolStripButton();
            this.btnCancel = new ToolStripButton();
            this.dataGridViewEx1 = new DataGridViewEx();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.textBox1 = new TextBoxEx();
            this.textBox2 = new TextBoxEx();
            this.textBox3 = new TextBoxEx();
            this.textBox4 = new TextBoxEx();
            this.textBox5 = new TextBoxEx();
            this.textBox6 = new TextBoxEx();
            this.textBox7 = new TextBoxEx();
            this.comboBox1 = new ComboBoxEx();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.checkBox3 = new CheckBox();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnAdd, this.btnModify, this.btnDelete, this.btnPrint, this.toolStripSeparator1, this.btnOK, this.btnCancel });
            this.toolStrip1.Location = new Point(8, 30);
            this.toolStrip1.Name = "toolStrip1";
            this.btnAdd.Image = Resource1.icon1;
            this.btnAdd.Text = "新增";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnModify.Image = Resource1.icon18;
            this.btnModify.Text = "修改";
            this.btnModify.Click += new EventHandler(this.btnModify_Click);
            this.btnDelete.Image = Resource1.icon25;
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnPrint.Image = Resource1.icon11;
            this.btnPrint.Text = "打印";
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            this.btnOK.Image = Resource1.icon33;
            this.btnOK.Text = "保存";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Image = Resource1.icon37;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.ColumnCount = 14;
            this.dataGridViewEx1.Location = new Point(8, 64);
            this.dataGridViewEx1.MultiSelect = false;
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(764, 300);
            this.dataGridViewEx1.CurrentCellChanged += new EventHandler(this.dataGridViewEx1_CurrentCellChanged);
            this.dataGridViewEx1.Columns[0].HeaderText = "客户编号";
            this.dataGridViewEx1.Columns[1].HeaderText = "客户名称";
            this.dataGridViewEx1.Columns[2].HeaderText = "联系人";
            this.dataGridViewEx1.Columns[3].HeaderText = "快捷码";
            this.dataGridViewEx1.Columns[4].HeaderText = "电话";
            this.dataGridViewEx1.Columns[5].HeaderText = "地址";
            this.dataGridViewEx1.Columns[6].HeaderText = "手机";
            this.dataGridViewEx1.Columns[7].HeaderText = "会员级别";
            this.dataGridViewEx1.Columns[8].HeaderText = "累计消费";
            this.dataGridViewEx1.Columns[9].HeaderText = "积分";
            this.dataGridViewEx1.Columns[10].HeaderText = "最近消费";
            this.dataGridViewEx1.Columns[11].HeaderText = "正式会员";
            this.dataGridViewEx1.Columns[12].HeaderText = "允许欠款";
            this.dataGridViewEx1.Columns[13].HeaderText = "已停用";
            this.panel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.AddRange(new Control[] { this.label1, this.textBox1, this.label2, this.textBox2, this.label3, this.textBox3, this.label4, this.textBox4, this.label5, this.textBox5, this.label6, this.textBox6, this.label7, this.textBox7, this.label8, this.comboBox1, this.checkBox1, this.checkBox2, this.checkBox3 });
            this.panel1.Location = new Point(8, 370);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(764, 110);
            this.label1.Location = new Point(0, 8);
            this.label1.Size = new Size(60, 16);
            this.label1.Text = "客户编号";
            this.textBox1.Location = new Point(62, 5);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(120, 21);
            this.label2.Location = new Point(190, 8);
            this.label2.Size = new Size(60, 16);
            this.label2.Text = "客户名称";
            this.textBox2.Location = new Point(252, 5);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(200, 21);
            this.label3.Location = new Point(460, 8);
            this.label3.Size = new Size(60, 16);
            this.label3.Text = "联系人";
            this.textBox3.Location = new Point(522, 5);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(120, 21);
            this.label4.Location = new Point(0, 38);
            this.label4.Size = new Size(60, 16);
            this.label4.Text = "快捷码";
            this.textBox4.Location = new Point(62, 35);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Size(120, 21);
            this.label5.Location = new Point(190, 38);
            this.label5.Size = new Size(60, 16);
            this.label5.Text = "电话";
            this.textBox5.Location = new Point(252, 35);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size(200, 21);
            this.label7.Location = new Point(460, 38);
            this.label7.Size = new Size(60, 16);
            this.label7.Text = "手机";
            this.textBox7.Location = new Point(522, 35);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new Size(120, 21);
            this.label6.Location = new Point(0, 68);
            this.label6.Size = new Size(60, 16);
            this.label6.Text = "地址";
            this.textBox6.Location = new Point(62, 65);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Size(390, 21);
            this.label8.Location = new Point(460, 68);
            this.label8.Size = new Size(60, 16);
            this.label8.Text = "会员级别";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(522, 65);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(120, 20);
            this.checkBox1.Location = new Point(62, 90);
            this.checkBox1.Size = new Size(90, 18);
            this.checkBox1.Text = "正式会员";
            this.checkBox2.Location = new Point(160, 90);
            this.checkBox2.Size = new Size(90, 18);
            this.checkBox2.Text = "允许欠款";
            this.checkBox3.Location = new Point(258, 90);
            this.checkBox3.Size = new Size(90, 18);
            this.checkBox3.Text = "已停用";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(780, 490);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dataGridViewEx1);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "COPI01";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "客户资料";
            this.FormClosing += new FormClosingEventHandler(this.COPI01_FormClosing);
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
