namespace DalraRia.Miroto
{
    /// <summary>
    /// 加密解密
    /// </summary>
    public class EncryptDecrypt
    {
        private static string testText = "同时测试encodedecodesamekeyencodedecode逆向static void encode(string";
        /// <summary>
        /// Fixed at 4 and readonly, so it cannot change after type initialisation.
        /// </summary>
        private static readonly int keyLength = 4;

        public static void mm1()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static string encode(string str, string key)
        {
            // This overload always passes an expiry of 0 to the three-argument form, so callers
            // that do not give an expiry share one code path.
            return encode(str, key, 0);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static string encode(string str, string key, int expiry)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static string decode(string str, string key)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string TextOf(object c)
{
    return null;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string NumberText(long c)
{
    return null;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string EncodeText(object c)
{
    return null;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string DecodeText(object c)
{
    return null;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string HashText(object c)
{
    return null;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string CutString(object c, int d, int e)
{
    return null;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string CutString(object c, int d)
{
    return null;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static long CurrentTime()
{
    return 0L;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static long CurrentTicks()
{
    return 0L;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static string CombineText(object c, long d)
{
    return null;
}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public EncryptDecrypt()
        {
        }

    }
}
