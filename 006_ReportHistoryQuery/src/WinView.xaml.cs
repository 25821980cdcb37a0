/*
 * Shows one saved tax return, read-only, in a Cell control and stamps a QR code of its key details
 * onto it. The constructor copies the DataTable and takes the base64 workbook from the SBBWJ
 * column of its first row. Window_Loaded loads that workbook, lists its visible sheets in
 * SheetList and chooses a QR position from the form code in sbzlcode. SetSBCGInfo decides whether
 * a code is drawn; SetQRCodeInCell builds its text, renders a bitmap to a temp file and inserts
 * it. The remaining handlers switch sheets, export to Excel, print, and drive the custom window
 * buttons and dragging.
 */
using PersonalIncomeTaxDataBackup;
using AxCELL50Lib;
using ReportHistoryQuery;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ReportHistoryQuery
{
    //封装单个sheet，方便装在ListBox中
    public class sheetMode
    {
        /// <summary>
        /// Workbook sheet index kept as text; the click handler parses it back to select the sheet.
        /// </summary>
        public string num { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// WinView.xaml 的交互逻辑
    /// </summary>
    public partial class WinView : HandyControl.Controls.BlurWindow
    {
        /// <summary>
        /// Private copy of the caller's rows; only row 0 is read, for the workbook and the QR
        /// details.
        /// </summary>
        DataTable DetailDt;
        /// <summary>
        /// Temporary bitmap path, rewritten for each QR code and deleted once it is inserted.
        /// </summary>
        string QrCodeFilename = "";
        string dirPath = "";
        string NSRMC = "";//纳税人名称
        string NSRSBH = "";//纳税人识别号
        string SBBWJ = "";//申报报文件，申报表的申报表文件
        /// <summary>
        /// Mirror of the visible sheets added to SheetList, in workbook order.
        /// </summary>
        List<sheetMode> SheetNameDataList = new List<sheetMode>();
        public WinView(string nsrmc, string nsrsbh, string _dirPath, DataTable dt)
        {
            InitializeComponent();
            CellRegister.Regist(axCell1);
            this.dirPath = _dirPath;
            // The temp folder sits in the folder holding _dirPath: D:\a\b.db gives D:\a\temp and
            // the bitmap D:\a\temp\Qrimg.bmp.
            if (!Directory.Exists(Path.GetDirectoryName(dirPath) + "\\temp"))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(dirPath) + "\\temp");
            }
            QrCodeFilename = string.Format("{0}\\Qrimg.bmp", Path.GetDirectoryName(dirPath) + "\\temp");
            NSRMC = nsrmc;
            NSRSBH = nsrsbh;
            DetailDt = new DataTable();
            // Copy keeps the view independent of later changes to dt. The table needs at least one
            // row, since row 0 is read here and in Window_Loaded.
            DetailDt = dt.Copy();
            SBBWJ = DetailDt.Rows[0]["SBBWJ"].ToString();
            this.WindowState = WindowState.Maximized;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //文件加载
            SheetNameDataList.Clear();
            SheetList.Items.Clear();
            // The workbook comes entirely from the base64 text in row 0; nothing is opened from
            // disk.
            axCell1.ReadFromBase64Str(SBBWJ);
            for (int i = 0; i < axCell1.GetTotalSheets(); i++)//获得sheet总表
            {
                axCell1.ShowTopLabel(0, i);//设置“表格是否显示行表头”
                axCell1.ShowSideLabel(0, i);//设置“表格是否显示列表头”
                axCell1.ShowGridLine(0, i);//设置“是否显示灰色网格线”
                axCell1.ShowSheetLabel(0, i);//设置“是否显示sheet声明标示（用于多sheet工作簿）”
                axCell1.WorkbookReadonly = true;
                // Hidden sheets are skipped here and when printing, so num keeps the real index
                // and may have gaps: with sheet 1 hidden the list holds 0, 2, 3.
                if (axCell1.IsSheetVisible(i))
                {
                    sheetMode _Mode = new sheetMode();
                    _Mode.Name = axCell1.GetSheetLabel(i);
                    _Mode.num = i.ToString();
                    SheetNameDataList.Add(_Mode);
                    SheetList.Items.Add(_Mode);
                }
            }
            //页面上置标签显示
            switch (DetailDt.Rows[0]["sbzlcode"].ToString())
            {
                case "10101"://增值税一般纳税人申报表
                    SetSBCGInfo(1, 12, 56, 0, 43, 1, axCell1);
                    // This loop runs from the second sheet to the last one; sheet 0 is set above.
                    for (int j = 1; j < axCell1.GetTotalSheets(); j++)
                    {
                        if (axCell1.IsSheetVisible(j))
                            SetSBCGInfo(1, 100, axCell1.GetRows(j) - 2, j, 100, 100, axCell1);
                    }
                    break;
                case "10102"://增值税小规模纳税人申报表
                    SetSBCGInfo(1, 5, 35, 0, 13, 1, axCell1);
                    break;
                case "10302"://消费税（卷烟批发）申报表
                    // The row is GetRows(0) - 1, so on a sheet of 30 rows the code goes to row 29.
                    SetSBCGInfo(1, 3, axCell1.GetRows(0) - 2, 0, 1, axCell1.GetRows(0) - 1, axCell1);
                    break;
                case "10303"://消费税(白酒生产企业)从量计征申报表
                    SetSBCGInfo(1, 3, axCell1.GetRows(0) - 2, 0, 6, 1, axCell1);
                    break;
                case "10304"://消费税(白酒生产企业)从价计征申报表
                    SetSBCGInfo(1, 3, axCell1.GetRows(0) - 2, 0, 1, axCell1.GetRows(0) - 1, axCell1);
                    break;
                case "10305"://烟类消费税从量计征申报表
                    SetSBCGInfo(1, 5, axCell1.GetRows(0) - 2, 0, 1, axCell1.GetRows(0) - 1, axCell1);
                    break;
                case "10306"://电池从量计征申报表
                    SetSBCGInfo(1, 3, axCell1.GetRows(0) - 2, 0, 1, axCell1.GetRows(0) - 1, axCell1);
                    break;
                case "10307"://涂料从量申报表
                    break;
                case "10308"://溶剂油技术附表
                    break;
                case "10309"://普通油、润滑油技术附表
                    SetSBCGInfo(1, 5, axCell1.GetRows(2) - 2, 2, 7, 1, axCell1);
                    SetSBCGInfo(1, 7, axCell1.GetRows(1) - 2, 1, 1, axCell1.GetRows(1) - 1, axCell1);
                    break;
                case "10401"://城市维护建设税印花税申报表
                    SetSBCGInfo(1, 3, axCell1.GetRows(0) - 1, 0, 6, 1, axCell1);
                    break;
                case "10402"://房产税申报表
                    SetSBCGInfo(1, 3, 38, 0, 6, 1, axCell1);
                    break;
                case "10403"://房产税税源明细表
                    SetSBCGInfo(1, 4, 53, 0, 9, 1, axCell1);
                    break;
                case "10404"://城镇土地使用税申报表
                    SetSBCGInfo(1, 3, 28, 0, 6, 1, axCell1);
                    break;
                case "10405"://城镇土地使用税税源明细
                    SetSBCGInfo(1, 4, 27, 0, 8, 1, axCell1);
                    break;
                case "10406"://耕地占用税申报表
                    SetSBCGInfo(1, 4, 39, 0, 7, 1, axCell1);
                    break;
                case "10407"://资源税税源明细表
                    SetSBCGInfo(1, 4, 36, 0, 8, 1, axCell1);//"原矿资源税税额"单元格的所在行，B2单元格所在行
                    SetSBCGInfo(1, 100, axCell1.GetRows(1) - 2, 1, 100, 100, axCell1);
                    break;
                case "10408"://车船税申报表
                    SetSBCGInfo(1, 4, 55, 0, 7, 1, axCell1);
                    break;
                case "10409"://车船税纳税及减免情况明细表
                    SetSBCGInfo(1, 4, 29, 0, 10, 1, axCell1);
                    break;
                case "10410"://车辆购置税申报表
                    // This form places its code on sheet 3, column 1, row 24.
                    SetSBCGInfo(1, 4, 23, 3, 1, 24, axCell1);
                    break;
                case "10411"://印花税申报表
                    break;
                case "10412"://烟叶税
                    break;
                case "10419"://环境保护税目减征明细表
                    SetSBCGInfo(1, 5, 23, 0, 15, 1, axCell1);
                    break;
                case "10420"://环境保护税排污费申报表
                    SetSBCGInfo(1, 5, 23, 0, 15, 1, axCell1);
                    break;
                case "10421"://环境保护税费污源明细表
                    SetSBCGInfo(1, 5, 23, 0, 15, 1, axCell1);
                    break;
                case "10422"://非居民企业所得税季度申报表
                    SetSBCGInfo(1, 3, 48, 0, 6, 1, axCell1);
                    break;
                case "10423"://非居民企业所得年度申报表
                    // Placed on sheet 3, column 4, row 1.
                    SetSBCGInfo(100, 100, 100, 3, 4, 1, axCell1);
                    break;
                case "10431"://扣缴城建税教育费附加年度申报表
                    SetSBCGInfo(1, 3, axCell1.GetRows(0) - 1, 0, 6, 1, axCell1);
                    break;
                case "10424"://中华人民共和国居民企业所得税年度纳税申报表
                    SetSBCGInfo(1, 3, 30, 0, 6, 1, axCell1);
                    break;
                case "12101"://企业改组改制土地增值税清算申报表（房企）
                    break;
                case "19801"://土地增值税减免税申报表
                    SetSBCGInfo(1, 5, axCell1.GetRows(0) - 1, 0, 10, 1, axCell1);
                    break;
                case "19802"://土地增值税代扣代缴情况报告表
                    SetSBCGInfo(1, 5, axCell1.GetRows(0) - 1, 0, 10, 1, axCell1);
                    break;
                case "19803"://土地增值税预征情况明细表
                    SetSBCGInfo(1, 5, axCell1.GetRows(0) - 1, 0, 10, 2, axCell1);
                    break;
                case "10501"://自产原油、天然气资源税从价计征纳税人月份计算表
                    SetSBCGInfo(1, 2, axCell1.GetRows(0) - 1, 0, 8, 1, axCell1);
                    break;
                case "19804"://土地增值税纳税申报表（一）
                    // Of these ten calls only those for sheets 0 and 3 produce a code; the rest
                    // pass through SetSBCGInfo without effect.
                    SetSBCGInfo(1, 5, axCell1.GetRows(0) - 2, 0, 10, 1, axCell1);
                    SetSBCGInfo(1, 3, axCell1.GetRows(0) - 2, 1, 10, 1, axCell1);
                    SetSBCGInfo(1, 4, axCell1.GetRows(0) - 2, 2, 10, 1, axCell1);
                    SetSBCGInfo(1, 7, axCell1.GetRows(0) - 2, 3, 10, 1, axCell1);
                    SetSBCGInfo(1, 7, axCell1.GetRows(0) - 2, 4, 10, 1, axCell1);
                    SetSBCGInfo(1, 8, axCell1.GetRows(5) - 2, 5, 10, 1, axCell1);
                    SetSBCGInfo(1, 8, axCell1.GetRows(6) - 2, 6, 10, 1, axCell1);
                    SetSBCGInfo(1, 8, axCell1.GetRows(7) - 2, 7, 10, 1, axCell1);
                    SetSBCGInfo(1, 8, axCell1.GetRows(8) - 2, 8, 10, 1, axCell1);
                    SetSBCGInfo(1, 8, axCell1.GetRows(9) - 2, 9, 10, 1, axCell1);
                    break;
                case "19805"://土地增值税纳税申报表（二）
                    SetSBCGInfo(1, 5, axCell1.GetRows(0) - 1, 0, 10, 2, axCell1);
                    break;
                case "19806"://高新技术企业优惠情况及明细表
                    SetSBCGInfo(1, 4, 42, 0, 13, 1, axCell1);
                    break;
                case "10104"://增值税预缴税款表
                    SetSBCGInfo(1, 12, 56, 0, 43, 1, axCell1);
                    break;
                case "10105"://固定资产进项税额抵扣情况表
                    SetSBCGInfo(1, 5, 38, 0, 13, 1, axCell1);
                    break;
                case "10106"://增值税减免税申报明细表
                    SetSBCGInfo(1, 4, 36, 0, 8, 1, axCell1);
                    break;
                case "19701":// 土地增值税预征税款计算及缴纳情况申报表
                    SetSBCGInfo(1, 5, 22, 0, 13, 1, axCell1);
                    break;
                case "19811"://土地增值税清算申报表
                    SetSBCGInfo(1, 5, axCell1.GetRows(0) - 2, 0, 10, 1, axCell1);
                    SetSBCGInfo(1, 3, axCell1.GetRows(1) - 2, 1, 10, 1, axCell1);
                    SetSBCGInfo(1, 4, axCell1.GetRows(2) - 2, 2, 10, 1, axCell1);
                    break;
                case "19812"://土地增值税预征核定情况报告表
                    SetSBCGInfo(1, 5, axCell1.GetRows(0) - 1, 0, 10, 2, axCell1);
                    break;
                case "19813":// 土地增值税预征随土地增值税清算情况报告表
                    SetSBCGInfo(1, 5, 42, 0, 13, 1, axCell1);
                    break;
                case "19814"://土地增值税清算后补缴申请表
                    SetSBCGInfo(1, 4, 49, 0, 13, 1, axCell1);
                    break;
                case "19815":// 土地增值税清算后补偿申请表
                    SetSBCGInfo(1, 4, 48, 0, 13, 1, axCell1);
                    break;
                case "19816":// 以转让房地产土地增值税清算审核情况表
                    SetSBCGInfo(1, 4, axCell1.GetRows(0) - 1, 0, 13, 1, axCell1);
                    break;
                case "19817":// 以转让土地使用权土地增值税清算审核情况表
                    SetSBCGInfo(1, 4, axCell1.GetRows(0) - 1, 0, 8, 1, axCell1);
                    break;
            }
            // Ends on the first sheet so the window opens at the start of the return.
            axCell1.SetCurSheet(0);
        }
        /// <summary>
        /// 设置页面上的标签
        /// </summary>
        protected void SetSBCGInfo(int lshCol, int dymmCol, int row, int sheet, int ewmCol, int ewmRow, AxCell _cell)
        {
            AxCell cell = _cell;
            if (cell != null)
            {
                // Nothing is drawn when DYMM in row 0 is empty, or for any sheet but 0 or 3. Only
                // sheet, ewmCol and ewmRow reach SetQRCodeInCell, and SBSE must parse as a double
                // in the current culture or double.Parse throws.
                if (!string.IsNullOrEmpty(DetailDt.Rows[0]["DYMM"].ToString()))
                {
                    //申报表原样
                    if (sheet == 0 || sheet == 3)
                        SetQRCodeInCell(DetailDt.Rows[0]["SBZLMC"].ToString(), double.Parse(DetailDt.Rows[0]["SBSE"].ToString()), DetailDt.Rows[0]["SSQQ1"].ToString(), DetailDt.Rows[0]["SSQZ"].ToString(), DetailDt.Rows[0]["SBLSH"].ToString(), ewmCol, ewmRow, sheet, _cell);
                }
            }
        }
        /// <summary>
        /// 二维码生成
        /// </summary>
        /// <param name="bbmc">报表名称</param>
        /// <param name="sbse">税额</param>
        /// <param name="ssqq">开始时间</param>
        /// <param name="ssqz">结束时间</param>
        /// <param name="sblsh">申报流水号</param>
        protected int SetQRCodeInCell(string bbmc, double sbse, string ssqq, string ssqz, string sblsh, int col, int row, int sheet, AxCell axcell)
        {
            // Renders a 200×200 QR bitmap to QrCodeFilename, loads it into the control and anchors
            // it at col and row on the given sheet.
            DotNetBarcode barcode = new DotNetBarcode();
            barcode.Type = DotNetBarcode.Types.QRCode;
            //二维码显示内容格式拼装
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendFormat("纳税人名称：{0}\n", NSRMC);
            builder.AppendFormat("纳税人识别号：{0}\n", NSRSBH);
            builder.AppendFormat("申报表名称：{0}\n", bbmc);
            builder.AppendFormat("申报所属期：{0}-{1}\n", ssqq, ssqz);
            // Example: 1234.5 prints as 1,234.50 and 0 as .00, because the pattern has no required
            // integer digit; InvariantCulture fixes comma as group and period as decimal
            // separator.
            builder.AppendFormat("应（补）退税额：{0}元\n", sbse.ToString("#,#.00", CultureInfo.InvariantCulture));
            builder.AppendFormat("申报流水号：{0}", sblsh);
            string content = builder.ToString();
            int t = 0;
            try
            {
                barcode.Save(content, QrCodeFilename, 200, 200);
                if (axcell != null)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        axcell.DeleteImage(i);
                    }
                    int idx = axcell.AddImage(QrCodeFilename);
                    // The cell image is set only when AddImage returns an index of 0 or more.
                    if (idx > -1)
                    {
                        axcell.SetCellImage(col, row, sheet, idx, 3, 2, 2);
                        t = 0;
                    }
                    else
                    {
                        t = 1;
                    }
                }
                t = 1;
                // The bitmap is removed after the control has loaded it; the next call writes the
                // same path again.
                File.Delete(QrCodeFilename);
                return t;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        #region "菜单按钮事件"
        /// <summary>
        /// 窗口状态改变
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Keeps the Max and Normal buttons in step with state changes from any source,
            // including the double-click toggle in Move and the maximized start set in the
            // constructor.
            if (this.WindowState == WindowState.Normal)
            {
                Normal.Visibility = Visibility.Collapsed;
                Max.Visibility = Visibility.Visible;
            }
            else if (this.WindowState == WindowState.Maximized)
            {
                Max.Visibility = Visibility.Collapsed;
                Normal.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 最小化
        /// </summary>
        private void Min_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// 最大化
        /// </summary>
        private void Max_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Maximized;
            this.Max.Visibility = Visibility.Collapsed;
            this.Normal.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// 还原
        /// </summary>
        private void Normal_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Normal;
            this.Normal.Visibility = Visibility.Collapsed;
            this.Max.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// 关闭窗体
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
        /// <summary>
        /// 导出Excel
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = "excel 文件|*.xls";
            if (dialog.ShowDialog() == true)
            {
                // Writes every sheet of the loaded workbook, QR images included, to the chosen
                // .xls path.
                axCell1.ExportExcelFile(dialog.FileName);
            }
        }
        /// <summary>
        /// 打印
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Asks first; on Yes each visible sheet is printed in workbook order, the same sheets
            // listed in SheetList.
            if (CustomMessageBox.ShowYesNo("确定全表打印吗?", "提示", "是", "否", MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                for (int i = 0; i < axCell1.GetTotalSheets(); i++)
                {
                    if (axCell1.IsSheetVisible(i) == true)
                    {
                        axCell1.PrintSheet(0, i);
                    }
                }
            }
        }
        /// <summary>
        /// 设置当前sheet
        /// </summary>
        private void StackPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement o = e.OriginalSource as FrameworkElement;
            // The press can land on any element inside a list item, so the logical Parent chain is
            // climbed to the element whose DataContext is that item's sheetMode.
            while (!(o.DataContext is sheetMode))
            {
                o = o.Parent as FrameworkElement;
            }
            sheetMode _sheetMode = o.DataContext as sheetMode;
            // num holds the real workbook index, so hidden sheets before it do not shift the
            // selection.
            int temp = int.Parse(_sheetMode.num);
            axCell1.SetCurSheet(temp);
        }
        #endregion
        //窗口移动
        private void Move(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles between maximized and normal; a single press drags the
            // window, and Handled stops the press from reaching further handlers.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (e.ClickCount > 1)
                {
                    this.WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
                }
                else
                {
                    this.DragMove();
                    e.Handled = true;
                }

            }
        }

    }
}
