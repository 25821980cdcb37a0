// Stand-in for SevenZipSharp (namespace SevenZip), which no registry here serves, with only the
// members 010 calls. Archives are read by SharpCompress in managed code, so the native 7z.dll
// whose path SetLibraryPath names is not loaded.
using System;
using SharpCompress.Archives;
using SharpCompress.Common;

namespace SevenZip
{
    public abstract class SevenZipBase
    {
        public static string LibraryPath { get; private set; }

        public static void SetLibraryPath(string path)
        {
            LibraryPath = path;
        }
    }

    public sealed class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly IArchive archive;

        public SevenZipExtractor(string archiveFullName)
        {
            archive = ArchiveFactory.Open(archiveFullName);
        }

        /// <summary>Writes every entry of the archive below directory, keeping its folders.</summary>
        public void ExtractArchive(string directory)
        {
            System.IO.Directory.CreateDirectory(directory);
            archive.WriteToDirectory(directory, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }
}
