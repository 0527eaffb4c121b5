using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Ixdetia.configLog;
using Ixdetia.constant;
using Ixdetia.page;
using Xunit;

namespace Ixdetia.Tests
{
    /// <summary>
    /// Starts the stand-in POS server (stubs/PosServer, built with the solution) once for the
    /// tests, and logs in through the login window as the program does.
    /// </summary>
    static class PosServer
    {
        public static readonly string Root;

        static PosServer()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string configuration = new DirectoryInfo(dir).Parent.Name;
            while (!File.Exists(Path.Combine(dir, "Ixdetia.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            Root = dir;
            // Mono's settings provider reads the entry program's config, here the test host's
            SystemParameterSettings.Default.HttpUrl = "http://127.0.0.1:8668";
            Process server = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(Root, "stubs/PosServer/bin", configuration, "net10.0/PosServer.dll")) { UseShellExecute = false, RedirectStandardOutput = true });
            AppDomain.CurrentDomain.DomainUnload += delegate { server.Kill(); };
            AppDomain.CurrentDomain.ProcessExit += delegate { server.Kill(); };
            for (int i = 0; ; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", 8668).Close();
                    break;
                }
                catch (SocketException)
                {
                    Assert.True(i < 200, "the stand-in POS server did not start");
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>Logs in through the login window; returns whether it ended with OK.</summary>
        public static bool LogIn(string account, string pwd)
        {
            Login login = new Login();
            login.Show();
            Ui.Find<System.Windows.Forms.TextBox>(login, "account").Text = account;
            Ui.Find<System.Windows.Forms.TextBox>(login, "pwd").Text = pwd;
            Ui.Find<System.Windows.Forms.Button>(login, "loginBtn").PerformClick();
            login.Close();
            return login.DialogResult == System.Windows.Forms.DialogResult.OK;
        }

        public static void LogInCashier1()
        {
            Assert.True(LogIn("cashier1", "123456"));
            Assert.Equal("1", LoginUserParam.storesId);
        }
    }
}
