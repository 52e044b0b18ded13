/*
 * Serves as a button panel of sales functions inside a ContainerForm. Each button click hands a
 * plugin name and function code to the MainFrame passed to the constructor, which launches the
 * screen. Some handlers first ask MainFrame.GetClassQuanXian and stop when it returns false. The
 * constructor must store the MainFrame and build the controls before ReLayoutFace runs, because
 * that method reshapes controls that InitializeComponent creates. The shift-change button also
 * reads the plugin's result and may trigger a re-login.
 */
using System;
using System.Windows.Forms;
using ERP;

using UILibrary.SkinForm;
using UILibrary.WinControls;

namespace ErpKernel
{
    public class CopForm : ContainerForm
    {
        /// <summary>
        /// Set once in the constructor; every click handler routes its permission check and plugin
        /// launch through it.
        /// </summary>
        private MainFrame m_pMainForm;

        private VistaButton vistaButton1;
        private VistaButton vistaButton2;
        private VistaButton vistaButton3;
        private VistaButton vistaButton4;
        private VistaButton vistaButton5;
        private VistaButton vistaButton7;
        private VistaButton vistaButton8;
        private VistaButton vistaButton9;
        private VistaButton vistaButton11;
        private VistaButton vistaButton12;
        private VistaButton vistaButton13;
        private VistaButton vistaButton14;
        private VistaButton vistaButton15;
        private VistaButton vistaButton16;
        private global::System.Windows.Forms.PictureBox pictureBox2;
        private global::System.Windows.Forms.PictureBox pictureBox3;
        private global::System.Windows.Forms.PictureBox pictureBox4;
        private global::System.Windows.Forms.PictureBox pictureBox1;
        private VistaButton vistaButton6;
        private global::System.ComponentModel.IContainer components = null;

        public CopForm(MainFrame mfrm)
        {
            m_pMainForm	= mfrm;
            // Must run before ReLayoutFace, which would otherwise touch controls that are still
            // null.
            InitializeComponent();

            // 定制布局
            if (mfrm.m_iSystemClass == 11 || mfrm.m_iSystemClass == 22)
            {
                // Applies only to system classes 11 and 22; any other value keeps the designer
                // layout.
                ReLayoutFace();
            }
        }
        // 库存查询
        private void vistaButton1_Click(object sender, EventArgs e)
        {
            // A false result returns before any plugin is launched.
            if (!m_pMainForm.GetClassQuanXian("INVI99", "VIEW", true))
                return;
            m_pMainForm.ExecutePlugin("InvPlugin", "QINVI99", 0, "", "", "", "", "", "", "", ""); 
        }
        // 定制布局
        private void ReLayoutFace()
        {
            // Hides one button pair and two arrow images, then turns buttons 4 and 5 into tall
            // tiles with the image above the text. For example, vistaButton4 moves from (323,112)
            // at 96x35 to (250,80) at 96x77, and vistaButton5 moves from (254,212) at 103x31 to
            // (250,210) at 96x77, so the two stack in one column.
            vistaButton3.Visible = false;
            vistaButton14.Visible = false;
            pictureBox3.Visible = false;
            pictureBox4.Visible = false;
            vistaButton4.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            vistaButton4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            vistaButton4.ImageSize = new System.Drawing.Size(60, 60);
            vistaButton4.Left = 250;
            vistaButton4.Top = 80;
            vistaButton4.Width = 96;
            vistaButton4.Height = 77;
            vistaButton5.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            vistaButton5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            vistaButton5.ImageSize = new System.Drawing.Size(60, 60);
            vistaButton5.Left = 250;
            vistaButton5.Top = 210;
            vistaButton5.Width = 96;
            vistaButton5.Height = 77;
        }
        // 客户
        private void vistaButton2_Click(object sender, EventArgs e)
        {
            m_pMainForm.ExecutePlugin("CopPlugin", "COPI01", 0, "", "", "", "", "", "", "", ""); 
        }
        // 报价单
        private void vistaButton3_Click(object sender, EventArgs e)
        {
            m_pMainForm.ExecutePlugin("CopPlugin", "COPI14", 0, "", "", "", "", "", "", "", ""); 
        }
        // 销售订单
        private void vistaButton14_Click(object sender, EventArgs e)
        {
            m_pMainForm.ExecutePlugin("CopPlugin", "COPI07", 0, "", "", "", "", "", "", "", ""); 
        }
        // 销售出库
        private void vistaButton4_Click(object sender, EventArgs e)
        {
            m_pMainForm.ExecutePlugin("CopPlugin", "COPI09", 0, "", "", "", "", "", "", "", ""); 
        }
        // 销售退货
        private void vistaButton5_Click(object sender, EventArgs e)
        {
            m_pMainForm.ExecutePlugin("CopPlugin", "COPI11", 0, "", "", "", "", "", "", "", ""); 
        }
        // 积分兑现设置
        private void vistaButton13_Click(object sender, EventArgs e)
        {
            // The right checked here is SETTING on COPI04, while the screen opened is COPI20.
            if (!m_pMainForm.GetClassQuanXian("COPI04", "SETTING", true))
                return;
            m_pMainForm.ExecutePlugin("CopPlugin", "COPI20", 0, "", "", "", "", "", "", "", ""); 
        }
        // 促销
        private void vistaButton15_Click(object sender, EventArgs e)
        {
            if (!m_pMainForm.GetClassQuanXian("COPI03", "VIEW", true))
                return;
            m_pMainForm.ExecutePlugin("CopPlugin", "COPI03", 0, "", "", "", "", "", "", "", ""); 
        }
        // POS销售
        private void vistaButton12_Click(object sender, EventArgs e)
        {
            m_pMainForm.ExecutePlugin("CopPlugin", "COPI05", 0, "", "", "", "", "", "", "", ""); 
        }
        // 积分兑现
        private void vistaButton11_Click(object sender, EventArgs e)
        {
            if (!m_pMainForm.GetClassQuanXian("COPI04", "VIEW", true))
                return;
            m_pMainForm.ExecutePlugin("CopPlugin", "COPI04", 0, "", "", "", "", "", "", "", ""); 
        }

