/*
 * Tests the personal income tax backup program in two ways. The first runs its startup and
 * settings table against a backup.db file beside the test binaries. The second writes a config.ini
 * there and sends a file to a loopback UpYun storage server with UpYunClient, lists it, reads it
 * back and deletes it. It then posts a backup record through SoaClient to a loopback gateway. Both
 * tests leave files in the base directory that the code under test is expected to read, so each
 * test deletes them in its finally block.
 */
extern alias Backup;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Data.SQLite;
using DalraRia;
using SOLMEREN.Tools;
using Xunit;
using AppInfo = Backup::PersonalIncomeTaxDataBackup.AppInfo;
using MD5Helper = Backup::PersonalIncomeTaxDataBackup.MD5Helper;
using Start = Backup::PersonalIncomeTaxDataBackup.Start;
using UpYunClient = Backup::ReportHistoryQuery.UpYunClient;

namespace Program.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these tests never run alongside
    /// others that set the same static state or files in the base directory.
    /// </summary>
    [Collection("Shared statics")]
    public class BackupTests
    {
        [Fact]
        public void StartMakesTheTablesAndAppInfoKeepsValues()
        {
            var file = AppDomain.CurrentDomain.BaseDirectory + "backup.db";
            // Pooled SQLite connections can keep backup.db open, and clearing them first lets
            // File.Delete remove it, both here and in the finally block.
            SQLiteConnection.ClearAllPools();
            File.Delete(file);
            try
            {
                Start.Init();
                AppInfo.Set("backupTimeInterval", "2");
                AppInfo.Set("backupTimeInterval", "3");
                // A second Init is expected to keep the rows already there, so "3" survives, and
                // the second Set is expected to overwrite the first rather than add a row.
                Start.Init();
                Assert.Equal("3", AppInfo.Get("backupTimeInterval"));
                // A key that was never set is expected to give null, not an empty string.
                Assert.Null(AppInfo.Get("lastBackupTime"));
                DataBase.ExecuteNonQuery(string.Format("INSERT INTO backuprecordinfo ( filesize, backuptime, backupmode, backupresult, filename ) VALUES ('{0}','{1}','{2}','{3}','{4}'); ",
                    "1KB", "2026-12-13 10:00:00", "手动", "成功", "a.zip"));
                Assert.Equal("a.zip", DataBase.ExecuteDataTable("SELECT * FROM backuprecordinfo").Rows[0]["filename"]);
                // The helper is expected to give the digest as 32 lowercase hex characters.
                Assert.Equal("e10adc3949ba59abbe56e057f20f883e", MD5Helper.GetMD5("123456"));
            }
            finally
            {
                SQLiteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        [Fact]
        public void BackupGoesToTheCloudFromTheSettingsAndItsRecordToTheGateway()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(root);
            var config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");
            // Each server takes its own free loopback port, so the two never collide with each
            // other or with a port left busy by another test.
            using (var storage = new UpYunServer.Server(root, "bucket", "op", "pw", LoopbackHttp.FreePort()))
            using (var gateway = new SoaGateway.Gateway(LoopbackHttp.FreePort()))
            {
                // FromSettings is expected to take bucket, operator, password and host from this
                // file, which is why it is written before the client is made.
                File.WriteAllText(config, "[UpYun]\nbucket=bucket\noperator=op\npassword=pw\nhost=" + storage.Url + "\n");
                try
                {
                    // The zip goes into the parent of root, the temp folder itself, so it never
                    // shows up in the bucket folder that the server serves.
                    var zip = Path.Combine(root, "..", Guid.NewGuid() + ".zip");
                    File.WriteAllText(zip, "backup");
                    var client = UpYunClient.FromSettings();
                    client.UpLoadFile(zip, "/u1/20261213-PC1.zip");
                    // The listing is expected as parsed JSON whose files array, sorted by name,
                    // holds only the one file just uploaded.
                    var files = (Newtonsoft.Json.JavaScriptArray)client.DirList("/u1").JSONData["files"];
                    Assert.Equal("20261213-PC1.zip", ((Newtonsoft.Json.JavaScriptObject)files[0])["name"]);
                    var back = new MemoryStream();
                    client.DownFile("/u1/20261213-PC1.zip", back, null);
                    Assert.Equal("backup", System.Text.Encoding.UTF8.GetString(back.ToArray()));
                    client.DeleteFile("/u1/20261213-PC1.zip");
                    File.Delete(zip);

                    // As 010 posts a backup record through UCSoaClient.
                    var respons = SoaClient.Get().Post(gateway.Url + "client/iit", new Dictionary<string, string> { { "filename", "20261213-PC1.zip" }, { "type", "备份" } });
                    // The gateway is expected to answer a post with code 2000 and to keep what it
                    // received, listed by path.
                    Assert.Equal("2000", respons["code"].ToString());
                    Assert.Equal("备份", (string)gateway.Received["client/iit"][0]["type"]);
                }
                finally
                {
                    // config.ini is deleted so that later tests in the base directory do not pick
                    // up this server's address.
                    File.Delete(config);
                    Directory.Delete(root, true);
                }
            }
        }
    }
}
