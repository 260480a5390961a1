/*
 * Turns one page's layout items into absolutely positioned HTML: text runs become styled spans,
 * embedded images and runs of vector shapes become img tags, and widgets and annotations become
 * form controls, popups and link areas. RenderPageHtml wraps AnnotationMarkup and
 * BuildPageContentHtml in a page div. BuildPageContentHtml makes two passes over the items. The
 * first pass, in pys order, draws onto a throwaway page bitmap to record each image's visible clip
 * bounds and to build a glyph clip path. The second pass, in list order, saves images, rasterizes
 * vector runs and collects text. Images go to files in a folder derived from Context.bqul and
 * Context.bquk, or into base64 data URIs, while caches keyed by hash prefix and font key, and the
 * qtt and qts sets, persist across calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;

internal partial class PageRenderer4 : LayoutEngine
{
	/// <summary>
	/// When true, GetLayoutItems passes false as the third argument to qyy, and
	/// BuildPageContentHtml keeps text runs whole instead of trimming them to the content box.
	/// RenderItemHtml then writes one span per non-space glyph instead of one per run.
	/// </summary>
	public bool ExportAsImages;

	/// <summary>
	/// When true, text form fields are written as spans holding their value: RenderTextFieldHtml
	/// and the parent-linked branch of BuildFormFieldsHtml emit a span, and widgets with their own
	/// /Tx type are skipped entirely.
	/// </summary>
	public bool RenderFormsAsText;

	public bool InlineImages;

	/// <summary>
	/// The six z-index constants feed only CreateStylesheet, one per CSS class (page, vector,
	/// image, text, annotation, control), while annotation2 gets a literal 7 there. Inline z-index
	/// values written per element, such as 100 + pys on text spans, override these class values.
	/// </summary>
	private const int ControlZIndex = 10;

	private const int AnnotationZIndex = 5;

	private const int TextZIndex = 3;

	private const int ImageZIndex = 2;

	private const int VectorZIndex = 1;

	private const int PageZIndex = 0;

	/// <summary>
	/// When true, SaveImage redraws each image into a new bitmap sized to the bounding box of its
	/// rotated corners and, for unrotated images with a known visible area, crops it; when false
	/// the decoded image is saved as it is.
	/// </summary>
	public bool ApplyRotation = true;

	/// <summary>
	/// Maps the first four bytes of the MD5 of an image stream, read with BitConverter.ToInt32, to
	/// a decoded Bitmap. Only DrawImageCore fills it, only for brdj items, and it stores and hands
	/// out copies so the cached bitmap survives the dispose that ends each draw. Dispose releases
	/// every entry.
	/// </summary>
	private Hashtable imageCache = new Hashtable();

	/// <summary>
	/// Starts at -1. The first brdj image SaveImage writes gets index 0, and that call sets the
	/// counter once to Context.bqvt + 1; every later brdj image starts from index Context.bqvt + 2
	/// and the File.Exists loop finds a free name.
	/// </summary>
	private int imageCounter = -1;

	/// <summary>
	/// Lazily built by CollectImages and read by index in GetAnnotationCount, GetAnnotationImage,
	/// GetAnnotationStream and GetAnnotationBounds; ClearAnnotations and Dispose set it back to
	/// null so the next access rebuilds it.
	/// </summary>
	private List<LayoutItem> imageItems;

	/// <summary>
	/// Filled once by GetLayoutItems. BuildPageContentHtml empties it at the end but leaves it
	/// non-null, so GetLayoutItems does not fetch it again and later readers get an empty list.
	/// </summary>
	private List<LayoutItem> layoutItems;

	private bool disposed;

	/// <summary>
	/// For brew fonts with a negative object id, true maps the base font name onto an installed
	/// family such as Arial or Times New Roman; false, when oo.ogi() also holds, loads face data
	/// from vi.qfq instead.
	/// </summary>
	public bool UseStandardFonts = true;

	/// <summary>
	/// Its roj table keeps FreeType faces keyed by font key or font object id across every
	/// RenderText call on this instance, and its rol.Families list is what all family lookups
	/// search.
	/// </summary>
	private xp fontCache = new xp();

	/// <summary>
	/// Collects each distinct font RenderText meets while Context.bqus is set, keyed by bqwa; the
	/// first FontInfo seen for a key is kept, and runs with qdf 3 are not recorded.
	/// </summary>
	internal Dictionary<int, FontInfo> fontRegistry = new Dictionary<int, FontInfo>();

	/// <summary>
	/// Accumulates the outlines of glyphs drawn with qdf 4 to 7. While non-null it is handed to
	/// ApplyClip, which then replaces the clip of every following item with it; an item whose
	/// brdy.qdd is set discards it.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath clipPath;

	/// <summary>
	/// Page-sized mask that glyphs with qdf 4 to 7 are drawn into; created white on first use and
	/// disposed whenever clipPath is reset.
	/// </summary>
	private Bitmap maskBitmap;

	/// <summary>
	/// Turns on the three annotation extraction flags read by AnnotationMarkup and
	/// BuildAnnotationsHtml, and sets qrz and qrw. Only the parameterless and the private
	/// constructor call it.
	/// </summary>
	public void InitializeState()
	{
		ExtractAnnotationText = true;
		ExtractAnnotationFields = true;
		ExtractAnnotationLinks = true;
		qrz = true;
		qrw = false;
	}

	/// <summary>
	/// Unlike the parameterless and private constructors, this one and the dictionary-based one
	/// below do not call InitializeState.
	/// </summary>
	protected PageRenderer4(int pageNumber, Document document)
		: base(pageNumber, document)
	{
	}

	protected PageRenderer4(nw pageDictionary, Document document)
		: base(pageDictionary, document)
	{
	}

	protected PageRenderer4()
	{
		InitializeState();
	}

	/// <summary>
	/// Used by the two factory methods. PageIndex becomes the position of the first page entry
	/// whose Index equals pageNumber, or -1 when none does, and it prefixes every image file name
	/// this renderer writes.
	/// </summary>
	private PageRenderer4(int pageNumber, Document document, ImageUtils.ImageType outputType)
		: base(pageNumber, document)
	{
		InitializeState();
		PageIndex = -1;
		for (int index = 0; index < document.PageEntries.Count; index++)
		{
			if (document.PageEntries[index].Index == pageNumber)
			{
				PageIndex = index;
				break;
			}
		}
		imageType = outputType;
		brgi = brgh / brgu;
	}

	/// <summary>
	/// Disposes this instance.
	/// </summary>
	public override void Dispose()
	{
		if (!disposed)
		{
			if (imageItems != null)
			{
				imageItems.Clear();
				imageItems = null;
			}
			if (layoutItems != null)
			{
				layoutItems.Clear();
				layoutItems = null;
			}
		}
		foreach (DictionaryEntry entry in imageCache)
		{
			Bitmap cached = (Bitmap)entry.Value;
			ImageUtils.DisposeAndClear(ref cached);
		}
		imageCache.Clear();
		base.Dispose();
	}

	/// <summary>
	/// Decodes the item's image stream and returns a new 32-bit ARGB copy that the caller must
	/// dispose, or null when decoding fails or yields nothing. yr.ryv runs on the decoded bitmap
	/// before the copy is made, and the decoded bitmap is disposed in the finally block whatever
	/// happens.
	/// </summary>
	public Bitmap RenderImage(LayoutItem item)
	{
		SectionEntry imageEntry = item.qbo(Context);
		Bitmap decoded = null;
		Bitmap result = null;
		try
		{
			// Any decoding exception is swallowed and handled like a null result.
			try
			{
				decoded = yr.ryu(imageEntry, Context);
			}
			catch
			{
			}
			if (decoded == null)
			{
				return null;
			}
			yr.ryv(imageEntry.bqwb, Context, ref decoded, item);
			result = new Bitmap(decoded.Width, decoded.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			using (Graphics graphics = Graphics.FromImage(result))
			{
				LayoutEngine.ApplyRenderingHints(graphics, TextQuality, SmoothingQuality, InterpolationQuality);
				// Only unknown and webp output keep transparency. Every other format gets a white
				// background, so alpha in the source ends up blended onto white.
				if (imageType == ImageUtils.ImageType.unknown || imageType == ImageUtils.ImageType.webp)
				{
					graphics.Clear(Color.Transparent);
				}
				else
				{
					graphics.Clear(Color.White);
				}
				// If drawing fails the copy is still returned, holding only the cleared
				// background.
				try
				{
					graphics.DrawImage(decoded, 0, 0, decoded.Width, decoded.Height);
				}
				catch (Exception)
				{
				}
			}
			return result;
		}
		finally
		{
			ImageUtils.DisposeAndClear(ref decoded);
		}
	}

	/// <summary>
	/// Writes one image item and returns its file path or data URI; an empty string means nothing
	/// was written. That happens when decoding fails, when this renderer is an ImageWriter, or when
	/// the image is 1x1 pixels, which is drawn into the shared vectorCanvas instead. The decoded or
	/// rotated bitmap is disposed in the finally block.
	/// </summary>
	private string SaveImage(LayoutItem item, ref Bitmap vectorCanvas, RectangleF visibleArea)
	{
		Bitmap image = RenderImage(item);
		if (image == null)
		{
			return "";
		}
		try
		{
			bool isImageWriter = this is ImageWriter;
			if (isImageWriter)
			{
				return "";
			}
			// A 1x1 image goes through RenderVectorImage with deferSave true, which draws it onto
			// vectorCanvas using this Bitmap as the image tag; item.Tag then receives whatever
			// RenderVectorImage left in the tag.
			if (image.Width == 1 && image.Height == 1)
			{
				object tag = image;
				RenderVectorImage(item, true, ref tag, item.brdx, ref vectorCanvas);
				item.Tag = tag;
				return "";
			}
			if (ApplyRotation)
			{
				Matrix3x2 transform = item.bree.pst();
				int targetHeight = ImageUtils.DoubleToInt(transform.brcy * ScaleY);
				int targetWidth = ImageUtils.DoubleToInt(transform.brcx * ScaleX);
				if (image.Width > image.Height)
				{
					targetHeight = (int)Math.Round((double)image.Height * (double)targetWidth / Math.Max(1, image.Width));
				}
				else
				{
					targetWidth = (int)Math.Round((double)image.Width * (double)targetHeight / Math.Max(1, image.Height));
				}
				// rbe supplies the four page-space corners. Scaled to pixels and shifted by
				// PageOffsetY, they become the target corners of the image.
				LayoutPoint[] corners = rbe(item);
				for (int index = 0; index < 4; index++)
				{
					corners[index].X = ImageUtils.DoubleToInt(corners[index].X * ScaleX);
					corners[index].Y = ImageUtils.DoubleToInt(corners[index].Y * ScaleY + PageOffsetY);
				}
				System.Drawing.Drawing2D.Matrix rotation = new System.Drawing.Drawing2D.Matrix();
				PointF[] points = new PointF[4]
				{
					new PointF((float)corners[0].X, (float)corners[0].Y),
					new PointF((float)corners[1].X, (float)corners[1].Y),
					new PointF((float)corners[2].X, (float)corners[2].Y),
					new PointF((float)corners[3].X, (float)corners[3].Y)
				};
				// The corners are rotated by -brda degrees about the midpoint of corners 0 and 2,
				// and the min and max of the rotated points set the size of the output bitmap.
				rotation.RotateAt((float)transform.brda * -1f, new PointF((float)(corners[0].X + corners[2].X) / 2f, (float)(corners[0].Y + corners[2].Y) / 2f));
				rotation.TransformPoints(points);
				double minX = double.MaxValue;
				double minY = double.MaxValue;
				double maxX = double.MinValue;
				double maxY = double.MinValue;
				for (int index = 0; index < points.Length; index++)
				{
					if (minX > (double)points[index].X)
					{
						minX = points[index].X;
					}
					if (minY > (double)points[index].Y)
					{
						minY = points[index].Y;
					}
					if (maxX < (double)points[index].X)
					{
						maxX = points[index].X;
					}
					if (maxY < (double)points[index].Y)
					{
						maxY = points[index].Y;
					}
				}
				// Subtracting the box minimum moves the rotated corners so the box starts at (0,0)
				// in the new bitmap; for an unrotated 100 x 50 pixel target the box is exactly 100
				// x 50.
				corners[0].X = (double)points[0].X - minX;
				corners[0].Y = (double)points[0].Y - minY;
				corners[1].X = (double)points[1].X - minX;
				corners[1].Y = (double)points[1].Y - minY;
				corners[2].X = (double)points[2].X - minX;
				corners[2].Y = (double)points[2].Y - minY;
				corners[3].X = (double)points[3].X - minX;
				corners[3].Y = (double)points[3].Y - minY;
				double boundsWidth = maxX - minX;
				double boundsHeight = maxY - minY;
				int sourceX = 0;
				int sourceY = 0;
				int sourceWidth = image.Width;
				int sourceHeight = image.Height;
				int angle = item.bree.brcz;
				// Cropping happens only for unrotated items with a known visible area. The area is
				// in pixels and is divided by ScaleX or ScaleY back into page units. Each edge
				// that cuts into the item moves the source rectangle and also overwrites the
				// item's transform, so the markup built later places the cropped image. Example:
				// itemX 100, itemWidth 200, an image 400 px wide and a visible left of 150 give
				// sourceX = (150 - 100) * 400 / 200 = 100 and bree[2,0] = 150.
				if (visibleArea != RectangleF.Empty && angle == 0)
				{
					double itemX = item.bree.brcv;
					double itemY = item.bree.brcw;
					double itemWidth = item.bree.brcx;
					double itemHeight = item.bree.brcy;
					double visibleLeft = (double)visibleArea.Left / ScaleX;
					if (visibleLeft > itemX)
					{
						sourceX = (int)((visibleLeft - itemX) * (double)image.Width / itemWidth);
						item.bree[2, 0] = visibleLeft;
					}
					double visibleTop = (double)visibleArea.Top / ScaleY;
					// The item's top edge is taken as brgv - itemHeight - itemY so it can be
					// compared with the visible top after dividing by ScaleY.
					double itemTop = brgv - itemHeight - itemY;
					if (visibleTop > itemTop)
					{
						sourceY = (int)((visibleTop - itemTop) * (double)image.Height / itemHeight);
						item.bree[2, 1] = brgv - (double)visibleArea.Height / ScaleY - visibleTop;
					}
					double visibleWidth = (double)visibleArea.Width / ScaleX;
					if (visibleWidth < itemWidth)
					{
						sourceWidth = (int)(visibleWidth * (double)image.Width / itemWidth);
						item.bree[0, 0] = visibleWidth;
					}
					double visibleHeight = (double)visibleArea.Height / ScaleY;
					if (visibleHeight < itemHeight)
					{
						sourceHeight = (int)(visibleHeight * (double)image.Height / itemHeight);
						item.bree[1, 1] = visibleHeight;
					}
					// The output box shrinks by the fraction of source pixels kept: keeping 300 of
					// 400 source columns from a 200 px wide box leaves 150 px, and the corners
					// scale by the same ratio.
					double clippedWidth = Math.Abs(sourceWidth) * boundsWidth / (double)image.Width;
					double clippedHeight = Math.Abs(sourceHeight) * boundsHeight / (double)image.Height;
					for (int index = 0; index < 4; index++)
					{
						corners[index].X *= clippedWidth / boundsWidth;
						corners[index].Y *= clippedHeight / boundsHeight;
					}
					boundsWidth = clippedWidth;
					boundsHeight = clippedHeight;
				}
				Bitmap rotated = new Bitmap((int)boundsWidth, (int)boundsHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				using (Graphics graphics = Graphics.FromImage(rotated))
				{
					LayoutEngine.ApplyRenderingHints(graphics, TextQuality, SmoothingQuality, InterpolationQuality);
					if (imageType == ImageUtils.ImageType.unknown || imageType == ImageUtils.ImageType.webp)
					{
						graphics.Clear(Color.Transparent);
					}
					else
					{
						graphics.Clear(Color.White);
					}
					// DrawImage with three points maps the source rectangle's upper-left,
					// upper-right and lower-left corners to corners 0, 1 and 3. The fourth corner
					// follows as a parallelogram, which is how rotation and skew reach the pixels.
					PointF[] destination = new PointF[3]
					{
						new PointF((float)corners[0].X, (float)corners[0].Y),
						new PointF((float)corners[1].X, (float)corners[1].Y),
						new PointF((float)corners[3].X, (float)corners[3].Y)
					};
					graphics.DrawImage(image, destination, new RectangleF(sourceX, sourceY, sourceWidth, sourceHeight), GraphicsUnit.Pixel);
				}
				// The unrotated image is released here and replaced by the rotated one, which the
				// finally block disposes after saving.
				ImageUtils.DisposeAndClear(ref image);
				image = rotated;
			}
			// The index is brdx for non-brdj items. For brdj items the pys value picked here is
			// replaced at once by imageCounter + 1.
			int imageIndex = (item.brdj ? item.pys : item.brdx);
			if (item.brdj)
			{
				imageIndex = imageCounter + 1;
				if (imageCounter == -1)
				{
					imageCounter = Context.bqvt + 1;
				}
			}
			Stream stream = null;
			string path = null;
			if (InlineImages)
			{
				stream = new System.IO.MemoryStream();
			}
			else
			{
				// Files go into a folder next to Context.bqul, named ImageUtils.ozx(Context.bquk)
				// plus .images and created on demand. A name is PageIndex, the letter i, the
				// index, a dot and the type name, so page 0, index 3 as png becomes 0i3.png.
				string folder = Path.Combine(Path.GetDirectoryName(Context.bqul), $"{ImageUtils.ozx(Context.bquk)}.images");
				if (!Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}
				path = Path.Combine(folder, PageIndex + "i" + imageIndex + "." + Enum.GetName(typeof(ImageUtils.ImageType), imageType));
				int attempts = 100;
				// While the name already exists the index is bumped, so an existing file is not
				// overwritten.
				while (attempts > 0 && File.Exists(path))
				{
					imageIndex++;
					path = Path.Combine(folder, PageIndex + "i" + imageIndex + "." + Enum.GetName(typeof(ImageUtils.ImageType), imageType));
				}
				stream = File.OpenWrite(path);
			}
			// Types without a case, unknown included, and webp when oo.ogk() is false write
			// nothing. The stream is still flushed and disposed, and its path, or a data URI with
			// no payload, is returned.
			switch (imageType)
			{
			case ImageUtils.ImageType.jpg:
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
				break;
			case ImageUtils.ImageType.bmp:
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
				break;
			case ImageUtils.ImageType.emf:
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Emf);
				break;
			case ImageUtils.ImageType.tif:
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Tiff);
				break;
			case ImageUtils.ImageType.gif:
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);
				break;
			case ImageUtils.ImageType.png:
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				break;
			case ImageUtils.ImageType.webp:
				if (oo.ogk())
				{
					using (mh encoder = new mh())
					{
						byte[] data = encoder.nct(image, 75);
						stream.Write(data, 0, data.Length);
					}
				}
				break;
			}
			stream.Flush();
			if (InlineImages)
			{
				// The MIME subtype is the enum name, so png yields data:image/png;base64, followed
				// by the encoded bytes.
				path = "data:image/" + imageType.ToString() + ";base64," + Convert.ToBase64String(((System.IO.MemoryStream)stream).ToArray());
			}
			stream.Dispose();
			return path;
		}
		finally
		{
			ImageUtils.DisposeAndClear(ref image);
		}
	}

	/// <summary>
	/// Draws one item onto a shared page-sized canvas and can then save the canvas. With a non-null
	/// item the canvas is created on first use and the item is drawn under its own clip: image
	/// items through DrawImage, others through RenderShape unless breb or brec is set. With
	/// deferSave false the canvas is trimmed by ImageUtils.pap and saved with a v in the file name,
	/// and result becomes {url, offset Point, Size}. The canvas is then disposed and set to null so
	/// the next run starts empty. Returns true only when something was saved.
	/// </summary>
	private bool RenderVectorImage(LayoutItem item, bool deferSave, ref object result, int imageIndex, ref Bitmap canvas)
	{
		bool saved = false;
		if (item != null)
		{
			if (canvas == null)
			{
				canvas = new Bitmap((int)(brgu * ScaleX), (int)(brgv * ScaleY), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				using (Graphics graphics = Graphics.FromImage(canvas))
				{
					if (imageType == ImageUtils.ImageType.unknown || imageType == ImageUtils.ImageType.webp)
					{
						graphics.Clear(Color.Transparent);
					}
					else
					{
						graphics.Clear(Color.White);
					}
				}
			}
			// A Graphics is opened per call and disposed in the finally block, so the clip set by
			// ApplyClip does not carry over to the next item drawn on the same canvas.
			Graphics canvasGraphics = Graphics.FromImage(canvas);
			ApplyClip(item, null, canvasGraphics);
			try
			{
				if (item.brdx != -1)
				{
					DrawImage(item, ref canvasGraphics, ref result);
				}
				else if (!item.breb && !item.brec)
				{
					RenderShape(ref item, ref canvasGraphics, null);
				}
			}
			finally
			{
				canvasGraphics.Dispose();
			}
		}
		// Callers flush a collected run by passing a null item with deferSave false; the canvas is
		// then only saved, not drawn on.
		if (!deferSave && canvas != null)
		{
			Point offset;
			// pap returns the trimmed image and the pixel offset of its top-left corner within the
			// canvas, and BuildImageMarkupWithPath uses that offset as the div position. A null
			// result leaves the canvas alive and saves nothing.
			Image trimmed = ImageUtils.pap(canvas, out offset);
			if (trimmed != null)
			{
				try
				{
					Stream stream = null;
					string path = null;
					if (InlineImages)
					{
						stream = new System.IO.MemoryStream();
					}
					else
					{
						string folder = Path.Combine(Path.GetDirectoryName(Context.bqul), ImageUtils.ozx(Context.bquk) + ".images");
						if (!Directory.Exists(folder))
						{
							Directory.CreateDirectory(folder);
						}
						path = Path.Combine(folder, PageIndex + "v" + imageIndex + "." + Enum.GetName(typeof(ImageUtils.ImageType), imageType));
						stream = File.OpenWrite(path);
					}
					switch (imageType)
					{
					case ImageUtils.ImageType.jpg:
						trimmed.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
						break;
					case ImageUtils.ImageType.bmp:
						trimmed.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
						break;
					case ImageUtils.ImageType.emf:
						trimmed.Save(stream, System.Drawing.Imaging.ImageFormat.Emf);
						break;
					case ImageUtils.ImageType.tif:
						trimmed.Save(stream, System.Drawing.Imaging.ImageFormat.Tiff);
						break;
					case ImageUtils.ImageType.gif:
						trimmed.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);
						break;
					case ImageUtils.ImageType.png:
						trimmed.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
						break;
					case ImageUtils.ImageType.webp:
						if (oo.ogk())
						{
							using (mh encoder = new mh())
							{
								byte[] data = encoder.nct((Bitmap)trimmed, 75);
								stream.Write(data, 0, data.Length);
							}
						}
						break;
					}
					stream.Flush();
					if (InlineImages)
					{
						path = "data:image/" + imageType.ToString() + ";base64," + Convert.ToBase64String(((System.IO.MemoryStream)stream).ToArray());
					}
					stream.Dispose();
					saved = true;
					result = new object[3] { (InlineImages ? "" : "file:///") + path, offset, new Size(trimmed.Width, trimmed.Height) };
				}
				finally
				{
					// pap may return the canvas itself, so in that case it is disposed once,
					// through the canvas reference.
					if (trimmed != canvas)
					{
						trimmed.Dispose();
					}
					canvas.Dispose();
					canvas = null;
				}
			}
		}
		return saved;
	}

	private void DrawImage(LayoutItem item, ref Graphics graphics, ref object imageTag)
	{
		DrawImageCore(item, ref graphics, false, default(Rectangle), ref imageTag);
	}

	/// <summary>
	/// Draws an item's image onto graphics through its transform. The image comes from imageTag
	/// when one is given, else from item.pyl when pym is set, else from decoding, using the
	/// hash-keyed cache for brdj items. Whichever bitmap is used is disposed at the end, including
	/// one passed in by the caller. Nothing is drawn when the item lies wholly past one page edge
	/// or decoding yields null, and decoding errors become a RenderingException.
	/// </summary>
	private void DrawImageCore(LayoutItem item, ref Graphics graphics, bool useTargetRect, Rectangle targetRect, ref object imageTag)
	{
		LayoutEngine.ApplyRenderingHints(graphics, TextQuality, SmoothingQuality, InterpolationQuality);
		Matrix3x2 transform = item.bree.pst();
		Matrix3x2 shifted = transform;
		shifted[2, 0] = shifted[2, 0] + CropLeft;
		shifted = transform;
		shifted[2, 1] = shifted[2, 1] + CropTop;
		// Unit-square corners in the order (0,1), (1,1), (1,0), (0,0). After the transform and the
		// Y reversal below, corners 0, 1 and 3 are the upper-left, upper-right and lower-left
		// points given to the three-point DrawImage.
		LayoutPoint[] corners = new LayoutPoint[4]
		{
			new LayoutPoint(0.0, 1.0),
			new LayoutPoint(1.0, 1.0),
			new LayoutPoint(1.0, 0.0),
			new LayoutPoint(0.0, 0.0)
		};
		corners[0] = transform.pss(corners[0]);
		corners[1] = transform.pss(corners[1]);
		corners[2] = transform.pss(corners[2]);
		corners[3] = transform.pss(corners[3]);
		// The page origin offsets are mixed by the page rotation brgw. At 0 or 180 degrees offsetX
		// is OriginX and offsetY is OriginY, at 90 or 270 they swap, and in between both
		// contribute by the absolute sine and cosine.
		double offsetY = Math.Abs(Math.Cos(ImageUtils.DegreesToRadians(brgw))) * OriginY + Math.Abs(Math.Sin(ImageUtils.DegreesToRadians(brgw))) * OriginX;
		double offsetX = Math.Abs(Math.Sin(ImageUtils.DegreesToRadians(brgw))) * OriginY + Math.Abs(Math.Cos(ImageUtils.DegreesToRadians(brgw))) * OriginX;
		for (int index = 0; index < 4; index++)
		{
			corners[index].X -= offsetX;
			// Y is rewritten as brgv + offsetY - Y, which reverses its direction so larger page Y
			// values land nearer the top of the bitmap.
			corners[index].Y = brgv + offsetY - corners[index].Y;
		}
		Bitmap image;
		if (imageTag != null)
		{
			image = imageTag as Bitmap;
		}
		else if (item.pym)
		{
			image = item.pyl;
		}
		else
		{
			SectionEntry imageEntry = item.qbo(Context);
			Bitmap decoded = null;
			try
			{
				if (item.brdj)
				{
					// Two streams whose MD5 begins with the same four bytes share one cache entry.
					// The cache keeps its own copy and a hit returns a fresh copy, because the
					// bitmap drawn here is disposed at the end of the method.
					byte[] hash = new MD5CryptoServiceProvider().ComputeHash(imageEntry.bqwc);
					int cacheKey = BitConverter.ToInt32(hash, 0);
					Bitmap cached = (Bitmap)imageCache[cacheKey];
					if (cached != null)
					{
						decoded = new Bitmap(cached);
					}
					else
					{
						decoded = yr.ryu(imageEntry, Context);
						if (decoded != null)
						{
							imageCache[cacheKey] = new Bitmap(decoded);
						}
					}
				}
				else
				{
					decoded = yr.ryu(imageEntry, Context);
				}
				if (decoded == null)
				{
					return;
				}
				yr.ryv(imageEntry.bqwb, Context, ref decoded, item);
				image = decoded;
			}
			catch (Exception ex)
			{
				// Unlike RenderImage, which swallows decoding errors, any failure here is rethrown
				// as a RenderingException with the same message.
				throw new RenderingException(ex.Message, ex);
			}
		}
		// Culling uses corners 0, 1 and 3 in page units, before pixel scaling. The image is
		// skipped only when all three have X below 0, all have X beyond brgu, all have Y below 0
		// or all have Y beyond brgv.
		if ((corners[0].X < 0.0 && corners[1].X < 0.0 && corners[3].X < 0.0) || (corners[0].X > brgu && corners[1].X > brgu && corners[3].X > brgu) || (corners[0].Y < 0.0 && corners[1].Y < 0.0 && corners[3].Y < 0.0) || (corners[0].Y > brgv && corners[1].Y > brgv && corners[3].Y > brgv))
		{
			return;
		}
		for (int index = 0; index < 4; index++)
		{
			corners[index].X = ImageUtils.DoubleToInt(corners[index].X * ScaleX);
			corners[index].Y = ImageUtils.DoubleToInt(corners[index].Y * ScaleY + PageOffsetY);
		}
		// useTargetRect draws into an axis-aligned pixel rectangle and ignores the transformed
		// corners; DrawImage always passes false.
		if (useTargetRect)
		{
			graphics.DrawImage(image, targetRect);
		}
		else
		{
			try
			{
				graphics.DrawImage(image, new PointF[3]
				{
					corners[0].ToPointF(),
					corners[1].ToPointF(),
					corners[3].ToPointF()
				});
			}
			catch (Exception)
			{
			}
		}
		ImageUtils.DisposeAndClear(ref image);
	}

	/// <summary>
	/// Creates one renderer per page entry, passing entry.Index as the page number, so each
	/// renderer's PageIndex is the position of the first entry with that Index.
	/// </summary>
	public static PageRenderer4[] CreatePageRenderers(Document document, ImageUtils.ImageType outputType)
	{
		List<PageRenderer4> renderers = new List<PageRenderer4>();
		for (int index = 0; index < document.PageEntries.Count; index++)
		{
			PageRenderer4 renderer = new PageRenderer4(document.PageEntries[index].Index, document, outputType);
			renderers.Add(renderer);
		}
		return renderers.ToArray();
	}

	public static PageRenderer4 CreatePageRenderer(int pageNumber, Document document, ImageUtils.ImageType outputType)
	{
		return new PageRenderer4(pageNumber, document, outputType);
	}

	private string BuildImageMarkup(LayoutItem item, object vectorInfo)
	{
		return BuildImageMarkupWithPath(item, vectorInfo, "");
	}

	/// <summary>
	/// Builds the positioned div and img tag for an image or vector item. For brdw items vectorInfo
	/// must be the {url, Point, Size} array from RenderVectorImage, and the div goes at that offset
	/// plus PageOffsetY; an array of another shape yields an HTML comment instead. Other items use
	/// imagePath, or rebuild the default file name when it is empty, and are placed at the bounding
	/// box of their rotated corners, computed as in SaveImage.
	/// </summary>
	private string BuildImageMarkupWithPath(LayoutItem item, object vectorInfo, string imagePath)
	{
		Matrix3x2 transform = item.bree.pst();
		int imageIndex = ((!item.brdj) ? item.brdx : item.pys);
		Matrix3x2 shifted = transform;
		shifted[2, 0] = shifted[2, 0] + CropLeft;
		shifted = transform;
		shifted[2, 1] = shifted[2, 1] + CropTop;
		LayoutPoint[] corners = rbe(item);
		for (int index = 0; index < 4; index++)
		{
			corners[index].X = ImageUtils.DoubleToInt(corners[index].X * ScaleX);
			corners[index].Y = ImageUtils.DoubleToInt(corners[index].Y * ScaleY + PageOffsetY);
		}
		System.Drawing.Drawing2D.Matrix rotation = new System.Drawing.Drawing2D.Matrix();
		PointF[] points = new PointF[4]
		{
			new PointF((float)corners[0].X, (float)corners[0].Y),
			new PointF((float)corners[1].X, (float)corners[1].Y),
			new PointF((float)corners[2].X, (float)corners[2].Y),
			new PointF((float)corners[3].X, (float)corners[3].Y)
		};
		rotation.RotateAt((float)transform.brda * -1f, new PointF((float)(corners[0].X + corners[2].X) / 2f, (float)(corners[0].Y + corners[2].Y) / 2f));
		rotation.TransformPoints(points);
		double minX = double.MaxValue;
		double minY = double.MaxValue;
		double maxX = double.MinValue;
		double maxY = double.MinValue;
		for (int index = 0; index < points.Length; index++)
		{
			if (minX > (double)points[index].X)
			{
				minX = points[index].X;
			}
			if (minY > (double)points[index].Y)
			{
				minY = points[index].Y;
			}
			if (maxX < (double)points[index].X)
			{
				maxX = points[index].X;
			}
			if (maxY < (double)points[index].Y)
			{
				maxY = points[index].Y;
			}
		}
		corners[0].X = (double)points[0].X - minX;
		corners[0].Y = (double)points[0].Y - minY;
		corners[1].X = (double)points[1].X - minX;
		corners[1].Y = (double)points[1].Y - minY;
		corners[2].X = (double)points[2].X - minX;
		corners[2].Y = (double)points[2].Y - minY;
		corners[3].X = (double)points[3].X - minX;
		corners[3].Y = (double)points[3].Y - minY;
		double boundsWidth = maxX - minX;
		double boundsHeight = maxY - minY;
		string source = "";
		// Both sizes start at no less than 1 pixel. Vector items replace them with the saved
		// bitmap size, and image items with the rotated bounding box.
		double height = Math.Max(1.0, transform.brcy * ScaleY);
		double width = Math.Max(1.0, transform.brcx * ScaleX);
		double top = 0.0;
		double left = 0.0;
		int angle = 0;
		double radians = 0.0;
		if (item.brdw)
		{
			try
			{
				source = (string)((object[])vectorInfo)[0];
				Point offset = (Point)((object[])vectorInfo)[1];
				left = offset.X;
				top = offset.Y;
				transform[2, 0] = left + CropLeft;
				transform[2, 1] = top + CropTop;
				Size size = (Size)((object[])vectorInfo)[2];
				height = size.Height;
				width = size.Width;
			}
			catch
			{
				return "<!-- error converting vector to image for HTML -->";
			}
		}
		else
		{
			if (string.IsNullOrEmpty(imagePath))
			{
				string folder = Path.Combine(Path.GetDirectoryName(Context.bqul), $"{ImageUtils.ozx(Context.bquk)}.images");
				source = Path.Combine(folder, PageIndex + "i" + imageIndex + "." + Enum.GetName(typeof(ImageUtils.ImageType), imageType));
			}
			else
			{
				source = imagePath;
			}
			angle = transform.brcz;
			radians = (double)angle * Math.PI / 180.0;
		}
		string cssClass = "image";
		if (item.brdw)
		{
			top += PageOffsetY;
			cssClass = "vector";
		}
		else
		{
			top = minY;
			left = minX;
			width = boundsWidth;
			height = boundsHeight;
		}
		System.Text.StringBuilder html = new System.Text.StringBuilder();
		// z-index is written only when a path was given and brdz is set: 100 + pys when pqv is
		// /none in any letter case, otherwise -1.
		if (imagePath != "" && item.brdz != null)
		{
			if (item.brdz.pqv != null && item.brdz.pqv.ToLower() == "/none")
			{
				html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<div class=\"{0}\" style=\"left:{1:F1}px;top:{2:F1}px;z-index:{3};", cssClass, left, top, 100 + item.pys);
			}
			else
			{
				html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<div class=\"{0}\" style=\"left:{1:F1}px;top:{2:F1}px;z-index:{3};", cssClass, left, top, -1);
			}
		}
		else
		{
			html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<div class=\"{0}\" style=\"left:{1:F1}px;top:{2:F1}px;", cssClass, left, top);
		}
		// Items without brdj always get a plain rotate(angle), and the angle stays 0 for vector
		// items. brdj items get CSS transforms only when their angle is non-zero, and then with a
		// translate computed per angle range below.
		if (!item.brdj)
		{
			html.Append("transform:rotate(" + angle + "deg)");
			html.Append(";");
		}
		else if (angle != 0)
		{
			// Translation by angle range. For 0 < angle <= 90, projected = height * sin, x =
			// projected * cos and y = -projected * sin; angle 30 and height 100 give x 43.3 and y
			// -25, written as 43px, -25px. Angles above 90 or below -270 leave both values at 0.
			double translateY = 0.0;
			double translateX = 0.0;
			if (angle > 0 && angle <= 90)
			{
				double projected = height * Math.Sin(radians);
				translateY = -1.0 * projected * Math.Sin(radians);
				translateX = projected * Math.Cos(radians);
			}
			if (angle < 0 && angle >= -90)
			{
				double projected = -1.0 * width * Math.Sin(radians);
				translateX = projected * Math.Sin(radians);
				translateY = projected * Math.Cos(radians);
			}
			if (angle < -90 && angle >= -180)
			{
				double reduced = (180f + angle) * Math.PI / 180.0;
				double diagonal = height * Math.Cos(reduced) + width * Math.Sin(reduced);
				double projected = width * Math.Cos(reduced);
				translateX = -1.0 * projected * Math.Cos(reduced);
				translateY = projected * Math.Sin(reduced);
				translateY += -1.0 * diagonal * Math.Sin(Math.PI / 2.0 - reduced);
				translateX += -1.0 * diagonal * Math.Cos(Math.PI / 2.0 - reduced);
			}
			if (angle < -180 && angle >= -270)
			{
				double reduced = (270f + angle) * Math.PI / 180.0;
				double projectedHeight = height * Math.Sin(reduced);
				double diagonal = width * Math.Sin(reduced) + height * Math.Cos(reduced);
				translateX = -1.0 * diagonal * Math.Sin(reduced);
				translateY = -1.0 * diagonal * Math.Cos(reduced);
				translateX += projectedHeight * Math.Cos(reduced);
				translateY += -1.0 * projectedHeight * Math.Sin(reduced);
			}
			string translate = ((int)Math.Round(translateX, 0)) + "px, " + ((int)Math.Round(translateY, 0)) + "px";
			CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
			html.Append("transform-origin:left 0px 0px;transform:rotate(" + angle + "deg) translate(" + translate + ")");
			html.Append(";");
			html.Append("-webkit-transform-origin:0px 0px;-webkit-transform:rotate(" + angle + "deg) translate(" + translate + ")");
			html.Append(";");
			html.Append("-moz-transform-origin:0px 0px;-moz-transform:rotate(" + angle + "deg) translate(" + translate + ")");
			html.Append(";");
			html.Append("-o-transform-origin:left 0%;-o-transform:rotate(" + angle + "deg) translate(" + translate + ")");
			html.Append(";");
			// The DXImageTransform matrix repeats the rotation as M11 = cos, M12 = -sin, M21 = sin
			// and M22 = cos. Values are rounded to 12 digits so cos 90 prints as 0, and formatted
			// with the invariant culture so the decimal separator is always a point.
			double m11 = Math.Round(Math.Cos(radians), 12);
			double m12 = -1.0 * Math.Round(Math.Sin(radians), 12);
			double m21 = Math.Round(Math.Sin(radians), 12);
			double m22 = Math.Round(Math.Cos(radians), 12);
			html.Append("filter:progid:DXImageTransform.Microsoft.Matrix(M11=" + m11.ToString(culture) + ", M12=" + m12.ToString(culture) + ", M21=" + m21.ToString(culture) + ", M22=" + m22.ToString(culture) + ", sizingMethod='auto expand')");
			html.Append(";");
		}
		if (InlineImages)
		{
			html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "\"><img width=\"{0}\" height=\"{1}\" src=\"{2}\"", ImageUtils.DoubleToInt(width), ImageUtils.DoubleToInt(height), source);
		}
		else
		{
			// File paths are URI-escaped, with escaped backslashes (%5C) turned back into
			// backslashes, and alt gets the bare file name; data URIs go in unchanged and without
			// alt.
			html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "\"><img width=\"{0}\" height=\"{1}\" src=\"{2}\" alt=\"{3}\"", ImageUtils.DoubleToInt(width), ImageUtils.DoubleToInt(height), Uri.EscapeUriString(source).Replace("%5C", "\\"), Path.GetFileName(source));
		}
		html.AppendLine("/></div>");
		return html.ToString();
	}

	/// <summary>
	/// Form widgets come first, then the other annotations. With ExtractAnnotationFields false
	/// nothing is produced, even when the text or link flags are set.
	/// </summary>
	protected override string AnnotationMarkup()
	{
		if (ExtractAnnotationFields)
		{
			return BuildFormFieldsHtml() + BuildAnnotationsHtml();
		}
		return "";
	}

	/// <summary>
	/// Renders an annotation's appearance items, placed at top and left, as one annotation div
	/// each. Image items are saved at most once per id, tracked in qtt by pys for brdj items and in
	/// qts by brdx otherwise. Text items are run through ImageUtils.pbc, the result is stored back
	/// into brdk, and it is written through ImageUtils.owy. Any canvas a 1x1 image creates is
	/// released at the end.
	/// </summary>
	protected string RenderPageAnnotations(nw annotation, double top, double left)
	{
		List<LayoutItem> items = qzf(annotation, top, left, null);
		string html = "";
		Bitmap canvas = null;
		foreach (LayoutItem current in items)
		{
			LayoutItem item = current;
			// Items with brdv set and brdx -1 produce no div at all.
			if (item.brdv && item.brdx == -1)
			{
				continue;
			}
			html = html + "<div class=\"annotation\" style=\"" + rbk(item) + GetTextTransformCss(item.bree, item, item.bred) + rbj(item.bred, item, item.bree) + rcb(item);
			string fontCss = "";
			if (item.brea != null)
			{
				fontCss = GetFontFamilyCss(item.brea);
			}
			html = html + fontCss + rbk(item) + "\">";
			if (item.brdv)
			{
				// The id is recorded only after SaveImage returns a non-empty path, so an image
				// that failed to save is tried again the next time it appears. An id already
				// recorded skips SaveImage and leaves the div empty.
				if (((item.brdj && !qtt.Contains(item.pys)) || (!item.brdj && !qts.Contains(item.brdx))) && SaveImage(item, ref canvas, RectangleF.Empty) != "")
				{
					if (item.brdj)
					{
						qtt.Add(item.pys);
					}
					else
					{
						qts.Add(item.brdx);
					}
					item.brdk = BuildImageMarkup(item, item.Tag);
					html += item.brdk;
				}
			}
			else
			{
				item.brdk = ImageUtils.pbc(item.brdk);
				html += ImageUtils.owy(item.brdk);
			}
			html += "</div>\r\n";
		}
		ImageUtils.DisposeAndClear(ref canvas);
		return html;
	}

	/// <summary>
	/// Handles three groups. Stamps become a titled empty div, plus their appearance when /AP
	/// exists. Text, shape and text-markup annotations with non-empty /Contents become an
	/// Annotation link that shows a hidden popup div. /Link annotations with an /A action and no
	/// /Dest become clickable divs when DetectHyperLinksAllowed is set. Stamps and the markup group
	/// also need at least one of the three extraction flags, and other subtypes are ignored.
	/// </summary>
	private string BuildAnnotationsHtml()
	{
		nw[] annotations = qtl;
		if (annotations == null)
		{
			return string.Empty;
		}
		StringBuilder html = new StringBuilder();
		nw[] allAnnotations = qtl;
		foreach (nw annotation in allAnnotations)
		{
			if (annotation.nvm("/Stamp"))
			{
				if (ExtractAnnotationText || ExtractAnnotationFields || ExtractAnnotationLinks)
				{
					string rectText = annotation["/Rect"];
					double[] bounds = ParseBoundingBox(rectText);
					html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<div class=\"annotation\" style=\"{0}left:{1:F1}px;top:{2:F1}px;width:{3:F1}px;height:{4:F1}px;\" title=\"{5}\r\n {6}\"></div>", GetRotationCss(brgw, bounds[2], bounds[3]), bounds[0], bounds[1], bounds[2], bounds[3], ImageUtils.owy(Context.nzo(annotation["/T"])), ImageUtils.owy(Context.nzo(annotation["/Contents"]))).AppendLine();
					if (annotation["/AP"] != null)
					{
						// The raw /Rect text loses its first and last characters, the brackets,
						// and its first two numbers go to RenderPageAnnotations unconverted, y as
						// top and x as left, unlike the parsed bounds used for the div.
						rectText = rectText.Substring(1, rectText.Length - 2).Trim();
						string[] parts = rectText.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						double x = ImageUtils.oxh(parts[0]);
						double y = ImageUtils.oxh(parts[1]);
						html.Append(RenderPageAnnotations(annotation, y, x));
					}
				}
			}
			else if (annotation.nvm("/Text") || annotation.nvm("/Line") || annotation.nvm("/Square") || annotation.nvm("/Circle") || annotation.nvm("/Polygon") || annotation.nvm("/PolyLine") || annotation.nvm("/Highlight") || annotation.nvm("/Underline") || annotation.nvm("/Squiggly") || annotation.nvm("/Strikeout"))
			{
				if (ExtractAnnotationText || ExtractAnnotationFields || ExtractAnnotationLinks)
				{
					double[] bounds = ParseBoundingBox(annotation["/Rect"]);
					// The popup sits 200 * ScaleX left of the rectangle and its link 130 pixels
					// right of that; with ScaleX 1 and a left edge of 300 the popup starts at 100
					// and the link at 230.
					bounds[0] -= 200.0 * ScaleX;
					string contents = ImageUtils.owy(Context.nzo(annotation["/Contents"])).Trim();
					string author = ImageUtils.owy(Context.nzo(annotation["/T"]));
					// The id built from /MyAdictId ties the link to its popup, since both onclick
					// handlers look it up with getElementById.
					string elementId = "annot" + annotation["/MyAdictId"];
					if (contents.Length > 0)
					{
						// Every newline style is unified and each newline becomes <p/>, so a, CR
						// LF, b turns into a<p/>b.
						contents = contents.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "<p/>");
						html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<div class=\"annotation2\" style=\"left:{0:F1}px;top:{1:F1}px;\"><a href=\"#\" onclick=\"document.getElementById('{2}').style.visibility='visible';return false;\">Annotation</a></div>", bounds[0] + 130.0, bounds[1], elementId).AppendLine().AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<div class=\"annotation2\" id=\"{0}\" style=\"overflow:auto;visibility:hidden;word-wrap:break-word;font-size:12px;border:1px solid black;background-color:white;left:{1:F1}px;top:{2:F1}px;width:197px;height:240px;\">", elementId, bounds[0], bounds[1])
							.AppendFormat("<a href=\"#\" onclick=\"document.getElementById('{0}').style.visibility='hidden';return false;\">{1}</a><p/><hr/><p/>{2}</div>", elementId, author, contents)
							.AppendLine();
					}
				}
			}
			else if (annotation.nvm("/Link") && annotation["/Dest"] == null && annotation["/A"] != null && DetectHyperLinksAllowed)
			{
				string actionText = annotation["/A"];
				nw action = null;
				// An /A value starting with << is parsed as an inline dictionary; otherwise its
				// first token is taken as an object number and looked up through Context.oab.
				action = ((!ImageUtils.StartsWithOrdinal(actionText, "<<")) ? Context.oab(ImageUtils.owd(actionText.Split(new char[2] { ' ', '\n' })[0])) : new nw(actionText));
				// Links whose URI scheme is javascript are dropped; any other URI becomes a div
				// that navigates by setting document.location.
				if (action["/URI"] != null && !IsScriptUri(Context.nzo(action["/URI"])))
				{
					double[] bounds = ParseBoundingBox(annotation["/Rect"]);
					// The title carries the URI through ImageUtils.owy, while the onclick gets it
					// through ToScriptStringContent inside a single-quoted script string. A fixed
					// embedded GIF is stretched to the rectangle's width and height inside the
					// div.
					html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<div class=\"annotation\" style=\"cursor:pointer;{0}left:{1:F1}px;top:{2:F1}px;width:{3:F1}px;height:{4:F1}px;\" ", GetRotationCss(brgw, bounds[2], bounds[3]), bounds[0], bounds[1], bounds[2], bounds[3]).AppendFormat("title=\"{0}\" onclick=\"document.location='{1}';\"><img class=\"dummyimg\" width=\"{2}\" height=\"{3}\" src=\"data:image/gif;base64,R0lGODlhAQABAJH/AP///wAAAMDAwAAAACH5BAEAAAIALAAAAAABAAEAQAICVAEAOw==\" /></div>", ImageUtils.owy(Context.nzo(action["/URI"])), ToScriptStringContent(Context.nzo(action["/URI"])), ImageUtils.DoubleToInt(bounds[2]), ImageUtils.DoubleToInt(bounds[3]))
						.AppendLine();
				}
			}
		}
		return html.ToString();
	}

	/// <summary>
	/// Rebuilds the scheme from the characters before the first colon, dropping every character at
	/// or below space, and compares it with javascript ignoring case. A space or tab inside the
	/// scheme does not change the result: " JAVA&lt;tab&gt;script:x" yields JAVAscript and true.
	/// With no colon the whole string is compared, and null gives false.
	/// </summary>
	private static bool IsScriptUri(string uri)
	{
		if (uri == null)
		{
			return false;
		}
		StringBuilder scheme = new StringBuilder();
		foreach (char c in uri)
		{
			if (c == ':')
			{
				break;
			}
			if (c > ' ')
			{
				scheme.Append(c);
			}
		}
		return scheme.ToString().Equals("javascript", StringComparison.OrdinalIgnoreCase);
	}

	private static string ToScriptStringContent(string value)
	{
		StringBuilder result = new StringBuilder();
		foreach (char c in value ?? string.Empty)
		{
			if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9'))
			{
				result.Append(c);
			}
			else
			{
				result.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
			}
		}
		return result.ToString();
	}

	/// <summary>
	/// Turns every /Widget annotation into an HTML control. Widgets with their own /FT are handled
	/// by type: /Ch becomes a select, /Tx an input or textarea, and /Btn goes to BuildButtonHtml.
	/// Widgets without /FT take the type from /Parent: a /Tx parent gives a span or textarea
	/// holding its value, and a /Btn parent goes to BuildButtonHtml with the parent's /Ff. Each
	/// kind is gated by its own trio of qq or qr flags.
	/// </summary>
	private string BuildFormFieldsHtml()
	{
		System.Text.StringBuilder html = new System.Text.StringBuilder();
		nw[] annotations = qtl;
		if (annotations == null)
		{
			return string.Empty;
		}
		foreach (nw widget in annotations)
		{
			if (!widget.nvm("/Widget"))
			{
				continue;
			}
			if (widget["/FT"] != null)
			{
				if (widget["/FT"] == "/Ch")
				{
					List<string> optionValues = new List<string>();
					if (widget["/Opt"] != null)
					{
						// /Opt is either an inline array or, when it does not start with [, a
						// reference whose first token is an object number resolved through
						// Context.oax. The scanner then collects the text of each parenthesized
						// string; a backslash keeps itself and the next character, so [(A)(B\)c)]
						// yields A and B\)c.
						string optionsText = widget["/Opt"];
						if (!ImageUtils.oxw(optionsText, '['))
						{
							optionsText = Context.oax(ImageUtils.owd(optionsText.Split(new char[2] { ' ', '\n' })[0]));
						}
						bool inString = false;
						string optionText = "";
						for (int position = 0; position < optionsText.Length; position++)
						{
							char current = optionsText[position];
							if (!inString && current == '(')
							{
								inString = true;
							}
							else if (inString)
							{
								if (current == ')')
								{
									optionValues.Add(optionText);
									optionText = "";
									inString = false;
								}
								else if (current == '\\')
								{
									optionText += current;
									string text = optionText;
									current = optionsText[position + 1];
									optionText = text + current;
									position++;
								}
								else
								{
									optionText += current;
								}
							}
						}
					}
					string[] options = new string[optionValues.Count];
					for (int index = 0; index < optionValues.Count; index++)
					{
						// Each option is wrapped in parentheses again so Context.nzo can decode it
						// as a string, then passed through ImageUtils.owy.
						options[index] = ImageUtils.owy(Context.nzo("(" + optionValues[index] + ")"));
					}
					// The options are parsed before this check, but when qra, qqz and qrb are all
					// false no select is written.
					if (!qra && !qqz && !qrb)
					{
						continue;
					}
					double[] bounds = ParseBoundingBox(widget["/Rect"]);
					// The font size is the rectangle height minus 5, and anything above (int)(12 *
					// ScaleY) is replaced with (int)(10 * ScaleY). At ScaleY 1 a 20 px field gets
					// 10 and a 14 px field keeps 9.
					double fontSize = bounds[3] - 5.0;
					if (fontSize > (double)(int)(12.0 * ScaleY))
					{
						fontSize = (int)(10.0 * ScaleY);
					}
					string flagsText = widget["/Ff"] ?? "0";
					// BitArray over the /Ff integer makes flags[n] bit n counted from zero, and a
					// missing /Ff counts as 0. With bit 17 (value 131072) clear, the select gets
					// the multiple attribute.
					System.Collections.BitArray flags = new System.Collections.BitArray(new int[1] { ImageUtils.owd(flagsText) });
					string multiple = (!flags[17] ? "multiple " : "");
					html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<select class=\"control\" style=\"font-size:{0:F1}px;{1}left:{2:F1}px;top:{3:F1}px;font-size:{4:F1}px;width:{5:F1}px;height:{6:F1}px;\" {7}name=\"{8}\">", fontSize, GetRotationCss(brgw, bounds[2], bounds[3]), bounds[0], bounds[1], fontSize, bounds[2], bounds[3], multiple, ImageUtils.owy(Context.nzo(widget["/T"]))).AppendLine();
					string selectedValue = "";
					if (widget["/DV"] != null)
					{
						selectedValue = ImageUtils.owy(Context.nzo(widget["/DV"]));
					}
					if (widget["/V"] != null)
					{
						selectedValue = ImageUtils.owy(Context.nzo(widget["/V"]));
					}
					// When /I lists indexes, options are selected by position; otherwise an option
					// is selected when its text equals /V, or /DV when /V is absent.
					List<int> selectedIndexes = new List<int>();
					if (widget["/I"] != null)
					{
						string indexesText = widget["/I"];
						if (!ImageUtils.oxw(indexesText, '['))
						{
							indexesText = Context.oax(ImageUtils.owd(indexesText.Split(new char[2] { ' ', '\n' })[0]));
						}
						// The array text loses its outer brackets before being split on spaces.
						indexesText = indexesText.Substring(1, indexesText.Length - 2).Trim();
						string[] indexParts = indexesText.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string indexPart in indexParts)
						{
							selectedIndexes.Add(ImageUtils.owd(indexPart));
						}
					}
					if (selectedIndexes.Count > 0)
					{
						int optionIndex = 0;
						foreach (string option in options)
						{
							html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<option style=\"font-size:{0:F1}px;\"", fontSize);
							if (selectedIndexes.Contains(optionIndex))
							{
								html.Append(" selected");
							}
							html.AppendFormat(" value=\"{0}\">{0}</option>", option).AppendLine();
							optionIndex++;
						}
					}
					else
					{
						foreach (string option in options)
						{
							html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<option style=\"font-size:{0:F1}px;\"", fontSize);
							if (option == selectedValue)
							{
								html.Append(" selected");
							}
							html.AppendFormat(" value=\"{0}\">{0}</option>", option).AppendLine();
						}
					}
					html.AppendLine("</select>");
				}
				else if (widget["/FT"] == "/Tx")
				{
					// Widgets with their own /Tx type are written only when qqn is set,
					// RenderFormsAsText is off, and both /DV and /V are missing or blank; a field
					// that already holds a value gets no control here.
					if (!qqn || RenderFormsAsText)
					{
						continue;
					}
					string defaultValue = Context.nzo(widget["/DV"]);
					string value = Context.nzo(widget["/V"]);
					if ((defaultValue != null && defaultValue.Trim().Length != 0) || (value != null && value.Trim().Length != 0))
					{
						continue;
					}
					double[] bounds = ParseBoundingBox(widget["/Rect"]);
					// Same size rule as for choice fields, but compared with 12 * ScaleY without
					// truncating to an integer.
					double fontSize = bounds[3] - 5.0;
					if (fontSize > 12.0 * ScaleY)
					{
						fontSize = 10.0 * ScaleY;
					}
					string flagsText = widget["/Ff"] ?? "0";
					System.Collections.BitArray flags = new System.Collections.BitArray(new int[1] { ImageUtils.owd(flagsText) });
					// Bit 12 (4096) picks a textarea; otherwise bit 13 (8192) makes an input of
					// type password, else of type text.
					bool multiline = flags[12];
					bool password = flags[13];
					string inputType = (multiline ? "" : (password ? "password" : "text"));
					string fieldName = ImageUtils.owy(Context.nzo(widget["/T"]));
					if (multiline)
					{
						html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<textarea class=\"control\" style=\"{0};font-size:{1:F1}px;left:{2:F1}px;top:{3:F1}px;width:{4:F1}px;height:{5:F1}px;\" name=\"{6}\">", GetRotationCss(brgw, bounds[2], bounds[3]), fontSize, bounds[0], bounds[1], bounds[2], bounds[3], fieldName).AppendLine("</textarea>");
					}
					else
					{
						html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<input type=\"{7}\" class=\"control\" style=\"{0};font-size:{1:F1}px;left:{2:F1}px;top:{3:F1}px;width:{4:F1}px;height:{5:F1}px;\" name=\"{6}\" />", GetRotationCss(brgw, bounds[2], bounds[3]), fontSize, bounds[0], bounds[1], bounds[2], bounds[3], fieldName, inputType).AppendLine();
					}
				}
				else if (widget["/FT"] == "/Btn")
				{
					string flagsText = widget["/Ff"] ?? "0";
					BuildButtonHtml(widget, flagsText, html);
				}
			}
			else
			{
				// A widget without /FT needs a /Parent, whose first token is read as an object
				// number; the parent's /FT then decides the control.
				if (widget["/Parent"] == null)
				{
					continue;
				}
				string parentReference = widget["/Parent"];
				parentReference = parentReference.Split(new char[2] { ' ', '\n' })[0];
				nw parent = Context.oab(ImageUtils.owd(parentReference));
				if (parent["/FT"] == "/Tx")
				{
					if (!qqn && !qqo && !qqp)
					{
						continue;
					}
					double[] bounds = ParseBoundingBox(widget["/Rect"]);
					double fontSize = bounds[3] - 5.0;
					if (fontSize > 12.0 * ScaleY)
					{
						fontSize = 10.0 * ScaleY;
					}
					// The shown text is the parent's /DV unless that is missing or blank, then its
					// /V, and empty when both are missing.
					if (RenderFormsAsText)
					{
						html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<span class=\"control\" style=\"{0}font-size:{1:F1}px;left:{2:F1}px;top:{3:F1}px;width:{4:F1}px;height:{5:F1}px;text-align:left\">", GetRotationCss(brgw, bounds[2], bounds[3]), fontSize, bounds[0], bounds[1], bounds[2], bounds[3]);
						string spanText = Context.nzo(parent["/DV"]);
						if (spanText == null || spanText.Trim().Length == 0)
						{
							spanText = Context.nzo(parent["/V"]);
						}
						spanText = spanText ?? "";
						html.Append(ImageUtils.owy(spanText)).AppendLine("</span>");
						continue;
					}
					html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<textarea class=\"control\" style=\"{0}font-size:{1:F1}px;left:{2:F1}px;top:{3:F1}px;width:{4:F1}px;height:{5:F1}px;", GetRotationCss(brgw, bounds[2], bounds[3]), fontSize, bounds[0], bounds[1], bounds[2], bounds[3]);
					string areaText = Context.nzo(parent["/DV"]);
					if (areaText == null || areaText.Trim().Length == 0)
					{
						areaText = Context.nzo(parent["/V"]);
					}
					areaText = areaText ?? "";
					html.Append("\" name=\"").Append(ImageUtils.owy(Context.nzo(parent["/T"]))).Append("\">")
						.Append(ImageUtils.owy(areaText))
						.AppendLine("</textarea>");
				}
				else if (parent["/FT"] == "/Btn")
				{
					string flagsText = parent["/Ff"] ?? "0";
					BuildButtonHtml(widget, flagsText, html);
				}
			}
		}
		return html.ToString();
	}

	/// <summary>
	/// Picks the control from /Ff bits: bit 16 (65536) gives a push button, else bit 15 (32768) a
	/// radio button, else a checkbox, so a value with both bits set is a push button. Each kind is
	/// written only when one of its three flags is set, and positions come from ParseBoundingBox of
	/// the widget's /Rect.
	/// </summary>
	private void BuildButtonHtml(nw widget, string flagsText, StringBuilder html)
	{
		System.Collections.BitArray flags = new System.Collections.BitArray(new int[1] { ImageUtils.owd(flagsText) });
		if (flags[16])
		{
			if (!qqt && !qqu && !qqv)
			{
				return;
			}
			double[] bounds = ParseBoundingBox(widget["/Rect"]);
			double fontSize = bounds[3] - 6.0;
			if (fontSize > 10.0 * ScaleY)
			{
				fontSize = 10.0 * ScaleY;
			}
			nw appearance = Context.oac(widget["/MK"]);
			// The caption is /CA from the /MK dictionary, or empty when there is no /MK.
			string caption = ((appearance != null) ? Context.nzo(appearance["/CA"]) : "");
			html.AppendFormat(CultureInfo.InvariantCulture, "<input type=\"button\" class=\"control\" style=\"{0}font-size:{1:F1}px;left:{2:F1}px;top:{3:F1}px;width:{4:F1}px;height:{5:F1}px;\" name=\"{6}\" value=\"{7}\"/>", GetRotationCss(brgw, bounds[2], bounds[3]), fontSize, bounds[0], bounds[1], bounds[2], bounds[3], ImageUtils.owy(Context.nzo(widget["/T"])), ImageUtils.owy(caption))
				.AppendLine();
		}
		else if (flags[15])
		{
			if (!qqw && !qqx && !qqy)
			{
				return;
			}
			double[] bounds = ParseBoundingBox(widget["/Rect"]);
			nw parent = Context.oac(widget["/Parent"]);
			// Name and current value come from the parent when there is one; without a parent both
			// are read from the widget's /T. The leading slash is stripped from the value and from
			// the string nvt() returns for the /N appearance entry, and the radio is checked when
			// the two match, so a parent /V of /Yes and an nvt() result of /Yes check it.
			string groupName = Context.nzo((parent != null) ? parent["/T"] : widget["/T"]);
			string groupValue = Context.nzo((parent != null) ? parent["/V"] : widget["/T"]);
			groupValue = groupValue?.TrimStart(new char[1] { '/' });
			nw appearanceStreams = Context.oac(widget["/AP"]);
			string optionValue = Context.oac(appearanceStreams["/N"]).nvt().TrimStart(new char[1] { '/' });
			string checkedAttribute = ((groupValue == optionValue) ? " checked=\"checked\"" : "");
			// Radio and checkbox inputs are shifted 4 pixels left of the rectangle and take only
			// its height, not its width.
			html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<input type=\"radio\" class=\"control\" style=\"{0}left:{1:F1}px;top:{2:F1}px;height:{3:F1}px;\" name=\"{4}\" value=\"{5}\"{6} />", GetRotationCss(brgw, bounds[2], bounds[3]), bounds[0] - 4.0, bounds[1], bounds[3], ImageUtils.owy(groupName), ImageUtils.owy(optionValue), checkedAttribute)
				.AppendLine();
		}
		else
		{
			if (!qqq && !qqr && !qqs)
			{
				return;
			}
			double[] bounds = ParseBoundingBox(widget["/Rect"]);
			string fieldName = Context.nzo(widget["/T"]);
			// A checkbox is checked unless /AS is exactly /Off, so a widget with no /AS shows as
			// checked.
			int state = 1;
			if (widget["/AS"] != null && widget["/AS"] == "/Off")
			{
				state = 0;
			}
			string checkedAttribute = ((state != 1) ? "" : "checked=\"checked\" ");
			html.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<input type=\"checkbox\" class=\"control\" style=\"{0}left:{1:F1}px;top:{2:F1}px;height:{3:F1}px;\" name=\"{4}\" {5}/>", GetRotationCss(brgw, bounds[2], bounds[3]), bounds[0] - 4.0, bounds[1], bounds[3], ImageUtils.owy(fieldName), checkedAttribute)
				.AppendLine();
		}
	}

	/// <summary>
	/// Assembles one page: a page div sized ScaleX * brgu by ScaleY * brgv holding the annotation
	/// markup first and the page content second, framed by comments numbered from 1, so pageIndex 0
	/// writes page 1.
	/// </summary>
	public virtual string RenderPageHtml(int pageIndex)
	{
		StringBuilder html = new StringBuilder();
		double pageHeight = ScaleY * brgv;
		double pageWidth = ScaleX * brgu;
		html.AppendLine($"<!-- page {pageIndex + 1} begin -->").AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<div class=\"page\" style=\"width:{0:F1}px;height:{1:F1}px;\">", pageWidth, pageHeight).AppendLine()
			.AppendLine(AnnotationMarkup())
			.AppendLine(BuildPageContentHtml())
			.AppendLine("</div>")
			.AppendLine($"<!-- page {pageIndex + 1} end -->")
			.AppendLine("<p></p>");
		return html.ToString();
	}

	/// <summary>
	/// Fetches the page's layout items once; ExportAsImages only changes the third argument given
	/// to qyy.
	/// </summary>
	private List<LayoutItem> GetLayoutItems()
	{
		if (layoutItems == null)
		{
			if (ExportAsImages)
			{
				layoutItems = qyy(includeHidden, false, false);
			}
			else
			{
				layoutItems = qyy(includeHidden, false, true);
			}
		}
		return layoutItems;
	}

	/// <summary>
	/// Sets the clip for an item and tells the caller whether to draw it. Items without brdz are
	/// drawn with the clip unchanged. A given clip path replaces the current clip outright instead
	/// of intersecting with it. Otherwise each path in brdz.pqw is intersected in turn: an empty
	/// path stops with false and leaves the paths already intersected applied, and a path GDI+
	/// rejects stops with true.
	/// </summary>
	public static bool ApplyClip(LayoutItem item, System.Drawing.Drawing2D.GraphicsPath clip, Graphics graphics)
	{
		if (item.brdz != null)
		{
			if (clip != null)
			{
				graphics.Clip = new Region(clip);
				return true;
			}
			for (int index = 0; index < item.brdz.pqw.Count; index++)
			{
				System.Drawing.Drawing2D.GraphicsPath path = item.brdz.pqw[index];
				if (path.PointCount == 0)
				{
					return false;
				}
				try
				{
					graphics.SetClip(path, System.Drawing.Drawing2D.CombineMode.Intersect);
				}
				catch (Exception)
				{
					return true;
				}
			}
		}
		return true;
	}

	private FontFamily FindFontFamily(FontFamily[] families, string name)
	{
		// The match is against the lowercased first family name, so callers must pass lowercase
		// names such as times new roman.
		for (int index = 0; index < families.Length; index++)
		{
			if (families[index].GetName(0).ToLower() == name)
			{
				return families[index];
			}
		}
		// Linux has none of Windows' families (Arial, Times New Roman, Courier New...): the system's family of the kind
		return new FontFamily(name.Contains("courier") ? System.Drawing.Text.GenericFontFamilies.Monospace : name.Contains("times") ? System.Drawing.Text.GenericFontFamilies.Serif : System.Drawing.Text.GenericFontFamilies.SansSerif);
	}

	/// <summary>
	/// Derives the glyph size in pixels from the font matrix qip, the text state values qdl and
	/// qdi, and the item transform bree. A Type0 font is judged by its descendant's type when brfm
	/// exists. The diagonal multipliers are 100 for Type3 fonts whose brfk lies strictly between 1
	/// and 160, and 1000 otherwise. A zero width or height becomes double.MaxValue, both become 1
	/// when both are zero, and the results are scaled by ScaleX and ScaleY.
	/// </summary>
	private void GetFontScale(LayoutItem item, out double scaleX, out double scaleY)
	{
		PDFCore.Font.FontType fontType = item.brea.Type;
		if (fontType == PDFCore.Font.FontType.Type0 && item.brea.brfm != null)
		{
			fontType = item.brea.brfm.Type;
		}
		Matrix3x2 fontMatrix = item.brea.qip.pst();
		Matrix3x2 scaled;
		if (item.brea.brfk > 1.0 && item.brea.brfk < 160.0 && fontType == PDFCore.Font.FontType.Type3)
		{
			scaled = fontMatrix;
			scaled[0, 0] = scaled[0, 0] * 100.0;
			scaled = fontMatrix;
			scaled[1, 1] = scaled[1, 1] * 100.0;
		}
		else
		{
			scaled = fontMatrix;
			scaled[0, 0] = scaled[0, 0] * 1000.0;
			scaled = fontMatrix;
			scaled[1, 1] = scaled[1, 1] * 1000.0;
		}
		scaled = fontMatrix;
		scaled[0, 0] = scaled[0, 0] * (item.brdy.qdl * item.brdy.qdi / 100.0);
		scaled = fontMatrix;
		scaled[1, 1] = scaled[1, 1] * item.brdy.qdl;
		fontMatrix *= item.bree;
		double width = fontMatrix.brcx;
		double height = fontMatrix.brcy;
		if (width == 0.0)
		{
			width = double.MaxValue;
		}
		if (height == 0.0)
		{
			height = double.MaxValue;
		}
		if (width == height && height == double.MaxValue)
		{
			width = (height = 1.0);
		}
		scaleX = width * ScaleX;
		scaleY = height * ScaleY;
	}

	private void DrawShape(LayoutItem item, ref Graphics graphics, Bitmap target = null)
	{
		RenderShape(ref item, ref graphics, target);
	}

	/// <summary>
	/// Clears any rotation or translation left by glyph drawing, then puts back the saved clip; if
	/// that assignment throws, the clip is reset to unlimited.
	/// </summary>
	private static void RestoreClip(Graphics graphics, System.Drawing.Region clip)
	{
		graphics.ResetTransform();
		try
		{
			graphics.Clip = clip;
		}
		catch
		{
			graphics.ResetClip();
		}
	}

	/// <summary>
	/// Draws one text run glyph by glyph. It returns early for an empty run (brdl 0) or an
	/// invisible one: qdf 3, or qdf 0, 1 or 2 when the prd colour, the pre colour or both have
	/// alpha 0. It picks a FreeType face from built-in data, the embedded font program, an
	/// installed family or a bundled Roboto resource, caches it in fontCache.roj and sizes it from
	/// GetFontScale. For each code it advances the text matrix, finds a glyph through font-type
	/// specific charmap fallbacks and draws it. Type3 glyphs are parsed and drawn recursively.
	/// </summary>
	private void RenderText(LayoutItem item, ref Graphics graphics, Bitmap pageBitmap)
	{
		if (item.brdl == 0)
		{
			return;
		}
		if (Context.bqus && item.brdy.qdf != 3.0 && !fontRegistry.ContainsKey(((SectionEntry)item.brea).bqwa))
		{
			fontRegistry.Add(((SectionEntry)item.brea).bqwa, item.brea);
		}
		if (item.brdy.qdf == 3.0 || (item.brdy.qdf == 0.0 && item.brdz.prd.A == 0) || (item.brdy.qdf == 1.0 && item.brdz.pre.A == 0) || (item.brdy.qdf == 2.0 && item.brdz.prd.A == 0 && item.brdz.pre.A == 0))
		{
			return;
		}
		LayoutEngine.ApplyRenderingHints(graphics, TextQuality, SmoothingQuality, InterpolationQuality);
		// Form text fields first get their rbf corner polygon filled white, or black with
		// InvertColors, before any glyph is drawn; a field wholly past one page edge returns
		// without drawing.
		if (item.pyc == FieldKind.TextField)
		{
			LayoutPoint[] corners = rbf(item);
			if ((corners[0].X < 0.0 && corners[1].X < 0.0 && corners[3].X < 0.0) || (corners[0].X > brgu && corners[1].X > brgu && corners[3].X > brgu) || (corners[0].Y < 0.0 && corners[1].Y < 0.0 && corners[3].Y < 0.0) || (corners[0].Y > brgv && corners[1].Y > brgv && corners[3].Y > brgv))
			{
				return;
			}
			for (int index = 0; index < 4; index++)
			{
				corners[index].X = ImageUtils.DoubleToInt(corners[index].X * ScaleX);
				corners[index].Y = ImageUtils.DoubleToInt(corners[index].Y * ScaleY + PageOffsetY);
			}
			SolidBrush background = new SolidBrush(InvertColors ? Color.Black : Color.White);
			graphics.FillPolygon(background, new PointF[4]
			{
				corners[0].ToPointF(),
				corners[1].ToPointF(),
				corners[2].ToPointF(),
				corners[3].ToPointF()
			});
		}
		// fontKey (bqwa) keys faces built from built-in data, installed families or Roboto, and
		// fontObjectId keys faces loaded from an embedded font program. Once a key is cached,
		// later runs reuse that face whatever family or style they would pick.
		int fontKey = ((SectionEntry)item.brea).bqwa;
		FontFamily fontFamily = null;
		string builtinFontName = null;
		SharpFont.Library library = new SharpFont.Library();
		SharpFont.Face face = null;
		bool useCharCodes = false;
		string fontStyleName = "";
		int fontObjectId = item.brea.qkj();
		// MMType1 fonts whose name contains Minion or Myriad get Times New Roman or Arial up
		// front; that non-null family also stops the embedded font program from being loaded
		// below.
		if (item.brea.Type == PDFCore.Font.FontType.MMType1)
		{
			if (item.brea.brev.IndexOf("Minion") > -1)
			{
				fontFamily = FindFontFamily(fontCache.rol.Families, "times new roman");
			}
			else if (item.brea.brev.IndexOf("Myriad") > -1)
			{
				fontFamily = FindFontFamily(fontCache.rol.Families, "arial");
			}
		}
		// A brew font with a negative object id takes the built-in path, where its lowercased base
		// name chooses between vi.qfq face data and an installed family.
		if (item.brea.brew && fontObjectId < 0)
		{
			string baseFontName = vw.qnj(item.brea.brev).ToLower();
			if (oo.ogi() && !UseStandardFonts)
			{
				if (!fontCache.roj.roq(fontKey))
				{
					byte[] fontData = vi.qfq(baseFontName);
					SharpFont.Face builtinFace = new SharpFont.Face(library, fontData, 0);
					fontCache.roj.Add(fontKey, builtinFace);
				}
				face = fontCache.roj.GetFont(fontKey);
				useCharCodes = true;
			}
			// The installed family comes from the base name: bold, oblique or italic set the style
			// name, and symbol, helvetica, times, courier, zapfdingbats and zapf pick a family,
			// tested in that order so zapfdingbats wins over the shorter zapf.
			if (UseStandardFonts || (fontFamily == null && face == null))
			{
				if (ImageUtils.ozo(baseFontName, "bold") > -1)
				{
					fontStyleName += "bold";
				}
				if (ImageUtils.ozo(baseFontName, "oblique") > -1 || ImageUtils.ozo(baseFontName, "italic") > -1)
				{
					fontStyleName += "italic";
				}
				if (ImageUtils.ozo(baseFontName, "symbol") > -1)
				{
					fontFamily = FindFontFamily(fontCache.rol.Families, "symbol");
				}
				else if (ImageUtils.ozo(baseFontName, "helvetica") > -1)
				{
					fontFamily = FindFontFamily(fontCache.rol.Families, "arial");
				}
				else if (ImageUtils.ozo(baseFontName, "times") > -1)
				{
					fontFamily = FindFontFamily(fontCache.rol.Families, "times new roman");
				}
				else if (ImageUtils.ozo(baseFontName, "courier") > -1)
				{
					fontFamily = FindFontFamily(fontCache.rol.Families, "courier new");
				}
				else if (ImageUtils.ozo(baseFontName, "zapfdingbats") > -1)
				{
					fontFamily = FindFontFamily(fontCache.rol.Families, "segoe ui symbol");
				}
				else if (ImageUtils.ozo(baseFontName, "zapf") > -1)
				{
					fontFamily = FindFontFamily(fontCache.rol.Families, "wingdings");
				}
			}
			// Dropping the first character leaves builtinFontName non-empty for any base name
			// longer than one character, which later forces the TrueType glyph path for every code
			// of the run.
			builtinFontName = baseFontName.Substring(1);
		}
		else
		{
			builtinFontName = "";
			// A positive object id loads the embedded font program from qkk() into a face keyed by
			// that id, unless a family was already chosen.
			if (fontObjectId > 0)
			{
				PDFCore.Font.FontType embeddedType = item.brea.Type;
				if (embeddedType == PDFCore.Font.FontType.Type0 && item.brea.brfm != null)
				{
					embeddedType = item.brea.brfm.Type;
				}
				if (fontFamily == null)
				{
					try
					{
						if (!fontCache.roj.roq(fontObjectId))
						{
							SharpFont.Face embeddedFace = new SharpFont.Face(library, item.brea.qkk(), 0);
							fontCache.roj.Add(fontObjectId, embeddedFace);
						}
						face = fontCache.roj.GetFont(fontObjectId);
						useCharCodes = true;
					}
					catch (Exception ex)
					{
						// Load failures are swallowed and the name-based lookup below supplies a
						// face. Only the two FreeType messages shown, and only while Context.bqus
						// is set, clear Context.bqut and report the font type through Context.nyf.
						if (Context.bqus && (ImageUtils.StartsWithOrdinal(ex.Message, "Cannot load face:") || ex.Message == "FreeType error: Unknown file format."))
						{
							Context.bqut = false;
							Context.nyf(string.Format(qn.otv, embeddedType.ToString()));
						}
					}
				}
			}
			if (face == null)
			{
				if (fontFamily == null && item.brea.brev != null)
				{
					// The name loses a leading slash and anything up to the first +, is lowercased
					// without spaces, and has a style split off after a comma or hyphen.
					// /ABCDEF+Arial,BoldItalic becomes family arial with style bolditalic, and
					// Helvetica-Condensed becomes arial with style narrow.
					string fontName = item.brea.brev;
					if (ImageUtils.oxw(fontName, '/'))
					{
						fontName = fontName.Substring(1);
					}
					fontName = fontName.Substring(fontName.IndexOf('+') + 1);
					string familyName = fontName.Replace(" ", "").ToLower();
					if (fontFamily == null)
					{
						// Four CJK font names map straight to installed families; the switch
						// compares the name after the prefix strip, with letter case significant.
						switch (fontName)
						{
						case "AdobeMyungjoStd-Medium":
							familyName = "timesnewroman";
							break;
						case "HYGoThic-Medium":
							familyName = "dotumche";
							break;
						case "MSung-Light":
							familyName = "mingliu";
							break;
						case "STSong-Light":
							familyName = "simsun";
							break;
						}
					}
					if (familyName.IndexOf(',') > -1)
					{
						familyName = familyName.Substring(0, familyName.IndexOf(','));
						fontStyleName = fontName.Substring(fontName.IndexOf(',') + 1).ToLower();
					}
					if (familyName.IndexOf('-') > -1)
					{
						familyName = familyName.Substring(0, familyName.IndexOf('-'));
						fontStyleName = fontName.Substring(fontName.IndexOf('-') + 1).ToLower();
					}
					if (familyName.IndexOf('~') > -1)
					{
						familyName = familyName.Substring(0, familyName.IndexOf('~'));
					}
					if (ImageUtils.ozo(familyName, "helvetica") > -1 && ImageUtils.ozo(fontStyleName, "condensed") > -1)
					{
						familyName = "arial";
						fontStyleName = "narrow";
					}
					else if (ImageUtils.ozo(familyName, "courier") > -1)
					{
						familyName = "courier";
					}
					if (item.brea.bqwb["/Encoding"] == "/UniKS-UCS2-H")
					{
						familyName = "Malgun Gothic";
					}
					// Family search order: for embedded fonts, an ImageUtils.ozo match of the
					// installed name, then the same with mt and md removed from both names. Then,
					// for all fonts, an exact match, an ozo match on both family and style, an ozo
					// match on family alone, and finally an installed name that is a prefix of the
					// wanted one. The first hit at each stage wins, so the order of the installed
					// families matters.
					if (fontObjectId > 0)
					{
						foreach (FontFamily family in fontCache.rol.Families)
						{
							if (ImageUtils.ozo(family.GetName(0).ToLower().Replace(" ", ""), familyName) > -1)
							{
								fontFamily = family;
								break;
							}
						}
						if (fontFamily == null)
						{
							foreach (FontFamily family in fontCache.rol.Families)
							{
								string installedName = family.GetName(0).ToLower().Replace(" ", "")
									.Replace("mt", "")
									.Replace("md", "");
								string wantedName = familyName.Replace("mt", "").Replace("md", "");
								if (ImageUtils.ozo(installedName, wantedName) > -1)
								{
									fontFamily = family;
									break;
								}
							}
						}
					}
					if (fontFamily == null)
					{
						FontFamily[] families = fontCache.rol.Families;
						foreach (FontFamily family in families)
						{
							if (family.GetName(0).ToLower().Replace(" ", "") == familyName)
							{
								fontFamily = family;
								break;
							}
						}
					}
					if (fontFamily == null)
					{
						FontFamily[] families = fontCache.rol.Families;
						foreach (FontFamily family in families)
						{
							string installedName = family.GetName(0).ToLower();
							installedName = installedName.Replace(" ", "");
							if (ImageUtils.ozo(installedName, familyName) > -1 && ImageUtils.ozo(installedName, fontStyleName) > -1)
							{
								fontFamily = family;
								break;
							}
						}
					}
					if (fontFamily == null)
					{
						FontFamily[] families = fontCache.rol.Families;
						foreach (FontFamily family in families)
						{
							if (ImageUtils.ozo(family.GetName(0).ToLower().Replace(" ", ""), familyName) > -1)
							{
								fontFamily = family;
								break;
							}
						}
					}
					if (fontFamily == null)
					{
						FontFamily[] families = fontCache.rol.Families;
						foreach (FontFamily family in families)
						{
							string installedName = family.GetName(0).ToLower();
							installedName = installedName.Replace(" ", "");
							if (installedName != "" && familyName.StartsWith(installedName))
							{
								fontFamily = family;
								break;
							}
						}
					}
				}
				// With no family found and oo.ogi() true, the run switches to character codes with
				// builtinFontName Helvetica and fontFamily stays null, so the face below comes
				// from the bundled Roboto data. Otherwise Malgun Gothic is tried for the
				// UniKS-UCS2-H encoding, then Arial.
				if (fontFamily == null)
				{
					if (oo.ogi())
					{
						useCharCodes = true;
						builtinFontName = "Helvetica";
					}
					else
					{
						if (item.brea.bqwb["/Encoding"] == "/UniKS-UCS2-H")
						{
							fontFamily = FindFontFamily(fontCache.rol.Families, "malgun gothic");
						}
						if (fontFamily == null)
						{
							fontFamily = FindFontFamily(fontCache.rol.Families, "arial");
						}
					}
				}
				// ImageUtils.ovp turns family and style into a font file path. An empty path,
				// which a null family also gives, loads the Roboto variant embedded as <assembly
				// name>.Roboto-<style>.ttf, and a path that does not exist throws
				// InvalidInputException.
				if (!fontCache.roj.roq(fontKey))
				{
					bool bold = ImageUtils.ozo(fontStyleName, "bold") > -1;
					bool italic = ImageUtils.ozo(fontStyleName, "italic") > -1;
					string fontPath = ((fontFamily != null) ? ImageUtils.ovp(fontFamily.Name, bold, italic) : "");
					SharpFont.Face systemFace = null;
					if (fontPath == "")
					{
						string resourceSuffix;
						if (bold && italic)
						{
							resourceSuffix = ".Roboto-BoldItalic.ttf";
						}
						else if (bold)
						{
							resourceSuffix = ".Roboto-Bold.ttf";
						}
						else if (italic)
						{
							resourceSuffix = ".Roboto-Italic.ttf";
						}
						else
						{
							resourceSuffix = ".Roboto-Regular.ttf";
						}
						byte[] fontData = ImageUtils.ovm($"{System.Reflection.Assembly.GetExecutingAssembly().GetName().Name}{resourceSuffix}");
						systemFace = new SharpFont.Face(library, fontData, 0);
					}
					else if (File.Exists(fontPath))
					{
						systemFace = new SharpFont.Face(library, fontPath, 0);
					}
					else
					{
						throw new InvalidInputException($"font file {fontPath} not found");
					}
					fontCache.roj.Add(fontKey, systemFace);
				}
				face = fontCache.roj.GetFont(fontKey);
			}
		}
		// fontSize is the horizontal pixel size and aspectRatio is vertical over horizontal;
		// GetFontScale results of 12 and 18 give size 12 and ratio 1.5, so glyphs come out 18
		// pixels tall.
		GetFontScale(item, out var fontScaleX, out var fontScaleY);
		double fontSize = fontScaleX;
		double aspectRatio = fontScaleY / fontScaleX;
		double horizontalScale = 1.0;
		FontStyle style = FontStyle.Regular;
		// Only the built-in path with an installed family leaves face null here. The style comes
		// from font flags, then from the style name, then falls back through Bold, Italic and Bold
		// Italic in turn when the requested style is missing and that one exists. The face is
		// sized once, at creation, to (int)fontSize at 96 dpi.
		if (face == null)
		{
			foreach (ImageUtils.FontFlag flag in Enum.GetValues(typeof(ImageUtils.FontFlag)))
			{
				if (ImageUtils.owh(item.brea, flag))
				{
					if (flag == ImageUtils.FontFlag.ForceBold)
					{
						style |= FontStyle.Bold;
					}
					if (flag == ImageUtils.FontFlag.Italic)
					{
						style |= FontStyle.Italic;
					}
				}
			}
			if (ImageUtils.ozo(fontStyleName, "bold") > -1 && ImageUtils.ozo(fontStyleName, "italic") > -1)
			{
				style = FontStyle.Bold | FontStyle.Italic;
			}
			else if (ImageUtils.ozo(fontStyleName, "bold") > -1)
			{
				style = FontStyle.Bold;
			}
			else if (ImageUtils.ozo(fontStyleName, "italic") > -1)
			{
				style = FontStyle.Italic;
			}
			bool available = fontFamily.IsStyleAvailable(FontStyle.Bold);
			if (!fontFamily.IsStyleAvailable(style) & available)
			{
				style = FontStyle.Bold;
			}
			available = fontFamily.IsStyleAvailable(FontStyle.Italic);
			if (!fontFamily.IsStyleAvailable(style) & available)
			{
				style = FontStyle.Italic;
			}
			available = fontFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic);
			if (!fontFamily.IsStyleAvailable(style) & available)
			{
				style = FontStyle.Bold | FontStyle.Italic;
			}
			if (!fontCache.roj.roq(fontKey))
			{
				string fontPath = ImageUtils.ovp(fontFamily.Name, (style & FontStyle.Bold) == FontStyle.Bold, (style & FontStyle.Italic) == FontStyle.Italic);
				SharpFont.Face styledFace = new SharpFont.Face(library, fontPath, 0);
				int charSize = (int)fontSize;
				styledFace.SetCharSize((SharpFont.Fixed26Dot6)0, (SharpFont.Fixed26Dot6)charSize, 0u, 96u);
				fontCache.roj.Add(fontKey, styledFace);
			}
			face = fontCache.roj.GetFont(fontKey);
		}
		Matrix3x2 textMatrix = item.bree.pst();
		if (item.brea.brfn)
		{
			// unitsPerEm is 1 / qip[0,0] rounded to four places. With qip[0,0] 0.001, qdl 10, brfk
			// 1000 and qdi 100, halfWidth = 10 * (1000 / 1000) * 1 / 2 = 5, so psu receives -5 and
			// -0.7 * qdm.
			double unitsPerEm = Math.Round(1.0 / item.brea.qip[0, 0], 4);
			double halfWidth = item.brdy.qdl * (item.brea.brfk / unitsPerEm) * (item.brdy.qdi / 100.0) / 2.0;
			textMatrix = textMatrix.psu(0.0 - halfWidth, 0.0 - item.brdy.qdm * 0.7);
		}
		// A font matrix whose diagonal entries both have magnitude 1 is folded into the text
		// matrix here.
		if (Math.Abs(item.brea.qip[0, 0]) == 1.0 && Math.Abs(item.brea.qip[1, 1]) == 1.0)
		{
			textMatrix = item.brea.qip * textMatrix;
		}
		// Negative qdl flips both axes before any glyph is placed.
		if (item.brdy.qdl < 0.0)
		{
			Matrix3x2 flip = new Matrix3x2();
			flip[0, 0] = -1.0;
			flip[0, 1] = 0.0;
			flip[1, 0] = 0.0;
			flip[1, 1] = -1.0;
			textMatrix = flip * textMatrix;
		}
		double drawX = 0.0;
		double drawY = 0.0;
		// charmapOffset is brfe - 1, or 0 when brfe is -1; the CID branch adds it to the character
		// when trying charmaps one by one.
		uint charmapOffset = (uint)((item.brea.brfe == -1) ? 0 : (item.brea.brfe - 1));
		// When every width is zero, non-Type3 glyphs advance by qdl each instead of all landing on
		// one point.
		double totalAdvance = 0.0;
		for (int index = 0; index < item.pzf.Count; index++)
		{
			totalAdvance += (double)item.pzf[index];
		}
		for (int index = 0; index < item.pzf.Count; index++)
		{
			if (index >= item.pzi.Count)
			{
				break;
			}
			char character;
			// Codes past the end of brdk always use the raw code; within it, useCharCodes picks
			// the raw code and otherwise the decoded character from brdm.
			if (index < item.brdk.Length)
			{
				character = (useCharCodes ? Convert.ToChar(item.pzi[index]) : item.brdm[index]);
			}
			else
			{
				character = Convert.ToChar(item.pzi[index]);
			}
			// glyphMatrix keeps the position before this glyph's advance, and that is where the
			// glyph is drawn.
			Matrix3x2 glyphMatrix = textMatrix.pst();
			// A width of -1 means no advance; other widths count by their absolute value.
			double advance = ((item.pzf[index] == -1.0) ? 0.0 : Math.Abs(item.pzf[index]));
			if ((item.brea.brev == "/HYGoThic-Medium" && item.pzf[index] == 0.0) || (item.brea.brev == "ZapfDingbats" && item.pzf[index] <= 0.0))
			{
				advance = item.brea.brfk * item.brdy.qdl * item.brea.qip[0, 0];
			}
			PDFCore.Font.FontType fontType = item.brea.Type;
			if (totalAdvance == 0.0 && advance == 0.0 && fontType != PDFCore.Font.FontType.Type3)
			{
				advance = item.brdy.qdl;
			}
			// The advance goes along Y when brfn is set and along X otherwise, reversed when qdi
			// is negative, with qdg folded in: for a normal run, advance 6 and qdg 0.5 give psu a
			// shift of 5.5 along X.
			double shiftX = 0.0;
			double shiftY = 0.0;
			if (item.brdy.qdi < 0.0)
			{
				if (item.brea.brfn)
				{
					shiftY = advance + item.brdy.qdg;
				}
				else
				{
					shiftX = 0.0 - advance - item.brdy.qdg;
				}
			}
			else if (item.brea.brfn)
			{
				shiftY = 0.0 - advance + item.brdy.qdg;
			}
			else
			{
				shiftX = advance - item.brdy.qdg;
			}
			textMatrix = textMatrix.psu(shiftX, shiftY);
			// A Type0 font is handled by its descendant's type and charmap offset; with no
			// descendant the offset is 0.
			if (fontType == PDFCore.Font.FontType.Type0)
			{
				if (item.brea.brfm != null)
				{
					fontType = item.brea.brfm.Type;
					charmapOffset = (uint)((item.brea.brfm.brfe == -1) ? 0 : (item.brea.brfm.brfe - 1));
				}
				else
				{
					charmapOffset = 0u;
				}
			}
			// Any built-in font name sends the glyph through the default, TrueType branch,
			// whatever the font's declared type.
			if (builtinFontName.Length > 0)
			{
				fontType = PDFCore.Font.FontType.TrueType;
			}
			// With two code bytes per width, a CID font's character is the big-endian pair read as
			// UTF-16, so 0x30 0x42 gives U+3042.
			if ((fontType == PDFCore.Font.FontType.CIDFontType2 || fontType == PDFCore.Font.FontType.CIDFontType0) && item.pzf.Count * 2 == item.pzi.Count)
			{
				byte[] codeBytes = new byte[2]
				{
					item.pzi[index * 2],
					item.pzi[index * 2 + 1]
				};
				character = System.Text.Encoding.BigEndianUnicode.GetString(codeBytes)[0];
			}
			SharpFont.GlyphSlot glyph = null;
			if (fontType == PDFCore.Font.FontType.Type3)
			{
				// A Type3 code with an entry in brfa is drawn by parsing the content stream whose
				// object number brfi gives for that entry, wrapped as a small dictionary with
				// empty resources.
				if (item.brea.brfa[Convert.ToInt32(item.pzi[index])] != null)
				{
					int procedureId = (int)item.brea.brfi[item.brea.brfa[Convert.ToInt32(item.pzi[index])]];
					uo glyphParser = new uo(qth, false, brgw, ShapeMatrix, BaseMatrix, brgv, OriginX, TranslateX, OriginY, TranslateY, ScaleX, ScaleY, PageOffsetY, false);
					nw procedure = new nw("<</Resources <<>>>>");
					procedure.Add((object)"/Contents", (object)$"[{procedureId} 0 obj]");
					Matrix3x2 procedureMatrix = item.bree.pst();
					Matrix3x2 fontMatrix = item.brea.qip.pst();
					Matrix3x2 scaled = fontMatrix;
					scaled[0, 0] = scaled[0, 0] * (item.brdy.qdl * (item.brdy.qdi / 100.0));
					scaled = fontMatrix;
					scaled[1, 1] = scaled[1, 1] * item.brdy.qdl;
					float[] fontBox = item.brea.brfj;
					Matrix3x2 flipMatrix = new Matrix3x2();
					// A font box whose second value exceeds its fourth, together with a qip
					// rotation of -180, mirrors both axes of the font matrix and later of every
					// child item.
					if (fontBox != null && fontBox[1] > fontBox[3] && item.brea.qip.brcz == -180)
					{
						flipMatrix[0, 0] = -1.0;
						flipMatrix[1, 1] = -1.0;
						fontMatrix *= flipMatrix;
					}
					procedureMatrix *= fontMatrix;
					// When the font matrix is not a plain unit or mirrored diagonal, its
					// translation is added to the glyph position; otherwise the glyph position
					// alone becomes the procedure's origin.
					if (Math.Abs(fontMatrix[0, 0]) != 1.0 || Math.Abs(fontMatrix[1, 1]) != 1.0 || fontMatrix[0, 1] != 0.0 || fontMatrix[1, 0] != 0.0)
					{
						procedureMatrix[2, 0] = fontMatrix.brcv + glyphMatrix.brcv;
						procedureMatrix[2, 1] = fontMatrix.brcw + glyphMatrix.brcw;
					}
					else
					{
						procedureMatrix[2, 0] = glyphMatrix.brcv;
						procedureMatrix[2, 1] = glyphMatrix.brcw;
					}
					glyphParser.pnj = true;
					// The procedure matrix is converted with brgu, brgv and the negated page
					// rotation before parsing, and qzc is passed to pox as a callback.
					procedureMatrix = procedureMatrix.Transform(brgu, brgv, -1 * brgw);
					List<LayoutItem> glyphItems = glyphParser.pox(ref procedure, ref Context, false, procedureMatrix, item.brdz.prd, item.brdz.pre, false, new uo.uq(qzc), null);
					System.Drawing.Region savedClip = null;
					foreach (LayoutItem glyphItem in glyphItems)
					{
						if (fontBox != null && fontBox[1] > fontBox[3] && item.brea.qip.brcz == -180)
						{
							glyphItem.bree = flipMatrix * glyphItem.bree;
						}
						// Each child saves the current clip as region data and puts it back after
						// drawing, so one child's clip and transform do not carry over to the
						// next; a child that ApplyClip rejects is skipped.
						savedClip = new Region(graphics.Clip.GetRegionData());
						if (!ApplyClip(glyphItem, clipPath, graphics))
						{
							continue;
						}
						// Text children recurse into RenderText, and shapes with a negative brdx
						// go to DrawShape. Image children are not drawn: only qak() is called, and
						// the text matrix is moved by -2 * pzh[index] when its diagonal product is
						// not positive.
						if (!glyphItem.brdv)
						{
							RenderText(glyphItem, ref graphics, pageBitmap);
						}
						else if (glyphItem.brdx < 0)
						{
							DrawShape(glyphItem, ref graphics);
						}
						else
						{
							glyphItem.qak();
							if (textMatrix[0, 0] * textMatrix[1, 1] <= 0.0)
							{
								textMatrix = textMatrix.psv((0.0 - item.pzh[index]) * 2.0);
							}
						}
						graphics.ResetTransform();
						graphics.Clip = savedClip;
					}
				}
			}
			else
			{
				int charmapCount;
				int charmapIndex;
				SharpFont.CharMap[] charMaps;
				char originalChar;
				switch (fontType)
				{
				case PDFCore.Font.FontType.Type1:
				case PDFCore.Font.FontType.MMType1:
				case PDFCore.Font.FontType.Type1C:
				{
					// 0.75 is 72/96, so at 96 dpi the face's pixel size equals fontSize: a 16 px
					// size is set as 12 points.
					face.SetCharSize(new SharpFont.Fixed26Dot6(fontSize * horizontalScale * 0.75), new SharpFont.Fixed26Dot6(fontSize * aspectRatio * 0.75), 96u, 96u);
					charmapCount = face.CharmapsCount;
					charmapIndex = 0;
					charMaps = face.CharMaps;
					glyph = null;
					originalChar = character;
					character = item.brea.qma(character);
					// With two bytes per code, the big-endian code goes through qma, so 0x00 0x41
					// becomes 65 before mapping.
					if (item.pzf.Count * 2 == item.pzi.Count)
					{
						uint code = ((uint)item.pzi[index * 2] << 8) | item.pzi[index * 2 + 1];
						character = item.brea.qma((char)code);
						glyph = vp.getGlyphSlot(character, face, null);
					}
					else if (item.brea.brez != null && item.brea.brez[Convert.ToInt32(originalChar)] != null)
					{
						object mapped = item.brea.brez[Convert.ToInt32(originalChar)];
						if (mapped.GetType() == typeof(byte[]))
						{
							character = System.Text.Encoding.BigEndianUnicode.GetString((byte[])mapped)[0];
						}
						else
						{
							glyph = vp.getGlyphSlot((string)mapped, face);
						}
					}
					// Without a selected charmap the face's tables are tried in order: first a
					// Microsoft encoding 1 table, then, if none is found, an Adobe table, leaving
					// the last table tried selected. A lookup follows only when the table at the
					// final index is Adobe or Microsoft encoding 1, and spaces are never looked up
					// here.
					if (glyph == null && charmapCount > 0 && item.brdm[index] != ' ' && face.CharMap == null)
					{
						bool unicodeMapFound = false;
						for (; glyph == null && charmapIndex < charmapCount; charmapIndex++)
						{
							face.SetCharmap(charMaps[charmapIndex]);
							if (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Microsoft && charMaps[charmapIndex].EncodingId == 1)
							{
								charmapIndex++;
								unicodeMapFound = true;
								break;
							}
						}
						for (; glyph == null && charmapIndex < charmapCount && !unicodeMapFound; charmapIndex++)
						{
							face.SetCharmap(charMaps[charmapIndex]);
							if (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Adobe)
							{
								break;
							}
						}
						if (charmapIndex >= charmapCount)
						{
							charmapIndex--;
						}
						if (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Adobe)
						{
							glyph = vp.getGlyphSlot(character, face, null);
						}
						else
						{
							for (; glyph == null && charmapIndex < charmapCount; charmapIndex++)
							{
								face.SetCharmap(charMaps[charmapIndex]);
								if (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Microsoft && charMaps[charmapIndex].EncodingId == 1)
								{
									break;
								}
							}
							if (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Microsoft && charMaps[charmapIndex].EncodingId == 1)
							{
								glyph = vp.getGlyphSlot(character, face, null);
							}
						}
					}
					// With a charmap in place, or none in the font, the glyph is looked up by
					// code: the mapped character on a Microsoft encoding 1 table, the original
					// character otherwise. A hit clears brea.qin, which the later CID and TrueType
					// glyph-index scans check.
					if ((face.CharMap != null || charmapCount == 0) && glyph == null && item.brdm[index] != ' ')
					{
						if (item.brea.brfa[Convert.ToInt32(character)] != null)
						{
							glyph = vp.getGlyphSlot((string)item.brea.brfa[Convert.ToInt32(character)], face);
						}
						if (face.CharMap != null && face.CharMap.PlatformId == SharpFont.TrueType.PlatformId.Microsoft && face.CharMap.EncodingId == 1)
						{
							glyph = vp.getGlyphSlot(character, face, null);
						}
						else
						{
							glyph = vp.getGlyphSlot(originalChar, face, null);
						}
						if (glyph != null)
						{
							item.brea.qin = false;
						}
					}
					// Last resort for Type1 fonts: every charmap in turn until one yields a glyph
					// for the mapped character.
					if (glyph == null && charmapCount > 0 && item.brdm[index] != ' ')
					{
						charmapIndex = 0;
						for (; glyph == null && charmapIndex < charmapCount; charmapIndex++)
						{
							face.SetCharmap(charMaps[charmapIndex]);
							glyph = vp.getGlyphSlot(character, face, null);
						}
					}
					break;
				}
				case PDFCore.Font.FontType.CIDFontType0:
				case PDFCore.Font.FontType.CIDFontType2:
				{
					face.SetCharSize(new SharpFont.Fixed26Dot6(fontSize * horizontalScale * 0.75), new SharpFont.Fixed26Dot6(fontSize * aspectRatio * 0.75), 96u, 96u);
					charmapCount = face.CharmapsCount;
					charmapIndex = 0;
					charMaps = face.CharMaps;
					glyph = null;
					uint code;
					// A CID code is one byte or two big-endian bytes, depending on whether there
					// are twice as many code bytes as widths.
					if (item.pzf.Count * 2 == item.pzi.Count)
					{
						code = (uint)item.pzi[index * 2] << 8;
						code |= item.pzi[index * 2 + 1];
					}
					else
					{
						code = item.pzi[index];
					}
					SectionEntry cidToGidMap = item.brea.qjf;
					if (cidToGidMap == null && item.brea.brfm != null)
					{
						cidToGidMap = item.brea.brfm.qjf;
					}
					// With a qjf stream, from the font or its descendant, the glyph id is the
					// big-endian 16-bit value at offset 2 * code, so code 5 reads bytes 10 and 11.
					// A code beyond the stream is used as the glyph id itself, and if that id has
					// no glyph the code is tried as a character.
					if (cidToGidMap != null)
					{
						uint glyphId;
						long offset = code * 2u;
						if (offset < cidToGidMap.bqwc.Length - 1)
						{
							glyphId = (uint)cidToGidMap.bqwc[offset] << 8;
							glyphId |= cidToGidMap.bqwc[offset + 1];
						}
						else
						{
							glyphId = code;
						}
						glyph = vp.getGlyphSlot(glyphId, face);
						if (glyph == null)
						{
							glyph = vp.getGlyphSlot((char)code, face, null);
						}
					}
					else
					{
						// Without that stream, code 0 gets no lookup here. Two named fonts and two
						// encoding families look up the character and mark code 32 as a space in
						// brdm, /STSong-Light uses the code as a character, and other fonts go
						// through qlv, whose one or two bytes form the glyph code.
						if (code != 0)
						{
							if (item.brea.brev == "/AdobeMyungjoStd-Medium" || item.brea.brev == "/HYGoThic-Medium" || item.brea.bqwb["/Encoding"].IndexOf("/UniCNS-UTF16") == 0 || item.brea.bqwb["/Encoding"].IndexOf("/UniKS-UCS2") == 0)
							{
								glyph = vp.getGlyphSlot(character, face, null);
								if (code == 32)
								{
									item.brdm[index] = ' ';
								}
							}
							else if (item.brea.brev == "/STSong-Light")
							{
								glyph = vp.getGlyphSlot(Convert.ToChar(code), face, null);
							}
							else
							{
								vv cidEntry;
								if (item.pzf.Count * 2 == item.pzi.Count)
								{
									cidEntry = item.brea.qlv(item.pzi.GetRange(index * 2, 2).ToArray());
								}
								else
								{
									cidEntry = item.brea.qlv(item.pzi.GetRange(index, 1).ToArray());
								}
								if (cidEntry != null)
								{
									uint glyphCode = cidEntry.qmb[0];
									if (cidEntry.qmb.Length > 1)
									{
										glyphCode = (uint)cidEntry.qmb[0] << 8;
										glyphCode |= cidEntry.qmb[1];
									}
									glyph = vp.getGlyphSlot(glyphCode, face);
								}
							}
						}
						// Failing that, the code itself is tried as a glyph index, except for the
						// named fonts and /UniCNS-UTF16 encodings handled above.
						if (glyph == null && (item.brdk[index] != ' ' || item.brea.brfb == null) && item.brea.brev != "/AdobeMyungjoStd-Medium" && item.brea.brev != "/HYGoThic-Medium" && item.brea.bqwb["/Encoding"].IndexOf("/UniCNS-UTF16") == -1)
						{
							glyph = vp.getGlyphSlot(code, face);
						}
					}
					char textChar = item.brdk[index];
					if (glyph == null && charmapCount == 0 && textChar != ' ')
					{
						glyph = vp.getGlyphSlot((char)code, face, null);
						if (glyph == null && item.brdm[index] != ' ')
						{
							glyph = vp.getGlyphSlot(character, face, null);
						}
						if (glyph == null && item.brdm[index] != ' ')
						{
							glyph = vp.getGlyphSlot(item.brdm[index], face, null);
						}
					}
					// charmapIndex is still 0 here, so this tests the face's first table.
					if (textChar != ' ' && glyph == null)
					{
						if (charMaps != null && charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Microsoft && charMaps[charmapIndex].EncodingId == 1)
						{
							glyph = vp.getGlyphSlot(code, face);
							if (glyph == null)
							{
								glyph = vp.getGlyphSlot((char)code, face, null);
							}
						}
						else
						{
							glyph = vp.getGlyphSlot(Convert.ToChar(code), face, null);
						}
						if (glyph == null && item.brdm[index] != ' ')
						{
							glyph = vp.getGlyphSlot(character, face, null);
						}
					}
					if (glyph == null && charmapCount > 0 && textChar != ' ')
					{
						for (; glyph == null && charmapIndex < charmapCount; charmapIndex++)
						{
							if (charMaps[charmapIndex].PlatformId != SharpFont.TrueType.PlatformId.AppleUnicode)
							{
								face.SetCharmap(charMaps[charmapIndex]);
								glyph = vp.getGlyphSlot(Convert.ToUInt32(character) + charmapOffset, face);
							}
						}
					}
					// Final scan when qin is set: glyph indexes are walked and those that yield a
					// slot are counted, stopping at the character-th one, so character 3 picks the
					// third index that has a glyph.
					if (glyph == null && item.brea.qin && textChar != ' ')
					{
						int glyphCount = face.GlyphCount;
						uint remaining = character;
						for (int glyphIndex = 0; glyphIndex < glyphCount; glyphIndex++)
						{
							glyph = vp.getGlyphSlot((uint)glyphIndex, face);
							if (glyph != null)
							{
								remaining--;
							}
							if (remaining == 0)
							{
								break;
							}
						}
					}
					break;
				}
				default:
				{
					charmapCount = face.CharmapsCount;
					charmapIndex = 0;
					charMaps = face.CharMaps;
					glyph = null;
					// vp.FaceSetCharmap selects a charmap and returns its index; the size factor
					// here is slightly smaller than the 0.75 used for Type1 and CID fonts.
					charmapIndex = vp.FaceSetCharmap(face, charMaps, charmapIndex);
					face.SetCharSize(new SharpFont.Fixed26Dot6(fontSize * horizontalScale * 0.7200000286102295), new SharpFont.Fixed26Dot6(fontSize * aspectRatio * 0.7200000286102295), 96u, 96u);
					originalChar = character;
					if (item.brea.brez != null && item.brea.brez.Count > 0)
					{
						int code = 0;
						// The code is one byte when counts match, or two bytes combined big-endian
						// by BitConverter on a little-endian platform, so bytes 0x01 0x02 give
						// 258.
						if (item.pzf.Count == item.pzi.Count)
						{
							code = item.pzi[index];
						}
						else if (item.pzf.Count * 2 == item.pzi.Count)
						{
							code = BitConverter.ToInt32(new byte[4]
							{
								item.pzi[index * 2 + 1],
								item.pzi[index * 2],
								0,
								0
							}, 0);
						}
						object mapped = item.brea.brez[code];
						if (mapped != null)
						{
							if (mapped.GetType().Equals(typeof(byte[])))
							{
								character = System.Text.Encoding.BigEndianUnicode.GetString((byte[])mapped)[0];
							}
							else if (item.brdm[index] != ' ')
							{
								glyph = vp.getGlyphSlot((string)mapped, face);
							}
						}
						else
						{
							character = item.brea.qma(character);
						}
					}
					else
					{
						character = item.brea.qma(character);
					}
					// Built-in fonts try every table: on Microsoft 1, Macintosh 0 or AppleUnicode
					// 3 the mapped character is used, and on any other table the original code.
					if (glyph == null && builtinFontName.Length > 0 && item.brdm[index] != ' ')
					{
						for (; glyph == null && charmapIndex < charmapCount; charmapIndex++)
						{
							face.SetCharmap(charMaps[charmapIndex]);
							if ((charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Microsoft && charMaps[charmapIndex].EncodingId == 1) || (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Macintosh && charMaps[charmapIndex].EncodingId == 0) || (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.AppleUnicode && charMaps[charmapIndex].EncodingId == 3))
							{
								glyph = vp.getGlyphSlot(character, face, null);
							}
							else
							{
								glyph = vp.getGlyphSlot(originalChar, face, null);
							}
						}
					}
					if (glyph == null)
					{
						charmapIndex = 0;
						// A font with /ToUnicode looks up the original character and passes its
						// /BaseFont along; a WinAnsi font walks its tables instead.
						if (item.brea.bqwb["/ToUnicode"] != null)
						{
							glyph = vp.getGlyphSlot(originalChar, face, item.brea.bqwb["/BaseFont"]);
						}
						else if (glyph == null && item.brea.bqwb["/Encoding"] == "/WinAnsiEncoding" && charmapCount > 0)
						{
							for (; charmapIndex < charmapCount; charmapIndex++)
							{
								charmapIndex = vp.FaceSetCharmap(face, charMaps, charmapIndex);
								if (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.AppleUnicode && charMaps[charmapIndex].EncodingId == 3 && (item.brea.qjo & 32) == 32)
								{
									glyph = vp.getGlyphSlot(originalChar, face, null);
									if (glyph == null)
									{
										continue;
									}
									break;
								}
								if (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Macintosh && charMaps[charmapIndex].EncodingId == 0 && originalChar != ' ')
								{
									// With qjo bit value 32 set, a Macintosh 0 table is searched
									// upward from code + 1 until a glyph index appears or the code
									// reaches 256, and the last glyph is used when none does; 'A'
									// (65) tries 66, 67 and so on.
									if ((item.brea.qjo & 32) == 32)
									{
										uint charCode = Convert.ToUInt32(originalChar) + 1u;
										uint glyphIndex = face.GetCharIndex(charCode);
										while (glyphIndex == 0 && charCode < 256)
										{
											charCode++;
											glyphIndex = face.GetCharIndex(charCode);
										}
										if (glyphIndex == 0)
										{
											glyphIndex = (uint)(face.GlyphCount - 1);
										}
										glyph = vp.getGlyphSlot(glyphIndex, face);
									}
									else
									{
										glyph = vp.getGlyphSlot(originalChar, face, null);
									}
								}
								else if (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Microsoft && charMaps[charmapIndex].EncodingId == 1)
								{
									glyph = vp.getGlyphSlot(originalChar, face, null);
								}
							}
							charmapIndex = 0;
						}
						// charmapIndex has been reset to 0, so this final choice depends on the
						// face's first table.
						if (glyph == null && charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Microsoft && charMaps[charmapIndex].EncodingId == 1)
						{
							glyph = vp.getGlyphSlot(character, face, null);
						}
						else if (glyph == null)
						{
							glyph = vp.getGlyphSlot(originalChar, face, null);
						}
					}
					// Fonts outside the built-in path then try Microsoft 1 tables with the mapped
					// character, then Macintosh 0 or Microsoft 0 tables, where WinAnsi fonts use
					// the glyph for code + 1 and others the original code.
					if (glyph == null && charmapCount > 0 && item.brdm[index] != ' ' && !item.brea.brew)
					{
						charmapIndex = 0;
						for (; glyph == null && charmapIndex < charmapCount; charmapIndex++)
						{
							face.SetCharmap(charMaps[charmapIndex]);
							if (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Microsoft && charMaps[charmapIndex].EncodingId == 1)
							{
								glyph = vp.getGlyphSlot(character, face, null);
							}
						}
						charmapIndex = 0;
						for (; glyph == null && charmapIndex < charmapCount; charmapIndex++)
						{
							face.SetCharmap(charMaps[charmapIndex]);
							if ((charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Macintosh && charMaps[charmapIndex].EncodingId == 0) || (charMaps[charmapIndex].PlatformId == SharpFont.TrueType.PlatformId.Microsoft && charMaps[charmapIndex].EncodingId == 0))
							{
								if (item.brea.bqwb["/Encoding"] == "/WinAnsiEncoding")
								{
									glyph = vp.getGlyphSlot(face.GetCharIndex(Convert.ToUInt32(originalChar) + 1u), face);
								}
								else
								{
									glyph = vp.getGlyphSlot(originalChar, face, null);
								}
							}
						}
					}
					// TrueType fonts get one more try at 0xF000 plus the character, and a hit sets
					// brea.qio.
					if (glyph == null && item.brea.Type == PDFCore.Font.FontType.TrueType)
					{
						glyph = vp.getGlyphSlot((char)(61440 + character), face, null);
						if (glyph != null)
						{
							item.brea.qio = true;
						}
					}
					// Last resort: the raw code goes to vp.findIndex, whose result is used only
					// when qlm() is 0 and the result is positive; otherwise qlo(character)
					// supplies the index.
					if (glyph == null && item.brea.qin && item.brdm[index] != ' ' && !item.brea.brew)
					{
						uint charCode;
						if (item.pzi.Count != item.pzf.Count * 2)
						{
							charCode = Convert.ToUInt32(item.pzi[index]);
						}
						else
						{
							byte[] codeBytes = new byte[4]
							{
								item.pzi[index * 2],
								item.pzi[index * 2 + 1],
								0,
								0
							};
							Array.Reverse(codeBytes);
							charCode = BitConverter.ToUInt32(codeBytes, 0);
						}
						uint glyphIndex = vp.findIndex(charCode, face);
						if (item.brea.qlm() == 0 && glyphIndex > 0)
						{
							glyph = vp.getGlyphSlot(glyphIndex, face);
						}
						else
						{
							glyphIndex = item.brea.qlo(character);
							if (glyphIndex > 0)
							{
								glyph = vp.getGlyphSlot(glyphIndex, face);
							}
						}
					}
					break;
				}
				}
				if (glyph != null)
				{
					Color fillColor = item.brdz.prd;
					Color strokeColor = item.brdz.pre;
					// InvertColors flips the RGB bits and keeps alpha, so opaque white becomes
					// opaque black.
					if (InvertColors)
					{
						fillColor = Color.FromArgb(fillColor.ToArgb() ^ 0xFFFFFF);
						strokeColor = Color.FromArgb(strokeColor.ToArgb() ^ 0xFFFFFF);
					}
					double strokeOffset = 0.0;
					// qdf 4 to 7 render the glyph in black whatever the item's colours are.
					if (item.brdy.qdf == 4.0 || item.brdy.qdf == 5.0 || item.brdy.qdf == 6.0 || item.brdy.qdf == 7.0)
					{
						fillColor = Color.Black;
					}
					// The stroke width is scaled by the glyph matrix's brcx when qde is set and by
					// brcy otherwise.
					double lineScale = (item.brdy.qde ? glyphMatrix.brcx : glyphMatrix.brcy);
					vm rendered = vp.makeDotNetGlyph(library, glyph, fillColor, strokeColor, (int)item.brdy.qdf, item.brdz.LineWidth * lineScale, strokeOffset);
					if (rendered != null)
					{
						// The offsets place the rendered bitmap relative to the glyph origin using
						// rendered.qgj and qgk, with a different formula for each quarter of
						// rotation. At 0 degrees the offset is (qgj, -qgk), with X zeroed when
						// brdd is set and Y zeroed when brdc is set, and angles outside -270 to 90
						// keep those unrotated values.
						double angle = Math.Round(glyphMatrix.brda, 2);
						double radians = angle * Math.PI / 180.0;
						double offsetX = rendered.qgj;
						double offsetY = -1.0 * rendered.qgk;
						bool flippedVertically = glyphMatrix.brdd;
						bool flippedHorizontally = glyphMatrix.brdc;
						if (angle == 0.0)
						{
							if (flippedVertically)
							{
								offsetX -= rendered.qgj;
							}
							if (flippedHorizontally)
							{
								offsetY = 0.0;
							}
						}
						else if (angle >= 0.0 && angle <= 90.0)
						{
							if (glyphMatrix.brdc)
							{
								offsetX -= rendered.qgj * Math.Cos(radians);
							}
							else
							{
								offsetX = rendered.qgk * Math.Sin(radians);
							}
							offsetY = -1.0 * rendered.qgk * Math.Cos(radians);
						}
						else if (angle < 0.0 && angle >= -90.0)
						{
							if (glyphMatrix.brdc)
							{
								offsetX -= rendered.qgj * Math.Cos(radians);
							}
							else
							{
								offsetX = rendered.qgk * Math.Sin(radians);
							}
							offsetY = -1.0 * rendered.qgk * Math.Cos(radians) + rendered.qgj * Math.Sin(radians);
						}
						else if (angle < -90.0 && angle >= -180.0)
						{
							double reduced = (180.0 + angle) * Math.PI / 180.0;
							offsetY = -1.0 * rendered.qgj * Math.Sin(reduced);
							offsetX = -1.0 * rendered.qgj * Math.Cos(reduced) - rendered.qgk * Math.Sin(reduced);
							if (glyphMatrix.brdc)
							{
								offsetX += rendered.qgj * Math.Cos(reduced) + rendered.qgk * Math.Sin(reduced);
							}
							if (glyphMatrix.brdd)
							{
								offsetY += rendered.qgk * Math.Cos(reduced) - rendered.qgj * Math.Sin(reduced);
							}
						}
						else if (angle < -180.0 && angle >= -270.0)
						{
							double reduced = (270.0 + angle) * Math.PI / 180.0;
							offsetX = -1.0 * rendered.qgj * Math.Sin(reduced);
							offsetY = 0.0;
						}
						double pageOffsetY = Math.Abs(Math.Cos(ImageUtils.DegreesToRadians(brgw))) * OriginY + Math.Abs(Math.Sin(ImageUtils.DegreesToRadians(brgw))) * OriginX;
						double pageOffsetX = Math.Abs(Math.Sin(ImageUtils.DegreesToRadians(brgw))) * OriginY + Math.Abs(Math.Cos(ImageUtils.DegreesToRadians(brgw))) * OriginX;
						// Pixel position: (x - origin offset) * ScaleX plus the bitmap offset, and
						// (brgv - (y - origin offset)) * ScaleY plus its offset and PageOffsetY.
						// With brcv 100, a zero origin offset, ScaleX 2 and qgj 1, the glyph
						// starts at x 201.
						drawX = (glyphMatrix.brcv - pageOffsetX) * ScaleX + offsetX;
						double targetY = (brgv - (glyphMatrix.brcw - pageOffsetY)) * ScaleY + offsetY + PageOffsetY;
						// Rotation is prepended and translation appended, so the glyph turns about
						// its own origin before moving to its spot; negative qdl turns it the
						// other way.
						if (textMatrix.brcz != 0)
						{
							if (item.brdy.qdl < 0.0)
							{
								graphics.RotateTransform((float)(-textMatrix.brcz), System.Drawing.Drawing2D.MatrixOrder.Prepend);
							}
							else
							{
								graphics.RotateTransform((float)textMatrix.brcz, System.Drawing.Drawing2D.MatrixOrder.Prepend);
							}
						}
						drawX = ImageUtils.DoubleToInt(drawX);
						drawY = ImageUtils.DoubleToInt(targetY);
						graphics.TranslateTransform((float)drawX, (float)drawY, System.Drawing.Drawing2D.MatrixOrder.Append);
						// With qdf 4 to 7 and a page bitmap, the glyph is drawn into the mask
						// instead of onto the page. Its outline, moved to the same spot and scaled
						// by horizontalScale and aspectRatio, is added to clipPath, which then
						// clips every following item.
						if ((item.brdy.qdf == 4.0 || item.brdy.qdf == 5.0 || item.brdy.qdf == 6.0 || item.brdy.qdf == 7.0) && pageBitmap != null)
						{
							Graphics maskGraphics = null;
							if (maskBitmap == null)
							{
								maskBitmap = new Bitmap(pageBitmap.Width, pageBitmap.Height);
								maskGraphics = Graphics.FromImage(maskBitmap);
								maskGraphics.Clear(Color.White);
							}
							else
							{
								maskGraphics = Graphics.FromImage(maskBitmap);
							}
							if (textMatrix.brcz != 0)
							{
								if (item.brdy.qdl < 0.0)
								{
									maskGraphics.RotateTransform((float)(-textMatrix.brcz), System.Drawing.Drawing2D.MatrixOrder.Prepend);
								}
								else
								{
									maskGraphics.RotateTransform((float)textMatrix.brcz, System.Drawing.Drawing2D.MatrixOrder.Prepend);
								}
							}
							maskGraphics.TranslateTransform((float)drawX, (float)drawY, System.Drawing.Drawing2D.MatrixOrder.Append);
							maskGraphics.DrawImage(rendered.qgi, 0, 0);
							maskGraphics.ResetTransform();
							maskGraphics.Dispose();
							PathTransform pathTransform = new PathTransform();
							if (textMatrix.brcz != 0)
							{
								pathTransform.Rotate(textMatrix.brda, System.Drawing.Drawing2D.MatrixOrder.Prepend);
							}
							pathTransform.Translate(drawX, drawY + PageOffsetY, System.Drawing.Drawing2D.MatrixOrder.Append);
							pathTransform.Scale(horizontalScale, aspectRatio, System.Drawing.Drawing2D.MatrixOrder.Prepend);
							if (clipPath == null)
							{
								clipPath = new System.Drawing.Drawing2D.GraphicsPath();
							}
							System.Drawing.Drawing2D.GraphicsPath glyphPath = new vo().Decompose(glyph);
							glyphPath.Transform(pathTransform.ToMatrix());
							if (glyphPath.PointCount > 0)
							{
								clipPath.AddPath(glyphPath, false);
							}
							glyphPath.Dispose();
						}
						else
						{
							try
							{
								// /HYGoThic-Medium glyphs wider than their advance are drawn at
								// the mean of width and bitmap width, so width 8 and a 12 px
								// bitmap draw 10 wide.
								if (item.brea.brev == "/HYGoThic-Medium" && advance < (double)rendered.qgi.Width)
								{
									double glyphWidth = ((double)item.pzf[index] + (double)rendered.qgi.Width) / 2.0;
									graphics.DrawImage(rendered.qgi, 0f, 0f, (float)glyphWidth, rendered.qgi.Height);
								}
								else
								{
									graphics.DrawImage(rendered.qgi, 0, 0);
								}
							}
							catch
							{
							}
						}
						// Resetting after every glyph keeps rotations and translations from adding
						// up across glyphs.
						graphics.ResetTransform();
						rendered.Dispose();
					}
				}
			}
			// After drawing, qdg is passed to psv, and when pzh has one entry per width the matrix
			// also moves by pzh[index], along Y for brfn runs and along X otherwise, with the sign
			// set by whether the diagonal product is negative.
			textMatrix = textMatrix.psv(item.brdy.qdg);
			if (item.pzh != null && item.pzh.Count == item.pzf.Count)
			{
				if (item.brea.brfn)
				{
					if (textMatrix[0, 0] * textMatrix[1, 1] < 0.0)
					{
						textMatrix = textMatrix.psu(0.0, 0.0 - item.pzh[index]);
					}
					else
					{
						textMatrix = textMatrix.psu(0.0, item.pzh[index]);
					}
				}
				else if (textMatrix[0, 0] * textMatrix[1, 1] < 0.0)
				{
					textMatrix = textMatrix.psv(item.pzh[index]);
				}
				else
				{
					textMatrix = textMatrix.psv(0.0 - item.pzh[index]);
				}
			}
		}
		// Only the FontFamily is released; faces stay in fontCache for later runs.
		if (fontFamily != null)
		{
			fontFamily.Dispose();
		}
	}

	/// <summary>
	/// Builds the page body in two passes. Pass one walks the items sorted by pys and draws them
	/// onto a throwaway page bitmap under their clips: text through RenderText, brdw shapes through
	/// DrawShape, while image items record their visible clip bounds by brdx. Pass two walks the
	/// unsorted list: images in the content box are saved once each, vector items are drawn into a
	/// shared canvas flushed as one image, and non-blank text in the box is collected, trimmed to
	/// visible glyphs when needed. Output order is text spans, image markup, then vector markup.
	/// </summary>
	private string BuildPageContentHtml()
	{
		bool includeAll = qyr();
		GetLayoutItems();
		List<LayoutItem> textItems = new List<LayoutItem>();
		List<KeyValuePair<LayoutItem, string>> savedImages = new List<KeyValuePair<LayoutItem, string>>();
		List<LayoutItem> savedVectors = new List<LayoutItem>();
		double left = ContentLeft;
		double right = ContentWidth;
		double bottom = BottomMargin;
		double top = ContentHeight;
		double textBottom = BottomMargin;
		double textTop = ContentHeight;
		// A negative OriginY flips the sign of the text box's bottom and top, matching the shift
		// applied to text positions in pass two.
		if (OriginY < 0.0)
		{
			textBottom = 0.0 - BottomMargin;
			textTop = 0.0 - ContentHeight;
		}
		LayoutItem pendingVector = null;
		Bitmap vectorCanvas = null;
		LayoutItem[] sortedItems = layoutItems.ToArray();
		// Pass one follows pys order; Array.Sort is not stable, so items with equal pys may come
		// out in any order.
		Array.Sort(sortedItems, (LayoutItem first, LayoutItem second) => first.pys.CompareTo(second.pys));
		Region savedClip = null;
		// Nothing drawn on this page bitmap is saved. What pass one keeps is the visible clip
		// bounds of images and the clip path built from qdf 4 to 7 glyphs.
		Bitmap pageBitmap = new Bitmap((int)(brgu * ScaleX), (int)(brgv * ScaleY), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		Graphics pageGraphics = Graphics.FromImage(pageBitmap);
		Dictionary<int, RectangleF> visibleAreas = new Dictionary<int, RectangleF>();
		LayoutEngine.ApplyRenderingHints(pageGraphics, TextQuality, SmoothingQuality, InterpolationQuality);
		for (int index = 0; index < sortedItems.Length; index++)
		{
			LayoutItem item = sortedItems[index];
			if (!includeAll)
			{
				double x = item.bree[2, 0];
				double y = item.bree[2, 1];
				double rotatedX = item.bree[2, 0];
				double rotatedY = item.bree[2, 1];
				double projectedX = ImageUtils.owv(brgw) * y + ImageUtils.oww(brgw) * x;
				double projectedY = ImageUtils.owv(brgw) * x + ImageUtils.oww(brgw) * y;
				if (item.brdv)
				{
					// Unless includeAll holds, an image item is skipped only when both projected
					// coordinates pass the far side of the content box.
					if (projectedX > ContentWidth && projectedY > ContentHeight && item.brdx != -1)
					{
						continue;
					}
				}
				else
				{
					LayoutEngine.rev(brgw, item, ref rotatedX, ref rotatedY);
				}
			}
			// An item with brdy.qdd set discards the accumulated glyph clip path and mask before
			// its own clip is applied.
			if (item.brdy != null && item.brdy.qdd)
			{
				clipPath = null;
				ImageUtils.DisposeAndClear(ref maskBitmap);
			}
			savedClip = pageGraphics.Clip;
			// Items that ApplyClip rejects are not drawn and record no visible area.
			if (!ApplyClip(item, clipPath, pageGraphics))
			{
				continue;
			}
			// VisibleClipBounds is stored per brdx the first time an id is seen and removed the
			// second time, so an id met an odd number of times keeps a crop area and one met an
			// even number of times is saved uncropped.
			if (item.pym)
			{
				if (ImportImages)
				{
					if (!visibleAreas.ContainsKey(item.brdx))
					{
						visibleAreas.Add(item.brdx, pageGraphics.VisibleClipBounds);
					}
					else
					{
						visibleAreas.Remove(item.brdx);
					}
				}
			}
			else if (!item.brdv)
			{
				if (RenderTextObjects)
				{
					RenderText(item, ref pageGraphics, pageBitmap);
				}
			}
			else if (item.brdw)
			{
				if (ExportImages)
				{
					DrawShape(item, ref pageGraphics);
				}
			}
			else if (ImportImages && item.brdk != "/Mask" && item.brdv && item.brdx != -1)
			{
				if (!visibleAreas.ContainsKey(item.brdx))
				{
					visibleAreas.Add(item.brdx, pageGraphics.VisibleClipBounds);
				}
				else
				{
					visibleAreas.Remove(item.brdx);
				}
			}
			RestoreClip(pageGraphics, savedClip);
		}
		for (int index = 0; index < layoutItems.Count; index++)
		{
			LayoutItem item = layoutItems[index];
			if (item.brdv)
			{
				if (item.brdx != -1)
				{
					// An image is saved when importing is on, its translation lies in the content
					// box or includeAll holds, and its id is not yet in qtt (brdj items, by pys)
					// or qts (others, by brdx). SaveImage receives the crop area recorded in pass
					// one when there is one.
					if (ImportImages && (includeAll || (item.bree[2, 0] >= left && item.bree[2, 0] <= right && item.bree[2, 1] >= bottom && item.bree[2, 1] <= top)) && ((item.brdj && !qtt.Contains(item.pys)) || (!item.brdj && !qts.Contains(item.brdx))))
					{
						string imagePath = "";
						imagePath = ((!visibleAreas.ContainsKey(item.brdx)) ? SaveImage(item, ref vectorCanvas, RectangleF.Empty) : SaveImage(item, ref vectorCanvas, visibleAreas[item.brdx]));
						if (imagePath != "")
						{
							if (item.brdj)
							{
								qtt.Add(item.pys);
							}
							else
							{
								qts.Add(item.brdx);
							}
							savedImages.Add(new KeyValuePair<LayoutItem, string>(item, (InlineImages ? "" : "file:///") + imagePath));
						}
					}
				}
				else if (ExportImages)
				{
					// Vector items are drawn onto vectorCanvas without saving, and pendingVector
					// remembers the latest one so the run is flushed under its pys.
					object vectorInfo = null;
					RenderVectorImage(item, true, ref vectorInfo, item.pys, ref vectorCanvas);
					item.Tag = vectorInfo;
					pendingVector = item;
				}
				continue;
			}
			// For unknown and webp output, a text item ends the current vector run and flushes the
			// canvas as one image. Other types flush only once, after the loop, so all their
			// vector items share one image.
			if (pendingVector != null && (imageType == ImageUtils.ImageType.unknown || imageType == ImageUtils.ImageType.webp))
			{
				pendingVector.Tag = null;
				if (RenderVectorImage(null, false, ref pendingVector.Tag, pendingVector.pys, ref vectorCanvas))
				{
					savedVectors.Add(pendingVector);
				}
				pendingVector = null;
			}
			// With a negative OriginY, brgv is added to the Y of the text item's start and end
			// translations.
			if (OriginY < 0.0)
			{
				item.bree[2, 1] = brgv + item.bree.brcw;
				item.bred[2, 1] = brgv + item.bred.brcw;
			}
			// qsc lets every text item through; otherwise its start must lie in the content box.
			// Runs made only of spaces are dropped.
			if (qsc || (item.bree[2, 0] >= left && item.bree[2, 0] <= right && item.bree[2, 1] >= textBottom && item.bree[2, 1] <= textTop))
			{
				bool blank = true;
				string text = item.brdk;
				for (int position = 0; position < text.Length; position++)
				{
					if (text[position] != ' ')
					{
						blank = false;
						break;
					}
				}
				if (!blank)
				{
					if (ExportAsImages)
					{
						textItems.Add(item);
						continue;
					}
					// Trims a run to the box: a glyph is kept when both its start and its advanced
					// end lie inside, bree moves to the first kept glyph and bred to the end of
					// the last. With glyph starts 90, 100 and 110, each 10 wide, left 95 and right
					// 115, only the glyph at 100 is kept; the glyph at 110 ends at 120 and stops
					// the walk with bred at 110.
					if (!includeAll && qsc)
					{
						Matrix3x2 charMatrix = item.bree.pst();
						double rotatedX = item.bree[2, 0];
						double rotatedY = item.bree[2, 1];
						LayoutEngine.rev(brgw, item, ref rotatedX, ref rotatedY);
						bool started = false;
						StringBuilder visibleText = new StringBuilder();
						for (int position = 0; position < item.pzf.Count; position++)
						{
							bool inside = false;
							if (charMatrix[2, 0] >= left && charMatrix[2, 0] <= right && rotatedY >= textBottom && charMatrix[2, 1] <= textTop)
							{
								inside = true;
							}
							else if (started)
							{
								item.bred = charMatrix.pst();
								break;
							}
							Matrix3x2 previous = charMatrix.pst();
							charMatrix = charMatrix.psv(item.pzf[position]);
							if (inside && charMatrix[2, 0] >= left && charMatrix[2, 0] <= right && rotatedY >= textBottom && charMatrix[2, 1] <= textTop)
							{
								if (!started)
								{
									started = true;
									item.bree = previous.pst();
								}
								visibleText.Append(item.brdm[position]);
							}
							else if (started)
							{
								item.bred = previous.pst();
								break;
							}
						}
						if (visibleText.Length > 0)
						{
							item.brdk = visibleText.ToString();
							textItems.Add(item);
						}
					}
					else
					{
						textItems.Add(item);
					}
				}
			}
		}
		if (pendingVector != null)
		{
			pendingVector.Tag = null;
			if (RenderVectorImage(null, false, ref pendingVector.Tag, pendingVector.pys, ref vectorCanvas))
			{
				savedVectors.Add(pendingVector);
			}
		}
		layoutItems.Clear();
		LayoutItem previousItem = null;
		StringBuilder html = new StringBuilder();
		for (int index = 0; index < textItems.Count; index++)
		{
			LayoutItem item = textItems[index];
			// A new span opens whenever qch reports that the item does not continue the previous
			// one, carrying the CSS from rbk, rcb, GetFontFamilyCss, qkc and qkd; items that do
			// continue share the open span.
			if (!item.qch(previousItem, true))
			{
				if (previousItem != null)
				{
					html.AppendLine("</span>");
				}
				html.Append("<span style=\"");
				html.Append(rbk(item));
				html.Append(rcb(item));
				html.Append(GetFontFamilyCss(item.brea));
				html.Append(item.brea.qkc());
				html.Append(item.brea.qkd());
				html.AppendLine("\">");
			}
			RenderItemHtml(ref item, ref previousItem, ref html);
			previousItem = item;
		}
		if (previousItem != null)
		{
			html.AppendLine("</span>");
		}
		if (ImportImages)
		{
			for (int index = 0; index < savedImages.Count; index++)
			{
				LayoutItem imageItem = savedImages[index].Key;
				html.Append(BuildImageMarkupWithPath(imageItem, imageItem.Tag, savedImages[index].Value));
			}
		}
		if (ExportImages)
		{
			for (int index = 0; index < savedVectors.Count; index++)
			{
				LayoutItem vectorItem = savedVectors[index];
				html.Append(BuildImageMarkup(vectorItem, vectorItem.Tag));
			}
		}
		ImageUtils.DisposeAndClear(ref vectorCanvas);
		pageGraphics.Dispose();
		ImageUtils.DisposeAndClear(ref pageBitmap);
		return html.ToString();
	}

	/// <summary>
	/// Builds the imageItems list once. It takes page image items whose translation lies in the
	/// content box, or all of them when qyr() holds. It then adds image items from the appearance
	/// streams of the eleven listed annotation subtypes, kept when the annotation's raw /Rect first
	/// corner lies in the box.
	/// </summary>
	private List<LayoutItem> CollectImages()
	{
		if (imageItems != null)
		{
			return imageItems;
		}
		bool includeAll = qyr();
		double left = ContentLeft;
		double right = ContentWidth;
		double bottom = BottomMargin;
		double top = ContentHeight;
		GetLayoutItems();
		imageItems = new List<LayoutItem>();
		for (int index = 0; index < layoutItems.Count; index++)
		{
			LayoutItem item = layoutItems[index];
			if (item.brdv && item.brdx != -1 && (includeAll || (item.bree.brcv >= left && item.bree.brcv <= right && item.bree.brcw >= bottom && item.bree.brcw <= top)))
			{
				imageItems.Add(item);
			}
		}
		if (qtl != null)
		{
			nw[] annotations = qtl;
			foreach (nw annotation in annotations)
			{
				if (!annotation.nvm("/Text") && !annotation.nvm("/Line") && !annotation.nvm("/Square") && !annotation.nvm("/Circle") && !annotation.nvm("/Polygon") && !annotation.nvm("/PolyLine") && !annotation.nvm("/Underline") && !annotation.nvm("/Squiggly") && !annotation.nvm("/Strikeout") && !annotation.nvm("/Ink") && !annotation.nvm("/FileAttachment"))
				{
					continue;
				}
				string rectText = annotation["/Rect"];
				if (ImageUtils.ovw(rectText))
				{
					rectText = Context.oce(rectText).Trim();
				}
				rectText = rectText.Substring(1, rectText.Length - 2).Trim();
				string[] parts = rectText.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				double x = 0.0;
				double y = 0.0;
				// The lower value of each pair of /Rect coordinates, minus the page origin, is the
				// anchor. It is optionally transformed with ShapeMatrix, BaseMatrix and brgw, and
				// its Y is taken as brgv - y before being passed to qzf.
				if (ImageUtils.oxh(parts[0]) < ImageUtils.oxh(parts[2]))
				{
					x = ImageUtils.oxh(parts[0]) - OriginX;
				}
				else
				{
					x = ImageUtils.oxh(parts[2]) - OriginX;
				}
				if (ImageUtils.oxh(parts[1]) < ImageUtils.oxh(parts[3]))
				{
					y = ImageUtils.oxh(parts[1]) - OriginY;
				}
				else
				{
					y = ImageUtils.oxh(parts[3]) - OriginY;
				}
				if (HasTransform)
				{
					Matrix3x2 position = new Matrix3x2();
					position[2, 0] = x;
					position[2, 1] = y;
					Matrix3x2 transformed = position.Transform(ShapeMatrix, BaseMatrix, brgw);
					x = transformed[2, 0];
					y = transformed[2, 1];
				}
				y = brgv - y;
				string[] rectParts;
				List<LayoutItem> annotationContent = null;
				if (annotation["/AP"] != null)
				{
					rectParts = new string[parts.Length];
					parts.CopyTo(rectParts, 0);
					annotationContent = qzf(annotation, y, x, null);
				}
				else
				{
					rectParts = new string[parts.Length];
					parts.CopyTo(rectParts, 0);
				}
				// Annotations without /AP, or whose appearance yields no items, add nothing.
				if (annotationContent == null || annotationContent.Count <= 0)
				{
					continue;
				}
				foreach (LayoutItem contentItem in annotationContent)
				{
					// Appearance items count as images when brdv is set and they have an id or a
					// pyl bitmap.
					if (contentItem.brdv && (contentItem.brdx >= 0 || contentItem.pyl != null))
					{
						LayoutPoint corner = new LayoutPoint(ImageUtils.oxh(rectParts[0]), ImageUtils.oxh(rectParts[1]));
						if (includeAll || (corner.X >= left && corner.X <= right && corner.Y >= bottom && corner.Y <= top))
						{
							imageItems.Add(contentItem);
						}
					}
				}
			}
		}
		return imageItems;
	}

	public int GetAnnotationCount()
	{
		if (imageItems == null)
		{
			CollectImages();
		}
		return imageItems.Count;
	}

	public void ClearAnnotations()
	{
		imageItems = null;
	}

	/// <summary>
	/// original true returns the decoded pixels at native size; false returns ScaleImage's version,
	/// with the transform's aspect ratio and quarter-turn rotation. index must be below
	/// GetAnnotationCount().
	/// </summary>
	public Bitmap GetAnnotationImage(int index, bool original)
	{
		if (imageItems == null)
		{
			CollectImages();
		}
		if (original)
		{
			return RenderImage(imageItems[index]);
		}
		return ScaleImage(imageItems[index]);
	}

	/// <summary>
	/// Unlike its neighbours this does not build the list, so one of them must have been called
	/// first.
	/// </summary>
	public SectionEntry GetAnnotationStream(int index)
	{
		return imageItems[index].qbo(Context);
	}

	/// <summary>
	/// untransformed gives the rectangle from the start translation to bred's translation in page
	/// units, with zero size when bred is null and negative size when bred lies below or left of
	/// the start. Otherwise the result is the bounding box of rbe's four corners.
	/// </summary>
	public RectangleF GetAnnotationBounds(int index, bool untransformed)
	{
		if (imageItems == null)
		{
			CollectImages();
		}
		LayoutItem item = imageItems[index];
		if (untransformed)
		{
			return new RectangleF((float)item.bree.brcv, (float)item.bree.brcw, (item.bred != null) ? ((float)(item.bred.brcv - item.bree.brcv)) : 0f, (item.bred != null) ? ((float)(item.bred.brcw - item.bree.brcw)) : 0f);
		}
		LayoutPoint[] corners = rbe(item);
		PointF[] points = new PointF[4]
		{
			corners[0].ToPointF(),
			corners[1].ToPointF(),
			corners[2].ToPointF(),
			corners[3].ToPointF()
		};
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath(points, new byte[4] { 0, 1, 1, 1 });
		return path.GetBounds();
	}

	/// <summary>
	/// Resamples the image to the transform's aspect ratio at the decoded resolution: a 400 x 300
	/// image with brcx 200 and brcy 100 gets scale 2 and becomes 400 x 200. With brdp set it is
	/// then turned a quarter turn clockwise (brdq), counter-clockwise (brdr) or half a turn.
	/// </summary>
	private Bitmap ScaleImage(LayoutItem item)
	{
		Bitmap image = RenderImage(item);
		Matrix3x2 transform = item.bree.pst();
		double scale;
		if (image.Width > transform.brcx)
		{
			scale = image.Width / transform.brcx;
		}
		else if (image.Height > transform.brcy)
		{
			scale = image.Height / transform.brcy;
		}
		else
		{
			scale = image.Width / transform.brcx;
		}
		int width = Math.Max(1, ImageUtils.DoubleToInt(transform.brcx * scale));
		int height = Math.Max(1, ImageUtils.DoubleToInt(transform.brcy * scale));
		Bitmap scaled = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		using (Graphics graphics = Graphics.FromImage(scaled))
		{
			LayoutEngine.ApplyRenderingHints(graphics, TextQuality, SmoothingQuality, InterpolationQuality);
			// Only unknown output keeps transparency here; webp gets white, unlike RenderImage.
			if (imageType == ImageUtils.ImageType.unknown)
			{
				graphics.Clear(Color.Transparent);
			}
			else
			{
				graphics.Clear(Color.White);
			}
			graphics.DrawImage(image, new Rectangle(0, 0, width, height));
		}
		ImageUtils.DisposeAndClear(ref image);
		image = scaled;
		if (item.brdp)
		{
			if (item.brdq)
			{
				image.RotateFlip(RotateFlipType.Rotate90FlipNone);
			}
			else if (item.brdr)
			{
				image.RotateFlip(RotateFlipType.Rotate270FlipNone);
			}
			else
			{
				image.RotateFlip(RotateFlipType.Rotate180FlipNone);
			}
		}
		return image;
	}

	/// <summary>
	/// Writes the HTML for one text item. Text fields and checkboxes have their own writers. Type3
	/// glyphs are expanded into their procedures' items: nested text recurses, vectors are saved
	/// one by one and images are saved through qak(). Other runs become one span per run, or with
	/// ExportAsImages one span per non-space glyph.
	/// </summary>
	private void RenderItemHtml(ref LayoutItem item, ref LayoutItem previous, ref StringBuilder html)
	{
		if (item.pyc == FieldKind.TextField)
		{
			RenderTextFieldHtml(ref item, ref html);
			return;
		}
		if (item.pyc == FieldKind.CheckBox)
		{
			RenderCheckBoxHtml(ref item, ref html);
			return;
		}
		if (item.brea.Type == PDFCore.Font.FontType.Type3)
		{
			Matrix3x2 textMatrix = item.bree.pst();
			if (Math.Abs(item.brea.qip[0, 0]) == 1.0 && Math.Abs(item.brea.qip[1, 1]) == 1.0)
			{
				textMatrix = item.brea.qip * textMatrix;
			}
			for (int index = 0; index < Math.Min(item.pzi.Count, item.pzf.Count); index++)
			{
				Matrix3x2 glyphMatrix = textMatrix.pst();
				textMatrix = textMatrix.psv(item.pzf[index]);
				// Codes without a brfa entry still advance the matrix before being skipped.
				if (item.brea.brfa[Convert.ToInt32(item.pzi[index])] == null)
				{
					continue;
				}
				int procedureId = (int)item.brea.brfi[item.brea.brfa[Convert.ToInt32(item.pzi[index])]];
				uo glyphParser = new uo(qth, false, brgw, ShapeMatrix, BaseMatrix, brgv, OriginX, TranslateX, OriginY, TranslateY, ScaleX, ScaleY, PageOffsetY, false);
				nw procedure = new nw("<</Resources <<>>>>");
				procedure.Add((object)"/Contents", (object)$"[{procedureId} 0 obj]");
				Matrix3x2 procedureMatrix = item.bree.pst();
				Matrix3x2 fontMatrix = item.brea.qip.pst();
				Matrix3x2 scaled = fontMatrix;
				scaled[0, 0] = scaled[0, 0] * (item.brdy.qdl * (item.brdy.qdi / 100.0));
				scaled = fontMatrix;
				scaled[1, 1] = scaled[1, 1] * item.brdy.qdl;
				if (Math.Abs(fontMatrix[0, 0]) != 1.0 || Math.Abs(fontMatrix[1, 1]) != 1.0 || fontMatrix[0, 1] != 0.0 || fontMatrix[1, 0] != 0.0)
				{
					procedureMatrix *= fontMatrix;
					procedureMatrix[2, 0] = fontMatrix.brcv + glyphMatrix.brcv;
					procedureMatrix[2, 1] = fontMatrix.brcw + glyphMatrix.brcw;
				}
				else
				{
					procedureMatrix[2, 0] = glyphMatrix.brcv;
					procedureMatrix[2, 1] = glyphMatrix.brcw;
				}
				glyphParser.pnj = true;
				// Unlike RenderText, no callback is passed and the procedure matrix is not
				// converted for page rotation.
				List<LayoutItem> glyphItems = glyphParser.pox(ref procedure, ref Context, false, procedureMatrix, item.brdz.prd, item.brdz.pre, false, null, null);
				LayoutItem previousGlyph = null;
				Bitmap canvas = null;
				foreach (LayoutItem glyphItem in glyphItems)
				{
					LayoutItem current = glyphItem;
					if (!glyphItem.brdv)
					{
						RenderItemHtml(ref current, ref previousGlyph, ref html);
					}
					else if (glyphItem.brdw)
					{
						object vectorInfo = null;
						if (RenderVectorImage(glyphItem, false, ref vectorInfo, glyphItem.pys, ref canvas))
						{
							glyphItem.brdk = BuildImageMarkup(glyphItem, vectorInfo);
							html.Append(glyphItem.brdk);
						}
						// Each vector child is saved as its own image and its canvas released at
						// once.
						ImageUtils.DisposeAndClear(ref canvas);
					}
					else
					{
						LayoutItem imageItem = glyphItem.qak();
						string imagePath = SaveImage(imageItem, ref canvas, RectangleF.Empty);
						if (imagePath != "")
						{
							imageItem.brdk = BuildImageMarkupWithPath(imageItem, imageItem.Tag, imagePath);
							html.Append(imageItem.brdk);
						}
					}
					previousGlyph = current;
				}
			}
			return;
		}
		// brew fonts without /Encoding have every character of brdk passed through qma before
		// output.
		if (item.brea.brew && item.brea.bqwb["/Encoding"] == null)
		{
			StringBuilder decoded = new StringBuilder();
			string text = item.brdk;
			foreach (char character in text)
			{
				decoded.Append(item.brea.qma(character));
			}
			item.brdk = decoded.ToString();
		}
		// z-index 100 + pys places later items above earlier ones and above the class defaults;
		// preserveSpacing adds ImageUtils.owi on top of the owy encoding.
		if (!ExportAsImages)
		{
			html.AppendFormat("<span class=\"text\" style=\"{0}{1}{2}z-index:{3};\">", GetTextTransformCss(item.bree, item, item.bred), rbj(item.bred, item, item.bree), GetTextDecorationCss(item), 100 + item.pys).Append(preserveSpacing ? ImageUtils.owi(ImageUtils.owy(item.brdk)) : ImageUtils.owy(item.brdk))
				.AppendLine("</span>");
			return;
		}
		Matrix3x2 charMatrix = item.bree.pst();
		// Negative qdl mirrors only the X axis here, while RenderText flips both axes.
		if (item.brdy.qdl < 0.0)
		{
			Matrix3x2 mirror = new Matrix3x2();
			mirror[0, 0] = -1.0;
			mirror[1, 1] = 1.0;
			charMatrix = mirror * charMatrix;
		}
		for (int index = 0; index < item.pzf.Count; index++)
		{
			// With qsc, a glyph is written only when both its start and its advanced end lie in
			// the content box.
			bool wasInside = charMatrix[2, 0] >= ContentLeft && charMatrix[2, 0] <= ContentWidth && charMatrix[2, 1] >= BottomMargin && charMatrix[2, 1] <= ContentHeight;
			Matrix3x2 previousMatrix = charMatrix.pst();
			charMatrix = charMatrix.psv(item.pzf[index]);
			if (qsc && !(wasInside && charMatrix[2, 0] >= ContentLeft && charMatrix[2, 0] <= ContentWidth && charMatrix[2, 1] >= BottomMargin && charMatrix[2, 1] <= ContentHeight))
			{
				continue;
			}
			if (item.brdm[index] != ' ')
			{
				html.AppendFormat("<span class=\"text\" style=\"{0}{1}{2}z-index:{3};\">", GetTextTransformCss(previousMatrix, item, charMatrix), rbj(charMatrix, item, previousMatrix), GetTextDecorationCss(item), 100 + item.pys).Append(ImageUtils.owy(item.brdm[index].ToString()))
					.AppendLine("</span>");
			}
		}
	}

	/// <summary>
	/// Writes a positioned checkbox for a checkbox field. The start translation minus the page
	/// origin is optionally transformed, its Y taken as brgv - y, then scaled with the crop offsets
	/// and the CalculateAbacus offsets for the page angle added. The box is checked when pyf is 1,
	/// and the name is escaped with SecurityElement.Escape.
	/// </summary>
	private void RenderCheckBoxHtml(ref LayoutItem item, ref StringBuilder html)
	{
		double x = item.bree.brcv - OriginX;
		double y = item.bree.brcw - OriginY;
		double width = (item.bred.brcv - item.bree.brcv) * ScaleX;
		double height = Math.Abs((item.bred.brcw - item.bree.brcw) * ScaleY);
		if (HasTransform)
		{
			Matrix3x2 position = new Matrix3x2();
			position[2, 0] = x;
			position[2, 1] = y;
			Matrix3x2 transformed = position.Transform(ShapeMatrix, BaseMatrix, brgw);
			x = transformed[2, 0];
			y = transformed[2, 1];
		}
		y = brgv - y;
		// Angles above 90 lose 360 once, so 180 becomes -180 and 270 becomes -90.
		int angle = brgw;
		if (angle > 90)
		{
			angle -= 360;
		}
		double offsetX = CalculateAbacusX(angle, width, height);
		double offsetY = CalculateAbacusY(angle, width, height);
		double left = ScaleX * (x + CropLeft) + offsetX;
		double top = ScaleY * (y + CropTop) + offsetY + PageOffsetY;
		if (qqq || qqr || qqs)
		{
			html.AppendFormat(CultureInfo.InvariantCulture, "<input type=\"checkbox\" class=\"control\"style=\"{0}left:{1:F1}px;top:{2:F1}px;height:{3:F1}px;z-index:{4}\" name=\"{5}\"", GetRotationCss(brgw, width, height), left - 2.0, top, height, 100 + item.pys, SecurityElement.Escape(item.pyd));
			if (item.pyf == 1)
			{
				html.Append(" checked=\"true\"");
			}
			html.AppendLine("/>");
		}
	}

	/// <summary>
	/// Uses the same placement as the checkbox, rounded to one decimal, and a font size of the
	/// height minus 5 with the usual cap. RenderFormsAsText writes the value as a span; otherwise
	/// the Multiline flag gives a textarea and Password an input of type password.
	/// </summary>
	private void RenderTextFieldHtml(ref LayoutItem item, ref StringBuilder html)
	{
		if (!qqn && !qqo && !qqp)
		{
			return;
		}
		double x = item.bree.brcv - OriginX;
		double y = item.bree.brcw - OriginY;
		double width = (item.bred.brcv - item.bree.brcv) * ScaleX;
		double height = Math.Abs((item.bred.brcw - item.bree.brcw) * ScaleY);
		if (HasTransform)
		{
			Matrix3x2 position = new Matrix3x2();
			position[2, 0] = x;
			position[2, 1] = y;
			Matrix3x2 transformed = position.Transform(ShapeMatrix, BaseMatrix, brgw);
			x = transformed[2, 0];
			y = transformed[2, 1];
		}
		y = brgv - y;
		int angle = brgw;
		if (angle > 90)
		{
			angle -= 360;
		}
		double offsetX = CalculateAbacusX(angle, width, height);
		double offsetY = CalculateAbacusY(angle, width, height);
		double left = Math.Round(ScaleX * (x + CropLeft) + offsetX, 1);
		double top = Math.Round(ScaleY * (y + CropTop) + offsetY + PageOffsetY, 1);
		double fontSize = height - 5.0;
		if (fontSize > 12.0 * ScaleY)
		{
			fontSize = 10.0 * ScaleY;
		}
		if (RenderFormsAsText)
		{
			html.AppendFormat(CultureInfo.InvariantCulture, "<span class=\"text\" style=\"{0};font-size:{1:F1}px;left:{2:F1}px;top:{3:F1}px;width:{4:F1}px;height:{5:F1}px;text-align:left;z-index:{6};\">", GetRotationCss(brgw, width, height), fontSize, left, top, width, height, 100 + item.pys).Append(SecurityElement.Escape(item.brdk))
				.Append("</span>");
			return;
		}
		bool multiline = (item.pye & FormFieldFlags.Multiline) != 0;
		bool password = (item.pye & FormFieldFlags.Password) != 0;
		string inputType = (multiline ? "" : (password ? "password" : "text"));
		if (multiline)
		{
			html.AppendFormat(CultureInfo.InvariantCulture, "<textarea class=\"control\" style=\"{0};font-size:{1:F1}px;left:{2:F1}px;top:{3:F1}px;width:{4:F1}px;height:{5:F1}px;z-index:{6};\" name=\"{7}\">", GetRotationCss(brgw, width, height), fontSize, left, top, width, height, 100 + item.pys, SecurityElement.Escape(item.pyd)).Append(SecurityElement.Escape(item.brdk))
				.AppendLine("</textarea>");
		}
		else
		{
			html.AppendFormat(CultureInfo.InvariantCulture, "<input type=\"{8}\" class=\"control\" style=\"{0};font-size:{1:F1}px;left:{2:F1}px;top:{3:F1}px;width:{4:F1}px;height:{5:F1}px;z-index:{6};\" name=\"{7}\" value=\"{9}\" />", GetRotationCss(brgw, width, height), fontSize, left, top, width, height, 100 + item.pys, SecurityElement.Escape(item.pyd), inputType, SecurityElement.Escape(item.brdk))
				.AppendLine();
		}
	}

	/// <summary>
	/// Builds CSS that rotates an element about its top-left corner, paired with a translate. The
	/// angle is reduced by 360 until it is at most 90, and a reduced angle of zero gives no CSS, so
	/// 360 yields nothing. The translate uses the reduced angle, while rotate() and the matrix
	/// filter use the angle as given. 270 reduces to -90 and gives translate(-width, 0); 90 gives
	/// translate(0, -height).
	/// </summary>
	private string GetRotationCss(int rotation, double width, double height)
	{
		if (rotation == 0)
		{
			return "";
		}
		double translateY = 0.0;
		double translateX = 0.0;
		int normalized = rotation;
		for (; normalized > 90; normalized -= 360)
		{
		}
		if (normalized == 0)
		{
			return "";
		}
		double normalizedRadians = (double)normalized * Math.PI / 180.0;
		double radians = (double)rotation * Math.PI / 180.0;
		if (normalized > 0 && normalized <= 90)
		{
			double projected = height * Math.Sin(normalizedRadians);
			translateY = -1.0 * projected * Math.Sin(normalizedRadians);
			translateX = projected * Math.Cos(normalizedRadians);
		}
		if (normalized < 0 && normalized >= -90)
		{
			double projected = -1.0 * width * Math.Sin(normalizedRadians);
			translateX = projected * Math.Sin(normalizedRadians);
			translateY = projected * Math.Cos(normalizedRadians);
		}
		if (normalized < -90 && normalized >= -180)
		{
			double reduced = (180f + normalized) * Math.PI / 180.0;
			double projectedWidth = width * Math.Cos(reduced);
			double diagonal = width * Math.Sin(reduced) + height * Math.Cos(reduced);
			translateY = -1.0 * projectedWidth * Math.Sin(normalizedRadians);
			translateX = projectedWidth * Math.Cos(normalizedRadians);
			translateY += diagonal * Math.Cos(normalizedRadians);
			translateX += diagonal * Math.Sin(normalizedRadians);
		}
		if (normalized < -180 && normalized >= -270)
		{
			double projectedWidth = -1.0 * (width * Math.Cos(normalizedRadians)) + height * Math.Sin(normalizedRadians);
			double projectedHeight = -1.0 * height * Math.Cos(normalizedRadians);
			translateY = -1.0 * projectedWidth * Math.Sin(normalizedRadians);
			translateX = projectedWidth * Math.Cos(normalizedRadians);
			translateY += projectedHeight * Math.Cos(normalizedRadians);
			translateX += projectedHeight * Math.Sin(normalizedRadians);
		}
		string translate = ((int)Math.Round(translateX, 0)) + "px, " + ((int)Math.Round(translateY, 0)) + "px";
		string text = "transform-origin:0px 0px;transform:rotate(" + rotation + "deg) translate(" + translate + ");";
		text = text + "-webkit-transform-origin:0px 0px;-webkit-transform:rotate(" + rotation + "deg) translate(" + translate + ");";
		text = text + "-moz-transform-origin:0px 0px;-moz-transform:rotate(" + rotation + "deg) translate(" + translate + ");";
		text = text + "-o-transform-origin:0px 0px;-o-transform:rotate(" + rotation + "deg) translate(" + translate + ");";
		double m11 = Math.Round(Math.Cos(radians), 12);
		double m12 = -1.0 * Math.Round(Math.Sin(radians), 12);
		double m21 = Math.Round(Math.Sin(radians), 12);
		double m22 = Math.Round(Math.Cos(radians), 12);
		CultureInfo culture = CultureInfo.InvariantCulture;
		return text + "filter:progid:DXImageTransform.Microsoft.Matrix(M11=" + m11.ToString(culture) + ", M12=" + m12.ToString(culture) + ", M21=" + m21.ToString(culture) + ", M22=" + m22.ToString(culture) + ", sizingMethod='auto expand');";
	}

	/// <summary>
	/// Gives text its rotation CSS: the rotation is brcz of the font matrix times start, the length
	/// is the pixel distance from start to end, and the height comes from rcc; qdf 3 adds opacity
	/// 0. Start (0,0) and end (30,40) at scale 1 give length 50. No font or no qip gives an empty
	/// string.
	/// </summary>
	private string GetTextTransformCss(Matrix3x2 start, LayoutItem item, Matrix3x2 end)
	{
		FontInfo font = item.brea;
		if (font == null)
		{
			return string.Empty;
		}
		if (item.brea.qip == null)
		{
			return string.Empty;
		}
		Matrix3x2 fontMatrix = item.brea.qip.pst();
		if (item.brea.brfk > 1.0 && item.brea.brfk < 160.0 && item.brea.Type == PDFCore.Font.FontType.Type3)
		{
			Matrix3x2 scaled = fontMatrix;
			scaled[0, 0] = scaled[0, 0] * 100.0;
			scaled = fontMatrix;
			scaled[1, 1] = scaled[1, 1] * 100.0;
		}
		else if (item.brea.brfk > 160.0)
		{
			Matrix3x2 scaled = fontMatrix;
			scaled[0, 0] = scaled[0, 0] * 1000.0;
			scaled = fontMatrix;
			scaled[1, 1] = scaled[1, 1] * 1000.0;
		}
		Matrix3x2 sized = fontMatrix;
		sized[0, 0] = sized[0, 0] * (item.brdy.qdl * (item.brdy.qdi / 100.0));
		sized = fontMatrix;
		sized[1, 1] = sized[1, 1] * item.brdy.qdl;
		fontMatrix *= start.pst();
		double height = rcc(item);
		double deltaX = (end[2, 0] - start[2, 0]) * ScaleX;
		double deltaY = (end[2, 1] - start[2, 1]) * ScaleY;
		double length = Math.Sqrt(Math.Pow(deltaX, 2.0) + Math.Pow(deltaY, 2.0));
		int rotation = fontMatrix.brcz;
		return ((!(item.brdy.qdf == 3.0)) ? string.Empty : "opacity:0;filter:alpha(opacity=0);") + GetRotationCss(rotation, length, height);
	}

	/// <summary>
	/// string.Format fills the class z-indexes from the constants, with annotation2 at 7, and puts
	/// extraCss last, after every built-in rule; the doubled braces are literal CSS braces. A null
	/// or empty extraCss adds only a blank line.
	/// </summary>
	public static string CreateStylesheet(string extraCss)
	{
		return string.Format("<style>\r\n.page {{ background-color:white; position:relative; z-index:{0}; }}\r\n.vector {{ position:absolute; z-index:{1}; }}\r\n.image {{ position:absolute; z-index:{2}; }}\r\n.text {{ position:absolute; z-index:{3}; opacity:inherit; white-space:nowrap; }}\r\n.annotation {{ position:absolute; z-index:{4}; }}\r\n.control {{ position:absolute; z-index:{5}; }}\r\n.annotation2 {{ position:absolute; z-index:{6}; }}\r\n.dummyimg {{ vertical-align: top; border: none; }}\r\n{7}\r\n</style>", PageZIndex, VectorZIndex, ImageZIndex, TextZIndex, AnnotationZIndex, ControlZIndex, 7, (!string.IsNullOrEmpty(extraCss) ? extraCss : string.Empty));
	}
}
