using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenbevel.UIFramework.Common.CommonControl;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Reflection;

namespace Fenbevel.UIFramework.ToolKits
{
    public partial class V1ToV1_2ToolForm : KSForm
    {
        public V1ToV1_2ToolForm()
        {
            InitializeComponent();
        }

        IList<string> entityNames = new List<string>();

        private void UpdateButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(DirectoryTextBox.Text))
            {
                MessageBox.Show("请选择源代码根路径！");
                return;
            }

            if (string.IsNullOrEmpty(RefDirectoryTextBox.Text))
            {
                MessageBox.Show("请选择框架代码引用路径！");
                return;
            }

            string source = DirectoryTextBox.Text;
            string refDirectory = RefDirectoryTextBox.Text;
            DirectoryInfo dInfo = new DirectoryInfo(source);
            FileInfo[] groupFiles = dInfo.GetFiles("*.cs", SearchOption.AllDirectories);
            foreach (FileInfo gFile in groupFiles)
            {
                // Sources are read by ReadSourceFile and written back as UTF-16. Every .cs and
                // .csproj file under the root is rewritten even when nothing changed.
                string file = ReadSourceFile(gFile.FullName);
                file = Replace(file);
                File.WriteAllText(gFile.FullName, file, Encoding.Unicode);
            }

            groupFiles = dInfo.GetFiles("*.csproj", SearchOption.AllDirectories);
            foreach (FileInfo gFile in groupFiles)
            {
                string file = ReadSourceFile(gFile.FullName);
                file = ReplaceProjectFile(file);
                File.WriteAllText(gFile.FullName, file, Encoding.Unicode);
            }

            DirectoryInfo refDInfo = new DirectoryInfo(refDirectory);
            // Only the top level of the reference folder is touched. Any dll whose name contains
            // "Fenbevel." is deleted before the bundled set is copied in. This also removes 1.2
            // files copied by an earlier run, so the copy step below must always follow.
            groupFiles = refDInfo.GetFiles("*.dll", SearchOption.TopDirectoryOnly);
            foreach (FileInfo gFile in groupFiles)
            {
                 if (gFile.Name.IndexOf("Fenbevel.")>=0)
                 {
                     gFile.Delete();
                 }
            }

            // The replacement libraries come from a "dll" folder beside this executable. Existing
            // files of the same name are overwritten.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dll");
            DirectoryInfo newDInfo = new DirectoryInfo(path);
            groupFiles = newDInfo.GetFiles("*.dll", SearchOption.TopDirectoryOnly);
            foreach (FileInfo gFile in groupFiles)
            {
               gFile.CopyTo(refDirectory + "\\"+gFile.Name, true);
            }

