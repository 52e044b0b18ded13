using System.Runtime.InteropServices;

namespace ERP.Plugins.KeyComStruct
{
    /// <summary>
    /// The command and reply packet exchanged with the USB key.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct IO_CONTEXT
    {
        public byte bTag;
        public byte bDataLen;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string pbData;
    }

    /// <summary>
    /// The licence record held by the USB key, sent as text in IO_CONTEXT.pbData.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct KEY_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sRegName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sRegDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sRegEndDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sVer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sMode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sMachineNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sHostSNN;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sRegPurID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string sKeyType;
    }

    /// <summary>
    /// A device context entry of the key library; bID is the key's hardware ID.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ET_CONTEXT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] bID;
    }
}

namespace ERP.DAL
{
    /// <summary>
    /// The licence server's reply, delivered through the socket library's callback.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SERVER_RESPONE
    {
        public int Action;
    }
}
