/*
 * Wraps a server message: an integer code and type, text in msg, and store and employee ids.
 */
namespace Ixdetia.jsonModel.entity
{
    class MsnServeModelEntity
    {
        public int code { get; set; }
        public string msg { get; set; }
        public string storesId { get; set; }
        public string employeesId { get; set; }
        public int type { get; set; }
    }
}
