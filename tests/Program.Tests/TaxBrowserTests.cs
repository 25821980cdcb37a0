/*
 * Tests GzipPack, a keyed byte store saved in one file. The test writes two entries, reopens the
 * file and checks reads, counts and missing keys. It then overwrites the file with junk and
 * expects the store to delete it and read as empty.
 */
using System;
using System.IO;
using System.Text;
using TaxBrowser;
using Xunit;

namespace Program.Tests
{
    public class TaxBrowserTests
    {
        [Fact]
        public void GzipPackStoresReadsBackAndCounts()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pack");
            var write = new GzipPack(file, false);
            write.Add("history:2026-12-13", Encoding.UTF8.GetBytes("税务局首页"));
            write.Add("favourites", new byte[] { 1, 2, 3 });
            write.Save();

            var read = new GzipPack(file);
            // The key was written with a colon and is read with an underscore, so the store is
            // expected to treat the two keys as the same.
            Assert.Equal("税务局首页", Encoding.UTF8.GetString(read.Get("history_2026-12-13")));
            // GetCount gives the length of the stored bytes, three here.
            Assert.Equal(3, read.GetCount("favourites"));
            // A missing key gives an empty array rather than null, and a count of zero.
            Assert.Empty(read.Get("none"));
            Assert.Equal(0, read.GetCount("none"));

            // A damaged store is dropped and reads as empty.
            File.WriteAllText(file, "not zlib");
            Assert.Empty(new GzipPack(file).Get("favourites"));
            Assert.False(File.Exists(file));
        }
    }
}
