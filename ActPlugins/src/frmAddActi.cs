/*
 * Collects a name, a note and a sort number for one category. The caller fills the fields with
 * SetText, shows the form, and after DialogResult.OK reads m_strText1, m_strText2 and m_strNum1.
 * Confirm rejects a blank name through the context message box. Otherwise it stores the values and
 * closes with OK, while cancel closes with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace ActPlugins
{
    /// <summary>
    /// Add/edit dialog of one income or expense category (ACTI01): name, note and sort number.
    /// </summary>
    public class frmAddActi : UILibrary.SkinForm.VistaSkinForm
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox textBox1;
        private TextBox textBox2;
        private UILibrary.DataGridViewEx.NumTextBox numTextBox1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
        public IPluginContext m_context = null;
        /// <summary>
        /// These results are assigned only in vistaButton1_Click, so after a cancel they keep their
        /// empty-string defaults.
        /// </summary>
        public string m_strText1 = "";
        public string m_strText2 = "";
        public string m_strNum1 = "";
        private IContainer components = null;

        public frmAddActi(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void SetText(string strTitle, string strText1, string strText2, string strNum1)
        {
            this.Text = strTitle;
            textBox1.Text = strText1;
            textBox2.Text = strText2;
            numTextBox1.Text = strNum1;
        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            // A name of only spaces counts as blank. The early return keeps the dialog open so the
            // user can correct it.
            if (textBox1.Text.Trim() == "")
            {
                m_context.MessageBoxEx("请输入名称!", "", "0");
                return;
            }
            m_strText1 = textBox1.Text.Trim();
            // Only the name is trimmed; the note and number keep the text exactly as typed.
            m_strText2 = textBox2.Text;
            m_strNum1 = numTextBox1.Text;
            // Setting DialogResult before Close lets a ShowDialog caller see OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAddActi));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.numTextBox1 = new UILibrary.DataGridViewEx.NumTextBox();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(24, 48);
            this.label1.Name = "label1";
            this.label1.Text = "名称:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(72, 45);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(220, 21);
            this.textBox1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(24, 78);
            this.label2.Name = "label2";
            this.label2.Text = "备注:";
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(72, 75);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(220, 21);
            this.textBox2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(24, 108);
            this.label3.Name = "label3";
            this.label3.Text = "序号:";
            // 
            // numTextBox1
            // 
            this.numTextBox1.Location = new Point(72, 105);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.Size = new Size(80, 21);
            this.numTextBox1.TabIndex = 2;
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonText = "确定";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(116, 140);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(80, 28);
            this.vistaButton1.TabIndex = 3;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonText = "取消";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(212, 140);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(80, 28);
            this.vistaButton2.TabIndex = 4;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // frmAddActi
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 185);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numTextBox1);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAddActi";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "收支种类";
            this.pictureBoxMax.Visible = false;
            this.pictureBoxMin.Visible = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
