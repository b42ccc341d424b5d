// Stand-in for the trade gateway and its quote servers (see README): a loopback server speaking the
// protocol of GoldTrade.Common.GateWayCom. Every reply is computed from the data file and the request.
//
// Data file: one record a line, fields split by '|', '#' starts a comment.
//   market|MarketID|MarketName
//   inst|exchangeID|InstID|lowerLimit|marketID|maxHand|minHand|name|openFlag|tick|tradeState|unit|upperLimit|varietyID|varietyType
//   delivery|exchangeID|InstID|name|varietyID|varietyType|unit|tradeState|notes|minTake|dUnit|defaultWeight
//   state|InstID|state
//   quote|InstID|Name|Market|the 40 values of reply columns 6 to 45
//   fee|InstID|buyOpenComm|buyOffsetComm|saleOpenComm|saleOffsetComm|buyBail|saleBail|seatBuyBail|seatSaleBail
//   announce|title|yyyyMMdd|time|seqNo
//   qtnserver|IP|Port[|delay in ms before answering a test, or "down" for a server that does not listen]
//   qtnaccount|account|password
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TradeGateway
{
    public class GatewayServer
    {
        private readonly string _DataFile;
        private readonly List<TcpListener> _Listeners = new List<TcpListener>();

        /// <summary>
        /// The instrument strings of the push registrations received, in order.
        /// </summary>
        public List<string> PushRegistrations { get; } = new List<string>();

        /// <summary>
        /// The data file is read on every request, so a run may change it while the server runs;
        /// the quote-server ports are those it lists when the server starts.
        /// </summary>
        public GatewayServer(string dataFile)
        {
            _DataFile = dataFile;
        }

        public void Start(int port)
        {
            Listen(new TcpListener(IPAddress.Loopback, port), null);
            foreach (string[] server in Records("qtnserver").Where(r => r.Length < 4 || r[3] != "down"))
            {
                Listen(new TcpListener(IPAddress.Parse(server[1]), int.Parse(server[2])), server);
            }
        }

        public void Stop()
        {
            _Listeners.ForEach(listener => listener.Stop());
        }

        private IEnumerable<string[]> Records(string kind)
        {
            return File.ReadAllLines(_DataFile)
                .Where(line => line.Trim() != "" && !line.StartsWith("#"))
                .Select(line => line.Split('|')).Where(r => r[0] == kind).ToList();
        }

        private void Listen(TcpListener listener, string[] quoteServer)
        {
            listener.Start();
            _Listeners.Add(listener);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client, quoteServer)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client, string[] quoteServer)
        {
            bool loggedIn = false;
            using (client)
            {
                BinaryReader reader = new BinaryReader(client.GetStream());
                BinaryWriter writer = new BinaryWriter(client.GetStream());
                try
                {
                    while (true)
                    {
                        string[] request = new string[reader.ReadInt32()];
                        for (int i = 0; i < request.Length; i++)
                        {
                            request[i] = reader.ReadString();
                        }
                        List<string[]> rows = quoteServer == null ? Answer(request) : AnswerQuote(request, quoteServer, ref loggedIn);
                        writer.Write(rows == null ? -1 : 0);
                        writer.Write(rows == null ? "不支持的请求: " + request[0] : "");
                        rows = rows ?? new List<string[]>();
                        int columns = rows.Count == 0 ? 0 : rows.Max(r => r.Length);
                        writer.Write(rows.Count);
                        writer.Write(columns);
                        foreach (string[] row in rows)
                        {
                            for (int i = 0; i < columns; i++)
                            {
                                writer.Write(i < row.Length ? row[i] : "");
                            }
                        }
                        writer.Flush();
                    }
                }
                catch (Exception)
                {
                    // the client closed the connection, or sent a request this server cannot read
                }
            }
        }

        /// <summary>
        /// The trade gateway's functions; null for an unknown one. Each row is the function number,
        /// the flag "Y" and the record's fields from the given column on; an empty result is one "N" row.
        /// </summary>
        private List<string[]> Answer(string[] request)
        {
            switch (request[0])
            {
                case "20001": return Rows(request[0], 2, Records("market"));
                case "20002": return Rows(request[0], 2, Records("inst").Where(r => r[4] == "00"));
                case "20003": return Rows(request[0], 2, Records("inst").Where(r => r[4] == "10"));
                case "20004": return Rows(request[0], 2, Records("inst").Where(r => r[4] == "11"));
                case "20005": return Rows(request[0], 2, Records("state"));
                case "20008":
                    return Rows(request[0], 3, Records("quote").Where(r => (request[2] == "" || r[3] == request[2]) && (request[3] == "" || r[1] == request[3])));
                case "20009": return Rows(request[0], 2, Records("delivery"));
                case "20049": return Rows(request[0], 3, Records("fee"));
                case "20071":
                    return Rows(request[0], 4, Records("announce").Where(r => string.Compare(r[2], request[3]) >= 0 && string.Compare(r[2], request[4]) <= 0));
                case "20702": return request[2] == "0" ? Rows(request[0], 2, new[] { new[] { "" } }) : null;
                case "20703": return Rows(request[0], request[1] == "1" ? 2 : 3, Records(request[1] == "1" ? "qtnserver" : "qtnaccount"));
                default: return null;
            }
        }

        /// <summary>
        /// A quote server's functions: 20000 test, 1257 login with the account of qtnaccount, and
        /// 20704 push registration, which needs a login on the same connection.
        /// </summary>
        private List<string[]> AnswerQuote(string[] request, string[] quoteServer, ref bool loggedIn)
        {
            switch (request[0])
            {
                case "20000":
                    int delay;
                    Thread.Sleep(quoteServer.Length > 3 && int.TryParse(quoteServer[3], out delay) ? delay : 0);
                    return Rows(request[0], 2, new[] { new[] { "", quoteServer[1] + ":" + quoteServer[2] } });
                case "1257":
                    string[] account = Records("qtnaccount").FirstOrDefault();
                    loggedIn = account != null && request[3] == account[1] && request[4] == account[2];
                    return new List<string[]> { new[] { request[0], "Y", loggedIn ? "登录成功" : "账号或密码错误", loggedIn ? "Y" : "N" } };
                case "20704":
                    if (!loggedIn)
                    {
                        return null;
                    }
                    lock (PushRegistrations)
                    {
                        PushRegistrations.Add(request[2]);
                    }
                    Console.WriteLine("push registration: " + request[2]);
                    return Rows(request[0], 2, new[] { new[] { "", request[2] } });
                default:
                    return null;
            }
        }

        private static List<string[]> Rows(string function, int firstColumn, IEnumerable<string[]> records)
        {
            List<string[]> rows = records.Select(r => new[] { function, "Y" }
                .Concat(Enumerable.Repeat("", firstColumn - 2)).Concat(r.Skip(1)).ToArray()).ToList();
            return rows.Count > 0 ? rows : new List<string[]> { new[] { function, "N", "", "无记录" } };
        }
    }

    public static class Program
    {
        /// <summary>
        /// TradeGateway.exe DATAFILE PORT: serves until the process is stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            new GatewayServer(args[0]).Start(int.Parse(args[1]));
            Console.WriteLine("trade gateway listening on 127.0.0.1:" + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
