/*
 * Lookup dialog. LoadData runs GetSQL with the search text wrapped in % as @p0, then copies the
 * result into the grid column by column. Choosing a row by double-click, Enter or the confirm
 * button calls OnSelectRow and closes with DialogResult.Yes; cancel closes with No. Subclasses
 * pass their own caption and headers through the protected constructor and override GetSQL and
 * OnSelectRow. Result columns therefore have to come in the same order as the headers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.WinControls;

namespace PurPlugins
{
    /// <summary>
    /// 选择供应商(SPL01): 按编号或名称查找, 双击、回车或<确定>选择, m_TextSelect 为供应商编号.
    /// </summary>
    public class frmSelectSupplier : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        public string m_TextSelect = "";
        public TextBox textBox1;
        protected UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private Label label1;
        private Label label2;
        private VistaButton vistaButton2;
        private VistaButton vistaButton3;
        private VistaButton vistaButton4;
        private System.ComponentModel.IContainer components = null;

        public frmSelectSupplier(IPluginContext context) : this(context, "选择供应商", new string[] { "供应商编号", "供应商简称", "供应商名称" })
        {
        }

        /// <summary>
        /// Grid columns are named Column0, Column1 and so on, in header order.
        /// </summary>
        protected frmSelectSupplier(IPluginContext context, string strCaption, string[] headers)
        {
            m_context = context;
            InitializeComponent();
            Text = strCaption;
            foreach (string strHeader in headers)
            {
                dataGridViewEx1.Columns.Add("Column" + dataGridViewEx1.Columns.Count, strHeader);
            }
        }

        /// <summary>
        /// i 为1时显示全部, 否则只显示前50条.
        /// </summary>
        protected virtual string GetSQL(int i)
        {
            // Passing 1 drops the TOP clause so every match is listed. Any other value keeps TOP
            // 50. Only rows with MA023=0 are included.
            return string.Format("select {0} MA001,MA002,MA003 from PURI01 where MA023=0 AND (MA001 like @p0 OR MA002 like @p0 OR MA003 like @p0) order by MA001", i == 1 ? "" : "TOP 50");
        }

        /// <summary>
        /// 选定一行后取回的值; 子类取更多列.
        /// </summary>
        protected virtual void OnSelectRow(int rowIndex)
        {
            m_TextSelect = dataGridViewEx1[0, rowIndex].Value.ToString();
        }

        public void LoadData(int i = 0)
        {
            // An empty search box gives "%%", which matches every non-null value.
            DataSet ds = m_context.m_IDataBase.GetDataSet(GetSQL(i), 0, "%" + textBox1.Text.Trim() + "%");
            dataGridViewEx1.Rows.Clear();
            // The grid is cleared before the null check, so a failed query leaves it empty.
            if (ds == null) return;
            // Auto-sizing is switched off while rows are added and restored at the end.
            dataGridViewEx1.EnabledAutoSizeMode(false);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int rowIndex = dataGridViewEx1.Rows.Add();
                // Only as many cells are filled as both the grid and the result have columns.
                for (int j = 0; j < dataGridViewEx1.ColumnCount && j < ds.Tables[0].Columns.Count; j++)
                {
                    dataGridViewEx1[j, rowIndex].Value = dr[j].ToString();
                }
            }
            ds.Dispose();
            dataGridViewEx1.EnabledAutoSizeMode(true);
        }

        private void SelectRow()
        {
            // CurrentCell is null when the grid is empty, so nothing can be picked yet.
            if (dataGridViewEx1.CurrentCell == null)
            {
                m_context.MessageBoxEx("请先选择一行!", "", "0");
                textBox1.Focus();
                textBox1.SelectAll();
                return;
            }
            OnSelectRow(dataGridViewEx1.CurrentCell.RowIndex);
            DialogResult = DialogResult.Yes;
            Close();
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            SelectRow();
        }

        private void vistaButton3_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        private void vistaButton4_Click(object sender, EventArgs e)
        {
            LoadData(1);
        }

        private void dataGridViewEx1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0) SelectRow();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter in the search box runs the top-50 search; anywhere else it selects the current
            // row. Returning true keeps the key from the focused control.
            if (keyData == Keys.Return)
            {
                if (textBox1.Focused) LoadData(0);
                else SelectRow();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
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
            this.textBox1 = new TextBox();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.label1 = new Label();
            this.label2 = new Label();
            this.vistaButton2 = new VistaButton();
            this.vistaButton3 = new VistaButton();
            this.vistaButton4 = new VistaButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            this.label2.AutoSize = true;
            this.label2.Location = new Point(21, 46);
            this.label2.Text = "编号或名称";
            this.textBox1.Location = new Point(95, 42);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(240, 21);
            this.vistaButton4.ButtonText = "查询";
            this.vistaButton4.Location = new Point(345, 40);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new Size(61, 25);
            this.vistaButton4.Click += new EventHandler(this.vistaButton4_Click);
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.Location = new Point(21, 75);
            this.dataGridViewEx1.MultiSelect = false;
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(620, 300);
            this.dataGridViewEx1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellDoubleClick);
            this.vistaButton2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vistaButton2.ButtonText = "确定";
            this.vistaButton2.Location = new Point(21, 385);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(143, 33);
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            this.vistaButton3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vistaButton3.ButtonText = "取消";
            this.vistaButton3.Location = new Point(175, 385);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new Size(97, 33);
            this.vistaButton3.Click += new EventHandler(this.vistaButton3_Click);
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.ForeColor = SystemColors.ButtonShadow;
            this.label1.Location = new Point(420, 395);
            this.label1.Text = "双击可选择, 默认仅显示前50条.";
            this.ClientSize = new Size(662, 430);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.vistaButton4);
            this.Controls.Add(this.dataGridViewEx1);
            this.Controls.Add(this.vistaButton2);
            this.Controls.Add(this.vistaButton3);
            this.Controls.Add(this.label1);
            this.Name = "frmSelectSupplier";
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
