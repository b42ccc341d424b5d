using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Sockets;

namespace GoldTrade.Common
{
    /// <summary>
    /// The client side of the gateway protocol. Connections are kept by connection id. A request is
    /// a list of rows, one value each; a reply is a code, a message and a table of rows. On the
    /// wire each is written with BinaryWriter: a request as its row count and rows, a reply as
    /// code, message, row count, column count and the values row by row.
    /// </summary>
    public static class GateWayCom
    {
        /// <summary>
        /// The trade gateway; a connection id that is not open yet is opened to it.
        /// </summary>
        public static tagServerEntry _tagSerInfo;
        public static int g_QtnCon = 1;
        public static string custno = "";
        public static string tradeDate = "";
        public static string qtnCustNo = "";
        public static string qtnPassword = "";

        private const int TimeoutMilliseconds = 5000;
        private static readonly Dictionary<int, TcpClient> _Connections = new Dictionary<int, TcpClient>();

        /// <summary>
        /// Returns 0 with the reply in dtRet, or non-zero with the reason in strErr.
        /// </summary>
        public static int SendToServer(int connID, DataTable dtReq, ref DataTable dtRet, ref string strErr)
        {
            try
            {
                TcpClient client;
                lock (_Connections)
                {
                    if (!_Connections.TryGetValue(connID, out client))
                    {
                        client = Connect(connID, _tagSerInfo);
                    }
                }
                if (client == null)
                {
                    strErr = "连接交易网关失败";
                    return -1;
                }
                List<string> request = new List<string>();
                foreach (DataRow row in dtReq.Rows)
                {
                    request.Add(row[0].ToString());
                }
                lock (client)
                {
                    return Exchange(client, request, ref dtRet, ref strErr);
                }
            }
            catch (Exception ex)
            {
                Close(connID);
                strErr = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Checks that the entry's Server1 answers a test request, and gives the name it answers with.
        /// </summary>
        public static bool GateWayTest(int connID, tagServerEntry serverEntry, ref string serverName)
        {
            tagServerEntry testEntry = new tagServerEntry();
            testEntry.Server1 = serverEntry.Server1;
            DataTable dtRet = null;
            string strErr = "";
            try
            {
                TcpClient client = Connect(connID, testEntry);
                if (client == null || Exchange(client, new List<string> { "20000", "0" }, ref dtRet, ref strErr) != 0)
                {
                    return false;
                }
                serverName = dtRet.Rows[0][2].ToString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                Close(connID);
            }
        }

        /// <summary>
        /// Logs in with the quote account on the first of Server1, Server2 and Server3 that answers,
        /// and keeps that connection under connID. On success strErr holds the reply row joined by
        /// '|', whose fourth field is the accept flag.
        /// </summary>
        public static bool GateWayLogin(int connID, tagServerEntry serverEntry, int loginType, int funcNo, ref string strErr)
        {
            DataTable dtRet = null;
            try
            {
                TcpClient client = Connect(connID, serverEntry);
                if (client == null)
                {
                    strErr = "连接行情服务器失败";
                    return false;
                }
                List<string> request = new List<string> { funcNo.ToString(), "0", loginType.ToString(), qtnCustNo, qtnPassword };
                if (Exchange(client, request, ref dtRet, ref strErr) != 0)
                {
                    Close(connID);
                    return false;
                }
                strErr = string.Join("|", dtRet.Rows[0].ItemArray);
                return true;
            }
            catch (Exception ex)
            {
                Close(connID);
                strErr = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Fills the certificate type table: code to name.
        /// </summary>
        public static void InitCertTypeDictionary()
        {
            Global.g_CertType.Clear();
            Global.g_CertType.Add("0", "身份证");
            Global.g_CertType.Add("1", "护照");
            Global.g_CertType.Add("2", "军官证");
            Global.g_CertType.Add("3", "士兵证");
            Global.g_CertType.Add("4", "回乡证");
            Global.g_CertType.Add("5", "户口本");
            Global.g_CertType.Add("6", "外国护照");
            Global.g_CertType.Add("7", "营业执照");
            Global.g_CertType.Add("9", "其他证件");
        }

        /// <summary>
        /// Opens a connection to the first server of the entry that accepts one, or returns null.
        /// </summary>
        private static TcpClient Connect(int connID, tagServerEntry serverEntry)
        {
            Close(connID);
            foreach (tagServerInfo server in new[] { serverEntry.Server1, serverEntry.Server2, serverEntry.Server3 })
            {
                if (string.IsNullOrEmpty(server.IP))
                {
                    continue;
                }
                TcpClient client = new TcpClient();
                try
                {
                    if (client.ConnectAsync(server.IP, server.Port).Wait(TimeoutMilliseconds))
                    {
                        client.ReceiveTimeout = TimeoutMilliseconds;
                        lock (_Connections)
                        {
                            _Connections[connID] = client;
                        }
                        return client;
                    }
                }
                catch (AggregateException)
                {
                }
                client.Close();
            }
            return null;
        }

        private static void Close(int connID)
        {
            lock (_Connections)
            {
                TcpClient client;
                if (_Connections.TryGetValue(connID, out client))
                {
                    client.Close();
                    _Connections.Remove(connID);
                }
            }
        }

        private static int Exchange(TcpClient client, List<string> request, ref DataTable dtRet, ref string strErr)
        {
            BinaryWriter writer = new BinaryWriter(client.GetStream());
            writer.Write(request.Count);
            foreach (string value in request)
            {
                writer.Write(value);
            }
            writer.Flush();

            BinaryReader reader = new BinaryReader(client.GetStream());
            int code = reader.ReadInt32();
            string message = reader.ReadString();
            int rows = reader.ReadInt32();
            int columns = reader.ReadInt32();
            DataTable table = new DataTable();
            for (int i = 0; i < columns; i++)
            {
                table.Columns.Add();
            }
            for (int i = 0; i < rows; i++)
            {
                object[] values = new object[columns];
                for (int j = 0; j < columns; j++)
                {
                    values[j] = reader.ReadString();
                }
                table.Rows.Add(values);
            }
            dtRet = table;
            if (code != 0)
            {
                strErr = message;
            }
            return code;
        }
    }
}
