using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Fenbevel.Windows.Forms.Docking;

namespace Fenbevel.UIFramework.ToolKits
{
    partial class TookKitsMainForm
    {
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripMenuItem toolsMenu;
        private System.Windows.Forms.ToolTip ToolTip;
        private ToolStripMenuItem 升级ToolStripMenuItem;
        private ToolStripMenuItem v12升级工具ToolStripMenuItem;
        private ToolStripMenuItem ProtocolConverterToolStripMenuItem;
        private DockPanel MainPanel;
        private ToolStripMenuItem 配置管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OptionToolStripMenuItem;        
        private ToolStripMenuItem configureToolStripMenuItem;
        private ToolStripMenuItem resourceConfigureToolStripMenuItem;
        private ToolStripMenuItem ShellToolStripMenuItem;
        private ToolStripMenuItem 加解密ToolStripMenuItem;
        private ToolStripMenuItem CryptographyToolStripMenuItem;
        private ToolStripMenuItem DescryptToolStripMenuItem;
        private ToolStripMenuItem V8TProtocolConverterToolStripMenuItem;
        private ToolStripMenuItem BatchDescryptToolStripMenuItem;
        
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
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new MenuStrip();
            this.toolsMenu = new ToolStripMenuItem();
            this.ProtocolConverterToolStripMenuItem = new ToolStripMenuItem();
            this.V8TProtocolConverterToolStripMenuItem = new ToolStripMenuItem();
            this.ShellToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.加解密ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CryptographyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DescryptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BatchDescryptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OptionToolStripMenuItem = new ToolStripMenuItem();
            this.配置管理ToolStripMenuItem = new ToolStripMenuItem();
            this.configureToolStripMenuItem = new ToolStripMenuItem();
            this.resourceConfigureToolStripMenuItem = new ToolStripMenuItem();
            this.升级ToolStripMenuItem = new ToolStripMenuItem();
            this.v12升级工具ToolStripMenuItem = new ToolStripMenuItem();
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.MainPanel = new DockPanel();        
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
            this.toolsMenu,
            this.配置管理ToolStripMenuItem,
            this.升级ToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(803, 25);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "MenuStrip";
            // 
            // toolsMenu
            // 
            this.toolsMenu.DropDownItems.AddRange(new ToolStripItem[] {
            this.ProtocolConverterToolStripMenuItem,
            this.加解密ToolStripMenuItem,
            this.ShellToolStripMenuItem,
            this.OptionToolStripMenuItem});
            this.toolsMenu.Name = "toolsMenu";
            this.toolsMenu.Size = new System.Drawing.Size(59, 21);
            this.toolsMenu.Text = "工具(&T)";
            // 
            // ProtocolConverterToolStripMenuItem
            // 
            this.ProtocolConverterToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.V8TProtocolConverterToolStripMenuItem});
            this.ProtocolConverterToolStripMenuItem.Name = "ProtocolConverterToolStripMenuItem";
            this.ProtocolConverterToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ProtocolConverterToolStripMenuItem.Text = "协议转换";
            //
            // V8TProtocolConverterToolStripMenuItem
            //
            this.V8TProtocolConverterToolStripMenuItem.Name = "V8TProtocolConverterToolStripMenuItem";
            this.V8TProtocolConverterToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.V8TProtocolConverterToolStripMenuItem.Text = "V8T协议转换";
            this.V8TProtocolConverterToolStripMenuItem.Click += new System.EventHandler(this.V8TProtocolConverterToolStripMenuItem_Click);
            // 
            // ShellToolStripMenuItem
            // 
            this.ShellToolStripMenuItem.Name = "ShellToolStripMenuItem";
            this.ShellToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ShellToolStripMenuItem.Text = "程序加壳";
            this.ShellToolStripMenuItem.Click += new System.EventHandler(this.ShellToolStripMenuItem_Click);
            // 
            // 加解密ToolStripMenuItem
            // 
            this.加解密ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CryptographyToolStripMenuItem,
            this.DescryptToolStripMenuItem,
            this.BatchDescryptToolStripMenuItem});
            this.加解密ToolStripMenuItem.Name = "加解密ToolStripMenuItem";
            this.加解密ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.加解密ToolStripMenuItem.Text = "加解密";
            // 
            // CryptographyToolStripMenuItem
            // 
            this.CryptographyToolStripMenuItem.Name = "CryptographyToolStripMenuItem";
            this.CryptographyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.CryptographyToolStripMenuItem.Text = "加密文件";
            this.CryptographyToolStripMenuItem.Click += new System.EventHandler(this.CryptographyToolStripMenuItem_Click_1);
            // 
            // DescryptToolStripMenuItem
            // 
            this.DescryptToolStripMenuItem.Name = "DescryptToolStripMenuItem";
            this.DescryptToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.DescryptToolStripMenuItem.Text = "解密文件";
            this.DescryptToolStripMenuItem.Click += new System.EventHandler(this.DescryptToolStripMenuItem_Click);
            // 
            // BatchDescryptToolStripMenuItem
            // 
            this.BatchDescryptToolStripMenuItem.Name = "BatchDescryptToolStripMenuItem";
            this.BatchDescryptToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.BatchDescryptToolStripMenuItem.Text = "批量解密文件";
            this.BatchDescryptToolStripMenuItem.Click += new System.EventHandler(this.BatchDescryptToolStripMenuItem_Click);
            // 
            // OptionToolStripMenuItem
            // 
            this.OptionToolStripMenuItem.Name = "OptionToolStripMenuItem";
            this.OptionToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.OptionToolStripMenuItem.Text = "选项";
            this.OptionToolStripMenuItem.Click += new System.EventHandler(this.OptionToolStripMenuItem_Click);
            // 
            // 配置管理ToolStripMenuItem
            // 
            this.配置管理ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.configureToolStripMenuItem,
            this.resourceConfigureToolStripMenuItem});
            this.配置管理ToolStripMenuItem.Name = "配置管理ToolStripMenuItem";
            this.配置管理ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.配置管理ToolStripMenuItem.Text = "配置管理";
            // 
            // configureToolStripMenuItem
            // 
            this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
            this.configureToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.configureToolStripMenuItem.Text = "Configure";
            this.configureToolStripMenuItem.Click += new System.EventHandler(this.configureToolStripMenuItem_Click);
            // 
            // resourceConfigureToolStripMenuItem
            // 
            this.resourceConfigureToolStripMenuItem.Name = "resourceConfigureToolStripMenuItem";
            this.resourceConfigureToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.resourceConfigureToolStripMenuItem.Text = "ResourceConfigure";
            this.resourceConfigureToolStripMenuItem.Click += new System.EventHandler(this.resourceConfigureToolStripMenuItem_Click);
            // 
            // 升级ToolStripMenuItem
            // 
            this.升级ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.v12升级工具ToolStripMenuItem});
            this.升级ToolStripMenuItem.Name = "升级ToolStripMenuItem";
            this.升级ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.升级ToolStripMenuItem.Text = "升级";
            // 
            // v12升级工具ToolStripMenuItem
            // 
            this.v12升级工具ToolStripMenuItem.Name = "v12升级工具ToolStripMenuItem";
            this.v12升级工具ToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.v12升级工具ToolStripMenuItem.Text = "1.0到1.2升级工具";
            this.v12升级工具ToolStripMenuItem.Click += new System.EventHandler(this.v12升级工具ToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 523);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(803, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "StatusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(32, 17);
            this.toolStripStatusLabel.Text = "状态";
            // 
            // MainPanel
            // 
            this.MainPanel.ActiveAutoHideContent = null;
            this.MainPanel.BackColor = System.Drawing.SystemColors.Control;
            this.MainPanel.DockBackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainPanel.Location = new System.Drawing.Point(0, 25);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(803, 498);
            DockPanelSkin dockPanelSkin1 = new DockPanelSkin();
            AutoHideStripSkin autoHideStripSkin1 = new AutoHideStripSkin();
            DockPanelGradient dockPanelGradient1 = new DockPanelGradient();
            dockPanelGradient1.StartColor = SystemColors.ControlLight;
            dockPanelGradient1.EndColor = SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            TabGradient tabGradient1 = new TabGradient();
            tabGradient1.StartColor = SystemColors.Control;
            tabGradient1.EndColor = SystemColors.Control;
            tabGradient1.TextColor = SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("微软雅黑", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            DockPaneStripSkin dockPaneStripSkin1 = new DockPaneStripSkin();
            DockPaneStripGradient dockPaneStripGradient1 = new DockPaneStripGradient();
            TabGradient tabGradient2 = new TabGradient();
            tabGradient2.TextColor = SystemColors.ControlText;
            tabGradient2.StartColor = SystemColors.ControlLightLight;
            tabGradient2.EndColor = SystemColors.ControlLightLight;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            DockPanelGradient dockPanelGradient3 = new DockPanelGradient();
            dockPanelGradient3.StartColor = SystemColors.Control;
            dockPanelGradient3.EndColor = SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient3;
            TabGradient tabGradient3 = new TabGradient();
            tabGradient3.TextColor = SystemColors.ControlText;
            tabGradient3.StartColor = SystemColors.ControlLight;
            tabGradient3.EndColor = SystemColors.ControlLight;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("微软雅黑", 9F);
            DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new DockPaneStripToolWindowGradient();
            TabGradient tabGradient4 = new TabGradient();
            tabGradient4.TextColor = SystemColors.ActiveCaptionText;
            tabGradient4.StartColor = SystemColors.GradientActiveCaption;
            tabGradient4.EndColor = SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            TabGradient tabGradient5 = new TabGradient();
            tabGradient5.TextColor = SystemColors.ControlText;
            tabGradient5.StartColor = SystemColors.Control;
            tabGradient5.EndColor = SystemColors.Control;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            DockPanelGradient dockPanelGradient6 = new DockPanelGradient();
            dockPanelGradient6.StartColor = SystemColors.ControlLight;
            dockPanelGradient6.EndColor = SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient6;
            TabGradient tabGradient6 = new TabGradient();
            tabGradient6.TextColor = SystemColors.InactiveCaptionText;
            tabGradient6.StartColor = SystemColors.GradientInactiveCaption;
            tabGradient6.EndColor = SystemColors.InactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            TabGradient tabGradient7 = new TabGradient();
            tabGradient7.StartColor = Color.Transparent;
            tabGradient7.EndColor = Color.Transparent;
            tabGradient7.TextColor = SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.MainPanel.Skin = dockPanelSkin1;
            this.MainPanel.TabIndex = 8;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(803, 545);            
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "框架实用工具集";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
