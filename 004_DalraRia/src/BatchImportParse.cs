/*
 * Reads Excel workbooks into string maps keyed by column letters, and adjusts a spreadsheet
 * control's content by report code. ImportYbnsr checks header markers on the first row and then
 * turns each row into a letter-keyed map. ImportXgm does the same from the fourth row on, indexing
 * rows by column J. ImportCwbb reads one column over a fixed row range. All three open the file
 * through GetWB, take the first sheet, and ImportYbnsr and ImportXgm name columns with To26.
 */
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;

namespace DalraRia
{
    public abstract partial class BatchImportParse
    {
        #region Import 综合所得
        /// <summary>
        /// Returns {"cells": rows}, or null when the header check fails or isTimeout returns true.
        /// The loop starts at row 0, so the header row is added like any other row unless it is
        /// dropped.
        /// </summary>
        public static Dictionary<string, List<Dictionary<string, string>>> ImportYbnsr(string file)
        {
            IWorkbook workbook = GetWB(file, null);
            ISheet sheet = workbook.GetSheetAt(0);
            IRow srrowr = sheet.GetRow(0);

            int colLastIdx = srrowr.LastCellNum;
            int rowLastIdx = sheet.LastRowNum;

            Dictionary<string, List<Dictionary<string, string>>> JsonObj = new Dictionary<string, List<Dictionary<string, string>>>();
            List<Dictionary<string, string>> Rows = new List<Dictionary<string, string>>();

            //判定表头
            
            bool IsGooDTmp = true ; // 针对除过扣除和抵扣之外的模板
            try
            {
                object o = srrowr.GetCell(13).StringCellValue != null ? srrowr.GetCell(13).StringCellValue.Trim() : null;
                int i = srrowr.GetCell(42).StringCellValue != null ? Convert.ToInt16(srrowr.GetCell(42).StringCellValue.Trim()) : 0;
                bool ok = true;
                if (o != null && o.ToString() != "") {
                    if (o.ToString().IndexOf("可为零--2017年1-12月未发放的正常工资（可填月份）") >= 0) {
                        ok = ok && true;
                    }
                    else {
                        ok = ok && false;
                    }
                }

                // This passes only when cell 42 holds 170: 170 - 80 = 90, and To26(90) gives "CM".
                // An empty cell 13 adds no condition, but cell 42 must match in every case.
                if (i != 0 && isNumeric(i) && To26((int)i - 80) == "CM") {
                    ok = ok && true;
                }
                else {
                    ok = ok && false;
                }

                IsGooDTmp = IsGooDTmp && ok;
            }
            catch (Exception) {
                IsGooDTmp = false;
            }

            try
            {
                object o = srrowr.GetCell(11).StringCellValue != null ? srrowr.GetCell(11).StringCellValue.Trim() : null;
                bool ok = true;
                if (o != null && o.ToString() != "")
                {
                    if (o.ToString().IndexOf("保留原有抵扣金额") >= 0)
                    {
                        ok = ok && true;
                    }
                    else
                    {
                        ok = ok && false;
                    }
                }
                IsGooDTmp = IsGooDTmp && ok;
            }
            catch (Exception)
            {
                IsGooDTmp = false;
            }
            // On a failed check the user sees a message box and the caller gets null, with no rows
            // read.
            if (IsGooDTmp == false) {
                System.Windows.MessageBox.Show("您导入的模板版本可能过低，请先下载最新模板版本。");
                return null;
            }

            // begin starts as DateTime's default value and is reset right after each isTimeout
            // call, so each call gets the start time of the previous row.
            DateTime begin = new DateTime();

            for (int r = 0; r <= rowLastIdx; r++)
            {
                if (isTimeout(begin))
                    return null;
                bool invalid = false;
                begin = DateTime.Now;

                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;

                    // Reads cells 0 and 1 as text before the type switch; a missing cell is empty.
                    string nsrsbh = String.IsNullOrWhiteSpace(row.GetCell(0)?.ToString()) ? "" : row.GetCell(0).ToString().Trim();
                    string xm = String.IsNullOrWhiteSpace(row.GetCell(1)?.ToString()) ? "" : row.GetCell(1).ToString().Trim();

                Dictionary<string, string> Row = new Dictionary<string, string>();
                // The range is 0 through LastCellNum inclusive. Each index gets a key, which is
                // empty when the cell is absent, blank or of a type other than string or numeric.
                for (int c = 0; c <= colLastIdx; c++)
                {
                    if (row.GetCell(c) == null) {
                        Row[To26(c)] = "";
                        continue;
                    }
                    switch (row.GetCell(c).CellType)
                    {
                        case NPOI.SS.UserModel.CellType.String:
                            if (string.IsNullOrWhiteSpace(row.GetCell(c).StringCellValue))
                            {
                                Row[To26(c)] = "";
                            }
                            else
                            {
                                Row[To26(c)] = row.GetCell(c).StringCellValue.Trim();
                            }
                            break;
                        case NPOI.SS.UserModel.CellType.Numeric:
                            if (DateUtil.IsCellDateFormatted(row.GetCell(c)))
                            {
                                Row[To26(c)] = row.GetCell(c).DateCellValue.ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                Row[To26(c)] = row.GetCell(c).NumericCellValue.ToString();
                            }
                            
                            // A numeric 0 in column A, B or C drops the row, but a text "0" does
                            // not. For example, a numeric A cell holding 0 leaves out the whole
                            // row, even if later columns hold data.
                            invalid = invalid || (c < 3 && Row[To26(c)] == "0");
                            break;
                        default:
                            Row[To26(c)] = "";
                            break;
                    }
                    
                }
                if (!invalid)
                {
                    Rows.Add(Row);
                }
            }
            JsonObj["cells"] = Rows;
            return JsonObj;
        }

