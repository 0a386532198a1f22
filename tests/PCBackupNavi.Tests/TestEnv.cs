using System;
using System.IO;
using Xunit;

namespace PCBackupNavi.Tests
{
    // Tests that touch HOME, the database or Config run one at a time in this collection.
    [CollectionDefinition("Program", DisableParallelization = true)]
    public class ProgramCollection
    {
    }

    internal static class TestEnv
    {
        // Points HOME (and so the shell folders and the data folder) at a new empty folder.
        public static string NewHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "pcbn-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            return home;
        }
    }
}
