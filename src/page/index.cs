using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

using Ixdetia.dataGride;
using Ixdetia.common;
using Ixdetia.constant;
using Ixdetia.jsonModel.entity;

namespace Ixdetia.page
{
    /// <summary>
    /// 收银主界面：打开入库信息和现金转网付账单，扫码后用电子秤称重，称重结果加入销售列表
    /// </summary>
    public class index : Form
    {
        private TextBox scanTextBox = new TextBox();
        private DataGridView saleList = new DataGridView();
        //等待称重的商品
        private GoodsEntity weighingGoods = null;

        public index()
        {
            Button storageButton = GeneralControlUtiles.getCustomyButton("storageBtn", "入库信息", new Point(10, 15), Color.FromArgb(0, 153, 203), new Size(110, 30));
            storageButton.Click += delegate (object sender, EventArgs e)
            {
                new Storage().Show(this);
            };
            Button billButton = GeneralControlUtiles.getCustomyButton("billBtn", "现金转网付账单", new Point(130, 15), Color.FromArgb(0, 153, 203), new Size(130, 30));
            billButton.Click += delegate (object sender, EventArgs e)
            {
                new CashTransferPaymentBill().Show(this);
            };
            scanTextBox.Name = "scanTextBox";
            scanTextBox.Dock = DockStyle.Fill;
            scanTextBox.KeyDown += delegate (object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    string text = scanTextBox.Text;
                    scanTextBox.Text = "";
                    scanTextBoxTextContentJudge(text);
                }
            };

            Panel topPanel = new Panel();
            topPanel.Dock = DockStyle.Top;
            topPanel.Height = 60;
            topPanel.Controls.Add(storageButton);
            topPanel.Controls.Add(billButton);
            topPanel.Controls.Add(GeneralControlUtiles.getLabelPanel(new Point(280, 15), new Size(60, 30), "scanLabel", "商品条码", scanTextBox, true));

            saleList.Name = "saleList";
            saleList.Dock = DockStyle.Fill;
            saleList.AllowUserToAddRows = false;
            saleList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            saleList.BackgroundColor = Color.White;
            saleList.ReadOnly = true;
            saleList.RowHeadersVisible = false;
            saleList.Columns.Add("goodsName", "商品名称");
            saleList.Columns.Add("weight", "重量");
            saleList.Columns.Add("price", "单价");
            saleList.Columns.Add("money", "金额");

            Controls.Add(saleList);
            Controls.Add(topPanel);
            BackColor = Color.White;
            ClientSize = new Size(900, 560);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "示例收银系统 | 收银台";
        }

        /// <summary>
        /// 扫码框内容判断：没有等待称重的商品时为条码，查询商品并打开电子秤；
        /// 否则为电子秤交回的重量，加入销售列表
        /// </summary>
        public void scanTextBoxTextContentJudge(string text)
        {
            if (text.Trim().Length == 0)
            {
                MessageBox.Show("请扫描商品条码");
                return;
            }
            if (weighingGoods == null)
            {
                JObject reply = JObject.Parse(RequestUtiles.getReques("/goods/getGoodsByBarcode?barcode=" + Uri.EscapeDataString(text.Trim()) + "&storesId=" + LoginUserParam.storesId, this));
                if ((int)reply["code"] != ResponseParam.responSesucceed)
                {
                    MessageBox.Show((string)reply["msg"]);
                    return;
                }
                weighingGoods = reply["data"].ToObject<GoodsEntity>();
                RedElectronicScale scale = new RedElectronicScale(weighingGoods.name, double.Parse(weighingGoods.retailPrice));
                if (scale.IsDisposed)
                {
                    weighingGoods = null;
                    return;
                }
                scale.FormClosed += delegate (object sender, FormClosedEventArgs e)
                {
                    weighingGoods = null;
                };
                scale.Show(this);
                return;
            }
            double price = double.Parse(weighingGoods.retailPrice);
            saleList.Rows.Add(weighingGoods.name, text, weighingGoods.retailPrice, Math.Round(price * double.Parse(text), 2));
            weighingGoods = null;
        }
    }
}
