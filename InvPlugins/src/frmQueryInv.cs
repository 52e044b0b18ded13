/*
 * Lets the user build a filtered item query as SQL text, which is left in the public SQL field
 * when the dialog closes with OK. The basic tab builds one condition from a field, a value and a
 * fuzzy-match box. The advanced tab collects conditions in an editable text box, joined with AND
 * or OR. Both tabs name fields as "$" plus the combo item text, and TransparentSQLText turns those
 * placeholders into column names. The field combo-box handlers decide which value editor is shown,
 * and the OK handler reads the values from those same editors, grouped by the same indices.
 */
namespace InvPlugins
{
    using ERP;
    using ERP.Plugins;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using UILibrary.SkinForm;
    using UILibrary.WinControls;

    public class frmQueryInv : VistaSkinForm
    {
        /// <summary>
        /// Row-limit box; its text becomes the TOP count, with 500 used when it cannot be parsed.
        /// </summary>
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private ComboBox comboBox3;
        private ComboBox comboBox4;
        private ComboBox comboBox5;
        private ComboBox comboBox6;
        private IContainer components = null;
        private DateTimePickerEx dateTimePicker1;
        private DateTimePickerEx dateTimePicker2;
        private DateTimePickerEx dateTimePicker4;
        private CheckBox checkBox1;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label6;
        private Label label7;
        private Label label8;
        /// <summary>
        /// Host context, used here only to show validation messages.
        /// </summary>
        private IPluginContext m_context = null;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private UILibrary.DataGridViewEx.NumTextBox numTextBox1;
        private UILibrary.DataGridViewEx.NumTextBox numTextBox2;
        /// <summary>
        /// Filled by the OK handler; stays as it was if the dialog is cancelled.
        /// </summary>
        public string SQL;
        private TabControlEx tabControlEx1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox textBox1;
        private TextBox textBox2;
        private TextBox textBox3;
        private VistaButton vistaButton1;
        private VistaButton vistaButton2;
        private VistaButton vistaButton3;
        private VistaButton vistaButton4;

        public frmQueryInv(IPluginContext context)
        {
            this.m_context = context;
            this.InitializeComponent();
        }

        /// <summary>
        /// All value editors share one spot on the basic tab, so everything is hidden first and
        /// exactly one editor set is shown for the chosen field. For example, index 20 shows both
        /// date pickers and the label between them, and an unlisted index such as 1 falls through
        /// to the plain text box.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.comboBox3.Visible = false;
            this.numTextBox1.Visible = false;
            this.textBox1.Visible = false;
            this.label4.Visible = false;
            this.dateTimePicker1.Visible = false;
            this.dateTimePicker2.Visible = false;
            switch (this.comboBox2.SelectedIndex)
            {
                case 5:
                case 7:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 18:
                    this.numTextBox1.Visible = true;
                    return;

                case 19:
                case 20:
                case 21:
                    this.label4.Visible = true;
                    this.dateTimePicker1.Visible = true;
                    this.dateTimePicker2.Visible = true;
                    return;

                case 22:
                    this.comboBox3.Visible = true;
                    // Clearing first keeps the two items from piling up when the same field is
                    // chosen again.
                    this.comboBox3.Items.Clear();
                    this.comboBox3.Items.Add("使用 ");
                    this.comboBox3.Items.Add("停止");
                    return;
            }
            this.textBox1.Visible = true;
        }

