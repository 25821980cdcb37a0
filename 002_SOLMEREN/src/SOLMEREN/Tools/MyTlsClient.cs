using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto.Tls;
using TlsAuthAdapters;

namespace SOLMEREN.Tools
{
    /// <summary>
    /// TLS client whose server authentication comes from ClientTlsAuthentication.
    /// </summary>
    class MyTlsClient : DefaultTlsClient
    {
        public override TlsAuthentication GetAuthentication()
        {
            return new ClientTlsAuthentication();
        }
    }
}
