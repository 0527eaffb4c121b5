/*
 * Drives the cash-to-online bill screens through their controls. Each test logs in as cashier 1,
 * opens the main window, clicks its bill button and takes the single CashTransferPaymentBill
 * window that window owns, then compares grid columns with fixed store data. Cell clicks in that
 * grid open the order list, the order details or the sub-merchant window, and each check runs in
 * the callback passed with the click that opens its window. Every test body is wrapped in Ui.Run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ixdetia.page;
using Xunit;

namespace Ixdetia.Tests
{
    public class BillTests
    {
        /// <summary>The cash-to-online bills of store 1, as the main window opens them.</summary>
        static DataGridView OpenBills(out CashTransferPaymentBill bills)
        {
            PosServer.LogInCashier1();
            index main = new index();
            main.Show();
            Ui.Find<Button>(main, "billBtn").PerformClick();
            // Single() fails the test if the bill button opened no bill window or more than one.
            bills = main.OwnedForms.OfType<CashTransferPaymentBill>().Single();
            return Ui.LoadedGrid(bills);
        }

        static void Click(DataGridView grid, string column, int row)
        {
            // The column index is looked up by name at click time, so reordering the grid's
            // columns does not break the tests.
            Ui.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(grid.Columns[column].Index, row));
        }

        static void OpenOrders(Action<CashTransferPaymentOrderBill, DataGridView> check)
        {
            DataGridView grid = OpenBills(out CashTransferPaymentBill bills);
            // A click on the bill number of the first row opens the order list; the check receives
            // that window together with its loaded grid.
            Ui.Opens<CashTransferPaymentOrderBill>(() => Click(grid, "unionPayno", 0), orders => check(orders, Ui.LoadedGrid(orders)));
        }

        [Fact]
        public void BillListShowsTodaysPaidBillsAndFilters()
        {
            Ui.Run(() =>
            {
                DataGridView grid = OpenBills(out CashTransferPaymentBill bills);
                // With the default filter only today's paid bill WF0001 is listed, and its count
                // of 8 matches the eight orders checked in the order list below.
                Assert.Equal(new[] { "WF0001" }, Ui.Column(grid, "unionPayno"));
                Assert.Equal(new[] { "已支付" }, Ui.Column(grid, "state"));
                Assert.Equal(new[] { "8" }, Ui.Column(grid, "totalCount"));

                // Selecting index 1 and moving the start date six days back should list the week's
                // unpaid bills, WF0002 and WF0004.
                Ui.Find<ComboBox>(bills, "selectType").SelectedIndex = 1;
                Ui.Find<DateTimePicker>(bills, "beginDateTime").Value = DateTime.Today.AddDays(-6);
                Ui.Find<Button>(bills, "QueryButton").PerformClick();
                Assert.Equal(new[] { "WF0002", "WF0004" }, Ui.Column(grid, "unionPayno"));
                Assert.Equal(new[] { "未支付", "未支付" }, Ui.Column(grid, "state"));

                // Index 0 with the end date set to yesterday keeps the week-old start, so today's
                // WF0001 drops out and WF0003 and WF0004 remain.
                Ui.Find<ComboBox>(bills, "selectType").SelectedIndex = 0;
                Ui.Find<DateTimePicker>(bills, "endDateTime").Value = DateTime.Today.AddDays(-1);
                Ui.Find<Button>(bills, "QueryButton").PerformClick();
                Assert.Equal(new[] { "WF0003", "WF0004" }, Ui.Column(grid, "unionPayno"));
            });
        }

        [Fact]
        public void BillOrdersShowStatusPayMethodAndOrderTypeWords()
        {
            Ui.Run(() => OpenOrders((orders, grid) =>
            {
                // Eight orders, LS0001 to LS0008, each with a different pay method; pay method and
                // status are expected as words in the grid.
                Assert.Equal(Enumerable.Range(1, 8).Select(i => "LS000" + i), Ui.Column(grid, "tradeNo"));
                Assert.Equal(new[] { "现金", "银行卡", "支付宝", "微信", "网上支付", "积分支付", "小程序支付", "余额支付" }, Ui.Column(grid, "payMethod"));
                Assert.Equal(new[] { "已支付", "已支付", "已支付，部分退单", "已支付，全部退单", "已支付", "已支付", "未支付", "已支付" }, Ui.Column(grid, "status"));
                Assert.Equal(new[] { "零售", "会员" }, Ui.Column(grid, "orderType").Take(2));
                Assert.All(Ui.Column(grid, "unionNo"), unionNo => Assert.Equal("WF0001", unionNo));
                // Row 6 is LS0007, the one order still expected as 未支付; its pay time must equal
                // its creation time, 09:35:00.
                DataGridViewRow unpaid = grid.Rows[6];
                Assert.Equal(unpaid.Cells["createTime"].Value, unpaid.Cells["payTime"].Value);
                Assert.EndsWith("09:35:00", unpaid.Cells["payTime"].Value + "");

                // Filtering by a member phone should leave only that member's two orders.
                Ui.Find<TextBox>(orders, "memberPhone").Text = "13900000002";
                Ui.Find<Button>(orders, "QueryButton").PerformClick();
                Assert.Equal(new[] { "LS0004", "LS0008" }, Ui.Column(grid, "tradeNo"));
            }));
        }

        [Fact]
        public void CashierOrderDetailsShowTheOrderAndItsLines()
        {
            Ui.Run(() => OpenOrders((orders, grid) => Ui.Opens<CashierOrderBillDetails>(() => Click(grid, "tradeNo", 0), details =>
            {
                // LS0001 is expected as cash and paid with 30.00 due, the sum of its two lines,
                // 16.00 + 14.00.
                Assert.Equal(new[] { "LS0001", "现金", "已支付", "30.00" }, new[] { "tradeNo", "payMethod", "status", "shouldMoney" }.Select(name => Ui.Find<Label>(details, name).Text));
                DataGridView lines = Ui.LoadedGrid(details);
                Assert.Equal(new[] { "苹果", "牛奶" }, Ui.Column(lines, "commodityName"));
                Assert.Equal(new[] { "16.00", "14.00" }, Ui.Column(lines, "totalPrice"));
                Assert.Equal(new[] { "自营", "入驻" }, Ui.Column(lines, "model"));
            })));
        }

        [Fact]
        public void BillSubMerchantLinesShowWithTheBill()
        {
            Ui.Run(() =>
            {
                DataGridView grid = OpenBills(out CashTransferPaymentBill bills);
                // A click on the sub-merchant amount column, rather than the bill number, opens
                // the merchants window for the same bill.
                Ui.Opens<CashTransferPaymentMerchantsBill>(() => Click(grid, "viceMoney", 0), merchants =>
                {
                    Assert.Equal(new[] { "WF0001", "已支付", "35.50" }, new[] { "unionPayno", "state", "viceMoney" }.Select(name => Ui.Find<Label>(merchants, name).Text));
                    DataGridView lines = Ui.LoadedGrid(merchants);
                    Assert.Equal(new[] { "M1001", "M1002" }, Ui.Column(lines, "merchants"));
                    Assert.Equal(new[] { "一号店", "一号店" }, Ui.Column(lines, "storesName"));
                    // The index column numbers the lines from 1.
                    Assert.Equal(new[] { "1", "2" }, Ui.Column(lines, "index"));
                });
            });
        }
    }
}
