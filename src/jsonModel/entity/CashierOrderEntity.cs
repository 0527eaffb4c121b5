/*
 * Carries the header of a cashier order: its identifiers, store, employee and machine, the
 * member's name and phone, the sold quantity, the money figures from shouldMoney through
 * returnMoney, and the pay and creation times. Money values are strings that callers must parse.
 * type, payMethod, status and orderType are integer codes, and this class gives no meaning to
 * their values.
 */
namespace Ixdetia.jsonModel.entity
{
    public class CashierOrderEntity
    {
        public string id
        {
            get;
            set;
        }
        public string tradeNo
        {
            get;
            set;
        }

        public string stories
        {
            get;
            set;
        }

        public string employee
        {
            get;
            set;
        }

        public int type
        {
            get;
            set;
        }

        public string memberName
        {
            get;
            set;
        }

        public string memberPhone
        {
            get;
            set;
        }

        public string machineCode
        {
            get;
            set;
        }

        public string salesNum
        {
            get;
            set;
        }

        public string shouldMoney
        {
            get;
            set;
        }

        public string actualMoney
        {
            get;
            set;
        }

        public string discountMoney
        {
            get;
            set;
        }

        public string fallbackMoney
        {
            get;
            set;
        }

        public string totalPurchasePrice
        {
            get;
            set;
        }

        public int payMethod
        {
            get;
            set;
        }

        public string userId
        {
            get;
            set;
        }

        public int status
        {
            get;
            set;
        }

        public int orderType
        {
            get;
            set;
        }

        public string retailMargin
        {
            get;
            set;
        }

        /// <summary>
        /// returnTotalNum is the only floating-point property, but returnMoney beside it is still a
        /// string, so combining the two needs a parse first.
        /// </summary>
        public double returnTotalNum
        {
            get;
            set;
        }

        public string returnMoney
        {
            get;
            set;
        }

        /// <summary>
        /// payTime and createTime are plain strings, so their format is whatever the producer wrote
        /// and nothing here checks it.
        /// </summary>
        public string payTime
        {
            get;
            set;
        }

        public string createTime
        {
            get;
            set;
        }
        
    }

}
