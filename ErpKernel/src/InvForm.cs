/*
 * Inventory menu panel: buttons joined by thin picture-box connector lines, each visible button's
 * handler asking the host frame to open an inventory screen through ExecutePlugin with "InvPlugin"
 * and a screen code. Some handlers first call GetClassQuanXian with a code and a right, and return
 * silently when it is false, so no screen opens. The form keeps no state of its own beyond the
 * host reference every handler reads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

using UILibrary.WinControls;
using UILibrary.SkinForm;

namespace ErpKernel
{
	/// <summary>
	/// 该类用于实现仓库管理
	/// </summary>
	public class InvForm : ContainerForm
	{
		/// <summary>
		/// Host frame that runs plugins and checks rights; it must be assigned before any click,
		/// since handlers use it without a null check.
		/// </summary>
		public MainFrame m_pMainForm;

		private VistaButton vistaButton1;
		private VistaButton vistaButton2;
		private VistaButton vistaButton3;
		private VistaButton vistaButton4;
		private VistaButton vistaButton5;
		private VistaButton vistaButton6;
		private VistaButton vistaButton7;
		private VistaButton vistaButton8;
		private VistaButton vistaButton9;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.PictureBox pictureBox1;
		private VistaButton vistaButton10;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.PictureBox pictureBox6;
		private System.Windows.Forms.PictureBox pictureBox7;
		private VistaButton vistaButton11;
		private VistaButton vistaButton12;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public InvForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Buttons 3, 6, 8 and 11 are set invisible, and 6, 8 and 11 get no Click handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.vistaButton1 = new UILibrary.WinControls.VistaButton();
			this.vistaButton2 = new UILibrary.WinControls.VistaButton();
			this.vistaButton3 = new UILibrary.WinControls.VistaButton();
			this.vistaButton4 = new UILibrary.WinControls.VistaButton();
			this.vistaButton5 = new UILibrary.WinControls.VistaButton();
			this.vistaButton6 = new UILibrary.WinControls.VistaButton();
			this.vistaButton7 = new UILibrary.WinControls.VistaButton();
			this.vistaButton8 = new UILibrary.WinControls.VistaButton();
			this.vistaButton9 = new UILibrary.WinControls.VistaButton();
			this.vistaButton10 = new UILibrary.WinControls.VistaButton();
			this.vistaButton11 = new UILibrary.WinControls.VistaButton();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.pictureBox7 = new System.Windows.Forms.PictureBox();
			this.vistaButton12 = new UILibrary.WinControls.VistaButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
			this.SuspendLayout();
			// 
			// vistaButton1
			// 
			this.vistaButton1.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton1.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton1.ButtonChecked = false;
			this.vistaButton1.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton1.ButtonColor = System.Drawing.Color.LightBlue;
			this.vistaButton1.ButtonText = "调库管理  ";
			this.vistaButton1.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton1.GlowColor = System.Drawing.Color.White;
			this.vistaButton1.Image = ErpKernel.Properties.Resources.TiaoKu;
			this.vistaButton1.ImageSize = new System.Drawing.Size(32, 32);
			this.vistaButton1.Location = new System.Drawing.Point(32, 105);
			this.vistaButton1.Name = "vistaButton1";
			this.vistaButton1.OverImage = ErpKernel.Properties.Resources.TiaoKu_O;
			this.vistaButton1.Size = new System.Drawing.Size(120, 40);
			this.vistaButton1.TabIndex = 0;
			this.vistaButton1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.vistaButton1.Click += new System.EventHandler(this.vistaButton1_Click);
			// 
			// vistaButton2
			// 
			this.vistaButton2.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton2.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton2.ButtonChecked = false;
			this.vistaButton2.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton2.ButtonColor = System.Drawing.Color.LightBlue;
			this.vistaButton2.ButtonText = "盘点管理  ";
			this.vistaButton2.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton2.GlowColor = System.Drawing.Color.White;
			this.vistaButton2.Image = ErpKernel.Properties.Resources.computer;
			this.vistaButton2.ImageSize = new System.Drawing.Size(32, 32);
			this.vistaButton2.Location = new System.Drawing.Point(32, 156);
			this.vistaButton2.Name = "vistaButton2";
			this.vistaButton2.OverImage = ErpKernel.Properties.Resources.computer_O;
			this.vistaButton2.Size = new System.Drawing.Size(120, 40);
			this.vistaButton2.TabIndex = 0;
			this.vistaButton2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.vistaButton2.Click += new System.EventHandler(this.vistaButton2_Click);
			// 
			// vistaButton3
			// 
			this.vistaButton3.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton3.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton3.ButtonChecked = false;
			this.vistaButton3.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton3.ButtonColor = System.Drawing.Color.LightBlue;
			this.vistaButton3.ButtonText = "库存期初表  ";
			this.vistaButton3.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton3.GlowColor = System.Drawing.Color.White;
			this.vistaButton3.Image = ErpKernel.Properties.Resources.Writer;
			this.vistaButton3.ImageSize = new System.Drawing.Size(32, 32);
			this.vistaButton3.Location = new System.Drawing.Point(29, 273);
			this.vistaButton3.Name = "vistaButton3";
			this.vistaButton3.OverImage = ErpKernel.Properties.Resources.Writer_O;
			this.vistaButton3.Size = new System.Drawing.Size(129, 40);
			this.vistaButton3.TabIndex = 0;
			this.vistaButton3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.vistaButton3.Visible = false;
			this.vistaButton3.Click += new System.EventHandler(this.vistaButton3_Click);
			// 
			// vistaButton4
			// 
			this.vistaButton4.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton4.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton4.ButtonChecked = false;
			this.vistaButton4.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton4.ButtonColor = System.Drawing.Color.LightBlue;
			this.vistaButton4.ButtonText = "库存查询";
			this.vistaButton4.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton4.GlowColor = System.Drawing.Color.SpringGreen;
			this.vistaButton4.Image = ErpKernel.Properties.Resources.INVI99;
			this.vistaButton4.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.vistaButton4.ImageSize = new System.Drawing.Size(60, 60);
			this.vistaButton4.Location = new System.Drawing.Point(182, 105);
			this.vistaButton4.Name = "vistaButton4";
			this.vistaButton4.OverImage = ErpKernel.Properties.Resources.INVI99_O;
			this.vistaButton4.Size = new System.Drawing.Size(129, 88);
			this.vistaButton4.TabIndex = 0;
			this.vistaButton4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.vistaButton4.Click += new System.EventHandler(this.vistaButton4_Click);
			// 
			// vistaButton5
			// 
			this.vistaButton5.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton5.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton5.ButtonChecked = false;
			this.vistaButton5.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton5.ButtonColor = System.Drawing.Color.LightBlue;
			this.vistaButton5.ButtonText = "仓库设置   ";
			this.vistaButton5.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton5.GlowColor = System.Drawing.Color.White;
			this.vistaButton5.Image = ErpKernel.Properties.Resources.INVI99Setting;
			this.vistaButton5.ImageSize = new System.Drawing.Size(32, 32);
			this.vistaButton5.Location = new System.Drawing.Point(182, 212);
			this.vistaButton5.Name = "vistaButton5";
			this.vistaButton5.OverImage = ErpKernel.Properties.Resources.INVI99Setting_O;
			this.vistaButton5.Size = new System.Drawing.Size(129, 40);
			this.vistaButton5.TabIndex = 0;
			this.vistaButton5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.vistaButton5.Click += new System.EventHandler(this.vistaButton5_Click);
			// 
			// vistaButton6
			// 
			this.vistaButton6.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton6.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton6.ButtonChecked = false;
			this.vistaButton6.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton6.ButtonColor = System.Drawing.Color.FromArgb(210, 202, 0);
			this.vistaButton6.ButtonText = "商品拆分";
			this.vistaButton6.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton6.GlowColor = System.Drawing.Color.FromArgb(255, 189, 141);
			this.vistaButton6.Location = new System.Drawing.Point(273, -5);
			this.vistaButton6.Name = "vistaButton6";
			this.vistaButton6.Size = new System.Drawing.Size(91, 26);
			this.vistaButton6.TabIndex = 0;
			this.vistaButton6.Visible = false;
			// 
			// vistaButton7
			// 
			this.vistaButton7.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton7.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton7.ButtonChecked = false;
			this.vistaButton7.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton7.ButtonColor = System.Drawing.Color.LightBlue;
			this.vistaButton7.ButtonText = "报溢管理   ";
			this.vistaButton7.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton7.GlowColor = System.Drawing.Color.White;
			this.vistaButton7.Image = ErpKernel.Properties.Resources.invi99_1;
			this.vistaButton7.ImageSize = new System.Drawing.Size(32, 32);
			this.vistaButton7.Location = new System.Drawing.Point(346, 105);
			this.vistaButton7.Name = "vistaButton7";
			this.vistaButton7.OverImage = ErpKernel.Properties.Resources.invi99__O1;
			this.vistaButton7.Size = new System.Drawing.Size(125, 40);
			this.vistaButton7.TabIndex = 0;
			this.vistaButton7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.vistaButton7.Click += new System.EventHandler(this.vistaButton7_Click);
			// 
			// vistaButton8
			// 
			this.vistaButton8.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton8.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton8.ButtonChecked = false;
			this.vistaButton8.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton8.ButtonColor = System.Drawing.Color.FromArgb(210, 202, 0);
			this.vistaButton8.ButtonText = "商品合并";
			this.vistaButton8.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton8.GlowColor = System.Drawing.Color.FromArgb(255, 189, 141);
			this.vistaButton8.Location = new System.Drawing.Point(148, -5);
			this.vistaButton8.Name = "vistaButton8";
			this.vistaButton8.Size = new System.Drawing.Size(100, 26);
			this.vistaButton8.TabIndex = 0;
			this.vistaButton8.Visible = false;
			// 
			// vistaButton9
			// 
			this.vistaButton9.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton9.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton9.ButtonChecked = false;
			this.vistaButton9.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton9.ButtonColor = System.Drawing.Color.LightBlue;
			this.vistaButton9.ButtonText = "报损管理   ";
			this.vistaButton9.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton9.GlowColor = System.Drawing.Color.White;
			this.vistaButton9.Image = ErpKernel.Properties.Resources.invi99_;
			this.vistaButton9.ImageSize = new System.Drawing.Size(32, 32);
			this.vistaButton9.Location = new System.Drawing.Point(346, 156);
			this.vistaButton9.Name = "vistaButton9";
			this.vistaButton9.OverImage = ErpKernel.Properties.Resources.invi99__O;
			this.vistaButton9.Size = new System.Drawing.Size(125, 40);
			this.vistaButton9.TabIndex = 0;
			this.vistaButton9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.vistaButton9.Click += new System.EventHandler(this.vistaButton9_Click);
			// 
			// vistaButton10
			// 
			this.vistaButton10.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton10.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton10.ButtonChecked = false;
			this.vistaButton10.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton10.ButtonColor = System.Drawing.Color.LightBlue;
			this.vistaButton10.ButtonText = "库存预警查询 ";
			this.vistaButton10.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton10.GlowColor = System.Drawing.Color.White;
			this.vistaButton10.Image = ErpKernel.Properties.Resources.invi99Alarm;
			this.vistaButton10.ImageSize = new System.Drawing.Size(32, 32);
			this.vistaButton10.Location = new System.Drawing.Point(182, 273);
			this.vistaButton10.Name = "vistaButton10";
			this.vistaButton10.OverImage = ErpKernel.Properties.Resources.invi99Alarm_O;
			this.vistaButton10.Size = new System.Drawing.Size(129, 40);
			this.vistaButton10.TabIndex = 0;
			this.vistaButton10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.vistaButton10.Click += new System.EventHandler(this.vistaButton10_Click);
			// 
			// vistaButton11
			// 
			this.vistaButton11.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton11.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton11.ButtonChecked = false;
			this.vistaButton11.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton11.ButtonColor = System.Drawing.Color.FromArgb(210, 202, 0);
			this.vistaButton11.ButtonText = "库存变动查询";
			this.vistaButton11.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton11.GlowColor = System.Drawing.Color.FromArgb(255, 189, 141);
			this.vistaButton11.Location = new System.Drawing.Point(29, -5);
			this.vistaButton11.Name = "vistaButton11";
			this.vistaButton11.Size = new System.Drawing.Size(94, 26);
			this.vistaButton11.TabIndex = 0;
			this.vistaButton11.Visible = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox3.BackgroundImage = ErpKernel.Properties.Resources.lineUp;
			this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBox3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox3.InitialImage = null;
			this.pictureBox3.Location = new System.Drawing.Point(245, 85);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(3, 16);
			this.pictureBox3.TabIndex = 8;
			this.pictureBox3.TabStop = false;
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox4.BackgroundImage = ErpKernel.Properties.Resources.line;
			this.pictureBox4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBox4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox4.InitialImage = null;
			this.pictureBox4.Location = new System.Drawing.Point(154, 126);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(24, 5);
			this.pictureBox4.TabIndex = 7;
			this.pictureBox4.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.BackgroundImage = ErpKernel.Properties.Resources.line;
			this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new System.Drawing.Point(154, 173);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(24, 5);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox2.BackgroundImage = ErpKernel.Properties.Resources.line;
			this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBox2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox2.InitialImage = null;
			this.pictureBox2.Location = new System.Drawing.Point(316, 126);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(24, 5);
			this.pictureBox2.TabIndex = 7;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox5
			// 
			this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox5.BackgroundImage = ErpKernel.Properties.Resources.line;
			this.pictureBox5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBox5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox5.InitialImage = null;
			this.pictureBox5.Location = new System.Drawing.Point(316, 173);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(24, 5);
			this.pictureBox5.TabIndex = 7;
			this.pictureBox5.TabStop = false;
			// 
			// pictureBox6
			// 
			this.pictureBox6.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox6.BackgroundImage = ErpKernel.Properties.Resources.lineUp;
			this.pictureBox6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBox6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox6.InitialImage = null;
			this.pictureBox6.Location = new System.Drawing.Point(245, 194);
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.Size = new System.Drawing.Size(3, 16);
			this.pictureBox6.TabIndex = 8;
			this.pictureBox6.TabStop = false;
			// 
			// pictureBox7
			// 
			this.pictureBox7.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox7.BackgroundImage = ErpKernel.Properties.Resources.lineUp;
			this.pictureBox7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBox7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox7.InitialImage = null;
			this.pictureBox7.Location = new System.Drawing.Point(246, 255);
			this.pictureBox7.Name = "pictureBox7";
			this.pictureBox7.Size = new System.Drawing.Size(3, 16);
			this.pictureBox7.TabIndex = 9;
			this.pictureBox7.TabStop = false;
			// 
			// vistaButton12
			// 
			this.vistaButton12.BackColor = System.Drawing.Color.Transparent;
			this.vistaButton12.BaseColor = System.Drawing.Color.Transparent;
			this.vistaButton12.ButtonChecked = false;
			this.vistaButton12.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(156, 188, 220);
			this.vistaButton12.ButtonColor = System.Drawing.Color.LightBlue;
			this.vistaButton12.ButtonText = "重新计算库存  ";
			this.vistaButton12.ForeColor = System.Drawing.Color.FromArgb(64, 0, 0);
			this.vistaButton12.GlowColor = System.Drawing.Color.White;
			this.vistaButton12.Image = ErpKernel.Properties.Resources.Writer;
			this.vistaButton12.ImageSize = new System.Drawing.Size(32, 32);
			this.vistaButton12.Location = new System.Drawing.Point(182, 39);
			this.vistaButton12.Name = "vistaButton12";
			this.vistaButton12.OverImage = ErpKernel.Properties.Resources.Writer_O;
			this.vistaButton12.Size = new System.Drawing.Size(129, 40);
			this.vistaButton12.TabIndex = 0;
			this.vistaButton12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.vistaButton12.Click += new System.EventHandler(this.vistaButton12_Click);
			// 
			// InvForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = ErpKernel.Properties.Resources.contecter;
			this.ClientSize = new System.Drawing.Size(520, 385);
			this.Controls.Add(this.pictureBox7);
			this.Controls.Add(this.pictureBox6);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox5);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.vistaButton9);
			this.Controls.Add(this.vistaButton8);
			this.Controls.Add(this.vistaButton7);
			this.Controls.Add(this.vistaButton6);
			this.Controls.Add(this.vistaButton11);
			this.Controls.Add(this.vistaButton10);
			this.Controls.Add(this.vistaButton5);
			this.Controls.Add(this.vistaButton4);
			this.Controls.Add(this.vistaButton3);
			this.Controls.Add(this.vistaButton12);
			this.Controls.Add(this.vistaButton2);
			this.Controls.Add(this.vistaButton1);
			this.Name = "InvForm";
			this.Text = "InvForm";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
			this.ResumeLayout(false);
		}

		private void vistaButton3_Click(object sender, System.EventArgs e)
		{
			//库存期初
			m_pMainForm.ExecutePlugin("InvPlugin","INVI98");
		}

		private void vistaButton4_Click(object sender, System.EventArgs e) 
		{
			if(!this.m_pMainForm.GetClassQuanXian("INVI99","VIEW"))							
				return;	
			//库存查询
			this.m_pMainForm.ExecutePlugin("InvPlugin","QINVI99");			
		}

		/// <summary>
		/// The right checked is MODIFY on INVI01, while the screen opened is INVI12.
		/// </summary>
		private void vistaButton5_Click(object sender, System.EventArgs e)
		{
			if(!this.m_pMainForm.GetClassQuanXian("INVI01","MODIFY"))							
				return;
			//仓库设置
			this.m_pMainForm.ExecutePlugin("InvPlugin","INVI12");
		}

		private void vistaButton1_Click(object sender, System.EventArgs e)
		{
			//调库	
			m_pMainForm.ExecutePlugin("InvPlugin","INVI95");
		}

		private void vistaButton2_Click(object sender, System.EventArgs e)
		{
			//盘库	
			m_pMainForm.ExecutePlugin("InvPlugin","INVI93");
		}


		private void vistaButton7_Click(object sender, System.EventArgs e)
		{
			//报溢
			m_pMainForm.ExecutePlugin("InvPlugin","INVI91");
		}

		private void vistaButton9_Click(object sender, System.EventArgs e)
		{
			//报损
			m_pMainForm.ExecutePlugin("InvPlugin","INVI89");
		}
		
		/// <summary>
		/// Checks VIEW on INVI99A, then opens the screen coded INVI01.
		/// </summary>
		private void vistaButton10_Click(object sender, System.EventArgs e)
		{
			if(!this.m_pMainForm.GetClassQuanXian("INVI99A","VIEW"))							
				return;	
			//库存预警查询
			m_pMainForm.ExecutePlugin("InvPlugin","INVI01");			
		}

		/// <summary>
		/// Runs with no rights check, like the transfer, count, overage and loss handlers.
		/// </summary>
		private void vistaButton12_Click(object sender, System.EventArgs e)
		{
			//重新计算库存
			m_pMainForm.ExecutePlugin("InvPlugin","INVICALC");
		}		 
	}
}
