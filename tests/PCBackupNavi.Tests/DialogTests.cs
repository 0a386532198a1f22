/*
 * Drives the account, PC settings download and information dialogs by calling their private event
 * handlers through TestEnv.Call. A SugarSyncStandIn fixture is shared by the class, and the
 * account test points the dialogs at it through SUGARSYNC_API_URL. Boxes polls the open forms on a
 * WinForms timer and closes each message box it finds, so a handler's modal box returns and the
 * test can count how many were shown. The information test answers the feed request with a
 * one-shot TCP listener set up as the HTTP proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common;
using Xunit;

namespace PCBackupNavi.Tests
{
    [Collection("Program")]
    public class DialogTests : IClassFixture<SugarSyncStandIn>
    {
        private readonly SugarSyncStandIn ss;

        public DialogTests(SugarSyncStandIn ss)
        {
            this.ss = ss;
        }

        // 表示されたメッセージボックスを閉じて集める
        sealed class Boxes : List<Form>, IDisposable
        {
            /// <summary>
            /// A WinForms Timer ticks on the UI thread, so its handler still runs while a modal
            /// message box pumps messages; it polls every 100 ms.
            /// </summary>
            readonly Timer t = new Timer { Interval = 100 };
            public Boxes()
            {
                t.Tick += (s, e) => {
                    // ToList snapshots the matches before Close alters OpenForms inside the loop,
                    // and Contains keeps a box from being counted twice.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && !Contains(f)).ToList()) {
                        Add(f); f.Close();
                    }
                };
                t.Start();
            }
            /// <summary>
            /// Disposing stops the timer, so boxes shown after the using block are left open.
            /// </summary>
            public void Dispose() { t.Dispose(); }
        }

        static void Click(Form f, string handler)
        {
            // Invokes the named private handler with a null sender, as a click would.
            TestEnv.Call(f, handler, null, EventArgs.Empty);
        }

        static void Set(Form f, string name, string text) { f.Controls[name].Text = text; }

        [Fact]
        public void Account_CreatesSignsInAndStores_RefusesEmptyFieldAndWrongPassword()
        {
            TestEnv.NewHome();
            // The account dialog is pointed at the fixture's address before it is created.
            Environment.SetEnvironmentVariable("SUGARSYNC_API_URL", ss.Url);
            var m = new Modules();
            var owner = new BaseForm();
            using (var boxes = new Boxes()) {
                var dlg = new BNaviAccount(owner);
                Set(dlg, "txt_MailAddress", "new@example.jp");
                // Registering with only a mail address filled in is expected to show exactly one
                // message box.
                Click(dlg, "btn_Regist_Click");
                Assert.Single(boxes);
                Set(dlg, "txt_Password", "pw1");
                // Creating the account sets the owner's m_bResult and stores both the mail address
                // and the password.
                Click(dlg, "btn_Create_Click");
                Assert.True(owner.m_bResult);
                Assert.Equal("new@example.jp", m.GetUserId());
                Assert.Equal("pw1", m.GetUserPassword());

                // Reset first, so that the failed sign-in below can only leave it false.
                owner.m_bResult = false;
                dlg = new BNaviAccount(owner);
                // A new dialog is filled in with the stored mail address.
                Assert.Equal("new@example.jp", dlg.Controls["txt_MailAddress"].Text);
                Set(dlg, "txt_Password", "wrong");
                // A wrong password shows a second box, leaves the result false and keeps the
                // stored password.
                Click(dlg, "btn_Regist_Click");
                Assert.Equal(2, boxes.Count);
                Assert.False(owner.m_bResult);
                Assert.Equal("pw1", m.GetUserPassword());
            }
        }

        [Fact]
        public void SelectPCSetting_DownloadsTheSettingsArchiveOfABackup()
        {
            Modules m = ss.SignIn();
            var cfg = new Config();
            // PC設定（お気に入り）を含むバックアップ
            CheckBox[] cb = Enumerable.Range(0, 5).Select(i => new CheckBox { Checked = i == 1 }).ToArray();
            // Five check boxes with only index 1 ticked are turned into the settings-category SQL
            // and run in one transaction, so Hikkoshi has an item to archive.
            new FileApi.DbAccess().ExecuteTransSQL((string[])new SetupModules().CreateSqlSetFileTypes(cb, cfg.Settings).ToArray(typeof(string)));
            // Builds the archive, refreshes the backup list and uploads it with a fresh token, so
            // this PC has a backup to download from.
            Assert.Equal(0, m.Hikkoshi());
            string token = m.GetAccessToken(m.GetUserId(), m.GetUserPassword());
            Assert.True(m.UpdateBackupFileList(true));
            Assert.True(m.UpdateOnlineStorage(token, m.GetContainerInfo(token, m.GetUserInfo(token).WebArchive)));

            string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "dl");
            using (var boxes = new Boxes()) {
                var dlg = new BNaviSelectPCSetting(token, null);
                // The dialog preselects this PC's online root name in the PC list.
                Assert.Equal(cfg.OnlineRootName, ((ComboBox)dlg.Controls["cmb_PCList"]).SelectedItem);
                Set(dlg, "txt_Folder", dir);
                Click(dlg, "btn_Download_Click");
                Assert.True(dlg.m_bDLResult);
                Assert.Single(boxes);
            }
            // The downloaded file is the archive that Hikkoshi wrote, still holding the enabled
            // item.
            Assert.Contains("Favorites=1", File.ReadAllText(Path.Combine(dir, "HIKKOSHI.cab")));

            // PC設定フォルダのないPC、作れない保存先は失敗になる
            new SugarSyncApi.SugarSyncClient().GetContainerUrl(token, "OTHER", m.GetContainerInfo(token, m.GetUserInfo(token).WebArchive).Contents, true);
            // Two failing cases: the OTHER entry, which has no PC settings folder, and a
            // destination under the downloaded cab file, where no folder can be made.
            foreach (string[] pcAndFolder in new[] { new[] { "OTHER", Path.Combine(dir, "other") }, new[] { cfg.OnlineRootName, Path.Combine(dir, "HIKKOSHI.cab", "x") } }) {
                using (var boxes = new Boxes()) {
                    var dlg = new BNaviSelectPCSetting(token, null);
                    ((ComboBox)dlg.Controls["cmb_PCList"]).SelectedItem = pcAndFolder[0];
                    Set(dlg, "txt_Folder", pcAndFolder[1]);
                    Click(dlg, "btn_Download_Click");
                    Assert.False(dlg.m_bDLResult);
                }
            }
        }

        [Fact]
        public void ShowInformation_ShowsTheNoticeOfTheFeed()
        {
            TestEnv.NewHome();
            string url = new Config().GetInformationUrl;
            // http_proxyが指すプロキシ：お知らせのURLにだけフィードを返す
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            Task.Run(() => {
                using (var c = proxy.AcceptTcpClient()) {
                    var s = c.GetStream();
                    // A proxied request line carries the absolute URL, as in GET url HTTP/1.1, so
                    // the spaces on both sides match only that exact address; any other URL gets a
                    // 404.
                    bool bFeed = new StreamReader(s).ReadLine().Contains(" " + url + " ");
                    byte[] b = System.Text.Encoding.UTF8.GetBytes("<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\" xmlns=\"http://purl.org/rss/1.0/\">"
                        + "<channel><title>告知</title></channel><item><title>メンテナンスのお知らせ</title><link>http://example.com/n1</link></item></rdf:RDF>");
                    // Content-Length lets the client know where the body ends; the listener serves
                    // one connection and then closes it.
                    byte[] h = System.Text.Encoding.ASCII.GetBytes((bFeed ? "HTTP/1.0 200 OK" : "HTTP/1.0 404 Not Found") + "\r\nContent-Length: " + b.Length + "\r\n\r\n");
                    s.Write(h, 0, h.Length);
                    s.Write(b, 0, b.Length);
                }
            });
            // 既定のプロキシはプロセスで一度だけ環境から読まれるので、読み直させる
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            try {
                // ShowInformation reads the static m_Module, so a Modules for this home is set
                // first.
                TestEnv.SetField(typeof(BNaviMain), "m_Module", new Modules());
                TestEnv.Call(TestEnv.NewMain(), "ShowInformation");
            } finally {
                // Restored in finally so later tests do not send requests to the stopped listener.
                Environment.SetEnvironmentVariable("http_proxy", null);
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                proxy.Stop();
            }
            BNaviInformation info = Application.OpenForms.OfType<BNaviInformation>().Single();
            Assert.Equal("メンテナンスのお知らせ", info.Controls["lb_InfoTitle"].Text);
            // Disposed so the form does not stay in OpenForms for later tests.
            info.Dispose();
        }
    }
}
