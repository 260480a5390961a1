/*
 * Produces a PDF in which the chosen pages are replaced by raster images of themselves, so those
 * pages carry no text layer. The public overloads take a file, a stream or an in-memory variant,
 * and a page index, a start/end pair or a range string. All of them funnel into the
 * stream-plus-range-string overload. That overload checks its inputs, marks the requested pages in
 * a bit array, renders each marked page with GetPageImage and places the image on a new PDFCreator
 * page. Loaded pages are cached through Pages and disposed by Reset or by an interrupt.
 */
using System;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Bytescout.PDFExtractor
{
	/// <summary>
	/// Removes text from PDF file.
	/// </summary>
	/// <example>The example below shows how to make PDF document unsearchable.
	/// <code>
	/// using System;
	/// using Bytescout.PDFExtractor;
	/// 
	/// class Example
	/// {
	///     static void Main(string[] args)
	///     {
	///         // Set your serial key
	///         UnsearchablePDFMaker converter = new UnsearchablePDFMaker("demo", "demo");
	/// 
	///         // Load a document.
	///         converter.LoadDocumentFromFile(@"C:\Bytescout Software\Sample Files\sample.pdf");
	/// 
	///         // Make it unsearchable.
	///         converter.MakePDFUnsearchable(@"result.pdf");
	/// 
	///         // Open the result document in default document viewer application or web browser.
	///         System.Diagnostics.Process.Start(@"result.pdf");
	///     }
	/// }
	/// </code>
	/// VBScript example:
	/// <code>
	/// Dim converter
	/// 
	/// Set converter = CreateObject("Bytescout.PDFExtractor.UnsearchablePDFMaker")
	/// 
	/// converter.RegistrationName = "demo"
	/// converter.RegistrationKey = "demo"
	/// 
	/// ' Load document.
	/// converter.LoadDocumentFromFile "Sample.pdf"
	/// 
	/// converter.MakePDFUnsearchable "result.pdf"
	/// 
	/// ' Open the result document in default document viewer application or web browser.
	/// Dim shell
	/// Set shell = CreateObject("WScript.Shell")
	/// shell.Run "result.pdf", 1, false
	/// </code></example>
	internal class UnsearchablePDFMaker : BaseExtractor, IUnsearchablePDFMaker
	{
		/// <summary>
		/// Filled lazily by the Pages getter and released by ResetLocals, so the same page objects
		/// are reused across calls until a reset.
		/// </summary>
		private PageCollection<IPage> _cachedPages;
		/// <summary>
		/// Dots per inch; GetPageImage converts page sizes from points (72 per inch) to pixels with
		/// this value, so doubling it doubles each bitmap side.
		/// </summary>
		private float _renderingResolution = 300;
		private EmbeddedImageFormat _imageFormat = EmbeddedImageFormat.PNG;
		/// <summary>
		/// Read only when ImageFormat is JPG; for PNG output it has no effect.
		/// </summary>
		private int _jpegQuality = 90;

		internal override PageCollection<IPage> Pages
		{
			get
			{
				// Stays null while no document is loaded, and pages are loaded only once per cache
				// lifetime.
				if (_cachedPages == null && this.Document != null)
				{
					// Load all pages.
					_cachedPages = new PageCollection<IPage>(WePage.LoadPages(this.Document, QuickResize.ImageType.png));
				}
				return _cachedPages;
			}
		}

		[Description("Sets PDF page rendering resolution. The larger resolution - the larger output document, but better visual quality.")]
		[DefaultValue(300f)]
		public float RenderingResolution
		{
			get
			{
				return _renderingResolution;
			}
			set
			{
				_renderingResolution = value;
			}
		}

		[Description("Sets the image format to convert PDF pages to.")]
		[DefaultValue(EmbeddedImageFormat.PNG)]
		public EmbeddedImageFormat ImageFormat
		{
			get
			{
				return _imageFormat;
			}
			set
			{
				_imageFormat = value;
			}
		}

		[Description("Sets the quality of JPEG images. From 0 (min size) to 100 (max quality).")]
		[DefaultValue(false)]
		public int JPEGQuality
		{
			get
			{
				return _jpegQuality;
			}
			set
			{
				_jpegQuality = value;
			}
		}
		
		/// <summary>
		/// When true, the output begins as a full copy of the source and rendered pages replace
		/// their originals in place; when false, the output holds only the rendered pages.
		/// </summary>
		bool _keepSkippedPages;
		[Description("Sets whether to keep pages that are outside the range specified for the processing.")]
		[DefaultValue(false)]
		public bool KeepSkippedPages
		{
			get { return _keepSkippedPages; }
			set { _keepSkippedPages = value; }
		}

		/// <summary>
		/// Applied in GetPageImage through a colour matrix after the page is drawn.
		/// </summary>
		bool _grayscale;
		[Description("Sets whether to make rendered pages grayscale.")]
		[DefaultValue(false)]
		public bool Grayscale
		{
			get { return _grayscale; }
			set { _grayscale = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UnsearchablePDFMaker"/> class.
		/// </summary>
		public UnsearchablePDFMaker()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UnsearchablePDFMaker"/> class.
		/// </summary>
		/// <param name="registrationName">Name of the registration.</param>
		/// <param name="registrationKey">Registration key.</param>
		public UnsearchablePDFMaker(string registrationName, string registrationKey)
			: base(registrationName, registrationKey)
		{
		}

		public override void Reset()
		{
			// The local page cache is disposed before the base state is reset.
			ResetLocals();
			base.Reset();
		}

		private void ResetLocals()
		{
			if (this._cachedPages != null)
			{
				foreach (var page in this._cachedPages)
				{
					page.Dispose();
				}
			}
			this._cachedPages = null;
		}		
		
		public void MakePDFUnsearchable(string outputFileName)
		{
			// End -1 is widened to the last page by the start/end overload, so this processes
			// every page.
			MakePDFUnsearchable(outputFileName, 0, -1);
		}

		public void MakePDFUnsearchable(string outputFileName, int pageIndex)
		{
			MakePDFUnsearchable(outputFileName, pageIndex, pageIndex);
		}

		public void MakePDFUnsearchable(string outputFileName, int startPage, int endPage)
		{
			try
			{
				// FileMode.Create truncates an existing file; IO failures here are rethrown as
				// PDFExtractorException, while the range-string file overload lets them pass
				// unwrapped.
				using (FileStream outputStream = new FileStream(outputFileName, FileMode.Create))
				{
					MakePDFUnsearchable(outputStream, startPage, endPage);
				}
			}
			catch (IOException ex)
			{
				throw new PDFExtractorException("Error writing to file", ex);
			}
		}

		public void MakePDFUnsearchable(string outputFileName, string ranges)
		{
			using (FileStream outputStream = new FileStream(outputFileName, FileMode.Create))
			{
				MakePDFUnsearchable(outputStream, ranges);
			}
		}

		[ComVisible(false)]
		public void MakePDFUnsearchable(Stream outputStream)
		{
			MakePDFUnsearchable(outputStream, 0, -1);
		}

		[ComVisible(false)]
		public void MakePDFUnsearchable(Stream outputStream, int pageIndex)
		{
			MakePDFUnsearchable(outputStream, pageIndex, pageIndex);
		}

		[ComVisible(false)]
		public void MakePDFUnsearchable(Stream outputStream, int startPage, int endPage)
		{
			// A negative start becomes 0 and an end that is negative or past the last page becomes
			// the last index; for a 5-page file, start 2 and end 99 give "3-5".
			if (startPage >= 0)
			{
				if (endPage < 0 || endPage > Pages.Count - 1)
				{
					endPage = Pages.Count - 1;
				}
			}
			else
			{
				startPage = 0;
				if (endPage < 0 || endPage > Pages.Count - 1)
				{
					endPage = Pages.Count - 1;
				}
			}

			// Still reachable, for example with start 7 on a 5-page file (end becomes 4) or with a
			// document of zero pages (start 0, end -1).
			if (startPage > endPage)
			{
				throw new PDFExtractorException("Start page # cannot be greater than end page #.");
			}

			// Zero-based indexes become the one-based range syntax that the string overload
			// parses.
			if(startPage != endPage)
				MakePDFUnsearchable(outputStream, string.Format("{0}-{1}", startPage + 1, endPage + 1));
			else
				MakePDFUnsearchable(outputStream, string.Format("{0}", startPage + 1));

		}

		[ComVisible(false)]
		public void MakePDFUnsearchable(Stream outputStream, string ranges)
		{
			if (RegInfo.RequiresRegistration && !RegInfo.IsRegistered)
			{
				throw new PDFExtractorException("Please, enter a valid registration name and key to use this method.");
			}

			if (Document == null)
			{
				throw new PDFExtractorException("Document is not loaded.");
			}

			if (outputStream == null || !outputStream.CanWrite)
			{
				throw new ArgumentException("Cannot write to output stream.", "outputStream");
			}

			// Deferred profile settings are applied before the page count is read and the options
			// are used.
			ProcessDeferredProfiles();

			int pageCount = GetPageCount();
			string[] rangeStrings;
			// A blank or whitespace-only string selects every page by building "1", "2", … up to
			// the page count.
			if (ranges.Trim() == "")
			{
				// process all pages
				rangeStrings = new string[pageCount];
				for (int i = 0; i < pageCount; i++)
					rangeStrings[i] = (i + 1).ToString();
			}
			else
			{
				// parse ranges
				rangeStrings = ranges.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			}

			// mark pages for processing
			BitArray processedPages = new BitArray((int)pageCount);
			// Example on 10 pages: "1-3,#1" marks indexes 0–2 from the first part and index 9 from
			// "#1".
			for (int r = 0; r < rangeStrings.Length; r++)
			{
				string range = rangeStrings[r];
				int startPage = -1;
				int endPage = -1;
				// "4-" yields an empty second part, which means "to the last page"; more than one
				// dash is rejected below.
				string[] startEndPages = range.Split(new char[] { '-' });
				if (startEndPages.Length == 1)
				{
					// single page
					startPage = endPage = parsePageIndex(startEndPages[0], pageCount);
				}
				else if (startEndPages.Length == 2)
				{
					// page range
					startPage = parsePageIndex(startEndPages[0], pageCount);
					if (startEndPages[1].Trim().Length > 0)
						endPage = parsePageIndex(startEndPages[1], pageCount);
					else
						endPage = pageCount - 1;

					// A reversed range such as "5-2" is swapped into indexes 1–4 rather than
					// rejected.
					if (startPage > endPage)
					{
						int temp = startPage;
						startPage = endPage;
						endPage = temp;
					}
				}
				else
				{
					throw new ArgumentException("Invalid page range specified.");
				}

				// Catches pages out of bounds, for example "0" parses to -1 and "#0" to the page
				// count.
				if (startPage < 0 || endPage > pageCount - 1 || startPage > endPage)
				{
					throw new ArgumentException("Invalid page range specified.");
				}
				// Overlapping ranges set the same bit again, so each page is rendered at most once
				// and in document order.
				for (int p = startPage; p <= endPage; p++)
				{
					processedPages[p] = true;
				}
			}

			try
			{
				// load pages with empty content from original document
				PDFCreator pdf = new PDFCreator();
				if (this.KeepSkippedPages)
				{
					// Appending the source keeps page indexes aligned with the original, which the
					// RemoveAt/Insert swap below relies on.
					pdf.AppendDocumentFromStream(this.DocumentStream, this.Password);
				}
				else
				{
					// Without the source copy, only descriptive metadata is carried over and the
					// creation date is set to now.
					pdf.DocumentInfo.Author = this.Document.Author;
					pdf.DocumentInfo.Keywords = this.Document.Keywords;
					pdf.DocumentInfo.Producer = this.Document.Producer;
					pdf.DocumentInfo.Subject = this.Document.Subject;
					pdf.DocumentInfo.Title = this.Document.Title;
					pdf.DocumentInfo.CreationDate = DateTime.Now;
					pdf.DocumentInfo.Creator = "Bytescout PDF Extractor";
				}
				
				for (int index = 0; index < pageCount; index++)
				{
					if (processedPages[index])
					{
						// render and set page image
						int currentIndex = index;
						IPage p = this.Pages[index];
						
						WePage p2 = (WePage) p;
						p2.DefinitionProgress = (double progress, ref bool interrupt) =>
						                     	{
						                     		// Maps per-page progress onto the whole job: index 2
						                     		// of 10 with page progress 50 reports 2*100/10 +
						                     		// 50/10 = 25.
						                     		FireProgressChanged(ProcessingStage.DefinePage, (float)(currentIndex * 100) / (float)pageCount + progress / pageCount, ref interrupt);
						                     		if (interrupt)
						                     			InterruptProcessing();
						                     	};
						

						// The new page has the source page's size and the image is stretched over
						// all of it, so only pixels, not text, remain.
						wmPage backgroundPage = new wmPage((float) p2.Width, (float) p2.Height);
						Image pageImage = GetPageImage(p2, RenderingResolution, this.Grayscale);
						PDFImage backgroundImage = this.ImageFormat == EmbeddedImageFormat.JPG ? new PDFImage(pageImage, PDFImageCompression.Jpeg, this.JPEGQuality) :  new PDFImage(pageImage);
						pageImage.Dispose();

						backgroundPage.Canvas.DrawImage(backgroundImage, 0, 0, (float)p2.Width, (float)p2.Height);
						if(this.KeepSkippedPages)
						{
							// The original page at the same position is replaced by its rendered
							// copy.
							pdf.Pages.RemoveAt(index);
							pdf.Pages.Insert(index, backgroundPage);
						}
						else
						{
							pdf.Pages.Add(backgroundPage);
						}
					}
				}

				pdf.Save(outputStream);
				pdf.Dispose();
				
				// Report that the process is completed.
				bool interruptProcess = false;
				// A final 100 report lets the listener see completion and still cancel.
				FireProgressChanged(ProcessingStage.DefinePage, 100, ref interruptProcess);
				if (interruptProcess)
				{
					InterruptProcessing();
				}
			}
			catch (InterruptException)
			{
				throw new PDFExtractorInterruptedException();
			}
			catch (Exception ex)
			{
				// Any other failure inside the try, including a PDFExtractorException, is wrapped
				// once more with its message.
				throw new PDFExtractorException("Error exporting PDF document to TXT format: " + ex.Message, ex);
			}
		}

		/// <summary>
		/// Converts one-based numbers to zero-based indexes, with "#n" counting from the end: "3"
		/// gives 2, "#1" of 10 gives 9. Bounds are not checked here; the caller does that, and
		/// non-numeric text makes int.Parse throw.
		/// </summary>
		internal static int parsePageIndex(string s, int total)
		{
			s = s.Trim();
			bool fromEnd = s.StartsWith("#", StringComparison.Ordinal);
			if (fromEnd)
			{
				s = s.Substring(1);
			}
			int pageNum = int.Parse(s);
			if (fromEnd)
			{
				return total - pageNum;
			}
			else
			{
				return pageNum - 1;
			}
		}

		public object MakePDFUnsearchableToVariant()
		{
			return MakePDFUnsearchableToVariant(0, -1);
		}

		public object MakePDFUnsearchableToVariant(int pageIndex)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				MakePDFUnsearchable(stream, pageIndex);
				// The whole output is buffered in memory before being converted to a variant.
				return VariantConverter.FromByteArray(stream.ToArray());
			}
		}

		public object MakePDFUnsearchableToVariant(int startPage, int endPage)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				MakePDFUnsearchable(stream, startPage, endPage);
				return VariantConverter.FromByteArray(stream.ToArray());
			}
		}

		public object MakePDFUnsearchableToVariant(string ranges)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				MakePDFUnsearchable(stream, ranges);
				return VariantConverter.FromByteArray(stream.ToArray());
			}
		}

		private void InterruptProcessing()
		{
			// Dropping the cache forces pages to reload on the next run, since the interrupted
			// pages may be partly processed.
			ResetLocals();
			throw new InterruptException();
		}

		internal static Image GetPageImage(WePage page, float resolution, bool grayscale)
		{
			Bitmap result = null;

			var p = page;
			// The page object is shared with the cache, so every drawing setting below is reset
			// each call rather than relying on earlier values.
			p.Interrupted = false;
			{
				// Points are rounded, scaled to pixels and rounded again; an A4 width of 595.3 at
				// 300 dpi gives 595/72*300 + 0.5 ≈ 2479.67, so 2480 pixels.
				var width = (int)Math.Round(Math.Round(page.Width, 0, MidpointRounding.AwayFromZero) / 72.0 * resolution + 0.5, 0);
				var height = (int)Math.Round(Math.Round(page.Height, 0, MidpointRounding.AwayFromZero) / 72.0 * resolution + 0.5, 0);
				result = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				Graphics graphics = Graphics.FromImage(result);
				graphics.Clear(Color.White);

				page.Scale = width;
				page.OffsetX = 0;
				page.OffsetY = 0;
				page.MarginLeft = 0;
				page.DrawStrokes = true;
				page.DrawText = true;
				page.DrawLogo = true;
				page.DrawingMode = DrawingMode.Auto;
				page.RotationMode = RotationMode.Auto;

				page.Draw(ref graphics, ref result);

				// Draw receives the bitmap by reference and may replace it, so the result is
				// redrawn into a fresh 24-bit bitmap when its format changed or grayscale is
				// requested.
				if (result.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb || grayscale)
				{
					Bitmap copy = new Bitmap(result.Width, result.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
					using (Graphics g = Graphics.FromImage(copy))
					{
						System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
						if (grayscale)
						{
							// Each output channel becomes 0.299R + 0.587G + 0.114B with alpha
							// kept, so pure red (255,0,0) becomes about 76 on every channel.
							System.Drawing.Imaging.ColorMatrix colorMatrixObject = new System.Drawing.Imaging.ColorMatrix(new float[][] {
							    new float[]{ 0.299f, 0.299f, 0.299f, 0.0f, 0.0f },
							    new float[]{ 0.587f, 0.587f, 0.587f, 0.0f, 0.0f },
							    new float[]{ 0.114f, 0.114f, 0.114f, 0.0f, 0.0f },
							    new float[]{ 0.0f, 0.0f, 0.0f, 1f, 0.0f },
							    new float[]{ 0.0f, 0.0f, 0.0f, 0.0f, 1f } });
							attributes.SetColorMatrix(colorMatrixObject);
						}
						g.DrawImage(result,
						            new Rectangle(0, 0, result.Width, result.Height),
						            0, 0, result.Width, result.Height,
						            GraphicsUnit.Pixel, attributes);
					}
					QuickResize.Dispose(ref result);
					result = copy;
				}

				// Stores the requested DPI in the bitmap metadata, matching the pixel size
				// computed above.
				result.SetResolution(resolution, resolution);
				graphics.Dispose();
			}

			return result;
		}

		internal override ContextVariant SerializeForProfile()
		{
			ContextVariant context = base.SerializeForProfile();
			// Only values that differ from the field defaults are written, so these constants must
			// match the initial values of the fields.
			if (this.RenderingResolution != 300)
			{
				context.Add("dpi", this.RenderingResolution);
			}

			if (this.ImageFormat != EmbeddedImageFormat.PNG)
			{
				context.Add("image_format", this.ImageFormat.ToString());
			}
			if (this.JPEGQuality != 90)
			{
				context.Add("jpeg_quality", this.JPEGQuality);
			}
			if (this.KeepSkippedPages)
			{
				context.Add("keep_unprocessed_pages", this.KeepSkippedPages);
			}
			if (this.Grayscale)
			{
				context.Add("grayscale", this.Grayscale);
			}
			return context;
		}
	}
}
