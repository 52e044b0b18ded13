using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using UILibrary.SkinForm;
using ERP.Plugins;

namespace CmsPlugins
{
    /// <summary>
    /// 系统设置(SET_ALL): SystemInfo中ALL_SETTING一行的备份目录与公司资料(S_0001..S_0006),打印时读取.
    /// </summary>
    public class frmAllSetting : VistaSkinForm
    {
        public IPluginContext m_context = null;

        public frmAllSetting(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        /// <summary>
        /// 读取设置,没有时先按打印预览的缺省值插入一行
        /// </summary>
        public void LoadData()
        {
            string strSelectSql = "select S_0001,S_0002,S_0003,S_0004,S_0005,S_0006 from SystemInfo where S_CLASS='ALL_SETTING'";
            DataSet ds = m_context.m_IDataBase.GetDataSet(strSelectSql);
            if (ds != null && ds.Tables[0].Rows.Count == 0)
            {
                m_context.m_IDataBase.ExecuteNonquery("insert into SystemInfo(S_CLASS,S_0001,S_0002,S_0003,S_0004,S_0005,S_0006,N_0001,N_0002,N_0003,N_0004,N_0005,N_0006) Values('ALL_SETTING','d:\\经典进销存备份\\','','','','','',1,1,1,0,0,1)");
                ds = m_context.m_IDataBase.GetDataSet(strSelectSql);
            }
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return;
            TextBox[] boxes = { textBoxEx1, textBoxEx2, textBoxEx3, textBoxEx4, textBoxEx5, textBoxEx6 };
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].Text = ds.Tables[0].Rows[0][i].ToString();
            ds.Dispose();
        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            if (!m_context.evGetUserQuanXian("SET_ALL", "MODIFY"))
                return;
            string strSql = "update SystemInfo set S_0001=@p0,S_0002=@p1,S_0003=@p2,S_0004=@p3,S_0005=@p4,S_0006=@p5 where S_CLASS='ALL_SETTING'";
            if (m_context.m_IDataBase.ExecuteNonquery(strSql, 0, textBoxEx1.Text, textBoxEx2.Text, textBoxEx3.Text, textBoxEx4.Text, textBoxEx5.Text, textBoxEx6.Text) <= 0)
            {
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "保存失败", "0");
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBoxEx1 = new UILibrary.WinControls.TextBoxEx();
            this.label2 = new Label();
            this.textBoxEx2 = new UILibrary.WinControls.TextBoxEx();
            this.label3 = new Label();
            this.textBoxEx3 = new UILibrary.WinControls.TextBoxEx();
            this.label4 = new Label();
            this.textBoxEx4 = new UILibrary.WinControls.TextBoxEx();
            this.label5 = new Label();
            this.textBoxEx5 = new UILibrary.WinControls.TextBoxEx();
            this.label6 = new Label();
            this.textBoxEx6 = new UILibrary.WinControls.TextBoxEx();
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
            this.label1.Text = "备份目录:";
            // 
            // textBoxEx1
            // 
            this.textBoxEx1.Location = new Point(100, 48);
            this.textBoxEx1.Name = "textBoxEx1";
            this.textBoxEx1.Size = new Size(280, 21);
            this.textBoxEx1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(24, 82);
            this.label2.Name = "label2";
            this.label2.Text = "公司名称:";
            // 
            // textBoxEx2
            // 
            this.textBoxEx2.Location = new Point(100, 78);
            this.textBoxEx2.Name = "textBoxEx2";
            this.textBoxEx2.Size = new Size(280, 21);
            this.textBoxEx2.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(24, 112);
            this.label3.Name = "label3";
            this.label3.Text = "公司地址:";
            // 
            // textBoxEx3
            // 
            this.textBoxEx3.Location = new Point(100, 108);
            this.textBoxEx3.Name = "textBoxEx3";
            this.textBoxEx3.Size = new Size(280, 21);
            this.textBoxEx3.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(24, 142);
            this.label4.Name = "label4";
            this.label4.Text = "联系人:";
            // 
            // textBoxEx4
            // 
            this.textBoxEx4.Location = new Point(100, 138);
            this.textBoxEx4.Name = "textBoxEx4";
            this.textBoxEx4.Size = new Size(280, 21);
            this.textBoxEx4.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Location = new Point(24, 172);
            this.label5.Name = "label5";
            this.label5.Text = "电话:";
            // 
            // textBoxEx5
            // 
            this.textBoxEx5.Location = new Point(100, 168);
            this.textBoxEx5.Name = "textBoxEx5";
            this.textBoxEx5.Size = new Size(280, 21);
            this.textBoxEx5.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Location = new Point(24, 202);
            this.label6.Name = "label6";
            this.label6.Text = "传真:";
            // 
            // textBoxEx6
            // 
            this.textBoxEx6.Location = new Point(100, 198);
            this.textBoxEx6.Name = "textBoxEx6";
            this.textBoxEx6.Size = new Size(280, 21);
            this.textBoxEx6.TabIndex = 5;
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonColor = Color.FromArgb(220, 212, 10);
            this.vistaButton1.ButtonText = "保存";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(190, 232);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(84, 28);
            this.vistaButton1.TabIndex = 6;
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
            this.vistaButton2.Location = new Point(286, 232);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(84, 28);
            this.vistaButton2.TabIndex = 7;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // frmAllSetting
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 276);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxEx1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxEx2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxEx3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxEx4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxEx5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxEx6);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Name = "frmAllSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "系统设置";
            this.pictureBoxMax.Visible = false;
            this.pictureBoxMin.Visible = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private UILibrary.WinControls.TextBoxEx textBoxEx1;
        private Label label2;
        private UILibrary.WinControls.TextBoxEx textBoxEx2;
        private Label label3;
        private UILibrary.WinControls.TextBoxEx textBoxEx3;
        private Label label4;
        private UILibrary.WinControls.TextBoxEx textBoxEx4;
        private Label label5;
        private UILibrary.WinControls.TextBoxEx textBoxEx5;
        private Label label6;
        private UILibrary.WinControls.TextBoxEx textBoxEx6;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
    }
}
