/*
 * Checks that Modules.Hikkoshi writes HIKKOSHI.cab into the temp folder only once a PC settings
 * item is enabled. The next backup list must then hold that archive as its one row, filed under
 * the PC settings category.
 */
using System.Data;
using System.IO;
using System.Linq;
using Common;
using FileApi;
using Xunit;

namespace PCBackupNavi.Tests
{
    [Collection("Program")]
    public class HikkoshiTests
    {
        [Fact]
        public void Hikkoshi_ArchiveOnlyWithAnItemEnabled_ListedUnderPCSettings()
        {
            TestEnv.NewHome();
            Modules m = new Modules();
            Config config = new Config();
            DbAccess db = new DbAccess();
            string cab = Path.Combine(config.TempFolder, "HIKKOSHI.cab");
            // With the defaults no item is enabled: Hikkoshi still returns 0 but writes no
            // archive.
            Assert.Equal(0, m.Hikkoshi());
            Assert.False(File.Exists(cab));

            // お気に入り (set_num2 = 1) on, as the settings dialog stores it
            System.Windows.Forms.CheckBox[] cb = Enumerable.Range(0, 5).Select(i => new System.Windows.Forms.CheckBox { Checked = i == 1 }).ToArray();
            // CreateSqlSetFileTypes returns an ArrayList, copied to string[] for ExecuteTransSQL.
            db.ExecuteTransSQL((string[])new SetupModules().CreateSqlSetFileTypes(cb, config.Settings).ToArray(typeof(string)));
            Assert.Equal(0, m.Hikkoshi());
            Assert.Contains("Favorites=1", File.ReadAllText(cab));

            Assert.True(m.UpdateBackupFileList(false));
            // The fresh home has no other files, so the archive is the only row; Assert.Single
            // returns it.
            DataRow row = Assert.Single(db.GetDataSet("select * from BackupInfoNew", "T").Tables["T"].Rows.Cast<DataRow>());
            Assert.Equal(config.Settings, row["category"]);
            Assert.EndsWith("HIKKOSHI.cab", row["fullname"].ToString());
        }
    }
}
