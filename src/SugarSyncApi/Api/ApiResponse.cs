/*
 * Carries the result of one SendPacket call: the status code, body text, headers and response
 * stream.
 */
using System.Net;
using System.IO;

namespace SugarSyncApi.Api
{
    internal class ApiResponse
    {
        // 応答コード
        internal HttpStatusCode StatusCode { get; set; }
        // 応答本文
        internal string Body { get; set; }
        // 応答ヘッダ
        internal WebHeaderCollection Headers { get; set; }
        // 応答内容が入ったストリーム
        internal Stream ResponseStream { get; set; }
    }
}
