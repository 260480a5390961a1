// Stand-in for the PDF SDK's reader (Document.cs), the part that 001's HTML page renderer (PageRenderer4) reads: the
// document's objects by number, as dictionaries in PDF syntax (nw) or as entries with their stream's data
// (SectionEntry), the text of PDF strings, a page's dictionary and annotations, through PdfPig; where the
// conversion's output goes (bqul: the images saved as files go beside it); and its diagnostics (bqus: the fonts
// drawn are collected; bqut: every font could be drawn; nyf: a warning, which is not kept).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Tokens;

internal partial class Document
{
	private string outputPath;

	internal bool bqus;

	internal bool bqut = true;

	internal string bqul
	{
		get { return outputPath ?? FileName ?? Path.GetFullPath("document.pdf"); }
		set { outputPath = value; }
	}

	/// <summary>The highest object number: what has no object of its own (an inline image) is counted on from it.</summary>
	internal int bqvt => Pdf.Structure.CrossReferenceTable.ObjectOffsets.Keys.Select(key => (int)key.ObjectNumber).DefaultIfEmpty(0).Max();

	internal void nyf(string message)
	{
	}

	/// <summary>The object of a number (generation 0 first, else the one the cross-reference table holds).</summary>
	internal IToken GetObject(int number)
	{
		IndirectReference reference = Pdf.Structure.CrossReferenceTable.ObjectOffsets.Keys.FirstOrDefault(key => key.ObjectNumber == number);
		return Resolve(new IndirectReferenceToken(reference.ObjectNumber == number ? reference : new IndirectReference(number, 0)));
	}

	private static readonly Regex Reference = new Regex(@"^\s*(\d+)\s+\d+\s+(R|obj)\s*$");

	/// <summary>The object number of a reference written "n g R", or -1.</summary>
	internal static int ReferenceNumber(string value)
	{
		Match match = value == null ? Match.Empty : Reference.Match(value);
		return match.Success ? int.Parse(match.Groups[1].Value) : -1;
	}

	/// <summary>The text of a value: a string's text, a name without its slash, a reference's object's text.</summary>
	internal string nzo(string value)
	{
		if (value == null)
			return null;
		int number = ReferenceNumber(value);
		if (number >= 0)
			return nzo(oax(number));
		value = value.Trim();
		if (value.StartsWith("(") || (value.StartsWith("<") && !value.StartsWith("<<")))
			return nw.DecodeString(value);
		return value.StartsWith("/") ? value.Substring(1) : value;
	}

	/// <summary>The dictionary (or stream's dictionary) of an object, or null.</summary>
	internal nw oab(int number)
	{
		IToken token = GetObject(number);
		DictionaryToken dictionary = token as DictionaryToken ?? (token as StreamToken)?.StreamDictionary;
		return dictionary == null ? null : new nw(dictionary, number);
	}

	/// <summary>A dictionary written in place ("&lt;&lt; ... &gt;&gt;") or by reference, or null.</summary>
	internal nw oac(string value)
	{
		if (value == null)
			return null;
		int number = ReferenceNumber(value);
		if (number >= 0)
			return oab(number);
		return value.TrimStart().StartsWith("<<") ? new nw(value) : null;
	}

	/// <summary>An object in PDF syntax.</summary>
	internal string oax(int number)
	{
		return nw.ToText(GetObject(number));
	}

	/// <summary>The object that a reference ("n g R") stands for, in PDF syntax.</summary>
	internal string oce(string reference)
	{
		return oax(ReferenceNumber(reference));
	}

	/// <summary>An object with its dictionary and its stream's data (decoded; a JPEG or JPEG 2000 image's data as it
	/// stands), by reference or number; null for none.</summary>
	internal SectionEntry GetEntry(IToken token)
	{
		int number = token is IndirectReferenceToken reference ? (int)reference.Data.ObjectNumber : 0;
		token = Resolve(token);
		SectionEntry entry = new SectionEntry { bqwa = number, Owner = this };
		if (token is StreamToken stream)
		{
			entry.bqwb = new nw(stream.StreamDictionary, number);
			string filter = entry.bqwb["/Filter"] ?? "";
			try
			{
				entry.bqwc = filter.Contains("DCTDecode") || filter.Contains("JPXDecode") ? stream.Data.ToArray() : Decode(stream);
			}
			catch (System.Exception)
			{
				entry.bqwc = stream.Data.ToArray();
			}
		}
		else if (token is DictionaryToken dictionary)
		{
			entry.bqwb = new nw(dictionary, number);
		}
		else
		{
			return null;
		}
		return entry;
	}

	internal SectionEntry GetEntry(int number)
	{
		return number < 0 ? null : GetEntry(new IndirectReferenceToken(new IndirectReference(number, 0)));
	}

	/// <summary>An inline image's data through its (first) filter; a JPEG's as it stands.</summary>
	internal byte[] DecodeInline(nw dictionary, byte[] data)
	{
		string filter = dictionary["/Filter"] ?? "";
		if (filter.Length == 0 || filter.Contains("DCTDecode") || filter.Contains("JPXDecode"))
			return data;
		var entries = new Dictionary<NameToken, IToken> { { NameToken.Filter, NameToken.Create(filter.Trim('[', ']', ' ').Split(' ')[0].TrimStart('/')) } };
		try
		{
			return Decode(new StreamToken(new DictionaryToken(entries), data));
		}
		catch (System.Exception)
		{
			return data;
		}
	}

	/// <summary>A value of a dictionary token, followed to its object.</summary>
	internal IToken Get(DictionaryToken dictionary, string key)
	{
		return dictionary != null && dictionary.TryGet(NameToken.Create(key), out IToken value) ? Resolve(value) : null;
	}

	/// <summary>The dictionary of a page (zero-based), its resources included.</summary>
	internal nw GetPageDictionary(int index)
	{
		return new nw(GetPdfPage(index).Dictionary, 0);
	}

	/// <summary>The annotations of a page, each with its object's number under /MyAdictId.</summary>
	internal nw[] GetPageAnnotations(int index)
	{
		if (!(Get(GetPdfPage(index).Dictionary, "Annots") is ArrayToken annotations))
			return null;
		List<nw> result = new List<nw>();
		foreach (IToken annotation in annotations.Data)
		{
			int number = annotation is IndirectReferenceToken reference ? (int)reference.Data.ObjectNumber : 0;
			if (Resolve(annotation) is DictionaryToken dictionary)
				result.Add(new nw(dictionary, number) { ["/MyAdictId"] = number.ToString() });
		}
		return result.ToArray();
	}
}
