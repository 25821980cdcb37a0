/*
 * Turns a string and key into a Base64 text that decode turns back under the same key. The text
 * carries a 10-digit expiry, a 16-hex-character MD5 check and the UTF-8 bytes, and is
 * RC4-encrypted under a key mixed with a four-character prefix. The helpers keep every text at one
 * byte per character through Latin1. This is what lets RC4 output and Base64 round-trip without
 * loss.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace DalraRia.Miroto
{
    /// <summary>
    /// 加密解密
    /// </summary>
    public class EncryptDecrypt
    {
        private static string testText = "同时测试encodedecodesamekeyencodedecode逆向static void encode(string";
        /// <summary>
        /// Length of the prefix that encode writes and decode reads back; both must agree.
        /// </summary>
        private static readonly int keyLength = 4;

        public static void mm1()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static string encode(string str, string key)
        {
            // An expiry of 0 makes a text that never runs out.
            return encode(str, key, 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static string encode(string str, string key, int expiry)
        {
            // The text carries the time it runs out (0: never) and a hash that decode checks; a
            // four-character part of the key, new each time, leads the result.
            key = HashText(key);
            // keyb comes from characters 16-31 of the hashed key and only feeds the check hash,
            // not the cipher key.
            string keyb = HashText(CutString(key, 16, 16));
            // keyc is the last four hex characters of the MD5 of the local tick count, so two
            // calls within one tick share a prefix.
            string keyc = CutString(HashText(CurrentTicks()), -keyLength);
            // UTF-8 bytes become Latin1 characters, one byte each, so every character stays within
            // 0-255.
            string data = TextOf(Encoding.UTF8.GetBytes(str));
            // Layout is 10 digits of expiry, then 16 hex check characters, then the data. The
            // expiry is absolute: a 60-second expiry adds 60 to the current Unix seconds.
            string text = CombineText(CutString(HashText(data + keyb), 0, 16) + data, expiry > 0 ? expiry + CurrentTime() : 0);
            // The '=' padding is stripped here; DecodeText adds it back.
            return keyc + EncodeText(Crypt(text, CryptKey(key, keyc))).Replace("=", "");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static string decode(string str, string key)
        {
            // Empty when the text has run out or does not match its hash (a wrong key).
            key = HashText(key);
            string keyb = HashText(CutString(key, 16, 16));
            // The first keyLength characters are the prefix that rebuilds the cipher key; the rest
            // is the Base64 body.
            string text = Crypt(DecodeText(CutString(str, keyLength)), CryptKey(key, CutString(str, 0, keyLength)));
            long expiresAt;
            // 26 is the 10-digit expiry plus the 16-character check. Malformed Base64 decodes to
            // "", which fails the length test first.
            if (text.Length < 26 || !long.TryParse(CutString(text, 0, 10), out expiresAt) || (expiresAt != 0 && expiresAt <= CurrentTime())
                || CutString(text, 10, 16) != CutString(HashText(CutString(text, 26) + keyb), 0, 16))
                return "";
            // Latin1 restores the raw bytes, which are then read as UTF-8.
            return Encoding.UTF8.GetString(Latin1.GetBytes(CutString(text, 26)));
        }

        /// <summary>
        /// Texts here hold one byte per character.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private static string CryptKey(string key, string keyc)
        {
            // The result is 64 hex characters. The first half comes from the key, and the second
            // half also mixes in the prefix, so each prefix gives a different RC4 key.
            string keya = HashText(CutString(key, 0, 16));
            return keya + HashText(keya + keyc);
        }

        /// <summary>
        /// RC4 of the text under the key; the same call turns it back.
        /// </summary>
        private static string Crypt(string text, string cryptKey)
        {
            // Key schedule: CryptKey always gives 64 characters, so i % cryptKey.Length is defined
            // and each character code is mixed in.
            int[] box = new int[256];
            for (int i = 0; i < 256; i++)
                box[i] = i;
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + box[i] + cryptKey[i % cryptKey.Length]) % 256;
                int swap = box[i]; box[i] = box[j]; box[j] = swap;
            }
            var result = new StringBuilder(text.Length);
            for (int n = 0, a = 0, j = 0; n < text.Length; n++)
            {
                a = (a + 1) % 256;
                j = (j + box[a]) % 256;
                int swap = box[a]; box[a] = box[j]; box[j] = swap;
                // Each character is XORed with one keystream byte; inputs within 0-255 give
                // outputs within 0-255.
                result.Append((char)(text[n] ^ box[(box[a] + box[j]) % 256]));
            }
            return result.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string TextOf(object c)
{
    byte[] bytes = c as byte[];
    // Byte arrays are read as Latin1. Anything else is converted with invariant culture, and null
    // becomes "".
    return bytes != null ? Latin1.GetString(bytes) : Convert.ToString(c, CultureInfo.InvariantCulture) ?? "";
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string NumberText(long c)
{
    // Zero-pads to 10 digits, so 60 gives "0000000060". Values above 9999999999 give more than 10
    // characters.
    return c.ToString("D10", CultureInfo.InvariantCulture);
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string EncodeText(object c)
{
    return Convert.ToBase64String(Latin1.GetBytes(TextOf(c)));
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string DecodeText(object c)
{
    string text = TextOf(c);
    try
    {
        // Pads to a multiple of 4: length 10 gets (4 - 2) % 4 = 2 '=' signs, and length 12 gets
        // none.
        return Latin1.GetString(Convert.FromBase64String(text.PadRight(text.Length + (4 - text.Length % 4) % 4, '=')));
    }
    catch (FormatException)
    {
        return "";
    }
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string HashText(object c)
{
    using (var md5 = MD5.Create())
        return BitConverter.ToString(md5.ComputeHash(Latin1.GetBytes(TextOf(c)))).Replace("-", "").ToLowerInvariant();
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string CutString(object c, int d, int e)
{
    // A negative start counts from the end; the cut stops at the end of the text.
    string text = TextOf(c);
    // For "abcdef", d = -4 starts at 2 and gives "cdef". A start past the end clamps to the length
    // and gives "".
    int start = Math.Max(0, Math.Min(text.Length, d < 0 ? text.Length + d : d));
    // A negative length clamps to 0 and gives "".
    return text.Substring(start, Math.Max(0, Math.Min(e, text.Length - start)));
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string CutString(object c, int d)
{
    return CutString(c, d, int.MaxValue);
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static long CurrentTime()
{
    // Unix seconds in UTC, the unit the expiry prefix is written in.
    return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static long CurrentTicks()
{
    // Local ticks, used only to vary the prefix.
    return DateTime.Now.Ticks;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string CombineText(object c, long d)
{
    return NumberText(d) + TextOf(c);
}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public EncryptDecrypt()
        {
        }

    }
}
