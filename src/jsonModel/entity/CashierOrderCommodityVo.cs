/*
 * Holds one commodity line of a cashier order, joining product data such as name, barcode and
 * retail, member and purchase prices to its order through orderId. Prices, discount and quantity
 * are strings, so callers must parse them before doing arithmetic.
 */
namespace Ixdetia.jsonModel.entity
{
    public class CashierOrderCommodityVo
    {
        public string uuId
        {
            get;
            set;
        }
        public string id { get; set; }
        public string commodityNum { get; set; }
        public string name { get; set; }
        public string barcode { get; set; }
        public string discountMoney { get; set; }
        public string price { get; set; }
        public string orderId { get; set; }
        public string retailPrice { get; set; }
        public string memberPrice { get; set; }
        public string purchasePrice { get; set; }
        public string specifications { get; set; }
        public string unit { get; set; }
        public int model { get; set; }
        public int type { get; set; }
        public string typeName { get; set; }
        /// <summary>
        /// supplier is an int here, while the detail and goods entities hold it as a string.
        /// </summary>
        public int supplier { get; set; }
    }
}
