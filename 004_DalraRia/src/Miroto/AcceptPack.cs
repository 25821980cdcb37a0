/*
 * Turns a reply XML string into an AcceptPack whose eight string properties each hold the text of
 * one named element. ParseAcceptPack parses the string once, looks up each element by name through
 * a shared lookup, and fills the object through its property setters. The private fields are
 * reached only through those properties.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.CompilerServices;


namespace DalraRia.Miroto
{
	public class AcceptPack
	{
		/// <summary>
		/// The debugger hides these backing fields, so inspect the public properties while
		/// debugging.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string dealId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string bodyType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string interfaceId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string serviceVeasyn;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string serviceVersion;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string resultCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string resultMsg;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string body;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static AcceptPack ParseAcceptPack(string xml)
		{
			// Returns null for null or empty input, so callers must check before reading fields.
			// Each field is the text of the element of its name, wherever it stands.
			if (string.IsNullOrEmpty(xml))
				return null;
			// XDocument.Parse throws XmlException on malformed XML, so only null or empty input
			// gives null rather than an exception.
			XDocument doc = XDocument.Parse(xml);
			// A missing element gives null. With duplicates the first in document order wins, so
			// <R><BODY>a</BODY><BODY>b</BODY></R> gives "a". Value joins all nested text, so a
			// BODY with child elements yields their text run together, not their markup.
			Func<string, string> field = name => doc.Descendants(name).Select(e => e.Value).FirstOrDefault();
			// Each initializer entry runs its property's setter, in the order listed.
			return new AcceptPack
			{
				DEALID = field("DEALID"),
				BODYTYPE = field("BODYTYPE"),
				INTERFACEID = field("INTERFACEID"),
				SERVICEVEASYN = field("SERVICEVEASYN"),
				SERVICEVERSION = field("SERVICEVERSION"),
				RESULT_CODE = field("RESULT_CODE"),
				RESULT_MSG = field("RESULT_MSG"),
				BODY = field("BODY")
			};
		}

		public string DEALID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.dealId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.dealId = value;
			}
		}

		public string BODYTYPE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.bodyType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.bodyType = value;
			}
		}

		public string INTERFACEID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.interfaceId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.interfaceId = value;
			}
		}

		/// <summary>
		/// SERVICEVEASYN and SERVICEVERSION come from two distinct element names, each looked up on
		/// its own.
		/// </summary>
		public string SERVICEVEASYN
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.serviceVeasyn;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.serviceVeasyn = value;
			}
		}

		public string SERVICEVERSION
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.serviceVersion;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.serviceVersion = value;
			}
		}

		/// <summary>
		/// The result code is kept as raw text and is never converted to a number here.
		/// </summary>
		public string RESULT_CODE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.resultCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.resultCode = value;
			}
		}

		public string RESULT_MSG
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.resultMsg;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.resultMsg = value;
			}
		}

		public string BODY
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.body;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.body = value;
			}
		}
	}
}
