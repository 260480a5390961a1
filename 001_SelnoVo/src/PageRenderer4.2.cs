// The HTML and image side of PageRenderer4 (the SDK family's CssPage and HtmlPageRenderer), written from its callers
// (HtmlExtractor; XmlExtractor and JSONExtractor for the page's images) over the layout stage's page. PageRenderer4.cs
// holds the renderer's own drawing of glyphs, images, vectors, annotations and form widgets, which needs the PDF
// SDK's font engine and object model; it is not in the build yet, and when it comes in the two halves are joined.
//
// A page is a "page" block of its size (scaled to PageWidth pixels); each composed text run of the layout (a cell)
// is a span placed absolutely at its box, with its font, size, style and colour (with ExportAsImages each glyph is
// placed on its own); the form's fields on the page are inputs (or text, RenderFormsAsText), and the page's images
// are img elements, embedded as data (InlineImages) or saved beside the output file. Coordinates: the layout's
// boxes are in points from the page's top-left corner.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

internal partial class PageRenderer4 : LayoutEngine
{
	public bool ExportAsImages;

	public bool RenderFormsAsText;

	public bool InlineImages;

	// the text's order in the HTML: down each column in turn, else along each row
	internal bool ExtractColumnByColumn;

	// images wider or taller than they stand on the page are resampled to that size (HtmlExtractor's OptimizeImages)
	public bool ApplyRotation = true;

	// kept as HtmlExtractor sets them; the layout stage has no descendant fonts nor hidden text chunks
	public bool UseDescendantFonts;

	public bool RepeatHidingTextChunks;

	// HtmlExtractor's settings (SetupExtractor)
	internal bool AddBoldItalicTags = true;
	internal bool AddFontTags = true;
	internal bool ImportImages;
	internal bool ExportImages;
	internal bool DetectHyperLinksAllowed = true;
	internal bool ExtractShadowLikeText = true;
	internal bool ExtractAnnotations = true;
	internal double AdditionalHeightSpacePlaceholderFactor = 1.2d;
	internal int PageWidth = 1024;
	// kept as HtmlExtractor sets them; the spans keep each run where it stands
	internal bool DetectSuperAndSubScriptAllowed;
	internal bool IncreaseTextBlockHeight;
	internal bool MergePartiallyOverlappingColumns;

	private string outputFile = "";
	private RectangleF imageRegion = RectangleF.Empty;
	private List<EntryRecord> pageImages;

	private PageRenderer4(int pageNumber, Document document, ImageUtils.ImageType outputType)
		: base(pageNumber, document)
	{
		imageType = outputType;
	}

	internal double Width => brgu;

	internal double Height => brgv;

	public static PageRenderer4[] CreatePageRenderers(Document document, ImageUtils.ImageType outputType)
	{
		return Enumerable.Range(0, document.PageCount).Select(page => CreatePageRenderer(page, document, outputType)).ToArray();
	}

	public static PageRenderer4 CreatePageRenderer(int pageNumber, Document document, ImageUtils.ImageType outputType)
	{
		return new PageRenderer4(pageNumber, document, outputType);
	}

	/// <summary>Where the HTML goes: images saved as files go to a folder beside it.</summary>
	internal void SetDefaultOutputFilePath(string fileName)
	{
		outputFile = fileName ?? "";
	}

	/// <summary>The page as HTML: with inline styles (the HTML-with-CSS output carries no style sheet), or with the
	/// classes of CreateStylesheet.</summary>
	public virtual string RenderPageHtml(int pageIndex)
	{
		return RenderPageHtml(pageIndex, false);
	}

	internal string RenderPageHtml(int pageIndex, bool inlineStyles)
	{
		double scale = PageWidth > 0 && brgu > 0 ? PageWidth / brgu : 1d;
		var html = new StringBuilder();
		html.AppendLine($"<!-- page {pageIndex + 1} begin -->");
		html.AppendFormat(CultureInfo.InvariantCulture, "<div class=\"page\" style=\"{0}width:{1:F1}px;height:{2:F1}px;\">",
			inlineStyles ? "position:relative;background-color:white;" : "", brgu * scale, brgv * scale).AppendLine();
		string placed = inlineStyles ? "position:absolute;white-space:nowrap;" : "";
		List<CellEntry> cells = GridCells();
		foreach (CellEntry cell in cells)
		{
			LayoutItem item = cell.pwk;
			if (!ExtractShadowLikeText && cells.Any(other => other != cell && item.qda(other.pwk)))
				continue;
			string text = GetCellText(cell);
			if (string.IsNullOrEmpty(text))
				continue;
			string style = TextStyle(item, scale);
			if (!ExportAsImages)
			{
				html.AppendFormat(CultureInfo.InvariantCulture, "<span class=\"text\" style=\"{0}left:{1:F1}px;top:{2:F1}px;{3}\">{4}</span>",
					placed, cell.pwl.bqzf * scale, cell.pwl.bqzi * scale, style, Markup(item, text)).AppendLine();
				continue;
			}
			// each glyph at its own place along the run
			double left = cell.pwl.bqzf;
			for (int i = 0; i < item.brdk.Length; i++)
			{
				if (!char.IsWhiteSpace(item.brdk[i]))
					html.AppendFormat(CultureInfo.InvariantCulture, "<span class=\"text\" style=\"{0}left:{1:F1}px;top:{2:F1}px;{3}\">{4}</span>",
						placed, left * scale, cell.pwl.bqzi * scale, style, Markup(item, item.brdk[i].ToString())).AppendLine();
				left += (i < item.pzf.Count ? item.pzf[i] : 0d) * item.Scale;
			}
		}
		if (ExtractAnnotations)
			AppendFields(html, scale, placed);
		if (ImportImages || ExportImages)
			AppendImages(html, pageIndex, scale, inlineStyles ? "position:absolute;" : "");
		html.AppendLine("</div>").AppendLine($"<!-- page {pageIndex + 1} end -->").AppendLine("<p></p>");
		return html.ToString();
	}

