/*
 * Prints PDF pages by rendering each one to a bitmap with the Bytescout PdfImageExporter and
 * drawing that bitmap onto a System.Drawing PrintDocument. A document must first be opened with
 * LoadFile or LoadStream. The page-selection methods turn a whole-document request, a range string
 * or an index range into zero-based page indices, and all of them pass those indices to
 * PrintPages. Print options are held in properties, set directly or parsed from enum names by the
 * Set methods, and are copied onto a fresh PrintDocument each time a job starts. The exporter's
 * PasswordNeeded event is passed on as SettingsChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using Bytescout.PDFRenderer;
using RotateFlipType = Bytescout.PDFRenderer.RotateFlipType;

internal class PrintManager:IDisposable
{
	/// <summary>
	/// The exporter is created with the manager and owned by it: it holds the opened document,
	/// answers page-count and page-size queries, renders page images, and is released in Dispose.
	/// </summary>
	private readonly PdfImageExporter renderManager = new PdfImageExporter();

	/// <summary>
	/// Used only to name the print job; null after LoadStream, which makes PrintPages fall back to
	/// a fixed name.
	/// </summary>
	private string OpenedDocumentPath { get; set; }

	/// <summary>
	/// Reads and writes the exporter's DocumentPassword; no other state backs this property.
	/// </summary>
	public string JobTitle
	{
		get => renderManager.DocumentPassword;
		set => renderManager.DocumentPassword = value;
	}

	/// <summary>
	/// Raised whenever the exporter fires PasswordNeeded, so a subscriber can supply credentials
	/// through the password-backed properties before the load continues.
	/// </summary>
	public event EventHandler SettingsChanged;

	/// <summary>
	/// Reads and writes the exporter's UserPassword.
	/// </summary>
	public string ServerName
	{
		get => renderManager.UserPassword;
		set => renderManager.UserPassword = value;
	}

	/// <summary>
	/// Reads and writes the exporter's OwnerPassword.
	/// </summary>
	public string UserName
	{
		get => renderManager.OwnerPassword;
		set => renderManager.OwnerPassword = value;
	}

	/// <summary>
	/// Zero margins by default, so the drawable area is limited only by the printable area and the
	/// margin bounds the print event supplies.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public Margins Margins { get; set; } = new Margins(0, 0, 0, 0);

	public bool Landscape { get; set; }

	/// <summary>
	/// A value of 1 or less, or above the printer's MaximumCopies, leaves the printer's own copy
	/// count in place.
	/// </summary>
	public short Copies { get; set; } = 1;

	public bool Collate { get; set; }

	public Duplex Duplex { get; set; } = Duplex.Default;

	public bool Color { get; set; }

	/// <summary>
	/// Null by default, which keeps the printer's default paper; SetPaperKind fills it.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public PaperSize PaperSize { get; set; }

	[System.Runtime.InteropServices.ComVisible(false)]
	public PaperSource PaperSource { get; set; }

	[System.Runtime.InteropServices.ComVisible(false)]
	public PrinterResolution Resolution { get; set; }

	public PrintManager()
	{
		InitializePrintManager();
	}

	/// <summary>
	/// The first argument goes to ServerName, which backs the exporter's UserPassword, and the
	/// second to UserName, which backs OwnerPassword; both are set before the event is hooked up.
	/// </summary>
	public PrintManager(string userName, string password)
	{
		ServerName = userName;
		UserName = password;
		InitializePrintManager();
	}

	private void InitializePrintManager()
	{
		// Subscribing here, in both constructors, is what lets SettingsChanged fire; Dispose
		// removes the same handler before disposing the exporter.
		renderManager.PasswordNeeded += Exporter_PasswordNeeded;
	}

	public void Dispose()
	{
		renderManager.PasswordNeeded -= Exporter_PasswordNeeded;
		renderManager.Dispose();
	}

	private void Exporter_PasswordNeeded(object sender, EventArgs e)
	{
		OnSettingsChanged();
	}

	private void OnSettingsChanged()
	{
		SettingsChanged?.Invoke(this, EventArgs.Empty);
	}

	public void LoadFile(string inputPath)
	{
		// Cleared before opening so that, if OpenFile throws, no path from an earlier document
		// remains to name the print job.
		OpenedDocumentPath = null;
		renderManager.OpenFile(inputPath);
		OpenedDocumentPath = inputPath;
	}

	public void LoadStream(Stream inputStream)
	{
		// No path exists for a stream, so PrintPages names the job "Without name".
		OpenedDocumentPath = null;
		renderManager.LoadStream(inputStream);
	}

	public void PrintAllPages(string printerName)
	{
		int[] pageIndices;
		// A null reader means nothing has been loaded yet; each print entry point checks for it
		// before asking for a page count.
		if (renderManager.reader != null)
			pageIndices = new int[renderManager.GetPageCount()];
		else
		{
			throw new DocumentException("Document is not loaded.");
		}
		// Fills the array with 0 to count-1, so a 3-page document prints indices {0, 1, 2}.
		for (var i = 0; i < pageIndices.Length; i++)
			pageIndices[i] = i;
		PrintPages(printerName, pageIndices);
	}

	/// <summary>
	/// Takes one-based pages, comma separated, each either a single number or a "start-end" range;
	/// an empty end runs to the last page. With 10 pages, "1-3,5,7-" gives indices 0,1,2,4,6,7,8,9.
	/// </summary>
	public void PrintPageRanges(string printerName, string pages)
	{
		if (renderManager.reader != null)
		{
			// Empty pieces such as the one in "1,,3" are dropped. The order and any duplicates are
			// kept, so "2,2" prints page 2 twice.
			var pagePortions = pages.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
			var pageCount = renderManager.GetPageCount();
			var indices = new List<int>();
			foreach (var pagePortion in pagePortions)
			{
				// A piece with two dashes splits into three parts and reaches the default case. A
				// blank start such as "-3" makes int.Parse throw a FormatException.
				var pageLimits = pagePortion.Split('-');
				switch (pageLimits.Length)
				{
					case 1:
						indices.Add(int.Parse(pageLimits[0].Trim()) - 1);
						break;
					case 2:
					{
						var start = int.Parse(pageLimits[0].Trim()) - 1;
						// If the start is greater than the end, as in "5-3", the loop adds nothing
						// for that piece. Bounds are not checked here: the print handler checks
						// each index before it renders that page.
						var end = pageLimits[1].Trim().Length > 0 ? int.Parse(pageLimits[1].Trim()) - 1 : pageCount - 1;
						for (var j = start; j <= end; j++)
							indices.Add(j);
						break;
					}
					default:
						throw new ArgumentException("Invalid argument format. Required format - 1-2,3,4-5.");
				}
			}
			PrintPages(printerName, indices.ToArray());
		}
		else
		{
			throw new DocumentException("Document is not loaded.");
		}
	}

	/// <summary>
	/// Both indices are zero-based and inclusive; a last index of -1 means the final page. For
	/// example, 2 and 4 give {2, 3, 4}.
	/// </summary>
	public void PrintPageRange(string printerName, int firstPageIndex, int lastPageIndex)
	{
		if (renderManager.reader != null)
		{
			// The -1 sentinel is replaced before the order check, so (0, -1) is accepted even
			// though 0 > -1.
			if (lastPageIndex == -1)
			{
				lastPageIndex = renderManager.GetPageCount() - 1;
			}
			if (firstPageIndex > lastPageIndex)
			{
				throw new ArgumentException("First page could not be greater last page.");
			}
			if (!PageIndexChecker.IsSameOrInBounds(renderManager.reader.PageCount, firstPageIndex))
			{
				throw new ArgumentOutOfRangeException("firstPageIndex", "Invalid page index");
			}
			if (!PageIndexChecker.IsSameOrInBounds(renderManager.reader.PageCount, lastPageIndex))
			{
				throw new ArgumentOutOfRangeException("lastPageIndex", "Invalid page index");
			}
			var pageIndices = new int[lastPageIndex - firstPageIndex + 1];
			for (var i = firstPageIndex; i <= lastPageIndex; i++)
				pageIndices[i - firstPageIndex] = i;
			PrintPages(printerName, pageIndices);
		}
		else
		{
			throw new DocumentException("Document is not loaded.");
		}
	}

	/// <summary>
	/// The caller must pass at least one index, because the page handler reads pageIndices[0] on
	/// the first page it prints. Each call builds its own PrintDocument, so property changes apply
	/// only to later jobs.
	/// </summary>
	public void PrintPages(string printerName, int[] pageIndices)
	{
		var document = new PrintDocument();
		var printer = document.PrinterSettings;
		printer.PrinterName = printerName;
		// StandardPrintController sends the pages to the printer without the progress dialog that
		// the default controller shows in Windows Forms.
		document.PrintController = new StandardPrintController();
		// Setting an unknown PrinterName makes IsValid false, so a bad name fails here, before any
		// settings are applied.
		if (!document.PrinterSettings.IsValid)
		{
			throw new ArgumentException("Printer is not found.", "printerName");
		}
		if (!string.IsNullOrEmpty(OpenedDocumentPath))
			document.DocumentName = Path.GetFileNameWithoutExtension(OpenedDocumentPath);
		else
		{
			document.DocumentName = "Without name";
		}
		// A value of 1 needs no change, and a count above MaximumCopies is skipped rather than
		// sent to the driver.
		if ((Copies > 1) && (Copies <= document.PrinterSettings.MaximumCopies))
		{
			document.PrinterSettings.Copies = Copies;
		}
		document.PrinterSettings.Collate = Collate;
		// Duplex, and Color below, are applied only when the printer reports the matching
		// capability; otherwise its defaults stay.
		if (document.PrinterSettings.CanDuplex)
		{
			document.PrinterSettings.Duplex = Duplex;
		}
		document.DefaultPageSettings.Landscape = Landscape;
		if (document.PrinterSettings.SupportsColor)
		{
			document.DefaultPageSettings.Color = Color;
		}
		if (PaperSize != null)
		{
			document.DefaultPageSettings.PaperSize = PaperSize;
		}
		if (PaperSource != null)
		{
			document.DefaultPageSettings.PaperSource = PaperSource;
		}
		if (Resolution != null)
		{
			document.DefaultPageSettings.PrinterResolution = Resolution;
		}
		document.DefaultPageSettings.Margins = Margins;
		// Turns the resolution kind into dots per inch for rendering: High 1200, Medium 600, Low
		// 300, Draft 150. Custom uses the X and Y values, such as those set by
		// SetCustomResolution.
		int horizontalResolution, verticalResolution;
		switch (document.DefaultPageSettings.PrinterResolution.Kind)
		{
			case PrinterResolutionKind.High:
				horizontalResolution = verticalResolution = 1200;
				break;
			case PrinterResolutionKind.Medium:
				horizontalResolution = verticalResolution = 600;
				break;
			case PrinterResolutionKind.Low:
				horizontalResolution = verticalResolution = 300;
				break;
			case PrinterResolutionKind.Draft:
				horizontalResolution = verticalResolution = 150;
				break;
			case PrinterResolutionKind.Custom:
				horizontalResolution = document.DefaultPageSettings.PrinterResolution.X;
				verticalResolution = document.DefaultPageSettings.PrinterResolution.Y;
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
		// Pages render at the larger of the two axis resolutions, so 600 x 300 renders at 600 dpi.
		float renderingResolution = Math.Max(horizontalResolution, verticalResolution);
		var renderingOptions = new ImageRenderOptions();
		var pageIndex = 0;
		var printableArea = document.DefaultPageSettings.PrintableArea;
		// Mono leaves the printable area empty: the whole page bounds it there
		if (printableArea.IsEmpty)
			printableArea = document.DefaultPageSettings.Bounds;
		// The handler runs once per printed page. It walks pageIndices through the captured
		// pageIndex counter, which starts at 0 and is local to this job.
		document.PrintPage += (sender, args) =>
		{
			// The page count is read again for each page, so an index that is out of range, or one
			// left invalid after the document's page count drops, stops the job with an exception.
			if (!PageIndexChecker.IsSameOrInBounds(renderManager.reader.PageCount, pageIndices[pageIndex]))
			{
				throw new ArgumentException("Invalid arguments after removing page");
			}
			// The drawing area is the part of the printable area that also lies inside the page
			// margins.
			var bounds = printableArea;
			RectangleF marginBounds = args.MarginBounds;
			bounds.Intersect(marginBounds);
			var pageSizeInfo = renderManager.GetPageSize(pageIndices[pageIndex]);
			// Reset on each page because one options object serves every page; without the reset,
			// one rotated page would pass its rotation on to the next.
			renderingOptions.RotateFlipType = RotateFlipType.Rotate180FlipXY;
			// A portrait PDF page on a landscape area, or the other way round, is rotated so that
			// its long side follows the long side of the paper.
			if (bounds.Width > bounds.Height && pageSizeInfo.Width < pageSizeInfo.Height ||
			    bounds.Width < bounds.Height && pageSizeInfo.Width > pageSizeInfo.Height)
			{
				renderingOptions.RotateFlipType = RotateFlipType.Rotate270FlipXY;
			}
			var image = renderManager.RenderImage(pageIndices[pageIndex], renderingResolution, renderingOptions);
			try
			{
				// Fits the image to the area's width first, then to its height if the scaled
				// height overflows. For an 800x1000 area and a 2400x3600 image, a scale of 1/3
				// gives a height of 1200, which is over 1000, so the scale becomes 1000/3600 and
				// the size 666x1000. The image keeps its aspect ratio and is anchored top-left.
				var scaleRatio = bounds.Width / image.Width;
				float width = bounds.Width;
				var height = image.Height * scaleRatio;
				if (height > bounds.Height)
				{
					scaleRatio = bounds.Height / image.Height;
					width = (int) (image.Width * scaleRatio);
					height = bounds.Height;
				}
				args.Graphics.DrawImage(image, new RectangleF(bounds.X, bounds.Y, width, height), new RectangleF(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
			}
			finally
			{
				// Rendered bitmaps can be large, so each one is released after drawing, even if
				// DrawImage throws.
				image?.Dispose();
			}
			pageIndex++;
			// Asks for another page until every index has been printed.
			args.HasMorePages = pageIndex < pageIndices.Length;
		};
		document.Print();
	}

	/// <summary>
	/// Takes its arguments as left, top, right, bottom and reorders them, because the Margins
	/// constructor expects left, right, top, bottom.
	/// </summary>
	public void SetMargins(int left, int top, int right, int bottom)
	{
		Margins = new Margins(left, right, top, bottom);
	}

	/// <summary>
	/// Enum.Parse is case sensitive and also takes numeric strings. A null name throws
	/// ArgumentNullException, which is an ArgumentException, so it is wrapped as well. A kind with
	/// no case below, such as Custom, leaves PaperSize unchanged.
	/// </summary>
	public void SetPaperKind(string kind)
	{
		PaperKind paperKind;
		try
		{
			paperKind = (PaperKind) Enum.Parse(typeof(PaperKind), kind);
		}
		catch (ArgumentException exception)
		{
			throw new DocumentException("PaperSize is invalid.", exception);
		}

		// PaperSize measures in hundredths of an inch, so 8.5 x 11 inches becomes 850 x 1100, with
		// any fraction of a hundredth truncated.
		PaperSize inchesPaperSizeMethod(double d, double d1)
		{
			return new PaperSize(paperKind.ToString(), (int) (d * 100), (int) (d1 * 100)) {RawKind = (int) paperKind};
		}

		// Converts millimetres to hundredths of an inch with truncation; A4's 210 x 297 mm becomes
		// 826 x 1169.
		PaperSize millimetersPaperSizeMethod(double d, double d1)
		{
			return new PaperSize(paperKind.ToString(), (int) ((d / 25.4) * 100), (int) ((d1 / 25.4) * 100)) {RawKind = (int) paperKind};
		}
		switch (paperKind)
		{
			case PaperKind.Letter:
				PaperSize = inchesPaperSizeMethod(8.5, 11);
				break;
			case PaperKind.Legal:
				PaperSize = inchesPaperSizeMethod(8.5, 14);
				break;
			case PaperKind.A4:
				PaperSize = millimetersPaperSizeMethod(210, 297);
				break;
			case PaperKind.CSheet:
				PaperSize = inchesPaperSizeMethod(17, 22);
				break;
			case PaperKind.DSheet:
				PaperSize = inchesPaperSizeMethod(22, 34);
				break;
			case PaperKind.ESheet:
				PaperSize = inchesPaperSizeMethod(34, 44);
				break;
			case PaperKind.LetterSmall:
				PaperSize = inchesPaperSizeMethod(8.5, 11);
				break;
			case PaperKind.Tabloid:
				PaperSize = inchesPaperSizeMethod(11, 17);
				break;
			case PaperKind.Ledger:
				PaperSize = inchesPaperSizeMethod(17, 11);
				break;
			case PaperKind.Statement:
				PaperSize = inchesPaperSizeMethod(5.5, 8.5);
				break;
			case PaperKind.Executive:
				PaperSize = inchesPaperSizeMethod(7.25, 10.5);
				break;
			case PaperKind.A3:
				PaperSize = millimetersPaperSizeMethod(297, 420);
				break;
			case PaperKind.A4Small:
				PaperSize = millimetersPaperSizeMethod(210, 297);
				break;
			case PaperKind.A5:
				PaperSize = millimetersPaperSizeMethod(148, 210);
				break;
			case PaperKind.B4:
				PaperSize = millimetersPaperSizeMethod(250, 354);
				break;
			case PaperKind.B5:
				PaperSize = millimetersPaperSizeMethod(182, 257);
				break;
			case PaperKind.Folio:
				PaperSize = inchesPaperSizeMethod(8.5, 13);
				break;
			case PaperKind.Quarto:
				PaperSize = millimetersPaperSizeMethod(215, 275);
				break;
			case PaperKind.Standard10x14:
				PaperSize = inchesPaperSizeMethod(10, 14);
				break;
			case PaperKind.Standard11x17:
				PaperSize = inchesPaperSizeMethod(11, 17);
				break;
			case PaperKind.Note:
				PaperSize = inchesPaperSizeMethod(8.5, 11);
				break;
			case PaperKind.Number9Envelope:
				PaperSize = inchesPaperSizeMethod(3.875, 8.875);
				break;
			case PaperKind.Number10Envelope:
				PaperSize = inchesPaperSizeMethod(4.125, 9.5);
				break;
			case PaperKind.Number11Envelope:
				PaperSize = inchesPaperSizeMethod(4.5, 10.375);
				break;
			case PaperKind.Number12Envelope:
				PaperSize = inchesPaperSizeMethod(4.75, 11);
				break;
			case PaperKind.Number14Envelope:
				PaperSize = inchesPaperSizeMethod(5, 11.5);
				break;
			case PaperKind.DLEnvelope:
				PaperSize = millimetersPaperSizeMethod(110, 220);
				break;
			case PaperKind.C5Envelope:
				PaperSize = millimetersPaperSizeMethod(162, 229);
				break;
			case PaperKind.C3Envelope:
				PaperSize = millimetersPaperSizeMethod(324, 458);
				break;
			case PaperKind.C4Envelope:
				PaperSize = millimetersPaperSizeMethod(229, 324);
				break;
			case PaperKind.C6Envelope:
				PaperSize = millimetersPaperSizeMethod(114, 162);
				break;
			case PaperKind.C65Envelope:
				PaperSize = millimetersPaperSizeMethod(114, 229);
				break;
			case PaperKind.B4Envelope:
				PaperSize = millimetersPaperSizeMethod(250, 353);
				break;
			case PaperKind.B5Envelope:
				PaperSize = millimetersPaperSizeMethod(176, 250);
				break;
			case PaperKind.B6Envelope:
				PaperSize = millimetersPaperSizeMethod(176, 125);
				break;
			case PaperKind.ItalyEnvelope:
				PaperSize = millimetersPaperSizeMethod(110, 230);
				break;
			case PaperKind.MonarchEnvelope:
				PaperSize = inchesPaperSizeMethod(3.875, 7.5);
				break;
			case PaperKind.PersonalEnvelope:
				PaperSize = inchesPaperSizeMethod(3.625, 6.5);
				break;
			case PaperKind.USStandardFanfold:
				PaperSize = inchesPaperSizeMethod(14.875, 11);
				break;
			case PaperKind.GermanStandardFanfold:
				PaperSize = inchesPaperSizeMethod(8.5, 12);
				break;
			case PaperKind.GermanLegalFanfold:
				PaperSize = inchesPaperSizeMethod(8.5, 13);
				break;
			case PaperKind.JapanesePostcard:
				PaperSize = millimetersPaperSizeMethod(100, 148);
				break;
			case PaperKind.Standard9x11:
				PaperSize = inchesPaperSizeMethod(9, 11);
				break;
			case PaperKind.Standard10x11:
				PaperSize = inchesPaperSizeMethod(10, 11);
				break;
			case PaperKind.Standard15x11:
				PaperSize = inchesPaperSizeMethod(15, 11);
				break;
			case PaperKind.InviteEnvelope:
				PaperSize = millimetersPaperSizeMethod(220, 220);
				break;
			case PaperKind.LetterExtra:
				PaperSize = inchesPaperSizeMethod(9.275, 12);
				break;
			case PaperKind.LegalExtra:
				PaperSize = inchesPaperSizeMethod(9.275, 15);
				break;
			case PaperKind.TabloidExtra:
				PaperSize = inchesPaperSizeMethod(11.69, 18);
				break;
			case PaperKind.A4Extra:
				PaperSize = inchesPaperSizeMethod(9.27, 12.69);
				break;
			case PaperKind.LetterTransverse:
				PaperSize = inchesPaperSizeMethod(8.275, 11);
				break;
			case PaperKind.A4Transverse:
				PaperSize = millimetersPaperSizeMethod(210, 297);
				break;
			case PaperKind.LetterExtraTransverse:
				PaperSize = inchesPaperSizeMethod(9.275, 12);
				break;
			case PaperKind.APlus:
				PaperSize = millimetersPaperSizeMethod(227, 356);
				break;
			case PaperKind.BPlus:
				PaperSize = millimetersPaperSizeMethod(305, 487);
				break;
			case PaperKind.LetterPlus:
				PaperSize = inchesPaperSizeMethod(8.5, 12.69);
				break;
			case PaperKind.A4Plus:
				PaperSize = millimetersPaperSizeMethod(210, 330);
				break;
			case PaperKind.A5Transverse:
				PaperSize = millimetersPaperSizeMethod(148, 210);
				break;
			case PaperKind.B5Transverse:
				PaperSize = millimetersPaperSizeMethod(182, 257);
				break;
			case PaperKind.A3Extra:
				PaperSize = millimetersPaperSizeMethod(322, 445);
				break;
			case PaperKind.A5Extra:
				PaperSize = millimetersPaperSizeMethod(174, 235);
				break;
			case PaperKind.B5Extra:
				PaperSize = millimetersPaperSizeMethod(201, 276);
				break;
			case PaperKind.A2:
				PaperSize = millimetersPaperSizeMethod(420, 594);
				break;
			case PaperKind.A3Transverse:
				PaperSize = millimetersPaperSizeMethod(297, 420);
				break;
			case PaperKind.A3ExtraTransverse:
				PaperSize = millimetersPaperSizeMethod(322, 445);
				break;
			case PaperKind.JapaneseDoublePostcard:
				PaperSize = millimetersPaperSizeMethod(200, 148);
				break;
			case PaperKind.A6:
				PaperSize = millimetersPaperSizeMethod(105, 148);
				break;
			case PaperKind.JapaneseEnvelopeKakuNumber2:
				PaperSize = millimetersPaperSizeMethod(240, 332);
				break;
			case PaperKind.JapaneseEnvelopeKakuNumber3:
				PaperSize = millimetersPaperSizeMethod(216, 277);
				break;
			case PaperKind.JapaneseEnvelopeChouNumber3:
				PaperSize = millimetersPaperSizeMethod(120, 235);
				break;
			case PaperKind.JapaneseEnvelopeChouNumber4:
				PaperSize = millimetersPaperSizeMethod(90, 205);
				break;
			case PaperKind.LetterRotated:
				PaperSize = inchesPaperSizeMethod(11, 8.5);
				break;
			case PaperKind.A3Rotated:
				PaperSize = millimetersPaperSizeMethod(420, 297);
				break;
			case PaperKind.A4Rotated:
				PaperSize = millimetersPaperSizeMethod(297, 210);
				break;
			case PaperKind.A5Rotated:
				PaperSize = millimetersPaperSizeMethod(210, 148);
				break;
			case PaperKind.JapanesePostcardRotated:
				PaperSize = millimetersPaperSizeMethod(148, 100);
				break;
			case PaperKind.JapaneseDoublePostcardRotated:
				PaperSize = millimetersPaperSizeMethod(148, 200);
				break;
			case PaperKind.A6Rotated:
				PaperSize = millimetersPaperSizeMethod(148, 105);
				break;
			case PaperKind.JapaneseEnvelopeKakuNumber2Rotated:
				PaperSize = millimetersPaperSizeMethod(332, 240);
				break;
			case PaperKind.JapaneseEnvelopeKakuNumber3Rotated:
				PaperSize = millimetersPaperSizeMethod(277, 216);
				break;
			case PaperKind.JapaneseEnvelopeChouNumber3Rotated:
				PaperSize = millimetersPaperSizeMethod(235, 120);
				break;
			case PaperKind.JapaneseEnvelopeChouNumber4Rotated:
				PaperSize = millimetersPaperSizeMethod(205, 90);
				break;
			case PaperKind.Standard12x11:
				PaperSize = inchesPaperSizeMethod(12, 11);
				break;
			case PaperKind.JapaneseEnvelopeYouNumber4:
				PaperSize = millimetersPaperSizeMethod(105, 235);
				break;
			case PaperKind.JapaneseEnvelopeYouNumber4Rotated:
				PaperSize = millimetersPaperSizeMethod(235, 105);
				break;
		}
	}

	public void SetDuplex(string mode)
	{
		try
		{
			// Accepts Duplex member names or numbers, such as "Vertical"; anything that does not
			// parse is rethrown as a DocumentException and leaves Duplex unchanged.
			Duplex = (Duplex) Enum.Parse(typeof(Duplex), mode);
		}
		catch (ArgumentException exception)
		{
			throw new DocumentException("DuplexMode is invalid.", exception);
		}
	}

	public void SetPaperSource(string kind)
	{
		try
		{
			// SourceName is the enum name and RawKind carries the numeric kind, which the driver
			// uses to pick the tray.
			var sourceKind = (PaperSourceKind) Enum.Parse(typeof(PaperSourceKind), kind);
			PaperSource = new PaperSource
			{
				SourceName = sourceKind.ToString(),
				RawKind = (int) sourceKind
			};
		}
		catch (ArgumentException exception)
		{
			throw new DocumentException("PaperSourceKind is invalid.", exception);
		}
	}

	public void SetPrinterResolution(string resolution)
	{
		try
		{
			// Only the Kind is set; for the named kinds, PrintPages picks the rendering dpi from
			// the Kind alone.
			var printerResolutionKind = (PrinterResolutionKind) Enum.Parse(typeof(PrinterResolutionKind), resolution);
			Resolution = new PrinterResolution
			{
				Kind = printerResolutionKind
			};
		}
		catch (ArgumentException exception)
		{
			throw new DocumentException("PrintResolutionKind is invalid.", exception);
		}
	}

	/// <summary>
	/// Width and height are taken as horizontal and vertical dpi; PrintPages renders at the larger
	/// of the two.
	/// </summary>
	public void SetCustomResolution(int width, int height)
	{
		Resolution = new PrinterResolution
		{
			Kind = PrinterResolutionKind.Custom,
			X = width,
			Y = height
		};
	}
}
