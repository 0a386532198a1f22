/*
 * Checks the database that constructing DbAccess sets up on a fresh home: the file exists, both
 * backup tables are empty, and the default Config rows hold the asserted counts and roots built
 * under the home path. A second construction over the same file must keep an edited row and add
 * none.
 */
using System.IO;
using Common;
using FileApi;
using Xunit;

namespace PCBackupNavi.Tests
{
    [Collection("Program")]
    public class DatabaseTests
    {
        static int Count(DbAccess db, string from)
        {
            // Loads the whole query result into a DataSet table named T and counts its rows; from
            // may carry a where clause.
            return db.GetDataSet("select * from " + from, "T").Tables["T"].Rows.Count;
        }

        static string Str1(DbAccess db, string name, string category)
        {
            return db.GetConfigValue("select * from Config where settingname = '" + name + "' and category = '" + category + "'", "set_str1");
        }

        [Fact]
        public void FirstStartCreatesTablesAndDefaultRows_SecondStartKeepsThem()
        {
            // Backslash form, because the stored roots are compared against home joined with '\'.
            string home = TestEnv.NewHome().Replace('/', '\\');
            DbAccess db = new DbAccess();
            Config config = new Config();
            Assert.True(File.Exists(config.DbName));
            Assert.Equal(0, Count(db, "BackupInfo") + Count(db, "BackupInfoNew"));
            Assert.Equal(31, Count(db, "DefaultSettings"));
            Assert.Equal(25, Count(db, "Config where settingname = 'Filter'"));
            Assert.Equal(home + "\\Pictures", Str1(db, "Root", "画像"));
            Assert.Equal(home + "\\Videos", Str1(db, "Root", "動画"));
            Assert.Equal(home + "\\Music", Str1(db, "Root", "音楽"));
            Assert.Equal(home + "\\Documents", Str1(db, "Root", "書類"));
            // The PC settings category keeps its root at the Config temp folder rather than under
            // the home.
            Assert.Equal(config.TempFolder, Str1(db, "Root", "PC設定"));
            Assert.Equal("0|0|0|1|0|0|0", db.GetConfigValue("select * from Config where settingname = 'Set' and category = 'Schedule'", "set_str2"));
            Assert.Equal(2, Count(db, "Config where settingname = 'Account'"));
            Assert.Equal("0", db.GetConfigValue("select * from Config where settingname = 'Schedule' and category = 'Cancel'", "set_num1"));
            Assert.Equal("1.3.0", Str1(db, "Startup", "Auto"));

            // The update must touch exactly one row, so exactly one Startup/Auto row exists.
            Assert.Equal(1, db.ExecuteSQL("update Config set set_str1 = '1.4.0' where settingname = 'Startup' and category = 'Auto'"));
            // Constructing DbAccess again must leave the edited value in place and the Config row
            // count unchanged.
            new DbAccess();
            Assert.Equal("1.4.0", Str1(db, "Startup", "Auto"));
            Assert.Equal(35, Count(db, "Config"));
        }
    }
}
