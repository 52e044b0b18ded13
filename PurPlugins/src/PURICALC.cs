/*
 * Defines three minimal dialog forms. Each keeps the IPluginContext passed to its constructor and
 * opens as a centred 320×120 window whose title is its class name.
 */
using System.Drawing;
using System.Windows.Forms;
using ERP.Plugins;

namespace PurPlugins
{
    // PURICALC, SPURI09 and MPURI09 have no caller in the tree and no caption, table or SQL that
    // tells what they show: each is an empty dialog with only the members PurPlugin uses.

    public class PURICALC : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        /// <summary>
        /// InitDefaultValue resets this to false; no code here sets it to true.
        /// </summary>
        public bool m_bModify = false;

        public PURICALC(IPluginContext context)
        {
            m_context = context;
            ClientSize = new Size(320, 120);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "PURICALC";
        }

        public void InitDefaultValue()
        {
            m_bModify = false;
        }

        /// <summary>
        /// Accepts three parameters and ignores them, so calling it changes nothing.
        /// </summary>
        public void LoadDataEx(string strParam1, string strParam2, string strParam3)
        {
        }
    }

    public class SPURI09 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        /// <summary>
        /// These public fields keep their initial values, because nothing in this class reads or
        /// writes them after construction.
        /// </summary>
        public bool m_bHadAdd = false;
        public string m_strLastMc001 = "";
        public int m_iDatabaseVersion = 0;
        public string m_strWhere = "";

        public SPURI09(IPluginContext context)
        {
            m_context = context;
            ClientSize = new Size(320, 120);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "SPURI09";
        }
    }

    public class MPURI09 : UILibrary.SkinForm.VistaSkinForm
    {
        public IPluginContext m_context = null;
        public bool m_bHadAdd = false;

        public MPURI09(IPluginContext context)
        {
            m_context = context;
            ClientSize = new Size(320, 120);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "MPURI09";
        }

        /// <summary>
        /// Takes a product id and does nothing with it.
        /// </summary>
        public void GetProductInfo(string strID)
        {
        }
    }
}
