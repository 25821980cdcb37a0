/*
 * Tests SOLMEREN.Tools helpers: DataBase, a static SQLite wrapper whose connection string is the
 * shared CONN field, and Log, JSON, Safe.FromHex and Funs.GetTime1970. Each DataBase test points
 * CONN at its own temp file before any call. The class sits in the "Shared statics" collection
 * because other classes there also change CONN. Dispose clears the connection pools first, since a
 * pooled connection can keep the file open and block the delete.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using SOLMEREN.Tools;
using Xunit;

namespace Program.Tests
{
    [Collection("Shared statics")]
    public class DataBaseTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(file);
        }

        [Fact]
        public void ScriptInsertScalarAndTable()
        {
            DataBase.CONN = $"Data Source={file};Version=3;";
            DataBase.ExecuteNonQuery("CREATE TABLE config(name TEXT, val TEXT); CREATE TABLE logs(logtime TEXT, content TEXT);");
            // As AppInfo passes them: SQL with format arguments.
            DataBase.ExecuteNonQuery("insert into config(name,val) values('{0}','{1}')", "interval", "30");
            // Already formatted SQL whose text holds braces stays as it is.
            DataBase.ExecuteNonQuery("insert into logs(logtime,content) values('t','{x}')");

            // Format arguments fill the placeholders. A query that matches no row gives null for a
            // reference type.
            Assert.Equal("30", DataBase.ExecuteScalar<string>("select val from config where name='{0}'", "interval"));
            Assert.Null(DataBase.ExecuteScalar<string>("select val from config where name='{0}'", "none"));
            // SQLite returns count(*) as a 64-bit integer, so the type asked for is long.
            Assert.Equal(1L, DataBase.ExecuteScalar<long>("select count(*) from logs"));
            var table = DataBase.ExecuteDataTable("select * from logs");
            Assert.Equal("{x}", table.Rows[0]["content"]);
        }

        [Fact]
        public void PasswordProtectedFileNeedsItsPassword()
        {
            // The Password key makes the file encrypted, so its contents can only be read with the
            // same password.
            DataBase.CONN = $"Data Source={file};Version=3;Password=secret;";
            DataBase.ExecuteNonQuery("CREATE TABLE t(a TEXT); INSERT INTO t VALUES('x');");
            Assert.Equal("x", DataBase.ExecuteScalar<string>("select a from t"));

            DataBase.CONN = $"Data Source={file};Version=3;";
            Assert.ThrowsAny<Exception>(() => DataBase.ExecuteDataTable("select a from t"));
            // The schema text must not appear in the raw bytes, which shows the file is not stored
            // as plain text.
            Assert.DoesNotContain("CREATE TABLE", Encoding.ASCII.GetString(File.ReadAllBytes(file)));
        }
    }

    public class LogTests
    {
        [Fact]
        public void WritesTheLineToTheDaysFile()
        {
            var mark = Guid.NewGuid().ToString();
            Log.Info("info {0}", mark);
            Log.Write(new InvalidOperationException(mark));
            // Log is expected to write to a file named from today's local date somewhere under the
            // base directory, and exactly one such file must exist.
            var logs = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "log-" + DateTime.Now.ToString("yyyyMMdd") + ".txt", SearchOption.AllDirectories);
            var text = File.ReadAllText(Assert.Single(logs));
            Assert.Contains("[Info] info " + mark, text);
            // The search starts 10 characters past the start of "info " plus the mark, which is 5
            // characters into the mark. The info line's copy is skipped, so only a later line
            // written by Log.Write can match.
            Assert.Contains(mark, text.Substring(text.IndexOf("info " + mark) + 10));
        }
    }

    public class JsonTests
    {
        [Fact]
        public void ParsesNestedRepliesAndSerialises()
        {
            var reply = JSON.Parse<JavaScriptObject>("{\"files\":[{\"name\":\"a.zip\",\"length\":3}],\"ok\":true}");
            var files = (JavaScriptArray)reply["files"];
            var first = (JavaScriptObject)files[0];
            Assert.Equal("a.zip", first["name"]);
            // JSON integers come back as long, hence 3L.
            Assert.Equal(3L, first["length"]);
            Assert.True(reply["ok"].Equals(true));
            // Serialising again must keep the key order and the compact form of the input.
            Assert.Equal("{\"files\":[{\"name\":\"a.zip\",\"length\":3}],\"ok\":true}", JSON.ToJSON(reply));
        }
    }

    public class FunsTests
    {
        [Fact]
        public void HexAndUnixTime()
        {
            Assert.Equal("你", Encoding.UTF8.GetString(Safe.FromHex("e4bda0")));
            // One day after the epoch in UTC is 86400 seconds. GetTime1970 takes local-time text,
            // so the instant is converted to local time before formatting.
            Assert.Equal(86400L, Funs.GetTime1970(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
        }
    }
}
