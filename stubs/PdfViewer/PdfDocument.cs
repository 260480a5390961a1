// Part of the stand-in for the outside PDF viewer control SDK: the document the control shows.
// Docnet.Core (PDFium) checks the file and its password. Pages are rendered, and their sizes and objects
// read, through PDFium's own calls (PdfiumNative) on the library Docnet loads: Docnet's own rendering of
// annotations hands PDFium form-fill settings that the garbage collector may move, and PDFium reads them
// when the document is closed. An image file is shown as its pages.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Exceptions;
using Docnet.Core.Models;

namespace Bytescout.PDFViewer
{
	internal enum PageObjectKind
	{
		Text,
		Image,
		Vector
	}

	internal struct PageObject
	{
		public PageObjectKind Kind;

		public RectangleF Bounds;
	}

	/// <summary>Thrown when the PDF asks for a password, or the one given is wrong.</summary>
	internal sealed class PasswordNeededException : Exception
	{
	}

	internal sealed class PdfDocument : IDisposable
	{
		const uint PasswordError = 4;

		readonly SizeF[] pageSizes;

		readonly Image image;

		IntPtr nativeBuffer;

		IntPtr nativeDocument;

		// PDFium's form-fill environment (it draws form fields) and the settings it reads while it lives
		IntPtr formInfo;

		IntPtr form;

		PdfDocument(SizeF[] pageSizes, Image image, IntPtr nativeBuffer, IntPtr nativeDocument)
		{
			this.pageSizes = pageSizes;
			this.image = image;
			this.nativeBuffer = nativeBuffer;
			this.nativeDocument = nativeDocument;
			if (nativeDocument != IntPtr.Zero)
			{
				// version 1, no callbacks
				formInfo = Marshal.AllocHGlobal(64 * IntPtr.Size);
				Marshal.Copy(new byte[64 * IntPtr.Size], 0, formInfo, 64 * IntPtr.Size);
				Marshal.WriteInt32(formInfo, 1);
				form = PdfiumNative.FPDFDOC_InitFormFillEnvironment(nativeDocument, formInfo);
			}
		}

		public int PageCount => pageSizes.Length;

		/// <summary>The page's size in points.</summary>
		public SizeF GetPageSize(int pageIndex) => pageIndex >= 0 && pageIndex < pageSizes.Length ? pageSizes[pageIndex] : SizeF.Empty;

		/// <summary>Opens a PDF (or an image) file; progress gets the percent done and returns false to cancel.</summary>
		public static PdfDocument Open(byte[] data, string password, Func<double, bool> progress)
		{
			try
			{
				// Docnet checks the file and the password
				DocLib.Instance.GetDocReader(data, password, new PageDimensions(1.0)).Dispose();
			}
			catch (DocnetLoadDocumentException e) when (e.ErrorCode == PasswordError)
			{
				throw new PasswordNeededException();
			}
			catch (DocnetLoadDocumentException e)
			{
				Image picture;
				try
				{
					picture = Image.FromStream(new MemoryStream(data));
				}
				catch (ArgumentException)
				{
					throw new PDFViewerException(e.Message, e);
				}
				return OpenImage(picture);
			}
			IntPtr buffer = Marshal.AllocHGlobal(data.Length);
			Marshal.Copy(data, 0, buffer, data.Length);
			IntPtr document = PdfiumNative.FPDF_LoadMemDocument(buffer, data.Length, password);
			if (document == IntPtr.Zero)
			{
				Marshal.FreeHGlobal(buffer);
				throw new PDFViewerException("Unable to open the document.");
			}
			SizeF[] sizes = new SizeF[PdfiumNative.FPDF_GetPageCount(document)];
			PdfDocument result = new PdfDocument(sizes, null, buffer, document);
			for (int i = 0; i < sizes.Length; i++)
			{
				PdfiumNative.FPDF_GetPageSizeByIndex(document, i, out double width, out double height);
				sizes[i] = new SizeF((float)width, (float)height);
				if (!progress(100.0 * (i + 1) / sizes.Length))
				{
					result.Dispose();
					return null;
				}
			}
			return result;
		}

