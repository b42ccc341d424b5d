using System;
using System.Windows.Forms;

namespace Fenbevel.UIFramework.ToolKits
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new TookKitsMainForm());
        }
    }
}
