using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TaxBrowser.Print
{
    /// <summary>
    /// What a print job sends: the print setting files, the report's title and detail rows.
    /// </summary>
    public static class Module
    {
        public static string Param获取打印配置文件路径1 = "print1.ini";
        public static string Param获取打印配置文件路径2 = "print2.ini";
        public static string Result打印标题 = "";
        public static string Result打印明细json = "[]";
        public static bool Param是否允许自动关闭窗口 = true;

        /// <summary>
        /// A print setting (打印机名称, 打印机纸张类型, ...) from the first print setting file.
        /// </summary>
        public static string ReadSetting(string key)
        {
            return Ini.Read(BarcodeUtil.GetIniPath(Param获取打印配置文件路径1), key);
        }
    }

    public static class Module1
    {
        /// <summary>
        /// The tax site's attachment address, to which an attachment id is added.
        /// </summary>
        public static string DradeLiaPdfBase => Properties.Settings.Default.PdfBaseAddress;
    }

    public static class BarcodeUtil
    {
        /// <summary>
        /// Print setting files live in the print folder beside the program.
        /// </summary>
        public static string GetIniPath(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "print", name);
        }
    }

    /// <summary>
    /// The page's print permission: id标识符 is what the page asked for.
    /// </summary>
    public static class BrowserForm
    {
        public static int id标识符;
        public const int 合法打印标识符 = 1;
        public const int 是否允许生成报表PdfContent = 2;
        public const int 发送发票Mail地址标识符 = 3;
        public const int 允许内容保存Pdf标识符 = 4;
    }

    public static class IntExtensions
    {
        public static bool IsIn(this int value, params int[] values)
        {
            return values.Contains(value);
        }
    }

    /// <summary>
    /// Puts a page's HTML in a whole UTF-8 document.
    /// </summary>
    public class Template
    {
        public string Temp(string html)
        {
            return "<html><head><meta charset=\"utf-8\"/></head><body>" + html + "</body></html>";
        }
    }

    /// <summary>
    /// key=value lines of an ini file; sections are not told apart.
    /// </summary>
    internal static class Ini
    {
        public static string Read(string file, string key)
        {
            foreach (var line in File.ReadAllLines(file))
            {
                int at = line.IndexOf('=');
                if (at > 0 && line.Substring(0, at).Trim() == key)
                    return line.Substring(at + 1).Trim();
            }
            return null;
        }
    }

    /// <summary>
    /// The bytes of Base64 text, read as a stream.
    /// </summary>
    public class Base64Stream : MemoryStream
    {
        public Base64Stream(string base64) : base(Convert.FromBase64String(base64))
        {
        }
    }

    /// <summary>
    /// Lays a 12306 ticket PDF out on A4: each page is placed at the top of an A4 page.
    /// </summary>
    public class Train12306Layout
    {
        public void Do(string pdfPath)
        {
            var reader = new PdfReader(File.ReadAllBytes(pdfPath));
            using (var output = new FileStream(pdfPath, FileMode.Create))
            {
                var doc = new Document(PageSize.A4);
                var writer = PdfWriter.GetInstance(doc, output);
                doc.Open();
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    doc.NewPage();
                    var page = writer.GetImportedPage(reader, i);
                    writer.DirectContent.AddTemplate(page, 0, PageSize.A4.Height - page.Height);
                }
                doc.Close();
            }
        }
    }

    /// <summary>
    /// PDFs from a folder of HTML pages, or the pages of a PDF each as a PDF of its own.
    /// </summary>
    public class PDFHelper
    {
        private readonly string path;
        private readonly int copies;

        private PDFHelper(string path, int copies)
        {
            this.path = path;
            this.copies = copies;
        }

        public static PDFHelper From(string path, int copies = 1)
        {
            return new PDFHelper(path, copies);
        }

        /// <summary>
        /// The .html pages of the folder, in name order and copies times over, as one PDF; the text
        /// in the Chinese font that iTextSharp carries.
        /// </summary>
        public void ToPdf(string pdfPath)
        {
            var pages = Directory.GetFiles(path, "*.html").OrderBy(f => f).ToList();
            var style = new StyleSheet();
            style.LoadTagStyle("body", "face", "STSong-Light");
            style.LoadTagStyle("body", "encoding", "UniGB-UCS2-H");
            using (var output = new FileStream(pdfPath, FileMode.Create))
            {
                var doc = new Document(PageSize.A4);
                PdfWriter.GetInstance(doc, output);
                doc.Open();
                for (int copy = 0; copy < copies; copy++)
                    foreach (var page in pages)
                    {
                        doc.NewPage();
                        foreach (IElement element in HtmlWorker.ParseToList(new StringReader(File.ReadAllText(page, Encoding.UTF8)), style))
                            doc.Add(element);
                    }
                doc.Close();
            }
        }

        /// <summary>
        /// Each page of the PDF as &lt;name&gt;_&lt;page&gt;.pdf in the folder; the files written.
        /// </summary>
        public List<string> ToPdfAllPage(string folder)
        {
            var reader = new PdfReader(File.ReadAllBytes(path));
            var files = new List<string>();
            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                var file = Path.Combine(folder, Path.GetFileNameWithoutExtension(path) + "_" + i + ".pdf");
                using (var output = new FileStream(file, FileMode.Create))
                {
                    var doc = new Document(reader.GetPageSizeWithRotation(i));
                    var copy = new PdfCopy(doc, output);
                    doc.Open();
                    copy.AddPage(copy.GetImportedPage(reader, i));
                    doc.Close();
                }
                files.Add(file);
            }
            return files;
        }
    }
}

