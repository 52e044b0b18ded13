using System;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace InvPlugins
{
    /// <summary>
    /// INVI15MX (InvPlugin). The tree shows nothing of this window's content, so only the
    /// members InvPlugin uses are here; like the other cached windows it hides instead of closing.
    /// </summary>
    public class INVI15MX : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;

        public INVI15MX(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void LoadData()
        {
        }

        private void INVI15MX_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(610, 412);
            this.Name = "INVI15MX";
            this.Text = "INVI15MX";
            this.FormClosing += new FormClosingEventHandler(this.INVI15MX_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
