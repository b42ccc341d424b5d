/*
 * Pairs a server name with its server info and a TESTRESULT.
 */
namespace InitPlugIn
{
    using GoldTrade.Common;

    public class ServerCfg
    {
        public string ServerName;
        public tagServerInfo ServerInfo;
        public TESTRESULT ts;
    }
}
