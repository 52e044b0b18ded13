/*
 * Edits the whole promotion table as one editable grid. Each line holds a product code, name,
 * unit, price and start and end dates. LoadData builds lines from COPI03 joined to product data in
 * INVI15. A code typed into the first column, or picked through the product selector plugin, goes
 * to GetProductInfo, which fills the line from INVI15. Saving validates every line before touching
 * the database, then rewrites the table inside one transaction, so a failure leaves the stored
 * promotions as they were. Closing only hides the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.DataGridViewEx;
using UILibrary.SkinForm;
using static DalveRa.CopBill;

namespace DalveRa
{
    /// <summary>
    /// 促销管理: the promotion prices (COPI03) of a product in one unit between two days, which a
    /// delivery line takes when it is no longer a gift (GlobalFunction.GetProductIsCX).
    /// </summary>
    public class COPI03 : VistaSkinForm
    {
        private ToolStrip toolStrip1;
        private ToolStripButton btnOK;
        private ToolStripButton btnDeleteRow;
        private ToolStripButton btnRefresh;
        private DataGridViewEx dataGridViewEx1;
        private DataGridViewEditButtonColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewComboBoxColumn Column3;
        private DataGridViewNumTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        public IPluginContext m_context = null;
        /// <summary>
        /// Filled on every LoadData, so Refresh also reloads permissions. Only enable_modify is
        /// checked, on save.
        /// </summary>
        private Q_table q_table = new Q_table();
        private IContainer components = null;

        public COPI03(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        private void COPI03_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Visible = false;
        }

        public void LoadData()
        {
            CopPlugin.InitQTable(m_context, "COPI03", q_table);
            dataGridViewEx1.Rows.Clear();
            // The LEFT JOIN keeps a promotion whose product is missing from INVI15; its name and
            // unit fields come back as empty text. Lines sort by product, then by start date.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MF001,MB002,MF002,MF003,MF004,MF005,MB005,MB006,MB007 from COPI03 LEFT JOIN INVI15 ON COPI03.MF001 = INVI15.MB001 order by MF001,MF004");
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int nRow = dataGridViewEx1.Rows.Add();
                // The unit list must exist before SelectComboItem picks the stored unit MF002 from
                // it.
                SetProduct(nRow, dr[0].ToString(), dr[1].ToString(), dr[6].ToString(), dr[7].ToString(), dr[8].ToString());
                SelectComboItem(dataGridViewEx1.Rows[nRow], 2, dr[2].ToString());
                dataGridViewEx1[3, nRow].Value = dr[3].ToString();
                dataGridViewEx1[4, nRow].Value = dr[4].ToString();
                dataGridViewEx1[5, nRow].Value = dr[5].ToString();
            }
        }

        /// <summary>
        /// Offers the main unit MB005, plus MB007 only when MB006 is "1". For example MB005 "A",
        /// MB006 "1", MB007 "B" gives items A and B with value A. The value is set after the items,
        /// because a combo cell whose value is not among its items raises a grid DataError.
        /// </summary>
        private void SetProduct(int rowIndex, string strID, string strName, string strMB005, string strMB006, string strMB007)
        {
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dataGridViewEx1[2, rowIndex];
            cell.Items.Clear();
            cell.Items.Add(strMB005);
            if (strMB006 == "1")
                cell.Items.Add(strMB007);
            dataGridViewEx1[0, rowIndex].Value = strID;
            dataGridViewEx1[1, rowIndex].Value = strName;
            cell.Value = strMB005;
        }

        /// <summary>
        /// A new line gets the product strID, its main unit and today as both days.
        /// </summary>
        private void GetProductInfo(int rowIndex, string strID)
        {
            // Only products with MB023=0 are found.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MB001,MB002,MB005,MB006,MB007,MB013 from INVI15 where MB023=0 AND MB001=@p0", 0, strID);
            // Returns when the code is unknown, or when the line already shows this product's
            // name. The second case stops repeated text changes from resetting a unit, price or
            // dates the user already edited.
            if (ds == null || ds.Tables[0].Rows.Count == 0 || CellText(dataGridViewEx1, 1, rowIndex) == ds.Tables[0].Rows[0][1].ToString())
                return;
            DataRow dr = ds.Tables[0].Rows[0];
            // Under Mono the new line reads back empty until its edit ends.
            dataGridViewEx1.EndEditOfNewRow(rowIndex);
            SetProduct(rowIndex, dr[0].ToString(), dr[1].ToString(), dr[2].ToString(), dr[3].ToString(), dr[4].ToString());
            // Invariant culture, so the text matches the exact yyyy-MM-dd parse in btnOK_Click.
            string strToday = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            // The price starts at the product's MB013 value, and the promotion runs from today to
            // today.
            dataGridViewEx1[3, rowIndex].Value = dr[5].ToString();
            dataGridViewEx1[4, rowIndex].Value = strToday;
            dataGridViewEx1[5, rowIndex].Value = strToday;
        }

        private void dataGridViewEx1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewEditButtonEditingControl)
            {
                DataGridViewEditButtonEditingControl ctrl = (DataGridViewEditButtonEditingControl)e.Control;
                // The editing control is reused and this event fires on every edit. Removing
                // before adding keeps exactly one handler of each kind.
                ctrl.ButtonClick -= DataGridViewEditButton_Click;
                ctrl.ButtonClick += DataGridViewEditButton_Click;
                ctrl.TextChanged -= DataGridViewEditButton_TextChanged;
                ctrl.TextChanged += DataGridViewEditButton_TextChanged;
            }
        }

        public void DataGridViewEditButton_Click(int rowIndex, string strTextValue, EventArgs e)
        {
            IPluginReturn ret = m_context.evExcutePluginEx("InvPlugin", "SPT01", (int)PluginTypePara.sSelectMode, strTextValue, "ONLYONE", "", "", "", "", "", "");
            if (ret != null && ret.ResultOK && !string.IsNullOrEmpty(ret.ResultString1))
                GetProductInfo(rowIndex, ret.ResultString1.Split(';')[0]);
        }

        public void DataGridViewEditButton_TextChanged(int rowIndex, string strTextValue, EventArgs e)
        {
            // Runs on every text change, so a line fills in as soon as the typed text equals an
            // active product code.
            GetProductInfo(rowIndex, strTextValue);
        }

        /// <summary>
        /// Replaces all promotions by the lines of the grid, in one transaction.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!q_table.enable_modify)
            {
                m_context.MessageBoxEx("您没有修改的权限!", "", "0");
                return;
            }
            // Commits the cell being edited so its value is included in the checks and the insert.
            dataGridViewEx1.EndEditForSave();
            int nRows = RowCount(dataGridViewEx1);
            for (int i = 0; i < nRows; i++)
            {
                DateTime d;
                // A line with neither code nor name is skipped as blank.
                if (CellText(dataGridViewEx1, 0, i) == "" && CellText(dataGridViewEx1, 1, i) == "")
                    continue;
                // A name exists only once a code has resolved to a product, so an unknown code
                // fails here. Both dates must parse exactly as yyyy-MM-dd.
                if (CellText(dataGridViewEx1, 1, i) == "" || CellText(dataGridViewEx1, 2, i) == ""
                    || !DateTime.TryParseExact(CellText(dataGridViewEx1, 4, i), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                    || !DateTime.TryParseExact(CellText(dataGridViewEx1, 5, i), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                {
                    // Reports the 1-based line and stops before any database change.
                    m_context.MessageBoxEx(string.Format("第 {0} 行的促销信息不完整(品号、单位、日期格式 yyyy-MM-dd)!", i + 1), "", "0");
                    return;
                }
            }
            int id = m_context.m_IDataBase.TransBegin();
            // Zero deleted rows is still success; only -1 counts as failure.
            bool bOK = m_context.m_IDataBase.ExecuteNonquery("delete from COPI03", id) != -1;
            // Once bOK is false, no further inserts run.
            for (int i = 0; bOK && i < nRows; i++)
            {
                // Lines without a code are not written.
                if (CellText(dataGridViewEx1, 0, i) == "")
                    continue;
                bOK = m_context.m_IDataBase.ExecuteNonquery("insert into COPI03(MF001,MF002,MF003,MF004,MF005) values(@p0,@p1,@p2,@p3,@p4)", id,
                    CellText(dataGridViewEx1, 0, i), CellText(dataGridViewEx1, 2, i), SqlNumber(CellText(dataGridViewEx1, 3, i)),
                    CellText(dataGridViewEx1, 4, i), CellText(dataGridViewEx1, 5, i)) > 0;
            }
            if (bOK)
            {
                // Reloads so the grid shows the stored rows in code and date order.
                m_context.m_IDataBase.TransCommit(id);
                LoadData();
            }
            else
            {
                // The old promotions come back, and the grid keeps the user's lines for another
                // try.
                m_context.m_IDataBase.TransRollback(id);
                m_context.MessageBoxEx("保存失败!\r\n" + m_context.m_IDataBase.GetLastError(), "", "0");
            }
        }

        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            // The uncommitted new row cannot be removed. A removal only changes the grid until the
            // next save.
            if (dataGridViewEx1.CurrentCell != null && !dataGridViewEx1.CurrentRow.IsNewRow)
                dataGridViewEx1.Rows.RemoveAt(dataGridViewEx1.CurrentCell.RowIndex);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Discards unsaved grid edits.
            LoadData();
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
        /// EditOnEnter opens the editing control as soon as a cell is entered, so the code column's
        /// button and text handlers are wired right away. The name column is read-only and filled
        /// only by SetProduct.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(COPI03));
            this.toolStrip1 = new ToolStrip();
            this.btnOK = new ToolStripButton();
            this.btnDeleteRow = new ToolStripButton();
            this.btnRefresh = new ToolStripButton();
            this.dataGridViewEx1 = new DataGridViewEx();
            this.Column1 = new DataGridViewEditButtonColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewComboBoxColumn();
            this.Column4 = new DataGridViewNumTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnOK, this.btnDeleteRow, this.btnRefresh });
            this.toolStrip1.Location = new Point(8, 30);
            this.toolStrip1.Name = "toolStrip1";
            this.btnOK.Image = Resource1.icon33;
            this.btnOK.Text = "保存";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnDeleteRow.Image = Resource1.icon25;
            this.btnDeleteRow.Text = "删除本行";
            this.btnDeleteRow.Click += new EventHandler(this.btnDeleteRow_Click);
            this.btnRefresh.Image = Resource1.rf;
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2, this.Column3, this.Column4, this.Column5, this.Column6 });
            this.dataGridViewEx1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx1.Location = new Point(8, 64);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.Size = new Size(664, 380);
            this.dataGridViewEx1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewEx1_EditingControlShowing);
            this.Column1.HeaderText = "品号";
            this.Column1.Name = "Column1";
            this.Column2.HeaderText = "品名";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column3.HeaderText = "单位";
            this.Column3.Name = "Column3";
            this.Column4.DecimalLength = 2;
            this.Column4.HeaderText = "促销价";
            this.Column4.Name = "Column4";
            this.Column5.HeaderText = "开始日期";
            this.Column5.Name = "Column5";
            this.Column6.HeaderText = "结束日期";
            this.Column6.Name = "Column6";
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(680, 452);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dataGridViewEx1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "COPI03";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "促销管理";
            this.FormClosing += new FormClosingEventHandler(this.COPI03_FormClosing);
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
