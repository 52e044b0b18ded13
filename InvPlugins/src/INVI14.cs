using System;
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace InvPlugins
{
    /// <summary>
    /// The code-list dialog InvPlugin opens for INVI14, INVI11, INVI10, INVI13, CMSI09,
    /// CMSI08 and CMSI04 (form types 0 to 6). The tree shows neither the tables nor the columns of
    /// these lists, so only the members InvPlugin uses are here.
    /// </summary>
    public class INVI14 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        public bool m_bDataChanged = false;
        public string m_TextSelect = "";
        private int m_iFormType = 0;
        private int m_iFromWhere = 0;

        public INVI14(IPluginContext context)
        {
            m_context = context;
            InitializeComponent();
        }

        public void SetFormType(int formType, int fromWhere)
        {
            m_iFormType = formType;
            m_iFromWhere = fromWhere;
        }

        public void LoadData()
        {
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(480, 360);
            this.Name = "INVI14";
            this.Text = "INVI14";
            this.ResumeLayout(false);
        }
    }
}
