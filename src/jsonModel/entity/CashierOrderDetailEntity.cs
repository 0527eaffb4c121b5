/*
 * Describes one saved line of a cashier order, pointing to the product by commodityId and to the
 * order by orderId, with copies of its name, barcode and prices. Every property except the integer
 * model is a string, including quantities, totalPrice and returnCommodityNum.
 */
namespace Ixdetia.jsonModel.entity
{
    class CashierOrderDetailEntity
    {
        public string id { get; set; }
        public string commodityId { get; set; }
        public string commodityNum { get; set; }
        public string totalPrice { get; set; }
        public string orderId { get; set; }
        public string unit { get; set; }
        public string specifications { get; set; }
        public string supplier { get; set; }
        public int model { get; set; }
        public string memberPrice { get; set; }
        public string retailPrice { get; set; }
        public string purchasePrice { get; set; }
        public string price { get; set; }
        public string commodityName { get; set; }
        public string barcode { get; set; }
        public string createTime { get; set; }
        public string returnCommodityNum { get; set; }
    }

}
