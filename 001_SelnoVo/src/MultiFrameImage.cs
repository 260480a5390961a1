/*
 * Exposes a loaded document as a flat, forward-only sequence of frames. Each page is wrapped in a
 * PageRenderer4 with the current extraction area applied, and its annotation count gives the
 * number of frames on that page. MoveFirst walks every frame across all pages, while SelectFrame
 * limits the walk to one page; MoveNext advances in whichever mode was chosen last. The current
 * frame's image is built on first request, cached, and then saved, measured or serialized. Every
 * move drops the cache. A move call must come before any image or bounds accessor, or those
 * accessors throw.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal class MultiFrameImage : ExtractorBase, IFrameSource
{
	/// <summary>
	/// Renderers are created lazily, one list per document, and the extraction area is pushed onto
	/// every renderer on each read, so callers always see counts that match the current area.
	/// </summary>
	internal override DisposableList<LayoutEngine> Pages
	{
		get
		{
			// The list survives until Reset or a new extraction area clears or rebuilds the
			// annotations; it is created with the bmp image type.
			if (this.frames == null)
				this.frames = new DisposableList<LayoutEngine>(PageRenderer4.CreatePageRenderers(this.Document, ImageUtils.ImageType.bmp));

			foreach (PageRenderer4 e in this.frames)	this.ApplyExtractionArea(e, ExtractionAreaInternal);

			return this.frames;
		}
	}

	public bool Transparent
	{
		get { return this.transparent; }
		set { this.transparent = value; }
	}
	/// <summary>
	/// Position of the current frame: a global index across all pages in SequentialIndex mode, or
	/// an index within page fileIndex in ByExtIndex mode; -1 means no frame is selected.
	/// </summary>
	private int frameIndex = -1;
	/// <summary>
	/// Page used by ByExtIndex mode; set only by a successful SelectFrame and ignored in
	/// SequentialIndex mode.
	/// </summary>
	private int fileIndex = -1;
	private FrameMode frameMode;
	/// <summary>
	/// Image of the current frame, owned by this object; every move, and Reset, disposes it before
	/// the position changes.
	/// </summary>
	private Bitmap cachedBitmap = null;
	private DisposableList<LayoutEngine> frames = null;
	private bool transparent = false;

	#region Constructor

	public MultiFrameImage ( ) { }

	public MultiFrameImage ( string InFilePath, string Options ) : base ( InFilePath, Options ) { }

	#endregion

	/// <summary>
	/// Returns the object to the unpositioned state, so a move call is needed before any frame
	/// accessor works again.
	/// </summary>
	public override void Reset ( ) {
		base.Reset ( );
		this.cachedBitmap?.Dispose ( ); this.cachedBitmap = null; this.frameIndex = -1;
		this.frames = null;
	}

	internal override void LoadDocumentFromStream ( Stream a, bool d ) {
		base.LoadDocumentFromStream ( a, d );
	}

	#region Page identification

	[System.Runtime.InteropServices.ComVisible ( false )]
	public override void SetExtractionArea ( RectangleF a ) {
		base.SetExtractionArea ( a ); this.ReapplyExtractionArea ( );
	}

	public override void SetExtractionArea ( float a, float b, float c, float d ) {
		base.SetExtractionArea ( a, b, c, d ); this.ReapplyExtractionArea ( );
	}

	public override void ResetExtractionArea ( ) {
		base.ResetExtractionArea ( ); this.ReapplyExtractionArea ( );
	}

	/// <summary>
	/// Does nothing before the renderer list exists, because the Pages getter applies the area when
	/// it builds the list.
	/// </summary>
	private void ReapplyExtractionArea ( ) {
		if (this.frames == null)	return;

		foreach (PageRenderer4 image in this.frames)
		{
			this.ApplyExtractionArea ( image, ExtractionAreaInternal );
			// Clears the renderer's stored annotations after the new area is applied, so frame
			// counts and images come from the new area rather than the old one.
			image.ClearAnnotations ( );
		}
	}

	#endregion

	#region EnumPages

	/// <summary>
	/// Sums the frame counts of all pages. For example, pages holding 2, 0 and 3 frames give 5.
	/// </summary>
	public int GetTotalSize ( ) {
		#region Validity check

		if (RegInfo.IsRestricted)
		{
			if (!RegInfo.IsRegistered)	throw new ExtractionException ( StringDecoder.Lookup ( "355D3F5744652B8A8C91AE601622561D", 57879 ) );
		}
		if (this.Document == null)	throw new ExtractionException ( StringDecoder.Lookup ( "986437E7E4052663D21925D6A1CB33B0", 60088 ) );

		#endregion

		int pages = 0;
		foreach (PageRenderer4 page in this.Pages)
		{
			this.ApplyExtractionArea(page, this.ExtractionAreaInternal);
			pages += page.GetAnnotationCount();
		}

		return pages;
	}
	
	/// <summary>
	/// Counts the frames on the single page a, after the page index passes the range check against
	/// the document's page count.
	/// </summary>
	public int GetFrameSize ( int a ) {
		#region Validity check

		if (this.Document == null)	throw new ExtractionException ( StringDecoder.Lookup ( "9A9B09E48A96F99BF60A80F1D1EC32FB", 63627 ) );
		if (!ByteConverter.BelongsTo ( this.Document.PageCount, a ))	throw new IndexOutOfRangeException ( StringDecoder.Lookup ( "218F007AD0F582005321033B4A4F72CD", 60705 ) );

		#endregion

		PageRenderer4 page = (this.Pages [ a ] as PageRenderer4);
		this.ApplyExtractionArea ( page, this.ExtractionAreaInternal );
		return page.GetAnnotationCount ( );
	}

	#endregion

	#region Page indexing

	/// <summary>
	/// Starts a walk over every frame of every page. It returns false, with the position left at
	/// -1, when no page has any frame.
	/// </summary>
	public bool MoveFirst ( ) {
		#region Validity check

		if (RegInfo.IsRestricted)
		{
			if (!RegInfo.IsRegistered)	throw new ExtractionException ( StringDecoder.Lookup ( "355D3F5744652B8A8C91AE601622561D", 58114 ) );
		}
		if (this.Document == null)	throw new ExtractionException ( StringDecoder.Lookup ( "30C31ED731DCC0A59D5AAFF0C8D90524", 57878 ) );

		#endregion

		// The cached image belongs to the old position, so it is disposed before the position
		// moves.
		this.cachedBitmap?.Dispose ( ); this.cachedBitmap = null;

		this.ProcessDeferredProfiles ( );

		this.frameMode = FrameMode.SequentialIndex;
		// The total is counted only after deferred profiles are processed, so the emptiness check
		// sees the settings they apply.
		if (this.GetTotalSize ( ) == 0)
		{
			this.frameIndex = -1;
			return false;
		}
		else
		{
			this.frameIndex = 0;
			return true;
		}
	}

	/// <summary>
	/// Starts a walk limited to page a. It returns false, and leaves the position unset, when that
	/// page has no frames.
	/// </summary>
	public bool SelectFrame ( int a ) {
		#region Validity check

		if (this.Document == null)	throw new ExtractionException ( StringDecoder.Lookup ( "E50A5D77631289CFAF011D9D8BCC86E7", 61704 ) );
		if (!ByteConverter.BelongsTo ( this.Document.PageCount, a ))	throw new IndexOutOfRangeException ( StringDecoder.Lookup ( "9C19ECC73C3201B8E692FDE09368ED26", 59733 ) );

		#endregion

		this.cachedBitmap?.Dispose ( ); this.cachedBitmap = null;

		this.ProcessDeferredProfiles();

		this.frameMode = FrameMode.ByExtIndex;

		PageRenderer4 page = (this.Pages[a] as PageRenderer4);
		this.ApplyExtractionArea(page, this.ExtractionAreaInternal);
		if (page.GetAnnotationCount() == 0)
		{
			this.frameIndex = -1;
			return false;
		}

		// fileIndex is stored only on success, so a failed selection keeps the previous page value
		// but frameIndex -1 blocks every accessor.
		this.frameIndex = 0; this.fileIndex = a;

		return true;
	}

	/// <summary>
	/// Advances one frame and returns false at the end without moving. Once positioned, the
	/// position never goes back to -1 here, so later calls keep returning false.
	/// </summary>
	public bool MoveNext ( ) {
		#region Validity check

		if (this.Document == null)	throw new ExtractionException ( StringDecoder.Lookup ( "C2E2C90797E4EF36E2AC39F40B0B32E9", 62315 ) );
		// MoveNext needs a prior successful MoveFirst or SelectFrame.
		if (this.frameIndex == -1)	throw new ExtractionException ( StringDecoder.Lookup ( "AB5BE42B0C864C1D57BB3614424F9D5F", 57716 ) );

		#endregion

		this.cachedBitmap?.Dispose ( ); this.cachedBitmap = null;

		// In page mode the limit is that page's frame count; in sequential mode it is the total
		// across pages, recounted on every call.
		if (this.frameMode != FrameMode.SequentialIndex)
		{
			PageRenderer4 page = (this.Pages[this.fileIndex] as PageRenderer4);
			this.ApplyExtractionArea(page, this.ExtractionAreaInternal);
			if (this.frameIndex < page.GetAnnotationCount() - 1)
			{
				this.frameIndex++;
				return true;
			}
			else	return false;
		}
		else
		{
			if (this.frameIndex < this.GetTotalSize() - 1)
			{
				this.frameIndex++;
				return true;
			}
			else	return false;
		}
	}

	/// <summary>
	/// Turns the global frameIndex into a page index and a frame index within that page by
	/// subtracting the counts of earlier pages. If no page reaches the index, both ref values stay
	/// as the caller set them.
	/// </summary>
	private void LocateFrame ( ref int fileIndex, ref int pageIndex ) {
		int lastPageCount = 0; int index;
		for (index = 0; index < this.Pages.Count; index++)
		{
			PageRenderer4 f = (this.Pages [ index ] as PageRenderer4);
			this.ApplyExtractionArea ( f, this.ExtractionAreaInternal );

			int pageCount = f.GetAnnotationCount ( );
			// Worked example: counts 2, 0 and 3 with frameIndex 3 skip page 0 (2 > 3 fails) and
			// page 1 (2 > 3 fails), then stop at page 2 (5 > 3) with pageIndex 3 - 2 = 1.
			if ((lastPageCount + pageCount) > this.frameIndex)
			{
				fileIndex = index;
				pageIndex = this.frameIndex - lastPageCount;
				return;
			}
			else	lastPageCount += pageCount;
		}
	}

	/// <summary>
	/// Builds the current frame's image once per position and returns the cached instance after
	/// that. Callers must not dispose it, because the object disposes it on the next move.
	/// </summary>
	private Bitmap GetCurrentBitmap ( ) {
		#region Validity check

		if (this.Document == null)	throw new ExtractionException ( StringDecoder.Lookup ( "D653F1E3A2E59426BB70F9B0A03D1ACE", 60686 ) );
		if (this.frameIndex < 0)	throw new ExtractionException ( StringDecoder.Lookup ( "121DD176C5BAFE3011F9A9E37C3AD582", 59478 ) );

		#endregion

		// A second accessor call at the same position reuses the image instead of rendering again.
		if (this.cachedBitmap != null)	return this.cachedBitmap;

		Bitmap bitmap = null;
		try
		{
            switch (this.frameMode)
            {
                case FrameMode.SequentialIndex:
                    {
                        int fileIndex = 0, pageIndex = 0;
                        this.LocateFrame(ref fileIndex, ref pageIndex);
                        bitmap = (this.Pages[fileIndex] as PageRenderer4).GetAnnotationImage(pageIndex, this.transparent);
                        break;
                    }
                default:
                    // In page mode frameIndex is already relative to fileIndex, so no lookup is
                    // needed.
                    bitmap = (this.Pages[this.fileIndex] as PageRenderer4).GetAnnotationImage(this.frameIndex, this.transparent);
                    break;
            }

            return (this.cachedBitmap = bitmap);
        }
		catch
		{
			// A partly built image is released before the error goes up, so a failed render leaves
			// no cached bitmap.
			ImageUtils.DisposeAndClear ( ref bitmap );
			throw;
		}
	}

	#endregion

	/// <summary>
	/// PNG is the default when saving to a file.
	/// </summary>
	public void SaveToFile ( string outFilePath ) {
		this.SaveToFile ( outFilePath, ImageFormat.Png );
	}

	public void SaveToFile ( string outFilePath, ImageFormat format ) {
		try	{ this.GetCurrentBitmap ( ).Save ( outFilePath, format ); }
		catch (Exception ex)	{ throw new ExtractionException ( StringDecoder.Lookup ( "26FE9C198313E94A8CB95D2ECCD82F40", 61214 ) + ex.Message, ex ); }
	}

    [System.Runtime.InteropServices.ComVisible ( false )]
    public void SaveToStream ( Stream destination ) {
        this.SaveToStream ( destination, ImageFormat.Png );
    }

    [System.Runtime.InteropServices.ComVisible ( false )]
    public void SaveToStream ( Stream destination, ImageFormat format ) {
		// Any failure, in rendering or in encoding, is wrapped in an ExtractionException whose
		// message ends with the original message.
		try
		{
			this.GetCurrentBitmap ( ).Save ( destination, format );
			// The stream is flushed but left open; the caller still owns it.
			destination.Flush ( );
		}
		catch (Exception ex)	{ throw new ExtractionException ( StringDecoder.Lookup ( "B9D06C7FE902A4A55AA53D569C8DDC49", 63084 ) + ex.Message, ex ); }
	}

    #region Image size

    /// <summary>
    /// Measures a BMP encoding, while SaveToStream and GetData default to PNG, so this length is
    /// not the size of those outputs.
    /// </summary>
    public long GetByteLength ( ) {
        return this.GetByteLength(ImageFormat.Bmp);
    }
    
    public long GetByteLength(System.Drawing.Imaging.ImageFormat format)
    {
        try
        {
            Bitmap b = this.GetCurrentBitmap();
            using (MemoryStream stream = new MemoryStream())
            {
                // The length is found by encoding the image into memory, so each call pays for a
                // full encode.
                b.Save(stream, format);
                return stream.Length;
            }
        }
        catch (Exception ex) { throw new ExtractionException(StringDecoder.Lookup("471BC2E7CFF2E31CE565679C36FE88BC", 63444) + ex.Message, ex); }
    }

	/// <summary>
	/// Each coordinate accessor repeats the full bounds lookup, so reading all four runs
	/// LocateFrame four times in sequential mode.
	/// </summary>
	public float GetX ( ) {
		return this.GetBounds().Left;
	}

	public float GetY ( ) {
		return this.GetBounds().Top;
	}

	public float GetWidth ( ) {
		return this.GetBounds().Width;
	}

	public float GetHeight ( ) {
		return this.GetBounds().Height;
	}

	/// <summary>
	/// Returns the current frame's rectangle from the renderer, using the same frame lookup as
	/// GetCurrentBitmap and passing the transparency flag along.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible ( false )]
	public RectangleF GetBounds ( ) {
		#region Validity check

		if (this.Document == null)				throw new ExtractionException ( StringDecoder.Lookup ( "1C83200FF8633B88A438934F78ACCE26", 62942 ) );
		if (this.frameIndex < 0)	throw new ExtractionException ( StringDecoder.Lookup ( "AB5BE42B0C864C1D57BB3614424F9D5F", 60836 ) );

		#endregion

		try
		{
            switch (this.frameMode)
            {
                case FrameMode.SequentialIndex:
                    {
                        int fileIndex = 0, pageIndex = 0;
                        this.LocateFrame(ref fileIndex, ref pageIndex);
                        return (this.Pages[fileIndex] as PageRenderer4).GetAnnotationBounds(pageIndex, this.transparent);
                    }
                default:
                    return (this.Pages[this.fileIndex] as PageRenderer4).GetAnnotationBounds(this.frameIndex, this.transparent);
            }
        }
		catch { }

		// Reached only when the lookup throws, so a failed lookup shows up as an empty rectangle
		// rather than an exception.
		return RectangleF.Empty;
	}

    #endregion

    #region Image data

    /// <summary>
    /// With no format given, the bytes are BMP-encoded.
    /// </summary>
    public byte[] GetBytes ( ) {
        return this.GetBytes(ImageFormat.Bmp);
    }
    
    [System.Runtime.InteropServices.ComVisible ( false )]
    public byte[] GetBytes(ImageFormat format)
    {
        try
        {
            Bitmap b = this.GetCurrentBitmap();
            using (MemoryStream stream = new MemoryStream())
            {
                b.Save(stream, format);
                return stream.ToArray();
            }
        }
        catch (Exception ex) { throw new ExtractionException(StringDecoder.Lookup("75B8CDAFDB6018D2F0DE8A6AD1C0C26E", 58339) + ex.Message, ex); }
    }

	/// <summary>
	/// Encodes the current frame as PNG through SaveToStream and hands the raw bytes to
	/// ByteConverter.aqjb for the returned object.
	/// </summary>
	public object GetData ( ) {
		using (MemoryStream stream = new MemoryStream ( ))
		{
			this.SaveToStream ( stream );
			return ByteConverter.aqjb ( stream.ToArray ( ) );
		}
	}

    #endregion

    #region Adjust image

    private void AddWatermark ( ref Bitmap bitmap ) {
		if (bitmap.Width < 20)	return;
		if (bitmap.Height < 20)	return;

		if (bitmap.PixelFormat == PixelFormat.Format8bppIndexed ||
			bitmap.PixelFormat == PixelFormat.Format1bppIndexed ||
			bitmap.PixelFormat == PixelFormat.Format4bppIndexed ||
			bitmap.PixelFormat == PixelFormat.Undefined ||
			bitmap.PixelFormat == PixelFormat.DontCare ||
			bitmap.PixelFormat == PixelFormat.Format16bppArgb1555 ||
			bitmap.PixelFormat == PixelFormat.Format16bppGrayScale)
		{
			#region Convert to 32 bit ARGB format bitmap

			Color color = Color.Empty;

			if (bitmap.PixelFormat == PixelFormat.Format8bppIndexed)
			{
				foreach (Color entryColor in bitmap.Palette.Entries)
				{
					if (entryColor.A == 0)
					{
						color = Color.FromArgb(255, entryColor);
						break;
					}
				}
			}

			Bitmap image = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppPArgb);
			image.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
			using (Graphics graphics = Graphics.FromImage(image))
			{
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				if (color != Color.Empty)
				{
					using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color))
					{
						graphics.FillRectangle(brush, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
					}
				}
				graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0,0, bitmap.Width, bitmap.Height), 0,0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
			}
			bitmap.Dispose();
			bitmap = image;

			#endregion
		}

		using (Graphics graphics = Graphics.FromImage(bitmap))
		{
			PrepareWatermarkFont(StringDecoder.Lookup("", 57576), bitmap, out float fontSize, out PointF point);

			StringFormat stringFormat = StringFormat.GenericTypographic;
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Near;
			graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			graphics.TextRenderingHint = fontSize < 19f ? System.Drawing.Text.TextRenderingHint.ClearTypeGridFit : System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			using (Font font = new Font(StringDecoder.Lookup("", 57912), fontSize, FontStyle.Bold, GraphicsUnit.Pixel))
			{
				using (Brush brush = new SolidBrush(Color.FromArgb(128, Color.Red)))
				{
					graphics.DrawString(StringDecoder.Lookup("", 57576), font, brush, point.X, point.Y, stringFormat);
				}
			}
		}
	}

	private void PrepareWatermarkFont ( string labelProperty, Image currentBitmap, out float fontSize, out PointF point ) {
		point = default ( PointF );
		StringFormat stringFormat = StringFormat.GenericTypographic;
		stringFormat.Alignment = StringAlignment.Center;
		stringFormat.LineAlignment = StringAlignment.Center;
		Graphics graphics = Graphics.FromImage ( currentBitmap );
		try
		{
			string fontName = StringDecoder.Lookup ( "", 59447 );
			using (Font stdFont = new Font ( fontName, 5, FontStyle.Bold, GraphicsUnit.Pixel ))
			{
				SizeF labelSize = graphics.MeasureString ( labelProperty, stdFont, (int) (currentBitmap.Width - 20), stringFormat );

				if (labelSize.Width > labelSize.Height)
					fontSize = 5 * (float) (currentBitmap.Width - 20) / labelSize.Width;
				else
					fontSize = 5 * (float) (currentBitmap.Height - 20) / labelSize.Height;

				if (fontSize < 1) fontSize = 1;
				using (Font newStdFont = new Font ( fontName, fontSize, FontStyle.Bold, GraphicsUnit.Pixel ))
				{
					labelSize = graphics.MeasureString ( labelProperty, newStdFont, (int) (currentBitmap.Width - 20), stringFormat );

					if (labelSize.Height > (currentBitmap.Height - 20))
					{
						fontSize = (fontSize * (currentBitmap.Height - 20) / labelSize.Height);

						if (fontSize < 1) fontSize = 1;
						newStdFont.Dispose ( );

						using (Font afterStdFont = new Font ( fontName, fontSize, FontStyle.Bold, GraphicsUnit.Pixel ))
						{
							labelSize = graphics.MeasureString ( labelProperty, afterStdFont, (int) (currentBitmap.Width - 20), stringFormat );
						}
					}

					point.X = 10 + (float) (currentBitmap.Width - 20) / 2;
					point.Y = 10 + (float) (currentBitmap.Height - 20) / 2 - labelSize.Height / 2;
				}
			}
		}
		finally
		{
			graphics?.Dispose ( );
		}
	}
    
    #endregion

    /// <summary>
    /// Adds the transparency option to the base profile only when it is on, so a false value is
    /// left out of the serialized output.
    /// </summary>
    internal override JsonObject SerializeForProfile ( ) {
		JsonObject temp = base.SerializeForProfile ( );
		if (this.Transparent)	temp.Add ( StringDecoder.Lookup ( "B33A3C5542B58A4432B3FEDD0F825AD6", 61222 ), (OptionValue) this.Transparent );
		return temp;
	}
}
