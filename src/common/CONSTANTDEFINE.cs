/*
 * Declares a parameterless void delegate type, nested in an otherwise empty class.
 */
namespace Ixdetia.common
{
    class CONSTANTDEFINE
    {
        public delegate void SetUISomeInfo();
    }
}
