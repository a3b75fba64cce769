using System.Text;

namespace CoreSYS.Http.Client.Common.Parameters
{
    /// <summary> 返回的内容是文本还是字节 </summary>
    public enum ResultType
    {
        String,
        Byte,
    }

    /// <summary> 提交的内容是 PostData 文本还是 PostDataByte 字节 </summary>
    public enum PostDataType
    {
        String,
        Byte,
    }

    /// <summary> 一次 HTTP 请求的参数 </summary>
    public class HttpItem
    {
        public string Url = "";
        public string Method = "GET";
        public Encoding Encoding;
        public Encoding PostEncoding;
        public bool AllowAutoRedirect;
        public string Cookie = "";
        public string Referer = "";
        public string PostData = "";
        public byte[] PostDataByte;
        public PostDataType PostDataType = PostDataType.String;
        public int Timeout = 100000;
        public int ReadWriteTimeout = 30000;
        public string Accept = "";
        public string ContentType = "";
        public bool KeepAlive = true;
        public string UserAgent = "";
        public ResultType ResultType = ResultType.String;
    }

    /// <summary> 一次 HTTP 请求的结果；请求失败时 Content 为错误信息 </summary>
    public class HttpResult
    {
        /// <summary> 回应的 Set-Cookie；没有时为 null </summary>
        public string Cookie;
        public string Content = "";
        public byte[] ResultByte;
        public int StatusCode;
    }
}
