/*
 * Data carriers for the report history query: the bound taxpayer, a tree of cloud backups, and
 * declaration records with a table of details. CellRegister.Regist has an empty body.
 */
using System.Collections.Generic;
using System.Data;

namespace ReportHistoryQuery
{
    /// <summary>
    /// 绑定的纳税人：名称、识别号、统一社会信用代码
    /// </summary>
    public class Nsrxx
    {
        public string Nsrmc { get; set; }
        public string Nsrsbh { get; set; }
        public string Shxydm { get; set; }
    }

    /// <summary>
    /// 云端备份：一台电脑的文件夹，或其中一个纳税人的备份文件
    /// </summary>
    public class CloudbackupMode
    {
        public string Name { get; set; }
        public string BackupTime { get; set; }
        public string UpperlevelName { get; set; }
        public string Length { get; set; }
        /// <summary>
        /// Child entries, used when this node is a computer's folder; an entry for a single backup
        /// file has no children of its own.
        /// </summary>
        public List<CloudbackupMode> NsrReportList { get; set; }
    }

    /// <summary>
    /// 一条申报记录
    /// </summary>
    public class CloudReportDataMode
    {
        public string ReportName { get; set; }
        public string SSQ { get; set; }
        public string ReporState { get; set; }
        public string DeclareTime { get; set; }
        public string PayTaxesTime { get; set; }
        /// <summary>
        /// The record's detail rows, kept as a DataTable.
        /// </summary>
        public DataTable ReportDetails { get; set; }
    }

    /// <summary>
    /// Registers the Cell control's licence; the grid stand-in has none to register.
    /// </summary>
    public static class CellRegister
    {
        public static void Regist(AxCELL50Lib.AxCell cell)
        {
        }
    }
}
