namespace PrintPlugins
{
    partial class frmPrintPreview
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrintPreview));
            this.axGRPrintViewer1 = new AxgrproLib.AxGRPrintViewer();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.vistaButton4 = new UILibrary.WinControls.VistaButton();
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.vistaButton5 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axGRPrintViewer1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Location = new System.Drawing.Point(816, 0);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Location = new System.Drawing.Point(789, 0);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Location = new System.Drawing.Point(842, 0);
            // 
            // axGRPrintViewer1
            // 
            this.axGRPrintViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axGRPrintViewer1.Enabled = true;
            this.axGRPrintViewer1.Location = new System.Drawing.Point(7, 28);
            this.axGRPrintViewer1.Name = "axGRPrintViewer1";
            this.axGRPrintViewer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axGRPrintViewer1.OcxState")));
            this.axGRPrintViewer1.Size = new System.Drawing.Size(872, 520);
            this.axGRPrintViewer1.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.vistaButton4);
            this.panel1.Controls.Add(this.vistaButton3);
            this.panel1.Controls.Add(this.vistaButton5);
            this.panel1.Controls.Add(this.vistaButton2);
            this.panel1.Controls.Add(this.vistaButton1);
            this.panel1.Location = new System.Drawing.Point(619, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(260, 46);
            this.panel1.TabIndex = 5;
            // 
            // vistaButton4
            // 
            this.vistaButton4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton4.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton4.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton4.ButtonChecked = false;
            this.vistaButton4.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton4.ButtonText = "还原到默认格式";
            this.vistaButton4.CornerRadius = 2;
            this.vistaButton4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton4.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton4.Location = new System.Drawing.Point(223, 24);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new System.Drawing.Size(33, 19);
            this.vistaButton4.TabIndex = 1;
            this.vistaButton4.Visible = false;
            this.vistaButton4.Click += new System.EventHandler(this.vistaButton4_Click);
            // 
            // vistaButton3
            // 
            this.vistaButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton3.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton3.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton3.ButtonChecked = false;
            this.vistaButton3.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton3.ButtonText = "设计报表格式";
            this.vistaButton3.CornerRadius = 2;
            this.vistaButton3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton3.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton3.Location = new System.Drawing.Point(223, 3);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new System.Drawing.Size(33, 19);
            this.vistaButton3.TabIndex = 1;
            this.vistaButton3.Visible = false;
            this.vistaButton3.Click += new System.EventHandler(this.vistaButton3_Click);
            // 
            // vistaButton5
            // 
            this.vistaButton5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton5.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton5.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton5.ButtonChecked = false;
            this.vistaButton5.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton5.ButtonText = "页面设置";
            this.vistaButton5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton5.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton5.Location = new System.Drawing.Point(102, 9);
            this.vistaButton5.Name = "vistaButton5";
            this.vistaButton5.Size = new System.Drawing.Size(75, 28);
            this.vistaButton5.TabIndex = 0;
            this.vistaButton5.Click += new System.EventHandler(this.vistaButton2_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton2.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton2.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton2.ButtonChecked = false;
            this.vistaButton2.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton2.ButtonText = "到Excel";
            this.vistaButton2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton2.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton2.Location = new System.Drawing.Point(183, 9);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new System.Drawing.Size(77, 28);
            this.vistaButton2.TabIndex = 0;
            this.vistaButton2.Click += new System.EventHandler(this.vistaButton2_Click_1);
            // 
            // vistaButton1
            // 
            this.vistaButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vistaButton1.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton1.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton1.ButtonChecked = false;
            this.vistaButton1.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton1.ButtonText = "打印";
            this.vistaButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton1.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton1.Location = new System.Drawing.Point(3, 9);
            this.vistaButton1.MaximumSize = new System.Drawing.Size(160, 28);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new System.Drawing.Size(93, 28);
            this.vistaButton1.TabIndex = 0;
            this.vistaButton1.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.CheckPathExists = false;
            this.saveFileDialog1.DefaultExt = "XLS";
            this.saveFileDialog1.Title = "请选择要保存的位置:";
            // 
            // frmPrintPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(888, 558);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.axGRPrintViewer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmPrintPreview";
            this.Text = "打印预览";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPrintPreview_FormClosing);
            this.Load += new System.EventHandler(this.frmPrintPreview_Load);
            this.Controls.SetChildIndex(this.axGRPrintViewer1, 0);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axGRPrintViewer1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private AxgrproLib.AxGRPrintViewer axGRPrintViewer1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panel1;
        private UILibrary.WinControls.VistaButton vistaButton4;
        private UILibrary.WinControls.VistaButton vistaButton3;
        private UILibrary.WinControls.VistaButton vistaButton2;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton5;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
