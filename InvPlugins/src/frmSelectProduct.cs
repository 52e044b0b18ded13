/*
 * Product picker dialog. The constructor seeds the search box from the context's TransString1, and
 * LoadData fills a read-only six-column grid from INVI15 using that text. The choose button or a
 * double-click gathers the selected rows into the two result fields, then closes with Yes. Cancel
 * closes with DialogResult.Cancel and leaves the result fields as they were. SetOnlySelectOne can
 * be called before showing to limit picking to one row.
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
    /// 选择商品 (SPT01): lists the products in use (MB023=0) that match the text typed in the
    /// caller's cell. "选择" returns DialogResult.Yes with the picked MB001 codes in m_TextSelect and
    /// their names in m_TextSelect2, each joined by ';' in list order.
    /// </summary>
    public class frmSelectProduct : UILibrary.SkinForm.VistaSkinForm
    {
        /// <summary>
        /// LoadData reaches the database through this context's m_IDataBase.
        /// </summary>
        public IPluginContext m_context = null;
        /// <summary>
        /// Stays as it was until a choose with at least one selected row, so a cancel keeps any
        /// earlier value.
        /// </summary>
        public string m_TextSelect = "";
        public string m_TextSelect2 = "";
        private Label label1;
        private TextBox textBox1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
        private UILibrary.WinControls.VistaButton vistaButton3;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private System.ComponentModel.IContainer components = null;

        public frmSelectProduct(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            // Only prefills the search text; nothing is queried until LoadData is called.
            textBox1.Text = context.TransString1;
        }

        public void SetOnlySelectOne()
        {
            // With full-row selection and MultiSelect off, the result fields then hold at most one
            // code and one name.
            dataGridViewEx1.MultiSelect = false;
        }

        /// <summary>
        /// Lists the products whose code, name, quick code or barcode contains strKey; an empty
        /// strKey takes the text of the search box.
        /// </summary>
        public void LoadData(string strKey)
        {
            // A non-empty argument replaces the box text, so a later search by button or Enter
            // reuses it; the query itself always uses the trimmed box text.
            if (strKey != "") textBox1.Text = strKey;
            string strText = textBox1.Text.Trim();
            // Without search text the condition is just MB023=0, so the first 1000 such rows by
            // MB001 are listed.
            string strSql = "select top 1000 MB001,MB002,MB003,MB005,MB013,MB009 from INVI15 where MB023=0";
            if (strText != "")
                strSql += " AND (MB001 LIKE @p0 OR MB002 LIKE @p0 OR MB004 LIKE @p0 OR MB009 LIKE @p0)";
            // Rows are cleared before the query, so a null result leaves the grid empty.
            dataGridViewEx1.Rows.Clear();
            // The single parameter wraps the text in '%' for a contains match, e.g. "A1" becomes
            // "%A1%"; with empty text the SQL names no @p0.
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSql + " order by MB001", 0, "%" + strText + "%");
            if (ds == null) return;
            dataGridViewEx1.EnabledAutoSizeMode(false);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int r = dataGridViewEx1.Rows.Add();
                // Copies the six selected columns in order into grid columns 0-5, code first and
                // barcode last; a database null becomes an empty string through ToString.
                for (int i = 0; i < 6; i++)
                    dataGridViewEx1[i, r].Value = row[i].ToString();
            }
            dataGridViewEx1.EnabledAutoSizeMode(true);
            // Nothing is preselected, so pressing choose right after a search returns without
            // closing.
            dataGridViewEx1.ClearSelection();
            ds.Dispose();
        }

        //选择
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            List<string> ids = new List<string>();
            List<string> names = new List<string>();
            // Walks rows in grid order, not in the order they were clicked, so selected rows A01
            // then B02 give "A01;B02" whichever was picked first.
            foreach (DataGridViewRow row in dataGridViewEx1.Rows)
            {
                if (!row.Selected) continue;
                ids.Add(row.Cells[0].Value.ToString());
                names.Add(row.Cells[1].Value.ToString());
            }
            // With nothing selected the dialog stays open and both result fields keep their
            // values.
            if (ids.Count == 0) return;
            m_TextSelect = string.Join(";", ids.ToArray());
            m_TextSelect2 = string.Join(";", names.ToArray());
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        //取消
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        //查询
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            LoadData("");
        }

        private void dataGridViewEx1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the header row has RowIndex -1 and is ignored.
            if (e.RowIndex < 0) return;
            // Selection is reset to the clicked row alone before reusing the choose handler, so a
            // double-click returns exactly that product.
            dataGridViewEx1.ClearSelection();
            dataGridViewEx1.Rows[e.RowIndex].Selected = true;
            vistaButton1_Click(sender, e);
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the query button.
            if (e.KeyCode == Keys.Enter) LoadData("");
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSelectProduct));
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            ((ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(12, 42);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 16);
            this.label1.Text = "商品";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(72, 38);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(200, 21);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            // 
            // vistaButton3
            // 
            this.vistaButton3.BackColor = Color.Transparent;
            this.vistaButton3.BaseColor = Color.Transparent;
            this.vistaButton3.ButtonText = "查询";
            this.vistaButton3.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton3.GlowColor = Color.MintCream;
            this.vistaButton3.Location = new Point(282, 34);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new Size(80, 28);
            this.vistaButton3.TabIndex = 1;
            this.vistaButton3.Click += new EventHandler(this.vistaButton3_Click);
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            foreach (string strHeader in new string[] { "商品编号", "商品名称", "商品规格", "单位", "零售价", "条形码" })
                this.dataGridViewEx1.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = strHeader, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells });
            this.dataGridViewEx1.Location = new Point(12, 70);
            this.dataGridViewEx1.MultiSelect = true;
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(586, 300);
            this.dataGridViewEx1.TabIndex = 2;
            this.dataGridViewEx1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellDoubleClick);
            // 
            // vistaButton1
            // 
            this.vistaButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonText = "选择";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(432, 380);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(80, 28);
            this.vistaButton1.TabIndex = 3;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonText = "取消";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(518, 380);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(80, 28);
            this.vistaButton2.TabIndex = 4;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // frmSelectProduct
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(610, 420);
            this.Controls.AddRange(new Control[] { label1, textBox1, vistaButton3, dataGridViewEx1, vistaButton1, vistaButton2 });
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSelectProduct";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择商品";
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
