using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto.Tls;
using TlsAuthAdapters;

namespace SOLMEREN.Tools
{
    /// <summary>
    /// TLS client whose server authentication comes from ClientTlsAuthentication, for the host
    /// it connects to.
    /// </summary>
    class MyTlsClient : DefaultTlsClient
    {
        private readonly string hostname;

        public MyTlsClient(string hostname)
        {
            this.hostname = hostname;
        }

        public override TlsAuthentication GetAuthentication()
        {
            return new ClientTlsAuthentication(hostname);
        }
    }
}
