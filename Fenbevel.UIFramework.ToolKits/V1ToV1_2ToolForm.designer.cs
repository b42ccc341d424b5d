namespace Fenbevel.UIFramework.ToolKits {
	public partial class V1ToV1_2ToolForm : Fenbevel.UIFramework.Common.CommonControl.KSForm {
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.DirectoryTextBox = new System.Windows.Forms.TextBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.UpdateButton = new System.Windows.Forms.Button();
            this.CancelXButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.RefBrowseButton = new System.Windows.Forms.Button();
            this.RefDirectoryTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(21, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "源代码根路径：";
            // 
            // DirectoryTextBox
            // 
            this.DirectoryTextBox.Location = new System.Drawing.Point(23, 44);
            this.DirectoryTextBox.Name = "DirectoryTextBox";
            this.DirectoryTextBox.ReadOnly = true;
            this.DirectoryTextBox.Size = new System.Drawing.Size(403, 21);
            this.DirectoryTextBox.TabIndex = 1;
            // 
            // BrowseButton
            // 
            this.BrowseButton.Location = new System.Drawing.Point(433, 41);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(49, 23);
            this.BrowseButton.TabIndex = 2;
            this.BrowseButton.Text = "浏览";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // UpdateButton
            // 
            this.UpdateButton.Location = new System.Drawing.Point(351, 156);
            this.UpdateButton.Name = "UpdateButton";
            this.UpdateButton.Size = new System.Drawing.Size(75, 23);
            this.UpdateButton.TabIndex = 3;
            this.UpdateButton.Text = "更新";
            this.UpdateButton.UseVisualStyleBackColor = true;
            this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
            // 
            // CancelXButton
            // 
            this.CancelXButton.Location = new System.Drawing.Point(433, 156);
            this.CancelXButton.Name = "CancelXButton";
            this.CancelXButton.Size = new System.Drawing.Size(75, 23);
            this.CancelXButton.TabIndex = 4;
            this.CancelXButton.Text = "取消";
            this.CancelXButton.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(21, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "框架dll引用路径：";
            // 
            // RefBrowseButton
            // 
            this.RefBrowseButton.Location = new System.Drawing.Point(433, 101);
            this.RefBrowseButton.Name = "RefBrowseButton";
            this.RefBrowseButton.Size = new System.Drawing.Size(49, 23);
            this.RefBrowseButton.TabIndex = 8;
            this.RefBrowseButton.Text = "浏览";
            this.RefBrowseButton.UseVisualStyleBackColor = true;
            this.RefBrowseButton.Click += new System.EventHandler(this.RefBrowseButton_Click);
            // 
            // RefDirectoryTextBox
            // 
            this.RefDirectoryTextBox.Location = new System.Drawing.Point(23, 104);
            this.RefDirectoryTextBox.Name = "RefDirectoryTextBox";
            this.RefDirectoryTextBox.ReadOnly = true;
            this.RefDirectoryTextBox.Size = new System.Drawing.Size(403, 21);
            this.RefDirectoryTextBox.TabIndex = 7;
            // 
            // V1ToV1_2ToolForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 191);
            this.Controls.Add(this.RefBrowseButton);
            this.Controls.Add(this.RefDirectoryTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.CancelXButton);
            this.Controls.Add(this.UpdateButton);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.DirectoryTextBox);
            this.Controls.Add(this.label1);
            this.Name = "V1";
            this.Text = "框架1.0到1.2版本升级工具";
            this.Load += new System.EventHandler(this.V1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TextBox DirectoryTextBox;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.Button UpdateButton;
        private System.Windows.Forms.Button CancelXButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button RefBrowseButton;
        private System.Windows.Forms.TextBox RefDirectoryTextBox;
	}
}
