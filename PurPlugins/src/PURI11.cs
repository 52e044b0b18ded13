/*
 * A purchase-return entry and query window built on a skinned form, with header fields and a line
 * grid on the "详细字段" page and a list grid on the "信息浏览" page. The constructor keeps the plugin
 * context, builds every control in InitializeComponent, and then calls ClearButtonText and
 * EnableButton(false) on the result. InitItem, InitBox and InitLabel hold the settings that repeat
 * across menu items, toolbar items, input boxes and labels. Most menu entries and toolbar buttons
 * are wired to the same click handlers, so both routes reach the same code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;
using UILibrary.WinControls;
using UILibrary.DataGridViewEx;

namespace PurPlugins
{
    /// <summary>
    /// 采购退货单录入及查询 (PURI11 表头, PURI12 明细)
    /// </summary>
    public partial class PURI11 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        private int m_oprType = -1;
        private bool m_bLoading = false;
        private int m_iLastSelectRow = -1;
        private string m_strQueryNow = "";
        private object[] m_QueryValues = new object[0];
        private Q_table q_table = new Q_table();
        public bool m_bPayWhenVerify = false;
        /// <summary>
        /// Starts true. ShowHelpInfo reads it and sets it to false, so the guide balloon appears at
        /// most once for each form instance.
        /// </summary>
        private bool m_bFirestRun = true;
        private string m_strCodingNow = "";
        private string m_strCodingIndex = "0";
        private IContainer components = null;

        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem mbtnAddMenu;
        private ToolStripMenuItem mbtnAdd;
        private ToolStripMenuItem mbtnAddFromPur;
        private ToolStripMenuItem mbtnQuery;
        private ToolStripMenuItem mbtnModify;
        private ToolStripMenuItem mbtnDelete;
        private ToolStripMenuItem mbtnPrint;
        private ToolStripMenuItem mbtnPreview;
        private ToolStripMenuItem mbtnFirest;
        private ToolStripMenuItem mbtnPre;
        private ToolStripMenuItem mbtnNext;
        private ToolStripMenuItem mbtnLast;
        private ToolStripMenuItem mbtnRefresh;
        private ToolStripMenuItem btnViewPayInfo;
        private ToolStripMenuItem mbtnExit;
        private ToolStripMenuItem mbtnPayWhenVerify;
        private ToolStripMenuItem mbtnOK;
        private ToolStripMenuItem mbtnCancel;
        private ToolStripMenuItem mbtnVerify;
        private ToolStripMenuItem mbtnVerifyCancel;
        private ToolStripMenuItem mbtnFreeze;
        private ToolStripMenuItem mbtnToExcel2003;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton btnAddMenu;
        private ToolStripMenuItem btnAdd;
        private ToolStripMenuItem btnAddFromPur;
        private ToolStripButton btnQuery;
        private ToolStripButton btnModify;
        private ToolStripButton btnDelete;
        private ToolStripButton btnPrint;
        private ToolStripButton btnFirest;
        private ToolStripButton btnPre;
        private ToolStripButton btnNext;
        private ToolStripButton btnLast;
        private ToolStripButton btnRefresh;
        private ToolStripButton btnOK;
        private ToolStripButton btnCancel;
        private ToolStripButton btnVerify;
        private ToolStripButton btnVerifyCancel;
        private ToolStripButton btnFreeze;
        private ToolStripButton btnPayment;
        private TabControlEx tabControlEx1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label26;
        private TextBoxEx textBox0;
        private TextBoxEx textBox1;
        private TextBoxEx textBox2;
        private TextBoxEx textBox3;
        private TextBoxEx textBox4;
        private TextBoxEx textBox5;
        private TextBoxEx textBox6;
        private TextBoxEx textBox7;
        private TextBoxEx textBox8;
        private TextBoxEx textBox9;
        private ComboBoxEx comboBoxEx1;
        private ComboBoxEx comboBoxEx2;
        private DateTimePickerEx dateTimePicker1;
        private Button button1;
        private PictureBox picVerify;
        private PictureBox picPayCancelOK;
        private DataGridViewEx dataGridViewEx1;
        private DataGridViewEx dataGridViewEx2;
        private DataGridViewEditButtonColumn Column5;
        private DataGridViewComboBoxColumn Column19;
        private DataGridViewNumTextBoxColumn Column12;
        private DataGridViewNumTextBoxColumn Column17;
        private DataGridViewComboBoxColumn Column11;
        private DataGridViewButtonColumn Column15;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem btnIsGiftGoods;
        private ToolStripMenuItem btnIsNotGiftGoods;
        private ToolStripMenuItem btnDeleteRow;

        /// <summary>
        /// The context is stored before InitializeComponent runs, and the two calls after it run
        /// only once every control and toolbar item exists.
        /// </summary>
        public PURI11(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
            ClearButtonText();
            EnableButton(false);
        }

        public void ShowHelpInfo()
        {
            if (!m_bFirestRun) return;
            SetToolTip(toolStrip1, "    新增加资料请从这里开始.", "向导!    ", UILibrary.BalloonToolTip.BalloonAlignment.LeftTop);
            Point p = toolStrip1.Location;
            // The point is in the form's coordinates. Multiplying before dividing keeps integer
            // precision. With the form at (100,50), the strip at (8,52), a 60-wide button and a
            // 36-high strip, the result is x = 100+8+40 = 148 and y = 50+52+27 = 129.
            ShowToolTip(20000, Location.X + p.X + btnAddMenu.Width * 2 / 3, Location.Y + p.Y + toolStrip1.Height * 3 / 4);
            m_bFirestRun = false;
        }

        /// <summary>
        /// Null image or null handler skips that step. Parent menus such as 文件 pass a null handler
        /// so that clicking them only opens their dropdown. Handlers are attached with +=, so
        /// calling this twice on one item runs its handler twice.
        /// </summary>
        private static void InitItem(ToolStripItem item, string strName, string strText, Image image, EventHandler click)
        {
            item.Name = strName;
            item.Text = strText;
            if (image != null)
            {
                item.Image = image;
                item.ImageTransparentColor = Color.Magenta;
            }
            // Only toolbar buttons and dropdown buttons stack the icon above the caption. Menu
            // items keep their default side-by-side layout.
            if (item is ToolStripButton || item is ToolStripDropDownButton) item.TextImageRelation = TextImageRelation.ImageAboveText;
            if (click != null) item.Click += click;
        }

        private static void InitBox(Control box, string strName, int x, int y, int width)
        {
            box.Name = strName;
            box.Location = new Point(x, y);
            // Height is fixed at 21 for every box, and only the width varies per call. Callers lay
            // out rows 26 pixels apart, for example y = 8, 34 and 60.
            box.Size = new Size(width, 21);
        }

        private static void InitLabel(Label label, string strText, int x, int y)
        {
            label.AutoSize = true;
            // Transparent, so tabPage1's stretched background image shows through behind the
            // caption.
            label.BackColor = Color.Transparent;
            label.Location = new Point(x, y);
            label.Text = strText;
        }

        /// <summary>
        /// Controls are created first, then initialisation and layout are suspended, then
        /// everything is configured, then layout resumes. mbtnVerify, mbtnVerifyCancel and
        /// mbtnFreeze get no click handler and are hidden, while their toolbar counterparts are
        /// wired. The list grid names its columns from the running count, so "退货单号" becomes
        /// Column30 and "退款金额" becomes Column43. The SetChildIndex calls near the end bring the
        /// close, minimise and maximise pictures to the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.mbtnAddMenu = new ToolStripMenuItem();
            this.mbtnAdd = new ToolStripMenuItem();
            this.mbtnAddFromPur = new ToolStripMenuItem();
            this.mbtnQuery = new ToolStripMenuItem();
            this.mbtnModify = new ToolStripMenuItem();
            this.mbtnDelete = new ToolStripMenuItem();
            this.mbtnPrint = new ToolStripMenuItem();
            this.mbtnPreview = new ToolStripMenuItem();
            this.mbtnFirest = new ToolStripMenuItem();
            this.mbtnPre = new ToolStripMenuItem();
            this.mbtnNext = new ToolStripMenuItem();
            this.mbtnLast = new ToolStripMenuItem();
            this.mbtnRefresh = new ToolStripMenuItem();
            this.btnViewPayInfo = new ToolStripMenuItem();
            this.mbtnExit = new ToolStripMenuItem();
            this.mbtnPayWhenVerify = new ToolStripMenuItem();
            this.mbtnOK = new ToolStripMenuItem();
            this.mbtnCancel = new ToolStripMenuItem();
            this.mbtnVerify = new ToolStripMenuItem();
            this.mbtnVerifyCancel = new ToolStripMenuItem();
            this.mbtnFreeze = new ToolStripMenuItem();
            this.mbtnToExcel2003 = new ToolStripMenuItem();
            this.toolStrip1 = new ToolStrip();
            this.btnAddMenu = new ToolStripDropDownButton();
            this.btnAdd = new ToolStripMenuItem();
            this.btnAddFromPur = new ToolStripMenuItem();
            this.btnQuery = new ToolStripButton();
            this.btnModify = new ToolStripButton();
            this.btnDelete = new ToolStripButton();
            this.btnPrint = new ToolStripButton();
            this.btnFirest = new ToolStripButton();
            this.btnPre = new ToolStripButton();
            this.btnNext = new ToolStripButton();
            this.btnLast = new ToolStripButton();
            this.btnRefresh = new ToolStripButton();
            this.btnOK = new ToolStripButton();
            this.btnCancel = new ToolStripButton();
            this.btnVerify = new ToolStripButton();
            this.btnVerifyCancel = new ToolStripButton();
            this.btnFreeze = new ToolStripButton();
            this.btnPayment = new ToolStripButton();
            this.tabControlEx1 = new TabControlEx();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label26 = new Label();
            this.textBox0 = new TextBoxEx();
            this.textBox1 = new TextBoxEx();
            this.textBox2 = new TextBoxEx();
            this.textBox3 = new TextBoxEx();
            this.textBox4 = new TextBoxEx();
            this.textBox5 = new TextBoxEx();
            this.textBox6 = new TextBoxEx();
            this.textBox7 = new TextBoxEx();
            this.textBox8 = new TextBoxEx();
            this.textBox9 = new TextBoxEx();
            this.comboBoxEx1 = new ComboBoxEx();
            this.comboBoxEx2 = new ComboBoxEx();
            this.dateTimePicker1 = new DateTimePickerEx();
            this.button1 = new Button();
            this.picVerify = new PictureBox();
            this.picPayCancelOK = new PictureBox();
            this.dataGridViewEx1 = new DataGridViewEx();
            this.dataGridViewEx2 = new DataGridViewEx();
            this.Column5 = new DataGridViewEditButtonColumn();
            this.Column19 = new DataGridViewComboBoxColumn();
            this.Column12 = new DataGridViewNumTextBoxColumn();
            this.Column17 = new DataGridViewNumTextBoxColumn();
            this.Column11 = new DataGridViewComboBoxColumn();
            this.Column15 = new DataGridViewButtonColumn();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new ToolStripStatusLabel();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.btnIsGiftGoods = new ToolStripMenuItem();
            this.btnIsNotGiftGoods = new ToolStripMenuItem();
            this.btnDeleteRow = new ToolStripMenuItem();
            ((ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewEx2)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControlEx1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.fileToolStripMenuItem, this.editToolStripMenuItem, this.toolsToolStripMenuItem });
            this.menuStrip1.Location = new Point(8, 28);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(846, 24);
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mbtnAddMenu, this.mbtnQuery, this.mbtnModify, this.mbtnDelete, new ToolStripSeparator(), this.mbtnPrint, this.mbtnPreview, new ToolStripSeparator(),
                this.mbtnFirest, this.mbtnPre, this.mbtnNext, this.mbtnLast, new ToolStripSeparator(), this.mbtnRefresh, new ToolStripSeparator(), this.btnViewPayInfo, this.mbtnExit });
            InitItem(this.fileToolStripMenuItem, "fileToolStripMenuItem", "文件(&F)", null, null);
            this.mbtnAddMenu.DropDownItems.AddRange(new ToolStripItem[] { this.mbtnAdd, this.mbtnAddFromPur });
            InitItem(this.mbtnAddMenu, "mbtnAddMenu", "新增(&A)", Resource1.icon1, null);
            InitItem(this.mbtnAdd, "mbtnAdd", "新增加", null, new EventHandler(this.btnAdd_Click));
            InitItem(this.mbtnAddFromPur, "mbtnAddFromPur", "从进货单生成", null, new EventHandler(this.btnAddFromPur_Click));
            InitItem(this.mbtnQuery, "mbtnQuery", "查询(&Q)", Resource1.icon10, new EventHandler(this.btnQuery_Click));
            InitItem(this.mbtnModify, "mbtnModify", "修改(E)", Resource1.icon18, new EventHandler(this.btnModify_Click));
            InitItem(this.mbtnDelete, "mbtnDelete", "删除", Resource1.icon25, new EventHandler(this.btnDelete_Click));
            InitItem(this.mbtnPrint, "mbtnPrint", "打印", Resource1.icon11, new EventHandler(this.mbtnPrint_Click));
            this.mbtnPrint.ShortcutKeys = Keys.Control | Keys.P;
            InitItem(this.mbtnPreview, "mbtnPreview", "打印预览", null, new EventHandler(this.mbtnPreview_Click));
            InitItem(this.mbtnFirest, "mbtnFirest", "第一条(&F)", Resource1.iconf, new EventHandler(this.btnFirest_Click));
            InitItem(this.mbtnPre, "mbtnPre", "上一条(&P)", Resource1.icon17, new EventHandler(this.btnPre_Click));
            InitItem(this.mbtnNext, "mbtnNext", "下一条(&N)", Resource1.icon16, new EventHandler(this.btnNext_Click));
            InitItem(this.mbtnLast, "mbtnLast", "最后一条(&L)", Resource1.icon4, new EventHandler(this.btnLast_Click));
            InitItem(this.mbtnRefresh, "mbtnRefresh", "刷新", Resource1.rf, new EventHandler(this.btnRefresh_Click));
            InitItem(this.btnViewPayInfo, "btnViewPayInfo", "查看退款记录", null, new EventHandler(this.btnViewPayInfo_Click));
            InitItem(this.mbtnExit, "mbtnExit", "退出(&x)", null, new EventHandler(this.mbtnExit_Click));
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.mbtnPayWhenVerify, new ToolStripSeparator(), this.mbtnOK, this.mbtnCancel, this.mbtnVerify, this.mbtnVerifyCancel, this.mbtnFreeze });
            InitItem(this.editToolStripMenuItem, "editToolStripMenuItem", "功能(&E)", null, null);
            InitItem(this.mbtnPayWhenVerify, "mbtnPayWhenVerify", "单据审核后立刻进行退款", null, new EventHandler(this.mbtnPayWhenVerify_Click));
            InitItem(this.mbtnOK, "mbtnOK", "确定", Resource1.icon33, new EventHandler(this.btnOK_Click));
            this.mbtnOK.ShortcutKeys = Keys.F12;
            InitItem(this.mbtnCancel, "mbtnCancel", "取消", Resource1.icon37, new EventHandler(this.btnCancel_Click));
            InitItem(this.mbtnVerify, "mbtnVerify", "单据审核", Resource1.VerifyIcon, null);
            InitItem(this.mbtnVerifyCancel, "mbtnVerifyCancel", "撤销审核", Resource1.VerifyCancelIcon, null);
            InitItem(this.mbtnFreeze, "mbtnFreeze", "单据作废", Resource1.icon27, null);
            this.mbtnVerify.Visible = false;
            this.mbtnVerifyCancel.Visible = false;
            this.mbtnFreeze.Visible = false;
            this.toolsToolStripMenuItem.DropDownItems.Add(this.mbtnToExcel2003);
            InitItem(this.toolsToolStripMenuItem, "toolsToolStripMenuItem", "汇出(&T)", null, null);
            InitItem(this.mbtnToExcel2003, "mbtnToExcel2003", "汇出到Excel", null, new EventHandler(this.mbtnToExcel2003_Click));
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new Size(18, 18);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.btnAddMenu, this.btnQuery, this.btnModify, this.btnDelete, new ToolStripSeparator(), this.btnPrint, this.btnFirest, this.btnPre, this.btnNext, this.btnLast,
                this.btnRefresh, new ToolStripSeparator(), this.btnOK, this.btnCancel, new ToolStripSeparator(), this.btnVerify, this.btnVerifyCancel, this.btnFreeze, this.btnPayment });
            this.toolStrip1.Location = new Point(8, 52);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new Size(846, 36);
            this.btnAddMenu.AutoToolTip = false;
            this.btnAddMenu.DropDownItems.AddRange(new ToolStripItem[] { this.btnAdd, this.btnAddFromPur });
            InitItem(this.btnAddMenu, "btnAddMenu", "新增", Resource1.icon1, new EventHandler(this.btnAddMenu_Click));
            InitItem(this.btnAdd, "btnAdd", "新增加", null, new EventHandler(this.btnAdd_Click));
            InitItem(this.btnAddFromPur, "btnAddFromPur", "从进货单生成", null, new EventHandler(this.btnAddFromPur_Click));
            InitItem(this.btnQuery, "btnQuery", "查询", Resource1.icon10, new EventHandler(this.btnQuery_Click));
            InitItem(this.btnModify, "btnModify", "修改", Resource1.icon18, new EventHandler(this.btnModify_Click));
            InitItem(this.btnDelete, "btnDelete", "删除", Resource1.icon25, new EventHandler(this.btnDelete_Click));
            InitItem(this.btnPrint, "btnPrint", "打印", Resource1.icon11, new EventHandler(this.btnPrint_Click));
            InitItem(this.btnFirest, "btnFirest", "跳到第一条", Resource1.iconf, new EventHandler(this.btnFirest_Click));
            InitItem(this.btnPre, "btnPre", "上一条", Resource1.icon17, new EventHandler(this.btnPre_Click));
            InitItem(this.btnNext, "btnNext", "下一条", Resource1.icon16, new EventHandler(this.btnNext_Click));
            InitItem(this.btnLast, "btnLast", "跳到最后一个", Resource1.icon4, new EventHandler(this.btnLast_Click));
            InitItem(this.btnRefresh, "btnRefresh", "刷新", Resource1.rf, new EventHandler(this.btnRefresh_Click));
            InitItem(this.btnOK, "btnOK", "保存", Resource1.icon33, new EventHandler(this.btnOK_Click));
            InitItem(this.btnCancel, "btnCancel", "取消", Resource1.icon37, new EventHandler(this.btnCancel_Click));
            InitItem(this.btnVerify, "btnVerify", "审核", Resource1.VerifyIcon, new EventHandler(this.btnVerify_Click));
            InitItem(this.btnVerifyCancel, "btnVerifyCancel", "撤销审核", Resource1.VerifyCancelIcon, new EventHandler(this.btnVerifyCancel_Click));
            InitItem(this.btnFreeze, "btnFreeze", "作废", Resource1.icon27, new EventHandler(this.btnFreeze_Click));
            InitItem(this.btnPayment, "btnPayment", "退款...", Resource1.PayIcon, new EventHandler(this.btnPayment_Click));
            // 
            // tabControlEx1
            // 
            this.tabControlEx1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControlEx1.Controls.Add(this.tabPage1);
            this.tabControlEx1.Controls.Add(this.tabPage2);
            this.tabControlEx1.DisplayStyle = UILibrary.WinControls.TabStyle.Angled;
            this.tabControlEx1.HotTrack = true;
            this.tabControlEx1.Location = new Point(7, 91);
            this.tabControlEx1.Name = "tabControlEx1";
            this.tabControlEx1.SelectedIndex = 0;
            this.tabControlEx1.Size = new Size(845, 419);
            this.tabControlEx1.Selecting += new TabControlCancelEventHandler(this.tabControlEx1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.BackgroundImage = Resource1.Page;
            this.tabPage1.BackgroundImageLayout = ImageLayout.Stretch;
            this.tabPage1.Controls.AddRange(new Control[] {
                this.label1, this.textBox0, this.label9, this.comboBoxEx1, this.label2, this.textBox1, this.button1, this.textBox2, this.label3, this.comboBoxEx2,
                this.label4, this.textBox3, this.label26, this.dateTimePicker1, this.picVerify, this.picPayCancelOK, this.dataGridViewEx2,
                this.label11, this.textBox9, this.label7, this.textBox6, this.label8, this.textBox7, this.label10, this.textBox8, this.label5, this.textBox4, this.label6, this.textBox5 });
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "详细字段";
            InitLabel(this.label1, "单据编号", 12, 12);
            InitBox(this.textBox0, "textBox0", 80, 8, 150);
            InitLabel(this.label9, "供应商单号", 420, 12);
            InitBox(this.comboBoxEx1, "comboBoxEx1", 490, 8, 150);
            InitLabel(this.label2, "供应商编号", 12, 38);
            InitBox(this.textBox1, "textBox1", 80, 34, 120);
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.button1.Location = new Point(202, 33);
            this.button1.Name = "button1";
            this.button1.Size = new Size(28, 23);
            this.button1.Text = "...";
            this.button1.Click += new EventHandler(this.button1_Click);
            InitBox(this.textBox2, "textBox2", 234, 34, 170);
            this.textBox2.ReadOnly = true;
            InitLabel(this.label3, "采购人员", 420, 38);
            InitBox(this.comboBoxEx2, "comboBoxEx2", 490, 34, 150);
            InitLabel(this.label4, "备注", 12, 64);
            InitBox(this.textBox3, "textBox3", 80, 60, 324);
            InitLabel(this.label26, "退货日期", 420, 64);
            InitBox(this.dateTimePicker1, "dateTimePicker1", 490, 60, 150);
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            this.picVerify.BackColor = Color.Transparent;
            this.picVerify.BackgroundImage = Resource1.Verify;
            this.picVerify.BackgroundImageLayout = ImageLayout.Stretch;
            this.picVerify.Location = new Point(660, 6);
            this.picVerify.Name = "picVerify";
            this.picVerify.Size = new Size(80, 70);
            this.picPayCancelOK.BackColor = Color.Transparent;
            this.picPayCancelOK.BackgroundImage = Resource1.PayIcon;
            this.picPayCancelOK.BackgroundImageLayout = ImageLayout.Stretch;
            this.picPayCancelOK.Location = new Point(745, 6);
            this.picPayCancelOK.Name = "picPayCancelOK";
            this.picPayCancelOK.Size = new Size(80, 70);
            // 
            // dataGridViewEx2: 品号、品名、规格、退货单位、退货数量、退货单价、退货金额、退货仓库、进货单价、进货单号、进货序号、删除
            // 
            this.dataGridViewEx2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewEx2.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx2.CausesValidation = false;
            this.dataGridViewEx2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Column5.HeaderText = "品号";
            this.Column19.HeaderText = "退货单位";
            this.Column12.HeaderText = "退货数量";
            this.Column17.HeaderText = "退货单价";
            this.Column17.DecimalLength = 2;
            this.Column11.HeaderText = "退货仓库";
            this.Column15.HeaderText = "";
            this.Column15.Text = "删除";
            this.Column15.UseColumnTextForButtonValue = true;
            this.dataGridViewEx2.Columns.Add(this.Column5);
            this.dataGridViewEx2.Columns.Add("Column25", "品名");
            this.dataGridViewEx2.Columns.Add("Column16", "规格");
            this.dataGridViewEx2.Columns.Add(this.Column19);
            this.dataGridViewEx2.Columns.Add(this.Column12);
            this.dataGridViewEx2.Columns.Add(this.Column17);
            this.dataGridViewEx2.Columns.Add("Column14", "退货金额");
            this.dataGridViewEx2.Columns.Add(this.Column11);
            this.dataGridViewEx2.Columns.Add("Column18", "进货单价");
            this.dataGridViewEx2.Columns.Add("Column26", "进货单号");
            this.dataGridViewEx2.Columns.Add("Column27", "进货序号");
            this.dataGridViewEx2.Columns.Add(this.Column15);
            this.dataGridViewEx2.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx2.Location = new Point(11, 88);
            this.dataGridViewEx2.Name = "dataGridViewEx2";
            this.dataGridViewEx2.Size = new Size(814, 240);
            this.dataGridViewEx2.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewEx2_CellContentClick);
            this.dataGridViewEx2.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewEx2_EditingControlShowing);
            InitLabel(this.label11, "合计品种", 12, 340);
            InitBox(this.textBox9, "textBox9", 70, 336, 80);
            InitLabel(this.label7, "合计数量", 170, 340);
            InitBox(this.textBox6, "textBox6", 228, 336, 80);
            InitLabel(this.label8, "合计金额", 330, 340);
            InitBox(this.textBox7, "textBox7", 388, 336, 100);
            InitLabel(this.label10, "开单员", 12, 368);
            InitBox(this.textBox8, "textBox8", 70, 364, 110);
            InitLabel(this.label5, "审核人", 200, 368);
            InitBox(this.textBox4, "textBox4", 250, 364, 110);
            InitLabel(this.label6, "审核日期", 380, 368);
            InitBox(this.textBox5, "textBox5", 440, 364, 110);
            this.textBox6.ReadOnly = true;
            this.textBox7.ReadOnly = true;
            this.textBox8.ReadOnly = true;
            this.textBox9.ReadOnly = true;
            this.textBox5.Enabled = false;
            // 
            // tabPage2: 列表
            // 
            this.tabPage2.Controls.Add(this.dataGridViewEx1);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "信息浏览";
            this.dataGridViewEx1.AllowUserToAddRows = false;
            this.dataGridViewEx1.BackgroundColor = Color.WhiteSmoke;
            this.dataGridViewEx1.Dock = DockStyle.Fill;
            foreach (string strHeader in new string[] { "退货单号", "供应商编号", "供应商名称", "供应商单号", "采购人员", "单据日期", "退货日期", "备注", "审核码", "审核人", "审核日期", "开单员", "退款码", "退款金额" })
            {
                this.dataGridViewEx1.Columns.Add("Column" + (30 + this.dataGridViewEx1.Columns.Count), strHeader);
            }
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.ReadOnly = true;
            this.dataGridViewEx1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.MultiSelect = false;
            this.dataGridViewEx1.CellClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellClick);
            this.dataGridViewEx1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellDoubleClick);
            this.dataGridViewEx1.RowEnter += new DataGridViewCellEventHandler(this.dataGridViewEx1_RowEnter);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabel2, this.toolStripStatusLabel3, this.toolStripStatusLabel4 });
            this.statusStrip1.Location = new Point(7, 510);
            this.statusStrip1.Name = "statusStrip1";
            this.toolStripStatusLabel2.Spring = true;
            this.toolStripStatusLabel2.TextAlign = ContentAlignment.MiddleLeft;
            this.toolStripStatusLabel3.Text = "当前记录";
            this.toolStripStatusLabel4.AutoSize = false;
            this.toolStripStatusLabel4.Size = new Size(80, 14);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.btnIsGiftGoods, this.btnIsNotGiftGoods, new ToolStripSeparator(), this.btnDeleteRow });
            InitItem(this.btnIsGiftGoods, "btnIsGiftGoods", "设为赠品", null, new EventHandler(this.btnIsGiftGoods_Click));
            InitItem(this.btnIsNotGiftGoods, "btnIsNotGiftGoods", "设为非赠品", null, new EventHandler(this.btnIsNotGiftGoods_Click));
            InitItem(this.btnDeleteRow, "btnDeleteRow", "删除本行", null, new EventHandler(this.btnDeleteRow_Click));
            // 
            // PURI11
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(860, 539);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.tabControlEx1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "PURI11";
            this.Text = "采购退货单录入及查询";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(this.PURI11_FormClosing);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            ((ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            ((ISupportInitialize)(this.dataGridViewEx2)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabControlEx1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
