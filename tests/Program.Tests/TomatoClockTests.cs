/*
 * Tests TomatoClock.Start.Init with its database file, tomatomust.dll, in the base directory. The
 * first Init creates the file, a setting and a task are written, and a second Init must keep them.
 * AppInfo's Set and Get are reached by reflection. The file is deleted before and after the test,
 * with the pools cleared each time so no pooled connection keeps it open.
 */
using System;
using System.IO;
using System.Data.SQLite;
using System.Text;
using SOLMEREN.Tools;
using Xunit;

namespace Program.Tests
{
    [Collection("Shared statics")]
    public class TomatoClockTests
    {
        private static readonly Type AppInfo = typeof(TomatoClock.Start).Assembly.GetType("TomatoClock.AppInfo");

        [Fact]
        public void StartCreatesTheProtectedDatabaseAndKeepsItsDataOnTheNextRun()
        {
            var file = AppDomain.CurrentDomain.BaseDirectory + "tomatomust.dll";
            SQLiteConnection.ClearAllPools();
            File.Delete(file);
            try
            {
                // The file was deleted just before, so this Init has to create the database and
                // its taskinfo table.
                TomatoClock.Start.Init();
                AppInfo.GetMethod("Set").Invoke(null, new object[] { "programStartTime", "2026-12-13" });
                // As BtnAdd_Click writes a task.
                DataBase.ExecuteNonQuery(string.Format("INSERT INTO taskinfo ( userid, content, timespan, taskstate, issuspend, isfinish, createtime) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}'); ",
                    "u1", "写报告", "25:00", "未开始", "0", "0", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));

                // A second Init on an existing file must not wipe the setting or the task.
                TomatoClock.Start.Init();
                Assert.Equal("2026-12-13", AppInfo.GetMethod("Get").Invoke(null, new object[] { "programStartTime" }));
                // As getTaskData reads them.
                var tasks = DataBase.ExecuteDataTable(string.Format("SELECT * FROM taskinfo WHERE userid = '{0}' ORDER BY id, isfinish DESC", "u1"));
                Assert.Equal("写报告", tasks.Rows[0]["content"]);
                Assert.Equal("25:00", tasks.Rows[0]["timespan"]);
                // Pools are cleared so the data is on disk before its raw bytes are read.
                SQLiteConnection.ClearAllPools();
                // An unencrypted SQLite file starts with the 16-byte header "SQLite format 3"
                // followed by a zero byte; its absence shows the file is encrypted.
                Assert.DoesNotContain("SQLite format", Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 16));
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                File.Delete(file);
            }
        }
    }
}
