/*
 * Collects regions of a loaded PDF to cover or blank out, then writes a new PDF with those regions
 * hidden. The MarkForRemoval, MarkObjectsInArea and MarkContent methods search through one shared
 * engine and store what they find in four dictionaries keyed by zero-based page index. Save reads
 * all four dictionaries. It either rebuilds each affected page as a rendered image with filled
 * boxes, or draws text items, fills boxes and applies redactions on the original pages.
 * ClearAllAreas empties every dictionary and resets the engine, so one instance can be reused for
 * the next job.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Bytescout.PDFExtractor;

internal class PdfAreaExtractor : ExtractorHost, IDisposable, IPdfExtractor {
	/// <summary>
	/// This one engine holds the loaded document and the search settings. Each MarkForRemoval
	/// overload and MarkObjectsInArea overwrite the settings they need before searching, while
	/// MarkContentAtPoint and MarkContentInArea set none and run with whatever an earlier call
	/// left.
	/// </summary>
	private readonly ExtractorEngine engine;

	/// <summary>
	/// Reads and writes the engine's RegistrationName, one of the two values the second constructor
	/// also hands to the engine.
	/// </summary>
	public string Title {
		get {
			return engine.RegistrationName;
		}
		set {
			engine.RegistrationName = value;
		}
	}

	/// <summary>
	/// Reads and writes the engine's RegistrationKey.
	/// </summary>
	public string Subject {
		get {
			return engine.RegistrationKey;
		}
		set {
			engine.RegistrationKey = value;
		}
	}

	/// <summary>
	/// Handlers are attached to the engine's PasswordRequired event, so they run whenever the
	/// engine raises that event.
	/// </summary>
	public event EventHandler Progress {
		add {
			engine.PasswordRequired += value;
		}
		remove {
			engine.PasswordRequired -= value;
		}
	}

	public string Password {
		get {
			return engine.Password;
		}
		set {
			engine.Password = value;
		}
	}

	/// <summary>
	/// Handlers are attached to the engine's ParsingError event.
	/// </summary>
	public event ExtractorBase.ParsingErrorEventHandler ErrorOccurred {
		add {
			engine.ParsingError += value;
		}
		remove {
			engine.ParsingError -= value;
		}
	}

	public string Creator => engine.Version;

	/// <summary>
	/// Computed on every read from the engine's RegInfo; nothing is cached here.
	/// </summary>
	public DocumentInfo2 Document => ((ExtractorBase)engine).RegInfo.GetLicenseInfo();

	/// <summary>
	/// Implemented explicitly, so both extraction-mode accessors are reachable only through
	/// ExtractorHost, and both map to the engine's PageDataCaching.
	/// </summary>
	ExtractionMode ExtractorHost.GetExtractionMode() {
		return engine.PageDataCaching;
	}

	void ExtractorHost.SetExtractionMode(ExtractionMode value) {
		engine.PageDataCaching = value;
	}

	public OutlineCollection PageLayout => engine.ComHelpers;

	public bool ExtractWordsAsLines {
		get {
			return engine.ExtractWordsAsLines;
		}
		set {
			engine.ExtractWordsAsLines = value;
		}
	}

	/// <summary>
	/// Every search method except the two taking ExtractionArea checks this first, as does Save,
	/// and throws ExtractionException when it is false.
	/// </summary>
	public bool IsOpen => engine.IsDocumentLoaded;

	/// <summary>
	/// Search hits per page, kept so that repeated finds of the same glyphs are merged by
	/// MergeFoundArea, then drawn or filled by Save.
	/// </summary>
	private readonly Dictionary<int, List<ExtractionArea>> foundAreas = new Dictionary<int, List<ExtractionArea>>();

	/// <summary>
	/// Rectangles from an area search in which none of the given rectangles found any object; Save
	/// fills them as plain boxes.
	/// </summary>
	private readonly Dictionary<int, List<RectangleF>> unmatchedAreas = new Dictionary<int, List<RectangleF>>();

	/// <summary>
	/// One RedactionResult per page for each MarkObjectsInArea call, applied in Save's non-image
	/// branch.
	/// </summary>
	private readonly Dictionary<int, List<RedactionResult>> redactions = new Dictionary<int, List<RedactionResult>>();

	/// <summary>
	/// Content ranges found by point or area, redacted in Save's non-image branch.
	/// </summary>
	private readonly Dictionary<int, List<ContentRange>> contentRanges = new Dictionary<int, List<ContentRange>>();

	public bool FillBackground {
		get {
			return fillBackground;
		}
		set {
			fillBackground = value;
		}
	}

	/// <summary>
	/// When false, Save fills boxes with white rather than FillColor.
	/// </summary>
	private bool fillBackground;

	public bool ShowImageFills {
		get {
			return showImageFills;
		}
		set {
			showImageFills = value;
		}
	}

	/// <summary>
	/// Read only in Save's non-image branch, and only while FillBackground is true; there it
	/// decides whether the text items are drawn before the boxes are filled.
	/// </summary>
	private bool showImageFills = true;

	public Color FillColor {
		get {
			return fillColor;
		}
		set {
			fillColor = value;
		}
	}

	private Color fillColor = Color.Black;

	public bool RenderPagesAsImages {
		get {
			return renderPagesAsImages;
		}
		set {
			renderPagesAsImages = value;
		}
	}

	private bool renderPagesAsImages;

	public float RenderingResolution {
		get {
			return renderingResolution;
		}
		set {
			renderingResolution = value;
		}
	}

	/// <summary>
	/// Pixels per inch for rendered pages. Save divides PDF points by 72 and multiplies by this, so
	/// at 300 a 72-point inch becomes 300 pixels.
	/// </summary>
	private float renderingResolution = 300f;

	public EmbeddedImageFormat ImageFormat {
		get {
			return imageFormat;
		}
		set {
			imageFormat = value;
		}
	}

	/// <summary>
	/// Save encodes pages as JPEG when this is 0, which is the field's default, and uses
	/// EncodedImage's own encoding for any other value.
	/// </summary>
	private EmbeddedImageFormat imageFormat;

	public int JPEGQuality {
		get {
			return jpegQuality;
		}
		set {
			jpegQuality = value;
		}
	}

	/// <summary>
	/// Applied only when ImageFormat is 0.
	/// </summary>
	private int jpegQuality = 90;

	public bool ShadowTextExtraction {
		get {
			return engine.ExtractShadowLikeText;
		}
		set {
			engine.ExtractShadowLikeText = value;
		}
	}

	/// <summary>
	/// Both constructors set PageDataCaching to Standard; this one creates the engine without
	/// registration values.
	/// </summary>
	public PdfAreaExtractor() {
		engine = new ExtractorEngine {
			PageDataCaching = ExtractionMode.Standard
		};
	}

	public PdfAreaExtractor(string registrationName, string registrationKey) {
		engine = new ExtractorEngine(registrationName, registrationKey) {
			PageDataCaching = ExtractionMode.Standard
		};
	}

	/// <summary>
	/// Releases only the engine; the stored areas stay in memory until the object is collected.
	/// </summary>
	public void Dispose() {
		engine.Dispose();
	}

	/// <summary>
	/// All four dictionaries and the engine are cleared together, so stored results never outlive
	/// the document they were found in.
	/// </summary>
	public void ClearAllAreas() {
		foundAreas.Clear();
		unmatchedAreas.Clear();
		redactions.Clear();
		contentRanges.Clear();
		engine.Reset();
	}

	public void OpenFile(string fileName) {
		engine.LoadDocumentFromFile(fileName);
	}

	public void Load(Stream stream) {
		engine.LoadDocumentFromStream(stream);
	}

	public void SetSource(object source) {
		engine.LoadDocumentFromVariant(source);
	}

	public int GetPageCount() {
		return engine.GetPageCount();
	}

	public int GetPageRotation(int pageIndex) {
		return engine.GetPageRotationAngle(pageIndex);
	}

	[ComVisible(false)]
	public RectangleF GetPageRectangle(int pageIndex) {
		return engine.GetPageRectangle(pageIndex);
	}

	[ComVisible(false)]
	public RectangleF GetPageRectangle(int pageIndex, bool applyRotation) {
		return engine.GetPageRectangle(pageIndex, applyRotation);
	}

	/// <summary>
	/// These four accessors each return one engine page-rectangle value, in order GetPageRect_Left,
	/// GetPageRect_Top, GetPageRect_Width and GetPageRect_Height.
	/// </summary>
	public float GetPageWidth(int pageIndex) {
		return engine.GetPageRect_Left(pageIndex);
	}

	public float GetPageHeight(int pageIndex) {
		return engine.GetPageRect_Top(pageIndex);
	}

	public float GetPageScaleX(int pageIndex) {
		return engine.GetPageRect_Width(pageIndex);
	}

	public float GetPageScaleY(int pageIndex) {
		return engine.GetPageRect_Height(pageIndex);
	}

	/// <summary>
	/// Returns the engine's IsEncrypted result for the loaded document.
	/// </summary>
	public bool ValidateDocument() {
		return engine.IsEncrypted();
	}

	[ComVisible(false)]
	public RectangleF FindTextBounds(int pageIndex, PointF point) {
		if (!IsOpen) {
			throw new ExtractionException(StringDecoder.Lookup("\ub666\ue423\u1022\uf42f\u27bf\ub14e\ue472\u1044\uf43c\u27c2\ub15f\ue47c\u1044\uf449\u27c0\ub143\ue46f\u1033\uf42e\u27c2\ub154\ue463\u1036\uf44b\u27ca\ub162\ue476\u1033\uf424\u27ca\ub15e\ue471\u1036", 58346));
		}
		return ExtractionHelper.BuildExtractionArea(engine, pageIndex, point);
	}

	/// <summary>
	/// Null or empty text throws before any search; otherwise the text is wrapped in a one-element
	/// array for the list overload.
	/// </summary>
	public bool MarkForRemoval(int pageIndex, string text, bool caseSensitive) {
		if (string.IsNullOrEmpty(text)) {
			throw new ArgumentException(StringDecoder.Lookup("\ub62c\ue401\u1071\uf468\u27cd\ub618\ue446\u105f\uf466\u27df\ub601\ue441\u1048\uf469\u27f0\ub658\ue47d\u105f\uf474\u27ed\ub65b\ue400\u1045\uf461\u27e0\ub65f\ue470\u1060\uf408\u27fa\ub64c\ue452\u1064\uf42f\u27f9\ub615\ue44c\u105f", 58347), StringDecoder.Lookup("\ub62c\ue401\u1071", 62153));
		}
		return MarkForRemoval(pageIndex, new string[1] {
			text
		}, caseSensitive);
	}

	[ComVisible(false)]
	public bool MarkForRemoval(int pageIndex, IEnumerable<string> texts, bool caseSensitive) {
		if (texts == null) {
			throw new ArgumentNullException(StringDecoder.Lookup("\ub625\ue402\u1075\uf46c\u27cc\ub602\ue400\u1041\uf420\u27f4\ub600\ue448\u105f\uf40b\u27f6\ub613\ue40e\u1044", 61952));
		}
		if (!IsOpen) {
			throw new ExtractionException(StringDecoder.Lookup("\ub640\ue456\u1047\uf428\u27d1\ub608\ue466\u1047\uf424\u27cd\ub60f\ue478\u1058\uf422\u27db\ub645\ue47d\u1045\uf420\u27ca\ub615\ue55e\u106c\uf424\u27be\ub619\ue45c\u1045\uf468\u27b3\ub641\ue461\u1045\uf473\u27af\ub622\ue46a\u105f\uf469\u27b7\ub609\ue45d\u1063\uf41d\u27b9\ub611\ue477\u1046\uf428\u27ac\ub609\ue54e\u1045\uf473\u27a8\ub65e\ue447\u105f", 57719));
		}
		// Turning AreaSearch off and resetting the extraction area makes FindObjects search the
		// whole page, not a rectangle left by an earlier area or point search.
		engine.AreaSearch = false;
		engine.SearchMode = ExtractionMode2.None;
		engine.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;
		engine.ResetExtractionArea();
		// The page entry is created even when nothing is found, so Save then sees a non-empty
		// foundAreas and, in image mode, rebuilds that page.
		if (!foundAreas.ContainsKey(pageIndex)) {
			foundAreas.Add(pageIndex, new List<ExtractionArea>());
		}
		bool result = false;
		// Returns true if at least one text matched. Each hit is merged so that glyphs already
		// stored are not kept twice.
		foreach (string item in texts) {
			if (engine.FindObjects(pageIndex, item, caseSensitive)) {
				result = true;
				MergeFoundArea(pageIndex, engine.LastFoundArea);
			}
		}
		return result;
	}

	[ComVisible(false)]
	public bool MarkForRemoval(int pageIndex, RectangleF area) {
		return MarkForRemoval(pageIndex, new RectangleF[1] {
			area
		});
	}

	public bool MarkForRemoval(int pageIndex, float left, float top, float width, float height) {
		return MarkForRemoval(pageIndex, new RectangleF[1] {
			new RectangleF(left, top, width, height)
		});
	}

	[ComVisible(false)]
	public bool MarkForRemoval(int pageIndex, IEnumerable<RectangleF> areas) {
		if (areas == null) {
			throw new ArgumentNullException(StringDecoder.Lookup("\ub62c\ue452\u1060\uf40b\u27ff\ub64b\ue463\u1069\uf431\u27f7\ub608\ue469\u1063\uf428\u27fb\ub609\ue456\u1063\uf449\u27ed\ub609\ue447\u105f", 61130));
		}
		if (!IsOpen) {
			throw new ExtractionException(StringDecoder.Lookup("\ub642\ue461\u1058\uf42b\u27d1\ub658\ue451\u1045\uf415\u27d5\ub653\ue46c\u1045\uf442\u27cd\ub647\ue465\u1052\uf441\u27db\ub663\ue46c\u1075\uf422\u27ca\ub649\ue44b\u1061\uf42d\u27be\ub657\ue451\u1044\uf415\u27b1\ub647\ue441\u1044\uf430\u27af\ub662\ue464\u1064\uf421\u27b7\ub658\ue470\u1071", 58355));
		}
		// Each rectangle is searched on its own with the engine limited to it. A hit counts only
		// when LastFoundArea holds at least one entry.
		engine.AreaSearch = true;
		engine.SearchMode = ExtractionMode2.None;
		engine.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;
		if (!foundAreas.ContainsKey(pageIndex)) {
			foundAreas.Add(pageIndex, new List<ExtractionArea>());
		}
		bool flag = false;
		foreach (RectangleF item in areas) {
			engine.ResetExtractionArea();
			engine.SetExtractionArea(item);
			if (engine.FindObjects(pageIndex, StringDecoder.Lookup("\ub642\ue457\u1058\uf42a", 62037), false) && engine.LastFoundArea.bvfr.Count > 0) {
				flag = true;
				foundAreas[pageIndex].Add(engine.LastFoundArea);
			}
		}
		// Rectangles are kept as unmatched boxes only when none of them matched, and then all are
		// kept. If even one matched, the others that found nothing are dropped.
		if (!flag) {
			if (!unmatchedAreas.ContainsKey(pageIndex)) {
				unmatchedAreas.Add(pageIndex, new List<RectangleF>());
			}
			unmatchedAreas[pageIndex].AddRange(areas);
		}
		return flag;
	}

	[ComVisible(false)]
	public bool MarkForRemoval(int pageIndex, PointF point) {
		return MarkForRemoval(pageIndex, new PointF[1] {
			point
		});
	}

	public bool MarkForRemoval(int pageIndex, float x, float y) {
		return MarkForRemoval(pageIndex, new PointF[1] {
			new PointF(x, y)
		});
	}

	[ComVisible(false)]
	public bool MarkForRemoval(int pageIndex, IEnumerable<PointF> points) {
		if (points == null) {
			throw new ArgumentNullException(StringDecoder.Lookup("\ub62c\ue452\u1060\uf40b\u27ff\ub64b\ue463\u1069\uf431\u27f7\ub600\ue46e\u1056\uf408\u27fc\ub656\ue476\u1057\uf47f\u27e8\ub62f\ue44a\u105f", 58425));
		}
		if (!IsOpen) {
			throw new ExtractionException(StringDecoder.Lookup("\ub642\ue461\u1058\uf42b\u27d1\ub658\ue451\u1045\uf415\u27d5\ub653\ue46c\u1045\uf442\u27cd\ub653\ue45b\u104f\uf46d\u27bd\ub65c\ue47d\u1063\uf40b\u27f3\ub64a\ue460\u1063\uf40b\u27f5\ub621\ue44d\u1044", 60520));
		}
		engine.AreaSearch = true;
		engine.SearchMode = ExtractionMode2.None;
		engine.ExtractionAreaUsageMode = ExtractionAreaUsageMode.UseAllIntersectingObjects;
		if (!foundAreas.ContainsKey(pageIndex)) {
			foundAreas.Add(pageIndex, new List<ExtractionArea>());
		}
		bool flag = false;
		foreach (PointF item in points) {
			engine.ResetExtractionArea();
			// The point becomes a 1 by 1 rectangle with the point as its top-left corner. Unlike
			// the rectangle overload, points that find nothing are not stored.
			engine.SetExtractionArea(new RectangleF(item, new SizeF(1f, 1f)));
			if (engine.FindObjects(pageIndex, StringDecoder.Lookup("\ub642\ue457\u1058\uf429\u27d5\ub658\ue45d\u1067\uf409\u27ff", 59936), false) && engine.LastFoundArea.bvfr.Count > 0) {
				flag = true;
				foundAreas[pageIndex].Add(engine.LastFoundArea);
			}
		}
		return flag;
	}

	[ComVisible(false)]
	public void MarkForRemoval(ExtractionArea area) {
		if (area == null) {
			throw new ArgumentNullException(StringDecoder.Lookup("\ub645\ue414\u106c\uf475\u27d3\ub67c\ue45c\u1068\uf44f\u27c1\ub657\ue455\u1066\uf44d\u27cd\ub653\ue45e\u106f\uf465", 61557));
		}
		if (!foundAreas.ContainsKey(area.PageIndex)) {
			foundAreas.Add(area.PageIndex, new List<ExtractionArea>());
			foundAreas[area.PageIndex].Add(area);
		} else {
			MergeFoundArea(area.PageIndex, area);
		}
	}

	[ComVisible(false)]
	public void MarkForRemoval(IEnumerable<ExtractionArea> areas) {
		if (areas == null) {
			throw new ArgumentNullException(StringDecoder.Lookup("\ub652\ue44f\u105d\uf435\u27df\ub64b\ue441\u1058\uf41f\u27f8\ub641\ue44a\u105b\uf428\u27f6\ub652\ue457\u4026\uf41f\u27f7\ub652\ue444\u1058\uf463\u27f7\ub649\ue44a\u1047", 63715));
		}
		foreach (ExtractionArea item in areas) {
			if (!foundAreas.ContainsKey(item.PageIndex)) {
				foundAreas.Add(item.PageIndex, new List<ExtractionArea>());
				foundAreas[item.PageIndex].Add(item);
			} else {
				MergeFoundArea(item.PageIndex, item);
			}
		}
	}

	/// <summary>
	/// Compares every entry of the new area's bvfr list with every entry already stored for the
	/// page. Two entries match when the stored Text contains the candidate's MatchedText, both hold
	/// the same number of glyphs, and each glyph pair has equal X, Y and Size.
	/// </summary>
	private void MergeFoundArea(int pageIndex, ExtractionArea area) {
		bool flag = false;
		// Each item of the new area that an item already stored holds at the same glyphs.
		bool[] matched = new bool[area.bvfr.Count];
		foreach (ExtractionArea item in foundAreas[pageIndex]) {
			for (int i = 0; i < item.bvfr.Count; i++) {
				ObjectCollection existing = (ObjectCollection)(object)item.bvfr[i];
				for (int j = 0; j < area.bvfr.Count; j++) {
					ObjectCollection candidate = (ObjectCollection)(object)area.bvfr[j];
					// A text or glyph-count mismatch skips the pair before any glyph is compared.
					if (!existing.Text.Contains(candidate.MatchedText) || existing.Glyphs.Count != candidate.Glyphs.Count) {
						continue;
					}
					flag = true;
					// One differing glyph resets flag, so a pair counts only if every glyph
					// agrees.
					for (int k = 0; k < existing.Glyphs.Count; k++) {
						if (existing.Glyphs[k].X != candidate.Glyphs[k].X || existing.Glyphs[k].Y != candidate.Glyphs[k].Y || existing.Glyphs[k].Size != candidate.Glyphs[k].Size) {
							flag = false;
							break;
						}
					}
					if (flag) {
						// Replace blanks every occurrence of the matched text. For example, stored
						// Text "secret secret" with MatchedText "secret" becomes twelve spaces
						// plus the middle space, keeping the length unchanged.
						existing.Text = existing.Text.Replace(candidate.MatchedText, new string(' ', candidate.MatchedText.Length));
						// The stored item draws what is left of the text, so this copy draws nothing.
						candidate.Text = new string(' ', candidate.Text.Length);
						matched[j] = true;
					}
				}
			}
		}
		// The area is stored only if some entry found no twin. An area with no entries is never
		// stored, because IndexOf on an empty array returns -1.
		if (Array.IndexOf(matched, false) >= 0) {
			foundAreas[pageIndex].Add(area);
		}
	}

	[ComVisible(false)]
	public void MarkObjectsInArea(int pageIndex, RectangleF area) {
		if (!IsOpen) {
			throw new ExtractionException(StringDecoder.Lookup("\ub61c\ue467\u1043\uf440\u27d3\ub64f\ue421\u1040\uf41a\u27dc\ub65a\ue460\u1071\uf407\u27de\ub642\ue47c\u1057\uf416\u27ca\ub645\ue452\u1042\uf46d\u27bc\ub65c\ue455\u0038\uf429\u27ba\ub619\ue445\u0032\uf474\u27b2\ub611\ue465\u1053\uf407\u27b0\ub651\ue475\u1068\uf401\u27a6\ub648\ue400", 62253));
		}
		// Uses the enum's default usage mode, unlike the UseAllIntersectingObjects that the
		// MarkForRemoval searches set.
		engine.ExtractionAreaUsageMode = default(ExtractionAreaUsageMode);
		engine.ResetExtractionArea();
		engine.SetExtractionArea(area);
		// A negative pageIndex means every page. With 3 pages, -1 gives the range 0 to 2, while 1
		// gives just page 1.
		int num = ((pageIndex >= 0) ? pageIndex : 0);
		int num2 = ((pageIndex >= 0) ? pageIndex : (engine.GetPageCount() - 1));
		for (int i = num; i <= num2; i++) {
			RedactionResult item = engine.RedactArea(i);
			if (!redactions.ContainsKey(i)) {
				redactions.Add(i, new List<RedactionResult>());
			}
			redactions[i].Add(item);
		}
	}

	public void MarkObjectsInArea(int pageIndex, float left, float top, float width, float height) {
		MarkObjectsInArea(pageIndex, new RectangleF(left, top, width, height));
	}

	[ComVisible(false)]
	public void MarkContentAtPoint(int pageIndex, PointF point) {
		if (!IsOpen) {
			throw new ExtractionException(StringDecoder.Lookup("\ub61c\ue467\u1043\uf428\u27d8\ub648\ue402\u1062\uf40a\u27ff\ub647\ue45f\u105f\uf417\u27c5\ub658\ue45c\u1044\uf46a\u27dc\ub643\ue47f\u1059\uf435\u27cc\ub653\ue44f\u1068\uf408\u27c0\ub653\ue46f\u1059\uf415\u27d6\ub646\ue46b\u105f", 59154));
		}
		int num = ((pageIndex >= 0) ? pageIndex : 0);
		int num2 = ((pageIndex >= 0) ? pageIndex : (engine.GetPageCount() - 1));
		for (int i = num; i <= num2; i++) {
			if (!contentRanges.ContainsKey(i)) {
				contentRanges.Add(i, new List<ContentRange>());
			}
			// Stores one content range per page for the point, using the same all-pages rule for a
			// negative index.
			contentRanges[i].Add(engine.FindContentAt(i, point));
		}
	}

	public void MarkContentAtPoint(int pageIndex, float x, float y) {
		MarkContentAtPoint(pageIndex, new PointF(x, y));
	}

	[ComVisible(false)]
	public void MarkContentInArea(int pageIndex, RectangleF area) {
		if (!IsOpen) {
			throw new ExtractionException(StringDecoder.Lookup("\ub656\ue47c\u1053\uf43d\u27ea\ub618\ue40b\u105f\uf437\u27d0\ub645\ue446\u105f\uf415\u27cb\ub609\ue460\u1058\uf451\u27c7\ub660\ue477\u1045\uf42e\u27d5\ub653\ue47c\u1043\uf42d\u27d4\ub641\ue457\u1047\uf403\u27d0\ub643\ue451\u1045\uf437\u27d9\ub635\ue457\u106c\uf42c\u27d2\ub64d\ue400\u104c\uf42c", 63016));
		}
		int num = ((pageIndex >= 0) ? pageIndex : 0);
		int num2 = ((pageIndex >= 0) ? pageIndex : (engine.GetPageCount() - 1));
		for (int i = num; i <= num2; i++) {
			if (!contentRanges.ContainsKey(i)) {
				contentRanges.Add(i, new List<ContentRange>());
			}
			// FindContentIn may return several ranges; all are appended.
			contentRanges[i].AddRange(engine.FindContentIn(i, area));
		}
	}

	public void MarkContentInArea(int pageIndex, float left, float top, float width, float height) {
		MarkContentInArea(pageIndex, new RectangleF(left, top, width, height));
	}

	/// <summary>
	/// FileMode.Create truncates an existing file before saving. Any failure, including Save's own
	/// argument and state checks, is rethrown as ExtractionException with the original as inner
	/// exception.
	/// </summary>
	public void Save(string fileName) {
		try {
			using FileStream stream = File.Open(fileName, FileMode.Create);
			Save(stream);
		} catch (Exception ex) {
			throw new ExtractionException(StringDecoder.Lookup("\ub62b\ue457\u1059\uf43b\u27d9\ub64f\ue454\u1044\uf436\u27c5\ub657\ue45d\u1058\uf40d\u27ca\ub644\ue40f\u0034\uf434\u27d4\ub64a\ue446\u1063\uf432\u27d2\ub658\ue45b\u105f\uf43c\u27c9\ub656\ue477\u1058\uf43c\u27cb\ub64b\ue476\u104c\uf43b\u27fb\ub641\ue457\u1041\uf42a\u27de\ub658\ue46e", 58706), ex);
		}
	}

	[ComVisible(false)]
	public void Save(Stream stream) {
		if (stream == null) {
			throw new ArgumentNullException(StringDecoder.Lookup("\ub641\ue457\u1063\uf42a\u27b3\ub616\ue479\u1051\uf40b\u27b7\ub644\ue401\u105c\uf473\u27b3\ub61a\ue456\u1059\uf45e\u27b3\ub650\ue475\u1045\uf434\u27f5\ub657\ue45c\u1068\uf43c\u27f8\ub619\ue441", 61633));
		}
		if (!IsOpen) {
			throw new ExtractionException(StringDecoder.Lookup("\ub642\ue461\u1058\uf428\u27dd\ub654\ue456\u1055\uf407\u27ce\ub658\ue477\u1072\uf428\u27d6\ub653\ue45b\u1053\uf418\u27d6\ub663\ue44d\u1041\uf40a\u27d8\ub681\ue447\u1045\uf41f\u27ce\ub677\ue46a\u1045\uf440\u27cf\ub666\ue47f\u0043\uf408\u27de\ub656\ue445\u105f", 62953));
		}
		// Saving with nothing marked in any of the four dictionaries throws.
		if (foundAreas.Count == 0 && redactions.Count == 0 && contentRanges.Count == 0 && unmatchedAreas.Count == 0) {
			throw new ExtractionException(StringDecoder.Lookup("", 62569));
		}
		// Image mode: each affected page is rendered to a bitmap, boxes are painted on it, and the
		// page is replaced by a page holding only that picture.
		if (RenderPagesAsImages) {
			using PdfDocument3 document = new PdfDocument3();
			document.LoadFrom(engine.DocumentStream);
			for (int i = 0; i < engine.GetPageCount(); i++) {
				// Only found and unmatched areas decide which pages are rebuilt here and what is
				// filled on them.
				if (!foundAreas.ContainsKey(i) && !unmatchedAreas.ContainsKey(i)) {
					continue;
				}
				using ImageWriter writer = ImageWriter.Create(i, engine.Document, ImageUtils.ImageType.png);
				using Image image = PageRenderer2.RenderPage(writer, RenderingResolution, false);
				// The brush is white unless FillBackground is set.
				Brush brush = (FillBackground ? new SolidBrush(FillColor) : Brushes.White);
				if (foundAreas.ContainsKey(i)) {
					using Graphics graphics = Graphics.FromImage(image);
					foreach (ExtractionArea item in foundAreas[i]) {
						// Boxes grow by 1 point on each side horizontally and 2 vertically. For
						// example, bounds at left 100, width 50 become left 99, width 52.
						RectangleF rectangleF = RectangleF.Inflate(item.Bounds, 1f, 2f);
						// Points are converted to pixels and truncated. At 300 dpi, left 99 gives
						// 99/72*300 = 412.5, which becomes 412, and width 52 gives 216.67, which
						// becomes 216.
						Rectangle rect = new Rectangle((int)(rectangleF.Left / 72f * RenderingResolution), (int)(rectangleF.Top / 72f * RenderingResolution), (int)(rectangleF.Width / 72f * RenderingResolution), (int)(rectangleF.Height / 72f * RenderingResolution));
						graphics.FillRectangle(brush, rect);
					}
				}
				if (unmatchedAreas.ContainsKey(i)) {
					using Graphics graphics2 = Graphics.FromImage(image);
					foreach (RectangleF item2 in unmatchedAreas[i]) {
						RectangleF rectangleF2 = RectangleF.Inflate(item2, 1f, 2f);
						Rectangle rect2 = new Rectangle((int)(rectangleF2.Left / 72f * RenderingResolution), (int)(rectangleF2.Top / 72f * RenderingResolution), (int)(rectangleF2.Width / 72f * RenderingResolution), (int)(rectangleF2.Height / 72f * RenderingResolution));
						graphics2.FillRectangle(brush, rect2);
					}
				}
				// Only the brush created here is disposed; Brushes.White is a shared system brush.
				if (FillBackground) {
					brush.Dispose();
				}
				// The new page takes the writer's pixel size as its dimensions.
				PdfPage page = new PdfPage((float)writer.Width, (float)writer.Height);
				EncodedImage encodedImage = ((ImageFormat != 0) ? new EncodedImage(image) : new EncodedImage(image, ImageCompression.Jpeg, JPEGQuality));
				page.Canvas.DrawImage(encodedImage, 0f, 0f, (float)writer.Width, (float)writer.Height);
				// Removing and inserting at the same index keeps the page order.
				document.Pages.RemoveAt(i);
				document.Pages.Insert(i, page);
			}
			document.Save(stream);
		} else {
			// Non-image mode edits the original pages. The paint is FillColor or white, matching
			// the brush rule above.
			ColorPaint paint = (FillBackground ? new ColorPaint(new RgbColor(FillColor.R, FillColor.G, FillColor.B)) : new ColorPaint(new RgbColor(255, 255, 255)));
			using PdfDocument3 document2 = new PdfDocument3(engine.DocumentStream);
			// Text items are drawn unless FillBackground is on and ShowImageFills is off. Boxes
			// are filled only when FillBackground is on.
			foreach (int item3 in foundAreas.Keys) {
				if (FillBackground) {
					if (ShowImageFills) {
						ExtractionHelper.DrawTextItems(document2, foundAreas[item3]);
					}
				} else {
					ExtractionHelper.DrawTextItems(document2, foundAreas[item3]);
				}
				if (!FillBackground) {
					continue;
				}
				foreach (ExtractionArea item4 in foundAreas[item3]) {
					RectangleF rect3 = RectangleF.Inflate(item4.Bounds, 1f, 2f);
					PdfPage page2 = document2.Pages[item3];
					// The canvas is counter-rotated by the page's rotation and shifted by the page
					// size, so the box's coordinates apply in the rotated frame. RestoreState
					// undoes this before the next box.
					page2.Canvas.SaveState();
					switch (page2.Rotation) {
					case PageRotation.Rotate90:
						page2.Canvas.Rotate(-90f);
						page2.Canvas.Translate(0f - page2.Size.Height, 0f);
						break;
					case PageRotation.Rotate180:
						page2.Canvas.Rotate(180f);
						page2.Canvas.Translate(0f - page2.Size.Width, 0f - page2.Size.Height);
						break;
					case PageRotation.Rotate270:
						page2.Canvas.Rotate(-270f);
						page2.Canvas.Translate(0f, 0f - page2.Size.Width);
						break;
					}
					page2.Canvas.FillRectangle(paint, rect3);
					page2.Canvas.RestoreState();
				}
			}
			// Redactions and content ranges are applied after the found-area boxes, on every page
			// that has them.
			foreach (int item5 in redactions.Keys) {
				foreach (RedactionResult item6 in redactions[item5]) {
					ExtractionHelper.ApplyRedaction(document2, item6);
				}
			}
			foreach (int item7 in contentRanges.Keys) {
				foreach (ContentRange item8 in contentRanges[item7]) {
					ExtractionHelper.RedactRange(document2, item8);
				}
			}
			foreach (int item9 in unmatchedAreas.Keys) {
				foreach (RectangleF item10 in unmatchedAreas[item9]) {
					// Unmatched boxes grow by 1 point in both directions, not the 1 by 2 used for
					// found areas.
					RectangleF rectangleF3 = RectangleF.Inflate(item10, 1f, 1f);
					PdfPage page3 = document2.Pages[item9];
					page3.Canvas.SaveState();
					switch (page3.Rotation) {
					case PageRotation.Rotate90:
						page3.Canvas.Rotate(-90f);
						page3.Canvas.Translate(0f - page3.Size.Height, 0f);
						break;
					case PageRotation.Rotate180:
						page3.Canvas.Rotate(180f);
						page3.Canvas.Translate(0f - page3.Size.Width, 0f - page3.Size.Height);
						break;
					case PageRotation.Rotate270:
						page3.Canvas.Rotate(-270f);
						page3.Canvas.Translate(0f, 0f - page3.Size.Width);
						break;
					}
					document2.Pages[item9].Canvas.FillRectangle(paint, rectangleF3);
					page3.Canvas.RestoreState();
				}
			}
			document2.Save(stream);
		}
		// The stream is flushed but left open, so the caller still owns and closes it.
		stream.Flush();
	}

	/// <summary>
	/// Saves into memory and returns whatever ByteConverter.aqjb makes of the bytes. Save's checks
	/// apply, so it throws when no document is loaded or nothing is marked.
	/// </summary>
	public object ToByteArray() {
		using MemoryStream memoryStream = new MemoryStream();
		Save(memoryStream);
		return ByteConverter.aqjb(memoryStream.ToArray());
	}
}
