/*
 * Tests the Conf settings and MirotoClient against a MirotoGateway.Gateway listening on a free
 * loopback port. GatewayFixture is built once for the class. It sets the application's MODE
 * property, writes a config.ini with a ZS and a TEST section into the base directory, runs the
 * static constructors of Conf and Conf.MIROTO while the file exists, and then deletes the file.
 * The tests share those statics and the gateway's state. The "Shared statics" collection keeps
 * them from running in parallel with the other classes in that collection. The filing test walks
 * one filing through init, submit, the queries and void.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using DalraRia;
using DalraRia.Miroto;
using DalraRia.Miroto.RequestYwbw;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Conf in test mode (PrivaRa's App sets MODE), read once from the config.ini the test writes,
    /// and the tax gateway stand-in at the address it gives.
    /// </summary>
    public sealed class GatewayFixture : IDisposable
    {
        public readonly MirotoGateway.Gateway Gateway;

        public GatewayFixture()
        {
            // MODE must be set before the Conf type initializers run, because a type initializer
            // runs only once per AppDomain and the test expects the TEST section's values.
            new System.Windows.Application().Properties["MODE"] = "TEST";
            Gateway = new MirotoGateway.Gateway(LoopbackHttp.FreePort(), "<MIROTO_KEY_A>");
            var config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");
            // The TEST section gives values that differ from the ZS section, so
            // ConfTakesTheTestSection shows which section was chosen. MIROTO_URL points at the
            // gateway started on the line above.
            File.WriteAllText(config, "[ZS]\nSOA_HOST=http://live/\n[TEST]\nSOA_HOST=http://test/\nUSER_TOKEN=t1\nMIROTO_URL=" + Gateway.Url + "\nMIROTO_ACTION=a1\n");
            try
            {
                // RunClassConstructor runs a type initializer now unless it has already run, and
                // never runs it again. Once it has read the file, the file can be deleted.
                RuntimeHelpers.RunClassConstructor(typeof(Conf).TypeHandle);
                RuntimeHelpers.RunClassConstructor(typeof(Conf.MIROTO).TypeHandle);
            }
            finally
            {
                File.Delete(config);
            }
        }

        public void Dispose() => Gateway.Dispose();
    }

    [Collection("Shared statics")]
    public class MirotoTests : IClassFixture<GatewayFixture>
    {
        private readonly GatewayFixture fixture;

        public MirotoTests(GatewayFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ConfTakesTheTestSection()
        {
            Assert.Equal("http://test/", Conf.SOA_HOST);
            Assert.Equal("t1", Conf.Get("USER_TOKEN"));
            Assert.Equal(fixture.Gateway.Url, Conf.MIROTO.URL);
            Assert.Equal("<MIROTO_KEY_A>", Conf.MIROTO.KEY);
        }

        /// <summary>
        /// A RESULT_CODE of "00" counts as success; otherwise RESULT_MSG becomes the assertion
        /// message. BODY is then parsed as JSON.
        /// </summary>
        private static JToken Body(AcceptPack reply)
        {
            Assert.True(reply.RESULT_CODE == "00", reply.RESULT_MSG);
            return JToken.Parse(reply.BODY);
        }

        [Fact]
        public void AFilingIsDueSubmittedQueriedAndVoided()
        {
            var init = RequestPack<ZZS_YBNSR_INIT>.CreatePack("913201", "pw");
            init.RequestBody.YwbwObj = new ZZS_YBNSR_INIT { nsrsbh = "913201", sbzlid = "10101", skssqq = "2026-10-01", skssqz = "2026-12-31" };
            // The reply's DEALID must echo the request's UUID. After init, the due-filings query
            // lists this form once.
            var opened = MirotoClient.Send(init);
            Assert.Equal(init.UUID, opened.DEALID);
            Assert.Equal("FW_DZSWJ_ZZSYBNSR_CSH", opened.INTERFACEID);
            Assert.Equal("10101", (string)Assert.Single(Body(MirotoClient.YSBWSBCX("913201", "pw", "2026", "12")))["sbzlid"]);

            var submit = RequestPack<ZZS_YBNSR_COMMIT>.CreatePack("913201", "pw");
            submit.RequestBody.YwbwObj = new ZZS_YBNSR_COMMIT
            {
                Pars = new Sb_Submit_Pars { nsrsbh = "913201", sbzlid = "10101", skssqq = "2026-10-01", skssqz = "2026-12-31" },
                Datas = new { xse = 1000 }
            };
            // Submitting removes the form from the due list. The filing query then returns it with
            // the submitted datas, and the period query and JCXXCX each report it once.
            string yzpzxh = (string)Body(MirotoClient.Send(submit))["yzpzxh"];
            Assert.Empty(Body(MirotoClient.YSBWSBCX("913201", "pw", "2026", "12")));
            var filed = Assert.Single(Body(MirotoClient.SBQKCX("913201", "pw", "10101", "2026-10-01", "2026-12-31")));
            Assert.Equal(1000, (int)filed["datas"]["xse"]);
            Assert.Equal(yzpzxh, (string)Assert.Single(Body(MirotoClient.YSBQCCX("913201", "pw", "2026", "12")))["yzpzxh"]);
            Assert.Single(Body(MirotoClient.JCXXCX("913201", "pw", "2026-01-01", "2026-12-31"))["SBXX"]);

            // After SBZF voids the filing, the filing query is empty. A second void of the same
            // yzpzxh fails with code "99" and names it in the message, and a wrong password also
            // gives "99".
            Body(MirotoClient.SBZF("913201", "pw", yzpzxh, "10101"));
            Assert.Empty(Body(MirotoClient.SBQKCX("913201", "pw", "10101", "2026-10-01", "2026-12-31")));
            var again = MirotoClient.SBZF("913201", "pw", yzpzxh, "10101");
            Assert.Equal("99", again.RESULT_CODE);
            Assert.Contains(yzpzxh, again.RESULT_MSG);
            Assert.Equal("99", MirotoClient.SBQKCX("913201", "other", "10101", "2026-10-01", "2026-12-31").RESULT_CODE);
        }

        [Fact]
        public void EncryptedTextComesBackOnlyWithItsKeyAndInTime()
        {
            string sealedText = EncryptDecrypt.encode("申报 data", "k1");
            Assert.Equal("申报 data", EncryptDecrypt.decode(sealedText, "k1"));
            // Decoding with the wrong key gives an empty string, not an exception.
            Assert.Equal("", EncryptDecrypt.decode(sealedText, "k2"));
            // The third argument limits how long the text can be decoded. After sleeping 2100 ms,
            // a limit of 1 has passed and decode returns an empty string.
            string shortLived = EncryptDecrypt.encode("x", "k1", 1);
            Assert.Equal("x", EncryptDecrypt.decode(shortLived, "k1"));
            Thread.Sleep(2100);
            Assert.Equal("", EncryptDecrypt.decode(shortLived, "k1"));
        }
    }
}
