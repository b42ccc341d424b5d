// Example host: does the client workbench's part for the InitPlugIn plug-in, then prints what it loaded.
// InitPlugInHost.exe GATEWAY_ADDRESS GATEWAY_PORT [CUSTOMER_NO]
using System;
using Fenbevel.UIFramework.Core;
using GoldTrade.Common;
using InitPlugIn;

namespace InitPlugInHost
{
    public class Program : IKSWorkBench
    {
        public static void Main(string[] args)
        {
            // Both arguments are required. Too few throws IndexOutOfRangeException, and a
            // non-numeric port makes int.Parse throw FormatException, before any connection is
            // made.
            GateWayCom._tagSerInfo.Server1.IP = args[0];
            GateWayCom._tagSerInfo.Server1.Port = int.Parse(args[1]);
            // What a logged-in client knows: its customer number and the trade date.
            GateWayCom.custno = args.Length > 2 ? args[2] : "1000000001";
            // Local date as yyyyMMdd, the form InitConfigMessage compares with the date stored in
            // the reminder settings.
            GateWayCom.tradeDate = DateTime.Now.ToString("yyyyMMdd");
            // Configuration is read from the executable's folder and is set up before the plug-in
            // runs, because the plug-in reads the SeatType setting from it.
            SysConfigService.Initialize(AppDomain.CurrentDomain.BaseDirectory);

            IKSCommonPlugIn plugIn = new InitPlugIn.InitPlugIn();
            // Follows the plug-in life cycle in order: initialize, invoke with this Program as the
            // workbench, then finalize. InvokePlugIn fills the Global lists and the quote-server
            // list that are printed below.
            plugIn.InitializePlugIn();
            plugIn.InvokePlugIn(new Program());
            plugIn.FinalizePlugIn();

            Console.WriteLine("证件类型: " + string.Join(", ", Global.g_CertType.Values));
            Global.g_Market.ForEach(m => Console.WriteLine("市场 {0} {1}", m.MarketID, m.MarketName));
            Global.g_Inst.ForEach(i => Console.WriteLine("合约 {0} {1} 市场{2} 状态{3} 涨停{4} 跌停{5}", i.InstID, i.name, i.marketID, i.tradeState, i.upperLimit, i.lowerLimit));
            Global.g_DeliveryInst.ForEach(i => Console.WriteLine("交割合约 {0} {1} 最小提货{2}", i.InstID, i.name, i.dMinTake));
            Global.g_Quote.ForEach(q => Console.WriteLine("行情 {0} {1} {2} 最新{3} 涨跌{4} 涨跌幅{5}% {6} {7}", q.InstID, q.Name, q.MarketName, q.Last, q.UpDown, q.UpDownRate, q.QuoteDate, q.QuoteTime));
            Global.g_DeliveryQuote.ForEach(q => Console.WriteLine("交割行情 {0} {1} 申报量{2}/{3}/{4}/{5}", q.InstID, q.Name, q.lvol0, q.lvol1, q.lvol2, q.lvol3));
            Global.g_MinQuote.ForEach(q => Console.WriteLine("分时行情 {0} 价格{1}", q.InstID, q.Price));
            Global.g_custFeeRate.ForEach(f => Console.WriteLine("费率 {0} 买开{1} 卖开{2} 买保证金{3}", f.InstID, f.buyOpenComm, f.SaleOpenComm, f.buyBail));
            Global.g_Announcement.ForEach(a => Console.WriteLine("公告 {0} {1} {2} {3}", a._seqNo, a._an_title, a._addDate, a._addTime));
            // g_nQtnSelected is the index of the quote server that TestQtnServer chose. In the
            // tests this is the first server to answer, or 0 when none answers.
            for (int i = 0; i < Structs.g_QtnServer.Count; i++)
            {
                Console.WriteLine("行情服务器 {0}: {1}:{2}{3}", i, Structs.g_QtnServer[i].ServerInfo.IP, Structs.g_QtnServer[i].ServerInfo.Port,
                    i == Structs.g_nQtnSelected ? " (已选)" : "");
            }
            Console.WriteLine("席位类型: " + Common.SeatType);

            // Runs after the plug-in. The price and volume reminder settings are reset to
            // "tradeDate|true" when their stored date differs from tradeDate, and a setting with
            // no date is also set.
            GateWay.InitConfigMessage();
            Console.WriteLine("价格提醒: " + ConfigureServiceEx.Get("TradePriceRemindInfo", "") + " 数量提醒: " + ConfigureServiceEx.Get("TradeVolumnRemindInfo", ""));
            // Prints the outcome of the logout request to the gateway.
            Console.WriteLine("退出: " + (GateWay.TraderLogOut() ? "成功" : "失败"));
        }
    }
}
