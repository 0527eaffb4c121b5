using System.Collections.Generic;
using Ixdetia.common;

namespace Ixdetia.bean
{
    /// <summary>
    /// 列表响应：数据行放在 data 中
    /// </summary>
    class ListDataPageJson : PageUtil
    {
        public List<Dictionary<string, string>> data { get; set; }
    }
}
