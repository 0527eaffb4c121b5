/*
 * Shows the cashier orders linked to one cash-to-online-payment record, whose id arrives in the
 * constructor, in a paged grid with a search bar. The constructor stores the id and hooks Load and
 * SizeChanged. On Load, table() builds the column map and a DataGrideUtile filtered by that id,
 * then attaches its handlers. The top-panel handler builds the trade-number and phone search boxes
 * and the query button. The response handler fetches a page of JSON, the formatter turns stored
 * codes into display text, and a click on a trade number opens the details dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ixdetia.common;
using Ixdetia.constant;
using Ixdetia.dataGride;

namespace Ixdetia.page
{
    public partial class CashTransferPaymentOrderBill : Form
    {
        private DataGridViewRow data;
        private AutoSizeFormClass asc = new AutoSizeFormClass();
        /// <summary>
        /// Every request filters on this id as cashtransferpaymentId, both in the initial parameter
        /// string and after each search rebuilds it.
        /// </summary>
        private String OrderId = "";
        public CashTransferPaymentOrderBill(String OrderId, DataGridViewRow dataGridViewRow)
        {
            data = dataGridViewRow;
            this.OrderId = OrderId;
            InitializeComponent();
            // The grid is built on Load rather than here, so the size and other settings from
            // InitializeComponent are already in place.
            this.Load += this.CashTransferPaymentOrderBill_Load;
            this.SizeChanged += CashTransferPaymentOrderBill_SizeChanged;
        }

        private void table()
        {
            // Keys are data property names and each value pairs a header text with a flag string
            // for DataGrideUtile; columns flagged "false", such as id and createTime, are still
            // read later through getCellIndex.
            Dictionary<string, string[]> dic = new Dictionary<string, string[]>(){
                { "index" ,new string[]{ "序号" ,"true"}},
                { "id" ,new string[]{ "id" ,"false"}},
                { "tradeNo" ,new string[]{ "流水号" ,"true"}},
                { "unionNo" ,new string[]{ "网付号" ,"true"}},
                { "memberName" ,new string[]{ "会员名" ,"true"}},
                { "memberPhone" ,new string[]{ "手机号" ,"true"}},
                { "shouldMoney" ,new string[]{ "应收金额" ,"true"}},
                { "actualMoney" ,new string[]{ "实收金额" ,"true"}},
                { "fallbackMoney" ,new string[]{ "找零金额" ,"true"}},
                { "discountMoney" ,new string[]{ "折扣金额" ,"true"}},
                { "salesNum" ,new string[]{ "销售数量" ,"true"}},
                { "returnTotalNum" ,new string[]{ "退单数量" ,"false"}},
                { "returnMoney" ,new string[]{ "退单金额" ,"false"}},
                { "payMethod" ,new string[]{ "支付方式" ,"true"}},
                { "payTime" ,new string[]{ "支付时间" ,"true"}},
                { "status" ,new string[]{ "支付状态" ,"true"}},
                { "orderType" ,new string[]{ "价单类型" ,"true"}},
                { "totalPurchasePrice" ,new string[]{ "进价" ,"false"}},
                { "createTime" ,new string[]{ "创建时间" ,"false"}}
            };
            // The initial parameter string filters only by the record id; the query button later
            // replaces the whole string.
            DataGrideUtile ndgv = new DataGrideUtile(this, dic, false, "/cashierCashTransferPayment/getCashTransferPaymentCashierOrderList", "&cashtransferpaymentId=" + OrderId, 100, Color.White);
            //顶部菜单栏设计
            ndgv.topPanel += (Panel panel) =>
            {
                Panel containerPanel = new Panel();
                TextBox tradeNoTextBox = new TextBox();
                tradeNoTextBox.BorderStyle = BorderStyle.None;
                tradeNoTextBox.Width = 110;
                tradeNoTextBox.Dock = DockStyle.Bottom;
                tradeNoTextBox.Name = "tradeNo";
                // The font follows the parent's height with integer division, so a 22 px tall
                // parent gives an 11-point font.
                tradeNoTextBox.SizeChanged += (object sender, EventArgs e) =>
                {
                    tradeNoTextBox.Font = new Font("宋体", tradeNoTextBox.Parent.Height / 2, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                };
                TextBox memberPhoneTextBox = new TextBox();
                memberPhoneTextBox.BorderStyle = BorderStyle.None;
                memberPhoneTextBox.Width = 110;
                memberPhoneTextBox.Dock = DockStyle.Bottom;
                memberPhoneTextBox.Name = "memberPhone";
                memberPhoneTextBox.SizeChanged += (object sender, EventArgs e) =>
                {
                    memberPhoneTextBox.Font = new Font("宋体", memberPhoneTextBox.Parent.Height / 2, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                };
                containerPanel.Dock = DockStyle.Fill;
                //流水号
                containerPanel.Controls.Add(GeneralControlUtiles.getLabelPanel(new Point(10, 13), new Size(60, 22), "tradeNoLabel", "流水号", tradeNoTextBox, true));
                //手机号
                containerPanel.Controls.Add(GeneralControlUtiles.getLabelPanel(new Point(195, 13), new Size(60, 22), "memberPhoneLabel", "手机号", memberPhoneTextBox, true));
                //按钮
                Button submitButton = GeneralControlUtiles.getQueryButton(new Point(this.Width - 100, 30), new Size(72, 28));
                submitButton.Click += (object sender, EventArgs e) =>
                {
                    // The whole parameter string is rebuilt rather than appended, and the id is
                    // re-added so a search stays within this record. EscapeDataString keeps
                    // characters such as & or spaces in the input from breaking the query. Empty
                    // boxes send "&tradeNo=&memberPhone=".
                    ndgv.urlRearParamLink = "&tradeNo=" + Uri.EscapeDataString(tradeNoTextBox.Text) + "&memberPhone=" + Uri.EscapeDataString(memberPhoneTextBox.Text) + "&cashtransferpaymentId=" + OrderId;
                    // A new search starts at the first page.
                    ndgv.offset = ndgv.currentPage = 0;
                    ndgv.refresh();
                };
                containerPanel.Controls.Add(submitButton);
                panel.Controls.Add(GeneralControlUtiles.getGroupBox(DockStyle.Fill, new Size(100, 100), "", "现金转网上支付门店账单", containerPanel));
                // Called only after all search controls have been added to the panel.
                asc.controllInitializeSize(this);
            };
            //响应获取表格的数据
            ndgv.responseHandler += (String url, String urlRearParamLink, Form form) =>
            {

                // Builds url?limit=L&offset=O and then the current parameter string, so paging
                // values always come before the filters.
                String responseStr = RequestUtiles.getReques(url + "?limit=" + ndgv.limit + "&offset=" + ndgv.offset + urlRearParamLink, form);
                ListOrderDetails listOrderDetails = Newtonsoft.Json.JsonConvert.DeserializeObject<ListOrderDetails>(responseStr);
                // On success the rows and total go to the grid; otherwise the server message is
                // shown and this handler leaves the grid unchanged.
                if (listOrderDetails.code == ResponseParam.responSesucceed)
                {
                    ndgv.modifyDGVData(listOrderDetails.rows, listOrderDetails.total);
                }
                else
                {
                    MessageBox.Show(listOrderDetails.msg);
                }

            };
            //设置数据格式化
            ndgv.actionFormatter += (DataGridViewRowCollection rows) =>
            {
                // Indexes are looked up by property name on each formatting pass, so column order
                // in the map does not matter.
                int index = ndgv.getCellIndex("index");
                int orderTypeIndex = ndgv.getCellIndex("orderType");
                int statusIndex = ndgv.getCellIndex("status");
                int payMethodIndex = ndgv.getCellIndex("payMethod");
                int createTimeIndex = ndgv.getCellIndex("createTime");
                int payTimeIndex = ndgv.getCellIndex("payTime");
                int tradeNoIndex = ndgv.getCellIndex("tradeNo");
                for (int i = 0; i < rows.Count; i++)
                {
                    // Status and pay method are parsed before their cells are overwritten with
                    // text; a null or non-numeric cell makes int.Parse throw.
                    int status = int.Parse(rows[i].Cells[statusIndex].Value.ToString());
                    int payMethod = int.Parse(rows[i].Cells[payMethodIndex].Value.ToString());
                    // Numbering follows the row's position in the current rows, so it restarts at
                    // 1 for each loaded page.
                    rows[i].Cells[index].Value = (i + 1);
                    rows[i].Cells[tradeNoIndex].Style.ForeColor = Color.Blue;
                    // Only "0" means retail (零售); any other value shows as member (会员).
                    rows[i].Cells[orderTypeIndex].Value = ("0".Equals(rows[i].Cells[orderTypeIndex].Value.ToString()) ? "零售" : "会员");
                    // Codes 0 to 3 map to labels, for example 2 gives 已支付，部分退单; any other code
                    // shows as an empty cell.
                    rows[i].Cells[statusIndex].Value = (status == 0 ? "未支付" : (status == 1 ? "已支付" :
                         (status == 2 ? "已支付，部分退单" :
                         (status == 3 ? "已支付，全部退单" : ""))));
                    // Codes 1001 to 1008 map to method names, for example 1004 gives 微信; an
                    // unknown code shows as an empty cell.
                    rows[i].Cells[payMethodIndex].Value = (payMethod == 1001 ? "现金" : (payMethod == 1002 ? "银行卡" : (payMethod == 1003 ? "支付宝" : (payMethod == 1004 ? "微信" : (payMethod == 1005 ? "网上支付"
                    : (payMethod == 1006 ? "积分支付" : (payMethod == 1007 ? "小程序支付" : (payMethod == 1008 ? "余额支付" : ""))))))));
                    // A row with no pay time shows its create time in that column instead.
                    if (rows[i].Cells[payTimeIndex].Value == null)
                        rows[i].Cells[payTimeIndex].Value = rows[i].Cells[createTimeIndex].Value;
                }
            };
            //DataGride表单单击事件
            ndgv.dataGV.CellClick += (Object sender, DataGridViewCellEventArgs e) =>
            {
                // Only the trade-number column reacts, matching the blue text the formatter gives
                // those cells.
                if ("tradeNo".Equals(ndgv.dataGV.Columns[e.ColumnIndex].DataPropertyName))
                {
                    if (e.RowIndex < 0)//判断是否是行头
                    {
                        return;
                    }
                    int idIndex = ndgv.getCellIndex("id");
                    DataGridViewRow dataGridViewRow = ndgv.dataGV.Rows[e.RowIndex];
                    // The order id is taken from the id column and passed together with the
                    // clicked row.
                    CashierOrderBillDetails cashierOrderBillDetails = new CashierOrderBillDetails(ndgv.dataGV.Rows[e.RowIndex].Cells[idIndex].Value.ToString(), dataGridViewRow);
                    cashierOrderBillDetails.ShowDialog(this);
                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // disposed here after the dialog returns.
                    cashierOrderBillDetails.Dispose();
                }
            };
        }

        private void CashTransferPaymentOrderBill_SizeChanged(object sender, EventArgs e)
        {
            // Rescales the controls on every size change of the form.
            asc.controlAutoSize(this);
        }

        private void CashTransferPaymentOrderBill_Load(object sender, EventArgs e)
        {
            table();
        }
    }
}
