/*
 * Lets the user pick a deduction item from a searchable grid and writes it into one cell of an
 * AxCell sheet. The constructor keeps the sheet, the target row and column and a form code, and
 * binds the grid to a copy of the passed list. Searching rebinds the grid to a filtered view of a
 * second copy. Choosing an item, by button or double-click, stores its DM in the cell's custom
 * property and its MC as the cell's text, then closes the window.
 */
using AxCELL50Lib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TaxUIModel;
using CustomMessageBoxWindow = PersonalIncomeTaxDataBackup.CustomMessageBox;

namespace MireTix
{
    /// <summary>
    /// Window_DeductionCode.xaml 的交互逻辑
    /// </summary>
    public partial class Window_DeductionCode : HandyControl.Controls.BlurWindow
    {
        /// <summary>
        /// Bound to the grid on open and whenever the search text is empty; it is filled once in
        /// the constructor and not changed afterwards, so it holds the same items as
        /// TaxDeductionListAll.
        /// </summary>
        ObservableCollection<TaxDeductionModel> TaxDeductionList;
        ObservableCollection<TaxDeductionModel> TaxDeductionListAll;
        AxCELL50Lib.AxCell _cell;
        /// <summary>
        /// Target cell coordinates; SelectTaxDeduction passes them by ref to the formula loader
        /// before writing the text.
        /// </summary>
        int _row;
        int _col;
        string _sbzldm;//所得税年度申报第六层的申报终了时的表格代码
        public Window_DeductionCode(List<TaxDeductionModel> list, AxCell cell,string sbzldm,int row, int col)
        {
            InitializeComponent();
            _cell = cell;
            _row = row;
            _col = col;
            _sbzldm = sbzldm;
            // Each collection copies the list's items, so later adds or removes on the caller's
            // list don't reach the grid.
            TaxDeductionList = new ObservableCollection<TaxDeductionModel>(list);
            TaxDeductionListAll = new ObservableCollection<TaxDeductionModel>(list);
            TaxDeductionDataGrid.ItemsSource = TaxDeductionList;
            TxtSearch.Focus();
        }
        #region 搜索
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            SearchTaxDeductionList();
        }
        private void SearchTaxDeductionList()
        {
            string v = TxtSearch.Text;
            if (string.IsNullOrEmpty(v))
            {
                TaxDeductionDataGrid.ItemsSource = TaxDeductionList;
            }
            else
            {
                // Filters with a case-sensitive substring match on DM, then MC, then PYDM; for
                // example "ab" matches DM "xab1" but not "AB1". A null field reached by the test
                // throws. The result is a lazy query, so it is evaluated as the grid enumerates
                // it.
                TaxDeductionDataGrid.ItemsSource = TaxDeductionListAll.Where(t => t.DM.Contains(v) || t.MC.Contains(v) || t.PYDM.Contains(v));
            }
        }
        #endregion
        #region 选择
        private void BtnSelected_Click(object sender, RoutedEventArgs e)
        {
            SelectTaxDeduction();
        }
        private void SelectTaxDeduction()
        {
            TaxDeductionModel obj = (TaxDeductionModel)TaxDeductionDataGrid.SelectedItem;
            // With nothing selected the user is told, the window stays open and the cell is left
            // unchanged.
            if (obj == null)
            {
                CustomMessageBoxWindow.Show("未确定选择项目！");
                return;
            }
            string _dm = obj.DM;
            CellProperties cp;


            // The code is read, changed and written back as the cell's CP_CUSTOM1 property, so the
            // cell carries the code while showing the name.
            cp = _cell.get_Property(this._row, this._col, CELL_PROPERTY.CP_CUSTOM1);
            cp.PropVal = _dm;
            _cell.set_Property(this._row, this._col, cp, true);
            #region 自定义读公式
            string formula = "";
            // The formula loader runs only for form code 15 and only when the cell at row 2,
            // column 16 reads "是"; because _row and _col go by ref, set_Value below writes the
            // name wherever they point after that call.
            if (_sbzldm.ToString() == "15")
            {
                if (_cell.get_Text(2, 16) == "是")
                {
                    FormulaLoadCS_STY.Formula_SD_15(1, ref _row, ref _col, ref formula);
                }
            }
            #endregion
            _cell.set_Value(_row, _col, obj.MC);
            this.Close();
        }
        private void TaxDeductionDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectTaxDeduction();
        }

        /// <summary>
        /// 清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClearCell_Click(object sender, RoutedEventArgs e)
        {
            // Only the cell text is cleared; the CP_CUSTOM1 value from an earlier selection is not
            // touched here.
            _cell.set_Value(_row, _col, "");
            this.Close();
        }
        #endregion
        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Min_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        private void Max_Click(object sender, RoutedEventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
            }
            else
            {
                this.WindowState = WindowState.Maximized;
            }
        }
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 按键检测
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without writing anything to the cell.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
        private void Title_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            this.DragMove();
        }
        private void BtnReset_Click(object sender, RoutedEventArgs e)
        {
            // An empty search text makes the search rebind the grid to the full list.
            this.TxtSearch.Text = "";
            SearchTaxDeductionList();
        }
    }
}
