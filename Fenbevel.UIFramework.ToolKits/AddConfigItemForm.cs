/*
 * A dialog collects a key and a value and passes them, as a new NodeInfo, to the config manager
 * for the given config type, under the given parent node. The constructor stores the type and
 * parent and resolves the manager once. On Load, only for "ResourceConfigure", the labels and the
 * value panel change with the parent's Tag. Add reports OK through DialogResult once the manager's
 * Add returns, and Cancel reports Cancel.
 */
using System;
using System.Windows.Forms;
using Fenbevel.UIFramework.Common;

namespace Fenbevel.UIFramework.ToolKits
{
    public class AddConfigItemForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label KeyLabel;
        private Label ValueLabel;
        private TextBox KeyTextBox;
        private RichTextBox ValueRichTextBox;
        private Button AddButton;
        private Button CloseButton;
        private Panel KeyPanel;
        private Panel ValuePanel;

        private string _ConfigType = string.Empty;
        private NodeInfo _Parent;
        private IConfigManager _ConfigManager;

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
            this.KeyLabel = new System.Windows.Forms.Label();
            this.ValueLabel = new System.Windows.Forms.Label();
            this.KeyTextBox = new System.Windows.Forms.TextBox();
            this.ValueRichTextBox = new System.Windows.Forms.RichTextBox();
            this.AddButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.KeyPanel = new System.Windows.Forms.Panel();
            this.ValuePanel = new System.Windows.Forms.Panel();
            this.KeyPanel.SuspendLayout();
            this.ValuePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // KeyLabel
            // 
            this.KeyLabel.AutoSize = true;
            this.KeyLabel.Location = new System.Drawing.Point(22, 9);
            this.KeyLabel.Name = "KeyLabel";
            this.KeyLabel.Size = new System.Drawing.Size(29, 12);
            this.KeyLabel.TabIndex = 0;
            this.KeyLabel.Text = "键：";
            // 
            // ValueLabel
            // 
            this.ValueLabel.AutoSize = true;
            this.ValueLabel.Location = new System.Drawing.Point(23, 15);
            this.ValueLabel.Name = "ValueLabel";
            this.ValueLabel.Size = new System.Drawing.Size(29, 12);
            this.ValueLabel.TabIndex = 1;
            this.ValueLabel.Text = "值：";
            // 
            // KeyTextBox
            // 
            this.KeyTextBox.Location = new System.Drawing.Point(25, 31);
            this.KeyTextBox.Name = "KeyTextBox";
            this.KeyTextBox.Size = new System.Drawing.Size(458, 21);
            this.KeyTextBox.TabIndex = 2;
            // 
            // ValueRichTextBox
            // 
            this.ValueRichTextBox.Location = new System.Drawing.Point(24, 41);
            this.ValueRichTextBox.Name = "ValueRichTextBox";
            this.ValueRichTextBox.Size = new System.Drawing.Size(459, 136);
            this.ValueRichTextBox.TabIndex = 4;
            this.ValueRichTextBox.Text = "";
            // 
            // AddButton
            // 
            this.AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.AddButton.Location = new System.Drawing.Point(327, 271);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(75, 23);
            this.AddButton.TabIndex = 5;
            this.AddButton.Text = "添加";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Location = new System.Drawing.Point(408, 271);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 6;
            this.CloseButton.Text = "取消";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // KeyPanel
            // 
            this.KeyPanel.Controls.Add(this.KeyLabel);
            this.KeyPanel.Controls.Add(this.KeyTextBox);
            this.KeyPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.KeyPanel.Location = new System.Drawing.Point(0, 0);
            this.KeyPanel.Name = "KeyPanel";
            this.KeyPanel.Size = new System.Drawing.Size(497, 65);
            this.KeyPanel.TabIndex = 1;
            // 
            // ValuePanel
            // 
            this.ValuePanel.Controls.Add(this.ValueLabel);
            this.ValuePanel.Controls.Add(this.ValueRichTextBox);
            this.ValuePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ValuePanel.Location = new System.Drawing.Point(0, 65);
            this.ValuePanel.Name = "ValuePanel";
            this.ValuePanel.Size = new System.Drawing.Size(497, 193);
            this.ValuePanel.TabIndex = 3;
            // 
            // AddConfigItemForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(497, 306);
            this.Controls.Add(this.ValuePanel);
            this.Controls.Add(this.KeyPanel);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.AddButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddConfigItemForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加配置项";
            this.Load += new System.EventHandler(this.AddConfigItemForm_Load);
            this.KeyPanel.ResumeLayout(false);
            this.KeyPanel.PerformLayout();
            this.ValuePanel.ResumeLayout(false);
            this.ValuePanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion


        public AddConfigItemForm(string configType,NodeInfo parent)
        {
            InitializeComponent();
            _ConfigType = configType;
            _Parent = parent;
            _ConfigManager = Factory.GetIConfigManagerInstance(_ConfigType);
            
        }

        private void AddConfigItemForm_Load(object sender, EventArgs e)
        {
            if (_ConfigType == "ResourceConfigure")
            {
                // Unboxing cast: for this config type the parent's Tag must hold a boxed int, or
                // the cast throws.
                int curType = (int)_Parent.Tag;
            
                if (curType == 0)
                {
                    //当前结点是根结点，添加的是语言结点
                    this.KeyLabel.Text = "语言:";
                    // With the value panel hidden, nothing can be typed, so Add sends the box's
                    // initial empty Text as the value.
                    this.ValuePanel.Visible = false;
                 
                }
                else if (curType == 1)
                {
                    this.KeyLabel.Text = "资源名称:";
                    this.ValueLabel.Text = "资源所在的程序集:";
                }
            
            }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // Only null or empty is rejected, so a key of spaces passes.
            if (string.IsNullOrEmpty(this.KeyTextBox.Text))
            {
                ShowDialogHelper.ShowWarning("请输入键！");
                return;
            }
            NodeInfo node = new NodeInfo();
            node.ID = this.KeyTextBox.Text;
            node.Name = node.ID;
            node.Value = this.ValueRichTextBox.Text;
            this._ConfigManager.Add(node, _Parent);
            // Set only after Add returns, so if Add throws, no result is reported.
            DialogResult = DialogResult.OK;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
