/*
 * Builds the SugarSync request for user information. The packet's e-mail, password and access keys
 * are written into a user XML document and encoded with the packet's encoding. The packet is then
 * sent as a POST to the provisioning users URL through ApiRequestSender.
 */
using System;
using System.Text;
using System.Xml.Linq;

namespace SugarSyncApi.Api
{
    // -----------------------------------------------
    // アカウント
    // -----------------------------------------------
    class AccountRequest
    {
        // ユーザ情報の取得
        private const string AccountGetUrl = "https://provisioning-api.sugarsync.com/users";

        // 共通メソッド

        //アカウント情報取得XML
        private static byte[] GetRequestContent(string email, string password, string accessKeyId, string privateAccessKey, Encoding encoding)
        {
            // The declaration names the same Encoding that later serializes the bytes, so the
            // declared and actual encodings match; standalone is set to yes.
            var document = new XDocument(new XDeclaration("1.0", encoding.BodyName, "yes"));

            // Children are added in a fixed order: email, password, accessKeyId, privateAccessKey.
            var user = new XElement("user");

            var mail = new XElement("email");
            mail.SetValue(email);
            user.Add(mail);

            var pwd = new XElement("password");
            pwd.SetValue(password);
            user.Add(pwd);

            var key = new XElement("accessKeyId");
            key.SetValue(accessKeyId);
            user.Add(key);

            var privateKey = new XElement("privateAccessKey");
            privateKey.SetValue(privateAccessKey);
            user.Add(privateKey);

            document.Add(user);

            return XmlExtensions.Encode(document, encoding);
        }

        //ユーザー情報の取得
        internal static ApiResponse GetAccountResponse(GetAccountPacket data)
        {
            // The body, URI and method are set on the caller's own packet before sending, so this
            // call changes the packet passed in.
            data.RawData = GetRequestContent(data.EmailAddress, data.Password, data.AccessKeyId, data.PrivateAccessKey, data.Encoding);
            data.RequestUri = new Uri(AccountGetUrl);
            data.Method = "POST";

            return ApiRequestSender.SendPacket(data);
        }

        // リクエストパケット
        // アカウント情報取得リクエスト
        internal class GetAccountPacket : BaseRequestPacket
        {
            public string EmailAddress { get; set; }
            public string Password { get; set; }
            public string AccessKeyId { get; set; }
            public string PrivateAccessKey { get; set; }
        }
    }
}