		static PdfDocument OpenImage(Image picture)
		{
			int frames = picture.GetFrameCount(FrameDimension.Page);
			SizeF[] sizes = new SizeF[frames];
			for (int i = 0; i < frames; i++)
			{
				picture.SelectActiveFrame(FrameDimension.Page, i);
				sizes[i] = new SizeF(picture.Width * 72f / picture.HorizontalResolution, picture.Height * 72f / picture.VerticalResolution);
			}
			return new PdfDocument(sizes, picture, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>Renders the page, unrotated, at the given pixels per point, with its annotations and form fields.</summary>
		public Bitmap Render(int pageIndex, double pixelsPerPoint)
		{
			SizeF size = pageSizes[pageIndex];
			int width = Math.Max(1, (int)Math.Round(size.Width * pixelsPerPoint)), height = Math.Max(1, (int)Math.Round(size.Height * pixelsPerPoint));
			Bitmap picture = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			if (image != null)
			{
				image.SelectActiveFrame(FrameDimension.Page, pageIndex);
				using (Graphics g = Graphics.FromImage(picture))
				{
					g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					g.DrawImage(image, new Rectangle(Point.Empty, picture.Size));
				}
				return picture;
			}
			IntPtr page = PdfiumNative.FPDF_LoadPage(nativeDocument, pageIndex);
			if (page == IntPtr.Zero)
			{
				picture.Dispose();
				throw new PDFViewerException("Unable to read page " + (pageIndex + 1) + ".");
			}
			BitmapData bits = picture.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			// PDFium draws straight into the picture's pixels (BGRA)
			IntPtr target = PdfiumNative.FPDFBitmap_CreateEx(width, height, PdfiumNative.FPDFBitmap_BGRA, bits.Scan0, bits.Stride);
			PdfiumNative.FPDFBitmap_FillRect(target, 0, 0, width, height, 0xFFFFFFFF);
			PdfiumNative.FORM_OnAfterLoadPage(page, form);
			PdfiumNative.FPDF_RenderPageBitmap(target, page, 0, 0, width, height, 0, PdfiumNative.FPDF_ANNOT);
			PdfiumNative.FPDF_FFLDraw(form, target, page, 0, 0, width, height, 0, PdfiumNative.FPDF_ANNOT);
			PdfiumNative.FORM_OnBeforeClosePage(page, form);
			PdfiumNative.FPDFBitmap_Destroy(target);
			picture.UnlockBits(bits);
			PdfiumNative.FPDF_ClosePage(page);
			return picture;
		}

		/// <summary>The page's text, image and vector objects, bounds in points (top-left origin).</summary>
		public List<PageObject> GetObjects(int pageIndex)
		{
			List<PageObject> result = new List<PageObject>();
			if (image != null)
			{
				result.Add(new PageObject { Kind = PageObjectKind.Image, Bounds = new RectangleF(PointF.Empty, pageSizes[pageIndex]) });
				return result;
			}
			IntPtr page = PdfiumNative.FPDF_LoadPage(nativeDocument, pageIndex);
			if (page == IntPtr.Zero)
			{
				return result;
			}
			float pageHeight = pageSizes[pageIndex].Height;
			int count = PdfiumNative.FPDFPage_CountObjects(page);
			for (int i = 0; i < count; i++)
			{
				IntPtr obj = PdfiumNative.FPDFPage_GetObject(page, i);
				int type = PdfiumNative.FPDFPageObj_GetType(obj);
				PageObjectKind kind;
				if (type == PdfiumNative.FPDF_PAGEOBJ_TEXT)
				{
					kind = PageObjectKind.Text;
				}
				else if (type == PdfiumNative.FPDF_PAGEOBJ_IMAGE)
				{
					kind = PageObjectKind.Image;
				}
				else
				{
					kind = PageObjectKind.Vector;
				}
				if (PdfiumNative.FPDFPageObj_GetBounds(obj, out float left, out float bottom, out float right, out float top) != 0)
				{
					result.Add(new PageObject { Kind = kind, Bounds = RectangleF.FromLTRB(left, pageHeight - top, right, pageHeight - bottom) });
				}
			}
			PdfiumNative.FPDF_ClosePage(page);
			return result;
		}

		public void Dispose()
		{
			image?.Dispose();
			if (form != IntPtr.Zero)
			{
				PdfiumNative.FPDFDOC_ExitFormFillEnvironment(form);
				form = IntPtr.Zero;
			}
			if (formInfo != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(formInfo);
				formInfo = IntPtr.Zero;
			}
			if (nativeDocument != IntPtr.Zero)
			{
				PdfiumNative.FPDF_CloseDocument(nativeDocument);
				nativeDocument = IntPtr.Zero;
			}
			if (nativeBuffer != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(nativeBuffer);
				nativeBuffer = IntPtr.Zero;
			}
		}
	}

	/// <summary>The few PDFium calls Docnet.Core does not expose (the library Docnet loads, libpdfium.so).</summary>
	internal static class PdfiumNative
	{
		public const int FPDF_PAGEOBJ_TEXT = 1;

		public const int FPDF_PAGEOBJ_IMAGE = 3;

		public const int FPDF_ANNOT = 1;

		public const int FPDFBitmap_BGRA = 4;

		[DllImport("pdfium")]
		public static extern IntPtr FPDF_LoadMemDocument(IntPtr data, int size, string password);

		[DllImport("pdfium")]
		public static extern void FPDF_CloseDocument(IntPtr document);

		[DllImport("pdfium")]
		public static extern int FPDF_GetPageCount(IntPtr document);

		[DllImport("pdfium")]
		public static extern int FPDF_GetPageSizeByIndex(IntPtr document, int index, out double width, out double height);

		[DllImport("pdfium")]
		public static extern IntPtr FPDF_LoadPage(IntPtr document, int index);

		[DllImport("pdfium")]
		public static extern void FPDF_ClosePage(IntPtr page);

		[DllImport("pdfium")]
		public static extern IntPtr FPDFDOC_InitFormFillEnvironment(IntPtr document, IntPtr formInfo);

		[DllImport("pdfium")]
		public static extern void FPDFDOC_ExitFormFillEnvironment(IntPtr form);

		[DllImport("pdfium")]
		public static extern void FORM_OnAfterLoadPage(IntPtr page, IntPtr form);

		[DllImport("pdfium")]
		public static extern void FORM_OnBeforeClosePage(IntPtr page, IntPtr form);

		[DllImport("pdfium")]
		public static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr buffer, int stride);

		[DllImport("pdfium")]
		public static extern void FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);

		[DllImport("pdfium")]
		public static extern void FPDFBitmap_Destroy(IntPtr bitmap);

		[DllImport("pdfium")]
		public static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int left, int top, int width, int height, int rotate, int flags);

		[DllImport("pdfium")]
		public static extern void FPDF_FFLDraw(IntPtr form, IntPtr bitmap, IntPtr page, int left, int top, int width, int height, int rotate, int flags);

		[DllImport("pdfium")]
		public static extern int FPDFPage_CountObjects(IntPtr page);

		[DllImport("pdfium")]
		public static extern IntPtr FPDFPage_GetObject(IntPtr page, int index);

		[DllImport("pdfium")]
		public static extern int FPDFPageObj_GetType(IntPtr pageObject);

		[DllImport("pdfium")]
		public static extern int FPDFPageObj_GetBounds(IntPtr pageObject, out float left, out float bottom, out float right, out float top);
	}
}
