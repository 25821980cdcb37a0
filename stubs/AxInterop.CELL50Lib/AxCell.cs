// Stand-in for the Cell50 ActiveX grid (CellCtrl5.ocx, interop assembly AxInterop.CELL50Lib),
// which cannot be had here: a WinForms control that keeps sheets, cell text, formulas (as text),
// named cells, formats and areas in memory. Only the members the parts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AxCELL50Lib
{
    public enum CELL_PROPERTY
    {
        CP_CUSTOM1 = 1,
    }

    public class CellProperties
    {
        public object PropVal { get; set; }
    }

    public class _DCell2000Events_SheetChangedEvent
    {
        public int row;
        public int col;
    }

    public class CellFormat
    {
        public bool Locked { get; set; }
    }

    public class _DCell2000Events_EditFinishEvent
    {
        public int col;
        public int row;
        public string text;
    }

    /// <summary>The data of an area named by a cell reference such as "G1".</summary>
    public class AreaDataByName
    {
        private readonly AxCell cell;

        internal AreaDataByName(AxCell cell)
        {
            this.cell = cell;
        }

        public object this[string name]
        {
            get { return cell.GetCellDataByNameEx(name); }
            set { cell.SetCellDataByName(name, value == null ? null : value.ToString()); }
        }
    }

    public class AxCell : Control
    {
        private readonly Dictionary<Tuple<int, int, int>, string> texts = new Dictionary<Tuple<int, int, int>, string>();
        private readonly Dictionary<Tuple<int, int, int>, string> formulas = new Dictionary<Tuple<int, int, int>, string>();
        private readonly Dictionary<Tuple<int, int, int>, CellFormat> formats = new Dictionary<Tuple<int, int, int>, CellFormat>();
        private readonly Dictionary<string, Tuple<int, int, int>> names = new Dictionary<string, Tuple<int, int, int>>();
        private int currentCol = 1, currentRow = 1, currentSheet;

        public AxCell()
        {
            AreaData = new AreaDataByName(this);
        }

        public int SheetCount { get; set; } = 1;

        public AreaDataByName AreaData { get; }

        public void SetText(int sheet, int row, int col, string text)
        {
            var key = Tuple.Create(sheet, row, col);
            if (string.IsNullOrEmpty(text))
                texts.Remove(key);
            else
                texts[key] = text;
        }

        public string GetText(int sheet, int row, int col)
        {
            string text;
            return texts.TryGetValue(Tuple.Create(sheet, row, col), out text) ? text : "";
        }

        private readonly Dictionary<Tuple<int, int, int, CELL_PROPERTY>, object> properties = new Dictionary<Tuple<int, int, int, CELL_PROPERTY>, object>();

        /// <summary>A custom property of a cell of the current sheet.</summary>
        public CellProperties get_Property(int row, int col, CELL_PROPERTY property)
        {
            object value;
            properties.TryGetValue(Tuple.Create(currentSheet, row, col, property), out value);
            return new CellProperties { PropVal = value };
        }

        public void set_Property(int row, int col, CellProperties value, bool redraw)
        {
            properties[Tuple.Create(currentSheet, row, col, CELL_PROPERTY.CP_CUSTOM1)] = value.PropVal;
        }

        public string get_Text(int row, int col) => GetText(currentSheet, row, col);

        public void set_Value(int row, int col, string value) => SetText(currentSheet, row, col, value);

        public CellFormat GetCellFormatByIndex(int sheet, int row, int col)
        {
            var key = Tuple.Create(sheet, row, col);
            CellFormat format;
            if (!formats.TryGetValue(key, out format))
                formats[key] = format = new CellFormat();
            return format;
        }

        /// <summary>Makes the cell at col, row of the current sheet the current cell.</summary>
        public void MoveToCell(int col, int row)
        {
            currentCol = col;
            currentRow = row;
        }

        public int GetCurrentCol() => currentCol;

        public int GetCurrentRow() => currentRow;

        public void SetCurSheet(int sheet) => currentSheet = sheet;

        /// <summary>Keeps the formula text of a cell of the current sheet; an empty one removes it.</summary>
        public void SetCellFormula(int row, int col, string formula)
        {
            var key = Tuple.Create(currentSheet, row, col);
            if (string.IsNullOrEmpty(formula))
                formulas.Remove(key);
            else
                formulas[key] = formula;
        }

        /// <summary>Gives a cell of the current sheet a name that the *ByNameEx calls find.</summary>
        public void DefineName(string name, int row, int col)
        {
            names[name] = Tuple.Create(currentSheet, row, col);
        }

        /// <summary>A defined name, else an A1 reference ("EW5": column EW, row 5) on the current sheet.</summary>
        private Tuple<int, int, int> Find(string name)
        {
            Tuple<int, int, int> at;
            if (names.TryGetValue(name, out at))
                return at;
            var match = Regex.Match(name, @"^([A-Z]+)(\d+)$");
            if (!match.Success)
                throw new ArgumentException("no cell named " + name);
            int col = match.Groups[1].Value.Aggregate(0, (n, c) => n * 26 + c - 'A' + 1);
            return Tuple.Create(currentSheet, int.Parse(match.Groups[2].Value), col);
        }

        public string GetCellDataByNameEx(string name)
        {
            var at = Find(name);
            return GetText(at.Item1, at.Item2, at.Item3);
        }

        public void SetCellDataByName(string name, string text)
        {
            var at = Find(name);
            SetText(at.Item1, at.Item2, at.Item3, text);
        }

        public double GetCellNumberByNameEx(string name)
        {
            double value;
            return double.TryParse(GetCellDataByNameEx(name), out value) ? value : 0;
        }

        /// <summary>The text at row, col of a sheet counted from 1.</summary>
        public string CellRCToStr(int row, int col, int sheet)
        {
            return GetText(sheet - 1, row, col);
        }

        /// <summary>The texts of the area's cells on the current sheet, joined by spaces.</summary>
        public object get_AreaData(int col1, int row1, int col2, int row2)
        {
            var parts = new List<string>();
            for (int row = row1; row <= row2; row++)
                for (int col = col1; col <= col2; col++)
                    if (GetText(currentSheet, row, col) != "")
                        parts.Add(GetText(currentSheet, row, col));
            return string.Join(" ", parts);
        }

        /// <summary>Puts the value in the area's first cell and clears the others.</summary>
        public void set_AreaData(int col1, int row1, int col2, int row2, object value)
        {
            for (int row = row1; row <= row2; row++)
                for (int col = col1; col <= col2; col++)
                    SetText(currentSheet, row, col, row == row1 && col == col1 && value != null ? value.ToString() : null);
        }

        private readonly Dictionary<int, byte[]> images = new Dictionary<int, byte[]>();
        private readonly Dictionary<Tuple<int, int, int>, int> cellImages = new Dictionary<Tuple<int, int, int>, int>();

        public bool WorkbookReadonly { get; set; }

        public int GetTotalSheets() => SheetCount;

        public string GetSheetLabel(int sheet) => "Sheet" + (sheet + 1);

        public bool IsSheetVisible(int sheet) => true;

        /// <summary>The number of rows of a sheet: one past the last row that has text.</summary>
        public int GetRows(int sheet) => texts.Keys.Where(k => k.Item1 == sheet).Select(k => k.Item2 + 1).DefaultIfEmpty(1).Max();

        // How the grid is drawn; nothing is drawn here.
        public void ShowTopLabel(int show, int sheet) { }
        public void ShowSideLabel(int show, int sheet) { }
        public void ShowGridLine(int show, int sheet) { }
        public void ShowSheetLabel(int show, int sheet) { }

        /// <summary>Keeps the picture file's bytes; the index that names it, or -1 when it cannot be read.</summary>
        public int AddImage(string file)
        {
            try
            {
                int index = images.Count == 0 ? 0 : images.Keys.Max() + 1;
                images[index] = System.IO.File.ReadAllBytes(file);
                return index;
            }
            catch (System.IO.IOException)
            {
                return -1;
            }
        }

        public void DeleteImage(int index) => images.Remove(index);

        public void SetCellImage(int col, int row, int sheet, int index, int style, int halign, int valign)
        {
            cellImages[Tuple.Create(sheet, row, col)] = index;
        }

        /// <summary>Reads what SaveData wrote, as Base64.</summary>
        public void ReadFromBase64Str(string data)
        {
            texts.Clear();
            foreach (var line in Encoding.UTF8.GetString(Convert.FromBase64String(data)).Split('\n'))
            {
                var match = Regex.Match(line, @"^(\d+),(\d+),(\d+)=(.*)$");
                if (match.Success)
                    SetText(int.Parse(match.Groups[1].Value), int.Parse(match.Groups[2].Value), int.Parse(match.Groups[3].Value), match.Groups[4].Value);
            }
            SheetCount = Math.Max(1, texts.Keys.Select(k => k.Item1 + 1).DefaultIfEmpty(1).Max());
        }

        /// <summary>Writes every sheet as a sheet of an .xls workbook.</summary>
        public void ExportExcelFile(string file)
        {
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            for (int sheet = 0; sheet < SheetCount; sheet++)
            {
                var grid = book.CreateSheet(GetSheetLabel(sheet));
                foreach (var cell in texts.Where(c => c.Key.Item1 == sheet))
                {
                    var row = grid.GetRow(cell.Key.Item2) ?? grid.CreateRow(cell.Key.Item2);
                    row.CreateCell(cell.Key.Item3).SetCellValue(cell.Value);
                }
            }
            using (var stream = System.IO.File.Create(file))
                book.Write(stream);
        }

        /// <summary>The sheets sent to the printer, a device not to be had: only counted.</summary>
        public List<int> PrintedSheets { get; } = new List<int>();

        public void PrintSheet(int preview, int sheet) => PrintedSheets.Add(sheet);

        /// <summary>The grid's content as text, one "sheet,row,col=text" line per cell; the format number is not used here.</summary>
        public byte[] SaveData(int format)
        {
            var text = new StringBuilder();
            foreach (var cell in texts.OrderBy(c => c.Key))
                text.Append(cell.Key.Item1).Append(',').Append(cell.Key.Item2).Append(',').Append(cell.Key.Item3).Append('=').Append(cell.Value).Append('\n');
            return Encoding.UTF8.GetBytes(text.ToString());
        }
    }
}
