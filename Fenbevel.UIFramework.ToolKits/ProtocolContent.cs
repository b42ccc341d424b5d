using System.Collections;
using System.Xml.Serialization;

namespace Fenbevel.UIFramework.ToolKits
{
    /// <summary>
    /// The object saved as the XML mapping, holding one ProtocolMap per distinct RequestID.
    /// </summary>
    public class ProtocolContent
    {
        public ArrayList ProtocolMaps { get; set; }

        public ProtocolContent()
        {
            this.ProtocolMaps = new ArrayList();
        }
    }
}
