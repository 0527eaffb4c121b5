/*
 * Holds one message with its title, text, start and end times and two type fields, all kept as
 * strings.
 */
namespace Ixdetia.jsonModel.entity
{
    class MsnModelEntity
    {

        public string id { get; set; }
        public string title { get; set; }
        public string textContent { get; set; }
        public string staticTime { get; set; }
        public string endTime { get; set; }
        public string textType { get; set; }
        public string objectType { get; set; }
    }
}
