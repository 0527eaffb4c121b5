/*
 * Holds a user account record: its id, store id and store type, login account and pwd, name,
 * phone, city and address, and integral; storesType is the only integer.
 */
namespace Ixdetia.jsonModel.entity
{
    class UserLoginEntity
    {
        public string id { get; set; }
        public string storesId { get; set; }
        public string account { get; set; }
        public string pwd { get; set; }
        public string integral { get; set; }
        public string name { get; set; }
        public int storesType { get; set; }
        public string phone { get; set; }
        public string cityId { get; set; }
        public string detailAddress { get; set; }
    }
}
