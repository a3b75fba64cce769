/*
 * Builds a multipart/form-data request body from text fields and file parts added in order, then
 * posts it to a URL with WebClient. Each SetFieldValue call encodes one part, opened by the shared
 * boundary, and appends it to a list. Upload calls CombineByteArrays, which adds the closing
 * boundary and joins every part into one array. That array is sent with a Content-Type header
 * naming the same boundary. Parts must therefore be added before Upload is called.
 */
using System;
using System.Text;
using System.Net;
using System.Collections;
using System.IO;

namespace CoreSYS.Http.Client.Common.Helper
{
    public class HttpRequestClient
    {
        /// <summary>
        /// Holds each encoded part as a byte array, in the order it was added; the parts are sent
        /// in that order.
        /// </summary>
        private ArrayList itemsList;
        private Encoding encoding;
        private String requestBoundary;

        public HttpRequestClient() {
            string temp = DateTime.Now.Ticks.ToString($"{DateTime.Now.Ticks}");
            encoding = Encoding.UTF8;
            requestBoundary = string.Empty;
            Initialize();
            itemsList = new ArrayList();
            // The same boundary string opens every part, closes the body and appears in the
            // Content-Type header, so it must not change after parts are added.
            requestBoundary = "---------------------------" + temp;
        }

        private void Initialize() {
        }


        /// <summary>
        /// Each call appends the closing marker to itemsList, so the list keeps growing with every
        /// upload.
        /// </summary>
        private byte[] CombineByteArrays() {
            int length = 0;
            int offset = 0;
            string boundary;
            byte[] boundaryBytes;
            byte[] mixBytes;

            boundary = $"--{requestBoundary}--\r\n";
            boundaryBytes = encoding.GetBytes(boundary);
            itemsList.Add(boundaryBytes);

            // Example: parts of 40 and 12 bytes plus a 10-byte closing marker give 62 bytes,
            // copied at offsets 0, 40 and 52.
            foreach (byte[] bytes in itemsList){
                length += bytes.Length;
            }

            mixBytes = new byte[length];

            foreach (byte[] bytes in itemsList){
                bytes.CopyTo(mixBytes, offset);
                offset += bytes.Length;
            }
            return mixBytes;
        }


        public Boolean Upload(String requestUrl, out String responseText) {
            WebClient webClient = new WebClient();
            webClient.Headers.Add("Content-Type", $"multipart/form-data; boundary={requestBoundary}");
            byte[] mixBytes = CombineByteArrays();
            try {
                byte[] responseData = webClient.UploadData(requestUrl, mixBytes);
                responseText = Encoding.UTF8.GetString(responseData);
                return true;
            } catch (WebException ex) {
                // When the failure has no HTTP response, such as a connection error, there is no
                // body to read.
                if (ex.Response == null) {
                    responseText = string.Empty;
                    return false;
                }
                Stream responseStream = ex.Response.GetResponseStream();
                // The error response body is read to its end and then decoded.
                byte[] responseData;
                using (MemoryStream buffer = new MemoryStream()) {
                    responseStream.CopyTo(buffer);
                    responseData = buffer.ToArray();
                }
                responseText = Encoding.UTF8.GetString(responseData);
                return false;
            }
        }

        /// <summary>
        /// The out array is the request body that was sent, not the server reply; the reply data is
        /// not returned.
        /// </summary>
        public Boolean Upload(String requestUrl, out byte[] bytes) {
            WebClient webClient = new WebClient();
            webClient.Headers.Add("Content-Type", $"multipart/form-data; boundary={requestBoundary}");
            bytes = CombineByteArrays();
            try {
                byte[] responseData = webClient.UploadData(requestUrl, bytes);
                return true;
            } catch (WebException ex) {
                if (ex.Response == null) {
                    return false;
                }
                Stream responseStream = ex.Response.GetResponseStream();
                // The error body is read and discarded; only the false result tells the caller the
                // request failed.
                responseStream.CopyTo(Stream.Null);
                return false;
            }
        }


        public void SetFieldValue(String fieldName, String fieldValue) {
            // The field name and value go in through String.Format arguments.
            String requestText = "--" + requestBoundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}\r\n";
            itemsList.Add(encoding.GetBytes(String.Format(requestText, fieldName, fieldValue)));
        }

        public void SetFieldValue(String fieldName, String filename, String contentType, Byte[] fileBytes) {
            byte[] requestData;
            String tailer = "\r\n";
            String header = "--" + requestBoundary + "\r\nContent-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
            String requestText = String.Format(header, fieldName, filename, contentType);
            requestData = encoding.GetBytes(requestText);
            byte[] boundaryBytes = encoding.GetBytes(tailer);
            // Example: a 100-byte header, a 20-byte file and the 2-byte CRLF make a 122-byte part,
            // with the file at offset 100 and the CRLF at 120.
            byte[] fileField = new byte[requestData.Length + fileBytes.Length + boundaryBytes.Length];
            requestData.CopyTo(fileField, 0);
            fileBytes.CopyTo(fileField, requestData.Length);
            boundaryBytes.CopyTo(fileField, requestData.Length + fileBytes.Length);
            itemsList.Add(fileField);
        }
    }
}
