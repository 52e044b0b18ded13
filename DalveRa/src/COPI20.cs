/*
 * Edits the two integral settings kept in the SystemInfo row whose S_CLASS is 'INTEGRAL'. LoadData
 * fills two numeric boxes from N_0001 and N_0002. Save writes both values back and closes the form
 * with DialogResult.Yes; Cancel closes it with No.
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

namespace DalveRa
{
    /// <summary>
    /// 积分兑现设置: SystemInfo 'INTEGRAL'. N_0001 is the sales amount that earns one point (a verified
    /// delivery note reads it), N_0002 the points that are cashed for one yuan (积分兑现).
    /// </summary>
    public class COPI20 : VistaSkinForm
    {
        private Label label1;
        private Label label2;
        private NumTextBox numTextBox1;
        private NumTextBox numTextBox2;
        private VistaButton vistaButton1;
        private VistaButton vistaButton2;
        public IPluginContext m_context = null;
        private IContainer components = null;

        public COPI20(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void LoadData()
        {
            // With no data set or no INTEGRAL row, both boxes show 0.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select N_0001,N_0002 from SystemInfo where S_CLASS='INTEGRAL'");
            bool bRow = ds != null && ds.Tables[0].Rows.Count > 0;
            numTextBox1.Text = bRow ? ds.Tables[0].Rows[0][0].ToString() : "0";
            numTextBox2.Text = bRow ? ds.Tables[0].Rows[0][1].ToString() : "0";
        }

        // 保存
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            int n1, n2;
            // Both values must parse as non-negative ints, so decimals, blanks and negatives are
            // rejected.
            if (!int.TryParse(numTextBox1.Text, out n1) || !int.TryParse(numTextBox2.Text, out n2) || n1 < 0 || n2 < 0)
            {
                m_context.MessageBoxEx("请输入不小于零的整数!", "", "0");
                return;
            }
            // Updates the single INTEGRAL row. A result of zero or less (no such row yet, or -1)
            // falls back to inserting it, as on first use.
            if (m_context.m_IDataBase.ExecuteNonquery("update SystemInfo set N_0001=@p0,N_0002=@p1 where S_CLASS='INTEGRAL'", 0, n1, n2) <= 0)
                m_context.m_IDataBase.ExecuteNonquery("insert into SystemInfo(S_CLASS,N_0001,N_0002) values('INTEGRAL',@p0,@p1)", 0, n1, n2);
            // Yes tells the caller that the settings were saved.
            DialogResult = DialogResult.Yes;
            Close();
        }

        // 取消
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(COPI20));
            this.label1 = new Label();
            this.label2 = new Label();
            this.numTextBox1 = new NumTextBox();
            this.numTextBox2 = new NumTextBox();
            this.vistaButton1 = new VistaButton();
            this.vistaButton2 = new VistaButton();
            this.SuspendLayout();
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(20, 48);
            this.label1.Size = new Size(150, 16);
            this.label1.Text = "每消费多少元积一分:";
            this.numTextBox1.Location = new Point(176, 45);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.Size = new Size(100, 21);
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(20, 78);
            this.label2.Size = new Size(150, 16);
            this.label2.Text = "多少积分兑现一元:";
            this.numTextBox2.Location = new Point(176, 75);
            this.numTextBox2.Name = "numTextBox2";
            this.numTextBox2.Size = new Size(100, 21);
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonText = "保存";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(60, 115);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(90, 30);
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonText = "取消";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(170, 115);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(90, 30);
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(310, 165);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numTextBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numTextBox2);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "COPI20";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "积分兑现设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
