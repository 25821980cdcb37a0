using System.Web;
using Tools;
using AxCELL50Lib;
using System.Runtime.CompilerServices;

namespace DalraRia
{
    /// <summary>
    /// 报表生成工厂类。
    /// </summary>
    public class ReportFactory
    {
        /// <summary>
        /// 获取报表。
        /// </summary>
        /// <returns>报表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Report CreateReport(string nsrsbh, string nsrmc, string mm, string sbzldm, string SSQQ, string SSQZ, AxCell cell)
        {
            // The form's report is the class Sb_<code>.Report<code> of the assembly Sb_<code> beside
            // the program, e.g. Sb_10101.Report10101. An unknown code gives null, so callers must
            // check the result before using the cell or the report.
            var type = System.Type.GetType(string.Format("Sb_{0}.Report{0}, Sb_{0}", sbzldm));
            if (type == null)
                return null;
            var report = (Report)System.Activator.CreateInstance(type);
            report.Cell = cell;
            report.NSRSBH = nsrsbh;
            report.NSRMC = nsrmc;
            report.MM = mm;
            report.SBZLDM = sbzldm;
            report.SSQQ = SSQQ;
            report.SSQZ = SSQZ;
            report.Errors = new System.Collections.Generic.List<Error>();
            return report;
        }
    }
}
