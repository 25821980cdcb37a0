/*
 * Declares the message types of tax-declaration requests, together with an unused field attribute
 * that carries the same two strings. Each PackType member has a Description giving its Chinese
 * display name and a PackServiceidActionConfigItem that pairs a service id with a handler name.
 * Code reading these attributes by reflection can therefore map a message type to its service and
 * handler. Most filing kinds come as an INIT member and a COMMIT member, while the five members in
 * the common group stand alone.
 */
using System;
using System.ComponentModel;

namespace DalraRia.Miroto
{
    /// <summary>
    /// Not used: [PackServiceidActionConfigItem] on PackType's fields binds to
    /// PackServiceidActionConfigItemAttribute, from which PackServiceidActionConfig reads the
    /// service id and the handler name for a message type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class PackServiceidActionConfigFieldItem:Attribute
    {
        /// <summary>
        /// Set from the constructor's first argument, and because it is a public settable property
        /// it can also be given as a named argument where the attribute is applied.
        /// </summary>
        public string ServiceIdTargetAction {get;set;}
        /// <summary>
        /// Set from the second argument in the same way; neither property is checked, so null or
        /// empty strings are kept exactly as given.
        /// </summary>
        public string ActionHandlerName { get; set; }

        /// <summary>
        /// AttributeUsage limits this attribute to fields and allows only one per field, so a field
        /// marked with it names exactly one service and handler pair.
        /// </summary>
        public PackServiceidActionConfigFieldItem(string serviceIdTargetAction, string actionHandlerName)
        {
            ServiceIdTargetAction = serviceIdTargetAction;
            ActionHandlerName = actionHandlerName;
        }
    }

    /// <summary>
    /// 报文类型
    /// </summary>
    public enum PackType
    {

        //======================================一般纳税人=======================================
        [Description("增值税一般纳税人初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_ZZSYBNSR_CSH", "sb10101InitService")]
        ZZS_YBNSR_INIT = 000, 

        /// <summary>
        /// A COMMIT differs from its INIT in that the service id ends in _TJ instead of _CSH, and
        /// the handler ends in Submit instead of InitService with the same sbNNNNN prefix, e.g.
        /// sb10101InitService and sb10101Submit.
        /// </summary>
        [Description("增值税一般纳税人申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_ZZSYBNSR_TJ", "sb10101Submit")]
        ZZS_YBNSR_COMMIT = 001,

        //=======================================小规模纳税人======================================
        [Description("增值税小规模初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_ZZSXGM_CSH", "sb10102InitService")]
        ZZS_XGMNSR_INIT = 002,

        /// <summary>
        /// Values run consecutively from 000; the leading zeros are only formatting, because a C#
        /// integer literal with a leading zero is still decimal.
        /// </summary>
        [Description("增值税小规模申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_ZZSXGM_TJ", "sb10102Submit")]
        ZZS_XGMNSR_COMMIT = 003,

        //=======================================企业所得税A类======================================
        [Description("企业所得税月季报A类初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_QYSDSYJD_A_CSH", "sb10412InitService")]
        QYSDS_A_INIT = 004,

        /// <summary>
        /// Up to CWBB_XQY_NB_COMMIT (19), each INIT value is even and its COMMIT is the next odd
        /// value, e.g. QYSDS_A_INIT 4 and QYSDS_A_COMMIT 5. The five standalone members 20 to 24
        /// shift this pattern, so from DS_FJS_INIT (25) onward the INIT values are odd.
        /// </summary>
        [Description("企业所得税月季报A类申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_QYSDSYJD_A_TJ", "sb10412Submit")]
        QYSDS_A_COMMIT = 005,

        //=======================================企业所得税B类======================================
        [Description("企业所得税月季报B类初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_QYSDSYJD_B_CSH", "sb10413InitService")]
        QYSDS_B_INIT = 006,

        [Description("企业所得税月季报B类申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_QYSDSYJD_B_TJ", "sb10413Submit")]
        QYSDS_B_COMMIT = 007,

        //=======================================财务报表 YB======================================
        [Description("财务报表（适用执行企业会计准则的一般企业）（月季度）初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_YBQY_YJ_CSH", "sb29801InitService")]
        CWBB_YB_INIT = 008,

        /// <summary>
        /// Financial statements come in a monthly or quarterly form, with _YJ_ in the service id
        /// and handlers sb298xx, and in a yearly form, with _ND_ and handlers sb398xx. The last two
        /// digits of the handler match across both forms for the same accounting standard: 01, 05
        /// or 06.
        /// </summary>
        [Description("财务报表（适用执行企业会计准则的一般企业）（月季度）提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_YBQY_YJ_TJ", "sb29801Submit")]
        CWBB_YB_COMMIT = 009,

        //=======================================财务报表 企业会计制度 月季度======================================
        [Description("财务报表(适用执行企业会计制度的企业)（月季度）初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_QY_YJ_CSH", "sb29805InitService")]
        CWBB_KJZD_INIT = 010,

        /// <summary>
        /// CWBB_KJZD_INIT is written 010 and this member 011, which are decimal ten and eleven, so
        /// they follow straight after CWBB_YB_COMMIT (9).
        /// </summary>
        [Description("财务报表(适用执行企业会计制度的企业)（月季度）申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_QY_YJ_TJ", "sb29805Submit")]
        CWBB_KJZD_COMMIT = 011,

        //=======================================财务报表 小企业会计准则 月季度======================================
        [Description("财务报表（适用执行小企业会计准则的企业）（月季度）初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_XQY_YJ_CSH", "sb29806InitService")]
        CWBB_XQY_INIT = 012,

