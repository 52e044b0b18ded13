/*
 * Starts the desktop application: a named mutex stops a second copy from running, a -QT argument
 * sets a flag, and a fixed list of DLLs in the startup folder must all be present. A login dialog
 * then runs modally. Only on success are the version constants, the QT flag and the login
 * credentials copied into the main frame before its message loop runs, after which the mutex is
 * released.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace ErpKernel
{
    static class Program
    {
        /// <summary>
        /// These constants are passed to the login form and copied onto the main frame after login.
        /// </summary>
        public const int m_iNeedDatabaseVer = 2;                //旧版本所需的数据库版本
        public const int m_iSystemClass    = 23;                            //产品型号  23=贸易

        public const double m_iVersion = 5;                     //产品版本
        /// <summary>
        /// Kept in a static field so the mutex stays referenced until Main releases it.
        /// </summary>
        private static Mutex m_Mutex = null;


        /// <summary>
        /// 校验
        /// </summary>
        /// <returns></returns>
        private static bool CheckDllIsExist()
        {
            // Checks each file in the startup folder in turn and returns false at the first one
            // missing, so true means all 19 exist.
            string strPath = "";

            // 需要拷贝的DLL
            strPath = string.Format( "{0}\\_DatabaseFactory.dll", Application.StartupPath );
            if ( !File.Exists( strPath ) )
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\ActPlugins.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\AstPlugins.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\AdmPlugins.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\AxInterop.grbroLib.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\AxInterop.grdesLib.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\AxInterop.grproLib.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\CmsPlugins.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\DalveRa.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\grdes50.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\gregn50.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\Interop.grdesLib.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\Interop.grproLib.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\InvPlugins.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\PluginSDK.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\PrintPlugins.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\PurPlugins.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\UILibrary.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;
            // 需要拷贝的DLL
            strPath = string.Format("{0}\\WsckPlugins.dll", Application.StartupPath);
            if (!File.Exists(strPath))
                return false;

            // Reached only when every file above was found.
            return true;
        }

        /// <summary>
        /// 主函数
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {            
            // Set by the Mutex constructor: true only if this process created the named mutex and
            // now owns it.
            Boolean isNew = false;
            bool bIsQtMode = false;
            m_Mutex = new Mutex(true, "ixdario_erp", out isNew);            

            // Another running process already holds the mutex, so this one shows a notice and
            // exits with code 1.
            if (!isNew)
            {
                MessageBox.Show("已经开启了微方进销存系统的一个实例了!");
                Environment.Exit(1);
            }
            else
            {
                // 接收由主程序传过来的命令行参数                
                if ( args != null && args.Length > 0 )
                {
                    // The match is exact and case-sensitive, so "-qt" does not set the flag, and
                    // later arguments are not read once it is found.
                    for ( int i = 0; i < args.Length; i++ )
                    {
                        if ( args[i] == "-QT" )
                        {
                            bIsQtMode = true;    // 加载 升级包程序\修改包
                            break;
                        }
                    }
                }
                
                // Both calls must come before any window is created, and
                // SetCompatibleTextRenderingDefault throws if a window already exists, so they
                // precede the MainFrame construction below.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                //实例化MainForm
                MainFrame frmMainForm = new MainFrame(m_iSystemClass);

                // 校验主要dll是否存在
                if ( !CheckDllIsExist() )
                {                    
                    MessageBox.Show("缺少运行程序所需要的DLL文件，请重新安装程序!");                   

                    // No message loop is running yet, so return is what actually ends Main here.
                    Application.Exit();
                    return;
                }

                // The login form receives the not-yet-shown main frame along with the product
                // class and version.
                LoginForm frmLogin  = new LoginForm(frmMainForm, m_iSystemClass, m_iVersion);

                // Only LOGIN_OK opens the main window. Any other result falls through to
                // releasing the mutex and ending.
                if (frmLogin.DoModal() == LoginForm.LOGIN_OK)
                {
                    //设置记住登陆账号
                    frmMainForm.SetConfigString("LastLoginAccount",frmLogin.m_strUseID);

                    // These values are assigned before Application.Run, so the main frame has the
                    // version numbers, QT mode and user credentials when it loads.
                    frmMainForm.m_iNeedDatabaseVer = m_iNeedDatabaseVer;
                    frmMainForm.m_iVersion         = m_iVersion;
                    frmMainForm.m_iSystemClass     = m_iSystemClass;
                    frmMainForm.m_bOnlyQT          = bIsQtMode;
                    frmMainForm.m_strErpUserID     = frmLogin.m_strUseID;
                    frmMainForm.m_strErpUserPassword = frmLogin.m_strPassword;

                    // Blocks until the main frame closes, so the mutex release below happens only
                    // after the user has finished.
                    Application.Run( frmMainForm );
                }

                // 释放mutex
                m_Mutex.ReleaseMutex();
            }     
        }
    }
}
