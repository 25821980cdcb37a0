/*
 * Converts strings to and from the Base64 text of their GZip-compressed UTF-8 bytes. zipEncode and
 * unzipDecode undo each other when both get the same flag, and both return the input unchanged
 * when the flag is false or the string is null or empty.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace DalraRia.Miroto
{
    public abstract class ZipUtil
    {
        public static string zipEncode(string str, bool iszip)
        {
            // With iszip false the text passes through as is, so the reader must decode with the
            // same flag.
            if (!iszip)
                return str;
            // Null and empty input is returned as is, not turned into Base64 of an empty GZip
            // stream.
            if (!string.IsNullOrEmpty(str))
            {
                byte[] compressBeforeByte = Encoding.UTF8.GetBytes(str);
                byte[] compressAfterByte = Compress(compressBeforeByte);
                string compressAfterStr = Convert.ToBase64String(compressAfterByte);
                return compressAfterStr;
            }
            return str;
        }
        /**
            * 字符串压缩
            * @param bytes
            * @return
            */
        private static byte[] Compress(byte[] data)
        {
            //创建内存流对象
            using (MemoryStream compressedMS = new MemoryStream())
            //创建GZip对象
            using (GZipStream compressedzipStream = new GZipStream(compressedMS, CompressionMode.Compress))
            {
                //将压缩前的byte[]写入压缩流
                compressedzipStream.Write(data, 0, data.Length);
                // Closing writes the last compressed block and the GZip footer; ToArray still
                // works on the closed memory stream.
                compressedzipStream.Close();
                //将缓冲区中的数据写入内存流
                return compressedMS.ToArray();
            }

        }
        public static string unzipDecode(string zipStr, bool iszip)
        {
            if (!iszip)
                return zipStr;
            if (!string.IsNullOrEmpty(zipStr))
            {
                // Text that is not valid Base64 throws FormatException here.
                byte[] compressAfterByte = Convert.FromBase64String(zipStr);
                string decompressedStr = Decompress(compressAfterByte);
                return decompressedStr;
            }
            return zipStr;
        }
        private static string Decompress(byte[] data)
        {
            using (MemoryStream msOut = new MemoryStream())
            {
                using (MemoryStream msIn = new MemoryStream(data))
                using (GZipStream zipStream = new GZipStream(msIn, CompressionMode.Decompress))
                    zipStream.CopyTo(msOut);
                // Bytes are read back as UTF-8, the encoding zipEncode used.
                return Encoding.UTF8.GetString(msOut.ToArray());
            }
        }
    }
}
