/*
 * Tests PDF output. PdfReport builds a report from a title, a page-setup ini, a column ini and
 * JSON rows. PDFHelper turns a folder of HTML files into one PDF and splits a PDF into one file
 * per page. Each test instance works in its own temp folder, created with the two ini files in the
 * constructor and removed recursively in Dispose. TextOf reads a page's content stream back so the
 * assertions can check what was drawn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using TaxBrowser.Print;
using Xunit;

namespace Program.Tests
{
    public class PrintTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own folder and no files
        /// are shared.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public PrintTests()
        {
            Directory.CreateDirectory(dir);
            // Landscape=true is what the page width check later relies on.
            File.WriteAllText(Path.Combine(dir, "print1.ini"), "[Page]\nPageSize=A4\nLandscape=true\n");
            // Each key is a JSON field of the rows, and its value is the header text shown for
            // that column.
            File.WriteAllText(Path.Combine(dir, "print2.ini"), "[Columns]\nname=纳税人名称\namount=税额\n");
        }

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>
        /// The strings a page shows, read as the Chinese font writes them (two bytes a character).
        /// </summary>
        private static string TextOf(PdfReader pdf, int page)
        {
            // The parser returns one operator at a time with its operands. Only PdfString operands
            // are kept, and their bytes are read as UTF-16 big-endian text.
            var parser = new PdfContentParser(new PrTokeniser(pdf.GetPageContent(page)));
            var operands = new List<PdfObject>();
            var text = new StringBuilder();
            // Parse fills the list with the operands and the operator, and it comes back empty at
            // the end of the stream.
            while (parser.Parse(operands).Count > 0)
                foreach (var s in operands.OfType<PdfString>())
                    text.Append(Encoding.BigEndianUnicode.GetString(s.GetOriginalBytes()));
            return text.ToString();
        }

        [Fact]
        public void PdfReportExportsTheTitleAndDetail()
        {
            // Sixty rows are enough that the report must run past one page, which is asserted
            // below.
            var json = "[" + string.Join(",", new string[60].Select((s, i) => "{\"name\":\"北京某某科技有限公司" + i + "\",\"amount\":\"" + i + ".00\"}")) + "]";
            var report = new Core.Print.PdfReport("增值税申报表", Path.Combine(dir, "print1.ini"), Path.Combine(dir, "print2.ini"), json);
            var file = Path.Combine(dir, "out", "print.pdf");
            // Export returns the page count and the written path. The out folder does not exist
            // beforehand, so Export must create it.
            var result = report.Export(file);
            Assert.Equal(file, result.Item2);
            var pdf = new PdfReader(result.Item2);
            Assert.Equal(result.Item1, pdf.NumberOfPages);
            Assert.True(pdf.NumberOfPages > 1);
            // A first page wider than it is tall shows that the Landscape setting took effect.
            Assert.True(pdf.GetPageSizeWithRotation(1).Width > pdf.GetPageSizeWithRotation(1).Height);
            var first = TextOf(pdf, 1);
            foreach (var shown in new[] { "增值税申报表", "纳税人名称", "税额", "北京某某科技有限公司0", "0.00" })
                Assert.Contains(shown, first);

            // A missing page ini and malformed JSON each make Export return a null path instead of
            // throwing.
            Assert.Null(new Core.Print.PdfReport("R", Path.Combine(dir, "none.ini"), Path.Combine(dir, "print2.ini"), "[]").Export(file).Item2);
            Assert.Null(new Core.Print.PdfReport("R", Path.Combine(dir, "print1.ini"), Path.Combine(dir, "print2.ini"), "[{").Export(file).Item2);
        }

        [Fact]
        public void PdfHelperMakesAPdfOfAnHtmlFolderAndSplitsIt()
        {
            var html = Path.Combine(dir, "html");
            Directory.CreateDirectory(html);
            // Template.Temp wraps the fragment into a full HTML page.
            File.WriteAllText(Path.Combine(html, "1.html"), new Template().Temp("<p>完税证明 No.123</p>"));
            File.WriteAllText(Path.Combine(html, "2.html"), new Template().Temp("<table><tr><td>page two</td></tr></table>"));
            var pdf = Path.Combine(dir, "all.pdf");
            // Two HTML files give two pages, one for each file.
            PDFHelper.From(html, 1).ToPdf(pdf);
            Assert.Equal(2, new PdfReader(pdf).NumberOfPages);
            Assert.Contains("完税证明 No.123", TextOf(new PdfReader(pdf), 1));

            // ToPdfAllPage writes each page into dir as its own one-page PDF and returns their
            // paths.
            var pages = PDFHelper.From(pdf).ToPdfAllPage(dir);
            Assert.Equal(2, pages.Count);
            Assert.Equal(1, new PdfReader(pages[1]).NumberOfPages);
        }
    }
}
