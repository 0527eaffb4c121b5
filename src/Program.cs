using System;
using System.Windows.Forms;
using log4net.Config;
using Ixdetia.page;

namespace Ixdetia
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：配置日志，登录成功后打开收银主界面
        /// </summary>
        [STAThread]
        static void Main()
        {
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (new Login().ShowDialog() == DialogResult.OK)
            {
                Application.Run(new index());
            }
        }
    }
}
