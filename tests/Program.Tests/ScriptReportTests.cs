/*
 * Tests ReportFactory and ReportJS with form 10101 on an AxCell control. The factory must return a
 * Sb_10101.Report10101 bound to the given cell. The test then initializes the report, exports from
 * an XML request, evaluates an expression against the Init values, and imports from DataTables
 * placed in its DataSet, checking the fields Import fills in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using AxCELL50Lib;
using DalraRia;
using Xunit;

namespace Program.Tests
{
    public class ScriptReportTests
    {
        [Fact]
        public void TheFactoryMakesForm10101WhichValidatesExportsAndImports()
        {
            var cell = new AxCell();
            var report = (ReportJS)ReportFactory.CreateReport("913", "某公司", "pw", "10101", "2026-11-01", "2026-11-30", cell);
            Assert.Equal("Sb_10101.Report10101", report.GetType().FullName);
            Assert.Same(cell, report.Cell);
            Assert.True(report.Validate());

            report.Init(new Dictionary<string, object> { { "ForwardIndex", "7" }, { "FormatHight", 0.5 } });
            var request = new XmlDocument();
            request.LoadXml("<REQUEST><PARAMETER><ForwardIndex>7</ForwardIndex><ForwardXmlns>x</ForwardXmlns>"
                + "<ForwardDataXmlns>d</ForwardDataXmlns><TbbDataXmlns>t</TbbDataXmlns></PARAMETER></REQUEST>");
            // Export takes ForwardIndex and TbbDataXmlns from the request's PARAMETER element and
            // places them on RetDataSet.Forward.
            report.EXPORT_XML_REQUEST = request;
            report.Export();
            Assert.Equal("7", report.RetDataSet.Forward.ForwardIndex);
            Assert.Equal("t", report.RetDataSet.Forward.TbbDataXmlns);
            // Eval is expected to see FormatHight from the Init dictionary, so 0.5 > 0.1 gives
            // true.
            Assert.Equal(true, ReportJS.Eval("FormatHight > 0.1"));

            var root = new DataTable("ROOT");
            root.Columns.Add("ForwardStatus"); root.Columns.Add("tip"); root.Columns.Add("ywxb");
            // The ywxb date is expected to come back as Chinese date text in tip once Import runs.
            root.Rows.Add("Success", "", "2026-12-15");
            var nsrxx = new DataTable("ROOT_NSRXX");
            nsrxx.Columns.Add("sbffbb");
            nsrxx.Rows.Add("");
            report.DataSet.Table["ROOT"] = root;
            report.DataSet.Table["ROOT_NSRXX"] = nsrxx;
            report.Import(null);
            Assert.Equal("下次申报期：2026年12月15日", root.Rows[0]["tip"]);
            // With ForwardStatus Success, the empty sbffbb is expected to be set to SBSUCCESS.
            Assert.Equal("SBSUCCESS", nsrxx.Rows[0]["sbffbb"]);

            // A request without ForwardIndex, and a form no assembly holds.
            report.Request.Clear();
            Assert.ThrowsAny<Exception>(() => report.Export());
            // A form code no report exists for gives null rather than an exception.
            Assert.Null(ReportFactory.CreateReport("913", "某公司", "pw", "99999", "", "", cell));
        }
    }
}
