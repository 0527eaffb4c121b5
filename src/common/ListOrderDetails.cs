using System.Collections.Generic;

namespace Ixdetia.common
{
    /// <summary>
    /// 分页列表响应：rows 为当前页的数据行
    /// </summary>
    class ListOrderDetails : PageUtil
    {
        public List<Dictionary<string, string>> rows { get; set; }
    }
}
