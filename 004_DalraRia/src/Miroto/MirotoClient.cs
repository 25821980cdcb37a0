/*
 * Sends requests to a remote gateway and returns each parsed reply as an AcceptPack. Each public
 * query method builds a typed request body from its arguments and passes it to the private Send
 * overload. That overload wraps the body in a RequestPack made from nsrsbh and sbmm, then calls
 * the public Send, which finalises the pack, posts it as JSON and parses the reply string. The
 * second namespace declares request-body classes that add no members of their own; each carries an
 * attribute pairing a service id with an action name and inherits its content from Sb_Submit or
 * Sb_INIT.
 */
using DalraRia.Miroto.RequestYwbw;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SOLMEREN.Tools;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Web;

namespace DalraRia.Miroto
{
    public abstract class MirotoClient
    {
        /// <summary>
        /// Posts the pack's JSON to the gateway at Conf.MIROTO.URL and reads its XML reply.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AcceptPack Send<T>(RequestPack<T> send) {
            // GenerateYwbw must run before SerializeObject, so that any state it sets on the pack
            // is included in the JSON that is posted.
            send.GenerateYwbw();
            // This Content-Type is the only header sent, and it declares the body as UTF-8 JSON.
            var heads = new Dictionary<string, string> { { "Content-Type", "application/json;charset=UTF-8" } };
            // The whole pack is serialized, not just its body. The raw response string goes
            // straight to ParseAcceptPack, and nothing here catches exceptions, so failures from
            // Post or from parsing reach the caller.
            return AcceptPack.ParseAcceptPack(new HttpSystemWebRequest().Post(Conf.MIROTO.URL, JsonConvert.SerializeObject(send), heads));
        }

        /// <summary>
        /// The type T is inferred from the body object, so the body class a query passes chooses
        /// the RequestPack&lt;T&gt; instantiation and, with it, the request that gets built.
        /// </summary>
        private static AcceptPack Send<T>(string nsrsbh, string sbmm, T ywbw) {
            var pack = RequestPack<T>.CreatePack(nsrsbh, sbmm);
            pack.RequestBody.YwbwObj = ywbw;
            return Send(pack);
        }

        /// <summary>
        /// 纳税人基础信息查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AcceptPack JCXXCX(string nsrsbh, string sbmm, string ssqq, string ssqz) {
            // nsrsbh is used twice: once to create the pack and once as the body's NSRSBH. ssqq
            // and ssqz become SSSQQ and SSSQZ.
            return Send(nsrsbh, sbmm, new PUBLIC_NSRSJXXCX { NSRSBH = nsrsbh, SSSQQ = ssqq, SSSQZ = ssqz });
        }

        /// <summary>
        /// 申报情况查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AcceptPack SBQKCX(string nsrsbh, string sbmm, string sbzlid, string ssqq, string ssqz) {
            // This body's properties are lowercase, and the period bounds ssqq and ssqz are stored
            // as skssqq and skssqz.
            return Send(nsrsbh, sbmm, new PUBLIC_SBQKCX { nsrsbh = nsrsbh, sbzlid = sbzlid, skssqq = ssqq, skssqz = ssqz });
        }

        /// <summary>
        /// 申报作废; PUBLIC_SBZF carries no form id, so sbzlid is not sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AcceptPack SBZF(string nsrsbh, string sbmm, string YZPZXH, string sbzlid) {
            return Send(nsrsbh, sbmm, new PUBLIC_SBZF { YZPZXH = YZPZXH });
        }

        /// <summary>
        /// 一表清册查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AcceptPack YSBQCCX(string nsrsbh, string sbmm, string nd, string yf) {
            // nd and yf are passed through unchanged as strings, with no parsing or range check.
            return Send(nsrsbh, sbmm, new PUBLIC_YSBQCCX { NSRSBH = nsrsbh, ND = nd, YF = yf });
        }

        /// <summary>
        /// 一表未申报查询
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AcceptPack YSBWSBCX(string nsrsbh, string sbmm, string nd, string yf) {
            // The arguments match YSBQCCX exactly; only the body class differs, and that class is
            // what sets this request apart.
            return Send(nsrsbh, sbmm, new PUBLIC_YSBWSBCX { NSRSBH = nsrsbh, ND = nd, YF = yf });
        }
	}
}

namespace DalraRia.Miroto.RequestYwbw {
    /// <summary>
    /// The attribute supplies the service id and action name for this body. Classes come in
    /// INIT/COMMIT pairs that share the number in the action name, for example sb29805InitService
    /// and sb29805Submit. The ND pairs use numbers starting with 39 where the matching YJ pairs use
    /// 29.
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_QY_YJ_TJ", "sb29805Submit")] public class CWBB_KJZD_COMMIT: Sb_Submit {
        /// <summary>
        /// Every constructor in this namespace is empty, so construction adds nothing beyond what
        /// the base class does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_KJZD_COMMIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_QY_YJ_CSH", "sb29805InitService")] public class CWBB_KJZD_INIT: Sb_INIT {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_KJZD_INIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_QY_ND_TJ", "sb39805Submit")] public class CWBB_KJZD_NB_COMMIT: Sb_Submit {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_KJZD_NB_COMMIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_QY_ND_CSH", "sb39805InitService")] public class CWBB_KJZD_NB_INIT: Sb_INIT {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_KJZD_NB_INIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_XQY_YJ_TJ", "sb29806Submit")] public class CWBB_XQY_COMMIT: Sb_Submit {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_XQY_COMMIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_XQY_YJ_CSH", "sb29806InitService")] public class CWBB_XQY_INIT: Sb_INIT {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_XQY_INIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_XQY_ND_TJ", "sb39806Submit")] public class CWBB_XQY_NB_COMMIT: Sb_Submit {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_XQY_NB_COMMIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_XQY_ND_CSH", "sb39806InitService")] public class CWBB_XQY_NB_INIT: Sb_INIT {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_XQY_NB_INIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_YBQY_YJ_TJ", "sb29801Submit")] public class CWBB_YB_COMMIT: Sb_Submit {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_YB_COMMIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_YBQY_YJ_CSH", "sb29801InitService")] public class CWBB_YB_INIT: Sb_INIT {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_YB_INIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_YBQY_ND_TJ", "sb39801Submit")] public class CWBB_YB_NB_COMMIT: Sb_Submit {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_YB_NB_COMMIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_YBQY_ND_CSH", "sb39801InitService")] public class CWBB_YB_NB_INIT: Sb_INIT {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CWBB_YB_NB_INIT() {
        }
	}
    /// <summary>
    /// This pair follows the same INIT/COMMIT pattern with its own number, 10517, and is the only
    /// pair shown whose service id does not contain CWBB.
    /// </summary>
    [PackServiceidActionConfigItem("FW_DZSWJ_CBJ_TJ", "sb10517Submit")] public class DS_CBJ_COMMIT: Sb_Submit {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DS_CBJ_COMMIT() {
        }
	}
    [PackServiceidActionConfigItem("FW_DZSWJ_CBJ_CSH", "sb10517InitService")] public class DS_CBJ_INIT: Sb_INIT {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DS_CBJ_INIT() {
        }
	}
}
