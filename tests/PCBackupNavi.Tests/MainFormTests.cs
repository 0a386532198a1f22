using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Common;
using Microsoft.Win32;
using Xunit;

namespace PCBackupNavi.Tests
{
    [Collection("Program")]
    public class MainFormTests : IClassFixture<SugarSyncStandIn>
    {
        private readonly SugarSyncStandIn ss;

        public MainFormTests(SugarSyncStandIn ss)
        {
            this.ss = ss;
        }

        // The main window's two check boxes: auto start (the Run key) and "自動でバックアップしない".
        [Fact]
        public void CheckBoxes_StoreAutoStartAndScheduleCancel()
        {
            TestEnv.NewHome();
            // A new user's registry (Mono keeps it per user) has no Run key yet.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Windows\CurrentVersion\Run", false);
            var m = new Modules();
            var config = new Config();
            BNaviMain fm = TestEnv.NewMain();
            TestEnv.SetField(typeof(BNaviMain), "m_Module", m);
            TestEnv.SetField(typeof(BNaviMain), "m_Config", config);
            TestEnv.SetField(fm, "cb_AutoStart", new CheckBox { Checked = true });
            TestEnv.SetField(fm, "cb_ScheduleCancel", new CheckBox { Checked = true });

            TestEnv.Call(fm, "cb_AutoStart_CheckedChanged", null, EventArgs.Empty);
            TestEnv.Call(fm, "cb_ScheduleCancel_CheckedChanged", null, EventArgs.Empty);

            Assert.True(m.GetAutoStartStatus());
            Assert.True(m.GetSheduleCancelStatus());
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run")) {
                Assert.Equal(Application.ExecutablePath, run.GetValue(config.WindowName));
            }
        }

        // A start with a stored SugarSync account: the splash, the sign-in, and the main window
        // going to the tray when it is shown.
        [Fact]
        public void Start_WithAStoredAccountSignsInAndGoesToTheTray()
        {
            ss.SignIn("start@example.jp");
            using (BNaviMain fm = new BNaviMain()) {
                Assert.Empty(Application.OpenForms.Cast<Form>().OfType<FormSplash>());
                Assert.NotEqual("", TestEnv.Field(fm, "m_sAccessToken"));
                for (int i = 0; i < 20 && fm.Visible; i++) {
                    Thread.Sleep(50);
                    Application.DoEvents();
                }
                Assert.False(fm.Visible);
                NotifyIcon icon = (NotifyIcon)TestEnv.Field(fm, "notifyIcon1");
                Assert.True(icon.Visible);
            }
        }
    }
}
