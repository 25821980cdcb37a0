/*
 * Turns tabular data into a legacy .xls workbook with NPOI, in two ways. export parses a JSON
 * string and places each headData and data cell by an A1-style reference through writeCell. Header
 * cells share one bold, orange-filled, centered style, and data cells are passed no style. It then
 * sets column widths and writes the workbook to the caller's stream. exportExcel instead takes a
 * title, column names and a jagged string array, lays them out as a title row, a header row and
 * data rows, and saves the result to fileName plus ".xls". main feeds exportExcel a fixed sample,
 * while ControlType and ControlInfo are plain holders for per-cell settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using System.Text.RegularExpressions;

using System.Web;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

using LitJson;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;


namespace Tools
{
    /// <summary>
    /// Has no instance fields, so nothing carries over between calls; each export builds, fills and
    /// writes its own workbook.
    /// </summary>
    public class BuildExcelUtil
    {
        /// <summary>
        /// content must hold a sheetInfo object with sheetName and columnWidth, plus headData and
        /// data arrays. A missing key makes the LitJson indexer throw, and a non-numeric width
        /// makes int.Parse throw. Write is the last step, so in either case nothing reaches _out.
        /// </summary>
        public void export(Stream _out, string bmc, string content)
        {

            Dictionary<string, IFont> fd = new Dictionary<string, IFont>();
            Dictionary<string, ICellStyle> cs = new Dictionary<string, ICellStyle>();

            string name = "sheetName";

            // Layout of the JSON: sheetInfo holds sheet-wide settings, and headData and data are
            // lists of cells. Each cell has content, an hbh key such as "B0001" (column B, row 1)
            // and a style string.
            // LitJson throws on malformed JSON, so a bad content string fails here before any
            // workbook is built.
            JsonData json = JsonMapper.ToObject(content);

            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            // The sheet name comes from sheetInfo.sheetName in the JSON.
            ISheet sheet = hssfworkbook.CreateSheet(json["sheetInfo"]["sheetName"].ToString());

            // Created once and shared by every header cell, so a change made here restyles all of
            // them at once.
            HSSFCellStyle menuStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
            menuStyle.Alignment = HorizontalAlignment.Center;
           
            menuStyle.VerticalAlignment = VerticalAlignment.Center;

            menuStyle.FillBackgroundColor = HSSFColor.LightOrange.Index;


            // With SolidForeground the visible fill is FillForegroundColor; the background color
            // set above only matters for patterned fills.
            menuStyle.FillPattern = FillPattern.SolidForeground;

            menuStyle.FillForegroundColor = HSSFColor.LightOrange.Index;


            // A fresh font is attached first, and GetFont then returns that same font from the
            // workbook. This makes the weight and 24-point size land on it and not on the
            // workbook's default font.
            menuStyle.SetFont(hssfworkbook.CreateFont());
            menuStyle.GetFont(hssfworkbook).Boldweight = 800;
            menuStyle.GetFont(hssfworkbook).FontHeightInPoints = 24; //设置字体大小
      
            //写入标题信息
            for (int i = 0; i < json["headData"].Count; i++)
            {
                // Each headData entry needs hbh, content and style keys; reading a missing one
                // throws.
                JsonData head = json["headData"][i];

                string sid = head["hbh"].ToString();

                string scontent = head["content"].ToString();

                string[] sNewStyle = head["style"].ToString().Split(';');
                // Header cells are written before any data cells, each with the shared menuStyle.
                writeCell(sheet, sid, scontent, menuStyle);
            }
            for (int i = 0; i < json["data"].Count; i++)
            {
                JsonData cellData = json["data"][i];
                // If a data hbh repeats a header's address, writeCell reuses that cell. Its text
                // is replaced but menuStyle stays on it, because the style argument here is null.
                writeCell(sheet, cellData["hbh"].ToString(), cellData["content"].ToString(), null);
            }
            // columnWidth is a comma-separated list of widths in characters, applied to columns
            // from A onward in order.
            string[] widths = json["sheetInfo"]["columnWidth"].ToString().Split(',');
            for (int i = 0; i < widths.Length; i++)
            {
                // SetColumnWidth counts in 1/256 of a character, so a width of 35 becomes 35 * 256
                // = 8960.
                sheet.SetColumnWidth(i, int.Parse(widths[i]) * 256);
            }
            //表格信息
          

            CellRangeAddress ag = new CellRangeAddress(0, 2, 4, 4);
        
            hssfworkbook.Write(_out);
       
        }
        /// <summary>
        /// Parses hbh as an A1-style reference into zero-based indices, so "B1" gives Row 0 and Col
        /// 1. An existing row and cell are reused before new ones are created. A null style leaves
        /// the cell's current style as it is.
        /// </summary>
        private static void writeCell(ISheet sheet, string hbh, string content, ICellStyle style)
        {
            CellReference at = new CellReference(hbh);
            // The ?? keeps a row made by an earlier call, so other cells already written to that
            // row survive.
            IRow row = sheet.GetRow(at.Row) ?? sheet.CreateRow(at.Row);
            // Reusing the cell means a second write to the same address overwrites the text
            // instead of adding a cell.
            ICell cell = row.GetCell(at.Col) ?? row.CreateCell(at.Col);
            cell.SetCellValue(content);
            if (style != null)
            {
                cell.CellStyle = style;
            }
        }

        private void writeGridData(
                HSSFWorkbook workbook, Dictionary<string, IFont> fontMap
                , Dictionary<string, ICellStyle> styleMap
              ,  string sheetName, int columnCount, List<ControlInfo> controlInfos
                , List<int> rowHeights, List<int> columnWidths)
        {
            //按照指定的行和列写入数据，不包括表格以外的数据
            Regex regexGetInnerNum = new Regex(@"[A-Z]", RegexOptions.Compiled);

        }

        /// <summary>
        /// Runs exportExcel on a built-in sample. From the JSON it reads only
        /// foodInfo.columnNumber, foodInfo.columnName and the number of searchResult entries; the
        /// cell values come from the switch further down.
        /// </summary>
        public static void main(string[] args)
        {
            string json = "{\"foodInfo\":{\"fileName\":\"建设投资项目明细表\",\"sheetName\":\"建设投资项目明细表\",\"title\":\"外出填报\",\"columnNumber\":\"6\",\"columnWidth\":\"35,35,35,35,35,35\",\"columnName\":\"序号,工程或费用项目名称,建筑工程费,设备购置费,安装工程费,其他费用\"}" +
                ",\"searchResult\":[" +
                  "{\"序号\":\"1\"," +
                  "\"工程或费用项目名称\":\"建设投资\"," +
                  "\"建筑工程费\":\"\"," +
                  "\"设备购置费\":\"31011.414\"," +
                  "\"安装工程费\":\"16634.29632\"," +
                  "\"其他费用\":\"7818.4546999999993067\"," +
                  "\"资产折旧费\":\"\"," +
                  "\"实物资产\":\"\"," +
                  "\"无形资产\":\"\"," +
                  "\"其他资产\":\"\"," +
                  "\"资产类型\":\"\"," +
                  "\"IA-1\":\"0\"," +
                  "\"IA-2\":\"0\"," +
                  "\"IA-3\":\"0\"," +
                  "\"IA-4\":\"30\"," +
                  "\"IA-5\":\"0\"," +
                  "\"IA-6\":\"5\"," +
                  "\"NV-1\":\"16.95%\"," +
                  "\"NV-2\":\"15.65%\"," +
                  "\"NV-3\":\"15.81%\"," +
                  "\"NV-4\":\"13.06%\"," +
                  "\"NV-5\":\"11.50%\"," +
                  "\"NV-6\":\"序号\"," +
                  "\"NV-7\":\"序号\"," +
                  "\"NV-8\":\"序号\"," +
                  "\"NV-9\":\"序号\"," +
                  "\"NV-10\":\"序号\"," +
                  "\"NV-11\":\"序号\"," +
                  "\"NV-12\":\"序号\"," +
                  "\"NV-13\":\"序号\"," +
                  "\"NV-14\":\"序号\"," +
                  "\"NV-15\":\"序号\"," +
                  "\"NV-16\":\"序号\"," +
                  "\"NV-17\":\"序号\"," +
                  "\"NV-18\":\"序号\"," +
                  "\"NV-19\":\"序号\"," +
                  "\"NV-20\":\"序号\"," +
                  "\"NV-21\":\"序号\"," +
                  "\"NV-22\":\"序号\"," +
                  "\"NV-23\":\"序号\"," +
                  "\"NV-24\":\"序号\"," +
                  "\"NV-25\":\"序号\"," +
                  "\"NV-26\":\"序号\"" +
                 "}" +
            ",  {\"序号\":\"1\",\"工程或费用项目名称\":\"建设投资\",\"建筑工程费\":\"0\",\"设备购置费\":\"18891\",\"安装工程费\":\"5531.4\",\"其他费用\":\"5281.0\",\"资产折旧费\":\"29703.4\",\"实物资产\":\"5996.1\",\"无形资产\":\"4210.8\",\"其他资产\":\"1850.7\",\"资产类型\":\"序号\",\"IA-1\":\"0\",\"IA-2\":\"0\",\"IA-3\":\"0\",\"IA-4\":\"30\",\"IA-5\":\"0\",\"IA-6\":\"5\",\"NV-1\":\"16.95%\",\"NV-2\":\"15.65%\",\"NV-3\":\"15.81%\",\"NV-4\":\"13.06%\",\"NV-5\":\"11.50%\",\"NV-6\":\"0.11929966\",\"NV-7\":\"0.14988051\",\"NV-8\":\"16241.8304\",\"NV-9\":\"896.3\",\"NV-10\":\"0\",\"NV-11\":\"930.7\",\"NV-12\":\"1236.2462081\",\"NV-13\":\"1414.5152081\",\"NV-14\":\"1633.1390000\",\"NV-15\":\"1469.5677418\",\"NV-16\":\"1114.3553092\",\"NV-17\":\"820.0544998\",\"NV-18\":\"604.8320773\",\"NV-19\":\"444.0406723\",\"NV-20\":\"322.5622325\",\"NV-21\":\"223.5572888\",\"NV-22\":\"140.3257661\",\"NV-23\":\"69.3832124\",\"NV-24\":\"8.9589849\",\"NV-25\":\"25.9400741\",\"NV-26\":\"77.3009451\"},{\"序号\":\"1\",\"工程或费用项目名称\":\"建设投资\",\"建筑工程费\":\"0\",\"设备购置费\":\"12120.414\",\"安装工程费\":\"11102.89632\",\"其他费用\":\"262.4546999\",\"资产折旧费\":\"23485.7610199\",\"实物资产\":\"6171.5610199\",\"无形资产\":\"4917.84\",\"其他资产\":\"1811.16\",\"资产类型\":\"序号\",\"IA-1\":\"0\",\"IA-2\":\"0\",\"IA-3\":\"0\",\"IA-4\":\"30\",\"IA-5\":\"0\",\"IA-6\":\"5\",\"NV-1\":\"16.95%\",\"NV-2\":\"15.65%\",\"NV-3\":\"15.81%\",\"NV-4\":\"13.06%\",\"NV-5\":\"11.50%\",\"NV-6\":\"0.11929966\",\"NV-7\":\"0.14988051\",\"NV-8\":\"16241.8304\",\"NV-9\":\"601.40769178\",\"NV-10\":\"0\",\"NV-11\":\"601.40769178\",\"NV-12\":\"1028.1979782\",\"NV-13\":\"1142.3306263\",\"NV-14\":\"1266.0263394\",\"NV-15\":\"1140.3294878\",\"NV-16\":\"872.32596277\",\"NV-17\":\"883.51419868\",\"NV-18\":\"647.92825481\",\"NV-19\":\"544.43633039\",\"NV-20\":\"398.92793572\",\"NV-21\":\"301.94704894\",\"NV-22\":\"200.52201057\",\"NV-23\":\"63.03597143\",\"NV-24\":\"36.92379\"}]" +
            "}";
            JsonData js = JsonMapper.ToObject(json);

            JsonData rowF = js["foodInfo"];
            // columnNumber ("6" in the sample) sizes both the width array and every data row.
            int rowCount = rowF["columnNumber"].ToInt();
            int[] iwidth = new int[rowCount];
            for (int i = 0; i < rowCount; i++)
            {
                // Fixed widths by column position: for six columns this yields {5, 30, 18, 30, 18,
                // 18}, and any seventh or later column gets 10.
                switch (i)
                {
                    case 0:
                        iwidth[i] = 5;
                        break;
                    case 1:
                        iwidth[i] = 30;
                        break;
                    case 2:
                        iwidth[i] = 18;
                        break;
                    case 3:
                        iwidth[i] = 30;
                        break;
                    case 4:
                        iwidth[i] = 18;
                        break;
                    case 5:
                        iwidth[i] = 18;
                        break;
                    default:
                        iwidth[i] = 10;
                        break;
                }
            }
            // Splitting on commas gives six names in the sample, matching columnNumber.
            // exportExcel indexes this array by column, so it needs at least that many entries.
            string[] columnNames = (rowF["columnName"]).ToString().Split(',');

            // One data row per searchResult entry, three in the sample.
            string[][] data=new string[js["searchResult"].Count][];
            for (int i = 0; i < js["searchResult"].Count; i++)
            {
                JsonData rowP = js["searchResult"][i];
                data[i] = new string[rowCount];
                // Rows 0 to 2 are replaced by fixed six-value arrays. Any later row keeps the
                // all-null array made above, which exportExcel writes as empty cells.
                switch (i)
                {
                    case 0:
                        data[i] = new string[] { "1", "建设投资", "0", "31011.414", "16634.296320000000", "7818.4546999999993067" };
                        break;
                    case 1:
                        data[i] = new string[] { "1", "建设投资", "0", "18891", "5531.400000000000", "5281.0" };
                        break;
                    case 2:
                        data[i] = new string[] { "1", "建设投资", "0", "12120.414", "11102.896320000000", "262.45469990000" };
                        break;
                }
            }

            // Sheet, title and file name are the same string, so the output is written to the
            // working directory as that name plus ".xls".
            exportExcel("建设投资项目明细表", "建设投资项目明细表","建设投资项目明细表", rowCount, iwidth, columnNames, data);
        }
        /// <summary>
        /// Lays out row 0 as the title in column A, row 1 as the column headers and dataList[i] in
        /// row i + 2, then sets widths and saves. columnName and every dataList row need at least
        /// columnNumber entries, or indexing throws.
        /// </summary>
        public static void exportExcel(string sheetName, string titleName,string fileName, int columnNumber, int[] columnWidth, string[] columnName, string[][] dataList)
        {
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet = hssfworkbook.CreateSheet(sheetName);
            // Header style: centered both ways, with hair-thin turquoise borders on all four sides
            // and a solid turquoise fill.
            HSSFCellStyle columnHeadStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
            columnHeadStyle.Alignment = HorizontalAlignment.Center;
            columnHeadStyle.VerticalAlignment = VerticalAlignment.Center;
            columnHeadStyle.BorderTop = BorderStyle.Hair;
            columnHeadStyle.BorderRight = BorderStyle.Hair;
            columnHeadStyle.BorderBottom = BorderStyle.Hair;
            columnHeadStyle.BorderLeft = BorderStyle.Hair;

            columnHeadStyle.TopBorderColor = HSSFColor.LightTurquoise.Index;
            columnHeadStyle.BottomBorderColor = HSSFColor.LightTurquoise.Index;
            columnHeadStyle.LeftBorderColor = HSSFColor.LightTurquoise.Index;
            columnHeadStyle.RightBorderColor = HSSFColor.LightTurquoise.Index;

            columnHeadStyle.FillBackgroundColor = HSSFColor.LightTurquoise.Index;
            columnHeadStyle.FillForegroundColor = HSSFColor.LightTurquoise.Index;
            columnHeadStyle.FillPattern = FillPattern.SolidForeground;
            columnHeadStyle.SetFont(hssfworkbook.CreateFont());

            // Body style: the same hair-thin turquoise borders, centered horizontally, no fill.
            HSSFCellStyle cellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
            cellStyle.BorderTop = BorderStyle.Hair;
            cellStyle.BorderRight = BorderStyle.Hair;
            cellStyle.BorderBottom = BorderStyle.Hair;
            cellStyle.BorderLeft = BorderStyle.Hair;
            cellStyle.TopBorderColor = HSSFColor.LightTurquoise.Index;
            cellStyle.BottomBorderColor = HSSFColor.LightTurquoise.Index;
            cellStyle.LeftBorderColor = HSSFColor.LightTurquoise.Index;
            cellStyle.RightBorderColor = HSSFColor.LightTurquoise.Index;

            cellStyle.Alignment = HorizontalAlignment.Center;
            IDataFormat format = hssfworkbook.CreateDataFormat();

            // "@" is Excel's text format code, so these cells are formatted as text.
            cellStyle.DataFormat = format.GetFormat("@");

            #region 初始化表格（表格题头行高，标题行宽，footer行高度，设置单元格内容居中）
            IRow titleRow = sheet.CreateRow(0);
            // The title sits only in the first cell of row 0; nothing is merged across the
            // columns.
            titleRow.CreateCell(0).SetCellValue(titleName);

            //给头部统计行单元格设置格式
            if (dataList.Length > 0)
            {
                // Creates rows 1 through dataList.Length, each with columnNumber cells in
                // cellStyle. The header and data loops below then call CreateRow again on these
                // same row numbers.
                for (int i = 1; i <= dataList.Length; i++)
                {
                    IRow row = sheet.CreateRow(i);
                    for (int k = 0; k < columnNumber; k++)
                    {
                        ICell cell = row.CreateCell(k);
                        cell.CellStyle = cellStyle;
                    }
                }
            }
            #endregion


            #region 设置列表中的第一行列头
                // Row 1 holds one header per column, taken from columnName by position, in
                // columnHeadStyle.
                IRow row1 = sheet.CreateRow(1);
                for (int colnum = 0; colnum < columnNumber; colnum++)
                {
                    ICell cell = row1.CreateCell(colnum);
                    cell.CellStyle = columnHeadStyle;

                    cell.SetCellValue(columnName[colnum]);
                }
                #endregion
                //写入二维数据
                for (int i = 0; i < dataList.Length; i++)
                {
                    // Data start at row 2, below the title and header, so three data rows fill
                    // rows 2, 3 and 4.
                    IRow row = sheet.CreateRow(i + 2);
                    for (int j = 0; j < columnNumber; j++)
                    {
                        ICell cell = row.CreateCell(j);
                        cell.CellStyle = cellStyle;
                        // A null or empty value becomes an empty string cell, so it never reaches
                        // the conversion below.
                        if (dataList[i][j] == null || dataList[i][j] == "")
                        {
                            cell.SetCellValue("");
                        }
                        else
                        {
                            // Columns 0 to 2 stay as text, while from column 3 on the value passes
                            // through DataConvert.ConvertStringDouble before it is set. In sample
                            // row 0, "0" in column 2 is set as the text "0", and "31011.414" in
                            // column 3 goes through the conversion.
                            if(j>2)
                            cell.SetCellValue(DataConvert.ConvertStringDouble(dataList[i][j]));
                            else cell.SetCellValue((dataList[i][j]));
                        }
                    }
                }

                #region 设置表格列宽
                // Widths apply only when exactly one is given per column; otherwise every column
                // keeps its default width. Each width is in characters, multiplied by 256 for
                // NPOI's unit.
                if (columnNumber == columnWidth.Length)
                {
                    for (int i = 0; i < columnNumber; i++)
                    {
                        sheet.SetColumnWidth(i, columnWidth[i] * 256);
                    }
                }
                #endregion

            // FileMode.Create overwrites any existing file of that name.
            using (FileStream file = new FileStream(fileName + ".xls", FileMode.Create))
            {
                // The using block closes the file once Write returns, even if Write throws.
                hssfworkbook.Write(file);
            }
        }

        /// <summary>
        /// Describes one cell: its row and column numbers, the A1-style hbh text, content, and
        /// formatting flags and strings. Each field is exposed through a get/set or is/set pair
        /// with no checks or conversion, and every field starts at its default (null, 0 or false).
        /// </summary>
        private class ControlType
        {
            private int rowNumber;
            private int columnNumber;
            private string content;
            private string hbh;
            private bool merged;
            private string style;
            private string fontSize;
            private string color;
            private string align;
            private bool bold;
            private bool fullRow;
            private bool fullLine;
            private bool used;
            private bool head;
            private string backgroundColor;
            private string cellType;

            public string getContent()
            {
                return content;
            }

            public void setContent(string content)
            {
                this.content = content;
            }

            public string getHbh()
            {
                return hbh;
            }

            public void setHbh(string hbh)
            {
                this.hbh = hbh;
            }

            public bool isMerged()
            {
                return merged;
            }

            public void setMerged(bool merged)
            {
                this.merged = merged;
            }

            public bool isBold()
            {
                return bold;
            }

            public void setBold(bool bold)
            {
                this.bold = bold;
            }

            public bool isFullRow()
            {
                return fullRow;
            }

            public void setFullRow(bool fullRow)
            {
                this.fullRow = fullRow;
            }

            public bool isFullLine()
            {
                return fullLine;
            }

            public void setFullLine(bool fullLine)
            {
                this.fullLine = fullLine;
            }

            public bool isUsed()
            {
                return used;
            }

            public void setUsed(bool used)
            {
                this.used = used;
            }

            public string getStyle()
            {
                return style;
            }

            public void setStyle(string style)
            {
                this.style = style;
            }

            public bool isHead()
            {
                return head;
            }

            public void setHead(bool head)
            {
                this.head = head;
            }

            public string getFontSize()
            {
                return fontSize;
            }

            public void setFontSize(string fontSize)
            {
                this.fontSize = fontSize;
            }

            public string getColor()
            {
                return color;
            }

            public void setColor(string color)
            {
                this.color = color;
            }

            public int getRowNumber()
            {
                return rowNumber;
            }

            public void setRowNumber(int rowNumber)
            {
                this.rowNumber = rowNumber;
            }

            public int getColumnNumber()
            {
                return columnNumber;
            }

            public void setColumnNumber(int columnNumber)
            {
                this.columnNumber = columnNumber;
            }

            public string getAlign()
            {
                return align;
            }

            public void setAlign(string align)
            {
                this.align = align;
            }

            public string getBackgroundColor()
            {
                return backgroundColor;
            }

            public void setBackgroundColor(string backgroundColor)
            {
                this.backgroundColor = backgroundColor;
            }

            public string getCellType()
            {
                return cellType;
            }

            public void setCellType(string cellType)
            {
                this.cellType = cellType;
            }
        }

        /// <summary>
        /// Wraps a single list of ControlType entries. The list is null until setControlList is
        /// called, and getControlList hands back the same list object it holds.
        /// </summary>
        private class ControlInfo {
            private List<ControlType> controlList;

            public List<ControlType> getControlList()
            {
                return controlList;
            }

            public void setControlList(List<ControlType> controlList)
            {
                this.controlList = controlList;
            }

        }
    }



}
