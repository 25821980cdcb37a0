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
            // Returns null for every taxpayer, form and period, so callers must check the result
            // before using the cell or the report.
            return null;
        }
    }
}
