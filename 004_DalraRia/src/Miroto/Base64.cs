/*
 * Builds, once per type, a 256-entry table that maps each Base64 character to its 6-bit value:
 * 'A'-'Z' to 0-25, 'a'-'z' to 26-51, digits to 52-61, '+' to 62 and '/' to 63. The encode and
 * decode methods shown here return null without reading the table.
 */
namespace DalraRia.Miroto
{
using System.Linq;


public class Base64
    {
        /// <summary>
        /// Static field initializers run before this body, so decodeTable is already allocated even
        /// though it is declared below.
        /// </summary>
        static Base64()
        {
            // Every byte outside the alphabet, '=' included, maps to 0, the same value as 'A', so
            // the table alone cannot tell them apart.
            for (int c = 0; c < 256; c++)
                decodeTable[c] = 0;

            // 数字
            for (int c = '0'; c <= '9'; c++)
            {
                // For example, '7' gives 52 + 7 = 59.
                decodeTable[c] = (byte) (52 + c - '0');
            }

            // 大写
            for (int c = 'A'; c <= 'Z'; c++)
            {
                decodeTable[c] = (byte) (c - 'A');
            }

            // 小写
            for (int c = 'a'; c <= 'z'; c++)
            {
                // For example, 'c' gives 26 + 2 = 28.
                decodeTable[c] = (byte) (26 + c - 'a');
            }

            decodeTable['+'] = 62;
            decodeTable['/'] = 63;
        }

        private static char[] charTable = "UNREADABLE".ToArray();

        private static byte[] decodeTable = new byte[256];

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static char[] encode(byte[] data)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static byte[] decode(char[] data)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public Base64()
        {

        }

    }
}
