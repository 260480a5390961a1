/*
 * Rewrites a PDF by copying each live object into a fresh buffer and appending a new
 * cross-reference stream, optionally re-encoding images along the way. The public Compress
 * overloads funnel into Compress(Stream, Stream, CacheConfig). It parses the input into a
 * Document, decrypts and recurses if the document is encrypted, then assembles the output with
 * ReadHeader, ReadObject and EncodeImage. CompressFile and CompressStreams follow the same path
 * without image re-encoding. Progress and cancellation flow through ReportProgress and
 * ProgressChanged, and PasswordNeeded is raised only after an empty password fails. Passwords and
 * other options live in the shared settings field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

internal class PdfCompressor : ctt, IDisposable
{
	public PdfCompressor()
	{
	}

	/// <summary>
	/// The settings field initializer runs before this body, so the property setters below always
	/// have a DiffSettings instance to write into.
	/// </summary>
	public PdfCompressor(string userPassword, string ownerPassword)
	{
		this.UserPassword = userPassword;
		this.OwnerPassword = ownerPassword;
	}

	public void Dispose()
	{
	}

	public void Compress(string inputFile, string outputFile)
	{
		this.Compress(inputFile, outputFile, null);
	}

	/// <summary>
	/// The input is opened read-only and the output is created or truncated. Any IOException,
	/// including one raised while compressing, is rewrapped as ExtractionException; other exception
	/// types pass through unchanged.
	/// </summary>
	public void Compress(string inputFile, string outputFile, CacheConfig config)
	{
		try
		{
			using (FileStream inputStream = File.OpenRead(inputFile))
			{
				using (FileStream outputStream = File.Open(outputFile, FileMode.Create))
				{
					this.Compress(inputStream, outputStream, config);
				}
			}
		}
		catch (IOException innerEx)
		{
			throw new ExtractionException(StringDecoder.Lookup("GP/<GPUMV\\\\P/X", 62126), innerEx);
		}
	}

	[ComVisible(false)]
	public void Compress(Stream input, Stream output)
	{
		this.Compress(input, output, null);
	}

	[ComVisible(false)]
	public void Compress(Stream input, Stream output, CacheConfig config)
	{
		if (input == null || !input.CanRead)
		{
			throw new ArgumentException(StringDecoder.Lookup("^TTJP?_S^S_?V?PQN[", 61982), StringDecoder.Lookup("tgeceYU]XmeerXWikmff", 59942));
		}

		if (output == null || !output.CanWrite)
		{
			throw new ArgumentException(StringDecoder.Lookup("abSnbohof", 59485), StringDecoder.Lookup("^YQLX^LPLL[IPPLJPcdlcrg", 62273));
		}

		input.Position = 0L;
		output.Position = 0L;
		if (config == null)
		{
			config = new CacheConfig();
		}

		// Maps the public CacheMode onto the encoder's ys.yt mode used by EncodeImage. Any
		// unlisted mode value keeps Default.
		var imageMode = ys.yt.Default;
		switch (config.Mode)
		{
			case CacheMode.Default:
				imageMode = ys.yt.Default;
				break;
			case CacheMode.Full:
				imageMode = ys.yt.Full;
				break;
			case CacheMode.Light:
				imageMode = ys.yt.Light;
				break;
		}

		var cancel = false;
		this.ReportProgress(1.0, ref cancel);
		if (cancel)
		{
			this.ThrowCancelled();
		}

		Document document;
		try
		{
			document = new Document(input, false, true);
		}
		catch (PdfSyntaxException innerEx)
		{
			throw new PdfParseException(StringDecoder.Lookup("_Y]Z\\\\[ZUFRZCPGbOJ^`YSQTKTTMK[G", 60013), innerEx);
		}

		this.ReportProgress(2.0, ref cancel);
		if (cancel)
		{
			this.ThrowCancelled();
		}

		// Encrypted input is decrypted into memory and the whole method runs again on that copy.
		// Recursion works because the callee resets the fresh MemoryStream's Position to 0 before
		// reading.
		if (document.bqvw)
		{
			// With StrictMode on (the default), a document whose bqvh flag is false is refused
			// before any password is tried.
			if (this.StrictMode && !document.bqvh)
			{
				throw new EncryptedDocumentException(StringDecoder.Lookup("CfeikV?[KjXh", 61602));
			}

			input.Position = 0L;
			var password = "";
			PdfDocument3 decrypted = null;
			// An empty password is tried first. PasswordNeeded is raised only if that fails, and a
			// second EncryptedStreamException becomes NullDocumentException. With no subscriber,
			// the retry uses the empty password again.
			try
			{
				decrypted = new PdfDocument3(input, password);
			}
			catch (EncryptedStreamException)
			{
				if (this.PasswordNeeded != null)
				{
					this.PasswordNeeded(this, "", ref password);
				}

				input.Position = 0L;
				if (decrypted != null)
				{
					decrypted.Dispose();
				}

				try
				{
					decrypted = new PdfDocument3(input, password);
				}
				catch (EncryptedStreamException)
				{
					throw new NullDocumentException(StringDecoder.Lookup("klbncnbkHmgbomelkK\\]m_lr^_u[u[xY", 63682));
				}
			}

			// Clearing the encryption level before bfei writes the document out, so the recursive
			// pass sees an unencrypted document.
			decrypted.bzkp.capd = EncryptionLevel.None;
			Stream decryptedStream = new MemoryStream();
			decrypted.bfei(decryptedStream);
			decrypted.Dispose();
			document.Dispose();
			this.Compress(decryptedStream, output, config);
			return;
		}

		this.ReportProgress(1.0, ref cancel);
		if (cancel)
		{
			this.ThrowCancelled();
		}

		var target = output;
		var result = new MemoryStream();
		input.Position = 0L;
		// The output starts with the input's own header bytes, as cut by ReadHeader.
		var header = this.ReadHeader(input);
		result.Write(header, 0, header.Length);
		var xref = new ol(0L);
		xref.bqwp = new nw("");
		xref.bqwp.Add(StringDecoder.Lookup("JTTJ2TVVH1.4", 61679), StringDecoder.Lookup("%P*PP%PZ*&", 63731));
		xref.bqwp.Add(StringDecoder.Lookup("$((!U__bVaU!'(", 62569), StringDecoder.Lookup("!(#$\"R#--Q", 62890));
		xref.bqwp.Add(StringDecoder.Lookup("_eagd@\\@X", 63243), document.bquo + StringDecoder.Lookup("\\Y", 58706));
		var maxObjectNumber = 0;
		// Maps an object number to the index of its image entry in bqvs. When several entries
		// share a number, the one with the larger bqvz wins; for example, entries at indexes 3 and
		// 7, both for object 12, with bqvz 0 and 1, leave 12 mapped to 7.
		var imageIndexes = new Dictionary<int, int>();
		for (var i = 0; i < document.bqvs.Count; i++)
		{
			if (imageIndexes.ContainsKey(document.bqvs[i].bqwa))
			{
				var existing = imageIndexes[document.bqvs[i].bqwa];
				if (document.bqvs[i].bqvz > document.bqvs[existing].bqvz)
				{
					imageIndexes[document.bqvs[i].bqwa] = i;
				}
			}
			else
			{
				imageIndexes.Add(document.bqvs[i].bqwa, i);
			}
		}

		// Object numbers whose bqur section has bqwu equal to 0 are collected here and kept out of
		// the new table.
		var freeObjects = new List<int>();
		for (var j = 0; j < document.bqur.Count; j++)
		{
			if (document.bqur[j].bqwu == 0)
			{
				freeObjects.Add(document.bqur[j].bqwr);
			}
		}

		var pageCount = document.bqvo.Count;
		var annotationCounts = new List<int>();
		// Records on-page bounds per image object number by walking every page's renderer. Only
		// the first bounds seen for an object are kept. EncodeImage uses these bounds to judge
		// effective resolution.
		var imageBounds = new Dictionary<int, RectangleF>();
		for (var k = 0; k < pageCount; k++)
		{
			var renderer = PageRenderer4.CreatePageRenderer(document.bqvo[k].bqwd, document, ImageUtils.ImageType.bmp);
			annotationCounts.Add(renderer.GetAnnotationCount());
			for (var l = 0; l < annotationCounts[k]; l++)
			{
				var entry = renderer.GetAnnotationStream(l);
				var bounds = renderer.GetAnnotationBounds(l, false);
				if (!imageBounds.ContainsKey(entry.bqwa))
				{
					imageBounds.Add(entry.bqwa, bounds);
				}
			}
		}

		// Sections are visited from last to first. Entries are kept only if they are of type 'n'
		// or 'c', have a positive object number and a positive offset, and are not in freeObjects.
		for (var m = document.bqur.Count - 1; m >= 0; m--)
		{
			for (var n = 0; n < document.bqur[m].bqwo.Count; n++)
			{
				var reference = new ok(document.bqur[m].bqwo[n]);
				var objectNumber = document.bqur[m].bqwn[n];
				if ((reference.Type == 'n' || reference.Type == 'c') && objectNumber > 0 && reference.bqwg > 0L && freeObjects.IndexOf(objectNumber) <= -1)
				{
					xref.ofb(objectNumber, reference);
				}
			}
		}

		for (var index = 0; index < xref.bqwo.Count; index++)
		{
			var reference = xref.bqwo[index];
			var objectNumber = xref.bqwn[index];
			if (maxObjectNumber < objectNumber)
			{
				maxObjectNumber = objectNumber;
			}

			// Only 'n' entries have bytes copied. 'c' entries stay in the table with the values
			// they were added with.
			if (reference.Type == 'n')
			{
				MemoryStream objectData = null;
				if (imageIndexes.ContainsKey(objectNumber))
				{
					var generation = reference.bqwh;
					objectData = this.EncodeImage(imageIndexes[objectNumber], generation, document, imageBounds, config, imageMode);
					if (objectData != null)
					{
						var original = this.ReadObject(input, reference.bqwg);
						// The re-encoded image is kept only if it is strictly smaller than the
						// original, unless config.Locked is set, which always keeps the re-encoded
						// form. A null from EncodeImage falls through to the verbatim copy below.
						if (original.Length <= objectData.Length && !config.Locked)
						{
							objectData = original;
						}
					}
				}

				if (objectData == null)
				{
					objectData = this.ReadObject(input, reference.bqwg);
				}

				// The new offset is taken before writing, so it points at the object's first byte.
				// A carriage return follows each object as a separator.
				xref.bqwo[index].bqwg = (int)result.Length;
				result.Seek(0L, SeekOrigin.End);
				objectData.WriteTo(result);
				result.WriteByte(13);
			}
		}

		// The cross-reference stream itself starts at the current end of the buffer. Its object
		// number is one past the highest number copied. For example, if the highest is 40, the
		// xref stream becomes object 41, and maxObjectNumber ends as 42, which is written as the
		// table's size entry.
		var xrefOffset = result.Length;
		maxObjectNumber++;
		xref.bqwr = maxObjectNumber;
		if (xref.bqwr >= maxObjectNumber)
		{
			maxObjectNumber = xref.bqwr + 1;
		}

		// Adds the xref stream's own entry at offset result.Length, which equals xrefOffset at
		// this point.
		xref.ofb(xref.bqwr, new ok(result.Length, 0, 'n'));
		xref.bqwp.Add(StringDecoder.Lookup("%%b%*\\%%2*,", 60147), maxObjectNumber.ToString());
		var xrefData = xref.ofh();
		var objectHeader = xref.bqwr + StringDecoder.Lookup("XYZ[\\XX: ", 61064) + xref.bqwp + StringDecoder.Lookup("9{vj{{q)-", 58436);
		// The object is written as its number, the dictionary text, the table data from ofh, and
		// closing text. The startxref offset recorded earlier follows, then the trailer text.
		result.Write(ImageUtils.oxm(objectHeader), 0, objectHeader.Length);
		xrefData.WriteTo(result);
		var objectFooter = StringDecoder.Lookup("tsssH", 62736);
		result.Write(ImageUtils.oxm(objectFooter), 0, objectFooter.Length);
		var startXref = StringDecoder.Lookup("~}i~}h.(+.6%3)", 62417) + xrefOffset + StringDecoder.Lookup("RST5QU,]]", 60769);
		result.Write(ImageUtils.oxm(startXref), 0, startXref.Length);
		var trailer = StringDecoder.Lookup("\\_/^`/ZXII ", 63265);
		result.Write(ImageUtils.oxm(trailer), 0, trailer.Length);
		// The buffer is rewound and passed to ImageUtils.pas together with the caller's output
		// stream.
		result.Position = 0L;
		ImageUtils.pas(result, target);
	}

	public object CompressObject(object data)
	{
		return this.CompressObject(data, null);
	}

	/// <summary>
	/// Round-trips arbitrary data through bytes: ByteConverter.aqja produces the input bytes,
	/// Compress runs in memory, and aqjb converts the result back.
	/// </summary>
	public object CompressObject(object data, CacheConfig config)
	{
		using (var inputStream = new MemoryStream(ByteConverter.aqja(data)))
		{
			using (var outputStream = new MemoryStream())
			{
				this.Compress(inputStream, outputStream, config);
				return ByteConverter.aqjb(outputStream.ToArray());
			}
		}
	}

	internal void CompressFile(string inputFile, string outputFile)
	{
		try
		{
			using (FileStream inputStream = File.OpenRead(inputFile))
			{
				using (FileStream outputStream = File.Open(outputFile, FileMode.Create))
				{
					this.CompressStreams(inputStream, outputStream, null);
				}
			}
		}
		catch (IOException innerEx)
		{
			throw new ExtractionException(StringDecoder.Lookup("\\cjib`_NZXYWX\\APX@RRQD?HBTR", 63008), innerEx);
		}
	}

	/// <summary>
	/// Same pipeline as Compress, except that images are never re-encoded and every selected object
	/// is copied verbatim. The cross-reference filter additionally requires the entry's bqwk flag.
	/// Encrypted input recurses into this method, not Compress.
	/// </summary>
	internal void CompressStreams(Stream input, Stream output, CacheConfig config)
	{
		if (input == null || !input.CanRead)
		{
			throw new ArgumentException(StringDecoder.Lookup("}sttnsypl9|xy<u=Rkqvj", 58249), StringDecoder.Lookup("IHUKSEF^ZYeYVZR", 63545));
		}

		if (output == null || !output.CanWrite)
		{
			throw new ArgumentException(StringDecoder.Lookup("@G@>ACEAHEHLK", 60687), StringDecoder.Lookup("78PN@IHAD", 61081));
		}

		input.Position = 0L;
		output.Position = 0L;
		if (config == null)
		{
			config = new CacheConfig();
		}

		var cancel = false;
		this.ReportProgress(1.0, ref cancel);
		if (cancel)
		{
			this.ThrowCancelled();
		}

		Document document;
		try
		{
			document = new Document(input, false, true);
		}
		catch (PdfSyntaxException innerEx)
		{
			throw new PdfParseException(StringDecoder.Lookup("6$1)+-6%2+$:%/,:$:8", 57502), innerEx);
		}

		this.ReportProgress(2.0, ref cancel);
		if (cancel)
		{
			this.ThrowCancelled();
		}

		Stream decryptedStream;
		if (document.bqvw)
		{
			if (this.StrictMode && !document.bqvh)
			{
				throw new EncryptedDocumentException(StringDecoder.Lookup("jd|}", 58084));
			}

			input.Position = 0L;
			var password = "";
			PdfDocument3 decrypted = null;
			try
			{
				decrypted = new PdfDocument3(input, password);
			}
			catch (EncryptedStreamException)
			{
				if (this.PasswordNeeded != null)
				{
					this.PasswordNeeded(this, "", ref password);
				}

				input.Position = 0L;
				if (decrypted != null)
				{
					decrypted.Dispose();
				}

				try
				{
					decrypted = new PdfDocument3(input, password);
				}
				catch (EncryptedStreamException)
				{
					throw new NullDocumentException(StringDecoder.Lookup("|~n{~€}€~„v€sw", 62357));
				}
			}

			decrypted.bzkp.capd = EncryptionLevel.None;
			decryptedStream = new MemoryStream();
			decrypted.bfei(decryptedStream);
			decrypted.Dispose();
			document.Dispose();
			this.CompressStreams(decryptedStream, output, config);
			return;
		}

		this.ReportProgress(1.0, ref cancel);
		if (cancel)
		{
			this.ThrowCancelled();
		}

		var target = output;
		// Each ImageWriter from rpu is drawn into a throwaway 24-bit bitmap sized from brgu and
		// brgv rounded to whole pixels. The bitmap and graphics are disposed even if rqe throws,
		// and nothing drawn reaches the output.
		foreach (ImageWriter writer in ImageWriter.rpu(document, ImageUtils.ImageType.png))
		{
			var width = (int)Math.Round(writer.brgu);
			var height = (int)Math.Round(writer.brgv);
			var bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			var graphics = Graphics.FromImage(bitmap);
			try
			{
				writer.qrf = true;
				writer.qrd = true;
				writer.qre = true;
				writer.brgh = width;
				writer.rqe(ref graphics, ref bitmap);
			}
			finally
			{
				graphics.Dispose();
				bitmap.Dispose();
			}
		}

		var result = new MemoryStream();
		input.Position = 0L;
		var header = this.ReadHeader(input);
		result.Write(header, 0, header.Length);
		var xref = new ol(0L);
		xref.bqwp = new nw("");
		xref.bqwp.Add(StringDecoder.Lookup("NSSN2TVVGPON", 60168), StringDecoder.Lookup("#(#R)!OT\"_Z\"O#$.", 62705));
		xref.bqwp.Add(StringDecoder.Lookup("./-de-/&!.", 61863), StringDecoder.Lookup("(%#\"%$Q+#!", 59325));
		var dictionary = xref.bqwp;
		var key = StringDecoder.Lookup("(%ae!(!e\",`,&!", 59349);
		// Same size entry as in Compress: document.bquo with a fixed suffix appended.
		var size = document.bquo;
		dictionary.Add(key, size + StringDecoder.Lookup("\\Y", 60105));
		var maxObjectNumber = 0;
		var freeObjects = new List<int>();
		for (var i = 0; i < document.bqur.Count; i++)
		{
			if (document.bqur[i].bqwu == 0)
			{
				freeObjects.Add(document.bqur[i].bqwr);
			}
		}

		for (var j = document.bqur.Count - 1; j >= 0; j--)
		{
			for (var k = 0; k < document.bqur[j].bqwo.Count; k++)
			{
				var reference = new ok(document.bqur[j].bqwo[k]);
				var objectNumber = document.bqur[j].bqwn[k];
				if ((reference.Type == 'n' || reference.Type == 'c') && objectNumber > 0 && reference.bqwg > 0L && reference.bqwk && freeObjects.IndexOf(objectNumber) <= -1)
				{
					xref.ofb(objectNumber, reference);
				}
			}
		}

		for (var l = 0; l < xref.bqwo.Count; l++)
		{
			var reference = xref.bqwo[l];
			var objectNumber = xref.bqwn[l];
			if (maxObjectNumber < objectNumber)
			{
				maxObjectNumber = objectNumber;
			}

			if (reference.Type == 'n')
			{
				var objectData = this.ReadObject(input, reference.bqwg);
				xref.bqwo[l].bqwg = (int)result.Length;
				result.Seek(0L, SeekOrigin.End);
				objectData.WriteTo(result);
				result.WriteByte(13);
			}
		}

		var xrefOffset = result.Length;
		maxObjectNumber++;
		xref.bqwr = maxObjectNumber;
		if (xref.bqwr >= maxObjectNumber)
		{
			maxObjectNumber = xref.bqwr + 1;
		}

		xref.ofb(xref.bqwr, new ok(result.Length, 0, 'n'));
		xref.bqwp.Add(StringDecoder.Lookup("%&u!$d)'((*", 63169), maxObjectNumber.ToString());
		var xrefData = xref.ofh();
		var xrefNumber = xref.bqwr;
		var objectHeader = xrefNumber.ToString() + StringDecoder.Lookup("[Y|Xx[Y, P", 63368) + xref.bqwp + StringDecoder.Lookup("xy}zrW)-", 63156);
		result.Write(ImageUtils.oxm(objectHeader), 0, objectHeader.Length);
		xrefData.WriteTo(result);
		var objectFooter = StringDecoder.Lookup("/0>.099<&9?d", 62056);
		result.Write(ImageUtils.oxm(objectFooter), 0, objectFooter.Length);
		var startXref = StringDecoder.Lookup(".- ,* >=>79g", 60622) + xrefOffset + StringDecoder.Lookup("\\Y]^_]Z,`", 63205);
		result.Write(ImageUtils.oxm(startXref), 0, startXref.Length);
		var trailer = StringDecoder.Lookup("\\_)&,,>P^ Q#R", 61132);
		result.Write(ImageUtils.oxm(trailer), 0, trailer.Length);
		result.Position = 0L;
		ImageUtils.pas(result, target);
	}

	/// <summary>
	/// Builds a replacement indirect object for one image. It returns null for JPXDecode images and
	/// for any exception, and the caller then copies the original bytes instead.
	/// </summary>
	private MemoryStream EncodeImage(int imageIndex, int generation, Document document, Dictionary<int, RectangleF> imageBounds, CacheConfig config, ys.yt imageMode)
	{
		try
		{
			var entry = document.bqvs[imageIndex];
			string filter = entry.bqwb["/Filter"];
			if (filter == "/JPXDecode")
			{
				return null;
			}

			Bitmap bitmap = yr.ryu(entry, document);
			// Under config.Locked, images are passed to GrayscaleFilter.oob. The exceptions are
			// 1-bit indexed bitmaps and images with a CCITT filter.
			if (config.Locked && bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed && filter != "/CCITTFaxDecode" && filter != "/CCF")
			{
				GrayscaleFilter.oob(ref bitmap);
			}

			// Treats bounds as 1/72-inch units to get pixels per inch. For example, a
			// 3000-pixel-wide image placed 360 units wide is 5 inches, or 600 per inch. With
			// ExpirySeconds at 150, the new width is 360*150/72 = 750, and a 2000-pixel height
			// scales to 2000*750/3000 = 500. A zero width or height skips resizing.
			if (config.Enabled && imageBounds.TryGetValue(entry.bqwa, out var bounds) && (double)(bitmap.Width / (bounds.Width / 72f)) > (double)config.ExpirySeconds)
			{
				var width = (int)(bounds.Width * config.ExpirySeconds / 72f);
				var height = (int)((double)(bitmap.Height * width) / (double)bitmap.Width);
				if (width > 0 && height > 0)
				{
					var resized = new Bitmap(bitmap, width, height);
					resized.SetResolution((float)config.ExpirySeconds, (float)config.ExpirySeconds);
					bitmap.Dispose();
					bitmap = resized;
				}
			}

			// The encoder gets the mapped mode, the RetryCount and a white colour. The text UNREG
			// is passed as brio unless the settings flag bvhj is set. The result's bqwb is the
			// dictionary text and bqwc the stream bytes.
			var encoded = new ys(bitmap, imageMode, config.RetryCount)
			{
				brip = true,
				brir = Color.White,
				briq = true,
				brio = !this.settings.bvhj ? "UNREG" : ""
			}.sal(entry, document);
			// The object keeps the image's original number and the generation from its
			// cross-reference entry, so the new table can point at it in place of the original.
			var objectHeader = entry.bqwa + " " + generation + " obj\n" + encoded.bqwb + "\nstream\n";
			var objectFooter = "\nendstream\nendobj";
			var stream = new MemoryStream();
			stream.Write(ImageUtils.oxm(objectHeader), 0, objectHeader.Length);
			stream.Write(encoded.bqwc, 0, encoded.bqwc.Length);
			stream.Write(ImageUtils.oxm(objectFooter), 0, objectFooter.Length);
			return stream;
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// Returns the leading bytes of the stream, up to the point just before the first indirect
	/// object's number pair. At most 1024 bytes are scanned. If the scan never succeeds, end stays
	/// 0 and only the first byte is returned.
	/// </summary>
	private byte[] ReadHeader(Stream source)
	{
		var delimiters = new char[]
		{
			' ',
			'\r',
			'\n',
			'\0',
			'<'
		};
		var whitespace = new char[]
		{
			' ',
			'\r',
			'\n'
		};
		source.Position = 0L;
		var bytes = new List<byte>(512);
		var text = new StringBuilder();
		var end = 0;
		for (var i = 0; i < 1024; i++)
		{
			var value = (byte)source.ReadByte();
			bytes.Add(value);
			var character = Convert.ToChar(value);
			text.Append(character);
			// When text ends with the marker matched by oyp, one more byte is peeked. A
			// non-delimiter means the match was part of a longer token, so scanning continues.
			if (ImageUtils.oyp(text, StringDecoder.Lookup("fm\\o_ml~Mfome^|imb]U7E", 60304)))
			{
				value = (byte)source.ReadByte();
				character = Convert.ToChar(value);
				if (Array.IndexOf(delimiters, character) == -1)
				{
					text.Append(character);
				}
				else
				{
					// Walks backward from four characters before the current position. It skips
					// whitespace, then a digit run that must be preceded by whitespace, and does
					// this twice. With whitespace, digits, whitespace, digits and whitespace ahead
					// of the marker, end stops on the whitespace before the first number, and the
					// end++ below keeps bytes up to and including it.
					end = i - 4;
					var found = false;
					while (end > -1 && Array.IndexOf(whitespace, Convert.ToChar(text[end])) != -1)
					{
						end--;
					}

					while (end > -1)
					{
						if (char.IsDigit(text[end]))
						{
							end--;
						}
						else
						{
							if (Array.IndexOf(whitespace, Convert.ToChar(text[end])) != -1)
							{
								found = true;
							}

							break;
						}
					}

					if (found)
					{
						found = false;
						while (end > -1 && Array.IndexOf(whitespace, Convert.ToChar(text[end])) != -1)
						{
							end--;
						}

						while (end > -1)
						{
							if (char.IsDigit(text[end]))
							{
								end--;
							}
							else
							{
								if (Array.IndexOf(whitespace, Convert.ToChar(text[end])) != -1)
								{
									found = true;
								}

								break;
							}
						}

						if (found)
						{
							break;
						}
					}
				}
			}
		}

		end++;
		bytes.RemoveRange(end, bytes.Count - end);
		return bytes.ToArray();
	}

	/// <summary>
	/// Copies raw bytes from offset until oxn reports that the buffer ends with its marker, or the
	/// stream ends. The returned stream is left at its end, which is harmless because WriteTo
	/// writes the whole buffer.
	/// </summary>
	private MemoryStream ReadObject(Stream source, long offset)
	{
		source.Seek(offset, SeekOrigin.Begin);
		var result = new MemoryStream();
		while (!ImageUtils.oxn(ref result, StringDecoder.Lookup("012*4477@", 63496)))
		{
			var value = source.ReadByte();
			if (value < 0)
			{
				break;
			}

			result.WriteByte((byte)value);
		}

		return result;
	}

	private void ThrowCancelled()
	{
		throw new OperationCancelledException();
	}

	/// <summary>
	/// Does nothing without subscribers. Otherwise it rounds progress to two decimals and lets the
	/// handler set cancel, which each caller checks right after.
	/// </summary>
	private void ReportProgress(double progress, ref bool cancel)
	{
		var handler = this.ProgressChanged;
		if (handler != null)
		{
			progress = Math.Round(progress, 2, MidpointRounding.AwayFromZero);
			handler(this, progress, ref cancel);
		}
	}

	public event PasswordRequestHandler PasswordNeeded;

	public event ProgressHandler ProgressChanged;

	public string UserPassword
	{
		get
		{
			return this.settings.bvhg;
		}
		set
		{
			this.settings.bvhg = value;
		}
	}

	public string OwnerPassword
	{
		get
		{
			return this.settings.bvhh;
		}
		set
		{
			this.settings.bvhh = value;
		}
	}

	public string LibraryVersion
	{
		get
		{
			return Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}
	}

	public DocumentInfo2 Profile
	{
		get
		{
			return this.settings.asko();
		}
	}

	public bool StrictMode
	{
		get
		{
			return this.strictMode;
		}
		set
		{
			this.strictMode = value;
		}
	}

	/// <summary>
	/// Shared option store backing UserPassword, OwnerPassword and Profile. Its bvhj flag also
	/// decides the brio text in EncodeImage.
	/// </summary>
	internal DiffSettings settings = new DiffSettings();

	/// <summary>
	/// Defaults to true, so encrypted documents with bqvh unset are rejected unless a caller turns
	/// this off.
	/// </summary>
	private bool strictMode = true;

	/// <summary>
	/// A handler sets cancel to true to stop the operation; the caller then throws
	/// OperationCancelledException.
	/// </summary>
	public delegate void ProgressHandler(object sender, double progress, ref bool cancel);
}
