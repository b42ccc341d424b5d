using System;
using System.Windows.Forms;
using Fenbevel.UIFramework.Common.CommonControl;
using Fenbevel.UIFramework.Common;
using Fenbevel.UIFramework.Shell;
using Fenbevel.UIFramework.Core;

namespace Fenbevel.UIFramework.ToolKits
{
    public partial class TookKitsMainForm : Form
    {       
        public TookKitsMainForm()
        {
            InitializeComponent();
        }

        private void CryptographyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowForm(new CryptographyForm());
        }

        /// <summary>
        /// Each tool opens as a tabbed document inside MainPanel. A new instance is created on
        /// every click, so repeated clicks open more tabs.
        /// </summary>
        private void ShowForm(KSForm frm)
        {
            frm.Show(MainPanel, Fenbevel.Windows.Forms.Docking.DockState.Document);
        }

        private void v12升级工具ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowForm(new V1ToV1_2ToolForm());
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Load passes APP_PATH straight through without checking it. The configuration menu
            // items check it again through IsSetAppPath before they open.
            SysConfigService.Initialize(ConfigManager.Get("APP_PATH"));

        }

        private void CryptionSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
        }

        private void OptionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SysSettingForm frm = new SysSettingForm();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void configureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsSetAppPath())
                return;
            // "Configure" and "ResourceConfigure" are the only two values passed to
            // ConfigManagerForm here, matching the menu item texts.
            var frm = new ConfigManagerForm("Configure");
            ShowForm(frm);
        }

        private void resourceConfigureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!IsSetAppPath())
                return;
            var frm = new ConfigManagerForm("ResourceConfigure");
            ShowForm(frm);
        }

        /// <summary>
        /// When APP_PATH is null or empty, shows a notice and opens the settings dialog modally. It
        /// returns false even if a path is entered there, so the user must choose the menu item
        /// again.
        /// </summary>
        private bool IsSetAppPath()
        {
            string appPath = ConfigManager.Get("APP_PATH");
            
            if (string.IsNullOrEmpty(appPath))
            {
                ShowDialogHelper.ShowInfo("尚未设置应用程序路径！");
                SysSettingForm frm = new SysSettingForm();
                frm.ShowDialog();
                frm.Dispose();
                return false;
            }

            return true;
        }

        private void ShellToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShellMainForm frm = new ShellMainForm();
            ShowForm(frm);
        }

        private void V8TProtocolConverterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowForm(new ToolKits.ProtocolTranslate.V8TProtoclTranslateForm());
        }

        private void DescryptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DescryptFileForm frm = new DescryptFileForm();
            ShowForm(frm);
        }

        private void CryptographyToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            CryptographyForm frm = new CryptographyForm();
            ShowForm(frm);
        }

        private void BatchDescryptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BatchDescryptFileForm frm = new BatchDescryptFileForm();
            ShowForm(frm);
        }
    }
}
