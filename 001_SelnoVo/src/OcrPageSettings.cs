/*
 * Sets up OCR for a document's pages, checks the OCR data, and searches for the image
 * preprocessing filters that give one page the highest average recognition confidence. Pages are
 * built from Document on first access and disposed on Reset. SetupExtractor copies the OCR
 * properties onto each LayoutEngine and then validates the data folder and language files.
 * DetectBestSettings picks a renderer from the data file format and renders the page once through
 * RenderPage. It then re-runs RunRecognition with one filter changed at a time, keeps a filter
 * only when AverageConfidence rises, and reports each step through Progress, whose handler can
 * cancel the search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;

internal class OcrPageSettings : ExtractorBase, IOcrSettings
{
	/// <summary>
	/// Built by the Pages getter and released by DisposePages; stays null until Pages is read while
	/// a Document is present.
	/// </summary>
	private DisposableList<LayoutEngine> pages;

	/// <summary>
	/// Folder holding the recognition data files; Initialize sets it to the default folder, so it
	/// is not null after construction.
	/// </summary>
	private string dataFolder;

	private bool detectPageRotation;

	private bool useFileImages;

	/// <summary>
	/// The registration constructor replaces this initial language with its own looked-up value
	/// before Initialize runs.
	/// </summary>
	private string ocrLanguage = StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXfrVSRYuGozeJXHVM9w16b3DDtTYTMuZwvzX9WE=", 62750);

	/// <summary>
	/// Passed to the engine as scaleFactor and to the OCR request as Dpi; SerializeForProfile
	/// treats 300 as the default and omits it.
	/// </summary>
	private float ocrResolution = 300f;

	/// <summary>
	/// Builds the page list once from Document and returns null while Document is null. The cached
	/// list is returned on later reads, even if Document changes, until Reset clears it.
	/// </summary>
	internal override DisposableList<LayoutEngine> Pages
	{
		get
		{
			if (pages == null && Document != null)
			{
				pages = new DisposableList<LayoutEngine>(PageData.CreatePages(Document));
			}
			return pages;
		}
	}

	public string OCRLanguage
	{
		get
		{
			return ocrLanguage;
		}
		set
		{
			ocrLanguage = value;
		}
	}

	public float OCRResolution
	{
		get
		{
			return ocrResolution;
		}
		set
		{
			ocrResolution = value;
		}
	}

	[Browsable(false)]
	public string DataFolder
	{
		get
		{
			return dataFolder;
		}
		// A null value restores the default folder instead of storing null. Otherwise trailing '\'
		// and '/' are trimmed, so "C:\data\\" becomes "C:\data". Path.Combine and the EndsWith
		// check in DetectBestSettings then see a consistent form.
		set
		{
			string folder = value;
			if (folder == null)
			{
				dataFolder = GetDefaultDataFolder();
				return;
			}
			string text = folder.TrimEnd('\\', '/');
			dataFolder = text;
		}
	}

	public bool OCRDetectPageRotation
	{
		get
		{
			return detectPageRotation;
		}
		set
		{
			detectPageRotation = value;
		}
	}

	[Browsable(false)]
	public bool UseFileImages
	{
		get
		{
			return useFileImages;
		}
		set
		{
			useFileImages = value;
		}
	}

	/// <summary>
	/// Raised by ReportProgress; a handler that sets its cancel argument to true stops
	/// DetectBestSettings.
	/// </summary>
	public event ProgressHandler Progress;

	/// <summary>Whether the analyser may ask its user (kept as the OCR panel sets it).</summary>
	public bool PromptForPassword { get; set; } = true;

	/// <summary>
	/// Both constructors end in Initialize, so the data folder and PageDataCaching are set
	/// whichever one is used.
	/// </summary>
	public OcrPageSettings()
	{
		Initialize();
	}

	public OcrPageSettings(string registrationName, string registrationKey)
		: base(registrationName, registrationKey)
	{
		ocrLanguage = StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXezXWTgxlf64IPJHAYjWdJh9Re0m87HXGsroSVE=", 60314);
		ocrResolution = 300f;
		Initialize();
	}

	private void Initialize()
	{
		dataFolder = GetDefaultDataFolder();
		PageDataCaching = ExtractionMode.Default;
	}

	private string GetDefaultDataFolder()
	{
		return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeemeCnudgH8iK0FDn/RnjN9", 57520));
	}

	/// <summary>
	/// Disposes the cached engines before the base reset runs; the next read of Pages rebuilds them
	/// from Document.
	/// </summary>
	public override void Reset()
	{
		DisposePages();
		base.Reset();
	}

	private void DisposePages()
	{
		if (pages != null)
		{
			foreach (LayoutEngine page in pages)
			{
				page.Dispose();
			}
		}
		// Set to null even when nothing was disposed, so the Pages getter creates a fresh list
		// next time.
		pages = null;
	}

	/// <summary>
	/// Writes the OCR properties onto the engine first and validates last. An invalid folder or
	/// language therefore throws only after the engine fields have already been changed.
	/// </summary>
	internal override void SetupExtractor(LayoutEngine engine)
	{
		engine.qre = true;
		engine.qrg = true;
		engine.qrd = true;
		engine.qrf = false;
		engine.Kind = ImageMode.Ocr;
		engine.fontFamily = DataFolder;
		engine.fontStyle = OCRLanguage;
		engine.scaleFactor = OCRResolution;
		engine.keepWithNext = OCRDetectPageRotation;
		engine.UseFileImages = UseFileImages;
		ValidateOcrData();
	}

	/// <summary>
	/// Checks run in a fixed order and throw ExtractionException at the first failure: the RegInfo
	/// flags, a non-empty folder, that the folder exists, a non-empty language, then one data file
	/// per language. The language is split on '+', so "a+b" needs two files, each named from its
	/// code plus a fixed suffix in DataFolder. Empty parts, as in "a++b", are dropped.
	/// </summary>
	private void ValidateOcrData()
	{
		if (RegInfo.OcrRestricted && !RegInfo.OcrLicensed)
		{
			throw new ExtractionException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeGMWU1U5Bf+mIfL7gbwNiFkBWEcOZPrAeOTU/8=", 60497));
		}
		if (string.IsNullOrEmpty(DataFolder))
		{
			throw new ExtractionException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXduomVqUR+qukLS1aVKIqgUo2aqhAClAn1kjZWQFehfP", 63290));
		}
		if (!Directory.Exists(DataFolder))
		{
			throw new ExtractionException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXc28cY/qsueZ/c538pDKNgs=", 63290));
		}
		if (string.IsNullOrEmpty(OCRLanguage))
		{
			throw new ExtractionException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeeZWXv9BRyQP48C3srGFmZoj/rcETwqbO2q7oIshcNaBp/5UjGxg3U=", 60112));
		}
		string[] array = OCRLanguage.Split(new char[1] { '+' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < array.Length; i++)
		{
			string path = array[i];
			if (!File.Exists(Path.Combine(DataFolder, path + StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXf6zpcxBaxkL+eh4Lj/LTsWDRBocLJa6+f93Je8=", 62878))))
			{
				throw new ExtractionException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXf1fhD8s+siO8Dzc+LrnnFiKT31gsIxZIbMgPR7o2sKjPK2HGEo4gKg=", 57430) + DataFolder + StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXaukFmVHI1fFdHYa0d4MIAh8", 59581) + path + StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeuegp8tXf1he5m0p34ZXiTH", 59262));
			}
		}
	}

	/// <summary>
	/// Calls SetupExtractor, which also validates, and applies the extraction area to the page
	/// before rendering it through OcrService. The caller owns the returned bitmap and must dispose
	/// it.
	/// </summary>
	private Bitmap RenderPage(IPageRenderer renderer, int pageIndex)
	{
		PageData page = (PageData)Pages[pageIndex];
		SetupExtractor(page);
		ApplyExtractionArea(page, ExtractionAreaInternal);
		OcrService.OcrRequest request = new OcrService.OcrRequest
		{
			Source = page,
			PageNumber = pageIndex,
			Renderer = Document,
			Left = page.ContentLeft,
			Top = page.BottomMargin,
			Right = page.ContentWidth,
			Bottom = page.ContentHeight,
			Dpi = OCRResolution,
			Mode = ImageMode.Ocr
		};
		// The two out values are discarded; only the rendered bitmap is used.
		Bitmap bitmap = OcrService.PreprocessPage(request, out _, false, out _);
		// The bitmap is turned the opposite way to undo the detected orientation, so Rotated90 is
		// undone with Rotate270 and the page comes out upright. request.Rotation records the
		// detected angle. A Normal result or a confidence below 5 leaves the bitmap as rendered.
		if (OCRDetectPageRotation)
		{
			renderer.DetectOrientation(bitmap, DataFolder, OCRLanguage, out Orientation2 orientation, out float confidence);
			if (orientation != Orientation2.Normal && confidence >= 5f)
			{
				switch (orientation)
				{
				case Orientation2.Rotated90:
					request.Rotation = 90;
					ImageUtils.RotateFlip(ref bitmap, RotateFlipType.Rotate270FlipNone);
					break;
				case Orientation2.Rotated180:
					request.Rotation = 180;
					ImageUtils.RotateFlip(ref bitmap, RotateFlipType.Rotate180FlipNone);
					break;
				case Orientation2.Rotated270:
					request.Rotation = 270;
					ImageUtils.RotateFlip(ref bitmap, RotateFlipType.Rotate90FlipNone);
					break;
				}
			}
		}
		return bitmap;
	}

	/// <summary>
	/// With every filter off (NaN gamma and zero contrast mean off), recognition runs directly on
	/// the given image. Otherwise the filters run on a clone, so the caller's rendered bitmap stays
	/// unchanged for the next trial.
	/// </summary>
	private OcrResultItem[] RunRecognition(IPageRenderer renderer, Bitmap image, bool deskew, bool grayscale, bool removeHorizontalLines, bool removeVerticalLines, bool dilate, bool median, double gamma, int contrast)
	{
		if (!deskew && !grayscale && !removeHorizontalLines && !removeVerticalLines && !dilate && !median && double.IsNaN(gamma) && contrast == 0)
		{
			return renderer.Recognize(image, OCRLanguage);
		}
		Bitmap bitmap = (Bitmap)image.Clone();
		try
		{
			// Filters run in a fixed order whatever the call order of flags: deskew, grayscale,
			// vertical then horizontal line removal, dilate, a 3x3 median, gamma, and contrast
			// last.
			if (deskew)
			{
				ImageFilters.Deskew(ref bitmap, 0.4);
			}
			if (grayscale)
			{
				GrayscaleFilter.Apply(ref bitmap);
			}
			if (removeVerticalLines)
			{
				ContourAnalysis.RemoveLines(ref bitmap, true);
			}
			if (removeHorizontalLines)
			{
				ContourAnalysis.RemoveLines(ref bitmap, false);
			}
			if (dilate)
			{
				DilateFilter.Apply(ref bitmap);
			}
			if (median)
			{
				MedianFilter.Apply(ref bitmap, 3, 3);
			}
			if (!double.IsNaN(gamma))
			{
				GammaFilter.Apply(ref bitmap, gamma);
			}
			if (contrast != 0)
			{
				ContrastFilter.Apply(ref bitmap, contrast);
			}
			return renderer.Recognize(bitmap, OCRLanguage);
		}
		finally
		{
			// The filters take the bitmap by ref, so the one disposed here is whatever the
			// variable holds last. Disposal also happens when a filter or recognition throws.
			bitmap.Dispose();
		}
	}

	/// <summary>
	/// Returns the mean item confidence, and 0 for an empty array instead of dividing by zero; for
	/// example, 80, 90 and 70 give 80.
	/// </summary>
	private float AverageConfidence(OcrResultItem[] results)
	{
		float total = 0f;
		foreach (OcrResultItem item in results)
		{
			total += item.Confidence;
		}
		return results.Length == 0 ? 0f : total / results.Length;
	}

	/// <summary>
	/// Does nothing when no handler is attached. The percent is rounded to two places away from
	/// zero and capped at 100, so a computed 102.5 is reported as 100. A handler that sets cancel
	/// causes CancelException, which DetectBestSettings turns into OperationCancelledException.
	/// </summary>
	protected bool ReportProgress(string message, double percent)
	{
		ProgressHandler handler = Progress;
		if (handler == null)
		{
			return false;
		}
		percent = Math.Min(100.0, Math.Round(percent, 2, MidpointRounding.AwayFromZero));
		bool cancel = false;
		handler(this, message, percent, ref cancel);
		if (cancel)
		{
			throw new CancelException();
		}
		return false;
	}

	/// <summary>
	/// The page index must lie in 0 to GetPageCount() - 1, and a Document must be loaded. The
	/// search is greedy: each stage tries one filter on top of those already kept and keeps it only
	/// if the mean confidence strictly beats the best so far. Ties leave the filter off.
	/// </summary>
	public ImageFilterSettings DetectBestSettings(int pageIndex)
	{
		if (Document == null)
		{
			throw new ExtractionException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXemyWXkAfkyZv4DarVutdKuUR7l7VkG2dDYv3Q==", 63242));
		}
		if (pageIndex < 0)
		{
			throw new ExtractionException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeekWVKIJTya8+eVG2c2DJJ0", 62327));
		}
		if (pageIndex > GetPageCount() - 1)
		{
			throw new ExtractionException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeeuhkSw8IkmaB1ADqanRSN8", 62327));
		}
		ProcessDeferredProfiles();
		IPageRenderer renderer = null;
		Bitmap bitmap = null;
		bool deskew = false;
		bool grayscale = false;
		bool removeHorizontalLines = false;
		bool removeVerticalLines = false;
		bool dilate = false;
		bool median = false;
		double gamma = double.NaN;
		int contrast = 0;
		// step is incremented before every report and divided by totalSteps; for example, the
		// third report shows 3 / 40 * 100 = 7.5.
		double step = 0.0;
		double totalSteps = 40.0;
		// The format is taken as 3 unless the first file matching the pattern starts with byte 24.
		// Any I/O failure in this probe is swallowed and leaves 3.
		int dataVersion = 3;
		try
		{
			string[] files = Directory.GetFiles(DataFolder, StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXfKZK8BcEl6KzlTcarE+WKtr", 60151));
			if (files.Length != 0)
			{
				using (FileStream fileStream = File.OpenRead(files[0]))
				{
					if (fileStream.ReadByte() == 24)
					{
						dataVersion = 4;
					}
				}
			}
		}
		catch
		{
		}
		// Format 3 requires the folder path to end with a fixed suffix. Format 4 with rotation
		// detection requires a specific file inside the folder. Either failure throws
		// InvalidInputException before any renderer is created.
		if (dataVersion == 3)
		{
			if (!DataFolder.EndsWith(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeGWZ/PL3YhjWeCAOpZFRbr5", 60497)))
			{
				throw new InvalidInputException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXf4HioGgYfMJNsZKFTF/kTAw6AL7DYczD/h8rYpSm0y4=", 59551));
			}
		}
		else if (OCRDetectPageRotation && !File.Exists(Path.Combine(DataFolder, StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXcjv+LxbCwUVObvNKzYPN2Yle", 63385))))
		{
			throw new InvalidInputException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeeSwAAA3oMx1bhRA4zKctppO8ssvGA4Rq+2BaANp/w3+Q==", 61264) + DataFolder + StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeuegcTk8TAUxq4THZ2QJqN9", 58212));
		}
		try
		{
			// The format chooses the engine: PageRenderer3 for format 4, ImageRecognizer for
			// format 3.
			if (dataVersion != 3)
			{
				renderer = new PageRenderer3(DataFolder, UseFileImages);
			}
			else
			{
				renderer = new ImageRecognizer(DataFolder);
			}
			// Rendered only once. Every trial below reuses this bitmap, and RunRecognition clones
			// it whenever filters apply.
			bitmap = RenderPage(renderer, pageIndex);
			ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeCFb4okiSKPN7lDfbtHwdpK", 60788), (step = step + 1.0) / totalSteps * 100.0);
			// The unfiltered baseline sets the first best confidence that every later trial must
			// beat.
			OcrResultItem[] results = RunRecognition(renderer, bitmap, deskew, grayscale, removeHorizontalLines, removeVerticalLines, dilate, median, gamma, contrast);
			double best = AverageConfidence(results);
			ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXenyV4wHS0YG9/o2Ed221fps={0}", 62435), best), (step = step + 1.0) / totalSteps * 100.0);
			ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXewAITJDBhnRFEDrxMSY11Aoba9iqRfBcJNiU6GD/NXHxEVWrGS/Z", 61850), (step = step + 1.0) / totalSteps * 100.0);
			results = RunRecognition(renderer, bitmap, true, grayscale, removeHorizontalLines, removeVerticalLines, dilate, median, gamma, contrast);
			double current = AverageConfidence(results);
			if (current > best)
			{
				best = current;
				deskew = true;
				ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXe//wE4C7QODqHxfUw9fl219VuRdymNEDmxcL4CVvW1V", 61650), current), (step = step + 1.0) / totalSteps * 100.0);
			}
			else
			{
				ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXdyHXaB6BE5Pj53ROV+8RX+6QxjgHp5tw9XVMKp6", 60652), (step = step + 1.0) / totalSteps * 100.0);
			}
			ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXf/ppxpw18dnX+PGjvgY54xa", 60092), (step = step + 1.0) / totalSteps * 100.0);
			results = RunRecognition(renderer, bitmap, deskew, true, removeHorizontalLines, removeVerticalLines, dilate, median, gamma, contrast);
			current = AverageConfidence(results);
			if (current > best)
			{
				best = current;
				grayscale = true;
				ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXd8vhg8f4pW+lUhcrOCiUsS3Z5rM0gYLsM4APOPy4YPB", 61650), current), (step = step + 1.0) / totalSteps * 100.0);
			}
			else
			{
				ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXdyHXaB6BE5Pj53ROV+8RX+6QxjgHp5tw9XVMKp6", 60652), (step = step + 1.0) / totalSteps * 100.0);
			}
			ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXdcY49pEsTbYP30kIb6bjTfvkI7DeS1pFs/jRrA=", 58557), (step = step + 1.0) / totalSteps * 100.0);
			results = RunRecognition(renderer, bitmap, deskew, grayscale, true, removeVerticalLines, dilate, median, gamma, contrast);
			current = AverageConfidence(results);
			if (current > best)
			{
				best = current;
				removeHorizontalLines = true;
				ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeuXkTUSAdrTQYchS8KOwjGSYVfETsuqqXNBuiIZ4W1V", 61650), current), (step = step + 1.0) / totalSteps * 100.0);
			}
			else
			{
				ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXdyHXaB6BE5Pj53ROV+8RX+6QxjgHp5tw9XVMKp6", 60652), (step = step + 1.0) / totalSteps * 100.0);
			}
			ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeMbS4QeIE6c+XxC4M0QJj8s", 63394), (step = step + 1.0) / totalSteps * 100.0);
			results = RunRecognition(renderer, bitmap, deskew, grayscale, removeHorizontalLines, true, dilate, median, gamma, contrast);
			current = AverageConfidence(results);
			if (current > best)
			{
				best = current;
				removeVerticalLines = true;
				ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeuXkTUSAdrTQYchS8KOwjGSYVfETsuqqXNBuiIZ4W1V", 61650), current), (step = step + 1.0) / totalSteps * 100.0);
			}
			else
			{
				ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXdyHXaB6BE5Pj53ROV+8RX+6QxjgHp5tw9XVMKp6", 60652), (step = step + 1.0) / totalSteps * 100.0);
			}
			ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeMbS4QeIE6c+XxC4M0QJj8s", 60251), (step = step + 1.0) / totalSteps * 100.0);
			results = RunRecognition(renderer, bitmap, deskew, grayscale, removeHorizontalLines, removeVerticalLines, true, median, gamma, contrast);
			current = AverageConfidence(results);
			if (current > best)
			{
				best = current;
				dilate = true;
				ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeuXkTUSAdrTQYchS8KOwjGSYVfETsuqqXNBuiIZ4W1V", 61650), current), (step = step + 1.0) / totalSteps * 100.0);
			}
			else
			{
				ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXdyHXaB6BE5Pj53ROV+8RX+6QxjgHp5tw9XVMKp6", 60652), (step = step + 1.0) / totalSteps * 100.0);
			}
			ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXf7i2ydvn3zOzVTaQt8OUn3x", 57514), (step = step + 1.0) / totalSteps * 100.0);
			// The median trial is measured but not kept yet; its confidence competes with the
			// gamma sweep below.
			results = RunRecognition(renderer, bitmap, deskew, grayscale, removeHorizontalLines, removeVerticalLines, dilate, true, gamma, contrast);
			double medianConfidence = AverageConfidence(results);
			if (medianConfidence > best)
			{
				ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXe//wE4C7QODqHxfUw9fl219VuRdymNEDmxcL4CVvW1V", 61650), medianConfidence), (step = step + 1.0) / totalSteps * 100.0);
			}
			else
			{
				ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXdyHXaB6BE5Pj53ROV+8RX+6QxjgHp5tw9XVMKp6", 60652), (step = step + 1.0) / totalSteps * 100.0);
			}
			ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXexqCPpbdgXKkZBHZLtqt/sRFtHUxIeduy0tCndG02Xb", 60948), (step = step + 1.0) / totalSteps * 100.0);
			// The gamma sweep runs with median still off. bestGammaConfidence starts at best, so a
			// gamma value is picked only if it beats every earlier result.
			double[] gammaValues = new double[7] { 0.6, 0.8, 1.2, 1.4, 1.6, 1.8, 2.0 };
			double bestGammaConfidence = best;
			double bestGamma = double.NaN;
			foreach (double gammaValue in gammaValues)
			{
				ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXf5IZ5UiWO578iho7wLkZxBNjklNLH7+YzVL9AOWdS3jEc8Z", 61860), gammaValue), (step = step + 1.0) / totalSteps * 100.0);
				results = RunRecognition(renderer, bitmap, deskew, grayscale, removeHorizontalLines, removeVerticalLines, dilate, median, gammaValue, contrast);
				current = AverageConfidence(results);
				if (current > bestGammaConfidence)
				{
					bestGammaConfidence = current;
					bestGamma = gammaValue;
					ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXe//wE4C7QODqHxfUw9fl219VuRdymNEDmxcL4CVvW1V", 61650), current), (step = step + 1.0) / totalSteps * 100.0);
				}
				else
				{
					ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXdyHXaB6BE5Pj53ROV+8RX+6QxjgHp5tw9XVMKp6", 60652), (step = step + 1.0) / totalSteps * 100.0);
				}
			}
			// Median and gamma are mutually exclusive. Whichever scored higher wins if it also
			// beats best, and a tie keeps neither. For example, with best 80, median 83 and gamma
			// 1.4 at 85, gamma 1.4 is kept and median stays off.
			if (medianConfidence > bestGammaConfidence && medianConfidence > best)
			{
				median = true;
				best = medianConfidence;
				ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeOMHDrH8f0TsWqA2nbMGVXExK9u8gbmnzGa85FPqKaV", 61476), (step = step + 1.0) / totalSteps * 100.0);
			}
			else if (bestGammaConfidence > medianConfidence && bestGammaConfidence > best)
			{
				gamma = bestGamma;
				best = bestGammaConfidence;
				ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXfpuGI7MHIj2ixNPKTDNvN2n6+loDWWvpCDM7sZcteW1p", 58405), bestGamma), (step = step + 1.0) / totalSteps * 100.0);
			}
			ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXf6d5sJ7G9YCHhDzxJOvV5pr1Bkup8Ruzu6j/0pDl9fV", 58704), (step = step + 1.0) / totalSteps * 100.0);
			// Each contrast value is tried with all filters kept so far, including the chosen
			// median or gamma, and only the single best value is kept.
			int[] contrastValues = new int[4] { -40, -20, 20, 40 };
			foreach (int contrastValue in contrastValues)
			{
				ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXf/mHue7uIURgfB1LKfYB5gtPGuoDLaa/9aP4ELWNpnZ", 60685), contrastValue), (step = step + 1.0) / totalSteps * 100.0);
				results = RunRecognition(renderer, bitmap, deskew, grayscale, removeHorizontalLines, removeVerticalLines, dilate, median, gamma, contrastValue);
				current = AverageConfidence(results);
				if (current > best)
				{
					best = current;
					contrast = contrastValue;
					ReportProgress(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXfccsR8MjCpz0ml4Aadrebzrt7CdMgngykZnrKozArcG9Bz8iDSG/+QFbg==", 60941), current), (step = step + 1.0) / totalSteps * 100.0);
				}
				else
				{
					ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXdyHXaB6BE5Pj53ROV+8RX+6QxjgHp5tw9XVMKp6", 60652), (step = step + 1.0) / totalSteps * 100.0);
				}
			}
			// The final report, always at 100 percent, either says nothing improved or lists the
			// best confidence and the kept filters.
			if (!deskew && !grayscale && !removeHorizontalLines && !removeVerticalLines && !dilate && !median && double.IsNaN(gamma) && contrast == 0)
			{
				ReportProgress(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeMfUyKDzeqhVjJ/phitcIwK4d46RY29y9+Ssm0CZTLMwVRzqqX1y7YQf8YqA", 58191), 100.0);
			}
			else
			{
				StringBuilder stringBuilder = new StringBuilder();
				List<string> list = new List<string>();
				stringBuilder.AppendLine(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXestWx9i+rcJfI7GXQSs+1XeeiumiCjt+QOMiZUofXWOI7SRzWwSzw==", 63225), best));
				if (deskew)
				{
					list.Add(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXfo4objw6kpJ3G7PmGlaS5iS", 62267));
				}
				if (grayscale)
				{
					list.Add(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeGaxZTP0zrFRa4WUbonf9dx", 63597));
				}
				if (removeHorizontalLines)
				{
					list.Add(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXfKexZ3ifZBcMhOFamVZ6uxG", 61909));
				}
				if (removeVerticalLines)
				{
					list.Add(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXfE3RbT9EUqyaIceVyR+Oycv", 59278));
				}
				if (dilate)
				{
					list.Add(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXe3RZ+6JybD0YJK+DJGUk2v0", 63125));
				}
				if (median)
				{
					list.Add(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXdtZXBacY3kee8FyE2JpXVb8e/CV+sO8Vj/kROY7C30=", 57708));
				}
				if (!double.IsNaN(gamma))
				{
					list.Add(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXd6pkJ1lRRlths/Wq3G9JR9etQ2IoV+tZOF9hm1dP7TfwGYE4iERfiw==", 59776), gamma));
				}
				if (contrast != 0)
				{
					list.Add(string.Format(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXe6Tq70tGqUOdqTk0Km2LI1aMgRhffH299+xQ3aHy70=", 57542), contrast));
				}
				stringBuilder.AppendLine(string.Join(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXebb+esXc2IknHdCHklyTpI=", 58761), list.ToArray()));
				ReportProgress(stringBuilder.ToString(), 100.0);
			}
			// Returns the kept flags in the same order as the RunRecognition parameters.
			return new ImageFilterSettings(deskew, grayscale, removeHorizontalLines, removeVerticalLines, dilate, median, gamma, contrast);
		}
		catch (CancelException)
		{
			throw new OperationCancelledException();
		}
		catch (ExtractionException)
		{
			throw;
		}
		catch (Exception ex)
		{
			throw new ExtractionException(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXcrANz3FbZIpLdqtVpyyFi7YYyaUYbvEML/6+zRW2wOpO2W1", 62433) + ex.Message, ex);
		}
		finally
		{
			// Runs on success, cancel and failure alike, so the rendered bitmap and the renderer
			// are always released.
			bitmap?.Dispose();
			if (renderer != null)
			{
				renderer.Dispose();
			}
		}
	}

	/// <summary>
	/// Appends a preprocessing filter to the extractor's collection for each matching setting. A
	/// NaN gamma or a zero contrast adds nothing.
	/// </summary>
	public void ApplyBestSettings(ImageFilterSettings settings, TableExtractorBase extractor)
	{
		if (settings.Deskew)
		{
			extractor.OCRImagePreprocessingFilters.AddDeskew();
		}
		if (settings.HorizontalLinesRemover)
		{
			extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
		}
		if (settings.VerticalLinesRemover)
		{
			extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
		}
		if (settings.Dilate)
		{
			extractor.OCRImagePreprocessingFilters.AddDilate();
		}
		if (settings.SecondDilate)
		{
			extractor.OCRImagePreprocessingFilters.AddMedian();
		}
		if (!double.IsNaN(settings.GammaCorrection))
		{
			extractor.OCRImagePreprocessingFilters.AddGammaCorrection(settings.GammaCorrection);
		}
		if (settings.Contrast != 0)
		{
			extractor.OCRImagePreprocessingFilters.AddContrast(settings.Contrast);
		}
	}

	/// <summary>
	/// Same mapping as the TableExtractorBase overload, applied to a SearchablePdfMaker's filter
	/// collection.
	/// </summary>
	public void ApplyBestSettings(ImageFilterSettings settings, SearchablePdfMaker extractor)
	{
		if (settings.Deskew)
		{
			extractor.OCRImagePreprocessingFilters.AddDeskew();
		}
		if (settings.HorizontalLinesRemover)
		{
			extractor.OCRImagePreprocessingFilters.AddHorizontalLinesRemover();
		}
		if (settings.VerticalLinesRemover)
		{
			extractor.OCRImagePreprocessingFilters.AddVerticalLinesRemover();
		}
		if (settings.Dilate)
		{
			extractor.OCRImagePreprocessingFilters.AddDilate();
		}
		if (settings.SecondDilate)
		{
			extractor.OCRImagePreprocessingFilters.AddMedian();
		}
		if (!double.IsNaN(settings.GammaCorrection))
		{
			extractor.OCRImagePreprocessingFilters.AddGammaCorrection(settings.GammaCorrection);
		}
		if (settings.Contrast != 0)
		{
			extractor.OCRImagePreprocessingFilters.AddContrast(settings.Contrast);
		}
	}

	/// <summary>
	/// Writes only non-default values: the language when it differs from a looked-up default, the
	/// resolution when it is not 300, and rotation detection only when it is true.
	/// </summary>
	internal override JsonObject SerializeForProfile()
	{
		JsonObject result = base.SerializeForProfile();
		if (OCRLanguage != StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXf6XN4IAi/KxEjDqSzavWEYC", 57841))
		{
			result.Add(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXev9oCKaIY0jzoNpkFWDbaeg", 61938), OCRLanguage);
		}
		if (OCRResolution != 300f)
		{
			result.Add(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXe7fU8jisporBYuTyliZfD5j", 58103), OCRResolution);
		}
		if (OCRDetectPageRotation)
		{
			result.Add(StringDecoder.Lookup("zn8D+AaEUxb3nworD2nkXeqXWt0Sf5yXgg0p8zYyPy/J", 61569), OCRDetectPageRotation);
		}
		return result;
	}

	/// <summary>
	/// The handler receives a percent already rounded and capped by ReportProgress, and may set
	/// cancel to true to abort.
	/// </summary>
	public delegate void ProgressHandler(object sender, string message, double progress, ref bool cancel);
}
