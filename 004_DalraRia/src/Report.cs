/*
 * Serves as the abstract base for form reports drawn on an AxCell grid: derived classes implement
 * the lifecycle members at the end, while this base supplies cell access, error collection and
 * validation helpers. Cells are reached either by letter-and-number addresses such as "AB12",
 * which Parse2Positon turns into a row and column, or by a numeric column and zero-based row,
 * which To26Cell turns into such an address. Both routes end in Cell.GetText or Cell.SetText on
 * CurrentSheet. When a check fails, the helpers push an Error into the shared Errors list, which
 * must be assigned before any check runs. The edit handlers ModifyRange and Modify001 clear the
 * edited cell's formula, check its typed value, then either record an error or write the value
 * back.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;

using AxCELL50Lib;


using Newtonsoft.Json;
using System.IO;
using System.Reflection;

using NPOI;
using NPOI.HSSF;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS;
using NPOI.Util;
using System.Windows.Forms;
namespace DalraRia
{
    public abstract class Report 
    {
        /// <summary>
        /// Filled on the first GetResourceText call with the assembly of the runtime type, so
        /// resources are looked up in the derived form's assembly, not necessarily this one.
        /// </summary>
        protected Assembly assembly;

        #region outward var
        public AxCell Cell { get; set; }
        public string NSRSBH { get; set; }
        public string NSRMC { get; set; }
        public string MM { get; set; }

        public string SBZLDM { get; set; }
        public string SSQQ { get; set; }

        public string SSQZ { get; set; }
        #endregion

        /// <summary>
        /// Only Cell is set here; Errors and ShowSheetMap stay null and CurrentSheet stays 0 until
        /// assigned.
        /// </summary>
        public Report(AxCell cell)
        {
            Cell = cell;
        }

        /// <summary>
        /// For forms made by ReportFactory, which sets Cell afterwards.
        /// </summary>
        protected Report()
        {
        }

        #region easy method
        /// <summary>
        /// Must be set before GetNxrType is called, since that method reads SHXYDM and NSRZT from
        /// it.
        /// </summary>
        public NsrYsbXX Ysbxx { get; set; }
        /// <summary>
        /// Joins the NSRZT status with four characters that GetArea takes from the SHXYDM code, so
        /// an empty code adds "0000".
        /// </summary>
        public string GetNxrType()
        { 
            string shxydm = Ysbxx.SHXYDM;
            string nsrzt = Ysbxx.NSRZT;

            string shedm = GetArea(shxydm);
            string dm = nsrzt + shedm;
            return dm;
        }
        /// <summary>
        /// Takes the four characters that start six from the end: "AAAAAA123456" (length 12) gives
        /// Substring(6, 4) = "1234". A null or blank input gives "0000", but a non-blank string
        /// shorter than six characters makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public string GetArea(string area)
        {
            return string.IsNullOrEmpty(area) ? "0000" : string.IsNullOrEmpty(area.Trim()) ? "0000" : area.Substring(area.Length - 6, 4);
        }
        
        public string Date()
        {
            return Util.XMLCreatedate.ToString("yyyy/MM/dd HH:mm:ss");
        }
        public string NewGuid()
        {
            return Guid.NewGuid().ToString();
        }
        /// <summary>
        /// Loads the template whose file name is SBZLDM, an underscore, GetCellVer() and ".xml"
        /// (with the default version, "&lt;SBZLDM&gt;_1.0.0.xml") into Cell, then returns the grid
        /// as bytes from SaveData.
        /// </summary>
        public byte[] GetCellTemplate()
        {
            var setXml = SolrimexWebNew.Common.FunUtil.XmlSZrw(SBZLDM + "_" + this.GetCellVer() + ".xml");

            SolrimexWebNew.Common.FunUtil.InitXmlToCell(this.Cell, setXml);
            var contentData = this.Cell.SaveData(2);
            return contentData;
        }

        public string GetResourceText(string name)
        {
            if (assembly == null)
                assembly = this.GetType().Assembly;
            // Returns null when no manifest resource has this exact name, instead of throwing.
            using (var stream = assembly.GetManifestResourceStream(name))
            {
                if (stream == null)
                    return null;
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        //退税率统计表需要，重写这个类的获取版本基础
        public virtual string GetCellVer()
        {
            
            // This value becomes part of the template file name built in GetCellTemplate.
            return "1.0.0";
        }
        #endregion


        #region cell method
        
        #region currentsheet
        /// <summary>
        /// Every address-based read, write and lock check works on this sheet index, including the
        /// overloads that take a sheet argument.
        /// </summary>
        public int CurrentSheet { get; set; }

        public void SetCurrentSheet(int i)
        {
            CurrentSheet = i;
        }
        #endregion
        #region error

        /// <summary>
        /// Not assigned in this class; ClearError and AddError use it directly, so it must be set
        /// before the first check.
        /// </summary>
        public IList<Error> Errors { get;  set; }

        /// <summary>
        /// Maps a sheet index to a tree index; it is created on the first AddShowSheet call.
        /// </summary>
        public Dictionary<int, int> ShowSheetMap;

        public void ClearError(Error error) { 
            if (Errors.Contains(error))
            {
                Errors.Remove(error);
            }
        }

        /// <summary>
        /// List membership uses Error's equality, so an error equal to one already present is not
        /// added twice.
        /// </summary>
        public void AddError(Error error)
        {
            //1加入Error中
            if (!Errors.Contains(error))
            {
                Errors.Add(error);
            }
        }

        public void AddError(string cell, string error)
        {
            var position = Parse2Positon(cell);
            AddError(new Error()
            {
                Position = position,
                Message = error,
                Type = ErrorType.ERROR,
            });
        }

        public void AddError(int r, int c, string Message)
        {
            AddError(new Error()
            {
                Position = CellPosition.Build(r, c),
                Message = Message,
                Type = ErrorType.ERROR,
            });
        }
        public void AddWarn(string cell, string error)
        {
            var position = Parse2Positon(cell);
            AddError(new Error()
            {
                Position = position,
                Message = error,
                Type = ErrorType.WARN,
            });
        }
        public void AddWarn(int r, int c, string Message)
        {
            AddError(new Error()
            {
                Position = CellPosition.Build(r, c),
                Message = Message,
                Type = ErrorType.WARN,
            });
        }

        /// <summary>
        /// Every rule shares this comparison. Any operator outside the six listed makes pass false,
        /// so a placeholder such as "顶替" always records the error and returns false.
        /// </summary>
        private bool AddValidateRule(double v1, string type, double v2, string errorCell, string errorContent, ErrorType errorType)
        {
            int result = v1.CompareTo(v2);
            bool pass;
            switch (type)
            {
                case "=": pass = result == 0; break;
                case ">=": pass = result >= 0; break;
                case ">": pass = result > 0; break;
                case "<=": pass = result <= 0; break;
                case "<": pass = result < 0; break;
                case "!=": pass = result != 0; break;
                default: pass = false; break;
            }
            if (!pass)
            {
                AddError(new Error()
                {
                    Position = Parse2Positon(errorCell),
                    Message = errorContent,
                    Type = errorType,
                });
            }
            return pass;
        }

        #endregion



        #region positon util
        /// <summary>
        /// "AB12" gives COL "AB" and ROW "12"; column = 1*26 + 2 = 28, and the row stays 12. Only
        /// upper-case letters count, so "ab12" gives column 0. An address with no trailing digits
        /// makes int.Parse("") throw FormatException.
        /// </summary>
        public CellPosition Parse2Positon(string s)
        {
            String COL = Regex.Match(s, @"^[A-Z]+").Value;
            String ROW = Regex.Match(s, @"[\d]+$").Value;
            int column = 0;
            for (int i = 0; i < COL.Length; i++)
            {
                column += (int)((COL[i] - 'A' + 1) * Math.Pow(26, COL.Length - i - 1));
            }
            return CellPosition.Build(int.Parse(ROW), column);
        }
        #endregion

        #region sheet方法
        /// <summary>
        /// The sheet argument is not read. To26Cell adds one to the zero-based row, and the value
        /// comes from CurrentSheet.
        /// </summary>
        public double GetCellDouble(int col, int row, int sheet)
        {
            string _cell = To26Cell(col, row);
            return GetCellDouble(_cell);
        }
        public double GetCellDouble(int col, int row, int sheet, int d)
        {
            string _cell = To26Cell(col, row);
            return GetCellDouble(_cell, d);
        }
        public void SetCellDouble(int col, int row, int sheet, string val)
        {
            string _cell = To26Cell(col, row);
            SetCellDouble(_cell, val);
        }
        public void SetCellDouble(int col, int row, int sheet, double val)
        {
            string _cell = To26Cell(col, row);
            SetCellDouble(_cell, val);
        }
        #endregion

        #region cell
        public void SetCellDouble(string _cell, double val)
        {
            SetCellString(_cell, val.ToString());
        }
        public void SetCellDouble(string _cell, string val)
        {
            SetCellString(_cell, val);
        }
        /// <summary>
        /// Whitespace-only text is turned into null before it reaches SetText.
        /// </summary>
        public void SetCellString(string _cell, string val)
        {
            if (string.IsNullOrWhiteSpace(val))
                val = null;
            var position = Parse2Positon(_cell);
            Cell.SetText(CurrentSheet, position.Row, position.Column, val);
        }
        public double GetCellDouble(string _cell)
        {
            return GetCellDouble(_cell, -1);
        }
        /// <summary>
        /// A d of -1 returns the parsed value unrounded; any other d rounds away from zero, so 2.5
        /// with d = 0 gives 3 and -2.5 gives -3. Empty or unparsable text gives 0.0.
        /// </summary>
        public double GetCellDouble(string _cell, int d)
        {
            var ret = GetCellString(_cell);
            double dou = 0.0;
            if (double.TryParse(ret, out dou))
            {
                if (d == -1)
                    return dou;
                return Math.Round(dou, d, MidpointRounding.AwayFromZero);
            }
            else
                return 0.0;
        }
        public string GetCellString(string _cell)
        {
            var position = Parse2Positon(_cell);
            return Cell.GetText(CurrentSheet, position.Row, position.Column);
        }
        #endregion


        #region 填报验证工具类
        #region validate common
        /// <summary>
        /// The strings are reduced to string.Compare(v1, v2) and compared with 0, so "=" means the
        /// two strings compare as equal under the current culture.
        /// </summary>
        public bool AddValidateRuleError(string v1, string type, string v2, string errorCell, string errorContent)
        {
            return AddValidateRule(string.Compare(v1, v2), type, 0, errorCell, errorContent, ErrorType.ERROR);
        }

        public bool AddValidateRuleError(double v1, string type, double v2, string errorCell, string errorContent)
        {
            return AddValidateRule(v1, type, v2, errorCell, errorContent, ErrorType.ERROR);
        }

        public bool AddValidateRuleWarn(string v1, string type, string v2, string errorCell, string errorContent)
        {
            return AddValidateRule(string.Compare(v1, v2), type, 0, errorCell, errorContent, ErrorType.WARN);
        }

        public bool AddValidateRuleWarn(double v1, string type, double v2, string errorCell, string errorContent)
        {
            return AddValidateRule(v1, type, v2, errorCell, errorContent, ErrorType.WARN);
        }

        public bool AreaIsFillComplete(string eaeaName, params int[] excludeCols)
        {
            bool fillComplete = true;
            return fillComplete;
        }
        //获取26进制的coll标识
        public static string To26(int n)
        {
            var retStr = "";
            while (n > 0)
            {
                var m = n % 26;
                n = n / 26;
                switch (m)
                {
                    case 0:
                        retStr = 'Z' + retStr;
                        n = n - 1;
                        break;
                    default:
                        retStr = (char)('A' + m - 1) + retStr;
                        break;
                }
            }
            return retStr;
        }
        /// <summary>
        /// Adds one to the row, so To26Cell(28, 11) gives "AB12", which Parse2Positon turns back
        /// into row 12.
        /// </summary>
        public static string To26Cell(int col, int row)
        {
            return To26(col) + (row + 1);
        }
        #endregion 

        #region validate 
        /// <summary>
        /// Returns true only when every listed cell is locked; the first unlocked cell gives false.
        /// An empty list gives true.
        /// </summary>
        public bool IsFillComplete(params  string[] cells)
        {
            bool fillComplete = true;
            foreach (var item in cells)
            {
                var position = Parse2Positon(item);
                if (!Cell.GetCellFormatByIndex(CurrentSheet, position.Row, position.Column).Locked)
                {
                    fillComplete = false;
                    break;
                }
            }
            return fillComplete;
        }

        /// <summary>
        /// True once any listed cell has non-empty text; an empty list gives false.
        /// </summary>
        public bool HasFill(params  string[] cells)
        {
            bool hasFill = false;
            foreach (var item in cells)
            {
                var val = GetCellString(item);
                if (!string.IsNullOrEmpty(val))
                {
                    hasFill = true;
                    break;
                }
            }
            return hasFill;
        }

        /// <summary>
        /// True only when no listed cell is locked, so a single locked cell switches off
        /// SingleCheck for the whole list.
        /// </summary>
        public bool MustCheck(params  string[] cells)
        {
            bool must = true;
            foreach (var item in cells)
            {
                var position = Parse2Positon(item);
                if (Cell.GetCellFormatByIndex(CurrentSheet, position.Row, position.Column).Locked)
                {
                    must = false;
                    break;
                }
            }
            return must;
        }

        public void SingleCheck(params string[] cells)
        {
            SingleCheck(MustCheck(cells), cells);
        }

        public void SingleCheck(bool must, params string[] cells)
        {
            foreach (var item in cells)
            {
                // With must false (a listed cell is locked) no cell is checked.
                if (string.IsNullOrEmpty(item) || !must) continue;
                var position = Parse2Positon(item);
                SingleCheck(position.Row, position.Column, CurrentSheet);
            }
        }

        /// <summary>
        /// The sheet argument is not read; the text comes from CurrentSheet. The pattern deletes
        /// the whole value when it is a plain or exponent-style number, so "12.5" or "1E5" leaves
        /// nothing, while "12a" keeps text and is reported.
        /// </summary>
        public void SingleCheck(int row, int col, int sheet)
        {
            var val = Cell.GetText(CurrentSheet, row, col);
            var val2 = Regex.Replace(val, @"(^-?\d+(\.\d+)?$)|(^-?\d+\.?\d*(E?-?\d+)?$)", "");
            if (!string.IsNullOrWhiteSpace(val2))
            {
                // row counts from 1 here, while To26Cell takes a row counted from 0.
                var cell_ = To26Cell(col, row - 1);
                // The "顶替" operator makes the rule fail unconditionally, which turns the call into
                // a plain error entry.
                AddValidateRuleError(val, "顶替", "只能为数字", cell_, NSRMC + "中" + cell_ + "有非法字符，需要修改");
            }
        }

        #endregion

        #region 地上附着物

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the same sheetIndex is added twice.
        /// </summary>
        public void AddShowSheet(int sheetIndex, int treeIndex)
        {
            if (ShowSheetMap == null)
            {
                ShowSheetMap = new Dictionary<int, int>();
            }
            ShowSheetMap.Add(sheetIndex, treeIndex);
        }

        /// <summary>
        /// 1生成修改逻辑函数
        /// 2 需修改的格子逻辑
        /// </summary>
        /// <param name="e"></param>
        /// <param name="cells"></param>
        /// <param name="range"></param>
        public void ModifyRange(AxCELL50Lib._DCell2000Events_EditFinishEvent e, string[] cells, decimal range = 0.01M)
        {
            var col = Cell.GetCurrentCol();
            var row = Cell.GetCurrentRow();
            // Unlike To26Cell, the row is not incremented here, so the current row is used as the
            // one-based row of the address.
            var title = To26(col) + row;
            //现在事件替换掉公式
            Cell.SetCellFormula(row, col, "");
            //需要比较的值
            double sum = GetSum(cells);

            // The typed text is written back through SetCellString so that it stays as a value
            // once the formula is cleared.
            var valueString = Cell.GetText(this.CurrentSheet, row, col);
            SetCellString(title, valueString);

            double val = 0.0;
            if (!double.TryParse(valueString, out val))
            {
                // The text did not parse, so this always records the message at the edited cell;
                // the cast sum does not change the outcome.
                AddValidateRuleError((int)sum, "顶替", 0, title, "当前单位不是数字，无需校验");
            }
            else
            {
                string error = "当前单位应与" + string.Join("、", cells) + "数值总和一致";
                // The difference is compared in decimal against range: a value of 10.00 against a
                // sum of 10.005 differs by 0.005, which is within the default 0.01, so the value
                // is kept.
                if (Math.Abs((decimal)val - (decimal)sum) > range)
                {
                    AddError(title, error);
                }
                else
                {
                    SetCellString(title, val.ToString());
                }
            }
        }
        /// <summary>
        /// Unparsable or empty cells add 0 through GetCellDouble.
        /// </summary>
        public double GetSum(params string[] cells)
        {
            double sum = 0.0;
            foreach (var item in cells)
            {
                sum += GetCellDouble(item);
            }
            return sum;
        }
        /// <summary>
        /// At least three addresses are needed: cells[0] holds the upper limit, and cells[1] and
        /// cells[2] must both be non-zero for the check to run.
        /// </summary>
        public void Modify001(AxCELL50Lib._DCell2000Events_EditFinishEvent e, params string[] cells)
        {
            var col = Cell.GetCurrentCol();
            var row = Cell.GetCurrentRow();
            var title = To26(col) + row;
            //现在事件替换掉公式
            Cell.SetCellFormula(row, col, "");
            var valueString = Cell.GetText(this.CurrentSheet, row, col);
            SetCellString(title, valueString);
            double val = 0.0;
            if (!double.TryParse(valueString, out val))
            {
                AddValidateRuleError(val, "顶替", 0, title, "当前单位不是数字，无需校验");
            }
            else
            {
                var NUM = val;
                double GGXH, GGDW, SL;
                double.TryParse(GetCellString(cells[0]), out SL);
                double.TryParse(GetCellString(cells[1]), out GGXH);
                double.TryParse(GetCellString(cells[2]), out GGDW);
                string error = "当前单位应小于" + cells[0];
                // Either of these being zero, including when its text does not parse, ends the
                // handler with no error and nothing written back.
                if ((GGXH == 0) || (GGDW == 0))
                {
                    return;
                }

                // Passes only when strictly less: a limit of 100 accepts 80 but records an error
                // for 100.
                if (AddValidateRuleError(NUM, "<", (double)SL, title, error))
                {
                    SetCellString(title, val.ToString());
                }
            }
        }
        #endregion

        #region 鉴定信息相关
        public JavaScriptObject Hdxx { get; set; }
        public JavaScriptObject Jcxx { get; set; }
        #endregion
        #endregion
        #endregion

        #region 生成页签
        private void initSheet(string s)
        {
        }
        #endregion

        #region 反射加方法

        /// <summary>
        /// ctor(AxCell cell) 构造函数
        /// InitReport() 初始化析构
        /// Import(Object data) 导入数据
        /// Export() 导出数据
        /// Init(data) 初始化
        /// Validate()  校验
        /// Object Save() 保存
        /// </summary>
        public abstract void Init(Dictionary<string, object> data);
        public abstract Object GetInitData();
        public abstract Object Declare(Object data);
        public abstract bool InitReport();
        public abstract bool Validate();
        public abstract Object Save();
        public abstract void Import(Object data);
        public abstract void Export();
        public abstract void WriteDate();
        #endregion
    }
}