	// the page's cells as the layout's grid holds them, row by row, or column by column (ExtractColumnByColumn)
	private List<CellEntry> GridCells()
	{
		BuildCellGrid(false);
		int rows = CellRowCount, columns = rows == 0 ? 0 : Enumerable.Range(0, rows).Max(GetRowCellCount);
		var cells = new List<CellEntry>();
		for (int outer = 0; outer < (ExtractColumnByColumn ? columns : rows); outer++)
			for (int inner = 0; inner < (ExtractColumnByColumn ? rows : columns); inner++)
				cells.Add(ExtractColumnByColumn ? (inner < rows ? rdz(inner, outer) : null) : rdz(outer, inner));
		return cells.Where(cell => cell != null).Distinct().ToList();
	}

	private string TextStyle(LayoutItem item, double scale)
	{
		var style = new StringBuilder();
		if (AddFontTags)
		{
			style.Append(GetFontFamilyCss(item.brea));
			style.AppendFormat(CultureInfo.InvariantCulture, "font-size:{0:F1}px;line-height:{1:F2};", item.Size * scale, AdditionalHeightSpacePlaceholderFactor);
			if (item.brea.Bold)
				style.Append("font-weight:bold;");
			if (item.brea.Italic)
				style.Append("font-style:italic;");
		}
		Color color = item.brdz.prd;
		if (color.A > 0 && color.ToArgb() != Color.Black.ToArgb())
			style.AppendFormat("color:#{0:x2}{1:x2}{2:x2};", color.R, color.G, color.B);
		string decoration = GetTextDecorationCss(item);
		if (decoration.Length > 0)
			style.Append(decoration).Append(';');
		return style.ToString();
	}

	// the text, escaped, with its links and its bold and italic tags
	private string Markup(LayoutItem item, string text)
	{
		string markup = WebUtility.HtmlEncode(text);
		if (DetectHyperLinksAllowed)
			markup = Regex.Replace(markup, @"\b(?:https?://|www\.)[^\s<]+", match => "<a href=\"" + (match.Value.StartsWith("www.") ? "http://" : "") + match.Value + "\">" + match.Value + "</a>");
		if (AddBoldItalicTags && item.brea.Italic)
			markup = "<i>" + markup + "</i>";
		if (AddBoldItalicTags && item.brea.Bold)
			markup = "<b>" + markup + "</b>";
		return markup;
	}

	// the form's fields whose widgets stand on this page
	private void AppendFields(StringBuilder html, double scale, string placed)
	{
		foreach (FieldEntry field in Context.FormFields.Where(field => field.PageIndex == PageIndex && !field.Bounds.IsEmpty))
		{
			string box = string.Format(CultureInfo.InvariantCulture, "{0}left:{1:F1}px;top:{2:F1}px;width:{3:F1}px;height:{4:F1}px;",
				placed, field.Bounds.Left * scale, field.Bounds.Top * scale, field.Bounds.Width * scale, field.Bounds.Height * scale);
			string value = WebUtility.HtmlEncode(field.Value);
			if (RenderFormsAsText)
				html.AppendFormat("<span class=\"text\" style=\"{0}\">{1}</span>", box, value).AppendLine();
			else if (field.Kind == "Checkbox" || field.Kind == "Checkboxes")
				html.AppendFormat("<input type=\"checkbox\" class=\"control\" style=\"{0}\" name=\"{1}\"{2}/>", box, WebUtility.HtmlEncode(field.Name), field.Value.Length > 0 && field.Value != "Off" ? " checked=\"true\"" : "").AppendLine();
			else if (field.Multiline)
				html.AppendFormat("<textarea class=\"control\" style=\"{0}\" name=\"{1}\">{2}</textarea>", box, WebUtility.HtmlEncode(field.Name), value).AppendLine();
			else
				html.AppendFormat("<input type=\"text\" class=\"control\" style=\"{0}\" name=\"{1}\" value=\"{2}\" />", box, WebUtility.HtmlEncode(field.Name), value).AppendLine();
		}
	}

