using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto.Tls;

namespace SOLMEREN.Tools
{
    /// <summary>
    /// TLS client whose server authentication comes from MyTlsAuthentication.
    /// </summary>
    class MyTlsClient : DefaultTlsClient
    {
        public override TlsAuthentication GetAuthentication()
        {
            return new MyTlsAuthentication();
        }
    }
}
