/*
 * Downloads the PDFs referred to by the "url" entries of the constructor's array, saves them and
 * prints them from a background worker. For each entry, the attaid value is cut out of the link
 * and fetched by DownFile, which sends the supplied dictionary as request headers. The bytes are
 * written to a GUID-named file and passed through PDFHelper, then SerilizeHtml runs, and printing
 * happens only when its result reads "True". Progress from 1/5 to 5/5 goes to TextBlock_Message
 * via the Dispatcher, and the window closes when the worker completes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Threading;

namespace TaxBrowser.Print
{
    public partial class WinPrintPdfs : HandyControl.Controls.BlurWindow
    {
        private BackgroundWorker bgw;

        private JavaScriptArray httpData;
        private JavaScriptObject httpData_css;
        private Dictionary<string, string> headers;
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
        /// pdf文件是否生成
        /// </summary>
        public bool PDFFileCreate = false;

        private bool xmlPrint = false;

        private bool IsResolveURL = false;


        public WinPrintPdfs()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// cookies must not be null, because DownFile enumerates it for every request; a null
        /// dictionary throws there and the catch shows the 3/5 failure for each entry.
        /// </summary>
        public WinPrintPdfs(JavaScriptArray bbs, Dictionary<string, string> cookies,JavaScriptObject css)
        {
            this.InitializeComponent();

            this.httpData = bbs;
            this.httpData_css = css;
            this.cookies = cookies;

            this.bgw = new BackgroundWorker();
            this.bgw.DoWork += this.bgw_DoWork;
            this.bgw.RunWorkerCompleted += this.Worker_RunWorkerCompleted;
            this.bgw.RunWorkerAsync();
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            base.Close();
        }

        public void SetPrintPdf(string _printDir)
        {
            if (_printDir == null || _printDir == "")
            {
                _printDir = "printpdf";
            }

            // With a null or empty argument, this yields BaseDirectory plus "\printpdf".
            this.downOnprintdir = AppDomain.CurrentDomain.BaseDirectory + "\\" + _printDir;
            if (this.downOnprintdir != "" && !Directory.Exists(this.downOnprintdir))
            {
                Directory.CreateDirectory(this.downOnprintdir);
            }
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Dispatcher.Invoke(() =>
            {

                this.TextBlock_Message.Text = "下载pdf准备 1/5 ";
            });
            //创建本地目录
            this.SetPrintPdf(null);

            // This reads downOnprintdir, so it has to run after SetPrintPdf.
            checkLocalFile();

            // 转html后路径
            this.htmlDir = this.downOnprintdir + "\\html\\";
            if (this.htmlDir != "" && !Directory.Exists(this.htmlDir))
            {
                Directory.CreateDirectory(this.htmlDir);
            }

            this.pdfPreview = "";

            int num = this.httpData.Count;

            for (int i = 0; i < num; i++)
            {
                Dictionary<string, string> dictionary = (Dictionary<string, string>)(this.httpData[i]);

                // A missing "url" key throws KeyNotFoundException outside PrintPDFFromBase64's
                // try, which ends DoWork, skips the remaining entries and still closes the window.
                this.PrintPDFFromBase64(dictionary["url"]);
            }
        }

      
        /// <summary>
        /// Sends a GET request and copies the body into memory in 1 KB reads until Read returns 0.
        /// A non-success status makes GetResponse throw WebException, which the caller catches.
        /// </summary>
        public byte[] DownFile(string url)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);

            httpWebRequest.Method = "GET";
            httpWebRequest.Accept = "*/*";
            httpWebRequest.ServicePoint.Expect100Continue = false;
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
           
            // Each pair becomes a raw header named by its key, and a key naming a header the
            // request controls itself, such as Accept, makes Headers.Add throw ArgumentException.
            foreach (KeyValuePair<string, string> keyValuePair in this.cookies)
            {
                httpWebRequest.Headers.Add(keyValuePair.Key, keyValuePair.Value);
            }

            HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

            Stream stream = httpWebResponse.GetResponseStream();

            MemoryStream memoryStream = new MemoryStream();

            byte[] array = new byte[1024];

            for (int num = stream.Read(array, 0, array.Length); num != 0; num = stream.Read(array, 0, array.Length))
            {
                memoryStream.Write(array, 0, num);
            }

            byte[] numArray = memoryStream.ToArray();

            stream.Close();

            memoryStream.Close();

            httpWebResponse.Close();

            return numArray;
        }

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
            // For "a?attaid=77&submitSource=x", "attaid=" is at 2, so the start is 9, and
            // "&submitSource" is at 11, so the length is 11-2-7=2, giving "77". A link without
            // "&submitSource" gives a negative length, and Substring throws
            // ArgumentOutOfRangeException outside the try.
            String attaid= _pdfcode.Substring(_pdfcode.IndexOf("attaid=") + 7, _pdfcode.IndexOf("&submitSource") - _pdfcode.IndexOf("attaid=") - 7);

            // The link itself is never fetched. Only the extracted id is appended to
            // Module1.DradeLiaPdfBase.
            this.downPdfBase =Module1.DradeLiaPdfBase+ attaid;

            // After a successful download this path is replaced by a second GUID name.
            this.downpdfPath = this.downOnprintdir + "\\pdf\\" + Guid.NewGuid().ToString("N") + ".pdf";

            if (this.downPdfBase.Length > 0)
            {
                if (!Directory.Exists(this.downOnprintdir + "\\pdf"))
                {
                    Directory.CreateDirectory(this.downOnprintdir + "\\pdf");
                }

                try
                {
                    // The download happens before any file is created, so a failed request leaves
                    // nothing on disk.
                    var bytes = this.DownFile(this.downPdfBase);

                    this.printFilePath = this.downpdfPath = this.downOnprintdir + "\\pdf\\" + Guid.NewGuid().ToString("N") + ".pdf";

                    File.WriteAllBytes(this.downpdfPath, bytes);

                    // This reads the saved file and uses the pdf folder as its output folder.
                    PDFHelper.From(downpdfPath).ToPdfAllPage(this.downOnprintdir + "\\pdf\\");

                    this.PDFFileCreate = true;

                    this.Dispatcher.Invoke(() => this.TextBlock_Message.Text = "下载pdf Ok 3/5 ");

                    var sss = this.SerilizeHtml();

                    this.Dispatcher.Invoke(() => this.TextBlock_Message.Text = "下载pdf Ok 4/5 ");

                    // A bool true turns into the text "True", so any other result skips the second
                    // PDFHelper pass and printing and leaves the message at 4/5, while
                    // PDFFileCreate stays true.
                    if (sss.ToString() == "True")
                    {
                        PDFHelper.From(downpdfPath).ToPdfAllPage(this.downOnprintdir + "\\pdf\\");

                        this.Dispatcher.Invoke(() => this.TextBlock_Message.Text = "下载pdf Ok 5/5 ");

                        this.PrintPDF();
                    }
                }
                catch (Exception)
                {
                    // The same 3/5 failure text appears whichever step threw, including
                    // SerilizeHtml or PrintPDF.
                    this.Dispatcher.Invoke(() => this.TextBlock_Message.Text = "下载pdf失败 3/5 ");
                }

                return;
            }

            // This is reached only when the built address is empty.
            this.Dispatcher.Invoke(() => this.TextBlock_Message.Text = "下载pdf失败 3/5 ");
        }
    }
}
