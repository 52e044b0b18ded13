/*
 * Lets a member cash in points at a rate read once from SystemInfo, where N_0002 is the number of
 * points per yuan. Changing the customer code refreshes the name and the point balance in COPI01
 * MA013, and typing a point count previews its cash value. 兑现 then checks and subtracts the points
 * in one conditional update and shows the refreshed balance. Closing only hides the form, so
 * LoadData must run again to reload the rate and reset the fields.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.DataGridViewEx;
using UILibrary.SkinForm;
using UILibrary.WinControls;
using static DalveRa.CopBill;

namespace DalveRa
{
    /// <summary>
    /// 积分兑现: a member's points (COPI01 MA013) are cashed, at the rate of 积分兑现设置
    /// (SystemInfo 'INTEGRAL' N_0002 points per yuan), and taken off his account.
    /// </summary>
    public class COPI04 : VistaSkinForm
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBoxEx textBox1;
        private Button button1;
        private TextBoxEx textBox2;
        private TextBoxEx textBox3;
        private NumTextBox numTextBox1;
        private VistaButton vistaButton1;
        public IPluginContext m_context = null;
        /// <summary>
        /// Set to 0 when the rate is missing or cannot be parsed, and 0 turns the cash preview off.
        /// </summary>
        private int m_nPointsPerRMB = 0;
        private IContainer components = null;

        public COPI04(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        private void COPI04_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps this instance and its fields alive, so it can be shown
            // again.
            e.Cancel = true;
            Visible = false;
        }

        public void LoadData()
        {
            DataSet ds = m_context.m_IDataBase.GetDataSet("select N_0002 from SystemInfo where S_CLASS='INTEGRAL'");
            m_nPointsPerRMB = 0;
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                int.TryParse(ds.Tables[0].Rows[0][0].ToString(), out m_nPointsPerRMB);
            // ShowPoints is called directly because setting Text to the value it already has
            // raises no TextChanged.
            textBox1.Text = "";
            ShowPoints();
        }

        private void ShowPoints()
        {
            DataRow dr = GetCustomInfo(m_context, textBox1.Text, textBox1, textBox2);
            // The balance is only looked up when GetCustomInfo returned a row; an unknown code
            // leaves textBox3 blank.
            DataSet ds = dr == null ? null : m_context.m_IDataBase.GetDataSet("select MA013 from COPI01 where MA001=@p0", 0, textBox1.Text);
            textBox3.Text = (ds != null && ds.Tables[0].Rows.Count > 0) ? ds.Tables[0].Rows[0][0].ToString() : "";
            numTextBox1.Text = "";
            label4.Text = "";
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            ShowPoints();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            string strCus = SelectCustom(m_context, textBox1.Text);
            if (strCus != "")
                textBox1.Text = strCus;
        }

        private void numTextBox1_TextChanged(object sender, EventArgs e)
        {
            int n;
            // For example, a rate of 100 and 250 points shows 兑现金额: 2.50 元.
            label4.Text = (m_nPointsPerRMB > 0 && int.TryParse(numTextBox1.Text, out n)) ? string.Format("兑现金额: {0:f2} 元", (double)n / m_nPointsPerRMB) : "";
        }

        // 兑现
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            int n;
            // textBox2 is the read-only field passed to GetCustomInfo, and it being empty counts
            // as no customer chosen.
            if (textBox2.Text == "" || !int.TryParse(numTextBox1.Text, out n) || n <= 0)
            {
                m_context.MessageBoxEx("请选择客户并输入要兑现的积分!", "", "0");
                return;
            }
            // The MA013>=@p0 condition makes the balance check and the subtraction one statement.
            // For example, a balance of 80 and a request of 100 updates no row, so the 积分不足
            // message is shown.
            if (m_context.m_IDataBase.ExecuteNonquery("update COPI01 set MA013=MA013-@p0 where MA001=@p1 AND MA013>=@p0", 0, n, textBox1.Text) <= 0)
            {
                m_context.MessageBoxEx("该客户的积分不足!", "", "0");
                return;
            }
            // The amount is taken before ShowPoints clears label4.
            string strMoney = label4.Text;
            ShowPoints();
            m_context.MessageBoxEx("积分兑现成功! " + strMoney, "", "0");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(COPI04));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.textBox1 = new TextBoxEx();
            this.button1 = new Button();
            this.textBox2 = new TextBoxEx();
            this.textBox3 = new TextBoxEx();
            this.numTextBox1 = new NumTextBox();
            this.vistaButton1 = new VistaButton();
            this.SuspendLayout();
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(20, 48);
            this.label1.Size = new Size(70, 16);
            this.label1.Text = "客户编号:";
            this.textBox1.Location = new Point(96, 45);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(110, 21);
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.button1.Location = new Point(206, 45);
            this.button1.Name = "button1";
            this.button1.Size = new Size(26, 21);
            this.button1.Text = "...";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.textBox2.Location = new Point(238, 45);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(150, 21);
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(20, 78);
            this.label2.Size = new Size(70, 16);
            this.label2.Text = "现有积分:";
            this.textBox3.Location = new Point(96, 75);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new Size(110, 21);
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(20, 108);
            this.label3.Size = new Size(70, 16);
            this.label3.Text = "兑现积分:";
            this.numTextBox1.Location = new Point(96, 105);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.Size = new Size(110, 21);
            this.numTextBox1.TextChanged += new EventHandler(this.numTextBox1_TextChanged);
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(214, 108);
            this.label4.Size = new Size(180, 16);
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonText = "兑现";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(96, 140);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(110, 30);
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(410, 190);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numTextBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.vistaButton1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "COPI04";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "积分兑现";
            this.FormClosing += new FormClosingEventHandler(this.COPI04_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
