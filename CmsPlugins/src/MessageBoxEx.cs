/*
 * A modal message dialog. ShowInfo sets the text, icon and buttons and sizes the window before the
 * dialog is shown. Each button carries in its Tag the DialogResult that its click returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UILibrary.SkinForm;

namespace CmsPlugins
{
    /// <summary>
    /// 信息对话框(MSGBOX). 样式"0"只有<确定>,样式"2"询问<是>/<否>;关闭框和Esc返回Cancel.
    /// </summary>
    public class MessageBoxEx : VistaSkinForm
    {
        public MessageBoxEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置标题,信息与按钮,并按信息的长短调整窗口大小
        /// </summary>
        public void ShowInfo(string strMsg, string strTitle, string strButtonNumber)
        {
            // Only "2" gives the Yes/No layout; any other value, including null, gives a single OK
            // button.
            bool bAsk = strButtonNumber == "2";
            this.Text = string.IsNullOrEmpty(strTitle) ? "提示" : strTitle;
            this.label1.Text = strMsg;
            this.pictureBox1.Image = (bAsk ? SystemIcons.Question : SystemIcons.Information).ToBitmap();
            this.vistaButton1.ButtonText = bAsk ? "是" : "确定";
            this.vistaButton1.Tag = bAsk ? DialogResult.Yes : DialogResult.OK;
            this.vistaButton2.Visible = bAsk;

            // Text wraps at 420 pixels. The panel is at least 180 by 36 and at most 360 high, and
            // it scrolls beyond that. Example: a 300 by 40 measurement gives a panel of 324 by 48,
            // a window width of 404, buttons at top 106 with Yes at 114 and No at 206, and a
            // client area of 404 by 146.
            Size size = TextRenderer.MeasureText(strMsg ?? "", this.label1.Font, new Size(420, 0), TextFormatFlags.WordBreak);
            this.label1.Size = new Size(size.Width + 4, size.Height + 4);
            this.panel1.Size = new Size(Math.Max(size.Width + 24, 180), Math.Max(Math.Min(size.Height + 8, 360), 36));
            int width = this.panel1.Right + 20;
            int top = this.panel1.Bottom + 16;
            int buttons = bAsk ? 176 : 84;
            this.vistaButton1.Location = new Point((width - buttons) / 2, top);
            this.vistaButton2.Location = new Point((width - buttons) / 2 + 92, top);
            this.ClientSize = new Size(width, top + 40);
        }

        private void vistaButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = (DialogResult)((Control)sender).Tag;
            this.Close();
        }

        private void MessageBoxEx_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview, set in InitializeComponent, lets the form see Escape even when a button
            // has focus.
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.vistaButton1 = new UILibrary.WinControls.VistaButton();
            this.vistaButton2 = new UILibrary.WinControls.VistaButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Location = new Point(16, 46);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(32, 32);
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new Point(60, 42);
            this.panel1.Name = "panel1";
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(0, 4);
            this.label1.Name = "label1";
            this.label1.UseMnemonic = false;
            // 
            // vistaButton1
            // 
            this.vistaButton1.BackColor = Color.Transparent;
            this.vistaButton1.BaseColor = Color.Transparent;
            this.vistaButton1.ButtonColor = Color.FromArgb(220, 212, 10);
            this.vistaButton1.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton1.GlowColor = Color.MintCream;
            this.vistaButton1.Name = "vistaButton1";
            this.vistaButton1.Size = new Size(84, 28);
            this.vistaButton1.TabIndex = 0;
            this.vistaButton1.Click += new EventHandler(this.vistaButton_Click);
            // 
            // vistaButton2
            // 
            this.vistaButton2.BackColor = Color.Transparent;
            this.vistaButton2.BaseColor = Color.Transparent;
            this.vistaButton2.ButtonColor = Color.FromArgb(220, 212, 10);
            this.vistaButton2.ButtonText = "否";
            this.vistaButton2.ForeColor = Color.FromArgb(64, 0, 0);
            this.vistaButton2.GlowColor = Color.MintCream;
            this.vistaButton2.Name = "vistaButton2";
            this.vistaButton2.Size = new Size(84, 28);
            this.vistaButton2.TabIndex = 1;
            this.vistaButton2.Tag = DialogResult.No;
            this.vistaButton2.Click += new EventHandler(this.vistaButton_Click);
            // 
            // MessageBoxEx
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.vistaButton1);
            this.Controls.Add(this.vistaButton2);
            this.KeyPreview = true;
            this.Name = "MessageBoxEx";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.pictureBoxMax.Visible = false;
            this.pictureBoxMin.Visible = false;
            this.KeyDown += new KeyEventHandler(this.MessageBoxEx_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private PictureBox pictureBox1;
        private Panel panel1;
        private Label label1;
        private UILibrary.WinControls.VistaButton vistaButton1;
        private UILibrary.WinControls.VistaButton vistaButton2;
    }
}
