/*
 * Runs OCR on one request's page and returns the recognized words as layout items placed in
 * points, together with the mean engine confidence. It first resolves and checks the language data
 * folder, then picks an engine based on the version from DetectDataVersion. PreprocessPage builds
 * the bitmap, which may be turned after orientation detection. Each word's pixel box is then
 * converted to page coordinates, with right-to-left text reordered and replacement rules applied.
 * Any exception once the bitmap step begins yields null and confidence 0, and both the engine and
 * the bitmap are disposed on every path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static partial class OcrService
{
	/// <summary>
	/// request.DataPath and request.Rotation are written back, so the call changes the request it
	/// is given.
	/// </summary>
	internal static List<LayoutItem> ReadWords(OcrService.OcrRequest request, out float averageConfidence)
	{
		bool noDataPath = string.IsNullOrEmpty(request.DataPath);
		if (noDataPath)
		{
			string location = Assembly.GetExecutingAssembly().Location;
			// Without an assembly location, the default is an ocrdata folder relative to the
			// current directory; either way it is used only if it exists.
			string defaultDataPath = string.IsNullOrEmpty(location) ? ".\\ocrdata" : Path.Combine(Path.GetDirectoryName(location), "ocrdata");
			bool defaultExists = Directory.Exists(defaultDataPath);
			if (defaultExists)
			{
				request.DataPath = defaultDataPath;
			}
		}
		// Trailing separators are removed so the tessdata name check below sees the folder name
		// itself.
		request.DataPath = request.DataPath.TrimEnd(new char[]
		{
			'\\',
			'/'
		});
		int dataVersion = OcrService.DetectDataVersion(request.Language, request.DataPath);
		bool isVersion3 = dataVersion == 3;
		// Version 3 data must sit in a folder named tessdata. For any other version, including 0
		// when no listed language file was found, the osd file is required only when orientation
		// detection is requested.
		if (isVersion3)
		{
			bool notTessdataFolder = !request.DataPath.EndsWith("tessdata");
			if (notTessdataFolder)
			{
				throw new InvalidInputException("Invalid OCR language data folder. The folder with the language files of this version must be strongly named \"tessdata\".");
			}
		}
		else
		{
			bool missingOsd = request.DetectOrientation && !File.Exists(Path.Combine(request.DataPath, "osd.traineddata"));
			if (missingOsd)
			{
				throw new InvalidInputException("Could not find file " + request.DataPath + "\\'osd.traineddata' that is required for page orientation detection.\nYou can download it from https://files.example/ocrdata");
			}
		}
		// This checks for any .traineddata file in the folder, not necessarily the requested
		// languages.
		bool noLanguageFiles = Directory.GetFiles(request.DataPath, "*.traineddata").Length == 0;
		if (noLanguageFiles)
		{
			throw new InvalidInputException("Couldn't find OCR language files in folder \"" + request.DataPath + "\"");
		}
		Bitmap bitmap = null;
		int rotationAngle = 0;
		try
		{
			double pageHeight;
			uint[][] pixels;
			bitmap = OcrService.PreprocessPage(request, out pageHeight, request.CollectColors, out pixels);
			List<LayoutItem> list = new List<LayoutItem>();
			IPageRenderer renderer = null;
			try
			{
				bool useVersion3Engine = dataVersion == 3;
				if (useVersion3Engine)
				{
					renderer = new ImageRecognizer(request.DataPath);
				}
				else
				{
					renderer = new PageRenderer3(request.DataPath, request.UseLstm);
				}
				// The engines name the white list, black list and layout flag ConfigFile, VariablesFile and Enabled.
				renderer.ConfigFile = request.WhiteList;
				renderer.VariablesFile = request.BlackList;
				renderer.Enabled = request.KeepLayout;
				bool detectOrientation = request.DetectOrientation;
				if (detectOrientation)
				{
					Orientation2 orientation;
					float orientationConfidence;
					renderer.DetectOrientation(bitmap, request.DataPath, request.Language, out orientation, out orientationConfidence);
					// The page is turned only when the engine reports a rotation with a confidence
					// of at least 5.
					bool needsRotation = orientation != Orientation2.None && orientationConfidence >= 5f;
					if (needsRotation)
					{
						switch (orientation)
						{
						// Left turns the bitmap 270 degrees and records 90 in the request.
						// rotationAngle keeps the turn actually applied to the bitmap, so
						// GetDominantColor can map boxes back onto the unrotated pixels.
						case Orientation2.Left:
							request.Rotation = 90;
							ImageUtils.RotateFlip(ref bitmap, RotateFlipType.Rotate270FlipNone);
							rotationAngle = 270;
							break;
						case Orientation2.Right:
							request.Rotation = 270;
							ImageUtils.RotateFlip(ref bitmap, RotateFlipType.Rotate90FlipNone);
							rotationAngle = 90;
							break;
						case Orientation2.UpsideDown:
							request.Rotation = 180;
							ImageUtils.RotateFlip(ref bitmap, RotateFlipType.Rotate180FlipNone);
							rotationAngle = 180;
							break;
						}
					}
				}
				OcrResultItem[] items;
				// A named segmentation mode uses the engine-specific word-level call, and a name
				// that cannot be parsed falls back to Auto.
				bool hasSegmentationMode = !string.IsNullOrEmpty(request.SegmentationModeName);
				if (hasSegmentationMode)
				{
					bool segmentWithVersion3 = dataVersion == 3;
					if (segmentWithVersion3)
					{
						Tesseract.PageSegMode pageSegMode;
						try
						{
							pageSegMode = (Tesseract.PageSegMode)Enum.Parse(typeof(Tesseract.PageSegMode), request.SegmentationModeName);
						}
						catch
						{
							pageSegMode = Tesseract.PageSegMode.Auto;
						}
						items = ((ImageRecognizer)renderer).RecognizeWords(bitmap, request.Language, pageSegMode, Tesseract.PageIteratorLevel.Word);
					}
					else
					{
						Tesseract4.PageSegMode pageSegMode2;
						try
						{
							pageSegMode2 = (Tesseract4.PageSegMode)Enum.Parse(typeof(Tesseract.PageSegMode), request.SegmentationModeName);
						}
						catch
						{
							pageSegMode2 = Tesseract4.PageSegMode.Auto;
						}
						items = ((PageRenderer3)renderer).RecognizeWords(bitmap, request.Language, pageSegMode2, Tesseract4.PageIteratorLevel.Word);
					}
				}
				else
				{
					items = renderer.Recognize(bitmap, request.Language);
				}
				averageConfidence = 0f;
				// The mean counts every item, including those skipped below for empty text or
				// empty bounds.
				bool hasItems = items != null && items.Length != 0;
				if (hasItems)
				{
					foreach (OcrResultItem scoredItem in items)
					{
						averageConfidence += scoredItem.Confidence;
					}
					averageConfidence /= (float)items.Length;
				}
				foreach (OcrResultItem item in items)
				{
					bool hasText = !string.IsNullOrEmpty(item.Text);
					if (hasText)
					{
						bool hasBounds = !item.Bounds.IsEmpty;
						if (hasBounds)
						{
							string text = item.Text;
							int runLength = 0;
							int rtlStart = 0;
							char[] chars = text.ToCharArray();
							// A result above -1 marks the word as right-to-left.
							rtlStart = ImageUtils.DetectRightToLeft(ref chars, rtlStart, out runLength);
							bool isRightToLeft = rtlStart > -1;
							if (isRightToLeft)
							{
								// Example: "(abc)" is reversed to ")cba(" and its brackets are
								// swapped back to give "(cba)".
								Array.Reverse(chars);
								for (int j = 0; j < chars.Length; j++)
								{
									if (chars[j] == '(')
									{
										chars[j] = ')';
									}
									else if (chars[j] == ')')
									{
										chars[j] = '(';
									}
									else if (chars[j] == '<')
									{
										chars[j] = '>';
									}
									else if (chars[j] == '>')
									{
										chars[j] = '<';
									}
									else if (chars[j] == '}')
									{
										chars[j] = '{';
									}
									else if (chars[j] == '{')
									{
										chars[j] = '}';
									}
									else if (chars[j] == '[')
									{
										chars[j] = ']';
									}
									else if (chars[j] == ']')
									{
										chars[j] = '[';
									}
								}
							}
							text = new string(chars);
							bool hasReplacements = request.Replacements != null;
							if (hasReplacements)
							{
								text = OcrService.ApplyReplacements(text, request.Replacements);
							}
							Matrix3x2 bottomLeft = new Matrix3x2();
							// Pixel boxes have y growing downward, while points grow upward from
							// request.Bottom. At 300 DPI, a box with Y 300 and Bottom 600 and a
							// request.Bottom of 792 gives a bottom of 792 - 144 = 648, a top of
							// 792 - 72 = 720 and a height of 72.
							bottomLeft.X = request.Left + (double)item.Bounds.X / (double)bitmap.HorizontalResolution * 72.0;
							bottomLeft.Y = request.Bottom - (double)item.Bounds.Bottom / (double)bitmap.VerticalResolution * 72.0;
							Matrix3x2 topRight = new Matrix3x2();
							topRight.X = request.Left + (double)item.Bounds.Right / (double)bitmap.HorizontalResolution * 72.0;
							topRight.Y = request.Bottom - (double)item.Bounds.Y / (double)bitmap.VerticalResolution * 72.0;
							double height = topRight.Y - bottomLeft.Y;
							TextState layout = new TextState();
							FontInfo font = new FontInfo("?");
							layout.qdl = height;
							List<double> widths = new List<double>();
							// The box width is shared equally among the characters; text is
							// non-empty here, so there is no division by zero.
							double charWidth = (topRight.X - bottomLeft.X) / (double)text.Length;
							// ASCII encoding turns characters outside ASCII into '?'.
							List<byte> bytes = new List<byte>(Encoding.ASCII.GetBytes(text));
							for (int k = 0; k < text.Length; k++)
							{
								widths.Add(charWidth);
							}
							GraphicState colors = new GraphicState();
							colors.prd = Color.Black;
							colors.pre = Color.Black;
							LayoutItem layoutItem = new LayoutItem(bottomLeft, topRight, text, layout, colors, font, widths, widths, bytes);
							layoutItem.pyc = FieldKind.Invisible;
							layoutItem.Confidence = item.Confidence;
							bool collectColors = request.CollectColors;
							if (collectColors)
							{
								// The colors come from the snapshot taken before rotation, so
								// rotationAngle must match the turn applied to bitmap.
								item.Color = OcrService.GetDominantColor(pixels, item.Bounds, rotationAngle);
								layoutItem.brdz.prd = item.Color;
							}
							layoutItem.AdjustHeight(height);
							list.Add(layoutItem);
						}
					}
				}
			}
			finally
			{
				bool hasRenderer = renderer != null;
				if (hasRenderer)
				{
					renderer.Dispose();
				}
			}
			return list;
		}
		catch (Exception)
		{
			averageConfidence = 0f;
			return null;
		}
		finally
		{
			bool hasBitmap = bitmap != null;
			if (hasBitmap)
			{
				bitmap.Dispose();
			}
		}
	}
}
