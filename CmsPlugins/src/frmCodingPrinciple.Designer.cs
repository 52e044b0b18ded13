namespace CmsPlugins
{
    partial class frmCodingPrinciple
    {
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("报价单编号");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("采购单编号");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("进货单编号");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("进货单模版编号");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("采购退货单");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("供应商编号");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("采购系统", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6});
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("销售报价单编号");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("销售订单编号");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("销售出库单");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("销售出库单模版编号");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("销售退货单");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("客户编号");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("销售系统", new System.Windows.Forms.TreeNode[] {
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12,
            treeNode13});
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("资金流水账编码");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("财务系统", new System.Windows.Forms.TreeNode[] {
            treeNode15});
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("库存期初单据编号");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("调库单据编号");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("盘点单据编号");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("报溢单编号");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("报损单编号");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("存货管理子系统", new System.Windows.Forms.TreeNode[] {
            treeNode17,
            treeNode18,
            treeNode19,
            treeNode20,
            treeNode21});
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("商品编号");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("客户编号");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("供应商编号");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("基本信息子系统", new System.Windows.Forms.TreeNode[] {
            treeNode23,
            treeNode24,
            treeNode25});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCodingPrinciple));
            this.treeViewEx1 = new UILibrary.WinControls.TreeViewEx();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numTextBox1 = new UILibrary.DataGridViewEx.NumTextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.comboBoxEx1 = new UILibrary.WinControls.ComboBoxEx();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxEx2 = new UILibrary.WinControls.TextBoxEx();
            this.textBoxEx1 = new UILibrary.WinControls.TextBoxEx();
            this.textBoxEx3 = new UILibrary.WinControls.TextBoxEx();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.textBoxEx5 = new UILibrary.WinControls.TextBoxEx();
            this.textBoxEx4 = new UILibrary.WinControls.TextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Location = new System.Drawing.Point(546, 0);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Location = new System.Drawing.Point(519, 0);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Location = new System.Drawing.Point(572, 0);
            // 
            // treeViewEx1
            // 
            this.treeViewEx1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewEx1.FullRowSelect = true;
            this.treeViewEx1.HideSelection = false;
            this.treeViewEx1.Location = new System.Drawing.Point(12, 33);
            this.treeViewEx1.Name = "treeViewEx1";
            treeNode1.Name = "节点2";
            treeNode1.Tag = "PURI14";
            treeNode1.Text = "报价单编号";
            treeNode2.Name = "节点3";
            treeNode2.Tag = "PURI07";
            treeNode2.Text = "采购单编号";
            treeNode3.Name = "节点4";
            treeNode3.Tag = "PURI09";
            treeNode3.Text = "进货单编号";
            treeNode4.Name = "节点1";
            treeNode4.Tag = "PURI16";
            treeNode4.Text = "进货单模版编号";
            treeNode5.Name = "节点9";
            treeNode5.Tag = "PURI11";
            treeNode5.Text = "采购退货单";
            treeNode6.Name = "节点2";
            treeNode6.Tag = "PURI01";
            treeNode6.Text = "供应商编号";
            treeNode7.Name = "节点0";
            treeNode7.Text = "采购系统";
            treeNode8.Name = "节点6";
            treeNode8.Tag = "COPI14";
            treeNode8.Text = "销售报价单编号";
            treeNode9.Name = "节点7";
            treeNode9.Tag = "COPI07";
            treeNode9.Text = "销售订单编号";
            treeNode10.Name = "节点8";
            treeNode10.Tag = "COPI09";
            treeNode10.Text = "销售出库单";
            treeNode11.Name = "节点0";
            treeNode11.Tag = "COPI16";
            treeNode11.Text = "销售出库单模版编号";
            treeNode12.Name = "节点10";
            treeNode12.Tag = "COPI11";
            treeNode12.Text = "销售退货单";
            treeNode13.Name = "节点1";
            treeNode13.Tag = "COPI01";
            treeNode13.Text = "客户编号";
            treeNode14.Name = "节点5";
            treeNode14.Text = "销售系统";
            treeNode15.Name = "节点1";
            treeNode15.Tag = "ACTI100";
            treeNode15.Text = "资金流水账编码";
            treeNode16.Name = "节点0";
            treeNode16.Text = "财务系统";
            treeNode17.Name = "节点1";
            treeNode17.Tag = "INVI98";
            treeNode17.Text = "库存期初单据编号";
            treeNode18.Name = "节点0";
            treeNode18.Tag = "INVI95";
            treeNode18.Text = "调库单据编号";
            treeNode19.Name = "节点0";
            treeNode19.Tag = "INVI93";
            treeNode19.Text = "盘点单据编号";
            treeNode20.Name = "节点0";
            treeNode20.Tag = "INVI91";
            treeNode20.Text = "报溢单编号";
            treeNode21.Name = "节点1";
            treeNode21.Tag = "INVI89";
            treeNode21.Text = "报损单编号";
            treeNode22.Name = "节点0";
            treeNode22.Text = "存货管理子系统";
            treeNode23.Name = "节点1";
            treeNode23.Tag = "INVI15";
            treeNode23.Text = "商品编号";
            treeNode24.Name = "节点0";
            treeNode24.Tag = "COPI01";
            treeNode24.Text = "客户编号";
            treeNode25.Name = "节点0";
            treeNode25.Tag = "PURI01";
            treeNode25.Text = "供应商编号";
            treeNode26.Name = "节点0";
            treeNode26.Text = "基本信息子系统";
            this.treeViewEx1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode7,
            treeNode14,
            treeNode16,
            treeNode22,
            treeNode26});
            this.treeViewEx1.Size = new System.Drawing.Size(164, 406);
            this.treeViewEx1.TabIndex = 3;
            this.treeViewEx1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewEx1_NodeMouseClick);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.numTextBox1);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.comboBoxEx1);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBoxEx2);
            this.groupBox1.Controls.Add(this.textBoxEx1);
            this.groupBox1.Controls.Add(this.textBoxEx3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.vistaButton1);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(182, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(424, 408);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            // 
            // numTextBox1
            // 
            this.numTextBox1.AllowNegative = false;
            this.numTextBox1.Location = new System.Drawing.Point(215, 102);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.Size = new System.Drawing.Size(52, 21);
            this.numTextBox1.TabIndex = 18;
            this.numTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numTextBox1.TextChanged += new System.EventHandler(this.numTextBox1_TextChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(90, 134);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(126, 16);
            this.checkBox1.TabIndex = 16;
            this.checkBox1.Text = "流水号前加字符串:";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEx1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(108)))), ((int)(((byte)(197)))));
            this.comboBoxEx1.FormattingEnabled = true;
            this.comboBoxEx1.Items.AddRange(new object[] {
            "年月日+流水号",
            "年月+流水号",
            "年+流水号",
            "固定字符串+年月日+流水号",
            "固定字符串+年月+流水号",
            "固定字符串+年+流水号",
            "仅流水号",
            "手工录入"});
            this.comboBoxEx1.LineStyle = false;
            this.comboBoxEx1.Location = new System.Drawing.Point(92, 28);
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new System.Drawing.Size(174, 20);
            this.comboBoxEx1.TabIndex = 9;
            this.comboBoxEx1.SelectedIndexChanged += new System.EventHandler(this.comboBoxEx1_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(273, 107);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "个字符.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(15, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 14;
            this.label1.Text = "前置固定串:";
            // 
            // textBoxEx2
            // 
            this.textBoxEx2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(108)))), ((int)(((byte)(197)))));
            this.textBoxEx2.LineStyle = false;
            this.textBoxEx2.Location = new System.Drawing.Point(216, 131);
            this.textBoxEx2.Name = "textBoxEx2";
            this.textBoxEx2.Size = new System.Drawing.Size(50, 21);
            this.textBoxEx2.TabIndex = 10;
            this.textBoxEx2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxEx2.TextChanged += new System.EventHandler(this.textBoxEx2_TextChanged);
            // 
            // textBoxEx1
            // 
            this.textBoxEx1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(108)))), ((int)(((byte)(197)))));
            this.textBoxEx1.LineStyle = false;
            this.textBoxEx1.Location = new System.Drawing.Point(92, 64);
            this.textBoxEx1.Name = "textBoxEx1";
            this.textBoxEx1.Size = new System.Drawing.Size(174, 21);
            this.textBoxEx1.TabIndex = 10;
            this.textBoxEx1.TextChanged += new System.EventHandler(this.textBoxEx1_TextChanged);
            // 
            // textBoxEx3
            // 
            this.textBoxEx3.Enabled = false;
            this.textBoxEx3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(108)))), ((int)(((byte)(197)))));
            this.textBoxEx3.LineStyle = false;
            this.textBoxEx3.Location = new System.Drawing.Point(92, 188);
            this.textBoxEx3.Name = "textBoxEx3";
            this.textBoxEx3.Size = new System.Drawing.Size(174, 21);
            this.textBoxEx3.TabIndex = 11;
            this.textBoxEx3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(90, 106);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(119, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "流水号最小的长度是:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(22, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "编码方式:";
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton1.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton1.ButtonChecked = false;
            this.vistaButton1.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton1.ButtonText = "应用";
            this.vistaButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton1.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton1.Location = new System.Drawing.Point(299, 20);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new System.Drawing.Size(91, 33);
            this.vistaButton1.TabIndex = 15;
            this.vistaButton1.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.vistaButton3);
            this.groupBox2.Controls.Add(this.vistaButton2);
            this.groupBox2.Controls.Add(this.textBoxEx5);
            this.groupBox2.Controls.Add(this.textBoxEx4);
            this.groupBox2.Location = new System.Drawing.Point(0, 52);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(424, 354);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Location = new System.Drawing.Point(0, 106);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(424, 70);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.label2.Location = new System.Drawing.Point(28, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "编码预览";
            // 
            // vistaButton3
            // 
            this.vistaButton3.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton3.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton3.ButtonChecked = false;
            this.vistaButton3.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton3.ButtonText = "确定使用号";
            this.vistaButton3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton3.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton3.Location = new System.Drawing.Point(299, 242);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new System.Drawing.Size(91, 33);
            this.vistaButton3.TabIndex = 15;
            this.vistaButton3.Visible = false;
            this.vistaButton3.Click += new System.EventHandler(this.vistaButton3_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton2.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton2.ButtonChecked = false;
            this.vistaButton2.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton2.ButtonText = "取号";
            this.vistaButton2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton2.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton2.Location = new System.Drawing.Point(202, 242);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new System.Drawing.Size(91, 33);
            this.vistaButton2.TabIndex = 15;
            this.vistaButton2.Visible = false;
            this.vistaButton2.Click += new System.EventHandler(this.vistaButton2_Click);
            // 
            // textBoxEx5
            // 
            this.textBoxEx5.Enabled = false;
            this.textBoxEx5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(108)))), ((int)(((byte)(197)))));
            this.textBoxEx5.LineStyle = false;
            this.textBoxEx5.Location = new System.Drawing.Point(202, 302);
            this.textBoxEx5.Name = "textBoxEx5";
            this.textBoxEx5.Size = new System.Drawing.Size(188, 21);
            this.textBoxEx5.TabIndex = 11;
            this.textBoxEx5.Visible = false;
            // 
            // textBoxEx4
            // 
            this.textBoxEx4.Enabled = false;
            this.textBoxEx4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(108)))), ((int)(((byte)(197)))));
            this.textBoxEx4.LineStyle = false;
            this.textBoxEx4.Location = new System.Drawing.Point(202, 281);
            this.textBoxEx4.Name = "textBoxEx4";
            this.textBoxEx4.Size = new System.Drawing.Size(188, 21);
            this.textBoxEx4.TabIndex = 11;
            this.textBoxEx4.Visible = false;
            // 
            // frmCodingPrinciple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(618, 451);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.treeViewEx1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmCodingPrinciple";
            this.Text = "各单据编码原则";
            this.Load += new System.EventHandler(this.frmCodingPrinciple_Load);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            this.Controls.SetChildIndex(this.treeViewEx1, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private UILibrary.WinControls.TreeViewEx treeViewEx1;
        private System.Windows.Forms.GroupBox groupBox1;
        private UILibrary.WinControls.ComboBoxEx comboBoxEx1;
        private System.Windows.Forms.Label label1;
        private UILibrary.WinControls.TextBoxEx textBoxEx1;
        private UILibrary.WinControls.TextBoxEx textBoxEx3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private System.Windows.Forms.CheckBox checkBox1;
        private UILibrary.WinControls.TextBoxEx textBoxEx2;
        private UILibrary.WinControls.TextBoxEx textBoxEx4;
        private UILibrary.WinControls.VistaButton vistaButton2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private UILibrary.DataGridViewEx.NumTextBox numTextBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private UILibrary.WinControls.VistaButton vistaButton3;
        private UILibrary.WinControls.TextBoxEx textBoxEx5;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}
