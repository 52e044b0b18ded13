/*
 * Lists INVI15 products in a read-only grid whose 25 columns follow m_Fields. LoadData shows the
 * first 1000 by code. 查询 replaces the current SQL with the one frmQueryInv builds, and 刷新 reruns
 * whichever SQL is current. ShowDataSet is the single fill path: it clears the grid and
 * m_listChanged, raises m_bLoading during the fill and puts each product code in its row's Tag,
 * which INVI15 uses to tell stored rows from new ones. Closing only hides the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace InvPlugins
{
    /// <summary>
    /// 商品查询: the products of INVI15, at most 1000 at first; "查询" builds a condition with
    /// frmQueryInv (查询商品) and shows what its SQL returns.
    /// </summary>
    public class INVI15Q : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        /// <summary>
        /// True while ShowDataSet fills the grid; INVI15's change handler ignores cell changes
        /// then.
        /// </summary>
        protected bool m_bLoading = false;
        /// <summary>
        /// The SQL shown last, rerun by 刷新 and replaced by 查询.
        /// </summary>
        protected string m_strQueryNow = "";
        /// <summary>The rows of the grid edited since it was loaded, which INVI15's 保存 writes.</summary>
        protected List<DataGridViewRow> m_listChanged = new List<DataGridViewRow>();
        /// <summary>
        /// Column headers, in the order of frmQueryInv's SQL: MB001..MB023, MB027, MB028.
        /// </summary>
        protected static readonly string[] m_Fields = { "商品编号", "商品名称", "商品规格", "快捷码", "单位", "存在小单位", "小单位", "换算单位", "条形码", "品号分类一",
            "品号分类二", "备注", "零售价", "批发价", "最低售价(管制)", "默认采购价", "最近进价", "默认仓库", "库存预警", "上次盘点日",
            "最近入库日", "最近出库日", "已停用", "库存数量", "库存金额" };
        protected UILibrary.WinControls.VistaButton vistaButton1;
        protected UILibrary.WinControls.VistaButton vistaButton2;
        protected UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private System.ComponentModel.IContainer components = null;

        public INVI15Q(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void LoadData()
        {
            // Selects the 25 columns in m_Fields order, because ShowDataSet copies them by
            // position.
            m_strQueryNow = "select top 1000 MB001,MB002,MB003,MB004,MB005,MB006,MB007,MB008,MB009,MB010,MB011,MB012,MB013,MB014,MB015,MB016,MB017,MB018,MB019,MB020,MB021,MB022,MB023,MB027,MB028 from INVI15 order by MB001";
            ShowDataSet(m_strQueryNow);
        }

        protected void ShowDataSet(string strSql)
        {
            m_bLoading = true;
            // Every reload drops pending edits together with the old rows.
            m_listChanged.Clear();
            dataGridViewEx1.Rows.Clear();
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSql);
            if (ds != null)
            {
                dataGridViewEx1.EnabledAutoSizeMode(false);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    int r = dataGridViewEx1.Rows.Add();
                    for (int i = 0; i < m_Fields.Length; i++)
                        dataGridViewEx1[i, r].Value = row[i].ToString();
                    // The product code in Tag marks the row as already stored in INVI15.
                    dataGridViewEx1.Rows[r].Tag = row[0].ToString();
                }
                dataGridViewEx1.EnabledAutoSizeMode(true);
                ds.Dispose();
            }
            m_bLoading = false;
        }

        //查询
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            frmQueryInv dlg = new frmQueryInv(m_context);
            // Cancelling the dialog leaves the grid and the current SQL unchanged.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_strQueryNow = dlg.SQL;
                ShowDataSet(m_strQueryNow);
            }
        }

        //刷新
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            ShowDataSet(m_strQueryNow);
        }

        private void INVI15Q_FormClosing(object sender, FormClosingEventArgs e)
        {
            HideToolTip();
            // Cancels the close and hides the window, so the same instance can be shown again.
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(INVI15Q));
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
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
            this.vistaButton1.ButtonText = "查询";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(12, 36);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(80, 28);
            this.vistaButton1.TabIndex = 0;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonText = "刷新";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(98, 36);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(80, 28);
            this.vistaButton2.TabIndex = 1;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            foreach (string strHeader in m_Fields)
                this.dataGridViewEx1.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = strHeader, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells });
            this.dataGridViewEx1.Location = new Point(12, 70);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(776, 410);
            this.dataGridViewEx1.TabIndex = 2;
            // 
            // INVI15Q
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 492);
            this.Controls.AddRange(new Control[] { vistaButton1, vistaButton2, dataGridViewEx1 });
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "INVI15Q";
            this.Text = "商品查询";
            this.FormClosing += new FormClosingEventHandler(this.INVI15Q_FormClosing);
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
