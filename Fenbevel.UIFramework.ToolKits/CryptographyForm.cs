using System;
using System.IO;
using System.Windows.Forms;
using Fenbevel.UIFramework.Common;
using Fenbevel.UIFramework.Common.CommonControl;
using Fenbevel.UIFramework.Core;

namespace Fenbevel.UIFramework.ToolKits
{
    /// <summary>
    /// 加密文件: encrypts a file with the algorithm chosen in the options.
    /// </summary>
    public class CryptographyForm : KSForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label SourceLabel;
        private TextBox SourceTextBox;
        private Button SourceButton;
        private Label TargetLabel;
        private TextBox TargetTextBox;
        private Button TargetButton;
        private Button OKButton;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;

        private readonly bool _Encrypt;

        public CryptographyForm() : this(true)
        {
        }

        protected CryptographyForm(bool encrypt)
        {
            InitializeComponent();
            _Encrypt = encrypt;
            this.Text = encrypt ? "加密文件" : "解密文件";
            this.SourceLabel.Text = encrypt ? "加密文件：" : "解密文件：";
            this.OKButton.Text = encrypt ? "加密" : "解密";
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.SourceTextBox.Text))
            {
                ShowDialogHelper.ShowInfo(_Encrypt ? "请选择要加密的文件！" : "请选择要解密的文件！");
                return;
            }

            if (string.IsNullOrEmpty(this.TargetTextBox.Text))
            {
                ShowDialogHelper.ShowInfo("请选择保存文件！");
                return;
            }

            try
            {
                ICryptography cryptography = SysConfigService.GetCryptography();
                byte[] data = File.ReadAllBytes(this.SourceTextBox.Text);
                File.WriteAllBytes(this.TargetTextBox.Text, _Encrypt ? cryptography.Encrypt(data) : cryptography.Decrypt(data));
                ShowDialogHelper.ShowInfo(_Encrypt ? "加密成功！" : "解密成功！");
            }
            catch (Exception ex)
            {
                ShowDialogHelper.ShowError(ex.Message);
            }
        }

        private void SourceButton_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.SourceTextBox.Text = openFileDialog1.FileName;
            }
        }

        private void TargetButton_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.TargetTextBox.Text = saveFileDialog1.FileName;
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
            this.SourceLabel = new System.Windows.Forms.Label();
            this.SourceTextBox = new System.Windows.Forms.TextBox();
            this.SourceButton = new System.Windows.Forms.Button();
            this.TargetLabel = new System.Windows.Forms.Label();
            this.TargetTextBox = new System.Windows.Forms.TextBox();
            this.TargetButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // SourceLabel
            // 
            this.SourceLabel.AutoSize = true;
            this.SourceLabel.Location = new System.Drawing.Point(14, 32);
            this.SourceLabel.Name = "SourceLabel";
            this.SourceLabel.Size = new System.Drawing.Size(65, 12);
            this.SourceLabel.TabIndex = 0;
            // 
            // SourceTextBox
            // 
            this.SourceTextBox.Location = new System.Drawing.Point(97, 29);
            this.SourceTextBox.Name = "SourceTextBox";
            this.SourceTextBox.ReadOnly = true;
            this.SourceTextBox.Size = new System.Drawing.Size(469, 21);
            this.SourceTextBox.TabIndex = 1;
            // 
            // SourceButton
            // 
            this.SourceButton.Location = new System.Drawing.Point(572, 29);
            this.SourceButton.Name = "SourceButton";
            this.SourceButton.Size = new System.Drawing.Size(48, 23);
            this.SourceButton.TabIndex = 2;
            this.SourceButton.Text = "浏览";
            this.SourceButton.UseVisualStyleBackColor = true;
            this.SourceButton.Click += new System.EventHandler(this.SourceButton_Click);
            // 
            // TargetLabel
            // 
            this.TargetLabel.AutoSize = true;
            this.TargetLabel.Location = new System.Drawing.Point(14, 66);
            this.TargetLabel.Name = "TargetLabel";
            this.TargetLabel.Size = new System.Drawing.Size(65, 12);
            this.TargetLabel.TabIndex = 3;
            this.TargetLabel.Text = "保存文件：";
            // 
            // TargetTextBox
            // 
            this.TargetTextBox.Location = new System.Drawing.Point(97, 63);
            this.TargetTextBox.Name = "TargetTextBox";
            this.TargetTextBox.ReadOnly = true;
            this.TargetTextBox.Size = new System.Drawing.Size(469, 21);
            this.TargetTextBox.TabIndex = 4;
            // 
            // TargetButton
            // 
            this.TargetButton.Location = new System.Drawing.Point(572, 63);
            this.TargetButton.Name = "TargetButton";
            this.TargetButton.Size = new System.Drawing.Size(48, 23);
            this.TargetButton.TabIndex = 5;
            this.TargetButton.Text = "浏览";
            this.TargetButton.UseVisualStyleBackColor = true;
            this.TargetButton.Click += new System.EventHandler(this.TargetButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(545, 100);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 6;
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "所有文件|*.*";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "所有文件|*.*";
            // 
            // CryptographyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(635, 136);
            this.Controls.Add(this.SourceLabel);
            this.Controls.Add(this.SourceTextBox);
            this.Controls.Add(this.SourceButton);
            this.Controls.Add(this.TargetLabel);
            this.Controls.Add(this.TargetTextBox);
            this.Controls.Add(this.TargetButton);
            this.Controls.Add(this.OKButton);
            this.Name = "CryptographyForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    /// <summary>
    /// 解密文件: the reverse of CryptographyForm.
    /// </summary>
    public class DescryptFileForm : CryptographyForm
    {
        public DescryptFileForm() : base(false)
        {
        }
    }
}
