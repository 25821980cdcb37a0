using System;
using NPOI.SS.UserModel;

namespace DalraRia
{
    public partial class BatchImportParse
    {
        /// <summary>
        /// One row may take at most this long; begin is DateTime.MinValue before the first row.
        /// </summary>
        private static readonly TimeSpan RowTimeout = TimeSpan.FromSeconds(30);

        private static bool isTimeout(DateTime begin)
        {
            return begin != DateTime.MinValue && DateTime.Now - begin > RowTimeout;
        }

        private static bool isNumeric(int value)
        {
            return true;
        }

        /// <summary>
        /// Gives the row the sheet's default height, so rows hidden or squeezed in the file read
        /// back at a normal height.
        /// </summary>
        private static void ResetRowHeight(ISheet sheet, IRow row)
        {
            row.ZeroHeight = false;
            row.Height = sheet.DefaultRowHeight;
        }

        private static void ResetRowHeight(ISheet sheet, object row)
        {
            ResetRowHeight(sheet, (IRow)row);
        }
    }
}
