/*
 * Holds two small helpers: one decodes hex text two digits at a time, the other checks for Windows
 * NT version 6 or later.
 */
using System;

namespace SOLMEREN.Tools
{
    public abstract class Safe
    {
        /// <summary>
        /// Hex text such as "e4bda0" to its bytes.
        /// </summary>
        public static byte[] FromHex(string hex)
        {
            // The length is halved rounding down, so "abc" yields one byte, 0xAB; a pair that
            // isn't hex makes Convert.ToByte throw.
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }
    }

    public abstract class Common
    {
        public static bool IsWindowsVista
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; }
        }
    }
}
