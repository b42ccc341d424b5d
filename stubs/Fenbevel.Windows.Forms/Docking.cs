// Stand-in for the docking library Fenbevel.Windows.Forms.Docking (see README): only the members the
// tool set calls. A DockPanel shows each document as a tab; the skin classes only hold what the
// designer sets.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Fenbevel.Windows.Forms.Docking
{
    public enum DockState
    {
        Document
    }

    public class DockPanel : TabControl
    {
        public DockContent ActiveAutoHideContent { get; set; }
        public Color DockBackColor { get; set; }
        public DockPanelSkin Skin { get; set; }

        internal void AddDocument(DockContent content)
        {
            TabPage page = new TabPage(content.Text);
            content.TopLevel = false;
            content.FormBorderStyle = FormBorderStyle.None;
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            TabPages.Add(page);
            SelectedTab = page;
            content.Show();
        }
    }

    public class DockContent : Form
    {
        public void Show(DockPanel dockPanel, DockState dockState)
        {
            dockPanel.AddDocument(this);
        }
    }

    public class DockPanelSkin
    {
        public AutoHideStripSkin AutoHideStripSkin { get; set; }
        public DockPaneStripSkin DockPaneStripSkin { get; set; }
    }

    public class AutoHideStripSkin
    {
        public DockPanelGradient DockStripGradient { get; set; }
        public TabGradient TabGradient { get; set; }
        public Font TextFont { get; set; }
    }

    public class DockPaneStripSkin
    {
        public DockPaneStripGradient DocumentGradient { get; set; }
        public DockPaneStripToolWindowGradient ToolWindowGradient { get; set; }
        public Font TextFont { get; set; }
    }

    public class DockPanelGradient
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }

    public class TabGradient : DockPanelGradient
    {
        public Color TextColor { get; set; }
        public LinearGradientMode LinearGradientMode { get; set; }
    }

    public class DockPaneStripGradient
    {
        public TabGradient ActiveTabGradient { get; set; }
        public TabGradient InactiveTabGradient { get; set; }
        public DockPanelGradient DockStripGradient { get; set; }
    }

    public class DockPaneStripToolWindowGradient : DockPaneStripGradient
    {
        public TabGradient ActiveCaptionGradient { get; set; }
        public TabGradient InactiveCaptionGradient { get; set; }
    }
}
