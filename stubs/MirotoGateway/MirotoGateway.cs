// Stand-in for the tax bureau's e-filing gateway (a tax authority's server, not to be had here):
// an HttpListener on loopback that takes MirotoClient's JSON pack, opens its Body with the key it
// is given (EncryptDecrypt) and its ywbw (ZipUtil), routes on Serviceid and sign as PackType lists
// them, keeps the filings it receives in memory and answers with AcceptPack's XML fields
// (RESULT_CODE "00", else "99" and RESULT_MSG; BODY is JSON).
//   *_INIT          -> opens a form for a period: it is due until submitted; BODY echoes the
//                      request and the datas already filed for it
//   *_COMMIT        -> keeps the filing (one per taxpayer, form and period); BODY {yzpzxh, lsh}
//   PUBLIC_SBQKCX   -> filings of the taxpayer in the period (and form, if given)
//   PUBLIC_YSBQCCX  -> filings of the taxpayer whose period ends in ND-YF
//   PUBLIC_YSBWSBCX -> forms opened and not filed for ND-YF
//   PUBLIC_SBZF     -> voids the filing YZPZXH
//   PUBLIC_NSRSJXXCX-> the taxpayer as the gateway knows it, with its filings in SSSQQ..SSSQZ
// A taxpayer's first password is kept; another one is refused.
// Run: MirotoGateway.exe [port] [key]  (default 8092 and Conf.MIROTO's test key), stop with Enter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using DalraRia.Miroto;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MirotoGateway
{
    public sealed class Gateway : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string key;
        private readonly Dictionary<string, PackType> routes = new Dictionary<string, PackType>();
        private readonly Dictionary<string, string> passwords = new Dictionary<string, string>();
        public readonly List<JObject> Filings = new List<JObject>();
        private readonly List<JObject> due = new List<JObject>();
        private int lastId;
        public readonly string Url;

        public Gateway(int port, string key)
        {
            this.key = key;
            foreach (PackType type in Enum.GetValues(typeof(PackType)))
            {
                var config = PackServiceidActionConfig.Get(type);
                routes[config.ServiceID + "/" + config.Sign] = type;
            }
            Url = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private sealed class Refused : Exception
        {
            public Refused(string message) : base(message) { }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                JObject pack = null;
                string code = "00", message = "成功", body = null;
                try
                {
                    pack = JObject.Parse(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
                    string opened = EncryptDecrypt.decode((string)pack["Body"] ?? "", key);
                    if (opened == "")
                        throw new Refused("报文无法解密");
                    var request = JObject.Parse(opened);
                    PackType type;
                    if (!routes.TryGetValue(pack["Serviceid"] + "/" + request["sign"], out type))
                        throw new Refused("未知服务 " + pack["Serviceid"]);
                    string user = (string)request["login_user"];
                    lock (Filings)
                    {
                        string known;
                        if (passwords.TryGetValue(user, out known) && known != (string)request["login_pwd"])
                            throw new Refused("密码错误");
                        passwords[user] = (string)request["login_pwd"];
                        var ywbw = JToken.Parse(ZipUtil.unzipDecode((string)request["ywbw"], true));
                        body = Handle(type, Regex.Match((string)request["sign"], @"\d+").Value, user, ywbw).ToString(Formatting.None);
                    }
                }
                catch (Exception ex)
                {
                    code = "99";
                    message = ex.Message;
                }
                var reply = new XElement("taxML",
                    new XElement("DEALID", (string)pack?["Dealid"]),
                    new XElement("BODYTYPE", "JSON"),
                    new XElement("INTERFACEID", (string)pack?["Serviceid"]),
                    new XElement("SERVICEVEASYN", "0"),
                    new XElement("SERVICEVERSION", "1.0"),
                    new XElement("RESULT_CODE", code),
                    new XElement("RESULT_MSG", message),
                    new XElement("BODY", body));
                var bytes = Encoding.UTF8.GetBytes(new XDeclaration("1.0", "UTF-8", null) + reply.ToString());
                ctx.Response.ContentType = "text/xml; charset=UTF-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private IEnumerable<JObject> Of(string nsrsbh, IEnumerable<JObject> list)
        {
            return list.Where(f => (string)f["nsrsbh"] == nsrsbh);
        }

        private static string Month(JToken ywbw)
        {
            return ywbw["ND"] + "-" + ((string)ywbw["YF"]).PadLeft(2, '0');
        }

        private JToken Handle(PackType type, string form, string user, JToken ywbw)
        {
            string name = type.ToString();
            if (name.EndsWith("_INIT"))
            {
                var opened = new JObject { ["nsrsbh"] = (string)ywbw["nsrsbh"] ?? user, ["sbzlid"] = (string)ywbw["sbzlid"] ?? form, ["skssqq"] = ywbw["skssqq"], ["skssqz"] = ywbw["skssqz"] };
                var filed = Filings.FirstOrDefault(f => Same(f, opened));
                if (filed == null && !due.Any(d => Same(d, opened)))
                    due.Add(opened);
                var reply = (JObject)ywbw.DeepClone();
                reply["datas"] = filed?["datas"];
                return reply;
            }
            if (name.EndsWith("_COMMIT"))
            {
                var pars = ywbw["params"] ?? new JObject();
                var filing = new JObject
                {
                    ["nsrsbh"] = (string)pars["nsrsbh"] ?? user,
                    ["sbzlid"] = (string)pars["sbzlid"] ?? form,
                    ["skssqq"] = pars["skssqq"],
                    ["skssqz"] = pars["skssqz"],
                    ["lsh"] = (string)pars["lsh"] ?? (++lastId).ToString(),
                    ["yzpzxh"] = DateTime.Now.ToString("yyyyMMdd") + (++lastId).ToString("D8"),
                    ["datas"] = ywbw["datas"]
                };
                Filings.RemoveAll(f => Same(f, filing));
                due.RemoveAll(d => Same(d, filing));
                Filings.Add(filing);
                return new JObject { ["yzpzxh"] = filing["yzpzxh"], ["lsh"] = filing["lsh"] };
            }
            switch (type)
            {
                case PackType.PUBLIC_SBQKCX:
                    return new JArray(Of((string)ywbw["nsrsbh"], Filings).Where(f => In(f, (string)ywbw["skssqq"], (string)ywbw["skssqz"])
                        && (string.IsNullOrEmpty((string)ywbw["sbzlid"]) || (string)f["sbzlid"] == (string)ywbw["sbzlid"])));
                case PackType.PUBLIC_YSBQCCX:
                    return new JArray(Of((string)ywbw["NSRSBH"], Filings).Where(f => ((string)f["skssqz"] ?? "").StartsWith(Month(ywbw))));
                case PackType.PUBLIC_YSBWSBCX:
                    return new JArray(Of((string)ywbw["NSRSBH"], due).Where(f => ((string)f["skssqz"] ?? "").StartsWith(Month(ywbw))));
                case PackType.PUBLIC_SBZF:
                    if (Filings.RemoveAll(f => (string)f["yzpzxh"] == (string)ywbw["YZPZXH"] && (string)f["nsrsbh"] == user) == 0)
                        throw new Refused("无此申报 " + ywbw["YZPZXH"]);
                    return new JObject { ["YZPZXH"] = ywbw["YZPZXH"], ["ZFBZ"] = "Y" };
                case PackType.PUBLIC_NSRSJXXCX:
                    string nsrsbh = (string)ywbw["NSRSBH"];
                    if (!passwords.ContainsKey(nsrsbh))
                        throw new Refused("无此纳税人 " + nsrsbh);
                    return new JObject
                    {
                        ["NSRSBH"] = nsrsbh,
                        ["DJXH"] = passwords.Keys.ToList().IndexOf(nsrsbh) + 1,
                        ["NSRZTBZ"] = "00",
                        ["SBXX"] = new JArray(Of(nsrsbh, Filings).Where(f => In(f, (string)ywbw["SSSQQ"], (string)ywbw["SSSQZ"])))
                    };
            }
            throw new Refused("无此服务 " + name);
        }

        private static bool Same(JObject a, JObject b)
        {
            return (string)a["nsrsbh"] == (string)b["nsrsbh"] && (string)a["sbzlid"] == (string)b["sbzlid"] && (string)a["skssqz"] == (string)b["skssqz"];
        }

        /// <summary>Dates as yyyy-MM-dd compare as text; an empty bound is open.</summary>
        private static bool In(JObject filing, string from, string to)
        {
            return string.CompareOrdinal((string)filing["skssqq"], from ?? "") >= 0
                && (string.IsNullOrEmpty(to) || string.CompareOrdinal((string)filing["skssqz"], to) <= 0);
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }

        public static void Main(string[] args)
        {
            using (var gateway = new Gateway(args.Length > 0 ? int.Parse(args[0]) : 8092, args.Length > 1 ? args[1] : "<MIROTO_KEY_A>"))
            {
                Console.WriteLine("Tax gateway stand-in at " + gateway.Url + " (Enter stops it)");
                Console.ReadLine();
            }
        }
    }
}
