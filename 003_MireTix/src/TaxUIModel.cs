namespace TaxUIModel
{
    /// <summary>
    /// State of the filing client's print run.
    /// </summary>
    public static class TdpsClient
    {
        /// <summary>
        /// Set while every form of a return is being printed at once; a cancelled print dialog
        /// then ends without a message.
        /// </summary>
        public static bool isSelectAllForm;
    }

    /// <summary>
    /// Custom formulas of the income tax forms.
    /// </summary>
    public static class FormulaLoadCS_STY
    {
        /// <summary>
        /// Form 15 (SD_15): the cell that takes the chosen item's name, and its formula. Kind 1, the
        /// deduction code picker, writes the name into the cell it was opened on, as text: row and
        /// col stay and the formula is empty.
        /// </summary>
        public static void Formula_SD_15(int kind, ref int row, ref int col, ref string formula)
        {
            formula = "";
        }
    }
}
