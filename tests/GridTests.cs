/*
 * Exercises DataGrideUtile and GeneralControlUtiles on bare forms. The grid gets two rows from a
 * replaced responseHandler, then header clicks, action-button clicks and a right-click menu are
 * driven through the grid's events and checked against the select column and the rows passed to
 * updateFrom and deleteFrom. HeaderClick reaches the CellClick handlers through reflection on the
 * component's event list, and the copy menu is found through ToolStripManager's private list of
 * tool strips. The section test needs no window and checks only bounds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ixdetia.dataGride;
using Xunit;

namespace Ixdetia.Tests
{
    public class GridTests
    {
        /// <summary>
        /// A header click as .NET raises it: CellClick with row -1 (Mono raises none, and its
        /// OnCellClick cannot take row -1), so the grid's CellClick handlers are called directly.
        /// </summary>
        static void HeaderClick(DataGridView view, int column)
        {
            // DataGridView stores its CellClick handlers in Component.Events under this static
            // key; indexing the list with it returns the combined delegate.
            object key = typeof(DataGridView).GetField("CellClickEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            ((DataGridViewCellEventHandler)events[key])(view, new DataGridViewCellEventArgs(column, -1));
        }

        [Fact]
        public void TickBoxesSelectAllButtonColumnsCallTheScreenAndRightClickCopiesACell()
        {
            Ui.Run(() =>
            {
                Form form = new Form();
                DataGrideUtile grid = new DataGrideUtile(form, new Dictionary<string, string[]> { { "name", new[] { "名称", "true" } } }, true, "/list", "", false, 50, Color.White);
                grid.addDGVModifyButton();
                grid.addDGVDelButton();
                List<string> edited = new List<string>(), deleted = new List<string>();
                grid.updateFrom = row => edited.Add(row.Cells["name"].Value + "");
                grid.deleteFrom = row => deleted.Add(row.Cells["name"].Value + "");
                // The handler loads two rows, 甲 and 乙, with a total of 2 instead of making a
                // request, so the grid fills without a server.
                grid.responseHandler = (url, link, owner) => grid.modifyDGVData(new List<Dictionary<string, string>> {
                    new Dictionary<string, string> { { "name", "甲" } }, new Dictionary<string, string> { { "name", "乙" } } }, 2);
                grid.actionFormatter = rows => { };
                form.Show();
                DataGridView view = Ui.LoadedGrid(form);

                // A header click on column 0 ticks every row and a second one clears them, while a
                // header click on another column must leave the ticks alone.
                HeaderClick(view, 0);
                Assert.Equal(new[] { "true", "true" }, Ui.Column(view, "select"));
                HeaderClick(view, 0);
                Assert.Equal(new[] { "false", "false" }, Ui.Column(view, "select"));
                HeaderClick(view, grid.getCellIndex("name"));
                Assert.Equal(new[] { "false", "false" }, Ui.Column(view, "select"));

                // The edit button in row 1 ticks that row and passes it to updateFrom; the Delete
                // button in row 0 passes 甲 to deleteFrom.
                Ui.Raise(view, "OnCellClick", new DataGridViewCellEventArgs(grid.getCellIndex("ViewEdit"), 1));
                Assert.Equal(new[] { "false", "true" }, Ui.Column(view, "select"));
                Ui.Raise(view, "OnCellClick", new DataGridViewCellEventArgs(grid.getCellIndex("Delete"), 0));
                // A header click on the Delete column must call nothing, so each list holds only
                // the one row from its cell click.
                HeaderClick(view, grid.getCellIndex("Delete"));
                Assert.Equal(new[] { "乙" }, edited);
                Assert.Equal(new[] { "甲" }, deleted);

                // right click on a cell, then the menu item copies it
                Ui.Raise(view, "OnCellMouseDown", new DataGridViewCellMouseEventArgs(1, 1, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)));
                // ToolStripManager keeps weak references to all tool strips; the single visible
                // ContextMenuStrip is the menu the right click opened.
                List<WeakReference> menus = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                menus.Select(menu => menu.Target).OfType<ContextMenuStrip>().Where(menu => menu.Visible).Single().Items[0].PerformClick();
                Assert.Equal("乙", Clipboard.GetText());
            });
        }

        [Fact]
        public void CollapsibleSectionHoldsItsPanelsWhereverItStands()
        {
            // A section built at (30, 40) sized 300 by 200 must keep those bounds, and each child
            // panel must lie inside its client area.
            Panel section = GeneralControlUtiles.getSSK(new Point(30, 40), new Size(300, 200), "明细", new Panel());
            Assert.Equal(new Rectangle(30, 40, 300, 200), section.Bounds);
            Assert.All(section.Controls.Cast<Control>(), panel => Assert.True(section.ClientRectangle.Contains(panel.Bounds), panel.Name + " " + panel.Bounds));
        }
    }
}
