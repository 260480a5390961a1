/*
 * Builds the laid-out item list that ComposeLines or ComposeLinesFallback stores in previousItems.
 * The work is skipped when a cached list exists, NeedsRelayout and rel both return false, and the
 * four flags match the last run. Both methods take items from qzd and rebuild each item's
 * per-character width and advance lists, inserting space characters where glyph gaps are large.
 * They then route image items into Elements and the rest, possibly split by qzr and qzq, into
 * currentItems. Items covered by ruling lines, near-duplicates and items that qda reports as
 * inside another are then dropped, with sourceIndices kept parallel to currentItems.
 * NeedsRelayout, HasLayoutChanged and HasLines decide when the cache is stale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

internal partial class LayoutEngine : IDisposable
{
	protected void ComposeLines(bool stripFirst, bool sortItems, bool splitItems, bool keepOverlaps)
	{
		// With preserveSpacing set, the whole job goes to ComposeLinesFallback, which counts
		// spaces from gap units instead of using the ratio tests below.
		if (preserveSpacing)
		{
			ComposeLinesFallback(stripFirst, sortItems, splitItems, keepOverlaps);
			return;
		}
		// A stale layout discards both previousItems and previousRuns, while a flag change
		// discards only previousItems; if neither applies, the cached result stands and nothing is
		// recomputed.
		if (previousItems != null)
		{
			if (NeedsRelayout() || rel())
			{
				if (previousItems != null)
				{
					previousItems.Clear();
					previousItems = null;
				}
				if (previousRuns != null)
				{
					previousRuns.Clear();
					previousRuns = null;
				}
			}
			else if (lastStripFirst != stripFirst || lastSortItems != sortItems || lastSplitItems != splitItems || lastKeepOverlaps != keepOverlaps)
			{
				previousItems.Clear();
				previousItems = null;
			}
			else
			{
				return;
			}
		}
		List<LayoutItem> items = qzd(stripFirst, sortItems, splitItems, null);
		// BuildSpans runs only in layout mode, and only when width detection is active, the
		// non-uniform output is on, or trimming is requested.
		if (!skipLayout && ((UniformWidth && CurrentState != DetectionMode.Disabled) || (!UniformWidth && Output != LayoutMode2.Off) || trimLeading || trimTrailing))
		{
			BuildSpans(false, items);
		}
		// Old lists are cleared before being replaced, so any other reference to them sees them
		// empty.
		if (currentItems != null)
		{
			currentItems.Clear();
			currentItems = null;
		}
		if (Elements != null)
		{
			Elements.Clear();
			Elements = null;
		}
		currentItems = new List<LayoutItem>();
		Elements = new List<LayoutItem>();
		List<LayoutItem> images = new List<LayoutItem>();
		// imageIndices and sourceIndices hold, for each entry of images and currentItems, the
		// index in items it came from; every later removal from currentItems removes the same
		// position here so qzu gets parallel lists.
		List<int> imageIndices = new List<int>();
		List<int> sourceIndices = new List<int>();
		LayoutItem item = null;
		for (int i = 0; i < items.Count; i++)
		{
			// Progress is reported every 200 items and mapped into 20..40; for example i = 500 of
			// 1000 gives 20 + 0.5 * 100 * 0.2 = 30.
			if (i % 200 == 0)
			{
				SetPosition(20.0 + (float)i / (float)items.Count * 100f * 0.2);
			}
			item = items[i];
			// Rebuilding needs one pzh entry per pzf entry; items that fail this keep their lists
			// unchanged.
			if (item != null && item.pzh != null && item.pzh.Count == item.pzf.Count)
			{
				item.brea.qij = preserveSpacing;
				List<double> widths = new List<double>();
				List<double> advances = new List<double>();
				StringBuilder text = new StringBuilder();
				// scale is the reciprocal of qip[0,0] rounded to four places, so qip[0,0] = 0.5
				// gives 2; fontHeight and spaceWidth divide by it and multiply by qdl and the qdi
				// percentage.
				double scale = Math.Round(1.0 / item.brea.qip[0, 0], 4);
				double fontHeight = item.brdy.qdl * (item.brea.brfk / scale) * (item.brdy.qdi / 100.0);
				double spaceWidth = Math.Abs(item.brea.brff / scale * (item.brdy.qdi / 100.0) * item.brdy.qdl);
				Matrix3x2 position = item.bree.pst();
				bool hasSpaces = false;
				// hasSpaces selects the gap test below: with spaces already present a gap is
				// judged against the character-spacing threshold, otherwise against minWidth.
				for (int k = 0; k < item.brdk.Length; k++)
				{
					if (item.brdk[k] == ' ')
					{
						hasSpaces = true;
						break;
					}
				}
				// Capping by pzf.Count also bounds pzh[j], because pzh was checked above to have
				// the same count.
				int count = Math.Min(item.brdl, item.pzf.Count);
				for (int j = 0; j < count; j++)
				{
					double charSpacing = item.brdy.qdp * (item.brdy.qdi / 100.0);
					charSpacing = position.psv(charSpacing).psk(position);
					// The threshold is 45% of the transformed spacing; a non-positive value
					// becomes MaxValue, so the hasSpaces ratio test cannot pass for that item.
					double threshold = charSpacing * 0.44999998807907104;
					if (threshold <= 0.0)
					{
						threshold = double.MaxValue;
					}
					// The entry at pzf.Count - 1 uses zero kerning, so its width is not widened by
					// the trailing offset.
					double kerning = (j < item.pzf.Count - 1) ? item.pzh[j] : 0.0;
					double minWidth = Math.Min(spaceWidth, fontHeight);
					// A negative pzh is a gap. For example, without spaces, with pzh = -3 and
					// minWidth = 5, 3 / 5 = 0.6 > 0.4, so the glyph keeps its width and a space of
					// width 3 and advance spaceWidth follows, and qdo is incremented. With pzh =
					// -1 the ratio is 0.2, so the gap is folded into the glyph width instead.
					if (item.pzh[j] < 0.0)
					{
						Matrix3x2 next = position.psv(-item.pzh[j]);
						double distance = next.psk(position);
						if ((hasSpaces && distance / threshold > 1.5) || (!hasSpaces && -item.pzh[j] / minWidth > 0.4))
						{
							widths.Add(item.pzf[j]);
							advances.Add(item.pzg[j]);
							text.Append(item.brdk[j]);
							widths.Add(0.0 - item.pzh[j]);
							advances.Add(spaceWidth);
							text.Append(' ');
							item.brdy.qdo++;
						}
						else
						{
							widths.Add(item.pzf[j] - kerning);
							advances.Add(item.pzg[j]);
							text.Append(item.brdk[j]);
						}
						// The position moves past the gap in both cases, so later distances are
						// measured from the new point.
						position = next.pst();
					}
					else if (item.pzh[j] > 0.0)
					{
						// A positive pzh moves the position back. When relativeWidth is exactly
						// zero the width becomes 1 - pzh, so pzh = 2 gives -1.
						double relativeWidth = item.pzf[j] * 100.0 / item.brdy.qdi;
						position = position.psv(-item.pzh[j]);
						if (relativeWidth > 0.0)
						{
							widths.Add(item.pzf[j] - kerning);
						}
						else if (relativeWidth == 0.0)
						{
							widths.Add(1.0 - item.pzh[j]);
						}
						else
						{
							widths.Add(item.pzf[j] - kerning);
						}
						advances.Add(item.pzg[j]);
						text.Append(item.brdk[j]);
					}
					else
					{
						widths.Add(item.pzf[j] - kerning);
						advances.Add(item.pzg[j]);
						text.Append(item.brdk[j]);
					}
					// A second split applies when qdg exceeds 30% of fontHeight. For example, pzf
					// = 10, pzg = 4, pzh = 0 and spaceWidth = 3 give 6 > 2.73, so the last width
					// 10 becomes 4, the remainder 6 is added as a new entry, and a space is
					// appended.
					if (item.brdk[j] != ' ' && item.brdy.qdg > fontHeight * 0.30000001192092896)
					{
						double advance = item.pzg[j];
						if ((item.pzf[j] - advance) / 1.0 - item.pzh[j] > spaceWidth / 1.1)
						{
							text.Append(' ');
							double remainder = widths[widths.Count - 1] - advance;
							widths[widths.Count - 1] = advance;
							widths.Add(remainder);
							advances.Add(spaceWidth);
						}
					}
				}
				item.pzf = widths;
				item.pzg = advances;
				item.brdk = text.ToString();
				// bred is shifted by -qdg through psv after the lists are swapped in.
				item.bred = item.bred.psv(-item.brdy.qdg);
			}
			// These fields are copied to every item, including items that skipped the rebuild.
			item.pzl = spacingBefore;
			item.pzm = spacingAfter;
			item.pzn = indentLevel;
			// Image items get a name built from Context.bquk, brdx and imageType when brdx is set.
			// They go to images and Elements only, so none of the filters below touch them, and
			// they are appended after the text items at the end.
			if (item.brdv)
			{
				if (item.brdx != -1)
				{
					item.brdk = Context.bquk + ".object" + item.brdx + "." + Enum.GetName(typeof(ImageUtils.ImageType), imageType);
				}
				images.Add(item);
				imageIndices.Add(i);
				Elements.Add(item);
				item = null;
			}
			else if (item.bref && !includeHidden)
			{
				currentItems.Add(item);
				sourceIndices.Add(i);
				item = null;
			}
			else if (!skipLayout && splitItems)
			{
				List<LayoutItem> parts = null;
				// qzr is tried only when CachedLines or VerticalLines has entries. Each part it
				// returns is split again by qzq, and every resulting piece records the same source
				// index i.
				if (CachedLines.Count > 0 || (VerticalLines != null && VerticalLines.Count > 0))
				{
					parts = qzr(item);
				}
				List<LayoutItem> pieces;
				if (parts == null)
				{
					pieces = qzq(item);
				}
				else
				{
					pieces = new List<LayoutItem>();
					foreach (LayoutItem part in parts)
					{
						pieces.AddRange(qzq(part));
					}
				}
				currentItems.AddRange(pieces);
				for (int k = 0; k < pieces.Count; k++)
				{
					sourceIndices.Add(i);
				}
			}
			else
			{
				currentItems.Add(item);
				sourceIndices.Add(i);
			}
		}
		if (CompareColors)
		{
			// Converts 72-per-inch coordinates to the 150-dpi bitmap from rak. For example, bqzf =
			// 100 gives round(208.33 + 0.5) = 209; two pixels are added to y. Items whose sample
			// point falls outside the bitmap keep their previous pzq.
			float pixelScale = 150f / 72f;
			using (Bitmap bitmap = rak(150f))
			{
				int width = bitmap.Width;
				int height = bitmap.Height;
				using (PixelWriter pixelWriter = new PixelWriter(bitmap))
				{
					foreach (LayoutItem current in currentItems)
					{
						LayoutBox itemBox = rad(current, false);
						int pixelX = (int)Math.Round(itemBox.bqzf * pixelScale + 0.5, 0);
						int pixelY = (int)Math.Round(itemBox.bqzi * pixelScale + 0.5, 0) + 2;
						if (pixelX >= 0 && pixelX < width && pixelY >= 0 && pixelY < height)
						{
							pixelWriter.omk(pixelX, pixelY);
							current.pzq = Color.FromArgb(pixelWriter.bqxn, pixelWriter.bqxo, pixelWriter.bqxp);
						}
					}
				}
			}
		}
		// The source lists are released here; after this point only currentItems, sourceIndices,
		// images and Elements carry the items.
		cachedItems.Clear();
		items.Clear();
		items = null;
		cachedItems = null;
		// Each item's box from rad has both corners mapped through rev with brgw before
		// comparison. An item is dropped when a ruling line from any of the four lists scores over
		// 95 on oyd and over 50 on oye, and either the line has no Tag or its Tag layer (element
		// 0) is at least the item's pys.
		if (!skipLayout && mergeOverlaps && (CurrentLine != null || VerticalLines != null))
		{
			List<RectangleF> bounds = new List<RectangleF>();
			List<int> layers = new List<int>();
			List<LayoutBox> lines = new List<LayoutBox>();
			if (CurrentLine != null)
			{
				lines.AddRange(CurrentLine);
			}
			if (MinorHorizontalLines != null)
			{
				lines.AddRange(MinorHorizontalLines);
			}
			if (VerticalLines != null)
			{
				lines.AddRange(VerticalLines);
			}
			if (MinorVerticalLines != null)
			{
				lines.AddRange(MinorVerticalLines);
			}
			for (int k = 0; k < currentItems.Count; k++)
			{
				LayoutItem current = currentItems[k];
				RectangleF rect = rad(current, false).bqzl;
				double left = rect.X;
				double top = rect.Y;
				double right = rect.Right;
				double bottom = rect.Bottom;
				rev(brgw, current, ref left, ref top);
				rev(brgw, current, ref right, ref bottom);
				rect = new RectangleF((float)left, (float)top, (float)(right - left), (float)(bottom - top));
				bounds.Add(rect);
				layers.Add(current.pys);
			}
			bool[] covered = new bool[currentItems.Count];
			for (int k = 0; k < bounds.Count; k++)
			{
				RectangleF itemBounds = bounds[k];
				for (int l = 0; l < lines.Count; l++)
				{
					LayoutBox line = lines[l];
					RectangleF lineBounds = line.bqzl;
					if (ImageUtils.oyd(itemBounds, lineBounds) > 95.0 && ImageUtils.oye(itemBounds, lineBounds) > 50.0 && (line.Tag == null || (int)((object[])line.Tag)[0] >= layers[k]))
					{
						covered[k] = true;
						break;
					}
				}
			}
			// Removal runs from the end so earlier indices stay valid and sourceIndices stays
			// aligned.
			for (int k = covered.Length - 1; k >= 0; k--)
			{
				if (covered[k])
				{
					currentItems.RemoveAt(k);
					sourceIndices.RemoveAt(k);
				}
			}
		}
		if (!skipLayout && !keepOverlaps)
		{
			// Each item is paired with its position before sorting by qdf, so duplicates can be
			// removed from currentItems at their original indices.
			List<KeyValuePair<LayoutItem, int>> sorted = new List<KeyValuePair<LayoutItem, int>>(currentItems.Count);
			for (int k = 0; k < currentItems.Count; k++)
			{
				sorted.Add(new KeyValuePair<LayoutItem, int>(currentItems[k], k));
			}
			sorted.Sort((KeyValuePair<LayoutItem, int> pairA, KeyValuePair<LayoutItem, int> pairB) => pairA.Key.qdf(pairB.Key));
			List<int> duplicates = new List<int>();
			for (int k = 0; k < sorted.Count - 1; k++)
			{
				LayoutItem first = sorted[k].Key;
				LayoutItem second = sorted[k + 1].Key;
				if (first.brdk == second.brdk)
				{
					double dx = second.bree.brcv - first.bree.brcv;
					double dy = second.bree.brcw - first.bree.brcw;
					double firstSize = Math.Round((double)first.brdy.qdl * first.bree.brcx, 2);
					double secondSize = Math.Round((double)second.brdy.qdl * second.bree.brcx, 2);
					// Adjacent equal texts of equal rounded size (qdl * brcx) count as duplicates
					// when both offsets are under a third of that size. For example, size 12 with
					// dx = 2 and dy = 0 drops the second one. The k++ skip keeps a flagged item
					// out of the next comparison, so no index is added twice.
					if (firstSize == secondSize && Math.Abs(dx) < firstSize / 3.0 && Math.Abs(dy) < firstSize / 3.0)
					{
						if (dx > 0.0 && dy <= 0.0)
						{
							duplicates.Add(sorted[k + 1].Value);
							k++;
						}
						else if (dx < 0.0 && dy >= 0.0)
						{
							duplicates.Add(sorted[k].Value);
							k++;
						}
					}
				}
			}
			// Indices are sorted and removed from highest to lowest so each removal leaves the
			// remaining indices valid.
			duplicates.Sort();
			for (int k = duplicates.Count - 1; k >= 0; k--)
			{
				currentItems.RemoveAt(duplicates[k]);
				sourceIndices.RemoveAt(duplicates[k]);
			}
		}
		// This block assumes CurrentLine is non-null. After qzx trims each item, ruling lines
		// whose Tag element 3 is true are removed.
		if (trimLeading || trimTrailing)
		{
			for (int k = 0; k < currentItems.Count; k++)
			{
				qzx(currentItems[k], trimLeading, trimTrailing);
			}
			for (int k = CurrentLine.Count - 1; k >= 0; k--)
			{
				object[] tag = CurrentLine[k].Tag as object[];
				if (tag != null && (bool)tag[3])
				{
					CurrentLine.RemoveAt(k);
				}
			}
		}
		if (!skipLayout && splitItems)
		{
			currentItems = qzu(currentItems, images, sourceIndices, imageIndices, false);
		}
		if (sortItems)
		{
			// Uses LayoutItem's own comparison.
			currentItems.Sort();
		}
		if (!skipLayout)
		{
			// Each item not yet marked acts as the outer box and marks every other unmarked item
			// for which qda(outer) holds. An item marked earlier is never used as an outer box.
			bool[] contained = new bool[currentItems.Count];
			for (int k = 0; k < currentItems.Count; k++)
			{
				if (!contained[k])
				{
					LayoutItem outer = currentItems[k];
					for (int l = 0; l < currentItems.Count; l++)
					{
						if (k != l && !contained[l] && currentItems[l].qda(outer))
						{
							contained[l] = true;
						}
					}
				}
			}
			for (int k = currentItems.Count - 1; k >= 0; k--)
			{
				if (contained[k])
				{
					currentItems.RemoveAt(k);
					sourceIndices.RemoveAt(k);
				}
			}
		}
		// A second qzu pass runs only when mergeOverlaps is off.
		if (!skipLayout && splitItems && !mergeOverlaps)
		{
			currentItems = qzu(currentItems, images, sourceIndices, imageIndices, false);
		}
		// With removeEmptyRuns on, brdp items are dropped. Elements always go last, and the flags
		// and list saved here are what the cache check at the top compares against on the next
		// call.
		laidOutItems = new List<LayoutItem>();
		if (currentItems != null && removeEmptyRuns)
		{
			for (int k = 0; k < currentItems.Count; k++)
			{
				if (!currentItems[k].brdp)
				{
					laidOutItems.Add(currentItems[k]);
				}
			}
		}
		else
		{
			laidOutItems.AddRange(currentItems);
		}
		laidOutItems.AddRange(Elements);
		lastStripFirst = stripFirst;
		lastSortItems = sortItems;
		lastSplitItems = splitItems;
		lastKeepOverlaps = keepOverlaps;
		previousItems = laidOutItems;
	}

	/// <summary>
	/// Runs the same pipeline as ComposeLines with four differences: spaces are counted in gap
	/// units, no colors are sampled, ruling-line removal is gated by keepOverlaps instead of
	/// mergeOverlaps, and duplicates are compared between neighbours in the current order instead
	/// of a qdf sort.
	/// </summary>
	protected void ComposeLinesFallback(bool stripFirst, bool sortItems, bool splitItems, bool keepOverlaps)
	{
		if (previousItems != null)
		{
			if (NeedsRelayout() || rel())
			{
				if (previousItems != null)
				{
					previousItems.Clear();
					previousItems = null;
				}
				if (previousRuns != null)
				{
					previousRuns.Clear();
					previousRuns = null;
				}
			}
			else if (lastStripFirst != stripFirst || lastSortItems != sortItems || lastSplitItems != splitItems || lastKeepOverlaps != keepOverlaps)
			{
				previousItems.Clear();
				previousItems = null;
			}
			else
			{
				return;
			}
		}
		List<LayoutItem> items = qzd(stripFirst, sortItems, splitItems, null);
		if (!skipLayout && ((UniformWidth && CurrentState != DetectionMode.Disabled) || (!UniformWidth && Output != LayoutMode2.Off) || trimLeading || trimTrailing))
		{
			BuildSpans(false, items);
		}
		if (currentItems != null)
		{
			currentItems.Clear();
			currentItems = null;
		}
		if (Elements != null)
		{
			Elements.Clear();
			Elements = null;
		}
		currentItems = new List<LayoutItem>();
		Elements = new List<LayoutItem>();
		List<LayoutItem> images = new List<LayoutItem>();
		List<int> imageIndices = new List<int>();
		List<int> sourceIndices = new List<int>();
		LayoutItem item = null;
		for (int i = 0; i < items.Count; i++)
		{
			if (i % 200 == 0)
			{
				SetPosition(20.0 + (float)i / (float)items.Count * 100f * 0.2);
			}
			item = items[i];
			item.brea.qij = preserveSpacing;
			if (item != null && item.pzh != null && item.pzh.Count == item.pzf.Count)
			{
				item.brea.qij = preserveSpacing;
				List<double> widths = new List<double>();
				List<double> advances = new List<double>();
				StringBuilder text = new StringBuilder();
				double scale = Math.Round(1.0 / item.brea.qip[0, 0], 4);
				double fontHeight = item.brdy.qdl * (item.brea.brfk / scale) * (item.brdy.qdi / 100.0);
				double spaceWidth = Math.Abs(item.brea.brff / scale * (item.brdy.qdi / 100.0) * item.brdy.qdl);
				Matrix3x2 position = item.bree.pst();
				// gapUnit is spaceWidth unless that is at least fontHeight. With fontHeight 10 and
				// spaceWidth 25 the ratio is 0.4, so gapUnit is 10; with spaceWidth 12 the ratio
				// is 0.83, so gapUnit is 5.
				double gapRatio = 0.6;
				double gapUnit = spaceWidth;
				if (spaceWidth >= fontHeight)
				{
					gapUnit = (fontHeight / spaceWidth < 0.5) ? fontHeight : (fontHeight * 0.5);
				}
				for (int j = 0; j < Math.Min(item.brdk.Length, item.pzf.Count); j++)
				{
					// gap is the spacing left after qdg is removed; for example pzh = -8 and qdg =
					// 1 give 7.
					double gap = 0.0 - item.pzh[j] - Math.Abs(item.brdy.qdg);
					if (item.pzh[j] < 0.0)
					{
						Matrix3x2 next = position.psv(0.0 - item.pzh[j]);
						// The number of inserted spaces is the whole number of gap units, with at
						// least one. For example, gap 7 with gapUnit 3 gives 2 spaces, while gap 2
						// passes the 0.6 ratio but truncates to 0, so 1 space is used. qdo counts
						// each inserted space.
						if (item.brdk[j] != ' ' && gap > 0.0 && gap / gapUnit > gapRatio)
						{
							widths.Add(item.pzf[j]);
							advances.Add(item.pzg[j]);
							text.Append(item.brdk[j]);
							int spaces = (int)(gap / gapUnit);
							if (spaces == 0)
							{
								spaces = 1;
							}
							for (int k = 0; k < spaces; k++)
							{
								widths.Add(spaceWidth);
								advances.Add(spaceWidth);
								text.Append(' ');
								item.brdy.qdo++;
							}
						}
						else
						{
							// Without a space, the gap is absorbed into the glyph's width.
							widths.Add(item.pzf[j] - item.pzh[j]);
							advances.Add(item.pzg[j]);
							text.Append(item.brdk[j]);
						}
						position = next.pst();
					}
					else
					{
						widths.Add(item.pzf[j] - item.pzh[j]);
						advances.Add(item.pzg[j]);
						text.Append(item.brdk[j]);
						if (item.brdk[j] != ' ' && gap > 0.0 && gap / gapUnit > gapRatio)
						{
							widths.Add(spaceWidth);
							advances.Add(spaceWidth);
							text.Append(' ');
							item.brdy.qdo++;
						}
					}
					if (item.brdk[j] != ' ' && item.brdy.qdg > fontHeight * 0.30000001192092896)
					{
						double advance = item.pzg[j];
						if ((item.pzf[j] - advance) / 1.0 - item.pzh[j] > spaceWidth / 1.1)
						{
							text.Append(' ');
							double remainder = widths[widths.Count - 1] - advance;
							widths[widths.Count - 1] = advance;
							widths.Add(remainder);
							advances.Add(spaceWidth);
						}
					}
				}
				item.pzf = widths;
				item.pzg = advances;
				item.brdk = text.ToString();
				item.bred = item.bred.psv(-item.brdy.qdg);
			}
			item.pzl = spacingBefore;
			item.pzm = spacingAfter;
			item.pzn = indentLevel;
			if (item.brdv)
			{
				if (item.brdx != -1)
				{
					item.brdk = Context.bquk + ".object" + item.brdx + "." + Enum.GetName(typeof(ImageUtils.ImageType), imageType);
				}
				images.Add(item);
				imageIndices.Add(i);
				Elements.Add(item);
				item = null;
			}
			else if (item.bref && !includeHidden)
			{
				currentItems.Add(item);
				sourceIndices.Add(i);
				item = null;
			}
			else if (!skipLayout && splitItems)
			{
				List<LayoutItem> parts = null;
				if (CachedLines.Count > 0 || (VerticalLines != null && VerticalLines.Count > 0))
				{
					parts = qzr(item);
				}
				List<LayoutItem> pieces;
				if (parts == null)
				{
					pieces = qzq(item);
				}
				else
				{
					pieces = new List<LayoutItem>();
					foreach (LayoutItem part in parts)
					{
						pieces.AddRange(qzq(part));
					}
				}
				currentItems.AddRange(pieces);
				for (int k = 0; k < pieces.Count; k++)
				{
					sourceIndices.Add(i);
				}
			}
			else
			{
				currentItems.Add(item);
				sourceIndices.Add(i);
			}
		}
		cachedItems.Clear();
		items.Clear();
		items = null;
		cachedItems = null;
		// The same ruling-line coverage test as in ComposeLines, run here whenever overlaps are
		// not kept.
		if (!skipLayout && !keepOverlaps && (CurrentLine != null || VerticalLines != null))
		{
			List<RectangleF> bounds = new List<RectangleF>();
			List<int> layers = new List<int>();
			List<LayoutBox> lines = new List<LayoutBox>();
			if (CurrentLine != null)
			{
				lines.AddRange(CurrentLine);
			}
			if (MinorHorizontalLines != null)
			{
				lines.AddRange(MinorHorizontalLines);
			}
			if (VerticalLines != null)
			{
				lines.AddRange(VerticalLines);
			}
			if (MinorVerticalLines != null)
			{
				lines.AddRange(MinorVerticalLines);
			}
			for (int k = 0; k < currentItems.Count; k++)
			{
				LayoutItem current = currentItems[k];
				RectangleF rect = rad(current, false).bqzl;
				double left = rect.X;
				double top = rect.Y;
				double right = rect.Right;
				double bottom = rect.Bottom;
				rev(brgw, current, ref left, ref top);
				rev(brgw, current, ref right, ref bottom);
				rect = new RectangleF((float)left, (float)top, (float)(right - left), (float)(bottom - top));
				bounds.Add(rect);
				layers.Add(current.pys);
			}
			bool[] covered = new bool[currentItems.Count];
			for (int k = 0; k < bounds.Count; k++)
			{
				RectangleF itemBounds = bounds[k];
				for (int l = 0; l < lines.Count; l++)
				{
					LayoutBox line = lines[l];
					RectangleF lineBounds = line.bqzl;
					if (ImageUtils.oyd(itemBounds, lineBounds) > 95.0 && ImageUtils.oye(itemBounds, lineBounds) > 50.0 && (line.Tag == null || (int)((object[])line.Tag)[0] >= layers[k]))
					{
						covered[k] = true;
						break;
					}
				}
			}
			for (int k = covered.Length - 1; k >= 0; k--)
			{
				if (covered[k])
				{
					currentItems.RemoveAt(k);
					sourceIndices.RemoveAt(k);
				}
			}
		}
		if (!skipLayout && !keepOverlaps)
		{
			for (int k = 0; k < currentItems.Count - 1; k++)
			{
				// Neighbours qualify only when neither is brdv or brdw and both have the same
				// text. The tolerance is half the rounded qdl; for example, size 10 with dx = 3
				// and dy = -1 removes the second item. Zero dx or dy keeps both items.
				if (!currentItems[k].brdv && !currentItems[k].brdw && !currentItems[k + 1].brdv && !currentItems[k + 1].brdw && currentItems[k].brdk == currentItems[k + 1].brdk)
				{
					double dx = currentItems[k + 1].bree.brcv - currentItems[k].bree.brcv;
					double dy = currentItems[k + 1].bree.brcw - currentItems[k].bree.brcw;
					double firstSize = Math.Round(currentItems[k].brdy.qdl, 2);
					double secondSize = Math.Round(currentItems[k + 1].brdy.qdl, 2);
					if (firstSize == secondSize && Math.Abs(dx) < firstSize / 2.0 && Math.Abs(dy) < firstSize / 2.0)
					{
						if (dx > 0.0 && dy < 0.0)
						{
							currentItems.RemoveAt(k + 1);
							sourceIndices.RemoveAt(k + 1);
						}
						else if (dx < 0.0 && dy > 0.0)
						{
							currentItems.RemoveAt(k);
							sourceIndices.RemoveAt(k);
						}
					}
				}
			}
		}
		if (!skipLayout && splitItems)
		{
			currentItems = qzu(currentItems, images, sourceIndices, imageIndices, false);
		}
		if (sortItems)
		{
			currentItems.Sort();
		}
		if (!skipLayout)
		{
			bool[] contained = new bool[currentItems.Count];
			for (int k = 0; k < currentItems.Count; k++)
			{
				if (!contained[k])
				{
					LayoutItem outer = currentItems[k];
					for (int l = 0; l < currentItems.Count; l++)
					{
						if (k != l && !contained[l] && currentItems[l].qda(outer))
						{
							contained[l] = true;
						}
					}
				}
			}
			for (int k = currentItems.Count - 1; k >= 0; k--)
			{
				if (contained[k])
				{
					currentItems.RemoveAt(k);
					sourceIndices.RemoveAt(k);
				}
			}
		}
		if (!skipLayout && splitItems && !mergeOverlaps)
		{
			currentItems = qzu(currentItems, images, sourceIndices, imageIndices, false);
		}
		laidOutItems = new List<LayoutItem>();
		if (currentItems != null && removeEmptyRuns)
		{
			for (int k = 0; k < currentItems.Count; k++)
			{
				if (!currentItems[k].brdp)
				{
					laidOutItems.Add(currentItems[k]);
				}
			}
		}
		else
		{
			laidOutItems.AddRange(currentItems);
		}
		laidOutItems.AddRange(Elements);
		lastStripFirst = stripFirst;
		lastSortItems = sortItems;
		lastSplitItems = splitItems;
		lastKeepOverlaps = keepOverlaps;
		previousItems = laidOutItems;
	}

	private bool NeedsRelayout()
	{
		// None never forces a relayout, and the other kinds run qzj before deciding.
		if (Kind == ImageMode.None)
		{
			return false;
		}
		if (Kind == ImageMode.Text)
		{
			// For Text, a relayout is needed only when HasLines holds; without pendingItems it is
			// always needed, otherwise HasLayoutChanged decides.
			qzj();
			if (HasLines)
			{
				if (pendingItems != null)
				{
					return HasLayoutChanged();
				}
				return true;
			}
			return false;
		}
		if (Kind == ImageMode.Excel || Kind == ImageMode.Csv || Kind == ImageMode.Json || Kind == ImageMode.Xml || Kind == ImageMode.Html || Kind == ImageMode.Table)
		{
			qzj();
			// Table-like kinds need no relayout when lineCount is not positive and Context.nvz is
			// not Lines.
			if (lineCount <= 0 && Context.nvz != ContextMode.Lines)
			{
				return false;
			}
			if (pendingItems != null)
			{
				return HasLayoutChanged();
			}
			return true;
		}
		if (pendingItems != null)
		{
			return HasLayoutChanged();
		}
		return true;
	}

	private bool HasLayoutChanged()
	{
		// For Inside, the stored box is grown by one unit on every side, so the content may move
		// by up to one unit without counting as a change. For example, a stored 10..110 accepts a
		// current 9.5..110.5. ContentWidth and ContentHeight serve as the right and bottom edges,
		// matching the pbr comparisons in the other branch.
		if (alignment == Alignment.Inside)
		{
			RectangleF lastBounds = new RectangleF((float)contentLeft, (float)contentTop, (float)(contentRight - contentLeft), (float)(contentBottom - contentTop));
			lastBounds.Inflate(1f, 1f);
			RectangleF currentBounds = new RectangleF((float)ContentLeft, (float)BottomMargin, (float)(ContentWidth - ContentLeft), (float)(ContentHeight - BottomMargin));
			if (!lastBounds.Contains(currentBounds))
			{
				return true;
			}
		}
		else if (!ImageUtils.pbr(ContentLeft, contentLeft) || !ImageUtils.pbr(ContentWidth, contentRight) || !ImageUtils.pbr(BottomMargin, contentTop) || !ImageUtils.pbr(ContentHeight, contentBottom))
		{
			return true;
		}
		// A change of Kind always counts as a change; within the same kind, any difference in
		// scale, font style, font family or keepWithNext does.
		if (Kind == lastLayoutMode)
		{
			if (scaleFactor != lastScaleFactor)
			{
				return true;
			}
			if (fontStyle != lastFontStyle)
			{
				return true;
			}
			if (fontFamily != lastFontFamily)
			{
				return true;
			}
			return keepWithNext != lastKeepWithNext;
		}
		return true;
	}

	internal bool HasLines
	{
		get
		{
			// Lines mode answers true without calling qzj; otherwise the item must be compact and
			// have at least one line.
			if (Context.nvz == ContextMode.Lines)
			{
				return true;
			}
			qzj();
			if (!isCompact)
			{
				return false;
			}
			return lineCount > 0;
		}
	}
}
