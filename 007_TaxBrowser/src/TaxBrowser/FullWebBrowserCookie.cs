/*
 * Offers a static cookie lookup by URI that returns null for every argument.
 */
using System;
using System.Security;

namespace TaxBrowser
{
    public class FullWebBrowserCookie
    {
        [SecurityCritical]
        public static string GetCookieInternal(Uri uri, bool throwIfNoCookie) {
            return null;
        }               
    }
}
