// Stand-in for the SugarSync service (its XML API over HTTP), for running and testing the
// program on this machine: an HttpListener on 127.0.0.1 that keeps each account's folders and
// files as plain folders and files under a data folder (<data>/<email>/Web Archive, Deleted Files).
// Usage: SugarSyncServer.exe [--port 8808] [--data DIR] [--quota BYTES]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SugarSyncServer
{
    public class Server
    {
        private const string WebArchive = "Web Archive";
        private const string Deleted = "Deleted Files";

        private readonly HttpListener m_Listener = new HttpListener();
        private readonly string m_sData;
        private readonly ulong m_lQuota;
        // トークン -> ユーザ（リフレッシュトークン、アクセストークン）
        private readonly Dictionary<string, string> m_Refresh = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_Access = new Dictionary<string, string>();

        public Server(int port, string dataDir, ulong quota)
        {
            m_sData = Path.GetFullPath(dataDir);
            m_lQuota = quota;
            Directory.CreateDirectory(m_sData);
            m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            int port = 8808;
            string data = "sugarsync-data";
            ulong quota = 5UL << 30;
            for (int i = 0; i + 1 < args.Length; i += 2) {
                if (args[i] == "--port") { port = int.Parse(args[i + 1]); }
                else if (args[i] == "--data") { data = args[i + 1]; }
                else if (args[i] == "--quota") { quota = ulong.Parse(args[i + 1]); }
            }
            new Server(port, data, quota).Start();
            Console.WriteLine("SugarSync stand-in on http://127.0.0.1:" + port + "/, data in " + Path.GetFullPath(data));
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            m_Listener.Start();
            new Thread(() => {
                while (m_Listener.IsListening) {
                    HttpListenerContext ctx;
                    try { ctx = m_Listener.GetContext(); } catch (Exception) { break; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_Listener.Close();
        }

        private class HttpError : Exception
        {
            public readonly int Status;
            public HttpError(int status) { Status = status; }
        }

        private void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            HttpListenerResponse res = ctx.Response;
            try {
                string sBase = "http://" + req.Url.Authority;
                string[] seg = req.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                string sRoute = req.HttpMethod + " " + (seg.Length > 0 ? seg[0] : "");
                XElement body = (req.HasEntityBody && seg.Length < 3) ? XDocument.Load(req.InputStream).Root : null;

                if (sRoute == "POST users") {
                    CreateUser((string)body.Element("email"), (string)body.Element("password"));
                    res.StatusCode = 201;
                } else if (sRoute == "POST app-authorization") {
                    string user = (string)body.Element("username");
                    if (!File.Exists(PasswordFile(user)) || File.ReadAllText(PasswordFile(user)) != (string)body.Element("password")) {
                        throw new HttpError(401);
                    }
                    // Only username and password are checked. The application id and access keys
                    // in the body are not, while the real service requires valid keys.
                    Created(res, NewToken(m_Refresh, sBase + "/app-authorization/", user));
                } else if (sRoute == "POST authorization") {
                    string user;
                    lock (m_Refresh) {
                        if (!m_Refresh.TryGetValue((string)body.Element("refreshToken") ?? "", out user)) {
                            throw new HttpError(401);
                        }
                    }
                    // Tokens live only in memory and never expire here, so a restart rejects every
                    // earlier token, unlike the real service, whose access tokens expire.
                    Created(res, NewToken(m_Access, sBase + "/authorization/", user));
                } else {
                    string user;
                    lock (m_Access) {
                        if (!m_Access.TryGetValue(req.Headers["Authorization"] ?? "", out user)) {
                            throw new HttpError(401);
                        }
                    }
                    if (sRoute == "GET user") {
                        // Returns only username, quota, webArchive and deleted, while the real
                        // user record has more elements, such as workspaces and syncfolders.
                        Reply(res, new XElement("user", new XElement("username", user),
                            new XElement("quota", new XElement("limit", m_lQuota), new XElement("usage", Usage(user))),
                            new XElement("webArchive", FolderUrl(sBase, Path.Combine(user, WebArchive))),
                            new XElement("deleted", FolderUrl(sBase, Path.Combine(user, Deleted)))));
                    } else if (seg.Length >= 2 && (seg[0] == "folder" || seg[0] == "file")) {
                        Item(req, res, sBase, user, seg, body);
                    } else {
                        throw new HttpError(404);
                    }
                }
            }
            catch (HttpError e) {
                res.StatusCode = e.Status;
            }
            catch (Exception e) {
                Console.Error.WriteLine(req.HttpMethod + " " + req.Url + ": " + e.Message);
                res.StatusCode = 400;
            }
            try { res.Close(); } catch (Exception) { }
        }

        // フォルダ・ファイルへの要求: /folder/{id}[/contents], /file/{id}[/data]
        private void Item(HttpListenerRequest req, HttpListenerResponse res, string sBase, string user, string[] seg, XElement body)
        {
            bool bFolder = seg[0] == "folder";
            string rel = Decode(seg[1]);
            string full = Path.Combine(m_sData, rel);
            string sub = seg.Length > 2 ? seg[2] : "";
            if (rel == null || rel.Split('/')[0] != user || seg.Length > 3 || (bFolder ? !Directory.Exists(full) : !File.Exists(full))) {
                throw new HttpError(404);
            }
            string route = req.HttpMethod + " " + sub;
            if (bFolder && route == "GET ") {
                string url = FolderUrl(sBase, rel);
                Reply(res, new XElement("folder", new XElement("displayName", Path.GetFileName(rel)), new XElement("dsid", "/sc/" + seg[1]),
                    new XElement("timeCreated", Directory.GetCreationTime(full).ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")),
                    new XElement("parent", FolderUrl(sBase, Path.GetDirectoryName(rel))),
                    new XElement("collections", url + "/contents?type=folder"), new XElement("files", url + "/contents?type=file"),
                    new XElement("contents", url + "/contents"), new XElement("sharing", new XAttribute("enabled", "false"))));
            } else if (bFolder && route == "GET contents") {
                // Every entry is listed at once. Paging parameters such as start and max are
                // ignored, and the list carries no start, end or hasMore attributes, unlike the
                // real API.
                string type = req.QueryString["type"];
                var list = new XElement("collectionContents");
                if (type != "file") {
                    foreach (string d in Directory.GetDirectories(full).OrderBy(x => x)) {
                        string r = Rel(d);
                        list.Add(new XElement("collection", new XAttribute("type", "folder"), new XElement("displayName", Path.GetFileName(d)),
                            new XElement("ref", FolderUrl(sBase, r)), new XElement("contents", FolderUrl(sBase, r) + "/contents")));
                    }
                }
                if (type != "folder") {
                    foreach (var f in new DirectoryInfo(full).GetFiles().OrderBy(x => x.Name)) {
                        list.Add(new XElement("file", new XElement("displayName", f.Name), new XElement("ref", FileUrl(sBase, Rel(f.FullName))),
                            new XElement("size", f.Length), new XElement("lastModified", f.LastWriteTime.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"))));
                    }
                }
                Reply(res, list);
            } else if (bFolder && route == "POST ") {
                string name = Name(body);
                string target = Path.Combine(full, name);
                if (body.Name == "folder") {
                    Directory.CreateDirectory(target);
                    Created(res, FolderUrl(sBase, Rel(target)));
                } else {
                    if (!File.Exists(target)) {
                        File.WriteAllBytes(target, new byte[0]);
                    }
                    Created(res, FileUrl(sBase, Rel(target)));
                }
            } else if (route == "PUT ") {
                // 名前変更・移動（同じ名前があれば " (2)" 等を付ける）
                string parent = (string)body.Element("parent");
                string dir = parent == null ? Path.GetDirectoryName(full) : FolderPath(parent, user);
                string target = Path.Combine(dir, Name(body));
                if (target != full) {
                    target = Unique(target);
                    if (bFolder) { Directory.Move(full, target); } else { File.Move(full, target); }
                }
            } else if (!bFolder && route == "PUT data") {
                using (var fs = File.Create(full)) { req.InputStream.CopyTo(fs); }
                res.StatusCode = 204;
            } else if (!bFolder && route == "GET data") {
                res.ContentType = "application/octet-stream";
                using (var fs = File.OpenRead(full)) {
                    res.ContentLength64 = fs.Length;
                    fs.CopyTo(res.OutputStream);
                }
            } else if (!bFolder && route == "DELETE ") {
                File.Delete(full);
                res.StatusCode = 204;
            } else {
                throw new HttpError(404);
            }
        }

        private void CreateUser(string email, string password)
        {
            if (string.IsNullOrEmpty(email) || email.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || File.Exists(PasswordFile(email))) {
                throw new HttpError(400);
            }
            Directory.CreateDirectory(Path.Combine(m_sData, email, WebArchive));
            Directory.CreateDirectory(Path.Combine(m_sData, email, Deleted));
            File.WriteAllText(PasswordFile(email), password ?? "");
        }

        private string PasswordFile(string email)
        {
            return Path.Combine(m_sData, (email ?? "").Replace('/', '_') + ".password");
        }

        private static string NewToken(Dictionary<string, string> tokens, string prefix, string user)
        {
            string token = prefix + Guid.NewGuid().ToString("N");
            lock (tokens) { tokens[token] = user; }
            return token;
        }

        private ulong Usage(string user)
        {
            return (ulong)new DirectoryInfo(Path.Combine(m_sData, user)).GetFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);
        }

        private static string Name(XElement body)
        {
            string name = (string)body.Element("displayName");
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name == "." || name == "..") {
                throw new HttpError(400);
            }
            return name;
        }

        private static string Unique(string path)
        {
            string dir = Path.GetDirectoryName(path), name = Path.GetFileNameWithoutExtension(path), ext = Path.GetExtension(path);
            for (int n = 2; File.Exists(path) || Directory.Exists(path); n++) {
                path = Path.Combine(dir, name + " (" + n + ")" + ext);
            }
            return path;
        }

        // 参照URL <-> データフォルダ内の相対パス（'/'区切り）
        private string Rel(string full)
        {
            return full.Substring(m_sData.Length + 1).Replace('\\', '/');
        }

        private string FolderPath(string url, string user)
        {
            string[] seg = new Uri(url).AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string rel = seg.Length == 2 && seg[0] == "folder" ? Decode(seg[1]) : null;
            if (rel == null || rel.Split('/')[0] != user || !Directory.Exists(Path.Combine(m_sData, rel))) {
                throw new HttpError(404);
            }
            return Path.Combine(m_sData, rel);
        }

        private static string FolderUrl(string sBase, string rel)
        {
            return sBase + "/folder/" + Encode(rel);
        }

        private static string FileUrl(string sBase, string rel)
        {
            return sBase + "/file/" + Encode(rel);
        }

        private static string Encode(string rel)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(rel.Replace('\\', '/'))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static string Decode(string id)
        {
            try {
                string s = id.Replace('-', '+').Replace('_', '/');
                string rel = Encoding.UTF8.GetString(Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '=')));
                return rel.Split('/').Any(p => p.Length == 0 || p == "." || p == "..") ? null : rel;
            }
            catch (FormatException) {
                return null;
            }
        }

        private static void Created(HttpListenerResponse res, string location)
        {
            res.StatusCode = 201;
            res.AddHeader("Location", location);
        }

        private static void Reply(HttpListenerResponse res, XElement xml)
        {
            byte[] data = new UTF8Encoding(false).GetBytes(new XDeclaration("1.0", "utf-8", "yes") + xml.ToString());
            res.ContentType = "application/xml; charset=utf-8";
            res.ContentLength64 = data.Length;
            res.OutputStream.Write(data, 0, data.Length);
        }
    }
}
