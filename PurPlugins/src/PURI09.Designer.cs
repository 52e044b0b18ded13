using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PurPlugins
{
    /// <summary>
    /// 采购进货单录入以及查询
    /// </summary>
    public partial class PURI09 : UILibrary.SkinForm.VistaSkinForm
    {
        /// <summary>
        /// Builds the form's layout; grid column order is fixed by the AddRange calls here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PURI09));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.mbtnAddMenu = new ToolStripMenuItem();
            this.mbtnAdd = new ToolStripMenuItem();
            this.mbtnAddFromPur = new ToolStripMenuItem();
            this.mbtnQuery = new ToolStripMenuItem();
            this.mbtnModify = new ToolStripMenuItem();
            this.mbtnDelete = new ToolStripMenuItem();
            this.toolStripSeparator = new ToolStripSeparator();
            this.mbtnPrint = new ToolStripMenuItem();
            this.mbtnPreview = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.mbtnFirest = new ToolStripMenuItem();
            this.mbtnPre = new ToolStripMenuItem();
            this.mbtnNext = new ToolStripMenuItem();
            this.mbtnLast = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.mbtnRefresh = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripSeparator();
            this.btnViewPayInfo = new ToolStripMenuItem();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.mbtnPayWhenVerify = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.mbtnShowToolbar = new ToolStripMenuItem();
            this.mbtnShowStatus = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.mbtnOK = new ToolStripMenuItem();
            this.mbtnCancel = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.mbtnVerify = new ToolStripMenuItem();
            this.mbtnVerifyCancel = new ToolStripMenuItem();
            this.mbtnFreeze = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.mbtnToExcel2003 = new ToolStripMenuItem();
            this.mbtnToExcel2007 = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.mbtnExit = new ToolStripMenuItem();
            this.toolStrip1 = new ToolStrip();
            this.btnAddMenu = new ToolStripDropDownButton();
            this.btnAdd = new ToolStripMenuItem();
            this.btnAddFromPur = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.btnAddFromTempl = new ToolStripMenuItem();
            this.btnQuery = new ToolStripButton();
            this.btnModify = new ToolStripButton();
            this.btnDelete = new ToolStripButton();
            this.btnPrint = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.btnFirest = new ToolStripButton();
            this.btnPre = new ToolStripButton();
            this.btnNext = new ToolStripButton();
            this.btnLast = new ToolStripButton();
            this.btnRefresh = new ToolStripButton();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.btnOK = new ToolStripButton();
            this.btnCancel = new ToolStripButton();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.btnVerify = new ToolStripButton();
            this.btnVerifyCancel = new ToolStripButton();
            this.btnFreeze = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.btnPayment = new ToolStripButton();
            this.tabControlEx1 = new UILibrary.WinControls.TabControlEx();
            this.tabPage1 = new TabPage();
            this.label8 = new Label();
            this.label11 = new Label();
            this.label7 = new Label();
            this.picPayOK = new PictureBox();
            this.picVerify = new PictureBox();
            this.button1 = new Button();
            this.label2 = new Label();
            this.label1 = new Label();
            this.label9 = new Label();
            this.label3 = new Label();
            this.dateTimePicker1 = new UILibrary.WinControls.DateTimePickerEx();
            this.textBox0 = new UILibrary.WinControls.TextBoxEx();
            this.textBox2 = new UILibrary.WinControls.TextBoxEx();
            this.textBox1 = new UILibrary.WinControls.TextBoxEx();
            this.label26 = new Label();
            this.comboBoxEx1 = new UILibrary.WinControls.ComboBoxEx();
            this.comboBoxEx2 = new UILibrary.WinControls.ComboBoxEx();
            this.dataGridViewEx2 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column5 = new UILibrary.DataGridViewEx.DataGridViewEditButtonColumn();
            this.Column25 = new DataGridViewTextBoxColumn();
            this.Column16 = new DataGridViewTextBoxColumn();
            this.Column19 = new DataGridViewComboBoxColumn();
            this.Column12 = new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn();
            this.Column13 = new DataGridViewTextBoxColumn();
            this.Column17 = new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn();
            this.Column14 = new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn();
            this.Column11 = new DataGridViewComboBoxColumn();
            this.Column18 = new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn();
            this.Column20 = new DataGridViewTextBoxColumn();
            this.Column26 = new DataGridViewTextBoxColumn();
            this.Column27 = new UILibrary.DataGridViewEx.DataGridViewNumTextBoxColumn();
            this.Column15 = new DataGridViewButtonColumn();
            this.label6 = new Label();
            this.label10 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.textBox7 = new UILibrary.WinControls.TextBoxEx();
            this.textBox6 = new UILibrary.WinControls.TextBoxEx();
            this.textBox5 = new UILibrary.WinControls.TextBoxEx();
            this.textBox9 = new UILibrary.WinControls.TextBoxEx();
            this.textBox8 = new UILibrary.WinControls.TextBoxEx();
            this.textBox4 = new UILibrary.WinControls.TextBoxEx();
            this.textBox3 = new UILibrary.WinControls.TextBoxEx();
            this.tabPage2 = new TabPage();
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column22 = new DataGridViewTextBoxColumn();
            this.Column21 = new DataGridViewTextBoxColumn();
            this.Column9 = new DataGridViewTextBoxColumn();
            this.Column10 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.Column23 = new DataGridViewTextBoxColumn();
            this.Column24 = new DataGridViewTextBoxColumn();
            this.Column28 = new DataGridViewTextBoxColumn();
            this.Column29 = new DataGridViewTextBoxColumn();
            this.Column30 = new DataGridViewTextBoxColumn();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new ToolStripStatusLabel();
            this.toolTip1 = new ToolTip(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.btnIsGiftGoods = new ToolStripMenuItem();
            this.btnIsNotGiftGoods = new ToolStripMenuItem();
            this.toolStripMenuItem7 = new ToolStripSeparator();
            this.btnDeleteRow = new ToolStripMenuItem();
            this.mbtnVerifyWhenSave = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripSeparator();
            ((ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControlEx1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize)(this.picPayOK)).BeginInit();
            ((ISupportInitialize)(this.picVerify)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx2)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Location = new Point(788, 0);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Location = new Point(761, 0);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Location = new Point(814, 0);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.menuStrip1.AutoSize = false;
            this.menuStrip1.BackColor = Color.FromArgb(214, 231, 247);
            this.menuStrip1.Dock = DockStyle.None;
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.editToolStripMenuItem,
                this.toolsToolStripMenuItem,
                this.helpToolStripMenuItem});
            this.menuStrip1.Location = new Point(7, 27);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(846, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mbtnAddMenu,
                this.mbtnQuery,
                this.mbtnModify,
                this.mbtnDelete,
                this.toolStripSeparator,
                this.mbtnPrint,
                this.mbtnPreview,
                this.toolStripMenuItem1,
                this.mbtnFirest,
                this.mbtnPre,
                this.mbtnNext,
                this.mbtnLast,
                this.toolStripSeparator2,
                this.mbtnRefresh,
                this.toolStripMenuItem4,
                this.btnViewPayInfo});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(59, 20);
            this.fileToolStripMenuItem.Text = "文件(&F)";
            // 
            // mbtnAddMenu
            // 
            this.mbtnAddMenu.DropDownItems.AddRange(new ToolStripItem[] {
                this.mbtnAdd,
                this.mbtnAddFromPur});
            this.mbtnAddMenu.Image = ((Image)(resources.GetObject("mbtnAddMenu.Image")));
            this.mbtnAddMenu.ImageTransparentColor = Color.Magenta;
            this.mbtnAddMenu.Name = "mbtnAddMenu";
            this.mbtnAddMenu.Size = new Size(142, 22);
            this.mbtnAddMenu.Text = "新增(&A)";
            // 
            // mbtnAdd
            // 
            this.mbtnAdd.Name = "mbtnAdd";
            this.mbtnAdd.Size = new Size(154, 22);
            this.mbtnAdd.Text = "新增加";
            this.mbtnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // mbtnAddFromPur
            // 
            this.mbtnAddFromPur.Name = "mbtnAddFromPur";
            this.mbtnAddFromPur.Size = new Size(154, 22);
            this.mbtnAddFromPur.Text = "从采购订单生成";
            this.mbtnAddFromPur.Click += new EventHandler(this.btnAddFromPur_Click);
            // 
            // mbtnQuery
            // 
            this.mbtnQuery.Image = Resource1.icon10;
            this.mbtnQuery.ImageTransparentColor = Color.Magenta;
            this.mbtnQuery.Name = "mbtnQuery";
            this.mbtnQuery.Size = new Size(142, 22);
            this.mbtnQuery.Text = "查询(&Q)";
            this.mbtnQuery.Click += new EventHandler(this.btnQuery_Click);
            // 
            // mbtnModify
            // 
            this.mbtnModify.Image = Resource1.icon18;
            this.mbtnModify.Name = "mbtnModify";
            this.mbtnModify.Size = new Size(142, 22);
            this.mbtnModify.Text = "修改(E)";
            this.mbtnModify.Click += new EventHandler(this.btnModify_Click);
            // 
            // mbtnDelete
            // 
            this.mbtnDelete.Image = Resource1.icon25;
            this.mbtnDelete.Name = "mbtnDelete";
            this.mbtnDelete.Size = new Size(142, 22);
            this.mbtnDelete.Text = "删除";
            this.mbtnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new Size(139, 6);
            // 
            // mbtnPrint
            // 
            this.mbtnPrint.Image = ((Image)(resources.GetObject("mbtnPrint.Image")));
            this.mbtnPrint.ImageTransparentColor = Color.Magenta;
            this.mbtnPrint.Name = "mbtnPrint";
            this.mbtnPrint.ShortcutKeys = Keys.Control | Keys.P;
            this.mbtnPrint.Size = new Size(142, 22);
            this.mbtnPrint.Text = "打印";
            this.mbtnPrint.Click += new EventHandler(this.mbtnPrint_Click);
            // 
            // mbtnPreview
            // 
            this.mbtnPreview.Image = ((Image)(resources.GetObject("mbtnPreview.Image")));
            this.mbtnPreview.ImageTransparentColor = Color.Magenta;
            this.mbtnPreview.Name = "mbtnPreview";
            this.mbtnPreview.Size = new Size(142, 22);
            this.mbtnPreview.Text = "打印预览";
            this.mbtnPreview.Click += new EventHandler(this.mbtnPreview_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(139, 6);
            // 
            // mbtnFirest
            // 
            this.mbtnFirest.Image = Resource1.iconf;
            this.mbtnFirest.Name = "mbtnFirest";
            this.mbtnFirest.Size = new Size(142, 22);
            this.mbtnFirest.Text = "第一条(&F)";
            this.mbtnFirest.Click += new EventHandler(this.btnFirest_Click);
            // 
            // mbtnPre
            // 
            this.mbtnPre.Image = Resource1.icon17;
            this.mbtnPre.Name = "mbtnPre";
            this.mbtnPre.Size = new Size(142, 22);
            this.mbtnPre.Text = "上一条(&P)";
            this.mbtnPre.Click += new EventHandler(this.btnPre_Click);
            // 
            // mbtnNext
            // 
            this.mbtnNext.Image = Resource1.icon16;
            this.mbtnNext.Name = "mbtnNext";
            this.mbtnNext.Size = new Size(142, 22);
            this.mbtnNext.Text = "下一条(&N)";
            this.mbtnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // mbtnLast
            // 
            this.mbtnLast.Image = Resource1.icon4;
            this.mbtnLast.Name = "mbtnLast";
            this.mbtnLast.Size = new Size(142, 22);
            this.mbtnLast.Text = "最后一条(&L)";
            this.mbtnLast.Click += new EventHandler(this.btnLast_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(139, 6);
            // 
            // mbtnRefresh
            // 
            this.mbtnRefresh.Image = Resource1.rf;
            this.mbtnRefresh.Name = "mbtnRefresh";
            this.mbtnRefresh.Size = new Size(142, 22);
            this.mbtnRefresh.Text = "刷新";
            this.mbtnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(139, 6);
            // 
            // btnViewPayInfo
            // 
            this.btnViewPayInfo.Name = "btnViewPayInfo";
            this.btnViewPayInfo.Size = new Size(142, 22);
            this.btnViewPayInfo.Text = "查看付款记录";
            this.btnViewPayInfo.Click += new EventHandler(this.btnViewPayInfo_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mbtnVerifyWhenSave,
                this.toolStripMenuItem5,
                this.mbtnPayWhenVerify,
                this.toolStripMenuItem3,
                this.mbtnShowToolbar,
                this.mbtnShowStatus,
                this.toolStripSeparator4,
                this.mbtnOK,
                this.mbtnCancel,
                this.toolStripSeparator5,
                this.mbtnVerify,
                this.mbtnVerifyCancel,
                this.mbtnFreeze});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new Size(59, 20);
            this.editToolStripMenuItem.Text = "功能(&S)";
            // 
            // mbtnPayWhenVerify
            // 
            this.mbtnPayWhenVerify.Checked = true;
            this.mbtnPayWhenVerify.CheckState = CheckState.Checked;
            this.mbtnPayWhenVerify.Name = "mbtnPayWhenVerify";
            this.mbtnPayWhenVerify.Size = new Size(202, 22);
            this.mbtnPayWhenVerify.Text = "单据审核后立刻进行付款";
            this.mbtnPayWhenVerify.Click += new EventHandler(this.mbtnPayWhenVerify_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(199, 6);
            // 
            // mbtnShowToolbar
            // 
            this.mbtnShowToolbar.Name = "mbtnShowToolbar";
            this.mbtnShowToolbar.Size = new Size(202, 22);
            this.mbtnShowToolbar.Text = "工具栏";
            // 
            // mbtnShowStatus
            // 
            this.mbtnShowStatus.Name = "mbtnShowStatus";
            this.mbtnShowStatus.Size = new Size(202, 22);
            this.mbtnShowStatus.Text = "状态栏";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(199, 6);
            // 
            // mbtnOK
            // 
            this.mbtnOK.Image = Resource1.icon33;
            this.mbtnOK.ImageTransparentColor = Color.Magenta;
            this.mbtnOK.Name = "mbtnOK";
            this.mbtnOK.ShortcutKeys = Keys.F12;
            this.mbtnOK.Size = new Size(202, 22);
            this.mbtnOK.Text = "确定";
            this.mbtnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // mbtnCancel
            // 
            this.mbtnCancel.Image = Resource1.icon37;
            this.mbtnCancel.ImageTransparentColor = Color.Magenta;
            this.mbtnCancel.Name = "mbtnCancel";
            this.mbtnCancel.Size = new Size(202, 22);
            this.mbtnCancel.Text = "取消";
            this.mbtnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(199, 6);
            this.toolStripSeparator5.Visible = false;
            // 
            // mbtnVerify
            // 
            this.mbtnVerify.Image = Resource1.VerifyIcon;
            this.mbtnVerify.ImageTransparentColor = Color.Magenta;
            this.mbtnVerify.Name = "mbtnVerify";
            this.mbtnVerify.Size = new Size(202, 22);
            this.mbtnVerify.Text = "单据审核";
            this.mbtnVerify.Visible = false;
            // 
            // mbtnVerifyCancel
            // 
            this.mbtnVerifyCancel.Image = Resource1.VerifyCancelIcon;
            this.mbtnVerifyCancel.Name = "mbtnVerifyCancel";
            this.mbtnVerifyCancel.Size = new Size(202, 22);
            this.mbtnVerifyCancel.Text = "撤销审核";
            this.mbtnVerifyCancel.Visible = false;
            // 
            // mbtnFreeze
            // 
            this.mbtnFreeze.Image = Resource1.icon27;
            this.mbtnFreeze.Name = "mbtnFreeze";
            this.mbtnFreeze.Size = new Size(202, 22);
            this.mbtnFreeze.Text = "单据作废";
            this.mbtnFreeze.Visible = false;
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mbtnToExcel2003,
                this.mbtnToExcel2007});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new Size(59, 20);
            this.toolsToolStripMenuItem.Text = "汇出(&E)";
            // 
            // mbtnToExcel2003
            // 
            this.mbtnToExcel2003.Name = "mbtnToExcel2003";
            this.mbtnToExcel2003.Size = new Size(160, 22);
            this.mbtnToExcel2003.Text = "汇出到Excel";
            this.mbtnToExcel2003.Click += new EventHandler(this.mbtnToExcel2003_Click);
            // 
            // mbtnToExcel2007
            // 
            this.mbtnToExcel2007.Name = "mbtnToExcel2007";
            this.mbtnToExcel2007.Size = new Size(160, 22);
            this.mbtnToExcel2007.Text = "汇出到Excel2007";
            this.mbtnToExcel2007.Visible = false;
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mbtnExit});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(59, 20);
            this.helpToolStripMenuItem.Text = "退出(&X)";
            // 
            // mbtnExit
            // 
            this.mbtnExit.Name = "mbtnExit";
            this.mbtnExit.Size = new Size(112, 22);
            this.mbtnExit.Text = "退出(&x)";
            this.mbtnExit.Click += new EventHandler(this.mbtnExit_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = Color.FromArgb(214, 231, 247);
            this.toolStrip1.BackgroundImageLayout = ImageLayout.None;
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.btnAddMenu,
                this.btnQuery,
                this.btnModify,
                this.btnDelete,
                this.btnPrint,
                this.toolStripSeparator1,
                this.btnFirest,
                this.btnPre,
                this.btnNext,
                this.btnLast,
                this.btnRefresh,
                this.toolStripSeparator7,
                this.btnOK,
                this.btnCancel,
                this.toolStripSeparator8,
                this.btnVerify,
                this.btnVerifyCancel,
                this.btnFreeze,
                this.toolStripSeparator3,
                this.btnPayment});
            this.toolStrip1.Location = new Point(8, 52);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new Size(846, 36);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddMenu
            // 
            this.btnAddMenu.AutoToolTip = false;
            this.btnAddMenu.DropDownItems.AddRange(new ToolStripItem[] {
                this.btnAdd,
                this.btnAddFromPur,
                this.toolStripMenuItem2,
                this.btnAddFromTempl});
            this.btnAddMenu.Image = Resource1.icon1;
            this.btnAddMenu.ImageTransparentColor = Color.Magenta;
            this.btnAddMenu.Name = "btnAddMenu";
            this.btnAddMenu.Size = new Size(42, 33);
            this.btnAddMenu.Text = "新增";
            this.btnAddMenu.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnAddMenu.Click += new EventHandler(this.btnAddMenu_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(166, 22);
            this.btnAdd.Text = "新增加";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnAddFromPur
            // 
            this.btnAddFromPur.Name = "btnAddFromPur";
            this.btnAddFromPur.Size = new Size(166, 22);
            this.btnAddFromPur.Text = "从采购订单生成";
            this.btnAddFromPur.Click += new EventHandler(this.btnAddFromPur_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(163, 6);
            // 
            // btnAddFromTempl
            // 
            this.btnAddFromTempl.Name = "btnAddFromTempl";
            this.btnAddFromTempl.Size = new Size(166, 22);
            this.btnAddFromTempl.Text = "从进货单模版生成";
            this.btnAddFromTempl.Click += new EventHandler(this.btnAddFromTempl_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.Image = Resource1.icon10;
            this.btnQuery.ImageTransparentColor = Color.Magenta;
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new Size(33, 33);
            this.btnQuery.Text = "查询";
            this.btnQuery.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
            // 
            // btnModify
            // 
            this.btnModify.Image = Resource1.icon18;
            this.btnModify.ImageTransparentColor = Color.Magenta;
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new Size(33, 33);
            this.btnModify.Text = "修改";
            this.btnModify.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnModify.Click += new EventHandler(this.btnModify_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = Resource1.icon25;
            this.btnDelete.ImageTransparentColor = Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(33, 33);
            this.btnDelete.Text = "删除";
            this.btnDelete.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = Resource1.icon11;
            this.btnPrint.ImageTransparentColor = Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(33, 33);
            this.btnPrint.Text = "打印";
            this.btnPrint.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 36);
            // 
            // btnFirest
            // 
            this.btnFirest.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnFirest.Image = Resource1.iconf;
            this.btnFirest.ImageTransparentColor = Color.Magenta;
            this.btnFirest.Name = "btnFirest";
            this.btnFirest.Size = new Size(23, 33);
            this.btnFirest.Text = "跳到第一条";
            this.btnFirest.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnFirest.Click += new EventHandler(this.btnFirest_Click);
            // 
            // btnPre
            // 
            this.btnPre.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnPre.Image = Resource1.icon17;
            this.btnPre.ImageTransparentColor = Color.Magenta;
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new Size(23, 33);
            this.btnPre.Text = "上一条";
            this.btnPre.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnPre.Click += new EventHandler(this.btnPre_Click);
            // 
            // btnNext
            // 
            this.btnNext.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnNext.Image = Resource1.icon16;
            this.btnNext.ImageTransparentColor = Color.Magenta;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(23, 33);
            this.btnNext.Text = "下一条";
            this.btnNext.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnLast.Image = Resource1.icon4;
            this.btnLast.ImageTransparentColor = Color.Magenta;
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new Size(23, 33);
            this.btnLast.Text = "跳到最后一个";
            this.btnLast.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnLast.Click += new EventHandler(this.btnLast_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRefresh.Image = Resource1.rf;
            this.btnRefresh.ImageTransparentColor = Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(23, 33);
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new Size(6, 36);
            // 
            // btnOK
            // 
            this.btnOK.Image = Resource1.icon33;
            this.btnOK.ImageTransparentColor = Color.Magenta;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(33, 33);
            this.btnOK.Text = "保存";
            this.btnOK.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = Resource1.icon37;
            this.btnCancel.ImageTransparentColor = Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(33, 33);
            this.btnCancel.Text = "取消";
            this.btnCancel.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new Size(6, 36);
            // 
            // btnVerify
            // 
            this.btnVerify.Image = Resource1.VerifyIcon;
            this.btnVerify.ImageTransparentColor = Color.Magenta;
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new Size(33, 33);
            this.btnVerify.Text = "审核";
            this.btnVerify.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnVerify.ToolTipText = "审核后商品库存才会增加.";
            this.btnVerify.Click += new EventHandler(this.btnVerify_Click);
            // 
            // btnVerifyCancel
            // 
            this.btnVerifyCancel.Image = Resource1.VerifyCancelIcon;
            this.btnVerifyCancel.ImageTransparentColor = Color.Magenta;
            this.btnVerifyCancel.Name = "btnVerifyCancel";
            this.btnVerifyCancel.Size = new Size(57, 33);
            this.btnVerifyCancel.Text = "撤销审核";
            this.btnVerifyCancel.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnVerifyCancel.ToolTipText = "撤销审核后商品库存会减少.";
            this.btnVerifyCancel.Click += new EventHandler(this.btnVerifyCancel_Click);
            // 
            // btnFreeze
            // 
            this.btnFreeze.Image = Resource1.icon27;
            this.btnFreeze.ImageTransparentColor = Color.Magenta;
            this.btnFreeze.Name = "btnFreeze";
            this.btnFreeze.Size = new Size(33, 33);
            this.btnFreeze.Text = "作废";
            this.btnFreeze.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnFreeze.ToolTipText = "作废(如果单据已经审核,库存会减少)";
            this.btnFreeze.Click += new EventHandler(this.btnFreeze_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 36);
            // 
            // btnPayment
            // 
            this.btnPayment.Image = ((Image)(resources.GetObject("btnPayment.Image")));
            this.btnPayment.ImageTransparentColor = Color.Magenta;
            this.btnPayment.Name = "btnPayment";
            this.btnPayment.Size = new Size(67, 33);
            this.btnPayment.Text = "付款...";
            this.btnPayment.Click += new EventHandler(this.btnPayment_Click);
            // 
            // tabControlEx1
            // 
            this.tabControlEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControlEx1.Controls.Add(this.tabPage1);
            this.tabControlEx1.Controls.Add(this.tabPage2);
            this.tabControlEx1.DisplayStyle = UILibrary.WinControls.TabStyle.Angled;
            this.tabControlEx1.DisplayStyleProvider.BorderColor = SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.BorderColorHot = SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.BorderColorSelected = Color.FromArgb(127, 157, 185);
            this.tabControlEx1.DisplayStyleProvider.CloserColor = Color.DarkGray;
            this.tabControlEx1.DisplayStyleProvider.FocusTrack = false;
            this.tabControlEx1.DisplayStyleProvider.HotTrack = true;
            this.tabControlEx1.DisplayStyleProvider.ImageAlign = ContentAlignment.MiddleRight;
            this.tabControlEx1.DisplayStyleProvider.Opacity = 1F;
            this.tabControlEx1.DisplayStyleProvider.Overlap = 7;
            this.tabControlEx1.DisplayStyleProvider.Padding = new Point(10, 3);
            this.tabControlEx1.DisplayStyleProvider.Radius = 10;
            this.tabControlEx1.DisplayStyleProvider.ShowTabCloser = false;
            this.tabControlEx1.DisplayStyleProvider.TextColor = SystemColors.ControlText;
            this.tabControlEx1.DisplayStyleProvider.TextColorDisabled = SystemColors.ControlDark;
            this.tabControlEx1.DisplayStyleProvider.TextColorSelected = SystemColors.ControlText;
            this.tabControlEx1.HotTrack = true;
            this.tabControlEx1.Location = new Point(7, 91);
            this.tabControlEx1.Name = "tabControlEx1";
            this.tabControlEx1.SelectedIndex = 0;
            this.tabControlEx1.Size = new Size(845, 419);
            this.tabControlEx1.TabIndex = 10;
            this.tabControlEx1.Selecting += new TabControlCancelEventHandler(this.tabControlEx1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.BackgroundImage = Resource1.Page;
            this.tabPage1.BackgroundImageLayout = ImageLayout.Stretch;
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.picPayOK);
            this.tabPage1.Controls.Add(this.picVerify);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.dateTimePicker1);
            this.tabPage1.Controls.Add(this.textBox0);
            this.tabPage1.Controls.Add(this.textBox2);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Controls.Add(this.label26);
            this.tabPage1.Controls.Add(this.comboBoxEx1);
            this.tabPage1.Controls.Add(this.comboBoxEx2);
            this.tabPage1.Controls.Add(this.dataGridViewEx2);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.textBox7);
            this.tabPage1.Controls.Add(this.textBox6);
            this.tabPage1.Controls.Add(this.textBox5);
            this.tabPage1.Controls.Add(this.textBox9);
            this.tabPage1.Controls.Add(this.textBox8);
            this.tabPage1.Controls.Add(this.textBox4);
            this.tabPage1.Controls.Add(this.textBox3);
            this.tabPage1.Font = new Font("宋体", 9F);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(837, 393);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "详细字段";
            this.tabPage1.ToolTipText = "订单的详细内容以及编写等.";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(704, 359);
            this.label8.Name = "label8";
            this.label8.Size = new Size(53, 12);
            this.label8.TabIndex = 56;
            this.label8.Text = "合计金额";
            // 
            // label11
            // 
            this.label11.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.label11.AutoSize = true;
            this.label11.Location = new Point(458, 359);
            this.label11.Name = "label11";
            this.label11.Size = new Size(53, 12);
            this.label11.TabIndex = 56;
            this.label11.Text = "合计品种";
            // 
            // label7
            // 
            this.label7.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(580, 359);
            this.label7.Name = "label7";
            this.label7.Size = new Size(53, 12);
            this.label7.TabIndex = 56;
            this.label7.Text = "合计数量";
            // 
            // picPayOK
            // 
            this.picPayOK.BackgroundImage = Resource1.PayIcon;
            this.picPayOK.BackgroundImageLayout = ImageLayout.Stretch;
            this.picPayOK.Location = new Point(497, 6);
            this.picPayOK.Name = "picPayOK";
            this.picPayOK.Size = new Size(66, 50);
            this.picPayOK.TabIndex = 55;
            this.picPayOK.TabStop = false;
            this.picPayOK.Tag = "N";
            this.picPayOK.Visible = false;
            // 
            // picVerify
            // 
            this.picVerify.BackgroundImage = Resource1.Verify;
            this.picVerify.BackgroundImageLayout = ImageLayout.Stretch;
            this.picVerify.Location = new Point(425, 6);
            this.picVerify.Name = "picVerify";
            this.picVerify.Size = new Size(66, 50);
            this.picVerify.TabIndex = 55;
            this.picVerify.TabStop = false;
            this.picVerify.Visible = false;
            // 
            // button1
            // 
            this.button1.Font = new Font("宋体", 5.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new Point(177, 35);
            this.button1.Name = "button1";
            this.button1.Size = new Size(26, 21);
            this.button1.TabIndex = 47;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.ImeMode = ImeMode.NoControl;
            this.label2.Location = new Point(12, 43);
            this.label2.Name = "label2";
            this.label2.Size = new Size(56, 16);
            this.label2.TabIndex = 53;
            this.label2.Text = "供应商编号";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.ImeMode = ImeMode.NoControl;
            this.label1.Location = new Point(5, 17);
            this.label1.Name = "label1";
            this.label1.Size = new Size(63, 16);
            this.label1.TabIndex = 52;
            this.label1.Text = "单据编号";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label9.ImeMode = ImeMode.NoControl;
            this.label9.Location = new Point(613, 14);
            this.label9.Name = "label9";
            this.label9.Size = new Size(68, 16);
            this.label9.TabIndex = 54;
            this.label9.Text = "供应商单号";
            this.label9.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label3.ImeMode = ImeMode.NoControl;
            this.label3.Location = new Point(625, 39);
            this.label3.Name = "label3";
            this.label3.Size = new Size(56, 16);
            this.label3.TabIndex = 54;
            this.label3.Text = "采购人员";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dateTimePicker1.BackDisabledColor = SystemColors.Window;
            this.dateTimePicker1.ForeColor = Color.FromArgb(49, 108, 197);
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new Point(689, 56);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(88, 21);
            this.dateTimePicker1.TabIndex = 50;
            // 
            // textBox0
            // 
            this.textBox0.BackColor = Color.DarkTurquoise;
            this.textBox0.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBox0.Location = new Point(70, 12);
            this.textBox0.Name = "textBox0";
            this.textBox0.Size = new Size(107, 21);
            this.textBox0.TabIndex = 45;
            // 
            // textBox2
            // 
            this.textBox2.BackColor = Color.WhiteSmoke;
            this.textBox2.Font = new Font("宋体", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.textBox2.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBox2.Location = new Point(209, 35);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(206, 21);
            this.textBox2.TabIndex = 48;
            this.textBox2.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = Color.FromArgb(255, 255, 128);
            this.textBox1.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBox1.Location = new Point(70, 35);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(107, 21);
            this.textBox1.TabIndex = 46;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            // 
            // label26
            // 
            this.label26.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label26.ImeMode = ImeMode.NoControl;
            this.label26.Location = new Point(617, 62);
            this.label26.Name = "label26";
            this.label26.Size = new Size(64, 16);
            this.label26.TabIndex = 51;
            this.label26.Text = "进货日期";
            this.label26.TextAlign = ContentAlignment.MiddleRight;
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxEx1.DropDownStyle = ComboBoxStyle.Simple;
            this.comboBoxEx1.ForeColor = Color.FromArgb(49, 108, 197);
            this.comboBoxEx1.ItemHeight = 12;
            this.comboBoxEx1.Location = new Point(685, 10);
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new Size(88, 20);
            this.comboBoxEx1.TabIndex = 49;
            // 
            // comboBoxEx2
            // 
            this.comboBoxEx2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxEx2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEx2.ForeColor = Color.FromArgb(49, 108, 197);
            this.comboBoxEx2.ItemHeight = 12;
            this.comboBoxEx2.Location = new Point(685, 35);
            this.comboBoxEx2.Name = "comboBoxEx2";
            this.comboBoxEx2.Size = new Size(88, 20);
            this.comboBoxEx2.TabIndex = 49;
            // 
            // dataGridViewEx2
            // 
            this.dataGridViewEx2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx2.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx2.BorderStyle = BorderStyle.Fixed3D;
            this.dataGridViewEx2.CausesValidation = false;
            this.dataGridViewEx2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEx2.Columns.AddRange(new DataGridViewColumn[] {
                this.Column5,
                this.Column25,
                this.Column16,
                this.Column19,
                this.Column12,
                this.Column13,
                this.Column17,
                this.Column14,
                this.Column11,
                this.Column18,
                this.Column20,
                this.Column26,
                this.Column27,
                this.Column15});
            this.dataGridViewEx2.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx2.Location = new Point(11, 85);
            this.dataGridViewEx2.Name = "dataGridViewEx2";
            this.dataGridViewEx2.RowTemplate.Height = 23;
            this.dataGridViewEx2.Size = new Size(814, 261);
            this.dataGridViewEx2.TabIndex = 43;
            this.dataGridViewEx2.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewEx2_CellContentClick);
            this.dataGridViewEx2.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewEx2_CellEndEdit);
            this.dataGridViewEx2.CellLeave += new DataGridViewCellEventHandler(this.dataGridViewEx2_CellLeave);
            this.dataGridViewEx2.CurrentCellChanged += new EventHandler(this.dataGridViewEx2_CurrentCellChanged);
            this.dataGridViewEx2.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewEx2_EditingControlShowing);
            this.dataGridViewEx2.MouseEnter += new EventHandler(this.dataGridViewEx2_MouseEnter);
            this.dataGridViewEx2.MouseLeave += new EventHandler(this.dataGridViewEx2_MouseLeave);
            // 
            // Column5
            // 
            this.Column5.FillWeight = 200F;
            this.Column5.HeaderText = "品号";
            this.Column5.Name = "Column5";
            this.Column5.Resizable = DataGridViewTriState.True;
            this.Column5.ToolTipText = "可以在品号栏直接输入品号或条码都行.";
            // 
            // Column25
            // 
            dataGridViewCellStyle1.BackColor = Color.FromArgb(234, 234, 234);
            this.Column25.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column25.FillWeight = 300F;
            this.Column25.HeaderText = "品名";
            this.Column25.Name = "Column25";
            this.Column25.ReadOnly = true;
            this.Column25.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column25.Width = 200;
            // 
            // Column16
            // 
            dataGridViewCellStyle2.BackColor = Color.FromArgb(234, 234, 234);
            this.Column16.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column16.FillWeight = 200F;
            this.Column16.HeaderText = "规格";
            this.Column16.Name = "Column16";
            this.Column16.ReadOnly = true;
            this.Column16.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column16.Width = 80;
            // 
            // Column19
            // 
            this.Column19.DividerWidth = 1;
            this.Column19.FillWeight = 150F;
            this.Column19.HeaderText = "进货单位";
            this.Column19.Name = "Column19";
            this.Column19.Resizable = DataGridViewTriState.True;
            this.Column19.Width = 60;
            // 
            // Column12
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "F0";
            this.Column12.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column12.HeaderText = "进货数量";
            this.Column12.IsReadOnly = false;
            this.Column12.Name = "Column12";
            this.Column12.Resizable = DataGridViewTriState.True;
            this.Column12.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column12.Width = 80;
            // 
            // Column13
            // 
            dataGridViewCellStyle4.BackColor = Color.FromArgb(234, 234, 234);
            this.Column13.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column13.HeaderText = "退货数量";
            this.Column13.Name = "Column13";
            this.Column13.ReadOnly = true;
            this.Column13.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column13.Width = 80;
            // 
            // Column17
            // 
            this.Column17.DecimalLength = 2;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Format = "F2";
            this.Column17.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column17.FillWeight = 150F;
            this.Column17.HeaderText = "进货单价";
            this.Column17.IsReadOnly = false;
            this.Column17.Name = "Column17";
            this.Column17.Resizable = DataGridViewTriState.True;
            this.Column17.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column17.Width = 70;
            // 
            // Column14
            // 
            this.Column14.DecimalLength = 2;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.BackColor = Color.FromArgb(234, 234, 234);
            dataGridViewCellStyle6.Format = "F2";
            this.Column14.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column14.HeaderText = "进货金额";
            this.Column14.IsReadOnly = false;
            this.Column14.Name = "Column14";
            this.Column14.ReadOnly = true;
            this.Column14.Resizable = DataGridViewTriState.True;
            this.Column14.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column14.Width = 80;
            // 
            // Column11
            // 
            this.Column11.HeaderText = "交货仓库";
            this.Column11.Name = "Column11";
            this.Column11.Resizable = DataGridViewTriState.True;
            this.Column11.Width = 80;
            // 
            // Column18
            // 
            this.Column18.DecimalLength = 2;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = Color.FromArgb(234, 234, 234);
            dataGridViewCellStyle7.Format = "F2";
            this.Column18.DefaultCellStyle = dataGridViewCellStyle7;
            this.Column18.FillWeight = 150F;
            this.Column18.HeaderText = "当前售价";
            this.Column18.IsReadOnly = false;
            this.Column18.Name = "Column18";
            this.Column18.ReadOnly = true;
            this.Column18.Resizable = DataGridViewTriState.True;
            this.Column18.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column18.Width = 80;
            // 
            // Column20
            // 
            this.Column20.HeaderText = "批号";
            this.Column20.Name = "Column20";
            this.Column20.Resizable = DataGridViewTriState.True;
            this.Column20.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column26
            // 
            dataGridViewCellStyle8.BackColor = Color.PaleGreen;
            this.Column26.DefaultCellStyle = dataGridViewCellStyle8;
            this.Column26.HeaderText = "采购单号";
            this.Column26.Name = "Column26";
            this.Column26.ReadOnly = true;
            this.Column26.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column26.Width = 80;
            // 
            // Column27
            // 
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = Color.PaleGreen;
            this.Column27.DefaultCellStyle = dataGridViewCellStyle9;
            this.Column27.HeaderText = "采购序号";
            this.Column27.IsReadOnly = false;
            this.Column27.Name = "Column27";
            this.Column27.ReadOnly = true;
            this.Column27.Resizable = DataGridViewTriState.True;
            this.Column27.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column27.Width = 80;
            // 
            // Column15
            // 
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.NullValue = "删除";
            this.Column15.DefaultCellStyle = dataGridViewCellStyle10;
            this.Column15.FillWeight = 50F;
            this.Column15.HeaderText = "";
            this.Column15.Name = "Column15";
            this.Column15.Width = 50;
            // 
            // label6
            // 
            this.label6.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label6.ImeMode = ImeMode.NoControl;
            this.label6.Location = new Point(235, 355);
            this.label6.Name = "label6";
            this.label6.Size = new Size(53, 16);
            this.label6.TabIndex = 42;
            this.label6.Text = "审核日期";
            this.label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label10.ImeMode = ImeMode.NoControl;
            this.label10.Location = new Point(1, 355);
            this.label10.Name = "label10";
            this.label10.Size = new Size(53, 16);
            this.label10.TabIndex = 42;
            this.label10.Text = "开单员";
            this.label10.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label5.ImeMode = ImeMode.NoControl;
            this.label5.Location = new Point(113, 355);
            this.label5.Name = "label5";
            this.label5.Size = new Size(48, 16);
            this.label5.TabIndex = 42;
            this.label5.Text = "审核人";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.ImeMode = ImeMode.NoControl;
            this.label4.Location = new Point(31, 63);
            this.label4.Name = "label4";
            this.label4.Size = new Size(37, 14);
            this.label4.TabIndex = 42;
            this.label4.Text = "备注";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBox7
            // 
            this.textBox7.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.textBox7.BackColor = Color.White;
            this.textBox7.Enabled = false;
            this.textBox7.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBox7.Location = new Point(760, 352);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new Size(56, 21);
            this.textBox7.TabIndex = 9;
            this.textBox7.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox6
            // 
            this.textBox6.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.textBox6.BackColor = Color.White;
            this.textBox6.Enabled = false;
            this.textBox6.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBox6.Location = new Point(637, 353);
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Size(59, 21);
            this.textBox6.TabIndex = 9;
            this.textBox6.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox5
            // 
            this.textBox5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.textBox5.BackColor = Color.White;
            this.textBox5.Enabled = false;
            this.textBox5.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBox5.Location = new Point(290, 352);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Size(137, 21);
            this.textBox5.TabIndex = 9;
            // 
            // textBox9
            // 
            this.textBox9.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.textBox9.BackColor = Color.White;
            this.textBox9.Enabled = false;
            this.textBox9.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBox9.Location = new Point(517, 353);
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new Size(57, 21);
            this.textBox9.TabIndex = 8;
            this.textBox9.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox8
            // 
            this.textBox8.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.textBox8.BackColor = Color.White;
            this.textBox8.Enabled = false;
            this.textBox8.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBox8.Location = new Point(54, 352);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new Size(52, 21);
            this.textBox8.TabIndex = 8;
            // 
            // textBox4
            // 
            this.textBox4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.textBox4.BackColor = Color.White;
            this.textBox4.Enabled = false;
            this.textBox4.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBox4.Location = new Point(157, 352);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Size(58, 21);
            this.textBox4.TabIndex = 8;
            // 
            // textBox3
            // 
            this.textBox3.BackColor = Color.White;
            this.textBox3.ForeColor = Color.FromArgb(49, 108, 197);
            this.textBox3.Location = new Point(69, 59);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(480, 21);
            this.textBox3.TabIndex = 7;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridViewEx1);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(837, 393);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "信息浏览";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            dataGridViewCellStyle11.BackColor = Color.LightCyan;
            this.dataGridViewEx1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.BorderStyle = BorderStyle.Fixed3D;
            this.dataGridViewEx1.CausesValidation = false;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEx1.Columns.AddRange(new DataGridViewColumn[] {
                this.Column1,
                this.Column7,
                this.Column2,
                this.Column3,
                this.Column4,
                this.Column22,
                this.Column21,
                this.Column9,
                this.Column10,
                this.Column6,
                this.Column8,
                this.Column23,
                this.Column24,
                this.Column28,
                this.Column29,
                this.Column30});
            this.dataGridViewEx1.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx1.Location = new Point(3, 3);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.Size = new Size(831, 387);
            this.dataGridViewEx1.TabIndex = 10;
            this.dataGridViewEx1.CellClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellClick);
            this.dataGridViewEx1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellContentClick);
            this.dataGridViewEx1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellDoubleClick);
            this.dataGridViewEx1.RowEnter += new DataGridViewCellEventHandler(this.dataGridViewEx1_RowEnter);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "订单编号";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = DataGridViewTriState.True;
            this.Column1.Width = 120;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "供应商编号";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // Column2
            // 
            dataGridViewCellStyle12.NullValue = null;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle12;
            this.Column2.HeaderText = "供应商名称";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 90;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "供应商单号";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 90;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "采购人员";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column22
            // 
            this.Column22.HeaderText = "单据日期";
            this.Column22.Name = "Column22";
            this.Column22.ReadOnly = true;
            // 
            // Column21
            // 
            this.Column21.HeaderText = "采购日期";
            this.Column21.Name = "Column21";
            this.Column21.ReadOnly = true;
            // 
            // Column9
            // 
            this.Column9.HeaderText = "备注";
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            // 
            // Column10
            // 
            this.Column10.HeaderText = "审核码";
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "审核人";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Resizable = DataGridViewTriState.True;
            this.Column6.Width = 80;
            // 
            // Column8
            // 
            this.Column8.HeaderText = "审核日期";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            // 
            // Column23
            // 
            this.Column23.HeaderText = "开单员";
            this.Column23.Name = "Column23";
            this.Column23.ReadOnly = true;
            // 
            // Column24
            // 
            this.Column24.HeaderText = "付款码";
            this.Column24.Name = "Column24";
            this.Column24.ReadOnly = true;
            // 
            // Column28
            // 
            this.Column28.HeaderText = "付款金额";
            this.Column28.Name = "Column28";
            this.Column28.Visible = false;
            // 
            // Column29
            // 
            this.Column29.HeaderText = "优惠金额";
            this.Column29.Name = "Column29";
            this.Column29.Visible = false;
            // 
            // Column30
            // 
            this.Column30.HeaderText = "扣款金额";
            this.Column30.Name = "Column30";
            this.Column30.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.BackColor = Color.FromArgb(214, 231, 247);
            this.statusStrip1.Dock = DockStyle.None;
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel1,
                this.toolStripStatusLabel2,
                this.toolStripStatusLabel3,
                this.toolStripStatusLabel4});
            this.statusStrip1.Location = new Point(7, 510);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(845, 19);
            this.statusStrip1.TabIndex = 11;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BorderSides = ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(4, 14);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(689, 14);
            this.toolStripStatusLabel2.Spring = true;
            this.toolStripStatusLabel2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.BorderSides = ToolStripStatusLabelBorderSides.Left | ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new Size(57, 14);
            this.toolStripStatusLabel3.Text = "当前记录";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.AutoSize = false;
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new Size(80, 14);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 500;
            this.toolTip1.InitialDelay = 4500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.btnIsGiftGoods,
                this.btnIsNotGiftGoods,
                this.toolStripMenuItem7,
                this.btnDeleteRow});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(131, 76);
            // 
            // btnIsGiftGoods
            // 
            this.btnIsGiftGoods.Name = "btnIsGiftGoods";
            this.btnIsGiftGoods.Size = new Size(130, 22);
            this.btnIsGiftGoods.Text = "设为赠品";
            this.btnIsGiftGoods.Click += new EventHandler(this.btnIsGiftGoods_Click);
            // 
            // btnIsNotGiftGoods
            // 
            this.btnIsNotGiftGoods.Name = "btnIsNotGiftGoods";
            this.btnIsNotGiftGoods.Size = new Size(130, 22);
            this.btnIsNotGiftGoods.Text = "设为非赠品";
            this.btnIsNotGiftGoods.Click += new EventHandler(this.btnIsNotGiftGoods_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new Size(127, 6);
            // 
            // btnDeleteRow
            // 
            this.btnDeleteRow.Name = "btnDeleteRow";
            this.btnDeleteRow.Size = new Size(130, 22);
            this.btnDeleteRow.Text = "删除本行";
            this.btnDeleteRow.Click += new EventHandler(this.btnDeleteRow_Click);
            // 
            // mbtnVerifyWhenSave
            // 
            this.mbtnVerifyWhenSave.Name = "mbtnVerifyWhenSave";
            this.mbtnVerifyWhenSave.Size = new Size(202, 22);
            this.mbtnVerifyWhenSave.Text = "单据保存后立刻自动审核";
            this.mbtnVerifyWhenSave.Click += new EventHandler(this.mbtnVerifyWhenSave_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new Size(199, 6);
            // 
            // PURI09
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(860, 539);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.tabControlEx1);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PURI09";
            this.Text = "采购进货单录入及查询";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(this.PURI09_FormClosing);
            this.Load += new EventHandler(this.PURI09_Load);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            this.Controls.SetChildIndex(this.statusStrip1, 0);
            this.Controls.SetChildIndex(this.tabControlEx1, 0);
            this.Controls.SetChildIndex(this.menuStrip1, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            ((ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControlEx1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((ISupportInitialize)(this.picPayOK)).EndInit();
            ((ISupportInitialize)(this.picVerify)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEx2)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
