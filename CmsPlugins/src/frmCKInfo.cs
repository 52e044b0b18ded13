/*
 * A modal dialog that edits a name, a non-negative number and a remark, and hands them back
 * through public fields. The caller fills the boxes with SetText, shows the dialog, and reads
 * m_strText1, m_strText2 and m_strNum1 only when it returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UILibrary.SkinForm;
using ERP.Plugins;

namespace CmsPlugins
{
    /// <summary>
    /// 会员级别的新增/修改对话框:名称,折扣率(%),备注. 确定时返回OK.
    /// </summary>
    public class frmCKInfo : VistaSkinForm
    {
        public IPluginContext m_context = null;
        /// <summary>
        /// These are written only by the OK button. They stay empty, or keep earlier values, when
        /// the dialog is cancelled.
        /// </summary>
        public string m_strText1 = "";
        public string m_strText2 = "";
        public string m_strNum1 = "";

        public frmCKInfo(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void SetText(string strCaption, string strText1, string strText2, string strNum)
        {
            this.Text = strCaption;
            this.textBoxEx1.Text = strText1;
            this.textBoxEx2.Text = strText2;
            this.numTextBox1.Text = strNum;
        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            m_strText1 = this.textBoxEx1.Text;
            m_strText2 = this.textBoxEx2.Text;
            // The number is returned as raw text, and the caller converts it.
            m_strNum1 = this.numTextBox1.Text;
            // Setting DialogResult before Close makes ShowDialog return OK to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            // Cancel leaves the result fields untouched.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textBoxEx1 = new UILibrary.WinControls.TextBoxEx();
            this.numTextBox1 = new UILibrary.DataGridViewEx.NumTextBox();
            this.textBoxEx2 = new UILibrary.WinControls.TextBoxEx();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(24, 52);
            this.label1.Name = "label1";
            this.label1.Text = "名称:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(24, 82);
            this.label2.Name = "label2";
            this.label2.Text = "折扣率(%):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(24, 112);
            this.label3.Name = "label3";
            this.label3.Text = "备注:";
            // 
            // textBoxEx1
            // 
            this.textBoxEx1.Location = new Point(100, 48);
            this.textBoxEx1.Name = "textBoxEx1";
            this.textBoxEx1.Size = new Size(200, 21);
            this.textBoxEx1.TabIndex = 0;
            // 
            // numTextBox1
            // 
            this.numTextBox1.AllowNegative = false;
            this.numTextBox1.Location = new Point(100, 78);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.Size = new Size(200, 21);
            this.numTextBox1.TabIndex = 1;
            // 
            // textBoxEx2
            // 
            this.textBoxEx2.Location = new Point(100, 108);
            this.textBoxEx2.Name = "textBoxEx2";
            this.textBoxEx2.Size = new Size(200, 21);
            this.textBoxEx2.TabIndex = 2;
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonColor = Color.FromArgb(220, 212, 10);
            this.vistaButton1.ButtonText = "确定";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(110, 146);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(84, 28);
            this.vistaButton1.TabIndex = 3;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonColor = Color.FromArgb(220, 212, 10);
            this.vistaButton2.ButtonText = "取消";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(206, 146);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(84, 28);
            this.vistaButton2.TabIndex = 4;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // frmCKInfo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(330, 190);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxEx1);
            this.Controls.Add(this.numTextBox1);
            this.Controls.Add(this.textBoxEx2);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Name = "frmCKInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.pictureBoxMax.Visible = false;
            this.pictureBoxMin.Visible = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private Label label2;
        private Label label3;
        private UILibrary.WinControls.TextBoxEx textBoxEx1;
        private UILibrary.DataGridViewEx.NumTextBox numTextBox1;
        private UILibrary.WinControls.TextBoxEx textBoxEx2;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
    }
}
