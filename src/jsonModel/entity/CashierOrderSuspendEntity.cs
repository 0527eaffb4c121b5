/*
 * Holds the header of a suspended order. It has the same identity, member and machine fields as
 * CashierOrderEntity, but a single string totalPrice in place of that class's money breakdown;
 * orderType is the only integer.
 */
namespace Ixdetia.jsonModel.entity
{
    class CashierOrderSuspendEntity
    {

        public string id { get; set; }
        public string tradeNo { get; set; }
        public string stories { get; set; }
        public string employee { get; set; }
        public string userId { get; set; }
        public string memberName { get; set; }
        public string memberPhone { get; set; }
        public string machineCode { get; set; }
        public string salesNum { get; set; }
        public string totalPrice { get; set; }
        public int orderType { get; set; }
        public string createTime { get; set; }
    }
}
