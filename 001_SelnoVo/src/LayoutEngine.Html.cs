// The page as its HTML renderer reads it. Its items with its filled text fields (qyy), its dictionary (qth) and
// annotations (qtl) with their appearances (qzf), the page's frame (rbe, rbf: corners in points from the page's
// top-left corner) and the CSS of its text (rbk, rcb, rbj, rcc, in pixels: ScaleX and ScaleY), and the switches it
// writes the page with.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

internal partial class LayoutEngine
{
	// the width in pixels that the page is drawn at (brgh) and its pixels per point (brgi)
	internal double brgh;
	internal double brgi;

	// which form controls the HTML page writes (each kind by three switches, as the page holds them): text fields
	// (qqn, qqo, qqp), check boxes (qqq, qqr, qqs), push buttons (qqt, qqu, qqv), radio buttons (qqw, qqx, qqy), list
	// and combo boxes (qqz, qra, qrb)
	internal bool qqn = true, qqo = true, qqp = true, qqq = true, qqr = true, qqs = true, qqt = true, qqu = true, qqv = true;
	internal bool qqw = true, qqx = true, qqy = true, qqz = true, qra = true, qrb = true;

	// two switches that the HTML page's InitializeState sets and nothing here reads
	internal bool qrz;
	internal bool qrw;

	// text that crosses the content area is cut at the glyphs inside it
	internal bool qsc;

	// the images written to the HTML already: by index (qts), and inline ones by their place in the drawing order (qtt)
	internal List<int> qts = new List<int>();
	internal List<int> qtt = new List<int>();

	private nw pageDictionary;
	private nw[] annotations;

	/// <summary>The layout of the page that a page dictionary is (the page with its contents).</summary>
	internal LayoutEngine(nw page, Document document)
		: this(Math.Max(0, Enumerable.Range(0, document.PageCount).FirstOrDefault(index => document.GetPageDictionary(index)["/Contents"] == page["/Contents"])), document)
	{
	}

	/// <summary>The markup of the page's annotations: a layout page writes none (the HTML page writes its fields and
	/// annotations).</summary>
	protected virtual string AnnotationMarkup()
	{
		return "";
	}

	internal nw qth => pageDictionary ?? (pageDictionary = Context.GetPageDictionary(PageIndex));

	/// <summary>The page's annotations, or null when it has none.</summary>
	internal nw[] qtl => annotations ?? (annotations = Context.GetPageAnnotations(PageIndex));

	/// <summary>Whether the content area is the whole page.</summary>
	internal bool qyr()
	{
		return ContentLeft <= 0d && BottomMargin <= 0d && ContentWidth >= brgu && ContentHeight >= brgv;
	}

	/// <summary>The page's items in drawing order (invisible text only with includeHidden; with inArea only those that
	/// reach into the content area; with joinRuns the runs that follow one another on a line are one), then an item
	/// for each of the page's text fields that holds a value: its box from bree (top left) to bred (bottom right).</summary>
	internal List<LayoutItem> qyy(bool includeHidden, bool inArea, bool joinRuns)
	{
		List<LayoutItem> items = qzd(true, true, inArea, item => includeHidden || item.brdv || item.brdy.qdf != 3d);
		if (joinRuns)
		{
			List<LayoutItem> runs = items.Where(item => !item.brdv).ToList();
			List<LayoutItem> joined = qzu(runs, items.Where(item => item.brdv && !item.brdw).ToList(), Enumerable.Range(0, runs.Count).ToList(), null, true);
			items = items.Where(item => item.brdv).Concat(joined).OrderBy(item => item.pys).ToList();
		}
		// the fields come after the page's own items in the drawing order
		int order = items.Count == 0 ? 0 : items.Max(item => item.pys) + 1;
		foreach (FieldEntry field in Context.FormFields.Where(field => field.PageIndex == PageIndex && field.Kind == "Text" && field.Value.Length > 0 && !field.Bounds.IsEmpty))
		{
			double top = OriginY + brgv - field.Bounds.Top;
			items.Add(new LayoutItem
			{
				pyc = FieldKind.TextField,
				pyd = field.Name,
				pye = field.Multiline ? FormFieldFlags.Multiline : FormFieldFlags.None,
				brdk = field.Value,
				bree = new Matrix3x2(1d, 0d, 0d, 1d, field.Bounds.Left, top),
				bred = new Matrix3x2(1d, 0d, 0d, 1d, field.Bounds.Right, top - field.Bounds.Height),
				pys = order
			});
		}
		return items;
	}

