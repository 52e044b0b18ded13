using System;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace InvPlugins
{
    /// <summary>
    /// 导入商品 (InvPlugin IMPORT_DATA). The tree shows nothing of this window's content or of the
    /// file it reads, so only the members InvPlugin uses are here; m_bOK stays false.
    /// </summary>
    public class frmImportProduct : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        public bool m_bOK = false;

        public frmImportProduct(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(480, 240);
            this.Name = "frmImportProduct";
            this.Text = "导入商品";
            this.ResumeLayout(false);
        }
    }
}
