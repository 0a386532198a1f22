/*
 * Runs OneDrive sign-in, backup, deletion after a folder change, and the PC settings download
 * through ModulesOneDrive and BNaviAuthDlg, with the drive held in the local folder named by
 * ONEDRIVE_STUB_DIR. Each test instance gets a new home and Config from the constructor. Tests
 * sign in by feeding the auth dialog's Navigated handler the end URL with a code. Backup and
 * download run on a worker thread, so the tests poll isThreadActive before checking results.
 * Results are read from the drive folder, the shift_jis log and the BackupInfo table.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Common;
using FileApi;
using Microsoft.Live;
using Xunit;

namespace PCBackupNavi.Tests
{
    // OneDrive through ModulesOneDrive and BNaviAuthDlg on the Live stand-in (ONEDRIVE_STUB_DIR).
    [Collection("Program")]
    public class OneDriveTests
    {
        /// <summary>
        /// Arriving at this address is what completes sign-in in these tests; its query carries
        /// either a code or an error.
        /// </summary>
        private const string EndUrl = "https://login.live.com/oauth20_desktop.srf";
        /// <summary>
        /// xUnit makes a new instance per test, so this initializer gives each test its own home
        /// before the constructor runs.
        /// </summary>
        private readonly string home = TestEnv.NewHome();
        private readonly string drive;
        private readonly Config config;

        public OneDriveTests()
        {
            drive = Path.Combine(home, "drive");
            // The quota is cleared so that a limit set by another test does not carry over.
            Environment.SetEnvironmentVariable("ONEDRIVE_STUB_DIR", drive);
            Environment.SetEnvironmentVariable("ONEDRIVE_STUB_QUOTA", null);
            config = new Config();
            // BNaviMain reads the static m_Config, so it must be set to this test's Config.
            TestEnv.SetField(typeof(BNaviMain), "m_Config", config);
        }

        // The sign-in dialog arriving at uri, with BNaviMain.OnOneDriveAuthCompleted as its callback.
        private static void Arrive(BNaviMain fm, string uri)
        {
            // Binds the form's private handler as the dialog's completion callback.
            var callback = (Action<AuthResult>)Delegate.CreateDelegate(typeof(Action<AuthResult>), fm, "OnOneDriveAuthCompleted");
            var dlg = new BNaviAuthDlg("https://login.live.com/oauth20_authorize.srf", EndUrl, callback);
            // Calls the Navigated handler directly, as if the browser had reached uri.
            TestEnv.Call(dlg, "webBrowser1_Navigated", null, new WebBrowserNavigatedEventArgs(new Uri(uri)));
        }

        private static BNaviMain SignedIn()
        {
            BNaviMain fm = TestEnv.NewMain();
            Arrive(fm, EndUrl + "?code=M1234&lc=1041");
            return fm;
        }

        private string Online(params string[] parts)
        {
            // The category folder on the drive, under the OneDrive root and this PC's online root,
            // with any further parts appended.
            return Path.Combine(new[] { drive, config.OneDriveRootName, config.OnlineRootName }.Concat(parts).ToArray());
        }

        private string Log()
        {
            return File.ReadAllText(config.LogFileName, Encoding.GetEncoding("shift_jis"));
        }

        private static ModulesOneDrive Backup(BNaviMain fm)
        {
            // The backup list is refreshed before each upload so that removed files drop out of
            // it.
            Assert.True(new Modules().UpdateBackupFileList(true));
            var od = new ModulesOneDrive(fm);
            od.BackupOneDrive();
            // Polls until the worker thread has finished, so the drive folder and the table are
            // complete before they are checked.
            while (od.isThreadActive)
            {
                Thread.Sleep(50);
            }
            return od;
        }

        private static DataRowCollection Rows()
        {
            return new DbAccess().GetDataSet("select * from BackupInfo", "L").Tables["L"].Rows;
        }

        [Fact]
        public void SignInHandsTheCodeToTheMainForm_AndAnErrorGivesNoClient()
        {
            BNaviMain fm = SignedIn();
            Assert.NotNull(fm.liveConnectClient);
            Assert.NotNull(fm.refreshTokenInfo);

            // Query decoding turns both '+' and %20 into spaces.
            var res = new AuthResult(new Uri(EndUrl + "?error=access_denied&error_description=The+user+has+denied%20access."));
            Assert.Null(res.AuthorizeCode);
            Assert.Equal("access_denied", res.ErrorCode);
            Assert.Equal("The user has denied access.", res.ErrorDescription);

            BNaviMain refused = TestEnv.NewMain();
            // An error in place of a code must leave the form without a client.
            Arrive(refused, EndUrl + "?error=access_denied");
            Assert.Null(refused.liveConnectClient);
        }

        [Fact]
        public void BackupUploadsNewFiles_SkipsOversized_DeletesRemoved()
        {
            string pictures = Path.Combine(home, "Pictures");
            Directory.CreateDirectory(Path.Combine(pictures, "旅行"));
            File.WriteAllText(Path.Combine(pictures, "旅行", "a.jpg"), "aaa");
            File.WriteAllText(Path.Combine(pictures, "b.jpg"), "bb");
            using (FileStream fs = File.Create(Path.Combine(pictures, "big.jpg")))
            {
                // One byte over the limit, without writing any data.
                fs.SetLength((long)config.OneDriveFileSizeMax + 1);
            }
            // Online copies sit under the category folder followed by the local full path without
            // its leading '/', so a local /h/Pictures/b.jpg lands at category/h/Pictures/b.jpg.
            string online = Path.Combine(Online(config.Pictures), pictures.TrimStart('/'));
            BNaviMain fm = SignedIn();

            ModulesOneDrive od = Backup(fm);
            Assert.False(od.bNotDiskSpace);
            Assert.Equal("aaa", File.ReadAllText(Path.Combine(online, "旅行", "a.jpg")));
            Assert.Equal("bb", File.ReadAllText(Path.Combine(online, "b.jpg")));
            Assert.False(File.Exists(Path.Combine(online, "big.jpg")));
            Assert.Contains("big.jpg]は100MBを超えているため", Log());
            // Only the two uploaded files get rows with switch 9; big.jpg gets none.
            Assert.Equal(2, Rows().Cast<DataRow>().Count(r => 9 == (int)r["switch"]));

            // Deleting the local file and backing up again must remove both the online copy and
            // its row.
            File.Delete(Path.Combine(pictures, "b.jpg"));
            Backup(fm);
            Assert.False(File.Exists(Path.Combine(online, "b.jpg")));
            Assert.True(File.Exists(Path.Combine(online, "旅行", "a.jpg")));
            Assert.DoesNotContain(Rows().Cast<DataRow>(), r => r["displayname"].ToString() == "b.jpg");
        }

        [Fact]
        public void NoRoomOnTheDriveSkipsTheFileAndSetsNotDiskSpace()
        {
            Directory.CreateDirectory(Path.Combine(home, "Music"));
            File.WriteAllText(Path.Combine(home, "Music", "c.mp3"), "0123456789");
            // A quota of 5 is smaller than the 10-byte file, so the upload is refused.
            Environment.SetEnvironmentVariable("ONEDRIVE_STUB_QUOTA", "5");

            ModulesOneDrive od = Backup(SignedIn());
            Assert.True(od.bNotDiskSpace);
            // The skip leaves not even the category folder on the drive.
            Assert.False(Directory.Exists(Online(config.Music)));
            Assert.Matches("クラウド上の空き容量が不足しています。\\[.*c.mp3\\]のバックアップ処理をスキップしました。", Log());
        }

        [Fact]
        public void ChangedFolderSettingDeletesTheCategoryOnline()
        {
            Directory.CreateDirectory(Path.Combine(home, "Pictures"));
            File.WriteAllText(Path.Combine(home, "Pictures", "a.jpg"), "a");
            BNaviMain fm = SignedIn();
            Backup(fm);
            var sm = new SetupModules();
            // Records a changed path for pictures, which DeleteChangePathFolders acts on.
            Assert.True(sm.UpdateSettings(new ArrayList { sm.CreateSqlPathChanged(config.Pictures) }));

            // Removes the online category folder together with its rows, so BackupInfo ends up
            // empty.
            new ModulesOneDrive(fm).DeleteChangePathFolders();
            Assert.False(Directory.Exists(Online(config.Pictures)));
            Assert.Equal(0, Rows().Count);
        }

        [Fact]
        public void PCSettingsDownloadTakesEveryCab()
        {
            string settings = Online(config.Settings);
            Directory.CreateDirectory(settings);
            File.WriteAllText(Path.Combine(settings, "HIKKOSHI.cab"), "cab1");
            File.WriteAllText(Path.Combine(settings, "HIKKOSHI_2.cab"), "cab2");
            File.WriteAllText(Path.Combine(settings, "other.txt"), "x");
            string dest = Path.Combine(home, "dl");
            Directory.CreateDirectory(dest);
            var od = new ModulesOneDrive(SignedIn());

            // Backslash-separated path of this PC's settings folder on the drive.
            od.liveConDownloadCabFiles(dest, config.OneDriveRootName + @"\" + config.OnlineRootName + @"\" + config.Settings);
            while (od.isThreadActive)
            {
                Thread.Sleep(50);
            }
            Assert.True(od.GetResult());
            // Only the .cab files are taken and other.txt is left behind; OrderBy makes the
            // comparison independent of listing order.
            Assert.Equal(new[] { "HIKKOSHI.cab", "HIKKOSHI_2.cab" }, Directory.GetFiles(dest).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("cab2", File.ReadAllText(Path.Combine(dest, "HIKKOSHI_2.cab")));

            // A PC folder that does not exist on the drive makes the download fail.
            od.liveConDownloadCabFiles(dest, config.OneDriveRootName + @"\別のPC\" + config.Settings);
            while (od.isThreadActive)
            {
                Thread.Sleep(50);
            }
            Assert.False(od.GetResult());
        }
    }
}
