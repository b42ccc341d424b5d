/*
 * Edits framework settings for a chosen application folder: the folder path, an optional custom
 * encryption class and six per-file encryption flags. On Load, the stored path, if any,
 * initializes SysConfigService, and the controls are filled from it. Saving validates the input,
 * writes the path through ConfigManager and the rest through SysConfigService, then saves under
 * that path. The library browse button loads a DLL by reflection to find a class implementing
 * ICryptography and records its type name. The default-algorithm check box and
 * SetCryptographyControlEnabled keep the custom name empty and disabled while the default is
 * chosen.
 */
using System;
using System.Windows.Forms;
using Fenbevel.UIFramework.Core;
using System.Reflection;
using Fenbevel.UIFramework.Common;

namespace Fenbevel.UIFramework.ToolKits
{
    public class SysSettingForm : Form
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        /// <summary>
        /// Checked means the default algorithm is used and no custom type name is stored.
        /// </summary>
        private CheckBox CryptographyCheckBox;
        private TextBox CryptographyTextBox;
        private Button CryptographyBrowserButton;
        private Button OKButton;
        private Button CancelXButton;
        private OpenFileDialog openFileDialog1;
        private GroupBox groupBox2;
        private TextBox AppPathTextBox;
        private Button AppPathButton;
        private Label label1;
        private FolderBrowserDialog folderBrowserDialog1;
        private CheckBox ConfigureCheckBox;
        private CheckBox ResourceCheckBox;
        private CheckBox IsolatedStorageCheckBox;
        private CheckBox ExceptionConfigureCheckBox;
        private CheckBox LogConfigureCheckBox;
        private CheckBox PlugInContentCheckBox;

        public SysSettingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The path is checked before the library, and either failure returns before any Set call,
        /// so a rejected click writes nothing.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.AppPathTextBox.Text))
            {
                ShowDialogHelper.ShowInfo("请选择应用程序路径！");
                return;
            }

            // When the default algorithm box is unchecked, a custom library must have been chosen
            // before anything is saved.
            if (!this.CryptographyCheckBox.Checked)
            {
                if (string.IsNullOrEmpty(this.CryptographyTextBox.Text))
                {
                    ShowDialogHelper.ShowInfo("请选择加密算法！");
                    return;
                }
            }

            // The application path is stored through ConfigManager, while all other settings go to
            // SysConfigService and are saved under that path.
            ConfigManager.Set("APP_PATH", this.AppPathTextBox.Text);
            // With the default algorithm this is an empty string, which the Load handler reads
            // back as "use the default".
            SysConfigService.Set("FILE_CRYPTOGRAPH", this.CryptographyTextBox.Text);

            // Each flag is stored as "True" or "False".
            SysConfigService.Set("CONFIGURE_ENCRYPTED", this.ConfigureCheckBox.Checked.ToString());
            SysConfigService.Set("RESOURCECONFIGURE_ENCRYPTED", this.ResourceCheckBox.Checked.ToString());
            SysConfigService.Set("ISOLATEDSTORAGE_ENCRYPTED", this.IsolatedStorageCheckBox.Checked.ToString());
            SysConfigService.Set("LOG_ENCRYPTED", this.LogConfigureCheckBox.Checked.ToString());
            SysConfigService.Set("PLUGINCONTENT_ENCRYPTED", this.PlugInContentCheckBox.Checked.ToString());
            SysConfigService.Set("EXCEPTION_ENCRYPTED", this.ExceptionConfigureCheckBox.Checked.ToString());


