/*
 * Shows a draggable window that prepares report pages, optionally exports a PDF on a background
 * worker, and then calls 画面显示打印134 and closes. The parameterised constructor sets the print flag
 * and reads printer settings. It passes each HTML page through Template, then decides from
 * BrowserForm.id标识符 whether PDF export is allowed. SetPrintPdf must be called before the window
 * renders, because its ContentRendered handler starts the work. The flags Test是否允许打印,
 * Test是否允许生成Pdf and PDFFileCreate carry the decisions from the constructor to the worker and its
 * completion handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace TaxBrowser.Print {
    /// <summary>
    /// WinPrint.xaml 的交互逻辑
    /// </summary>
    public partial class WinPrint : HandyControl.Controls.BlurWindow {
        BackgroundWorker backgroundWorker;
        bool autoClose;          //自动关闭窗口
        Dictionary<string, string> 待打印页面字典;
        string Test报表数据输出目录;

        //打印配置参数
        string Param打印配置文件路径1;
        string Param打印配置文件路径2;
        string Param打印机名称;
        string Param打印机纸张类型;
        string Param打印已进行PDF生成提示信息内容;

        public string printFilePath;

        public WinPrint() {
            InitializeComponent();
        }

        public WinPrint(string id, string cssURL, Dictionary<string, string> htmlContent, bool print = true) {
            InitializeComponent();
            // SetPrintPdf and the worker use this field, so only this constructor prepares the
            // window for them.
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;

            // This flag must be set before the settings block below, which it gates.
            Test是否允许打印 = print;

            //如果允许打印,从配置文件读取打印设置inireader<> 
            if (Test是否允许打印) {
                Param打印配置文件路径1 = BarcodeUtil.GetIniPath(Module.Param获取打印配置文件路径1);
                Param打印配置文件路径2 = BarcodeUtil.GetIniPath(Module.Param获取打印配置文件路径2);
                Param打印机名称 = Module.ReadSetting("打印机名称");
                Param打印机纸张类型 = Module.ReadSetting("打印机纸张类型");
                Param打印已进行PDF生成提示信息内容 = Module.ReadSetting("打印已进行PDF生成提示信息内容");
            }

            // This runs before Test是否允许生成Pdf is decided, so page preparation does not depend on
            // it.
            this.ReportPrint(id, cssURL, htmlContent);

            try {
                // A failed cast or check falls to the catch block, which leaves PDF export off.
                var id标识符 = (int)BrowserForm.id标识符;
                Test是否允许生成Pdf = id标识符.IsIn(BrowserForm.合法打印标识符, BrowserForm.是否允许生成报表PdfContent, BrowserForm.发送发票Mail地址标识符, BrowserForm.允许内容保存Pdf标识符);
            }
            catch (Exception ex) {
                Test是否允许生成Pdf = false;
            }

            待打印页面字典 = htmlContent;
        }

        /// <summary>
        /// This runs on the UI thread after DoWork ends. An error keeps the window open and shows
        /// the message. Otherwise 画面显示打印134 is called only when printing is allowed and the export
        /// set PDFFileCreate. A failed export closes the window without it.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            Mouse.OverrideCursor = null;

            if (e.Error != null) {
                TextBlock_Message.Text = e.Error.Message;
                return;
            }

            if (Test是否允许打印 && PDFFileCreate) {
                画面显示打印134();
            }
            this.Close();
        }

        private bool 设置页面(string id, string cssURL, string key, string content) {
            // The wait cursor stays until RunWorkerCompleted or the ContentRendered handler clears
            // it.
            Mouse.OverrideCursor = Cursors.Wait;
            return true;
        }
        public void ReportPrint(string id, string cssURL, Dictionary<string, string> htmlContent) {
            var tem = new Template();
            // An exception for one page is swallowed, so the remaining pages are still processed.
            // An empty dictionary never sets the wait cursor.
            foreach (var key in htmlContent.Keys) {
                try {
                    this.设置页面(id, cssURL, key, tem.Temp(htmlContent[key]));
                }
                catch (Exception ex) {

                }
            }
        }

        /// <summary>
        /// This reads the printer settings again with the same rule as the constructor.
        /// </summary>
        public void SetPrintPdf(string _printDir) {
            this.Title = $"{Module.Result打印标题}报表打印";
            //如果允许打印,从配置文件读取打印设置inireader<> 
            if (Test是否允许打印) {
                Param打印配置文件路径1 = BarcodeUtil.GetIniPath(Module.Param获取打印配置文件路径1);
                Param打印配置文件路径2 = BarcodeUtil.GetIniPath(Module.Param获取打印配置文件路径2);
                Param打印机名称 = Module.ReadSetting("打印机名称");
                Param打印机纸张类型 = Module.ReadSetting("打印机纸张类型");
                Param打印已进行PDF生成提示信息内容 = Module.ReadSetting("打印已进行PDF生成提示信息内容");
            }
            this.MouseDown += (a, e) => {
                this.DragMove();
            };
            // The work starts only once the window has rendered, so the status text is visible
            // while the export runs.
            this.ContentRendered += ((sender, e) =>
            {

                #region 执行具体打印动作

                if (Test是否允许生成Pdf) {

                    // The constructor always sets this, so the Growl error appears only if that
                    // setting changes.
                    if (backgroundWorker.WorkerSupportsCancellation) {
                        TextBlock_Message.Text = "正在导出报表 请稍等";
                        backgroundWorker.RunWorkerAsync();
                    }
                    else {
                        HandyControl.Controls.Growl.Error("无法导出报表");
                    }


                }
                // After an export, printing waits for it (BackgroundWorker_RunWorkerCompleted).
                else if (Test是否允许打印) {
                    画面显示打印134();
                }
                // Without an export running, nothing else resets the wait cursor that 设置页面 set.
                if (!Test是否允许生成Pdf || !backgroundWorker.WorkerSupportsCancellation) {
                    Mouse.OverrideCursor = null;
                }
                #endregion
            });
        }


        /// <summary>
        /// Only the worker sets this, and RunWorkerCompleted reads it after the worker finishes.
        /// </summary>
        public bool PDFFileCreate;
        private bool Test是否允许生成Pdf;
        //生成Pdf文件用到
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e) {

            try {
                // The loop body runs once: it either returns on failure or reaches the break.
                while (true) {
                    if (Test是否允许生成Pdf) {
                        Core.Print.PdfReport pdfReport = new Core.Print.PdfReport(Module.Result打印标题, Param打印配置文件路径1, Param打印配置文件路径2, Module.Result打印明细json);

                        // printFilePath must already be set by the caller, since the export writes
                        // to that path.
                        var pdfRes = pdfReport.Export(printFilePath);
                        // A null Item2 counts as a failed export. In that case automatic closing
                        // is switched off, and RunWorkerCompleted closes the window on its thread.
                        if (pdfRes.Item2 != null) {
                            PDFFileCreate = true;
                        }
                        else {
                            Dispatcher.Invoke(() => HandyControl.Controls.Growl.Error("PDF文件生成失败", "WinPrint"));
                            Module.Param是否允许自动关闭窗口 = false;
                            return;
                        }
                    }
                    break;
                }

            }
            catch (Exception) {
                // The error reaches RunWorkerCompleted as e.Error, which shows it.
                throw;
            }
        }

        /// <summary>
        /// Only the constructor assigns this flag. Both the settings reads and the post-export step
        /// depend on it.
        /// </summary>
        private bool Test是否允许打印;
    }
}
