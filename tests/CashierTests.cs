/*
 * Covers the cashier's login and the weighing path. A barcode typed into the main window's scan
 * box and submitted with Enter opens the scale window for goods 6901 or 6902; that window reads
 * weights from a port named COM2 in the working directory, and two Enter presses move the reading
 * onto the sale list. The Scale helper runs a script that provides that port for the length of a
 * using block, while the partial-frame test links its own pair of ports with socat. Settings a
 * test changes are put back in finally blocks so later tests see the defaults.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Ixdetia.common;
using Ixdetia.configLog;
using Ixdetia.constant;
using Ixdetia.page;
using Xunit;

namespace Ixdetia.Tests
{
    public class CashierTests
    {
        /// <summary>The virtual scale of stubs/scale, on COM2 in the working directory.</summary>
        sealed class Scale : IDisposable
        {
            /// <summary>
            /// The process is kept so Dispose can end the script by its id.
            /// </summary>
            readonly Process process;

            public Scale(string weight, int format)
            {
                // The script receives the working directory, the weight to report and the frame
                // format; the constructor does not return until the COM2 link exists, so the scale
                // window finds its port.
                process = Process.Start(new ProcessStartInfo("bash", string.Join(" ", Path.Combine(PosServer.Root, "stubs/scale/scale.sh"), Environment.CurrentDirectory, weight, format)) { UseShellExecute = false });
                Ui.WaitFor(() => File.Exists("COM2"), "the scale's port");
            }

            public void Dispose()
            {
                // kill signals the script, then both the kill and the script are awaited, so the
                // script has exited before the next test starts.
                Process.Start("kill", process.Id.ToString()).WaitForExit();
                process.WaitForExit();
            }
        }

        static index Scan(string text)
        {
            // An open main window is reused, so repeated scans in one test land on the same sale
            // list and the same owned forms.
            index main = Application.OpenForms.OfType<index>().FirstOrDefault() ?? new index();
            main.Show();
            TextBox scan = Ui.Find<TextBox>(main, "scanTextBox");
            scan.Text = text;
            // The barcode is submitted by an Enter key-down on the scan box, not by the text
            // change.
            Ui.Raise(scan, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            return main;
        }

        static Label Reading(Form scale, string what, string text)
        {
            Label label = Ui.Find<Label>(scale, what);
            // Readings arrive from the port over time, so the label is polled until it shows the
            // expected text.
            Ui.WaitFor(() => label.Text == text, what + " " + text);
            return label;
        }

        [Fact]
        public void LoggingInFillsTheCashierOnlyForTheRightPassword()
        {
            Ui.Run(() =>
            {
                // Clearing the id and store id first shows that the failed logins below leave them
                // unset.
                LoginUserParam.id = LoginUserParam.storesId = "";
                Assert.False(PosServer.LogIn("cashier2", "wrong"));
                Assert.False(PosServer.LogIn("", "654321"));
                Assert.Equal("", LoginUserParam.storesId);
                // A wrong password and then an empty account should each give their own message,
                // in that order.
                Assert.Equal(new[] { "账号或密码错误", "请输入账号和密码" }, Ui.Messages);

                Assert.True(PosServer.LogIn("cashier2", "654321"));
                Assert.Equal("21", LoginUserParam.id);
                Assert.Equal("2", LoginUserParam.storesId);
                Assert.Equal("二号店", LoginUserParam.name);
            });
        }

        [Fact]
        public void WeighingHandsTheFrozenWeightToTheSaleLine()
        {
            Ui.Run(() =>
            {
                PosServer.LogInCashier1();
                using (new Scale("001.250", 0))
                {
                    index main = Scan("6901");
                    RedElectronicScale scale = main.OwnedForms.OfType<RedElectronicScale>().Single();
                    Assert.Equal("苹果", Ui.Find<Label>(scale, "goodsName").Text);
                    // the timer ticks on a pool thread; the label changes on the form's own
                    bool crossThread = true;
                    // On each text change the handler records whether the label needed Invoke;
                    // false after the reading means the update came through the form's thread.
                    Ui.Find<Label>(scale, "numberLable").TextChanged += (sender, e) => crossThread = ((Label)sender).InvokeRequired;
                    Label weight = Reading(scale, "numberLable", "001.250kg");
                    Assert.False(crossThread);
                    Reading(scale, "priceLabel", "10元");

                    // The first Enter freezes the reading, which turns the weight the colour
                    // checked below and adds no line; the second Enter closes the window and adds
                    // the line.
                    Ui.Raise(scale, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                    Assert.Equal(System.Drawing.Color.FromArgb(255, 85, 85), weight.ForeColor);
                    Assert.Equal(0, Ui.Find<DataGridView>(main, "saleList").RowCount);
                    Ui.Raise(scale, "OnKeyDown", new KeyEventArgs(Keys.Enter));

                    Assert.True(scale.IsDisposed);
                    DataGridViewRow line = Ui.Find<DataGridView>(main, "saleList").Rows.Cast<DataGridViewRow>().Single();
                    // The line holds name, weight, unit price and amount: 1.250 kg at 8.00 gives
                    // 10.0, stored as a double and matching the 10元 price label.
                    Assert.Equal(new object[] { "苹果", "001.250", "8.00", 10.0 }, line.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value));
                }
            });
        }

        [Fact]
        public void ScaleReadsFormatOneFrames()
        {
            Ui.Run(() =>
            {
                PosServer.LogInCashier1();
                // Type 1 selects the second frame format, whose readings end in Kg instead of kg;
                // finally sets it back to 0 for the other tests.
                SystemSettings.Default.SystemSetting_Type = 1;
                try
                {
                    using (new Scale("000.550", 1))
                    {
                        RedElectronicScale scale = Scan("6902").OwnedForms.OfType<RedElectronicScale>().Single();
                        Reading(scale, "numberLable", "000.550Kg");
                        Reading(scale, "priceLabel", "3.58元");
                        // Escape should close the scale window without adding a line, before a
                        // second scale starts with another weight.
                        Ui.Raise(scale, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                        Assert.True(scale.IsDisposed);
                    }
                    using (new Scale("012.000", 1))
                    {
                        index main = Scan("6902");
                        RedElectronicScale scale = main.OwnedForms.OfType<RedElectronicScale>().Single();
                        Reading(scale, "numberLable", "012.000Kg");
                        Ui.Raise(scale, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                        // Freeze, then accept: 12.000 must reach the weight column of the sale
                        // list.
                        Ui.Raise(scale, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                        Assert.Equal(new[] { "012.000" }, Ui.Column(Ui.Find<DataGridView>(main, "saleList"), "weight"));
                    }
                }
                finally
                {
                    SystemSettings.Default.SystemSetting_Type = 0;
                }
            });
        }

        [Fact]
        public void APartialFrameFromTheScaleIsNoReading()
        {
            string end = Path.Combine(Environment.CurrentDirectory, "COM2-end");
            // socat links two raw pseudo-terminals, COM2 for the serial port and COM2-end for the
            // test, so the bytes the port receives are exactly those written here.
            Process socat = Process.Start("socat", "pty,raw,echo=0,link=COM2 pty,raw,echo=0,link=" + end);
            try
            {
                Ui.WaitFor(() => File.Exists("COM2") && File.Exists(end), "the port");
                using (SerialPort port = new SerialPort("COM2"))
                {
                    port.Open();
                    // Eight bytes with no frame end; the wait makes sure all eight are readable
                    // before ReadCom asks for 16.
                    File.WriteAllText(end, "ST,GS,+0");
                    Ui.WaitFor(() => port.BytesToRead == 8, "the partial frame");
                    // An incomplete frame must give an empty string, not a partial reading.
                    Assert.Equal("", ElectronicScaleUtiles.ReadCom(port, 16));
                }
            }
            finally
            {
                Process.Start("kill", socat.Id.ToString()).WaitForExit();
                socat.WaitForExit();
                // Both links are removed because other tests check that COM2 does not exist.
                File.Delete("COM2");
                File.Delete(end);
            }
        }

        [Fact]
        public void ScanBoxRefusesEmptyTextUnknownGoodsAndAMissingScale()
        {
            Ui.Run(() =>
            {
                PosServer.LogInCashier1();
                Assert.False(File.Exists("COM2"));
                index main = Scan(" ");
                Scan("0000");
                Scan("6901");
                Scan("6901");
                // A blank scan, an unknown code and two scans of 6901 with no port give four
                // messages, and no window or sale line may remain.
                Assert.Equal(new[] { "请扫描商品条码", "商品不存在", "当前设置串口不存在！请去系统设置中更改电子秤串口", "当前设置串口不存在！请去系统设置中更改电子秤串口" }, Ui.Messages);
                Assert.Empty(main.OwnedForms);
                Assert.Equal(0, Ui.Find<DataGridView>(main, "saleList").RowCount);
            });
        }
    }
}
