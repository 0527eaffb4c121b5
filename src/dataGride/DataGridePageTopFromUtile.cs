/*
 * Declares an internal class with no members, so it carries no state and no behavior.
 */
namespace Ixdetia.dataGride
{
    class DataGridePageTopFromUtile
    {
    }
}
