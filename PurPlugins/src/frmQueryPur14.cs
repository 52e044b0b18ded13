/*
 * Dialog that builds a parameterised list query from up to three optional conditions: a number, a
 * supplier and a date range. Subclasses replace the protected field names and SELECT template in
 * their constructors, before the user confirms. On confirm, vistaButton1_Click assembles the WHERE
 * clause, fills SQL and Values, and closes with OK. The caller reads both properties after the
 * dialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.WinControls;

namespace PurPlugins
{
    /// <summary>
    /// 供应商报价单查询条件: 单据编号、供应商、日期区间. SQL 为列表查询语句.
    /// </summary>
    public class frmQueryPur14 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        private string m_strSQL = "";
        private object[] m_Values = new object[0];
        protected string m_strNoField = "TA001";
        protected string m_strDateField = "TA004";
        protected string m_strSupplierField = "TA002";
        /// <summary>
        /// The {0} placeholder must stay in any replacement template, because the WHERE clause is
        /// inserted there.
        /// </summary>
        protected string m_strSelect = "select TOP 1000 TA001,TA002,MA003,TA003,TA004,TA010,TA005,MD002,TA009  FROM (PURI14 LEFT JOIN ADMI03 ON PURI14.TA008 = ADMI03.MD001) LEFT JOIN PURI01 ON PURI14.TA002 = PURI01.MA001 {0} order by TA004 DESC";
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        public TextBoxEx textBox1;
        public TextBoxEx textBox2;
        public CheckBox checkBox1;
        public DateTimePickerEx dateTimePicker1;
        public DateTimePickerEx dateTimePicker2;
        private VistaButton vistaButton1;
        private VistaButton vistaButton2;
        private System.ComponentModel.IContainer components = null;

        public frmQueryPur14(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            // The start date defaults to one month before today; the end date keeps the picker's
            // default.
            dateTimePicker1.SetDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd"));
        }

        public string SQL
        {
            get { return m_strSQL; }
        }

        /// <summary>
        /// SQL 的参数值(@p0 单据编号, @p1 供应商, @p2/@p3 日期区间).
        /// </summary>
        public object[] Values
        {
            get { return m_Values; }
        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            // Starting with "1=1" lets each condition append with AND; when nothing is filled in,
            // every row up to the TOP limit is listed.
            string strWhere = " where 1=1";
            if (textBox1.Text.Trim() != "")
                strWhere += string.Format(" AND {0} like @p0", m_strNoField);
            if (textBox2.Text.Trim() != "")
                strWhere += string.Format(" AND ({0} like @p1 OR MA003 like @p1)", m_strSupplierField);
            if (checkBox1.Checked)
                strWhere += string.Format(" AND {0}>=@p2 AND {0}<=@p3", m_strDateField);
            m_strSQL = string.Format(m_strSelect, strWhere);
            // Values always holds four entries, even when a condition was not added. The % signs
            // turn like into a substring match, so "123" becomes "%123%". The " 23:59:59" suffix
            // lets the whole end day match.
            m_Values = new object[] { "%" + textBox1.Text.Trim() + "%", "%" + textBox2.Text.Trim() + "%", dateTimePicker1.GetShortDateString(), dateTimePicker2.GetShortDateString() + " 23:59:59" };
            DialogResult = DialogResult.OK;
            Close();
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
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
            this.label3 = new Label();
            this.label4 = new Label();
            this.textBox1 = new TextBoxEx();
            this.textBox2 = new TextBoxEx();
            this.checkBox1 = new CheckBox();
            this.dateTimePicker1 = new DateTimePickerEx();
            this.dateTimePicker2 = new DateTimePickerEx();
            this.vistaButton1 = new VistaButton();
            this.vistaButton2 = new VistaButton();
            this.SuspendLayout();
            this.label1.Location = new Point(20, 40);
            this.label1.Size = new Size(70, 20);
            this.label1.Text = "单据编号";
            this.textBox1.Location = new Point(95, 38);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(200, 21);
            this.label2.Location = new Point(20, 70);
            this.label2.Size = new Size(70, 20);
            this.label2.Text = "供应商";
            this.textBox2.Location = new Point(95, 68);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(200, 21);
            this.checkBox1.Location = new Point(20, 100);
            this.checkBox1.Size = new Size(70, 20);
            this.checkBox1.Text = "日期";
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new Point(95, 98);
            this.dateTimePicker1.Size = new Size(95, 21);
            this.label3.Location = new Point(192, 100);
            this.label3.Size = new Size(10, 20);
            this.label3.Text = "-";
            this.dateTimePicker2.Format = DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new Point(200, 98);
            this.dateTimePicker2.Size = new Size(95, 21);
            this.label4.Location = new Point(20, 125);
            this.label4.Size = new Size(280, 20);
            this.label4.Text = "条件为空时查询全部.";
            this.vistaButton1.ButtonText = "确定";
            this.vistaButton1.Location = new Point(120, 150);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(80, 28);
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            this.vistaButton2.ButtonText = "取消";
            this.vistaButton2.Location = new Point(215, 150);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(80, 28);
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            this.ClientSize = new Size(320, 190);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmQueryPur14";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "查询";
            this.ResumeLayout(false);
        }
    }
}
