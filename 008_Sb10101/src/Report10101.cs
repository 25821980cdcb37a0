/*
 * Report10101 extends ReportJS with the behaviour of one report form. A sheet-change handler
 * writes a default value into the tfsbh field of an edited row. Export copies the forwarding index
 * and three namespace strings from the export request into RetDataSet.Forward. Import checks
 * whether the forward status reads "Success" and, if so, writes a next-period tip and a success
 * marker into the dataset. The validation overrides and rule methods return true, and each static
 * helper either passes an expression or a fixed name to Report10101.Eval or returns a constant.
 */
using System;
using System.Linq.Expressions;
using Newtonsoft.Json;
using System.Data;
using AxCELL50Lib;
using DalraRia;
using Tools;

namespace Sb_10101
{
    /// <summary>
    /// No fields are declared here, and the class is not partial, so rpt, Col, HeadRow, Request,
    /// DataSet, RetDataSet and EXPORT_XML_REQUEST used by the instance members are inherited from
    /// ReportJS.
    /// </summary>
    public class Report10101 : ReportJS
    {
        /// <summary>
        /// Returns true without calling any ValidateRule method, so no check in this class blocks
        /// the report.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool Validate()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ValidateRule001()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ValidateRule002()
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ValidateRule003()
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ValidateRule004()
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ValidateRule005()
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ValidateRule007()
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ValidateRule008()
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ValidateRule009()
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ValidateRule021()
        {
            return true;
        }
        /// <summary>
        /// Reacts to a cell edit only in the column mapped to "dldwjyfs". For that column it fills
        /// a fixed default into tfsbh of the edited row. Sheet row i maps to data row i - HeadRow
        /// in rpt.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSheetChanged(object sender, _DCell2000Events_SheetChangedEvent e)
        {
            int i = e.row;
            int j = e.col;
            int rmax = rpt.RowCount;
            // The i < rmax test keeps the row below RowCount. The handler relies on i being at
            // least HeadRow so that i - HeadRow is a valid data-row index.
            if (j == Col["dldwjyfs"] && i < rmax)
            {
                string fieldName = "tfsbh";
                // rmaxnum is the number of data rows: with RowCount 8 and HeadRow 3 it is 5. When
                // it is zero or less the scan is skipped and findnum stays 0.
                int rmaxnum = rmax - HeadRow;
                int findnum = 0;
                DataRow datarow;
                if (rmaxnum > 0)
                {
                    // Counts only the leading run of rows whose tfsbh is DBNull or empty text, and
                    // stops at the first filled row. For tfsbh values "", "", "A", "" it gives
                    // findnum 2, and the trailing empty row is not counted.
                    for (int w = 0; w < rmaxnum; w++)
                    {
                        datarow = rpt[w].DataRow;
                        if (datarow[fieldName] == DBNull.Value || datarow[fieldName].ToString() == "")
                        {
                            findnum = findnum + 1;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                // datarow is reassigned from the scanned rows to the edited row before the checks
                // below read it.
                datarow = rpt[i - HeadRow].DataRow;
                // The difference is zero when every data row has an empty tfsbh, or when rmaxnum
                // is zero, and then the default is written without reading the row. In the
                // four-row example the difference is 4 - 2 = 2, so the else branch runs.
                if ((rmaxnum - findnum) == 0)
                {
                    rpt[i - HeadRow].SetValue(fieldName, "11332010000");
                }
                else
                {
                    // Here the default is written only if the edited row's own tfsbh is DBNull or
                    // empty, so an existing value is kept. In the first branch every row is empty,
                    // so both branches fill only empty fields.
                    if (datarow[fieldName] == DBNull.Value || datarow[fieldName].ToString() == "")
                    {
                        rpt[i - HeadRow].SetValue(fieldName, "11332010000");
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object Declare(Object data)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object GetInitData()
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Export()
        {
            int ForwardIndex = 200;
            string ForwardXmlns = "http://www.chinatax.gov.cn/data/default.shtml";
            string ForwardDataXmlns = "http://www.chinatax.gov.cn/data/ret_10101/4.0";
            string TbbDataXmlns = "http://www.chinatax.gov.cn/data/tfi_10101/4.0";

            // int.Parse throws FormatException for text that is not an integer and
            // OverflowException for values outside the int range. In either case Export stops
            // before RetDataSet.Forward is touched.
            ForwardIndex = int.Parse(Request["ForwardIndex"]);
            RetDataSet.Forward.ForwardIndex = ForwardIndex.ToString();

            // ForwardIndex is parsed a second time from the XML request, which replaces the value
            // from Request on RetDataSet too; a missing node throws NullReferenceException.
            ForwardIndex = int.Parse(EXPORT_XML_REQUEST.SelectSingleNode("REQUEST/PARAMETER/ForwardIndex").InnerText);
            RetDataSet.Forward.ForwardIndex = ForwardIndex.ToString();
            // All three namespace strings are read before any is assigned. If a node is missing,
            // RetDataSet.Forward keeps the new ForwardIndex but still holds its earlier namespace
            // values. The values finally stored come from the XML request, not from the initial
            // literals.
            ForwardXmlns = EXPORT_XML_REQUEST.SelectSingleNode("REQUEST/PARAMETER/ForwardXmlns").InnerText;
            ForwardDataXmlns = EXPORT_XML_REQUEST.SelectSingleNode("REQUEST/PARAMETER/ForwardDataXmlns").InnerText;
            TbbDataXmlns = EXPORT_XML_REQUEST.SelectSingleNode("REQUEST/PARAMETER/TbbDataXmlns").InnerText;
            RetDataSet.Forward.ForwardXmlns = ForwardXmlns;
            RetDataSet.Forward.ForwardDataXmlns = ForwardDataXmlns;
            RetDataSet.Forward.TbbDataXmlns = TbbDataXmlns;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Import(Object data)
        {
            try
            {
                // Reads the status from the first ROOT row, where ToString turns DBNull into empty
                // text. Only an exact, case-sensitive "Success" updates the dataset; any other
                // status leaves it unchanged.
                string tag = DataSet.Table["ROOT"].Rows[0]["ForwardStatus"].ToString();
                if (tag == "Success")
                {
                    // The tip is a fixed label followed by ywxb, converted to a date and formatted
                    // with the pattern yyyy年MM月dd日. A value that Convert.ToDateTime cannot parse
                    // throws FormatException here.
                    DataSet.Table["ROOT"].Rows[0]["tip"] = "下次申报期：" + Convert.ToDateTime(DataSet.GetComValue("ywxb")).AddYears(0).ToString("yyyy年MM月dd日");

                    // sbffbb is set after the tip, so a failure while building the tip leaves this
                    // marker unset.
                    DataSet.GetTable("ROOT_NSRXX").Rows[0]["sbffbb"] = "SBSUCCESS";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an empty ROOT table, is rethrown as a plain Exception
                // with the same message and the original as InnerException. Callers catching a
                // specific type such as FormatException therefore see only the wrapper at the top
                // level.
                throw new Exception(ex.Message, ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CanProcess(int location)
        {
            return false;
        }

        /// <summary>
        /// Hands the expression to Eval and returns its result unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ResolveValue(object expression)
        {
            return Report10101.Eval(expression);
        }

        /// <summary>
        /// Evaluates the fixed expression "FormatHight &gt; 0.1" and unboxes the result. If Eval
        /// returns anything but a boxed bool, the cast throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool HasEntry(object expression, int rowindx)
        {
            return (bool)Report10101.Eval("FormatHight > 0.1");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsEnabled()
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Report10101 GetReport()
        {
            return null;
        }

        /// <summary>
        /// Evaluates the expression only for its effect, and the result is discarded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetValue(object expression, int colnmberfree)
        {
            Report10101.Eval(expression);
        }

        /// <summary>
        /// Evaluates the fixed name CellHeight whatever row index is passed, and returns the result
        /// as an object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetItem(int rowindx)
        {
            return Report10101.Eval("CellHeight");
        }

        /// <summary>
        /// The unboxing cast needs Eval to return a boxed double exactly. A boxed int or decimal,
        /// such as 5 rather than 5.0, throws InvalidCastException instead of being converted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ComputeAmount(object expression, object argument)
        {
            return (double)Report10101.Eval(expression);
        }

        /// <summary>
        /// Math.Round to two decimals uses to-even rounding at a midpoint, so 0.125 gives 0.12
        /// while 0.375 gives 0.38.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double RoundAmount(double value, int digits, MidpointRounding mode)
        {
            return Math.Round(value, 2);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool CheckTotals(
          object value,
          double p,
          object sizef,
          double s,
          object fontname,
          object fontitalic)
        {

            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double CalculateTax(double value)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FindField(object value, object argument)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsEqualValue(object value, object argument)
        {
            return true;
        }

        /// <summary>
        /// Evaluates the fixed name Datarow and returns the result unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object BuildRow(object value, object argument, object extra)
        {
            return Report10101.Eval("Datarow");
        }

        /// <summary>
        /// Returns whatever Eval yields for the expression, with no conversion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LookupCell(object expression, object argument)
        {
            return Report10101.Eval(expression);
        }

        /// <summary>
        /// Evaluates the fixed name DatarowID and returns the result unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConvertCell(object value, object argument, object extra)
        {
            return Report10101.Eval("DatarowID");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsCellEmpty(object value, object argument, object extra)
        {
            return true;
        }

        /// <summary>
        /// Math.Floor moves toward negative infinity before the cast, so 2.7 gives 2 and -2.3 gives
        /// -3. A value is never rounded up.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int RoundToInt(double value)
        {
            return (int)Math.Floor(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int CountItems(object value)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool HasSameKey(object value, object argument)
        {
            return true;
        }

        /// <summary>
        /// Returns the Eval result as is, so any formatting comes from the expression itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FormatValue(object expression)
        {
            return Report10101.Eval(expression);
        }

        /// <summary>
        /// Evaluates only the expression and returns that single result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MergeValues(object expression, object argument)
        {
            return Report10101.Eval(expression);
        }

        /// <summary>
        /// Evaluates two expressions in sequence: the FormatFile expression first, then the
        /// conversion of RetDataset. If the first call throws, the second is not reached.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResetState()
        {
            Report10101.Eval("FormatFile(MyCellSheetServer+'/wait.cll')");
            Report10101.Eval("ConvertStrJSON(RetDataset)");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadCell(object value)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadValue(object value)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadSheet(object value)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteCell(object value, object argument)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadHeader(object value)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteRow(object value, object argument)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteSheet(object value, object argument)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ApplyStyle(object value, object argument)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ApplyFormat(object value, object argument)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetSheetName(object value)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearCell(object value, object argument)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearRow(object value, object argument)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReadFormula(object value)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void WriteFormula(object value, object argument, object extra)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int FindRowIndex(object value, int start)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetCellRange(object sheet, int startCol, int startRow, int endCol, int endRow)
        {
        }
    }
}
