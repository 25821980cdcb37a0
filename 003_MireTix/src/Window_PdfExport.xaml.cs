/*
 * Produces a PDF from an HTML page or sends a set of files to a printer on a background thread,
 * and closes the window when that work ends. The constructor takes the file dictionary, the export
 * path and a print flag and wires a BackgroundWorker; ReportPrint can replace the dictionary
 * afterwards. SetPrintPdf sets the folder holding print.html and starts the worker, so it must
 * come after the dictionary is final. With the flag off the worker converts print.html into a PDF
 * at the export path; with it on it shows a print dialog and prints each dictionary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Xps;
using TaxUIModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using tdpsclient.print;
using PdfWriter = iTextSharp.text.pdf.PdfWriter;
using Document = iTextSharp.text.Document;
using Rectangle = iTextSharp.text.Rectangle;
using PrintDialog = System.Windows.Forms.PrintDialog;
using MessageBox = System.Windows.MessageBox;
using iTextSharp.text.pdf;
using iTextSharp.tool.xml;


namespace MireTix
{
    /// <summary>
    /// Window_PdfExport.xaml 的交互逻辑
    /// </summary>
    public partial class Window_PdfExport : HandyControl.Controls.BlurWindow
    {
       


        /// <summary>
        /// 打印信息
        /// </summary>
        private string Message { get; set; }
        /// <summary>
        /// RunWorkerAsync throws InvalidOperationException if the worker is already busy, so
        /// SetPrintPdf should be called once per run.
        /// </summary>
        private BackgroundWorker worker;
        private bool isClose;
        /// <summary>
        /// Only the keys are read here, as the files to print; the values aren't used in this file.
        /// </summary>
        private Dictionary<string, string> htmlContentDict;
        /// <summary>
        /// Folder that must hold print.html; set by SetPrintPdf just before the worker starts.
        /// </summary>
        public string printFilePath;
        public bool PDFFileCreate;
        /// <summary>
        /// pdf保存路径
        /// </summary>
        private string exportPath;


        /// <summary>
        /// True prints through a dialog, false exports a PDF; the constructor defaults it to true.
        /// </summary>
        private bool printed;
        /// <summary>
        /// 带弹出打印界面的静默打印
        /// </summary>
        public Window_PdfExport(Dictionary<string, string> files, string exportPath,bool print=true)
        {
            InitializeComponent();
            Message="开始批量打印处理，请稍等...";
            TextBlock_Message.Text = Message;
            htmlContentDict=files;
            printed = print;
            this.exportPath = exportPath;
            worker = new BackgroundWorker();
            worker.DoWork += worker_DoWork;
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised on the thread that started the worker, so Close runs there whether the work
            // finished, failed or the dialog was cancelled.
            isClose = true;
            this.Close();
        }
        /// <summary>
        /// 批量打印
        /// </summary>
        /// <param name="htmlContent">需要打印的报表的集合,html形式</param>
        public void ReportPrint(Dictionary<string, string> htmlContent)
        {
            // Replaces the dictionary only; nothing runs until SetPrintPdf.
            htmlContentDict = htmlContent;


        }
        /// <summary>
        /// 解决打印异步问题
        /// </summary>
        /// <param name="_printDir">pdf文件的储存路径</param>
        public void SetPrintPdf(string _printDir)
        {
            printFilePath = _printDir;
            // The PDF is written to (or the files printed from) exportPath off the UI thread;
            // the window closes when the worker is done.
            worker.RunWorkerAsync(exportPath);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            //1.没选择打印的状态
            if (printed == false)
            {
                // The HTML always comes from print.html under printFilePath and goes to the worker
                // argument, which is exportPath; the bool result is discarded, so a failed
                // conversion still closes the window.
                HtmlToPDF(printFilePath + @"/print.html", e.Argument.ToString(), "");
                return;
            }

            //2.选择打印的状态
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                foreach (var key in htmlContentDict.Keys)
                {
                    // Every key goes to the one printer chosen in the dialog; only its printer
                    // name is passed on.
                    TPrint.PrintPdf(key, printDialog.PrinterSettings.PrinterName, false);
                }
            }
            else
            {
                // With isSelectAllForm set a cancel ends quietly; otherwise the message is sent to
                // the UI thread with Dispatcher.Invoke, since the worker thread can't touch the
                // window.
                if (TdpsClient.isSelectAllForm)
                    return;
                //打印取消
                this.Dispatcher.Invoke(() => { MessageBox.Show("用户取消申报表打印！"); });
            }
        }

        /// <summary>
        /// Html转Pdf
        /// </summary>
        /// <param name="htmlPath">Html文件路径</param>
        /// <param name="pdfSavePath">Pdf输出路径</param>
        /// <returns></returns>
        public bool HtmlToPDF(string htmlPath, string pdfSavePath, string printSetString)
        {
            try
            {
                // The file is decoded as GB2312; text saved in another encoding would be read with
                // wrong characters.
                string htmlText = File.ReadAllText(htmlPath, Encoding.GetEncoding("gb2312"));
                Document doc = new Document();

                // An output path that contains "A4" gives a portrait page. The rectangle runs from
                // 50 by 10 to 580 by 842 points, within A4's 595 by 842.
                doc.SetPageSize(new Rectangle(50F, 10F, pdfSavePath.Contains("A4") ? 580 : 832, pdfSavePath.Contains("A4") ? 842 : 592));
                PdfWriter writer;
                // Both branches open the output with FileMode.Create, overwriting any existing
                // file; for an A4 path the page is 580 − 50 = 530 points wide and 842 − 10 = 832
                // tall.
                if (pdfSavePath.Contains("A4"))
                {
                    writer = PdfWriter.GetInstance(doc, new FileStream(pdfSavePath, FileMode.Create));
                }
                else
                {
                    writer = PdfWriter.GetInstance(doc, new FileStream(pdfSavePath, FileMode.Create));
                    Rectangle SIZE = new Rectangle(50, 10, 832, 590);
                    // Any path without "A4" replaces the page size with a rotated rectangle whose
                    // upper y is 590 points, not the 592 set above.
                    doc.SetPageSize(SIZE.Rotate());
                }
                // Open comes after SetPageSize, since the size in effect at Open applies to the
                // first page.
                doc.Open();
                StringReader reader = new StringReader(htmlText);
                // XMLWorker parses the text as XHTML, so markup that isn't well-formed throws and
                // leads to the false return.
                XMLWorkerHelper.GetInstance().ParseXHtml(writer, doc, reader);
                // Close finishes the PDF and closes the writer's output stream.
                doc.Close();
                return true;
            }
            catch (Exception ex)
            {
               
                // Any failure, from reading the file to parsing, returns false without a message.
                return false;
            }
        }
    }
}
