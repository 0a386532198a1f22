using System;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Runtime.Serialization;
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

        private static void Set(object o, string name, object value)
        {
            typeof(BNaviMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).SetValue(o, value);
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
            BNaviMain fm = (BNaviMain)FormatterServices.GetUninitializedObject(typeof(BNaviMain));
            GC.SuppressFinalize(fm);
            Set(null, "m_Module", m);
            Set(null, "m_Config", config);
            Set(fm, "cb_AutoStart", new CheckBox { Checked = true });
            Set(fm, "cb_ScheduleCancel", new CheckBox { Checked = true });

            typeof(BNaviMain).GetMethod("cb_AutoStart_CheckedChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fm, new object[] { null, EventArgs.Empty });
            typeof(BNaviMain).GetMethod("cb_ScheduleCancel_CheckedChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fm, new object[] { null, EventArgs.Empty });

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
                Assert.NotEqual("", typeof(BNaviMain).GetField("m_sAccessToken", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(fm));
                for (int i = 0; i < 20 && fm.Visible; i++) {
                    Thread.Sleep(50);
                    Application.DoEvents();
                }
                Assert.False(fm.Visible);
                NotifyIcon icon = (NotifyIcon)typeof(BNaviMain).GetField("notifyIcon1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm);
                Assert.True(icon.Visible);
            }
        }
    }
}
