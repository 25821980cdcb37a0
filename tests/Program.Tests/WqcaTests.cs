/*
 * Tests WQCA against a temporary file that the CRYP_API_DEVICE environment variable points to.
 * xUnit builds a new instance for each test, so each test gets its own file: the constructor
 * writes a PIN line followed by certificate bytes, and Dispose clears the variable and deletes the
 * file. One test logs in with the matching PIN, signs and reads the certificate. The other checks
 * that a wrong PIN leaves signing empty and that ToGBKString decodes a zero-padded buffer.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Tools;
using Xunit;

namespace Program.Tests
{
    /// <summary>WQCA through the USB-key stand-in (stubs/UsbKey), whose device is a file.</summary>
    public class WqcaTests : IDisposable
    {
        private readonly string device = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".key");
        private readonly byte[] cert = Encoding.ASCII.GetBytes("0\x82CERT-BYTES");

        public WqcaTests()
        {
            // The file holds the PIN 1234 and a newline, then the certificate bytes that ReadCert
            // and ClientHello are expected to return.
            File.WriteAllBytes(device, Encoding.ASCII.GetBytes("1234\n").Concat(cert).ToArray());
            Environment.SetEnvironmentVariable("CRYP_API_DEVICE", device);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CRYP_API_DEVICE", null);
            File.Delete(device);
        }

        [Fact]
        public void OpensLogsInSignsAndReadsTheCertificate()
        {
            using (var key = new WQCA())
            {
                key.OpenDevice();
                key.Login("1234");
                var first = key.Sign(Encoding.UTF8.GetBytes("申报"));
                // Signatures are expected to be 20 bytes long, and different input should give a
                // different signature.
                Assert.Equal(20, first.Length);
                Assert.NotEqual(first, key.Sign(Encoding.UTF8.GetBytes("其他")));
                Assert.Equal(cert, key.ReadCert(0));
                Assert.Equal(cert, key.ClientHello());
                Assert.Equal("OK", key.ErrorMsg());
            }
        }

        [Fact]
        public void AWrongPasswordSignsNothing()
        {
            using (var key = new WQCA())
            {
                key.OpenDevice();
                key.Login("0000");
                Assert.Equal("wrong PIN", key.ErrorMsg());
                // After a failed login, Sign returns an empty array and changes the error message
                // to not logged in.
                Assert.Empty(key.Sign(new byte[] { 1, 2 }));
                Assert.Equal("not logged in", key.ErrorMsg());
                // The encoded text sits at the start of a 4096-byte zeroed buffer, so ToGBKString
                // must leave the trailing zero bytes out of its result for the equality to hold.
                var text = new byte[4096];
                Encoding.GetEncoding(936).GetBytes("口令错误").CopyTo(text, 0);
                Assert.Equal("口令错误", key.ToGBKString(text));
            }
        }
    }
}
