/*
 * Turns rendered item shapes into ruling spans and then maps table cells onto a grid of slots.
 * BuildSpans fills CurrentLine, VerticalLines and MinorHorizontalLines from item rectangles, extra
 * line lists and fixed-grid regions, then sorts, prunes and joins them. It returns early once both
 * CurrentLine and VerticalLines exist, so it builds the spans only the first time. BuildCellGrid
 * derives column start positions in a way chosen by CurrentState and BalanceColumns, places each
 * row's cells into CellGrid through ral, and checks the placed count against Cells.Count.
 * HasCommonBorders, behind CanMergeRows and CanMergeColumns, reads CellGrid and consults
 * CurrentLine spans only when they exist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

internal partial class LayoutEngine : IDisposable
{
	/// <summary>
	/// Builds the span lists once, then sorts, prunes and joins them. A span's Tag is an object
	/// array whose slot 1 is read as a Color and slot 2 as a LayoutItem or null. Every span added
	/// here or through the Extra lists must keep that layout, or the merge steps and the colour
	/// checks in HasCommonBorders fail on the casts.
	/// </summary>
	protected void BuildSpans(bool rebuild,
							  List<LayoutItem> items
							 )
	{
		// Both lists are created together further down, so a second call keeps the spans from the
		// first call instead of rebuilding them.
		if (CurrentLine != null && VerticalLines != null)
		{
			return;
		}

		// halfWidth and halfHeight are half of brgu and brgv, floored at 1. For example, brgu 600
		// gives 300, and brgu 1 gives 1. A horizontal span whose bqzk reaches halfHeight goes to
		// MinorHorizontalLines instead of CurrentLine. A vertical span whose bqzj reaches
		// halfWidth is split into two edges.
		double width = brgu;
		double height = brgv;

		// thickness limits for vertical and horizontal spans
		var halfWidth = Math.Max(1d,
								 width / 2d
								);

		var halfHeight = Math.Max(1d,
								  height / 2d
								 );

		// Creating these lists here is what sets up the early return above for later calls.
		CurrentLine = new List<LayoutBox>();
		VerticalLines = new List<LayoutBox>();
		MinorHorizontalLines = new List<LayoutBox>();
		MinorVerticalLines = new List<LayoutBox>();

		double minSpanLength;
		int index;
		LayoutItem item;
		Graphics graphics;
		RectangleF[] rects;

		for (index = 0;
			 index < items.Count;
			 index++
			)
		{
			// Cancellation is polled at index 0, 200, 400 and so on, not on every item.
			if (index % 200 == 0)
			{
				CheckCancellation();
			}

			item = items[index];

			if (!item.brdv || !item.brdw)
			{
				// not visible
				continue;
			}

			graphics = null;
			// Only shape rectangles are wanted here, so no Graphics is passed. An item that yields
			// no rectangles contributes no spans.
			rects = RenderShapeCore(ref item,
									ref graphics,
									true,
									null
								   );

			if (rects == null || rects.Length == 0)
			{
				continue;
			}

			// When the item carries clip paths, its rectangles are first joined into one bounds
			// box, floored at 0.1 in bqzk and bqzj. If oyg for that box and any single path
			// returns below 1, the whole item is skipped, not just one rectangle.
			if (item.brdz.pqw.Count > 0)
			{
				bool clipped = false;
				LayoutBox bounds = ImageUtils.pcp(rects);

				// apply minimum metrics
				if (bounds.bqzk < 0.1f)
				{
					bounds.bqzk = 0.1f;
				}

				if (bounds.bqzj < 0.1f)
				{
					bounds.bqzj = 0.1f;
				}

				foreach (GraphicsPath path in item.brdz.pqw)
				{
					if (ImageUtils.oyg(bounds.bqzl,
									   path.GetBounds()
									  )
						< 1d)
					{
						clipped = true;
						break;
					}
				}

				if (clipped)
				{
					continue;
				}
			}

			foreach (RectangleF rect in rects)
			{
				bool insideContainer = false;

				// In the six strict modes, a rectangle lying inside any Container item is not
				// turned into a span. Every container is checked against every rectangle.
				if (Kind == ImageMode.StrictColumns
					|| Kind == ImageMode.StrictRows
					|| Kind == ImageMode.StrictCells
					|| Kind == ImageMode.Strict
					|| Kind == ImageMode.StrictText
					|| Kind == ImageMode.StrictGrid
				   ) // search is strict
				{
					// in strict, skip inside containers
					foreach (LayoutItem other in items)
					{
						if (other.pyc != FieldKind.Container)
						{
							continue;
						}

						RectangleF containerRect = rad(other,
													   false
													  ).bqzl;

						// Inflating by 0.5 on each side grows the container by 1 in each
						// direction, so a rectangle lying exactly on its edge still counts as
						// contained.
						containerRect.Inflate(0.5f,
											  0.5f
											 );

						if (containerRect.Contains(rect))
						{
							insideContainer = true;
							break;
						}
					}
				}

				if (insideContainer)
				{
					continue;
				}

				LayoutBox span = new LayoutBox(rect);

				// The 0.1 floor keeps every span at a nonzero extent before it is classified and
				// merged.
				if (span.bqzk < 0.1f)
				{
					span.bqzk = 0.1f;
				}

				if (span.bqzj < 0.1f)
				{
					span.bqzj = 0.1f;
				}

				span.Tag = new object[]
						   {
							   item.pys,
							   item.brdz.prd,
							   item,
							   false
						   };

				// The threshold is brgu times ToleranceRatio over 100. For example, brgu 600 with
				// ToleranceRatio 2 gives 12.
				var threshold = GetSnapThreshold();

				// The two tests are independent, so a rectangle exceeding the threshold in both
				// bqzj and bqzk is added as a horizontal span and also as a vertical one.
				if (span.bqzj > threshold)
				{
					// horizontal
					if (span.bqzk < halfHeight)
					{
						CurrentLine.Add(span);
					}
					else
					{
						MinorHorizontalLines.Add(span);
					}
				}

				if (span.bqzk > threshold)
				{
					// vertical
					if (CurrentState != DetectionMode.Clustered)
					{
						if (span.bqzj < halfWidth)
						{
							VerticalLines.Add(span);
						}
						else
						{
							// Divide this block in two pieces
							LayoutBox leftEdge = new LayoutBox(span);
							// The leftEdge copy keeps its bqzf and gets bqzj 1. The rightEdge copy
							// moves its bqzf to 1 below bqzg and also gets bqzj 1, so only the two
							// outer edges of the block survive.
							leftEdge.bqzj = 1d;
							leftEdge.Tag = new object[]
										   {
											   item.pys,
											   item.brdz.prd,
											   item,
											   false
										   };

							VerticalLines.Add(leftEdge);

							LayoutBox rightEdge = new LayoutBox(span);
							rightEdge.bqzf = rightEdge.bqzg - 1d;
							rightEdge.bqzj = 1d;
							rightEdge.Tag = new object[]
											{
												item.pys,
												item.brdz.prd,
												item,
												false
											};

							VerticalLines.Add(rightEdge);
						}
					}
				}
			}
		}

		// Extra spans skip the threshold classification but still go through the pruning and
		// merging below.
		if (ExtraHorizontalLines != null)
		{
			CurrentLine.AddRange(ExtraHorizontalLines);
		}

		if (ExtraVerticalLines != null)
		{
			VerticalLines.AddRange(ExtraVerticalLines);
		}

		// In FixedGrid mode, each cell region from LineBreaker.BuildGroups adds one vertical span
		// with bqzj 0.1 and one horizontal span with bqzk 0.1, both tagged black.
		if (CurrentState == DetectionMode.FixedGrid)
		{
			// fixed tables
			foreach (ColumnGroup group in LineBreaker.BuildGroups(this,
														   Context,
														   ContentLeft,
														   BottomMargin,
														   ContentWidth,
														   ContentHeight,
														   ColumnCount,
														   MinItems,
														   GridSpacing,
														   IsNested
														  )
				)
			{
				foreach (RectangleF[] column in group.CellRegions)
				{
					foreach (RectangleF cellRect in column
							)
					{
						// set vertical lines
						LayoutBox verticalLine = new LayoutBox(cellRect);

						// thin lines
						verticalLine.bqzj = 0.1d;

						// A null item in slot 2 is read by the merge steps as having no clip
						// paths, so these spans can be joined with neighbours of the same colour.
						verticalLine.Tag = new object[]
										   {
											   -1,
											   Color.Black,
											   null,
											   false
										   };

						VerticalLines.Add(verticalLine);

						// set horizontal lines
						LayoutBox horizontalLine = new LayoutBox(cellRect);

						// thin lines
						horizontalLine.bqzk = 0.1d;

						horizontalLine.Tag = new object[]
											 {
												 -1,
												 Color.Black,
												 null,
												 false
											 };

						CurrentLine.Add(horizontalLine);
					}
				}
			}
		}

		CheckCancellation();

		// Horizontal spans whose bqzj ends up below this threshold are dropped after merging.
		minSpanLength = GetSnapThreshold();


		// remove span blocks overlapping on Y axis
		if (VerticalLines != null)
		{
			// After sorting, a span is removed if it stretches from OriginX to at least width, or
			// if pgb with the next span returns true. RemoveAt leaves position unchanged, so the
			// following span is then compared with its new neighbour.
			VerticalLines.Sort(new SpanOrderComparer());

			int position = 0;

			while (position < VerticalLines.Count - 1)
			{
				var current = VerticalLines[position];

				if (current.bqzf <= OriginX && current.bqzg >= width
					|| VerticalLines[position].pgb(VerticalLines[position + 1])
				   )
				{
					VerticalLines.RemoveAt(position);
				}
				else
				{
					++position;
				}
			}
		}

		// add extra horizontal spans to fill table larger than 1 page
		if (!double.IsNaN(brgp) && !double.IsNaN(brgq))
		{
			// brgq is clamped to at least 1, and written back, so the loop below always advances
			// and ends.
			brgq = Math.Max(1d,
							brgq
						   );

			// For example, height 800, ContentHeight 700, brgp 20, BottomMargin 50 and brgq 100
			// give spans at 120, 220 and so on up to 720, since 820 is not below 750. That is
			// seven spans, and they are then deduplicated and merged with the rest.
			for (double top = height - ContentHeight + brgp;
				 top < height - BottomMargin;
				 top += brgq
				)
			{
				CurrentLine.Add(new LayoutBox(ContentLeft,
											  top,
											  ContentWidth,
											  top + 1d
											 )
								{
									Tag = new object[]
										  {
											  -1,
											  Color.Black,
											  null,
											  false
										  }
								}
							   );
			}
		}


		#region remove spans overlapping on X axis

		CheckCancellation();

		if (MinorVerticalLines != null)
		{
			MinorVerticalLines.Sort(new SpanOrderComparer());

			int position = 0;

			while (position < MinorVerticalLines.Count - 1)
			{
				var current = MinorVerticalLines[position];

				if (current.bqzf <= OriginX && current.bqzg >= width
					|| MinorVerticalLines[position].pgb(MinorVerticalLines[position + 1])
				   )
				{
					MinorVerticalLines.RemoveAt(position);
				}
				else
				{
					++position;
				}
			}
		}

		if (CurrentLine != null)
		{
			CurrentLine.Sort(new SpanPositionComparer());

			int position = 0;

			while (position < CurrentLine.Count - 1)
			{
				var current = CurrentLine[position];

				// Horizontal lists use the same pruning as the vertical ones, but they compare
				// bqzi with OriginX and bqzh with height, and sort with SpanPositionComparer.
				if (current.bqzi <= OriginX && current.bqzh >= height
					|| CurrentLine[position].pgb(CurrentLine[position + 1])
				   )
				{
					CurrentLine.RemoveAt(position);
				}
				else
				{
					++position;
				}
			}
		}

		CheckCancellation();

		if (MinorHorizontalLines != null)
		{
			MinorHorizontalLines.Sort(new SpanPositionComparer());

			int position = 0;

			while (position < MinorHorizontalLines.Count - 1)
			{
				var current = MinorHorizontalLines[position];

				if (current.bqzi <= OriginX && current.bqzh >= height
					|| MinorHorizontalLines[position].pgb(MinorHorizontalLines[position + 1])
				   )
				{
					MinorHorizontalLines.RemoveAt(position);
				}
				else
				{
					++position;
				}
			}
		}

		#endregion remove spans overlapping on X axis

		List<LayoutBox> merged;
		LayoutBox previous;

		if (VerticalLines != null)
		{
			VerticalLines.Sort(new SpanOrderComparer());

			#region combine vertical spans

			merged = new List<LayoutBox>();
			previous = null;

			// Consecutive vertical spans are folded together when oxe with tolerance 1 returns 0
			// for their bqzf and for their bqzj, when one span's bqzh lies within 1 of the next
			// span's bqzi, and when their tag colours are equal.
			foreach (LayoutBox span in VerticalLines)
			{
				if (previous == null)
				{
					previous = span;
				}
				else if (ImageUtils.oxe(previous.bqzf,
										span.bqzf,
										1d
									   ) == 0
						 && Math.Abs(previous.bqzh
									 - span.bqzi
									)
						 < 1d
						 && ImageUtils.oxe(previous.bqzj,
										   span.bqzj,
										   1d
										  ) == 0
						 && (Color) ((object[]) previous.Tag)[1] == (Color) ((object[]) span.Tag)[1]
						)
				{
					// Joining through pgw is allowed only when neither tagged item has a clip path
					// list. A non-null but empty list still blocks the join.
					if (((LayoutItem) ((object[]) previous.Tag)[2])?.brdz.pqw == null
						&& ((LayoutItem) ((object[]) span.Tag)[2])?.brdz.pqw == null
					   )
					{
						previous = previous.pgw(span,
												false
											   );
					}
					else
					{
						merged.Add(previous);
						previous = span;
					}
				}
				else
				{
					merged.Add(previous);
					previous = span;
				}
			}

			if (previous != null)
			{
				merged.Add(previous);
			}

			VerticalLines.Clear();

			foreach (LayoutBox span in merged)
			{
				// After joining, vertical spans need a bqzk of at least 5. Horizontal spans are
				// instead held to the snap threshold.
				if (span.bqzk >= 5d)
				{
					VerticalLines.Add(span);
				}
			}
			VerticalLines.Sort(new SpanOrderComparer());

			#endregion combine vertical spans
		}

		CheckCancellation();

		if (CurrentLine != null)
		{
			CurrentLine.Sort(new SpanPositionComparer());

			#region combine horizontal spans

			List<LayoutBox> combined = new List<LayoutBox>();

			LayoutBox pending = null;

			// The mirror of the vertical pass: it matches bqzi and bqzk, requires one span's bqzg
			// to lie within 1 of the next span's bqzf, and checks the same colour and clip path
			// conditions.
			foreach (LayoutBox span in CurrentLine)
			{
				if (pending == null)
				{
					pending = span;
				}
				else if (ImageUtils.oxe(pending.bqzi,
										span.bqzi,
										1d
									   ) == 0
						 && Math.Abs(pending.bqzg
									 - span.bqzf
									)
						 < 1d
						 && ImageUtils.oxe(pending.bqzk,
										   span.bqzk,
										   1d
										  ) == 0
						 && (Color) ((object[]) pending.Tag)[1] == (Color) ((object[]) span.Tag)[1]
						)
				{
					if (((LayoutItem) ((object[]) pending.Tag)[2])?.brdz.pqw == null
						&& ((LayoutItem) ((object[]) span.Tag)[2])?.brdz.pqw == null
					   )
					{
						pending = pending.pgw(span,
											  false
											 );
					}
					else
					{
						combined.Add(pending);

						pending = span;
					}
				}
				else
				{
					combined.Add(pending);

					pending = span;
				}
			}

			if (pending != null)
			{
				combined.Add(pending);
			}

			CurrentLine.Clear();

			// With the example threshold of 12, a joined horizontal span whose bqzj is 11.5 is
			// dropped.
			foreach (LayoutBox span in combined)
			{
				// remove small spans
				if (span.bqzj >= minSpanLength)
				{
					CurrentLine.Add(span);
				}
			}

			CurrentLine.Sort(new SpanPositionComparer());

			#endregion combine horizontal spans
		}


		CheckCancellation();
	}

	/// <summary>
	/// Collects one box per rendered shape of every Element whose brdw flag is set. Each box is
	/// floored at 1, rather than 0.1, in both bqzk and bqzj, and the list is returned new on each
	/// call.
	/// </summary>
	internal List<LayoutBox> CollectCellRects()
	{
		List<LayoutBox> rects = new List<LayoutBox>();

		for (int index = 0;
			 index < Elements.Count;
			 index++
			)
		{
			if (index % 200 == 0)
			{
				CheckCancellation();
			}

			var item = Elements[index];

			if (item.brdw)
			{
				Graphics graphics = null;

				RectangleF[] shapes = RenderShapeCore(ref item,
													  ref graphics,
													  true,
													  null
													 );

				if (shapes != null && shapes.Length > 0)
				{
					foreach (RectangleF shape in shapes
							)
					{
						LayoutBox box = new LayoutBox(shape);

						if (box.bqzk < 1d)
						{
							box.bqzk = 1d;
						}

						if (box.bqzj < 1d)
						{
							box.bqzj = 1d;
						}

						rects.Add(box);
					}
				}
			}
		}

		CheckCancellation();

		return rects;
	}

	private double GetSnapThreshold()
	{
		return brgu * ToleranceRatio
			   / 100d;
	}

	/// <summary>
	/// Fills CellGrid with one row of CellSlot entries per table row and returns whether any column
	/// starts were found. Each slot's rfm holds a cell index, or -1 when the slot is empty. Three
	/// checks against Cells.Count throw when cells are lost or counted twice.
	/// </summary>
	public bool BuildCellGrid(bool skipFinalize = false)
	{
		List<List<double>> rowColumns = null;

		bool rebuilt = false;

		// Regions is set again only by ComputeClusterPositions, so it stays null unless the
		// Clustered branch finds regions.
		Regions = null;

		// The loop repeats only through the continue in the Clustered branch. That first pass
		// computes rowColumns, then runs again with rebuilt set, which also calls rah.
		while (true)
		{
			ColumnStarts.Clear();

			if (RebuildRequested || rebuilt)
			{
				rah();
			}

			List<CellEntry> cells = raf(includeHidden);

			#region prepare for spans

			for (int index = 0;
				 index < cells.Count;
				 index++
				)
			{
				var cell = cells[index];
				LayoutBox box = cell.pwl;
				// The back link from box to cell is what ComputeClusterPositions later reads
				// through pfv.
				box.pfv = cell;

				if (index % 200 == 0)
				{
					// Progress moves from 60 to 80 across this pass. For example, index 200 of
					// 1000 cells gives 60 + 0.2 * 100 * 0.2 = 64.
					SetPosition(60d + index * 1f
									/ cells.Count
									* 100f
									* 0.2d
							   );
				}

				// Both branches change the cell's own pwl box in place. When brdq is false, bqzg
				// is never left below bqzf.
				if (cell.pwk.brdq)
				{
					// upper align
					box.bqzh += cell.pwk.qbp();
					box.bqzi -= cell.pwk.qby();
				}
				else
				{
					// lower align
					double start = box.bqzf + cell.pwk.qbp();

					double end = box.bqzg
								 - cell.pwk.qby();

					// For example, bqzf 10, bqzg 20, qbp 6 and qby 8 give start 16 and end 12.
					// Both values then become 16, giving zero extent rather than a reversed box.
					box.bqzg = Math.Max(start,
										end
									   );

					box.bqzf = start;
				}
			}

			#endregion prepare for spans


			int rowCount = rdv();

			if (rowCount == 0)
			{
				return false;
			}

			List<List<LayoutBox>> rows = new List<List<LayoutBox>>();
			int total = 0;

			for (int row = 0;
				 row < rowCount;
				 row++
				)
			{
				int count = rdw(row);
				List<LayoutBox> boxes = new List<LayoutBox>();

				for (int column = 0;
					 column < count;
					 column++
					)
				{
					// Offsets from total let ras address cells across rows. A null result becomes
					// an empty box, so every row keeps exactly rdw(row) entries.
					LayoutBox box = ras(row,
										column,
										total
									   ) ?? new LayoutBox();

					boxes.Add(box);
				}

				rows.Add(boxes);

				total += count;
			}

			if (total != Cells.Count)
			{
				throw new Exception(string.Format("#1 check: Objects in tables ({0}) not matching total groups ({1})",
												  total,
												  Cells.Count
												 )
								   );
			}

			int maxCells = 0;

			List<List<LayoutBox>> lines = null;

			List<int> groupRows = null;

			// Cached column starts are used as they are, without sorting or rdj. In that case
			// lines and groupRows stay null.
			if (CachedLines.Count > 0)
			{
				ColumnStarts.AddRange(CachedLines);
			}
			else
			{
				// lines holds pgv copies in new lists, so the inserts and replacements below leave
				// rows untouched.
				lines = new List<List<LayoutBox>>();
				foreach (List<LayoutBox> source in rows)
				{
					List<LayoutBox> copy = new List<LayoutBox>();
					foreach (LayoutBox original in source)
					{
						LayoutBox clone = original.pgv();
						copy.Add(clone);
					}

					lines.Add(copy);
				}

				Anchor = ImageUtils.pco(lines);

				if (BalanceColumns)
				{
					int anchorRow = -1;
					for (int lineIndex = 0;
						 lineIndex < lines.Count;
						 lineIndex++
						)
					{
						List<LayoutBox> line = lines[lineIndex];
						line = rdq(line,
								   Anchor
								  );
						lines[lineIndex] = line;
					}

					// Scanning backwards with a strict comparison means that, among lines with the
					// same highest rdp count, the one with the highest index is chosen.
					for (int lineIndex = lines.Count - 1;
						 lineIndex >= 0;
						 lineIndex--
						)
					{
						var line = lines[lineIndex];
						int filled = rdp(line);
						if (filled != 0 && filled > maxCells)
						{
							anchorRow = lineIndex;
							maxCells = filled;
						}
					}

					double maxRight = double.MinValue;
					double minLeft = double.MaxValue;

					if (maxCells > 0)
					{
						// A later line replaces the anchor only if the box at position maxCells -
						// 1 lies both further out in bqzg and further in in bqzf. The first line
						// with enough boxes always passes the MinValue and MaxValue start.
						for (int lineIndex = 0;
							 lineIndex < lines.Count;
							 lineIndex++
							)
						{
							List<LayoutBox> line = lines[lineIndex];
							if (line.Count >= maxCells)
							{
								LayoutBox last = line[maxCells - 1];
								if (last.bqzg > maxRight && last.bqzf < minLeft)
								{
									anchorRow = lineIndex;
									maxRight = last.bqzg;
									minLeft = last.bqzf;
								}
							}
						}
					}

					if (maxCells > 0)
					{
						if (CurrentState == DetectionMode.Grouped || CurrentState == DetectionMode.FixedGrid)
						{
							List<LayoutBox> anchorLine = lines[anchorRow];

							for (int position = 0;
								 position < anchorLine.Count;
								 position++
								)
							{
								ColumnStarts.Add(anchorLine[position].bqzf);
							}

							// groupRows lists, for each table row, the index of a line in lines
							// whose bqzf values become that row's positions.
							groupRows = GetMergeColumnIndices(lines);
						}
						else if (CurrentState == DetectionMode.Clustered)
						{
							List<LayoutBox> anchorLine = lines[anchorRow];

							for (int position = 0;
								 position < anchorLine.Count;
								 position++
								)
							{
								ColumnStarts.Add(anchorLine[position].bqzf);
							}

							// The first Clustered pass computes per-row positions and restarts the
							// loop. The second pass recomputes them only when rowCount no longer
							// matches.
							if (!rebuilt)
							{
								rowColumns = ComputeClusterPositions(lines);

								if (rowColumns == null)
								{
									rowColumns = new List<List<double>>();
									for (int lineIndex = 0;
										 lineIndex < lines.Count;
										 lineIndex++
										)
									{
										// Each fallback entry is the ColumnStarts list itself, not
										// a copy. It therefore follows the Clear at the top of the
										// next pass and every later change to ColumnStarts.
										rowColumns.Add(ColumnStarts);
									}
								}

								rebuilt = true;

								continue;
							}

							if (rowCount != rowColumns.Count)
							{
								rowColumns = ComputeClusterPositions(lines);

								if (rowColumns == null)
								{
									rowColumns = new List<List<double>>();
									for (int lineIndex = 0;
										 lineIndex < lines.Count;
										 lineIndex++
										)
									{
										rowColumns.Add(ColumnStarts);
									}
								}

								rebuilt = false;
							}
						}
						else
						{
							ColumnStarts.AddRange(rdo(lines,
													  true,
													  anchorRow
													 )
												 );
						}
					}
				}
				else
				{
					#region no anchored table spans

					// close gaps in lines
					for (int lineIndex = 0;
						 lineIndex < lines.Count;
						 lineIndex++
						)
					{
						var line = lines[lineIndex];
						line = rdq(line,
								   Anchor
								  );
						lines[lineIndex] = line;
					}

					// fix gaps in lines
					for (int lineIndex = 0;
						 lineIndex < lines.Count;
						 lineIndex++
						)
					{
						List<LayoutBox> line = lines[lineIndex];

						for (int position = 0;
							 position < line.Count;
							 position++
							)
						{
							LayoutBox current = line[position];

							// When a box starts before the box at the same position in another
							// line, and either ends before it or overlaps it with oyc below
							// MaxDistance, a gap box is inserted into that other line. The gap is
							// built from this box's bqzf and bqzg and the other box's bqzi and
							// bqzh. The insert shifts the other line's boxes right, and the loops
							// see the grown lists.
							for (int otherIndex = 0;
								 otherIndex < lines.Count;
								 otherIndex++
								)
							{
								if (otherIndex == lineIndex)
								{
									continue;
								}

								List<LayoutBox> otherLine = lines[otherIndex];

								if (otherLine.Count <= position)
								{
									continue;
								}

								LayoutBox other = otherLine[position];

								if (current.bqzf >= other.bqzf)
								{
									continue;
								}

								if (!(current.bqzg < other.bqzf
									  || (current.bqzg > other.bqzf && current.bqzg < other.bqzg
										  && ImageUtils.oyc(current,
															other
														   )
										  < MaxDistance)))
								{
									continue;
								}

								LayoutBox gap = new LayoutBox(new double[]
															  {
																  current.bqzf,
																  other.bqzi,
																  current.bqzg,
																  other.bqzh
															  }
															 );

								otherLine.Insert(position,
												 gap
												);
							}
						}
					}

					// find longest vector
					int longest = -1;
					int longestCount = 0;

					for (int lineIndex = 0;
						 lineIndex < lines.Count;
						 lineIndex++
						)
					{
						List<LayoutBox> line = lines[lineIndex];

						if (longestCount < line.Count)
						{
							longest = lineIndex;
							longestCount = line.Count;
						}
					}

					List<LayoutBox> longestLine = new List<LayoutBox>();

					if (longest > -1)
					{
						foreach (LayoutBox item in lines[longest]
								)
						{
							longestLine.Add(item);
						}
					}

					maxCells = longestLine.Count;

					// Each column start is the smallest bqzf found at that position across all
					// lines. For example, lines at 10 and 50, and at 12, 48 and 90, give 10, 48
					// and 90.
					for (int column = 0;
						 column < maxCells;
						 column++
						)
					{
						double left = double.MaxValue;

						foreach (List<LayoutBox> line in lines)
						{
							if (column <= line.Count - 1
								&& line[column].bqzf < left
							   )
							{
								left = line[column].bqzf;
							}
						}

						ColumnStarts.Add(left);
					}

					// lines is emptied here, which is safe because groupRows is never built on
					// this path.
					lines.Clear();
					longestLine.Clear();

					#endregion no anchored table spans
				}

				ColumnStarts.Sort();
				ColumnStarts = rdj(ColumnStarts);
			}

			// maxCells becomes the widest group line, the longest cluster position list, or the
			// number of column starts, depending on the mode.
			if (CurrentState == DetectionMode.Grouped || CurrentState == DetectionMode.FixedGrid)
			{
				// find row with most cells
				maxCells = 0;
				// vector of row indexes taken from each group of rows
				if (groupRows != null)
				{
					foreach (int rowIndex in groupRows)
					{
						if (lines[rowIndex].Count > maxCells)
						{
							maxCells = lines[rowIndex].Count;
						}
					}
				}
			}
			else if (CurrentState == DetectionMode.Clustered)
			{
				// find row with most cells
				maxCells = 0;
				if (rowColumns != null)
				{
					foreach (List<double> positions in rowColumns)
					{
						if (positions.Count > maxCells)
						{
							maxCells = positions.Count;
						}
					}
				}
			}
			else
			{
				maxCells = ColumnStarts.Count;
			}

			// scan
			#region TableCellMap
			rowCount = rows.Count;
			total = 0;

			int cellCount = 0;

			foreach (List<LayoutBox> row in rows
					)
			{
				cellCount += row.Count;
			}

			if (cellCount != Cells.Count)
			{
				throw new Exception(string.Format("#2 check: Objects in tables ({0}) not matching total groups ({1})",
												  cellCount,
												  Cells.Count
												 )
								   );
			}

			int columnCount = 0;

			// With UniformWidth, the grid is as wide as maxCells. Otherwise it is as wide as the
			// longest row, which may be narrower than the column starts.
			if (UniformWidth)
			{
				columnCount = maxCells;
			}
			else
			{
				foreach (List<LayoutBox> row in rows
						)
				{
					if (row.Count > columnCount)
					{
						columnCount = row.Count;
					}
				}
			}

			CellGrid = new List<CellRow>(rowCount);

			for (int row = 0;
				 row < rowCount;
				 row++
				)
			{
				CellRow gridRow = new CellRow(columnCount);

				for (int column = 0;
					 column < columnCount;
					 column++
					)
				{
					gridRow.Add(new CellSlot(-1,
											 this
											)
							   );
				}

				CellGrid.Add(gridRow);
			}

			for (int row = 0;
				 row < rowCount;
				 row++
				)
			{
				int next = 0;

				int rowCells = rows[row].Count;

				List<double> positions;

				if (CurrentState == DetectionMode.Simple
					|| CurrentState == DetectionMode.Standard
				   )
				{
					positions = ColumnStarts;
				}
				else if (groupRows != null)
				{
					positions = new List<double>();

					// groupRows is indexed by row, so it must contain one entry per table row; it
					// is only built in grouped and fixed-grid modes when BalanceColumns is set and
					// no custom columns are given.
					foreach (LayoutBox box in lines[groupRows[row]]
							)
					{
						positions.Add(box.bqzf);
					}
				}
				else
				{
					// Clustered mode reads one position list per row, so rowColumns must hold at
					// least rowCount entries here; without them, and in the other modes, all rows
					// take the column starts.
					positions = rowColumns != null ? rowColumns[row] : ColumnStarts;
				}

				{
					int placed = 0;

					for (int column = 0;
						 column < columnCount;
						 column++
						)
					{
						// ral returns the cell index for the slot, or -1, and advances next
						// through the row's cells. The loop stops once next has moved past the
						// row's last cell.
						int cellIndex = ral(row,
											column,
											total,
											ref next,
											positions
										   );

						CellGrid[row][column].rfm = cellIndex;

						if (cellIndex > -1)
						{
							placed++;
						}

						if (next > rowCells - 1)
						{
							break;
						}
					}

					// When a row has more cells than slots, every row of CellGrid is widened by
					// the shortfall so the grid stays rectangular, and the extra cells fill slots
					// from columnCount on. For example, columnCount 4 with 6 cells and 4 placed
					// gives every row 6 slots, with the extras in slots 4 and 5. columnCount
					// itself is not updated.
					if (placed < rowCells)
					{
						int missing = rowCells - placed;

						foreach (List<CellSlot> gridRow in CellGrid
								)
						{
							for (int added = 0;
								 added < missing;
								 added++
								)
							{
								gridRow.Add(new CellSlot(-1,
														 this
														)
										   );
							}
						}

						int slot = columnCount;

						for (int extra = placed;
							 extra < rowCells;
							 extra++
							)
						{
							int cellIndex = ral(row,
												columnCount,
												total,
												ref next,
												positions
											   );

							if (cellIndex != -1)
							{
								CellGrid[row][slot++].rfm = cellIndex;
								placed++;
							}
						}
					}

					total += placed;
				}
			}

			if (total != Cells.Count)
			{
				throw new Exception(string.Format(
								   "Number of scanned cells for table ({0}) not matching total groups ({1})",
								   total,
								   Cells.Count
								  )
								   );
			}


			#endregion TableCellMap

			rdu();

			// rdu always runs, while rds is skipped when skipFinalize is set or Output is None.
			if (!skipFinalize && Output != LayoutMode2.None)
			{
				rds();
			}

			rows.Clear();

			// The grid can be filled and the method still return false when no column starts were
			// found.
			return ColumnStarts.Count > 0;
		}
	}

	/// <summary>
	/// Splits lines into groups of consecutive rows with similar start positions, then has rez fill
	/// state.rfs for each group. rows must be non-empty, since the last row is read directly.
	/// </summary>
	private List<int> GetMergeColumnIndices(List<List<LayoutBox>> rows)
	{
		GroupState state = default(GroupState);

		int group = 0;

		state.rfr = new List<KeyValuePair<int, int>>();

		var positions = new Dictionary<double, int>();
		int currentGroup;
		int start;
		int end;

		for (int index = 0;
			 index < rows.Count - 1;
			 index++
			)
		{
			List<LayoutBox> row = rows[index];
			List<LayoutBox> nextRow = rows[index + 1];

			foreach (LayoutBox box in row)
			{
				// Keys are exact double values, so starts match only when they are identical.
				// Value 1 marks a start seen in one row, and 2 marks a start shared by both rows.
				positions[box.bqzf] = 1;
			}

			foreach (LayoutBox box in nextRow)
			{
				if (positions.TryGetValue(box.bqzf,
										  out _
										 )
				   )
				{
					positions[box.bqzf] = 2;
				}
				else
				{
					positions[box.bqzf] = 1;
				}
			}

			int shared = 0;

			foreach (KeyValuePair<double, int> entry in positions
					)
			{
				if (entry.Value == 2)
				{
					shared++;
				}
			}

			state.rfr.Add(new KeyValuePair<int, int>(group,
													 row.Count
													)
						 );

			// A new group begins after a row when fewer than half of the distinct starts are
			// shared. For example, starts 10, 50, 90 and 10, 50, 120 share 2 of 4 and stay
			// together, while 10, 50, 90 and 10, 60, 120 share 1 of 5 and split.
			if (shared / (double) positions.Count < 0.5d)
			{
				++group;
			}

			positions.Clear();
		}

		state.rfr.Add(new KeyValuePair<int, int>(group,
												 rows[rows.Count - 1].Count
												)
					 );

		state.rfs = new List<int>();

		currentGroup = 0;
		start = 0;
		end = 0;

		// Each run of equal group numbers goes to rez as an inclusive start and end range. The
		// last entry closes the final run, even when it starts its own group.
		for (int position = 0;
			 position < state.rfr.Count;
			 position++
			)
		{
			KeyValuePair<int, int> pair = state.rfr[position];

			if (pair.Key != currentGroup)
			{
				currentGroup = pair.Key;
				end = position - 1;
				rez(start,
					end,
					ref state
				   );

				start = position;
			}

			if (position == state.rfr.Count - 1)
			{
				rez(start,
					position,
					ref state
				   );
			}
		}

		return state.rfs;
	}

	/// <summary>
	/// Feeds the visible, non-empty text of every cell inside brgu by brgv to CellClusterer. Each
	/// row then gets its own copy of a region's aqrc. A null result, when no regions are found,
	/// makes the caller fall back to ColumnStarts.
	/// </summary>
	private List<List<double>> ComputeClusterPositions(List<List<LayoutBox>> rows)
	{
		List<TextCell> texts = new List<TextCell>();

		for (int rowIndex = 0;
			 rowIndex < rows.Count;
			 rowIndex++
			)
		{
			List<LayoutBox> row = rows[rowIndex];

			foreach (LayoutBox box in row)
			{
				CellEntry entry = box.pfv;

				if (entry == null)
				{
					continue;
				}

				if (!box.pfv.pwk.bref)
				{
					RectangleF bounds = box.pfv.pwl.bqzl;

					// Intersecting with each clip path's bounds shrinks the area to what is shown.
					// A cell with no overlap becomes empty and fails the size test below.
					if (box.pfw.brdz.pqw?.Count > 0)
					{
						foreach (GraphicsPath path in box.pfw.brdz.pqw
								)
						{
							bounds.Intersect(path.GetBounds());
						}
					}

					if (bounds.Width < 1f || bounds.Height < 1f)
					{
						continue;
					}

					string text = box.pfv.pwk.brdk;

					// If we don't have text to use as filter, we cannot
					// use this algorithm.
					if (string.IsNullOrEmpty(text))
					{
						continue;
					}

					// discard, invalid block, this prevents crashes and crazy table with junk
					if (bounds.X < 0f || bounds.Y < 0
									  || bounds.Right > brgu || bounds.Bottom > brgv
					   )
					{
						continue;
					}

					TextCell cell = new TextCell
									{
										aqot = text,
										aqos = new RectangleF(bounds.Left,
															  bounds.Top,
															  bounds.Width,
															  bounds.Height
															 )
									};

					texts.Add(cell);
				}
			}
		}

		CellClusterer clusterer = new CellClusterer(texts)
								  {
									  buri = 4f,
									  burj = true
								  };

		clusterer.aqsd();

		if (clusterer.aqrt.Count == 0)
		{
			return null;
		}

		Regions = clusterer.aqrt;

		int regionIndex = 0;
		TableRegion region = clusterer.aqrt[regionIndex];

		List<List<double>> result = new List<List<double>>();

		for (int rowIndex = 0;
			 rowIndex < rows.Count;
			 rowIndex++
			)
		{
			// The region advances by at most one per row, and only while a later region exists. A
			// row whose pcn bqzi lies below the current region's Bottom moves on to the next
			// region.
			if (ImageUtils.pcn(rows[rowIndex]).bqzi > region.aqra.Bottom
				&& regionIndex < clusterer.aqrt.Count - 1
			   )
			{
				regionIndex++;
				region = clusterer.aqrt[regionIndex];
			}

			result.Add(new List<double>(region.aqrc)
					  );
		}

		return result;
	}

	internal int CellRowCount => CellGrid.Count;

	internal int GetRowCellCount(int row)
	{
		return CellGrid[row].Count;
	}

	/// <summary>
	/// Only second is range-checked. A second row with more slots than the first can never merge.
	/// Otherwise the result comes from HasCommonBorders over the first row's columns.
	/// </summary>
	internal bool CanMergeRows(int first,
							   int second
							  )
	{
		if (second <= CellRowCount - 1)
		{
			int firstCount = GetRowCellCount(first);
			int secondCount = GetRowCellCount(second);

			if (secondCount > firstCount)
			{
				return false;
			}

			return HasCommonBorders(first,
									second,
									0,
									firstCount - 1,
									0,
									secondCount - 1
								   );
		}

		return false;
	}

	/// <summary>
	/// Returns true only when at least one column paired two cells and no pair was separated. A
	/// pair counts as separated by a matching CurrentLine span, or, depending on the Compare flags,
	/// by differing borders, shading or colours.
	/// </summary>
	internal bool HasCommonBorders(int firstRow,
								   int secondRow,
								   int startColumn,
								   int endColumn,
								   int otherStart,
								   int otherEnd
								  )
	{
		bool result = false;

		int compared = 0;

		int borderCount = 0;

		int sameCount = 0;

		for (int column = startColumn;
			 column <= endColumn;
			 column++
			)
		{
			CellEntry first = rdz(firstRow,
								  column
								 );

			CellEntry second = rdz(secondRow,
								   column
								  );

			if (first == null && second == null)
			{
				continue;
			}

			// When the first row has no cell in this column, a neighbouring cell stands in. If the
			// second row has none either, the column is not counted at all.
			if (first == null)
			{
				first = FindNeighborCell(firstRow,
										 column
										);

				if (first == null)
				{
					continue;
				}
			}
			LayoutBox firstBox = first.pwl;
			if (second != null)
			{
				compared++;
				LayoutBox secondBox = second.pwl;
				bool hasBorder = false;

				if (CurrentLine != null && UseHorizontalBreaks)
				{
					foreach (LayoutBox line in CurrentLine
							)
					{
						// A span qualifies when oya of its bqzf to bqzg range against either box
						// returns positive. Its bqzi must also lie more than 1 past the first
						// box's bqzi, and its bqzi or bqzh must lie within 1 of the second box's
						// bqzi.
						if ((ImageUtils.oya(line.bqzf,
											line.bqzg,
											firstBox.bqzf,
											firstBox.bqzg
										   ) > 0
							 ||
							 ImageUtils.oya(line.bqzf,
											line.bqzg,
											secondBox.bqzf,
											secondBox.bqzg
										   ) > 0
							)
							&& line.bqzi - firstBox.bqzi
							> 1d
							&& (line.bqzi - secondBox.bqzi
								< 1d
								||
								line.bqzh - secondBox.bqzi
								< 1d
							   )
						   )
						{
							hasBorder = true;
						}
						else
						{
							hasBorder = false;
						}

						if (hasBorder)
						{
							// The span's middle must then sit between the two boxes, with a margin
							// of 1. For example, first bqzh 100, second bqzi 104, and span bqzi
							// 101 and bqzh 103 give a middle of 102, which passes.
							double middle = (line.bqzh
											 + line.bqzi
											)
											/ 2d;

							if (secondBox.bqzi <= firstBox.bqzh)
							{
								hasBorder = middle + 1d >= secondBox.bqzi
											&& middle - 1d <= firstBox.bqzh;
							}
							else
							{
								hasBorder = middle - 1d <= secondBox.bqzi
											&& middle + 1d >= firstBox.bqzh;
							}
						}

						// With CompareColors set, a span stops counting as a border when qcq
						// accepts its tag colour for the first cell, or for the second cell it
						// touches.
						if (hasBorder && CompareColors)
						{
							Color lineColor = (Color) ((object[]) line.Tag)[1];

							if (line.bqzi - firstBox.bqzi > 1d
								&& first.pwk.qcq(lineColor)
							   )
							{
								hasBorder = false;
							}

							if (hasBorder
								&& (line.bqzi - secondBox.bqzi
									< 1d
									|| line.bqzh
									- secondBox.bqzi
									< 1d
								   )
							   )
							{
								if (second.pwk.qcq(lineColor))
								{
									hasBorder = false;
								}
							}
						}

						// Without colour comparison, a span whose bqzk exceeds 5 also counts as a
						// border when oyf puts one box within 5 of it and the other more than 30
						// away.
						if (!hasBorder && !CompareColors && line.bqzk > 5d)
						{
							double firstDistance = ImageUtils.oyf(firstBox,
																  line
																 );

							double secondDistance = ImageUtils.oyf(secondBox,
																   line
																  );

							hasBorder = firstDistance > 30d && secondDistance < 5d
										|| firstDistance < 5d && secondDistance > 30d;
						}

						if (hasBorder)
						{
							break;
						}
					}
				}

				// Cell attribute comparisons are tried in order only while no border has been
				// found. Each one marks a border when its pwk method reports a difference.
				if (!hasBorder && CompareBorders)
				{
					hasBorder = !first.pwk.qck(second.pwk);
				}

				if (!hasBorder && CompareShading)
				{
					hasBorder = !first.pwk.qcn(second.pwk);
				}

				if (!hasBorder && CompareColors)
				{
					hasBorder = !first.pwk.qcp(second.pwk);
				}

				if (!hasBorder)
				{
					sameCount++;
				}

				if (hasBorder)
				{
					borderCount++;
				}
			}
		}

		if (borderCount == 0
			&& compared > 0 && sameCount == compared
		   )
		{
			result = true;
		}

		return result;
	}

	/// <summary>
	/// Tries the next column, then the previous one, then scans the whole row from column 0. It
	/// returns the first cell found, or null for an empty row.
	/// </summary>
	private CellEntry FindNeighborCell(int row,
									   int column
									  )
	{
		CellEntry cell = null;

		if (column < CellGrid[row].Count - 1)
		{
			cell = rdz(row,
					   column + 1
					  );
		}

		if (cell == null && column > 0)
		{
			cell = rdz(row,
					   column - 1
					  );
		}

		if (cell != null)
		{
			return cell;
		}

		for (int index = 0;
			 index < CellGrid[row].Count;
			 index++
			)
		{
			cell = rdz(row,
					   index
					  );

			if (cell != null)
			{
				break;
			}
		}

		return cell;
	}

	/// <summary>
	/// Same as CanMergeRows, but without rejecting a second row that has more slots than the first.
	/// </summary>
	internal bool CanMergeColumns(int first,
								  int second
								 )
	{
		if (second <= CellRowCount - 1)
		{
			int firstCount = GetRowCellCount(first);
			int secondCount = GetRowCellCount(second);

			return HasCommonBorders(first,
									second,
									0,
									firstCount - 1,
									0,
									secondCount - 1
								   );
		}

		return false;
	}
}
