using System.IO;
using System.Xml.Serialization;

namespace Fenbevel.UIFramework.ToolKits
{
    public static class ConfigureMgt
    {
        /// <summary>
        /// Writes the protocol content as XML; the ArrayLists hold ProtocolMap and Field objects.
        /// </summary>
        public static void SaveProtocolContent(ProtocolContent content, string file)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ProtocolContent), new[] { typeof(ProtocolMap), typeof(Field) });
            using (StreamWriter writer = new StreamWriter(file))
            {
                serializer.Serialize(writer, content);
            }
        }
    }
}
