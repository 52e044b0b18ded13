/*
 * Lets the user pick a source and a target operator from ADMI03 and hands their MD001 codes back
 * through public fields. LoadADMI03 fills both drop-down lists from one query and stores the codes
 * in m_listID at matching positions, so it must run before the form is shown. The OK handler
 * checks both choices, copies the codes into m_strFromID and m_strToID, and closes with
 * DialogResult.OK. A caller should read the two fields only after that result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.SkinForm;

namespace AdmPlugins
{
    /// <summary>
    /// 复制权限:选择源操作员与目标操作员(ADMI03.MD001),确定时返回OK.
    /// </summary>
    public class ADMI01COPY : VistaSkinForm
    {
        /// <summary>
        /// Supplies the database and the message box used by LoadADMI03 and the OK handler; the
        /// constructor sets it.
        /// </summary>
        public IPluginContext m_context = null;
        public string m_strFromID = "";
        public string m_strToID = "";
        /// <summary>
        /// 两个下拉框中第i项对应的操作员编号
        /// </summary>
        private List<string> m_listID = new List<string>();

        public ADMI01COPY(IPluginContext context)
        {
            this.m_context = context;
            InitializeComponent();
        }

        /// <summary>
        /// 加载操作员
        /// </summary>
        public void LoadADMI03()
        {
            // All three lists are cleared together, so an index in either drop-down still maps to
            // the same entry of m_listID when the form is loaded again.
            this.m_listID.Clear();
            this.comboBoxEx1.Items.Clear();
            this.comboBoxEx2.Items.Clear();
            DataSet oDataSet = this.m_context.m_IDataBase.GetDataSet("select MD001,MD002 from ADMI03 order by MD001");
            // If the query fails, the lists stay empty, so OK then reports that nothing is
            // selected.
            if (oDataSet == null)
            {
                return;
            }
            foreach (DataRow row in oDataSet.Tables[0].Rows)
            {
                string strText = row[0].ToString() + "  " + row[1].ToString();
                this.m_listID.Add(row[0].ToString());
                this.comboBoxEx1.Items.Add(strText);
                this.comboBoxEx2.Items.Add(strText);
            }
            oDataSet.Dispose();
        }

        private void vistaButton1_Click(object sender, EventArgs e)
        {
            if (this.comboBoxEx1.SelectedIndex < 0 || this.comboBoxEx2.SelectedIndex < 0)
            {
                this.m_context.MessageBoxEx("请选择源操作员和目标操作员!", "", "0");
                return;
            }
            // Comparing indexes is enough here because both lists hold the same rows in the same
            // order.
            if (this.comboBoxEx1.SelectedIndex == this.comboBoxEx2.SelectedIndex)
            {
                this.m_context.MessageBoxEx("源操作员和目标操作员不能相同!", "", "0");
                return;
            }
            this.m_strFromID = this.m_listID[this.comboBoxEx1.SelectedIndex];
            this.m_strToID = this.m_listID[this.comboBoxEx2.SelectedIndex];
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
            this.label2 = new Label();
            this.comboBoxEx1 = new UILibrary.WinControls.ComboBoxEx();
            this.comboBoxEx2 = new UILibrary.WinControls.ComboBoxEx();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(24, 54);
            this.label1.Name = "label1";
            this.label1.Text = "从操作员:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(24, 88);
            this.label2.Name = "label2";
            this.label2.Text = "复制到:";
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEx1.Location = new Point(100, 50);
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new Size(200, 20);
            this.comboBoxEx1.TabIndex = 0;
            // 
            // comboBoxEx2
            // 
            this.comboBoxEx2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEx2.Location = new Point(100, 84);
            this.comboBoxEx2.Name = "comboBoxEx2";
            this.comboBoxEx2.Size = new Size(200, 20);
            this.comboBoxEx2.TabIndex = 1;
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonCheckedBackColor = Color.FromArgb(156, 188, 220);
            this.vistaButton1.ButtonText = "确定";
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(110, 124);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(84, 28);
            this.vistaButton1.TabIndex = 2;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonCheckedBackColor = Color.FromArgb(156, 188, 220);
            this.vistaButton2.ButtonText = "取消";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Location = new Point(206, 124);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(84, 28);
            this.vistaButton2.TabIndex = 3;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            // 
            // ADMI01COPY
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(330, 170);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxEx1);
            this.Controls.Add(this.comboBoxEx2);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Name = "ADMI01COPY";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "复制权限";
            this.pictureBoxMax.Visible = false;
            this.pictureBoxMin.Visible = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private Label label2;
        private UILibrary.WinControls.ComboBoxEx comboBoxEx1;
        private UILibrary.WinControls.ComboBoxEx comboBoxEx2;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
    }
}
