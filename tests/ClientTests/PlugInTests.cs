/*
 * xUnit tests that run the InitPlugIn plug-in and the GateWay functions against an in-process
 * GatewayServer. Each case steers the server by rewriting its data file, which the server rereads
 * on every request. The static fields are set up in textual order: the file path, five free
 * loopback ports (0 for the gateway, 1 to 4 for quote servers), then the server. The server opens
 * its quote-server ports only from the file it finds at start, so only servers 1 and 2 ever
 * listen. Each test gets a fresh instance whose constructor clears the Global lists and the
 * quote-server list, but all tests share one running server and its PushRegistrations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Fenbevel.UIFramework.Core;
using GoldTrade.Common;
using InitPlugIn;
using TradeGateway;
using Xunit;

namespace ClientTests
{
    /// <summary>
    /// The plug-in and GateWayCom against the stand-in gateway, whose data file each test writes.
    /// Quote servers: 1 answers tests after 300 ms, 2 at once, 3 and 4 do not listen.
    /// </summary>
    public class PlugInTests
    {
        private static readonly string DataFile = Path.Combine(Ui.NewFolder(), "gateway.txt");
        private static readonly int[] Ports = Enumerable.Range(0, 5).Select(i => FreePort()).ToArray();
        private static readonly GatewayServer Gateway = StartGateway();
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        public PlugInTests()
        {
            foreach (System.Collections.IList list in new System.Collections.IList[] { Global.g_Market, Global.g_Inst, Global.g_Quote,
                Global.g_DeliveryInst, Global.g_DeliveryQuote, Global.g_MinQuote, Global.g_custFeeRate, Global.g_Announcement, Structs.g_QtnServer })
            {
                list.Clear();
            }
            SysConfigService.Initialize();
            GateWayCom.custno = "C001";
        }

        /// <summary>
        /// Binding to port 0 makes the system pick a free port, which is read and then released so
        /// the gateway can bind it.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static GatewayServer StartGateway()
        {
            File.WriteAllText(DataFile, Servers(1, 2));
            GatewayServer server = new GatewayServer(DataFile);
            server.Start(Ports[0]);
            // GateWayCom is static, so pointing it at the gateway once here serves every test.
            GateWayCom._tagSerInfo.Server1.IP = "127.0.0.1";
            GateWayCom._tagSerInfo.Server1.Port = Ports[0];
            return server;
        }

        private static string Servers(params int[] servers)
        {
            // Server 1 answers tests after 300 ms, server 2 at once, and any other index is marked
            // down. The one quote account Q001/secret is always appended. For example, Servers(2)
            // gives one server line with delay 0 plus the account line.
            return string.Concat(servers.Select(i => string.Format("qtnserver|127.0.0.1|{0}|{1}\n", Ports[i], i == 1 ? "300" : i == 2 ? "0" : "down")))
                + "qtnaccount|Q001|secret\n";
        }

        /// <summary>
        /// A quote record: reply columns 6 to 45 are "0" but for the ones given.
        /// </summary>
        private static string Quote(string inst, string name, string market, Dictionary<int, string> values)
        {
            // Range(6, 40) yields columns 6 to 45, the 40 values the quote record expects after
            // InstID, Name and Market.
            return "quote|" + inst + "|" + name + "|" + market + "|"
                + string.Join("|", Enumerable.Range(6, 40).Select(c => values.ContainsKey(c) ? values[c] : "0")) + "\n";
        }

        private static List<string> Invoke()
        {
            return Ui.Answering(() => new InitPlugIn.InitPlugIn().InvokePlugIn(null));
        }

        private static void SelectQuoteServer(int expected, params int[] servers)
        {
            // The list is cleared so QryQtnServerList refills it with only these servers, in
            // argument order. In SelectQuoteServer(1, 1, 2), index 1 is server 2, which answers
            // before server 1's 300 ms delay ends.
            File.WriteAllText(DataFile, Servers(servers));
            Structs.g_QtnServer.Clear();
            Assert.True(GateWay.QryQtnServerList());
            Task<bool> test = Task.Run(() => GateWay.TestQtnServer());
            // The test runs on a task with a 10-second limit, so a selection that never returns
            // fails the test instead of hanging it.
            Assert.True(test.Wait(10000) && test.Result);
            Assert.Equal(expected, Structs.g_nQtnSelected);
        }

        [Fact]
        public void InvokePlugIn_LoadsStartUpData()
        {
            File.WriteAllText(DataFile,
                "market|00|现货\nmarket|10|中远期\n" +
                "inst|SGE|Au99.99|270|00|1000|1|黄金99.99|0|0.01|0|1000|330|Au|0\n" +
                "inst|SGE|Ag99.9|3500|00|500|1|白银99.9|1|1|0|1|4300|Ag|0\n" +
                "inst|SGE|Au(T+N1)|270|10|1000|1|黄金T+N1|0|0.01|0|1000|330|Au|1\n" +
                "inst|SGE|Au(T+D)|270|11|1000|1|黄金延期|0|0.01|0|1000|330|Au|2\n" +
                "delivery|SGE|Au(T+D)|黄金延期交收|Au|2|1000|0|中立仓|1000|1|3000\n" +
                "state|Au99.99|2\n" +
                Quote("Au99.99", "黄金99.99", "00", new Dictionary<int, string> { { 11, "301.2" }, { 39, "-1.5" }, { 40, "0.005" }, { 43, Today } }) +
                Quote("Au(T+D)", "黄金延期交收", "11", new Dictionary<int, string> { { 15, "120" }, { 21, "40" } }) +
                Quote("Au(T+N1)", "黄金T+N1", "12", new Dictionary<int, string> { { 11, "301.5" } }) +
                "fee|Au99.99|0.0008|0.0008|0.0008|0.0008|0.07|0.07|0.06|0.06\n" +
                "announce|今日公告|" + Today + "|09:00:00|0001\nannounce|已读公告|" + Today + "|09:30:00|0002\nannounce|旧公告|20000101|09:30:00|0003\n" +
                Servers(1, 2));
            // A stale fee entry that assertion 609 expects to be replaced.
            Global.g_custFeeRate.Add(new CustFeeRate { InstID = "OLD" });
            string announceDir = AppDomain.CurrentDomain.BaseDirectory + "\\data\\announcecontent";
            Directory.CreateDirectory(announceDir);
            // An empty content file for announcement 0002, named after custno C001 and the seqNo.
            // Announcement 0003 falls outside today's date, so only 0001 should load.
            File.WriteAllText(announceDir + "\\C0010002.html", "");
            ConfigureService.Save(AppDomain.CurrentDomain.BaseDirectory, new Dictionary<string, string> { { "SeatType", "Corporation" } });
            // Resetting to PERSON makes the CORPORATION check at the end prove that the plug-in
            // read the saved setting.
            Common.SeatType = SeatTypeEnum.PERSON;

            Assert.Empty(Invoke());

            Assert.NotEmpty(Global.g_CertType);
            Assert.Equal(new[] { "00", "10" }, Global.g_Market.Select(m => m.MarketID));
            Assert.Equal(new[] { "Au99.99", "Au(T+N1)", "Au(T+D)" }, Global.g_Inst.Select(i => i.InstID));
            Assert.Equal("2", Global.g_Inst[0].tradeState);
            Assert.Equal(3000, Global.g_DeliveryInst.Single().dDefaultWeight);
            TGenQuote spot = Global.g_Quote.Single(q => q.InstID == "Au99.99");
            Assert.Equal(301.2, spot.Last);
            Assert.Equal(-0.5, spot.UpDownRate, 6);
            // Ag99.9 has no quote record, yet it gets a quote carrying the name of market 00.
            Assert.Equal("现货", Global.g_Quote.Single(q => q.InstID == "Ag99.9").MarketName);
            Assert.Equal(new[] { 120, 40 }, new[] { Global.g_DeliveryQuote.Single().lvol0, Global.g_DeliveryQuote.Single().lvol3 });
            Assert.Equal("Au(T+N1)", Global.g_MinQuote.Single().InstID);
            Assert.Equal(301.5, Global.g_MinQuote.Single().Price);
            Assert.Equal("Au99.99", Global.g_custFeeRate.Single().InstID);
            Assert.Equal("0001", Global.g_Announcement.Single()._seqNo);
            // Server 2, at index 1, answers first.
            Assert.Equal(1, Structs.g_nQtnSelected);
            // After logging in to the quote server, the plug-in registers every market with "*".
            Assert.Equal("00,*;10,*;11,*;01,*;", Gateway.PushRegistrations.Last());
            Assert.Equal(SeatTypeEnum.CORPORATION, Common.SeatType);
        }

        [Fact]
        public void InvokePlugIn_EmptyRepliesLoadNothingAndKeepFeeRates()
        {
            // Only server 2 is listed, so the quote login works. Every gateway function without
            // records answers with the single "N" row.
            File.WriteAllText(DataFile, Servers(2));
            Global.g_custFeeRate.Add(new CustFeeRate { InstID = "OLD" });

            Assert.Empty(Invoke());

            Assert.Empty(Global.g_Market.Cast<object>().Concat(Global.g_Inst.Cast<object>()).Concat(Global.g_Quote).Concat(Global.g_DeliveryInst)
                .Concat(Global.g_DeliveryQuote).Concat(Global.g_MinQuote.Cast<object>()).Concat(Global.g_Announcement));
            // An empty fee reply keeps the existing rates.
            Assert.Equal("OLD", Global.g_custFeeRate.Single().InstID);
        }

        [Fact]
        public void InvokePlugIn_ShowsFailureWhenNoQuoteServerAnswers()
        {
            File.WriteAllText(DataFile, Servers(3, 4));

            // Servers 3 and 4 never listen, so no test request is answered and the run reports
            // this single message.
            Assert.Equal(new[] { "登录行情服务网关失败,请退出重新登录!" }, Invoke());
        }

        [Fact]
        public void TestQtnServer_SelectsFirstToAnswerAndFallsBackToFirstServer()
        {
            SelectQuoteServer(1, 1, 2);
            // Waits past server 1's 300 ms delay so its answer to the first round is in before the
            // list is replaced.
            Thread.Sleep(600);
            // With no server answering, the selection falls back to index 0.
            SelectQuoteServer(0, 3, 4);
            SelectQuoteServer(1, 1, 2);
        }

        [Fact]
        public void LoginQtnServer_AcceptsOnlyTheHandedOutAccount()
        {
            File.WriteAllText(DataFile, Servers(2));
            Assert.True(GateWay.QryQtnServerList());
            // Index 0 is server 2, the only one listed.
            Structs.g_nQtnSelected = 0;
            Assert.True(GateWay.LoginQtnServer());

            // The gateway compares the password with the qtnaccount record, so this login is
            // refused.
            GateWayCom.qtnPassword = "wrong";
            Assert.False(GateWay.LoginQtnServer());
        }

        [Fact]
        public void TraderLogOut_IsAccepted()
        {
            Assert.True(GateWay.TraderLogOut());
        }

        [Fact]
        public void InitConfigMessage_ResetsRemindersOnlyOnANewTradeDate()
        {
            // The empty price setting is filled with the trade date and true. The volume setting
            // already carries the same date, so it keeps false until the date changes.
            ConfigureServiceEx.Set("TradePriceRemindInfo", "");
            ConfigureServiceEx.Set("TradeVolumnRemindInfo", "20260101|false");
            GateWayCom.tradeDate = "20260101";
            GateWay.InitConfigMessage();
            Assert.Equal("20260101|true", ConfigureServiceEx.Get("TradePriceRemindInfo", ""));
            Assert.Equal("20260101|false", ConfigureServiceEx.Get("TradeVolumnRemindInfo", ""));

            GateWayCom.tradeDate = "20260102";
            GateWay.InitConfigMessage();
            Assert.Equal("20260102|true", ConfigureServiceEx.Get("TradeVolumnRemindInfo", ""));
        }
    }
}
