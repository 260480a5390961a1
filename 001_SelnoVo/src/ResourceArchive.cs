/*
 * Exposes the images of a document loaded by the base class as numbered entries, with their count,
 * name, length and full properties, and writes them to a file or stream. The image count is cached
 * when a document is loaded from a stream, and every index check uses that cached value. Saving
 * writes the real image only when registered. Otherwise it writes a "Trial version" placeholder,
 * and the file extension chooses between a drawn raster image, a BASIC-style program text and
 * plain text. The info and save paths first throw when registered with an invalid key.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal class ResourceArchive : ExtractorBase
{
	/// <summary>
	/// Stays -1 until LoadDocumentFromStream runs. After that, every range check compares against
	/// this cached count and not against the live image list.
	/// </summary>
	private int imageCount = -1;

	public ResourceArchive()
	{
	}

	public ResourceArchive(string fileName, string password)
		: base(fileName, password)
	{
	}

	public override void LoadDocumentFromStream(Stream docStream)
	{
		base.LoadDocumentFromStream(docStream);
		// Caches the count right after the base load. For example, 3 images makes 0 to 2 the only
		// valid indices.
		imageCount = Document.Images.Count;
	}

	public int EntryCount
	{
		get
		{
			if (Document == null)
			{
				throw new ExtractionException("Document not loaded.");
			}
			return imageCount;
		}
	}

	public string GetEntryName(int index)
	{
		if (Document == null)
		{
			throw new ExtractionException("Document not loaded.");
		}
		// Same as index >= imageCount. With 3 images, index 3 fails here and -1 fails the first
		// test.
		if (index < 0 || index > imageCount - 1)
		{
			throw new ExtractionException("Specified image is out of range");
		}
		return Document.Images[index].Name;
	}

    public int GetEntryLength(int index)
    {
        if (Document == null)
        {
            throw new ExtractionException("Document not loaded.");
        }
        if (index < 0 || index > imageCount - 1)
        {

            throw new ExtractionException("Specified image is out of range");
        }
        return Document.Images[index].Length;
    }
    public EntryInfo GetEntryInfo(int index)
	{
		// The key check comes before the document check, so a registered copy with a bad key
		// throws even when no document is loaded.
		if (RegInfo.IsRegistered && !RegInfo.IsKeyValid)
		{
			throw new ExtractionException(StringDecoder.Lookup("", 60140));
		}
		if (Document == null)
		{
			throw new ExtractionException("Document not loaded.");
		}

        if (index >= 0 && index <= imageCount - 1)
		{
			EntryRecord imageProps = Document.Images[index];
			return new EntryInfo
			{
				Name = imageProps.Name,
				format = imageProps.Format,
				width = imageProps.Width,
				height = imageProps.Height,
				pageIndex = imageProps.PageIndex,

					left = imageProps.Left,
					top= imageProps.Top,
					scaleX = imageProps.ScaleX,
					scaleY = imageProps.ScaleY,
					right = imageProps.Right,
					bottom = imageProps.Bottom,
					rotation = imageProps.Rotation,
					bitsPerComponent = imageProps.BitsPerComponent,
					colorSpace = imageProps.ColorSpace,
					horizontalResolution = imageProps.HorizontalResolution,
					verticalResolution = imageProps.VerticalResolution,
					compression = imageProps.Compression,
					isMask = imageProps.IsMask,
					objectIndex = imageProps.ObjectIndex,
					length = imageProps.Length,
					key = imageProps.Key
            };
		}
		throw new ExtractionException("Specified image is out of range");
	}

    public bool SaveEntryToFile(int index, string fileName)
	{
		if (RegInfo.IsRegistered && !RegInfo.IsKeyValid)
		{
			throw new ExtractionException(StringDecoder.Lookup("", 63296));
		}
		if (Document == null)
		{
			throw new ExtractionException("Document not loaded.");
		}
		// Unlike the getters above, a bad index here throws IndexOutOfRangeException and not
		// ExtractionException.
		if (index < 0 || index >= imageCount)
		{
			throw new IndexOutOfRangeException("Specified image index is invalid.");
		}
        // Only the registered path writes the real image bytes. The unregistered path ignores the
        // index's content and writes the placeholder.
        if (RegInfo.IsRegistered)
		{
			Document.Images[index].Save(fileName);
		}
		else
		{
			FileStream fileStream = System.IO.File.Create(fileName);
			try
			{
				// Lower-casing lets ".PNG" match the ".png" case in Save. A null extension becomes
				// "", which matches no case and so gives plain text.
				string extension = (Path.GetExtension(fileName) ?? "").ToLower();
				Save(extension, fileStream, "Trial version");
			}
			finally
			{
				if (fileStream != null)
				{
					((IDisposable)fileStream).Dispose();
				}
			}
		}
		return true;
	}

	public bool SaveEntry(int index, string filename)
	{
		return SaveEntryToFile(index, filename);
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public bool WriteEntryToStream(int index, Stream s)
	{
		if (RegInfo.IsRegistered && !RegInfo.IsKeyValid)
		{
			throw new ExtractionException(StringDecoder.Lookup("", 57575));
		}
		if (Document == null)
		{
			throw new ExtractionException("Document not loaded.");
		}
		if (index < 0 || index >= imageCount)
		{
			throw new IndexOutOfRangeException("Specified image index is invalid.");
		}
		if (RegInfo.IsRegistered)
		{
			Document.Images[index].Save(s);
		}
		else
		{
			// A null type skips the whole extension switch, so unregistered stream output is
			// always the plain "Trial version" text.
			Save(null, s, "Trial version");
		}
		return true;
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public bool WriteEntry(int index, Stream s)
	{
		return WriteEntryToStream(index, s);
	}

	/// <summary>
	/// Buffers the whole entry in memory and passes its bytes to ByteConverter.aqjb, so any
	/// exception from WriteEntry reaches the caller before any conversion.
	/// </summary>
	public object GetEntryValue(int index)
	{
		using MemoryStream memoryStream = new MemoryStream();
		WriteEntry(index, memoryStream);
		return ByteConverter.aqjb(memoryStream.ToArray());
	}


	/// <summary>
	/// Dispatches on the extension: listed cases first, then two looked-up strings. Any other
	/// value, including null, falls through to SaveText.
	/// </summary>
	private void Save(string type, Stream s, string text)
	{
		string text2 = type;
		if(text2 != null)
		{
			switch(text2)
			{
                case ".jpeg":
                    {
                        SaveTextImage(ImageFormat.Jpeg, s, text);
                    }
                    return;
				case ".qb64":
					SaveQB64(s, text);
					return;
				case ".bmp":
					SaveTextImage(ImageFormat.Bmp, s, text);
					return;
				case ".png":
					SaveTextImage(ImageFormat.Png, s, text);
					return;
				case ".jpg":
					SaveTextImage(ImageFormat.Jpeg, s, text);
					return;
				case ".gif":
					SaveTextImage(ImageFormat.Gif, s, text);
					return;
				case ".tiff":
					SaveTextImage(ImageFormat.Tiff, s, text);
					return;
				case ".qb":
					SaveQB(s, text);
					return;
			}
			if (text2 == StringDecoder.Lookup("", 60627))
			{
				SaveTextImage(ImageFormat.Tiff, s, text);
				return;
			}
			if (text2 == StringDecoder.Lookup("", 61990))
			{
				SaveQB64(s, text);
				return;
			}
		}
		SaveText(s, text);
	}

	private void SaveTextImage(ImageFormat format, Stream s, string text)
	{
		using Bitmap bitmap = new Bitmap(500, 100);
		using (Graphics graphics = Graphics.FromImage(bitmap))
		{
			graphics.Clear(System.Drawing.Color.White);
			graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.Red, new Rectangle(0, 0, 500, 100), new StringFormat
			{
				Alignment = StringAlignment.Center,
				LineAlignment = StringAlignment.Center
			});
		}
		bitmap.Save(s, format);
	}

	private void SaveText(Stream s, string text)
	{
		// Flushes without disposing the writer, so the caller's stream stays open. The caller
		// disposes it, as SaveEntryToFile does.
		StreamWriter streamWriter = new StreamWriter(s, System.Text.Encoding.Default);
		streamWriter.Write(text);
		streamWriter.Flush();
	}

	private void SaveQB(Stream s, string text)
	{
		// The text goes into the DATA line through {0}. With ASCII encoding, any non-ASCII
		// character is written as '?'.
		string value = string.Format("\r\n''SelnoVo Trial Version DEMO sample\r\nIN, (STR, REST)\r\nDATA \"image bytes\", \"{0}\"\r\nDO UNTIL _INSTR(REST, \")\")\r\n  READ IN%, REST\r\nLOOP\r\nDIM INBUF%\r\nINBUF% = FREEFILE\r\nOPEN \"Extracted.image\" FOR OUTPUT AS #INBUF%\r\n", text);
		StreamWriter streamWriter = new StreamWriter(s, System.Text.Encoding.ASCII);
		streamWriter.Write(value);
		streamWriter.Flush();
	}

	private void SaveQB64(Stream s, string text)
	{
		// The text becomes the quoted value of my$. The same ASCII writer pattern leaves the
		// stream open for the caller.
		string value = $"'SelnoVo Trial Version DEMO sample\r\nmy$ = \"{text}\"\r\nf% = FREEFILE\r\nOpen \"Extracted.image\" For Binary Access Write As f%\r\nPut f%, 1, my$\r\nClose f%\r\n";
		StreamWriter streamWriter = new StreamWriter(s, System.Text.Encoding.ASCII);
		streamWriter.Write(value);
		streamWriter.Flush();
	}
}
