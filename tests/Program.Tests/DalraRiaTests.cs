/*
 * Tests the DalraRia client library one area at a time. The areas are startup checks and the IE
 * emulation registry value, the in-memory and SQLite caches, and the two Excel import templates.
 * PlainReport lets the tests reach Report's cell access and validation rules over an AxCell grid.
 * Further tests cover the YBTSE lookup and export fix, SoaClient against a loopback gateway,
 * rounding, JSON lookup, logging and zip encoding. Workbook writes NPOI sheets to temporary .xls
 * files, which the import test reads and then deletes. Static state such as Vars, caches and
 * SoaClient.Get() is shared, hence the collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AxCELL50Lib;
using DalraRia;
using DalraRia.Miroto;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Program.Tests
{
    /// <summary>A form with no behaviour of its own, to reach Report's rules.</summary>
    public class PlainReport : Report
    {
        /// <summary>
        /// Errors starts as an empty list so the rule checks have a list to add to, and
        /// Assert.Single can count exactly what they added.
        /// </summary>
        public PlainReport(AxCell cell) : base(cell) { Errors = new List<Error>(); }
        public override void Init(Dictionary<string, object> data) { }
        public override object GetInitData() => null;
        public override object Declare(object data) => null;
        public override bool InitReport() => true;
        public override bool Validate() => true;
        public override object Save() => null;
        public override void Import(object data) { }
        public override void Export() { }
        public override void WriteDate() { }
    }

    [Collection("Shared statics")]
    public class DalraRiaTests
    {
        [Fact]
        public void StartInfoChecksWritePermissionAndSetsTheIeMode()
        {
            Assert.True(StartInfo.HasWritePermissionOnDir(Path.GetTempPath()));
            // A random subfolder that does not exist is expected to count as not writable.
            Assert.False(StartInfo.HasWritePermissionOnDir(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())));
            // SetIeVersion is expected to write the value for this exe name under the current
            // user's FeatureControl key. The test deletes the value afterwards so the registry is
            // left as it was.
            StartInfo.SetIeVersion("dalraria-test.exe");
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", true))
            {
                Assert.Equal(11001, key.GetValue("dalraria-test.exe"));
                key.DeleteValue("dalraria-test.exe");
            }
            StartInfo.InitChrome();
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Chrome"), Chromium.CfxRuntime.LibCefDirPath);
        }

        [Fact]
        public void VarsAndCachesKeepValues()
        {
            Vars.Set("nsr", "91320000");
            Assert.Equal("91320000", Vars.Get<string>("nsr"));
            // fetch counts its calls, so the second Get with the same key and date must come from
            // the cache and leave calls at 1.
            int calls = 0;
            Func<string> fetch = () => { calls++; return "jcxx"; };
            Assert.Equal("jcxx", Cache.JCXX.Get("913", "2026-11-30", fetch));
            Assert.Equal("jcxx", Cache.JCXX.Get("913", "2026-11-30", fetch));
            Assert.Equal(1, calls);

            // A new database file for each run makes DBCache start empty, so the first Get gives
            // null.
            MetroDatabase.CONN = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            Assert.Null(DBCache.Get("token"));
            // A value with a single quote must be stored without breaking the statement. The
            // second Set must replace it, and Del must return the value it removes.
            DBCache.Set("token", "O'Neil");
            DBCache.Set("token", "v2");
            Assert.Equal("v2", DBCache.Get("token"));
            Assert.Equal("v2", DBCache.Del("token"));
            Assert.Null(DBCache.Get("token"));
        }

        /// <summary>
        /// This builds an HSSF (.xls) workbook with one sheet filled by the callback, saves it
        /// under a new temp name and returns the path. The caller deletes the file.
        /// </summary>
        private static string Workbook(Action<ISheet> fill)
        {
            var book = new HSSFWorkbook();
            fill(book.CreateSheet("s"));
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            using (var stream = File.Create(file))
                book.Write(stream);
            return file;
        }

        [Fact]
        public void ImportsTheExcelTemplates()
        {
            var xgm = Workbook(sheet =>
            {
                var head = sheet.CreateRow(1);
                for (int c = 0; c < 10; c++) head.CreateCell(c).SetCellValue("h" + c);
                var row = sheet.CreateRow(3);
                row.CreateCell(0).SetCellValue("营业收入");
                row.CreateCell(4).SetCellValue("");
                row.CreateCell(5).SetCellValue(1200.5);
                row.CreateCell(9).SetCellValue("L1");
                // A row whose first cell is a number and whose fifth is missing.
                var numeric = sheet.CreateRow(4);
                numeric.CreateCell(0).SetCellValue(101);
                numeric.CreateCell(9).SetCellValue("L2");
            });
            // Rows are expected to be keyed by the text in the tenth column (index 9) and their
            // cells by column letter, so cell 5 becomes "F". The number 1200.5 comes back as
            // "1200.5" and 101 as "101", without ".0". The missing cell E comes back as an empty
            // string.
            var rows = BatchImportParse.ImportXgm(xgm);
            Assert.Equal("营业收入", rows["L1"]["A"]);
            Assert.Equal("1200.5", rows["L1"]["F"]);
            Assert.Equal("101", rows["L2"]["A"]);
            Assert.Equal("", rows["L2"]["E"]);

            var cwbb = Workbook(sheet =>
            {
                // Column G (index 6) of rows 0 to 144 holds the row number times ten.
                for (int r = 0; r <= 144; r++) sheet.CreateRow(r).CreateCell(6).SetCellValue(r * 10);
            });
            var values = BatchImportParse.ImportCwbb(cwbb);
            // Of the 145 rows written, 140 are expected back, keyed by row index, so row 144 gives
            // 144 × 10 = 1440.
            Assert.Equal(140, values.Count);
            Assert.Equal("1440", values["144"]);

            // A file that is not the 财务报表 template: its rows are missing.
            var wrong = Workbook(sheet => sheet.CreateRow(0).CreateCell(0).SetCellValue("x"));
            // ThrowsAny accepts any exception type, so the test does not tie the importer to one
            // particular error for the missing rows.
            Assert.ThrowsAny<Exception>(() => BatchImportParse.ImportCwbb(wrong));
            foreach (var file in new[] { xgm, cwbb, wrong }) File.Delete(file);
        }

        [Fact]
        public void ReportReadsWritesAndValidatesTheCellGrid()
        {
            var cell = new AxCell();
            var report = new PlainReport(cell) { NSRMC = "某公司" };
            // B3 is expected to map to sheet 0, column 2, row 3 of the grid. The text keeps all
            // three decimals, while reading back with 2 digits rounds 12.345 to 12.35.
            report.SetCellDouble("B3", 12.345);
            Assert.Equal("12.345", cell.GetText(0, 3, 2));
            Assert.Equal(12.35, report.GetCellDouble("B3", 2));
            Assert.Equal("C1", Report.To26Cell(3, 0));

            // A rule that holds returns true and records nothing. Only the failed warning (12.345
            // = 0) is added, placed at B3's row 3 and column 2.
            Assert.True(report.AddValidateRuleError(report.GetCellDouble("B3"), ">", 10, "B3", "大于10"));
            Assert.False(report.AddValidateRuleWarn(report.GetCellDouble("B3"), "=", 0, "B3", "应为0"));
            var warn = Assert.Single(report.Errors);
            Assert.Equal(ErrorType.WARN, warn.Type);
            Assert.Equal(3, warn.Position.Row);
            Assert.Equal(2, warn.Position.Column);

            // "12a" is not a number, so SingleCheck is expected to add an ERROR whose message
            // starts with the NSRMC name.
            report.SetCellString("D4", "12a");
            report.SingleCheck("D4");
            Assert.Equal(ErrorType.ERROR, report.Errors.Last().Type);
            Assert.Equal("某公司中D4有非法字符，需要修改", report.Errors.Last().Message);

            // D4 maps to sheet 0, column 4, row 4. Once that cell is locked, it is expected to
            // need no check and to count as filled.
            cell.GetCellFormatByIndex(0, 4, 4).Locked = true;
            Assert.False(report.MustCheck("D4"));
            Assert.True(report.IsFillComplete("D4"));
        }

        [Fact]
        public void YbtseAndFixExportReadTheGrid()
        {
            var cell = new AxCell { SheetCount = 2 };
            var report = new PlainReport(cell);
            // With 1000 in EF37 and 0.13 in sheet 1, column 17, row 82, the YBCK amount is
            // expected to be 1000 × 0.13 = 130. A code that is not listed, such as QT, gives 0.
            report.SetCellString("EW5", "YBTSE:YBCK;X:1");
            report.SetCellString("EF37", "1000");
            cell.SetText(1, 17, 82, "0.13");
            Assert.Equal(130.0, Ybtse.GetYbtse(cell, "YBCK"));
            Assert.Equal(0.0, Ybtse.GetYbtse(cell, "QT"));

            cell.SetText(0, 133, 1, "小规模");
            cell.SetText(0, 134, 1, "选项");
            // FixExport is expected to join the text of rows 133 and 134 in column 1 into row 134,
            // separated by a space.
            SystemHelper.FixExport(cell, "GDS_YBNSRZZSFZZGX_ZHB");
            Assert.Equal("小规模 选项", cell.get_AreaData(0, 134, 1, 134));
        }

        [Fact]
        public void SoaClientSendsItsHeadersAndReportsFailures()
        {
            int port = LoopbackHttp.FreePort();
            using (var gateway = new SoaGateway.Gateway(port))
            {
                var soa = SoaClient.Get();
                // The header set on the shared client is expected to reach the gateway on the post
                // that follows.
                soa.SetHead("xsc-token", "t-1");
                var posted = soa.Post(gateway.Url + "client/iit", new { nsrsbh = "913", remark = "备份" });
                Assert.Equal(true, posted["success"]);
                Assert.Equal("t-1", gateway.LastHeaders["xsc-token"]);
                var listed = soa.Get(gateway.Url + "client/iit");
                Assert.Equal("备份", ((JavaScriptObject)((JavaScriptArray)listed["data"])[0])["remark"]);

                // A path the gateway does not serve is expected to surface as a plain Exception
                // carrying the gateway's message.
                Assert.Equal("nothing at none", Assert.Throws<Exception>(() => soa.Get(gateway.Url + "none")).Message);
                // Delete is expected to clear what the gateway received, which leaves Received
                // empty.
                soa.Delete(gateway.Url + "client/iit");
                Assert.Empty(gateway.Received);
            }
        }

        [Fact]
        public void UtilsRoundDatesAndZip()
        {
            // The test expects 2.345 rounded to 2 digits to come out as 2.35, and GetJsonValue to
            // follow the keys a and then b down to 3.
            Assert.Equal(2.35, utils.Round(2.345, 2));
            Assert.Equal(3, utils.GetJsonValue<int>("{\"a\":{\"b\":3}}", "a", "b"));
            utils.BwLog("dalraria-test", "line\n");
            // The log is expected under bwLogs, in a folder named by today's yyyyMMdd, with
            // exactly the text written. The file is deleted so later runs start fresh.
            var log = Path.Combine(Directory.GetCurrentDirectory(), "bwLogs", DateTime.Now.ToString("yyyyMMdd"), "dalraria-test.log");
            Assert.Equal("line\n", File.ReadAllText(log));
            File.Delete(log);
            // Encoding and decoding with the same flag is expected to give back the original
            // Chinese text unchanged.
            var packed = ZipUtil.zipEncode("申报数据", true);
            Assert.Equal("申报数据", ZipUtil.unzipDecode(packed, true));
        }
    }
}
