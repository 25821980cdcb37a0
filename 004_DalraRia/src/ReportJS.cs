using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Xml;
using Jint;

namespace DalraRia
{
	/// <summary>
	/// Base for reports whose data rules run as scripts in a Jint engine held in JSEngine.
	/// </summary>
	public abstract class ReportJS : Report
	{
		/// <summary>
		/// The engine that Eval runs on, shared by every script report, so a value one report sets
		/// is seen by the static Eval.
		/// </summary>
		protected Engine JSEngine;
		private static readonly Engine SharedEngine = new Engine();

		protected ReportJS()
		{
			JSEngine = SharedEngine;
			rpt = new ReportRows(this);
		}

		/// <summary>
		/// Runs a script expression on the shared engine and returns its value as a .NET object.
		/// </summary>
		public static object Eval(object expression)
		{
			lock (SharedEngine)
				return SharedEngine.Evaluate(expression.ToString()).ToObject();
		}

		/// <summary>
		/// The number of header rows above the data rows on the sheet.
		/// </summary>
		public int HeadRow { get; set; }

		/// <summary>
		/// The sheet column of each field of a data row.
		/// </summary>
		public Dictionary<string, int> Col { get; } = new Dictionary<string, int>();

		/// <summary>
		/// The request's parameters, as Init receives them.
		/// </summary>
		public Dictionary<string, string> Request { get; } = new Dictionary<string, string>();

		/// <summary>
		/// The data rows of the sheet.
		/// </summary>
		public ReportRows rpt { get; }

		/// <summary>
		/// What Export returns to the filing service.
		/// </summary>
		public RetDataSet RetDataSet { get; } = new RetDataSet();

		/// <summary>
		/// The export request: REQUEST/PARAMETER/... nodes.
		/// </summary>
		public XmlNode EXPORT_XML_REQUEST { get; set; }

		/// <summary>
		/// The tables the filing service sent back, read by Import.
		/// </summary>
		public ReportDataSet DataSet { get; } = new ReportDataSet();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Log(object o)
		{
			SOLMEREN.Tools.Log.Write(o);
		}

		/// <summary>
		/// Keeps each value as a request parameter and hands it to the script engine under its name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Init(Dictionary<string, object> data)
		{
			foreach (var item in data)
			{
				Request[item.Key] = item.Value == null ? null : item.Value.ToString();
				lock (SharedEngine)
					JSEngine.SetValue(item.Key, item.Value);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetConfig(string key)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool InitReport()
		{
			// Reports success without checking anything; subclasses override it to refuse a
			// report.
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Save()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Validate()
		{
			// Passes every report here, so any rejection of bad data must come from an override.
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void WriteDate()
		{
		}
	}

	/// <summary>
	/// Data row i of a report sits on sheet row HeadRow + i; each field in its Col column.
	/// </summary>
	public class ReportRows
	{
		private readonly ReportJS report;

		internal ReportRows(ReportJS report)
		{
			this.report = report;
		}

		public DataTable Table { get; } = new DataTable();

		/// <summary>
		/// The sheet rows in use: the header rows and the data rows.
		/// </summary>
		public int RowCount
		{
			get { return report.HeadRow + Table.Rows.Count; }
		}

		public ReportRow this[int index]
		{
			get { return new ReportRow(report, index, Table.Rows[index]); }
		}
	}

	public class ReportRow
	{
		private readonly ReportJS report;
		private readonly int index;

		internal ReportRow(ReportJS report, int index, DataRow row)
		{
			this.report = report;
			this.index = index;
			DataRow = row;
		}

		public DataRow DataRow { get; }

		/// <summary>
		/// Sets the field in the row and shows it in its cell of the sheet.
		/// </summary>
		public void SetValue(string field, object value)
		{
			DataRow[field] = value ?? System.DBNull.Value;
			report.Cell.SetText(report.CurrentSheet, report.HeadRow + index, report.Col[field], value == null ? null : value.ToString());
		}
	}

	public class RetDataSet
	{
		public ForwardInfo Forward { get; } = new ForwardInfo();
	}

	/// <summary>
	/// Where the exported XML goes: its index and namespaces.
	/// </summary>
	public class ForwardInfo
	{
		public string ForwardIndex { get; set; }
		public string ForwardXmlns { get; set; }
		public string ForwardDataXmlns { get; set; }
		public string TbbDataXmlns { get; set; }
	}

	public class ReportDataSet
	{
		public Dictionary<string, DataTable> Table { get; } = new Dictionary<string, DataTable>();

		public DataTable GetTable(string name)
		{
			return Table[name];
		}

		/// <summary>
		/// A common value: the named column of the first row of the first table that has it.
		/// </summary>
		public object GetComValue(string name)
		{
			foreach (var table in Table.Values)
				if (table.Columns.Contains(name) && table.Rows.Count > 0)
					return table.Rows[0][name];
			return null;
		}
	}
}
