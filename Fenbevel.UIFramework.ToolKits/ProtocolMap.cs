using System.Collections;

namespace Fenbevel.UIFramework.ToolKits
{
    /// <summary>
    /// One protocol keyed by RequestID. Request and Response hold Field objects and are non-null
    /// after construction.
    /// </summary>
    public class ProtocolMap
    {
        public string RequestID { get; set; }
        public string RequestName { get; set; }
        public string TID { get; set; }
        public ArrayList Request { get; set; }
        public ArrayList Response { get; set; }

        public ProtocolMap()
        {
            this.Request = new ArrayList();
            this.Response = new ArrayList();
        }
    }  
}
