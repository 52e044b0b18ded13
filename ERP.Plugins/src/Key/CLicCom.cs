/*
 * Drives a native library, AstPlugins.dll in the application's startup folder, to open a device,
 * verify access to it and run numbered commands on it, returning results as strings, booleans or
 * int status codes. The constructor loads the library, binds eight exported functions to delegate
 * fields through GetAddress, and picks per-type settings from its argument. ET_OpenEt199 is meant
 * to run first: it enumerates, opens a context into m_hLicHandle, checks a control reply against
 * m_strAtr and sets m_bIsOpened. Each command method then calls ETVerifyPin, builds a command ID
 * by hashing the command byte's hex text through GetTextMD5, calls ETExecute and unpacks the
 * output buffer into an IO_CONTEXT.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices ;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ERP.Plugins.Key
{
    /// <summary>
    /// Holds one library handle and one device context per instance. The finalizer closes the
    /// context and unloads the library, so both live as long as the object.
    /// </summary>
    public class CLicCom
    {
        /// <summary>
        /// Command bytes go to ETExecute both as bTag and as the source of the hashed command ID.
        /// CMD_LOGON_TEST is used by ET_IsOKLicKey, CMD_TEST by ET_TestConnect and CMD_READ_KEYINFO
        /// by ET_GetKeyInfo.
        /// </summary>
        private const byte CMD_LOGON_TEST = 1;
        private const byte CMD_TEST = 10;
        private const byte CMD_GETMD5STRING = 11;
        private const byte CMD_DES_ENC = 12;
        private const byte CMD_GETHOSTSNR = 13;
        private const byte CMD_TDES_ENC = 14;
        private const byte CMD_GETHOSTSNN = 15;
        private const byte CMD_CUSTOMID = 16;
        private const byte CMD_TDES_DEC = 17;
        private const byte CMD_GETMD5STRING2 = 18;
        private const byte CMD_DES_DEC = 19;

        private const byte CMD_READ_KEYINFO = 96;
        private const byte CMD_READ_KEYTYPE = 97;
        private const byte CMD_READ_CREATTIME = 98;
        private const byte CMD_READ_KEYDATA = 99;
        /// <summary>
        /// ET_CheckKeyFile accepts only the span from CMD_CHECK_101 to CMD_CHECK_135 and folds the
        /// upper part of that span onto CMD_CHECK_121.
        /// </summary>
        private const byte CMD_CHECK_101 = 101;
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

        private const string ET_EXE_FILE_ID = "1803";
        private const UInt32 MAX_ATR_LEN = 16;
        private const UInt32 MAX_ID_LEN = 8;

        private const UInt32 ET_USER_PIN = 0x00;
        private const UInt32 ET_DEV_PIN = 0x01;

        private const UInt32 ET_CREATE_NEW = 0x00;
        private const UInt32 ET_UPDATE_FILE = 0x01;

        private const UInt32 ET_CREATE_ROOT_DIR = 0x00;
        private const UInt32 ET_CREATE_SUB_DIR = 0x01;

        private const UInt32 ET_DEVICE_TYPE_PKI = 0x00000001;
        private const UInt32 ET_DEVICE_TYPE_DONGLE = 0x00000002;
        private const UInt32 ET_DEVICE_TYPE_EMPTY = 0x00000004;

        private const UInt32 ET_USER_PIN_LEN = 8;

        /// <summary>
        /// ET_OpenEt199 compares control code 20's reply with this value. It stays null for
        /// constructor types outside the switch, so the comparison then only matches a null reply.
        /// </summary>
        private string m_strAtr;
        private string m_strKeyType;
        /// <summary>
        /// Passed as the second argument of every ETVerifyPin call. The constructor sets it to 0
        /// through 3, and it keeps the int default 0 for unknown types.
        /// </summary>
        private int m_KeyType;
        /// <summary>
        /// GetUsePassword takes Substring(0, 4) and Substring(4, 4), so this needs at least eight
        /// characters. For unknown types it stays null, and every caller of GetUsePassword would
        /// then throw NullReferenceException.
        /// </summary>
        private string m_strMyCPIN;
        private string m_strHostSN;
        /// <summary>
        /// ET_GetHostSNN uses this as the output buffer for the hash string, and the result stays
        /// here after the call.
        /// </summary>
        private string m_strHostSNMD5;
        /// <summary>
        /// Set to true only by a successful ET_OpenEt199. Nothing shown sets it back to false, so a
        /// later close or failed reopen leaves it true.
        /// </summary>
        private bool m_bIsOpened;
        private string m_strLicPath = "";
        /// <summary>
        /// This is the context written by ETOpen. Every verify, execute, control and close call
        /// passes it.
        /// </summary>
        protected IntPtr m_hLicHandle;
        /// <summary>
        /// The constructor fills this with 32 byte values, and IsReturnOK scans it to accept a
        /// command result.
        /// </summary>
        byte[] ET_RET_OK_ARRAY ;

        
        #region 动态调用DLL
        //加载函数库
        [DllImport("Kernel32.dll")] 
        public static extern IntPtr LoadLibrary(string lpFileName); 
        //取得指针
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int GetProcAddress(IntPtr hModule, string lpProcName);
        //释放函数库
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// The lookup uses m_hDllInstanc rather than the dllModule argument. GetProcAddress is
        /// declared to return int, so the address is rewrapped in an IntPtr before Marshal builds a
        /// delegate of type t. A zero address gives null, and the caller's cast leaves that
        /// delegate field null.
        /// </summary>
        private Delegate GetAddress(IntPtr dllModule, string functionname, Type t)
        {
            int test1;
            test1 = CLicCom.GetProcAddress(m_hDllInstanc,functionname);
            if (test1==0)
            {
                return null ;
            }
            return Marshal.GetDelegateForFunctionPointer(new IntPtr(test1), t);
        }
        #endregion

        /// <summary>
        /// The constructor sets this to the full path of AstPlugins.dll, and LoadLib passes it to
        /// LoadLibrary.
        /// </summary>
        private string m_strDllPath = "" ;
        private IntPtr m_hDllInstanc ;

        /// <summary>
        /// These delegate types use cdecl and ANSI strings to match the exports they are bound to.
        /// Each ref string parameter is an in/out text buffer that the native side writes into.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate UInt32 AstEnum_event(byte[] pETContextList, ref UInt32 dwET199Count);      
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate UInt32 AstOpen_event(ref IntPtr pETContextList);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate UInt32 ETClose_event(IntPtr pETContextList);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate UInt32 ETControl_event(IntPtr pETContextList,UInt32 dwCtlCode,string pInBuffer,ref string pOutBuffer);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate UInt32 ETExecute_event(IntPtr pETContextList,byte bTag,byte[] pOutBuffer,UInt32 dwOutBufferSize,ref UInt32 pdwBytesReturned,byte[] lpszFileIDMd5 );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate UInt32 ETVerifyPin_event(IntPtr pETContextList,int iSysteType );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public delegate int Lrp_GetDateID_event(ref string strID ,ref string strIDMD5 , string cKey );
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate int get_md5_event(string strIN ,ref string strOut , string cKey ) ;

        
        /// <summary>
        /// These fields stay null when the library fails to load or a name lookup fails. GetCPUID
        /// and GetTextMD5 test for null, ET_CloseEt199 swallows the resulting exception, and
        /// ET_OpenEt199 and the command methods call their delegates unchecked.
        /// </summary>
        get_md5_event get_md5;
        public Lrp_GetDateID_event Lrp_GetDateID;
        AstEnum_event AstEnum;
        AstOpen_event ETOpen ;
        ETClose_event ETClose;
        ETVerifyPin_event ETVerifyPin; 
        ETExecute_event ETExecute ;
        ETControl_event ETControl ;

        /// <summary>
        /// LoadLibrary returns a zero handle on failure. m_hDllInstanc is stored either way, and
        /// only the zero check decides the result.
        /// </summary>
        public bool LoadLib()
        {
            m_hDllInstanc = LoadLibrary(m_strDllPath);
            if (((IntPtr)m_hDllInstanc).ToInt32()==0)
            {
                return false ;
            }
            return true;
        }
        /// <summary>
        /// Exceptions are swallowed here because the finalizer calls this, and an exception
        /// escaping a finalizer would end the process.
        /// </summary>
        public void FreeLib()
        {
            try
            {
                FreeLibrary(m_hDllInstanc);
            }
            catch
            {
            }            
        }

        /// <summary>
        /// Both paths are built from the lowercased startup folder. Delegates are bound only if the
        /// load succeeded. The try block swallows any binding failure, so every field from the
        /// failing one onward stays null.
        /// </summary>
        public CLicCom(int type)
        {
            m_strDllPath = string.Format("{0}\\AstPlugins.dll" , System.Windows.Forms.Application.StartupPath.ToLower()) ;
            m_strLicPath = string.Format("{0}\\Lic.dat", System.Windows.Forms.Application.StartupPath.ToLower());
            m_bIsOpened = false;
            if (LoadLib())
            {
                try
                {
                    Lrp_GetDateID = (Lrp_GetDateID_event)GetAddress(m_hDllInstanc, "Ast_Sum2",typeof(Lrp_GetDateID_event)) ;
                    get_md5 = (get_md5_event)GetAddress(m_hDllInstanc, "Ast_Open", typeof(get_md5_event));
                    AstEnum = (AstEnum_event)GetAddress(m_hDllInstanc, "Ast_Mod3", typeof(AstEnum_event));
                    ETOpen = (AstOpen_event)GetAddress(m_hDllInstanc, "Ast_Init2", typeof(AstOpen_event));
                    ETClose = (ETClose_event)GetAddress(m_hDllInstanc, "Ast_Add2", typeof(ETClose_event));
                    ETVerifyPin = (ETVerifyPin_event)GetAddress(m_hDllInstanc, "Ast_GetPurID2", typeof(ETVerifyPin_event)) ;
                    ETExecute = (ETExecute_event)GetAddress(m_hDllInstanc, "Ast_Mod5", typeof(ETExecute_event)) ;
                    ETControl = (ETControl_event)GetAddress(m_hDllInstanc, "Ast_Sum6", typeof(ETControl_event)) ;
                }
                catch
                {
                }            
            }
            // This holds exactly 32 entries, matching the fixed loop bound in IsReturnOK.
            ET_RET_OK_ARRAY = new byte[]{ 
                0x70,0x72,0x73,0x04,0x05,0x0B,0x0C,0x0F,0x10,0x11,0x12,0x18,0x19,0x23,0x24,          
                0x25,0x27,0x28,0x29,0x34,0x36,0x37,0x40,0x41,0x42,0x48,0x49,0x50,0x53,0x55,0x58,0x59  };  
            // Types 11, 12, 22 and 23 map to m_KeyType 0 to 3 together with their own PIN, reply
            // and type strings. Any other value leaves the strings null.
            switch (type)
            {
                case 11:
                    {
                        m_KeyType = 0;
                        m_strMyCPIN = "74236515";
                        m_strAtr = "899801";
                        m_strKeyType = "MRPIII";
                    }
                    break;
                case 12:
                    {
                        m_KeyType = 1;
                        m_strMyCPIN = "74236514";
                        m_strAtr = "899802";
                        m_strKeyType = "MRPIVI";
                    }
                    break;
                case 22:
                    {
                        m_KeyType = 2;
                        m_strMyCPIN = "74236513";
                        m_strAtr = "899701";
                        m_strKeyType = "ERPIII";
                    }
                    break;
                case 23:
                    {
                        m_KeyType = 3;
                        m_strMyCPIN = "74236512";
                        m_strAtr = "899702";
                        m_strKeyType = "ERPIVI";
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The finalizer runs on the finalizer thread at collection time. Closing comes before
        /// freeing so that ETClose still points into loaded code.
        /// </summary>
        ~CLicCom()
        {
            ET_CloseEt199();
            FreeLib();
        }
        
        
        /// <summary>
        /// Reverses the characters, so "12345" becomes "54321". A null argument throws.
        /// </summary>
        private string ReverseString(string original)
        {
            char[] charArray = original.ToCharArray();
            System.Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// The loop's value is overwritten by the final assignment. Each half of the
        /// eight-character source is reversed and the second half goes first, so "ABCDEFGH" gives
        /// "HGFE" + "DCBA" = "HGFEDCBA", the whole string reversed. The last three assignments
        /// touch only locals and do not change the caller's value.
        /// </summary>
        private void GetUsePassword(ref string strPassword)
        {
            string strCpin = m_strMyCPIN ;
            strPassword = "";
            for (int i = 0; i < 100; i++)
            {
                strPassword = i.ToString() ;
            }
            string st1 = strCpin.Substring(0, 4);
            string st2 =  strCpin.Substring(4, 4);

            st1 = ReverseString(st1);
            st2 = ReverseString(st2);
            strPassword = String.Format("{0}{1}", st2, st1);
            st1 = "~";
            st2 = "!";
            strCpin = "`";
        }

        /// <summary>
        /// "X" adds no padding, so a byte below 0x10 gives one digit. For example {0x0A, 0xFF}
        /// becomes "AFF". A len larger than the array throws IndexOutOfRangeException.
        /// </summary>
        public string byteToHexString(byte[] byTemp, int len)
        {
            string strTemp = "";
            for (int i = 0; i < len; i++)
            {
                strTemp += string.Format("{0}", byTemp[i].ToString("X"));
            }
            return strTemp;
        }

        /// <summary>
        /// Returns 0 when enumeration fails, -1 when the open fails and 1 when the reply check
        /// passes. Any earlier context is closed first. AstEnum gets a null list and is used only
        /// for its status, with both 0 and 0xF0000004 allowed to continue.
        /// </summary>
        public int ET_OpenEt199()
        {
            UInt32 dwET199Count = 0;
            ET_CloseEt199();            
            UInt32 dwRetCode = 0;
            dwRetCode = AstEnum(null, ref dwET199Count);
            if (dwRetCode != 0xF0000004 && dwRetCode != 0)
            {      
                return 0;
            }
            IntPtr pDongleContext = new IntPtr();
            dwRetCode = ETOpen(ref pDongleContext);
            // The handle is stored before the status is checked, so a failed open still replaces
            // m_hLicHandle.
            m_hLicHandle = pDongleContext;
            if (dwRetCode != 0 )
            {
                return -1 ;
            }

            int nResult = 0 ;

            // The placeholder text gives the reply room. The marshaler hands the native side a
            // copy sized from the string's current length, and it must be no shorter than the
            // reply.
            string pOutBuffer = "12340987612345678901234098761234567890123409876123456789012340987612345678901234098761234567890";
            dwRetCode = ETControl(m_hLicHandle, 20, null, ref pOutBuffer);
            // A bad status or a reply that differs from m_strAtr closes the context. On that path
            // the second check below closes it again.
            if (dwRetCode != 0 || pOutBuffer != m_strAtr)
            {
                ET_CloseEt199();                
            }
            else
            {
                nResult = 1;
            }

            // Only success touches m_bIsOpened, so a failed call does not clear an earlier true.
            if (nResult == 0)
            {
                ET_CloseEt199();                
            }
            else
            {
                m_bIsOpened = true;
            }
            return nResult;
        }

        /// <summary>
        /// The key is month, day and year formatted as "{0:00}{1:0000}{2:00}" and then reversed.
        /// Month 3 and day 5 give "03" and "0005", and "00" does not cut a four-digit year. Returns
        /// "" and leaves strCPUIDMD5 untouched when Lrp_GetDateID is null or the call throws.
        /// </summary>
        public string GetCPUID(ref string strCPUIDMD5)
        {            
            string strID = ""; 
            try
            {
                if (Lrp_GetDateID != null)
                {
                    // Both strings are pre-filled so the native side has room to write the ID and
                    // its hash.
                    strID = "111334111111111111111113341111111111111111133411111111111111";
                    strCPUIDMD5 = "111111111111111111111113341111111111111111133411111111111111";
                    System.DateTime myDateTime = System.DateTime.Now;
                    string strTemp = String.Format("{0:00}{1:0000}{2:00}", myDateTime.Month, myDateTime.Day, myDateTime.Year);
                    string strKey = ReverseString(strTemp);
                    Lrp_GetDateID(ref strID, ref strCPUIDMD5, strKey);
                }
            }
            catch
            {
            }
            return strID;
        }

        /// <summary>
        /// Swallows every exception, including a null ETClose. It does not clear m_hLicHandle or
        /// m_bIsOpened.
        /// </summary>
        public void ET_CloseEt199()
        {
            try
            {
                ETClose(m_hLicHandle);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true for any type without calling the library.
        /// </summary>
        public bool ET_LedControl(int type)
        {
            return true;
        }

        /// <summary>
        /// Marshals obj into unmanaged memory and copies it back as bytes. DestroyStructure
        /// releases any memory StructureToPtr allocated for reference fields before the block is
        /// freed.
        /// </summary>
        public byte[] StructToBytes(object obj)
        {
            int rawsize = Marshal.SizeOf(obj);
            IntPtr buffer = Marshal.AllocHGlobal(rawsize);
            byte[] rawdata = new byte[rawsize];
            try
            {
                Marshal.StructureToPtr(obj, buffer, false);
                Marshal.Copy(buffer, rawdata, 0, rawsize);
            }
            finally
            {
                Marshal.DestroyStructure(buffer, obj.GetType());
                Marshal.FreeHGlobal(buffer);
            }
            return rawdata;
        }      

        /// <summary>
        /// The bytes are decoded with Encoding.Default, NULs become spaces, and the text is
        /// re-encoded. The len argument is replaced by the string length. Because of the spaces,
        /// ET_GetKeyInfo trims every text field afterwards.
        /// </summary>
        public object BytesToStruct(byte[] buf, int len, Type type)
        {
            object rtn;
            string s = Encoding.Default.GetString(buf);
            s = s.Replace('\0', ' ');
            len = s.Length;
            IntPtr buffer = Marshal.AllocHGlobal(len);
            try
            {
                Marshal.Copy(Encoding.Default.GetBytes(s), 0, buffer, len);
                rtn = Marshal.PtrToStructure(buffer, type);
            }
            finally
            {
                Marshal.DestroyStructure(buffer, type);
                Marshal.FreeHGlobal(buffer);
            }
            return rtn;
        }

        /// <summary>
        /// Copies the first len bytes unchanged and parses them as type. len must not exceed
        /// buf.Length, or Marshal.Copy throws.
        /// </summary>
        public object BytesToStruct2(byte[] buf, int len, Type type)
        {
            object rtn;
            IntPtr buffer = Marshal.AllocHGlobal(len);
            try
            {
                Marshal.Copy(buf, 0, buffer, len);
                rtn = Marshal.PtrToStructure(buffer, type);
            }
            finally
            {
                Marshal.DestroyStructure(buffer, type);
                Marshal.FreeHGlobal(buffer);
            }
            return rtn;
        }
        
        /// <summary>
        /// The key is day, year and month formatted as "{0:00}{1:0000}{2:00}" and then reversed,
        /// which is a different order from GetCPUID. When get_md5 is null or throws, the pre-filled
        /// placeholder is returned as it is. Command IDs pass through here, so CMD_READ_KEYINFO 96
        /// hashes "60" and CMD_TEST 10 hashes "A".
        /// </summary>
        public string GetTextMD5(string strIn)
        {
            System.DateTime myDateTime = System.DateTime.Now;
            string strTemp = String.Format("{0:00}{1:0000}{2:00}", myDateTime.Day, myDateTime.Year, myDateTime.Month);
            string strOut = "123456789012345678901234567890123456789012345678901234567890";
            string strKey = ReverseString(strTemp);
            try
            {
                if (get_md5 != null)
                {
                    get_md5(strIn, ref strOut, strKey);
                }
            }
            catch
            {
            }
            return strOut;
        }

        /// <summary>
        /// Verifies, runs CMD_READ_KEYINFO into a buffer the size of IO_CONTEXT, and parses the
        /// reply in two stages. Returns false only when verify or execute fails. A parsing
        /// exception is swallowed and still returns true, with pBuff possibly unchanged.
        /// </summary>
        public bool ET_GetKeyInfo(ref KeyComStruct.KEY_INFO pBuff,UInt32 dataLen)
        {
            int nRetCode = 0;
            UInt32 pdwBytesReturned = 0;

            string strMyCPIN = "11111111";
            GetUsePassword(ref strMyCPIN);

            UInt32 dwRetCode = ETVerifyPin(m_hLicHandle, m_KeyType);
            if (dwRetCode != 0)
            {
                strMyCPIN = "";
                return false;
            }
            strMyCPIN = "";
                        
            // The output buffer and its declared size both come from Marshal.SizeOf(IO_CONTEXT),
            // so the native side is told exactly how much it may write.
            int nContextLen = Marshal.SizeOf(typeof(KeyComStruct.IO_CONTEXT));
            byte[] pInContext = new byte[nContextLen];

            pdwBytesReturned = 0;
            nRetCode = Marshal.SizeOf(typeof(KeyComStruct.IO_CONTEXT));

            byte bCmdID = CMD_READ_KEYINFO;
            string strCmdID = GetTextMD5(string.Format("{0:X}", bCmdID));
            byte[] byCmdID = Encoding.Default.GetBytes(strCmdID);
            dwRetCode = ETExecute(m_hLicHandle, bCmdID, pInContext, (UInt32)(nRetCode), ref pdwBytesReturned, byCmdID);

            if (dwRetCode != 0)
            {
                return false;
            }
            try
            {
                KeyComStruct.IO_CONTEXT cert1;
                cert1 = new KeyComStruct.IO_CONTEXT();
                // First the raw buffer becomes an IO_CONTEXT. Then its pbData text is re-encoded
                // and parsed as a KEY_INFO.
                cert1 = (KeyComStruct.IO_CONTEXT)BytesToStruct(pInContext, Marshal.SizeOf(cert1), cert1.GetType());
                pBuff = (KeyComStruct.KEY_INFO)BytesToStruct(Encoding.Default.GetBytes(cert1.pbData), Marshal.SizeOf(pBuff), pBuff.GetType());

                // Trimming removes the spaces BytesToStruct put in place of NUL padding. A null
                // field here throws, and the catch below swallows it.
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
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// The field is pre-filled so the native call has room for the hash. The ID comes back as
        /// the result and the hash stays in m_strHostSNMD5.
        /// </summary>
        public string ET_GetHostSNN()
        {
            m_strHostSNMD5 = "11111111111111111111111111111111111111111111111111111111111111111111";
            return GetCPUID(ref m_strHostSNMD5);
        }

        /// <summary>
        /// Returns true without any check, so ET_IsOKLicKey never stops at its first test.
        /// </summary>
        public bool ET_IsOKNumber()
        {            
            return true;
        }

        /// <summary>
        /// Passes only when verify and execute both return 0 and the reply's bTag and bDataLen are
        /// both zero.
        /// </summary>
        public bool ET_IsOKLicKey()
        {
            if (ET_IsOKNumber() == false)
            {
                return false;
            }

            int nRetCode = 0;
            UInt32 pdwBytesReturned = 0;

            string strMyCPIN = "";
            GetUsePassword(ref strMyCPIN);
            byte[] pUserPin = Encoding.Default.GetBytes(strMyCPIN);

            UInt32 dwRetCode = ETVerifyPin(m_hLicHandle, m_KeyType);


            if (dwRetCode != 0)
            {
                strMyCPIN = "";
                return false;
            }
            strMyCPIN = "";


            int nContextLen = Marshal.SizeOf(typeof(KeyComStruct.IO_CONTEXT));
            KeyComStruct.IO_CONTEXT stContext;
            stContext = new KeyComStruct.IO_CONTEXT();
            stContext.bTag = CMD_LOGON_TEST;
            stContext.bDataLen = 0x01;
            byte[] pInContext = StructToBytes(stContext);

            byte[] pOutBuff = new byte[nContextLen];

            pdwBytesReturned = 0;
            nRetCode = Marshal.SizeOf(typeof(KeyComStruct.IO_CONTEXT));

            byte bCmdID = CMD_LOGON_TEST;

            // CMD_LOGON_TEST 1 formats as "1" before hashing.
            string strCmdID = GetTextMD5(string.Format("{0:X}", bCmdID));
            byte[] byCmdID = Encoding.Default.GetBytes(strCmdID);
            dwRetCode = ETExecute(m_hLicHandle, bCmdID, pOutBuff, (UInt32)(nRetCode), ref pdwBytesReturned, byCmdID);

            if (dwRetCode != 0)
            {
                return false;
            }
            // The copy length comes from pdwBytesReturned. If it exceeded pOutBuff's length,
            // Marshal.Copy would throw out of this method.
            IntPtr pOutIo = Marshal.AllocHGlobal((int)pdwBytesReturned);
            try
            {
                Marshal.Copy(pOutBuff, 0, pOutIo, (int)pdwBytesReturned);
                stContext = (KeyComStruct.IO_CONTEXT)Marshal.PtrToStructure(pOutIo, stContext.GetType());
            }
            finally
            {
                Marshal.DestroyStructure(pOutIo, typeof(KeyComStruct.IO_CONTEXT));
                Marshal.FreeHGlobal(pOutIo);
            }
            
            // Both comparisons together require bTag == 0 and bDataLen == 0.
            if (stContext.bTag != stContext.bDataLen || stContext.bTag != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true without consulting m_bIsOpened or the device.
        /// </summary>
        public bool IsOpenNow()        
        {
            return true;
        }

        /// <summary>
        /// Linear scan of the 32 entries. For example, r = 0x0B matches the sixth entry and gives
        /// true.
        /// </summary>
        public bool IsReturnOK(byte r)
        {
            bool bRet = false;
            for (int i = 0; i < 32; i++)
            {
                if (r == ET_RET_OK_ARRAY[i])
                {
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Values outside 101..135 give false. Values from 0x7e (126) up to 135 are replaced by
        /// 121, so 130 is sent as 121 while 125 is sent unchanged.
        /// </summary>
        public bool ET_CheckKeyFile(byte type)
        {
            if (type < CMD_CHECK_101 || type > CMD_CHECK_135)
            {
                return false;
            }
            if (type >= 0x7e)
            {
                type = CMD_CHECK_121;
            }
            
            int nRetCode = 0;
            UInt32 pdwBytesReturned = 0;

            string strMyCPIN = "";
            GetUsePassword(ref strMyCPIN);
            byte[] pUserPin = Encoding.Default.GetBytes(strMyCPIN);
            UInt32 dwRetCode = ETVerifyPin(m_hLicHandle, m_KeyType);

            if (dwRetCode != 0)
            {
                strMyCPIN = "";
                return false;
            }
            strMyCPIN = "";

            int nContextLen = Marshal.SizeOf(typeof(KeyComStruct.IO_CONTEXT));
            KeyComStruct.IO_CONTEXT stContext;
            stContext = new KeyComStruct.IO_CONTEXT();
            stContext.bTag = type;
            stContext.bDataLen = 0x02;
            byte[] pInContext = StructToBytes(stContext);            
            byte[] pOutBuff = new byte[nContextLen];
            pdwBytesReturned = 0;
            nRetCode = Marshal.SizeOf(typeof(KeyComStruct.IO_CONTEXT));
            byte bCmdID = type;
            string strCmdID = GetTextMD5(string.Format("{0:X}", bCmdID));
            byte[] byCmdID = Encoding.Default.GetBytes(strCmdID);
            dwRetCode = ETExecute(m_hLicHandle, bCmdID, pOutBuff, (UInt32)(nRetCode), ref pdwBytesReturned, byCmdID);
            // Unlike the other commands, success here is an execute status of 1, and 0 counts as
            // failure.
            if (dwRetCode != 1)
            {                
                return false;
            }
            IntPtr pOutIo = Marshal.AllocHGlobal((int)pdwBytesReturned);
            try
            {
                Marshal.Copy(pOutBuff, 0, pOutIo, (int)pdwBytesReturned);
                stContext = (KeyComStruct.IO_CONTEXT)Marshal.PtrToStructure(pOutIo, stContext.GetType());
            }
            finally
            {
                Marshal.DestroyStructure(pOutIo, typeof(KeyComStruct.IO_CONTEXT));
                Marshal.FreeHGlobal(pOutIo);
            }   
            
            // The result depends only on whether the reply's bTag appears in ET_RET_OK_ARRAY.
            return IsReturnOK(stContext.bTag);
        }

        public bool IsOpened()
        {
            return m_bIsOpened;
        }

        /// <summary>
        /// Any command byte is accepted with no range check. On success the reply's pbData text is
        /// returned through pBuff.
        /// </summary>
        public bool ET_GetSnFromC51(ref string pBuff, byte Com)
        {
            int nRetCode = 0;
            UInt32 pdwBytesReturned = 0;

            string strMyCPIN = "";
            GetUsePassword(ref strMyCPIN);
            byte[] pUserPin = Encoding.Default.GetBytes(strMyCPIN);

            UInt32 dwRetCode = ETVerifyPin(m_hLicHandle, m_KeyType);
            
            if (dwRetCode != 0)
            {
                strMyCPIN = "";

                return false;
            }
            strMyCPIN = "";

            int nContextLen = Marshal.SizeOf(typeof(KeyComStruct.IO_CONTEXT));
            KeyComStruct.IO_CONTEXT stContext;
            stContext = new KeyComStruct.IO_CONTEXT();
            stContext.bTag = Com;
            stContext.bDataLen = 0x02;
            byte[] pInContext = StructToBytes(stContext);

            byte[] pOutBuff = new byte[nContextLen];

            pdwBytesReturned = 0;
            nRetCode = Marshal.SizeOf(typeof(KeyComStruct.IO_CONTEXT));

            byte bCmdID = Com;
            string strCmdID = GetTextMD5(string.Format("{0:X}", bCmdID));
            byte[] byCmdID = Encoding.Default.GetBytes(strCmdID);
            dwRetCode = ETExecute(m_hLicHandle, bCmdID, pOutBuff, (UInt32)(nRetCode), ref pdwBytesReturned, byCmdID);
            if (dwRetCode != 0)
            {
                return false;
            }
            IntPtr pOutIo = Marshal.AllocHGlobal((int)pdwBytesReturned);
            try
            {
                Marshal.Copy(pOutBuff, 0, pOutIo, (int)pdwBytesReturned);
                stContext = (KeyComStruct.IO_CONTEXT)Marshal.PtrToStructure(pOutIo, stContext.GetType());
            }
            finally
            {
                Marshal.DestroyStructure(pOutIo, typeof(KeyComStruct.IO_CONTEXT));
                Marshal.FreeHGlobal(pOutIo);
            }

            pBuff = stContext.pbData;
            return true;
        }
        
        /// <summary>
        /// Returns 0 if ET_OpenEt199 never succeeded and 1 if the test command still passes.
        /// Otherwise it runs a full reopen and passes on its 0, -1 or 1.
        /// </summary>
        public int ReOpenKey()
        {
            if (m_bIsOpened == false)
            {
                return 0;
            }
            if (ET_TestConnect() == 1)
            {
                return 1;
            }
            return ET_OpenEt199();
        }

        /// <summary>
        /// Runs CMD_TEST, whose hashed ID comes from "A". Returns 1 only when the reply text equals
        /// "TESTOK", and 0 for any verify, execute or mismatch failure.
        /// </summary>
        public int ET_TestConnect()
        {
            int nRetCode = 0;
            UInt32 pdwBytesReturned = 0;

            string strMyCPIN = "";
            GetUsePassword(ref strMyCPIN);
            byte[] pUserPin = Encoding.Default.GetBytes(strMyCPIN);

            UInt32 dwRetCode = ETVerifyPin(m_hLicHandle, m_KeyType);
            if (dwRetCode != 0)
            {
                strMyCPIN = "";
                return 0;
            }
            strMyCPIN = "";

            int nContextLen = Marshal.SizeOf(typeof(KeyComStruct.IO_CONTEXT));
            KeyComStruct.IO_CONTEXT stContext;
            stContext = new KeyComStruct.IO_CONTEXT();

            stContext.bTag = CMD_TEST;
            stContext.bDataLen = 0x02;
            byte[] pInContext = StructToBytes(stContext);

            byte[] pOutBuff = new byte[nContextLen];

            pdwBytesReturned = 0;
            nRetCode = Marshal.SizeOf(typeof(KeyComStruct.IO_CONTEXT));

            byte bCmdID = CMD_TEST;
            string strCmdID = GetTextMD5(string.Format("{0:X}", bCmdID));
            byte[] byCmdID = Encoding.Default.GetBytes(strCmdID);
            dwRetCode = ETExecute(m_hLicHandle, bCmdID, pOutBuff, (UInt32)(nRetCode), ref pdwBytesReturned, byCmdID);


            if (dwRetCode != 0)
            {
                return 0;
            }
            IntPtr pOutIo = Marshal.AllocHGlobal((int)pdwBytesReturned);
            try
            {
                Marshal.Copy(pOutBuff, 0, pOutIo, (int)pdwBytesReturned);
                stContext = (KeyComStruct.IO_CONTEXT)Marshal.PtrToStructure(pOutIo, stContext.GetType());
            }
            finally
            {
                Marshal.DestroyStructure(pOutIo, typeof(KeyComStruct.IO_CONTEXT));
                Marshal.FreeHGlobal(pOutIo);
            }

            // TrimEnd with an empty array removes trailing white space, so "TESTOK  " still
            // matches. Other trailing characters do not.
            if ("TESTOK" == stContext.pbData.TrimEnd(new char[] { }))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
       
	}
}
