using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using Bytescout.PDF;
using Bytescout.Internal;
using AnyJsonObject = JsonObject;
using AnyJsonArray = Newtonsoft.Json.Linq.JArray;
using AnyJsonPair = Newtonsoft.Json.Linq.JProperty;
using AnyJsonTextWriter = Newtonsoft.Json.JsonTextWriter;
using AnyJsonFormatting = Newtonsoft.Json.Formatting;
using AnyJsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace Bytescout.PDFExtractor
{
	internal abstract partial class BaseExtractor : IPdfExtractor, IDisposable, IExtractionAreaSupport, IProfileSupport
	{
		#region Misc

		internal bool SkipDemoNagsForInternalUse;

		protected BaseExtractor()
		{
			_profileManager = new ProfileManager(this);
		}
		protected BaseExtractor(string registrationName, string registrationKey)
			: this()
		{
			RegistrationName = registrationName;
			RegistrationKey = registrationKey;
		}

		public void Dispose()
		{
			this.Reset();
			// Reset runs first so the document and stream are released before the profile manager.
			_profileManager.Dispose();
		}

		public virtual void Reset()
		{
			#region Reset Document
			// Callbacks are detached before disposing, so no progress or parsing-error events
			// reach this extractor from a document being torn down.
			if (Document != null) {
				if (Document.ProgressCallback != null) {
					Document.ProgressCallback = null;
				}
				if (Document.ParsingErrorCallback != null) {
					Document.ParsingErrorCallback = null;
				}
				Document.Dispose();
				Document = null;
			}
			if (_fileStream != null) {
				_fileStream.Dispose();
				_fileStream = null;
			}
			#endregion
			#region Reset Extraction Area
			ExtractionAreaInternal = RectangleF.Empty;
			this._previousExtractionArea = RectangleF.Empty;
			this._previousExtractionPageID = -1;
			#endregion
		}
		#endregion
		#region Document Loading / Saving
		/// <summary>
		/// Opens the source PDF file.
		/// </summary>
		/// <param name="fileName">The PDF source file (can be a PDF document in .pdf or FDF format).</param>
		public virtual void LoadDocumentFromFile(string fileName)
		{
			// An extraction area set before the load stays (the text panels set it first).
			RectangleF area = ExtractionAreaInternal;
			this.Reset();
			ExtractionAreaInternal = area;
			try
			{
				FileStream fileStream = System.IO.File.OpenRead(fileName);
				_fileStream = fileStream;

				LoadDocumentFromStream(fileStream);
				// The source name is set after loading because LoadDocumentFromStream creates a
				// new Document.
				Document.SourceFileName = fileName;
			}
			catch (DocumentLoadingException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// Every other failure, including a missing file, is wrapped with the original
				// exception kept as the inner one.
				throw new DocumentLoadingException("Could not open source PDF document. Error code: " + ex.Message, ex);
			}
		}

		/// <summary>
		/// Loads the PDF document from stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		public virtual void LoadDocumentFromStream(Stream stream)
		{
			// The stream must be seekable because the encrypted path rewinds it to position 0
			// before decrypting. An empty stream is rejected before any parsing starts.
			if (stream == null || !stream.CanRead || !stream.CanSeek || stream.Length == 0)
				throw new ArgumentException("Error opening document from stream.");

			this.LoadDocumentFromStream(stream, false);
		}
		internal virtual void LoadDocumentFromStream(Stream stream, bool checkPDFA)
		{
			// Reset only when a different stream is owned. LoadDocumentFromFile stores its
			// FileStream in _fileStream before calling here, so that stream is kept open and not
			// disposed.
			if (this._fileStream != null && this._fileStream != stream)
				this.Reset();
			try
			{
				bool cancel = false;
				// A handler can cancel at 1% before any parsing happens.
				this.FireProgressChanged(OperationType.LoadingDocument, 1D, ref cancel);
				if (cancel)
					throw new ExtractionCancelledException();

				this.Document = new InternalDocument();
				this.Document.ProgressCallback = this.ProgressReportFromInternalDocument;
				this.Document.ParsingErrorCallback = this.ParsingErrorFromInternalDocument;
				this.Document.Open(stream, checkPDFA);

				if (this.Document.IsEncrypted) { // crypted document detected
					if (checkPDFA)
					{
						this.Document.IsPdfACompliant = false;
						this.Document.AddPdfAViolation(PdfAViolation.Encryption);
					}
					if (this.CheckPermissions && !this.Document.IsExtractionAllowed)
						throw new PermissionsException("Cannot read PDF file: extraction is not allowed due to permissions.");

					// Decrypt document:
					DocumentDecryptor decryptor = null;
					try
					{
						// Open has already read from the stream, so it is rewound for the
						// decryptor to parse the file again from the start.
						stream.Position = 0;
						decryptor = new DocumentDecryptor(stream, this.Password);
					}
					catch (WrongPasswordException)
					{
						string msg = "Invalid or missing password.";
						// Handlers of PasswordRequired may set Password. There is exactly one
						// retry with the new value, and a second wrong password ends the load.
						if (this.PasswordRequired != null) {
							this.PasswordRequired(this, EventArgs.Empty);
							stream.Position = 0;
							if (decryptor != null) decryptor.Dispose();
							try {
								decryptor = new DocumentDecryptor(stream, this.Password);
							} catch (WrongPasswordException) {
								throw new InvalidPasswordException(msg);
							}
						} else {
							throw new InvalidPasswordException(msg);
						}
					}
					// The document is saved again with encryption set to None into memory, and
					// that plain copy is what gets opened and used from here on.
					decryptor.bzkp.capd = EncryptionLevel.None;
					var newStream = new MemoryStream();
					decryptor.bfei(newStream);
					decryptor.Dispose();

					// The file name is captured now because Reset below disposes Document and
					// clears it.
					string fileName = this.Document.FileName;

					// Reopen decrypted document:
					this.Reset();
					this.Document = new InternalDocument();
					this.Document.ProgressCallback = this.ProgressReportFromInternalDocument;
					this.Document.Open(newStream, checkPDFA);
					this.Document.SetFileName(fileName);
				}
				this.FireProgressChanged(OperationType.LoadingDocument, 100D, ref cancel);
			}
			catch (EncryptionException)
			{
				// An EncryptionException leaves no partly opened document behind and reaches the
				// caller as a cancellation.
				this.Reset();
				throw new ExtractionCancelledException();
			}
			catch (CoreException coreException)
			{
				throw new DocumentProcessingException("Document processing error: " + coreException.Message, coreException);
			}
			catch (DocumentStructureException documentException)
			{
				throw new DocumentProcessingException("Document processing error: " + documentException.Message, documentException);
			}
		}

		public void LoadDocumentFromVariant(object variantArray)
		{
			this.LoadDocumentFromStream(new MemoryStream(ByteConverter.aqja(variantArray)));
		}
		#endregion


		#region Document Properties

		public int GetPageCount()
		{
			if (Document == null)
				throw new DocumentLoadingException("No document loaded.");
			return Document.PageEntries.Count;
		}

		public int GetPageRotationAngle(int pageIndex)
		{
			if (Document == null)
				throw new DocumentLoadingException("No document loaded.");
			return Pages[pageIndex].RotationAngle;
		}

		[System.Runtime.InteropServices.ComVisible(false)]
		public RectangleF GetPageRectangle(int pageIndex)
		{
			return this.GetPageRectangle(pageIndex, false);
		}
		[System.Runtime.InteropServices.ComVisible(false)]
		public RectangleF GetPageRectangle(int pageIndex, bool ignoreCropBox)
		{
			if (Document == null)
				throw new DocumentLoadingException("No document loaded");
			if (!Document.PageEntries.IsValidIndex(pageIndex))
				throw new ArgumentOutOfRangeException("pageIndex", "Page index is out of range");
			RectangleF rectangle = Pages[pageIndex].GetPageBox(ignoreCropBox);
			// The origin is always reported as 0,0 and the sizes are rounded to two decimals, for
			// example 612.004 becomes 612.
			return new RectangleF(0,
				0,
				(float)Math.Round(rectangle.Width, 2),
				(float)Math.Round(rectangle.Height, 2));
		}
		public float GetPageRect_Left(int pageIndex)
		{
			return 0;
		}
		public float GetPageRect_Top(int pageIndex)
		{
			return 0;
		}
		public float GetPageRect_Width(int pageIndex)
		{
			return GetPageRectangle(pageIndex).Width;
		}

		public float GetPageRect_Height(int pageIndex)
		{
			return GetPageRectangle(pageIndex).Height;
		}
		/// <summary>
		/// Returns a constant from the IPDFDocument/PDFDocument::ContentType enum
		/// </summary>
		[Browsable(false)]
		public PDFContentType ContentType
		{
			get
			{
				// Document must already be loaded.
				if (Document.IsPdfA)
					return PDFContentType.PDFA;
				if (Document.Objects3D.Count > 0)
					return PDFContentType.PDF3D;
				return PDFContentType.Normal;
			}
		}

		/// <summary>
		/// This property is obsolete. Do not use.
		/// </summary>
		[Browsable(false), Obsolete]
		public int EmbeddedFileCount
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Checks whether a PDF file is encrypted or not.
		/// </summary>
		/// <returns>True if the document is encrypted. False otherwise.</returns>
		public virtual bool IsEncrypted()
		{
			if (Document == null)
				throw new DocumentLoadingException("No document loaded.");
			return Document.IsEncrypted;
		}

		#endregion
		#region Document Settings

		private string _password = string.Empty;
		/// <summary>
		/// PDF document password
		/// </summary>
		[Description("PDF document password.")]
		public string Password
		{
			get { return _password; }
			// Null is stored as an empty string, so the getter and decryption never see null.
			set { _password = value; if (_password == null) { _password = string.Empty; } }
		}

		private bool _checkPermissions = true;
		/// <summary>
		/// Whether to check permissions allowed for the document (useful for encrypted documents only). By default is on.
		/// </summary>
		[Browsable(false)]
		public bool CheckPermissions
		{
			get { return _checkPermissions; }
			set { _checkPermissions = value; }
		}

		/// <summary>
		/// Occurs when the document is encrypted and the given password does not open it.
		/// </summary>
		public event EventHandler PasswordRequired;

		#endregion

		#region Extraction Area
		private ExtractionAreaUsageMode _extractionAreaUsageMode;
		/// <summary>
		/// Setting how to use the extraction area: whether to extract any object intersecting with the area or only objects completely located inside the area.
		/// </summary>
		[Description("Sets how to use the extraction area: whether to extract any object intersecting with the area or only objects completely located inside the area.")]
		[DefaultValue(ExtractionAreaUsageMode.UseAllIntersectingObjects)]
		public ExtractionAreaUsageMode ExtractionAreaUsageMode
		{
			get { return _extractionAreaUsageMode; }
			set { _extractionAreaUsageMode = value; }
		}
		
		/// <summary>
		/// Specifies the extraction area location and size. Use the [0, 0, 0, 0] array to remove the limitation and extract text from the whole page.
		/// </summary>
		[Browsable(false)]
		public double[] ExtractionArea
		{
			// The order is left, top, width, height. [0,0,0,0] gives an empty rectangle, which
			// means the whole page.
			get { return new double[] { ExtractionAreaInternal.Left, ExtractionAreaInternal.Top, ExtractionAreaInternal.Width, ExtractionAreaInternal.Height }; }
			// The array must hold at least four values.
			set { SetExtractionArea(value[0], value[1], value[2], value[3]); }
		}

		[System.Runtime.InteropServices.ComVisible(false)]
		[Browsable(false)]
		public RectangleF ExtractionAreaRect
		{
			get { return this.ExtractionAreaInternal; }
			set { SetExtractionArea(value); }
		}

		protected internal RectangleF ExtractionAreaInternal = RectangleF.Empty;
		[System.Runtime.InteropServices.ComVisible(false)]
		public virtual void SetExtractionArea(RectangleF rectangle)
		{
			ExtractionAreaInternal = rectangle;
		}
		public virtual void SetExtractionArea(float left, float top, float width, float height)
		{
			ExtractionAreaInternal = new RectangleF(left, top, width, height);
		}
		public virtual void SetExtractionArea(double left, double top, double width, double height)
		{
			ExtractionAreaInternal = new RectangleF((float)left, (float)top, (float)width, (float)height);
		}
		public virtual void ResetExtractionArea()
		{
			ExtractionAreaInternal = RectangleF.Empty;
		}
		#endregion

		internal virtual void SetupExtractor(InternalPage obj)
		{

		}
		internal bool IsExtractionAreaDefined()
		{
			// An empty rectangle means no area is set and the whole page is used.
			return ExtractionAreaInternal != Rectangle.Empty;
		}
		private RectangleF _previousExtractionArea = RectangleF.Empty;
		/// <summary>
		/// -1 never matches a page id, so the first call always applies the region.
		/// </summary>
		private int _previousExtractionPageID = -1;
		private ExtractionAreaUsageMode _previousExtractionAreaMode;
		internal bool ApplyExtractionArea(InternalPage page, RectangleF area)
		{
			// The previous page id, area and mode act as a cache key. When none of them changed,
			// this returns false so the caller skips re-parsing; FindVector relies on that and
			// reuses the vector objects it already collected.
			if (this._previousExtractionPageID == page.PageId
				&& _previousExtractionArea == area
				&& _previousExtractionAreaMode == this.ExtractionAreaUsageMode)
				return false;

			// An empty area means the whole page.
			if (area != Rectangle.Empty)
				page.SetExtractionRegion(area.Left, area.Top, area.Width, area.Height);
			else
				page.ResetExtractionRegion();
			_previousExtractionArea = this.ExtractionAreaInternal;
			switch (this.ExtractionAreaUsageMode)
			{
				case ExtractionAreaUsageMode.UseAllIntersectingObjects:
					page.AnalysisMode = RegionMode.Intersecting;
					break;
				case ExtractionAreaUsageMode.UseObjectsCompetelyInsideAreaOnly:
					page.AnalysisMode = RegionMode.Inside;
					break;
			}
			_previousExtractionAreaMode = this.ExtractionAreaUsageMode;
			_previousExtractionPageID = page.PageId;
			return true;
		}


		#region Profiles
		private readonly ProfileManager _profileManager;

		public void LoadProfiles(string fileName)
		{
			if (!System.IO.File.Exists(fileName))
			{
				throw new ArgumentException("Input file does not exist", "fileName");
			}
			_profileManager.LoadProfilesFromFile(fileName);
		}

		public void LoadProfilesFromString(string jsonString)
		{
			_profileManager.LoadProfilesFromString(jsonString);
		}

		internal void ProcessDeferredProfiles()
		{
			string pageText = null;
			int pageIndex = 0;
			foreach (Profile current in this._profileManager.LoadedProfiles)
			{
				if (current.IsDeferred && current.IsEnabled)
				{
					if (pageText == null)
					{
						// Only the first page is extracted, and only once. That text is shared by
						// every deferred, enabled profile in the loop.
						using (TextPage currentPage = TextPage.Create(Document.PageEntries[pageIndex], Document))
						{
							SetupExtractor(currentPage);
							currentPage.UniformWidth = false;
							pageText = currentPage.GetPageText();
						}
					}
					if (pageText != null)
					{
						// Each keyword is a regular expression and all of them must match. A
						// profile with an empty keyword list always applies, because TrueForAll is
						// true on an empty list.
						if (current.Keywords.TrueForAll((string keyword) => Regex.IsMatch(pageText, keyword)))
						{
							this._profileManager.ApplyProfile(current);
						}
					}
				}
			}
		}

		private string _profiles;
		[Browsable(false)]
		public string Profiles
		{
			get { return _profiles; }
			set
			{
				_profiles = value;
				_profileManager.ApplyProfiles(_profiles);
			}
		}

		public void LoadAndApplyProfiles(string jsonString)
		{
			this._profileManager.LoadAndApplyProfiles(jsonString);
			List<string> list = new List<string>();
			foreach (Profile current in this._profileManager.LoadedProfiles)
			{
				list.Add(current.Name);
			}
			// The names are joined with '|', for example "invoice|receipt", and kept in _profiles
			// without applying them again through the Profiles setter.
			this._profiles = string.Join("|", list.ToArray());
		}

		/// <summary>
		/// Only values that differ from the defaults are written, so an extractor with default
		/// settings gives an empty object.
		/// </summary>
		internal virtual AnyJsonObject SerializeForProfile()
		{
			var obj = new AnyJsonObject();
			if (!string.IsNullOrEmpty(Password))
			{
				obj.Add("PDF.DocumentPassword", Password);
			}
			if (!CheckPermissions)
			{
				obj.Add("PDF.CheckPermissions", CheckPermissions);
			}
			if (ExtractionAreaUsageMode != ExtractionAreaUsageMode.UseAllIntersectingObjects)
			{
				obj.Add("PDF.ExtractionAreaUsageMode", ExtractionAreaUsageMode.ToString());
			}

			// The area is stored as [left, top, width, height], the same order the ExtractionArea
			// getter uses.
			if (ExtractionAreaRect != Rectangle.Empty)
			{
				obj.Add("PDF.ExtractionArea", new AnyJsonArray(ExtractionArea));
			}
			return obj;
		}

		/// <summary>
		/// Create new profile from current settings.
		/// </summary>
		/// <param name="profileName">Profile name</param>
		/// <param name="outputFileName">Output filename</param>
		/// <param name="indented">Format profile to multi-line</param>
		/// <param name="singleQuotes">Use single quotes instead of double quotes for keys</param>
		/// <param name="simplifiedProfile">If true then output will be just the profile itself and could be loaded like LoadProfiles(profileName, outputFileName)</param>
		public void CreateProfile(string profileName, string outputFileName, bool indented = false, bool singleQuotes = false, bool simplifiedProfile = false)
		{
			System.IO.File.WriteAllText(outputFileName, CreateProfile(profileName, indented, singleQuotes, simplifiedProfile));
		}

		/// <summary>
		/// Create new profile from current settings.
		/// </summary>
		/// <param name="profileName">Profile name</param>
		/// <param name="indented">Format profile to multi-line</param>
		/// <param name="singleQuotes">Use single quotes instead of double quotes for keys</param>
		/// <param name="simplifiedProfile">If true then output will be just the profile itself and could be loaded like LoadProfilesFromString(result)</param>
		/// <returns>new profile as string</returns>
		public string CreateProfile(string profileName, bool indented = false, bool singleQuotes = false, bool simplifiedProfile = false)
		{
			AnyJsonObject json = this.SerializeForProfile();
			if (!simplifiedProfile)
			{
				// Without the simplified form, the settings are wrapped as
				// {"Profiles":[{"name":{...}}]}.
				json = new AnyJsonObject
				{
					new AnyJsonPair("Profiles", new AnyJsonArray {
						new AnyJsonObject {
							new AnyJsonPair(profileName, json)
						}
					})
				};
			}
			StringBuilder stringBuilder = new StringBuilder();
			using (StringWriter textWriter = new StringWriter(stringBuilder))
			{
				using (AnyJsonTextWriter jsonTextWriter = new AnyJsonTextWriter(textWriter))
				{
					jsonTextWriter.Formatting = indented ? AnyJsonFormatting.Indented : AnyJsonFormatting.None;
					// Invariant culture makes numbers in the area array use '.' as the decimal
					// separator in every locale.
					jsonTextWriter.Culture = System.Globalization.CultureInfo.InvariantCulture;
					if (singleQuotes)
					{
						jsonTextWriter.QuoteChar = '\'';
					}
					var serializer = new AnyJsonSerializer();
					serializer.Serialize(jsonTextWriter, json);
					return stringBuilder.ToString();
				}
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs every time a page is extracted/processed. Extraction process can be stopped with this event elsewhere.
		/// </summary>
		public event BaseExtractor.ProgressEventHandler ProgressChanged;

		private void ProgressReportFromInternalDocument(double progress, ref bool cancel)
		{
			FireProgressChanged(OperationType.LoadingDocument, progress, ref cancel);
		}

		/// <summary>
		/// Fire a ProgressChanged event hander.
		/// </summary>
		/// <param name="ongoingOperation">Current operation that ProgressChanged event references to.</param>
		/// <param name="progress">Current operation progress.</param>
		/// <param name="cancel">Operation cancel.</param>
		protected virtual void FireProgressChanged(OperationType ongoingOperation, double progress, ref bool cancel)
		{
			BaseExtractor.ProgressEventHandler progressEventHandler = this.ProgressChanged;
			if (progressEventHandler != null)
			{
				// Values reach handlers rounded to two decimals, for example 49.996 becomes 50.
				progress = Math.Round(progress, 2, MidpointRounding.AwayFromZero);
				progressEventHandler(this, ongoingOperation, progress, ref cancel);
			}
		}

		/// <summary>
		/// The ParsingError event is fired by an extractor when it fails to parse some object. Documents that have minor problems in their structure, could be successfully opened, but there could be several of these errors about all problems found.
		/// </summary>
		public event BaseExtractor.ParsingErrorEventHandler ParsingError;

		/// <summary>
		/// Parsing error event handler. Occurs when some errors occurs when internal document is being used. Errors occurs not only when problematic document is parsed, but as well in time when non-existing objects are serached/refering.
		/// </summary>
		public delegate void ParsingErrorEventHandler(object sender, string exceptionInfo, ref bool abort);

		private void ParsingErrorFromInternalDocument(string exceptionInfo, ref bool abort)
		{
			FireParsingError(exceptionInfo, ref abort);
		}

		/// <summary>
		/// Fire a ParsingError event hander.
		/// </summary>
		/// <param name="exceptionInfo">Exception information string.</param>
		/// <param name="abort">Cancel current action.</param>
		protected virtual void FireParsingError(string exceptionInfo, ref bool abort)
		{
			this.ParsingError?.Invoke(this, exceptionInfo, ref abort);
		}

		public delegate void ProgressEventHandler(object sender, OperationType ongoingOperation, double progress, ref bool cancel);
		#endregion


		#region Document

		internal InternalDocument Document;

		// the pages of the document as the text tools read them (the layout engine's page); the extractors make them
		internal virtual DisposableList<LayoutEngine> Pages => null;

		/// <summary>
		/// The document's file stream
		/// </summary>
		internal System.IO.Stream DocumentStream
		{
			get
			{
				if (this.Document == null)
				{
					return this._fileStream;
				}
				return this.Document.SourceStream;
			}
		}
		private System.IO.Stream _fileStream;

		/// <summary>
		/// Whether the extractor logs its work (the images panel sets it).
		/// </summary>
		public bool DebugMode { get; set; }

		#endregion

		internal VectorObjects FindVector(int pageIndex)
		{
			InternalPage currentPage = this.Pages[pageIndex];
			currentPage.PageIndex = pageIndex;
			SetupExtractor(currentPage);
			currentPage.SkipVectorObjects = false;
			if (this.ApplyExtractionArea(currentPage, this.ExtractionAreaInternal))
			{
				currentPage.CollectVectorObjects = true;
				currentPage.ParseContent();
			}
			return currentPage.GetVectorObjects();
		}

		internal ImageObject FindImage(int pageIndex, PointF point)
		{
			InternalPage page = Pages[pageIndex];
			List<LayoutItem> list = page.qzd(true, true, false, null); // this is why this method sucks: we have to extract everything into a flat list and then iterate...
			// Caller Y is measured down from the top, and page content Y up from the bottom. With
			// Height 792, Y 100 and zero offsets, the page Y is 692.
			PointF point2 = new PointF((float)(point.X + page.OriginX), (float)(page.brgv - point.Y + page.OriginY));
			foreach (LayoutItem item in list)
			{
				if (item.brdv && item.brdi != null)
				{
					var rectangle = new RectangleF((float)item.bree.brcv, (float)item.bree.brcw, (float)item.bree.brcx, (float)item.bree.brcy);
					if (rectangle.Contains(point2))
					{
						// The first image object in list order whose bounds contain the point
						// wins, and only its first image is returned.
						return item.brdi[0];
					}
				}
			}
			// Returns null when no image covers the point.
			return null;
		}
		internal ImageObject[] FindImage(int pageIndex, RectangleF rectangle)
		{
			List<ImageObject> result = new List<ImageObject>();
			InternalPage page = Pages[pageIndex];
			List<LayoutItem> list = page.qzd(true, true, false, null);
			// The flipped rectangle starts at its bottom edge. With Height 792, Y 100, Height 50
			// and zero offsets, the page Y is 642.
			RectangleF rectangle2 = new RectangleF((float)(rectangle.X + page.OriginX), (float)(page.brgv - rectangle.Y - rectangle.Height + page.OriginY), rectangle.Width, rectangle.Height);
			foreach (LayoutItem image in list)
			{
				if (image.brdv && image.brdi != null)
				{
					var imageBounds = new RectangleF((float)image.bree.brcv, (float)image.bree.brcw, (float)image.bree.brcx, (float)image.bree.brcy);
					// An image is counted only when its bounds lie completely inside the
					// rectangle. Images that only overlap it are left out.
					if (rectangle2.Contains(imageBounds))
					{
						result.Add(image.brdi[0]);
					}
				}
			}
			return result.ToArray();
		}

		internal RegistrationInfo RegInfo { get; } = new RegistrationInfo();
		[Browsable(false)]
		public string RegistrationName
		{
			get
			{
				return this.RegInfo.Name;
			}
			set
			{
				this.RegInfo.Name = value;
			}
		}
		[Browsable(false)]
		public string RegistrationKey
		{
			get
			{
				return this.RegInfo.Key;
			}
			set
			{
				this.RegInfo.Key = value;
			}
		}
		[Browsable(false)]
		public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();
		[Browsable(false)]
		public LicenseInformation LicenseInfo => this.RegInfo.GetLicenseInfo();
		[Browsable(false)]
		public bool Encrypted => this.IsEncrypted();

		private ExtractionMode _pageDataCaching = ExtractionMode.Standard;
		[Browsable(false)]
		public ExtractionMode PageDataCaching
		{
			get
			{
				return this._pageDataCaching;
			}
			set
			{
				this._pageDataCaching = value;
				// Pages may not exist before a document is loaded. In that case the mode is only
				// stored here.
				if (this.Pages != null)
				{
					this.Pages.OwnsItems = (this._pageDataCaching == ExtractionMode.Normal);
				}
			}
		}

		[Browsable(false)]
		public bool IsDocumentLoaded => Document?.SourceStream != null;

		[Browsable(false)]
		public ComHelper ComHelpers { get; private set; }
	}
}
