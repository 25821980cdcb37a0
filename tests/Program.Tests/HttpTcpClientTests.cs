/*
 * Tests HttpTcpClient against a one-shot TLS echo server on the loopback address. MakeCertificate
 * builds a self-signed RSA certificate with BouncyCastle and turns it into an X509Certificate2
 * with its key through an in-memory PKCS#12 blob. Serve starts a background thread that accepts
 * one connection, answers it with JSON and then stops listening, so every request needs its own
 * Serve call. The trusted test adds the certificate to the current user's root store and removes
 * it in finally, even when an assertion fails. The untrusted test leaves the store alone and
 * expects the handshake to fail.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Tls;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using SOLMEREN.Tools;
using Xunit;

namespace Program.Tests
{
    public class HttpTcpClientTests
    {
        /// <summary>A self-signed certificate for 127.0.0.1, with its private key.</summary>
        private static X509Certificate2 MakeCertificate()
        {
            var random = new SecureRandom();
            var keys = new Org.BouncyCastle.Crypto.Generators.RsaKeyPairGenerator();
            keys.Init(new Org.BouncyCastle.Crypto.KeyGenerationParameters(random, 2048));
            var pair = keys.GenerateKeyPair();
            var gen = new X509V3CertificateGenerator();
            var name = new X509Name("CN=127.0.0.1");
            // Using clock ticks as the serial number gives certificates made at different moments
            // different serials.
            gen.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            gen.SetIssuerDN(name);
            gen.SetSubjectDN(name);
            // The validity window runs one day either side of now, so small clock differences
            // between generation and the handshake do not matter.
            gen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gen.SetNotAfter(DateTime.UtcNow.AddDays(1));
            gen.SetPublicKey(pair.Public);
            // The certificate is marked critical as a CA, and it is its own issuer, so the same
            // certificate can be placed in the root store and also presented by the server.
            gen.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            var cert = gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private, random));
            // AuthenticateAsServer needs the private key with the certificate, so both go through
            // a PKCS#12 store; the password "p" used to save must match the one used to load.
            var store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry("k", new AsymmetricKeyEntry(pair.Private), new[] { new X509CertificateEntry(cert) });
            var pfx = new MemoryStream();
            store.Save(pfx, "p".ToCharArray(), random);
            return new X509Certificate2(pfx.ToArray(), "p", X509KeyStorageFlags.Exportable);
        }

        /// <summary>Serves one TLS connection: echoes the request line and body.</summary>
        private static int Serve(X509Certificate2 cert)
        {
            // Port 0 lets the system choose a free port, which is read back at the end of the
            // method.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var ssl = new SslStream(client.GetStream()))
                    {
                        // The server asks for no client certificate, accepts only TLS 1.2 and does
                        // no revocation check.
                        ssl.AuthenticateAsServer(cert, false, SslProtocols.Tls12, false);
                        var reader = new StreamReader(ssl, Encoding.ASCII);
                        // The first line is the request line, and headers follow until the blank
                        // line. Substring(15) drops the 15 characters of "Content-Length:", so
                        // "Content-Length: 7" gives " 7", and int.Parse allows the leading space.
                        string first = reader.ReadLine(), line;
                        int length = 0;
                        while ((line = reader.ReadLine()) != "")
                            if (line.StartsWith("Content-Length:")) length = int.Parse(line.Substring(15));
                        var body = new char[length];
                        // Read may return fewer characters than asked, so the loop keeps reading
                        // until the body is complete. The body is ASCII, so its character count
                        // equals the byte count in the header.
                        for (int read = 0; read < length;) read += reader.Read(body, read, length - read);
                        // Double quotes in the body become single quotes so the echoed body stays
                        // a valid JSON string, which is why the POST test expects {'x':1}.
                        var reply = Encoding.UTF8.GetBytes("{\"line\":\"" + first + "\",\"body\":\"" + new string(body).Replace("\"", "'") + "\"}");
                        // Content-Length is the UTF-8 byte count of the reply, not its character
                        // count.
                        var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + reply.Length + "\r\n\r\n");
                        ssl.Write(head);
                        ssl.Write(reply);
                        ssl.Flush();
                    }
                }
                catch { }
                finally { listener.Stop(); }
            }) { IsBackground = true }.Start();
            // The listener is already started, so a client that connects before the thread reaches
            // AcceptTcpClient is queued rather than refused.
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Fact]
        public void GetAndPostOverTlsToATrustedServer()
        {
            var cert = MakeCertificate();
            var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            root.Open(OpenFlags.ReadWrite);
            // Only the public certificate, rebuilt from RawData, goes into the root store. Removal
            // later uses an equal certificate built the same way.
            root.Add(new X509Certificate2(cert.RawData));
            try
            {
                var http = new HttpTcpClient();
                Assert.Equal("GET /a?b=1 HTTP/1.1", http.GetJSON($"https://127.0.0.1:{Serve(cert)}/a?b=1")["line"]);
                var posted = http.PostJSON($"https://127.0.0.1:{Serve(cert)}/p", "{\"x\":1}");
                Assert.Equal("POST /p HTTP/1.1", posted["line"]);
                Assert.Equal("{'x':1}", posted["body"]);
                // The same trusted certificate does not stand for another host name.
                Assert.Throws<TlsFatalAlert>(() => http.Get($"https://localhost:{Serve(cert)}/"));
            }
            finally
            {
                root.Remove(new X509Certificate2(cert.RawData));
                root.Close();
            }
        }

        [Fact]
        public void RefusesAnUntrustedServerAndAClosedPort()
        {
            var http = new HttpTcpClient();
            // A fresh certificate that is not in the root store fails validation.
            Assert.Throws<TlsFatalAlert>(() => http.Get($"https://127.0.0.1:{Serve(MakeCertificate())}/"));

            // FreePort's listener has already stopped, so nothing accepts on this port and the
            // connect fails with SocketException.
            int port = LoopbackHttp.FreePort();
            Assert.Throws<SocketException>(() => http.Get($"https://127.0.0.1:{port}/"));
        }
    }
}
