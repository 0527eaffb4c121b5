/*
 * Holds static integer response codes as plain fields, so they are not const and can be
 * reassigned.
 */
namespace Ixdetia.constant
{
    class ResponseParam
    {
        public ResponseParam(){}
        public static int responseIoException = 1001;
        public static int responSesucceed = 200;
        public static int LOGIN_FAIL_OVERDUE_JOINT = 1003;
    }
}
