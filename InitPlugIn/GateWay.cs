/*
 * Runs the client's start-up exchange with a trading gateway and loads the results into shared
 * global lists. It fetches quote-server addresses and quote credentials, tests the servers in
 * parallel to pick one, logs into the quote service with up to three servers, and registers push
 * subscriptions. It also loads markets, instruments, quotes, fee rates and announcements. Each
 * request is a one-column DataTable whose rows are positional fields, the first being a function
 * code, sent with GateWayCom.SendToServer; only a zero return lets the code read the reply table.
 * Call order matters: QryQtnServerList fills Structs.g_QtnServer, TestQtnServer sets
 * Structs.g_nQtnSelected, and LoginQtnServer reads both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using Fenbevel.UIFramework.Core;

using GoldTrade.Common;
using System.Threading;
using System.IO;


namespace InitPlugIn
{
    /// <summary>
    /// Static and stateless apart from the test-round fields below, so every method works on
    /// process-wide globals in Structs, Global and GateWayCom rather than on instance data.
    /// </summary>
    public static class GateWay
    {
        /// <summary>
        /// These counts start at zero for each round of TestQtnServer, which the round's "first
        /// success" and "last failure" rules rely on.
        /// </summary>
        private static int _qtnThreadSuccCount = 0;
        /// <summary>
        /// Failures reported in the current test round; read before it is raised, so it counts the
        /// failures that came earlier in the round.
        /// </summary>
        private static int _qtnThreadFailCount = 0;
        /// <summary>
        /// Created anew for each multi-server round in TestQtnServer, waited on there, and set from
        /// NetThread_OnTestFinished by the first success or by the last of all failures.
        /// </summary>
        private static ManualResetEvent _manEvent = null;

        /// <summary>
        /// Serialises the tester callbacks so that the two counters and Structs.g_nQtnSelected are
        /// read and updated as one step per report.
        /// </summary>
        private static object thisLock = new object();

        /// <summary>
        /// Makes two calls with function code 20703 on the trade connection. The first, with
        /// tracking field "1", returns one row per quote server. The second, with tracking field
        /// "0", returns the quote customer number and password. Returns false as soon as either
        /// call gives a nonzero code, so a failure in the second call still leaves the servers from
        /// the first call in the list.
        /// </summary>
        public static Boolean QryQtnServerList()
        {
            DataTable dt1 = new DataTable();
            DataTable dtret = null;
            string strerr = "";
            ServerCfg[] qtnServer;
            int backcode;
            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20703");		//功能号
            dt1.Rows.Add("1");			//前端跟踪号
            dt1.Rows.Add("1");			// 版本标志
            // A nonzero code returns false before dtret is touched, since the reply table is only
            // filled on success.
            backcode = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (backcode == 0)
            {
                // The local array only mirrors the shared list; each new ServerCfg gets a fresh
                // TESTRESULT, so its timing starts empty until a tester fills it.
                qtnServer = new ServerCfg[dtret.Rows.Count];
                for (int i = 0; i < dtret.Rows.Count; i++)
                {
                    qtnServer[i] = new ServerCfg();
                    qtnServer[i].ts = new TESTRESULT();
                    qtnServer[i].ServerInfo.IP = dtret.Rows[i][2].ToString();
                    // int.Parse throws on a non-numeric port, which ends the method with an
                    // exception; rows read before it stay in g_QtnServer.
                    qtnServer[i].ServerInfo.Port = int.Parse(dtret.Rows[i][3].ToString());
                    // Entries are appended and the list is never cleared here, so a second call
                    // adds the same servers again.
                    Structs.g_QtnServer.Add(qtnServer[i]);
                    LoggingService.Info(
                        string.Format("行情网关{0}:{1}", i, dtret.Rows[i][2].ToString() + ":" + dtret.Rows[i][3].ToString()));

                }
            }
            else
            {
                return false;
            }

            // DataTable.Clear removes the rows but keeps the single column, so the three rows
            // added next form the second request in the same layout.
            dt1.Clear();
            dtret.Clear();
            dt1.Rows.Add("20703");		//功能号
            dt1.Rows.Add("0");			//前端跟踪号
            dt1.Rows.Add("1");			// 版本标志
            strerr = "";
            backcode = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (backcode == 0)
            {
                // Only the first reply row is read; columns 3 and 4 hold the quote customer number
                // and password that later quote requests depend on.
                GateWayCom.qtnCustNo = dtret.Rows[0][3].ToString();
                GateWayCom.qtnPassword = dtret.Rows[0][4].ToString();
            }
            else
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Picks the quote server to use. With no servers it returns false, and with one it selects
        /// index 0 without testing. Otherwise it starts one tester per server and blocks until a
        /// callback releases it.
        /// </summary>
        public static Boolean TestQtnServer()
        {
            if (Structs.g_QtnServer.Count <= 0)
            {
                return false;
            }
            // A single server needs no race, and the counters and event stay untouched in this
            // case.
            if (Structs.g_QtnServer.Count <= 1)
            {
                Structs.g_nQtnSelected = 0;
                return true;
            }

            // A fresh unsignalled event per round means a Set from an earlier round cannot release
            // this wait.
            _manEvent = new ManualResetEvent(false);
            _qtnThreadSuccCount = 0;
            _qtnThreadFailCount = 0;
            
            //测试行情服务器：结果已线程返回，不需要关心返回结果
            for (int i = 0; i < Structs.g_QtnServer.Count; i++)
            {
                tagServerEntry serverEntry = new tagServerEntry();
                // Every entry uses slot 0 and fills only Server1 with server i, so each tester
                // probes exactly one address through the configured proxy settings.
                serverEntry.nServerIndex = 0;
                serverEntry.ProxyType = GateWayCom._tagSerInfo.ProxyType;
                serverEntry.ProxyUser = GateWayCom._tagSerInfo.ProxyUser;
                serverEntry.ProxyPass = GateWayCom._tagSerInfo.ProxyPass;
                serverEntry.Proxy.IP = GateWayCom._tagSerInfo.Proxy.IP;
                serverEntry.Proxy.Port = GateWayCom._tagSerInfo.Proxy.Port;
                serverEntry.Server1.IP = Structs.g_QtnServer[i].ServerInfo.IP;
                serverEntry.Server1.Port = Structs.g_QtnServer[i].ServerInfo.Port;
                try
                {
                    // Tester i uses connection id g_QtnCon + 10 + i, so each tester gets its own
                    // id: tester 0 gets g_QtnCon + 10 and tester 1 gets g_QtnCon + 11.
                    CNetTestThread netTester = new CNetTestThread(i, GateWayCom.g_QtnCon + i + 10, serverEntry);
                    // The handler is attached before Run, so a report raised during or after Run
                    // reaches NetThread_OnTestFinished with this tester's index.
                    netTester.OnTestFinished += new CNetTestThread.TestFinished(NetThread_OnTestFinished);
                    netTester.Run();
                }
                catch (Exception e)
                {
                    string Tracestr = string.Format("---行情测试连接报错TestQtnServer(){1}:{2}---:{0}", e.Message, serverEntry.Server1.IP, serverEntry.Server1.Port);
                    Trace.WriteLine(Tracestr);
                    LoggingService.Info(Tracestr);
                    // A tester that did not start never calls back, so it counts as failed here.
                    NetThread_OnTestFinished(i, false);
                }

            }
            //等待线程返回
            _manEvent.WaitOne();
            // Returns true whichever way the wait ended, including the all-failed case where index
            // 0 was chosen by fallback.
            return true;
        }

        /// <summary>
        /// Called once per tester with its server index and outcome. Under the lock, the first
        /// success chooses that server and releases the waiting caller. Later successes only raise
        /// the success count, and failures only release the caller once every server has failed.
        /// </summary>
        public static void NetThread_OnTestFinished(int index, bool bSucceed)
        {
            tagServerInfo tagSrv;
            lock (thisLock)
            {
                if (bSucceed)//线程成功返回
                {
                    if (_qtnThreadSuccCount <= 0)//在一次行情测试中，只有第一次返回的行情测试结果有效
                    {
                        tagSrv = Structs.g_QtnServer[index].ServerInfo;
                        LoggingService.Info(string.Format("---第" + index + "个行情服务测试成功,IP{0}:{1}---",tagSrv.IP,tagSrv.Port)); 
                        Trace.WriteLine("---第" + index + " 个行情服务测试成功---");
                        Trace.WriteLine("TestQtnServer():Structs.g_nQtnSelected" + index + " T:" + DateTime.Now.ToLongTimeString());
                        // The selection is stored before Set, so the thread woken in TestQtnServer
                        // already sees the chosen index.
                        Structs.g_nQtnSelected = index;
                        //线程激活主程序
                        _manEvent.Set();
                    }
                    // Raised after the check, so the first success sees 0 and every later one sees
                    // a positive count and leaves the selection alone. With 3 servers reporting
                    // fail, success, success, index 1 is chosen and index 2 is ignored.
                    _qtnThreadSuccCount++;

                }
                else//线程返回测试失败
                {
                    // Each tester reports once, from its thread or, when it did not start, from
                    // TestQtnServer, so the fail count is read before it is raised. With 3 servers,
                    // only the third failure sees 2 == 3 - 1, and that happens only when all three
                    // failed. It then falls back to index 0 and releases the waiting start-up
                    // thread.
                    if (_qtnThreadFailCount == (Structs.g_QtnServer.Count - 1))//在计划行情测试失败次数=行情服务器个数-1
                    {
                        // Because the event may already have been set by an earlier success, this
                        // branch only matters when no server succeeded; the final failure is then
                        // not logged by the else branch.
                        Structs.g_nQtnSelected = 0;
                        _manEvent.Set();
                    }
                    else//只有当所有的行情测试都失败后，行情服务器的行情才能指定
                    {
                        Trace.WriteLine("---第" + index + " 个行情服务测试失败---");
                        LoggingService.Info("---第" + index + " 个行情服务测试失败---");
                    }
                    _qtnThreadFailCount++;
                }

            }

        }

        /// <summary>
        /// Builds a login entry with the tested server as Server1 and the two fastest other
        /// servers, by ts.dUseTime, as Server2 and Server3. It then logs in on the quote
        /// connection. It relies on g_nQtnSelected being a valid index, which TestQtnServer sets.
        /// </summary>
        public static Boolean LoginQtnServer()
        {
            tagServerEntry serverEntry = new tagServerEntry();
            if (Structs.g_QtnServer.Count <= 0)
                return false;
            serverEntry.ProxyType = GateWayCom._tagSerInfo.ProxyType;
            serverEntry.ProxyUser = GateWayCom._tagSerInfo.ProxyUser;
            serverEntry.ProxyPass = GateWayCom._tagSerInfo.ProxyPass;
            serverEntry.Proxy.IP = GateWayCom._tagSerInfo.Proxy.IP;
            serverEntry.Proxy.Port = GateWayCom._tagSerInfo.Proxy.Port;

            serverEntry.nServerIndex = 0;
            serverEntry.Server1.IP = Structs.g_QtnServer[Structs.g_nQtnSelected].ServerInfo.IP;
            serverEntry.Server1.Port = Structs.g_QtnServer[Structs.g_nQtnSelected].ServerInfo.Port;

            //第二个选用 网络测试返回速度最快的
            int idx = -1;
            // Finds the smallest dUseTime among servers other than the selected one. Strict <
            // keeps the lower index on ties. With selected 1 and times [30, 5, 10, 20], i=0 sets
            // idx 0 and i=2 replaces it (10 < 30), while i=3 does not (20 is not below 10), so
            // Server2 is index 2.
            for (int i = 0; i < Structs.g_QtnServer.Count; i++)
            {
                if (i != Structs.g_nQtnSelected)
                {
                    if (idx < 0)
                        idx = i;
                    else if (Structs.g_QtnServer[i].ts.dUseTime < Structs.g_QtnServer[idx].ts.dUseTime)
                        idx = i;
                }
            }
            if (idx >= 0)
            {
                serverEntry.Server2.IP = Structs.g_QtnServer[idx].ServerInfo.IP;
                serverEntry.Server2.Port = Structs.g_QtnServer[idx].ServerInfo.Port;
            }
            //第三个选用 网络测试返回速度第二快的
            int idx2 = -1;
            // The same scan also skips idx, giving the second fastest. For the example above it
            // takes index 3 (20 < 30). With only two servers no candidate remains, idx2 stays -1
            // and Server3 is left unset.
            for (int i2 = 0; i2 < Structs.g_QtnServer.Count; i2++)
            {
                if (i2 != Structs.g_nQtnSelected && i2 != idx)
                {
                    if (idx2 < 0)
                        idx2 = i2;
                    else if (Structs.g_QtnServer[i2].ts.dUseTime < Structs.g_QtnServer[idx2].ts.dUseTime)
                        idx2 = i2;
                }
            }
            if (idx2 >= 0)
            {
                serverEntry.Server3.IP = Structs.g_QtnServer[idx2].ServerInfo.IP;
                serverEntry.Server3.Port = Structs.g_QtnServer[idx2].ServerInfo.Port;
            }

            string strErr = "";
            // On a true return strErr holds a '|'-separated reply rather than an error. Field 3
            // equal to "Y" is the only case treated as a successful login; a reply with fewer than
            // four fields makes the index throw.
            bool bLogin = GateWayCom.GateWayLogin(GateWayCom.g_QtnCon, serverEntry, 2, 1257, ref strErr);
            if (bLogin)
            {
                string[] dataDef = strErr.Split('|');
                if (dataDef[3].Equals("Y"))
                {
                    LoggingService.Info("---行情登陆成功---");
                    // The entry is logged on success and on both failure paths, so the log always
                    // shows which addresses were offered.
                    PrintQtnIP(serverEntry);
                    return true;
                }
                else
                {
                    LoggingService.Info("---行情登陆失败:LoginQtnServer()A:" + strErr+"错误码:"+bLogin);
                    PrintQtnIP(serverEntry);
                    return false;
                }
            }
            else
            {
                LoggingService.Info("---行情登陆失败:LoginQtnServer()B:" + strErr + "错误码:" + bLogin);
                PrintQtnIP(serverEntry);
                return false;
            }
        }

        /// <summary>
        /// Logs all three slots; slots the caller never filled print whatever default values
        /// tagServerEntry holds.
        /// </summary>
        private static void PrintQtnIP(tagServerEntry serverEntry)
        {
            LoggingService.Info("---开始打印:发往交易网关的行情列表信息---");
            LoggingService.Info("Server1:" + serverEntry.Server1.IP + ":" + serverEntry.Server1.Port);
            LoggingService.Info("Server2:" + serverEntry.Server2.IP + ":" + serverEntry.Server2.Port);
            LoggingService.Info("Server3:" + serverEntry.Server3.IP + ":" + serverEntry.Server3.Port);
            LoggingService.Info("---结束打印:----------------------------");
        }

        /// <summary>
        /// Sends function code 20704 with tracking field "0", the encoded instrument list and a
        /// trailing "-1". Returns true only when SendToServer gives 0; the reply table is not read.
        /// </summary>
        public static Boolean RegQtnServerPush(List<QTN_PUSH_REQ> ReqPushTable)
        {
            DataTable dt1 = new DataTable();
            string buf;
            string strErr = "";
            int backcode;
            DataTable dtRet = null;

            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20704");		//功能号
            dt1.Rows.Add("0");			//前端跟踪号


            GenQtnPushTable(ReqPushTable, out buf);
            dt1.Rows.Add(buf);
            dt1.Rows.Add("-1");

            // Push registration is sent on the quote connection that LoginQtnServer opened, while
            // every other request in this class uses the trade connection.
            backcode = GateWayCom.SendToServer(GateWayCom.g_QtnCon, dt1, ref dtRet, ref strErr);
            if (backcode == 0)
            {
                return true;
            }
            else
            {
                LoggingService.Info("---注册行情推送失败:RegQtnServerPush():\n" + strErr + "错误码:" + backcode);
                return false;
            }
        }
        /// <summary>
        /// Encodes each request as marketID, a comma, instID and a semicolon, with no separator
        /// between entries. Two entries (A, X) and (B, Y) give "A,X;B,Y;" with the trailing
        /// semicolon kept; an empty list gives "".
        /// </summary>
        private static void GenQtnPushTable(List<QTN_PUSH_REQ> ReqPushTable, out string buf)
        {
            buf = "";
            for (int i = 0; i < ReqPushTable.Count; i++)
            {
                buf += ReqPushTable[i].marketID;
                buf += ",";
                buf += ReqPushTable[i].instID;
                buf += ";";
            }
        }
        /// <summary>
        /// 退出
        /// </summary>
        /// <returns></returns>
        public static Boolean TraderLogOut()
        {
            // Sends function code 20702 with query type "0" on the trade connection and reports
            // only whether the send code was zero; the reply is not read.
            DataTable dt1 = new DataTable();
            string strerrorinfo = "";
            int backcode;
            DataTable dtRet = null;
            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20702");		//功能号
            dt1.Rows.Add("0");			//前端跟踪号
            dt1.Rows.Add("0");			//信息查询类型,客户端退出
            backcode = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtRet, ref strerrorinfo);
            if (backcode == 0)

                return true;
            else
                return false;
        }

        /// <summary>
        /// Function code 20001 fills Global.g_Market with one entry per reply row not marked "N",
        /// using columns 2 and 3. A failed send returns silently, and the list is appended to
        /// rather than cleared.
        /// </summary>
        public static void QueryMarketInfo()
        {
            DataTable dt1 = new DataTable();
            DataTable dtret = null;
            string strerr = "";          
            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20001");		//功能号
            dt1.Rows.Add("1");			//前端跟踪号
            dt1.Rows.Add("");			//该市场内容暂时不用

            int qtnRet = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (qtnRet != 0)
            {
                return;
            }
            else
            {
                for (int i = 0; i < dtret.Rows.Count; i++)
                {
                    // Column 1 carries a per-row flag; rows equal to "N" are skipped in this and
                    // the following query methods.
                    if (dtret.Rows[i][1].Equals("N"))
                    {
                        continue;
                    }
                    TGenMarket genMarket = new TGenMarket();
                    genMarket.MarketID = dtret.Rows[i][2].ToString();
                    genMarket.MarketName = dtret.Rows[i][3].ToString();
                    Global.g_Market.Add(genMarket);
                }

            }
        }

        /// <summary>
        /// Function code 20002 loads spot instruments using a fixed column layout, columns 2 to 15.
        /// Each accepted row may add an instrument to Global.g_Inst and always adds a placeholder
        /// quote to Global.g_Quote. A malformed number makes Convert throw and ends the loop,
        /// leaving earlier rows already added.
        /// </summary>
        public static void QuerySpotVariety()
        {
            DataTable dt1 = new DataTable();
            DataTable dtret = null;
            string strerr = "";
            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20002");		//功能号
            dt1.Rows.Add("1");			//前端跟踪号
            dt1.Rows.Add("");			//该市场内容暂时不用
            int qtnRet = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (qtnRet != 0)
            {
                return;
            }
            else
            {
                for (int i = 0; i < dtret.Rows.Count; i++)
                {
                    if (dtret.Rows[i][1].Equals("N"))
                    {
                        continue;
                    }
                    TGenInst genInst = new TGenInst();
                    genInst.exhangeID = dtret.Rows[i][2].ToString();
                    genInst.InstID = dtret.Rows[i][3].ToString();
                    genInst.lowerLimit = Convert.ToDouble(dtret.Rows[i][4].ToString());
                    genInst.marketID = dtret.Rows[i][5].ToString();
                    genInst.maxHand = Convert.ToInt32(dtret.Rows[i][6].ToString());
                    genInst.minHand = Convert.ToInt32(dtret.Rows[i][7].ToString());
                    genInst.name = dtret.Rows[i][8].ToString();
                    genInst.openFlag = dtret.Rows[i][9].ToString();			//该品种是否开市??
                    genInst.tick = Convert.ToDouble(dtret.Rows[i][10].ToString());
                    genInst.tradeState = dtret.Rows[i][11].ToString();
                    genInst.unit = Convert.ToInt32(dtret.Rows[i][12].ToString());
                    genInst.upperLimit = Convert.ToDouble(dtret.Rows[i][13].ToString());
                    genInst.varietyID = dtret.Rows[i][14].ToString();
                    genInst.varietyType = dtret.Rows[i][15].ToString();
                    // An instrument whose trimmed openFlag is "1" is left out of g_Inst, but its
                    // placeholder quote below is still added.
                    if (!genInst.openFlag.Trim().Equals("1"))
                        Global.g_Inst.Add(genInst);

                    // Only ID, name and a market label are set, with empty date and time;
                    // onReqQryMuilQuotation later replaces the entry that has the same InstID with
                    // a full quote.
                    TGenQuote genQuote = new TGenQuote();
                    genQuote.InstID = dtret.Rows[i][3].ToString();
                    genQuote.Name = dtret.Rows[i][8].ToString();
                    genQuote.MarketName = "现货";
                    genQuote.QuoteDate = "";
                    genQuote.QuoteTime = "";
                    Global.g_Quote.Add(genQuote);
                }

            }

        }


        /// <summary>
        /// Same layout and rules as QuerySpotVariety, for function code 20003, with the placeholder
        /// quotes labelled "T+N".
        /// </summary>
        public static void QueryForwardVariety()
        {
            DataTable dt1 = new DataTable();
            DataTable dtret = null;
            string strerr = "";
            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20003");		//功能号
            dt1.Rows.Add("1");			//前端跟踪号
            dt1.Rows.Add("");			//该市场内容暂时不用
            int qtnRet = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (qtnRet != 0)
            {
                return;
            }
            else
            {
                for (int i = 0; i < dtret.Rows.Count; i++)
                {
                    if (dtret.Rows[i][1].Equals("N"))
                    {
                        continue;
                    }
                    TGenInst genInst = new TGenInst();
                    genInst.exhangeID = dtret.Rows[i][2].ToString();
                    genInst.InstID = dtret.Rows[i][3].ToString();
                    genInst.lowerLimit = Convert.ToDouble(dtret.Rows[i][4].ToString());
                    genInst.marketID = dtret.Rows[i][5].ToString();
                    genInst.maxHand = Convert.ToInt32(dtret.Rows[i][6].ToString());
                    genInst.minHand = Convert.ToInt32(dtret.Rows[i][7].ToString());
                    genInst.name = dtret.Rows[i][8].ToString();
                    genInst.openFlag = dtret.Rows[i][9].ToString();			//该品种是否开市??
                    genInst.tick = Convert.ToDouble(dtret.Rows[i][10].ToString());
                    genInst.tradeState = dtret.Rows[i][11].ToString();
                    genInst.unit = Convert.ToInt32(dtret.Rows[i][12].ToString());
                    genInst.upperLimit = Convert.ToDouble(dtret.Rows[i][13].ToString());
                    genInst.varietyID = dtret.Rows[i][14].ToString();
                    genInst.varietyType = dtret.Rows[i][15].ToString();
                    if (!genInst.openFlag.Trim().Equals("1"))
                        Global.g_Inst.Add(genInst);

                    TGenQuote genQuote = new TGenQuote();
                    genQuote.InstID = dtret.Rows[i][3].ToString();
                    genQuote.Name = dtret.Rows[i][8].ToString();
                    genQuote.MarketName = "T+N";
                    genQuote.QuoteDate = "";
                    genQuote.QuoteTime = "";
                    Global.g_Quote.Add(genQuote);
                }

            }
        }

        /// <summary>
        /// Same layout and rules as QuerySpotVariety, for function code 20004, with the placeholder
        /// quotes labelled "递延".
        /// </summary>
        public static void QueryDeferVariety()
        {
            DataTable dt1 = new DataTable();

            DataTable dtret = null;
            string strerr = "";

            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20004");		//功能号
            dt1.Rows.Add("1");			//前端跟踪号
            dt1.Rows.Add("");			//该市场内容暂时不用
            int qtnRet = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (qtnRet != 0)
            {
                return;
            }
            else
            {
                for (int i = 0; i < dtret.Rows.Count; i++)
                {
                    if (dtret.Rows[i][1].Equals("N"))
                    {
                        continue;
                    }
                    TGenInst genInst = new TGenInst();
                    genInst.exhangeID = dtret.Rows[i][2].ToString();
                    genInst.InstID = dtret.Rows[i][3].ToString();
                    genInst.lowerLimit = Convert.ToDouble(dtret.Rows[i][4].ToString());
                    genInst.marketID = dtret.Rows[i][5].ToString();
                    genInst.maxHand = Convert.ToInt32(dtret.Rows[i][6].ToString());
                    genInst.minHand = Convert.ToInt32(dtret.Rows[i][7].ToString());
                    genInst.name = dtret.Rows[i][8].ToString();
                    genInst.openFlag = dtret.Rows[i][9].ToString();			//该品种是否开市??
                    genInst.tick = Convert.ToDouble(dtret.Rows[i][10].ToString());
                    genInst.tradeState = dtret.Rows[i][11].ToString();
                    genInst.unit = Convert.ToInt32(dtret.Rows[i][12].ToString());
                    genInst.upperLimit = Convert.ToDouble(dtret.Rows[i][13].ToString());
                    genInst.varietyID = dtret.Rows[i][14].ToString();
                    genInst.varietyType = dtret.Rows[i][15].ToString();
                    if (!genInst.openFlag.Trim().Equals("1"))
                        Global.g_Inst.Add(genInst);

                    TGenQuote genQuote = new TGenQuote();
                    genQuote.InstID = dtret.Rows[i][3].ToString();
                    genQuote.Name = dtret.Rows[i][8].ToString();
                    genQuote.MarketName = "递延";
                    genQuote.QuoteDate = "";
                    genQuote.QuoteTime = "";
                    Global.g_Quote.Add(genQuote);

                }

            }
        }

        /// <summary>
        /// 查询交割品种
        /// </summary>
        public static void QueryDeliveryVariety()
        {
            // Function code 20009 fills Global.g_DeliveryInst using its own column layout, where
            // unit is kept as text and columns 10 to 12 are parsed as doubles. A failed send
            // returns silently, and the list is appended to rather than cleared.
            DataTable dt1 = new DataTable();
            DataTable dtret = null;
            string strerr = "";
            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20009");		//功能号
            dt1.Rows.Add("1");			//前端跟踪号
            dt1.Rows.Add("");			//该市场内容暂时不用
            int qtnRet = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (qtnRet != 0)
            {
                return;
            }
            else
            {
                for (int i = 0; i < dtret.Rows.Count; i++)
                {
                    if (dtret.Rows[i][1].Equals("N"))
                    {
                        continue;
                    }
                    TDeliveryInst genInst = new TDeliveryInst();

                    genInst.exhangeID = dtret.Rows[i][2].ToString();
                    genInst.InstID = dtret.Rows[i][3].ToString();
                    genInst.name = dtret.Rows[i][4].ToString();
                    genInst.varietyID = dtret.Rows[i][5].ToString();
                    genInst.varietyType = dtret.Rows[i][6].ToString();
                    genInst.unit = dtret.Rows[i][7].ToString();
                    genInst.tradeState = dtret.Rows[i][8].ToString();
                    genInst.Notes = dtret.Rows[i][9].ToString();
                    genInst.dMinTake = Convert.ToDouble(dtret.Rows[i][10].ToString());		
                    genInst.dUnit = Convert.ToDouble(dtret.Rows[i][11].ToString());
                    genInst.dDefaultWeight = Convert.ToDouble(dtret.Rows[i][12].ToString()); 
                    Global.g_DeliveryInst.Add(genInst);
                }

            }
        }


        /// <summary>
        /// Function code 20005 refreshes tradeState on instruments already in Global.g_Inst, so it
        /// only has an effect after the variety queries have run. Reply rows for IDs not in g_Inst
        /// are ignored.
        /// </summary>
        public static void QueryInstState()
        {
            string tradestate = "";
            string strerr = "";
            string instID = "";
            DataTable dt1 = new DataTable();
            DataTable dtret = null;
            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20005");		//功能号
            dt1.Rows.Add("1");			//前端跟踪号
            dt1.Rows.Add("");			
            int qtnRet = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (qtnRet != 0)
            {
                return;
            }
            else
            {
                for (int i = 0; i < dtret.Rows.Count; i++)
                {
                    if (dtret.Rows[i][1].Equals("N"))
                    {
                        continue;
                    }
                    instID = dtret.Rows[i][2].ToString();
                    //找到对应的品种
                    for (int j=0;j<Global.g_Inst.Count;j++)
                    {
                        // The inner loop does not stop at the first match, so every g_Inst entry
                        // with this ID is updated.
                        if (Global.g_Inst[j].InstID.CompareTo(instID) == 0)
                        {
                            DataRow[] dr;
                            // Doubling single quotes keeps the Select filter valid for an ID that
                            // contains an apostrophe. Select returns every row with that ID, and
                            // only the first row's column 3 is used.
                            string searchstr = "Column3='"+instID.Replace("'", "''")+"'";			//注意这里是Column3,ksreal中，column3表示品种代码
                            dr=dtret.Select(searchstr);
                            if (dr.Length > 0)
                            {
                                tradestate = dr[0][3].ToString();
                                // The entry is read, changed and stored back at index j, which
                                // keeps the new state whether TGenInst is a value type or a
                                // reference type.
                                TGenInst genInst=Global.g_Inst[j];
                                genInst.tradeState = tradestate;
                                Global.g_Inst[j] = genInst;
                            }
                        }
                    }                    
                }

            }

        }




        /// <summary>
        /// Function code 20008 with empty market and instrument fields fetches quotes in one reply.
        /// Each row is dispatched on column 5: "11" goes to g_DeliveryQuote, "12" to g_MinQuote,
        /// and anything else to g_Quote. In each list an existing entry with the same InstID is
        /// replaced and a new one is appended.
        /// </summary>
        public static void onReqQryMuilQuotation()
        {
            DataTable dt1 = new DataTable();
            DataTable dtret = null;
            string strerr = "";
            int i;
            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20008");		//功能号
            dt1.Rows.Add("1");			//前端跟踪号
            dt1.Rows.Add("");			//市场代码
            dt1.Rows.Add("");			//品种代码
            dt1.Rows.Add("0");			//0或者1

            int nBack = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (nBack == 0)
            {
                for (i = 0; i < dtret.Rows.Count; i++)
                {
                    if (dtret.Rows[i][1].Equals("N"))
                    {
                        continue;
                    }
                    // This branch keeps only the ID, name, market and four volume columns (15, 17,
                    // 19 and 21) from the row.
                    if (dtret.Rows[i][5].ToString().Equals("11"))
                    {
                        TMDQuote tMDQuote = new TMDQuote();
                        tMDQuote.InstID = dtret.Rows[i][3].ToString();
                        tMDQuote.Name = dtret.Rows[i][4].ToString();
                        tMDQuote.MarketName = dtret.Rows[i][5].ToString();
                        tMDQuote.lvol0 = Convert.ToInt32(dtret.Rows[i][15].ToString());
                        tMDQuote.lvol1 = Convert.ToInt32(dtret.Rows[i][17].ToString());
                        tMDQuote.lvol2 = Convert.ToInt32(dtret.Rows[i][19].ToString());
                        tMDQuote.lvol3 = Convert.ToInt32(dtret.Rows[i][21].ToString());
                        // The list object itself is the lock, so other code that locks
                        // g_DeliveryQuote the same way cannot read it mid-update.
                        lock (Global.g_DeliveryQuote)
                        {
                            bool bFind = false;
                            for (int j = 0; j < Global.g_DeliveryQuote.Count; j++)
                            {
                                if (Global.g_DeliveryQuote[j].InstID.CompareTo(tMDQuote.InstID) == 0)
                                {
                                    Global.g_DeliveryQuote[j] = tMDQuote;
                                    bFind = true;
                                }
                            }
                            if (!bFind)
                            {
                                Global.g_DeliveryQuote.Add(tMDQuote);
                            }
                        }
                    }
                    else if (dtret.Rows[i][5].ToString().Equals("12"))
                    {
                        MinQuote tMinQuote = new MinQuote();
                        tMinQuote.InstID = dtret.Rows[i][3].ToString();
                        tMinQuote.Price = Convert.ToDouble(dtret.Rows[i][11].ToString());
                        tMinQuote.Amount = Convert.ToDouble(dtret.Rows[i][40].ToString());
                        tMinQuote.Volume = Convert.ToInt32(dtret.Rows[i][34].ToString());
                        tMinQuote.time = dtret.Rows[i][43].ToString();
                        // Unlike the other two branches, this scan and the add run without a lock
                        // on g_MinQuote.
                        bool bFind = false;
                        // Price, amount, volume and time come from the row: a matching entry is
                        // refreshed with them, and a new entry is added with them.
                        for (int j = 0; j < Global.g_MinQuote.Count; j++)
                        {
                            if (Global.g_MinQuote[j].InstID.CompareTo(tMinQuote.InstID) == 0)
                            {
                                Global.g_MinQuote[j] = tMinQuote;
                                bFind = true;
                            }
                        }
                        if (!bFind)
                        {
                            Global.g_MinQuote.Add(tMinQuote);
                        }

                    }
                    else
                    {
                        TGenQuote tGenQuote = new TGenQuote();
                        tGenQuote.InstID = dtret.Rows[i][3].ToString();

                        tGenQuote.Name = dtret.Rows[i][4].ToString();
                        tGenQuote.MarketName = dtret.Rows[i][5].ToString();
                        tGenQuote.PreSettle = Convert.ToDouble(dtret.Rows[i][6].ToString());
                        tGenQuote.PreClose = Convert.ToDouble(dtret.Rows[i][7].ToString());
                        tGenQuote.Open = Convert.ToDouble(dtret.Rows[i][8].ToString());
                        tGenQuote.High = Convert.ToDouble(dtret.Rows[i][9].ToString());
                        tGenQuote.Low = Convert.ToDouble(dtret.Rows[i][10].ToString());
                        tGenQuote.Last = Convert.ToDouble(dtret.Rows[i][11].ToString());
                        tGenQuote.Close = Convert.ToDouble(dtret.Rows[i][12].ToString());
                        tGenQuote.Settle = Convert.ToDouble(dtret.Rows[i][13].ToString());
                        tGenQuote.Bid1 = Convert.ToDouble(dtret.Rows[i][14].ToString());
                        tGenQuote.BidLot1 = Convert.ToInt32(dtret.Rows[i][15].ToString());
                        tGenQuote.Bid2 = Convert.ToDouble(dtret.Rows[i][16].ToString());
                        tGenQuote.BidLot2 = Convert.ToInt32(dtret.Rows[i][17].ToString());
                        tGenQuote.Bid3 = Convert.ToDouble(dtret.Rows[i][18].ToString());
                        tGenQuote.BidLot3 = Convert.ToInt32(dtret.Rows[i][19].ToString());
                        tGenQuote.Bid4 = Convert.ToDouble(dtret.Rows[i][20].ToString());
                        tGenQuote.BidLot4 = Convert.ToInt32(dtret.Rows[i][21].ToString());
                        tGenQuote.Bid5 = Convert.ToDouble(dtret.Rows[i][22].ToString());
                        tGenQuote.BidLot5 = Convert.ToInt32(dtret.Rows[i][23].ToString());

                        tGenQuote.Ask1 = Convert.ToDouble(dtret.Rows[i][24].ToString());
                        tGenQuote.AskLot1 = Convert.ToInt32(dtret.Rows[i][25].ToString());
                        tGenQuote.Ask2 = Convert.ToDouble(dtret.Rows[i][26].ToString());
                        tGenQuote.AskLot2 = Convert.ToInt32(dtret.Rows[i][27].ToString());
                        tGenQuote.Ask3 = Convert.ToDouble(dtret.Rows[i][28].ToString());
                        tGenQuote.AskLot3 = Convert.ToInt32(dtret.Rows[i][29].ToString());
                        tGenQuote.Ask4 = Convert.ToDouble(dtret.Rows[i][30].ToString());
                        tGenQuote.AskLot4 = Convert.ToInt32(dtret.Rows[i][31].ToString());
                        tGenQuote.Ask5 = Convert.ToDouble(dtret.Rows[i][32].ToString());
                        tGenQuote.AskLot5 = Convert.ToInt32(dtret.Rows[i][33].ToString());

                        tGenQuote.Volume = Convert.ToInt32(dtret.Rows[i][34].ToString());
                        tGenQuote.Average = Convert.ToDouble(dtret.Rows[i][35].ToString());
                        tGenQuote.OpenInt = Convert.ToInt32(dtret.Rows[i][36].ToString());
                        tGenQuote.highLimit = Convert.ToDouble(dtret.Rows[i][37].ToString());
                        tGenQuote.lowLimit = Convert.ToDouble(dtret.Rows[i][38].ToString());
                        tGenQuote.UpDown = Convert.ToDouble(dtret.Rows[i][39].ToString());
                        // The sign of the rate comes from UpDown, and column 40 is scaled by 100.
                        // UpDown -0.5 with column 40 "0.02" gives -2, while UpDown 0.3 with "0.01"
                        // gives 1. An UpDown of exactly 0 also takes the negating branch.
                        if (tGenQuote.UpDown < 0.000001)
                        {
                            tGenQuote.UpDownRate = -Convert.ToDouble(dtret.Rows[i][40].ToString()) * 100;
                        }
                        else
                        {
                            tGenQuote.UpDownRate = Convert.ToDouble(dtret.Rows[i][40].ToString()) * 100;
                        }
                        tGenQuote.Turnover = Convert.ToDouble(dtret.Rows[i][41].ToString());
                        tGenQuote.Average = Convert.ToDouble(dtret.Rows[i][42].ToString());
                        tGenQuote.QuoteDate = dtret.Rows[i][43].ToString();
                        tGenQuote.QuoteTime = dtret.Rows[i][44].ToString();
                        // Convert.ToInt64 is used here, so a sequence value beyond the Int32 range
                        // still parses.
                        tGenQuote.sequence = Convert.ToInt64(dtret.Rows[i][45].ToString());
                        lock (Global.g_Quote)
                        {
                            Boolean bFind = false;
                            for (int j = 0; j < Global.g_Quote.Count; j++)
                            {
                                if (Global.g_Quote[j].InstID.CompareTo(tGenQuote.InstID) == 0)
                                {
                                    Global.g_Quote[j] = tGenQuote;
                                    bFind = true;
                                }
                            }
                            if (!bFind)
                            {
                                Global.g_Quote.Add(tGenQuote);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function code 20049 loads per-instrument commission and margin rates. Only when the
        /// first row's column 1 is "Y" is Global.g_custFeeRate cleared and rebuilt from every row,
        /// so a failed reply leaves the previous rates in place. An empty reply makes Rows[0]
        /// throw.
        /// </summary>
        public static void OnReqQryCustFeeRate()
        {
            DataTable dt1 = new DataTable();
            DataTable dtret = null;
            string strerr = null;
            int nBack;
            int i;
            CustFeeRate Info;
            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20049");		//功能号
            dt1.Rows.Add("1");			//前端跟踪号
            nBack = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (nBack == 0)
            {
                if (dtret.Rows[0][1].ToString().Equals("Y"))
                {
                    Global.g_custFeeRate.Clear();
                    // The per-row "N" check used elsewhere is absent here; every row, the first
                    // included, is parsed with double.Parse, which throws on malformed text.
                    for (i = 0; i < dtret.Rows.Count; i++)
                    {
                        Info = new CustFeeRate();
                        Info.InstID = dtret.Rows[i][3].ToString();
                        Info.buyOpenComm = double.Parse(dtret.Rows[i][4].ToString());
                        Info.buyOffsetComm = double.Parse(dtret.Rows[i][5].ToString());
                        Info.SaleOpenComm = double.Parse(dtret.Rows[i][6].ToString());
                        Info.SaleOffsetComm = double.Parse(dtret.Rows[i][7].ToString());
                        Info.buyBail = double.Parse(dtret.Rows[i][8].ToString());
                        Info.saleBail = double.Parse(dtret.Rows[i][9].ToString());
                        Info.seatBuyBail = double.Parse(dtret.Rows[i][10].ToString());
                        Info.seatSaleBail = double.Parse(dtret.Rows[i][11].ToString());
                        Global.g_custFeeRate.Add(Info);
                    }
                }
                else
                {
                    strerr = dtret.Rows[0][3].ToString();
                }
            }
        }

        /// <summary>
        /// Function code 20071 asks for announcements for the current customer and today's date.
        /// Only announcements without a cached HTML file are queued in Global.g_Announcement.
        /// </summary>
        public static void QueryInsAnnounceInfo()
        {
            DataTable dt1 = new DataTable();
            DataTable dtret = null;
            string strerr = "";
            int i;
            string dirname;
            string filename;
            dt1.Columns.Add("请求包");
            dt1.Rows.Add("20071");		//功能号
            dt1.Rows.Add("1");			//前端跟踪号
            dt1.Rows.Add(GateWayCom.custno);//客户号
            dt1.Rows.Add(DateTime.Now.Date.ToString("yyyyMMdd"));	//起始日期
            dt1.Rows.Add(DateTime.Now.Date.ToString("yyyyMMdd"));	//起始日期
            int qtnRet = GateWayCom.SendToServer(Structs.g_TradeCon, dt1, ref dtret, ref strerr);
            if (qtnRet != 0)
            {
                return;
            }
            else
            {
                for (i = 0; i < dtret.Rows.Count; i++)
                {
                    if (dtret.Rows[i][1].Equals("N"))
                    {
                        continue;
                    }
                    //检查文件是否存在，看下载过没有
                    dirname = AppDomain.CurrentDomain.BaseDirectory + "\\data\\announcecontent";
                    if (!Directory.Exists(dirname))
                    {
                        Directory.CreateDirectory(dirname);
                    }
                    // The cache name is the customer number directly followed by the sequence
                    // number, with no separator. Customer "1001" with sequence "35" gives
                    // "100135.html".
                    filename = dirname + "\\" + GateWayCom.custno + dtret.Rows[i][7].ToString() + ".html";
                    if (!File.Exists(filename))
                    {
                        Announcement tAnnounce = new Announcement();
                        tAnnounce._an_title = dtret.Rows[i][4].ToString();
                        tAnnounce._addDate = dtret.Rows[i][5].ToString();
                        tAnnounce._addTime = dtret.Rows[i][6].ToString();
                        tAnnounce._seqNo = dtret.Rows[i][7].ToString();
                        Global.g_Announcement.Add(tAnnounce);
                    }
                }
            }
        }

        #region 初始化证书类型
        //	初始化证书类型表
        //	入    参  ：无
        //	出    参  ：无
        //	返 回 值  ：无
        public static void InitCerTypeDictionary()
        {
            // Delegates entirely to GateWayCom; this method adds no logic of its own.
            GateWayCom.InitCertTypeDictionary();
        }
        #endregion

        /// <summary>
        /// Keeps two reminder settings, each stored as "tradeDate|flag", in step with
        /// GateWayCom.tradeDate. When a value is empty or its date part differs, it is rewritten as
        /// the current trade date with flag "true". If the stored value is "D1|false" and the trade
        /// date is D2, it becomes "D2|true". If the date matches, the stored flag is kept as it is.
        /// </summary>
        public static void InitConfigMessage()
        {
            //读取配置文件,看看要不要弹出提示信息
            string it_content= ConfigureServiceEx.Get("TradePriceRemindInfo", "");
            //判断日期和配置文件中是否相同
            //如果不相同，则更新文件
            if (it_content == "")
            {
                ConfigureServiceEx.Set("TradePriceRemindInfo", GateWayCom.tradeDate + "|" + "true");
            }
            else
            {
                string[] str_arr_content = it_content.Split('|');
                if (!string.Equals(str_arr_content[0], GateWayCom.tradeDate))
                {
                    ConfigureServiceEx.Set("TradePriceRemindInfo", GateWayCom.tradeDate + "|" + "true");
                }
            }

            // Same reset rule as above, applied to the volume reminder key.
            it_content = ConfigureServiceEx.Get("TradeVolumnRemindInfo", "");
            //判断日期和配置文件中是否相同
            //如果不相同，则更新文件
            if (it_content == "")
            {
                ConfigureServiceEx.Set("TradeVolumnRemindInfo", GateWayCom.tradeDate + "|" + "true");
            }
            else
            {
                string[] str_arr_content = it_content.Split('|');
                if (!string.Equals(str_arr_content[0], GateWayCom.tradeDate))
                {
                    ConfigureServiceEx.Set("TradeVolumnRemindInfo", GateWayCom.tradeDate + "|" + "true");
                }
            }
        }

        /// <summary>
        /// 初始化化配置信息
        /// </summary>
        public static void InitParameter()
        {
            //读取席位信息
            string seatType = ConfigureService.Get("SeatType", "person");
            // The comparison ignores case through ToLower, and the default is "person". Any other
            // value switches Common.SeatType to CORPORATION, while "person" leaves Common.SeatType
            // as it already was.
            if (!seatType.ToLower().Equals("person"))
            {
                Common.SeatType = SeatTypeEnum.CORPORATION;
            }
        }
    }
}