        /// <summary>
        /// Converts a zero-based column index to letters in bijective base 26: 0 gives "A", 25
        /// gives "Z" and 26 gives "AA". Each pass takes one letter from the low end, then subtracts
        /// 26^t so the next digit counts from zero. For 27, the first pass gives 'B' and leaves 1,
        /// the second gives 'A' and ends, so the result is "AB". A negative index returns "".
        /// </summary>
        public static string To26(int n)
        {
            string s = "";
            int t = 1;
            while (n >= 0)
            {
                s = (char)(65 + n % (int)Math.Pow(26, t) / (int)Math.Pow(26, t - 1)) + s; n -= (int)Math.Pow(26, t++);
            }
            return s;
        }

        #endregion

        #region Import 财务报表
        /// <summary>
        /// Returns rows from the fourth row on, keyed by their column J text, so a later row with
        /// the same J value replaces an earlier one. The column range comes from row 1, and the top
        /// three rows are never read.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> ImportXgm(string file)
        {
            IWorkbook workbook = GetWB(file, null);
            ISheet sheet = workbook.GetSheetAt(0);
            IRow srrowr = sheet.GetRow(1);

            int colLastIdx = srrowr.LastCellNum;
            int rowLastIdx = sheet.LastRowNum;

            Dictionary<string, Dictionary<string, string>> JsonObj = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, Dictionary<string, string>> Rows = new Dictionary<string, Dictionary<string, string>>();

            DateTime begin = new DateTime();

            for (int r = 3; r <= rowLastIdx; r++)
            {
                if (isTimeout(begin))
                    return null;
                begin = DateTime.Now;

                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;
                // Forces blank cells in columns 0 and 4 to an empty value; a missing or numeric
                // cell is left as it is.
                if (String.IsNullOrWhiteSpace(row.GetCell(0)?.ToString())) row.GetCell(0)?.SetCellValue("");
                if (String.IsNullOrWhiteSpace(row.GetCell(4)?.ToString())) row.GetCell(4)?.SetCellValue("");


                Dictionary<string, string> Row = new Dictionary<string, string>();
                for (int c = 0; c <= colLastIdx; c++)
                {
                    if (row.GetCell(c) == null)  {
                        Row[To26(c)] = "";
                        continue;
                    }
                    // Unlike ImportYbnsr, this loop does not format dates or drop rows for zeros,
                    // and it trims string cells without blank handling.
                    switch (row.GetCell(c).CellType)
                    {
                        case NPOI.SS.UserModel.CellType.String:
                            Row[To26(c)] = row.GetCell(c).StringCellValue.Trim();
                            break;
                        case NPOI.SS.UserModel.CellType.Numeric:
                            Row[To26(c)] = row.GetCell(c).NumericCellValue.ToString();
                            break;
                        default:
                            Row[To26(c)] = "";
                            break;
                    }

                }
                // Row["J"] exists only when the column range reaches index 9; otherwise this line
                // throws KeyNotFoundException. Rows with an empty J all share the key "".
                Rows[Row["J"]] = Row;
            }
            JsonObj = Rows;
            return JsonObj;
        }
        #endregion

