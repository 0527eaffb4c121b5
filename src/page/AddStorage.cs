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
    /// 新增入库单：供应商、单据类型、备注和商品行（条码、数量、进价）。
    /// 关闭后重新打开入库信息，属主不变。
    /// </summary>
    public class AddStorage : Form
    {
        private TextBox supplier = new TextBox();
        private ComboBox voucher = new ComboBox();
        private TextBox remark = new TextBox();
        private DataGridView details = new DataGridView();

        public AddStorage()
        {
            supplier.Name = "supplier";
            supplier.Dock = DockStyle.Fill;
            voucher.Name = "voucher";
            voucher.Dock = DockStyle.Fill;
            voucher.DropDownStyle = ComboBoxStyle.DropDownList;
            voucher.Items.AddRange(new object[] { "收货单", "退货单" });
            voucher.SelectedIndex = 0;
            remark.Name = "remark";
            remark.Dock = DockStyle.Fill;

            Panel topPanel = new Panel();
            topPanel.Dock = DockStyle.Top;
            topPanel.Height = 60;
            topPanel.Controls.Add(GeneralControlUtiles.getLabelPanel(new Point(10, 15), new Size(60, 24), "supplierLabel", "供应商", supplier, true));
            topPanel.Controls.Add(GeneralControlUtiles.getLabelPanel(new Point(200, 15), new Size(60, 24), "voucherLabel", "单据类型", voucher, false));
            topPanel.Controls.Add(GeneralControlUtiles.getLabelPanel(new Point(390, 15), new Size(60, 24), "remarkLabel", "备注", remark, true));
            Button saveButton = GeneralControlUtiles.getCustomyButton("saveBtn", "保存", new Point(600, 15), Color.FromArgb(0, 153, 203), new Size(72, 28));
            saveButton.Click += saveButton_Click;
            topPanel.Controls.Add(saveButton);

            details.Name = "details";
            details.Dock = DockStyle.Fill;
            details.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            details.BackgroundColor = Color.White;
            details.Columns.Add("barcode", "商品条码");
            details.Columns.Add("num", "数量");
            details.Columns.Add("purchase_price", "进价");

            Controls.Add(details);
            Controls.Add(topPanel);
            BackColor = Color.White;
            ClientSize = new Size(700, 400);
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "示例收银系统 | 新增入库单";
            FormClosed += delegate (object sender, FormClosedEventArgs e)
            {
                Storage storage = new Storage();
                storage.Owner = Owner;
                storage.Show();
            };
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            details.EndEdit();
            List<object> lines = new List<object>();
            foreach (DataGridViewRow row in details.Rows)
            {
                string barcode = (row.Cells["barcode"].Value + "").Trim();
                decimal num, price;
                if (barcode.Length > 0 && decimal.TryParse(row.Cells["num"].Value + "", out num) && decimal.TryParse(row.Cells["purchase_price"].Value + "", out price))
                {
                    lines.Add(new { barcode = barcode, num = num, purchase_price = price });
                }
            }
            if (lines.Count == 0)
            {
                MessageBox.Show("请填写商品条码、数量和进价");
                return;
            }
            string json = JsonConvert.SerializeObject(new
            {
                storesId = LoginUserParam.storesId,
                employeesId = LoginUserParam.id,
                supplier = supplier.Text,
                voucher = voucher.SelectedIndex + 1,
                remark = remark.Text,
                details = lines
            });
            PageUtil reply = JsonConvert.DeserializeObject<PageUtil>(RequestUtiles.postReques("/storage/add", json, "application/json; charset=UTF-8", this));
            if (reply.code == ResponseParam.responSesucceed)
            {
                MessageBox.Show("保存成功");
                Close();
            }
            else
            {
                MessageBox.Show(reply.msg);
            }
        }
    }
}
