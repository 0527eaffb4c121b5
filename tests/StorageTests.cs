/*
 * Tests the stock-in screens against store data: the Storage list with paging and search, the
 * StorageDetails window with its lines and picture links, and AddStorage saving a receipt.
 * OpenList logs in as cashier 1 and shows the list owned by a new main window. The add test
 * instead logs in as cashier 2 and reaches the list through the main window's button, so the saved
 * receipt appears in that store's list. Search and Page wrap the query box and the page labels, so
 * each test reads as steps with their expected rows and messages.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ixdetia.page;
using Xunit;

namespace Ixdetia.Tests
{
    public class StorageTests
    {
        /// <summary>The stock-in list of store 1 (12 receipts, RK0001 to RK0012), as the main window opens it.</summary>
        static DataGridView OpenList(out Storage storage)
        {
            PosServer.LogInCashier1();
            storage = new Storage();
            storage.Show(new index());
            return Ui.LoadedGrid(storage);
        }

        static void Search(Storage storage, string text)
        {
            Ui.Find<TextBox>(storage, "strCommon").Text = text;
            Ui.Find<Button>(storage, "QueryButton").PerformClick();
        }

        static string Page(Form form)
        {
            // Current and total page joined as one string, for example 1/2.
            return Ui.Find<Label>(form, "pageCurrent").Text + "/" + Ui.Find<Label>(form, "pageCount").Text;
        }

        [Fact]
        public void StockInListShowsPagesNewestFirstWithStatusWords()
        {
            Ui.Run(() =>
            {
                DataGridView grid = OpenList(out Storage storage);
                // Twelve receipts at ten per page give two pages; page 1 holds RK0012 down to
                // RK0003, newest first.
                Assert.Equal("1/2", Page(storage));
                Assert.Equal(Enumerable.Range(3, 10).Reverse().Select(i => "RK" + i.ToString("0000")), Ui.Column(grid, "indent"));
                // The index column numbers the rows 1 to 10 on each page.
                Assert.Equal(Enumerable.Range(1, 10).Select(i => i + ""), Ui.Column(grid, "index"));
                Assert.Equal(new[] { "收货单", "退货单" }, Ui.Column(grid, "voucher").Take(2));
                Assert.Equal(new[] { "未审核", "已审核" }, Ui.Column(grid, "isverify").Skip(1).Take(2));

                // Next shows the remaining two receipts on page 2.
                Ui.Find<Button>(storage, "nextBtn").PerformClick();
                Assert.Equal(new[] { "RK0002", "RK0001" }, Ui.Column(grid, "indent"));
                Assert.Equal("2/2", Page(storage));
                // Last on the last page only gives a message; prev then shows ten rows again, and
                // first on page 1 gives the second message.
                Ui.Find<Button>(storage, "lastBtn").PerformClick();
                Ui.Find<Button>(storage, "prevBtn").PerformClick();
                Assert.Equal(10, grid.RowCount);
                Ui.Find<Button>(storage, "firstBtn").PerformClick();
                Assert.Equal(new[] { "已是末页", "已是首页" }, Ui.Messages);
            });
        }

        [Fact]
        public void SearchFromALaterPageShowsTheFirstPageOfItsResults()
        {
            Ui.Run(() =>
            {
                DataGridView grid = OpenList(out Storage storage);
                Ui.Find<Button>(storage, "nextBtn").PerformClick();
                // A search made from page 2 must start again on page 1: RK000 matches RK0001 to
                // RK0009, nine rows on one page.
                Search(storage, "RK000");
                Assert.Equal("1/1", Page(storage));
                Assert.Equal(9, grid.RowCount);
                // A goods name is searched as well; two receipts contain this one.
                Search(storage, "香蕉");
                Assert.Equal(new[] { "RK0009", "RK0001" }, Ui.Column(grid, "indent"));
            });
        }

        [Fact]
        public void EmptySearchResultIsItsOwnLastPage()
        {
            Ui.Run(() =>
            {
                DataGridView grid = OpenList(out Storage storage);
                // With no matches the page count is 0 while the current page stays 1, so last and
                // next both refuse, each with its own message.
                Search(storage, "没有这个");
                Assert.Equal(0, grid.RowCount);
                Ui.Find<Button>(storage, "lastBtn").PerformClick();
                Ui.Find<Button>(storage, "nextBtn").PerformClick();
                Assert.Equal(new[] { "已是末页", "已是最后一页" }, Ui.Messages);
                Assert.Equal("1/0", Page(storage));
            });
        }

        [Fact]
        public void DetailsShowTheHeaderTheLinesAndOneLinkAPicture()
        {
            Ui.Run(() =>
            {
                DataGridView grid = OpenList(out Storage storage);
                // details finds the receipt's row by its number, clicks its indent cell and runs
                // the check on the details window that opens.
                Action<string, Action<StorageDetails>> details = (indent, check) => Ui.Opens(
                    () => Ui.Raise(grid, "OnCellClick", new DataGridViewCellEventArgs(grid.Columns["indent"].Index, Ui.Column(grid, "indent").IndexOf(indent))),
                    check);

                details("RK0007", form =>
                {
                    // RK0007 is a 退货单 of 24.00, still 未审核, with a single line of the same price.
                    Assert.Equal(new[] { "RK0007", "一号店", "张三", "退货单", "24.00", "未审核" }, new[] { "indent", "stores", "employees", "voucher", "total_prices", "isverify" }.Select(name => Ui.Find<Label>(form, name).Text));
                    DataGridView lines = Ui.LoadedGrid(form);
                    Assert.Equal(new[] { "矿泉水" }, Ui.Column(lines, "commodity"));
                    Assert.Equal(new[] { "24.00" }, Ui.Column(lines, "item_price"));
                    Assert.Equal(new[] { "自营" }, Ui.Column(lines, "model"));
                    // The links share the name images; sorted by left edge, the first must end
                    // before the second starts, so they do not overlap.
                    Label[] links = form.Controls.Find("images", true).Cast<Label>().OrderBy(link => link.Left).ToArray();
                    Assert.Equal(new[] { "图片1", "图片2" }, links.Select(link => link.Text));
                    Assert.True(links[0].Right <= links[1].Left);
                    // each click downloads the picture again, more times than there are connections
                    for (int i = 0; i < 2; i++)
                    {
                        Ui.Opens<ImageShow>(() => Ui.Raise(links[0], "OnClick", EventArgs.Empty), picture => { });
                    }
                    Ui.Opens<ImageShow>(() => Ui.Raise(links[1], "OnClick", EventArgs.Empty), picture =>
                    {
                        // The picture window is owned by the details window, and the image must be
                        // 160 by 100 with a light grey pixel at (2, 2).
                        Assert.Same(form, picture.Owner);
                        System.Drawing.Bitmap image = (System.Drawing.Bitmap)Ui.Find<PictureBox>(picture).Image;
                        Assert.Equal(new System.Drawing.Size(160, 100), image.Size);
                        Assert.Equal(System.Drawing.Color.FromArgb(224, 224, 224).ToArgb(), image.GetPixel(2, 2).ToArgb());
                    });
                });
                DataGridViewCell pictures = grid.Rows[Ui.Column(grid, "indent").IndexOf("RK0007")].Cells["putin_strageimage"];
                // Doubling every @ and appending one more adds empty entries between and after the
                // picture paths; the details window must still show exactly two links.
                pictures.Value = (pictures.Value + "").Replace("@", "@@") + "@";
                details("RK0007", form => Assert.Equal(new[] { "图片1", "图片2" }, form.Controls.Find("images", true).Select(link => link.Text)));
                // RK0004 has one picture and RK0012 none, so for RK0012 no link control is
                // created.
                details("RK0004", form => Assert.Equal(new[] { "图片1" }, form.Controls.Find("images", true).Select(link => link.Text)));
                details("RK0012", form => Assert.Empty(form.Controls.Find("images", true)));
            });
        }

        [Fact]
        public void AddedReceiptShowsInTheListAndAnEmptyOneIsRefused()
        {
            Ui.Run(() =>
            {
                // Cashier 2 belongs to another store, whose list holds three receipts once this
                // one is saved.
                Assert.True(PosServer.LogIn("cashier2", "654321"));
                index main = new index();
                main.Show();
                Ui.Find<Button>(main, "storageBtn").PerformClick();
                Storage storage = main.OwnedForms.OfType<Storage>().Single();
                Ui.LoadedGrid(storage);
                // Add closes the list and opens AddStorage owned by the main window; it is found
                // among the open forms, not the list's owned forms.
                Ui.Find<Button>(storage, "addBnt").PerformClick();
                AddStorage add = Application.OpenForms.OfType<AddStorage>().Single();
                Assert.True(storage.IsDisposed);
                Assert.Same(main, add.Owner);

                DataGridView lines = Ui.Find<DataGridView>(add, "details");
                // A line without a quantity is refused with a message and the form stays open.
                lines.Rows.Add("6904", "", "35");
                Ui.Find<Button>(add, "saveBtn").PerformClick();
                Assert.Equal(new[] { "请填写商品条码、数量和进价" }, Ui.Messages);
                Assert.True(add.Visible);

                // The two new lines give 2 × 35.5 + 10 × 2.4 = 71.00 + 24.00 = 95.00, the total
                // checked in the reopened list; the earlier line without a quantity adds nothing
                // to it.
                lines.Rows.Add("6904", "2", "35.5");
                lines.Rows.Add("6905", "10", "2.4");
                Ui.Find<TextBox>(add, "supplier").Text = "粮油供应商";
                // Voucher index 1 must appear as 退货单 in the list.
                Ui.Find<ComboBox>(add, "voucher").SelectedIndex = 1;
                Ui.Find<TextBox>(add, "remark").Text = "测试退货";
                Ui.Find<Button>(add, "saveBtn").PerformClick();
                Assert.Equal("保存成功", Ui.Messages.Last());
                Assert.True(add.IsDisposed);

                // Saving opens a new Storage window owned by the main window, with the new receipt
                // first and cashier 2's employee name, 李四.
                Storage reopened = main.OwnedForms.OfType<Storage>().Single();
                DataGridView grid = Ui.LoadedGrid(reopened);
                DataGridViewRow first = grid.Rows[0];
                Assert.Equal(new[] { "退货单", "李四", "95.00", "未审核", "测试退货" }, new[] { "voucher", "employees", "total_prices", "isverify", "remark" }.Select(name => first.Cells[name].Value + ""));
                Assert.Equal(3, grid.RowCount);
            });
        }
    }
}
