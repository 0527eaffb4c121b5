/*
 * Checks parts that many screens share: failed requests, error logging, speech output and
 * rescaling on resize. The request test points the server URL at a closed port and restores it in
 * finally; the logging and resize tests log in as cashier 1 first, and the speech test runs
 * without a login.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ixdetia.common;
using Ixdetia.configLog;
using Ixdetia.page;
using log4net.Config;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ixdetia.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void RequestToAServerThatDoesNotAnswerBecomesTheCode1001Reply()
        {
            Ui.Run(() =>
            {
                string url = SystemParameterSettings.Default.HttpUrl;
                // Nothing is expected to listen on port 9 of loopback, so both GET and POST should
                // come back as a JSON reply with code 1001 instead of an exception.
                SystemParameterSettings.Default.HttpUrl = "http://127.0.0.1:9";
                try
                {
                    Assert.Equal(1001, (int)JObject.Parse(RequestUtiles.getReques("/storage/query", null))["code"]);
                    Assert.Equal(1001, (int)JObject.Parse(RequestUtiles.postReques("/login", "account=a", null, null))["code"]);
                    // No loading dialog may remain visible after the failed requests.
                    Assert.DoesNotContain(Application.OpenForms.OfType<loading>(), dialog => dialog.Visible);
                }
                finally
                {
                    SystemParameterSettings.Default.HttpUrl = url;
                }
            });
        }

        [Fact]
        public void ErrorReportWithTheCashierGoesToTheLogFile()
        {
            Ui.Run(() =>
            {
                // The log configuration is loaded before anything is logged, so that the error
                // below reaches the log file read afterwards.
                XmlConfigurator.Configure();
                PosServer.LogInCashier1();
                Log4Net.Error(new InvalidOperationException("称重失败"));
                // FileShare.ReadWrite lets the file be read while the logger can still hold it
                // open for writing.
                using (StreamReader log = new StreamReader(new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log/ixdetia.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    string text = log.ReadToEnd();
                    // The entry must name the logged-in account and the exception's type and
                    // message.
                    Assert.Contains("【收银人】：cashier1", text);
                    Assert.Contains("【异常类型】：InvalidOperationException", text);
                    Assert.Contains("【异常信息】：称重失败", text);
                }
            });
        }

        [Fact]
        public void SpeechOfTheTextIsWritten()
        {
            // The old file is deleted first so only this call's output can pass; the loop waits up
            // to 200 × 50 ms, about 10 seconds, for more than 20000 bytes.
            File.Delete("speech.wav");
            TTSUtils.startSpeechSynthesizer("欢迎光临");
            for (int i = 0; !(File.Exists("speech.wav") && new FileInfo("speech.wav").Length > 20000); i++)
            {
                Assert.True(i < 200, "no speech.wav");
                Thread.Sleep(50);
            }
            // A WAV file begins with the four bytes RIFF.
            Assert.Equal("RIFF", new string(File.ReadAllBytes("speech.wav").Take(4).Select(b => (char)b).ToArray()));
        }

        [Fact]
        public void ScreenControlsRescaleWhenResized()
        {
            Ui.Run(() =>
            {
                PosServer.LogInCashier1();
                Storage storage = new Storage();
                storage.Show();
                DataGridView grid = Ui.LoadedGrid(storage);
                Ui.Opens<StorageDetails>(() => Ui.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(grid.Columns["indent"].Index, 0)), details =>
                {
                    Label indent = Ui.Find<Label>(details, "indent");
                    Ui.WaitFor(() => indent.Text.Length > 0, "the header");
                    Rectangle bounds = indent.Bounds;
                    float fontSize = indent.Font.Size;
                    // The client area grows by 6/5, so the label's position should grow by the
                    // same factor within ±1 pixel for integer rounding, and its font by between
                    // 1.15 and 1.25 times.
                    details.ClientSize = new Size(details.ClientSize.Width * 6 / 5, details.ClientSize.Height * 6 / 5);
                    Assert.InRange(indent.Left, bounds.Left * 6 / 5 - 1, bounds.Left * 6 / 5 + 1);
                    Assert.InRange(indent.Top, bounds.Top * 6 / 5 - 1, bounds.Top * 6 / 5 + 1);
                    Assert.InRange(indent.Font.Size, fontSize * 1.15, fontSize * 1.25);
                });
            });
        }
    }
}
