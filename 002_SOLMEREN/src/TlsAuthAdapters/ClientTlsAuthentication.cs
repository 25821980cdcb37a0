/*
 * BouncyCastle TLS authentication that sends no client certificate and accepts the server's
 * certificate only when two checks pass. Windows X509Chain must build a chain from the sent
 * certificates, and one of the leaf's names must match the host. Any failure throws
 * TlsFatalAlert(bad_certificate), which aborts the handshake.
 */
using System;
using System.Collections;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Tls;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;

namespace TlsAuthAdapters
{
    internal class ClientTlsAuthentication : TlsAuthentication
    {
        private readonly string hostname;

        /// <summary>The server's certificate must be issued for hostname.</summary>
        public ClientTlsAuthentication(string hostname)
        {
            this.hostname = hostname;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TlsCredentials GetClientCredentials(Org.BouncyCastle.Crypto.Tls.CertificateRequest certificateRequest)
        {
            // Returning null means no client certificate is sent, even when the server asks for
            // one.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyServerCertificate(Certificate serverCertificate)
        {
            if (serverCertificate == null || serverCertificate.IsEmpty)
                throw new TlsFatalAlert(AlertDescription.bad_certificate);

            var certificates = serverCertificate.GetCertificateList();
            var chain = new X509Chain();
            // Revocation is not looked up while the chain is built.
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            // Index 0 is the server's own certificate. The others go into ExtraStore so the chain
            // can link through them to a root in the system trust store.
            for (int i = 1; i < certificates.Length; i++)
                chain.ChainPolicy.ExtraStore.Add(new X509Certificate2(certificates[i].GetEncoded()));

            if (!chain.Build(new X509Certificate2(certificates[0].GetEncoded())))
                throw new TlsFatalAlert(AlertDescription.bad_certificate);
            // The leaf is parsed again as a BouncyCastle certificate to read its alternative
            // names.
            if (!NamesHost(new X509CertificateParser().ReadCertificate(certificates[0].GetEncoded())))
                throw new TlsFatalAlert(AlertDescription.bad_certificate);
        }

        /// <summary>
        /// True when a DNS or IP entry of the certificate's alternative names (or, with none, its
        /// common name) is the host; "*." stands for the host's first label.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool NamesHost(Org.BouncyCastle.X509.X509Certificate certificate)
        {
            var names = new ArrayList();
            foreach (IList name in X509ExtensionUtilities.GetSubjectAlternativeNames(certificate))
                if ((int)name[0] == GeneralName.DnsName)
                    names.Add(name[1]);
                else if ((int)name[0] == GeneralName.IPAddress)
                    names.Add(new IPAddress((byte[])name[1]).ToString());
            if (names.Count == 0)
                names.AddRange(certificate.SubjectDN.GetValueList(X509Name.CN));
            int dot = hostname.IndexOf('.');
            // Wildcard example: for host "api.example.com", dot is 3 and Substring(3) is
            // ".example.com", which equals "*.example.com" minus its star. "a.b.example.com" does
            // not match, and a host with no dot never matches a wildcard.
            foreach (string name in names)
                if (string.Equals(name, hostname, StringComparison.OrdinalIgnoreCase)
                    || name.StartsWith("*.") && dot > 0 && string.Equals(name.Substring(1), hostname.Substring(dot), StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }
    }
}
