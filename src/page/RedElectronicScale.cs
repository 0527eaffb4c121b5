/*
 * A modal window for weighing goods on a serial scale: it shows the goods name, the live weight
 * and a price equal to the unit price times the weight, rounded to two decimals. The constructor
 * opens the port and starts a 500 ms timer whose handler reads a frame, parses it according to the
 * configured scale type and, only when the weight has changed, updates the labels through
 * showReading. The first Enter freezes the reading by stopping the timer and turning the weight
 * red. The second Enter passes the shown weight to the owner form and closes. Escape or closing
 * the window stops the timer, and closing also releases the port.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Timers;
using Ixdetia.common;
using Ixdetia.constant;
using Ixdetia.configLog;

namespace Ixdetia.page
{
    public class RedElectronicScale : Form
    {
        private Panel panel1;
        private Label goodsName;
        private Panel panel2;
        private Label numberLable;
        private Panel panel3;
        private Label priceLabel;
        private SerialPort ElectronicScaleCOM;
        private System.Timers.Timer aTimer = null;

        /// <summary>
        /// Placeholder shown while no weight frame arrives; KeyDown also compares against it to
        /// refuse freezing an empty reading.
        /// </summary>
        private String numberView = "***.***";

        /// <summary>
        /// Last parsed seven-character weight; it is reset to "0" on a frame without the marker so
        /// that the next real weight is redrawn.
        /// </summary>
        private String lastNumber = "0";

        /// <summary>
        /// 0 until the first Enter freezes the reading, 1 afterwards, so the next Enter confirms.
        /// </summary>
        private int keyTempCount = 0;

        private double moneyPrice = 0.00;

        private IContainer components = null;

        public RedElectronicScale(String goodsName, double money)
        {
            InitializeComponent();
            // The setting is zero-based, so a setting of 0 opens COM1.
            ElectronicScaleCOM.PortName = "COM" + (SystemSettings.Default.SystemSetting_TTL + 1);
            moneyPrice = money;
            this.goodsName.Text = goodsName;
            numberLable.ForeColor = Color.FromArgb(81, 199, 239);

            try
            {
                //打开串口
                bool openResult = ElectronicScaleUtiles.Open(ElectronicScaleCOM);

                // When the port cannot be opened, no timer starts and the placeholders stay on
                // screen.
                if (!openResult)
                {
                    return;
                }

                //读取串口数据 (重量数据和磁导数据)
                if (aTimer == null)
                {
                    aTimer = new System.Timers.Timer();
                    aTimer.Elapsed += new ElapsedEventHandler(TimedEvent);
                    aTimer.Interval = 500;
                    aTimer.Enabled = true;
                }
                else
                {
                    stopTimer();
                }
            }
            catch (Exception exc)
            {
                // Only the exact IOException type reaches this branch; subclasses fall through to
                // the generic message.
                if (exc.GetType().ToString().Equals("System.IO.IOException"))
                {
                    //提示串口不存在
                    DialogResult di = MessageBox.Show("当前设置串口不存在！请去系统设置中更改电子秤串口", "提示", MessageBoxButtons.OK);
                    if (di == DialogResult.OK)
                    {
                        this.Close();
                        this.Dispose();
                    }
                }
                else
                {
                    System.Console.WriteLine(exc.HResult);
                    System.Console.WriteLine(exc.Message);
                    MessageBox.Show("无法打开端口!" + exc.ToString());
                }
            }
        }

        /// <summary>
        /// 停止定时器
        /// </summary>
        public void stopTimer()
        {
            // The null check lets Enter, Escape and FormClosing each call this without
            // double-disposing.
            if (aTimer != null)
            {
                aTimer.Stop();
                aTimer.Close();
                aTimer.Dispose();
                // Clearing the field also tells showReading to drop updates that are still queued.
                aTimer = null;
            }
        }

        private void TimedEvent(object source, ElapsedEventArgs e)
        {
            //从com中读取数据
            String comReadDataStr = ElectronicScaleUtiles.ReadCom(ElectronicScaleCOM, ElectronicScaleSettingsParam.WeighPOS_ACS_PC_RThreshold);

            if (SystemSettings.Default.SystemSetting_Type == 0)
            {
                // Type 0 frames are comma-separated: the weight is the third field with its first
                // character dropped, and seven characters of it are parsed.
                if (comReadDataStr.Contains(ElectronicScaleSettingsParam.WeighPOS_ACS_PC_NumberTopString))
                {
                    //重量数据
                    String[] arr = comReadDataStr.Split(',');
                    String number = arr[2].Substring(1, 7);

                    //比较和上次这次读取的数据是否相同
                    if (!lastNumber.Equals(number))
                    {
                        // With a unit price of 10 and a weight of "001.500", the product is 15,
                        // which is shown as "15元".
                        double priceSum = Math.Round(moneyPrice * Double.Parse(number),2);
                        showReading(arr[2].Substring(1), priceSum.ToString() + "元");

                        lastNumber = number;
                    }
                }
                else
                {
                    showReading(numberView, numberView);
                    lastNumber = "0";
                }
            }
            else if(SystemSettings.Default.SystemSetting_Type == 1)
            {
                // Type 1 frames carry the weight as seven characters starting at index 5 and are
                // shown with a "Kg" suffix.
                if (comReadDataStr.Contains("\x1\x2S"))
                {
                    //重量数据
                    String number = comReadDataStr.Substring(5, 7);

                    //比较和上次这次读取的数据是否相同
                    if (!lastNumber.Equals(number))
                    {
                        double priceSum = Math.Round(moneyPrice * Double.Parse(number), 2);
                        showReading(number + "Kg", priceSum.ToString() + "元");

                        lastNumber = number;
                    }
                }
                else
                {
                    showReading(numberView, numberView);
                    lastNumber = "0";
                }
            }
        }

        /// <summary>
        /// The timer ticks on a pool thread, so the labels are set on the form's own thread. A
        /// reading that arrives there after Enter stopped the timer leaves the frozen one shown.
        /// </summary>
        private void showReading(String number, String price)
        {
            BeginInvoke((MethodInvoker)delegate
            {
                if (aTimer != null)
                {
                    numberLable.Text = number;
                    priceLabel.Text = price;
                }
            });
        }

        private void RedElectronicScale_FormClosing(object sender, FormClosingEventArgs e)
        {
            //关闭串口连接
            ElectronicScaleUtiles.CloseComport(ElectronicScaleCOM);
            //关闭定时器
            stopTimer();
        }

        private void RedElectronicScale_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Second Enter: the reading is already frozen, so it is handed over; the owner
                // must be an index form or the cast throws.
                if (keyTempCount == 1)
                {
                    index indexForm = (index)this.Owner;
                    if (SystemSettings.Default.SystemSetting_Type == 0)
                    {
                        // Strips the last two characters of the frozen text before passing it on.
                        indexForm.scanTextBoxTextContentJudge(numberLable.Text.Substring(0, numberLable.Text.Length - 2));
                    }
                    else if (SystemSettings.Default.SystemSetting_Type == 1)
                    {
                        // Drops the two-character "Kg" suffix that was added when the weight was
                        // shown.
                        indexForm.scanTextBoxTextContentJudge(numberLable.Text.Substring(0, numberLable.Text.Length - 2));
                    }
                    this.Close();
                    this.Dispose();
                }
                // The placeholder means no weight was read, so Enter neither freezes nor arms
                // confirmation.
                if (numberView.Equals(numberLable.Text))
                {
                    return;
                }
                // Red marks the reading as frozen; the constructor set it to blue for live
                // readings.
                numberLable.ForeColor = Color.FromArgb(255, 85, 85);
                //关闭定时器
                stopTimer();
                keyTempCount = 1;

            }
            else if (e.KeyCode == Keys.Escape)
            {
                stopTimer();
                this.Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// components owns the serial port created in InitializeComponent, so disposing it also
        /// releases the port.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three stacked label panels and the port; the port name set here is replaced
        /// in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RedElectronicScale));
            this.panel1 = new Panel();
            this.goodsName = new Label();
            this.panel2 = new Panel();
            this.numberLable = new Label();
            this.panel3 = new Panel();
            this.priceLabel = new Label();
            this.ElectronicScaleCOM = new SerialPort(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.goodsName);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(416, 101);
            this.panel1.TabIndex = 0;
            // 
            // goodsName
            // 
            this.goodsName.Dock = DockStyle.Fill;
            this.goodsName.Font = new Font("宋体", 32.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.goodsName.Location = new Point(0, 0);
            this.goodsName.Name = "goodsName";
            this.goodsName.Size = new Size(416, 101);
            this.goodsName.TabIndex = 0;
            this.goodsName.Text = "XXXX";
            this.goodsName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.numberLable);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 101);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(416, 88);
            this.panel2.TabIndex = 1;
            // 
            // numberLable
            // 
            this.numberLable.Dock = DockStyle.Fill;
            this.numberLable.Font = new Font("宋体", 36F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.numberLable.Location = new Point(0, 0);
            this.numberLable.Name = "numberLable";
            this.numberLable.Size = new Size(416, 88);
            this.numberLable.TabIndex = 0;
            this.numberLable.Text = "***.***";
            this.numberLable.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.priceLabel);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 189);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(416, 95);
            this.panel3.TabIndex = 2;
            // 
            // priceLabel
            // 
            this.priceLabel.Dock = DockStyle.Fill;
            this.priceLabel.Font = new Font("宋体", 27.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.priceLabel.Location = new Point(0, 0);
            this.priceLabel.Name = "priceLabel";
            this.priceLabel.Size = new Size(416, 95);
            this.priceLabel.TabIndex = 0;
            this.priceLabel.Text = "***.***";
            this.priceLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ElectronicScaleCOM
            // 
            this.ElectronicScaleCOM.PortName = "COM2";
            this.ElectronicScaleCOM.ReadBufferSize = 20;
            this.ElectronicScaleCOM.WriteBufferSize = 20;
            // 
            // RedElectronicScale
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(416, 284);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RedElectronicScale";
            this.RightToLeft = RightToLeft.No;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "恒云收银系统 | 读取电子秤数据";
            this.FormClosing += new FormClosingEventHandler(this.RedElectronicScale_FormClosing);
            this.KeyDown += new KeyEventHandler(this.RedElectronicScale_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
