/*
 * Carries a market ID and instrument ID as two public fields.
 */
namespace InitPlugIn
{
    public class QTN_PUSH_REQ
    {
        public string marketID;
        public string instID;
    }
}