        [Description("财务报表（适用执行小企业会计准则的企业）（月季度）申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_XQY_YJ_TJ", "sb29806Submit")]
        CWBB_XQY_COMMIT = 013,

        //=======================================财务报表 一般企业会计准则 年度======================================
        [Description("财务报表（适用执行企业会计准则的一般企业）（年度）初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_YBQY_ND_CSH", "sb39801InitService")]
        CWBB_YB_NB_INIT = 014,

        [Description("财务报表（适用执行企业会计准则的一般企业）（年度）提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_YBQY_ND_TJ", "sb39801Submit")]
        CWBB_YB_NB_COMMIT = 015,

        //=======================================财务报表 企业会计制度 年度======================================
        [Description(" 财务报表(适用执行企业会计制度的企业)（年度）初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_QY_ND_CSH", "sb39805InitService")]
        CWBB_KJZD_NB_INIT = 016,

        [Description("财务报表(适用执行企业会计制度的企业)（年度）申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_QY_ND_TJ", "sb39805Submit")]
        CWBB_KJZD_NB_COMMIT = 017,

        //=======================================财务报表 小企业会计准则 年度======================================
        [Description("财务报表（适用执行小企业会计准则的企业）（年度）初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_XQY_ND_CSH", "sb39806InitService")]
        CWBB_XQY_NB_INIT = 018,

        [Description("财务报表（适用执行小企业会计准则的企业）（年度）申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CWBB_XQY_ND_TJ", "sb39806Submit")]
        CWBB_XQY_NB_COMMIT = 019,

        //=======================================公用类======================================
        [Description("已申报未申报查询")]
        [PackServiceidActionConfigItem("FW_DZSWJ_SBQKCX", "queryYsbwsbService")]
        PUBLIC_YSBWSBCX = 020,

        /// <summary>
        /// The query and void members have no INIT or COMMIT counterpart. Their service ids carry
        /// no _CSH or _TJ ending, and their handlers do not use the numbered sbNNNNN form.
        /// </summary>
        [Description("应申报清册查询")]
        [PackServiceidActionConfigItem("FW_DZSWJ_YQC", "queryYsbqcService")]
        PUBLIC_YSBQCCX = 021,

        [Description("申报作废")]
        [PackServiceidActionConfigItem("FW_DZSWJ_SBZF", "sbZfService")]
        PUBLIC_SBZF = 022,

        [Description("申报情况查询")]
        [PackServiceidActionConfigItem("FW_DZSWJ_DYBBSBQKCX", "querySbqk")]
        PUBLIC_SBQKCX = 023,

        [Description("纳税人基本信息查询")]
        [PackServiceidActionConfigItem("FW_DZSWJ_NSRXXCX", "queryNsrxxService")]
        PUBLIC_NSRSJXXCX = 024,

        //=======================================地方附加税======================================
        [Description("附加税初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_FJS_CSH", "sb10516InitService")]
        DS_FJS_INIT = 025,

        /// <summary>
        /// The local levy pairs use handlers numbered sb105xx, except the culture construction fee
        /// at sb10601 and the consumption tax at sb10306.
        /// </summary>
        [Description("附加税提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_FJS_TJ", "sb10516Submit")]
        DS_FJS_COMMIT = 026,

        //=======================================印花税======================================
        [Description("印花税初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_YHS_CSH", "sb10509InitService")]
        DS_YHS_INIT = 027,

        [Description("印花税提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_YHS_TJ", "sb10509Submit")]
        DS_YHS_COMMIT = 028,

        //=======================================消費税(貴重首飾及珠寶玉石類) 企业会计制度======================================
        [Description("消费税（贵重首饰及珠宝玉石类）初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_XFS_QT_CSH", "sb10306InitService")]
        DS_XFS_SS_INIT = 029,

        [Description("消费税（贵重首饰及珠宝玉石类）申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_XFS_QT_TJ", "sb10306Submit")]
        DS_XFS_SS_COMMIT = 030,

        //=======================================江苏地方各项基金（工费经费）======================================
        [Description("地方各项基金（工费经费）初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_GFJF_CSH", "sb10520InitService")]
        DS_DFJJ_GFJF_INIT = 031,

        [Description("地方各项基金（工费经费）申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_GFJF_TJ", "sb10520Submit")]
        DS_DFJJ_GFJF_COMMIT = 032,

        //=======================================江苏地方各项基金（垃圾处理费）======================================
        [Description("地方各项基金（垃圾处理费）初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_LJCLF_CSH", "sb10514InitService")]
        DS_DFJJ_LJCL_INIT = 033,

        [Description("地方各项基金（垃圾处理费）申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_LJCLF_TJ", "sb10514Submit")]
        DS_DFJJ_LJCL_COMMIT = 034,

        //=======================================文化事业建设费======================================
        [Description("文化事业建设初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_WHSY_CSH", "sb10601InitService")]
        DS_WHSYJSF_INIT = 035,

        [Description("文化事业建设申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_WHSY_TJ", "sb10601Submit")]
        DS_WHSYJSF_COMMIT = 036,

        //=======================================江苏 地方各项基金（残保金 ）======================================
        [Description("地方各项基金（残保金）初始化")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CBJ_CSH", "sb10517InitService")]
        DS_CBJ_INIT = 037,
        /// <summary>
        /// DS_CBJ_COMMIT (38) is the highest value. A new member would take 39 and, like every
        /// member here, should carry both attributes so that it has a display name, a service id
        /// and a handler.
        /// </summary>
        [Description("地方各项基金（残保金）申报提交")]
        [PackServiceidActionConfigItem("FW_DZSWJ_CBJ_TJ", "sb10517Submit")]
        DS_CBJ_COMMIT = 038,


    }
}
