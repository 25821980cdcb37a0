using System.Runtime.CompilerServices;
using Org.BouncyCastle.Crypto.Tls;
using TlsAuthAdapters;

namespace TlsClientAdapters
{
    /// <summary>
    /// Only GetAuthentication is overridden: the client sends no certificate, and the server's is
    /// checked for the host. All other handshake settings come from DefaultTlsClient.
    /// </summary>
    internal class AnonymousTlsClient : DefaultTlsClient
    {
        private readonly string hostname;

        public AnonymousTlsClient(string hostname)
        {
            this.hostname = hostname;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TlsAuthentication GetAuthentication()
        {
            return new ClientTlsAuthentication(hostname);
        }
    }
}
