/*
 * Maintains the warehouse list in INVI12 and can serve as a picker. LoadData refills the grid from
 * the table in MR003 order. Add and delete change the table first and then the grid, and select
 * closes the form with the chosen name. SetEanbleSelectData decides whether the select button
 * shows at all.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace InvPlugins
{
    /// <summary>
    /// 仓库设置: the warehouses of INVI12 (MR001 name, MR003 sort order), added and deleted here;
    /// in select mode "选择" returns the current one in m_TextSelect with DialogResult.Yes.
    /// </summary>
    public class INVI12 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        /// <summary>
        /// Set only by the select button; the caller reads it after the dialog returns
        /// DialogResult.Yes.
        /// </summary>
        public string m_TextSelect = "";
        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private UILibrary.DataGridViewEx.NumTextBox numTextBox1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
        private UILibrary.WinControls.VistaButton vistaButton3;
        private UILibrary.WinControls.VistaButton vistaButton4;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private System.ComponentModel.IContainer components = null;

        public INVI12(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void SetEanbleSelectData(int enableSelect)
        {
            // Any nonzero value shows the select button.
            vistaButton3.Visible = enableSelect != 0;
        }

        public void LoadData()
        {
            dataGridViewEx1.Rows.Clear();
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MR001,MR003 from INVI12 order by MR003 asc");
            if (ds == null) return;
            foreach (DataRow row in ds.Tables[0].Rows)
                dataGridViewEx1.Rows.Add(row[0].ToString(), row[1].ToString());
            ds.Dispose();
        }

        //添加
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            string strName = textBox1.Text.Trim();
            int iSort = 0;
            // A sort number that does not parse becomes 0.
            int.TryParse(numTextBox1.Text, out iSort);
            if (strName == "")
            {
                m_context.MessageBoxEx("仓库名称不能为空", "", "0");
                return;
            }
            // Names are unique: an existing MR001 refuses the insert before it runs.
            if (m_context.m_IDataBase.GetRecordCount("select count(MR001) AS TNUM from INVI12 where MR001=@p0", 0, strName) > 0)
            {
                m_context.MessageBoxEx("该仓库已经存在!", "", "0");
                return;
            }
            if (m_context.m_IDataBase.ExecuteNonquery("insert into INVI12(MR001,MR003) values(@p0,@p1)", 0, strName, iSort) <= 0)
            {
                // When the insert affects no row, the database's last error text is shown and the
                // inputs stay as typed.
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "", "0");
                return;
            }
            // Only the name is cleared, so the sort number stays for the next entry; the reload
            // shows the new row in sort order.
            textBox1.Text = "";
            LoadData();
        }

        //删除
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            if (dataGridViewEx1.CurrentRow == null) return;
            // The warehouse name in the first cell is the key for the delete.
            string strName = dataGridViewEx1.CurrentRow.Cells[0].Value.ToString();
            if (m_context.MessageBoxEx("确定要删除仓库 " + strName + " 吗?", "提示", "2") != DialogResult.Yes) return;
            // The row leaves the grid only when the delete affected a row, without reloading the
            // rest.
            if (m_context.m_IDataBase.ExecuteNonquery("delete from INVI12 where MR001=@p0", 0, strName) > 0)
                dataGridViewEx1.Rows.Remove(dataGridViewEx1.CurrentRow);
        }

        //选择
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            if (dataGridViewEx1.CurrentRow == null) return;
            m_TextSelect = dataGridViewEx1.CurrentRow.Cells[0].Value.ToString();
            // Setting DialogResult on a modal form also ends ShowDialog with Yes for the caller.
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        //刷新
        private void vistaButton4_Click(object sender, EventArgs e)
        {
            LoadData();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(INVI12));
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.numTextBox1 = new UILibrary.DataGridViewEx.NumTextBox();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.vistaButton4 = new UILibrary.WinControls.VistaButton();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            ((ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1, textBox1, label2, numTextBox1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(12, 42);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 16);
            this.label1.Text = "仓库名称";
            this.textBox1.Location = new Point(72, 38);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(150, 21);
            this.textBox1.TabIndex = 0;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(236, 42);
            this.label2.Name = "label2";
            this.label2.Size = new Size(40, 16);
            this.label2.Text = "序号";
            this.numTextBox1.Location = new Point(276, 38);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.Size = new Size(60, 21);
            this.numTextBox1.TabIndex = 1;
            this.numTextBox1.TextAlign = HorizontalAlignment.Right;
            // 
            // vistaButton1..4
            // 
            UILibrary.WinControls.VistaButton[] buttons = { vistaButton1, vistaButton2, vistaButton3, vistaButton4 };
            string[] texts = { "添加", "删除", "选择", "刷新" };
            EventHandler[] clicks = { vistaButton1_Click, vistaButton2_Click, vistaButton3_Click, vistaButton4_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
                buttons[i].BackColor = Color.Transparent;
                buttons[i].BaseColor = Color.Transparent;
                buttons[i].ButtonText = texts[i];
                buttons[i].ForeColor = Color.FromArgb(64, 0, 0);
                buttons[i].GlowColor = Color.MintCream;
                buttons[i].Location = new Point(374, 70 + i * 37);
                buttons[i].Name = "vistaButton" + (i + 1);
                buttons[i].Size = new Size(94, 31);
                buttons[i].TabIndex = i + 2;
                buttons[i].Click += clicks[i];
            }
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEx1.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "仓库名称", Width = 200 });
            this.dataGridViewEx1.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "序号", Width = 80 });
            this.dataGridViewEx1.Location = new Point(12, 70);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(350, 300);
            this.dataGridViewEx1.TabIndex = 6;
            // 
            // INVI12
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(480, 382);
            this.Controls.AddRange(new Control[] { label1, textBox1, label2, numTextBox1, vistaButton1, vistaButton2, vistaButton3, vistaButton4, dataGridViewEx1 });
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "INVI12";
            this.Text = "仓库设置";
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            ((ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
