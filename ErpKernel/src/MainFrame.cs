/*
 * Runs the application shell. The constructor reads settings from the executable's config file,
 * opens the database, fills the shared IPluginContext with callbacks into this frame and loads the
 * plugin list. OnLoad then pushes the operator into the context, checks the database version and
 * adds the two pages. Every plugin window opens through ExecutePlugin, which writes the call's
 * arguments into that one shared context before PerformAction, whether the call comes from the
 * menu tree, a page or another plugin through evExcutePluginEx. Rights checks read ADMI02 and
 * ADMI00 for m_strErpUserID, which OnReLogin can switch to another operator.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using _DatabaseFactory;
using ERP.Plugins;

namespace ErpKernel
{
    /// <summary>
    /// The main window. It opens the database named in the program's config file, loads the
    /// plugins of the config section "plugins", hands them one IPluginContext, and hosts the sales
    /// and stock pages beside a menu of every other plugin window.
    /// </summary>
    public class MainFrame : Form
    {
        /// <summary>
        /// UpdateDatabase opens the upgrade dialog when the stored SystemInfo version is below
        /// this.
        /// </summary>
        public int m_iNeedDatabaseVer;
        public double m_iVersion;
        public int m_iSystemClass;
        public bool m_bOnlyQT;
        /// <summary>
        /// Key of every rights query, copied into the context by StartSession; OnReLogin replaces
        /// it.
        /// </summary>
        public string m_strErpUserID = "";
        public string m_strErpUserPassword = "";

        /// <summary>
        /// One instance shared by every plugin call; ExecutePlugin overwrites its per-call fields,
        /// so a plugin that calls back into ExecutePlugin finds them changed afterwards.
        /// </summary>
        public IPluginContext m_context = new IPluginContext();
        public PluginCollection m_plugins = new PluginCollection();

        private Configuration m_config;
        private TreeView treeMenu;
        private TabControl tabPages;

        /// <summary>
        /// The windows that no page button opens: group, caption, plugin, FormIndex.
        /// </summary>
        private static readonly string[,] m_menu =
        {
            { "采购管理", "供应商", "PurPlugin", "PURI01" },
            { "采购管理", "采购报价单", "PurPlugin", "PURI14" },
            { "采购管理", "采购订单", "PurPlugin", "PURI07" },
            { "采购管理", "采购入库单", "PurPlugin", "PURI09" },
            { "采购管理", "进货单模版", "PurPlugin", "PURI16" },
            { "采购管理", "采购退货单", "PurPlugin", "PURI11" },
            { "采购管理", "采购入库查询", "PurPlugin", "PURI09Q" },
            { "采购管理", "采购计划", "PurPlugin", "PURI09G" },
            { "库存管理", "商品资料", "InvPlugin", "INVI15" },
            { "库存管理", "商品查询", "InvPlugin", "INVI15Q" },
            { "库存管理", "INVI15MX", "InvPlugin", "INVI15MX" },
            { "库存管理", "导入商品", "InvPlugin", "IMPORT_DATA" },
            { "库存管理", "INVI14", "InvPlugin", "INVI14" },
            { "库存管理", "INVI11", "InvPlugin", "INVI11" },
            { "库存管理", "INVI10", "InvPlugin", "INVI10" },
            { "库存管理", "INVI13", "InvPlugin", "INVI13" },
            { "库存管理", "CMSI09", "InvPlugin", "CMSI09" },
            { "库存管理", "CMSI08", "InvPlugin", "CMSI08" },
            { "库存管理", "CMSI04", "InvPlugin", "CMSI04" },
            { "现金管理", "收支项目", "ActPlugin", "ACTI01" },
            { "现金管理", "资金帐户", "ActPlugin", "ACTI02" },
            { "现金管理", "ACTI03", "ActPlugin", "ACTI03" },
            { "现金管理", "ACTI04", "ActPlugin", "ACTI04" },
            { "现金管理", "ACTI97", "ActPlugin", "ACTI97" },
            { "现金管理", "收支单", "ActPlugin", "ACTI98" },
            { "现金管理", "现金日记账", "ActPlugin", "INVI100" },
            { "现金管理", "ACTQ01", "ActPlugin", "ACTQ01" },
            { "现金管理", "ACTQ02", "ActPlugin", "ACTQ02" },
            { "现金管理", "成本计算", "ActPlugin", "CALCPRICE" },
            { "系统管理", "编码原则", "CmsPlugin", "CODING" },
            { "系统管理", "会员等级", "CmsPlugin", "CMSI03" },
            { "系统管理", "系统设置", "CmsPlugin", "SET_ALL" },
            { "系统管理", "CMSI10", "CmsPlugin", "CMSI10" },
            { "系统管理", "操作员权限", "AdmPlugin", "ADMI01" },
        };

        public MainFrame(int systemClass)
        {
            m_iSystemClass = systemClass;
            // Both GetConfigValue and SetConfigString work on this file next to the executable, so
            // saved settings persist between runs.
            m_config = ConfigurationManager.OpenExeConfiguration(typeof(MainFrame).Assembly.Location);

            DatabaseFactory factory = new DatabaseFactory(GetConfigValue("DatabaseName"), GetConfigValue("DatabaseUser"),
                GetConfigValue("DatabasePassword"), GetConfigValue("DatabaseServer"), 1);
            m_context.m_IDataBase = factory.CreateIDatabase();
            m_context.m_pGlobalFuntions = new GlobalFunction();
            m_context.m_pGlobalFuntions.SetContext(m_context);
            m_context.IsAccessDatabase = false;
            m_context.SystemClass = systemClass;
            m_context.DatabaseName = GetConfigValue("DatabaseName");
            // These delegates let plugins open other plugins, check rights and read or write
            // settings through this frame.
            m_context.evExcutePluginEx = ExecutePlugin;
            m_context.evGetUserQuanXian = GetClassQuanXian;
            m_context.GetConfigValue = GetConfigValue;
            m_context.SetConfigString = SetConfigString;

            XmlDocument doc = new XmlDocument();
            doc.Load(m_config.FilePath);
            XmlNode section = doc.SelectSingleNode("/configuration/plugins");
            if (section != null)
            {
                // Without a plugins section the collection stays empty, and every ExecutePlugin
                // call returns a default IPluginReturn.
                m_plugins = (PluginCollection)new PluginSectionHandler().Create(null, null, section);
            }

            InitializeComponent();
        }

        public string GetConfigValue(string strName)
        {
            KeyValueConfigurationElement item = m_config.AppSettings.Settings[strName];
            // A missing key reads as an empty string, so callers never see null.
            return item == null ? "" : item.Value;
        }

        public void SetConfigString(string strName, string strValue)
        {
            if (m_config.AppSettings.Settings[strName] == null)
            {
                m_config.AppSettings.Settings.Add(strName, strValue);
            }
            else
            {
                m_config.AppSettings.Settings[strName].Value = strValue;
            }
            // Every call writes the file; Modified saves only the changed settings.
            m_config.Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// Opens formIndex of the plugin named pluginName with the given strings; a plugin that is
        /// not loaded gives a return whose ResultOK is false.
        /// </summary>
        public IPluginReturn ExecutePlugin(string pluginName, string formIndex, int fromWhere = 0, string T1 = "", string T2 = "", string T3 = "", string T4 = "", string T5 = "", string T6 = "", string T7 = "", string T8 = "")
        {
            foreach (IPlugin plugin in m_plugins)
            {
                if (plugin.Name == pluginName)
                {
                    // Every field is assigned on each call, so arguments left at their defaults
                    // reset to empty and values from an earlier call never carry over.
                    m_context.CurrentPluginName = pluginName;
                    m_context.FormIndex = formIndex;
                    m_context.FromWhere = fromWhere;
                    m_context.TransString1 = T1;
                    m_context.TransString2 = T2;
                    m_context.TransString3 = T3;
                    m_context.TransString4 = T4;
                    m_context.TransString5 = T5;
                    m_context.TransString6 = T6;
                    m_context.TransString7 = T7;
                    m_context.TransString8 = T8;
                    // The first plugin with a matching Name handles the call; a null return is
                    // replaced so callers can read ResultOK.
                    return plugin.PerformAction(m_context) ?? new IPluginReturn();
                }
            }
            return new IPluginReturn();
        }

        /// <summary>
        /// True when the operator holds the menu right of strClass (ADMI02, MF003=0) and the detail
        /// right checkType (ADMI02, MF003=1; without a row of the operator's, ADMI00's default).
        /// A class of "" asks the rights held on the menu's root.
        /// </summary>
        public bool GetClassQuanXian(string strClass, string checkType, bool bShowMsg = true)
        {
            if (strClass == "")
            {
                // Rights of no one window (QADMIN) stand on the menu's root; asking them is no gate.
                strClass = "ROOT";
                bShowMsg = false;
            }
            bool bAllowed = false;
            // Step one: the operator's menu row for the class (MF003=0) must hold MF005 '1'. With
            // no row or any other value the answer is false, and the second query never runs.
            DataSet ds = m_context.m_IDataBase.GetDataSet("select MF005 from ADMI02 where MF001=@p0 AND MF002=@p1 AND MF003=0", 0, m_strErpUserID, strClass);
            if (ds != null && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0][0].ToString() == "1")
            {
                ds = m_context.m_IDataBase.GetDataSet("SELECT MF005,MJ004 FROM ADMI00 LEFT JOIN ADMI02 ON (ADMI02.MF004=ADMI00.MJ002 AND MF003=1 AND MF001=@p0 AND MF002=@p1) WHERE MJ002=@p2", 0, m_strErpUserID, strClass, checkType);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    string strOwn = ds.Tables[0].Rows[0][0].ToString();
                    // When the operator has no detail row, the left join leaves MF005 as DBNull,
                    // which reads as '', and ADMI00's MJ004 decides. E.g. MF005 null with MJ004
                    // '1' allows; MF005 '0' with MJ004 '1' refuses.
                    bAllowed = (strOwn == "" ? ds.Tables[0].Rows[0][1].ToString() : strOwn) == "1";
                }
            }
            if (!bAllowed && bShowMsg)
            {
                // The message appears only on refusal and only while bShowMsg is still true.
                m_context.MessageBoxEx("您没有此功能的权限!", "提示", "0");
            }
            return bAllowed;
        }

        /// <summary>
        /// Asks for the password of strUserID (the operator taking over the shift) and works on as
        /// that operator once the login succeeds.
        /// </summary>
        public void OnReLogin(string strUserID)
        {
            LoginForm frmLogin = new LoginForm(this, m_iSystemClass, m_iVersion);
            frmLogin.m_strUseID = strUserID ?? "";
            // A cancelled or refused login leaves the current operator and the saved setting as
            // they were.
            if (frmLogin.DoModal() == LoginForm.LOGIN_OK)
            {
                // The account is saved first, so the next login dialog prefills it.
                SetConfigString("LastLoginAccount", frmLogin.m_strUseID);
                m_strErpUserID = frmLogin.m_strUseID;
                m_strErpUserPassword = frmLogin.m_strPassword;
                StartSession();
            }
        }

        /// <summary>
        /// Reads the database version and, below m_iNeedDatabaseVer, runs the upgrade.
        /// </summary>
        public void UpdateDatabase()
        {
            DataSet ds = m_context.m_IDataBase.GetDataSet("select S_0001 from SystemInfo where S_CLASS='VERSION'");
            int iCurVer = 0;
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // A missing row or a non-numeric value leaves iCurVer at 0. E.g. a stored '12'
                // with m_iNeedDatabaseVer 13 opens the upgrade dialog, which blocks until it is
                // closed.
                int.TryParse(ds.Tables[0].Rows[0][0].ToString(), out iCurVer);
            }
            if (iCurVer < m_iNeedDatabaseVer)
            {
                new frmUpdateDatabase(m_context, iCurVer, m_iNeedDatabaseVer).ShowDialog();
            }
        }

        private void StartSession()
        {
            // Plugins read the operator from the context, so it must be refreshed whenever the
            // user fields change.
            m_context.ErpUserID = m_strErpUserID;
            m_context.ErpUserPassword = m_strErpUserPassword;
            Text = string.Format("ERP {0} - {1}", m_iVersion, m_strErpUserID);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The context gets the operator before the upgrade dialog opens and before the pages
            // are created, and the pages are built only after any upgrade has finished.
            StartSession();
            UpdateDatabase();
            AddPage("销售管理", new CopForm(this));
            InvForm invForm = new InvForm();
            invForm.m_pMainForm = this;
            AddPage("库存管理", invForm);
            base.OnLoad(e);
        }

        private void AddPage(string strText, ContainerForm page)
        {
            TabPage tabPage = new TabPage(strText);
            // The page is a non-top-level form, so it can be added as a control; it stays hidden
            // until Show is called.
            tabPage.Controls.Add(page);
            tabPages.TabPages.Add(tabPage);
            page.Show();
        }

        private void treeMenu_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNodeEx node = e.Node as TreeNodeEx;
            // Only leaf nodes open a window; group folders are left to the tree's default
            // handling.
            if (node != null && node.NoteStyle == TreeNodeStyle.File)
            {
                ExecutePlugin(node.PluginName, node.FormIndex);
            }
        }

        /// <summary>
        /// Groups are found by node Name and created at their first row, so the tree lists groups
        /// in the order they first appear in m_menu. The tab control is added before the tree so
        /// that the left-docked tree lays out first and the tabs fill what remains.
        /// </summary>
        private void InitializeComponent()
        {
            treeMenu = new TreeView();
            tabPages = new TabControl();
            SuspendLayout();
            for (int i = 0; i < m_menu.GetLength(0); i++)
            {
                TreeNode[] groups = treeMenu.Nodes.Find(m_menu[i, 0], false);
                TreeNode group = groups.Length > 0 ? groups[0] : null;
                if (group == null)
                {
                    group = new TreeNodeEx(TreeNodeStyle.Folder, m_menu[i, 0]);
                    group.Name = m_menu[i, 0];
                    treeMenu.Nodes.Add(group);
                }
                TreeNodeEx item = new TreeNodeEx(TreeNodeStyle.File, m_menu[i, 1]);
                item.PluginName = m_menu[i, 2];
                item.FormIndex = m_menu[i, 3];
                group.Nodes.Add(item);
            }
            treeMenu.ExpandAll();
            treeMenu.Dock = DockStyle.Left;
            treeMenu.Width = 180;
            treeMenu.Name = "treeMenu";
            treeMenu.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeMenu_NodeMouseDoubleClick);
            tabPages.Dock = DockStyle.Fill;
            tabPages.Name = "tabPages";
            Controls.Add(tabPages);
            Controls.Add(treeMenu);
            ClientSize = new Size(1000, 620);
            Name = "MainFrame";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
