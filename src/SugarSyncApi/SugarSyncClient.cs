/*
 * Wraps the SugarSync XML-over-HTTPS API. Most calls build a BaseRequestPacket, through the Send
 * helper or directly, hand it to ApiRequestSender, and then read the reply's XML body or its
 * Location header. GetRefreshToken comes first, then GetAccessToken with that refresh token, and
 * every other call takes the resulting access token. Created things such as tokens, folders and
 * files are returned as the URL from the Location header. The only state kept between calls is the
 * packet of the upload in progress, which UploadCancel can abort from another thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SugarSyncApi.Api;

namespace SugarSyncApi
{
    // -----------------------------------------------
    // SugarSync クライアント
    // -----------------------------------------------
    public class SugarSyncClient
    {
        private const string AppAuthorizationUrl = "https://api.sugarsync.com/app-authorization";
        private const string AuthorizationUrl = "https://api.sugarsync.com/authorization";
        private const string UserUrl = "https://api.sugarsync.com/user";

        // アップロード中のパケット（中止用）
        private volatile BaseRequestPacket m_UploadPacket;

        // 共通メソッド
        private static ApiResponse Send(string sAccessToken, string sMethod, string sUrl, XElement body)
        {
            // The two token requests pass null here, because they are made before any access token
            // exists.
            var packet = new BaseRequestPacket { AccessToken = sAccessToken, Method = sMethod, RequestUri = new Uri(sUrl) };
            if (body != null) {
                // The XML declaration names the packet's own encoding, and the body is encoded
                // with that same encoding, so the declared charset and the bytes agree.
                packet.RawData = XmlExtensions.Encode(new XDocument(new XDeclaration("1.0", packet.Encoding.BodyName, "yes"), body), packet.Encoding);
            }
            return ApiRequestSender.SendPacket(packet);
        }

        /// <summary>
        /// An empty or malformed body throws here, as XDocument.Parse does.
        /// </summary>
        private static XElement Parse(ApiResponse res)
        {
            return XDocument.Parse(res.Body).Root;
        }

        /// <summary>
        /// A reply without a Location header gives the empty string rather than null.
        /// </summary>
        private static string Location(ApiResponse res)
        {
            return res.Headers[System.Net.HttpResponseHeader.Location] ?? string.Empty;
        }

        /// <summary>
        /// For example, .../folder/abc becomes .../folder/abc/contents, and a URL that already ends
        /// in /contents is returned unchanged.
        /// </summary>
        private static string ContentsUrl(string sUrl)
        {
            return sUrl.EndsWith("/contents") ? sUrl : sUrl + "/contents";
        }

        //アカウント作成
        public void GetAccount(string email, string password, string accessKeyId, string privateAccessKey)
        {
            AccountRequest.GetAccountResponse(new AccountRequest.GetAccountPacket { EmailAddress = email, Password = password, AccessKeyId = accessKeyId, PrivateAccessKey = privateAccessKey });
        }

        //リフレッシュトークン取得
        public string GetRefreshToken(string user, string password, string applicationId, string accessKeyId, string privateAccessKey)
        {
            // The refresh token is the Location URL of the created app authorization, and no reply
            // body is read, so an empty result means the header was missing.
            return Location(Send(null, "POST", AppAuthorizationUrl, new XElement("appAuthorization",
                new XElement("username", user), new XElement("password", password), new XElement("application", applicationId),
                new XElement("accessKeyId", accessKeyId), new XElement("privateAccessKey", privateAccessKey))));
        }

        //アクセストークン取得
        public string GetAccessToken(string accessKeyId, string privateAccessKey, string refreshToken)
        {
            // Exchanges the refresh token for an access token, which is again taken from Location.
            return Location(Send(null, "POST", AuthorizationUrl, new XElement("tokenAuthRequest",
                new XElement("accessKeyId", accessKeyId), new XElement("privateAccessKey", privateAccessKey), new XElement("refreshToken", refreshToken))));
        }

        //ユーザ情報取得
        public UserInfo GetUserInfo(string accessToken)
        {
            // A reply that lacks quota, limit or usage throws, because the ulong conversion of
            // XElement does not accept a missing element.
            XElement user = Parse(Send(accessToken, "GET", UserUrl, null));
            XElement quota = user.Element("quota");
            return new UserInfo {
                WebArchive = (string)user.Element("webArchive"),
                Deleted = (string)user.Element("deleted"),
                Quota = new Quota { Limit = (ulong)quota.Element("limit"), Usage = (ulong)quota.Element("usage") }
            };
        }

        //フォルダ情報取得
        public ContainerInfo GetContainerInfo(string accessToken, string folderUrl)
        {
            // Missing elements become null strings, a missing timeCreated becomes
            // DateTime.MinValue, and sharing counts as enabled only when its enabled attribute is
            // present and true.
            XElement folder = Parse(ContentInfoRequest.GetContainerInfoResponse(new ContentInfoRequest.ContentInfoPacket { AccessToken = accessToken, InfoUrl = folderUrl }));
            XElement sharing = folder.Element("sharing");
            return new ContainerInfo {
                DisplayName = (string)folder.Element("displayName"),
                DsId = (string)folder.Element("dsid"),
                Created = (DateTime?)folder.Element("timeCreated") ?? DateTime.MinValue,
                Parent = (string)folder.Element("parent"),
                Collections = (string)folder.Element("collections"),
                Files = (string)folder.Element("files"),
                Contents = (string)folder.Element("contents"),
                Sharing = new Sharing { Enabled = sharing != null && (bool?)sharing.Attribute("enabled") == true }
            };
        }

        //フォルダの内容取得
        public Content GetContents(string accessToken, string contentsUrl)
        {
            // ToList runs the projection once here, so the returned lists no longer depend on the
            // XML.
            XElement list = Parse(Send(accessToken, "GET", contentsUrl, null));
            return new Content {
                CollectionItems = list.Elements("collection").Select(e => new CollectionItem {
                    DisplayName = (string)e.Element("displayName"), Ref = (string)e.Element("ref"), Contents = (string)e.Element("contents") }).ToList(),
                FileItems = list.Elements("file").Select(e => new FileItem {
                    DisplayName = (string)e.Element("displayName"), Ref = (string)e.Element("ref") }).ToList()
            };
        }

        //パス（'\'または'/'区切り）のフォルダURLを取得する。createなら無いフォルダを作成、見つからなければ""
        public string GetContainerUrl(string accessToken, string path, string startUrl, bool create)
        {
            // sFolder holds the current folder URL and sContents its contents URL, and both move
            // down one level for each path segment. For example, path "a\b" from start R lists
            // R/contents, finds a and moves to its Ref and Contents, and then lists a's contents
            // to find b. Empty segments are dropped, so an empty path returns the start folder
            // itself.
            string sContents = ContentsUrl(startUrl);
            // Removes the /contents suffix that ContentsUrl guarantees, which gives the folder URL
            // that new subfolders are POSTed to.
            string sFolder = sContents.Substring(0, sContents.Length - "/contents".Length);
            foreach (string sName in path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries)) {
                // The name match is exact and case-sensitive, and among duplicate names the first
                // listed folder wins.
                CollectionItem item = GetContents(accessToken, sContents).CollectionItems.FirstOrDefault(c => c.DisplayName == sName);
                if (item != null) {
                    sFolder = item.Ref;
                    sContents = item.Contents;
                } else if (create) {
                    // The new folder's URL comes from Location and its contents URL is derived
                    // from it. The next segment therefore lists this new, empty folder, finds
                    // nothing and is created as well.
                    sFolder = Location(Send(accessToken, "POST", sFolder, new XElement("folder", new XElement("displayName", sName))));
                    sContents = ContentsUrl(sFolder);
                } else {
                    // Without create, the first missing segment ends the walk with the empty
                    // string.
                    return string.Empty;
                }
            }
            return sFolder;
        }

        //ファイル作成
        public string CreateFile(string accessToken, string folderUrl, string displayName, string mediaType)
        {
            // Creates only the file entry. The data is sent separately by UploadFile to the
            // returned URL.
            return Location(Send(accessToken, "POST", folderUrl, new XElement("file", new XElement("displayName", displayName), new XElement("mediaType", mediaType))));
        }

        //ファイルデータのアップロード
        public void UploadFile(string accessToken, string fileUrl, Stream stream, int timeout)
        {
            // The data is streamed from the caller's stream to the file URL plus /data, with the
            // given timeout.
            var packet = new BaseRequestPacket { AccessToken = accessToken, Method = "PUT", RequestUri = new Uri(fileUrl + "/data"), UploadStream = stream, Timeout = timeout };
            // The packet is published before sending so UploadCancel can reach it. It is cleared
            // in finally, even when the send throws, so a later cancel finds nothing to abort.
            m_UploadPacket = packet;
            try {
                ApiRequestSender.SendPacket(packet);
            }
            finally {
                m_UploadPacket = null;
            }
        }

        //アップロード中止
        public void UploadCancel()
        {
            // Reads the field once into a local, so UploadFile clearing it in between cannot turn
            // the check and the use into a null dereference.
            BaseRequestPacket packet = m_UploadPacket;
            if (packet != null) {
                // Request may still be null if no connection has been made yet, and then only the
                // flag is set.
                packet.Aborted = true;
                packet.Request?.Abort();
            }
        }

        //ファイルデータのダウンロード
        public Stream GetFile(string accessToken, string fileUrl)
        {
            // KeepResponseStream leaves the response body open, and the caller reads and disposes
            // the returned stream.
            return ApiRequestSender.SendPacket(new BaseRequestPacket { AccessToken = accessToken, Method = "GET", RequestUri = new Uri(fileUrl + "/data"), KeepResponseStream = true }).ResponseStream;
        }

        //ファイル削除
        public void DeleteFile(string accessToken, string fileUrl)
        {
            Send(accessToken, "DELETE", fileUrl, null);
        }

        //ファイルの移動（parentUrlの下へ）
        public void UpdateFileInfo(string accessToken, string displayName, string fileUrl, string parentUrl)
        {
            // Renaming and moving are a single PUT, and the body always carries both the display
            // name and the parent URL.
            Send(accessToken, "PUT", fileUrl, new XElement("file", new XElement("displayName", displayName), new XElement("parent", parentUrl)));
        }

        //フォルダの名前変更と移動（parentUrlの下へ）
        public void UpdateFolderInfo(string accessToken, ContainerInfo info, string folderUrl, string parentUrl)
        {
            // Sends the folder's other attributes from info together with the new parent, and the
            // name it gets is info.DisplayName.
            ContentInfoRequest.GetUpdateContainerInfoResponse(new ContentInfoRequest.CreateFolderAttributePacket {
                AccessToken = accessToken, FolderUrl = folderUrl, DisplayName = info.DisplayName, Created = info.Created, Parent = parentUrl,
                DsId = info.DsId, Collections = info.Collections, Files = info.Files, Contents = info.Contents, Sharing = info.Sharing });
        }
    }
}
