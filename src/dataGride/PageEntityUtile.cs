/*
 * Holds paging state per instance, defaulting to ten rows per page from offset 0 and a top panel
 * height of 100.
 */
using System.Windows.Forms;

namespace Ixdetia.dataGride
{
    class PageEntityUtile
    {
        //每页的数据条数 
        public int limit = 10;
        //起始位置 
        public int offset = 0;
        //总计页数
        public int total = 0;
        //当前页数
        public int currentPage = 0;
        //总页数
        public int countPage = 0;
        //页面头部展示区域高度
        public int topPanelHigh = 100;
    }
}
