/*
 * Drives each tool form through its real controls and checks what it writes to disk or to the
 * shared settings. Every test runs against a fresh temporary folder. The constructor makes that
 * folder both the APP_PATH setting and the SysConfigService root, so one test's settings and files
 * don't reach another. Buttons are clicked and modal dialogs answered through Ui: Answering
 * returns the message box texts in order, and its queued answers fill the file dialogs or
 * AddConfigItemForm. Most tests then read the output files back with the types the tools use and
 * compare bytes, keys or fields.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fenbevel.UIFramework.Common;
using Fenbevel.UIFramework.Core;
using Fenbevel.UIFramework.Entity;
using Fenbevel.UIFramework.Shell;
using Fenbevel.UIFramework.ToolKits;
using Fenbevel.UIFramework.ToolKits.ProtocolTranslate;
using Fenbevel.Windows.Forms.Docking;
using Xunit;

namespace ClientTests
{
    /// <summary>
    /// A custom algorithm for the options dialog to find in this assembly.
    /// </summary>
    public class ReverseCryptography : ICryptography
    {
        /// <summary>
        /// Reversing is its own inverse, so both directions share one body and a round trip
        /// restores the input: {1, 2, 3} becomes {3, 2, 1} and back again.
        /// </summary>
        public byte[] Encrypt(byte[] data)
        {
            return data.Reverse().ToArray();
        }

        public byte[] Decrypt(byte[] data)
        {
            return data.Reverse().ToArray();
        }
    }

    public class ToolKitsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty folder under
        /// the temp path.
        /// </summary>
        private readonly string _AppPath = Ui.NewFolder();

        /// <summary>
        /// APP_PATH is set before Initialize so the forms and the settings service look at the same
        /// folder; tests that clear APP_PATH either set it back themselves or rely on this per-test
        /// setup.
        /// </summary>
        public ToolKitsTests()
        {
            ConfigManager.Set("APP_PATH", _AppPath);
            SysConfigService.Initialize(_AppPath);
        }

        /// <summary>
        /// Depth-first search in menu order: each item is either the match itself or the result of
        /// searching its drop-down. Null results are skipped, and null comes back when no item at
        /// any depth has that text.
        /// </summary>
        private static ToolStripMenuItem Menu(ToolStripItemCollection items, string text)
        {
            return items.OfType<ToolStripMenuItem>().Select(i => i.Text == text ? i : Menu(i.DropDownItems, text)).FirstOrDefault(i => i != null);
        }

        [Fact]
        public void MainForm_MenuItemsOpenEachToolAsATab()
        {
            TookKitsMainForm main = new TookKitsMainForm();
            main.Show();
            DockPanel panel = Ui.Find<DockPanel>(main, "MainPanel");
            Type opened = null;
            // Answer for the modal settings dialog: it records which form type opened and closes
            // it so PerformClick can return.
            Action<Form> close = form => { opened = form.GetType(); form.Close(); };

            // With no app path, the Configure item is expected to show exactly one message box and
            // then the settings dialog instead of adding a tab.
            ConfigManager.Set("APP_PATH", "");
            Assert.Equal(new[] { "尚未设置应用程序路径！" }, Ui.Answering(() => Menu(main.MainMenuStrip.Items, "Configure").PerformClick(), close));
            Assert.Equal(typeof(SysSettingForm), opened);
            Assert.Equal(0, panel.TabCount);
            // The options item opens the same settings dialog; any message boxes it shows aren't
            // checked.
            Ui.Answering(() => Menu(main.MainMenuStrip.Items, "选项").PerformClick(), close);
            Assert.Equal(typeof(SysSettingForm), opened);

            ConfigManager.Set("APP_PATH", _AppPath);
            // Each pair is a menu text and the form type expected as the first control of the tab
            // it opens; Configure and ResourceConfigure both map to ConfigManagerForm.
            var tools = new[] { Tuple.Create("V8T协议转换", typeof(V8TProtoclTranslateForm)), Tuple.Create("加密文件", typeof(CryptographyForm)),
                Tuple.Create("解密文件", typeof(DescryptFileForm)), Tuple.Create("批量解密文件", typeof(BatchDescryptFileForm)),
                Tuple.Create("程序加壳", typeof(ShellMainForm)), Tuple.Create("Configure", typeof(ConfigManagerForm)),
                Tuple.Create("ResourceConfigure", typeof(ConfigManagerForm)), Tuple.Create("1.0到1.2升级工具", typeof(V1ToV1_2ToolForm)) };
            foreach (var tool in tools)
            {
                Menu(main.MainMenuStrip.Items, tool.Item1).PerformClick();
                // SelectedTab must be the tab just added, so every click is expected to move the
                // selection to the new tool.
                Assert.Equal(tool.Item2, panel.SelectedTab.Controls[0].GetType());
            }
            // Eight clicks give eight tabs, so even the two ConfigManagerForm entries each get a
            // tab of their own.
            Assert.Equal(tools.Length, panel.TabCount);
            main.Close();
        }

        [Fact]
        public void CryptographyForms_EncryptAndDecryptAFile()
        {
            string plain = Path.Combine(_AppPath, "plain.txt");
            string encrypted = Path.Combine(_AppPath, "encrypted.bin");
            string decrypted = Path.Combine(_AppPath, "decrypted.txt");
            // The text mixes ASCII and multi-byte UTF-8 characters, so the byte comparisons below
            // cover both.
            File.WriteAllText(plain, "SeatType=person 席位");
            CryptographyForm encrypt = new CryptographyForm();
            DescryptFileForm decrypt = new DescryptFileForm();
            encrypt.Show();
            decrypt.Show();

            // Clicking OK before a source file is chosen only produces the warning.
            Assert.Equal(new[] { "请选择要加密的文件！" }, Ui.Answering(() => Ui.Click(encrypt, "OKButton")));
            // File dialogs are answered in the order they open: the source button gets plain, the
            // target button gets encrypted.
            Assert.Equal(new[] { "加密成功！" }, Ui.Answering(() =>
            {
                Ui.Click(encrypt, "SourceButton");
                Ui.Click(encrypt, "TargetButton");
                Ui.Click(encrypt, "OKButton");
            }, Ui.FileName(plain), Ui.FileName(encrypted)));
            // The output must differ from the input, so a plain copy would fail here.
            Assert.NotEqual(File.ReadAllBytes(plain), File.ReadAllBytes(encrypted));

            Assert.Equal(new[] { "解密成功！" }, Ui.Answering(() =>
            {
                Ui.Click(decrypt, "SourceButton");
                Ui.Click(decrypt, "TargetButton");
                Ui.Click(decrypt, "OKButton");
            }, Ui.FileName(encrypted), Ui.FileName(decrypted)));
            // A round trip through the two forms, each using the algorithm SysConfigService was
            // initialized with, must give back the exact original bytes.
            Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(decrypted));
        }

        [Fact]
        public void BatchDescryptFileForm_DecryptsEveryFileIntoTheOutputFolder()
        {
            string output = Ui.NewFolder();
            BatchDescryptFileForm form = new BatchDescryptFileForm();
            form.Show();
            foreach (string name in new[] { "Configure.xml", "ResourceConfigure.xml" })
            {
                // Each file is encrypted with the configured algorithm, and its content names the
                // file, so swapped outputs would show up in the asserts below.
                File.WriteAllBytes(Path.Combine(_AppPath, name), SysConfigService.GetCryptography().Encrypt(Encoding.UTF8.GetBytes("<" + name + "/>")));
                Ui.Find<ListBox>(form, "FilesListBox").Items.Add(Path.Combine(_AppPath, name));
            }
            // The output folder is typed in rather than browsed, so the only modal expected is the
            // message box.
            Ui.Find<TextBox>(form, "OutputTextBox").Text = output;

            Assert.Equal(new[] { "解密成功！" }, Ui.Answering(() => Ui.Click(form, "OKButton")));

            // Decrypted files keep their names in the output folder.
            Assert.Equal("<Configure.xml/>", File.ReadAllText(Path.Combine(output, "Configure.xml")));
            Assert.Equal("<ResourceConfigure.xml/>", File.ReadAllText(Path.Combine(output, "ResourceConfigure.xml")));
        }

        [Fact]
        public void SysSettingForm_SavesSettingsUnderTheAppPathAndTheChosenAlgorithmIsUsed()
        {
            // APP_PATH is cleared so the assert further down proves that the form itself saved the
            // path typed into AppPathTextBox.
            ConfigManager.Set("APP_PATH", "");
            SysSettingForm form = new SysSettingForm();
            form.Show();
            Ui.Find<CheckBox>(form, "CryptographyCheckBox").Checked = false;
            Ui.Find<CheckBox>(form, "ConfigureCheckBox").Checked = true;
            Ui.Find<TextBox>(form, "AppPathTextBox").Text = _AppPath;
            // A plain text file, not a .NET assembly, is offered as the algorithm library.
            string native = Path.Combine(_AppPath, "native.dll");
            File.WriteAllText(native, "MZ native code");

            // Rejected library: one message naming the path, and the algorithm text box stays
            // empty.
            Assert.Equal(new[] { "您选择的动态库" + native + "没有实现Fenbevel.UIFramework.Core.ICryptography接口的加密算法类！" },
                Ui.Answering(() => Ui.Click(form, "CryptographyBrowserButton"), Ui.FileName(native)));
            Assert.Equal("", Ui.Find<TextBox>(form, "CryptographyTextBox").Text);
            // The test assembly is picked next; ReverseCryptography is the implementation the form
            // is expected to find in it.
            Assert.Equal(new[] { "设置成功！" }, Ui.Answering(() =>
            {
                Ui.Click(form, "CryptographyBrowserButton");
                Ui.Click(form, "OKButton");
            }, Ui.FileName(typeof(ReverseCryptography).Assembly.Location)));

            Assert.Equal(_AppPath, ConfigManager.Get("APP_PATH"));
            // With null the service reads no settings file, so the configure flag is false;
            // reloading from the app path then shows what the form saved.
            SysConfigService.Initialize(null);
            Assert.False(SysConfigService.FileIsEncrypted("CONFIGURE_ENCRYPTED"));
            SysConfigService.Initialize(_AppPath);
            // The stored algorithm is the type's full name, a comma and the assembly name.
            Assert.Equal(typeof(ReverseCryptography).FullName + ",ClientTests", SysConfigService.Get("FILE_CRYPTOGRAPH"));
            Assert.True(SysConfigService.FileIsEncrypted("CONFIGURE_ENCRYPTED"));
            Assert.False(SysConfigService.FileIsEncrypted("LOG_ENCRYPTED"));
            // The reloaded algorithm reverses bytes, which shows ReverseCryptography itself is in
            // use.
            Assert.Equal(new byte[] { 3, 2, 1 }, SysConfigService.GetCryptography().Encrypt(new byte[] { 1, 2, 3 }));
        }

        /// <summary>
        /// Answer for the modal AddConfigItemForm: it fills the key and value and clicks the
        /// dialog's own Add button. Each Answering call needs one of these for every dialog the
        /// click opens.
        /// </summary>
        private static Action<Form> AddEntry(string key, string value)
        {
            return form =>
            {
                Ui.Find<TextBox>(form, "KeyTextBox").Text = key;
                Ui.Find<RichTextBox>(form, "ValueRichTextBox").Text = value;
                Ui.Click(form, "AddButton");
            };
        }

        [Fact]
        public void ConfigManagerForm_KeepsConfigureKeysWhenItsEncryptionIsTurnedOn()
        {
            string file = Path.Combine(_AppPath, "Configure.xml");
            ConfigManagerForm form = new ConfigManagerForm("Configure");
            form.Show();
            // No message boxes are expected; the first save writes the key into Configure.xml as
            // readable text.
            Assert.Empty(Ui.Answering(() => Ui.Click(form, "AddButton"), AddEntry("SeatType", "person")));
            Assert.Contains("SeatType", File.ReadAllText(file));
            // Encryption is switched on in memory only; the next save is expected to rewrite the
            // whole file encrypted.
            SysConfigService.Set("CONFIGURE_ENCRYPTED", "True");
            Assert.Empty(Ui.Answering(() => Ui.Click(form, "AddButton"), AddEntry("Skin", "blue")));

            // The new entry is the second child of the tree's root node, after SeatType.
            Assert.Equal("Skin = blue", Ui.Find<TreeView>(form, "ConfigTreeView").Nodes[0].Nodes[1].Text);
            // SeatType is no longer readable in the file, yet loading returns both keys in order,
            // so the earlier key survived the encrypted rewrite.
            Assert.DoesNotContain("SeatType", File.ReadAllText(file));
            Assert.Equal(new[] { "SeatType", "Skin" }, ConfigureService.Load(_AppPath).Keys);
        }

        [Fact]
        public void ConfigManagerForm_AddsALanguageThenAResourceUnderIt()
        {
            ConfigManagerForm form = new ConfigManagerForm("ResourceConfigure");
            form.Show();
            TreeView tree = Ui.Find<TreeView>(form, "ConfigTreeView");
            // Added at the root, the language gets an empty value; selecting its node makes the
            // next add go beneath it.
            Ui.Answering(() => Ui.Click(form, "AddButton"), AddEntry("zh-CN", ""));
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Ui.Answering(() => Ui.Click(form, "AddButton"), AddEntry("MainResource", "Fenbevel.Resources"));

            Assert.Equal("MainResource = Fenbevel.Resources", tree.Nodes[0].Nodes[0].Nodes[0].Text);
            // The saved tree, read back through the factory, holds one language with exactly one
            // resource child.
            NodeInfo language = Factory.GetIConfigManagerInstance("ResourceConfigure").GetRoot().Children.Single();
            Assert.Equal(new[] { "zh-CN", "MainResource", "Fenbevel.Resources" }, new[] { language.ID, language.Children.Single().ID, language.Children.Single().Value });
        }

        [Fact]
        public void AddConfigItemForm_WarnsOnAnEmptyKeyAndAddsNothing()
        {
            AddConfigItemForm form = new AddConfigItemForm("Configure", Factory.GetIConfigManagerInstance("Configure").GetRoot());
            form.Show();

            // An empty key warns and DialogResult stays None, so the dialog stays open and no file
            // is written.
            Assert.Equal(new[] { "请输入键！" }, Ui.Answering(() => Ui.Click(form, "AddButton")));
            Assert.Equal(DialogResult.None, form.DialogResult);
            Assert.False(File.Exists(Path.Combine(_AppPath, "Configure.xml")));
        }

        [Fact]
        public void V8TProtoclTranslateForm_ConvertsProtocolMapsToXml()
        {
            string v8t = Path.Combine(_AppPath, "v8t.xml");
            string output = Path.Combine(_AppPath, "protocol.xml");
            // Template for one field; the placeholders are label, xpack name, request flag,
            // response flag and sbp field name.
            string field = "<Name label=\"{0}\" xpack=\"{1}\" type=\"3\" req=\"{2}\" resp=\"{3}\" d=\"\" e=\"\" sbp=\"{4}\"/>";
            // Three maps, two of which share id 850001. Flags appear in both cases (Y and y), one
            // field has a blank sbp name, and the query's only field is response-only.
            File.WriteAllText(v8t, "<v8t>" +
                "<protocol_map id=\"850001\" a=\"\" b=\"\" name=\"开户\" c=\"\" tid=\"T1\">" +
                string.Format(field, "客户号", "scust_no", "Y", "y", "cust_no") + string.Format(field, "备注", "vsmess", "Y", "N", " ") +
                string.Format(field, "操作员", "scust_no2", "Y", "N", "set_oper_code") + "</protocol_map>" +
                "<protocol_map id=\"850002\" a=\"\" b=\"\" name=\"查询\" c=\"\" tid=\"T2\">" + string.Format(field, "余额", "damt0", "N", "Y", "balance") + "</protocol_map>" +
                "<protocol_map id=\"850001\" a=\"\" b=\"\" name=\"开户2\" c=\"\" tid=\"T3\">" + string.Format(field, "姓名", "sname", "y", "N", "name") + "</protocol_map>" +
                "</v8t>");
            V8TProtoclTranslateForm form = new V8TProtoclTranslateForm();
            form.Show();

            Assert.Equal(new[] { "请选择被转换文件！" }, Ui.Answering(() => Ui.Click(form, "TranslateButton")));
            Assert.Equal(new[] { "转换成功！" }, Ui.Answering(() =>
            {
                Ui.Click(form, "TranslatingFileButton");
                Ui.Click(form, "TranslateButton");
            }, Ui.FileName(v8t), Ui.FileName(output)));

            ProtocolContent content;
            using (StreamReader reader = new StreamReader(output))
            {
                // ProtocolMaps, Request and Response are read through Cast, so the serializer is
                // given ProtocolMap and Field as extra types for their items.
                content = (ProtocolContent)new XmlSerializer(typeof(ProtocolContent), new[] { typeof(ProtocolMap), typeof(Field) }).Deserialize(reader);
            }
            // Maps with the same id are expected to merge into one, which takes the later map's
            // name and tid (开户2, T3).
            ProtocolMap open = content.ProtocolMaps.Cast<ProtocolMap>().Single(m => m.RequestID == "850001");
            ProtocolMap query = content.ProtocolMaps.Cast<ProtocolMap>().Single(m => m.RequestID == "850002");
            Assert.Equal(2, content.ProtocolMaps.Count);
            Assert.Equal(new[] { "开户2", "T3" }, new[] { open.RequestName, open.TID });
            // Request flags Y or y select 客户号 → cust_no, 操作员 → set_oper_code and 姓名 → name, so
            // fields from both 850001 maps are merged. 备注, whose sbp name is blank, is absent, and
            // scert_no is appended although no input field names it.
            Assert.Equal(new[] { "cust_no", "set_oper_code", "name", "scert_no" }, open.Request.Cast<Field>().Select(f => f.SbpField));
            // Only 客户号 carries a response flag (y), so it alone is in the response.
            Assert.Equal(new[] { "cust_no" }, open.Response.Cast<Field>().Select(f => f.SbpField));
            // The query has no request field of its own, yet its request holds set_oper_code and
            // scert_no. Both are therefore expected in every request, while set_oper_code still
            // appears only once in 850001.
            Assert.Equal(new[] { "set_oper_code", "scert_no" }, query.Request.Cast<Field>().Select(f => f.SbpField));
            Assert.Equal("余额", query.Response.Cast<Field>().Single().Label);
        }

        [Fact]
        public void V1ToV1_2ToolForm_UpgradesSourcesProjectsAndReferences()
        {
            // The source and reference folders sit side by side under the app path, which matches
            // the ..\ref hint paths in the project.
            string source = Directory.CreateDirectory(Path.Combine(_AppPath, "src")).FullName;
            string references = Directory.CreateDirectory(Path.Combine(_AppPath, "ref")).FullName;
            // Old usings, a comment and the qualified names of three types are the inputs to be
            // rewritten.
            File.WriteAllText(Path.Combine(source, "Form1.cs"), "using System;\r\nusing Fenbevel.Core;\r\nusing Fenbevel.Common;\r\n// 行情窗体\r\n" +
                "class A { Fenbevel.Core.TextValue v; Fenbevel.Core.Plugin p; Fenbevel.Core.TextValueList l; }\r\n");
            // {0} is the old assembly suffix and is used in both the Include name and the hint
            // path.
            string reference = "<Reference Include=\"Fenbevel.{0}, Version=1.0.0.0, Culture=neutral\"><HintPath>..\\ref\\Fenbevel.{0}.dll</HintPath></Reference>";
            // The Compile path also contains Fenbevel.Core, and the assert on it below expects it
            // unchanged, so only references are to be rewritten.
            File.WriteAllText(Path.Combine(source, "App.csproj"), "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">" +
                "<ItemGroup><Compile Include=\"..\\Fenbevel.Core\\Shared.cs\" /></ItemGroup><ItemGroup>" +
                string.Format(reference, "Core") + string.Format(reference, "Common") + string.Format(reference, "WorkView") + "</ItemGroup></Project>");
            // The reference folder holds one old framework dll and one unrelated dll that must be
            // left alone.
            File.WriteAllText(Path.Combine(references, "Fenbevel.Core.dll"), "1.0");
            File.WriteAllText(Path.Combine(references, "Other.dll"), "other");
            V1ToV1_2ToolForm form = new V1ToV1_2ToolForm();
            form.Show();
            Ui.Find<TextBox>(form, "DirectoryTextBox").Text = source;
            Ui.Find<TextBox>(form, "RefDirectoryTextBox").Text = references;

            Assert.Equal(new[] { "更新完毕！" }, Ui.Answering(() => Ui.Click(form, "UpdateButton")));

            string code = File.ReadAllText(Path.Combine(source, "Form1.cs"));
            // The Core using is expected to become the new Core plus Entity, Common to move to its
            // new namespace, and using System to stay as it is.
            Assert.Contains("using Fenbevel.UIFramework.Core;\r\nusing Fenbevel.UIFramework.Entity;\r\nusing Fenbevel.UIFramework.Common;", code);
            // Qualified names are split by type: TextValue moves to Entity, while Plugin and
            // TextValueList go to Core.
            Assert.Contains("// 行情窗体\r\nclass A { Fenbevel.UIFramework.Entity.TextValue v; Fenbevel.UIFramework.Core.Plugin p; Fenbevel.UIFramework.Core.TextValueList l; }", code);
            XNamespace ns = "http://schemas.microsoft.com/developer/msbuild/2003";
            XDocument projectFile = XDocument.Load(Path.Combine(source, "App.csproj"));
            Assert.Equal("..\\Fenbevel.Core\\Shared.cs", projectFile.Descendants(ns + "Compile").Single().Attribute("Include").Value);
            // Each reference is flattened to name|version|hint path by splitting Include on
            // commas: part 0 is the name and part 1 the Version.
            var project = projectFile.Descendants(ns + "Reference")
                .Select(r => r.Attribute("Include").Value.Split(',')[0] + "|" + r.Attribute("Include").Value.Split(',')[1].Trim() + "|" + r.Element(ns + "HintPath").Value);
            Assert.Equal(new[] { "Fenbevel.UIFramework.Entity|Version=1.2.1.0|..\\ref\\Fenbevel.UIFramework.Entity.dll",
                "Fenbevel.UIFramework.Core|Version=1.2.1.0|..\\ref\\Fenbevel.UIFramework.Core.dll",
                "Fenbevel.Windows.Forms|Version=1.2.1.0|..\\ref\\Fenbevel.Windows.Forms.dll",
                "Fenbevel.UIFramework.Common|Version=1.2.1.0|..\\ref\\Fenbevel.UIFramework.Common.dll",
                "Fenbevel.UIFramework.WorkView|Version=1.2.1.0|..\\ref\\Fenbevel.UIFramework.WorkView.dll" }, project);
            // GetFiles gives no order, so the names are sorted ordinally; the old Core dll is gone
            // and Other.dll is kept.
            Assert.Equal(new[] { "Fenbevel.UIFramework.Common.dll", "Fenbevel.UIFramework.Core.dll", "Fenbevel.UIFramework.Entity.dll", "Fenbevel.Windows.Forms.dll", "Other.dll" },
                Directory.GetFiles(references).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        }

        [Fact]
        public void ShellMainForm_PacksTheListedDllsCompressedAndEncrypted()
        {
            string output = Path.Combine(_AppPath, "out");
            // 3000 bytes cycling through 0 to 6 compress well, while the short text file runs the
            // same pipeline for a non-.NET dll.
            File.WriteAllBytes(Path.Combine(_AppPath, "Net.dll"), Enumerable.Range(0, 3000).Select(i => (byte)(i % 7)).ToArray());
            File.WriteAllBytes(Path.Combine(_AppPath, "Native.dll"), Encoding.UTF8.GetBytes("native code"));
            ShellMainForm form = new ShellMainForm();
            form.Show();
            // The .NET list is filled through its browse button and a file dialog; the other list
            // is filled directly with a TextValue of file name and full path.
            Ui.Answering(() => Ui.Click(form, "AddNetDllButton"), Ui.FileName(Path.Combine(_AppPath, "Net.dll")));
            Ui.Find<ListBox>(form, "NotNetDllsListBox").Items.Add(new TextValue("Native.dll", Path.Combine(_AppPath, "Native.dll")));
            Ui.Find<TextBox>(form, "ShellExeTextBox").Text = "Client.exe";
            Ui.Find<TextBox>(form, "AppIconTextBox").Text = "app.ico";
            Ui.Find<TextBox>(form, "SplashImageTextBox").Text = "splash.png";
            Ui.Find<TextBox>(form, "OutputDirectoryTextBox").Text = output;
            Ui.Find<CheckBox>(form, "CompressCheckBox").Checked = true;
            Ui.Find<CheckBox>(form, "CryptCheckBox").Checked = true;

            // With encryption checked and no key, packing only warns and creates no output folder.
            Assert.Equal(new[] { "请输入加密码！" }, Ui.Answering(() => Ui.Click(form, "PackButton")));
            Assert.False(Directory.Exists(output));

            Ui.Find<TextBox>(form, "PackKeyTextBox").Text = "k3y";
            Assert.Equal(new[] { "加壳成功！" }, Ui.Answering(() => Ui.Click(form, "PackButton")));

            ShellSetting setting;
            using (FileStream stream = File.OpenRead(Path.Combine(output, "ShellSetting.xml")))
            {
                setting = (ShellSetting)new DataContractSerializer(typeof(ShellSetting), new[] { typeof(TextValue[]) }).ReadObject(stream);
            }
            // The saved settings echo the text boxes but store no pack key.
            Assert.Equal(new[] { "Client.exe", "app.ico", "splash.png", null }, new[] { setting.ShellExe, setting.AppIcon, setting.SplashImage, setting.PackKey });
            // Listed dlls keep their order, with the .NET ones first.
            Assert.Equal(new[] { "Net.dll", "Native.dll" }, setting.NetDlls.Concat(setting.NotNetDlls).Select(d => d.Text));
            foreach (TextValue dll in setting.NetDlls.Concat(setting.NotNetDlls))
            {
                // Each packed file, named by the TextValue text, is decrypted with the key and
                // then gunzipped, so the tool is expected to compress first and encrypt second.
                // The result must equal the source bytes at the TextValue value.
                byte[] packed = new DefaultCryptography("k3y").Decrypt(File.ReadAllBytes(Path.Combine(output, dll.Text)));
                MemoryStream unpacked = new MemoryStream();
                new GZipStream(new MemoryStream(packed), CompressionMode.Decompress).CopyTo(unpacked);
                Assert.Equal(File.ReadAllBytes(dll.Value), unpacked.ToArray());
            }
        }
    }
}
