/*
 * Forwards writes of a path to one sheet of the Workbook held in Backend, but only after
 * EnsureReady and while Checks.IsValid holds; otherwise it throws. The Write overloads differ only
 * in how many of stroke, fill, encoding and noSignature they pass on unchanged.
 */
using System;
using System.Text;

internal partial class ChannelWriter : IDisposable, IArchiveWriter
{
	/// <summary>
	/// Each Write indexes Sheets with pg, so pg must be a valid sheet index.
	/// </summary>
	internal Workbook Backend;

	public void Write(string pathName, int pg)
	{
		// Runs before the check, so it runs even when the call then throws.
		EnsureReady();
		if (Checks.IsValid)
		{
			Backend.Sheets[pg].Write(pathName);
			return;
		}
		// Nothing is written on this path; each overload passes its own number to the lookup.
		throw new Exception(StringDecoder.Lookup("", 61568));
	}

	public void Write(string pathName, int pg, string stroke)
	{
		EnsureReady();
		if (Checks.IsValid)
		{
			Backend.Sheets[pg].Write(pathName, stroke);
			return;
		}
		throw new Exception(StringDecoder.Lookup("", 57848));
	}

	public void Write(string pathName, int pg, string stroke, string fill)
	{
		EnsureReady();
		if (Checks.IsValid)
		{
			Backend.Sheets[pg].Write(pathName, stroke, fill);
			return;
		}
		throw new Exception(StringDecoder.Lookup("", 61354));
	}

	public void Write(string pathName, int pg, string stroke, string fill, Encoding encoding)
	{
		EnsureReady();
		if (Checks.IsValid)
		{
			Backend.Sheets[pg].Write(pathName, stroke, fill, encoding);
			return;
		}
		throw new Exception(StringDecoder.Lookup("", 62335));
	}

	public void Write(string pathName, int pg, string stroke, string fill, Encoding encoding, bool noSignature)
	{
		EnsureReady();
		if (Checks.IsValid)
		{
			// The sheet's Write receives every argument except pg, in the same order.
			Backend.Sheets[pg].Write(pathName, stroke, fill, encoding, noSignature);
			return;
		}
		throw new Exception(StringDecoder.Lookup("", 62637));
	}
}
