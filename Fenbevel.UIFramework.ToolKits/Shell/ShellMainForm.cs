using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Fenbevel.UIFramework.Common;
using Fenbevel.UIFramework.Common.CommonControl;
using Fenbevel.UIFramework.Core;
using Fenbevel.UIFramework.Entity;
using Fenbevel.UIFramework.ToolKits;

namespace Fenbevel.UIFramework.Shell
{
    /// <summary>
    /// 程序加壳: edits a ShellSetting and packs its DLLs into the output folder.
    /// </summary>
    public class ShellMainForm : KSForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox ShellExeTextBox;
        private Label label2;
        private TextBox ShellNameTextBox;
        private Label label3;
        private TextBox AppIconTextBox;
        private Button AppIconButton;
        private Label label4;
        private TextBox SplashImageTextBox;
        private Button SplashImageButton;
        private Label label5;
        private TextBox PublicTokensTextBox;
        private Label label6;
        private TextBox OutputDirectoryTextBox;
        private Button OutputDirectoryButton;
        private Label label7;
        private ListBox NetDllsListBox;
        private Button AddNetDllButton;
        private Button RemoveNetDllButton;
        private Label label8;
        private ListBox NotNetDllsListBox;
        private Button AddNotNetDllButton;
        private Button RemoveNotNetDllButton;
        private CheckBox RunAsAdminCheckBox;
        private CheckBox CompressCheckBox;
        private CheckBox CryptCheckBox;
        private Label label9;
        private TextBox PackKeyTextBox;
        private Button PackButton;
        private OpenFileDialog openFileDialog1;
        private FolderBrowserDialog folderBrowserDialog1;

        public ShellMainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes each listed DLL under its file name into the output folder, compressed with GZip
        /// when IsCompressed and then encrypted with PackKey when IsCrypted, and beside them the
        /// settings as ShellSetting.xml (without the key), which names the files of the pack.
        /// </summary>
        public static void Pack(ShellSetting setting)
        {
            Directory.CreateDirectory(setting.OutputDirectory);
            foreach (TextValue dll in setting.NetDlls.Concat(setting.NotNetDlls))
            {
                byte[] data = File.ReadAllBytes(dll.Value);
                if (setting.IsCompressed)
                {
                    MemoryStream output = new MemoryStream();
                    using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
                    {
                        zip.Write(data, 0, data.Length);
                    }
                    data = output.ToArray();
                }
                if (setting.IsCrypted)
                {
                    data = new DefaultCryptography(setting.PackKey).Encrypt(data);
                }
                File.WriteAllBytes(Path.Combine(setting.OutputDirectory, dll.Text), data);
            }
            using (FileStream stream = File.Create(Path.Combine(setting.OutputDirectory, "ShellSetting.xml")))
            {
                new DataContractSerializer(typeof(ShellSetting), new[] { typeof(TextValue[]) }).WriteObject(stream, setting);
            }
        }