namespace Core.Print
{
    /// <summary>
    /// A report PDF: the title, then the detail rows (a JSON array of objects) as a table, in the
    /// Chinese font. The first setting file gives the page (PageSize A4/A3, Landscape true/false),
    /// the second the columns, one field=heading line each, in order.
    /// </summary>
    public class PdfReport
    {
        private readonly string title, pageIni, columnIni, json;

        public PdfReport(string title, string pageIni, string columnIni, string json)
        {
            this.title = title;
            this.pageIni = pageIni;
            this.columnIni = columnIni;
            this.json = json;
        }

        /// <summary>
        /// Writes the PDF to file; the page count and the file, or 0 and null when the settings or
        /// the detail cannot be read.
        /// </summary>
        public Tuple<int, string> Export(string file)
        {
            try
            {
                var rows = JArray.Parse(json);
                var page = TaxBrowser.Print.Ini.Read(pageIni, "PageSize") == "A3" ? PageSize.A3 : PageSize.A4;
                if (TaxBrowser.Print.Ini.Read(pageIni, "Landscape") == "true")
                    page = page.Rotate();
                var columns = File.ReadAllLines(columnIni).Where(l => l.IndexOf('=') > 0)
                    .Select(l => Tuple.Create(l.Substring(0, l.IndexOf('=')).Trim(), l.Substring(l.IndexOf('=') + 1).Trim())).ToList();
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
                var font = new Font(BaseFont.CreateFont("STSong-Light", "UniGB-UCS2-H", BaseFont.NOT_EMBEDDED));
                int pages;
                using (var output = new FileStream(file, FileMode.Create))
                {
                    var doc = new Document(page);
                    var writer = PdfWriter.GetInstance(doc, output);
                    doc.Open();
                    doc.Add(new Paragraph(title, font));
                    var table = new PdfPTable(columns.Count) { WidthPercentage = 100 };
                    foreach (var column in columns)
                        table.AddCell(new Phrase(column.Item2, font));
                    foreach (var row in rows)
                        foreach (var column in columns)
                            table.AddCell(new Phrase((string)row[column.Item1] ?? "", font));
                    doc.Add(table);
                    pages = writer.PageNumber;
                    doc.Close();
                }
                return Tuple.Create(pages, file);
            }
            catch (Exception ex) when (ex is IOException || ex is JsonException || ex is UnauthorizedAccessException)
            {
                SOLMEREN.Tools.Log.Write(ex);
                return Tuple.Create(0, (string)null);
            }
        }
    }
}
