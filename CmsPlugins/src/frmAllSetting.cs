/*
 * Edits two SystemInfo rows in one form. The ALL_SETTING row holds the backup folder and company
 * details shown in six text boxes. The POS_SETTING row holds the receipt lines, two paper choices
 * and a pixel offset. LoadData must run before the form is shown; it creates either row with
 * default values when its query returns no rows, then copies columns into controls strictly by
 * position. The save button checks the SET_ALL MODIFY permission, then writes both rows with
 * parameterized updates in the same positional order. It closes with OK only when both updates
 * report at least one changed row.
 */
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
    /// 小票设置在POS_SETTING一行: S_0003/S_0004小票标题, S_0005/S_0006小票尾行, N_0005出库单纸张,
    /// N_0003合并单号小票纸张(0=58mm,1=80mm,2=A4), N_0006小票像素调节.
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
            // A null DataSet means the query failed, so no row is inserted; an empty table means
            // the row does not exist yet.
            if (ds != null && ds.Tables[0].Rows.Count == 0)
            {
                m_context.m_IDataBase.ExecuteNonquery("insert into SystemInfo(S_CLASS,S_0001,S_0002,S_0003,S_0004,S_0005,S_0006,N_0001,N_0002,N_0003,N_0004,N_0005,N_0006) Values('ALL_SETTING','d:\\经典进销存备份\\','','','','','',1,1,1,0,0,1)");
                ds = m_context.m_IDataBase.GetDataSet(strSelectSql);
            }
            // Returning here also skips the POS_SETTING part, which leaves those controls at their
            // designer values.
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return;
            TextBox[] boxes = { textBoxEx1, textBoxEx2, textBoxEx3, textBoxEx4, textBoxEx5, textBoxEx6 };
            // Column i of the select goes to box i, so the select list and the array must keep the
            // same order.
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].Text = ds.Tables[0].Rows[0][i].ToString();
            ds.Dispose();

            strSelectSql = "select S_0003,S_0004,S_0005,S_0006,N_0005,N_0003,N_0006 from SystemInfo where S_CLASS='POS_SETTING'";
            ds = m_context.m_IDataBase.GetDataSet(strSelectSql);
            if (ds != null && ds.Tables[0].Rows.Count == 0)
            {
                // This fills the three numeric columns read below. Convert.ToInt32 needs them to
                // be non-null, and 1, 1 and 0 are valid combo indexes and a valid spinner value.
                m_context.m_IDataBase.ExecuteNonquery("insert into SystemInfo(S_CLASS,N_0003,N_0005,N_0006) Values('POS_SETTING',1,1,0)");
                ds = m_context.m_IDataBase.GetDataSet(strSelectSql);
            }
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return;
            boxes = new TextBox[] { textBoxEx7, textBoxEx8, textBoxEx9, textBoxEx10 };
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].Text = ds.Tables[0].Rows[0][i].ToString();
            // Column 4 is N_0005 and column 5 is N_0003, matching the select order. Stored values
            // must lie between 0 and 2 for the three paper items, and column 6 must lie between
            // -1000 and 1000 for the spinner.
            comboBoxEx1.SelectedIndex = Convert.ToInt32(ds.Tables[0].Rows[0][4]);
            comboBoxEx2.SelectedIndex = Convert.ToInt32(ds.Tables[0].Rows[0][5]);
            numericUpDown1.Value = Convert.ToInt32(ds.Tables[0].Rows[0][6]);
            ds.Dispose();
        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            // Without the permission, the form stays open and nothing is written.
            if (!m_context.evGetUserQuanXian("SET_ALL", "MODIFY"))
                return;
            string strSql = "update SystemInfo set S_0001=@p0,S_0002=@p1,S_0003=@p2,S_0004=@p3,S_0005=@p4,S_0006=@p5 where S_CLASS='ALL_SETTING'";
            // A count of zero or less, such as when the ALL_SETTING row is missing, counts as
            // failure, and the form stays open.
            if (m_context.m_IDataBase.ExecuteNonquery(strSql, 0, textBoxEx1.Text, textBoxEx2.Text, textBoxEx3.Text, textBoxEx4.Text, textBoxEx5.Text, textBoxEx6.Text) <= 0)
            {
                m_context.MessageBoxEx(m_context.m_IDataBase.GetLastError(), "保存失败", "0");
                return;
            }
            strSql = "update SystemInfo set S_0003=@p0,S_0004=@p1,S_0005=@p2,S_0006=@p3,N_0005=@p4,N_0003=@p5,N_0006=@p6 where S_CLASS='POS_SETTING'";
            // This update runs only after the first one succeeded, so a failure here leaves the
            // ALL_SETTING changes already written. The parameters follow the same N_0005, N_0003
            // order as LoadData.
            if (m_context.m_IDataBase.ExecuteNonquery(strSql, 0, textBoxEx7.Text, textBoxEx8.Text, textBoxEx9.Text, textBoxEx10.Text, comboBoxEx1.SelectedIndex, comboBoxEx2.SelectedIndex, (int)numericUpDown1.Value) <= 0)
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
            this.label7 = new Label();
            this.textBoxEx7 = new UILibrary.WinControls.TextBoxEx();
            this.label8 = new Label();
            this.textBoxEx8 = new UILibrary.WinControls.TextBoxEx();
            this.label9 = new Label();
            this.textBoxEx9 = new UILibrary.WinControls.TextBoxEx();
            this.label10 = new Label();
            this.textBoxEx10 = new UILibrary.WinControls.TextBoxEx();
            this.label11 = new Label();
            this.comboBoxEx1 = new UILibrary.WinControls.ComboBoxEx();
            this.label12 = new Label();
            this.comboBoxEx2 = new UILibrary.WinControls.ComboBoxEx();
            this.label13 = new Label();
            this.numericUpDown1 = new NumericUpDown();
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
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Location = new Point(24, 232);
            this.label7.Name = "label7";
            this.label7.Text = "小票标题1:";
            // 
            // textBoxEx7
            // 
            this.textBoxEx7.Location = new Point(100, 228);
            this.textBoxEx7.Name = "textBoxEx7";
            this.textBoxEx7.Size = new Size(280, 21);
            this.textBoxEx7.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = Color.Transparent;
            this.label8.Location = new Point(24, 262);
            this.label8.Name = "label8";
            this.label8.Text = "小票标题2:";
            // 
            // textBoxEx8
            // 
            this.textBoxEx8.Location = new Point(100, 258);
            this.textBoxEx8.Name = "textBoxEx8";
            this.textBoxEx8.Size = new Size(280, 21);
            this.textBoxEx8.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = Color.Transparent;
            this.label9.Location = new Point(24, 292);
            this.label9.Name = "label9";
            this.label9.Text = "小票尾行1:";
            // 
            // textBoxEx9
            // 
            this.textBoxEx9.Location = new Point(100, 288);
            this.textBoxEx9.Name = "textBoxEx9";
            this.textBoxEx9.Size = new Size(280, 21);
            this.textBoxEx9.TabIndex = 8;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = Color.Transparent;
            this.label10.Location = new Point(24, 322);
            this.label10.Name = "label10";
            this.label10.Text = "小票尾行2:";
            // 
            // textBoxEx10
            // 
            this.textBoxEx10.Location = new Point(100, 318);
            this.textBoxEx10.Name = "textBoxEx10";
            this.textBoxEx10.Size = new Size(280, 21);
            this.textBoxEx10.TabIndex = 9;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = Color.Transparent;
            this.label11.Location = new Point(24, 352);
            this.label11.Name = "label11";
            this.label11.Text = "出库单纸张:";
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEx1.Items.AddRange(new object[] { "58mm", "80mm", "A4" });
            this.comboBoxEx1.Location = new Point(100, 348);
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new Size(120, 20);
            this.comboBoxEx1.TabIndex = 10;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = Color.Transparent;
            this.label12.Location = new Point(24, 382);
            this.label12.Name = "label12";
            this.label12.Text = "合并单纸张:";
            // 
            // comboBoxEx2
            // 
            this.comboBoxEx2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEx2.Items.AddRange(new object[] { "58mm", "80mm", "A4" });
            this.comboBoxEx2.Location = new Point(100, 378);
            this.comboBoxEx2.Name = "comboBoxEx2";
            this.comboBoxEx2.Size = new Size(120, 20);
            this.comboBoxEx2.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = Color.Transparent;
            this.label13.Location = new Point(24, 412);
            this.label13.Name = "label13";
            this.label13.Text = "像素调节:";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new Point(100, 408);
            this.numericUpDown1.Maximum = 1000;
            this.numericUpDown1.Minimum = -1000;
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new Size(120, 21);
            this.numericUpDown1.TabIndex = 12;
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonColor = Color.FromArgb(220, 212, 10);
            this.vistaButton1.ButtonText = "保存";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(190, 442);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(84, 28);
            this.vistaButton1.TabIndex = 13;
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
            this.vistaButton2.Location = new Point(286, 442);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(84, 28);
            this.vistaButton2.TabIndex = 14;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // frmAllSetting
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 486);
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
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBoxEx7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textBoxEx8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.textBoxEx9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textBoxEx10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.comboBoxEx1);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.comboBoxEx2);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.numericUpDown1);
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
        private Label label7;
        private UILibrary.WinControls.TextBoxEx textBoxEx7;
        private Label label8;
        private UILibrary.WinControls.TextBoxEx textBoxEx8;
        private Label label9;
        private UILibrary.WinControls.TextBoxEx textBoxEx9;
        private Label label10;
        private UILibrary.WinControls.TextBoxEx textBoxEx10;
        private Label label11;
        private UILibrary.WinControls.ComboBoxEx comboBoxEx1;
        private Label label12;
        private UILibrary.WinControls.ComboBoxEx comboBoxEx2;
        private Label label13;
        private NumericUpDown numericUpDown1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
    }
}