            // Save runs only after all seven SysConfigService values are set, so the saved
            // settings include every one of them.
            SysConfigService.Save(AppPathTextBox.Text);
            ShowDialogHelper.ShowInfo("设置成功！");

        }

        private void CancelXButton_Click(object sender, EventArgs e)
        {
            // Closing keeps none of the current edits, because values are written only in
            // OKButton_Click.
            Close();
        }

        /// <summary>
        /// Returns an instance of the first exported class in the file that implements an interface
        /// named ICryptography, with the name matched ignoring case, or null if there is none. The
        /// class needs a public parameterless constructor. A file that is not a .NET assembly, or
        /// whose types can't be loaded, has none.
        /// </summary>
        private object GetIFileCryptography(string assemblyFileName)
        {
            Assembly assembly;
            Type[] types;
            try
            {
                assembly = Assembly.LoadFile(assemblyFileName);
                types = assembly.GetExportedTypes();
            }
            catch (Exception)
            {
                return null;
            }

            for (int i = 0; i < types.Length; i++)
            {
                Type t = types[i];
                // The interface is matched by simple name, so its namespace is not checked.
                if (t.IsClass && t.GetInterface("ICryptography", true) != null)
                {
                    // Creation is outside the try block, so an exception thrown while constructing
                    // the instance reaches the caller.
                    return assembly.CreateInstance(t.FullName, true);
                }
            }
            return null;
        }

        private void CryptographyBrowserButton_Click(object sender, EventArgs e)
        {
            // Only one DLL can be picked here, whatever the designer set for Multiselect.
            this.openFileDialog1.FilterIndex = 1;
            this.openFileDialog1.Title = "选择加密算法动态库";
            this.openFileDialog1.Multiselect = false;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The instance serves only to confirm the interface and to read its type, and it
                // is then discarded.
                object curFileCryptography = GetIFileCryptography(openFileDialog1.FileName);

                if (curFileCryptography == null)
                {
                    MessageBox.Show(string.Format("您选择的动态库{0}没有实现Fenbevel.UIFramework.Core.ICryptography接口的加密算法类！", openFileDialog1.FileName));
                    return;
                }
                Type type = curFileCryptography.GetType();
                this.CryptographyTextBox.Text = type.FullName + "," + type.Assembly.FullName.Split(',')[0];
            }
        }

        private void SysSettingForm_Load(object sender, EventArgs e)
        {
            // The stored path decides which settings SysConfigService reads for the rest of this
            // handler.
            string appPath = ConfigManager.Get("APP_PATH");

            if (!string.IsNullOrEmpty(appPath))
            {
                this.AppPathTextBox.Text = appPath;
                // SysConfigService must be initialized before any of the Get or FileIsEncrypted
                // calls below, so that they read the settings for this path.
                SysConfigService.Initialize(appPath);
            }
            else
            {
                // With no stored path, the path box stays empty, so saving is refused until a
                // folder is chosen.
                SysConfigService.Initialize();
            }

            string encryptTypeName = SysConfigService.Get("FILE_CRYPTOGRAPH");

            // An empty or missing algorithm name means the default algorithm is used.
            if (string.IsNullOrEmpty(encryptTypeName))
            {
                // The designer already sets this box to checked, so this assignment raises no
                // CheckedChanged, and the explicit call below is what disables the browse
                // controls.
                this.CryptographyCheckBox.Checked = true;
                SetCryptographyControlEnabled(false);
            }
            else
            {
                this.CryptographyCheckBox.Checked = false;
                SetCryptographyControlEnabled(true);
                // The name is assigned last, because SetCryptographyControlEnabled clears the text
                // box while the default box is checked.
                this.CryptographyTextBox.Text = encryptTypeName;
            }
            // Each read value replaces the designer default of checked.
            this.ResourceCheckBox.Checked = SysConfigService.FileIsEncrypted("RESOURCECONFIGURE_ENCRYPTED");
            this.ConfigureCheckBox.Checked = SysConfigService.FileIsEncrypted("CONFIGURE_ENCRYPTED");
            this.IsolatedStorageCheckBox.Checked = SysConfigService.FileIsEncrypted("ISOLATEDSTORAGE_ENCRYPTED");

            this.LogConfigureCheckBox.Checked = SysConfigService.FileIsEncrypted("LOG_ENCRYPTED");
            this.PlugInContentCheckBox.Checked = SysConfigService.FileIsEncrypted("PLUGINCONTENT_ENCRYPTED");
            this.ExceptionConfigureCheckBox.Checked = SysConfigService.FileIsEncrypted("EXCEPTION_ENCRYPTED");
        }

        /// <summary>
        /// Runs on user toggles and on the Checked change made in SysSettingForm_Load.
        /// </summary>
        private void CryptographyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            //使用默认的加密算法
            if (this.CryptographyCheckBox.Checked)
            {
                SetCryptographyControlEnabled(false);
                return;
            }
            SetCryptographyControlEnabled(true);
        }

        /// <summary>
        /// The argument only switches the controls on or off. Clearing depends on the check box
        /// state instead: called with false while checked, it clears the text; called with true
        /// while unchecked, it keeps the text.
        /// </summary>
        private void SetCryptographyControlEnabled(bool enabled)
        {
            this.CryptographyBrowserButton.Enabled = enabled;
            this.CryptographyTextBox.Enabled = enabled;
            // Clearing the text whenever the default is chosen keeps a stale custom name from
            // being saved.
            if (this.CryptographyCheckBox.Checked)
            {
                this.CryptographyTextBox.Text = string.Empty;
            }
        }

        private void AppPathButton_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // Only the text box changes here. SysConfigService stays initialized for the path
                // read at Load, and Save later writes those values to the newly chosen folder.
                this.AppPathTextBox.Text = folderBrowserDialog1.SelectedPath;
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.IsolatedStorageCheckBox = new System.Windows.Forms.CheckBox();
            this.ResourceCheckBox = new System.Windows.Forms.CheckBox();
            this.ConfigureCheckBox = new System.Windows.Forms.CheckBox();
            this.CryptographyCheckBox = new System.Windows.Forms.CheckBox();
            this.CryptographyTextBox = new System.Windows.Forms.TextBox();
            this.CryptographyBrowserButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelXButton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.AppPathTextBox = new System.Windows.Forms.TextBox();
            this.AppPathButton = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.ExceptionConfigureCheckBox = new System.Windows.Forms.CheckBox();
            this.LogConfigureCheckBox = new System.Windows.Forms.CheckBox();
            this.PlugInContentCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.PlugInContentCheckBox);
            this.groupBox1.Controls.Add(this.LogConfigureCheckBox);
            this.groupBox1.Controls.Add(this.ExceptionConfigureCheckBox);
            this.groupBox1.Controls.Add(this.IsolatedStorageCheckBox);
            this.groupBox1.Controls.Add(this.ResourceCheckBox);
            this.groupBox1.Controls.Add(this.ConfigureCheckBox);
            this.groupBox1.Controls.Add(this.CryptographyCheckBox);
            this.groupBox1.Controls.Add(this.CryptographyTextBox);
            this.groupBox1.Controls.Add(this.CryptographyBrowserButton);
            this.groupBox1.Location = new System.Drawing.Point(12, 110);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(736, 185);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "文件加密算法";
            // 
            // IsolatedStorageCheckBox
            // 
            this.IsolatedStorageCheckBox.AutoSize = true;
            this.IsolatedStorageCheckBox.Checked = true;
            this.IsolatedStorageCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IsolatedStorageCheckBox.Location = new System.Drawing.Point(164, 127);
            this.IsolatedStorageCheckBox.Name = "IsolatedStorageCheckBox";
            this.IsolatedStorageCheckBox.Size = new System.Drawing.Size(120, 16);
            this.IsolatedStorageCheckBox.TabIndex = 14;
            this.IsolatedStorageCheckBox.Text = "独立存储数据加密";
            this.IsolatedStorageCheckBox.UseVisualStyleBackColor = true;
            // 
            // ResourceCheckBox
            // 
            this.ResourceCheckBox.AutoSize = true;
            this.ResourceCheckBox.Checked = true;
            this.ResourceCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ResourceCheckBox.Location = new System.Drawing.Point(164, 94);
            this.ResourceCheckBox.Name = "ResourceCheckBox";
            this.ResourceCheckBox.Size = new System.Drawing.Size(174, 16);
            this.ResourceCheckBox.TabIndex = 13;
            this.ResourceCheckBox.Text = "ResourceConfigure文件加密";
            this.ResourceCheckBox.UseVisualStyleBackColor = true;
            // 
            // ConfigureCheckBox
            // 
            this.ConfigureCheckBox.AutoSize = true;
            this.ConfigureCheckBox.Checked = true;
            this.ConfigureCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ConfigureCheckBox.Location = new System.Drawing.Point(13, 94);
            this.ConfigureCheckBox.Name = "ConfigureCheckBox";
            this.ConfigureCheckBox.Size = new System.Drawing.Size(126, 16);
            this.ConfigureCheckBox.TabIndex = 12;
            this.ConfigureCheckBox.Text = "Configure文件加密";
            this.ConfigureCheckBox.UseVisualStyleBackColor = true;
            // 
            // CryptographyCheckBox
            // 
            this.CryptographyCheckBox.AutoSize = true;
            this.CryptographyCheckBox.Checked = true;
            this.CryptographyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CryptographyCheckBox.Location = new System.Drawing.Point(13, 21);
            this.CryptographyCheckBox.Name = "CryptographyCheckBox";
            this.CryptographyCheckBox.Size = new System.Drawing.Size(72, 16);
            this.CryptographyCheckBox.TabIndex = 11;
            this.CryptographyCheckBox.Text = "默认算法";
            this.CryptographyCheckBox.UseVisualStyleBackColor = true;
            this.CryptographyCheckBox.CheckedChanged += new System.EventHandler(this.CryptographyCheckBox_CheckedChanged);
            // 
            // CryptographyTextBox
            // 
            this.CryptographyTextBox.Location = new System.Drawing.Point(11, 50);
            this.CryptographyTextBox.Name = "CryptographyTextBox";
            this.CryptographyTextBox.ReadOnly = true;
            this.CryptographyTextBox.Size = new System.Drawing.Size(665, 21);
            this.CryptographyTextBox.TabIndex = 9;
            // 
            // CryptographyBrowserButton
            // 
            this.CryptographyBrowserButton.Location = new System.Drawing.Point(682, 48);
            this.CryptographyBrowserButton.Name = "CryptographyBrowserButton";
            this.CryptographyBrowserButton.Size = new System.Drawing.Size(48, 23);
            this.CryptographyBrowserButton.TabIndex = 10;
            this.CryptographyBrowserButton.Text = "浏览";
            this.CryptographyBrowserButton.UseVisualStyleBackColor = true;
            this.CryptographyBrowserButton.Click += new System.EventHandler(this.CryptographyBrowserButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.OKButton.Location = new System.Drawing.Point(592, 409);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 13;
            this.OKButton.Text = "保存";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelXButton
            // 
            this.CancelXButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.CancelXButton.Location = new System.Drawing.Point(673, 409);
            this.CancelXButton.Name = "CancelXButton";
            this.CancelXButton.Size = new System.Drawing.Size(75, 23);
            this.CancelXButton.TabIndex = 14;
            this.CancelXButton.Text = "取消";
            this.CancelXButton.UseVisualStyleBackColor = true;
            this.CancelXButton.Click += new System.EventHandler(this.CancelXButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Dll Files (*.dll)|*.dll";
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.ReadOnlyChecked = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.AppPathTextBox);
            this.groupBox2.Controls.Add(this.AppPathButton);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(736, 92);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "路径";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "应用程序路径：";
            // 
            // AppPathTextBox
            // 
            this.AppPathTextBox.Location = new System.Drawing.Point(106, 20);
            this.AppPathTextBox.Name = "AppPathTextBox";
            this.AppPathTextBox.ReadOnly = true;
            this.AppPathTextBox.Size = new System.Drawing.Size(570, 21);
            this.AppPathTextBox.TabIndex = 9;
            // 
            // AppPathButton
            // 
            this.AppPathButton.Location = new System.Drawing.Point(682, 20);
            this.AppPathButton.Name = "AppPathButton";
            this.AppPathButton.Size = new System.Drawing.Size(48, 23);
            this.AppPathButton.TabIndex = 10;
            this.AppPathButton.Text = "浏览";
            this.AppPathButton.UseVisualStyleBackColor = true;
            this.AppPathButton.Click += new System.EventHandler(this.AppPathButton_Click);
            // 
            // ExceptionConfigureCheckBox
            // 
            this.ExceptionConfigureCheckBox.AutoSize = true;
            this.ExceptionConfigureCheckBox.Checked = true;
            this.ExceptionConfigureCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ExceptionConfigureCheckBox.Location = new System.Drawing.Point(349, 94);
            this.ExceptionConfigureCheckBox.Name = "ExceptionConfigureCheckBox";
            this.ExceptionConfigureCheckBox.Size = new System.Drawing.Size(180, 16);
            this.ExceptionConfigureCheckBox.TabIndex = 15;
            this.ExceptionConfigureCheckBox.Text = "ExceptionConfigure文件加密";
            this.ExceptionConfigureCheckBox.UseVisualStyleBackColor = true;
            // 
            // LogConfigureCheckBox
            // 
            this.LogConfigureCheckBox.AutoSize = true;
            this.LogConfigureCheckBox.Checked = true;
            this.LogConfigureCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LogConfigureCheckBox.Location = new System.Drawing.Point(535, 94);
            this.LogConfigureCheckBox.Name = "LogConfigureCheckBox";
            this.LogConfigureCheckBox.Size = new System.Drawing.Size(120, 16);
            this.LogConfigureCheckBox.TabIndex = 16;
            this.LogConfigureCheckBox.Text = "日志配置文件加密";
            this.LogConfigureCheckBox.UseVisualStyleBackColor = true;
            // 
            // PlugInContentCheckBox
            // 
            this.PlugInContentCheckBox.AutoSize = true;
            this.PlugInContentCheckBox.Checked = true;
            this.PlugInContentCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PlugInContentCheckBox.Location = new System.Drawing.Point(13, 127);
            this.PlugInContentCheckBox.Name = "PlugInContentCheckBox";
            this.PlugInContentCheckBox.Size = new System.Drawing.Size(150, 16);
            this.PlugInContentCheckBox.TabIndex = 17;
            this.PlugInContentCheckBox.Text = "PlugInContent文件加密";
            this.PlugInContentCheckBox.UseVisualStyleBackColor = true;
            // 
            // SysSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 444);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.CancelXButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SysSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选项";
            this.Load += new System.EventHandler(this.SysSettingForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
