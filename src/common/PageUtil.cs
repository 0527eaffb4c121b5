/*
 * Holds paging numbers plus a status code, message and type as settable properties.
 */
namespace Ixdetia.common
{
    class PageUtil
    {
        public int code { get; set; }
        public int total { get; set; }
        public int offset { get; set; }
        public int limit { get; set; }
        public string msg { get; set; }
        public int type { get; set; }
    }
}
