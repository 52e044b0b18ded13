/*
 * Loads a native library from the application folder and binds its exports to delegates, which
 * handle key checks, socket traffic and server requests. Each public wrapper checks its delegate
 * and returns a fixed fallback when the export was not bound. Start registers
 * ProccessCallbackFunction on a local port. That callback decodes every incoming packet into
 * SERVER_RESPONE, passes it to evSocketCallBak and may end the process. SetErpServerInfo stores
 * the values that GetSQLServerPassword, LogoutServer and Respone send, and GetSQLServerPassword
 * also records the SystemClass that LogoutServer reuses. The finalizer logs out and then unloads
 * the library.
 */
using System;
using System.Text;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ERP.DAL;

namespace ERP.Plugins.Key
{
    public class CMySocket
    {
        // key指定的非托管api原型.

        /// <summary>''' 取文本的md5校验码，算法是本公司安全算法，于MD5类似'''  
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private delegate int get_md5_event(string strIN, ref string strOut, string cKey);

        /// <summary>
        /// Module handle returned by LoadLibrary; zero means the load failed, and every export
        /// lookup uses this handle.
        /// </summary>
        private nint m_hDllInstanc;
        private get_md5_event get_md5;
        
        /// <summary>''' 加载DLL'''  
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "LoadLibrary")]
        public static extern nint LoadLibrary(string lpFileName);
        
        /// <summary>''' 返回API的Pointer，使用时使用Marshal.GetDelegateForFunctionPointer转换成具体的API'''  
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", SetLastError = true)]
        public static extern int GetProcAddress(nint hModule, string lpProcName);
        
        /// <summary>''' 释放加载过的DLL'''  
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true)]
        public static extern bool FreeLibrary(nint hModule);

        /// <summary>
        /// Returns null when the export is not found, so a missing export leaves its delegate field
        /// null instead of throwing.
        /// </summary>
        private Delegate GetAddress(nint dllModule, string functionname, Type t)
        {
            // 获得制定函数的地址
            int address;
            Delegate function;
            address = GetProcAddress(m_hDllInstanc, functionname);
            if (address == 0)
                return null;
            function = Marshal.GetDelegateForFunctionPointer(new IntPtr(address), t);
            return function;
        }

        /// <summary>''' 加载动态连接库件，如果加载成功返回TRUE，失败返回FALSE'''  
        /// ''' </summary>  
        /// ''' <returns></returns>  
        public bool LoadLib()
        {
            m_hDllInstanc = LoadLibrary(m_strDllPath);
            // A zero handle means LoadLibrary could not load the library.
            if (((IntPtr)m_hDllInstanc).ToInt32() == 0)
                return false;

            return true;
        }

        /// <summary>''' 释放DLL'''  
        /// </summary>
        public void FreeLib()
        {
            try
            {
                // Any exception from the unload is swallowed, so the finalizer can always finish.
                FreeLibrary(m_hDllInstanc);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The len argument is overwritten: the bytes are decoded with the system default code
        /// page, NULs become spaces, and the decoded text length is used to size both the buffer
        /// and the copy.
        /// </summary>
        public object BytesToStruct2(byte[] buf, int len, System.Type type)
        {
            object rtnStruct;
            // ASCII
            string sBuf = System.Text.Encoding.Default.GetString(buf);
            sBuf = sBuf.Replace('\0', ' ');
            len = sBuf.Length;
            // 分配结构体大小的内存空间  
            IntPtr structPtr = Marshal.AllocHGlobal(len);
            try
            {
                // 将byte数组拷到分配好的内存空间  
                Marshal.Copy(System.Text.Encoding.Default.GetBytes(sBuf), 0, structPtr, len);
                // 将内存空间转换为目标结构体  
                rtnStruct = Marshal.PtrToStructure(structPtr, type);
            }
            finally
            {
                // 释放内存空间  
                Marshal.FreeHGlobal(structPtr);
            }
            return rtnStruct;
        }

        /// <summary>
        /// Copies the first len bytes of buf into unmanaged memory and reads a structure of the
        /// given type from it; len larger than buf.Length makes Marshal.Copy throw, and the memory
        /// is freed in finally even when a step throws.
        /// </summary>
        public object BytesToStruct(byte[] buf, int len, System.Type type)
        {
            object rtnStruct;

            // 分配结构体大小的内存空间  
            IntPtr structPtr = Marshal.AllocHGlobal(len);
            try
            {
                // 将byte数组拷到分配好的内存空间  
                Marshal.Copy(buf, 0, structPtr, len);
                // 将内存空间转换为目标结构体  
                rtnStruct = Marshal.PtrToStructure(structPtr, type);
            }
            finally
            {
                // 释放内存空间  
                Marshal.FreeHGlobal(structPtr);
            }
            return rtnStruct;
        }

        //声明回调包含的参数类型  
        private delegate void ProccessCallback([MarshalAs(UnmanagedType.LPArray, SizeConst = 8010)] byte[] buffer, int size, int type);
        
        /// <summary>
        /// The callback is kept in a field so the delegate stays reachable for as long as the
        /// native library holds the pointer passed to StartSocket.
        /// </summary>
        private ProccessCallback mProccessCallback;
        private string m_strDllPath = "";
        /// <summary>
        /// Host name and port that SendTo and CheckCDKey pass to the native library.
        /// </summary>
        private string m_strServerDNS = "auth.vendor.example";
        private int m_uServerPort = 6680;

        private string m_strErpComPassword = "";
        private string m_strErpServerIP = "";
        /// <summary>
        /// Port used until SetErpServerInfo replaces it; the password and IP start empty.
        /// </summary>
        private int m_iErpServerPort = 3585;

        public CMySocket(IPluginContext context)
        {
            m_context = context;
            mProccessCallback = new ProccessCallback(ProccessCallbackFunction);

            // The library is expected to sit next to the executable, under the lowercased startup
            // path.
            m_strDllPath = System.Windows.Forms.Application.StartupPath.ToLower() + "\\WsckPlugins.dll";

            if (LoadLib())
            {
                // A throw while binding skips the remaining exports, leaving them null, and each
                // wrapper then returns its fallback value.
                try
                {
                    // 静态程序库
                    get_md5 = (get_md5_event) (GetAddress(m_hDllInstanc, "Ast_Open", typeof(get_md5_event)));
                    StartSocket = (Ast_StartSocket_event) (GetAddress(m_hDllInstanc, "Ast_StartSocket", typeof(Ast_StartSocket_event)));
                    CloseSocket = (Ast_CloseSocket_event) (GetAddress(m_hDllInstanc, "Ast_CloseSocket", typeof(Ast_CloseSocket_event)));
                    DnsToIP = (Ast_DnsToIP_event) (GetAddress(m_hDllInstanc, "Ast_DnsToIP", typeof(Ast_DnsToIP_event)));
                    AstSendTo = (Ast_SendTo_event) (GetAddress(m_hDllInstanc, "Ast_SendTo", typeof(Ast_SendTo_event)));
                    AstCheckSN = (Ast_Sum7_event) (GetAddress(m_hDllInstanc, "Ast_Sum7", typeof(Ast_Sum7_event)));
                    AstGetPassword = (Ast_Mod11_event) (GetAddress(m_hDllInstanc, "Ast_Mod11", typeof(Ast_Mod11_event)));
                    AstRespone = (Ast_Mud1_event)(GetAddress(m_hDllInstanc, "Ast_Mud1", typeof(Ast_Mud1_event)));
                }
                catch
                {
                }
            }
        }
        #region 静态程序库
        /// <summary>
        /// 发送数据事件  
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate int Ast_SendTo_event(byte[] lpBuf, uint nBufLen, uint nHostPort, string lpszHostAddress);
        Ast_SendTo_event AstSendTo;

        /// <summary>
        /// 启动通讯程序，uPort=通讯端口号  
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate int Ast_StartSocket_event(uint uPort, ProccessCallback callback);
        Ast_StartSocket_event StartSocket;

        /// <summary>
        /// 程序结束关闭通讯程序  
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate int Ast_CloseSocket_event();
        Ast_CloseSocket_event CloseSocket;

        /// <summary>
        /// DNSToIP解析  
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate int Ast_DnsToIP_event(string strDNS, ref string strIP);
        Ast_DnsToIP_event DnsToIP;
        #endregion

        /// <summary>
        ///  Key安全认证  
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate int Ast_Sum7_event(string strPurID, string strHostSN, string strCustomID, int UserNumber, int IsUsbKey,
                int SystemClass, string strServerIP, int iServerPort);
        Ast_Sum7_event AstCheckSN;

        public delegate int SocketCallBak_event(SERVER_RESPONE srvRespone);

        /// <summary>
        /// Called with each decoded packet before the action is handled; its return value is
        /// ignored.
        /// </summary>
        public SocketCallBak_event evSocketCallBak = null;   //回调函数
        private IPluginContext m_context = null;
        /// <summary>
        /// 回调处理事件
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="size"></param>
        /// <param name="type"></param>
        private void ProccessCallbackFunction([MarshalAs(UnmanagedType.LPArray, SizeConst = 8010)] byte[] buffer, int size, int type)
        {
            SERVER_RESPONE pSrvRes = new SERVER_RESPONE(); // 回调包  
            // Reads Marshal.SizeOf(SERVER_RESPONE) bytes from the start of the buffer that the
            // native side delivered.
            pSrvRes = (SERVER_RESPONE)BytesToStruct(buffer, Marshal.SizeOf(pSrvRes), pSrvRes.GetType());
            if (evSocketCallBak != null)
                evSocketCallBak(pSrvRes);

            // Actions 102 and 103 show a message through the context, when one is set, and end the
            // process with exit codes 1 and 2; 999 and every other value fall through with no
            // effect.
            switch (pSrvRes.Action)
            {
                case 102:
                    if (m_context != null)
                    {
                        m_context.MessageBoxEx("该授权文件已经被禁用，请和经销商联系", "", "0");
                    }
                    // Environment.Exit does not return, so the break below is never reached.
                    System.Environment.Exit(1);
                    break;
                case 103:
                    if (m_context != null)
                    {
                        m_context.MessageBoxEx("您的激活码已经被加入黑名单，请与经销商联系！", "", "0");
                    }
                    System.Environment.Exit(2);
                    break;
                case 999:
                default:
                    break;
            }
        }
        /// <summary>
        /// 向Key服务器发送数据包，Key返回应答
        /// </summary>
        /// <param name="lpBuffer"></param>
        /// <param name="nBufLen"></param>
        /// <returns></returns>
        public int SendTo(byte[] lpBuffer, uint nBufLen)
        {
            // Returns 0 when the export is missing.
            if (AstSendTo == null)
                return 0;
            return AstSendTo(lpBuffer, nBufLen, (uint)m_uServerPort, m_strServerDNS);
        }

        /// <summary>
        /// 启动Socket服务
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            // Tries port 4680 first and then up to ten more ports, which is 4681 through 4690,
            // stopping at the first result of 1; if 4680 and 4681 fail and 4682 succeeds, i ends
            // at 2.
            uint port = 4680;
            int i = 0;
            int res = 0;

            if (StartSocket == null)
                return false;

            res = StartSocket(port, mProccessCallback);

            while (res != 1 && i < 10)
            {
                port++;
                res = StartSocket(port, mProccessCallback);
                i++;
            }

            if (res != 1) 
                return false;
            return true;
        }

        /// <summary>
        /// Must be called before GetSQLServerPassword, LogoutServer and Respone, or they send the
        /// defaults (empty password, empty IP, port 3585).
        /// </summary>
        public void SetErpServerInfo(string strPassword, string strErpServerIP, int iErpComPort)
        {
            m_strErpComPassword = strPassword;
            m_strErpServerIP = strErpServerIP;
            m_iErpServerPort = iErpComPort;
        }

        /// <summary>
        /// 翻转字符串
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        private string ReverseString(string original)
        {
            char[] rev = original.ToCharArray();
            Array.Reverse(rev);
            return new string(rev);
        }
        /// <summary>
        /// 对str字符串进行MD5加密
        /// </summary>
        /// <param name="strIn">要加密的字符串</param>
        /// <returns>返回加密后的字符串</returns>
        public string GetTextMD5(string strIn)
        {
            System.DateTime dt = System.DateTime.Now;
            // The key is the day, four-digit year and month, each zero-padded, and it is reversed
            // before the call, so the value passed changes from day to day.
            string strKey = string.Format("{0:00}{1:0000}{2:00}", dt.Day, dt.Year, dt.Month);
            // This 60-character string is the buffer passed by reference, and it is returned
            // unchanged when the export is missing or the call throws.
            string strOut = "123456789012345678901234567890123456789012345678901234567890";
            string strChk = ReverseString(strKey);

            try
            {
                if (get_md5 != null)
                    get_md5(strIn, ref strOut, strChk);
            }
            catch  { }

            return strOut;
        }

        public int CheckCDKey(string strPurID, string strHostSN, string strCustomID, int UserNumber, int IsUsbKey, int SystemClass)
        {
            if (AstCheckSN != null)
                return AstCheckSN(strPurID, strHostSN, strCustomID, UserNumber, IsUsbKey, SystemClass, m_strServerDNS, m_uServerPort);

            return 1;
        }

        /// <summary>
        /// SystemClass from the last GetSQLServerPassword call; LogoutServer sends it, and it stays
        /// 0 if that method never ran.
        /// </summary>
        int m_iSystemClass = 0;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate int Ast_Mod11_event(int SystemClass, string strPassword, string strServerIP, int iServerPort, int com);
        Ast_Mod11_event AstGetPassword;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate int Ast_Mud1_event(int SystemClass, string strPassword, string strServerIP, int iServerPort);
        Ast_Mud1_event AstRespone;


        /// <summary>
        /// 获取SQLServer的用户名和密码
        /// </summary>
        /// <returns></returns>
        public int GetSQLServerPassword(int SystemClass)
        {
            m_iSystemClass = SystemClass;
            if (AstGetPassword == null)
                return 0;
            // Shares its export with LogoutServer; the two calls differ only in the final
            // argument, 213 here and 216 there.
            return AstGetPassword(SystemClass, m_strErpComPassword, m_strErpServerIP, m_iErpServerPort, 213);
        }

        /// <summary>
        /// Key退出服务器
        /// </summary>
        /// <returns></returns>
        public int LogoutServer()
        {
            if (AstGetPassword == null)
                return 0;
            return AstGetPassword(m_iSystemClass, m_strErpComPassword, m_strErpServerIP, m_iErpServerPort, 216);
        }
        public int Respone(int SystemClass)
        {
            if (AstRespone == null)
                return 0;
            // Sends the stored password, IP and port through the Ast_Mud1 export, and returns 0
            // when that export is missing.
            return AstRespone(SystemClass, m_strErpComPassword, m_strErpServerIP, m_iErpServerPort);
        }
        /// <summary>
        /// 关闭Key服务
        /// </summary>
        public void Close()
        {
            // Only closes the socket; the logout and the library unload happen in the finalizer.
            if (CloseSocket != null)
                CloseSocket();
        }
        /// <summary>
        /// Runs on the finalizer thread at a time the garbage collector chooses; LogoutServer calls
        /// into the library, so it has to run before FreeLib unloads it.
        /// </summary>
        ~CMySocket()
        {
            LogoutServer();
            FreeLib();
        }
    }
}
