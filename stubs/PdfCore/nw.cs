// Stand-in for the PDF SDK's dictionary object (outside code): a PDF dictionary as the SDK hands it to 001's HTML page
// renderer, each key a name ("/Subtype") and each value in PDF syntax ("/Widget", "[0 0 100 20]", "12 0 R",
// "(text)", "<< ... >>"). It is read from PdfPig's tokens, or from PDF text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UglyToad.PdfPig.Tokens;

internal class nw : Hashtable
{
	internal nw()
	{
	}

	/// <summary>A dictionary written in PDF syntax ("&lt;&lt; /Key value ... &gt;&gt;").</summary>
	internal nw(string text)
	{
		int position = text.IndexOf("<<", StringComparison.Ordinal) + 2;
		while (position > 1 && position < text.Length)
		{
			SkipSpace(text, ref position);
			if (position >= text.Length || text[position] != '/')
				break;
			string key = ReadValue(text, ref position);
			SkipSpace(text, ref position);
			base[key] = ReadValue(text, ref position);
		}
	}

	internal nw(DictionaryToken dictionary, int number)
	{
		foreach (KeyValuePair<string, IToken> entry in dictionary.Data)
			base["/" + entry.Key] = ToText(entry.Value);
	}

	public string this[string key]
	{
		get { return base[key] as string; }
		set { base[key] = value; }
	}

	/// <summary>Whether the dictionary's /Subtype is the name.</summary>
	internal bool nvm(string subtype)
	{
		return this["/Subtype"] == subtype;
	}

	/// <summary>The first key that is not /Off: the on state of a button's appearances.</summary>
	internal string nvt()
	{
		return Keys.OfType<string>().FirstOrDefault(key => key != "/Off") ?? "";
	}

	/// <summary>A PdfPig token in PDF syntax.</summary>
	internal static string ToText(IToken token)
	{
		switch (token)
		{
			case NameToken name:
				return "/" + name.Data;
			case NumericToken number:
				return number.Data.ToString(CultureInfo.InvariantCulture);
			case StringToken text:
				return Literal(text.Data);
			case HexToken hex:
				return Literal(hex.Data);
			case BooleanToken boolean:
				return boolean.Data ? "true" : "false";
			case IndirectReferenceToken reference:
				return reference.Data.ObjectNumber + " " + reference.Data.Generation + " R";
			case ArrayToken array:
				return "[" + string.Join(" ", array.Data.Select(ToText)) + "]";
			case DictionaryToken dictionary:
				return "<<" + string.Concat(dictionary.Data.Select(entry => "/" + entry.Key + " " + ToText(entry.Value) + " ")) + ">>";
			case StreamToken stream:
				return ToText(stream.StreamDictionary);
			default:
				return "null";
		}
	}

	private static string Literal(string text)
	{
		return "(" + text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", "\\r").Replace("\n", "\\n") + ")";
	}

	/// <summary>The text of a PDF string ("(...)" with its escapes, or "&lt;hex&gt;"), a character a byte; with unicode,
	/// decoded as UTF-16 when it starts with the byte order mark.</summary>
	internal static string DecodeString(string text, bool unicode = true)
	{
		StringBuilder chars = new StringBuilder();
		if (text.StartsWith("<", StringComparison.Ordinal))
		{
			string hex = new string(text.Where(Uri.IsHexDigit).ToArray());
			if (hex.Length % 2 == 1)
				hex += "0";
			for (int i = 0; i < hex.Length; i += 2)
				chars.Append((char)Convert.ToByte(hex.Substring(i, 2), 16));
		}
		else
		{
			for (int i = 1; i < text.Length - 1; i++)
			{
				char c = text[i];
				if (c != '\\' || i + 1 >= text.Length - 1)
				{
					chars.Append(c);
					continue;
				}
				c = text[++i];
				int octal = 0, digits = 0;
				while (digits < 3 && i < text.Length - 1 && text[i] >= '0' && text[i] <= '7')
				{
					octal = octal * 8 + text[i++] - '0';
					digits++;
				}
				if (digits > 0)
				{
					chars.Append((char)octal);
					i--;
					continue;
				}
				int escape = "nrtbf".IndexOf(c);
				if (escape >= 0)
					chars.Append("\n\r\t\b\f"[escape]);
				else if (c != '\r' && c != '\n')
					chars.Append(c);
			}
		}
		string result = chars.ToString();
		if (unicode && result.Length >= 2 && result[0] == '\u00FE' && result[1] == '\u00FF' && result.All(c => c < 256))
			return Encoding.BigEndianUnicode.GetString(result.Skip(2).Select(c => (byte)c).ToArray());
		return result;
	}

	private static void SkipSpace(string text, ref int position)
	{
		while (position < text.Length && char.IsWhiteSpace(text[position]))
			position++;
	}

	private static bool At(string text, int position, string what)
	{
		return string.CompareOrdinal(text, position, what, 0, what.Length) == 0;
	}

	/// <summary>The value (or name) that starts at position, as it is written; position moves past it.</summary>
	internal static string ReadValue(string text, ref int position)
	{
		int start = position;
		if (position >= text.Length)
			return "";
		char c = text[position];
		if (c == '(')
		{
			int depth = 0;
			do
			{
				c = text[position++];
				if (c == '\\')
					position++;
				else if (c == '(')
					depth++;
				else if (c == ')')
					depth--;
			}
			while (depth > 0 && position < text.Length);
		}
		else if (c == '[' || At(text, start, "<<"))
		{
			string close = c == '[' ? "]" : ">>";
			position += c == '[' ? 1 : 2;
			while (true)
			{
				SkipSpace(text, ref position);
				if (position >= text.Length)
					break;
				if (At(text, position, close))
				{
					position += close.Length;
					break;
				}
				ReadValue(text, ref position);
			}
		}
		else if (c == '<')
		{
			position = text.IndexOf('>', position) + 1;
		}
		else
		{
			Match reference = Regex.Match(text.Substring(start), @"^\d+\s+\d+\s+R(?![A-Za-z0-9])");
			if (reference.Success)
			{
				position += reference.Length;
			}
			else
			{
				position++;
				while (position < text.Length && !char.IsWhiteSpace(text[position]) && "/[]()<>".IndexOf(text[position]) < 0)
					position++;
			}
		}
		return text.Substring(start, Math.Max(0, Math.Min(position, text.Length) - start));
	}
}
