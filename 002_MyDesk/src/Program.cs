/*
 * Starts the desktop form, unless a process named MyDesk is already running.
 */
using System;
using System.Windows.Forms;
namespace MyDesk
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            System.Diagnostics.Process[] myprocess = System.Diagnostics.Process.GetProcessesByName("MyDesk");
            // The list includes this process, so more than one entry means a second instance; it
            // shows a message and exits before any form is created.
            if(myprocess.Length > 1)
            {
                MessageBox.Show("MyDesk已经启动,请勿重复启动,双击系统图标将显示主界面.","操作提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new APP_Desk());
        }
    }
}
