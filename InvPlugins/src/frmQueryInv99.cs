/*
 * Shows stock rows from INVI99, joined to INVI15 product details, in a read-only grid filtered by
 * warehouse and by a code-or-name substring. LoadData fills the warehouse list and runs the first
 * query, and the query button reruns Search with the current choices. Closing only hides the
 * window, so the same instance can be shown again.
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
    /// 库存查询: the stock rows of INVI99 (product, warehouse, quantity, unit), for one warehouse or
    /// all, and for the products whose code or name contains the typed text.
    /// </summary>
    public class frmQueryInv99 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        private Label label1;
        private Label label2;
        private ComboBox comboBox1;
        private TextBox textBox1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private System.ComponentModel.IContainer components = null;

        public frmQueryInv99(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void LoadData()
        {
            comboBox1.Items.Clear();
            comboBox1.Items.Add("所有仓库");
            // Index 0 holds the all-warehouses entry, so warehouse codes from INVI12 take index 1
            // onward, in MR003 order.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MR001 from INVI12 order by MR003 asc");
            if (ds != null)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                    comboBox1.Items.Add(row[0].ToString());
                ds.Dispose();
            }
            // Selecting index 0 makes the first query unfiltered by warehouse.
            comboBox1.SelectedIndex = 0;
            Search();
        }

        private void Search()
        {
            string strText = textBox1.Text.Trim();
            // The "1=1" condition lets each filter be appended as an AND clause whether or not
            // another came first.
            string strSql = "select MC001,MB002,MB003,MC002,MC003,MC005 from INVI99 LEFT JOIN INVI15 ON INVI99.MC001=INVI15.MB001 where 1=1";
            if (comboBox1.SelectedIndex > 0)
                strSql += " AND MC002=@p0";
            if (strText != "")
                strSql += " AND (MC001 LIKE @p1 OR MB002 LIKE @p1)";
            // Clearing before the query means a null result leaves the grid empty.
            dataGridViewEx1.Rows.Clear();
            // Both values are passed even when their clause is absent; typing A01 gives the
            // pattern %A01%.
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSql + " order by MC001,MC002", 0, comboBox1.Text, "%" + strText + "%");
            if (ds == null) return;
            dataGridViewEx1.EnabledAutoSizeMode(false);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int r = dataGridViewEx1.Rows.Add();
                // Column order follows the select list, matching the six headers.
                for (int i = 0; i < 6; i++)
                    dataGridViewEx1[i, r].Value = row[i].ToString();
            }
            dataGridViewEx1.EnabledAutoSizeMode(true);
            ds.Dispose();
        }

        //查询
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void frmQueryInv99_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding keeps the instance alive for reuse.
            e.Cancel = true;
            this.Visible = false;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmQueryInv99));
            this.label1 = new Label();
            this.label2 = new Label();
            this.comboBox1 = new ComboBox();
            this.textBox1 = new TextBox();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            ((ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1, comboBox1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(12, 42);
            this.label1.Name = "label1";
            this.label1.Size = new Size(40, 16);
            this.label1.Text = "仓库";
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(52, 38);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(120, 20);
            this.comboBox1.TabIndex = 0;
            // 
            // label2, textBox1
            // 
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(186, 42);
            this.label2.Name = "label2";
            this.label2.Size = new Size(40, 16);
            this.label2.Text = "商品";
            this.textBox1.Location = new Point(226, 38);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(150, 21);
            this.textBox1.TabIndex = 1;
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonText = "查询";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(390, 34);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(80, 28);
            this.vistaButton1.TabIndex = 2;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            foreach (string strHeader in new string[] { "商品编号", "商品名称", "商品规格", "仓库", "库存数量", "单位" })
                this.dataGridViewEx1.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = strHeader, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells });
            this.dataGridViewEx1.Location = new Point(12, 70);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(586, 330);
            this.dataGridViewEx1.TabIndex = 3;
            // 
            // frmQueryInv99
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(610, 412);
            this.Controls.AddRange(new Control[] { label1, comboBox1, label2, textBox1, vistaButton1, dataGridViewEx1 });
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmQueryInv99";
            this.Text = "库存查询";
            this.FormClosing += new FormClosingEventHandler(this.frmQueryInv99_FormClosing);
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
