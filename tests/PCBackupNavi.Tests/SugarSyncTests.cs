using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Common;
using FileApi;
using SugarSyncApi;
using Xunit;

namespace PCBackupNavi.Tests
{
    // The SugarSync stand-in (stubs/SugarSyncServer) started in this process on a free port, with
    // SUGARSYNC_API_URL pointing the client at it. Use as IClassFixture<SugarSyncStandIn>.
    public sealed class SugarSyncStandIn : IDisposable
    {
        public const string User = "user@example.jp", Password = "pw";
        /// <summary>
        /// A new GUID-named temp folder, so each fixture's server data starts empty.
        /// </summary>
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "ss-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        private readonly SugarSyncServer.Server m_Server;

        /// <summary>
        /// The default quota is 1 &lt;&lt; 30 = 1073741824, which is large enough for these tests;
        /// the quota test passes 3 instead.
        /// </summary>
        public SugarSyncStandIn() : this(1UL << 30) { }

        internal SugarSyncStandIn(ulong quota)
        {
            // Port 0 lets the OS pick a free port. The listener is stopped only to release that
            // port number to the server that binds it next.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            m_Server = new SugarSyncServer.Server(new Uri(Url).Port, DataDir, quota);
            m_Server.Start();
        }

        // A new HOME whose database chooses SugarSync and holds an account made on this server.
        internal Modules SignIn(string user = User)
        {
            TestEnv.NewHome();
            // Points the client at this server. It is set after NewHome and before any account
            // call.
            Environment.SetEnvironmentVariable("SUGARSYNC_API_URL", Url);
            var m = new Modules();
            // The account must be created on the server before it is saved in the database and
            // SugarSync is chosen as storage.
            Assert.True(m.GetAccount(user, Password));
            m.SaveAccount(user, Password);
            m.SetStorageName(new Config().SNSugarSync);
            return m;
        }

        public string Root(string user = User)
        {
            // The server keeps each user's files under DataDir/<user>.
            return Path.Combine(DataDir, user);
        }

        public void Dispose()
        {
            m_Server.Stop();
        }
    }

    [Collection("Program")]
    public class SugarSyncTests : IClassFixture<SugarSyncStandIn>
    {
        /// <summary>
        /// Created once by xUnit for this class and shared by all its tests, so most tests use a
        /// distinct user to keep their files apart.
        /// </summary>
        private readonly SugarSyncStandIn ss;
        private readonly Config cfg = new Config();

        public SugarSyncTests(SugarSyncStandIn ss)
        {
            this.ss = ss;
        }

        // BackupProcMain's SugarSync path, with the token and folder that
        // BNaviMain.GetSugarSyncBaseInfo gets.
        private static bool Backup(Modules m)
        {
            // Hikkoshi runs first and must return 0. The first test checks that it leaves
            // HIKKOSHI.cab online and not in TempFolder.
            Assert.Equal(0, m.Hikkoshi());
            string token = m.GetAccessToken(m.GetUserId(), m.GetUserPassword());
            ContainerInfo c = m.GetContainerInfo(token, m.GetUserInfo(token).WebArchive);
            // Moves aside the folders whose destination changed before the file list is rebuilt
            // and uploaded.
            m.DeleteChangePathFolders(token, c);
            Assert.True(m.UpdateBackupFileList(true));
            return m.UpdateOnlineStorage(token, c);
        }

        // The user's Documents folder, and where its files land under <root>\書類 online.
        private string Docs(out string online, string user = SugarSyncStandIn.User)
        {
            string docs = new DbAccess().GetConfigValue("select * from Config where settingname='Root' and category='" + cfg.Documents + "'", "set_str1");
            // Appends the local folder path to the online Documents folder, with backslashes
            // turned into slashes and outer slashes trimmed; for example \a\b\ becomes a/b.
            online = Path.Combine(ss.Root(user), "Web Archive", cfg.OnlineRootName, cfg.Documents) + "/" + docs.Replace('\\', '/').Trim('/');
            Directory.CreateDirectory(docs);
            return docs;
        }

