using System;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace ActPlugins
{
    /// <summary>
    /// Opened by ActPlugin "ACTQ01" as a reused modeless window. The tree shows nothing of its content,
    /// so it holds only the members ActPlugin calls.
    /// </summary>
    public class ACTQ01 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;

        public ACTQ01(IPluginContext context)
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

        private void ACTQ01_FormClosing(object sender, FormClosingEventArgs e)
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
            this.Name = "ACTQ01";
            this.Text = "ACTQ01";
            this.FormClosing += new FormClosingEventHandler(this.ACTQ01_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
