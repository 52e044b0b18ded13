using System;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace ActPlugins
{
    /// <summary>
    /// Opened by ActPlugin "ACTI03" as a reused modeless window. The tree shows nothing of its content,
    /// so it holds only the members ActPlugin calls.
    /// </summary>
    public class ACTI03 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;

        public ACTI03(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void LoadData()
        {
        }

        private void ACTI03_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 420);
            this.Name = "ACTI03";
            this.Text = "ACTI03";
            this.FormClosing += new FormClosingEventHandler(this.ACTI03_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