	// the page's images, as data or as files in a folder beside the output ("name_files/img-page-n.ext")
	private void AppendImages(StringBuilder html, int pageIndex, double scale, string placed)
	{
		string folder = outputFile.Length > 0 ? Path.Combine(Path.GetDirectoryName(Path.GetFullPath(outputFile)) ?? "", Path.GetFileNameWithoutExtension(outputFile) + "_files") : "";
		for (int i = 0; i < GetAnnotationCount(); i++)
		{
			RectangleF bounds = GetAnnotationBounds(i, false);
			string source;
			using (Bitmap image = GetAnnotationImage(i, !ApplyRotation))
			{
				if (!InlineImages && folder.Length == 0)
					continue;
				if (InlineImages)
				{
					using (var stream = new MemoryStream())
					{
						image.Save(stream, OutputFormat);
						source = "data:image/" + Extension + ";base64," + Convert.ToBase64String(stream.ToArray());
					}
				}
				else
				{
					Directory.CreateDirectory(folder);
					string name = string.Format(CultureInfo.InvariantCulture, "img-{0}-{1}.{2}", pageIndex, i, Extension);
					image.Save(Path.Combine(folder, name), OutputFormat);
					source = Path.GetFileName(folder) + "/" + name;
				}
			}
			html.AppendFormat(CultureInfo.InvariantCulture, "<img class=\"image\" style=\"{0}left:{1:F1}px;top:{2:F1}px;width:{3:F1}px;height:{4:F1}px;\" src=\"{5}\" />",
				placed, bounds.Left * scale, bounds.Top * scale, bounds.Width * scale, bounds.Height * scale, source).AppendLine();
		}
	}

	private ImageFormat OutputFormat => imageType == ImageUtils.ImageType.bmp ? ImageFormat.Bmp : imageType == ImageUtils.ImageType.jpg ? ImageFormat.Jpeg : imageType == ImageUtils.ImageType.gif ? ImageFormat.Gif : ImageFormat.Png;

	private string Extension => imageType == ImageUtils.ImageType.jpg ? "jpeg" : imageType.ToString();

	// the page's images (XmlExtractor and the JSON extractor read them): all of them, or those that reach into the
	// region set by SetResolution
	internal void SetResolution(double left, double top, double width, double height)
	{
		imageRegion = new RectangleF((float)left, (float)top, (float)width, (float)height);
		pageImages = null;
	}

	internal void SetResolution()
	{
		imageRegion = RectangleF.Empty;
		pageImages = null;
	}

	private List<EntryRecord> PageImages
	{
		get
		{
			if (pageImages == null)
				pageImages = Context.Images.Where(image => image.PageIndex == PageIndex && !image.IsMask
					&& (imageRegion.IsEmpty || imageRegion.IntersectsWith(RectangleF.FromLTRB(image.Left, image.Top, image.Right, image.Bottom)))).ToList();
			return pageImages;
		}
	}

	public int GetAnnotationCount()
	{
		return PageImages.Count;
	}

	public void ClearAnnotations()
	{
		pageImages = null;
	}

	/// <summary>The image as the page holds it (original), or at the size it stands on the page when that is smaller.</summary>
	public Bitmap GetAnnotationImage(int index, bool original)
	{
		EntryRecord record = PageImages[index];
		Bitmap image;
		using (var stream = new MemoryStream())
		{
			record.Save(stream);
			stream.Position = 0;
			using (Image decoded = Image.FromStream(stream))
				image = new Bitmap(decoded);
		}
		int width = (int)Math.Ceiling(record.Right - record.Left), height = (int)Math.Ceiling(record.Bottom - record.Top);
		if (original || width <= 0 || height <= 0 || (width >= image.Width && height >= image.Height))
			return image;
		using (image)
			return new Bitmap(image, Math.Min(width, image.Width), Math.Min(height, image.Height));
	}

	/// <summary>Where the image stands, in points from the page's top-left corner.</summary>
	public RectangleF GetAnnotationBounds(int index, bool untransformed)
	{
		EntryRecord record = PageImages[index];
		return RectangleF.FromLTRB(record.Left, record.Top, record.Right, record.Bottom);
	}

	public static string CreateStylesheet(string extraCss)
	{
		return string.Format("<style>\r\n.page {{ background-color:white; position:relative; z-index:{0}; }}\r\n.vector {{ position:absolute; z-index:{1}; }}\r\n.image {{ position:absolute; z-index:{2}; }}\r\n.text {{ position:absolute; z-index:{3}; opacity:inherit; white-space:nowrap; }}\r\n.annotation {{ position:absolute; z-index:{4}; }}\r\n.control {{ position:absolute; z-index:{5}; }}\r\n.annotation2 {{ position:absolute; z-index:{6}; }}\r\n.dummyimg {{ vertical-align: top; border: none; }}\r\n{7}\r\n</style>", PageZIndex, VectorZIndex, ImageZIndex, TextZIndex, AnnotationZIndex, ControlZIndex, 7, (!string.IsNullOrEmpty(extraCss) ? extraCss : string.Empty));
	}

	private const int ControlZIndex = 10;

	private const int AnnotationZIndex = 5;

	private const int TextZIndex = 3;

	private const int ImageZIndex = 2;

	private const int VectorZIndex = 1;

	private const int PageZIndex = 0;
}
