/*
 * Holds one pack entry as plain settable values: a name, a byte array, and the integers NamePos,
 * NameCount, DataPos and DataCount.
 */
using System.Windows;
using System.Windows.Controls;

namespace TaxBrowser
{
    public class PackItem
    {
        public string Name { get; set; }
        public int NamePos { get; set; }
        public int NameCount { get; set; }
        public int DataPos { get; set; }
        public int DataCount { get; set; }
        public byte[] Data { get; set; }
    }
}