        private void PackButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.OutputDirectoryTextBox.Text))
            {
                ShowDialogHelper.ShowInfo("请选择输出路径！");
                return;
            }

            if (this.CryptCheckBox.Checked && string.IsNullOrEmpty(this.PackKeyTextBox.Text))
            {
                ShowDialogHelper.ShowInfo("请输入加密码！");
                return;
            }

            ShellSetting setting = new ShellSetting();
            setting.RunAsAdmin = this.RunAsAdminCheckBox.Checked;
            setting.ShellExe = this.ShellExeTextBox.Text;
            setting.ShellName = this.ShellNameTextBox.Text;
            setting.AppIcon = this.AppIconTextBox.Text;
            setting.SplashImage = this.SplashImageTextBox.Text;
            setting.PublicTokens = this.PublicTokensTextBox.Text;
            setting.OutputDirectory = this.OutputDirectoryTextBox.Text;
            setting.NetDlls = this.NetDllsListBox.Items.Cast<TextValue>().ToList();
            setting.NotNetDlls = this.NotNetDllsListBox.Items.Cast<TextValue>().ToList();
            setting.IsCompressed = this.CompressCheckBox.Checked;
            setting.IsCrypted = this.CryptCheckBox.Checked;
            setting.PackKey = this.PackKeyTextBox.Text;

            try
            {
                Pack(setting);
                ShowDialogHelper.ShowInfo("加壳成功！");
            }
            catch (Exception ex)
            {
                ShowDialogHelper.ShowError(ex.Message);
            }
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            if (sender == this.OutputDirectoryButton)
            {
                if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.OutputDirectoryTextBox.Text = folderBrowserDialog1.SelectedPath;
                }
                return;
            }
            this.openFileDialog1.Multiselect = false;
            this.openFileDialog1.Filter = sender == this.AppIconButton ? "图标文件|*.ico" : "图片文件|*.bmp;*.jpg;*.png;*.gif";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                (sender == this.AppIconButton ? this.AppIconTextBox : this.SplashImageTextBox).Text = openFileDialog1.FileName;
            }
        }

        private void AddDllButton_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Filter = "Dll Files (*.dll)|*.dll";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                ListBox list = sender == this.AddNetDllButton ? this.NetDllsListBox : this.NotNetDllsListBox;
                foreach (string file in openFileDialog1.FileNames)
                {
                    list.Items.Add(new TextValue(Path.GetFileName(file), file));
                }
            }
        }

        private void RemoveDllButton_Click(object sender, EventArgs e)
        {
            ListBox list = sender == this.RemoveNetDllButton ? this.NetDllsListBox : this.NotNetDllsListBox;
            if (list.SelectedItem != null)
            {
                list.Items.Remove(list.SelectedItem);
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.ShellExeTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ShellNameTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.AppIconTextBox = new System.Windows.Forms.TextBox();
            this.AppIconButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.SplashImageTextBox = new System.Windows.Forms.TextBox();
            this.SplashImageButton = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.PublicTokensTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.OutputDirectoryTextBox = new System.Windows.Forms.TextBox();
            this.OutputDirectoryButton = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.NetDllsListBox = new System.Windows.Forms.ListBox();
            this.AddNetDllButton = new System.Windows.Forms.Button();
            this.RemoveNetDllButton = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.NotNetDllsListBox = new System.Windows.Forms.ListBox();
            this.AddNotNetDllButton = new System.Windows.Forms.Button();
            this.RemoveNotNetDllButton = new System.Windows.Forms.Button();
            this.RunAsAdminCheckBox = new System.Windows.Forms.CheckBox();
            this.CompressCheckBox = new System.Windows.Forms.CheckBox();
            this.CryptCheckBox = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.PackKeyTextBox = new System.Windows.Forms.TextBox();
            this.PackButton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 23);
            this.label1.Text = "启动外壳名称：";
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            // 
            // ShellExeTextBox
            // 
            this.ShellExeTextBox.Location = new System.Drawing.Point(110, 20);
            this.ShellExeTextBox.Size = new System.Drawing.Size(456, 21);
            this.ShellExeTextBox.Name = "ShellExeTextBox";
            this.ShellExeTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 53);
            this.label2.Text = "启动外壳描述：";
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            // 
            // ShellNameTextBox
            // 
            this.ShellNameTextBox.Location = new System.Drawing.Point(110, 50);
            this.ShellNameTextBox.Size = new System.Drawing.Size(456, 21);
            this.ShellNameTextBox.Name = "ShellNameTextBox";
            this.ShellNameTextBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 83);
            this.label3.Text = "应用程序图标：";
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            // 
            // AppIconTextBox
            // 
            this.AppIconTextBox.Location = new System.Drawing.Point(110, 80);
            this.AppIconTextBox.Size = new System.Drawing.Size(456, 21);
            this.AppIconTextBox.ReadOnly = true;
            this.AppIconTextBox.Name = "AppIconTextBox";
            this.AppIconTextBox.TabIndex = 5;
            // 
            // AppIconButton
            // 
            this.AppIconButton.Location = new System.Drawing.Point(572, 80);
            this.AppIconButton.Size = new System.Drawing.Size(48, 23);
            this.AppIconButton.Text = "浏览";
            this.AppIconButton.UseVisualStyleBackColor = true;
            this.AppIconButton.Click += new System.EventHandler(this.BrowseButton_Click);
            this.AppIconButton.Name = "AppIconButton";
            this.AppIconButton.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 113);
            this.label4.Text = "启动界面图片：";
            this.label4.Name = "label4";
            this.label4.TabIndex = 7;
            // 
            // SplashImageTextBox
            // 
            this.SplashImageTextBox.Location = new System.Drawing.Point(110, 110);
            this.SplashImageTextBox.Size = new System.Drawing.Size(456, 21);
            this.SplashImageTextBox.ReadOnly = true;
            this.SplashImageTextBox.Name = "SplashImageTextBox";
            this.SplashImageTextBox.TabIndex = 8;
            // 
            // SplashImageButton
            // 
            this.SplashImageButton.Location = new System.Drawing.Point(572, 110);
            this.SplashImageButton.Size = new System.Drawing.Size(48, 23);
            this.SplashImageButton.Text = "浏览";
            this.SplashImageButton.UseVisualStyleBackColor = true;
            this.SplashImageButton.Click += new System.EventHandler(this.BrowseButton_Click);
            this.SplashImageButton.Name = "SplashImageButton";
            this.SplashImageButton.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 143);
            this.label5.Text = "公钥：";
            this.label5.Name = "label5";
            this.label5.TabIndex = 10;
            // 
            // PublicTokensTextBox
            // 
            this.PublicTokensTextBox.Location = new System.Drawing.Point(110, 140);
            this.PublicTokensTextBox.Size = new System.Drawing.Size(456, 21);
            this.PublicTokensTextBox.Name = "PublicTokensTextBox";
            this.PublicTokensTextBox.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 173);
            this.label6.Text = "输出路径：";
            this.label6.Name = "label6";
            this.label6.TabIndex = 12;
            // 
            // OutputDirectoryTextBox
            // 
            this.OutputDirectoryTextBox.Location = new System.Drawing.Point(110, 170);
            this.OutputDirectoryTextBox.Size = new System.Drawing.Size(456, 21);
            this.OutputDirectoryTextBox.ReadOnly = true;
            this.OutputDirectoryTextBox.Name = "OutputDirectoryTextBox";
            this.OutputDirectoryTextBox.TabIndex = 13;
            // 
            // OutputDirectoryButton
            // 
            this.OutputDirectoryButton.Location = new System.Drawing.Point(572, 170);
            this.OutputDirectoryButton.Size = new System.Drawing.Size(48, 23);
            this.OutputDirectoryButton.Text = "浏览";
            this.OutputDirectoryButton.UseVisualStyleBackColor = true;
            this.OutputDirectoryButton.Click += new System.EventHandler(this.BrowseButton_Click);
            this.OutputDirectoryButton.Name = "OutputDirectoryButton";
            this.OutputDirectoryButton.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 203);
            this.label7.Text = ".NET动态库：";
            this.label7.Name = "label7";
            this.label7.TabIndex = 15;
            // 
            // NetDllsListBox
            // 
            this.NetDllsListBox.ItemHeight = 12;
            this.NetDllsListBox.Location = new System.Drawing.Point(110, 200);
            this.NetDllsListBox.Size = new System.Drawing.Size(456, 88);
            this.NetDllsListBox.Name = "NetDllsListBox";
            this.NetDllsListBox.TabIndex = 16;
            // 
            // AddNetDllButton
            // 
            this.AddNetDllButton.Location = new System.Drawing.Point(572, 200);
            this.AddNetDllButton.Size = new System.Drawing.Size(48, 23);
            this.AddNetDllButton.Text = "添加";
            this.AddNetDllButton.UseVisualStyleBackColor = true;
            this.AddNetDllButton.Click += new System.EventHandler(this.AddDllButton_Click);
            this.AddNetDllButton.Name = "AddNetDllButton";
            this.AddNetDllButton.TabIndex = 17;
            // 
            // RemoveNetDllButton
            // 
            this.RemoveNetDllButton.Location = new System.Drawing.Point(572, 229);
            this.RemoveNetDllButton.Size = new System.Drawing.Size(48, 23);
            this.RemoveNetDllButton.Text = "删除";
            this.RemoveNetDllButton.UseVisualStyleBackColor = true;
            this.RemoveNetDllButton.Click += new System.EventHandler(this.RemoveDllButton_Click);
            this.RemoveNetDllButton.Name = "RemoveNetDllButton";
            this.RemoveNetDllButton.TabIndex = 18;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(14, 301);
            this.label8.Text = "非.NET动态库：";
            this.label8.Name = "label8";
            this.label8.TabIndex = 19;
            // 
            // NotNetDllsListBox
            // 
            this.NotNetDllsListBox.ItemHeight = 12;
            this.NotNetDllsListBox.Location = new System.Drawing.Point(110, 298);
            this.NotNetDllsListBox.Size = new System.Drawing.Size(456, 88);
            this.NotNetDllsListBox.Name = "NotNetDllsListBox";
            this.NotNetDllsListBox.TabIndex = 20;
            // 
            // AddNotNetDllButton
            // 
            this.AddNotNetDllButton.Location = new System.Drawing.Point(572, 298);
            this.AddNotNetDllButton.Size = new System.Drawing.Size(48, 23);
            this.AddNotNetDllButton.Text = "添加";
            this.AddNotNetDllButton.UseVisualStyleBackColor = true;
            this.AddNotNetDllButton.Click += new System.EventHandler(this.AddDllButton_Click);
            this.AddNotNetDllButton.Name = "AddNotNetDllButton";
            this.AddNotNetDllButton.TabIndex = 21;
            // 
            // RemoveNotNetDllButton
            // 
            this.RemoveNotNetDllButton.Location = new System.Drawing.Point(572, 327);
            this.RemoveNotNetDllButton.Size = new System.Drawing.Size(48, 23);
            this.RemoveNotNetDllButton.Text = "删除";
            this.RemoveNotNetDllButton.UseVisualStyleBackColor = true;
            this.RemoveNotNetDllButton.Click += new System.EventHandler(this.RemoveDllButton_Click);
            this.RemoveNotNetDllButton.Name = "RemoveNotNetDllButton";
            this.RemoveNotNetDllButton.TabIndex = 22;
            // 
            // RunAsAdminCheckBox
            // 
            this.RunAsAdminCheckBox.AutoSize = true;
            this.RunAsAdminCheckBox.Location = new System.Drawing.Point(110, 396);
            this.RunAsAdminCheckBox.Text = "以管理员身份运行";
            this.RunAsAdminCheckBox.UseVisualStyleBackColor = true;
            this.RunAsAdminCheckBox.Name = "RunAsAdminCheckBox";
            this.RunAsAdminCheckBox.TabIndex = 23;
            // 
            // CompressCheckBox
            // 
            this.CompressCheckBox.AutoSize = true;
            this.CompressCheckBox.Location = new System.Drawing.Point(250, 396);
            this.CompressCheckBox.Text = "压缩";
            this.CompressCheckBox.UseVisualStyleBackColor = true;
            this.CompressCheckBox.Name = "CompressCheckBox";
            this.CompressCheckBox.TabIndex = 24;
            // 
            // CryptCheckBox
            // 
            this.CryptCheckBox.AutoSize = true;
            this.CryptCheckBox.Location = new System.Drawing.Point(320, 396);
            this.CryptCheckBox.Text = "加密";
            this.CryptCheckBox.UseVisualStyleBackColor = true;
            this.CryptCheckBox.Name = "CryptCheckBox";
            this.CryptCheckBox.TabIndex = 25;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(390, 397);
            this.label9.Text = "加密码：";
            this.label9.Name = "label9";
            this.label9.TabIndex = 26;
            // 
            // PackKeyTextBox
            // 
            this.PackKeyTextBox.Location = new System.Drawing.Point(446, 394);
            this.PackKeyTextBox.Size = new System.Drawing.Size(120, 21);
            this.PackKeyTextBox.Name = "PackKeyTextBox";
            this.PackKeyTextBox.TabIndex = 27;
            // 
            // PackButton
            // 
            this.PackButton.Location = new System.Drawing.Point(545, 431);
            this.PackButton.Size = new System.Drawing.Size(75, 23);
            this.PackButton.Text = "加壳";
            this.PackButton.UseVisualStyleBackColor = true;
            this.PackButton.Click += new System.EventHandler(this.PackButton_Click);
            this.PackButton.Name = "PackButton";
            this.PackButton.TabIndex = 28;
            // 
            // ShellMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 471);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ShellExeTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ShellNameTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.AppIconTextBox);
            this.Controls.Add(this.AppIconButton);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.SplashImageTextBox);
            this.Controls.Add(this.SplashImageButton);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.PublicTokensTextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.OutputDirectoryTextBox);
            this.Controls.Add(this.OutputDirectoryButton);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.NetDllsListBox);
            this.Controls.Add(this.AddNetDllButton);
            this.Controls.Add(this.RemoveNetDllButton);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.NotNetDllsListBox);
            this.Controls.Add(this.AddNotNetDllButton);
            this.Controls.Add(this.RemoveNotNetDllButton);
            this.Controls.Add(this.RunAsAdminCheckBox);
            this.Controls.Add(this.CompressCheckBox);
            this.Controls.Add(this.CryptCheckBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.PackKeyTextBox);
            this.Controls.Add(this.PackButton);
            this.Name = "ShellMainForm";
            this.Text = "程序加壳";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
