/*
 * Runs the local backup steps on a home that holds four files. Only the files of enabled types
 * must be copied under the destination's online root, each under its category folder followed by
 * its full source path. A second run must leave alone a copy whose write time matches its source,
 * even when the contents differ.
 */
using System.IO;
using System.Linq;
using Common;
using Xunit;

namespace PCBackupNavi.Tests
{
    [Collection("Program")]
    public class LocalBackupTests
    {
        [Fact]
        public void LocalBackup_CopiesEnabledTypes_LeavesUnchangedFileAlone()
        {
            string home = TestEnv.NewHome();
            foreach (string f in new[] { "Pictures/a.jpg", "Pictures/b.tif", "Documents/sub/c.pdf", "Documents/d.txt" }) {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(home, f)));
                File.WriteAllText(Path.Combine(home, f), "abc");
            }
            string dest = Path.Combine(home, "dest");
            Directory.CreateDirectory(dest);
            Modules m = new Modules();
            string root = Path.Combine(dest, new Config().OnlineRootName);
            // リストが空なら必要な容量は0
            Assert.Equal(0, m.BFileSaveSize(true));

            // BNaviMain.LocalBackupProcMain's steps
            Assert.True(m.UpdateBackupFileList(false));
            Assert.True(m.CopyToLocalStrage(dest));
            // Paths taken relative to root, with '/' separators, so the checks below read the same
            // for either path style.
            string[] copied = Directory.GetFiles(root, "*", SearchOption.AllDirectories).Select(f => f.Substring(root.Length).Replace('\\', '/')).ToArray();
            // Of the four files only a.jpg and c.pdf are copied; with the default settings b.tif
            // and d.txt are not.
            Assert.Equal(2, copied.Length);
            Assert.Contains(copied, f => f.StartsWith("/画像/") && f.EndsWith(home + "/Pictures/a.jpg"));
            Assert.Contains(copied, f => f.StartsWith("/書類/") && f.EndsWith(home + "/Documents/sub/c.pdf"));

            string copy = root + copied.First(f => f.EndsWith("a.jpg"));
            File.WriteAllText(copy, "xyz");
            // Giving the altered copy the source's write time makes it look unchanged, so the
            // second run must keep "xyz" instead of copying over it.
            File.SetLastWriteTime(copy, File.GetLastWriteTime(Path.Combine(home, "Pictures/a.jpg")));
            Assert.True(m.UpdateBackupFileList(false));
            Assert.True(m.CopyToLocalStrage(dest));
            Assert.Equal("xyz", File.ReadAllText(copy));
        }
    }
}
