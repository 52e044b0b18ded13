using System;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace ActPlugins
{
    /// <summary>
    /// Opened by ActPlugin "ACTQ02" as a reused modeless window. The tree shows nothing of its content,
    /// so it holds only the members ActPlugin calls.
    /// </summary>
    public class ACTQ02 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;

        public ACTQ02(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void LoadData()
        {
        }

        public void AddCheckBox()
        {
        }

        private void ACTQ02_FormClosing(object sender, FormClosingEventArgs e)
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
            this.Name = "ACTQ02";
            this.Text = "ACTQ02";
            this.FormClosing += new FormClosingEventHandler(this.ACTQ02_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
