/*
 * Sends SugarSync content requests. A GET of the packet's URL reads folder or file information. A
 * PUT updates a folder, using an XML body built from the packet's display name and parent. Both
 * requests set the URI and method on the packet, hand it to ApiRequestSender.SendPacket and return
 * its ApiResponse.
 */
using System;
using System.Text;
using System.Xml.Linq;

namespace SugarSyncApi.Api
{
    // -----------------------------------------------
    // コンテンツ
    // -----------------------------------------------
    class ContentInfoRequest
    {
        // 共通メソッド
        //コンテンツ情報（フォルダ・ファイル）の取得
        internal static ApiResponse GetContainerInfoResponse(ContentInfoPacket data)
        {
            // InfoUrl must be an absolute URI string; the Uri constructor throws on null or on a
            // malformed value.
            data.RequestUri = new Uri(data.InfoUrl);
            data.Method = "GET";

            return ApiRequestSender.SendPacket(data);
        }

        //リクエストXML
        private static byte[] GetUpdateFolderInfoRequestContent(CreateFolderAttributePacket data, Encoding encoding)
        {
            var document = new XDocument(new XDeclaration("1.0", encoding.BodyName, "yes"));

            // Only displayName and parent go into the body; the packet's other folder attributes,
            // such as Created, DsId or Sharing, are not written.
            var folder = new XElement("folder");

            //ElementDisplayFolderName
            var displayName = new XElement("displayName");
            displayName.SetValue(data.DisplayName);
            folder.Add(displayName);

            //ElementParentOrder
            var parent = new XElement("parent");
            parent.SetValue(data.Parent);
            folder.Add(parent);

            document.Add(folder);

            return XmlExtensions.Encode(document, encoding);
        }

        //フォルダの更新
        internal static ApiResponse GetUpdateContainerInfoResponse(CreateFolderAttributePacket data)
        {
            // The body is encoded with the packet's own Encoding, which matches the encoding named
            // in the XML declaration.
            data.RawData = GetUpdateFolderInfoRequestContent(data, data.Encoding);
            // The PUT goes to FolderUrl rather than InfoUrl, so FolderUrl must hold the folder's
            // absolute address.
            data.RequestUri = new Uri(data.FolderUrl);
            data.Method = "PUT";

            return ApiRequestSender.SendPacket(data);
        }

        // リクエストパケット
        // コンテンツ情報取得リクエスト
        internal class ContentInfoPacket : BaseRequestPacket
        {
            public string InfoUrl { get; set; }
        }

        //フォルダ作成リクエストパケット
        internal class CreateFolderAttributePacket : BaseRequestPacket
        {
            //URL
            public string FolderUrl { get; set; }

            // フォルダ属性
            public string DisplayName { get; set; }
            public DateTime Created { get; set; }
            public string Parent { get; set; }
            public string DsId { get; set; }
            public string Collections { get; set; }
            public string Files { get; set; }
            public string Contents { get; set; }
            public Sharing Sharing { get; set; }
        }
    }
}
