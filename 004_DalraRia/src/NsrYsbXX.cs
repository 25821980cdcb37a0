/*
 * Holds one record's worth of string values and maps each one to a JSON key through Json.NET
 * attributes, so the record can be serialized to or filled from JSON. Each public property reads
 * and writes exactly one private backing field, with no validation, trimming or conversion. No
 * member depends on another, so the order in which setters are called does not matter. Seven
 * prefixes (zzs, cwbb, sds, yhs, fjs, ghjf, xfs) each have a triple of state, data and sbzldm
 * values, alongside identity fields and three properties that serialize under their C# names.
 */
namespace DalraRia
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Json.NET builds instances through the public parameterless constructor and then calls the
    /// setters for the keys it finds. Any key absent from the input leaves its field at its initial
    /// value, which is null for every string field.
    /// </summary>
    public class NsrYsbXX
    {
        /// <summary>
        /// Every backing field is hidden from debugger variable windows by this attribute, so
        /// inspect values through the properties, which stay visible.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string userId = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string ghjfState = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zzsState = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cwbbState = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sdsState = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string yhsState = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string fjsState = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zzsData = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string fjsData = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sdsData = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cwbbData = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string xfsData = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string yhsData = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string ssqz = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string ghjfData = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string statusText = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string layTableIndex = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zzsSbzldm = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string cwbbSbzldm = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sdsSbzldm = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string yhsSbzldm = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string fjsSbzldm = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string ghjfSbzldm = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string xfsSbzldm = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string xfsState = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nsrmc = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nsrsbh = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sbmm = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string layChecked = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string ssqq = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sbzldm = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sbzlmc = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nsrsbhList = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string id = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string shxydm = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nsrzt = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nsrType = null;
        /// <summary>
        /// This is the only field that starts non-null, so YHSSBXX can be read or appended to on a
        /// fresh instance without a null check. Because the property is JsonIgnore, deserialization
        /// never replaces it, and it comes back as this empty list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<SBXX> yhsSbxx = new List<SBXX>();

        /// <summary>
        /// The constructor is empty, so only the field initializers above run. Adding required
        /// parameters here without a parameterless constructor or a JsonConstructor would change
        /// how Json.NET creates instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NsrYsbXX()
        {
        }

        /// <summary>
        /// Serialized under the lowercase key "id". On input, Json.NET also matches the key
        /// case-insensitively by default, so "ID" would fill this property too.
        /// </summary>
        [JsonProperty("id")]
        public string ID
        {
            // Every accessor in the class carries NoInlining, which keeps the JIT from inlining
            // these getters and setters. Reads and writes behave the same either way.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                id = value;
            }
        }

        [JsonProperty("userId")]
        public string USER_ID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return userId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                userId = value;
            }
        }

        /// <summary>
        /// Despite the list-like name, this is a single string. Any splitting or joining of several
        /// values happens outside this class.
        /// </summary>
        [JsonProperty("nsrsbhList")]
        public string NSRSBH_LIST
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nsrsbhList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nsrsbhList = value;
            }
        }

        /// <summary>
        /// This record-level value is separate from the seven per-prefix sbzldm properties below.
        /// Setting one does not change any of the others.
        /// </summary>
        [JsonProperty("sbzldm")]
        public string SBZLDM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sbzldm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sbzldm = value;
            }
        }

        [JsonProperty("sbzlmc")]
        public string SBZLMC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sbzlmc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sbzlmc = value;
            }
        }

        [JsonProperty("nsrsbh")]
        public string NSRSBH
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nsrsbh;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nsrsbh = value;
            }
        }

        [JsonProperty("sbmm")]
        public string SBMM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sbmm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sbmm = value;
            }
        }

        /// <summary>
        /// The JSON key is "qymc", not the property name. Serialized output and any JSON read into
        /// this class use "qymc" for the value stored in nsrmc.
        /// </summary>
        [JsonProperty("qymc")]
        public string NSRMC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nsrmc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nsrmc = value;
            }
        }

        /// <summary>
        /// SSQQ and SSQZ are stored as raw strings. Nothing here parses them or checks that one
        /// comes before the other.
        /// </summary>
        [JsonProperty("ssqq")]
        public string SSQQ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ssqq;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ssqq = value;
            }
        }

        /// <summary>
        /// Paired with SSQQ above. Both are set independently, so a caller may fill one and leave
        /// the other null.
        /// </summary>
        [JsonProperty("ssqz")]
        public string SSQZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ssqz;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ssqz = value;
            }
        }

        /// <summary>
        /// The "has" key is bound to a string property, not a bool, so Json.NET reads a JSON number
        /// or boolean here into its string form. For example, true arrives as "True" and 1 as "1".
        /// A nested object or array under this key makes deserialization throw.
        /// </summary>
        [JsonProperty("hasZzs")]
        public string ZZS_SBZLDM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return zzsSbzldm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                zzsSbzldm = value;
            }
        }

        /// <summary>
        /// Same pattern as hasZzs. The key is "has" plus the capitalized prefix, and the value is
        /// stored in that prefix's Sbzldm field.
        /// </summary>
        [JsonProperty("hasCwbb")]
        public string CWBB_SBZLDM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return cwbbSbzldm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                cwbbSbzldm = value;
            }
        }

        [JsonProperty("hasSds")]
        public string SDS_SBZLDM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sdsSbzldm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sdsSbzldm = value;
            }
        }

        [JsonProperty("hasYhs")]
        public string YHS_SBZLDM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return yhsSbzldm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                yhsSbzldm = value;
            }
        }

        [JsonProperty("hasFjs")]
        public string FJS_SBZLDM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fjsSbzldm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fjsSbzldm = value;
            }
        }

        [JsonProperty("hasGhjf")]
        public string GHJF_SBZLDM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ghjfSbzldm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ghjfSbzldm = value;
            }
        }

        /// <summary>
        /// The property name is spelled XSF, but it reads and writes xfsSbzldm under the key
        /// "hasXfs". Code and JSON must refer to it by these exact spellings.
        /// </summary>
        [JsonProperty("hasXfs")]
        public string XSF_SBZLDM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return xfsSbzldm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                xfsSbzldm = value;
            }
        }

        /// <summary>
        /// The state keys are the bare prefixes ("xfs", "ghjf", "zzs", "cwbb", "sds", "yhs",
        /// "fjs"). Do not confuse them with the "has"-prefixed keys above, which feed the Sbzldm
        /// fields.
        /// </summary>
        [JsonProperty("xfs")]
        public string XFS_STATE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return xfsState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                xfsState = value;
            }
        }

        /// <summary>
        /// The state and data members of each prefix are independent strings. Setting a state here
        /// does not clear or require the matching data value.
        /// </summary>
        [JsonProperty("ghjf")]
        public string GHJF_STATE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ghjfState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ghjfState = value;
            }
        }

        [JsonProperty("zzs")]
        public string ZZS_STATE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return zzsState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                zzsState = value;
            }
        }

        [JsonProperty("cwbb")]
        public string CWBB_STATE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return cwbbState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                cwbbState = value;
            }
        }

        [JsonProperty("sds")]
        public string SDS_STATE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sdsState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sdsState = value;
            }
        }

        [JsonProperty("yhs")]
        public string YHS_STATE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return yhsState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                yhsState = value;
            }
        }

        [JsonProperty("fjs")]
        public string FJS_STATE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fjsState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fjsState = value;
            }
        }

        /// <summary>
        /// The data keys are the prefix plus "Data". The content is held as an opaque string, so a
        /// JSON object sent under this key is not accepted and must arrive already encoded as a
        /// string.
        /// </summary>
        [JsonProperty("zzsData")]
        public string ZZS_DATA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return zzsData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                zzsData = value;
            }
        }

        [JsonProperty("fjsData")]
        public string FJS_DATA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fjsData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fjsData = value;
            }
        }

        [JsonProperty("sdsData")]
        public string SDS_DATA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sdsData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sdsData = value;
            }
        }

        [JsonProperty("cwbbData")]
        public string CWBB_DATA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return cwbbData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                cwbbData = value;
            }
        }

        /// <summary>
        /// The xfs group is declared in a different order from the others, but declaration order
        /// only affects the order of keys Json.NET writes. It does not affect which key binds to
        /// which field.
        /// </summary>
        [JsonProperty("xfsData")]
        public string XFS_DATA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return xfsData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                xfsData = value;
            }
        }

        [JsonProperty("yhsData")]
        public string YHS_DATA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return yhsData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                yhsData = value;
            }
        }

        [JsonProperty("ghjfData")]
        public string GHJF_DATA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ghjfData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                ghjfData = value;
            }
        }

        /// <summary>
        /// This property, LAY_TABLE_INDEX and LAY_CHECKED have no JsonProperty attribute. Json.NET
        /// therefore writes them under their exact C# names, so renaming any of the three changes
        /// the JSON key.
        /// </summary>
        public string sbStatusText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return statusText;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                statusText = value;
            }
        }

        /// <summary>
        /// Stored as a string like every other value. Nothing here converts it to or from a number.
        /// </summary>
        public string LAY_TABLE_INDEX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return layTableIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                layTableIndex = value;
            }
        }

        /// <summary>
        /// Also a string rather than a bool. A JSON true read into it becomes "True", and
        /// serializing writes it back as a JSON string, not a boolean.
        /// </summary>
        public string LAY_CHECKED
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return layChecked;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                layChecked = value;
            }
        }

        /// <summary>
        /// 统一社会信用代码
        /// </summary>
        [JsonProperty("shxydm")]
        public string SHXYDM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The getter returns whatever was last assigned, including null or an empty
                // string, with no format check on the stored value.
                return shxydm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                shxydm = value;
            }
        }

        /// <summary>
        /// 纳税人状态代码
        /// </summary>
        [JsonProperty("nsrzt")]
        public string NSRZT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Kept as a raw code string. Nothing here validates it against a fixed set of
                // values.
                return nsrzt;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nsrzt = value;
            }
        }

        /// <summary>
        /// 纳税人类型，如"一般纳税人"
        /// </summary>
        [JsonProperty("nsrType")]
        public string NsrType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The JSON key "nsrType" differs from the property name only in the letter case of
                // its first character. Default case-insensitive matching also binds an input key
                // of "NsrType" here.
                return nsrType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                nsrType = value;
            }
        }

        /// <summary>
        /// JsonIgnore leaves this list out of serialized output and keeps Json.NET from setting it
        /// on input. It is filled and read only through code.
        /// </summary>
        [JsonIgnore]
        public List<SBXX> YHSSBXX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return yhsSbxx;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assignment replaces the reference rather than copying items. A caller that still
                // holds the previous list will no longer see it through this property, and
                // assigning null makes the getter return null.
                yhsSbxx = value;
            }
        }
    }
}
