/*
 * Sends GET and POST requests to paths appended to the configured base address
 * SystemParameterSettings.Default.HttpUrl and returns the reply body as a string. Most calls wrap
 * the request in a handler passed to a loading dialog, show that dialog modally over the given
 * window, and return the text the handler stored once ShowDialog returns. The handler's finally
 * block calls CloseForm, which reaches the dialog through the shared static loading field, so the
 * field must be set before the dialog is shown and is cleared when it closes. Any caught exception
 * becomes a JSON reply with code ResponseParam.responseIoException and a network-error message, so
 * callers parse one format for both outcomes.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Net.Http;
using Ixdetia.page;
using System.Windows.Forms;
using System.Threading;
using Ixdetia.configLog;
using Ixdetia.constant;

namespace Ixdetia.common
{
    class RequestUtiles
    {

        /// <summary>
        /// Holds only the dialog created by the latest call. Each wrapped request overwrites it and
        /// CloseFormInternal resets it to null, so CloseForm acts on whichever dialog the field
        /// references at that moment.
        /// </summary>
        static loading loading = null;
        // 声明一个用于同步的对象
        private static readonly object syncLock = new object();

        public static string getReques(string urlStr, IWin32Window window)
        {
            // The handler below captures this variable and assigns it. The method returns it after
            // ShowDialog returns, so it stays empty only if the handler never assigned it.
            string data = "";

            // The finally block calls CloseForm after data has been assigned on both the success
            // and the failure path, so the dialog is asked to close only once the result is ready.
            loading = new loading((obj, args) =>
            {
                HttpClient httpClint = new HttpClient();

                try
                {
                    Uri uri = new Uri(SystemParameterSettings.Default.HttpUrl + urlStr);

                    Log4Net.Info(uri.ToString());

                    // The arguments are days, hours, minutes and seconds, so this allows ten
                    // minutes in place of the HttpClient default of 100 seconds.
                    httpClint.Timeout = new TimeSpan(0, 0, 10, 0);
                    // Blocking on Result wraps failures in AggregateException, which the catch
                    // below still takes. GetAsync does not throw for 4xx or 5xx statuses, so an
                    // error page's body is returned as data rather than the JSON error reply.
                    HttpResponseMessage response = httpClint.GetAsync(uri).Result;
                    data = response.Content.ReadAsStringAsync().Result;
                }
                catch (Exception)
                {
                    // Any exception from building the Uri, logging, sending or reading ends here
                    // and replaces data with this fixed error reply.
                    data = "{\"code\":"+ResponseParam.responseIoException+",\"msg\":\"网络连接异常，请检查网络或联系管理员!\"}";
                }
                finally {
                    httpClint.Dispose();
                    CloseForm();
                }
            }, "正在执行操作...", false);
            loading.ShowDialog(window);

            return data;
        
        }

        /// <summary>
        /// Same as the two-argument overload, except that text is shown in the dialog in place of
        /// the default prompt.
        /// </summary>
        public static string getReques(string urlStr, IWin32Window window,string text)
        {
            string data = "";
            loading = new loading((obj, args) =>
            {
                HttpClient httpClint = new HttpClient();

                try
                {
                    Uri uri = new Uri(SystemParameterSettings.Default.HttpUrl + urlStr);

                    Log4Net.Info(uri.ToString());

                    httpClint.Timeout = new TimeSpan(0, 0, 10, 0);

                    HttpResponseMessage response = httpClint.GetAsync(uri).Result;

                    data = response.Content.ReadAsStringAsync().Result;
                }
                catch (Exception)
                {
                    data = "{\"code\":" + ResponseParam.responseIoException + ",\"msg\":\"网络连接异常，请检查网络或联系管理员!\"}";
                }
                finally
                {
                    httpClint.Dispose();
                    CloseForm();
                }
            }, text, false);
            loading.ShowDialog(window);
            return data;

        }

        /// <summary>
        /// Runs the GET on the calling thread with no dialog, no logging and the default HttpClient
        /// timeout. The Uri is built before the try block, so a malformed address throws to the
        /// caller instead of producing the error reply.
        /// </summary>
        public static string getRequesWithoutLoading(string urlStr, IWin32Window window)
        {
            string data = "";
            HttpClient httpClint = new HttpClient();

            Uri uri = new Uri(SystemParameterSettings.Default.HttpUrl + urlStr);

            try
            {
                HttpResponseMessage response= httpClint.GetAsync(uri).Result;
                data = response.Content.ReadAsStringAsync().Result;
            }
            catch (Exception)
            {
                data = "{\"code\":" + ResponseParam.responseIoException + ",\"msg\":\"网络连接异常，请检查网络或联系管理员!\"}";
            }
            finally
            {
                httpClint.Dispose();
            }
            return data;
        }

        /// <summary>
        /// A null contentType falls back to a UTF-8 form-urlencoded content type. The body is
        /// always encoded as UTF-8; a null paramUrlCoded or a malformed address becomes the error
        /// reply like any other failure.
        /// </summary>
        public static string postReques(string urlStr,string paramUrlCoded,string contentType, IWin32Window window)
        {
            string responseText = "";
            loading = new loading((obj, args) =>
            {
                StreamReader rs = null;

                Stream reqstream = null;

                try
                {
                    /*  创建HTTP请求  */
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(SystemParameterSettings.Default.HttpUrl + urlStr);

                    // Logs the full address followed by the body text as given, before it is
                    // encoded.
                    Log4Net.Info(SystemParameterSettings.Default.HttpUrl + urlStr + "/////////POST提交参数：" + paramUrlCoded);

                    /*  Post请求方式  */
                    request.Method = "POST";

                    /*  内容类型  */
                    if (contentType == null)
                    {
                        request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";

                    }
                    else {
                        request.ContentType = contentType;
                    }
                    

                    /*  将Post请求数据格式化并编码  */
                    byte[] postdatabytes = Encoding.UTF8.GetBytes(paramUrlCoded);

                    /*  设置Post数据长度  */
                    request.ContentLength = postdatabytes.Length;

                    /*  输出Post数据  */
                    reqstream = request.GetRequestStream();

                    // ContentLength was set from the encoded byte count, not the string length.
                    // For example, "a=中" is 3 characters but 5 UTF-8 bytes, and the request stream
                    // expects exactly that many.
                    reqstream.Write(postdatabytes, 0, postdatabytes.Length);

                    // Closing the request stream ends the body before GetResponse is called. The
                    // second Close in finally has no further effect.
                    reqstream.Close();

                    /*  发送请求并获取相应回应数据  */
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                    // The preceding GetResponse throws WebException for 4xx and 5xx statuses.
                    // Unlike in the GET methods, a server error therefore becomes the fixed error
                    // reply here.
                    Stream MyResponseStream = response.GetResponseStream();

                    // Decodes the body as UTF-8 regardless of the charset the response declares.
                    rs = new StreamReader(MyResponseStream, Encoding.UTF8);

                    responseText = rs.ReadToEnd();

                    rs.Close();
                }
                catch (Exception)
                {
                    responseText = "{\"code\":" + ResponseParam.responseIoException + ",\"msg\":\"网络连接异常，请检查网络或联系管理员!\"}";
                }
                finally
                {
                    // The null checks cover a failure that happened before the stream or reader
                    // existed. On the normal path both were already closed, and closing them again
                    // is harmless.
                    if (reqstream != null)
                        reqstream.Close();
                    if (rs != null)
                        rs.Close();
                    // Called last, so the dialog is asked to close only after responseText is
                    // final.
                    CloseForm();
                }
            }, "正在执行操作...", false);
            loading.ShowDialog(window);
            return responseText;
        }


        /// <summary>
        ///加载模式窗体
        /// </summary>
        /// <param name="urlStr"></param>
        /// <param name="paramUrlCoded"></param>
        /// <param name="contentType"></param>
        /// <param name="window"></param>
        /// <param name="text">提示信息</param>
        /// <returns></returns>
        public static string postReques(string urlStr, string paramUrlCoded, string contentType, IWin32Window window, string text)
        {
            // Same as the four-argument overload, except that text replaces the default prompt in
            // the dialog.
            string responseText = "";
            loading = new loading((obj, args) =>
            {
                StreamReader rs = null;

                Stream reqstream = null;

                try
                {
                    /*  创建HTTP请求  */
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(SystemParameterSettings.Default.HttpUrl + urlStr);

                    Log4Net.Info(SystemParameterSettings.Default.HttpUrl + urlStr + "/////////POST提交参数：" + paramUrlCoded);

                    /*  Post请求方式  */
                    request.Method = "POST";

                    /*  内容类型  */
                    if (contentType == null)
                    {
                        request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";

                    }
                    else
                    {
                        request.ContentType = contentType;
                    }


                    /*  将Post请求数据格式化并编码  */
                    byte[] postdatabytes = Encoding.UTF8.GetBytes(paramUrlCoded);

                    /*  设置Post数据长度  */
                    request.ContentLength = postdatabytes.Length;

                    /*  输出Post数据  */
                    reqstream = request.GetRequestStream();

                    reqstream.Write(postdatabytes, 0, postdatabytes.Length);

                    reqstream.Close();

                    /*  发送请求并获取相应回应数据  */
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                    Stream MyResponseStream = response.GetResponseStream();

                    rs = new StreamReader(MyResponseStream, Encoding.UTF8);

                    responseText = rs.ReadToEnd();

                    rs.Close();
                }
                catch (Exception)
                {
                    responseText = "{\"code\":" + ResponseParam.responseIoException + ",\"msg\":\"网络连接异常，请检查网络或联系管理员!\"}";
                }
                finally
                {
                    if (reqstream != null)
                        reqstream.Close();
                    if (rs != null)
                        rs.Close();
                    CloseForm();
                }
            }, text, false);
            loading.ShowDialog(window);
            return responseText;
        }

        /// <summary>
        /// 关闭窗体 放置多线程关闭线程操作异常
        /// </summary>
        private delegate void CloseDelegate();
        /// <summary>
        /// Runs through the dialog's Invoke. It closes the dialog via closeOrder and clears the
        /// shared field, so later CloseForm calls find nothing to close.
        /// </summary>
        private static void CloseFormInternal()
        {
            loading.closeOrder();
            loading = null;
        }

        /// <summary>
        /// 关闭状态
        /// </summary>
        public static void CloseForm()
        {
            // Pauses 50 ms here, again inside the lock and once more before Invoke, which adds up
            // to 150 ms before the close request.
            Thread.Sleep(50);
            if (loading != null)
            {
                lock (syncLock)
                {
                    Thread.Sleep(50);
                    // A concurrent CloseForm may have run CloseFormInternal and nulled the field
                    // between the outer check and taking syncLock. Rechecking here avoids calling
                    // Invoke on null.
                    if (loading != null)
                    {
                        System.Threading.Thread.Sleep(50);
                        // CloseDelegate only adapts CloseFormInternal to the delegate that Invoke
                        // takes.
                        loading.Invoke(new CloseDelegate(CloseFormInternal));
                    }
                }
            }
        }

    }
}