        [Fact]
        public void BackupNow_UploadsUpdatesDeletesAndMovesChangedFolders()
        {
            Modules m = ss.SignIn();
            string online, docs = Docs(out online);
            File.WriteAllText(docs + "/a.pdf", "one");
            File.WriteAllText(docs + "/b.docx", "bbb");
            // PC設定のお気に入りを対象にする（設定画面と同じ保存）
            var cb = Enumerable.Range(0, 5).Select(i => new CheckBox { Checked = i == 1 }).ToArray();
            // Saves five file-type checkboxes the way the settings dialog does, with only the
            // second one on; the cab check below sees this as Favorites=1.
            new DbAccess().ExecuteTransSQL((string[])new SetupModules().CreateSqlSetFileTypes(cb, cfg.Settings).ToArray(typeof(string)));

            Assert.True(Backup(m));
            Assert.Contains("Favorites=1", File.ReadAllText(Path.Combine(ss.Root(), "Web Archive", cfg.OnlineRootName, cfg.Settings, "HIKKOSHI.cab")));
            Assert.False(File.Exists(Path.Combine(cfg.TempFolder, "HIKKOSHI.cab")));
            Assert.Equal("one", File.ReadAllText(online + "/a.pdf"));
            Assert.Equal("bbb", File.ReadAllText(online + "/b.docx"));
            var rows = new DbAccess().GetDataSet("select * from BackupInfo", "T").Tables["T"].Rows.Cast<System.Data.DataRow>();
            // Each of the three BackupInfo rows has switch 9 after a finished upload; the cancel
            // test sees 1 for a file still pending.
            Assert.Equal(new[] { "9", "9", "9" }, rows.Select(r => r["switch"].ToString()));

            // 変更ファイルの再アップロード、削除ファイルの削除フォルダへの移動
            File.WriteAllText(docs + "/a.pdf", "two!");
            File.Delete(docs + "/b.docx");
            Assert.True(Backup(m));
            Assert.Equal("two!", File.ReadAllText(online + "/a.pdf"));
            Assert.False(File.Exists(online + "/b.docx"));
            // A deleted local file is moved on the server into Deleted Files and keeps its last
            // uploaded content.
            Assert.Equal("bbb", File.ReadAllText(Path.Combine(ss.Root(), "Deleted Files", "b.docx")));

            // 保存先を変えた分類のフォルダは削除フォルダへ移動し、次のバックアップで作り直す
            new DbAccess().ExecuteSQL("update Config set set_num1 = 1 where settingname = 'Root' and category = '" + cfg.Documents + "'");
            // Changing set_num1 for the Documents root moves the online Documents folder into
            // Deleted Files, and the same backup uploads a.pdf again.
            Assert.True(Backup(m));
            Assert.True(Directory.Exists(Path.Combine(ss.Root(), "Deleted Files", cfg.Documents)));
            Assert.Equal("two!", File.ReadAllText(online + "/a.pdf"));
        }

        [Fact]
        public void BackupNow_OverQuotaSkipsTheFile()
        {
            // A quota of 3 is smaller than the four-byte file written below.
            using (var small = new SugarSyncStandIn(3)) {
                Modules m = small.SignIn();
                string online, docs = Docs(out online);
                File.WriteAllText(docs + "/big.pdf", "four");
                Backup(m);
                Assert.True(m.bNotDiskSpace);
                // The search covers the user's whole tree, including Deleted Files, so the file
                // was not stored anywhere.
                Assert.Empty(Directory.GetFiles(small.Root(), "*.pdf", SearchOption.AllDirectories));
            }
        }

