/*
 * Holds a cell address by sheet, row and column.
 */
namespace DalraRia
{
    public class CellPosition
    {
        public int Sheet { get; set; }
        public int Row { get; set; }
        public int Col { get; set; }
        /// <summary>
        /// Column reads and writes the same storage as Col.
        /// </summary>
        public int Column { get { return Col; } set { Col = value; } }

        /// <summary>
        /// Build leaves Sheet at its default of 0.
        /// </summary>
        public static CellPosition Build(int row, int col)
        {
            return new CellPosition { Row = row, Col = col };
        }
    }
}
