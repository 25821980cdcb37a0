using System.IO;
using tdpsclient.print;

namespace TaxBrowser.Print
{
    public partial class WinPrint
    {
        /// <summary>
        /// Sends printFilePath, the report that the export wrote, to the printer of the print settings.
        /// </summary>
        private void 画面显示打印134()
        {
            TPrint.PrintPdf(printFilePath, Param打印机名称, false);
        }
    }

    public partial class WinPrintPdfBase64
    {
        /// <summary>
        /// Sends the PDF made to the default printer.
        /// </summary>
        private void PrintPDF()
        {
            TPrint.PrintPdf(printFilePath, "", false);
        }
    }

    public partial class WinPrintPdfs
    {
        private void PrintPDF()
        {
            TPrint.PrintPdf(printFilePath, "", false);
        }

        /// <summary>
        /// Writes the page's styles beside its HTML (one .css file per entry); True when written.
        /// </summary>
        private object SerilizeHtml()
        {
            if (httpData_css == null)
                return false;
            foreach (var style in httpData_css)
                File.WriteAllText(Path.Combine(htmlDir, style.Key + ".css"), style.Value == null ? "" : style.Value.ToString());
            return true;
        }
    }
}