            MessageBox.Show("更新完毕！");
        }

        /// <summary>
        /// Reads a file by its byte order mark, else as UTF-8, else, when the bytes are not valid
        /// UTF-8, in the system ANSI code page.
        /// </summary>
        private static string ReadSourceFile(string fileName)
        {
            try
            {
                return File.ReadAllText(fileName, new UTF8Encoding(false, true));
            }
            catch (DecoderFallbackException)
            {
                return File.ReadAllText(fileName, Encoding.Default);
            }
        }

        /// <summary>
        /// Escapes only dots, which is enough for the fixed names passed in here.
        /// </summary>
        private string EscapeDots(string value)
        {
            return value.Replace(".","\\.");
        }

        private string ReplaceSpecialStrings(string context)
        {
            string returnValue = context;
            for (int i = 0; i < entityNames.Count; i++)
			{
                // Only the whole name moves: Fenbevel.Core.TextValueList is not an entity.
                returnValue = Regex.Replace(returnValue, string.Format("Fenbevel\\.Core\\.{0}\\b", Regex.Escape(entityNames[i])), string.Format("Fenbevel.UIFramework.Entity.{0}", entityNames[i]));
			}
            return returnValue;
        }

        /// <summary>
        /// Walks the project XML depth-first. A node with an Include attribute is never descended
        /// into; only its own HintPath children are edited. Each versioned Fenbevel.Core reference
        /// is split in two. A clone renamed to Fenbevel.UIFramework.Entity goes in front, and the
        /// original becomes Fenbevel.UIFramework.Core. Fenbevel.Common is split the same way into
        /// Fenbevel.Windows.Forms and Fenbevel.UIFramework.Common.
        /// </summary>
        private void AddNode(XmlNode root, XmlNode node)
        {
            if (node != null)
            {
                if (node.Attributes != null && node.Attributes["Include"] != null)
                {
                    string value = node.Attributes["Include"].Value;
                    // The "Version=" test keeps plain ProjectReference or Compile items that
                    // merely contain the name from being duplicated. Only strong-name style
                    // Include values are split here.
                    if (value.IndexOf("Fenbevel.Core") >= 0 && value.IndexOf("Version=") > 0)
                    {
                        XmlNode newNode = node.CloneNode(true);
                        newNode.Attributes["Include"].Value = node.Attributes["Include"].Value.Replace("Fenbevel.Core", "Fenbevel.UIFramework.Entity").Replace("1.0.0.0", "1.2.1.0");
                        node.Attributes["Include"].Value = node.Attributes["Include"].Value.Replace("Fenbevel.Core", "Fenbevel.UIFramework.Core").Replace("1.0.0.0", "1.2.1.0");
                        for (int i = 0; i < newNode.ChildNodes.Count; i++)
                        {
                            if (newNode.ChildNodes[i].Name == "HintPath")
                            {
                                newNode.ChildNodes[i].InnerText = newNode.ChildNodes[i].InnerText.Replace("Fenbevel.Core.dll", "Fenbevel.UIFramework.Entity.dll");
                            }
                        }
                        for (int i = 0; i < node.ChildNodes.Count; i++)
                        {
                            if (node.ChildNodes[i].Name == "HintPath")
                            {
                                node.ChildNodes[i].InnerText = node.ChildNodes[i].InnerText.Replace("Fenbevel.Core.dll", "Fenbevel.UIFramework.Core.dll");
                            }
                        }
                        if (node.ParentNode != null)
                        {
                            // The clone is inserted before the node being visited, so it is not
                            // reached again by this pass. The parent's child loop in the caller
                            // still shifts by one, though. The original is met again at the next
                            // index, but by then it no longer contains "Fenbevel.Core" or
                            // "Fenbevel.Common" without the UIFramework prefix, so the IndexOf
                            // tests fail.
                            node.ParentNode.InsertBefore(newNode, node);
                        }
                    }
                    else if (value.IndexOf("Fenbevel.Common") >= 0 && value.IndexOf("Version=") > 0)
                    {
                        XmlNode newNode = node.CloneNode(true);
                        newNode.Attributes["Include"].Value = node.Attributes["Include"].Value.Replace("Fenbevel.Common", "Fenbevel.Windows.Forms").Replace("1.0.0.0", "1.2.1.0");
                        node.Attributes["Include"].Value = node.Attributes["Include"].Value.Replace("Fenbevel.Common", "Fenbevel.UIFramework.Common").Replace("1.0.0.0", "1.2.1.0");
                        for (int i = 0; i < newNode.ChildNodes.Count; i++)
                        {
                            if (newNode.ChildNodes[i].Name == "HintPath")
                            {
                                newNode.ChildNodes[i].InnerText = newNode.ChildNodes[i].InnerText.Replace("Fenbevel.Common.dll", "Fenbevel.Windows.Forms.dll");
                            }
                        }
                        for (int i = 0; i < node.ChildNodes.Count; i++)
                        {
                            if (node.ChildNodes[i].Name == "HintPath")
                            {
                                node.ChildNodes[i].InnerText = node.ChildNodes[i].InnerText.Replace("Fenbevel.Common.dll", "Fenbevel.UIFramework.Common.dll");
                            }
                        }
                        if (node.ParentNode != null)
                        {
                            node.ParentNode.InsertBefore(newNode, node);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        AddNode(root,node.ChildNodes[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters. The XML split must run before the plain text passes. Otherwise
        /// Fenbevel.Core would already read Fenbevel.UIFramework.Core, and the Entity reference
        /// would never be added. The ".dll" renames also run before the bare-name passes, so each
        /// HintPath file name is rewritten once.
        /// </summary>
        private string ReplaceProjectFile(string context)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(context);
            XmlNode root = doc.DocumentElement;
            for (int i = 0; i < doc.ChildNodes.Count; i++)
			{
                AddNode(root,doc.ChildNodes[i]);
			}
            string returnValue = doc.OuterXml;
            // The arguments are regex patterns, so the dots are escaped first. These matches
            // ignore case and are not anchored at a word boundary. A name already starting with
            // Fenbevel.UIFramework. is not matched, because the pattern needs "Fenbevel." directly
            // followed by the old suffix.
            returnValue = ReplaceString(returnValue, EscapeDots("Fenbevel.Core.dll"), "Fenbevel.UIFramework.Core.dll");
            returnValue = ReplaceString(returnValue, EscapeDots("Fenbevel.WorkView.dll"), "Fenbevel.UIFramework.WorkView.dll");
            returnValue = ReplaceString(returnValue, EscapeDots("Fenbevel.Common.dll"), "Fenbevel.UIFramework.Common.dll");
            returnValue = ReplaceString(returnValue, EscapeDots("Fenbevel.DataConnection.dll"), "Fenbevel.UIFramework.DataConnection.dll");
            returnValue = ReplaceString(returnValue, EscapeDots("Fenbevel.Task.dll"), "Fenbevel.UIFramework.Task.dll");
            returnValue = ReplaceString(returnValue, EscapeDots("Fenbevel.BccConnection.dll"), "Fenbevel.UIFramework.BccConnection.dll");

            returnValue = ReplaceDllRef(returnValue, EscapeDots("Fenbevel.Core"), "Fenbevel.UIFramework.Core");
            returnValue = ReplaceDllRef(returnValue, EscapeDots("Fenbevel.WorkView"), "Fenbevel.UIFramework.WorkView");
            returnValue = ReplaceDllRef(returnValue, EscapeDots("Fenbevel.Common"), "Fenbevel.UIFramework.Common");
            returnValue = ReplaceDllRef(returnValue, EscapeDots("Fenbevel.DataConnection"), "Fenbevel.UIFramework.DataConnection");
            returnValue = ReplaceDllRef(returnValue, EscapeDots("Fenbevel.Task"), "Fenbevel.UIFramework.Task");
            returnValue = ReplaceDllRef(returnValue, EscapeDots("Fenbevel.BccConnection"), "Fenbevel.UIFramework.BccConnection");

            return returnValue;
        }

        private string ReplaceDllRef(string context, string oldValue, string newValue)
        {
            // oldValue must already be regex-escaped. It is inserted into the pattern as is.
            // The context is one line of XML, so the match stays inside one attribute value or
            // text and never spans elements.
            string pattern = string.Format("{0}[^\"<>]*?Version=1\\.0\\.0\\.0", oldValue);
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            MatchCollection matches = regex.Matches(context, 0);

            for (int i = 0; i < matches.Count; i++)
            {
                context = context.Replace(matches[i].Value, newValue + ",Version=1.2.1.0");
            }
            return context;
        }

        private string DllRef(string context, string oldValue, string newValue)
        {
            string pattern = string.Format("using[\\s]*?{0};", oldValue);
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            MatchCollection matches = regex.Matches(context, 0);

            for (int i = 0; i < matches.Count; i++)
            {
                context = context.Replace(matches[i].Value, newValue);
            }
            return context;
        }

        /// <summary>
        /// The order of steps matters. The Core import is expanded into both the Core and the
        /// Entity imports first. Type names found in the Entity assembly are then moved from
        /// Fenbevel.Core.X to Fenbevel.UIFramework.Entity.X. Only after that does the blanket
        /// Fenbevel.Core rename run. If that rename ran earlier, the fully qualified entity names
        /// would land in Core.
        /// </summary>
        private string Replace(string context)
        {
            Regex regex = new Regex("using[\\s]*?Fenbevel\\.Core;", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            MatchCollection matches = regex.Matches(context, 0);

            for (int i = 0; i < matches.Count; i++)
            {
                // String.Replace rewrites every copy of the matched text, not only the match
                // itself. A repeated identical using therefore expands on its first pass. Later
                // iterations then find nothing left to replace.
                context = context.Replace(matches[i].Value, "using Fenbevel.UIFramework.Core;\r\nusing Fenbevel.UIFramework.Entity;");
            }

            context = ReplaceUsing(context, EscapeDots("Fenbevel.WorkView"), "Fenbevel.UIFramework.WorkView");
            context = ReplaceUsing(context, EscapeDots("Fenbevel.Common"), "Fenbevel.UIFramework.Common");
            context = ReplaceUsing(context, EscapeDots("Fenbevel.DataConnection"), "Fenbevel.UIFramework.DataConnection");
            context = ReplaceUsing(context, EscapeDots("Fenbevel.Task"), "Fenbevel.UIFramework.Task");
            context = ReplaceUsing(context, EscapeDots("Fenbevel.BccConnection"), "Fenbevel.UIFramework.BccConnection");
            
            // entityNames is filled in V1_Load. If the form was not loaded, no entity-qualified
            // names are moved and they end up under Fenbevel.UIFramework.Core.
            context = ReplaceSpecialStrings(context);
            
            context = ReplaceString(context, EscapeDots("Fenbevel.Core"), "Fenbevel.UIFramework.Core");
            context = ReplaceString(context, EscapeDots("Fenbevel.WorkView"), "Fenbevel.UIFramework.WorkView");
            context = ReplaceString(context, EscapeDots("Fenbevel.Common"), "Fenbevel.UIFramework.Common");
            context = ReplaceString(context, EscapeDots("Fenbevel.DataConnection"), "Fenbevel.UIFramework.DataConnection");
            context = ReplaceString(context, EscapeDots("Fenbevel.Task"), "Fenbevel.UIFramework.Task");
            context = ReplaceString(context, EscapeDots("Fenbevel.BccConnection"), "Fenbevel.UIFramework.BccConnection");
            return context;
        }

        private string ReplaceUsing(string context, string oldValue, string newValue)
        {
            string pattern = string.Format("using[\\s]*?{0};", oldValue);
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            MatchCollection matches = regex.Matches(context, 0);

            for (int i = 0; i < matches.Count; i++)
            {
                context = context.Replace(matches[i].Value, "using " + newValue + ";");
            }
            return context;
        }

        /// <summary>
        /// The pattern is used as a regex with IgnoreCase, and each distinct match text is replaced
        /// literally in the whole string. With a pattern of "Fenbevel\.Core", every occurrence in
        /// any casing becomes the new name. That includes occurrences inside longer identifiers
        /// such as Fenbevel.CoreX.
        /// </summary>
        private string ReplaceString(string context, string oldValue, string newValue)
        {
            Regex regex = new Regex(oldValue, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            MatchCollection matches = regex.Matches(context, 0);

            for (int i = 0; i < matches.Count; i++)
            {
                context = context.Replace(matches[i].Value, newValue);
            }
            return context;
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                DirectoryTextBox.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void RefBrowseButton_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                RefDirectoryTextBox.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void V1_Load(object sender, EventArgs e)
        {
            InitList();
        }

        /// <summary>
        /// Collects the simple class names of Fenbevel.UIFramework.Entity, taking the text after
        /// the last dot. For example, Fenbevel.UIFramework.Entity.User gives "User". Nested types
        /// contain '+' and keep it in that suffix. Assembly.Load throws if the assembly cannot be
        /// resolved from the application's probing paths.
        /// </summary>
        private void InitList()
        {
            Assembly assembly = Assembly.Load("Fenbevel.UIFramework.Entity");
            Type[] types = assembly.GetTypes();
            foreach (var type in types)
            {
                if (type.IsClass && type.FullName.IndexOf("Fenbevel.UIFramework.Entity") >= 0)
                {
                    entityNames.Add(type.FullName.Substring(type.FullName.LastIndexOf('.')+1,type.FullName.Length-type.FullName.LastIndexOf('.')-1));
                }
            }
        }
    }
}
