/*
 * Shows a store's cash-to-online-payment bills in a paged grid with a filter bar, and opens a
 * detail dialog for a clicked bill. Load calls table(), which builds a DataGrideUtile from a
 * column map, an endpoint and an initial query tail. It then attaches four handlers: topPanel
 * builds the filters, responseHandler fetches and parses a page, actionFormatter rewrites the
 * shown rows, and CellClick opens the detail forms. The query button replaces the grid's
 * urlRearParamLink, resets paging and refreshes, so later requests carry the chosen filters. The
 * asc instance is initialized after the filter bar exists and rescales the form on each resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdetia.constant;
using Ixdetia.dataGride;
using Ixdetia.common;
using Newtonsoft.Json;
using Ixdetia.bean;

namespace Ixdetia.page
{
  public class CashTransferPaymentBill:Form
    {
        /// <summary>
        /// Shared by the top-panel handler, which calls controllInitializeSize once the filter
        /// controls exist, and by the SizeChanged handler, which calls controlAutoSize on every
        /// resize.
        /// </summary>
        private AutoSizeFormClass asc = new AutoSizeFormClass();
        private IContainer components = null;
        public CashTransferPaymentBill()
        {
            InitializeComponent();
            // Handlers are attached after InitializeComponent, so the property assignments made
            // there, including the maximized WindowState, run before SizeChanged has a subscriber.
            this.Load += new EventHandler(this.CashTransferPaymentBill_Load);
            this.SizeChanged += new EventHandler(this.CashTransferPaymentBill_SizeChanged);
        }
        private void CashTransferPaymentBill_SizeChanged(object sender, EventArgs e)
        {
            // Minimizing closes and disposes the form rather than leaving it open; the return
            // keeps controlAutoSize from running on a disposed form.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Close();
                this.Dispose();
                return;
            }
            this.asc.controlAutoSize(this);
        }
        private void CashTransferPaymentBill_Load(object sender, EventArgs e)
        {
            this.table();
        }
        private void table()
        {
            // Read once and captured by the initial tail and by the query handler, so a later
            // change to LoginUserParam.storesId does not reach this form.
            string storiesId = LoginUserParam.storesId;
            // Each key is a row field and each value holds header text plus a "true"/"false" flag;
            // id is flagged "false", yet the click handler still reads its cell.
            // CashTransferPaymentMerchantsBill reads the clicked row by cell position, 2 for
            // unionPayno through 11 for createTime, so moving an entry shifts what it shows. The
            // initial tail asks for status 2 created from today, matching the combo's default
            // index, but lacks the end date and order=desc the query button adds.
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
                "unionPayno",
                new string[]
                {
                    "网付号",
                    "true"
                }
            },
            {
                "cashPaytoweb",
                new string[]
                {
                    "现金转网付金额",
                    "true"
                }
            },
            {
                "totalMoney",
                new string[]
                {
                    "总金额",
                    "true"
                }
            },
            {
                "totalCount",
                new string[]
                {
                    "总单据数",
                    "true"
                }
            },
            {
                "mainMoney",
                new string[]
                {
                    "主商户号总金额",
                    "true"
                }
            },
            {
                "viceMoney",
                new string[]
                {
                    "子商户号总金额",
                    "true"
                }
            },
            {
                "name",
                new string[]
                {
                    "员工",
                    "true"
                }
            },
            {
                "state",
                new string[]
                {
                    "支付状态",
                    "true"
                }
            },
            {
                "payTime",
                new string[]
                {
                    "支付时间",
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
            }
        }, false, "/cashierCashTransferPayment/getCashTransferPaymentList", "&storesId=" + storiesId + "&status=2&createTimeBegin="+DateTime.Now.ToString("yyyy-MM-dd")+ "&tradeNo=", 100, Color.White);
            ndgv.topPanel += delegate(Panel panel)
            {
                Panel panel2 = new Panel();
                TextBox textBox = new TextBox();
                textBox.BorderStyle = BorderStyle.None;
                textBox.Width = 110;
                textBox.Dock = DockStyle.Bottom;
                textBox.Name = "tradeNo";
                // Font size is half the parent's height by integer division: a 22-pixel parent
                // gives 11 points here and 10 for the combo (half minus one), and 23 pixels still
                // gives 11. The width is set before this handler is attached, so that assignment
                // does not run it before the text box has a parent.
                textBox.SizeChanged += delegate (object sender, EventArgs e) {
                    textBox.Font = new Font("宋体", textBox.Parent.Height / 2, FontStyle.Regular, GraphicsUnit.Point, 134);
                };
                panel2.Dock = DockStyle.Fill;
                panel2.Controls.Add(GeneralControlUtiles.getLabelPanel(new Point(10, 13), new Size(60, 22), "tradeNoLabel", "网付号", textBox, true));
                ComboBox selectState = new ComboBox();
                selectState.Dock = DockStyle.Bottom;
                selectState.DropDownStyle = ComboBoxStyle.DropDownList;
                selectState.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
                selectState.FormattingEnabled = true;
                selectState.ItemHeight = 16;
                selectState.Items.AddRange(new object[] {
                "所有支付单",
                "未支付",
                "已支付"});
                // Index 2 matches status=2 in the initial tail, so the combo starts out showing
                // the filter the first load used.
                selectState.SelectedIndex = 2;
                selectState.Location = new Point(0, 0);
                selectState.Name = "selectType";
                selectState.Size = new Size(316, 24);
                selectState.TabIndex = 4;
                selectState.SizeChanged += delegate (object sender, EventArgs e) {
                    selectState.Font = new Font("宋体", selectState.Parent.Height / 2 - 1, FontStyle.Regular, GraphicsUnit.Point, 134);
                };
                panel2.Controls.Add(GeneralControlUtiles.getLabelPanel(new Point(195, 13), new Size(60, 22), "statusLabel", "支付状态", selectState, false));
                Panel panel3 = new Panel();
                Label label = new Label();
                // Both pickers keep their default Value, the current date and time, until changed,
                // so a first query with no edits searches from today to tomorrow.
                DateTimePicker beginDateTime = new DateTimePicker();
                DateTimePicker endDateTime = new DateTimePicker();
                panel3.Controls.Add(label);
                panel3.Controls.Add(beginDateTime);
                panel3.Controls.Add(endDateTime);
                panel3.Location = new Point(0, 0);
                panel3.Name = "panelTime";
                panel3.Size = new Size(270, 32);
                panel3.Dock = DockStyle.Fill;
                panel3.TabIndex = 3;
                label.AutoSize = true;
                // The dash sits at x 140, where the begin picker's 140-pixel width ends; the end
                // picker starts at 163, after it.
                label.Location = new Point(140, 5);
                label.Name = "label3";
                label.Size = new Size(17, 12);
                label.TabIndex = 6;
                label.Text = "—";
                beginDateTime.Cursor = Cursors.Arrow;
                beginDateTime.Location = new Point(0, 0);
                beginDateTime.Name = "beginDateTime";
                beginDateTime.Size = new Size(140, 8);
                beginDateTime.TabIndex = 4;
                beginDateTime.SizeChanged += delegate(object sender, EventArgs e)
                {
                    beginDateTime.Font = new Font("宋体", beginDateTime.Parent.Height / 2, FontStyle.Regular, GraphicsUnit.Point, 134);
                };
                endDateTime.Cursor = Cursors.Arrow;
                endDateTime.Location = new Point(163, 0);
                endDateTime.Name = "endDateTime";
                endDateTime.Size = new Size(140, 18);
                endDateTime.TabIndex = 5;
                endDateTime.SizeChanged += delegate(object sender, EventArgs e)
                {
                    endDateTime.Font = new Font("宋体", endDateTime.Parent.Height / 2, FontStyle.Regular, GraphicsUnit.Point, 134);
                };
                panel2.Controls.Add(GeneralControlUtiles.getLabelPanel(new Point(380, 13), new Size(155, 22), "dateRangeLabel", "日期范围", panel3, true));
                // Width is the form's width when this handler runs, so the button sits 100 pixels
                // in from the right edge as it was then.
                Button queryButton = GeneralControlUtiles.getQueryButton(new Point(Width - 100, 40), new Size(72, 28));
                queryButton.Click += delegate(object sender, EventArgs e)
                {
                    string start = beginDateTime.Value.ToString("yyyy-MM-dd");
                    // Only the date part is sent, and the end moves one day forward: picking day D
                    // in both pickers sends createTimeBegin D and createTimeEnd D+1. The text box
                    // value below is percent-encoded by Uri.EscapeDataString so characters such as
                    // & or spaces stay inside tradeNo; storiesId is not encoded.
                    string end = endDateTime.Value.AddDays(1.0).ToString("yyyy-MM-dd");
                    // The combo index doubles as the server status code: 0 sends an empty status
                    // (all bills), 1 means unpaid and 2 means paid. The item order must stay in
                    // step with those codes. The link begins with "&" because the response handler
                    // appends it after the paging parameters.
                    // The link must be replaced before refresh, which rebuilds the request from
                    // it.
                    ndgv.urlRearParamLink = "&storesId=" + storiesId + "&createTimeBegin=" + start + "&createTimeEnd=" + end + "&tradeNo=" + Uri.EscapeDataString(textBox.Text) + "&status=" + ((selectState.SelectedIndex == 0) ? "" : (selectState.SelectedIndex + "")) + "&order=desc";
                    // A new search starts at the first page.
                    ndgv.offset = ndgv.currentPage = 0;
                    ndgv.refresh();
                }; 
                panel2.Controls.Add(queryButton);
                panel.Controls.Add(GeneralControlUtiles.getGroupBox(DockStyle.Fill, new Size(100, 100), "", "现金转网付账单", panel2));
                // Called only after the group box holding every filter control is attached, so
                // those controls are part of the form when asc is initialized for later
                // controlAutoSize calls.
                this.asc.controllInitializeSize(this);
            };

            #region 响应的委托
            // Builds each request as url?limit=L&offset=O followed by the current link, for
            // example ...?limit=20&offset=0&storesId=... on the first page. Only a response whose
            // code equals ResponseParam.responSesucceed passes its rows and total to
            // modifyDGVData; any other code shows the server's msg and does not update the grid.
            ndgv.responseHandler += delegate(string url, string urlRearParamLink, Form form)
            {
                String responseStr = RequestUtiles.getReques(url + "?limit=" + ndgv.limit + "&offset=" + ndgv.offset + urlRearParamLink, form);
                ListOrderDetails listOrderDetails = JsonConvert.DeserializeObject<ListOrderDetails>(responseStr);
                if (listOrderDetails.code == ResponseParam.responSesucceed)
                {
                    ndgv.modifyDGVData(listOrderDetails.rows, listOrderDetails.total);
                }
                else
                {
                    MessageBox.Show(listOrderDetails.msg);
                }
            };
            #endregion

            #region 更改表格数据事件委托
            // Numbering uses the row position on the current page, so every page starts again at
            // 1. The two blue columns are the ones CellClick opens.
            ndgv.actionFormatter += delegate(DataGridViewRowCollection rows)
            {
                int indexIndex = ndgv.getCellIndex("index");
                int unionPaynoIndex = ndgv.getCellIndex("unionPayno");
                int viceMoneyIndex = ndgv.getCellIndex("viceMoney");
                int stateIndex = ndgv.getCellIndex("state");
                for (int i = 0; i < rows.Count; i++)
                {
                    rows[i].Cells[indexIndex].Value = i + 1;
                    rows[i].Cells[unionPaynoIndex].Style.ForeColor = Color.Blue;
                    rows[i].Cells[viceMoneyIndex].Style.ForeColor = Color.Blue;
                    // The code is replaced by text in the cell itself, so the merchants dialog,
                    // which copies cell 9, shows the text. string.Equals(object) matches only
                    // string values: "1" and "2" become unpaid and paid, and anything else, a
                    // non-string 1 included, becomes empty.
                    rows[i].Cells[stateIndex].Value = "1".Equals(rows[i].Cells[stateIndex].Value) ? "未支付" :
                                               "2".Equals(rows[i].Cells[stateIndex].Value) ? "已支付" : "";
                }
            };
            #endregion

            #region 单元格点击
            ndgv.dataGV.CellClick += new DataGridViewCellEventHandler(delegate (Object sender, DataGridViewCellEventArgs e)
            {
                // Header clicks report RowIndex -1, which the checks below turn away before any
                // row is read.
                if ("unionPayno".Equals(ndgv.dataGV.Columns[e.ColumnIndex].DataPropertyName))
                {
                    if (e.RowIndex < 0)
                    {
                        return;
                    }
                    
                    int idIndex = ndgv.getCellIndex("id");
                    DataGridViewRow data = ndgv.dataGV.Rows[e.RowIndex];
                    // The detail form gets the id cell's value as text plus the whole row.
                    CashTransferPaymentOrderBill bill= new CashTransferPaymentOrderBill(ndgv.dataGV.Rows[e.RowIndex].Cells[idIndex].Value.ToString(),data);
                    bill.ShowDialog(this);
                    // ShowDialog does not dispose the form when it closes, so it is disposed here
                    // once the dialog returns.
                    bill.Dispose();

                       
                }else if ("viceMoney".Equals(ndgv.dataGV.Columns[e.ColumnIndex].DataPropertyName)){
                    if (e.RowIndex < 0)
                    {
                        return;
                    }
                    
                    int idIndex = ndgv.getCellIndex("id");
                    DataGridViewRow data = ndgv.dataGV.Rows[e.RowIndex];
                    // Same pattern for viceMoney, opening the per-merchant list that reads this
                    // row by cell position.
                    CashTransferPaymentMerchantsBill merchantsBill = new CashTransferPaymentMerchantsBill(ndgv.dataGV.Rows[e.RowIndex].Cells[idIndex].Value.ToString(), data);

                    merchantsBill.ShowDialog(this);
                    merchantsBill.Dispose();
                }
            });
            #endregion
        }


        protected override void WndProc(ref Message m)
        {
            // Messages with code 163 are dropped first. Any other message reaches the base handler
            // only if its code is not 3 and its WParam is not 61458; matching either one swallows
            // it without default processing.
            if (m.Msg != 163)
            {
                if (m.Msg != 3 && m.WParam != (IntPtr)61458)
                {
                    base.WndProc(ref m);
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);

        }
        /// <summary>
        /// Fixed single border with both boxes off; the window opens maximized and centered, with
        /// its icon loaded from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CashTransferPaymentBill));
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CashTransferPaymentBill";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例收银系统 | 现金转网付账单";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }
    }
}
