/*
 * Builds an editable tree for one of two configuration files under the APP_PATH setting and writes
 * new entries back to it. Factory picks the manager by type name, and each manager rereads its
 * file on every GetRoot or Add, so no tree outlives one call. Node levels travel in NodeInfo.Tag
 * (0 for the root, 1 for a key or language, 2 for a resource), and Add relies on the parent's Tag
 * to decide what to create.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Fenbevel.UIFramework.Core;

namespace Fenbevel.UIFramework.Common
{
    /// <summary>
    /// One entry of a configuration tree. Tag holds the node's level: 0 for the root.
    /// </summary>
    public class NodeInfo
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// Always created empty, so callers add children without a null check.
        /// </summary>
        public List<NodeInfo> Children { get; } = new List<NodeInfo>();
    }

    /// <summary>
    /// Reads one configuration file of the application path as a tree, and adds entries to it.
    /// </summary>
    public interface IConfigManager
    {
        NodeInfo GetRoot();
        void Add(NodeInfo node, NodeInfo parent);
    }

    public static class Factory
    {
        /// <summary>
        /// configType is "Configure" or "ResourceConfigure"; each call reads the file anew.
        /// </summary>
        public static IConfigManager GetIConfigManagerInstance(string configType)
        {
            // Any other value, null included, falls through to the Configure manager.
            if (configType == "ResourceConfigure")
            {
                return new ResourceConfigureManager(ConfigManager.Get("APP_PATH"));
            }
            return new ConfigureManager(ConfigManager.Get("APP_PATH"));
        }
    }

    /// <summary>
    /// Configure: keys with values under the root, in the file ConfigureService reads.
    /// </summary>
    internal class ConfigureManager : IConfigManager
    {
        private readonly string _AppPath;

        public ConfigureManager(string appPath)
        {
            _AppPath = appPath;
        }

        public NodeInfo GetRoot()
        {
            NodeInfo root = new NodeInfo { ID = "Configure", Name = "Configure", Tag = 0 };
            // Keys come back flat, so this tree is only two levels deep; a missing file gives a
            // root with no children.
            foreach (KeyValuePair<string, string> pair in ConfigureService.Load(_AppPath))
            {
                root.Children.Add(new NodeInfo { ID = pair.Key, Name = pair.Key, Value = pair.Value, Tag = 1 });
            }
            return root;
        }

        public void Add(NodeInfo node, NodeInfo parent)
        {
            // Reads the whole file, sets the key and rewrites it, so an ID already present has its
            // value replaced rather than added twice.
            Dictionary<string, string> items = ConfigureService.Load(_AppPath);
            items[node.ID] = node.Value;
            ConfigureService.Save(_AppPath, items);
        }
    }

    /// <summary>
    /// ResourceConfigure: languages under the root, and resources (name and assembly) under each
    /// language, in ResourceConfigure.xml.
    /// </summary>
    internal class ResourceConfigureManager : IConfigManager
    {
        private const string EncryptedFlag = "RESOURCECONFIGURE_ENCRYPTED";
        private readonly string _File;

        public ResourceConfigureManager(string appPath)
        {
            _File = Path.Combine(appPath, "ResourceConfigure.xml");
        }

        /// <summary>
        /// A missing file yields an empty document with the expected root element, so GetRoot shows
        /// an empty tree and the first Add creates the file.
        /// </summary>
        private XmlDocument Load()
        {
            XmlDocument doc = SysConfigService.LoadXml(_File, EncryptedFlag);
            if (doc == null)
            {
                doc = new XmlDocument();
                doc.AppendChild(doc.CreateElement("ResourceConfigure"));
            }
            return doc;
        }

        public NodeInfo GetRoot()
        {
            NodeInfo root = new NodeInfo { ID = "ResourceConfigure", Name = "ResourceConfigure", Tag = 0 };
            // Only direct Language children of the root are read, each with its direct Resource
            // children; a resource's Assembly attribute becomes the node's Value.
            foreach (XmlElement language in Load().DocumentElement.SelectNodes("Language"))
            {
                NodeInfo languageNode = new NodeInfo { ID = language.GetAttribute("Name"), Name = language.GetAttribute("Name"), Tag = 1 };
                foreach (XmlElement resource in language.SelectNodes("Resource"))
                {
                    languageNode.Children.Add(new NodeInfo { ID = resource.GetAttribute("Name"), Name = resource.GetAttribute("Name"), Value = resource.GetAttribute("Assembly"), Tag = 2 });
                }
                root.Children.Add(languageNode);
            }
            return root;
        }

        public void Add(NodeInfo node, NodeInfo parent)
        {
            XmlDocument doc = Load();
            XmlNode target = doc.DocumentElement;
            // A root parent (Tag 0) gets a Language element, and any other parent gets a Resource
            // with an Assembly attribute. Nothing checks for an existing name, so adding one twice
            // stores two elements.
            XmlElement element = doc.CreateElement((int)parent.Tag == 0 ? "Language" : "Resource");
            element.SetAttribute("Name", node.ID);
            if ((int)parent.Tag != 0)
            {
                element.SetAttribute("Assembly", node.Value);
                // Scans every language without stopping, so if two share the parent's name the
                // resource goes under the last one.
                foreach (XmlElement language in doc.DocumentElement.SelectNodes("Language"))
                {
                    if (language.GetAttribute("Name") == parent.ID)
                    {
                        target = language;
                    }
                }
            }
            target.AppendChild(element);
            SysConfigService.SaveXml(doc, _File, EncryptedFlag);
        }
    }
}
