/*
 * Plug-in that, when the workbench invokes it, runs a fixed sequence of GateWay queries to load
 * reference data. It then looks up, tests and logs into a quotation server and registers push
 * updates for four market IDs. The metadata properties return constant strings, and the initialize
 * and finalize hooks do nothing. CNetTestThread runs one gateway test for a given connection ID
 * and server entry on its own thread and reports its index and result through an event; Run must
 * be called before Join.
 */
using System;
using Fenbevel.UIFramework.Core;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using GoldTrade.Common;

namespace InitPlugIn
{
    public class InitPlugIn : IKSCommonPlugIn
    {
        public string ID
        {
            get { return "InitPlugIn"; }
        }
        public string Name
        {
            get { return "Data Init PlusIn"; }
        }
        public string Description
        {
			get { return ""; }
        }
        public string Version
        {
            get { return "1.00"; }
        }

        public void InitializePlugIn()
        {
        }

        /// <summary>
        /// The GateWay calls run in order on the caller's thread, and the quotation steps start
        /// only after InitParameter. Failures are shown in a message box rather than thrown, so
        /// this method returns normally in every case.
        /// </summary>
        public void InvokePlugIn(IKSWorkBench bench)
        {
            GateWay.InitCerTypeDictionary();            
            GateWay.QueryMarketInfo();            
            GateWay.QuerySpotVariety();
            GateWay.QueryForwardVariety();            
            GateWay.QueryDeferVariety();            
            GateWay.QueryDeliveryVariety();
            GateWay.QueryInstState();

            GateWay.onReqQryMuilQuotation();

            GateWay.OnReqQryCustFeeRate();
            GateWay.QueryInsAnnounceInfo();
            
            GateWay.InitParameter();
           
            if(GateWay.QryQtnServerList())
            {
                // A failed server test only shows a message. Login is still attempted afterwards.
                if(!GateWay.TestQtnServer())
                    MessageBox.Show("行情网关测试失败,请退出重新登录!");
                //登录网关
                if(!GateWay.LoginQtnServer())
                {
                    MessageBox.Show("登录行情服务网关失败,请退出重新登录!");
                    return;
                }
                //注册推送
                if(!RegQtnPush())
                {
                    MessageBox.Show("行情注册失败,请退出重新登录!");
                    return;
                }
            }
            else
                MessageBox.Show("查询行情服务站点失败!,请退出重新登录");


        }

        public void FinalizePlugIn()
        {
        }

        /// <summary>
        /// Builds one request per market, each with instID "*" to cover all instruments, and sends
        /// all four in a single RegQtnServerPush call, returning its result.
        /// </summary>
        private bool RegQtnPush()
        {
            List<QTN_PUSH_REQ> regList = new List<QTN_PUSH_REQ>();
            //现货推送
            QTN_PUSH_REQ regReq = new QTN_PUSH_REQ();
            regReq.marketID = "00";
            regReq.instID = "*";          
            regList.Add(regReq);

            //中远期
            regReq = new QTN_PUSH_REQ();
            regReq.marketID = "10";
            regReq.instID = "*";
            regList.Add(regReq);

            //延期
            regReq = new QTN_PUSH_REQ();
            regReq.marketID = "11";
            regReq.instID = "*";
            regList.Add(regReq);

            #region
            //交收
            regReq = new QTN_PUSH_REQ();
            regReq.marketID = "01";
            regReq.instID = "*";
            regList.Add(regReq);
            #endregion
            return GateWay.RegQtnServerPush(regList);
        }

       

    }

   

    //测试网关站点线程
    class CNetTestThread
    {
        /// <summary>
        /// Raised on the worker thread after the test, so handlers run off the UI thread and must
        /// marshal any UI work.
        /// </summary>
        public delegate void TestFinished(Int32 index, Boolean bSucceed);
        public event TestFinished OnTestFinished;

        private tagServerEntry _serverEntry;
        private Int32 _index;

        private int _connID;
        private Thread _thread;

        public CNetTestThread(int index, Int32 connID, tagServerEntry serverEntry)
        {
            _index = index;
            _connID = connID;
            _serverEntry = serverEntry;
        }

        public void Run()
        {
            // Each call creates a new thread, and Join waits only for the most recent one.
            _thread = new Thread(new ThreadStart(ThreadProc));
            _thread.Start();
        }

        public void Join()
        {
            _thread.Join();
        }

        private void ThreadProc()
        {
            string serverName = "";
            // The test uses the connection ID given to the constructor, and its result is passed
            // to the event together with the stored index.
            bool TestResult= GateWayCom.GateWayTest(_connID,_serverEntry,ref serverName);
            LoggingService.Info(string.Format("----当前行情_connID:{0}---",_connID));
            OnTestFinished(_index, TestResult);
        }
    }
}
