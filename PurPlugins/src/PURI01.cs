/*
 * Supplier maintenance form over the PURI01 table. LoadData lists all suppliers, entering a grid
 * row reloads that supplier into the edit fields, and save inserts or updates depending on whether
 * the code already exists. Each action first checks the user's right for PURI01 through the
 * context. New codes come from CmsPlugin's GETCODING and are confirmed with USECODING only after a
 * successful insert. Closing only hides the form, so the same instance and its field values
 * survive to the next show.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using _DatabaseFactory;
using ERP.Plugins;
using UILibrary.WinControls;

namespace PurPlugins
{
    /// <summary>
    /// 供应商资料 (PURI01): 列表, 新增、保存、删除、打印.
    /// </summary>
    public class PURI01 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        /// <summary>
        /// Taken from the context once in the constructor; every query in this form goes through
        /// it.
        /// </summary>
        public IDataBase m_pIDatabase = null;
        /// <summary>
        /// Set false after the first ShowHelpInfo, so the guide balloon appears once per form
        /// instance.
        /// </summary>
        private bool m_bFirestRun = true;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripButton btnOK;
        private ToolStripButton btnDelete;
        private ToolStripButton btnPrint;
        private ToolStripButton btnRefresh;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBoxEx textBox1;
        private TextBoxEx textBox2;
        private TextBoxEx textBox3;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private System.ComponentModel.IContainer components = null;

        public PURI01(IPluginContext context)
        {
            m_context = context;
            m_pIDatabase = context.m_IDataBase;
            InitializeComponent();
        }

        public void LoadData()
        {
            dataGridViewEx1.Rows.Clear();
            // The grid is cleared before the rights check, so a user without VIEW sees an empty
            // list.
            if (!m_context.evGetUserQuanXian("PURI01", "VIEW")) return;
            DataSet ds = m_pIDatabase.GetDataSet("select MA001,MA002,MA003,MA023,MA031 from PURI01 order by MA001");
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Flags show text only when the stored value is "1": MA023=1 shows 已停用 and MA031=1
                // shows 是; any other value leaves the cell blank.
                dataGridViewEx1.Rows.Add(dr[0].ToString(), dr[1].ToString(), dr[2].ToString(), dr[3].ToString() == "1" ? "已停用" : "", dr[4].ToString() == "1" ? "是" : "");
            }
            ds.Dispose();
        }

        public void ShowHelpInfo()
        {
            if (!m_bFirestRun) return;
            SetToolTip(toolStrip1, "    新增加资料请从这里开始.", "向导!    ", UILibrary.BalloonToolTip.BalloonAlignment.LeftTop);
            // Places the balloon two-thirds across the first button and three-quarters down the
            // toolbar, offset from the form's Location, with a duration argument of 20000.
            ShowToolTip(20000, Location.X + toolStrip1.Left + btnAdd.Width * 2 / 3, Location.Y + toolStrip1.Top + toolStrip1.Height * 3 / 4);
            m_bFirestRun = false;
        }

        private void dataGridViewEx1_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The supplier is re-read from the database by its code rather than taken from the
            // grid cells; a row whose code cell is null is skipped.
            object id = dataGridViewEx1[0, e.RowIndex].Value;
            if (id == null) return;
            DataSet ds = m_pIDatabase.GetDataSet("select MA001,MA002,MA003,MA023,MA031 from PURI01 where MA001=@p0", 0, id.ToString());
            if (ds == null || ds.Tables[0].Rows.Count == 0) return;
            textBox1.Text = ds.Tables[0].Rows[0][0].ToString();
            textBox2.Text = ds.Tables[0].Rows[0][1].ToString();
            textBox3.Text = ds.Tables[0].Rows[0][2].ToString();
            checkBox1.Checked = ds.Tables[0].Rows[0][3].ToString() == "1";
            checkBox2.Checked = ds.Tables[0].Rows[0][4].ToString() == "1";
            // The code of a loaded supplier is locked, so a save updates that record instead of
            // creating one under another code.
            textBox1.ReadOnly = true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            HideToolTip();
            if (!m_context.evGetUserQuanXian("PURI01", "ADD")) return;
            textBox1.Text = textBox2.Text = textBox3.Text = "";
            checkBox1.Checked = checkBox2.Checked = false;
            textBox1.ReadOnly = false;
            // Asks CmsPlugin for the next PURI01 code. If none comes back, the field stays empty
            // and editable for manual entry. ResultString2 is kept in Tag so the code can be
            // confirmed after saving.
            IPluginReturn ret = m_context.evExcutePluginEx("CmsPlugin", "GETCODING", 1, "PURI01", "", "", "", "", "", "", "");
            if (ret != null && ret.ResultOK && ret.ResultString1 != "")
            {
                textBox1.Text = ret.ResultString1;
                textBox1.Tag = ret.ResultString2;
            }
            textBox1.Focus();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string strID = textBox1.Text.Trim();
            // Only the code and the name field (textBox3) are required; the short name may be
            // empty.
            if (strID == "" || textBox3.Text.Trim() == "")
            {
                m_context.MessageBoxEx("供应商编号和名称不能为空!", "", "0");
                return;
            }
            // Whether the code exists decides both the right checked (MODIFY or ADD) and whether
            // the statement is an update or an insert.
            bool bExist = m_pIDatabase.GetRecordCount("select count(MA001) from PURI01 where MA001=@p0", 0, strID) > 0;
            if (!m_context.evGetUserQuanXian("PURI01", bExist ? "MODIFY" : "ADD")) return;
            string strSQL = bExist
                ? "update PURI01 set MA002=@p1,MA003=@p2,MA023=@p3,MA031=@p4 where MA001=@p0"
                : "insert into PURI01(MA001,MA002,MA003,MA023,MA031) values(@p0,@p1,@p2,@p3,@p4)";
            // Checkbox states are stored as 1 or 0; a result of zero or fewer rows shows the
            // database's last error and stops before any follow-up step.
            if (m_pIDatabase.ExecuteNonquery(strSQL, 0, strID, textBox2.Text, textBox3.Text, checkBox1.Checked ? 1 : 0, checkBox2.Checked ? 1 : 0) <= 0)
            {
                m_context.MessageBoxEx(m_pIDatabase.GetLastError(), "", "0");
                return;
            }
            // 默认供应商只能有一个
            if (checkBox2.Checked) m_pIDatabase.ExecuteNonquery("update PURI01 set MA031=0 where MA001<>@p0", 0, strID);
            // Only an insert with a generated code confirms it; Tag is cleared so a second save of
            // the same record does not confirm again.
            if (!bExist && textBox1.Tag != null)
            {
                m_context.evExcutePluginEx("CmsPlugin", "USECODING", 1, "PURI01", textBox1.Tag.ToString(), "", "", "", "", "", "");
                textBox1.Tag = null;
            }
            LoadData();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Needs a code in the field and the DELETE right; after the delete, the three text
            // fields are cleared but the checkboxes keep their state.
            if (textBox1.Text == "" || !m_context.evGetUserQuanXian("PURI01", "DELETE")) return;
            if (m_context.MessageBoxEx("你确定要删除供应商:" + textBox1.Text, "提示!", "2") != DialogResult.Yes) return;
            m_pIDatabase.ExecuteNonquery("delete from PURI01 where MA001=@p0", 0, textBox1.Text);
            textBox1.Text = textBox2.Text = textBox3.Text = "";
            LoadData();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Opens PrintPlugin's preview with report kind PURI01 and the supplier code as
            // document number, with fromWhere 0.
            if (textBox1.Text != "" && m_context.evGetUserQuanXian("PURI01", "PRINT"))
                m_context.evExcutePluginEx("PrintPlugin", "PRINT_PREVIEW", 0, "PURI01", textBox1.Text, "2", "", "", "", "", "");
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void PURI01_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels the close and hides the form instead, so its loaded data and state stay for
            // the next time it is shown.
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
            this.btnOK = new ToolStripButton("保存", Resource1.icon33, this.btnOK_Click, "btnOK");
            this.btnDelete = new ToolStripButton("删除", Resource1.icon25, this.btnDelete_Click, "btnDelete");
            this.btnPrint = new ToolStripButton("打印", Resource1.icon11, this.btnPrint_Click, "btnPrint");
            this.btnRefresh = new ToolStripButton("刷新", Resource1.rf, this.btnRefresh_Click, "btnRefresh");
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textBox1 = new TextBoxEx();
            this.textBox2 = new TextBoxEx();
            this.textBox3 = new TextBoxEx();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnAdd, this.btnOK, this.btnDelete, this.btnPrint, this.btnRefresh });
            this.toolStrip1.Location = new Point(8, 30);
            this.toolStrip1.Name = "toolStrip1";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 72);
            this.label1.Text = "供应商编号";
            this.textBox1.Location = new Point(85, 68);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(120, 21);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(220, 72);
            this.label2.Text = "简称";
            this.textBox2.Location = new Point(255, 68);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(120, 21);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(390, 72);
            this.label3.Text = "名称";
            this.textBox3.Location = new Point(425, 68);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(200, 21);
            this.checkBox1.Location = new Point(85, 96);
            this.checkBox1.Size = new Size(80, 20);
            this.checkBox1.Text = "停用";
            this.checkBox2.Location = new Point(175, 96);
            this.checkBox2.Size = new Size(100, 20);
            this.checkBox2.Text = "默认供应商";
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.Columns.Add("Column1", "供应商编号");
            this.dataGridViewEx1.Columns.Add("Column2", "简称");
            this.dataGridViewEx1.Columns.Add("Column3", "名称");
            this.dataGridViewEx1.Columns.Add("Column4", "停用");
            this.dataGridViewEx1.Columns.Add("Column5", "默认供应商");
            this.dataGridViewEx1.Location = new Point(12, 124);
            this.dataGridViewEx1.MultiSelect = false;
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(660, 320);
            this.dataGridViewEx1.RowEnter += new DataGridViewCellEventHandler(this.dataGridViewEx1_RowEnter);
            this.ClientSize = new Size(684, 456);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.dataGridViewEx1);
            this.Name = "PURI01";
            this.Text = "供应商资料";
            this.FormClosing += new FormClosingEventHandler(this.PURI01_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
