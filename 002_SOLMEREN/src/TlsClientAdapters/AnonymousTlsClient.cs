using System.Runtime.CompilerServices;
using Org.BouncyCastle.Crypto.Tls;

namespace TlsClientAdapters
{
    /// <summary>
    /// Only GetAuthentication is overridden. All other handshake settings come from
    /// DefaultTlsClient.
    /// </summary>
    internal class AnonymousTlsClient : DefaultTlsClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TlsAuthentication GetAuthentication()
        {
            return null;
        }
    }
}
