/*
 * Writes and reads numbers, strings, arrays and lists as raw bytes over one stream or a pair of
 * streams, so each value written by a WriteX method comes back only through the matching ReadX
 * call made in the same order. Numbers go through BitConverter in the machine's own byte order,
 * and strings are UTF-8 bytes behind a 4-byte length. Every variable-length value starts with an
 * int count, and a count of zero reads back as null, so empty and null collections both come back
 * as null. The ReadXInto methods only forward a ReadX result through an out parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace App.Hooks.Context
{
internal class StreamBuffer
{

	/// <summary>
	/// Reads come from this stream and writes go to the other; with the single-argument constructor
	/// both fields hold the same stream.
	/// </summary>
	private Stream reader;
	private Stream writer;


	public StreamBuffer (Stream wirter, Stream read)
	{
		writer = wirter;
		reader = read;
	}

	/// <summary>
	/// Reads and writes then share one stream and its position, so a read starts wherever the last
	/// write or read left off.
	/// </summary>
	public StreamBuffer (Stream wirter)
	{
		writer = wirter;
		reader = wirter;
	}
	public Stream  BaseStream{
		get{
			return reader;
		}
	}
	public Stream  OutputStream{
		get{
			return writer;
		}
	}

	private void WriteBytes(byte[] bs, int offset, int count)
	{
		writer.Write (bs, offset, count);
	}
	/// <summary>
	/// The buffer holds offset plus count bytes, and data fills it from offset onward. Reads go on
	/// until count bytes have come; a stream that ends before that throws.
	/// </summary>
	private byte[] ReadBytes(int offset, int count)
	{
		byte[] bs = new byte[offset + count];
		int re = 0, n;
		// Stream.Read may return fewer bytes than asked, so the loop keeps reading into the rest
		// of the buffer; a return of 0 at end of stream stops it early and leads to the throw
		// below.
		while (re < count && (n = reader.Read (bs, offset + re, count - re)) > 0)
			re += n;
		if (re != count) {
			throw new  Exception("Read error");
		}
		return bs;
	}

	public void WriteByte(byte  v)
	{
		writer.WriteByte (v);
	}
	public byte ReadByte()
	{
		return (byte)reader.ReadByte ();
	}
	public void ReadByteInto(out byte v)
	{
		v = ReadByte ();
	}
	public void WriteBool(bool v)
	{
		WriteByte (v ? (byte)1 : (byte)0);
	}
	public bool ReadBool()
    {
		return  ReadByte () == (byte)1;
	}
	public void ReadBoolInto(out bool v)
	{
		v = ReadBool ();
	}

	public void WriteInt(int v)
	{
		// On a little-endian machine the value 1 becomes 01 00 00 00; ReadInt undoes this with the
		// same byte order.
		byte[] bv = BitConverter.GetBytes (v);
		WriteBytes (bv, 0, 4);
	}
	public int ReadInt()
	{
		byte[] bv = ReadBytes (0, 4);
		return BitConverter.ToInt32 (bv, 0);
	}

	public void ReadIntInto(out int v)
	{
		v = ReadInt ();
	}

	public void WriteUInt(uint v)
	{
		byte[] bv = BitConverter.GetBytes (v);
		WriteBytes (bv, 0, 4);
	}
	public uint ReadUInt()
	{
		byte[] bv = ReadBytes (0, 4);
		return BitConverter.ToUInt32 (bv, 0);
	}
	public void ReadUIntInto(out uint v)
	{
		v = ReadUInt ();
	}


	/// <summary>
	/// Takes a ushort and writes 2 bytes, read back by ReadShort as a ushort.
	/// </summary>
	public void WriteShort(ushort v)
	{
		byte[] bv = BitConverter.GetBytes (v);
		WriteBytes (bv, 0, 2);
	}
	public ushort ReadShort()
	{
		byte[] bv = ReadBytes (0, 2);
		return BitConverter.ToUInt16(bv, 0);
	}
	public void ReadUShortInto(out ushort v)
	{
		v = ReadShort ();
	}


	public void WriteLong(long v)
	{
		byte[] bv = BitConverter.GetBytes (v);
		WriteBytes (bv, 0, 8);
	}
	public long ReadLong()
	{
		byte[] bv = ReadBytes (0, 8);
		return BitConverter.ToInt64 (bv, 0);
	}
	public void ReadLongInto(out long v)
	{
		v = ReadLong ();
	}


	public void WriteULong(ulong v)
	{
		byte[] bv = BitConverter.GetBytes (v);
		WriteBytes (bv, 0, 8);
	}
	public ulong ReadULong()
	{
		byte[] bv = ReadBytes (0, 8);
		return BitConverter.ToUInt64 (bv, 0);
	}
	public void ReadULongInto(out ulong v)
	{
		v = ReadULong ();
	}


	public void WriteDouble(double v)
	{
		byte[] bv = BitConverter.GetBytes (v);
		WriteBytes (bv, 0,8);
	}
	public double ReadDouble()
	{
		byte[] bv = ReadBytes (0, 8);
		return BitConverter.ToDouble (bv, 0);
	}
	public void ReadDoubleInto(out double v)
	{
		v = ReadDouble ();
	}

	public void WriterIntPtr(IntPtr v)
	{
		// The pointer is always stored as 8 bytes, whatever the process pointer size, so both ends
		// agree on the layout.
		long l = (long)v;
		WriteLong (l);
	}
	public IntPtr ReadNInt()
	{
		long v = ReadLong ();
		return (IntPtr)v;
	}

	public void ReadNIntInto(out IntPtr v)
	{
		v = ReadNInt ();
	}

	public void WriteString(string v)
	{
		
		// Null and the empty string both write the count 00 00 00 00, and ReadString returns null
		// for either.
		if (v == null) {
			WriteInt (0);
		} else {
			byte[] bts = Encoding.UTF8.GetBytes (v);
			// The prefix counts UTF-8 bytes, not characters: "é" encodes to 2 bytes, so the prefix
			// is 2.
			WriteInt (bts.Length);
			WriteBytes (bts, 0, bts.Length);
		}
	}
	public string ReadString()
	{
		
		int len = ReadInt ();
		if (len == 0)
			return null;
		return Encoding.UTF8.GetString (ReadBytes (0, len));
	}
	public void ReadStringInto(out string v)
	{
		v = ReadString ();
	}

	public void WriteStringArray(string[] v)
	{
		
		if (v == null) {
			WriteInt (0);
		} else {
			// Each element carries its own length prefix; {"a", null} writes count 2, then length
			// 1 and the byte for 'a', then length 0, and the null element reads back as null.
			WriteInt (v.Length);
			for (int i = 0; i < v.Length; i++) {
				WriteString (v [i]);
			}
		}
	}
	public string[] ReadStringArray()
	{
		int len = ReadInt ();
		if (len == 0) {
			return null;
		}
		string[] bs = new string[len];
		for (int i = 0; i < len; i++) {
			bs [i] = ReadString ();
		}
		return bs;
	}

	public void ReadStringArrayInto(out string[] v)
	{
		v =  ReadStringArray ();
	}

	public void WriteStringList(List<string> v)
	{
		if (v == null) {
			WriteInt (0);
		} else {
			WriteInt (v.Count);
			for (int i = 0; i < v.Count; i++) {
				WriteString (v [i]);
			}
		}
	}
	public List<string> ReadStringList()
	{
		int len = ReadInt ();
		if (len == 0)
			return null;
		List<string> ls = new List<string> ();
		for (int i = 0; i < len; i++) {
			 ls.Add(ReadString ());
		}
		return ls;
	}
	public void ReadStringListInto(out List<string> v)
	{
		v = ReadStringList ();
	}

	public void WriteStringArrayList(List<string[]> v)
	{
		if (v == null) {
			WriteInt (0);
		} else {
			WriteInt (v.Count);
			for (int i = 0; i < v.Count; i++) {
				WriteStringArray (v[i]);
			}
		}
	}
	public List<string[]> ReadStringArrayList()
	{
		int len = ReadInt ();
		if (len == 0)
			return null;
		List<string[]> ls = new List<string[]> ();
		for (int i = 0; i < len; i++) {
			ls.Add( ReadStringArray ());
		}
		return ls;
	}
	public void ReadStringArrayListInto(out List<string[]> v)
	{
		v = ReadStringArrayList ();
	}

	/// <summary>
	/// Unlike the private three-argument overload, this one writes a length prefix first, so
	/// ReadBytes() can find the end of the data.
	/// </summary>
	public void WriteBytes(byte[] bs)
	{
		if (bs == null) {
			WriteInt (0);
		} else {
			WriteInt (bs.Length);
			WriteBytes (bs, 0, bs.Length);
		}

	}

	/// <summary>
	/// Like the other readers, a zero length returns null, and a stream that ends early throws.
	/// </summary>
	public byte[] ReadBytes()
	{
		int len = ReadInt ();
		if (len == 0)
			return null;
		byte[] bs = new byte[len];
		int re = 0, n;
		// The same partial-read loop as the private ReadBytes, filling the buffer from index 0.
		while (re < len && (n = reader.Read (bs, re, len - re)) > 0)
			re += n;
		if (re != len) {
			throw new  Exception("Read error");
		}
		return bs;
	}

	public void ReadBytesInto(out byte[] bs)
	{
		bs = ReadBytes ();
	}
	public void WriteInts(int[] bs)
	{
		if (bs == null) {
			WriteInt (0);
		} else {
			WriteInt (bs.Length);
			for (int i=0;i<bs.Length;i++)
			{
				WriteInt (bs [i]);
			}
		}
	}
	public int[] ReadInts()
	{
		int len = ReadInt ();
		if (len == 0)
			return null;
		int[] bs = new int[len];
		for (int i=0;i<len;i++)
		{
			bs [i] = ReadInt ();
		}
		return bs;
	}

	public void ReadIntsInto(out int[] bs)
	{
		bs = ReadInts ();
	}

	public void WriteLongs(long[] bs)
	{
		if (bs == null) {
			WriteInt (0);
		} else {
			WriteInt (bs.Length);
			for (int i=0;i<bs.Length;i++)
			{
				WriteLong (bs [i]);
			}
		}
	}
	public long[] ReadLongs()
	{
		int len = ReadInt ();
		if (len == 0)
			return null;
		long[] bs = new long[len];
		for (int i=0;i<len;i++)
		{
			bs [i] = ReadLong ();
		}
		return bs;
	}
	public void ReadLongsInto(out long[] bs)
	{
		bs = ReadLongs ();
	}

	public void WriteULongs(ulong[] bs)
	{
		if (bs == null) {
			WriteInt (0);
		} else {
			WriteInt (bs.Length);
			for (int i=0;i<bs.Length;i++)
			{
				WriteULong (bs [i]);
			}
		}
	}
	public ulong[] ReadULongs()
	{
		int len = ReadInt ();
		if (len == 0)
			return null;
		ulong[] bs = new ulong[len];
		for (int i=0;i<len;i++)
		{
			bs [i] = ReadULong ();
		}
		return bs;
	}
	public void ReadULongsInto(out ulong[] bs)
	{
		bs = ReadULongs ();
	}


	public void WriteNInts(IntPtr[] p)
	{
		long[] bs = null;
		// The pointers are turned into longs so the layout matches WriteLongs exactly; a null
		// array passes null on and writes a count of 0.
		if (p != null) {
			bs = new long[p.Length];
			for (int i = 0; i < p.Length; i++) {
				bs [i] = (long)p [i];
			}
		}
		WriteLongs(bs);

	}
	public IntPtr[] ReadNInts()
	{
		long[] bs = ReadLongs ();
		if (bs == null) {
			return null;
		} else {
			IntPtr[] ips = new IntPtr[bs.Length];
			for (int i = 0; i < bs.Length; i++) {
				ips [i] = (IntPtr)bs [i];
			}
			return ips;
		}
	}
	public void ReadNIntsInto(out IntPtr[] ips)
	{
		ips = ReadNInts ();
	}

	public void WriteDateTime(DateTime v)
	{
		// Only the tick count is stored, so Kind is not kept and new DateTime(long) reads it back
		// as Unspecified.
		long t = v.Ticks;
		WriteLong (t);
	}

	public DateTime ReadDateTime()
	{
		long t = ReadLong ();
		return new DateTime (t);
	}

	public void ReadDateTimeInto(out DateTime v)
	{
		v = ReadDateTime ();
	}

	public void WriteColor(Chromium.CfxColor v)
	{

		// The byte order A, R, G, B must match the read order in ReadColorInto.
		WriteByte (v.A);
		WriteByte (v.R);
		WriteByte (v.G);
		WriteByte (v.B);
	}

	public void ReadColorInto(out Chromium.CfxColor v)
	{
		byte a = ReadByte ();
		byte r = ReadByte ();
		byte g = ReadByte ();
		byte b = ReadByte ();
		v = Chromium.CfxColor.FromArgb (a, r, g, b);
	}

}

}
