/*
 * Lists receipt detail lines for a date range, with an optional supplier filter, and opens a
 * chosen document through the plugin context on double-click. The query button calls LoadData.
 * LoadData clears the grid, checks the VIEW right, runs one parameterized four-table join and
 * copies twelve result columns into the grid by position. Closing hides the form instead of
 * disposing it.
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
    /// 采购进货查询: 按日期区间和供应商列出进货明细, 双击打开该进货单(PURI09_QUERY).
    /// </summary>
    public class PURI09Q : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        private Label label1;
        private Label label2;
        private DateTimePickerEx dateTimePicker1;
        private DateTimePickerEx dateTimePicker2;
        private TextBoxEx textBox1;
        private VistaButton vistaButton1;
        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private System.ComponentModel.IContainer components = null;

        public PURI09Q(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            // The start date defaults to one month before today. The end picker keeps its own
            // default.
            dateTimePicker1.SetDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd"));
        }

        public void LoadData()
        {
            dataGridViewEx1.Rows.Clear();
            // The grid is cleared before the rights check, so a user without VIEW gets an empty
            // grid rather than stale rows.
            if (!m_context.evGetUserQuanXian("PURI09Q", "VIEW")) return;
            string strSupplier = textBox1.Text.Trim();
            // The supplier clause is added only for non-blank input. @p2 matches either the
            // supplier code or the name, so "ab" becomes "%ab%" in both tests.
            string strSQL = string.Format("select TG001,TG004,TG002,MA003,TH003,MB002,TH004,TH005,TH007,TH008,TH010,TG008 FROM ((PURI10 LEFT JOIN PURI09 ON PURI10.TH001 = PURI09.TG001) LEFT JOIN PURI01 ON PURI09.TG002 = PURI01.MA001) LEFT JOIN INVI15 ON PURI10.TH003 = INVI15.MB001 where TG004>=@p0 AND TG004<=@p1 AND TG008<>'V'{0} order by TG004 DESC,TG001,TH002",
                strSupplier == "" ? "" : " AND (TG002 like @p2 OR MA003 like @p2)");
            // The third value is passed even when the clause leaves @p2 out of the statement.
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSQL, 0, dateTimePicker1.GetShortDateString(), dateTimePicker2.GetShortDateString(), "%" + strSupplier + "%");
            if (ds == null) return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int i = dataGridViewEx1.Rows.Add();
                // Grid columns follow the SELECT order. Positions 8 and 9 are unit price and
                // amount, which get two decimals, so 12.5 shows as "12.50".
                for (int j = 0; j < 12; j++) dataGridViewEx1[j, i].Value = (j == 8 || j == 9) ? string.Format("{0:f2}", dr[j]) : dr[j].ToString();
            }
            ds.Dispose();
        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void dataGridViewEx1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header double-click reports row -1 and is skipped. Column 0 holds the document
            // number passed as the first string argument.
            if (e.RowIndex >= 0)
                m_context.evExcutePluginEx("PurPlugin", "PURI09_QUERY", 1, dataGridViewEx1[0, e.RowIndex].Value.ToString(), "", "", "", "", "", "", "");
        }

        private void PURI09Q_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding keeps this instance and its last results for the
            // next time it is shown.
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.dateTimePicker1 = new DateTimePickerEx();
            this.dateTimePicker2 = new DateTimePickerEx();
            this.textBox1 = new TextBoxEx();
            this.vistaButton1 = new VistaButton();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 42);
            this.label1.Text = "进货日期";
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new Point(70, 38);
            this.dateTimePicker1.Size = new Size(100, 21);
            this.dateTimePicker2.Format = DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new Point(180, 38);
            this.dateTimePicker2.Size = new Size(100, 21);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(300, 42);
            this.label2.Text = "供应商";
            this.textBox1.Location = new Point(345, 38);
            this.textBox1.Size = new Size(150, 21);
            this.vistaButton1.ButtonText = "查询";
            this.vistaButton1.Location = new Point(510, 35);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(70, 27);
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            foreach (string strHeader in new string[] { "进货单号", "进货日期", "供应商编号", "供应商名称", "品号", "品名", "单位", "数量", "单价", "金额", "仓库", "审核码" })
            {
                this.dataGridViewEx1.Columns.Add("Column" + this.dataGridViewEx1.Columns.Count, strHeader);
            }
            this.dataGridViewEx1.Location = new Point(12, 70);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new Size(840, 420);
            this.dataGridViewEx1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellDoubleClick);
            this.ClientSize = new Size(864, 502);
            this.Controls.AddRange(new Control[] { this.label1, this.dateTimePicker1, this.dateTimePicker2, this.label2, this.textBox1, this.vistaButton1, this.dataGridViewEx1 });
            this.Name = "PURI09Q";
            this.Text = "采购进货查询";
            this.FormClosing += new FormClosingEventHandler(this.PURI09Q_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
