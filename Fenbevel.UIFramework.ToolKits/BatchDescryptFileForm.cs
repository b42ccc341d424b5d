/*
 * Collects files one by one or from a folder, then decrypts each with the algorithm
 * SysConfigService currently selects and writes the plain bytes under the same file name in the
 * chosen output folder. The work runs as LoadingForm's OnRunning job, which is given copies of the
 * file list and the output path rather than the controls themselves.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Fenbevel.UIFramework.Common;
using Fenbevel.UIFramework.Common.CommonControl;
using Fenbevel.UIFramework.Core;

namespace Fenbevel.UIFramework.ToolKits
{
    /// <summary>
    /// 批量解密文件: decrypts the chosen files into an output folder, keeping their names.
    /// </summary>
    public class BatchDescryptFileForm : KSForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label FilesLabel;
        private ListBox FilesListBox;
        private Button AddFilesButton;
        private Button AddDirectoryButton;
        private Label OutputLabel;
        private TextBox OutputTextBox;
        private Button OutputButton;
        private Button OKButton;
        private OpenFileDialog openFileDialog1;
        private FolderBrowserDialog folderBrowserDialog1;

        public BatchDescryptFileForm()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Both checks stop before LoadingForm opens; the output box is read-only, so it can
            // only be filled through the folder browser.
            if (this.FilesListBox.Items.Count == 0)
            {
                ShowDialogHelper.ShowInfo("请选择要解密的文件！");
                return;
            }

            if (string.IsNullOrEmpty(this.OutputTextBox.Text))
            {
                ShowDialogHelper.ShowInfo("请选择输出目录！");
                return;
            }

            // Copied out so the job below reads plain values instead of form controls.
            string[] files = new string[this.FilesListBox.Items.Count];
            this.FilesListBox.Items.CopyTo(files, 0);
            string output = this.OutputTextBox.Text;

            LoadingForm frm = new LoadingForm();
            frm.Title = "正在解密";
            frm.OnRunning += () =>
            {
                // Resolved once per run from the FILE_CRYPTOGRAPH setting, so every file in the
                // batch uses the same algorithm.
                ICryptography cryptography = SysConfigService.GetCryptography();
                foreach (string file in files)
                {
                    // Names collide when two inputs share a file name: the later one overwrites
                    // the earlier, and choosing the source folder as output replaces the
                    // originals.
                    File.WriteAllBytes(Path.Combine(output, Path.GetFileName(file)), cryptography.Decrypt(File.ReadAllBytes(file)));
                }
            };
            if (frm.ShowDialog() == DialogResult.OK)
            {
                ShowDialogHelper.ShowInfo("解密成功！");
            }
        }

        private void AddFilesButton_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Appends to the list, so repeated picks accumulate and the same path can appear
                // twice.
                this.FilesListBox.Items.AddRange(openFileDialog1.FileNames);
            }
        }

        private void AddDirectoryButton_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // GetFiles takes only the folder's top-level files, not those in its subfolders.
                this.FilesListBox.Items.AddRange(Directory.GetFiles(folderBrowserDialog1.SelectedPath));
            }
        }

        private void OutputButton_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                this.OutputTextBox.Text = folderBrowserDialog1.SelectedPath;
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
            this.FilesLabel = new System.Windows.Forms.Label();
            this.FilesListBox = new System.Windows.Forms.ListBox();
            this.AddFilesButton = new System.Windows.Forms.Button();
            this.AddDirectoryButton = new System.Windows.Forms.Button();
            this.OutputLabel = new System.Windows.Forms.Label();
            this.OutputTextBox = new System.Windows.Forms.TextBox();
            this.OutputButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // FilesLabel
            // 
            this.FilesLabel.AutoSize = true;
            this.FilesLabel.Location = new System.Drawing.Point(14, 20);
            this.FilesLabel.Name = "FilesLabel";
            this.FilesLabel.Size = new System.Drawing.Size(65, 12);
            this.FilesLabel.TabIndex = 0;
            this.FilesLabel.Text = "解密文件：";
            // 
            // FilesListBox
            // 
            this.FilesListBox.ItemHeight = 12;
            this.FilesListBox.Location = new System.Drawing.Point(97, 20);
            this.FilesListBox.Name = "FilesListBox";
            this.FilesListBox.Size = new System.Drawing.Size(469, 160);
            this.FilesListBox.TabIndex = 1;
            // 
            // AddFilesButton
            // 
            this.AddFilesButton.Location = new System.Drawing.Point(572, 20);
            this.AddFilesButton.Name = "AddFilesButton";
            this.AddFilesButton.Size = new System.Drawing.Size(75, 23);
            this.AddFilesButton.TabIndex = 2;
            this.AddFilesButton.Text = "选择文件";
            this.AddFilesButton.UseVisualStyleBackColor = true;
            this.AddFilesButton.Click += new System.EventHandler(this.AddFilesButton_Click);
            // 
            // AddDirectoryButton
            // 
            this.AddDirectoryButton.Location = new System.Drawing.Point(572, 49);
            this.AddDirectoryButton.Name = "AddDirectoryButton";
            this.AddDirectoryButton.Size = new System.Drawing.Size(75, 23);
            this.AddDirectoryButton.TabIndex = 3;
            this.AddDirectoryButton.Text = "选择目录";
            this.AddDirectoryButton.UseVisualStyleBackColor = true;
            this.AddDirectoryButton.Click += new System.EventHandler(this.AddDirectoryButton_Click);
            // 
            // OutputLabel
            // 
            this.OutputLabel.AutoSize = true;
            this.OutputLabel.Location = new System.Drawing.Point(14, 199);
            this.OutputLabel.Name = "OutputLabel";
            this.OutputLabel.Size = new System.Drawing.Size(65, 12);
            this.OutputLabel.TabIndex = 4;
            this.OutputLabel.Text = "输出目录：";
            // 
            // OutputTextBox
            // 
            this.OutputTextBox.Location = new System.Drawing.Point(97, 196);
            this.OutputTextBox.Name = "OutputTextBox";
            this.OutputTextBox.ReadOnly = true;
            this.OutputTextBox.Size = new System.Drawing.Size(469, 21);
            this.OutputTextBox.TabIndex = 5;
            // 
            // OutputButton
            // 
            this.OutputButton.Location = new System.Drawing.Point(572, 196);
            this.OutputButton.Name = "OutputButton";
            this.OutputButton.Size = new System.Drawing.Size(48, 23);
            this.OutputButton.TabIndex = 6;
            this.OutputButton.Text = "浏览";
            this.OutputButton.UseVisualStyleBackColor = true;
            this.OutputButton.Click += new System.EventHandler(this.OutputButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(545, 233);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 7;
            this.OKButton.Text = "解密";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "所有文件|*.*";
            this.openFileDialog1.Multiselect = true;
            // 
            // BatchDescryptFileForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 270);
            this.Controls.Add(this.FilesLabel);
            this.Controls.Add(this.FilesListBox);
            this.Controls.Add(this.AddFilesButton);
            this.Controls.Add(this.AddDirectoryButton);
            this.Controls.Add(this.OutputLabel);
            this.Controls.Add(this.OutputTextBox);
            this.Controls.Add(this.OutputButton);
            this.Controls.Add(this.OKButton);
            this.Name = "BatchDescryptFileForm";
            this.Text = "批量解密文件";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
