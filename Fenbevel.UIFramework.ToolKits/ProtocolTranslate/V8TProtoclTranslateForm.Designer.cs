namespace Fenbevel.UIFramework.ToolKits.ProtocolTranslate
{
    partial class V8TProtoclTranslateForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button TranslateButton;
        private System.Windows.Forms.TextBox TranslatingFileTextBox;
        private System.Windows.Forms.Button TranslatingFileButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.TranslateButton = new System.Windows.Forms.Button();
            this.TranslatingFileTextBox = new System.Windows.Forms.TextBox();
            this.TranslatingFileButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // TranslateButton
            // 
            this.TranslateButton.Location = new System.Drawing.Point(545, 72);
            this.TranslateButton.Name = "TranslateButton";
            this.TranslateButton.Size = new System.Drawing.Size(75, 23);
            this.TranslateButton.TabIndex = 0;
            this.TranslateButton.Text = "转换";
            this.TranslateButton.UseVisualStyleBackColor = true;
            this.TranslateButton.Click += new System.EventHandler(this.TranslateButton_Click);
            // 
            // TranslatingFileTextBox
            // 
            this.TranslatingFileTextBox.Location = new System.Drawing.Point(97, 29);
            this.TranslatingFileTextBox.Name = "TranslatingFileTextBox";
            this.TranslatingFileTextBox.ReadOnly = true;
            this.TranslatingFileTextBox.Size = new System.Drawing.Size(469, 21);
            this.TranslatingFileTextBox.TabIndex = 11;
            // 
            // TranslatingFileButton
            // 
            this.TranslatingFileButton.Location = new System.Drawing.Point(572, 29);
            this.TranslatingFileButton.Name = "TranslatingFileButton";
            this.TranslatingFileButton.Size = new System.Drawing.Size(48, 23);
            this.TranslatingFileButton.TabIndex = 12;
            this.TranslatingFileButton.Text = "浏览";
            this.TranslatingFileButton.UseVisualStyleBackColor = true;
            this.TranslatingFileButton.Click += new System.EventHandler(this.TranslatingFileButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "转换文件：";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xml";
            this.saveFileDialog1.Filter = "Xml 文件|*.xml|所有文件|*.*";
            // 
            // V8TProtoclTranslateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(635, 106);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TranslatingFileTextBox);
            this.Controls.Add(this.TranslatingFileButton);
            this.Controls.Add(this.TranslateButton);
            this.Name = "V8TProtoclTranslateForm";
            this.Text = "V8T协议转换";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
