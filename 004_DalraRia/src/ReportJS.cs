using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Jint;

namespace DalraRia
{
	/// <summary>
	/// Base for reports whose data rules run as scripts in a Jint engine held in JSEngine.
	/// </summary>
	public abstract class ReportJS : Report
	{
		/// <summary>
		/// Nothing in this class assigns the engine, so a subclass must set it before any script
		/// runs.
		/// </summary>
		protected Engine JSEngine;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Log(object o)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Init(Dictionary<string, object> data)
		{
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
}
