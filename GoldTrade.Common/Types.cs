/*
 * Shared data of the trading client: the gateway address structs, the seat type, and the static
 * Global stores that the InitPlugIn plug-in fills from the trade gateway's replies at start-up and
 * that the host and tests then read. The stores are plain static fields with no locking, so every
 * caller shares one set of lists and must clear them before loading again, as the tests'
 * constructor does. The host and tests set Server1 of GateWayCom._tagSerInfo to the gateway's
 * address before any request is sent.
 */
using System.Collections.Generic;

namespace GoldTrade.Common
{
    /// <summary>
    /// A value type, so each copy of an address is independent of the one it came from.
    /// </summary>
    public struct tagServerInfo
    {
        public string IP;
        public int Port;
    }

    /// <summary>
    /// Up to three addresses of one gateway, tried in order, with the proxy to reach them through.
    /// </summary>
    public struct tagServerEntry
    {
        public int nServerIndex;
        public int ProxyType;
        public string ProxyUser;
        public string ProxyPass;
        public tagServerInfo Proxy;
        public tagServerInfo Server1;
        public tagServerInfo Server2;
        public tagServerInfo Server3;
    }

    public enum SeatTypeEnum
    {
        PERSON,
        CORPORATION
    }

    public static class Common
    {
        /// <summary>
        /// Defaults to PERSON. In the tests, invoking the plug-in with the configuration key
        /// SeatType saved as Corporation turns it into CORPORATION.
        /// </summary>
        public static SeatTypeEnum SeatType = SeatTypeEnum.PERSON;
    }

    /// <summary>
    /// The start-up data the client loads from the trade gateway.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Keyed by code; the host prints only the values. The tests' constructor does not clear
        /// it, and the plug-in test expects it to be non-empty after a run whose data file has no
        /// certificate records.
        /// </summary>
        public static Dictionary<string, string> g_CertType = new Dictionary<string, string>();
        /// <summary>
        /// In the tests it holds the market records in file order, such as 00 then 10.
        /// </summary>
        public static List<TGenMarket> g_Market = new List<TGenMarket>();
        /// <summary>
        /// In the tests, instruments come in order of markets 00, 10 and 11, and a state record
        /// overrides tradeState: Au99.99 goes from 0 to 2. Ag99.9, whose openFlag is 1, is left
        /// out.
        /// </summary>
        public static List<TGenInst> g_Inst = new List<TGenInst>();
        public static List<TGenQuote> g_Quote = new List<TGenQuote>();
        public static List<TDeliveryInst> g_DeliveryInst = new List<TDeliveryInst>();
        /// <summary>
        /// In the tests, quote records of market 11 land here rather than in g_Quote: reply column
        /// 15 gives lvol0 and column 21 gives lvol3.
        /// </summary>
        public static List<TMDQuote> g_DeliveryQuote = new List<TMDQuote>();
        /// <summary>
        /// In the tests, only the quote of Au(T+N1), whose record carries market 12, lands here,
        /// with Price from reply column 11.
        /// </summary>
        public static List<MinQuote> g_MinQuote = new List<MinQuote>();
        /// <summary>
        /// In the tests, a fee reply with rows replaces earlier entries, while a reply with no
        /// records leaves them in place.
        /// </summary>
        public static List<CustFeeRate> g_custFeeRate = new List<CustFeeRate>();
        /// <summary>
        /// In the tests, only today's announcements load, and one whose content file named customer
        /// number plus seqNo already exists is skipped.
        /// </summary>
        public static List<Announcement> g_Announcement = new List<Announcement>();
    }

    public class TGenMarket
    {
        public string MarketID;
        public string MarketName;
    }

    public struct TGenInst
    {
        public string exhangeID;
        public string InstID;
        public string name;
        public string marketID;
        public string varietyID;
        public string varietyType;
        public string openFlag;
        public string tradeState;
        public double lowerLimit;
        public double upperLimit;
        public double tick;
        public int maxHand;
        public int minHand;
        public int unit;
    }

    public class TDeliveryInst
    {
        public string exhangeID;
        public string InstID;
        public string name;
        public string varietyID;
        public string varietyType;
        public string unit;
        public string tradeState;
        public string Notes;
        public double dMinTake;
        public double dUnit;
        public double dDefaultWeight;
    }

    public class TGenQuote
    {
        public string InstID;
        public string Name;
        public string MarketName;
        public string QuoteDate;
        public string QuoteTime;
        public double PreSettle, PreClose, Open, High, Low, Last, Close, Settle;
        public double Bid1, Bid2, Bid3, Bid4, Bid5;
        public int BidLot1, BidLot2, BidLot3, BidLot4, BidLot5;
        public double Ask1, Ask2, Ask3, Ask4, Ask5;
        public int AskLot1, AskLot2, AskLot3, AskLot4, AskLot5;
        public int Volume;
        public int OpenInt;
        public double Average, highLimit, lowLimit, UpDown, UpDownRate, Turnover;
        public long sequence;
    }

    /// <summary>
    /// Quote of a delivery instrument.
    /// </summary>
    public class TMDQuote
    {
        public string InstID;
        public string Name;
        public string MarketName;
        public int lvol0, lvol1, lvol2, lvol3;
    }

    public struct MinQuote
    {
        public string InstID;
        public string time;
        public double Price;
        public double Amount;
        public int Volume;
    }

    public class CustFeeRate
    {
        public string InstID;
        public double buyOpenComm, buyOffsetComm, SaleOpenComm, SaleOffsetComm;
        public double buyBail, saleBail, seatBuyBail, seatSaleBail;
    }

    public class Announcement
    {
        public string _an_title;
        public string _addDate;
        public string _addTime;
        public string _seqNo;
    }
}
