/*
 * Decodes each base64 string in the array passed to the constructor into a PDF file and sends it
 * to PrintPDF, all on a background worker. The constructor starts the worker at once. bgw_DoWork
 * then prepares the print folder, deletes stale files and calls PrintPDFFromBase64 for each entry,
 * which posts progress text to TextBlock_Message through the Dispatcher. printFilePath and
 * PDFFileCreate end up describing the last file written, and the window closes itself when the
 * worker completes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Media;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Threading;

namespace TaxBrowser.Print
{
    public partial class WinPrintPdfBase64 : HandyControl.Controls.BlurWindow
    {
        private BackgroundWorker bgw;

        /// <summary>
        /// Each element must be a Dictionary&lt;string, string&gt; holding a "basecode" key;
        /// another element type or a missing key throws inside DoWork and ends the loop early.
        /// </summary>
        private JavaScriptArray httpData;
        private Dictionary<string, string> cookies;

        private string qrpayurl;

        private string pdfPreview;
        private string downOnprintdir;
        private string downpdfPath;
        private string downPdfBase;
        private string htmlDir;

        /// <summary>
        /// pdf本地存放路径
        /// </summary>
        public string printFilePath;
        /// <summary>
        /// pdf是否生成
        /// </summary>
        public bool PDFFileCreate = false;
        /// <summary>
        /// While this is false, every entry is decoded and the 12306 layout step is skipped.
        /// </summary>
        private bool xmlPrint=false;

        public WinPrintPdfBase64()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The worker starts before the window is shown, so DoWork touches the UI only through
        /// Dispatcher.Invoke.
        /// </summary>
        public WinPrintPdfBase64(JavaScriptArray bbs)
        {
            this.InitializeComponent();

            this.httpData = bbs;

            this.bgw = new BackgroundWorker();
            this.bgw.DoWork += this.bgw_DoWork;
            this.bgw.RunWorkerCompleted += this.Worker_RunWorkerCompleted;
            this.bgw.RunWorkerAsync();
        }

        /// <summary>
        /// This runs whether DoWork succeeded or threw, because e.Error is not checked, so the
        /// window always closes.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Null or empty falls back to "printpdf", so a base directory of "C:\App\" gives
        /// "C:\App\/printpdf".
        /// </summary>
        public void SetPrintPdf(string _printDir)
        {
            if (_printDir == null || _printDir == "")
            {
                _printDir = "printpdf";
            }

            this.downOnprintdir = AppDomain.CurrentDomain.BaseDirectory + "/" + _printDir;
            if (this.downOnprintdir != "" && !Directory.Exists(this.downOnprintdir))
            {
                Directory.CreateDirectory(this.downOnprintdir);
            }
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Dispatcher.Invoke(()=> {

                this.TextBlock_Message.Text = "下载pdf准备 1/5 "; 
            });
            //创建本地目录
            this.SetPrintPdf(null);
            

            // This must follow SetPrintPdf because it reads downOnprintdir.
            checkLocalFile();

            // 转html后路径
            this.htmlDir = this.downOnprintdir + "\\html\\";
            if (this.htmlDir != "" && !Directory.Exists(this.htmlDir))
            {
                Directory.CreateDirectory(this.htmlDir);
            }

            this.qrpayurl = null;

            this.pdfPreview = "";

            int num = this.httpData.Count;

            for (int i = 0; i < num; i++)
            {
                Dictionary<string, string> dictionary = (Dictionary<string, string>)(this.httpData[i]);

                if (!this.xmlPrint)
                {
                    this.PrintPDFFromBase64(dictionary["basecode"]);
                }
            }
        }

        /// <summary>
        /// GetFiles is called without a search option, so only top-level files are aged out and the
        /// pdf and html subfolders are left alone. At 10:45, for example, a file last accessed at
        /// 10:00 is deleted and one accessed at 10:20 is kept.
        /// </summary>
        private void checkLocalFile()
        {
            if (Directory.Exists(this.downOnprintdir))
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(this.downOnprintdir);

                foreach (FileInfo fileInfo in directoryInfo.GetFiles())
                {
                    if (fileInfo.LastAccessTime < DateTime.Now.AddMinutes(-30.0))
                    {
                        fileInfo.Delete();
                    }
                }
            }
        }

        private void PrintPDFFromBase64(string _pdfcode)
        {
            this.Dispatcher.Invoke(()=>this.TextBlock_Message.Text = "下载pdf 2/5 "); 

            this.downPdfBase = _pdfcode;
            // The "N" format gives 32 hex digits with no hyphens, so each call writes a new file
            // instead of overwriting one.
            this.downpdfPath = this.downOnprintdir + "\\pdf\\" + Guid.NewGuid().ToString("N") + ".pdf";

            // An empty string creates no file and only shows the failure text.
            if (this.downPdfBase.Length > 0)
            {
                if (!Directory.Exists(this.downOnprintdir + "\\pdf"))
                {
                    Directory.CreateDirectory(this.downOnprintdir + "\\pdf");
                }

                try
                {
                    Base64Stream stream = new Base64Stream(this.downPdfBase);

                    FileStream destination = File.Create(this.downpdfPath);

                    stream.CopyTo(destination);

                    // Closing flushes the decoded bytes and releases the handle before the path is
                    // handed to printing.
                    destination.Close();

                    //序列化12306小票排版
                    if (xmlPrint) new Train12306Layout().Do(this.downpdfPath);

                    // The decoded file (laid out above for a 12306 ticket) is what is printed.
                    this.printFilePath = this.downpdfPath;

                    this.PDFFileCreate = true;
                    this.Dispatcher.Invoke(()=> this.TextBlock_Message.Text = "下载pdf Ok 3/5 "); 

                    // PrintPDF runs on the worker thread, and anything it throws lands in the
                    // catch below, which shows failure even though PDFFileCreate is already true.
                    this.PrintPDF();
                }
                catch (Exception)
                {
                    this.Dispatcher.Invoke(()=> this.TextBlock_Message.Text = "下载pdf失败 3/5 "); 
                }

                return;
            }

            this.Dispatcher.Invoke(()=> this.TextBlock_Message.Text = "下载pdf失败 3/5 "); 
           
        }
    }
}
