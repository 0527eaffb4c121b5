/*
 * Holds one static text for server exceptions, as a reassignable field.
 */
namespace Ixdetia.constant
{
    class ResponseMsg
    {
        public ResponseMsg(){}
        public static string responseIoExceptionMsg = "服务器异常，请联系管理员";
    }
}
