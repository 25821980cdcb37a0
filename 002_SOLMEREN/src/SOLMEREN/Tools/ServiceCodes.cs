/*
 * Named string constants for codes of the form "E-" plus letters, giving each raw code a readable
 * name.
 */
namespace SOLMEREN.Tools
{
    public static class ServiceCodes
    {
        public const string LoginMenu = "E-mrdl";
        public const string DeclarationOnline = "E-wssb";
        public const string PaymentCollection = "E-yjsk";
        public const string SystemNotice = "E-xtxf";
        public const string IdentityVerification = "E-smrz";
        public const string DocumentUpload = "E-mrwdsc";
        public const string CompanyInfo = "E-qyxx";
        public const string DocumentAnalysis = "E-mrwdfx";
        public const string AnalysisTask = "E-mrfxrw";
        public const string ReviewBinding = "E-bdsh";
        public const string DataUpload = "E-mrsc";
        /// <summary>
        /// Codes differ in letter case (this one and some below are upper case), so ordinal
        /// comparisons must match the case exactly.
        /// </summary>
        public const string InventoryInfo = "E-KCXX1";
        public const string ProcessGuide = "E-mrllzx";
        public const string ReceiptDevice = "E-jssb";
        public const string Approval = "E-hg";
        public const string ErrorReport = "E-wslsb";
        public const string OnlineInvoicing = "E-wsjs";
        public const string VersionPayment = "E-bbzf";
        public const string AgencyStructure = "E-fzjg";
        public const string FilingResult = "E-sbjg";
        public const string OnlineVoucher = "E-wspz";
        public const string ServerData = "E-fwqsj";
        public const string FixedAssets = "E-gdzc";
        public const string ProgressQuery = "E-ZXJD";
        public const string PushNotice = "E-ZXTW";
        public const string InteractiveQuestion = "E-hdwt";
    }
}
