/*
 * Defines an empty Windows Forms form whose constructor adds nothing.
 */
using System.Windows.Forms;

namespace Ixdetia.dataGride
{
    class QueryPageFrom : System.Windows.Forms.Form
    {
        public QueryPageFrom()
        {
            
        }
    }
}
