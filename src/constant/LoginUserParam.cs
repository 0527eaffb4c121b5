/*
 * Holds the logged-in user's fields as mutable static values shared across the process.
 * Log4Net.GetExceptionMsg reads id, account, storesId and name into its error text.
 */
using System;

namespace Ixdetia.constant
{
    public class LoginUserParam
    {

        public LoginUserParam() { }
        public static String id = "";
        public static String storesId = "";
        public static String account = "";
        public static String pwd = "";
        public static String integral = "";
        public static String name = "";
        public static String phone = "";
        public static String cityId = "";
        public static String detailAddress = "";
        public static int storesType = 0;
        public static double cashTransferPayment = 0;

    }
}
