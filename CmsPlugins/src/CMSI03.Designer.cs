namespace CmsPlugins
{
    partial class CMSI03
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMSI03));
            this.dataGridViewEx1 = new UILibrary.DataGridViewEx.DataGridViewEx();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            this.vistaButton3 = new UILibrary.WinControls.VistaButton();
            this.vistaButton4 = new UILibrary.WinControls.VistaButton();
            this.vistaButton5 = new UILibrary.WinControls.VistaButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxMax
            // 
            this.pictureBoxMax.Location = new System.Drawing.Point(444, 0);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Location = new System.Drawing.Point(417, 0);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Location = new System.Drawing.Point(470, 0);
            // 
            // dataGridViewEx1
            // 
            this.dataGridViewEx1.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightCyan;
            this.dataGridViewEx1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewEx1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridViewEx1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewEx1.CausesValidation = false;
            this.dataGridViewEx1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEx1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column1,
            this.Column2});
            this.dataGridViewEx1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewEx1.Location = new System.Drawing.Point(12, 41);
            this.dataGridViewEx1.Name = "dataGridViewEx1";
            this.dataGridViewEx1.RowTemplate.Height = 23;
            this.dataGridViewEx1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEx1.Size = new System.Drawing.Size(377, 247);
            this.dataGridViewEx1.TabIndex = 3;
            this.dataGridViewEx1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewEx1_CellContentClick);
            // 
            // Column3
            // 
            this.Column3.HeaderText = "名称";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 140;
            // 
            // Column1
            // 
            this.Column1.FillWeight = 200F;
            this.Column1.HeaderText = "折扣率(%)";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 90;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 120F;
            this.Column2.HeaderText = "备注";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton1.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton1.ButtonChecked = false;
            this.vistaButton1.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton1.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(212)))), ((int)(((byte)(10)))));
            this.vistaButton1.ButtonText = "添加";
            this.vistaButton1.DrawFrameInFlat = false;
            this.vistaButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton1.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton1.Location = new System.Drawing.Point(404, 169);
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new System.Drawing.Size(94, 31);
            this.vistaButton1.TabIndex = 5;
            this.vistaButton1.Visible = false;
            this.vistaButton1.Click += new System.EventHandler(this.vistaButton1_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton2.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton2.ButtonChecked = false;
            this.vistaButton2.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton2.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(212)))), ((int)(((byte)(10)))));
            this.vistaButton2.ButtonText = "修改";
            this.vistaButton2.DrawFrameInFlat = false;
            this.vistaButton2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton2.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton2.Location = new System.Drawing.Point(404, 61);
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new System.Drawing.Size(94, 31);
            this.vistaButton2.TabIndex = 5;
            this.vistaButton2.Click += new System.EventHandler(this.vistaButton2_Click);
            // 
            // vistaButton3
            // 
            this.vistaButton3.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton3.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton3.ButtonChecked = false;
            this.vistaButton3.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton3.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(212)))), ((int)(((byte)(10)))));
            this.vistaButton3.ButtonText = "删除";
            this.vistaButton3.DrawFrameInFlat = false;
            this.vistaButton3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton3.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton3.Location = new System.Drawing.Point(404, 132);
            this.vistaButton3.Name = "vistaButton3";
            this.vistaButton3.Size = new System.Drawing.Size(94, 31);
            this.vistaButton3.TabIndex = 5;
            this.vistaButton3.Visible = false;
            this.vistaButton3.Click += new System.EventHandler(this.vistaButton3_Click);
            // 
            // vistaButton4
            // 
            this.vistaButton4.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton4.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton4.ButtonChecked = false;
            this.vistaButton4.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton4.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(212)))), ((int)(((byte)(10)))));
            this.vistaButton4.ButtonText = "选择";
            this.vistaButton4.DrawFrameInFlat = false;
            this.vistaButton4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton4.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton4.Location = new System.Drawing.Point(404, 257);
            this.vistaButton4.Name = "vistaButton4";
            this.vistaButton4.Size = new System.Drawing.Size(94, 31);
            this.vistaButton4.TabIndex = 5;
            this.vistaButton4.Click += new System.EventHandler(this.vistaButton4_Click);
            // 
            // vistaButton5
            // 
            this.vistaButton5.BackColor = System.Drawing.Color.Transparent;
            this.vistaButton5.BaseColor = System.Drawing.Color.Transparent;
            this.vistaButton5.ButtonChecked = false;
            this.vistaButton5.ButtonCheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(188)))), ((int)(((byte)(220)))));
            this.vistaButton5.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(212)))), ((int)(((byte)(10)))));
            this.vistaButton5.ButtonText = "刷新";
            this.vistaButton5.DrawFrameInFlat = false;
            this.vistaButton5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.vistaButton5.GlowColor = System.Drawing.Color.MintCream;
            this.vistaButton5.Location = new System.Drawing.Point(404, 98);
            this.vistaButton5.Name = "vistaButton5";
            this.vistaButton5.Size = new System.Drawing.Size(94, 31);
            this.vistaButton5.TabIndex = 5;
            this.vistaButton5.Click += new System.EventHandler(this.vistaButton5_Click);
            // 
            // CMSI03
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(516, 309);
            this.Controls.Add(this.dataGridViewEx1);
            this.Controls.Add(this.vistaButton5);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.Controls.Add(this.vistaButton3);
            this.Controls.Add(this.vistaButton4);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CMSI03";
            this.Text = "会员级别";
            this.Load += new System.EventHandler(this.frmUnits_Load);
            this.Controls.SetChildIndex(this.pictureBoxClose, 0);
            this.Controls.SetChildIndex(this.pictureBoxMin, 0);
            this.Controls.SetChildIndex(this.pictureBoxMax, 0);
            this.Controls.SetChildIndex(this.vistaButton4, 0);
            this.Controls.SetChildIndex(this.vistaButton3, 0);
            this.Controls.SetChildIndex(this.vistaButton2, 0);
            this.Controls.SetChildIndex(this.vistaButton1, 0);
            this.Controls.SetChildIndex(this.vistaButton5, 0);
            this.Controls.SetChildIndex(this.dataGridViewEx1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEx1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private UILibrary.DataGridViewEx.DataGridViewEx dataGridViewEx1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
        private UILibrary.WinControls.VistaButton vistaButton3;
        private UILibrary.WinControls.VistaButton vistaButton4;
        private UILibrary.WinControls.VistaButton vistaButton5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
    }
}
