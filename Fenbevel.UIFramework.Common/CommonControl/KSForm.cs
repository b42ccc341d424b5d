using Fenbevel.Windows.Forms.Docking;

namespace Fenbevel.UIFramework.Common.CommonControl
{
    /// <summary>
    /// The framework's dockable document form.
    /// </summary>
    public class KSForm : DockContent
    {
    }
}
