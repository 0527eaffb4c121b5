/*
 * Describes a product with its barcode, prices, unit, specifications, supplier and stock, plus
 * commodityNum and discountMoney for use on a sale. model and type are the only integers; every
 * other value is a string.
 */
namespace Ixdetia.jsonModel.entity
{
    class GoodsEntity
    {

        public string id { get; set; }
        public string name { get; set; }
        public string barcode { get; set; }
        public string retailPrice { get; set; }
        public string memberPrice { get; set; }
        public string purchasePrice { get; set; }
        public string unit { get; set; }
        public string specifications { get; set; }
        public string supplier { get; set; }
        public int model { get; set; }
        public string inventory { get; set; }
        public string commodityNum { get; set; }
        public int type { get; set; }
        public string discountMoney { get; set; }

    }
}
