/*
 * Computes MD5 digests of UTF-8 text or raw bytes, returning either the 16-byte hash or a
 * 32-character lowercase hex string; every call creates its own MD5 provider.
 */
using System.Security.Cryptography;
using System.Text;

namespace PersonalIncomeTaxDataBackup
{
    /// <summary>
    /// 加密算法
    /// </summary>
    static class MD5Helper
    {

        /// <summary>
        /// 获取MD5签名
        /// </summary>
        public static string GetMD5(string source)
        {
            var m = new MD5CryptoServiceProvider();
            // UTF-8 fixes the bytes hashed, so the same text gives the same digest on any machine.
            byte[] sor = Encoding.UTF8.GetBytes(source);
            byte[] result = m.ComputeHash(sor);
            // Capacity 32 is 16 hash bytes times two hex characters.
            StringBuilder strbul = new StringBuilder(32);
            for (int i = 0; i < result.Length; i++)
            {
                // x2 writes each byte as two lowercase hex digits, e.g. 10 becomes 0a and 255
                // becomes ff.
                strbul.Append(result[i].ToString("x2"));
            }
            return strbul.ToString();
        }

        /// <summary>
        /// 获取MD5签名
        /// </summary>
        public static string GetMD5(byte[] source)
        {
            var m = new MD5CryptoServiceProvider();
            byte[] result = m.ComputeHash(source);
            // Gives the same 32-character form as the text overload, without a preset capacity.
            StringBuilder strbul = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
            {
                strbul.Append(result[i].ToString("x2"));
            }
            return strbul.ToString();
        }

        /// <summary>
        /// 获取MD5签名
        /// </summary>
        public static byte[] GetMD5Bytes(string source)
        {
            var m = new MD5CryptoServiceProvider();
            byte[] sor = Encoding.UTF8.GetBytes(source);
            return m.ComputeHash(sor);
        }

        /// <summary>
        /// 获取MD5签名
        /// </summary>
        public static byte[] GetMD5Bytes(byte[] source)
        {
            var m = new MD5CryptoServiceProvider();
            return m.ComputeHash(source);
        }
    }
}
