using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace ActPlugins
{
    /// <summary>
    /// Fund accounts (INVI100) that the cash ledger (ACTI100) and the vouchers book on:
    /// MD001 type '100' cash, '101' bank, '102' fixed asset, MD002 type name, MD003 account name, MD004 sort.
    /// </summary>
    public class ACTI02 : UILibrary.SkinForm.VistaSkinForm
    {
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
        private UILibrary.WinControls.VistaButton vistaButton3;
        private UILibrary.WinControls.VistaButton vistaButton4;
        private UILibrary.WinControls.VistaButton vistaButton5;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private UILibrary.DataGridViewEx.NumTextBox numTextBox1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        public IPluginContext m_context = null;
        public string m_TextSelect = "";
        public string m_TextSelect2 = "";
        public bool m_bDataChanged = false;
        private IContainer components = null;

        public ACTI02(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        /// <summary>
        /// Called from another window (FromWhere not 0) the select button is shown.
        /// </summary>
        public void InitButton()
        {
            vistaButton4.Visible = m_context.FromWhere != 0;
        }

        private RadioButton CheckedType()
        {
            return radioButton2.Checked ? radioButton2 : (radioButton3.Checked ? radioButton3 : radioButton1);
        }

        public void LoadData()
        {
            dataGridViewEx1.Rows.Clear();
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MD002,MD003,MD004 from INVI100 where MD001=@p0 order by MD004 ASC", 0, CheckedType().Tag);
            if (ds == null)
                return;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                dataGridViewEx1.Rows.Add(ds.Tables[0].Rows[i][0].ToString(), ds.Tables[0].Rows[i][1].ToString(), ds.Tables[0].Rows[i][2].ToString());
            }
            ds.Dispose();
        }

        private static int ToInt(string value)
        {
            int n;
            return int.TryParse(value, out n) ? n : 0;
        }

        private int CurrentRow()
        {
            return dataGridViewEx1.CurrentCell == null ? -1 : dataGridViewEx1.CurrentCell.RowIndex;
        }

        // 添加
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            string strName = textBox1.Text.Trim();
            if (strName == "")
            {
                m_context.MessageBoxEx("请输入帐户名称!", "", "0");
                return;
            }
            if (m_context.m_IDataBase.GetRecordCount("select count(MD003) AS TNUM from INVI100 where MD003=@p0", 0, strName) > 0)
            {
                m_context.MessageBoxEx("该帐户已经存在!", "", "0");
                return;
            }
            RadioButton type = CheckedType();
            string sql = "Insert into INVI100(MD001,MD002,MD003,MD004) Values(@p0,@p1,@p2,@p3)";
            if (m_context.m_IDataBase.ExecuteNonquery(sql, 0, type.Tag, type.Text, strName, ToInt(numTextBox1.Text)) > 0)
            {
                dataGridViewEx1.Rows.Add(type.Text, strName, ToInt(numTextBox1.Text).ToString());
                m_bDataChanged = true;
            }
            else
            {
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        // 修改
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            int r = CurrentRow();
            string strName = textBox1.Text.Trim();
            if (r < 0 || strName == "")
            {
                m_context.MessageBoxEx("请先选择要修改的帐户!", "", "0");
                return;
            }
            string strOld = dataGridViewEx1.Rows[r].Cells[1].Value.ToString();
            if (strName != strOld && m_context.m_IDataBase.GetRecordCount("select count(MD003) AS TNUM from INVI100 where MD003=@p0", 0, strName) > 0)
            {
                m_context.MessageBoxEx("该帐户已经存在,不允许重复!", "", "0");
                return;
            }
            string sql = "Update INVI100 set MD003=@p0,MD004=@p1 where MD003=@p2";
            if (m_context.m_IDataBase.ExecuteNonquery(sql, 0, strName, ToInt(numTextBox1.Text), strOld) > 0)
            {
                dataGridViewEx1.Rows[r].Cells[1].Value = strName;
                dataGridViewEx1.Rows[r].Cells[2].Value = ToInt(numTextBox1.Text).ToString();
                m_bDataChanged = true;
            }
            else
            {
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        // 删除
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            int r = CurrentRow();
            if (r < 0)
            {
                m_context.MessageBoxEx("请先选择要删除的帐户!", "", "0");
                return;
            }
            string strName = dataGridViewEx1.Rows[r].Cells[1].Value.ToString();
            if (m_context.MessageBoxEx(string.Format("确定要删除 {0} ?", strName), "提示", "2") == DialogResult.Yes)
            {
                if (m_context.m_IDataBase.ExecuteNonquery("delete from INVI100 where MD003=@p0", 0, strName) > 0)
                {
                    dataGridViewEx1.Rows.RemoveAt(r);
                    m_bDataChanged = true;
                }
            }
        }

        // 选择
        private void vistaButton4_Click(object sender, EventArgs e)
        {
            int r = CurrentRow();
            if (r < 0)
            {
                m_context.MessageBoxEx("请先选择一个帐户!", "", "0");
                return;
            }
            m_TextSelect = dataGridViewEx1.Rows[r].Cells[0].Value.ToString();
            m_TextSelect2 = dataGridViewEx1.Rows[r].Cells[1].Value.ToString();
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void vistaButton5_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
                LoadData();
        }

        private void dataGridViewEx1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            textBox1.Text = dataGridViewEx1.Rows[e.RowIndex].Cells[1].Value.ToString();
            numTextBox1.Text = dataGridViewEx1.Rows[e.RowIndex].Cells[2].Value.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private UILibrary.WinControls.VistaButton NewButton(string strText, int y, EventHandler click)
        {
            UILibrary.WinControls.VistaButton button = new UILibrary.WinControls.VistaButton();
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button.BackColor = Color.Transparent;
            button.BaseColor = Color.Transparent;
            button.ButtonCheckedBackColor = Color.FromArgb(156, 188, 220);
            button.ButtonText = strText;
            button.ForeColor = Color.FromArgb(64, 0, 0);
            button.GlowColor = Color.MintCream;
            button.Location = new Point(424, y);
            button.Size = new Size(94, 31);
            button.Click += click;
            return button;
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ACTI02));
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.numTextBox1 = new UILibrary.DataGridViewEx.NumTextBox();
            this.vistaButton1 = NewButton("添加", 130, new EventHandler(this.vistaButton1_Click));
            this.vistaButton2 = NewButton("修改", 167, new EventHandler(this.vistaButton2_Click));
            this.vistaButton3 = NewButton("删除", 204, new EventHandler(this.vistaButton3_Click));
            this.vistaButton5 = NewButton("刷新", 241, new EventHandler(this.vistaButton5_Click));
            this.vistaButton4 = NewButton("选择", 339, new EventHandler(this.vistaButton4_Click));
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = Color.LightCyan;
            this.dataGridViewEx1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2, this.Column3 });
            this.dataGridViewEx1.Location = new Point(12, 62);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(397, 312);
            this.dataGridViewEx1.CellClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellClick);
            this.Column1.HeaderText = "类型";
            this.Column1.Name = "Column1";
            this.Column2.HeaderText = "帐户名称";
            this.Column2.Name = "Column2";
            this.Column3.HeaderText = "序号";
            this.Column3.Name = "Column3";
            // 
            // radioButton1..3
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.BackColor = Color.Transparent;
            this.radioButton1.Checked = true;
            this.radioButton1.Size = new Size(47, 16);
            this.radioButton1.Location = new Point(23, 40);
            this.radioButton1.Tag = "100";
            this.radioButton1.Text = "现金";
            this.radioButton1.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            this.radioButton2.AutoSize = true;
            this.radioButton2.BackColor = Color.Transparent;
            this.radioButton2.Size = new Size(47, 16);
            this.radioButton2.Location = new Point(95, 40);
            this.radioButton2.Tag = "101";
            this.radioButton2.Text = "银行";
            this.radioButton2.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            this.radioButton3.AutoSize = true;
            this.radioButton3.BackColor = Color.Transparent;
            this.radioButton3.Size = new Size(71, 16);
            this.radioButton3.Location = new Point(167, 40);
            this.radioButton3.Tag = "102";
            this.radioButton3.Text = "固定资产";
            this.radioButton3.CheckedChanged += new EventHandler(this.radioButton_CheckedChanged);
            // 
            // label1, textBox1, label2, numTextBox1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label1.Location = new Point(422, 62);
            this.label1.Text = "帐户名称:";
            this.textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.textBox1.Location = new Point(424, 78);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(94, 21);
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.Location = new Point(422, 104);
            this.label2.Text = "序号:";
            this.numTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.numTextBox1.Location = new Point(460, 101);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.Size = new Size(58, 21);
            // 
            // ACTI02
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(530, 392);
            this.Controls.AddRange(new Control[] { this.radioButton1, this.radioButton2, this.radioButton3, this.dataGridViewEx1,
                this.label1, this.textBox1, this.label2, this.numTextBox1,
                this.vistaButton1, this.vistaButton2, this.vistaButton3, this.vistaButton5, this.vistaButton4 });
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ACTI02";
            this.Text = "资金帐户设置";
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