        private void CopForm_Load(object sender, EventArgs e)
        {

        }
        // 交接班
        private void vistaButton6_Click(object sender, EventArgs e)
        {
            // 交接班
            ERP.Plugins.IPluginReturn pReturn = m_pMainForm.ExecutePlugin("ActPlugin", "ACTI08", 0, "", "", "", "", "", "", "", "");
            // Only a successful shift change re-logs in, passing the plugin's first result string
            // to MainFrame.OnReLogin; otherwise the form stays as it is.
            if (pReturn.ResultOK)
            {
                // 重新登录
                m_pMainForm.OnReLogin(pReturn.ResultString1);
            }
        }
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose and only when it exists; the base
            // call then disposes the form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds all controls and wires Click handlers for buttons 1 to 6 and 11 to 15. Picture
        /// boxes are wrapped in BeginInit/EndInit and layout is suspended, so the property changes
        /// apply as one batch at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.vistaButton4 = new UILibrary.WinControls.VistaButton();
            this.vistaButton5 = new UILibrary.WinControls.VistaButton();
            this.vistaButton7 = new UILibrary.WinControls.VistaButton();
            this.vistaButton8 = new UILibrary.WinControls.VistaButton();
            this.vistaButton9 = new UILibrary.WinControls.VistaButton();
            this.vistaButton11 = new UILibrary.WinControls.VistaButton();
            this.vistaButton12 = new UILibrary.WinControls.VistaButton();
            this.vistaButton13 = new UILibrary.WinControls.VistaButton();
            this.vistaButton14 = new UILibrary.WinControls.VistaButton();
            this.vistaButton15 = new UILibrary.WinControls.VistaButton();
            this.vistaButton16 = new UILibrary.WinControls.VistaButton();
            this.pictureBox2 = new global::System.Windows.Forms.PictureBox();
            this.pictureBox3 = new global::System.Windows.Forms.PictureBox();
            this.pictureBox4 = new global::System.Windows.Forms.PictureBox();
            this.pictureBox1 = new global::System.Windows.Forms.PictureBox();
            this.vistaButton6 = new UILibrary.WinControls.VistaButton();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton1.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton1.ButtonChecked = false;
            this.vistaButton1.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton1.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton1.ButtonText = "库存查询";
            this.vistaButton1.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton1.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton1.Image = global::ErpKernel.Properties.Resources.INVI99;
            this.vistaButton1.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
            this.vistaButton1.ImageSize = new global::System.Drawing.Size(60, 60);
            this.vistaButton1.Location = new global::System.Drawing.Point(56, 146);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.OverImage = global::ErpKernel.Properties.Resources.INVI99_O;
            this.vistaButton1.Size = new global::System.Drawing.Size(100, 85);
            this.vistaButton1.TabIndex = 0;
            this.vistaButton1.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton1.Click += new global::System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton2.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton2.ButtonChecked = false;
            this.vistaButton2.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton2.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton2.ButtonText = "客 户";
            this.vistaButton2.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton2.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton2.Image = global::ErpKernel.Properties.Resources.Customer;
            this.vistaButton2.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
            this.vistaButton2.ImageSize = new global::System.Drawing.Size(60, 58);
            this.vistaButton2.Location = new global::System.Drawing.Point(447, 146);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.OverImage = global::ErpKernel.Properties.Resources.Customer_O;
            this.vistaButton2.Size = new global::System.Drawing.Size(100, 85);
            this.vistaButton2.TabIndex = 0;
            this.vistaButton2.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.vistaButton2.Click += new global::System.EventHandler(this.vistaButton2_Click);
            // 
            // vistaButton3
            // 
            this.vistaButton3.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton3.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton3.ButtonChecked = false;
            this.vistaButton3.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton3.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton3.ButtonText = "报价单  ";
            this.vistaButton3.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton3.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton3.Image = global::ErpKernel.Properties.Resources.prices_e;
            this.vistaButton3.ImageSize = new global::System.Drawing.Size(28, 28);
            this.vistaButton3.Location = new global::System.Drawing.Point(198, 55);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.OverImage = global::ErpKernel.Properties.Resources.prices_e_O;
            this.vistaButton3.Size = new global::System.Drawing.Size(96, 35);
            this.vistaButton3.TabIndex = 0;
            this.vistaButton3.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.vistaButton3.Click += new global::System.EventHandler(this.vistaButton3_Click);
            // 
            // vistaButton4
            // 
            this.vistaButton4.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton4.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton4.ButtonChecked = false;
            this.vistaButton4.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton4.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton4.ButtonText = "销售出库 ";
            this.vistaButton4.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton4.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton4.Image = global::ErpKernel.Properties.Resources.COPI07;
            this.vistaButton4.ImageSize = new global::System.Drawing.Size(28, 28);
            this.vistaButton4.Location = new global::System.Drawing.Point(323, 112);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.OverImage = global::ErpKernel.Properties.Resources.COPI07_O;
            this.vistaButton4.Size = new global::System.Drawing.Size(96, 35);
            this.vistaButton4.TabIndex = 0;
            this.vistaButton4.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.vistaButton4.Click += new global::System.EventHandler(this.vistaButton4_Click);
            // 
            // vistaButton5
            // 
            this.vistaButton5.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton5.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton5.ButtonChecked = false;
            this.vistaButton5.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton5.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton5.ButtonText = "销售退货  ";
            this.vistaButton5.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton5.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton5.Image = global::ErpKernel.Properties.Resources.COPI11;
            this.vistaButton5.Location = new global::System.Drawing.Point(254, 212);
            this.vistaButton5.Name = "vistaButton5";
            this.vistaButton5.OverImage = global::ErpKernel.Properties.Resources.COPI11_O;
            this.vistaButton5.Size = new global::System.Drawing.Size(103, 31);
            this.vistaButton5.TabIndex = 0;
            this.vistaButton5.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.vistaButton5.Click += new global::System.EventHandler(this.vistaButton5_Click);
            // 
            // vistaButton7
            // 
            this.vistaButton7.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton7.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton7.ButtonChecked = false;
            this.vistaButton7.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton7.ButtonColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(202)))), ((int)(((byte)(0)))));
            this.vistaButton7.ButtonText = "销售出库查询";
            this.vistaButton7.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton7.GlowColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(189)))), ((int)(((byte)(141)))));
            this.vistaButton7.Location = new global::System.Drawing.Point(195, -7);
            this.vistaButton7.Name = "vistaButton7";
            this.vistaButton7.Size = new global::System.Drawing.Size(107, 31);
            this.vistaButton7.TabIndex = 0;
            this.vistaButton7.Visible = false;
            // 
            // vistaButton8
            // 
            this.vistaButton8.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton8.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton8.ButtonChecked = false;
            this.vistaButton8.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton8.ButtonColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(202)))), ((int)(((byte)(0)))));
            this.vistaButton8.ButtonText = "销售退货查询";
            this.vistaButton8.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton8.GlowColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(189)))), ((int)(((byte)(141)))));
            this.vistaButton8.Location = new global::System.Drawing.Point(314, -7);
            this.vistaButton8.Name = "vistaButton8";
            this.vistaButton8.Size = new global::System.Drawing.Size(96, 31);
            this.vistaButton8.TabIndex = 0;
            this.vistaButton8.Visible = false;
            // 
            // vistaButton9
            // 
            this.vistaButton9.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton9.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton9.ButtonChecked = false;
            this.vistaButton9.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton9.ButtonColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(202)))), ((int)(((byte)(0)))));
            this.vistaButton9.ButtonText = "历史价查询";
            this.vistaButton9.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton9.GlowColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(189)))), ((int)(((byte)(141)))));
            this.vistaButton9.Location = new global::System.Drawing.Point(93, -7);
            this.vistaButton9.Name = "vistaButton9";
            this.vistaButton9.Size = new global::System.Drawing.Size(85, 31);
            this.vistaButton9.TabIndex = 0;
            this.vistaButton9.Visible = false;
            // 
            // vistaButton11
            // 
            this.vistaButton11.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton11.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton11.ButtonChecked = false;
            this.vistaButton11.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton11.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton11.ButtonText = "积分兑现 ";
            this.vistaButton11.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton11.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton11.Image = global::ErpKernel.Properties.Resources.girtf;
            this.vistaButton11.Location = new global::System.Drawing.Point(316, 325);
            this.vistaButton11.Name = "vistaButton11";
            this.vistaButton11.OverImage = global::ErpKernel.Properties.Resources.girtf_O;
            this.vistaButton11.Size = new global::System.Drawing.Size(102, 31);
            this.vistaButton11.TabIndex = 0;
            this.vistaButton11.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.vistaButton11.Click += new global::System.EventHandler(this.vistaButton11_Click);
            // 
            // vistaButton12
            // 
            this.vistaButton12.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton12.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton12.ButtonChecked = false;
            this.vistaButton12.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton12.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton12.ButtonText = "POS销售  ";
            this.vistaButton12.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton12.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton12.Image = global::ErpKernel.Properties.Resources.POS;
            this.vistaButton12.ImageSize = new global::System.Drawing.Size(32, 32);
            this.vistaButton12.Location = new global::System.Drawing.Point(56, 283);
            this.vistaButton12.Name = "vistaButton12";
            this.vistaButton12.OverImage = global::ErpKernel.Properties.Resources.POS_O;
            this.vistaButton12.Size = new global::System.Drawing.Size(109, 31);
            this.vistaButton12.TabIndex = 0;
            this.vistaButton12.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.vistaButton12.Click += new global::System.EventHandler(this.vistaButton12_Click);
            // 
            // vistaButton13
            // 
            this.vistaButton13.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton13.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton13.ButtonChecked = false;
            this.vistaButton13.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton13.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton13.ButtonText = "积分兑现设置";
            this.vistaButton13.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton13.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton13.Image = global::ErpKernel.Properties.Resources.girtfSetting;
            this.vistaButton13.Location = new global::System.Drawing.Point(447, 325);
            this.vistaButton13.Name = "vistaButton13";
            this.vistaButton13.OverImage = global::ErpKernel.Properties.Resources.girtfSetting_O;
            this.vistaButton13.Size = new global::System.Drawing.Size(114, 31);
            this.vistaButton13.TabIndex = 0;
            this.vistaButton13.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.vistaButton13.Click += new global::System.EventHandler(this.vistaButton13_Click);
            // 
            // vistaButton14
            // 
            this.vistaButton14.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton14.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton14.ButtonChecked = false;
            this.vistaButton14.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton14.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton14.ButtonText = "销售订单 ";
            this.vistaButton14.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton14.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton14.Image = global::ErpKernel.Properties.Resources.Prices;
            this.vistaButton14.Location = new global::System.Drawing.Point(198, 112);
            this.vistaButton14.Name = "vistaButton14";
            this.vistaButton14.OverImage = global::ErpKernel.Properties.Resources.Prices_0;
            this.vistaButton14.Size = new global::System.Drawing.Size(98, 35);
            this.vistaButton14.TabIndex = 0;
            this.vistaButton14.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.vistaButton14.Click += new global::System.EventHandler(this.vistaButton14_Click);
            // 
            // vistaButton15
            // 
            this.vistaButton15.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton15.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton15.ButtonChecked = false;
            this.vistaButton15.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton15.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton15.ButtonText = "促销管理 ";
            this.vistaButton15.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton15.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton15.Image = global::ErpKernel.Properties.Resources.cxiao;
            this.vistaButton15.ImageSize = new global::System.Drawing.Size(36, 36);
            this.vistaButton15.Location = new global::System.Drawing.Point(176, 325);
            this.vistaButton15.Name = "vistaButton15";
            this.vistaButton15.OverImage = global::ErpKernel.Properties.Resources.cxiao_O;
            this.vistaButton15.Size = new global::System.Drawing.Size(111, 31);
            this.vistaButton15.TabIndex = 0;
            this.vistaButton15.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.vistaButton15.Click += new global::System.EventHandler(this.vistaButton15_Click);
            // 
            // vistaButton16
            // 
            this.vistaButton16.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton16.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton16.ButtonChecked = false;
            this.vistaButton16.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton16.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton16.ButtonText = "交接班";
            this.vistaButton16.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton16.GlowColor = global::System.Drawing.Color.MintCream;
            this.vistaButton16.Location = new global::System.Drawing.Point(-3, -7);
            this.vistaButton16.Name = "vistaButton16";
            this.vistaButton16.Size = new global::System.Drawing.Size(90, 31);
            this.vistaButton16.TabIndex = 2;
            this.vistaButton16.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = global::System.Drawing.Color.Transparent;
            this.pictureBox2.BackgroundImage = global::ErpKernel.Properties.Resources.ToLeft;
            this.pictureBox2.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox2.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox2.InitialImage = null;
            this.pictureBox2.Location = new global::System.Drawing.Point(194, 186);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new global::System.Drawing.Size(225, 16);
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = global::System.Drawing.Color.Transparent;
            this.pictureBox3.BackgroundImage = global::ErpKernel.Properties.Resources.ToDown;
            this.pictureBox3.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox3.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox3.InitialImage = null;
            this.pictureBox3.Location = new global::System.Drawing.Point(236, 93);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new global::System.Drawing.Size(17, 17);
            this.pictureBox3.TabIndex = 6;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = global::System.Drawing.Color.Transparent;
            this.pictureBox4.BackgroundImage = global::ErpKernel.Properties.Resources.ToRightShort;
            this.pictureBox4.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox4.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox4.InitialImage = null;
            this.pictureBox4.Location = new global::System.Drawing.Point(302, 122);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new global::System.Drawing.Size(15, 17);
            this.pictureBox4.TabIndex = 3;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = global::System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = global::ErpKernel.Properties.Resources.ToRight;
            this.pictureBox1.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new global::System.Drawing.Point(194, 158);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new global::System.Drawing.Size(225, 17);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // vistaButton6
            // 
            this.vistaButton6.BackColor = global::System.Drawing.Color.Transparent;
            this.vistaButton6.BaseColor = global::System.Drawing.Color.Transparent;
            this.vistaButton6.ButtonChecked = false;
            this.vistaButton6.ButtonCheckedBackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton6.ButtonColor = global::System.Drawing.Color.LightBlue;
            this.vistaButton6.ButtonText = "交接班   ";
            this.vistaButton6.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton6.GlowColor = global::System.Drawing.Color.Lime;
            this.vistaButton6.Image = global::ErpKernel.Properties.Resources.Customer;
            this.vistaButton6.ImageSize = new global::System.Drawing.Size(32, 32);
            this.vistaButton6.Location = new global::System.Drawing.Point(56, 325);
            this.vistaButton6.Name = "vistaButton6";
            this.vistaButton6.OverImage = global::ErpKernel.Properties.Resources.Customer_O;
            this.vistaButton6.Size = new global::System.Drawing.Size(109, 31);
            this.vistaButton6.TabIndex = 0;
            this.vistaButton6.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.vistaButton6.Click += new global::System.EventHandler(this.vistaButton6_Click);
            // 
            // CopForm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ErpKernel.Properties.Resources.contecter;
            this.ClientSize = new global::System.Drawing.Size(613, 385);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.vistaButton16);
            this.Controls.Add(this.vistaButton2);
            this.Controls.Add(this.vistaButton6);
            this.Controls.Add(this.vistaButton12);
            this.Controls.Add(this.vistaButton13);
            this.Controls.Add(this.vistaButton11);
            this.Controls.Add(this.vistaButton9);
            this.Controls.Add(this.vistaButton8);
            this.Controls.Add(this.vistaButton7);
            this.Controls.Add(this.vistaButton15);
            this.Controls.Add(this.vistaButton5);
            this.Controls.Add(this.vistaButton14);
            this.Controls.Add(this.vistaButton4);
            this.Controls.Add(this.vistaButton3);
            this.Controls.Add(this.vistaButton1);
            this.Name = "CopForm";
            this.Text = "CopForm";
            this.Load += new global::System.EventHandler(this.CopForm_Load);
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
