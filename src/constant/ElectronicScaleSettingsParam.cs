/*
 * Holds scale settings as mutable static fields shared process-wide: a serial settings string,
 * input and output buffer counts, a threshold of 16 and a start marker "ST".
 */
using System;

namespace Ixdetia.constant
{
    class ElectronicScaleSettingsParam
    {
        public ElectronicScaleSettingsParam() { }
        //电子秤com口参数
        public static String WeighPOS_ACS_PC_settings = "9600,n,8,1";
        //电子秤数据类型
        public static int WeighPOS_ACS_PC_OutBufferCount = 0;
        public static int WeighPOS_ACS_PC_InBufferCount = 0;
        //电子秤阀值设置
        public static int WeighPOS_ACS_PC_RThreshold = 16;
        //电子秤数据获取开始字符
        public static String WeighPOS_ACS_PC_NumberTopString = "ST";
        public static String BPSNumberTopString = "";
    }
}
