/*
 * Reads one tax figure for a declaration code from a spreadsheet control: the EW5 cell holds
 * semicolon-separated entries, and an entry YBTSE:<code> selects the calculation.
 */
using AxCELL50Lib;
using System;
using System.Linq;

namespace DalraRia
{
    public abstract class Ybtse
    {
        public static double GetYbtse(AxCell Cell, string sbzldm)
        {
            return Cell.GetCellDataByNameEx("EW5")
                .Split(';')
                .Where(row => row.ToUpper().StartsWith("YBTSE:") && row.Substring("YBTSE:".Length) == sbzldm)
                .Select(row =>
                {
                    switch (sbzldm)
                    {
                        case "YBCK":
                            // double.Parse throws if that cell text is not numeric.
                            double sl = double.Parse(Cell.CellRCToStr(17, 82, Cell.SheetCount));
                            double je = Cell.GetCellNumberByNameEx("EF37");
                            // Example: 0.13 from the row-17, column-82 cell and 1234.56 from EF37
                            // give 160.49.
                            return Math.Round(je * sl, 2);

                        default:
                            return 0;
                    }
                }).FirstOrDefault();
        }
    }
}