        #region 财务报表（覆盖）
        /// <summary>
        /// Reads column index 6 of rows 5 through 144, giving 140 values keyed by the row index as
        /// text, "5" to "144". A missing row or cell in that range throws NullReferenceException.
        /// </summary>
        public static Dictionary<string, string> ImportCwbb(string path)
        {
            IWorkbook workbook = GetWB(path, null);
            ISheet sheet = workbook.GetSheetAt(0);

            var result = new Dictionary<string, string>{};
            for (int i=5; i<=144; i++)
            {
                var rowData = sheet.GetRow(i);
                var aCell = rowData.GetCell(6);
                // The type change happens only in the in-memory workbook, which is never saved.
                aCell.SetCellType(CellType.Numeric);
                string cellValue = aCell.NumericCellValue + "";
                result.Add(i.ToString(), cellValue);
            }
            return result;
        }
        #endregion

        #region private
        /// <summary>
        /// Picks the reader by extension. Exactly ".xls" gives an HSSFWorkbook; anything else,
        /// including ".XLS", gives an XSSFWorkbook. The workbook is built inside the using block,
        /// before the stream closes. Row heights are reset only when sheet is non-null, and every
        /// call in this file passes null.
        /// </summary>
        private static IWorkbook GetWB(string file, ISheet sheet)
        {
            IWorkbook workbook = null;
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                if (System.IO.Path.GetExtension(file).Equals(".xls"))
                {
                    workbook = new HSSFWorkbook(fs);    //.xls
                    if (sheet != null)
                    {

                        IRow row;
                        var ss=(HSSFSheet)workbook.GetSheetAt(0);

                        for (int r = 0; r <= sheet.LastRowNum; r++)
                        {
                            row = ss.GetRow(r);
                            if (row != null)
                            {
                                ResetRowHeight(sheet, row);
                            }
                        }
                    }
                }
                else
                {
                    workbook = new XSSFWorkbook(fs);    //.xlsx
                    if (sheet != null)
                    {
                        foreach (var row in sheet as XSSFSheet)
                        {
                            ResetRowHeight(sheet, row);
                        }
                    }
                }
            }
            return workbook;
        }
        #endregion
    }
    #region zhankai
    public abstract class SystemHelper
    {
        /// <summary>
        /// For the two listed report codes, the check passes only when the value at G1 or G2 is the
        /// code text itself. Any other code passes.
        /// </summary>
        public static bool CheckCellVer(string sbzldm, AxCELL50Lib.AxCell Cell)
        {
            switch (sbzldm)
            {
                case "GDS_YBNSRZZS": return Cell.AreaData["G1"].ToString() == "GDS_YBNSRZZS";
                case "GDS_YBNSRZZSFZZGX": return Cell.AreaData["G2"].ToString() == "GDS_YBNSRZZSFZZGX";
                default: return true;
            }
        }

        /// <summary>
        /// Item1 is the general-taxpayer label when NsrType equals it, and the small-scale/other
        /// label otherwise. Item2 is the comprehensive-income label only when the SBFL field from
        /// Helper.GetAppInfo equals it. When there is no app info, SBFL is empty, so Item2 gets the
        /// classified-income label.
        /// </summary>
        public static Tuple<string, string> SbzlToNames(string sbzldm, NsrYsbXX nsrxx)
        {
            var info = Helper.GetAppInfo("SBZLDM", sbzldm);
            string sbfl = info != null ? (string)info["SBFL"] : "";
            
            return new Tuple<string, string>("一般纳税人".Equals(nsrxx.NsrType) ? "一般纳税人" : "小规模/其他", 
                "综合所得".Equals(sbfl) ? "综合所得" : "分类所得");
        }

        /// <summary>
        /// For one report code, rewrites the third of three areas with the second area's text if it
        /// is not blank, else the first's. That text is joined by a space to the third area's own
        /// text and trimmed. For example, "x", "y", "z" gives "y z", and with the first two blank
        /// the result is "z". Other codes leave the control unchanged.
        /// </summary>
        public static void FixExport(AxCELL50Lib.AxCell Cell, string SBZLDM)
        {
            switch (SBZLDM)
            {
                case "GDS_YBNSRZZSFZZGX_ZHB":
                    var unit = Cell.get_AreaData(0, 132, 1, 132);
                    var small = Cell.get_AreaData(0, 133, 1, 133);
                    var opt = Cell.get_AreaData(0, 134, 1, 134);
                    if (small != null && small.ToString().Trim() != "")
                    {
                        Cell.set_AreaData(0, 134, 1, 134, (small + " " + opt).Trim());
                    }
                    else if(unit != null && unit.ToString().Trim() != "")
                    {
                        Cell.set_AreaData(0, 134, 1, 134, (unit + " " + opt).Trim());
                    }
                    else
                    {
                        Cell.set_AreaData(0, 134, 1, 134, ("" + opt).Trim());
                    }
                    break;
                default: break;
            } 
        }
    }
    #endregion
}
