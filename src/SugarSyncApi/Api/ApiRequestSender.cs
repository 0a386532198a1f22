/*
 * Sends one HTTP request described by a BaseRequestPacket and returns its status, its headers, and
 * either the body text or the open response stream. Requests to sugarsync.com hosts can be sent to
 * another server named by an environment variable. While sending, the packet exposes the live
 * HttpWebRequest so it can be aborted, and every failure is rethrown as a SugarSyncException
 * naming the method and URI. XmlExtensions turns an XML document into request bytes.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace SugarSyncApi.Api
{
    // -----------------------------------------------
    // リクエストパケット（共通）
    // -----------------------------------------------
    internal class BaseRequestPacket
    {
        /// <summary>
        /// RawData holds XML bytes. When UploadStream is set, the stream is sent instead and
        /// RawData is ignored.
        /// </summary>
        public byte[] RawData { get; set; }
        public Uri RequestUri { get; set; }
        public string Method { get; set; }
        public Encoding Encoding { get; set; } = new UTF8Encoding(false);
        // アクセストークン（Authorizationヘッダ）
        public string AccessToken { get; set; }

        // アップロードするデータ（RawDataの代わり）とタイムアウト（ミリ秒）
        public Stream UploadStream { get; set; }
        /// <summary>
        /// Timeout in milliseconds, used for both the connection and stream reads; 100000 is 100
        /// seconds.
        /// </summary>
        public int Timeout { get; set; } = 100000;
        // 応答をストリームのまま返す（ダウンロード）
        public bool KeepResponseStream { get; set; }
        // 送信中のリクエスト（中止用）
        public HttpWebRequest Request { get; set; }
        public bool Aborted { get; set; }
    }

    // -----------------------------------------------
    // リクエスト送信
    // -----------------------------------------------
    internal static class ApiRequestSender
    {
        // SUGARSYNC_API_URLが設定されていれば *.sugarsync.com 宛てをそのアドレスへ送る（パスはそのまま）
        internal static Uri Redirect(Uri uri)
        {
            string sBase = Environment.GetEnvironmentVariable("SUGARSYNC_API_URL");
            // Only hosts ending in .sugarsync.com are rewritten. Scheme, host and port come from
            // the variable, while path and query are kept, so api.sugarsync.com/user goes to the
            // configured host and port with path /user.
            if (string.IsNullOrEmpty(sBase) || !uri.Host.EndsWith(".sugarsync.com", StringComparison.OrdinalIgnoreCase)) {
                return uri;
            }
            var baseUri = new Uri(sBase);
            return new UriBuilder(uri) { Scheme = baseUri.Scheme, Host = baseUri.Host, Port = baseUri.Port }.Uri;
        }

        //パケット送信
        internal static ApiResponse SendPacket(BaseRequestPacket packet)
        {
            HttpWebResponse response = null;
            try {
                var request = (HttpWebRequest)WebRequest.Create(Redirect(packet.RequestUri));
                request.Method = packet.Method;
                request.Timeout = packet.Timeout;
                request.ReadWriteTimeout = packet.Timeout;
                // Redirects are not followed, so a redirect status is returned to the caller
                // together with its headers.
                request.AllowAutoRedirect = false;
                if (!string.IsNullOrEmpty(packet.AccessToken)) {
                    request.Headers[HttpRequestHeader.Authorization] = packet.AccessToken;
                }
                // The request is published before the Aborted check, so an abort flagged before
                // this point still stops the send, and a later abort can find the request here.
                packet.Request = request;
                if (packet.Aborted) {
                    throw new SugarSyncException("Upload canceled.");
                }

                if (packet.UploadStream != null) {
                    request.ContentType = "application/octet-stream";
                    request.AllowWriteStreamBuffering = false;
                    // Only the bytes from the stream's current position to its end are sent, in 64
                    // KiB chunks and without buffering the whole body; the stream must support
                    // Length and Position.
                    request.ContentLength = packet.UploadStream.Length - packet.UploadStream.Position;
                    using (Stream rs = request.GetRequestStream()) {
                        packet.UploadStream.CopyTo(rs, 65536);
                    }
                } else if (packet.RawData != null) {
                    request.ContentType = "application/xml; charset=" + packet.Encoding.WebName;
                    request.ContentLength = packet.RawData.Length;
                    using (Stream rs = request.GetRequestStream()) {
                        rs.Write(packet.RawData, 0, packet.RawData.Length);
                    }
                }

                response = (HttpWebResponse)request.GetResponse();
                var result = new ApiResponse { StatusCode = response.StatusCode, Headers = response.Headers };
                // With KeepResponseStream, the response is left open and the caller owns the
                // returned stream. Otherwise the body is read as UTF-8 and the response is closed.
                if (packet.KeepResponseStream) {
                    result.ResponseStream = response.GetResponseStream();
                } else {
                    using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8)) {
                        result.Body = reader.ReadToEnd();
                    }
                    response.Close();
                }
                return result;
            }
            catch (WebException ex) {
                var res = ex.Response as HttpWebResponse;
                // An error response becomes status code and description text, such as 404 Not
                // Found; with no response, for example on a timeout, the WebException message is
                // used. The message shows the packet's URI, not the redirected one.
                string sMsg = (res != null) ? ((int)res.StatusCode + " " + res.StatusDescription) : ex.Message;
                if (res != null) {
                    res.Close();
                }
                throw new SugarSyncException(packet.Method + " " + packet.RequestUri + ": " + sMsg);
            }
            catch (SugarSyncException) {
                throw;
            }
            catch (Exception ex) {
                if (response != null) {
                    response.Close();
                }
                throw new SugarSyncException(packet.Method + " " + packet.RequestUri + ": " + ex.Message);
            }
            finally {
                // Cleared whether or not the send succeeded, so an abort after completion finds no
                // request.
                packet.Request = null;
            }
        }
    }

    internal static class XmlExtensions
    {
        //XML文書をバイト列にする
        internal static byte[] Encode(XDocument document, Encoding encoding)
        {
            // ToString leaves out the declaration, so it is prepended here, and a missing
            // declaration adds nothing; GetBytes writes no byte-order mark.
            return encoding.GetBytes(document.Declaration + document.ToString(SaveOptions.DisableFormatting));
        }
    }
}
