/*
 * Represents a customer account and its membership at one store: identity and contact keys, the
 * membership flag and code, the store-level member type, points and period, the profit the member
 * brought, the points deduction, and whether the membership has lapsed. Apart from member and
 * overdue, every value is a string, so callers must parse counts, money and times themselves.
 */
namespace Ixdetia.jsonModel.entity
{
   public class MemberUsereEntity
    {
        /** 用户id */
        public string id
        {
            get;
            set;
        }
        /** 昵称 */
        public string nickname
        {
            get;
            set;
        }
        /** 手机号 */
        public string phone
        {
            get;
            set;
        }
        /** openId */
        public string openid
        {
            get;
            set;
        }
        /** 一个用户一个unionId */
        public string unionid
        {
            get;
            set;
        }
    
        /** 是否是会员 未1是，非1为不是 */
        public int member
        {
            get;
            set;
        }
    
        /** 会员码 */
        public string memberQrcode
        {
            get;
            set;
        }
        /** 门店id */
        public string storiesId
        {
            get;
            set;
        }
        /** 门店会员类型 */
        public string userType
        {
            get;
            set;
        }
        /** 当前门店会员积分 */
        public string memberUserCount
        {
            get;
            set;
        }
        /** 门店会员开始时间 */
        public string memberStartTime
        {
            get;
            set;
        }
        /** 门店会员到期时间 */
        public string memberEndTime
        {
            get;
            set;
        }
        /** 会员总利润（给门店贡献的利润） */
        public string totalRetailMargin
        {
            get;
            set;
        }
        /** 积分抵扣金额 */
        public string integral
        {
            get;
            set;
        }

        /** 会员是否过期 false：没有过期 true：过期 */
        public bool overdue
        {
            // overdue is stored next to memberEndTime rather than computed from it, so nothing in
            // this class keeps the two in step.
            get;
            set;
        }
        

    }
}
