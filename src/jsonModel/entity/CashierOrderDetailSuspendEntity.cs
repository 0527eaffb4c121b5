/*
 * Records one commodity and its quantity on a suspended order, linked by orderId; every property
 * is a string.
 */
namespace Ixdetia.jsonModel.entity
{
    class CashierOrderDetailSuspendEntity
    {

        public string id { get; set; }
        public string commodityId { get; set; }
        public string commodityNum { get; set; }
        public string orderId { get; set; }
        public string createTime { get; set; }
    }
}
