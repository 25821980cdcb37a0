/*
 * Tests two helpers. BuildExcelUtil writes an .xls either from a title, column widths, headers and
 * rows, or from a JSON description of a sheet, its head cells and its data cells. Frm_Glass is a
 * form laid over another form that follows its bounds and visibility and is disposed when that
 * form closes. The Excel output is read back with NPOI's HSSFWorkbook.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using SOLMEREN.Tools;
using Tools;
using Xunit;

namespace Program.Tests
{
    public class BuildExcelUtilTests
    {
        [Fact]
        public void ExportsTheGivenTableAndContent()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // exportExcel adds ".xls" to the given path. Row 0 holds the title, row 1 the headers
            // and the rows after that the data. Numeric text such as "31011.414" is stored as a
            // number, and "16.95%" as 0.1695.
            BuildExcelUtil.exportExcel("明细", "建设投资", file, 4, new[] { 5, 30, 18, 18 },
                new[] { "序号", "名称", "建筑", "设备" }, new[] { new[] { "1", "建设投资", "0", "31011.414" }, new[] { "2", "x", "", "16.95%" } });
            using (var stream = File.OpenRead(file + ".xls"))
            {
                var sheet = new HSSFWorkbook(stream).GetSheet("明细");
                Assert.Equal("建设投资", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("设备", sheet.GetRow(1).GetCell(3).StringCellValue);
                Assert.Equal(31011.414, sheet.GetRow(2).GetCell(3).NumericCellValue);
                Assert.Equal(0.1695, sheet.GetRow(3).GetCell(3).NumericCellValue, 6);
                // Column widths are stored in 1/256ths of a character, so a width of 30 reads back
                // as 7680.
                Assert.Equal(30 * 256, sheet.GetColumnWidth(1));
            }
            File.Delete(file + ".xls");

            var output = new MemoryStream();
            // hbh gives the cell position: the letter is the column and the number is the 1-based
            // row. So A0001 is row 0, column 0, and B0002 is row 1, column 1. Data content "7" is
            // kept as a string.
            new BuildExcelUtil().export(output, "bmc", "{\"sheetInfo\":{\"sheetName\":\"S1\",\"columnWidth\":\"10,20\"},"
                + "\"headData\":[{\"content\":\"标题\",\"hbh\":\"A0001\",\"style\":\"fontSize:12;align:left\"}],"
                + "\"data\":[{\"content\":\"7\",\"hbh\":\"B0002\",\"style\":\"\"}]}");
            var written = new HSSFWorkbook(new MemoryStream(output.ToArray())).GetSheet("S1");
            Assert.Equal("标题", written.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal("7", written.GetRow(1).GetCell(1).StringCellValue);
        }
    }

    public class FrmGlassTests
    {
        [Fact]
        public void CoversTheMainFormAndFollowsIt()
        {
            // Manual start position makes the form keep the given Location when shown.
            using (var main = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(40, 50), Size = new Size(300, 200) })
            {
                main.Show();
                var glass = new Frm_Glass(main);
                glass.Show(main);
                // DoEvents processes pending window messages so the overlay has reacted before
                // each assertion.
                Application.DoEvents();
                Assert.Equal(main.Bounds, glass.Bounds);
                Assert.NotNull(glass.BackgroundImage);

                main.Location = new Point(120, 90);
                main.Size = new Size(320, 240);
                Application.DoEvents();
                Assert.Equal(main.Bounds, glass.Bounds);

                main.Hide();
                Application.DoEvents();
                Assert.False(glass.Visible);

                main.Close();
                Application.DoEvents();
                // Closing the main form must dispose the overlay too.
                Assert.True(glass.IsDisposed);
            }
        }
    }
}
