/*
 * Shared data definitions: a sequential, byte-packed version record laid out for native
 * marshalling, a plain holder for a response flag, code and message, and a static class of
 * process-wide globals for trader info, connection numbers and the quotation server list.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GoldTrade.Common;

namespace InitPlugIn
{
    /// <summary>
    /// Pack = 1 removes padding, and each ByValTStr string is stored inline as a fixed buffer of
    /// SizeConst characters. Field order and sizes must therefore match the native layout exactly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VERSION_INFO
    {
        //当前版本号
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string curVersion;
        //最低版本号
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string lowVersion;
        //版本升级标志
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string updateFlag;
        //升级地址
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 254)]
        public string updateAddress;
        //FTP账户
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string ftpAccount;
        //FTP密码
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string ftpPwd;
        //修改标志
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string modifyFlag;
    }


    public class TTRspMsg
    {
        public char Flag;
        public string RspCode;
        public string RspMsg;
    }

    public static class Structs
    {
        public static ClassDefine.TraderInfo _traderInfo = new ClassDefine.TraderInfo();

        /// <summary>
        /// These are three distinct connection numbers: 0, 1 and 2. They are static and not
        /// readonly, so any code can change them.
        /// </summary>
        public static int g_TradeCon = 0;
        public static int g_QtnCon = 1;
        public static int g_TestCon = 2;

        public static int g_qqbh=1;

        //行情网关地址列表
        public static List<ServerCfg> g_QtnServer = new List<ServerCfg>();       
        //选择行情站点
        public static int g_nQtnSelected=0;
    }

}
