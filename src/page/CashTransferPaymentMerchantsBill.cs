/*
 * Shows one cash-to-online-payment bill in a dialog: its summary fields, copied from the row
 * clicked in CashTransferPaymentBill, and a grid of per-merchant amounts fetched for its id. The
 * constructor stores the id and row, Load calls table(), and table() builds a DataGrideUtile whose
 * request tail carries the id. Three handlers follow: topPanel lays out the summary labels,
 * responseHandler fetches and parses the list, and actionFormatter numbers the rows. The asc
 * instance is initialized once the labels exist and rescales the form on each resize.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Ixdetia.dataGride;
using Newtonsoft.Json;
using Ixdetia.common;
using Ixdetia.constant;
using Ixdetia.bean;

namespace Ixdetia.page
{
    public class CashTransferPaymentMerchantsBill : Form
    {
        /// <summary>
        /// The clicked row from the bill list; its cells are read by position when the summary is
        /// built, so this form depends on that grid's column order.
        /// </summary>
        private DataGridViewRow data;
        private AutoSizeFormClass asc = new AutoSizeFormClass();
        /// <summary>
        /// The bill id sent as cashtransferpaymentId; the constructor replaces the empty default
        /// with its argument.
        /// </summary>
        private String OrderId = "";
        private IContainer components = null;
        public CashTransferPaymentMerchantsBill(String OrderId, DataGridViewRow dataGridViewRow)
        {
            // Both fields are set before the Load handler is attached, and table() reads them only
            // on Load, so they are in place when the tail and labels are built.
            data = dataGridViewRow;
            this.OrderId = OrderId;
            this.InitializeComponent();
            this.Load += new EventHandler(this.CashTransferPaymentMerchantsBill_Load);
            this.SizeChanged += new EventHandler(this.CashTransferPaymentMerchantsBill_SizeChanged);
        }

        private void table()
        {

            // The tail begins with "?" because responseHandler appends it straight to the endpoint
            // with no paging parameters, unlike the bill list. storesId and supplierId are flagged
            // "false" like id and are not read in this file.
            DataGrideUtile ndgv = new DataGrideUtile(this, new Dictionary<string, string[]>{
            {
                "index",
                new string[]
                {
                    "序号",
                    "true"
                }
            },
            {
                "id",
                new string[]
                {
                    "id",
                    "false"
                }
            },
            {
                "merchants",
                new string[]
                {
                    "商户号",
                    "true"
                }
            },
            {
                "merchantsMoney",
                new string[]
                {
                    "商户号总金额",
                    "true"
                }
            },
            
            {
                "storesName",
                new string[]
                {
                    "门店名称",
                    "true"
                }
            },
            {
                "supplierName",
                new string[]
                {
                    "供应商",
                    "true"
                }
            },
            {
                "createTime",
                new string[]
                {
                    "创建时间",
                    "true"
                }
            },
            {
                "storesId",
                new string[]
                {
                    "门店ID",
                    "false"
                }
            },
            {
                "supplierId",
                new string[]
                {
                    "供应商ID",
                    "false"
                }
            }
        }, false, "/cashierCashTransferPayment/getCashTransferPaymentMerchantsList", "?cashtransferpaymentId=" + this.OrderId, false, 180, Color.White);
            // Lays out caption labels at x 16, 200, 420 and 600 on rows y 10, 40, 70 and 100, each
            // paired with a value label placed to its right.
            ndgv.topPanel += delegate(Panel panel)
            {
                Panel panel2 = new Panel();
                panel2.Dock = DockStyle.Fill;
                Label label0 = new Label();
                label0.AutoSize = true;
                label0.Location = new Point(16, 10);
                label0.Name = "label0";
                label0.Size = new Size(53, 12);
                label0.TabIndex = 0;
                label0.Text = "网付号：";
                Label label1 = new Label();
                label1.AutoSize = true;
                label1.Location = new Point(16, 40);
                label1.Name = "label1";
                label1.Size = new Size(53, 12);
                label1.TabIndex = 0;
                label1.Text = "操作人员：";
                Label label2 = new Label();
                label2.AutoSize = true;
                label2.Location = new Point(200, 40);
                label2.Name = "label2";
                label2.Size = new Size(71, 12);
                label2.TabIndex = 1;
                label2.Text = "网付金额:";
                Label label3 = new Label();
                label3.AutoSize = true;
                label3.Location = new Point(420, 40);
                label3.Name = "label3";
                label3.Size = new Size(65, 12);
                label3.TabIndex = 2;
                label3.Text = "总金额：";
                Label label4 = new Label();
                label4.AutoSize = true;
                label4.Location = new Point(600, 40);
                label4.Name = "label4";
                label4.Size = new Size(65, 12);
                label4.TabIndex = 3;
                label4.Text = "总单据数：";
                Label label5 = new Label();
                label5.AutoSize = true;
                label5.Location = new Point(16, 70);
                label5.Name = "label5";
                label5.Size = new Size(53, 12);
                label5.TabIndex = 4;
                label5.Text = "主商户总额：";
                Label label6 = new Label();
                label6.AutoSize = true;
                label6.Location = new Point(200, 70);
                label6.Name = "label6";
                label6.Size = new Size(77, 12);
                label6.TabIndex = 5;
                label6.Text = "子商户总额：";
                Label label7 = new Label();
                label7.AutoSize = true;
                label7.Location = new Point(420, 70);
                label7.Name = "label7";
                label7.Size = new Size(65, 12);
                label7.TabIndex = 6;
                label7.Text = "支付状态：";
                Label label8 = new Label();
                label8.AutoSize = true;
                label8.Location = new Point(600, 70);
                label8.Name = "label8";
                label8.Size = new Size(65, 12);
                label8.TabIndex = 6;
                label8.Text = "支付时间：";
                Label label9 = new Label();
                label9.AutoSize = true;
                label9.Location = new Point(16, 100);
                label9.Name = "label9";
                label9.Size = new Size(65, 12);
                label9.TabIndex = 6;
                label9.Text = "创建时间：";
                Label unionPayno = new Label();
                unionPayno.AutoSize = true;
                unionPayno.Cursor = Cursors.Default;
                unionPayno.Location = new Point(105, 10);
                unionPayno.Name = "unionPayno";
                unionPayno.Size = new Size(0, 12);
                unionPayno.TabIndex = 12;
                // Positions follow the bill list's column map: 0 is the row number, 1 the id, 2
                // unionPayno, and so on to 11 for createTime. Concatenating with "" turns a null
                // cell value into an empty string instead of throwing as ToString() would.
                unionPayno.Text = "" + data.Cells[2].Value;
                Label name = new Label();
                name.AutoSize = true;
                name.Cursor = Cursors.Default;
                name.Location = new Point(95, 40);
                name.Name = "name";
                name.Size = new Size(0, 12);
                name.TabIndex = 12;
                name.Text = "" + data.Cells[8].Value;
                Label cashPaytoweb = new Label();
                cashPaytoweb.AutoSize = true;
                cashPaytoweb.Location = new Point(300, 40);
                cashPaytoweb.Name = "cashPaytoweb";
                cashPaytoweb.Size = new Size(0, 12);
                cashPaytoweb.TabIndex = 14;
                cashPaytoweb.Text = "" + data.Cells[3].Value;
                Label totalMoney = new Label();
                totalMoney.AutoSize = true;
                totalMoney.Cursor = Cursors.Default;
                totalMoney.Location = new Point(500, 40);
                totalMoney.Name = "totalMoney";
                totalMoney.Size = new Size(0, 12);
                totalMoney.TabIndex = 12;
                totalMoney.Text = "" + data.Cells[4].Value;
                Label totalCount = new Label();
                totalCount.AutoSize = true;
                totalCount.Cursor = Cursors.Default;
                totalCount.Location = new Point(680, 40);
                totalCount.Name = "totalCount";
                totalCount.Size = new Size(0, 12);
                totalCount.TabIndex = 12;
                totalCount.Text = "" + data.Cells[5].Value;
                Label mainMoney = new Label();
                mainMoney.AutoSize = true;
                mainMoney.Location = new Point(105, 70);
                mainMoney.Name = "mainMoney";
                mainMoney.Size = new Size(0, 12);
                mainMoney.TabIndex = 14;
                mainMoney.Text = "" + data.Cells[6].Value;
                Label viceMoney = new Label();
                viceMoney.AutoSize = true;
                viceMoney.Location = new Point(300, 70);
                viceMoney.Name = "viceMoney";
                viceMoney.Size = new Size(0, 12);
                viceMoney.TabIndex = 14;
                viceMoney.Text = "" + data.Cells[7].Value;
                Label state = new Label();
                state.AutoSize = true;
                state.Location = new Point(500, 70);
                state.Name = "state";
                state.Size = new Size(0, 12);
                state.TabIndex = 13;
                // Cell 9 already holds the status text written by the bill list's formatter, not
                // the raw code, so no mapping is needed here.
                state.Text = "" + data.Cells[9].Value;
                Label payTime = new Label();
                payTime.AutoSize = true;
                payTime.Location = new Point(680, 70);
                payTime.Name = "payTime";
                payTime.Size = new Size(0, 12);
                payTime.TabIndex = 15;
                payTime.Text = "" + data.Cells[10].Value;
                Label createTime = new Label();
                createTime.AutoSize = true;
                createTime.Location = new Point(105, 100);
                createTime.Name = "createTime";
                createTime.Size = new Size(0, 12);
                createTime.TabIndex = 16;
                createTime.Text = "" + data.Cells[11].Value;
                // Value labels are added before captions; each control added later sits behind
                // earlier ones, so a value label is drawn over any auto-sized caption that runs
                // into it.
                panel2.Controls.Add(totalMoney);
                panel2.Controls.Add(name);
                panel2.Controls.Add(unionPayno);
                panel2.Controls.Add(cashPaytoweb);
                panel2.Controls.Add(payTime);
                panel2.Controls.Add(state);
                panel2.Controls.Add(mainMoney);
                panel2.Controls.Add(totalCount);
                panel2.Controls.Add(viceMoney);
                panel2.Controls.Add(createTime);
                panel2.Controls.Add(label9);
                panel2.Controls.Add(label8);
                panel2.Controls.Add(label7);
                panel2.Controls.Add(label6);
                panel2.Controls.Add(label5);
                panel2.Controls.Add(label4);
                panel2.Controls.Add(label3);
                panel2.Controls.Add(label2);
                panel2.Controls.Add(label1);
                panel2.Controls.Add(label0);
                panel.Controls.Add(GeneralControlUtiles.getGroupBox(DockStyle.Fill, new Size(100, 100), "", "详细信息", panel2));
                
                // Called after the group box is attached, so the summary labels are part of the
                // form when asc is initialized for later controlAutoSize calls.
                this.asc.controllInitializeSize(this);

            };

            #region 响应的委托
            // Sends the endpoint plus the id tail only, so ndgv's limit and offset never reach the
            // server. Only a code equal to ResponseParam.responSesucceed passes data and total to
            // modifyDGVData; any other code shows msg and does not update the grid.
            ndgv.responseHandler += delegate (String url, String urlRearParamLink, Form form)
            {
                String responseStr = RequestUtiles.getReques(url + urlRearParamLink, form);
                ListDataPageJson listDataPageJson = JsonConvert.DeserializeObject<ListDataPageJson>(responseStr);
                if (listDataPageJson.code == ResponseParam.responSesucceed)
                {
                    ndgv.modifyDGVData(listDataPageJson.data, listDataPageJson.total);
                }
                else
                {
                    MessageBox.Show(listDataPageJson.msg);
                }
            };
            #endregion

            #region 更改表格数据事件委托
            // Numbers rows 1 to n by position; no other cell is rewritten.
            ndgv.actionFormatter += delegate (DataGridViewRowCollection rows)
            {
                int indexIndex = ndgv.getCellIndex("index");
                for (int i = 0; i < rows.Count; i++)
                {
                    rows[i].Cells[indexIndex].Value = i + 1;
                }
            };
            #endregion

        }
        /// <summary>
        /// Minimizing is not intercepted here as it is in the bill list; each size change only
        /// rescales the controls.
        /// </summary>
        private void CashTransferPaymentMerchantsBill_SizeChanged(object sender, EventArgs e)
        {
            this.asc.controlAutoSize(this);
        }
        /// <summary>
        /// The grid and summary are built on Load, after the constructor has stored the id and row.
        /// </summary>
        private void CashTransferPaymentMerchantsBill_Load(object sender, EventArgs e)
        {
            this.table();
        }

        /// <summary>
        /// components is disposed only when set and disposing is true, then the base form releases
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);

        }
        /// <summary>
        /// Keeps the default sizable border and normal window state, unlike the bill list, and
        /// opens centered at a 967 by 536 client area.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CashTransferPaymentMerchantsBill));
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(967, 536);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CashTransferPaymentMerchantsBill";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例收银系统 | 现金转网付子商户号详情";
            this.ResumeLayout(false);

        }
    }
}
