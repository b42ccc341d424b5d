/*
 * Shows modal OK-only message boxes for information, warnings and errors, each with a fixed
 * Chinese caption and the icon that matches its kind.
 */
using System.Windows.Forms;

namespace Fenbevel.UIFramework.Common
{
    public static class ShowDialogHelper
    {
        public static void ShowInfo(string message)
        {
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarning(string message)
        {
            MessageBox.Show(message, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowError(string message)
        {
            MessageBox.Show(message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