	/// <summary>The items of an annotation's normal appearance (the one its /AS names, where it has states), placed on
	/// its rectangle as a PDF's appearance is (its /BBox, through its /Matrix, fitted to the /Rect; the top and left
	/// given are that rectangle's corner as the caller read it).</summary>
	internal List<LayoutItem> qzf(nw annotation, double top, double left, Predicate<LayoutItem> filter)
	{
		nw appearances = Context.oac(annotation["/AP"]);
		int number = Document.ReferenceNumber(appearances?["/N"]);
		nw stream = number < 0 ? null : Context.oab(number);
		if (stream != null && stream["/BBox"] == null)
		{
			number = Document.ReferenceNumber(stream[annotation["/AS"] ?? stream.nvt()]);
			stream = number < 0 ? null : Context.oab(number);
		}
		if (stream == null)
			return new List<LayoutItem>();
		double[] box = ImageUtils.ParseNumbers(stream["/BBox"] ?? "[0 0 1 1]");
		double[] rect = ImageUtils.ParseNumbers(annotation["/Rect"] ?? "[0 0 0 0]");
		double[] m = ImageUtils.ParseNumbers(stream["/Matrix"] ?? "[1 0 0 1 0 0]");
		Matrix3x2 form = new Matrix3x2(m[0], m[1], m[2], m[3], m[4], m[5]);
		double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
		foreach (double[] corner in new[] { new[] { box[0], box[1] }, new[] { box[2], box[1] }, new[] { box[0], box[3] }, new[] { box[2], box[3] } })
		{
			form.Apply(corner[0], corner[1], out double x, out double y);
			minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
			minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
		}
		double sx = maxX > minX ? Math.Abs(rect[2] - rect[0]) / (maxX - minX) : 1d;
		double sy = maxY > minY ? Math.Abs(rect[3] - rect[1]) / (maxY - minY) : 1d;
		Matrix3x2 placed = form * new Matrix3x2(sx, 0d, 0d, sy, Math.Min(rect[0], rect[2]) - minX * sx, Math.Min(rect[1], rect[3]) - minY * sy);
		nw content = new nw("<</Resources <<>>>>");
		content["/Resources"] = stream["/Resources"] ?? "<<>>";
		content["/Contents"] = number + " 0 R";
		uo parser = new uo(qth, false, brgw, ShapeMatrix, BaseMatrix, brgv, OriginX, TranslateX, OriginY, TranslateY, ScaleX, ScaleY, PageOffsetY, false);
		return parser.pox(ref content, ref Context, false, placed, Color.Black, Color.Black, false, qzc, filter);
	}

	/// <summary>The parser's progress, handed on to CancelRequested.</summary>
	internal void qzc(double progress, ref bool cancel)
	{
		CancelRequested?.Invoke(progress, ref cancel);
	}

	/// <summary>A point of the page (PDF space) in pixels from the page's top-left corner, as ParseBoundingBox places it.</summary>
	private PointF PagePoint(double x, double y)
	{
		x -= OriginX;
		y -= OriginY;
		if (HasTransform)
		{
			Matrix3x2 point = new Matrix3x2();
			point[2, 0] = x;
			point[2, 1] = y;
			Matrix3x2 moved = point.Transform(ShapeMatrix, BaseMatrix, brgw);
			x = moved[2, 0];
			y = moved[2, 1];
		}
		return new PointF((float)(ScaleX * (x + CropLeft)), (float)(ScaleY * (brgv - y + CropTop) + PageOffsetY));
	}

	/// <summary>The font size of a text item, as CSS.</summary>
	internal string rbk(LayoutItem item)
	{
		return string.Format(CultureInfo.InvariantCulture, "font-size:{0:F1}px;", rcc(item));
	}

	/// <summary>The height of a text item's font in pixels.</summary>
	internal double rcc(LayoutItem item)
	{
		return item.Size * ScaleY;
	}

	/// <summary>The colour of a text item (its stroke colour where it is only stroked), as CSS.</summary>
	internal string rcb(LayoutItem item)
	{
		Color color = item.brdy.qdf == 1d || item.brdy.qdf == 5d ? item.brdz.pre : item.brdz.prd;
		return string.Format("color:#{0:x2}{1:x2}{2:x2};", color.R, color.G, color.B);
	}

	/// <summary>Where the text from start stands (its top left: the baseline less the font's ascent), as CSS.</summary>
	internal string rbj(Matrix3x2 end, LayoutItem item, Matrix3x2 start)
	{
		PointF origin = PagePoint(start.brcv, start.brcw);
		double ascent = (item.brea.brfk + item.brea.Descent) * Math.Abs(item.brea.qip[1, 1]) * rcc(item);
		return string.Format(CultureInfo.InvariantCulture, "left:{0:F1}px;top:{1:F1}px;", origin.X, origin.Y - ascent);
	}

	/// <summary>The corners of an image item (its top left, top right, bottom right, bottom left) in points from the
	/// page's top-left corner.</summary>
	internal LayoutPoint[] rbe(LayoutItem item)
	{
		double offsetY = ImageUtils.oww(brgw) * OriginY + ImageUtils.owv(brgw) * OriginX;
		double offsetX = ImageUtils.owv(brgw) * OriginY + ImageUtils.oww(brgw) * OriginX;
		LayoutPoint[] corners = { new LayoutPoint(0d, 1d), new LayoutPoint(1d, 1d), new LayoutPoint(1d, 0d), new LayoutPoint(0d, 0d) };
		for (int i = 0; i < corners.Length; i++)
		{
			corners[i] = item.bree.pss(corners[i]);
			corners[i].X -= offsetX;
			corners[i].Y = brgv + offsetY - corners[i].Y;
		}
		return corners;
	}

	/// <summary>The corners of a form field's item (from bree, its top left, to bred) in points from the page's top-left
	/// corner, in rbe's order.</summary>
	internal LayoutPoint[] rbf(LayoutItem item)
	{
		double left = item.bree.brcv - OriginX, right = item.bred.brcv - OriginX;
		double top = brgv - (item.bree.brcw - OriginY), bottom = brgv - (item.bred.brcw - OriginY);
		return new[] { new LayoutPoint(left, top), new LayoutPoint(right, top), new LayoutPoint(right, bottom), new LayoutPoint(left, bottom) };
	}
}
