/*
 * Holds one trader's session and login details as plain public fields, with no behaviour of its
 * own.
 */
namespace InitPlugIn.ClassDefine
{
    public class TraderInfo
    {
        public bool isLogIn;
        public int loginbatch;
        /// <summary>
        /// A fresh instance has empty strings rather than nulls.
        /// </summary>
        public string traderID = "";
        public string traderName = "";
        public string memberID = "";
        public string password = "";
        /// <summary>
        /// Starts at -1 until a state is assigned.
        /// </summary>
        public int state = -1;
        public string localOrderNo = "";
        public string machineID = "";
        public string tradeDate = "";
        public string lastLoginIp = "";
        public string lastLoginDate = "";
        public string lastLoginTime = "";
        public string gateWayYYBDB = "";
        public string obligate = "";
        public string msg = "";
        public int gateWayCurLinkNum;
    }
}
