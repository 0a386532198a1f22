/*
 * Tests Modules.isBackupStart against schedules saved through SetupModules.CreateSqlSetSchedule,
 * the same SQL the settings dialog saves, in a new HOME each run.
 */
using System;
using FileApi;
using Xunit;

namespace PCBackupNavi.Tests
{
    [Collection("Program")]
    public class ScheduleTests
    {
        // The settings dialog's path: CreateSqlSetSchedule also resets the last run day.
        static void SetSchedule(string type, int day, bool today)
        {
            System.Windows.Forms.CheckBox[] cb = new System.Windows.Forms.CheckBox[7];
            for (int i = 0; i < cb.Length; i++) {
                // Box i stands for DayOfWeek i, so Sunday is box 0; only today's box is checked,
                // and none when today is false.
                cb[i] = new System.Windows.Forms.CheckBox { Checked = today && i == (int)DateTime.Now.DayOfWeek };
            }
            string[] sql = (string[])new SetupModules().CreateSqlSetSchedule(type, day.ToString(), "0", "0", cb).ToArray(typeof(string));
            // ExecuteTransSQL returns 1 when the whole batch was applied.
            Assert.Equal(1, new DbAccess().ExecuteTransSQL(sql));
        }

        [Fact]
        public void IsBackupStart_WeeklyOnceADayOnSetDays_MonthlyOnSetDay()
        {
            TestEnv.NewHome();
            Modules m = new Modules();
            SetSchedule("week", 1, true);
            Assert.True(m.isBackupStart());
            // A second call on the same day is false, because the first call already counted as
            // today's run.
            Assert.False(m.isBackupStart());
            SetSchedule("week", 1, false);
            Assert.False(m.isBackupStart());
            SetSchedule("month", DateTime.Now.Day, false);
            Assert.True(m.isBackupStart());
            // Day 31 stands for the month's last day.
            SetSchedule("month", 31, false);
            // For example, this is true on the 30th of a 30-day month and false on any earlier
            // day.
            Assert.Equal(DateTime.Now.Day == DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month), m.isBackupStart());
        }
    }
}
