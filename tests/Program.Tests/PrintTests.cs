using System;
using System.IO;
using System.Linq;
using System.Net;
using iTextSharp.text.pdf;
using TaxBrowser.Print;
using Xunit;

namespace Program.Tests
{
    public class PrintTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public PrintTests()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "print1.ini"), "[Page]\nPageSize=A4\nLandscape=true\n");
            File.WriteAllText(Path.Combine(dir, "print2.ini"), "[Columns]\nname=Name\namount=Amount\n");
        }

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void PdfReportExportsTheTitleAndDetail()
        {
            var json = "[" + string.Join(",", new string[60].Select((s, i) => "{\"name\":\"row" + i + "\",\"amount\":\"" + i + ".00\"}")) + "]";
            var report = new Core.Print.PdfReport("Report", Path.Combine(dir, "print1.ini"), Path.Combine(dir, "print2.ini"), json);
            var result = report.Export(Path.Combine(dir, "out"));
            Assert.Equal(Path.Combine(dir, "out", "Report.pdf"), result.Item2);
            var pdf = new PdfReader(result.Item2);
            Assert.Equal(result.Item1, pdf.NumberOfPages);
            Assert.True(pdf.NumberOfPages > 1);
            Assert.True(pdf.GetPageSizeWithRotation(1).Width > pdf.GetPageSizeWithRotation(1).Height);

            Assert.Null(new Core.Print.PdfReport("R", Path.Combine(dir, "none.ini"), Path.Combine(dir, "print2.ini"), "[]").Export(dir).Item2);
            Assert.Null(new Core.Print.PdfReport("R", Path.Combine(dir, "print1.ini"), Path.Combine(dir, "print2.ini"), "[{").Export(dir).Item2);
        }

        [Fact]
        public void PdfHelperMakesAPdfOfAnHtmlFolderAndSplitsIt()
        {
            var html = Path.Combine(dir, "html");
            Directory.CreateDirectory(html);
            File.WriteAllText(Path.Combine(html, "1.html"), new Template().Temp("<p>page one</p>"));
            File.WriteAllText(Path.Combine(html, "2.html"), new Template().Temp("<table><tr><td>page two</td></tr></table>"));
            var pdf = Path.Combine(dir, "all.pdf");
            PDFHelper.From(html, 1).ToPdf(pdf);
            Assert.Equal(2, new PdfReader(pdf).NumberOfPages);

            var pages = PDFHelper.From(pdf).ToPdfAllPage(dir);
            Assert.Equal(2, pages.Count);
            Assert.Equal(1, new PdfReader(pages[1]).NumberOfPages);
        }

        [Fact]
        public void AnAttachmentDownloadsFromTheSiteAddress()
        {
            File.Copy(PdfOf(dir), Path.Combine(dir, "A1.pdf"));
            using (var site = new TaxSitePdf.Server(dir, LoopbackHttp.FreePort()))
            {
                var url = Module1.DradeLiaPdfBase.Replace("http://127.0.0.1:8091/", site.Url) + "A1";
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Headers.Add("Cookie", "SESSION=s1");
                using (var response = request.GetResponse())
                using (var body = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(body);
                    Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "A1.pdf")), body.ToArray());
                }
                Assert.Equal("SESSION=s1", site.LastHeaders["Cookie"]);
                var missing = Assert.Throws<WebException>(() => WebRequest.Create(site.Url + "attachment?attaid=B2").GetResponse());
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)missing.Response).StatusCode);
            }
        }

        private static string PdfOf(string dir)
        {
            var html = Path.Combine(dir, "one");
            Directory.CreateDirectory(html);
            File.WriteAllText(Path.Combine(html, "1.html"), "<p>x</p>");
            var pdf = Path.Combine(dir, "one.pdf");
            PDFHelper.From(html).ToPdf(pdf);
            return pdf;
        }
    }
}
