using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Fenbevel.UIFramework.Core
{
    /// <summary>
    /// The application's system settings (file algorithm and encryption flags), kept in
    /// SysConfig.xml under the application path. The framework's files go through LoadXml and
    /// SaveXml, which encrypt them with the chosen algorithm when their flag is set.
    /// </summary>
    public static class SysConfigService
    {
        private const string FileName = "SysConfig.xml";
        private static string _AppPath = string.Empty;
        private static Dictionary<string, string> _Items = new Dictionary<string, string>();

        public static void Initialize()
        {
            Initialize(null);
        }

        public static void Initialize(string appPath)
        {
            _AppPath = appPath ?? string.Empty;
            _Items = _AppPath == string.Empty ? new Dictionary<string, string>() : LoadItems(Path.Combine(_AppPath, FileName), null);
        }

        public static string Get(string key)
        {
            string value;
            return _Items.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void Set(string key, string value)
        {
            _Items[key] = value;
        }

        public static void Save(string appPath)
        {
            _AppPath = appPath;
            SaveItems(_Items, Path.Combine(appPath, FileName), "SysConfig", null);
        }

        public static bool FileIsEncrypted(string key)
        {
            bool encrypted;
            return bool.TryParse(Get(key), out encrypted) && encrypted;
        }

        /// <summary>
        /// FILE_CRYPTOGRAPH holds "TypeFullName,AssemblyName"; empty means the default algorithm.
        /// The assembly is taken from those already loaded (such as one chosen in the settings
        /// dialog), else from the application path.
        /// </summary>
        public static ICryptography GetCryptography()
        {
            string typeName = Get("FILE_CRYPTOGRAPH");
            if (string.IsNullOrEmpty(typeName))
            {
                return new DefaultCryptography();
            }
            string[] parts = typeName.Split(',');
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == parts[1])
                ?? Assembly.LoadFrom(Path.Combine(_AppPath, parts[1] + ".dll"));
            return (ICryptography)assembly.CreateInstance(parts[0], true);
        }

        /// <summary>
        /// Returns null when the file does not exist. A file with a flag is read in either form, as
        /// the flag may have been switched since the file was written; SaveXml then stores it in
        /// the form the flag asks for.
        /// </summary>
        public static XmlDocument LoadXml(string file, string encryptedFlag)
        {
            if (!File.Exists(file))
            {
                return null;
            }
            byte[] data = File.ReadAllBytes(file);
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(new MemoryStream(data));
            }
            catch (XmlException) when (encryptedFlag != null)
            {
                doc.Load(new MemoryStream(GetCryptography().Decrypt(data)));
            }
            return doc;
        }

        public static void SaveXml(XmlDocument doc, string file, string encryptedFlag)
        {
            MemoryStream stream = new MemoryStream();
            doc.Save(stream);
            byte[] data = stream.ToArray();
            if (encryptedFlag != null && FileIsEncrypted(encryptedFlag))
            {
                data = GetCryptography().Encrypt(data);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, data);
        }

        /// <summary>
        /// Reads a settings file of the form &lt;Root&gt;&lt;Item Key="" Value=""/&gt;&lt;/Root&gt;.
        /// </summary>
        public static Dictionary<string, string> LoadItems(string file, string encryptedFlag)
        {
            Dictionary<string, string> items = new Dictionary<string, string>();
            XmlDocument doc = LoadXml(file, encryptedFlag);
            if (doc != null)
            {
                foreach (XmlElement item in doc.DocumentElement.SelectNodes("Item"))
                {
                    items[item.GetAttribute("Key")] = item.GetAttribute("Value");
                }
            }
            return items;
        }

        public static void SaveItems(Dictionary<string, string> items, string file, string rootName, string encryptedFlag)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(rootName);
            doc.AppendChild(root);
            foreach (KeyValuePair<string, string> pair in items)
            {
                XmlElement item = doc.CreateElement("Item");
                item.SetAttribute("Key", pair.Key);
                item.SetAttribute("Value", pair.Value);
                root.AppendChild(item);
            }
            SaveXml(doc, file, encryptedFlag);
        }
    }
}