        /// <summary>
        /// Same index groups as the basic-tab handler, but date fields get a single picker because
        /// an advanced condition compares against one date.
        /// </summary>
        private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.comboBox4.Visible = false;
            this.numTextBox2.Visible = false;
            this.textBox2.Visible = false;
            this.dateTimePicker4.Visible = false;
            switch (this.comboBox5.SelectedIndex)
            {
                case 5:
                case 7:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 18:
                    this.numTextBox2.Visible = true;
                    return;

                case 19:
                case 20:
                case 21:
                    this.dateTimePicker4.Visible = true;
                    return;

                case 22:
                    this.comboBox4.Visible = true;
                    this.comboBox4.Items.Clear();
                    this.comboBox4.Items.Add("使用 ");
                    this.comboBox4.Items.Add("停止");
                    return;
            }
            this.textBox2.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmQueryInv_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Designer layout: it creates the controls, places them, fills both field lists with the
        /// same 23 items in the same order, and wires the handlers. The handlers and
        /// TransparentSQLText depend on that item order.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmQueryInv));
            this.label1 = new Label();
            this.groupBox1 = new GroupBox();
            this.comboBox1 = new ComboBox();
            this.tabControlEx1 = new TabControlEx();
            this.tabPage1 = new TabPage();
            this.label4 = new Label();
            this.dateTimePicker2 = new DateTimePickerEx();
            this.dateTimePicker1 = new DateTimePickerEx();
            this.checkBox1 = new CheckBox();
            this.textBox1 = new TextBox();
            this.numTextBox1 = new UILibrary.DataGridViewEx.NumTextBox();
            this.comboBox3 = new ComboBox();
            this.comboBox2 = new ComboBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.tabPage2 = new TabPage();
            this.textBox3 = new TextBox();
            this.radioButton2 = new RadioButton();
            this.radioButton1 = new RadioButton();
            this.vistaButton4 = new VistaButton();
            this.vistaButton3 = new VistaButton();
            this.comboBox6 = new ComboBox();
            this.dateTimePicker4 = new DateTimePickerEx();
            this.textBox2 = new TextBox();
            this.numTextBox2 = new UILibrary.DataGridViewEx.NumTextBox();
            this.comboBox4 = new ComboBox();
            this.comboBox5 = new ComboBox();
            this.label6 = new Label();
            this.label8 = new Label();
            this.label7 = new Label();
            this.vistaButton1 = new VistaButton();
            this.vistaButton2 = new VistaButton();
            ((ISupportInitialize) this.pictureBoxMax).BeginInit();
            ((ISupportInitialize) this.pictureBoxMin).BeginInit();
            ((ISupportInitialize) this.pictureBoxClose).BeginInit();
            this.tabControlEx1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            base.SuspendLayout();
            this.pictureBoxMax.Location = new Point(0x12a, 0);
            this.pictureBoxMin.Location = new Point(0x10f, 0);
            this.pictureBoxClose.Location = new Point(0x144, 0);
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(0x17, 0x1f);
            this.label1.Name = "label1";
            this.label1.Size = new Size(90, 0x10);
            this.label1.TabIndex = 5;
            this.label1.Text = "检索信息笔数";
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.Location = new Point(15, 0x33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x157, 3);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.comboBox1.FormatString = "N0";
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] { "500", "1000", "1500", "5000", "10000", "100000" });
            this.comboBox1.Location = new Point(0x77, 0x1d);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(0x79, 20);
            this.comboBox1.TabIndex = 7;
            this.comboBox1.Text = "1000";
            this.tabControlEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControlEx1.Controls.Add(this.tabPage1);
            this.tabControlEx1.Controls.Add(this.tabPage2);
            this.tabControlEx1.DisplayStyle = TabStyle.VS2005;
            this.tabControlEx1.DisplayStyleProvider.BorderColor = SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.BorderColorHot = SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.BorderColorSelected = Color.FromArgb(0x7f, 0x9d, 0xb9);
            this.tabControlEx1.DisplayStyleProvider.CloserColor = Color.DarkGray;
            this.tabControlEx1.DisplayStyleProvider.FocusTrack = false;
            this.tabControlEx1.DisplayStyleProvider.HotTrack = true;
            this.tabControlEx1.DisplayStyleProvider.ImageAlign = ContentAlignment.MiddleRight;
            this.tabControlEx1.DisplayStyleProvider.Opacity = 1f;
            this.tabControlEx1.DisplayStyleProvider.Overlap = 7;
            this.tabControlEx1.DisplayStyleProvider.Padding = new Point(10, 3);
            this.tabControlEx1.DisplayStyleProvider.Radius = 10;
            this.tabControlEx1.DisplayStyleProvider.ShowTabCloser = false;
            this.tabControlEx1.DisplayStyleProvider.TextColor = SystemColors.ControlText;
            this.tabControlEx1.DisplayStyleProvider.TextColorDisabled = SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.TextColorSelected = SystemColors.ControlText;
            this.tabControlEx1.HotTrack = true;
            this.tabControlEx1.Location = new Point(15, 60);
            this.tabControlEx1.Name = "tabControlEx1";
            this.tabControlEx1.SelectedIndex = 0;
            this.tabControlEx1.Size = new Size(0x14d, 0x11d);
            this.tabControlEx1.TabIndex = 8;
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.dateTimePicker2);
            this.tabPage1.Controls.Add(this.dateTimePicker1);
            this.tabPage1.Controls.Add(this.checkBox1);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Controls.Add(this.numTextBox1);
            this.tabPage1.Controls.Add(this.comboBox3);
            this.tabPage1.Controls.Add(this.comboBox2);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new Point(4, 0x16);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(0x145, 0x103);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "一般";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0xb9, 0x3b);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x11, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "到";
            this.label4.Visible = false;
            this.dateTimePicker2.Format = DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new Point(0xce, 0x36);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new Size(0x63, 0x15);
            this.dateTimePicker2.TabIndex = 5;
            this.dateTimePicker2.Visible = false;
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new Point(0x4f, 0x36);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(0x63, 0x15);
            this.dateTimePicker1.TabIndex = 5;
            this.dateTimePicker1.Visible = false;
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = CheckState.Checked;
            this.checkBox1.Location = new Point(0x4f, 0x67);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(0x48, 0x10);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "模糊查找";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.textBox1.Location = new Point(0x4f, 0x36);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0xbc, 0x15);
            this.textBox1.TabIndex = 3;
            this.numTextBox1.Location = new Point(0x4f, 0x36);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.Size = new Size(0x9c, 0x15);
            this.numTextBox1.TabIndex = 2;
            this.numTextBox1.TextAlign = HorizontalAlignment.Left;
            this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new Point(0x4f, 0x37);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new Size(0x9c, 20);
            this.comboBox3.TabIndex = 1;
            this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
                "商品编号", "商品名称", "商品规格", "快捷码", "单位", "存在小单位", "小单位", "换算单位", "条形码", "品号分类一",
                "品号分类二", "备注", "零售价", "批发价", "最低售价(管制)", "默认采购价", "最近进价", "默认仓库", "库存预警", "上次盘点日",
                "最近入库日", "最近出库日", "已停用"
             });
            this.comboBox2.Location = new Point(0x4f, 0x15);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(0x79, 20);
            this.comboBox2.TabIndex = 1;
            this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox2_SelectedIndexChanged);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0x20, 0x39);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x1d, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "内容";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x20, 0x1b);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1d, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "字段";
            this.tabPage2.Controls.Add(this.textBox3);
            this.tabPage2.Controls.Add(this.radioButton2);
            this.tabPage2.Controls.Add(this.radioButton1);
            this.tabPage2.Controls.Add(this.vistaButton4);
            this.tabPage2.Controls.Add(this.vistaButton3);
            this.tabPage2.Controls.Add(this.comboBox6);
            this.tabPage2.Controls.Add(this.dateTimePicker4);
            this.tabPage2.Controls.Add(this.textBox2);
            this.tabPage2.Controls.Add(this.numTextBox2);
            this.tabPage2.Controls.Add(this.comboBox4);
            this.tabPage2.Controls.Add(this.comboBox5);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Location = new Point(4, 0x16);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(0x145, 0x103);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "高级";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.textBox3.AcceptsReturn = true;
            this.textBox3.Location = new Point(13, 0x71);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ScrollBars = ScrollBars.Vertical;
            this.textBox3.Size = new Size(0x12b, 0x85);
            this.textBox3.TabIndex = 0x13;
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new Point(0x83, 0x5b);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(0x3b, 0x10);
            this.radioButton2.TabIndex = 0x12;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "或运算";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new Point(0x45, 0x5b);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(0x3b, 0x10);
            this.radioButton1.TabIndex = 0x12;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "与运算";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.vistaButton4.BackColor = Color.Transparent;
            this.vistaButton4.BaseColor = Color.Transparent;
            this.vistaButton4.ButtonChecked = false;
            this.vistaButton4.ButtonCheckedBackColor = Color.FromArgb(0x9c, 0xbc, 220);
            this.vistaButton4.ButtonText = "清除";
            this.vistaButton4.ForeColor = Color.FromArgb(0x40, 0, 0);
            this.vistaButton4.GlowColor = Color.MintCream;
            this.vistaButton4.Location = new Point(0x103, 0x51);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new Size(0x34, 0x17);
            this.vistaButton4.TabIndex = 0x11;
            this.vistaButton4.Click += new EventHandler(this.vistaButton4_Click);
            this.vistaButton3.BackColor = Color.Transparent;
            this.vistaButton3.BaseColor = Color.Transparent;
            this.vistaButton3.ButtonChecked = false;
            this.vistaButton3.ButtonCheckedBackColor = Color.FromArgb(0x9c, 0xbc, 220);
            this.vistaButton3.ButtonText = "添加";
            this.vistaButton3.ForeColor = Color.FromArgb(0x40, 0, 0);
            this.vistaButton3.GlowColor = Color.MintCream;
            this.vistaButton3.Location = new Point(196, 0x51);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new Size(0x39, 0x17);
            this.vistaButton3.TabIndex = 0x11;
            this.vistaButton3.Click += new EventHandler(this.vistaButton3_Click);
            this.comboBox6.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.Items.AddRange(new object[] { "=", "<>", ">", ">=", "<", "<=", "包含" });
            this.comboBox6.Location = new Point(0x45, 0x25);
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new Size(0x79, 20);
            this.comboBox6.TabIndex = 0x10;
            this.dateTimePicker4.Format = DateTimePickerFormat.Short;
            this.dateTimePicker4.Location = new Point(0x45, 0x3e);
            this.dateTimePicker4.Name = "dateTimePicker4";
            this.dateTimePicker4.Size = new Size(0x79, 0x15);
            this.dateTimePicker4.TabIndex = 14;
            this.dateTimePicker4.Visible = false;
            this.textBox2.Location = new Point(0x45, 0x3e);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(0x79, 0x15);
            this.textBox2.TabIndex = 12;
            this.numTextBox2.Location = new Point(0x45, 0x3e);
            this.numTextBox2.Name = "numTextBox2";
            this.numTextBox2.Size = new Size(0x79, 0x15);
            this.numTextBox2.TabIndex = 11;
            this.numTextBox2.TextAlign = HorizontalAlignment.Left;
            this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Location = new Point(0x45, 0x3f);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new Size(0x79, 20);
            this.comboBox4.TabIndex = 9;
            this.comboBox5.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox5.FormattingEnabled = true;
            this.comboBox5.Items.AddRange(new object[] {
                "商品编号", "商品名称", "商品规格", "快捷码", "单位", "存在小单位", "小单位", "换算单位", "条形码", "品号分类一",
                "品号分类二", "备注", "零售价", "批发价", "最低售价(管制)", "默认采购价", "最近进价", "默认仓库", "库存预警", "上次盘点日",
                "最近入库日", "最近出库日", "已停用"
             });
            this.comboBox5.Location = new Point(0x45, 13);
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new Size(0x79, 20);
            this.comboBox5.TabIndex = 10;
            this.comboBox5.SelectedIndexChanged += new EventHandler(this.comboBox5_SelectedIndexChanged);
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0x16, 0x41);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x1d, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "内容";
            this.label8.AutoSize = true;
            this.label8.Location = new Point(0x16, 0x10);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x1d, 12);
            this.label8.TabIndex = 8;
            this.label8.Text = "字段";
            this.label7.AutoSize = true;
            this.label7.Location = new Point(0x16, 40);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x1d, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "条件";
            this.vistaButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonChecked = false;
            this.vistaButton1.ButtonCheckedBackColor = Color.FromArgb(0x9c, 0xbc, 220);
            this.vistaButton1.ButtonText = "确定";
            this.vistaButton1.ForeColor = Color.FromArgb(0x40, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Location = new Point(0x19, 0x15f);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(0x55, 0x1f);
            this.vistaButton1.TabIndex = 9;
            this.vistaButton1.Click += new EventHandler(this.vistaButton1_Click);
            this.vistaButton2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonChecked = false;
            this.vistaButton2.ButtonCheckedBackColor = Color.FromArgb(0x9c, 0xbc, 220);
            this.vistaButton2.ButtonText = "取消";
            this.vistaButton2.ForeColor = Color.FromArgb(0x40, 0, 0);
            this.vistaButton2.GlowColor = Color.FromArgb(0xff, 0xbd, 0x8d);
            this.vistaButton2.Location = new Point(0x86, 0x15f);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(0x55, 0x1f);
            this.vistaButton2.TabIndex = 9;
            this.vistaButton2.Click += new EventHandler(this.vistaButton2_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(370, 399);
            base.Controls.Add(this.vistaButton2);
            base.Controls.Add(this.vistaButton1);
            base.Controls.Add(this.tabControlEx1);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.comboBox1);
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "frmQueryInv";
            this.Text = "查询商品";
            this.Load += new EventHandler(this.frmQueryInv_Load);
            base.Controls.SetChildIndex(this.pictureBoxClose, 0);
            base.Controls.SetChildIndex(this.pictureBoxMin, 0);
            base.Controls.SetChildIndex(this.pictureBoxMax, 0);
            base.Controls.SetChildIndex(this.comboBox1, 0);
            base.Controls.SetChildIndex(this.groupBox1, 0);
            base.Controls.SetChildIndex(this.label1, 0);
            base.Controls.SetChildIndex(this.tabControlEx1, 0);
            base.Controls.SetChildIndex(this.vistaButton1, 0);
            base.Controls.SetChildIndex(this.vistaButton2, 0);
            ((ISupportInitialize) this.pictureBoxMax).EndInit();
            ((ISupportInitialize) this.pictureBoxMin).EndInit();
            ((ISupportInitialize) this.pictureBoxClose).EndInit();
            this.tabControlEx1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Builds the final query and closes with OK; a validation failure returns early and leaves
        /// the dialog open.
        /// </summary>
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            int result = 0;
            try
            {
                // NumberStyles.Number allows thousands separators, so "10,000" parses to 10000,
                // while "abc" throws and falls back to 500.
                result = int.Parse(this.comboBox1.Text, NumberStyles.Number);
            }
            catch
            {
                result = 500;
            }
            // The select list is fixed. The WHERE part is added only when a filter was built.
            this.SQL = string.Format("select top {0} MB001,MB002,MB003,MB004,MB005,MB006,MB007,MB008,MB009,MB010,MB011,MB012,MB013,MB014,MB015,MB016,MB017,MB018,MB019,MB020,MB021,MB022,MB023,MB027,MB028 from INVI15 ", result);
            string tempSQL = "";
            if (this.tabControlEx1.SelectedIndex == 0)
            {
                // Without a field there is nothing to filter on, so focus goes back to the field
                // list.
                if (this.comboBox2.SelectedIndex == -1)
                {
                    this.m_context.MessageBoxEx("请选择要查询的字段", "", "0");
                    this.comboBox2.Focus();
                    return;
                }
                string columnName = this.comboBox2.Text;
                string condition = this.checkBox1.Checked ? "LIKE" : "=";
                string value = "";
                string value2 = "";
                switch (this.comboBox2.SelectedIndex)
                {
                    case 5:
                    case 7:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 18:
                        value = this.numTextBox1.Text;
                        // Numeric fields are compared with "=" and no quotes, whatever the fuzzy
                        // box says.
                        tempSQL = string.Format("${0} = {1}", columnName, value);
                        break;

                    case 19:
                    case 20:
                    case 21:
                        value = this.dateTimePicker1.GetShortDateString();
                        value2 = this.dateTimePicker2.GetShortDateString();
                        // Inclusive range with the placeholder written twice. For example, field
                        // 20 with 2020-01-01 and 2020-02-01 gives "$最近入库日 >='2020-01-01 ' and
                        // $最近入库日 <='2020-02-01'".
                        tempSQL = string.Format("${0} >='{1} ' and  ${2} <='{3}'", new object[] { this.comboBox2.Text, value, this.comboBox2.Text, value2 });
                        break;

                    case 22:
                        if (this.comboBox3.SelectedIndex != -1)
                        {
                            // The flag is stored as the picked item's position, 0 or 1. With no
                            // pick, tempSQL stays empty and no filter is applied.
                            value = this.comboBox3.SelectedIndex.ToString();
                            tempSQL = string.Format("${0} = {1}", columnName, value);
                        }
                        break;

                    default:
                        // Single quotes are doubled so the value stays inside its literal; O'Neil
                        // becomes O''Neil.
                        value = this.textBox1.Text.Replace("'", "''");
                        if (condition == "LIKE")
                        {
                            tempSQL = string.Format("${0} LIKE '%{1}%'", columnName, value);
                        }
                        else
                        {
                            tempSQL = string.Format("${0} = '{1}'", columnName, value);
                        }
                        break;
                }
            }
            else
            {
                // The advanced tab passes the hand-editable text through as is, apart from
                // trimming.
                tempSQL = this.textBox3.Text.Trim();
            }
            // An empty filter yields an unfiltered TOP N query.
            if (tempSQL != "")
            {
                this.SQL = this.SQL + " where " + this.TransparentSQLText(tempSQL);
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void vistaButton2_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// Builds one condition from the advanced-tab inputs and appends it to the condition text
        /// box, using the same editor groups as the field handler.
        /// </summary>
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            if (this.comboBox5.SelectedIndex == -1)
            {
                this.m_context.MessageBoxEx("请选择字段", "", "0");
                this.comboBox5.Focus();
            }
            else if (this.comboBox6.SelectedIndex == -1)
            {
                this.m_context.MessageBoxEx("请选择条件", "", "0");
                this.comboBox6.Focus();
            }
            else
            {
                // Maps the displayed operator to SQL; "包含" becomes LIKE and the comparison symbols
                // pass through unchanged.
                string condition = this.comboBox6.Text;
                if (condition == "")
                {
                    condition = "=";
                }
                else if (condition == "包含")
                {
                    condition = "LIKE";
                }
                else if (condition == "不等于")
                {
                    condition = "<>";
                }
                string tempSQL = "";
                tempSQL = string.Format("${0} {1} {2}", this.comboBox5.Text, condition, this.textBox2.Text);
                switch (this.comboBox5.SelectedIndex)
                {
                    case 5:
                    case 7:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 18:
                        // Numeric and date fields reject LIKE, and the method returns before
                        // anything is appended.
                        if (condition == "LIKE")
                        {
                            this.m_context.MessageBoxEx("该属性不支持 '包含条件'", "", "0");
                            this.comboBox4.Focus();
                            return;
                        }
                        tempSQL = string.Format("${0} {1} {2}", this.comboBox5.Text, condition, this.numTextBox2.Text);
                        break;

                    case 19:
                    case 20:
                    case 21:
                        if (condition == "LIKE")
                        {
                            this.m_context.MessageBoxEx("该属性不支持 '包含条件'", "", "0");
                            this.comboBox4.Focus();
                            return;
                        }
                        tempSQL = string.Format("${0} {1} '{2}'", this.comboBox5.Text, condition, this.dateTimePicker4.GetShortDateString());
                        break;

                    case 22:
                        // The flag field always uses "=", whichever operator was picked, and takes
                        // the picked item's position as its value.
                        tempSQL = string.Format("${0} = {1}", this.comboBox5.Text, this.comboBox4.SelectedIndex);
                        break;

                    default:
                        if (condition == "LIKE")
                        {
                            // LIKE wraps the value in % on both sides, so "ab" matches any text
                            // containing it.
                            tempSQL = string.Format("${0} {1} '%{2}%'", this.comboBox5.Text, condition, this.textBox2.Text.Replace("'", "''"));
                        }
                        else
                        {
                            tempSQL = string.Format("${0} {1} '{2}'", this.comboBox5.Text, condition, this.textBox2.Text.Replace("'", "''"));
                        }
                        break;
                }
                string oldText = this.textBox3.Text;
                string NewText = "";
                // A joiner is needed only when conditions already exist. For example, "$单位 = 'A'"
                // with AND chosen and the new "$零售价 > 10" becomes "$单位 = 'A' AND", a line break,
                // then "$零售价 > 10".
                if (oldText != "")
                {
                    if (!this.radioButton1.Checked && !this.radioButton2.Checked)
                    {
                        this.m_context.MessageBoxEx("请选择组合允许方式: \r\n <与运算> 或者 <或运算>", "", "0");
                        return;
                    }
                    if (this.radioButton1.Checked)
                    {
                        NewText = oldText + " AND \r\n" + tempSQL;
                    }
                    else if (this.radioButton2.Checked)
                    {
                        NewText = oldText + " OR \r\n" + tempSQL;
                    }
                }
                else
                {
                    NewText = tempSQL;
                }
                this.textBox3.Text = NewText;
            }
        }

        /// <summary>
        /// Clears the collected conditions so the next added condition starts a new list.
        /// </summary>
        private void vistaButton4_Click(object sender, EventArgs e)
        {
            this.textBox3.Text = "";
        }

        /// <summary>
        /// Removes the words "delete" and "DELETE", then replaces each "$"+field-name placeholder
        /// with its MB column. For example, "$商品名称 LIKE '%x%'" becomes "MB002 LIKE '%x%'". Text
        /// without a known placeholder is returned unchanged apart from those removals.
        /// </summary>
        private string TransparentSQLText(string strInText)
        {
            string str = strInText;
            str = str.Replace("delete", "");
            str = str.Replace("DELETE", "");
            str = str.Replace("$商品编号", "MB001");
            str = str.Replace("$商品名称", "MB002");
            str = str.Replace("$商品规格", "MB003");
            str = str.Replace("$快捷码", "MB004");
            str = str.Replace("$单位", "MB005");
            str = str.Replace("$存在小单位", "MB006");
            str = str.Replace("$小单位", "MB007");
            str = str.Replace("$换算单位", "MB008");
            str = str.Replace("$条形码", "MB009");
            str = str.Replace("$品号分类一", "MB010");
            str = str.Replace("$品号分类二", "MB011");
            str = str.Replace("$备注", "MB012");
            str = str.Replace("$零售价", "MB013");
            str = str.Replace("$批发价", "MB014");
            str = str.Replace("$最低售价(管制)", "MB015");
            str = str.Replace("$默认采购价", "MB016");
            str = str.Replace("$最近进价", "MB017");
            str = str.Replace("$默认仓库", "MB018");
            str = str.Replace("$库存预警", "MB019");
            str = str.Replace("$上次盘点日", "MB020");
            str = str.Replace("$最近入库日", "MB021");
            str = str.Replace("$最近出库日", "MB022");
            return str.Replace("$已停用", "MB023");
        }
    }
}
