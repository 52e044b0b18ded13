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
    /// 进货单模版: 信息浏览页列出模版(PURI16), 详细字段页显示所选模版的明细(PURI17); <新增>/<保存>建立新模版; <确定>返回所选模版.
    /// </summary>
    public partial class PURI16 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        public string m_TextSelect = "";
        public string m_TextSuplierID = "";
        public string m_TextPurPersionID = "";
        public string m_TextMemo = "";
        private bool m_bComboChange = false;
        private string m_strCodingNow = "";
        private string m_strCodingIndex = "0";
        private System.ComponentModel.IContainer components = null;
        private TabControlEx tabControlEx1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private DataGridViewEx dataGridViewEx1;
        private DataGridViewEx dataGridViewEx2;
        private DataGridViewEx dataGridViewEx3;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBoxEx textBox1;
        private TextBoxEx textBox2;
        private TextBoxEx textBox6;
        private TextBoxEx textBox7;
        private TextBoxEx textBox9;
        private Button button1;
        private VistaButton vistaButton1;
        private VistaButton vistaButton2;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem btnDeleteRow;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripButton btnOK;
        private ToolStripButton btnCancel;
        private Label label6;
        private Label label7;
        private Label label8;
        private TextBoxEx textBox0;
        private TextBoxEx textBox3;
        private ComboBoxEx comboBoxEx2;

        public PURI16(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            EnableButton(false);
        }

        /// <summary>
        /// 加载未作废的模版列表
        /// </summary>
        public void LoadData()
        {
            DataSet ds = m_context.m_IDataBase.GetDataSet("select TL001,TL002,MA003,TL005,TL006,TL003,TL004,TL007 FROM PURI16 LEFT JOIN PURI01 ON PURI16.TL002 = PURI01.MA001 where TL008<>'V' order by TL001");
            dataGridViewEx1.Rows.Clear();
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    int rowIndex = dataGridViewEx1.Rows.Add();
                    for (int j = 0; j < 8; j++) dataGridViewEx1[j, rowIndex].Value = dr[j].ToString();
                }
                ds.Dispose();
            }
            tabControlEx1.SelectedIndex = 1;
        }

        private void SelectRow(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= dataGridViewEx1.RowCount) return;
            textBox0.Text = dataGridViewEx1[0, rowIndex].Value.ToString();
            textBox1.Text = dataGridViewEx1[1, rowIndex].Value.ToString();
            textBox2.Text = dataGridViewEx1[2, rowIndex].Value.ToString();
            comboBoxEx2.Text = dataGridViewEx1[4, rowIndex].Value.ToString();
            textBox3.Text = dataGridViewEx1[7, rowIndex].Value.ToString();
            LoadPURI17(dataGridViewEx1[0, rowIndex].Value.ToString());
            ShowTotalInfo();
        }

        /// <summary>
        /// 仓库下拉列表
        /// </summary>
        private void LoadCK(int rowIndex, int colIndex)
        {
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MR001 from INVI12 order by MR003");
            foreach (DataGridViewEx grid in new DataGridViewEx[] { dataGridViewEx2, dataGridViewEx3 })
            {
                DataGridViewComboBoxCell cell = rowIndex < grid.RowCount ? grid.Rows[rowIndex].Cells[colIndex] as DataGridViewComboBoxCell : null;
                if (cell == null || ds == null) continue;
                cell.Items.Clear();
                foreach (DataRow dr in ds.Tables[0].Rows) cell.Items.Add(dr[0].ToString());
            }
            if (ds != null) ds.Dispose();
        }

        /// <summary>
        /// 明细列: 品号、品名、规格、进货单位、进货数量、退货数量、进货单价、进货金额、交货仓库、当前售价、批号、采购单号、采购序号.
        /// </summary>
        private static void AddDetailColumns(DataGridView grid)
        {
            string[] headers = { "品号", "品名", "规格", "进货单位", "进货数量", "退货数量", "进货单价", "进货金额", "交货仓库", "当前售价", "批号", "采购单号", "采购序号" };
            for (int i = 0; i < headers.Length; i++)
            {
                DataGridViewColumn column;
                if (i == 0) column = new DataGridViewEditButtonColumn();
                else if (i == 3 || i == 8) column = new DataGridViewComboBoxColumn();
                else if (i == 4 || i == 6) column = new DataGridViewNumTextBoxColumn { DecimalLength = i == 6 ? 2 : 0 };
                else column = new DataGridViewTextBoxColumn();
                column.HeaderText = headers[i];
                column.Name = "Column" + i;
                column.ReadOnly = !(i == 0 || i == 3 || i == 4 || i == 6 || i == 8);
                grid.Columns.Add(column);
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControlEx1 = new TabControlEx();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.dataGridViewEx1 = new DataGridViewEx();
            this.dataGridViewEx2 = new DataGridViewEx();
            this.dataGridViewEx3 = new DataGridViewEx();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.textBox1 = new TextBoxEx();
            this.textBox2 = new TextBoxEx();
            this.textBox6 = new TextBoxEx();
            this.textBox7 = new TextBoxEx();
            this.textBox9 = new TextBoxEx();
            this.button1 = new Button();
            this.vistaButton1 = new VistaButton();
            this.vistaButton2 = new VistaButton();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.btnDeleteRow = new ToolStripMenuItem();
            this.toolStrip1 = new ToolStrip();
            this.btnAdd = new ToolStripButton("新增", Resource1.icon1, this.btnAdd_Click, "btnAdd");
            this.btnOK = new ToolStripButton("保存", Resource1.icon33, this.btnOK_Click, "btnOK");
            this.btnCancel = new ToolStripButton("取消", Resource1.icon37, this.btnCancel_Click, "btnCancel");
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.textBox0 = new TextBoxEx();
            this.textBox3 = new TextBoxEx();
            this.comboBoxEx2 = new ComboBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx3)).BeginInit();
            this.tabControlEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlEx1
            // 
            this.tabControlEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControlEx1.Controls.Add(this.tabPage1);
            this.tabControlEx1.Controls.Add(this.tabPage2);
            this.tabControlEx1.Location = new Point(12, 68);
            this.tabControlEx1.Name = "tabControlEx1";
            this.tabControlEx1.Size = new Size(840, 420);
            this.tabControlEx1.SelectedIndexChanged += new EventHandler(this.tabControlEx1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.textBox2);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.textBox0);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.comboBoxEx2);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.textBox3);
            this.tabPage1.Controls.Add(this.dataGridViewEx2);
            this.tabPage1.Controls.Add(this.dataGridViewEx3);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.textBox9);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.textBox6);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.textBox7);
            this.tabPage1.Text = "详细字段";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(10, 14);
            this.label1.Text = "供应商编号";
            this.textBox1.Location = new Point(85, 10);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(120, 21);
            this.button1.Location = new Point(207, 9);
            this.button1.Name = "button1";
            this.button1.Size = new Size(24, 23);
            this.button1.Text = "...";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.textBox2.Location = new Point(235, 10);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(250, 21);
            this.label6.AutoSize = true;
            this.label6.Location = new Point(10, 44);
            this.label6.Text = "模版编号";
            this.textBox0.Location = new Point(85, 40);
            this.textBox0.Name = "textBox0";
            this.textBox0.Size = new Size(120, 21);
            this.label7.AutoSize = true;
            this.label7.Location = new Point(235, 44);
            this.label7.Text = "采购人员";
            this.comboBoxEx2.Location = new Point(295, 40);
            this.comboBoxEx2.Name = "comboBoxEx2";
            this.comboBoxEx2.Size = new Size(120, 20);
            this.label8.AutoSize = true;
            this.label8.Location = new Point(430, 44);
            this.label8.Text = "备注";
            this.textBox3.Location = new Point(465, 40);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(355, 21);
            // 
            // dataGridViewEx2
            // 
            this.dataGridViewEx2.AllowUserToAddRows = false;
            this.dataGridViewEx2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx2.BackgroundColor = Color.WhiteSmoke;
            AddDetailColumns(this.dataGridViewEx2);
            DataGridViewButtonColumn deleteColumn = new DataGridViewButtonColumn();
            deleteColumn.HeaderText = "";
            deleteColumn.Name = "Column15";
            deleteColumn.Text = "删除";
            deleteColumn.UseColumnTextForButtonValue = true;
            deleteColumn.Visible = false;
            this.dataGridViewEx2.Columns.Add(deleteColumn);
            this.dataGridViewEx2.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridViewEx2.Location = new Point(10, 68);
            this.dataGridViewEx2.Name = "dataGridViewEx2";
            this.dataGridViewEx2.ReadOnly = true;
            this.dataGridViewEx2.Size = new Size(810, 282);
            this.dataGridViewEx2.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewEx2_CellContentClick);
            this.dataGridViewEx2.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewEx2_CellEndEdit);
            this.dataGridViewEx2.CellLeave += new DataGridViewCellEventHandler(this.dataGridViewEx2_CellLeave);
            this.dataGridViewEx2.CurrentCellChanged += new EventHandler(this.dataGridViewEx2_CurrentCellChanged);
            this.dataGridViewEx2.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewEx2_EditingControlShowing);
            this.dataGridViewEx3.AllowUserToAddRows = false;
            AddDetailColumns(this.dataGridViewEx3);
            this.dataGridViewEx3.Location = new Point(10, 68);
            this.dataGridViewEx3.Name = "dataGridViewEx3";
            this.dataGridViewEx3.ReadOnly = true;
            this.dataGridViewEx3.Size = new Size(810, 282);
            this.dataGridViewEx3.Visible = false;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(10, 362);
            this.label3.Text = "合计品种";
            this.textBox9.Location = new Point(70, 358);
            this.textBox9.ReadOnly = true;
            this.textBox9.Size = new Size(80, 21);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(170, 362);
            this.label4.Text = "合计数量";
            this.textBox6.Location = new Point(230, 358);
            this.textBox6.ReadOnly = true;
            this.textBox6.Size = new Size(80, 21);
            this.label5.AutoSize = true;
            this.label5.Location = new Point(330, 362);
            this.label5.Text = "合计金额";
            this.textBox7.Location = new Point(390, 358);
            this.textBox7.ReadOnly = true;
            this.textBox7.Size = new Size(100, 21);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridViewEx1);
            this.tabPage2.Text = "信息浏览";
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Dock = DockStyle.Fill;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            foreach (string strHeader in new string[] { "模版编号", "供应商编号", "供应商名称", "供应商单号", "采购人员", "单据日期", "进货日期", "备注" })
            {
                this.dataGridViewEx1.Columns.Add("Column" + (20 + this.dataGridViewEx1.Columns.Count), strHeader);
            }
            this.dataGridViewEx1.MultiSelect = false;
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellContentClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.Add(this.btnDeleteRow);
            this.btnDeleteRow.Text = "删除本行";
            this.btnDeleteRow.Click += new EventHandler(this.btnDeleteRow_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnAdd, this.btnOK, this.btnCancel });
            this.toolStrip1.Location = new Point(8, 30);
            this.toolStrip1.Name = "toolStrip1";
            // 
            // vistaButton1, vistaButton2
            // 
            this.vistaButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vistaButton1.ButtonText = "确定";
            this.vistaButton1.Location = new Point(12, 498);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(143, 33);
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            this.vistaButton2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vistaButton2.ButtonText = "取消";
            this.vistaButton2.Location = new Point(170, 498);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(97, 33);
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // PURI16
            // 
            this.ClientSize = new Size(864, 542);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tabControlEx1);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Name = "PURI16";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择进货单模版";
            this.Load += new EventHandler(this.PURI16_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx3)).EndInit();
            this.tabControlEx1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
