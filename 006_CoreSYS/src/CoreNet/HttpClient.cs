/*
 * Wraps one HttpHelper and one reusable HttpItem request description so callers can fetch text,
 * images, bytes or files, and post form strings or raw bytes, with a cookie carried from one call
 * to the next. Each instance method rewrites the shared item's URL, method, result type, post data
 * and content type, passes it to HttpHelper.GetHtml, and usually copies the response cookie back
 * into the item so the next request sends it. Because every call changes the same item, calls on
 * one instance have to run one at a time. The static IIS upload goes through HttpRequestClient
 * instead, and UploadFileEx builds a multipart body by hand on an HttpWebRequest. Static helpers
 * read whole files into byte arrays and convert between UTF-8 text and URL encoding.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using System.Drawing;
using System.Management;
using System.Collections.Specialized;
using CoreSYS;
using CoreSYS.Http.Client.Common.Parameters;
using CoreSYS.Http.Client.Common;
using CoreSYS.Http.Client.Common.Helper;
using System.Security.AccessControl;
using System.Web;

namespace CoreNet
{
	/// <summary>一个快捷操作HTTP的类</summary>
	public class HttpClient
	{
		/// <summary>
		/// Performs every item-based request; created once in the constructor and reused.
		/// </summary>
		HttpHelper http;

		/// <summary>
		/// The one request description all instance methods share; settings no method resets, such
		/// as cookie, referer, timeouts and user agent, carry over from earlier calls.
		/// </summary>
		HttpItem item;
		/// <summary>
		/// Counts consecutive Get_txt responses containing string table entry 310; any Get_txt
		/// response without it sets the count back to zero.
		/// </summary>
		int retryCount;

		/// <summary>初始化类
		/// <para>协助HttpClient处理Cookie</para></summary>
		public HttpClient()
		{
			// Defaults: 10000 ms total timeout, 1000 ms read/write timeout, no redirects, no
			// keep-alive, UTF-8 for both request and response, and empty strings rather than null
			// for URL, cookie, referer and post data.
			http = new HttpHelper();
			item = new HttpItem();
			item.PostEncoding = Encoding.UTF8;
			item.Encoding = Encoding.UTF8;
			item.Url = "";
			item.Method = StringTable.Get( 0 );
			item.AllowAutoRedirect = false;
			item.Cookie = "";
			item.Referer = "";
			item.PostData = "";
			item.Timeout = 10000;
			item.ReadWriteTimeout = 1000;
			item.Accept = StringTable.Get( 10 );
			item.ContentType = StringTable.Get( 218 );
			item.KeepAlive = false;
			item.UserAgent = "";
			item.ResultType = ResultType.String;
		}

		/// <summary>Cookie值</summary>
		public string Cooki
		{
			get { return item.Cookie; }
			// A null value is ignored, so a response with no cookie keeps the stored one, while an
			// empty string does overwrite it.
			set { if( value != null ) { item.Cookie = value; } }
		}

		/// <summary>超时时间</summary>
		public int TimeOut
		{
			get { return item.Timeout; }
			set
			{
				// Values of 500 ms or less are dropped and the current timeout stays; setting 300
				// leaves 10000 in place.
				if( value > 500 )
				{
					if( value != item.Timeout )
					{
						item.Timeout = value;
					}
				}
			}
		}

		/// <summary>超时时间增大</summary>
		void IncreaseTimeOut()
		{
			// Growth starts only at the third marked response in a row, adding 500 ms per call
			// while the timeout is under 10000: from 2000 the next marked call gives 2500, and
			// from 9800 one step gives 10300, after which it stops.
			if( retryCount >= 3 && TimeOut < 10000 )
			{
				TimeOut += 500;
			}
		}

		/// <summary>使用Get方式获取字符串
		/// <para>Cookie一般在Http响应的Header中获取</para></summary>
		/// <param name="url">网址</param>
		/// <param name="SetCookie">自动设置该类中的Cookie值</param>
		/// <returns>字符串，文本源码</returns>
		public string Get_txt( string url, bool SetCookie = true )
		{
			HttpResult result;

			item.Url = url;
			item.Method = StringTable.Get( 0 );
			item.ResultType = ResultType.String;
			item.PostData = "";
			// A GET clears any post body left by an earlier post and uses content type entry 240
			// rather than the constructor's entry 218.
			item.ContentType = StringTable.Get( 240 );

			{
				result = http.GetHtml( item );
				{
					// With SetCookie false the stored cookie is left as it was.
					if( SetCookie )
					{
						Cooki = result.Cookie;
					}
					// A marked body still goes back to the caller, but it returns before the reset
					// below, so the count keeps rising across calls.
					if( result.Content.IndexOf( StringTable.Get( 310 ) ) != -1 )
					{
						retryCount++;

						IncreaseTimeOut();
						return result.Content;
					}
				}
			}
			retryCount = 0;

			return result.Content;
		}

		/// <summary>使用Get方式获取图片
		/// <para>Cookie一般在Http响应的Header中获取</para></summary>
		/// <param name="url">网址</param>
		/// <returns>System.Drawing.Image</returns>
		public Bitmap Get_img( string url )
		{
			HttpResult result;
			MemoryStream stream;

			item.Url = url;
			item.Method = StringTable.Get( 0 );
			// The byte result type makes the raw body arrive in ResultByte instead of being
			// decoded as text.
			item.ResultType = ResultType.Byte;
			item.PostData = "";
			item.ContentType = StringTable.Get( 240 );

			{
				result = http.GetHtml( item );
				Cooki = result.Cookie;
				stream = new MemoryStream( result.ResultByte );
			}

			{
				try
				{
					// Decoding runs with validation on, and any exception yields null; the Bitmap
					// keeps reading from the MemoryStream, which GDI+ needs to stay open while the
					// image lives.
					return ( Bitmap )Image.FromStream( stream, true );
				}
				catch( Exception )
				{
					return null;
				}
			}
		}

		/// <summary>使用Get方式获取byte[]数组</summary>
		/// <param name="url">网址</param>
		/// <returns>byte[]数组</returns>
		public byte[] Get_Byte( string url )
		{
			HttpResult result;

			item.Url = url;
			item.Method = StringTable.Get( 0 );
			item.ResultType = ResultType.Byte;
			item.PostData = "";
			item.ContentType = StringTable.Get( 240 );

			{
				result = http.GetHtml( item );
				Cooki = result.Cookie;
			}

			{
				// The bytes are returned as received, with no check on the response.
				return result.ResultByte;
			}
		}

		/// <summary>使用Get方式获取并保存文件</summary>
		/// <param name="url">网址</param>
		/// <param name="savePath">保存路径</param>
		/// <returns>执行成功返回true</returns>
		public bool Get_File( string url, string savePath )
		{
			HttpResult result;
			Stream fileStream;

			try
			{
				// The parent directory is created first so the FileStream can open;
				// FileMode.Create overwrites an existing file.
				OSEnvironment.CreateDirectory( OSEnvironment.GetDir( savePath ) );
				item.Url = url;
				item.Method = StringTable.Get( 0 );
				item.ResultType = ResultType.Byte;
				item.PostData = "";

				item.ContentType = StringTable.Get( 240 );

				result = http.GetHtml( item );
				Cooki = result.Cookie;

				fileStream = new FileStream( savePath, FileMode.Create, FileAccess.Write, FileShare.Read );

				try
				{
					fileStream.Write( result.ResultByte, 0, result.ResultByte.Length );

					fileStream.Close();
				}
				finally
				{
					if( fileStream != null )
						fileStream.Dispose();
				}
				// Any exception from the directory, the request or the write gives false; true
				// means the bytes were written, whatever the HTTP status.
				return true;
			}
			catch( Exception )
			{
				return false;
			}
		}

		/// <summary>使用Post方式获取字符串
		/// <para>dat参数可以是一个参数字符串如：a=1&amp;b=2</para>
		/// <para>dat参数可以是成对出现的参数及参数值，如：“a”,“1”,“b”,“2”</para>
		/// <para>Cookie一般在Http响应的Header中获取</para></summary>
		/// <param name="url">网址</param>
		/// <param name="dat">表单或Url参数</param>
		/// <returns>字符串，文本源码</returns>
		public string Post_txt( string url, params string[] dat )
		{
			int i;
			HttpResult result;

			item.Url = url;
			// Posts use method entry 318 instead of entry 0.
			item.Method = StringTable.Get( 318 );
			item.ResultType = ResultType.String;
			item.PostData = "";
			item.ContentType = StringTable.Get( 240 );

			// One argument is sent verbatim as the body. Otherwise pairs are formatted with
			// template 330 and joined; an odd last element is skipped because the loop needs i + 1
			// < Length, so "a","1","b" sends only the first pair, and no arguments leaves the body
			// empty.
			if( dat.Length == 1 )
			{
				item.PostData = dat[0];
			}
			else
			{
				i = 0;
				while( i + 1 < dat.Length )
				{
					item.PostData = item.PostData + string.Format( StringTable.Get( 330 ), dat[i], dat[i + 1] );
					i += 2;
				}
				if( item.PostData.Length > 0 )
				{
					// Trims exactly one character from the end of the joined pairs.
					item.PostData = item.PostData.Substring( 0, item.PostData.Length - 1 );
				}
			}

			{
				result = http.GetHtml( item );
				Cooki = result.Cookie;
			}

			{
				return result.Content;
			}
		}

		/// <summary>使用Post方式提交参数（文本）
		/// <para>dat参数可以是一个参数字符串</para>
		/// <para>dat参数可以是成对出现的参数及参数值，如：“a”,“1”,“b”,“2”</para></summary>
		/// <param name="url">网址</param>
		/// <param name="file">文件路径</param>
		/// <param name="dat">表单或Url参数</param>
		/// <returns>字符串，网页数据</returns>
		public string Post_fileANDtxt( string url, string file, params string[] dat )
		{
			int i;
			HttpResult result;

			item.Url = url;
			item.Method = StringTable.Get( 318 );
			item.ResultType = ResultType.String;
			item.PostData = "";
			item.ContentType = StringTable.Get( 240 );
			// The body is built the same way as in Post_txt.
			if( dat.Length == 1 )
			{
				item.PostData = dat[0];
			}
			else
			{
				i = 0;
				while( i + 1 < dat.Length )
				{
					item.PostData = item.PostData + string.Format( StringTable.Get( 330 ), dat[i], dat[i + 1] );
					i += 2;
				}
				if( item.PostData.Length > 0 )
				{
					item.PostData = item.PostData.Substring( 0, item.PostData.Length - 1 );
				}
			}

			{
				result = http.GetHtml( item );
				Cooki = result.Cookie;
			}

			{
				return result.Content;
			}
		}

		/// <summary>使用Post方式提交文本数据
		/// <para>采用文件流方式发送</para></summary>
		/// <param name="url">网址</param>
		/// <param name="file">文件路径</param>
		/// <returns>字符串，网页数据</returns>
		public string Post_File( string url, string file )
		{
			// ReadFile gives null on any read failure, in which case string table entry 350 is
			// returned in place of a response body.
			byte[] fileContents = ReadFile( file );

			// A readable file goes out as PostByte sends bytes, which puts the byte post type and
			// encoding back afterwards.
			if( fileContents != null )
			{
				return PostByte( url, fileContents );
			}
			return StringTable.Get( 350 );
		}

		/// <summary>使用IIS提交文件</summary>
		/// <param name="url">目标入口</param>
		/// <param name="file">文件路径</param>
		/// <returns>IIS返回的文本</returns>
		public static string IIS( string url, string file )
		{
			HttpRequestClient client;
			byte[] data;
			string message;

			client = new HttpRequestClient();
			// Field entry 364 carries the file's directory name; the file part goes under field
			// entry 374 with content type entry 398.
			client.SetFieldValue( StringTable.Get( 364 ), ( string )OSEnvironment.GetDirName( file ) );
			data = ReadFile( file );
			if( data != null )
			{
				client.SetFieldValue( StringTable.Get( 374 ), Path.GetFileName( file ), StringTable.Get( 398 ), data );
				// Upload hands back the server's reply through message, which is returned
				// unchanged.
				client.Upload( url, out message );
				return message;
			}
			else
			{
				return StringTable.Get( 350 );
			}
		}

		/// <summary>
		/// Reads the whole file into memory; the length is cast to int, an empty file gives a
		/// zero-length array, any exception gives null, and the finally block closes the stream on
		/// both paths.
		/// </summary>
		static byte[] ReadFile( string a )
		{
			FileStream fs = null;
			byte[] bytes = new byte[0];

			try
			{
				fs = new FileStream( a, FileMode.Open, FileAccess.Read );

				BinaryReader br = new BinaryReader( fs );

				br.BaseStream.Seek( 0, System.IO.SeekOrigin.Begin );

				bytes = br.ReadBytes( ( int )br.BaseStream.Length );

				return bytes;
			}
			catch
			{
				return null;
			}
			finally
			{
				if( fs != null )
					fs.Close();
			}
		}

		/// <summary>采用HttpWebRequest方式上传</summary>
		/// <param name="uploadfile">文件</param>
		/// <param name="url">网址</param>
		/// <param name="poststring">表单数据</param>
		/// <param name="name">表单name名</param>
		/// <returns>字符串，网页数据</returns>
		public string UploadFileEx( string uploadfile, string url, NameValueCollection poststring, string name = "" )
		{
			Uri oUri;
			string boundary;
			HttpWebRequest request;
			StringBuilder formdataStringBuilder;

			byte[] startboundarybytes;
			byte[] fileEndBoundaryBytes;

			FileStream fs;

			long tempLength;
			Stream oStream;
			byte[] buffer;
			WebResponse response;
			Stream stream;
			StreamReader reader;
			string instr;

			oUri = new Uri( url );
			// The boundary is entry 450 followed by the current tick count formatted with entry
			// 474, so it changes from call to call.
			boundary = StringTable.Get( 450 ) + DateTime.Now.Ticks.ToString( StringTable.Get( 474 ) );

			request = ( HttpWebRequest )WebRequest.Create( oUri );

			request.ContentType = StringTable.Get( 480 ) + boundary;
			request.Method = StringTable.Get( 544 );

			formdataStringBuilder = new StringBuilder();

			// Each text field becomes one part built from table pieces, the key and the value;
			// NameValueCollection.Get joins repeated values for a key with commas.
			foreach( string key in poststring.Keys )
			{
				formdataStringBuilder.Append( StringTable.Get( 556 ) );
				formdataStringBuilder.Append( boundary );
				formdataStringBuilder.Append( StringTable.Get( 564 ) );

				formdataStringBuilder.Append( StringTable.Get( 572 ) );
				formdataStringBuilder.Append( key );
				formdataStringBuilder.Append( StringTable.Get( 652 ) );
				formdataStringBuilder.Append( StringTable.Get( 564 ) );
				formdataStringBuilder.Append( StringTable.Get( 564 ) );

				formdataStringBuilder.Append( poststring.Get( key ) );
				formdataStringBuilder.Append( StringTable.Get( 564 ) );
			}
			formdataStringBuilder.Append( StringTable.Get( 556 ) );
			formdataStringBuilder.Append( boundary );
			formdataStringBuilder.Append( StringTable.Get( 564 ) );
			formdataStringBuilder.Append( StringTable.Get( 658 ) );
			formdataStringBuilder.Append( StringTable.Get( 758 ) );

			// A non-empty name replaces the file's own name in the file part header.
			if( name != "" )
			{
				formdataStringBuilder.Append( name );
			}
			else
			{
				formdataStringBuilder.Append( Path.GetFileName( uploadfile ) );
			}

			formdataStringBuilder.Append( StringTable.Get( 652 ) );
			formdataStringBuilder.Append( StringTable.Get( 564 ) );
			formdataStringBuilder.Append( StringTable.Get( 782 ) );
			formdataStringBuilder.Append( StringTable.Get( 564 ) );
			formdataStringBuilder.Append( StringTable.Get( 564 ) );

			string formdata = formdataStringBuilder.ToString();

			// The header text is encoded as UTF-8 so non-ASCII keys, values and names survive; the
			// closing boundary is ASCII.
			startboundarybytes = System.Text.Encoding.UTF8.GetBytes( formdata );

			fileEndBoundaryBytes = Encoding.ASCII.GetBytes( StringTable.Get( 852 ) + boundary + StringTable.Get( 564 ) );

			fs = new FileStream( uploadfile, FileMode.Open, FileAccess.Read );

			// The length is fixed before writing and has to equal the bytes actually sent: a
			// 300-byte header, a 10000-byte file and a 40-byte trailer give 10340.
			tempLength = startboundarybytes.Length + fs.Length + fileEndBoundaryBytes.Length;

			request.ContentLength = tempLength;
			oStream = request.GetRequestStream();
			oStream.Write( startboundarybytes, 0, startboundarybytes.Length );

			// At most 4096 bytes per read; an empty file makes a zero-length buffer, Read returns
			// 0, and the loop ends at once.
			buffer = new byte[Math.Min( 4096, ( int )fs.Length )];

			int read;

			while( ( read = fs.Read( buffer, 0, buffer.Length ) ) != 0 )
			{
				oStream.Write( buffer, 0, read );
			}

			oStream.Write( fileEndBoundaryBytes, 0, fileEndBoundaryBytes.Length );

			// Set after the body is written, so this timeout applies to the response wait, not to
			// GetRequestStream.
			request.Timeout = 1000000;
			response = request.GetResponse();
			stream = response.GetResponseStream();
			reader = new StreamReader( stream );
			instr = reader.ReadToEnd();

			fs.Close();
			oStream.Close();
			reader.Close();
			stream.Close();
			response.Close();
			return instr;
		}

		/// <summary>使用Post方式提交数据Byte数据</summary>
		/// <param name="url">网址</param>
		/// <param name="bytes">二进制数据</param>
		/// <returns>字符串，网页数据</returns>
		public string PostByte( string url, byte[] bytes )
		{
			HttpResult result;

			item.Url = ( url );
			item.Method = StringTable.Get( 318 );
			item.ResultType = ResultType.String;
			// The previous post type and encoding are saved because the item is shared; the
			// finally block puts them back even if GetHtml throws, so later text calls don't
			// inherit byte mode.
			PostDataType previousPostDataType = item.PostDataType;
			Encoding previousEncoding = item.Encoding;
			item.PostDataType = PostDataType.Byte;
			item.Encoding = ( Encoding.Default );
			item.ContentType = StringTable.Get( 240 );
			item.PostDataByte = bytes;
			try
			{
				result = http.GetHtml( item );
			}
			finally
			{
				item.PostDataType = previousPostDataType;
				item.Encoding = previousEncoding;
			}
			// The cookie is taken only after the request returns without an exception.
			Cooki = result.Cookie;

			{
				return result.Content;
			}
		}

		/// <summary>Utf8转HttpUrl</summary>
		public static string Utf8ToUrl( string url )
		{
			// Only the escapes are uppercased, so "a 中" becomes "a+%E4%B8%AD".
			return System.Text.RegularExpressions.Regex.Replace( HttpUtility.UrlEncode( url, Encoding.UTF8 ), "%[0-9a-f]{2}", m => m.Value.ToUpper() );
		}

		/// <summary>HttpUrl转Utf8</summary>
		public static string UrlToUtf8( string str )
		{
			// The input is decoded as given, so the letter case of the text is kept.
			return HttpUtility.UrlDecode( ( str ), Encoding.UTF8 );
		}
	}
}
