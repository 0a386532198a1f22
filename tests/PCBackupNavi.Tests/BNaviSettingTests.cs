/*
 * Tests the settings dialog end to end: ShowSetting opens it modally and runs a driver delegate on
 * its UI thread, then the test reads the stored values back through SetupModules, SearchInfo and
 * Modules. The first run ticks a documents file type, swaps the documents folder, sets a monthly
 * schedule and saves. The second run restores the defaults and saves, after which each saved value
 * must equal its default counterpart. Both runs share the database under the home from
 * TestEnv.NewHome.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using FileApi;
using Xunit;

namespace PCBackupNavi.Tests
{
    // Issue 6: the settings dialog as BNaviMain opens it, read back through what the next backup uses.
    [Collection("Program")]
    public class BNaviSettingTests
    {
        // Opens the dialog modally and drives its controls from its message loop; returns m_bResult.
        static bool ShowSetting(Action<BNaviSetting> drive)
        {
            BNaviSetting dlg = new BNaviSetting();
            Exception err = null;
            // BeginInvoke from Shown queues the driver so it runs inside ShowDialog's own message
            // loop after the form is on screen; ShowDialog itself blocks until the dialog closes.
            dlg.Shown += (s, e) => dlg.BeginInvoke((Action)(() => {
                // A failure in the driver is kept and the dialog disposed, which ends ShowDialog
                // so the exception can be rethrown on the test thread instead of the dialog
                // waiting for input.
                try { drive(dlg); } catch (Exception ex) { err = ex; dlg.Dispose(); }
            }));
            dlg.ShowDialog();
            if (err != null) { throw err; }
            return dlg.m_bResult;
        }

        static void Click(Control dlg, string text, object tag = null)
        {
            // Matches the caption and, when tag is given, the button's Tag, so buttons that share
            // a caption across type rows are told apart; First throws if nothing matches.
            dlg.Controls.OfType<Button>().First(b => b.Text == text && (tag == null || tag.Equals(b.Tag))).PerformClick();
        }

        [Fact]
        public void SavedSettingsDriveTheNextBackupAndDefaultsComeBack()
        {
            string home = TestEnv.NewHome();
            string docs = Path.Combine(home, "NewDocs");
            Directory.CreateDirectory(docs);
            File.WriteAllText(Path.Combine(docs, "memo.txt"), "x");
            Config cfg = new Config();
            SetupModules sm = new SetupModules();
            // The five categories compared one by one once the defaults are saved again.
            string[] types = { cfg.Pictures, cfg.Movies, cfg.Music, cfg.Documents, cfg.Settings };

            Assert.True(ShowSetting(dlg => {
                dlg.m_cbTypes[3][7].Checked = true;                 // 書類: txt
                Assert.EndsWith("txt", dlg.m_lblTypes[3].Text);
                Click(dlg, "削除", 3);                              // 書類の既定のフォルダを外して
                dlg.AddFolder(3, docs);                             // 新しいフォルダを選んだことにする
                dlg.rb_Month.Checked = true;                        // 毎月、今日の 0:00
                dlg.nud_Day.Value = DateTime.Now.Day;
                dlg.nud_Hour.Value = 0;
                dlg.nud_Min.Value = 0;
                dlg.btn_Save.PerformClick();
            }));

            // With false this reads the saved folder, so it must now be the folder added in place
            // of the removed default.
            string root = sm.GetSettingSearchRootEx(cfg.Documents, false);
            // The stored root uses backslashes, so any '/' in the created path is turned into '\'
            // before comparing.
            Assert.Equal(docs.Replace('/', '\\'), root);
            Assert.Contains(new SearchInfo().GetDocumentsFileList(root), f => f.EndsWith("memo.txt"));
            Assert.Equal(cfg.Month, sm.GetScheduleType(false));

            Modules m = new Modules();
            // The schedule was saved for today's day at 0:00, a time already reached, so a backup
            // is expected to be due.
            Assert.True(m.isBackupStart());
            // Only the documents folder was replaced, so only that category reports a changed
            // path.
            Assert.True(m.isPathChanged(cfg.Documents));
            Assert.False(m.isPathChanged(cfg.Pictures));
            Assert.False(m.isPathChanged(cfg.Movies));
            Assert.False(m.isPathChanged(cfg.Music));

            // 初期設定に戻す then 保存
            Assert.True(ShowSetting(dlg => {
                dlg.btn_Default.PerformClick();
                dlg.btn_Save.PerformClick();
            }));
            foreach (string t in types) {
                Assert.Equal(sm.GetFileTypesCheckList(t, true), sm.GetFileTypesCheckList(t, false));
                Assert.Equal(sm.GetSettingSearchRootEx(t, true), sm.GetSettingSearchRootEx(t, false));
            }
            Assert.Equal(sm.GetScheduleType(true), sm.GetScheduleType(false));
            Assert.Equal(sm.GetScheduleWeek(true), sm.GetScheduleWeek(false));
            Assert.Equal(sm.GetScheduleHour(true), sm.GetScheduleHour(false));
            Assert.Equal(sm.GetScheduleMin(true), sm.GetScheduleMin(false));
            // The documents category is still expected to report a changed path after the defaults
            // are saved.
            Assert.True(m.isPathChanged(cfg.Documents));
        }
    }
}
