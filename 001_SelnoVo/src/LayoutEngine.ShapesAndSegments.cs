/*
 * Paints layout shapes onto a GDI+ Graphics surface (shading fills, solid or pattern fills,
 * optional multiply blending, dashed strokes), or collects the bounds of the paths it would paint
 * instead. It also resolves font names and CSS snippets, maps a rectangle string to output
 * coordinates, and reports progress through the CancelRequested delegate, which can abort work
 * with CancelException. NextSegment walks the rows of layout boxes into rectangular ColumnGroup
 * blocks one call at a time. It keeps its cursor in shared fields (CurrentItem, CurrentRow,
 * Segments, Rows), and Rows are filled lazily by BuildColumns. A change of CurrentState resets
 * that cursor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal partial class LayoutEngine : IDisposable
{
	#region cancel
	/// <summary>
	/// Call possible cancellation delegate and cancel if it requests so.
	/// </summary>
	internal void CheckCancellation()
	{
		// The delegate is copied to a local so the null check and the call use the same instance.
		var evt = this.CancelRequested;
		if (evt != null)
		{
			var cancel = false;
			evt(this.currentOffset, ref cancel);
			if (cancel) throw new CancelException();
		}
	}
	#endregion

	#region Track text, doc, and shape reading
	/// <summary>
	/// Up to two attempts are made; any exception other than CancelException ends an attempt, and
	/// null is returned if both fail. Only point runs that the iterator reports with type 1 are
	/// measured, one rectangle per run.
	/// </summary>
	internal RectangleF[] GetSubpathBounds(GraphicsPath path)
	{
		for (var i = 0; i < 2; i++)
		{
			try
			{
				var result = new List<RectangleF>();
				var pi = new GraphicsPathIterator(path);
				pi.Rewind();
				var counter = 0;
				while (true)
				{
					// Cancellation is polled on subpaths 0, 100, 200 and so on, which keeps the
					// delegate cost low on large paths.
					if (counter++ % 100 == 0)
					{
						this.CheckCancellation();
					}

					if (pi.NextSubpath(out var startIndex, out var endIndex, out var boolean) == 0) { break; }

					var pathType = (byte)0;
					if (pi.NextPathType(out pathType, out var s1, out var s2) == 0) { break; }

					if (pathType != 1)
					{
						continue;
					}

					// CopyData fills only the s1..s2 range, so the full-size buffers are trimmed
					// to the returned length before a path is built.
					var points = new PointF[pi.Count];
					var chr = new byte[pi.Count];
					var length = pi.CopyData(ref points, ref chr, s1, s2);
					var ps = new PointF[length];
					var chrs = new byte[length];
					for (var j = 0; j < length; j++)
					{
						ps[j] = points[j];
						chrs[j] = chr[j];
					}
					using (var subpath = new GraphicsPath(ps, chrs))
					{
						result.Add(subpath.GetBounds());
					}
				}
				return result.ToArray();
			}
			catch (CancelException) { throw; }
			catch { }
		}
		return null;
	}

	/// <summary>
	///   
	/// Renders a text shape
	///   
	/// </summary>
	/// <param name="shape">containing painting information</param>	                                
	protected RectangleF[] RenderShape(ref LayoutItem shape, ref Graphics mongot, Bitmap backimage = null)
	{
		// Paints the shape; passing false means nothing is measured.
		return this.RenderShapeCore(ref shape, ref mongot, false, backimage);
	}

	/// <summary>
	/// When getShapeBounds is true, nothing is drawn and the method returns the subpath bounds of
	/// every path it would fill or stroke. Otherwise it paints and returns null. The shading case
	/// is handled first and returns early.
	/// </summary>
	protected RectangleF[] RenderShapeCore(ref LayoutItem shape, ref Graphics mongot, bool getShapeBounds, Bitmap backimage = null)
	{
		if (!getShapeBounds)
		{
			// Rendering hints are only needed when actually painting.
			ApplyRenderingHints(mongot, this.TextQuality, this.SmoothingQuality, this.InterpolationQuality);
		}

		var textshapebounds = new List<RectangleF>();
		if (shape.SoftMask == "shading")
		{
			// Projects OriginX/OriginY onto the axes rotated by brgw degrees. For example, brgw =
			// 90 gives extraSpace ≈ OriginX and extraSpace2 ≈ OriginY, and brgw = 0 gives the
			// reverse.
			double extraSpace = Math.Abs(Math.Cos(ImageUtils.DegreesToRadians(this.brgw))) * this.OriginY +
				Math.Abs(Math.Sin(ImageUtils.DegreesToRadians(this.brgw))) * this.OriginX;
			double extraSpace2 = Math.Abs(Math.Sin(ImageUtils.DegreesToRadians(this.brgw))) * this.OriginY +
				Math.Abs(Math.Cos(ImageUtils.DegreesToRadians(this.brgw))) * this.OriginX;

			GraphicsPath path = null;
			if (shape.brdz.TextPaths.Count > 0)
			{
				// Only the most recently added text path is shaded.
				path = shape.brdz.TextPaths[shape.brdz.TextPaths.Count - 1];
			}
			if (path != null)
			{
				path.FillMode = FillMode.Winding;

				var brush = shape.Shading.GetBrush(shape.bree, this.ScaleX, this.ScaleY, this.brgv, extraSpace2, extraSpace, shape.brdz.pre.A);
				// With no brush the method returns null, even in bounds mode.
				if (brush == null) return null;
				if (shape.Shading.ClipRegion != null)
				{
					if (getShapeBounds)
					{
						textshapebounds.AddRange(this.GetSubpathBounds(path));
					}
					else
					{
						try
						{
							// The background brush covers the whole path first. The shading brush
							// is then limited to the clip region intersected with the current
							// clip, and the previous clip is restored afterwards.
							mongot.FillPath(shape.Shading.BackgroundBrush, path);
							Region _curr = mongot.Clip;
							mongot.SetClip(shape.Shading.ClipRegion, CombineMode.Intersect);
							mongot.FillPath(brush, path);
							mongot.Clip = _curr;
						}
						catch (OverflowException)
						{
						}
					}
				}
				else
				{
					if (getShapeBounds)
					{
						textshapebounds.AddRange(this.GetSubpathBounds(path));
					}
					else
					{
						// Tensor patch shadings are not filled here.
						if (shape.Shading.Type != ShadingDefinition.BlendMode.TensorPatch) mongot.FillPath(brush, path);
					}
				}
			}

			if (getShapeBounds)
			{
				return textshapebounds.ToArray();
			}
			return null;
		}

		// The built geometry supplies TextFillPath and OutlinePath and is disposed at the end of
		// the method.
		var shapeUnit = ShadingGeometry.Build(ref shape, this.OriginX, this.TranslateX, this.OriginY, this.TranslateY, this.ScaleX, this.ScaleY, this.brgv, this.brgw, this.PageOffsetY);

		var c = shape.brdz.prd;
		var cc = shape.brdz.pre;
		if (this.InvertColors)
		{
			// XOR with 0xffffff flips the RGB channels and keeps alpha, e.g. FF102030 becomes
			// FFEFDFCF.
			c = Color.FromArgb(c.ToArgb() ^ 0xffffff);
			cc = Color.FromArgb(cc.ToArgb() ^ 0xffffff);
		}
		// Either fill flag enables filling. The flag chosen decides the fill mode below.
		var isFilling = ((shape.PaintMode & ImageUtils.PaintFlags.EvenOddFill) == ImageUtils.PaintFlags.EvenOddFill ||
						 (shape.PaintMode & ImageUtils.PaintFlags.Fill) == ImageUtils.PaintFlags.Fill);

		if (isFilling)
		{
			if (getShapeBounds)
			{
				textshapebounds.AddRange(this.GetSubpathBounds(shapeUnit.TextFillPath));
			}
			else
			{
				Brush brush = null;
				if (ImageUtils.StartsWithOrdinal(shape.brdz.FillPattern, "/Pattern"))
				{
					// Substring(8) drops the eight-character "/Pattern" prefix. A remaining id of
					// one character or less falls back to a solid colour.
					var patternDefID = shape.brdz.FillPattern.Substring(8);
					if (patternDefID.Length > 1)
					{
						var pattern = new PatternPainter(patternDefID, this.Context, shape.bree, this);
						brush = pattern.scn(c, cc);
					}
					else
					{
						brush = new SolidBrush(c);
					}
				}
				else
				{
					// This is a white fill with black stroke-and-fill, no text scaling or rise,
					// and a five-point fill path. When the first text path's rounded bounds equal
					// or contain the fill path's bounds, the method returns before filling or
					// stroking.
					if (c.Name == "ffffffff" && shape.brdz.StrokeAndFill && shape.brdz.pre.Name == "ff000000" && shape.brdz.TextScaleX == 1d && shape.brdz.TextScaleY == 1d && shape.brdz.Rise == 0 && shape.brdz.TextPaths.Count > 0 && shapeUnit.TextFillPath.PointCount == 5)
					{
						var _r1 = Rectangle.Round(shape.brdz.TextPaths[0].GetBounds());
						var _r2 = Rectangle.Round(shapeUnit.TextFillPath.GetBounds());

						if (_r1 == _r2 || _r1.Contains(_r2))
						{
							return null;
						}
					}
					brush = new SolidBrush(c);
				}

				// Even-odd maps to GDI+ Alternate, nonzero to Winding.
				if ((shape.PaintMode & ImageUtils.PaintFlags.EvenOddFill) == ImageUtils.PaintFlags.EvenOddFill)
				{
					shapeUnit.TextFillPath.FillMode = FillMode.Alternate;
				}
				else
				{
					shapeUnit.TextFillPath.FillMode = FillMode.Winding;
				}
				try
				{
					// Multiply blending: the background under the path bounds is cropped, and the
					// path is shifted into crop coordinates and painted on an empty bitmap. The
					// result is multiplied with the crop and drawn back at the crop origin.
					if (backimage != null && shape.brdz.BlendMode == PDFCore.Rendering.PDFBlendModes.Multiply)
					{
						var r = shapeUnit.TextFillPath.GetBounds();
						var rect2 = new RectangleF(r.X, r.Y, r.Width, r.Height);
						// Negative origins are clamped to 0 and the width shrinks by the overshoot,
						// e.g. X = -5, Width = 20 becomes X = 0, Width = 15.
						if (r.X < 0) { rect2.X = 0; rect2.Width += r.X; }
						if (r.Y < 0) { rect2.Y = 0; rect2.Height += r.Y; }

						Bitmap bilde = backimage.Clone(rect2, backimage.PixelFormat);
						Bitmap shbild = new Bitmap(bilde.Width, bilde.Height);
						Matrix m = new Matrix(); m.Translate(-rect2.X, -rect2.Y);
						// Transform changes TextFillPath in place, which only matters because the
						// geometry is disposed right after painting.
						shapeUnit.TextFillPath.Transform(m);
						using (Graphics g = Graphics.FromImage(shbild))
						{
							g.FillPath(brush, shapeUnit.TextFillPath);
						}
						Bitmap comb = ImageBlender.Multiply(shbild, bilde);

						mongot.DrawImage(comb, rect2.X, rect2.Y);
						ImageUtils.DisposeAndClear(ref shbild);
						ImageUtils.DisposeAndClear(ref bilde);
						ImageUtils.DisposeAndClear(ref comb);
					}
					else
						mongot.FillPath(brush, shapeUnit.TextFillPath);
				}
				catch (OverflowException overflow)
				{
					// A GDI+ overflow while filling is reported as a parsing error. Other
					// exceptions propagate, and the brush is then not disposed.
					throw new PdfSyntaxException("Parsing Error", overflow);
				}
				catch (Exception)
				{
					throw;
				}
				brush.Dispose();
			}
		}
		// draw the outline of the path with given Color and Width
		var isStroking = ((shape.PaintMode & ImageUtils.PaintFlags.Stroke) == ImageUtils.PaintFlags.Stroke);

		if (isStroking)
		{
			if (getShapeBounds)
			{
				textshapebounds.AddRange(this.GetSubpathBounds(shapeUnit.OutlinePath));
			}
			else
			{
				// Width is LineWidth × StrokeScale × the mean of brcx and brcy. For example, 2 × 1
				// × (1.5 + 0.5) / 2 = 2.
				var effectiveBrushWidth = shape.brdz.LineWidth * this.StrokeScale * (shape.bree.brcx + shape.bree.brcy) / 2;
				var pen = new Pen(cc, (float)effectiveBrushWidth);
				// Cap styles 0, 1 and 2 map to flat, round and square. Other values keep the Pen
				// defaults.
				switch (shape.brdz.CapStyle)
				{
					case 0:
						pen.StartCap = LineCap.Flat;
						pen.EndCap = LineCap.Flat;
						pen.DashCap = DashCap.Flat;
						break;
					case 1:
						pen.StartCap = LineCap.Round;
						pen.DashCap = DashCap.Round;
						pen.EndCap = LineCap.Round;
						break;
					case 2:
						pen.StartCap = LineCap.Square;
						pen.EndCap = LineCap.Square;
						pen.DashCap = DashCap.Flat;
						break;
				}

				switch (shape.brdz.JoinStyle)
				{
					case 0:
						// A MiterLimit of -1 selects a plain miter. Otherwise the limit is scaled
						// by the mean scale, e.g. 10 with ScaleX 2 and ScaleY 3 gives 25.
						if (shape.brdz.MiterLimit != -1)
						{
							pen.LineJoin = LineJoin.MiterClipped;
							pen.MiterLimit = (float)(shape.brdz.MiterLimit * (this.ScaleX + this.ScaleY) / 2);
						}
						else
						{
							pen.LineJoin = LineJoin.Miter;
						}
						break;
					case 1:
						pen.LineJoin = LineJoin.Round;
						break;
					case 2:
						pen.LineJoin = LineJoin.Bevel;
						// Bevel joins also force flat start and end caps, overriding the cap
						// choice above.
						pen.EndCap = LineCap.Flat;
						pen.StartCap = LineCap.Flat;
						break;
				}

				// All DashArray entries but the last are dash/gap lengths, and the last is the
				// phase. GDI+ dash lengths are multiples of the pen width, so each is divided by
				// the line width, with widths under 0.6 replaced by 0.511. For example, {3, 2, 0}
				// at width 1 gives pattern {3, 2} and offset 0.
				if ((shape.brdz.DashArray != null) && (shape.brdz.DashArray.Length > 1))
				{
					pen.DashStyle = DashStyle.Custom;

					var pa = shape.brdz.DashArray;
					var dashArray = new float[pa.Length - 1];
					var deviceDash = (float)shape.brdz.LineWidth;
					if (deviceDash < 0.6f)
						deviceDash = 0.511f;
					for (var i = 0; i < dashArray.Length; i++)
					{
						dashArray[i] = pa[i] / deviceDash;
					}

					pen.DashOffset = pa[pa.Length - 1] / deviceDash;

					// A zero-length first dash in a two-entry pattern takes the gap length, e.g.
					// {0, 4} becomes {4, 4}.
					if (dashArray[0] == 0.0f && dashArray.Length == 2)
						dashArray[0] = dashArray[1] * 1.0f; // hairline

					// GDI+ alternates dash and gap, so an odd-length pattern is repeated once,
					// e.g. {3} becomes {3, 3} and {1, 2, 3} becomes {1, 2, 3, 1, 2, 3}.
					if (dashArray.Length % 2 == 1)
					{
						var temparray = new float[dashArray.Length * 2];
						Array.Copy(dashArray, 0, temparray, 0, dashArray.Length);
						Array.Copy(dashArray, 0, temparray, dashArray.Length, dashArray.Length);
						dashArray = temparray;
					}
					pen.DashPattern = dashArray;
				}
				else
				{
					// draw a solid line
					pen.DashPattern = new float[2] { 16600000, 0.0001f };
					// Setting Solid after assigning the pattern leaves the pen drawing a
					// continuous line.
					pen.DashStyle = DashStyle.Solid;
				}

				try
				{
					// Drawing errors are ignored, but the pen is still released in finally.
					mongot.DrawPath(pen, shapeUnit.OutlinePath);
				}
				catch { }
				finally
				{
					pen.Dispose();
				}
			}
		}
		// Both paths are released here. The return value follows the same rule as the shading
		// branch.
		shapeUnit.Dispose();
		return getShapeBounds ? textshapebounds.ToArray() : null;
	}

	/// <summary>
	/// Returns {x, y, width, height} in output units. The input is either a numeric string with at
	/// least four numbers or an index string naming a font.
	/// </summary>
	internal double[] ParseBoundingBox(string widthAndHeigth)
	{
		// An index string is replaced by that font's bounding-box string with accents removed and
		// the ends trimmed.
		if (ImageUtils.TryParseIndex(widthAndHeigth, out var fontIndex))
		{
			var s = ImageUtils.RemoveAccents(this.Context.GetFont(fontIndex).BoundingBox).Trim();
			widthAndHeigth = s;
		}

		var corners = ImageUtils.ParseNumbers(widthAndHeigth);

		// The rectangle is written by two corners (an annotation's /Rect): its left, bottom, width and height; an index
		// string is first resolved to the font's bounding box.
		var widths = new[] { Math.Min(corners[0], corners[2]), Math.Min(corners[1], corners[3]), Math.Abs(corners[2] - corners[0]), Math.Abs(corners[3] - corners[1]) };
		// width and curheight hold the left and bottom positions here, not sizes. For corners "10
		// 20 110 70", widths is {10, 20, 100, 50}, so fh = 100 × ScaleX and fv = 50 × ScaleY.
		var width = widths[0] - this.OriginX;
		var fh = widths[2] * this.ScaleX;
		var curheight = widths[1] - this.OriginY;
		var fv = widths[3] * this.ScaleY;

		// The point is placed in the translation row of a matrix so Transform moves it by
		// ShapeMatrix, BaseMatrix and brgw.
		if (this.HasTransform)
		{
			var p = new Matrix3x2();
			p[2, 0] = width;
			p[2, 1] = curheight;

			var res = p.Transform(this.ShapeMatrix, this.BaseMatrix, this.brgw);

			width = res[2, 0];
			curheight = res[2, 1];
		}
		// The vertical axis is flipped against brgv.
		curheight = this.brgv - curheight;

		var AdditionalRotationInt = this.brgw;
		// Angles above 90 are shifted by -360, e.g. 270 becomes -90, before the offset helpers use
		// them.
		if (AdditionalRotationInt > 90) AdditionalRotationInt -= 360;

		var xabac = this.CalculateAbacusX(AdditionalRotationInt, fh, fv);
		var yabac = this.CalculateAbacusY(AdditionalRotationInt, fh, fv);

		// Both coordinates are cropped, scaled and shifted by the rotation offsets. The vertical
		// one also gets PageOffsetY.
		width = this.ScaleX * (width + this.CropLeft) + xabac;

		curheight = this.ScaleY * (curheight + this.CropTop) + yabac + this.PageOffsetY;

		return new double[] { width, curheight, fh, fv };
	}

	/// <summary>
	/// Leading slashes are removed and the "#20" escape becomes a space. With StripSubsetPrefix,
	/// everything up to the first '+' is dropped, e.g. "ABCDEF+Arial" becomes "Arial".
	/// </summary>
	public string ResolveFontName(FontInfo aText)
	{
		var name = aText.Name;

		if (name != null)
		{
			name = name.TrimStart('/');
			name = name.Replace("#20", " ");
		}

		if (this.StripSubsetPrefix)
		{
			var _indx = name?.IndexOf('+') ?? -1;

			if (_indx != -1) { name = name.Substring(_indx + 1); }
		}

		string fname = null;

		// A cache miss with StripSubsetPrefix returns the stripped name without substitution or
		// caching. Otherwise the substitute name is looked up and cached under the cleaned name.
		if (name != null) { fname = (string)this.FontNameCache[name]; }
		if (fname == null)
		{
			if (this.StripSubsetPrefix) return name;
			fname = aText.GetSubstituteName();
			if (name != null) this.FontNameCache[name] = fname;
		}

		return fname;
	}

	public string GetFontFamilyCss(FontInfo aText)
	{
		// The resolved name is inserted between single quotes as given.
		return "font-family:'" + this.ResolveFontName(aText) + "';";
	}

	public string GetTextDecorationCss(LayoutItem mText)
	{
		// The result is "", "text-decoration:underline", "text-decoration: line-through" (with a
		// leading space), or "text-decoration:underline line-through".
		var s = "";

		if (mText.Underline) s = "underline";

		if (mText.StrikeThrough) s += " line-through";

		if (s != null && s.Length > 0) s = "text-decoration:" + s;

		return s;
	}

	/// <summary>
	/// Each HighQuality setting picks the better GDI+ mode. Any other value picks the fastest one.
	/// </summary>
	public static void ApplyRenderingHints(Graphics g2, ColorSpace textQuality, ColorSpace smoothingQuality, ColorSpace interpolationQuality)
	{
		var g = g2;

		g.CompositingMode = CompositingMode.SourceOver; // i.e. not over write

		g.CompositingQuality = CompositingQuality.HighQuality;

		g.PixelOffsetMode = PixelOffsetMode.HighQuality;
		g.TextRenderingHint = textQuality == ColorSpace.HighQuality ?
			System.Drawing.Text.TextRenderingHint.ClearTypeGridFit
			: System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;

		g.SmoothingMode = smoothingQuality == ColorSpace.HighQuality ?
			SmoothingMode.HighQuality
			: SmoothingMode.HighSpeed;

		g.InterpolationMode = interpolationQuality == ColorSpace.HighQuality ?
			InterpolationMode.HighQualityBicubic
			: InterpolationMode.NearestNeighbor;
	}

	/// <summary>
	/// Adds a to the offset, capped at b, then lets the delegate cancel. For example, 95 + 10 with
	/// b = 100 reports 100.
	/// </summary>
	internal void AdvancePosition(double a, double b)
	{
		this.currentOffset = this.currentOffset + a;
		if (this.currentOffset > b)
			this.currentOffset = b;
		if (this.CancelRequested != null)
		{
			var cancel = false;
			this.CancelRequested(this.currentOffset, ref cancel);
			if (cancel)
			{
				throw new CancelException();
			}
		}
	}

	/// <summary>
	/// Sets the offset absolutely, without capping, before the cancellation check.
	/// </summary>
	internal void SetPosition(double w)
	{
		this.currentOffset = w;
		if (this.CancelRequested != null)
		{
			var cancel = false;
			this.CancelRequested(this.currentOffset, ref cancel);
			if (cancel)
			{
				throw new CancelException();
			}
		}
	}

	/// <summary>
	/// 
	/// Extract the next block of text rows
	/// 
	/// </summary>
	/// <returns>next extracted block</returns>
	public ColumnGroup NextSegment(bool copyData)
	{
		// A mode change drops the cursor and any cached groups so the new mode starts from the
		// beginning.
		if (this.CurrentState != this.PreviousState)
		{
			this.CurrentItem = -1;
			this.CurrentRow = -1;
			if (this.Segments != null)
			{
				this.Segments.Clear();
				this.Segments = null;
			}
			this.PreviousState = this.CurrentState;
		}

		// In line-breaking mode, groups are built once on the first call, handed out one per call,
		// and cleared after the last. The call after that returns null, and the next call rebuilds
		// them.
		if (this.CurrentState == DetectionMode.LineBreaking)
		{
			if (this.Segments != null && this.CurrentItem >= this.Segments.Count - 1)
			{
				this.Segments.Clear();
				this.Segments = null;
				this.CurrentItem = -1;
				return null;
			}
			if (this.CurrentItem == -1)
			{
				if (this.Segments != null)
				{
					this.Segments.Clear();
					this.Segments = null;
					this.CurrentItem = -1;
				}
				this.Segments = LineBreaker.BuildGroups(this, this.Context, this.ContentLeft, this.BottomMargin, this.ContentWidth, this.ContentHeight, this.ColumnCount, this.MinItems, this.GridSpacing, this.IsNested);
				if (this.Segments == null || this.Segments.Count == 0)
				{
					if (this.Segments != null)
					{
						this.Segments.Clear();
						this.Segments = null;
					}
					this.CurrentItem = -1;
					return null;
				}
				this.CurrentItem = 0;
			}
			else
			{
				this.CurrentItem++;
			}
			return this.Segments[this.CurrentItem];
		}

		// Other modes read Rows, built lazily on the first call.
		if (this.Rows == null || this.Rows.Count == 0)
		{
			this.BuildColumns();
		}

		// Past the last row, the cursor resets and null is returned, so the following call starts
		// again from the top.
		if (this.Rows == null || this.CurrentRow >= this.Rows.Count - 1)
		{
			this.CurrentRow = -1;
			return null;
		}

		var texts = new double[5];
		var start = -1;
		var stop = -1;
		var done = false;
		var loop = false;
		var nonWhiteBlocks = 0;
		// Each pass starts at the first row after CurrentRow that has at least MinItems boxes. It
		// then extends stop while consecutive rows overlap or merge, and repeats from the new
		// position until a block spans enough rows.
		do
		{
			start = -1;
			stop = -1;

			var currentLine = 0;
			var lines = this.Rows.Count;
			stop = this.CurrentRow;

			for (var i = this.CurrentRow + 1; i < lines; i++)
			{
				if (stop >= lines - 1) break;

				stop++;

				if (start == -1)
				{
					if (this.Rows[i].Count >= Math.Max(0, this.MinItems))
					{
						start = stop;
					}
				}
				else
				{
					var curLine = this.Rows[stop];

					loop = true;
					if (stop >= this.CurrentRow + 1 && stop < lines - 1)
					{
						// The block ends after this row unless it overlaps the next one. The last
						// row always ends it.
						loop = !this.LinesOverlap(stop, stop + 1, this.Tolerance);
					}

					if (curLine.Count >= Math.Max(0, this.MinItems))
					{
						currentLine = 0;
					}
					else if (this.GridSpacing > 0 && this.Output == LayoutMode2.GridRows)
					{
						currentLine += 1;
						if (currentLine <= this.GridSpacing)
							continue;
						break;
					}
					else if (this.Output != LayoutMode2.GridRows)
					{
						if (start > -1 && stop > -1 && stop < lines)
						{
							if (this.CellGrid == null)
							{
								this.BuildCellGrid(true);
							}
							while (stop < lines)
							{
								var canMerge = this.CanMergeRows(stop - 1, stop);
								var overlapping = this.RowsOverlap(stop - 1, stop, this.Tolerance);
								if (canMerge & overlapping)
								{
									stop++;
									nonWhiteBlocks++;
								}
								else
								{
									stop--;
									loop = true;
									break;
								}
							}
						}
					}
					else
					{
						// In GridRows mode without spacing, a short row is excluded and the block
						// ends at the previous row.
						stop = stop - 1;
						break;
					}

					if (loop) break;
				}
			}

			if (stop > lines - 1)
				stop--;

			// The cursor moves past this block so the next call continues after it.
			this.CurrentRow = stop;

			// Merged rows do not count toward the span. For example, ColumnCount 3, start 4, stop
			// 6 and nonWhiteBlocks 0 gives 2 ≥ 2, so the block is accepted.
			done = start > -1 && stop > -1 && (Math.Max(0, this.ColumnCount - 1) <= stop - start - nonWhiteBlocks);

		} while (!done && (this.CurrentRow < this.Rows.Count - 1));

		// If no block qualifies before the rows run out, null is returned with the cursor on the
		// last row.
		if (!done) return null;

		var tl_line_visual_text = this.Rows[start];
		var last_line_visual_text = this.Rows[stop];

		// The start row's first box gives bqzf and bqzi, and the stop row's last box gives bqzg
		// and bqzh.
		for (var i = 0; i < tl_line_visual_text.Count; i++)
		{
			var t = tl_line_visual_text[i];
			if (t != null)
			{
				texts[0] = t.bqzf;
				texts[1] = t.bqzi;
				break;
			}
		}

		for (var i = last_line_visual_text.Count - 1; i >= 0; i--)
		{
			var t = last_line_visual_text[i];
			if (t != null)
			{
				texts[2] = t.bqzg;
				texts[3] = t.bqzh;
				break;
			}
		}

		// seek the leftmost and rightmost text in the block
		var max_xd_ld = texts[0];
		var min_xd_rd = texts[2];
		// Only the first and last non-null box of each row is checked, widening texts[0] to the
		// smallest bqzf and texts[2] to the largest bqzg.
		for (var k = start; k <= stop; k++)
		{
			var _line = this.Rows[k];
			for (var l = 0; l < _line.Count; l++)
			{
				var t = _line[l];
				if (t == null) continue;
				if (max_xd_ld > t.bqzf)
				{
					max_xd_ld = t.bqzf;
				}
				break;
			}
			for (var l = _line.Count - 1; l >= 0; l--)
			{
				var t = _line[l];
				if (t == null) continue;
				if (min_xd_rd < t.bqzg)
				{
					min_xd_rd = t.bqzg;
				}
				break;
			}
		}
		texts[0] = max_xd_ld;
		texts[2] = min_xd_rd;

		// texts[1] and texts[3] are swapped before the bounds are transformed.
		var t0 = texts[1];

		texts[1] = texts[3];
		texts[3] = t0;

		// With copyData, rotation is skipped and FinishBounds gets true. Otherwise the bounds are
		// also rotated.
		if (copyData)
		{
			texts = this.FinishBounds(this.TransformBounds(texts), true);
		}
		else
		{
			texts = this.FinishBounds(this.RotateBounds(this.TransformBounds(texts)), false);
		}
		// The finished bounds are converted from edges to position and size.
		float w = (float)texts[0]; float h = (float)texts[1]; float r = (float)texts[2] - w; float b = (float)texts[3] - h;

		return new ColumnGroup(new RectangleF(w, h, r, b), null);
	}

	/// <summary>
	/// Returns true when any box pair from the two rows satisfies SegmentsIntersect. The break only
	/// leaves the inner loop, which does not change the result.
	/// </summary>
	private bool LinesOverlap(int first, int second, int tolerance)
	{
		var result = false;
		var upper = this.Rows[first];
		var lower = this.Rows[second];
		for (var i = 0; i < upper.Count; i++)
		{
			var a = upper[i];
			for (var j = 0; j < lower.Count; j++)
			{
				if (this.SegmentsIntersect(a, lower[j], tolerance))
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns false when CurrentLine is empty or null, when the second row is beyond CellRowCount,
	/// or when the second row has more cells. The first row's cell count bounds both loops.
	/// </summary>
	private bool RowsOverlap(int first, int second, int tolerance)
	{
		var result = false;
		if (this.CurrentLine == null || this.CurrentLine.Count == 0)
		{
			return result;
		}
		if (second > this.CellRowCount - 1)
		{
			return result;
		}
		var cellCount = this.GetRowCellCount(first);
		if (this.GetRowCellCount(second) > cellCount)
		{
			return false;
		}
		var separated = true;
		for (var i = 0; i < cellCount; i++)
		{
			var cell = this.rdz(first, i);
			if (cell == null) continue;
			var box = cell.pwl;
			for (var j = 0; j < cellCount; j++)
			{
				var other = this.rdz(second, j);
				if (other != null)
				{
					if (this.SegmentsIntersect(box, other.pwl, tolerance))
					{
						separated = false;
						break;
					}
				}
			}
		}
		return !separated;
	}

	/// <summary>
	/// A tolerance of 0 always counts as overlap. For example, upper bqzh 100 and bqzk 12 with
	/// tolerance 2 give a threshold of 76, so a lower bqzi of 80 overlaps.
	/// </summary>
	private bool SegmentsIntersect(LayoutBox upper, LayoutBox lower, int tolerance)
	{
		if (tolerance == 0)
		{
			return true;
		}
		return lower.bqzi > upper.bqzh - upper.bqzk * tolerance;
	}

	/// <summary>
	/// Rebuilds Rows from rdv/rdw/ras, using a running index across rows and an empty LayoutBox for
	/// each null so row lengths match. The widest row (the first on ties) sets the column count,
	/// and each ColumnStarts entry is the smallest bqzf in that column. With zero rows, it returns
	/// false and leaves Rows unchanged.
	/// </summary>
	private bool BuildColumns()
	{
		this.ColumnStarts.Clear();
		var rowCount = this.rdv();
		if (rowCount == 0)
		{
			return false;
		}

		if (this.Rows == null)
		{
			this.Rows = new List<List<LayoutBox>>();
		}
		else
		{
			this.Rows.Clear();
		}

		var index = 0;
		for (var row = 0; row < rowCount; row++)
		{
			var itemCount = this.rdw(row);
			var boxes = new List<LayoutBox>();
			for (var item = 0; item < itemCount; item++)
			{
				var box = this.ras(row, item, index);
				if (box == null)
				{
					box = new LayoutBox();
				}
				boxes.Add(box);
			}
			this.Rows.Add(boxes);
			index += itemCount;
		}

		var widestRow = -1;
		var widestCount = 0;
		for (var row = 0; row < this.Rows.Count; row++)
		{
			var boxes = this.Rows[row];
			if (widestCount < boxes.Count)
			{
				widestRow = row;
				widestCount = boxes.Count;
			}
		}

		var columns = new List<LayoutBox>();
		if (widestRow > -1)
		{
			foreach (var box in this.Rows[widestRow])
			{
				columns.Add(box);
			}
		}

		var columnTotal = columns.Count;
		for (var column = 0; column < columnTotal; column++)
		{
			var left = double.MaxValue;
			foreach (var boxes in this.Rows)
			{
				if (column <= boxes.Count - 1 && boxes[column].bqzf < left)
				{
					left = boxes[column].bqzf;
				}
			}
			this.ColumnStarts.Add(left);
		}
		return this.Rows.Count > 0;
	}

	public ColumnGroup NextWordSegment()
	{
		// Both wrappers request copyData, so they skip rotation.
		return this.NextSegment(true);
	}

	public ColumnGroup NextLineSegment()
	{
		return this.NextSegment(true);
	}

	public ColumnGroup RestartSegments(bool copyData)
	{
		// Only CurrentRow is reset. CurrentItem and Segments, used in line-breaking mode, are left
		// as they are.
		this.CurrentRow = -1;
		return this.NextSegment(copyData);
	}
	#endregion
}
