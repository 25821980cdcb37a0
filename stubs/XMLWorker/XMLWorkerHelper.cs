// Stand-in for iTextSharp's XMLWorker (iTextSharp.tool.xml), which the served
// iTextSharp.LGPLv2.Core lacks: ParseXHtml hands the HTML on to that package's HtmlWorker, with the
// body's text in the Chinese font that the package carries.
using System.IO;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;

namespace iTextSharp.tool.xml
{
    public class XMLWorkerHelper
    {
        private static readonly XMLWorkerHelper instance = new XMLWorkerHelper();

        public static XMLWorkerHelper GetInstance() => instance;

        /// <summary>Adds the elements of the HTML that reader holds to the open document.</summary>
        public void ParseXHtml(PdfWriter writer, Document doc, TextReader reader)
        {
            var style = new StyleSheet();
            style.LoadTagStyle("body", "face", "STSong-Light");
            style.LoadTagStyle("body", "encoding", "UniGB-UCS2-H");
            foreach (IElement element in HtmlWorker.ParseToList(reader, style))
                doc.Add(element);
        }
    }
}
