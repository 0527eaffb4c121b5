using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;

using Ixdetia.dataGride;
using Ixdetia.common;
using Ixdetia.constant;

namespace Ixdetia.page
{
    /// <summary>
    /// 收银订单详情：头部取自订单列表的行，明细按订单 id 查询
    /// </summary>
    public class CashierOrderBillDetails : Form
    {
        private DataGridViewRow data;
        private AutoSizeFormClass asc = new AutoSizeFormClass();
        private string OrderId = "";

        public CashierOrderBillDetails(string OrderId, DataGridViewRow dataGridViewRow)
        {
            this.data = dataGridViewRow;
            this.OrderId = OrderId;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(917, 518);
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "示例收银系统 | 收银订单详情";
            this.Load += CashierOrderBillDetails_Load;
            this.SizeChanged += CashierOrderBillDetails_SizeChanged;
        }

        private void table()
        {
            Dictionary<string, string[]> heads = new Dictionary<string, string[]> {
                { "index", new string[]{"序号","true" } },
                { "id", new string[]{ "id","false"} },
                { "barcode", new string[]{"条码","true"} },
                { "commodityName", new string[]{ "商品名称","true"} },
                { "commodityNum", new string[]{ "数量", "true"} },
                { "price", new string[]{ "单价", "true"} },
                { "totalPrice", new string[]{"金额","true" } },
                { "returnCommodityNum", new string[]{ "退货数量", "true"} },
                { "unit", new string[]{ "单位", "true"} },
                { "specifications", new string[]{ "规格", "true"} },
                { "model", new string[]{ "商品模式", "true"} }
            };

            DataGrideUtile ndgv = new DataGrideUtile(this, heads, false, "/cashierOrder/getCashierOrderDetailList", "&orderId=" + OrderId, 150, Color.White);
            ndgv.topPanel += delegate (Panel panel)
            {
                Panel PanelDJ = new Panel();
                PanelDJ.Dock = DockStyle.Fill;
                // 表头字段取订单列表行中同名列已格式化的文字
                string[,] fields = {
                    { "流水号：", "tradeNo" }, { "会员名：", "memberName" }, { "手机号：", "memberPhone" }, { "应收金额：", "shouldMoney" },
                    { "实收金额：", "actualMoney" }, { "找零金额：", "fallbackMoney" }, { "折扣金额：", "discountMoney" }, { "支付方式：", "payMethod" },
                    { "支付状态：", "status" }, { "支付时间：", "payTime" }
                };
                for (int i = 0; i < fields.GetLength(0); i++)
                {
                    Label caption = new Label();
                    caption.AutoSize = true;
                    caption.Location = new Point(16 + 220 * (i % 4), 10 + 30 * (i / 4));
                    caption.Text = fields[i, 0];
                    Label value = new Label();
                    value.AutoSize = true;
                    value.Location = new Point(106 + 220 * (i % 4), 10 + 30 * (i / 4));
                    value.Name = fields[i, 1];
                    value.Text = data.Cells[fields[i, 1]].Value + "";
                    PanelDJ.Controls.Add(value);
                    PanelDJ.Controls.Add(caption);
                }
                panel.Controls.Add(GeneralControlUtiles.getGroupBox(DockStyle.Fill, new Size(100, 100), "", "详细信息", PanelDJ));
                asc.controllInitializeSize(this);
            };

            ndgv.responseHandler += delegate (string url, string urlRearParamLink, Form form)
            {
                string str = RequestUtiles.getReques(url + "?limit=" + ndgv.limit + "&offset=" + ndgv.offset + urlRearParamLink, form);
                ListOrderDetails listOrderDetails = JsonConvert.DeserializeObject<ListOrderDetails>(str);
                if (listOrderDetails.code == ResponseParam.responSesucceed)
                {
                    ndgv.modifyDGVData(listOrderDetails.rows, listOrderDetails.total);
                }
                else
                {
                    MessageBox.Show(listOrderDetails.msg);
                }
            };

            ndgv.actionFormatter += delegate (DataGridViewRowCollection rows)
            {
                int index = ndgv.getCellIndex("index");
                int model = ndgv.getCellIndex("model");
                for (int i = 0; i < rows.Count; i++)
                {
                    rows[i].Cells[index].Value = (i + 1);
                    rows[i].Cells[model].Value = "2".Equals(rows[i].Cells[model].Value + "") ? "入驻" : "自营";
                }
            };
        }

        private void CashierOrderBillDetails_Load(object sender, EventArgs e)
        {
            table();
        }

        private void CashierOrderBillDetails_SizeChanged(object sender, EventArgs e)
        {
            asc.controlAutoSize(this);
        }
    }
}
