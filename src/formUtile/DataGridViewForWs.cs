/*
 * Extends DataGridView so that any exception thrown by the base painting is caught and discarded,
 * and the grid is then invalidated to ask for another paint.
 */
using System.Windows.Forms;

namespace Ixdetia.formUtile
{
    class DataGridViewForWs : DataGridView
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);
            }
            catch
            {
                this.Invalidate();
            }
        }
    }
}
