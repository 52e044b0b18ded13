/*
 * An empty CMSI10 window that hides instead of closing, so the same instance can be shown again.
 */
using System.Drawing;
using System.Windows.Forms;
using UILibrary.SkinForm;
using ERP.Plugins;

namespace CmsPlugins
{
    /// <summary>
    /// CMSI10窗口. 代码中只有CmsPlugin打开它(LoadData, ShowHelpInfo),看不出它的内容,所以只有这些成员.
    /// 关闭时只隐藏,供CmsPlugin再次显示.
    /// </summary>
    public class CMSI10 : VistaSkinForm
    {
        public IPluginContext m_context = null;

        public CMSI10(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void LoadData()
        {
        }

        public void ShowHelpInfo()
        {
        }

        private void CMSI10_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form and its handle alive; only Visible changes.
            e.Cancel = true;
            this.Visible = false;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(520, 360);
            this.Name = "CMSI10";
            this.Text = "CMSI10";
            this.FormClosing += new FormClosingEventHandler(this.CMSI10_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
