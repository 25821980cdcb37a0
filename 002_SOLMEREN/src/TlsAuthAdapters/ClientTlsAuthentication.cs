using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto.Tls;

namespace TlsAuthAdapters
{
    internal class ClientTlsAuthentication : TlsAuthentication
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TlsCredentials GetClientCredentials(Org.BouncyCastle.Crypto.Tls.CertificateRequest certificateRequest)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyServerCertificate(Certificate serverCertificate)
        {
            // A missing or empty certificate aborts the handshake with a bad_certificate alert.
            if (serverCertificate == null || serverCertificate.IsEmpty)
                throw new TlsFatalAlert(AlertDescription.bad_certificate);

            var certificates = serverCertificate.GetCertificateList();
            var chain = new X509Chain();
            // Revocation is not consulted while building the chain.
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            // Index 0 is the server's own certificate. The rest are added only as intermediates to
            // help build the chain.
            for (int i = 1; i < certificates.Length; i++)
                chain.ChainPolicy.ExtraStore.Add(new X509Certificate2(certificates[i].GetEncoded()));

            // Build must reach a root trusted on this machine. If it fails, the handshake is
            // aborted.
            if (!chain.Build(new X509Certificate2(certificates[0].GetEncoded())))
                throw new TlsFatalAlert(AlertDescription.bad_certificate);
        }
    }
}
