/*
 * Records a test outcome, starting unsuccessful with zero link count, time and flag.
 */
namespace InitPlugIn
{
    public class TESTRESULT
    {
        public bool bSuccess = false;
        public string szMsg;
        public int nLinkNum = 0;
        public long dUseTime = 0;
        public int showFlag = 0;
    }
}
