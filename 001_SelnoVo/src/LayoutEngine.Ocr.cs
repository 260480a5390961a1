// The words that OCR recognizes on a page join its text in the layout (TableExtractorBase and SearchablePdfMaker set the OCR
// settings on the page). Kind is the OCR mode; fontFamily the language data folder, fontStyle the language, scaleFactor
// the resolution, keepWithNext whether the page's turn is detected; pendingItems holds the words of the last
// recognition, and lastLayoutMode, lastScaleFactor, lastFontStyle, lastFontFamily, lastKeepWithNext and
// contentLeft/Top/Right/Bottom the settings and area it was made with (HasLayoutChanged compares them).
using System.Collections.Generic;
using System.Drawing;

internal partial class LayoutEngine
{
	// the searchable PDF maker's switches: leave the page's own text (qrg), paths (qrd) and images (qre) out of
	// the layout; qrf: do not prepare the page's images before OCR (nothing prepares them here)
	internal bool qrg;
	internal bool qrd;
	internal bool qre;
	internal bool qrf;
	// the page's turn in degrees as OCR found it (0 when it is not detected)
	internal int qon;
	// OCR with the system's OCR libraries (OcrPageSettings; the engine's useSystemLibraries)
	internal bool UseFileImages;

	/// <summary>The recognized words of the page (invisible text items): recognized again when the OCR mode
	/// asks for it and the settings or area changed since (NeedsRelayout); none with OCR off.</summary>
	private List<LayoutItem> RecognizedItems()
	{
		if (Kind == ImageMode.None)
			return new List<LayoutItem>();
		if (NeedsRelayout())
		{
			OcrService.OcrRequest request = new OcrService.OcrRequest
			{
				Source = this,
				Renderer = Context,
				PageNumber = PageIndex,
				DataPath = fontFamily,
				Language = fontStyle,
				Dpi = scaleFactor,
				Mode = Kind,
				Left = ContentLeft,
				Top = BottomMargin,
				Right = ContentWidth,
				Bottom = ContentHeight,
				DetectOrientation = keepWithNext,
				Replacements = OCRPageRotationWorkRegionsList,
				UseLstm = UseFileImages,
				WhiteList = OCRWhiteList,
				BlackList = OCRBlackList,
				KeepLayout = OCRDisableAutoSegmentation,
				CollectColors = CompareColors
			};
			request.Filters.AddRange(OcrPageRotationWorkRegions);
			pendingItems = OcrService.ReadWords(request, out OCRConfidence) ?? new List<LayoutItem>();
			qon = request.Rotation;
			// the words are placed from the crop box's corner: into PDF space
			foreach (LayoutItem item in pendingItems)
			{
				item.bree[2, 0] += OriginX;
				item.bree[2, 1] += OriginY;
				item.bred = item.bree.pst();
			}
			lastLayoutMode = Kind;
			lastScaleFactor = scaleFactor;
			lastFontStyle = fontStyle;
			lastFontFamily = fontFamily;
			lastKeepWithNext = keepWithNext;
			contentLeft = ContentLeft;
			contentTop = BottomMargin;
			contentRight = ContentWidth;
			contentBottom = ContentHeight;
		}
		return pendingItems != null && lastLayoutMode == Kind ? pendingItems : new List<LayoutItem>();
	}

	/// <summary>The OCR confidence of a cell's text (0 for text that was not recognized).</summary>
	internal float rab(CellEntry cell)
	{
		return cell.pwk.Confidence;
	}

	/// <summary>The colour of a cell's text.</summary>
	internal Color rbp(CellEntry cell)
	{
		return cell.pwk.brdz.prd;
	}
}
