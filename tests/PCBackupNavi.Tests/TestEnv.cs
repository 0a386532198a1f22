using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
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

        // BNaviMain without its constructor (which shows dialogs and signs in).
        public static BNaviMain NewMain()
        {
            BNaviMain fm = (BNaviMain)FormatterServices.GetUninitializedObject(typeof(BNaviMain));
            GC.SuppressFinalize(fm);
            return fm;
        }

        // Non-public members: of o, or, where o is a Type, that type's static ones.
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static object Call(object o, string name, params object[] args)
        {
            return (o as Type ?? o.GetType()).GetMethod(name, Any).Invoke(o is Type ? null : o, args);
        }

        public static object Field(object o, string name)
        {
            return (o as Type ?? o.GetType()).GetField(name, Any).GetValue(o is Type ? null : o);
        }

        public static void SetField(object o, string name, object value)
        {
            (o as Type ?? o.GetType()).GetField(name, Any).SetValue(o is Type ? null : o, value);
        }
    }
}
