/*
 * Displays a configuration file as a fully expanded tree built from the NodeInfo tree that the
 * factory's manager returns, and rebuilds the whole tree from the file after a successful add.
 * Each TreeNode carries its NodeInfo in Tag, so the add dialog receives the parent entry.
 */
using System;
using System.Windows.Forms;
using Fenbevel.UIFramework.Common;
using Fenbevel.UIFramework.Common.CommonControl;

namespace Fenbevel.UIFramework.ToolKits
{
    /// <summary>
    /// Shows a configuration file of the application path ("Configure" or "ResourceConfigure") as a
    /// tree, and adds entries to it through AddConfigItemForm.
    /// </summary>
    public class ConfigManagerForm : KSForm
    {
        private System.ComponentModel.IContainer components = null;
        private TreeView ConfigTreeView;
        private Panel ButtonPanel;
        private Button AddButton;

        private readonly string _ConfigType;

        public ConfigManagerForm(string configType)
        {
            InitializeComponent();
            _ConfigType = configType;
            this.Text = configType;
        }

        private void ConfigManagerForm_Load(object sender, EventArgs e)
        {
            LoadTree();
        }

        /// <summary>
        /// A fresh manager is created on every load, so the tree always reflects the file's current
        /// contents.
        /// </summary>
        private void LoadTree()
        {
            NodeInfo root = Factory.GetIConfigManagerInstance(_ConfigType).GetRoot();
            this.ConfigTreeView.Nodes.Clear();
            this.ConfigTreeView.Nodes.Add(CreateNode(root));
            this.ConfigTreeView.ExpandAll();
        }

        private TreeNode CreateNode(NodeInfo info)
        {
            // Entries with a value show as "Name = Value"; roots, languages and keys with an empty
            // value show the name only.
            TreeNode node = new TreeNode(string.IsNullOrEmpty(info.Value) ? info.Name : info.Name + " = " + info.Value);
            node.Tag = info;
            foreach (NodeInfo child in info.Children)
            {
                node.Nodes.Add(CreateNode(child));
            }
            return node;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // Falls back to the root when nothing is selected; LoadTree always adds exactly one
            // root, so Nodes[0] exists once the form has loaded.
            TreeNode node = this.ConfigTreeView.SelectedNode ?? this.ConfigTreeView.Nodes[0];
            // Configure keys sit under the root, and resources under their language.
            while (node.Level > (_ConfigType == "ResourceConfigure" ? 1 : 0))
            {
                node = node.Parent;
            }
            // Example: in ResourceConfigure, a selected resource at level 2 climbs once to its
            // language, so the new resource lands beside it, while the root stays at level 0 and
            // adds a language.
            AddConfigItemForm frm = new AddConfigItemForm(_ConfigType, (NodeInfo)node.Tag);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                LoadTree();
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
            this.ConfigTreeView = new System.Windows.Forms.TreeView();
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.AddButton = new System.Windows.Forms.Button();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConfigTreeView
            // 
            this.ConfigTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConfigTreeView.HideSelection = false;
            this.ConfigTreeView.Name = "ConfigTreeView";
            this.ConfigTreeView.TabIndex = 0;
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.AddButton);
            this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(600, 35);
            this.ButtonPanel.TabIndex = 1;
            // 
            // AddButton
            // 
            this.AddButton.Location = new System.Drawing.Point(6, 6);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(75, 23);
            this.AddButton.TabIndex = 0;
            this.AddButton.Text = "添加";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // ConfigManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.ConfigTreeView);
            this.Controls.Add(this.ButtonPanel);
            this.Name = "ConfigManagerForm";
            this.Load += new System.EventHandler(this.ConfigManagerForm_Load);
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