        [Fact]
        public void Explorer_ListsUploadedFilesAndDownloadExSavesCheckedOnes()
        {
            Modules m = ss.SignIn("dl@example.jp");
            string online, docs = Docs(out online, "dl@example.jp");
            Directory.CreateDirectory(docs + "/sub");
            File.WriteAllText(docs + "/sub/c.pdf", "data");
            // A .txt file is not one of the backed-up types, so it must not be uploaded or listed.
            File.WriteAllText(docs + "/d.txt", "not backed up");
            Assert.True(Backup(m));

            string token = m.GetAccessToken(m.GetUserId(), m.GetUserPassword());
            var ex = new BnaviExplorer(token);
            var cmb = (ComboBox)TestEnv.Field(ex, "cmb_Folders");
            cmb.SelectedIndex = cmb.FindStringExact(cfg.OnlineRootName);
            TestEnv.Call(ex, "initTree");
            ((Thread)TestEnv.Field(ex, "ThreadGetProc")).Join();
            TestEnv.Call(ex, "timer_wait_Tick", null, EventArgs.Empty);
            var tree = (TreeView)TestEnv.Field(ex, "treeView1");
            Func<TreeNodeCollection, TreeNode[]> all = null;
            // Flattens the tree depth first, listing each parent before its children; all is first
            // set to null so the lambda can call itself.
            all = ns => ns.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(all(n.Nodes))).ToArray();
            TreeNode[] nodes = all(tree.Nodes);
            Assert.DoesNotContain(nodes, n => n.Text == "d.txt");
            nodes.Single(n => n.Text == "c.pdf").Checked = true;

            // btn_GetFiles_Click のリスト作成（保存先のダイアログは出さない）
            ex.m_aDownloadPathList = (ArrayList)TestEnv.Call(ex, "GetCheckedFileList", tree.Nodes);
            foreach (string p in ex.m_aDownloadPathList) {
                // Finds each checked path's REF in the online table; single quotes are doubled
                // because the filter uses DataTable expression syntax.
                ex.m_aDownloadUrlList.Add(BnaviExplorer.m_dtOnline.Select("FULLPATH = '" + p.Replace("'", "''") + "'")[0]["REF"].ToString());
            }
            string target = Path.Combine(Path.GetTempPath(), "dl-" + Guid.NewGuid().ToString("N"));
            // ShowDialog returns when the download window closes, and the result flag is then read
            // from the explorer.
            new BNaviDownloadEx(token, target, ex).ShowDialog();
            Assert.True(ex.m_bDLResult);
            // The file is saved under target at its listed relative path, so its subfolders are
            // kept.
            Assert.Equal("data", File.ReadAllText(target + "\\" + ex.m_aDownloadPathList[0]));
        }

        [Fact]
        public void Client_FolderPathsRefusedSignInUnknownRefAndUploadCancel()
        {
            Modules m = ss.SignIn("rules@example.jp");
            // A wrong password gives an empty token rather than an exception.
            Assert.Equal("", m.GetAccessToken("rules@example.jp", "wrong"));
            string token = m.GetAccessToken("rules@example.jp", SugarSyncStandIn.Password);
            Assert.Null(m.GetUserInfo("wrong"));

            var c = new SugarSyncClient();
            UserInfo u = c.GetUserInfo(token);
            string contents = c.GetContainerInfo(token, u.WebArchive).Contents;
            // With create false, a path that does not exist gives an empty string.
            Assert.Equal("", c.GetContainerUrl(token, @"a\b", contents, false));
            // With create true, each missing level is made; a leading separator and mixed
            // separators are accepted, so \a\b/c makes a/b/c.
            string made = c.GetContainerUrl(token, @"\a\b/c", contents, true);
            Assert.True(Directory.Exists(Path.Combine(ss.Root("rules@example.jp"), "Web Archive", "a", "b", "c")));
            // The same folder is found when starting from the Web Archive container instead of its
            // contents URL, even with mixed separators and a trailing backslash.
            Assert.Equal(made, c.GetContainerUrl(token, "a/b\\c\\", u.WebArchive, false));
            Assert.Equal("c", c.GetContainerInfo(token, made).DisplayName);
            Assert.Throws<SugarSyncException>(() => c.GetContents(token, made + "x/contents"));

            string file = c.CreateFile(token, made, "big.pdf", "application/pdf");
            // Cancels from another thread about 300 ms into the upload.
            new Thread(() => { Thread.Sleep(300); c.UploadCancel(); }).Start();
            var sw = Stopwatch.StartNew();
            Assert.Throws<SugarSyncException>(() => c.UploadFile(token, file, new SlowStream(), 60000));
            // SlowStream needs 1024 reads of 20 ms, about 20 s, so finishing under 10 s shows the
            // cancel stopped the upload.
            Assert.True(sw.ElapsedMilliseconds < 10000);
        }

