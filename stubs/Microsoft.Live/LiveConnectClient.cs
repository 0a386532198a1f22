// Stand-in for the OneDrive calls of the Live Connect SDK (Microsoft.Live): the drive is the folder
// named by ONEDRIVE_STUB_DIR (default ~/OneDrive), its quota ONEDRIVE_STUB_QUOTA bytes (default 15 GB).
// Paths: "me", "me/skydrive", "me/skydrive/quota", "<id>", "<id>/files", "<id>/content";
// "me/skydrive" may stand for the root's id. An id is "folder." or "file." and the escaped path.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Live
{
    /// <summary>
    /// Only Overwrite exists here, and UploadAsync ignores the option and always replaces an
    /// existing file, while the SDK's enum also has DoNotOverwrite and Rename.
    /// </summary>
    public enum OverwriteOption
    {
        Overwrite
    }

    /// <summary>
    /// The error code is placed at the start of Message, as in "resource_not_found: x", because
    /// there is no ErrorCode property as in the SDK.
    /// </summary>
    public class LiveConnectException : Exception
    {
        public LiveConnectException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Carries only the parsed Result, without the SDK's RawResult text.
    /// </summary>
    public class LiveOperationResult
    {
        internal LiveOperationResult(IDictionary<string, object> result)
        {
            Result = result;
        }

        // An ExpandoObject: read by key, or by member through dynamic (result.name).
        public IDictionary<string, object> Result { get; private set; }
    }

    public class LiveDownloadOperationResult
    {
        internal LiveDownloadOperationResult(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }

    public class LiveConnectClient
    {
        private readonly string root;

        public LiveConnectClient(LiveConnectSession session)
        {
            Session = session;
            root = Environment.GetEnvironmentVariable("ONEDRIVE_STUB_DIR");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "OneDrive");
            }
            Directory.CreateDirectory(root);
        }

        public LiveConnectSession Session { get; private set; }

        public Task<LiveOperationResult> GetAsync(string path)
        {
            return GetAsync(path, CancellationToken.None);
        }

        public Task<LiveOperationResult> GetAsync(string path, CancellationToken ct)
        {
            return Task.Run(() =>
            {
                string rest;
                if (path == "me")
                {
                    return Result(new Dictionary<string, object> { { "id", "user." + Environment.UserName }, { "name", Environment.UserName } });
                }
                string rel = Resolve(path, out rest);
                if (rest == "quota")
                {
                    long quota = Quota();
                    return Result(new Dictionary<string, object> { { "quota", quota }, { "available", Math.Max(0, quota - Size(root)) } });
                }
                if (rest == "files")
                {
                    List<object> data = Directory.GetFileSystemEntries(Full(rel)).OrderBy(p => p, StringComparer.Ordinal)
                        .Select(p => (object)Item(rel + "/" + Path.GetFileName(p)).Result).ToList();
                    return Result(new Dictionary<string, object> { { "data", data } });
                }
                return Item(rel);
            }, ct);
        }

        // Creates a folder: body holds its "name".
        public Task<LiveOperationResult> PostAsync(string path, IDictionary<string, object> body, CancellationToken ct)
        {
            // Only a folder can be created here, and every key of body other than name is ignored,
            // whereas the SDK sends the body to the service as given.
            return Task.Run(() =>
            {
                string rest;
                string rel = Resolve(path, out rest) + "/" + Name(body["name"]);
                if (File.Exists(Full(rel)) || Directory.Exists(Full(rel)))
                {
                    throw new LiveConnectException("resource_already_exists: " + body["name"]);
                }
                Directory.CreateDirectory(Full(rel));
                return Item(rel);
            }, ct);
        }

        public Task<LiveOperationResult> UploadAsync(string path, string fileName, Stream inputStream, OverwriteOption option, CancellationToken ct)
        {
            return Task.Run(() =>
            {
                string rest;
                string rel = Resolve(path, out rest) + "/" + Name(fileName);
                string full = Full(rel);
                long old = File.Exists(full) ? new FileInfo(full).Length : 0;
                if (Quota() - Size(root) + old < inputStream.Length)
                {
                    throw new LiveConnectException("quota_exceeded: " + fileName);
                }
                string tmp = full + ".uploading";
                try
                {
                    using (FileStream fs = File.Create(tmp))
                    {
                        Copy(inputStream, fs, ct);
                    }
                    File.Delete(full);
                    File.Move(tmp, full);
                }
                finally
                {
                    File.Delete(tmp);
                }
                return Item(rel);
            }, ct);
        }

        public Task<LiveDownloadOperationResult> DownloadAsync(string path, CancellationToken ct)
        {
            return Task.Run(() =>
            {
                string rest;
                string full = Full(Resolve(path, out rest));
                if (rest != "content" || !File.Exists(full))
                {
                    throw new LiveConnectException("resource_not_found: " + path);
                }
                MemoryStream ms = new MemoryStream();
                using (FileStream fs = File.OpenRead(full))
                {
                    Copy(fs, ms, ct);
                }
                ms.Position = 0;
                return new LiveDownloadOperationResult(ms);
            }, ct);
        }

        public Task<LiveOperationResult> DeleteAsync(string path, CancellationToken ct)
        {
            return Task.Run(() =>
            {
                string rest;
                string full = Full(Resolve(path, out rest));
                if (File.Exists(full))
                {
                    File.Delete(full);
                }
                else
                {
                    Directory.Delete(full, true);
                }
                return Result(new Dictionary<string, object>());
            }, ct);
        }

        private static LiveOperationResult Result(IDictionary<string, object> values)
        {
            IDictionary<string, object> e = new ExpandoObject();
            foreach (KeyValuePair<string, object> v in values)
            {
                e.Add(v);
            }
            return new LiveOperationResult(e);
        }

        // The item at rel ("" is the root, else "/a/b"), as the drive describes it.
        private LiveOperationResult Item(string rel)
        {
            string full = Full(rel);
            bool folder = Directory.Exists(full);
            if (!folder && !File.Exists(full))
            {
                throw new LiveConnectException("resource_not_found: " + rel);
            }
            int cut = rel.LastIndexOf('/');
            return Result(new Dictionary<string, object>
            {
                { "id", Id(folder ? "folder" : "file", rel) },
                { "name", rel.Length == 0 ? "SkyDrive" : rel.Substring(cut + 1) },
                { "type", folder ? "folder" : "file" },
                { "size", folder ? Size(full) : new FileInfo(full).Length },
                { "parent_id", rel.Length == 0 ? null : Id("folder", rel.Substring(0, cut)) },
                { "updated_time", (folder ? Directory.GetLastWriteTime(full) : File.GetLastWriteTime(full)).ToString("yyyy-MM-ddTHH:mm:sszzz") }
            });
        }

        private static string Id(string kind, string rel)
        {
            return kind + "." + Uri.EscapeDataString("/" + rel.TrimStart('/'));
        }

        // Splits "<id or me/skydrive>[/rest]" into the item's relative path and the rest.
        private string Resolve(string path, out string rest)
        {
            string[] parts = path.Split('/');
            int i = 1;
            string rel;
            if (parts[0] == "me" && 1 < parts.Length && parts[1] == "skydrive")
            {
                rel = "";
                i = 2;
            }
            else if (parts[0].StartsWith("folder.") || parts[0].StartsWith("file."))
            {
                rel = Uri.UnescapeDataString(parts[0].Substring(parts[0].IndexOf('.') + 1)).TrimEnd('/');
            }
            else
            {
                throw new LiveConnectException("request_url_invalid: " + path);
            }
            rest = string.Join("/", parts.Skip(i));
            if (!File.Exists(Full(rel)) && !Directory.Exists(Full(rel)))
            {
                throw new LiveConnectException("resource_not_found: " + path);
            }
            return rel;
        }

        private string Full(string rel)
        {
            return root + rel;
        }

        private static string Name(object name)
        {
            string s = (name ?? "").ToString();
            if (s.Length == 0 || s.IndexOfAny(new[] { '/', '\\' }) >= 0 || s == "." || s == "..")
            {
                throw new LiveConnectException("request_body_invalid: " + s);
            }
            return s;
        }

        private static long Quota()
        {
            long q;
            return long.TryParse(Environment.GetEnvironmentVariable("ONEDRIVE_STUB_QUOTA"), out q) ? q : 15L << 30;
        }

        private static long Size(string dir)
        {
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length);
        }

        private static void Copy(Stream from, Stream to, CancellationToken ct)
        {
            byte[] buf = new byte[81920];
            int n;
            while (0 < (n = from.Read(buf, 0, buf.Length)))
            {
                ct.ThrowIfCancellationRequested();
                to.Write(buf, 0, n);
            }
        }
    }
}
