using System;
using System.IO;
using System.Net;
using System.Text;
using CoreSYS.Http.Client.Common.Parameters;

namespace CoreSYS.Http.Client.Common
{
    /// <summary>
    /// 按 HttpItem 发出请求 (HttpWebRequest)，把回应读进 HttpResult
    /// </summary>
    public class HttpHelper
    {
        public HttpResult GetHtml(HttpItem item)
        {
            HttpResult result = new HttpResult();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(item.Url);
                request.Method = string.IsNullOrEmpty(item.Method) ? "GET" : item.Method;
                request.Timeout = item.Timeout;
                request.ReadWriteTimeout = item.ReadWriteTimeout;
                request.AllowAutoRedirect = item.AllowAutoRedirect;
                request.KeepAlive = item.KeepAlive;
                if (!string.IsNullOrEmpty(item.Accept)) request.Accept = item.Accept;
                if (!string.IsNullOrEmpty(item.ContentType)) request.ContentType = item.ContentType;
                if (!string.IsNullOrEmpty(item.UserAgent)) request.UserAgent = item.UserAgent;
                if (!string.IsNullOrEmpty(item.Referer)) request.Referer = item.Referer;
                if (!string.IsNullOrEmpty(item.Cookie)) request.Headers[HttpRequestHeader.Cookie] = item.Cookie;

                byte[] body = item.PostDataType == PostDataType.Byte ? item.PostDataByte
                    : string.IsNullOrEmpty(item.PostData) ? null : (item.PostEncoding ?? Encoding.UTF8).GetBytes(item.PostData);
                if (body != null && request.Method != "GET")
                {
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }

                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    response = (HttpWebResponse)ex.Response;
                }
                using (response)
                using (Stream stream = response.GetResponseStream())
                using (MemoryStream ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    result.StatusCode = (int)response.StatusCode;
                    // 回应没有设 Cookie 时为 null: HttpClient 于是保留原来的 Cookie
                    result.Cookie = response.Headers[HttpResponseHeader.SetCookie];
                    result.ResultByte = ms.ToArray();
                    if (item.ResultType == ResultType.String)
                    {
                        result.Content = (item.Encoding ?? Encoding.UTF8).GetString(result.ResultByte);
                    }
                }
            }
            catch (Exception ex)
            {
                result.Content = ex.Message;
            }
            return result;
        }
    }
}
