/*
 * Static methods wrap one log4net logger, named "log", for the Debug, Info, Warn, Error and Fatal
 * levels. Each method first asks the logger whether its level is enabled, and logs nothing if it
 * is not. The Exception overloads, which exist only for Debug and Error, log a block built by
 * GetExceptionMsg. That block puts the current time and the cashier and store fields of
 * LoginUserParam ahead of the exception's type, message and stack trace.
 */
using log4net;
using log4net.Config;
using System;
using System.Text;
using Ixdetia.constant;

namespace Ixdetia.common
{
    public class Log4Net
    {
        /// <summary>
        /// One static logger serves every method, and its appenders and levels come from log4net
        /// configuration rather than from this class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("log");



        /*
 * 调试
 */
        /// <summary>
        /// 调试
        /// </summary>
        /// <param name="message"></param>
        public static void Debug(string message)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug(message);
            }
        }

       

        /*
		 * 调试，记录异常
		 */
        /// <summary>
        /// 调试
        /// </summary>
        /// <param name="ex1">异常信息</param>
        public static void Debug( Exception ex1)
        {
            // Testing the level first means the exception text, with its stack trace and user
            // fields, is built only when Debug output is on.
            if (log.IsDebugEnabled)
            {
                log.Debug( GetExceptionMsg(ex1));
            }
        }

    
	
	/*
	 * 错误
	 */
        /// <summary>
        /// 错误
        /// </summary>
        /// <param name="message"></param>
        public static void Error(string message)
        {
            if (log.IsErrorEnabled)
            {
                log.Error(message);
            }
        }
	
	
    /*
     * 严重错误
     */
        /// <summary>
        /// 严重错误级别的日志
        /// </summary>
        /// <param name="message"></param>
        public static void Fatal(string message)
        {
            if (log.IsFatalEnabled)
            {
                log.Fatal(message);
            }
        }
	
	
	
	/*
	 * 常规信息
	 */
        /// <summary>
        /// 常规信息
        /// </summary>
        /// <param name="message"></param>
        public static void Info(string message)
        {
            if (log.IsInfoEnabled)
            {
                log.Info(message);
            }
        }
	
	/*
	 * 警告
	 */
        /// <summary>
        /// 警告
        /// </summary>
        /// <param name="message"></param>
        public static void Warn(string message)
        {
            if (log.IsWarnEnabled)
            {
                log.Warn(message);
            }
        }

     

        /*
		 * 错误，记录异常
		 */
        /// <summary>
        /// 错误
        /// </summary>
        /// <param name="ex1">异常信息</param>
        public static void  Error(Exception ex1)
        {
            if (log.IsErrorEnabled)
            { 
                log.Error(GetExceptionMsg(ex1));
            }
        }



        /// <summary>
        /// 生成异常文本
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string GetExceptionMsg(Exception ex)
        {

            StringBuilder strRst = new StringBuilder();
            strRst.AppendLine("****************************异常文本****************************");
            // DateTime.Now.ToString() uses the local clock and the current culture's date format.
            strRst.AppendLine("【出现时间】：" + DateTime.Now.ToString());
            // The LoginUserParam fields are static, so the text shows whoever they hold when the
            // message is built. Before they are set, it shows their initial values.
            strRst.AppendLine("【收银人Id】：" + LoginUserParam.id);
            strRst.AppendLine("【收银人】：" + LoginUserParam.account);
            strRst.AppendLine("【店铺Id】：" + LoginUserParam.storesId);
            strRst.AppendLine("【店铺】：" + LoginUserParam.name);
            // A null exception still yields the header, time, user lines and footer, only without
            // the type, message and stack lines.
            if (ex != null)
            {
                
                strRst.AppendLine("【异常类型】：" + ex.GetType().Name);
                strRst.AppendLine("【异常信息】：" + ex.Message);
                strRst.AppendLine("【堆栈调用】：" + ex.StackTrace);
            }
            strRst.AppendLine("***************************************************************");
            return strRst.ToString();
        }

    }
}
