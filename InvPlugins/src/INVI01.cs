/*
 * Lists the products whose summed stock is below their alert level. LoadData runs one query and
 * copies its six columns into the grid as text, and the refresh button runs it again. Closing only
 * hides the form, so the same instance can be shown again.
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
    /// 库存预警查询: the products whose stock of all warehouses (INVI99, in main units) is below
    /// their alert level MB019 (the condition of PURI09G's 预警 list).
    /// </summary>
    public class INVI01 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private System.ComponentModel.IContainer components = null;

        public INVI01(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void LoadData()
        {
            // Stock per product is the sum of MC003 over INVI99 divided by MB008; e.g. a sum of 20
            // with MB008 2 gives 10, which is listed when MB019 is 15. Products without INVI99
            // rows get NULL, so the comparison fails and they are not listed; products with MB019
            // of 0 or less are skipped.
            string strSql = "SELECT MB001,MB002,MB003,MB005,MB019,SMC003/MB008 FROM INVI15 LEFT JOIN (select sum(MC003) as SMC003,MC001 from INVI99 group by MC001) AS SINVI99 ON SINVI99.MC001=INVI15.MB001 WHERE (SMC003/MB008)<MB019 AND MB019>0 ORDER BY MB001";
            dataGridViewEx1.Rows.Clear();
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSql);
            // The grid was cleared first, so a failed query leaves it empty.
            if (ds == null) return;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int r = dataGridViewEx1.Rows.Add();
                for (int i = 0; i < 6; i++)
                    dataGridViewEx1[i, r].Value = row[i].ToString();
            }
            ds.Dispose();
        }

        //刷新
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void INVI01_FormClosing(object sender, FormClosingEventArgs e)
        {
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(INVI01));
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            ((ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonText = "刷新";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(12, 36);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(80, 28);
            this.vistaButton1.TabIndex = 0;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            foreach (string strHeader in new string[] { "商品编号", "商品名称", "商品规格", "单位", "库存预警", "库存数量" })
                this.dataGridViewEx1.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = strHeader, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells });
            this.dataGridViewEx1.Location = new Point(12, 70);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(586, 330);
            this.dataGridViewEx1.TabIndex = 1;
            // 
            // INVI01
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(610, 412);
            this.Controls.AddRange(new Control[] { vistaButton1, dataGridViewEx1 });
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "INVI01";
            this.Text = "库存预警查询";
            this.FormClosing += new FormClosingEventHandler(this.INVI01_FormClosing);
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