        [Fact]
        public void Cancel_StopsTheUploadAndTheNextBackupResumes()
        {
            Modules m = ss.SignIn("cancel@example.jp");
            string online, docs = Docs(out online, "cancel@example.jp");
            File.WriteAllText(docs + "/a.pdf", "one");
            string token = m.GetAccessToken(m.GetUserId(), m.GetUserPassword());
            ContainerInfo c = m.GetContainerInfo(token, m.GetUserInfo(token).WebArchive);
            Assert.True(m.UpdateBackupFileList(true));

            // btn_BackupCancel_Click の中止
            m.HikkoshiCancel();
            m.BackupCancel();
            m.UploadCancel();
            m.UpdateOnlineStorage(token, c);
            Assert.False(File.Exists(online + "/a.pdf"));
            // The file's BackupInfo switch stays 1, so it is still pending for the next run.
            Assert.Equal("1", new DbAccess().GetConfigValue("select * from BackupInfo", "switch"));

            // Clears the cancel state; without this call the next upload would still be cancelled.
            m.BackupCancelReset();
            Assert.True(m.UpdateOnlineStorage(token, c));
            Assert.Equal("one", File.ReadAllText(online + "/a.pdf"));
        }

        [Fact]
        public void Upgrade_FromAnInstallWithNoVersionRenamesTheOldFolders()
        {
            Modules m = ss.SignIn("old@example.jp");
            string token = m.GetAccessToken(m.GetUserId(), m.GetUserPassword());
            ContainerInfo c = m.GetContainerInfo(token, m.GetUserInfo(token).WebArchive);
            // Creates the online Pictures folder as an older install would have left it.
            new SugarSyncClient().GetContainerUrl(token, cfg.OnlineRootName + "\\" + cfg.Pictures, c.Contents, true);
            // An empty Startup version acts like an install with no version, so both upgrade
            // checks below are true.
            new DbAccess().ExecuteSQL("update Config set set_str1 = '' where settingname = 'Startup' and category = 'Auto'");
            Assert.True(m.isUpgradedBeforeV12("1.4.0") && m.isUpgradedBeforeV10());

            Assert.True(m.UpgradeDone(token, c));
            m.RefreshBackupInfo("1.4.0");
            string root = Path.Combine(ss.Root("old@example.jp"), "Web Archive", cfg.OnlineRootName);
            // UpgradeDone renamed the old folder by appending "old" to its name.
            Assert.True(Directory.Exists(Path.Combine(root, cfg.Pictures + "old")));
            Assert.False(Directory.Exists(Path.Combine(root, cfg.Pictures)));
            // RefreshBackupInfo("1.4.0") stores the version, so both upgrade checks become false.
            Assert.False(m.isUpgradedBeforeV12("1.4.0") || m.isUpgradedBeforeV10());
        }

        private class SlowStream : MemoryStream
        {
            /// <summary>
            /// 1 &lt;&lt; 20 = 1048576 zero bytes, or 1 MiB.
            /// </summary>
            public SlowStream() : base(new byte[1 << 20]) { }

            public override int Read(byte[] buffer, int offset, int count)
            {
                Thread.Sleep(20);
                // Each read waits 20 ms and returns at most 1024 bytes, which keeps the upload
                // running long enough to cancel it.
                return base.Read(buffer, offset, Math.Min(count, 1024));
            }
        }
    }
}
