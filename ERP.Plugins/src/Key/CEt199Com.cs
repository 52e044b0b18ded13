/*
 * Drives a USB protection key through a native library that is loaded at run time and bound to
 * delegates by export name. The constructor loads the library, resolves the exports, and picks a
 * product's ATR, PIN source and label from a type code. ET_OpenEt199 must run first: it enumerates
 * devices into m_pContext and keeps the one whose ATR matches, and every later call passes that
 * same buffer. The command methods verify the PIN, serialize an IO_CONTEXT carrying a command tag,
 * run it through ETExecute against file "1803" plus a date-keyed digest of that ID, and parse the
 * IO_CONTEXT that comes back. ET_CloseEt199 and the finalizer reset and close the key, and the
 * finalizer then unloads the library.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ERP.Plugins.KeyComStruct;

namespace ERP.Plugins.Key
{
    /// <summary>
    /// One instance serves one product type and holds at most one open key at a time, in
    /// m_pContext.
    /// </summary>
    public class CEt199Com
    {
        /// <summary>
        /// Command tag sent by ET_IsOKLicKey; the tags below go into IO_CONTEXT.bTag and select
        /// what the key-side program runs.
        /// </summary>
        private const byte CMD_LOGON_TEST = 1;

        private const byte CMD_TEST = 10;       //通讯测试
        private const byte CMD_GETMD5STRING = 11;   //取得MD5值
        private const byte CMD_DES_ENC = 12;    //DES加密测试
        private const byte CMD_GETHOSTSNR = 13; //取得注冊碼
        private const byte CMD_TDES_ENC = 14;   //TDES加密測試
        private const byte CMD_GETHOSTSNN = 15; //取得編號
        private const byte CMD_CUSTOMID = 16;   //客戶代碼
        private const byte CMD_TDES_DEC = 17;   //TDES解密測試
        private const byte CMD_GETMD5STRING2 = 18;
        private const byte CMD_DES_DEC = 19;    //DES解密測試

        /// <summary>
        /// ET_GetKeyInfo sends tag 96; tags 96 to 99 read data files on the key.
        /// </summary>
        private const byte CMD_READ_KEYINFO = 96;  //讀取加密鎖基本信息
        private const byte CMD_READ_KEYTYPE = 97;  //讀取產品類型
        private const byte CMD_READ_CREATTIME = 98;    //讀取建立時間
        private const byte CMD_READ_KEYDATA = 99;  //讀取SN碼
        //上述都是讀文件用

        private const byte CMD_CHECK_101 = 101;
        /// <summary>
        /// The range from CMD_CHECK_101 to CMD_CHECK_135, inclusive, bounds what ET_CheckKeyFile
        /// will send; a tag outside it returns false before the key is touched.
        /// </summary>
        private const byte CMD_CHECK_102 = 102;
        private const byte CMD_CHECK_103 = 103;
        private const byte CMD_CHECK_104 = 104;
        private const byte CMD_CHECK_105 = 105;
        private const byte CMD_CHECK_106 = 106;
        private const byte CMD_CHECK_107 = 107;
        private const byte CMD_CHECK_108 = 108;
        private const byte CMD_CHECK_109 = 109;
        private const byte CMD_CHECK_110 = 110;
        private const byte CMD_CHECK_111 = 111;
        private const byte CMD_CHECK_112 = 112;
        private const byte CMD_CHECK_113 = 113;
        private const byte CMD_CHECK_114 = 114;
        private const byte CMD_CHECK_115 = 115;
        private const byte CMD_CHECK_116 = 116;
        private const byte CMD_CHECK_117 = 117;
        private const byte CMD_CHECK_118 = 118;
        private const byte CMD_CHECK_119 = 119;
        private const byte CMD_CHECK_120 = 120;
        private const byte CMD_CHECK_121 = 121;
        private const byte CMD_CHECK_122 = 122;
        private const byte CMD_CHECK_123 = 123;
        private const byte CMD_CHECK_124 = 124;
        private const byte CMD_CHECK_125 = 125;
        private const byte CMD_CHECK_126 = 126;
        private const byte CMD_CHECK_127 = 127;
        private const byte CMD_CHECK_128 = 128;
        private const byte CMD_CHECK_129 = 129;
        private const byte CMD_CHECK_130 = 130;
        private const byte CMD_CHECK_131 = 131;
        private const byte CMD_CHECK_132 = 132;
        private const byte CMD_CHECK_133 = 133;
        private const byte CMD_CHECK_134 = 134;
        private const byte CMD_CHECK_135 = 135;

        /// <summary>
        /// Passed as ANSI bytes to every ETExecute call, and also run through GetTextMD5 to build
        /// that call's last argument.
        /// </summary>
        const string ET_EXE_FILE_ID = "1803";

        /// <summary>
        /// Status codes from the native calls; the code compares results with ET_S_SUCCESS, and
        /// also accepts ET_E_INSUFFICIENT_BUFFER on the first enumeration.
        /// </summary>
        const uint ET_S_SUCCESS = 0x00000000;
        const uint ET_E_KEY_REMOVED = 0xF0001001;
        const uint ET_E_INVALID_PARAMETER = 0xF0001002;
        const uint ET_E_COMM_ERROR = 0xF0001003;
        const uint ET_E_INSUFFICIENT_BUFFER = 0xF0001004;
        const uint ET_E_NO_LIST = 0xF0001005;
        const uint ET_E_DEVPIN_NOT_CHECK = 0xF0001006;
        const uint ET_E_USERPIN_NOT_CHECK = 0xF0001007;
        const uint ET_E_RSA_FILE_FORMAT_ERROR = 0xF0001008;
        const uint ET_E_DIR_NOT_FOUND = 0xF0001009;
        const uint ET_E_ACCESS_DENIED = 0xF000100A;
        const uint ET_E_ALREADY_INITIALIZED = 0xF000100B;
        const uint ET_E_INCORRECT_PIN = 0xF000C000;
        const uint ET_E_DF_SIZE = 0xF000100D;
        const uint ET_E_FILE_EXIST = 0xF000100E;
        const uint ET_E_UNSUPPORTED = 0xF000100F;
        const uint ET_E_FILE_NOT_FOUND = 0xF0001010;
        const uint ET_E_ALREADY_OPENED = 0xF0001011;
        const uint ET_E_DIRECTORY_EXIST = 0xF0001012;
        const uint ET_E_CODE_RANGE = 0xF0001013;
        const uint ET_E_INVALID_POINTER = 0xF0001014;
        const uint ET_E_GENERAL_FILESYSTEM = 0xF0001015;
        const uint ET_E_OFFSET_BEYOND = 0xF0001016;
        const uint ET_E_FILE_TYPE_MISMATCH = 0xF0001017;
        const uint ET_E_PIN_BLOCKED = 0xF0001018;
        const uint ET_E_INVALID_CONTEXT = 0xF0001019;
        const uint ET_E_SHARING_VIOLATION = 0xF000101a;
        const uint ET_E_ERROR_UNKNOWN = 0xffffffff;

        /// <summary>
        /// MAX_ATR_LEN sizes the ATR read buffer in ET_OpenEt199; the PIN length is passed as a
        /// literal 8 in the command methods.
        /// </summary>
        const uint MAX_ATR_LEN = 16;
        const uint MAX_ID_LEN = 8;
        const uint ET_USER_PIN = 0x00000000;
        const uint ET_DEV_PIN = 0x00000001;
        const uint ET_CREATE_NEW = 0x00000000;
        const uint ET_UPDATE_FILE = 0x00000001;
        const uint ET_CREATE_ROOT_DIR = 0x00000000;
        const uint ET_CREATE_SUB_DIR = 0x00000001;

        /// <summary>
        /// Control codes for ETControl: the LED codes go through ET_LedControl and ET_OpenEt199,
        /// ET_GET_DEVICE_ATR reads the ATR, and ET_RESET_DEVICE is sent by ET_CloseEt199.
        /// </summary>
        const uint ET_LED_UP = 1;
        const uint ET_LED_DOWN = 2;
        const uint ET_LED_WINK = 3;
        const uint ET_GET_DEVICE_TYPE = 17;
        const uint ET_GET_SERIAL_NUMBER = 18;
        const uint ET_GET_DEVICE_USABLE_SPACE = 19;
        const uint ET_GET_DEVICE_ATR = 20;
        const uint ET_GET_CUSTOMER_NAME = 21;
        const uint ET_GET_MANUFACTURE_DATE = 22;
        const uint ET_GET_DF_AVAILABLE_SPACE = 23;
        const uint ET_GET_EF_INFO = 24;
        const uint ET_GET_COS_VERSION = 25;

        const uint ET_SET_DEVICE_ATR = 33;
        const uint ET_SET_DEVICE_TYPE = 34;
        const uint ET_SET_SHELL_KEY = 35;
        const uint ET_SET_CUSTOMER_NAME = 36;
        const uint ET_RESET_DEVICE = 49;
        const uint ET_DEVICE_TYPE_PKI = 0x00000001;
        const uint ET_DEVICE_TYPE_DONGLE = 0x00000002;
        const uint ET_DEVICE_TYPE_EMPTY = 0x00000004;
        const uint ET_USER_PIN_LEN = 8;
        /// <summary>
        /// Set by the constructor; ET_OpenEt199 accepts a device only if its ATR text equals this
        /// string.
        /// </summary>
        private string m_strAtr;
        private string m_strKeyType;
        private int m_KeyType;
        /// <summary>
        /// Input to GetUsePassword; each constructor case sets an 8-character value, which the two
        /// Substring calls there rely on.
        /// </summary>
        private string m_strMyCPIN;
        /// <summary>
        /// Set true only by a successful ET_OpenEt199 and not cleared by ET_CloseEt199, so
        /// ReOpenKey keeps reopening after a close.
        /// </summary>
        private bool m_bIsOpened;  //是否打開
        /// <summary>
        /// Also serves as the device list from enumeration, 56 bytes per device; null means no key
        /// is open, and every command method checks that first.
        /// </summary>
        protected byte[] m_pContext = null;    //打開加密锁获得的上下文指针
        /// <summary>
        /// Handle from LoadLibrary; GetAddress resolves exports from it and FreeLib releases it.
        /// </summary>
        private IntPtr m_hDllInstanc;

        [DllImport("Kernel32.dll")]
        public static extern IntPtr LoadLibrary(String lpFileName);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int GetProcAddress(IntPtr hModule, string lpProcName);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hModule);

        //获得地址赋值函数
        private Delegate GetAddress(IntPtr dllModule, string functionname, Type t)
        {
            // A zero address means the export was not found; null is returned, and the cast in the
            // constructor leaves that delegate field null.
            int address = GetProcAddress(m_hDllInstanc, functionname);
            if(address == 0)
            {
                return null;
            }
            // Wraps the native address in a delegate of type t, so the export is then called with
            // the Cdecl convention declared on that type.
            return Marshal.GetDelegateForFunctionPointer(new IntPtr(address), t);
        }

        //加载dll类库
        public bool LoadLib()
        {
            // The path is set by the constructor, so this must run after m_strDllPath has its
            // value.
            m_hDllInstanc = LoadLibrary(m_strDllPath);

            // A zero handle means loading failed; the constructor then skips binding, and every
            // delegate field stays null.
            if (((IntPtr)m_hDllInstanc).ToInt32() == 0)
            {
                return false;
            }
            return true;
        }

        //释放dll类库
        public void FreeLib()
        {
            // Exceptions are swallowed so the finalizer can call this without throwing.
            try
            {
                FreeLibrary(m_hDllInstanc);
            }
            catch { }
        }

        //枚举加密锁函数
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        unsafe delegate uint AstEnum_event([MarshalAs(UnmanagedType.LPArray)] byte[] pETContextList, ref uint dwET199Count);

        //打开加密锁
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        unsafe delegate uint AstOpen_event([MarshalAs(UnmanagedType.LPArray)] byte[] pETContextList);

        //关闭加密锁
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        unsafe delegate uint ETClose_event([MarshalAs(UnmanagedType.LPArray)] byte[] pETContextList);

        //执行控制函数
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        unsafe delegate uint ETControl_event([MarshalAs(UnmanagedType.LPArray)] byte[] pETContextList,
                                 uint dwCtlCode,
                                 [MarshalAs(UnmanagedType.LPArray)] byte[] pInBuffer,
                                 uint dwInbufferSize,
                                 [MarshalAs(UnmanagedType.LPArray)] byte[] pOutBuffer,
                                 uint dwOutBufferSize,
                                 ref uint pdwBytesReturned);

        //执行控制函数
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        unsafe delegate uint ETExecute_event([MarshalAs(UnmanagedType.LPArray)] byte[] pETContextList,
                                 [MarshalAs(UnmanagedType.LPArray)] byte[] lpszFileID,
                                 [MarshalAs(UnmanagedType.LPArray)] byte[] pInBuffer,
                                 uint dwInbufferSize,
                                 [MarshalAs(UnmanagedType.LPArray)] byte[] pOutBuffer,
                                 uint dwOutBufferSize,
                                 ref uint pdwBytesReturned,
                                 [MarshalAs(UnmanagedType.LPArray)] byte[] lpszFileIDMd5);

        //校验pin码函数
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        unsafe delegate uint ETVerifyPin_event([MarshalAs(UnmanagedType.LPArray)] byte[] pETContextList,
                                   [MarshalAs(UnmanagedType.LPArray)] byte[] pbPin,
                                   uint dwPinLen,
                                   uint dwPinType);


        //导出函数声明
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        unsafe public delegate int Lrp_GetDateID_event(ref string strID, ref string strIDMD5, string cKey);

        /// <summary>
        /// get_md5 takes the input text and a date key, and writes its result into strOut through
        /// the ref string.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        unsafe delegate int get_md5_event(string strIN,
                                   ref string strOut,
                                   string cKey);
        //声明类库中的函数
        private get_md5_event get_md5;
        /// <summary>
        /// Public so callers can invoke it directly; GetCPUID checks it for null before calling it.
        /// </summary>
        public Lrp_GetDateID_event Lrp_GetDateID;
        /// <summary>
        /// Bound by export name in the constructor; the ET_ methods make every device call through
        /// these.
        /// </summary>
        private AstEnum_event AstEnum;
        private AstOpen_event ETOpen;
        private ETClose_event ETClose;
        private ETVerifyPin_event ETVerifyPin;
        private ETExecute_event ETExecute;
        private ETControl_event ETControl;


        /// <summary>
        /// Filled by the constructor from the startup folder before LoadLib reads it.
        /// </summary>
        private string m_strDllPath = "";

        /// <summary>
        /// Reply tags that IsReturnOK counts as success for ET_CheckKeyFile; the table holds 32
        /// entries, and IsReturnOK scans exactly that many.
        /// </summary>
        private byte[] ET_RET_OK_ARRAY = new byte[] { 
            (byte)'p',(byte)'r',(byte)'s',
            0x04,0x05,0x0B,0x0C,0x0F,//0x04=04,05、0x0B=11,0x0C=12、0x0F=15
	        0x10,0x11,0x12,            //0x10=16,0x11=17,0x12=18
	        0x18,0x19,                //0x18=24,0x19=25
	        0x23,0x24,0x25,            //0x23=35、0x24=36、0x25=37
	        0x27,0x28,0x29,            //0x27 = 39、0x28 = 40、0x29 = 41
	        0x34,0x36,0x37,            //0x34 = 52、0x36 = 54、0x37 = 55
	        0x40,0x41,0x42,            //0x40 = 64、0x41 = 65、0x42 = 66
	        0x48,0x49,0x50,            //0x48 = 72、0x49 = 73、0x50 = 80
	        0x53,0x55,0x58,            //0x53 = 83、0x55 = 85、0x58 = 88
	        0x59                        //0x59 = 89
        };

        /// <summary>
        /// Loads the library and binds its exports, then chooses the product settings from type; no
        /// device is opened here.
        /// </summary>
        unsafe public CEt199Com(int type)
        {
            // Lower-cased startup folder plus the library file name.
            m_strDllPath = string.Format ("{0}\\AxInterop.grbroLib.dll", Application.StartupPath.ToLower ());
            m_bIsOpened = false;
            //加载用到的类库
            if (LoadLib()) 
            {
                // An exception from any binding step skips the ones after it, and those delegate
                // fields stay null.
                try
                {
                    //获取类库中的函数,并赋值给委托变量
                    get_md5 = (get_md5_event)GetAddress(m_hDllInstanc, "Ast_Open", typeof(get_md5_event));
                    AstEnum = (AstEnum_event)GetAddress(m_hDllInstanc, "Ast_Mod2", typeof(AstEnum_event));
                    ETOpen = (AstOpen_event)GetAddress(m_hDllInstanc, "Ast_Init", typeof(AstOpen_event));
                    ETClose = (ETClose_event)GetAddress(m_hDllInstanc, "Ast_Add1", typeof(ETClose_event));
                    ETVerifyPin = (ETVerifyPin_event)GetAddress(m_hDllInstanc, "Ast_GetPurID", typeof(ETVerifyPin_event));
                    ETExecute = (ETExecute_event)GetAddress(m_hDllInstanc, "Ast_Mod1", typeof(ETExecute_event));
                    ETControl = (ETControl_event)GetAddress(m_hDllInstanc, "Ast_Sum1", typeof(ETControl_event));
                    Lrp_GetDateID = (Lrp_GetDateID_event)GetAddress(m_hDllInstanc, "Ast_Sum2", typeof(Lrp_GetDateID_event));
                }
                catch { }
            }
            // Codes 11, 12, 22 and 23 each set the key type, PIN source, ATR and label. Any other
            // code leaves the strings null and m_KeyType at 0; since no device ATR equals null,
            // ET_OpenEt199 then returns 0.
            switch (type)
	        {
                case 11://MRP 3
                    m_KeyType = 0;
                    m_strMyCPIN = "74236515";
                    m_strAtr = "899801";
                    m_strKeyType = "MRPIII";
                    break;
                case 12:
                    m_KeyType = 1;
                    m_strMyCPIN = "74236514";
                    m_strAtr = "899802";
                    m_strKeyType = "MRPIVI";
                    break;
                case 22:
                    m_KeyType = 2;
                    m_strMyCPIN = "74236513";
                    m_strAtr = "899701";
                    m_strKeyType = "ERPIII";
                    break;
                case 23:
                    m_KeyType = 3;
                    m_strMyCPIN = "74236512";
                    m_strAtr = "899702";
                    m_strKeyType = "ERPIVI";
                    break;
		        default:
                     break;
	        }
        }

        /// <summary>
        /// Finalizer: closes any open key, then unloads the library. The close must come first
        /// because it calls into the library.
        /// </summary>
        ~CEt199Com()
        {
            ET_CloseEt199();
            FreeLib();
        }

        //返回一个反转的打印字符串
        private string ReverseString(string original)
        {
            // Reverses character order, for example "ABCD" becomes "DCBA".
            char[] charArray = original.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        //获得当前的密码
        unsafe private void GetUsePassword(ref string strPassword)
        {
            // Builds the 8-character PIN that each command method verifies before it calls
            // ETExecute.
            string strCPIN = m_strMyCPIN;
            strPassword = "";

            // The values this loop assigns are replaced below; only the Format result is returned.
            for (int i = 0; i < 100; i++)
            {
                strPassword =i.ToString ();
            }

            // Splits the 8-character source into halves, reverses each, and puts the second half
            // first. For a source "ABCDEFGH": s1 "ABCD" becomes "DCBA", s2 "EFGH" becomes "HGFE",
            // and the result is "HGFEDCBA", the whole string reversed.
            String s1 = strCPIN.Substring(0, 4);
            String s2 = strCPIN.Substring(4, 4);

            s1 = ReverseString(s1);
            s2 = ReverseString(s2);

            strPassword = String.Format("{0}{1}", s2, s1);
            // The locals are overwritten after use; only strPassword carries the result out.
            s1 = "~"; s2 = "!"; strCPIN = "`";

            return;
        }

        /// <summary>
        /// Each byte becomes uppercase hex with no zero padding, so {0x01, 0xAB} gives "1AB"; len
        /// must not exceed the array length.
        /// </summary>
        unsafe public string byteToHexString(byte[] byTemp, int len)
        {
            String str = "";

            for (int i = 0; i < len; i++)
            {
                str += String.Format("{0}", byTemp[i].ToString("X"));
            }

            return str;
        }

        //打开加密锁
        //加密锁调用步骤为：
        //1，打开加密锁，获得指针 m_pContext,类似于 c 语言的文件handle FILE * handle = fopen(); 注意：把加密锁当文件来处理
        //2，验证改写加密锁的 PIN 码，（过程类似于先对密码md5，在登陆的过程）
        //3，初始化参数结构体 IO_CONTEXT ，制定需要调用的 ET 函数，和输入文件结构体
        //4，序列化 IO_CONTEXT，把序列化后的字节流作为ETExucute的参数，调用加密锁执行文件中对应的函数
        unsafe public int ET_OpenEt199()
        {
            // Returns 1 when a key with the product's ATR is open in m_pContext, otherwise 0.
            uint dwResult = ET_S_SUCCESS;
            int bResult = 0;

            // Closing first drops any earlier context, so each open starts from a fresh
            // enumeration.
            ET_CloseEt199();      //先关闭打开的加密锁
            uint dwDevCount = 0;
            // Position value sent with the LED wink once the matching key is found.
            uint dwPosition = 5;

            //获得加密锁的个数
            dwResult = AstEnum(null,ref dwDevCount);

            // The first enumeration passes no buffer, only to learn the device count, so
            // ET_E_INSUFFICIENT_BUFFER counts as success here; any other error returns 0.
            if (dwResult != ET_E_INSUFFICIENT_BUFFER && dwResult != ET_S_SUCCESS)
            {
                return 0;
            }

            //ET19结构体是 40 + 16 字节，loadlibary生效后，就可以直接new byte出其长度，不用把结构体序列化然后取得字节流
            m_pContext = new byte[(sizeof(byte) * (40 + 16) * dwDevCount)];
            // The second enumeration fills the buffer with one context per device; it must return
            // ET_S_SUCCESS or the method returns 0.
            dwResult = AstEnum(m_pContext, ref dwDevCount);

            if (dwResult != ET_S_SUCCESS)
            {
                return 0;
            }

            //打开设备列表中的加密锁
            int i = 0;

            // Tries up to dwDevCount times and stops at the first key whose ATR matches; with zero
            // devices the loop is skipped and the method ends in a close with result 0.
            for (i = 0; i < dwDevCount; i++)
            {
                dwResult = ETOpen(m_pContext);

                if (dwResult == ET_S_SUCCESS)
                {
                    byte[] szAtrTemp = new byte[MAX_ATR_LEN];
                    uint returnLen = 0;
                    string strAcr = "";

                    // Reads up to 16 bytes of ATR; returnLen receives a length, but the text below
                    // is cut at the first NUL byte instead.
                    dwResult = ETControl(m_pContext, ET_GET_DEVICE_ATR, null, 0, szAtrTemp, MAX_ATR_LEN, ref returnLen);
                    strAcr = "";

                    //获得当前插入的加密锁 atr，
                    if (dwResult == ET_S_SUCCESS)
                    {
                        strAcr = System.Text.Encoding.Default.GetString(szAtrTemp);
                        strAcr = strAcr.Substring(0, strAcr.IndexOf('\0'));
                    }

                    // On a mismatch the context is closed, which sets m_pContext to null, before
                    // the loop continues.
                    if (strAcr != m_strAtr) //不是我们的key,判断下一个key
                    {
                        ET_CloseEt199();
                        continue;
                    } 
                    else if (strAcr == m_strAtr)
                    {
                         // Blinks the LED of the matched key, sending position 5 as 4 input bytes;
                         // the result of this call is not checked.
                         ETControl(m_pContext,
                                                     ET_LED_WINK,//led control
                                                   System.BitConverter.GetBytes(dwPosition), //in data
                                                   sizeof(uint),
                                                   null,
                                                   0,
                                                   ref returnLen);
                        bResult = 1;
                        break;
                    }
                }
            }

            // With no match everything is released; only a match sets m_bIsOpened, and this 1 or 0
            // is also what ReOpenKey returns.
            if (bResult == 0)
            {
                ET_CloseEt199();
            }
            else
            {
                m_bIsOpened = true;
            }
            return bResult;
          
        }

        /// <summary>
        /// Returns the identifier written by the Lrp_GetDateID export, and the export's digest
        /// through strCPUIDMD5. If the export is missing the result is "" and strCPUIDMD5 is left
        /// unchanged; if the call throws, the preset strings are left in place.
        /// </summary>
        public string GetCPUID(ref string strCPUIDMD5)
        {
            string strID = "";

            try
            {
                if (Lrp_GetDateID != null)
                {
                    // Preset strings passed by ref; they come back unchanged if the export does
                    // not replace them.
                    strID = "111334111111111111111113341111111111111111133411111111111111";
                    strCPUIDMD5 = "111111111111111111111113341111111111111111133411111111111111";

                    DateTime dt = DateTime.Now;
                    // The key text is the two-digit month, the day padded to four digits, then the
                    // year, all reversed; day 7 appears as "0007" before the reversal.
                    string s = String.Format("{0:00}{1:0000}{2:00}", dt.Month, dt.Day, dt.Year);
                    string sKey = ReverseString(s);
                    //导出函数，取得唯一码及MD5
                    Lrp_GetDateID(ref strID, ref strCPUIDMD5, sKey);
                }
            }
            catch
            {
            }
            return strID;
        }

        //关闭加密锁
        unsafe public void ET_CloseEt199()
        {
            // Exceptions are swallowed, and nothing happens when no key is open, so repeated calls
            // and the finalizer are harmless.
            try
            {
                if (m_pContext != null)
                {
                    uint RetLen = 0;
                    // The LED is turned off through ET_LedControl, which reads m_pContext, so this
                    // must run before the context is cleared.
                    ET_LedControl(0);

                    //复位加密锁，复位后不影响加密锁的状态，相当于 PLUGIN,再插上加密锁
                    ETControl(m_pContext, ET_RESET_DEVICE, null, 0, null, 0, ref RetLen);

                    // Nulling m_pContext afterwards is what IsOpenNow and every command method
                    // read as "no key".
                    ETClose(m_pContext);
                    m_pContext = null;
                }
            }
            catch { }
        }

        //led 灯控制
        unsafe public bool ET_LedControl(int type)
        {
            // Position value for the wink command, sent as 4 bytes.
            uint dwPosition = 5;
            uint dwResult = 0;
            uint RetLen = 0;

            // Type 0 turns the LED off, 1 turns it on, and 2 blinks it. Any other type sends
            // nothing and dwResult stays 0, which equals ET_S_SUCCESS, so the method returns true.
            if (type == 0)
            {
                dwResult = ETControl(m_pContext,
                                            ET_LED_DOWN,//led control
                                            null, //in data
                                            0,
                                            null,
                                            0,
                                            ref RetLen);
            }
            else if (type == 1)
            {
                dwResult = ETControl(m_pContext,
                                            ET_LED_UP,//led control
                                            null, //in data
                                            0,
                                            null,
                                            0,
                                            ref RetLen);
            }
            else if (type == 2)
            {
                dwResult = ETControl(m_pContext,
                                            ET_LED_WINK,//led control
                                          System.BitConverter.GetBytes(dwPosition), //in data
                                          4,
                                          null,
                                          0,
                                          ref RetLen);
            }

            if (dwResult != ET_S_SUCCESS)
            {
                return false;
            }

            return true;

        }

        //结构体序列化成字节流
        unsafe public byte[] StructToBytes(Object obj)
        {
           
            // The size comes from the marshaled layout of obj's type, which must be a marshalable
            // struct such as IO_CONTEXT.
            int size = Marshal.SizeOf(obj);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            byte[] bytes = new byte[size];
            try
            {
                // false because the block was just allocated, so there is no earlier content to
                // release first.
                Marshal.StructureToPtr(obj, buffer, false);
                Marshal.Copy(buffer, bytes, 0, size);
            }
            finally { 
                // Frees any memory the marshaler allocated for the structure's fields before the
                // block itself is freed.
                Marshal.DestroyStructure(buffer, obj.GetType());
                Marshal.FreeHGlobal(buffer); 
            }

            return bytes;
        }

        //字节流反序列化成结构体
        unsafe public object BytesToStruct(byte[] buf, int len, Type type)
        {
            
            object rtn;

            // Decodes with the system default ANSI code page, the same encoding used for every
            // conversion in this class.
            string strData = System.Text.Encoding.Default.GetString(buf);

            // NUL bytes become spaces, so string fields in the parsed struct come back
            // space-padded; ET_GetKeyInfo trims each field for that reason.
            strData=strData.Replace('\0',' ');
            
            // The block size is taken from the decoded text length, not from the len argument.
            len =strData.Length;

            IntPtr buffer = Marshal.AllocHGlobal(len);
           
            try
            {
                Marshal.Copy(System.Text.Encoding.Default.GetBytes(strData), 0, buffer, len);
                // Maps the copied bytes onto the fields of type.
                rtn = Marshal.PtrToStructure(buffer, type); 
            }
            finally 
            { 
                Marshal.DestroyStructure(buffer, type); 
                Marshal.FreeHGlobal(buffer);
            }

            return rtn;
        }

        unsafe public string GetTextMD5(string strIn)
        {
            DateTime dt = DateTime.Now;

            // Field order differs from GetCPUID: the day in two digits, the year padded to four
            // digits, and the month in two digits, then reversed.
            String s=String.Format("{0:00}{1:0000}{2:00}", dt.Day, dt.Year,dt.Month);
            // A 60-character preset, returned as is when get_md5 is missing or throws.
            string strOut = "123456789012345678901234567890123456789012345678901234567890";

            string sKey = ReverseString(s);
            try
            {
                if (get_md5 != null)
                {
                    get_md5(strIn, ref strOut, sKey);
                }
            }
            catch { }
            return strOut;
        }

        //获得加密锁的基本信息
        //1 获得指针，
        //2 验证密码，
        //3 序列化 IO_CONTEXT结构体
        //4 从IO_CONTEXT中获得加密锁的软件名称 pid,把 pid 作为execute的参数，获得返回的参数（）

        unsafe public bool ET_GetKeyInfo(ref KEY_INFO pBuff, uint dataLen)
        {
            // Precondition: ET_OpenEt199 must have succeeded; with no context the method returns
            // false at once.
            if (m_pContext == null)
            {
                return false;
            }

            string strPassword = "";
            int lenth = 0;
            uint pResultLen=0;
            uint retVal;

            GetUsePassword( ref strPassword);
            byte[] bytePIN = System.Text.Encoding.Default.GetBytes(strPassword);
            // The PIN from GetUsePassword is sent as 8 bytes with PIN type 0, which is
            // ET_USER_PIN; a rejected PIN returns false.
            retVal = ETVerifyPin(m_pContext,bytePIN,8,0);

            if (retVal != ET_S_SUCCESS)
            {
                strPassword = "";
                return false;
            }

            strPassword = "";

            // Size of both the request and the reply buffers, since each side exchanges one whole
            // IO_CONTEXT.
            int SCLen = Marshal.SizeOf(typeof(IO_CONTEXT));

            IO_CONTEXT myIO_CONTEXT;
            myIO_CONTEXT = new IO_CONTEXT();
            byte[] byteSLIO = new byte[SCLen];

            //=========================第1步(获得Bytes格式的信息头)===============
            myIO_CONTEXT.bTag=CMD_READ_KEYINFO;
            // The request carries only the tag; every other field keeps its default value.
            byteSLIO=StructToBytes(myIO_CONTEXT);

            byte[] rIO_CntBuf =new byte[SCLen];//loaddll后，可以直接给出结构体的大小，无须用marchal获得
            pResultLen=0;
            lenth = Marshal.SizeOf(typeof(IO_CONTEXT));

            //========================第2步(调用开启)================================ 
            byte[] bfileID=System.Text.Encoding.Default.GetBytes(ET_EXE_FILE_ID);//FILE_ID="1803";
            // The digest of the file ID uses today's date key, computed the same way in every
            // command method.
            String myMD5=GetTextMD5(ET_EXE_FILE_ID);
            byte[] mybyteMD5=System.Text.Encoding.Default.GetBytes(myMD5);
            // Runs the key-side program with the request bytes in and the reply written into
            // rIO_CntBuf of the same size; pResultLen receives a length, but this method parses
            // the whole buffer.
            retVal = ETExecute(m_pContext,
                             bfileID,
                             byteSLIO, //in data
                             (uint)lenth,
                             rIO_CntBuf,
                             (uint)lenth,
                             ref pResultLen,
                             mybyteMD5);

            if (retVal != ET_S_SUCCESS)
            {
                return false;
            }

            try
            {
                // The reply's pbData string holds the KEY_INFO record as text; it is encoded back
                // to bytes and mapped onto KEY_INFO.
                myIO_CONTEXT = (IO_CONTEXT)BytesToStruct(rIO_CntBuf, 
                    Marshal.SizeOf (myIO_CONTEXT), 
                    myIO_CONTEXT.GetType ());

                pBuff = (KEY_INFO)BytesToStruct(System.Text.Encoding.Default.GetBytes(myIO_CONTEXT.pbData),
                                                    Marshal.SizeOf(pBuff),
                                                    pBuff.GetType ());

             // Each field is trimmed to drop the spaces that BytesToStruct put in place of NUL
             // padding.
             pBuff.sHostSNN = pBuff.sHostSNN.Trim();
             pBuff.sKeyType = pBuff.sKeyType.Trim();
             pBuff.sMachineNumber = pBuff.sMachineNumber.Trim();
             pBuff.sMode = pBuff.sMode.Trim();
             pBuff.sRegDate = pBuff.sRegDate.Trim();
             pBuff.sRegEndDate = pBuff.sRegEndDate.Trim();
             pBuff.sRegName = pBuff.sRegName.Trim();
             pBuff.sRegPurID = pBuff.sRegPurID.Trim();
             pBuff.sVer = pBuff.sVer.Trim();
            }
            catch { }
      
            // Parse exceptions are swallowed, so true means the PIN and execute steps succeeded,
            // not that pBuff was filled.
            return true;
        }

        //获得加密锁的编号
        unsafe public string ET_GetHostSNN()
        {
            // Stays "" when no key is open; no PIN is verified on this path.
            string strSNN = "";
            if (m_pContext != null)
            {
                ET_CONTEXT myET_CONTEXT;
                myET_CONTEXT = new ET_CONTEXT();

                // Maps the start of m_pContext onto ET_CONTEXT and reads its bID bytes.
                myET_CONTEXT = (ET_CONTEXT)BytesToStruct(m_pContext, Marshal.SizeOf(typeof(ET_CONTEXT)),myET_CONTEXT.GetType ());

                // Each byte is written in hex without padding, so the result is 8 to 16 characters
                // long; bytes 0x0A and 0x10 give "A" and "10".
                strSNN = String.Format("{0}{1}{2}{3}{4}{5}{6}{7}",
                                      myET_CONTEXT.bID[0].ToString("X"),
                                      myET_CONTEXT.bID[1].ToString("X"),
                                      myET_CONTEXT.bID[2].ToString("X"),
                                      myET_CONTEXT.bID[3].ToString("X"),
                                      myET_CONTEXT.bID[4].ToString("X"),
                                      myET_CONTEXT.bID[5].ToString("X"),
                                      myET_CONTEXT.bID[6].ToString("X"),
                                      myET_CONTEXT.bID[7].ToString("X"));

            }
            return strSNN;
        }

        //校验授权文件：检测锁中是否有相应的授权码，
        //与 ET_GetKeyInfo 大致相同，差别是传递的bTag不一样。最后一步不是序列化，而是直接对返回的bTag进行判断
        unsafe public bool ET_IsOKLicKey()
        { 
            // Same request and reply steps as ET_GetKeyInfo, but this sends CMD_LOGON_TEST and
            // judges the reply by its header fields.
            if (m_pContext == null)
            {
                return false;
            }

            string strPassword = "";
            int lenth = 0;
            uint pResultLen = 0;
            uint retVal;

            GetUsePassword(ref strPassword);

            byte[] bytePIN = System.Text.Encoding.Default.GetBytes(strPassword);

            retVal = ETVerifyPin(m_pContext, bytePIN, 8, 0);

            if (retVal != ET_S_SUCCESS)
            {
                strPassword = "";
                return false;
            }

            strPassword = "";

            int SCLen = Marshal.SizeOf(typeof(IO_CONTEXT));

            IO_CONTEXT myIO_CONTEXT;
            myIO_CONTEXT = new IO_CONTEXT();
            byte[] byteSLIO = new byte[SCLen];

            //=========================第1步(获得Bytes格式的信息头)===============
            myIO_CONTEXT.bTag = CMD_LOGON_TEST;
            // CMD_LOGON_TEST is sent with bDataLen 1.
            myIO_CONTEXT.bDataLen = 1;

            byteSLIO = StructToBytes(myIO_CONTEXT);

            byte[] rIO_CntBuf = new byte[SCLen];//loaddll后，可以直接给出结构体的大小，无须用marchal获得
            pResultLen = 0;
            lenth = Marshal.SizeOf(typeof(IO_CONTEXT));

            //========================第2步(调用开启)================================ 
            byte[] bfileID = System.Text.Encoding.Default.GetBytes(ET_EXE_FILE_ID);

            byte[] mybyteMD5 = System.Text.Encoding.Default.GetBytes(GetTextMD5(ET_EXE_FILE_ID));

            retVal = ETExecute(m_pContext,
                             bfileID,
                             byteSLIO, //in data
                             (uint)lenth,
                             rIO_CntBuf,
                             (uint)lenth,
                             ref pResultLen,
                             mybyteMD5);

            if (retVal != ET_S_SUCCESS)
            {
                return false;
            }
            // Only pResultLen bytes of the reply are copied to unmanaged memory before they are
            // mapped onto IO_CONTEXT.
            IntPtr buffer = Marshal.AllocHGlobal((int)pResultLen);

            try
            {
                Marshal.Copy(rIO_CntBuf, 0, buffer, (int)pResultLen);
                myIO_CONTEXT = (IO_CONTEXT)Marshal.PtrToStructure(buffer, myIO_CONTEXT.GetType());
            }
            finally
            {
                Marshal.DestroyStructure(buffer, typeof(IO_CONTEXT));
                Marshal.FreeHGlobal(buffer);
            }

            // Passes only when the reply's bTag is 0 and its bDataLen is also 0; any other pair
            // returns false.
            if (myIO_CONTEXT.bTag != myIO_CONTEXT.bDataLen || myIO_CONTEXT.bTag != 0)
            {
              return false;
            }

            return true;
        }

        //判断key是否打开
        public bool IsOpenNow()
        {
            // Reflects whether a context buffer is held now, independent of m_bIsOpened.
            if (m_pContext != null)
                return true;

            return false;
        }

        public bool IsReturnOK(byte r)
        {
            // Compares r with each of the 32 entries in ET_RET_OK_ARRAY.
            for (int i = 0; i < 32; i++)
            {
                if (r == ET_RET_OK_ARRAY[i])
                {
                    return true;
                }
            }
            return false;
        }


        //校验文件：把指定的 bTag 送到加密锁执行，并判断返回的 bTag 是否在许可列表中
        unsafe public bool ET_CheckKeyFile(byte type)
        {
            // The range check comes before PIN verification, so an out-of-range tag never reaches
            // the key.
            if (type < CMD_CHECK_101 || type > CMD_CHECK_135)
            {
                return false;
            }

            if (m_pContext == null)
            {
                return false;
            }

            string strPassword = "";
            int lenth = 0;
            uint pResultLen = 0;
            uint retVal;

            GetUsePassword(ref strPassword);

            byte[] bytePIN = System.Text.Encoding.Default.GetBytes(strPassword);

            retVal = ETVerifyPin(m_pContext, bytePIN, 8, 0);

            if (retVal != ET_S_SUCCESS)
            {
                strPassword = "";
                return false;
            }
        
            strPassword = "";

            int SCLen = Marshal.SizeOf(typeof(IO_CONTEXT));

            IO_CONTEXT myIO_CONTEXT;
            myIO_CONTEXT = new IO_CONTEXT();
            byte[] byteSLIO = new byte[SCLen];

            //=========================第1步(获得Bytes格式的信息头)===============
            myIO_CONTEXT.bTag = type;
            // The check tag is sent with bDataLen 2.
            myIO_CONTEXT.bDataLen = 2;

            byteSLIO = StructToBytes(myIO_CONTEXT);

            byte[] rIO_CntBuf = new byte[SCLen];//loaddll后，可以直接给出结构体的大小，无须用marchal获得
            pResultLen = 0;
            lenth = Marshal.SizeOf(typeof(IO_CONTEXT));

            //========================第2步(调用开启)================================ 
            byte[] bfileID = System.Text.Encoding.Default.GetBytes(ET_EXE_FILE_ID);

            byte[] mybyteMD5 = System.Text.Encoding.Default.GetBytes(GetTextMD5(ET_EXE_FILE_ID));

            retVal = ETExecute(m_pContext,
                             bfileID,
                             byteSLIO, //in data
                             (uint)lenth,
                             rIO_CntBuf,
                             (uint)lenth,
                             ref pResultLen,
                             mybyteMD5);

            if (retVal != ET_S_SUCCESS)
            {
              return false;
            }

            IntPtr buffer = Marshal.AllocHGlobal((int)pResultLen);

            try
            {
                Marshal.Copy(rIO_CntBuf, 0, buffer, (int)pResultLen);
                myIO_CONTEXT = (IO_CONTEXT)Marshal.PtrToStructure(buffer, myIO_CONTEXT.GetType());
            }
            finally
            {
                Marshal.DestroyStructure(buffer, typeof(IO_CONTEXT));
                Marshal.FreeHGlobal(buffer);
            }

            // The result depends on the tag the key sends back, not on the one sent.
            return IsReturnOK(myIO_CONTEXT.bTag);
        }

        unsafe public bool IsOpened()
        {
            // Reports the flag set by ET_OpenEt199, which stays true after a close; IsOpenNow
            // reports the current context instead.
            return m_bIsOpened;
        }

        //从key中获得对应的SN码
        unsafe public bool ET_GetSnFromC51(ref string pBuff, byte Com)
        {
            // Com is sent as the command tag without a range check; on success pBuff receives the
            // reply's pbData text untrimmed.
            if (m_pContext == null)
            {
                return false;
            }
      
            string strPassword = "";
            int lenth = 0;
            uint pResultLen = 0;
            uint retVal;

            GetUsePassword(ref strPassword);

            byte[] bytePIN = System.Text.Encoding.Default.GetBytes(strPassword);

            retVal = ETVerifyPin(m_pContext, bytePIN, 8, 0);

            if (retVal != ET_S_SUCCESS)
            {
                strPassword = "";
                
                return false;
            }
       
            strPassword = "";

            int SCLen = Marshal.SizeOf(typeof(IO_CONTEXT));

            IO_CONTEXT myIO_CONTEXT;
            myIO_CONTEXT = new IO_CONTEXT();
            byte[] byteSLIO = new byte[SCLen];

            //=========================第1步(获得Bytes格式的信息头)===============
            myIO_CONTEXT.bTag = Com;
            // Sent with bDataLen 2, as in ET_CheckKeyFile.
            myIO_CONTEXT.bDataLen = 2;

            byteSLIO = StructToBytes(myIO_CONTEXT);

            byte[] rIO_CntBuf = new byte[SCLen];//loaddll后，可以直接给出结构体的大小，无须用marchal获得
            pResultLen = 0;
            lenth = Marshal.SizeOf(typeof(IO_CONTEXT));

            //========================第2步(调用开启)================================ 
            byte[] bfileID = System.Text.Encoding.Default.GetBytes(ET_EXE_FILE_ID);

            byte[] mybyteMD5 = System.Text.Encoding.Default.GetBytes(GetTextMD5(ET_EXE_FILE_ID));

            retVal = ETExecute(m_pContext,
                             bfileID,
                             byteSLIO, //in data
                             (uint)lenth,
                             rIO_CntBuf,
                             (uint)lenth,
                             ref pResultLen,
                             mybyteMD5);

            if (retVal != ET_S_SUCCESS)
            {
              return false;
            }

            IntPtr buffer = Marshal.AllocHGlobal((int)pResultLen);

            try
            {
                Marshal.Copy(rIO_CntBuf, 0, buffer, (int)pResultLen);
                myIO_CONTEXT = (IO_CONTEXT)Marshal.PtrToStructure(buffer,myIO_CONTEXT.GetType ());
            }
            finally
            {
                Marshal.DestroyStructure(buffer, typeof(IO_CONTEXT));
                Marshal.FreeHGlobal(buffer); 
            }

            pBuff = myIO_CONTEXT.pbData;

            return true;
        }

        //重新打开加密锁
        public int ReOpenKey()
        {
            // A key that was never opened returns 0 without touching the device.
            if (m_bIsOpened == false)
            {
                return 0;
            }

            // A passing connection test keeps the current context; otherwise a full ET_OpenEt199
            // runs, which closes any old context first.
            if (ET_TestConnect() == 1)
            {
                return 1;
            }

            return ET_OpenEt199();
        }

        //加密锁测试连接
        unsafe public int ET_TestConnect()
        {
            // Returns 1 only when the key-side program answers CMD_TEST with "TESTOK"; every
            // failure, including no context, gives 0.
            if (m_pContext == null)
            {
                return 0;
            }

            string strPassword = "";
            int lenth = 0;
            uint pResultLen = 0;
            uint retVal;

            GetUsePassword(ref strPassword);

            byte[] bytePIN = System.Text.Encoding.Default.GetBytes(strPassword);

            retVal = ETVerifyPin(m_pContext, bytePIN, 8, 0);

            if (retVal != ET_S_SUCCESS)
            {
                strPassword = "";
                return 0;
            }
    
            strPassword = "";

            int SCLen = Marshal.SizeOf (typeof (IO_CONTEXT));

            IO_CONTEXT myIO_CONTEXT;
            myIO_CONTEXT = new IO_CONTEXT();

            byte[] byteSLIO = new byte[SCLen];

            // CMD_TEST is sent with bDataLen 2.
            myIO_CONTEXT.bTag = CMD_TEST;
            myIO_CONTEXT.bDataLen = 2;

            byteSLIO = StructToBytes(myIO_CONTEXT);

            byte[] rIO_CntBuf = new byte[SCLen];//loaddll后，可以直接给出结构体的大小，无须用marchal获得

            pResultLen = 0;
            lenth = Marshal.SizeOf(typeof(IO_CONTEXT));

            byte[] bfileID = System.Text.Encoding.Default.GetBytes(ET_EXE_FILE_ID);

            byte[] mybyteMD5 = System.Text.Encoding.Default.GetBytes(GetTextMD5(ET_EXE_FILE_ID));

            retVal = ETExecute(m_pContext,
                             bfileID,
                             byteSLIO, //in data
                             (uint)lenth,
                             rIO_CntBuf,
                             (uint)lenth,
                             ref pResultLen,
                             mybyteMD5);

            if (retVal != ET_S_SUCCESS)
            {
                return 0;
            }

            IntPtr buffer = Marshal.AllocHGlobal((int)pResultLen);

            try
            {
                Marshal.Copy(rIO_CntBuf, 0, buffer, (int)pResultLen);
                myIO_CONTEXT = (IO_CONTEXT)Marshal.PtrToStructure(buffer, myIO_CONTEXT.GetType ());
            }
            finally 
            { 
                Marshal.DestroyStructure(buffer, typeof(IO_CONTEXT)); 
                Marshal.FreeHGlobal(buffer); 
            }

            // TrimEnd with an empty char array trims trailing white space, so "TESTOK" followed by
            // spaces still passes.
            if ("TESTOK" == myIO_CONTEXT.pbData.TrimEnd(new char[] { }))
            {
                return 1;
            }

            return 0;
        }

    }
}
