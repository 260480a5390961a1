using Bytescout.PDFExtractor;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

/// <summary>
/// Provides rotation of pages in PDF documents.
/// </summary>
internal class PdfPageRotator : PdfExtractorBase, IDisposable
{
	private string outputFolder;

	/// <summary>
	/// Raised when password required to process the PDF.
	/// </summary>
	public event PasswordRequestHandler PasswordRequired;

	/// <summary>
	/// Gets or sets the user password.
	/// </summary>
	public string UserPassword
	{
		get { return this.settings.Name; }
		set { this.settings.Name = value; }
	}

	/// <summary>
	/// Gets or sets the owner password.
	/// </summary>
	public string OwnerPassword
	{
		get { return this.settings.Key; }
		set { this.settings.Key = value; }
	}

	/// <summary>
	/// Gets version of the dll file.
	/// </summary>
	public string ProductVersion
	{
		get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
	}

	/// <summary>
	/// Gets information about the processing.
	/// </summary>
	public DocumentInfo2 ProcessingInfo
	{
		get { return this.settings.GetLicenseInfo(); }
	}

	/// <summary>
	/// Specifies permissions checking policy. Default is true (checked).
	/// </summary>
	public bool CheckPermissions
	{
		get { return this.checkPermissions; }
		set { this.checkPermissions = value; }
	}

	/// <summary>
	/// List of data file names separated by '+'.
	/// </summary>
	public string ImageNameList
	{
		get { return this.imageNameList; }
		set { this.imageNameList = value; }
	}

	/// <summary>
	/// Path to the folder where data files are located.
	/// </summary>
	public string OutputFolder
	{
		get { return this.outputFolder ?? GetDefaultOutputFolder(); }
		set
		{
			string folder = value;
			if (folder == null)
			{
				this.outputFolder = GetDefaultOutputFolder();
				return;
			}
			folder = folder.TrimEnd(new char[] { '\\', '/' });
			this.outputFolder = folder;
		}
	}

	private string GetDefaultOutputFolder()
	{
		return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), StringDecoder.Lookup("", 60450));
	}

	internal readonly DiffSettings settings = new DiffSettings();
	private bool checkPermissions = true;
	private string imageNameList = "";

	/// <summary>
	/// Initializes a new instance of the <see cref="PdfPageRotator"/> class.
	/// </summary>
	public PdfPageRotator()
	{

	}

	/// <summary>
	/// Initializes a new instance of the <see cref="PdfPageRotator"/> class.
	/// </summary>
	/// <param name="userPassword">User password to apply.</param>
	/// <param name="ownerPassword">Owner password to apply.</param>
	public PdfPageRotator(string userPassword, string ownerPassword)
	{
		this.settings = new DiffSettings();
		this.checkPermissions = true;
		this.imageNameList = "";

		this.UserPassword = userPassword;
		this.OwnerPassword = ownerPassword;
	}


	/// <summary>
	/// Releases all resources used by this object.
	/// </summary>
	public void Dispose()
	{
	}


	/// <summary>
	/// Extracts page count from the specified PDF file.
	/// </summary>
	/// <param name="FilePath">Path to source PDF file.</param>
	/// <returns>Page count in the specified PDF file.</returns>
	public int CountPages(string FilePath)
	{
		if (!File.Exists(FilePath))
		{
			throw new ArgumentException("file does not exist", "FilePath");
		}

		using (Stream source = File.OpenRead(FilePath))
		{
			return CountPages(source);
		}
	}


	/// <summary>
	/// Extracts page count from input PDF document.
	/// </summary>
	/// <param name="InputDocumentStream">PDF document represented by System.IO.Stream.</param>
	/// <returns>Page count in the specified PDF document.</returns>
	[ComVisible(false)]
	public int CountPages(Stream InputDocumentStream)
	{
		if (InputDocumentStream == null)
		{
			throw new ArgumentException("Null argument passed", "InputDocumentStream");
		}

		PdfDocument3 reader = null;
		try
		{
			try
			{
				reader = new PdfDocument3(InputDocumentStream);
			}
			catch (EncryptedStreamException)
			{
				string password = String.Empty;
				if (this.PasswordRequired != null)
				{
					this.PasswordRequired(this, "", ref password);
					InputDocumentStream.Position = 0;
					reader = new PdfDocument3(InputDocumentStream, password);
				}
			}
			catch (InvalidFormatException)
			{
				throw new PdfParseException("Certificate protected documents are not supported.");
			}

			if (reader == null)
			{
				throw new NullDocumentException("Unable to open document for reading.");
			}

			return reader.Pages.Count;
		}
		finally
		{
			reader?.Dispose();
		}
	}

	/// <summary>
	/// Rotates pages in the specified PDF document on the specified angle.
	/// </summary>
	/// <param name="InputDocumentPath">Path to the file containing source PDF document.</param>
	/// <param name="OutputDocumentPath">Path for the output PDF document (this can be an empty but valid path).</param>
	/// <param name="Angle">Angle on which pages in the specified PDF document must be rotated.</param>
	public void RotateFile(string InputDocumentPath, string OutputDocumentPath, RotationAngle Angle)
	{
		if (!File.Exists(InputDocumentPath))
		{
			throw new ArgumentException("File with the specified path does not exist", "InputDocumentPath");
		}

		try
		{
			using (var source = File.OpenRead(InputDocumentPath))
			{
				using (var dest = new FileStream(OutputDocumentPath, FileMode.Create))
				{
					RotateStream(source, dest, Angle);
				}
			}
		}
		catch (IOException e)
		{
			throw new ExtractionException("Input/Output operation failed. See inner exception for details.", e);
		}
	}

	/// <summary>
	/// Rotates specified document pages on specified angles.
	/// </summary>
	/// <param name="InputDocumentPath">Path to the file containing source PDF document.</param>
	/// <param name="OutputDocumentPath">Path for the output PDF document.</param>
	/// <param name="Pages">List of pages which determine what pages to rotate and on what angles.</param>
	[ComVisible(false)]
	public void RotateFile(string InputDocumentPath, string OutputDocumentPath, IList<RotationEntry> Pages)
	{
		if (!File.Exists(InputDocumentPath))
		{
			throw new ArgumentException("File with the specified path does not exist", "InputDocumentPath");
		}

		try
		{
			using (var source = File.OpenRead(InputDocumentPath))
			{
				using (var dest = new FileStream(OutputDocumentPath, FileMode.Create))
				{
					RotateStream(source, dest, Pages);
				}
			}
		}
		catch (IOException e)
		{
			throw new ExtractionException("Input/Output operation failed. See inner exception for details.", e);
		}
	}

	/// <summary>
	/// Rotates pages in the specified PDF document on the specified angle.
	/// </summary>
	/// <param name="InputDocumentStream">PDF document represented by System.IO.Stream.</param>
	/// <param name="OutputDocumentStream">Output PDF document represented by System.IO.Stream (must be opened for writing).</param>
	/// <param name="Angle">Angle on which pages in the specified PDF document must be rotated.</param>
	[ComVisible(false)]
	public void RotateStream(Stream InputDocumentStream, Stream OutputDocumentStream, RotationAngle Angle)
	{
		if (this.settings.IsRestricted && !this.settings.FeatureEnabled)
		{
			throw new ExtractionException("This functionality requires free edition of the product.");
		}

		if (InputDocumentStream == null || !InputDocumentStream.CanRead)
		{
			throw new ArgumentException("The stream is null or is already closed", "InputDocumentStream");
		}

		if (OutputDocumentStream == null || !OutputDocumentStream.CanWrite)
		{
			throw new ArgumentException("The stream is null or is already closed", "OutputDocumentStream");
		}

		InputDocumentStream.Position = 0;
		OutputDocumentStream.Position = 0;
		
		PdfDocument3 reader = null;
		try
		{
			reader = new PdfDocument3(InputDocumentStream);
		}
		catch (EncryptedStreamException)
		{
			string password = string.Empty;
			if (this.PasswordRequired != null)
			{
				this.PasswordRequired(this, "", ref password);
				InputDocumentStream.Position = 0;
				reader = new PdfDocument3(InputDocumentStream, password);
			}
		}

		if (reader == null)
		{
			throw new ExtractionException("Unable to open document for reading.");
		}

		bool docOwnerPassword = (reader.Encryption.GetPermissions() & 1024) == 1024;
		if (reader.Encryption.Level != EncryptionLevel.None && CheckPermissions && !docOwnerPassword)
		{
			throw new ExtractionException("Rotation is prohibited by document owner. You can use CheckPermissions property to disable the permission checking, but you are solely liable for this action and any copyright or other violations at your own risk.");
		}

		for (int i = 0; i < reader.Pages.Count; ++i)
		{
			int originalAngle;
			switch (reader.Pages[i].Rotation)
			{
				case PageRotation.Rotate90:
					originalAngle = 90;
					break;
				case PageRotation.Rotate180:
					originalAngle = 180;
					break;
				case PageRotation.Rotate270:
					originalAngle = 270;
					break;
				default:
					originalAngle = 0;
					break;
			}
			
			int angleToSet = 0;
			switch (Angle)
			{
				case RotationAngle.Deg90:
					angleToSet = 90;
					break;
				case RotationAngle.Deg180:
					angleToSet = 180;
					break;
				case RotationAngle.Deg270:
					angleToSet = 270;
					break;
			}

			angleToSet += originalAngle;
			angleToSet %= 360;

			switch (angleToSet)
			{
				case 0:
					reader.Pages[i].Rotation = PageRotation.Rotate0;
					break;
				case 90:
					reader.Pages[i].Rotation = PageRotation.Rotate90;
					break;
				case 180:
					reader.Pages[i].Rotation = PageRotation.Rotate180;
					break;
				case 270:
					reader.Pages[i].Rotation = PageRotation.Rotate270;
					break;
			}
		}
		
		reader.Save(OutputDocumentStream);
		reader.Dispose();
	}

	/// <summary>
	/// Rotates specified pages in the specified PDF document on the specified angles.
	/// </summary>
	/// <param name="InputDocumentStream">PDF document represented by System.IO.Stream.</param>
	/// <param name="OutputDocumentStream">Output PDF document represented by System.IO.Stream.</param>
	/// <param name="Pages">List of pages which determine what pages to rotate and on what angles.</param>
	[ComVisible(false)]
	public void RotateStream(Stream InputDocumentStream, Stream OutputDocumentStream,
		IList<RotationEntry> Pages)
	{
		if (this.settings.IsRestricted && !this.settings.FeatureEnabled)
		{
			throw new ExtractionException("This functionality requires free edition of the product.");
		}

		if (InputDocumentStream == null || !InputDocumentStream.CanRead)
		{
			throw new ArgumentException("The stream is null or is already closed", "InputDocumentStream");
		}

		if (OutputDocumentStream == null || !OutputDocumentStream.CanWrite)
		{
			throw new ArgumentException("The stream is null or is already closed", "OutputDocumentStream");
		}

		InputDocumentStream.Position = 0;
		OutputDocumentStream.Position = 0;

		PdfDocument3 reader = null;
		try
		{
			reader = new PdfDocument3(InputDocumentStream);
		}
		catch (EncryptedStreamException)
		{
			string password = string.Empty;
			if (this.PasswordRequired != null)
			{
				this.PasswordRequired(this, "", ref password);
				InputDocumentStream.Position = 0;
				reader = new PdfDocument3(InputDocumentStream, password);
			}
		}

		if (reader == null)
		{
			throw new ExtractionException("Unable to open document for reading.");
		}

		bool docOwnerPassword = (reader.Encryption.GetPermissions() & 1024) == 1024;
		if (reader.Encryption.Level != EncryptionLevel.None && CheckPermissions && !docOwnerPassword)
		{
			throw new ExtractionException("Rotation is prohibited by document owner. You can use CheckPermissions property to disable the permission checking, but you are solely liable for this action and any copyright or other violations at your own risk.");
		}

		for (int i = 0; i < reader.Pages.Count; ++i)
		{
			foreach (var page in Pages)
			{
				if (page.PageIndex == i)
				{
					int originalAngle;
					switch (reader.Pages[i].Rotation)
					{
						case PageRotation.Rotate90:
							originalAngle = 90;
							break;
						case PageRotation.Rotate180:
							originalAngle = 180;
							break;
						case PageRotation.Rotate270:
							originalAngle = 270;
							break;
						default:
							originalAngle = 0;
							break;
					}
					
					int angleToSet = 0;
					switch (page.Rotation)
					{
						case RotationAngle.Deg90:
							angleToSet = 90;
							break;
						case RotationAngle.Deg180:
							angleToSet = 180;
							break;
						case RotationAngle.Deg270:
							angleToSet = 270;
							break;
					}

					angleToSet += originalAngle;
					angleToSet %= 360;

					switch (angleToSet)
					{
						case 0:
							reader.Pages[i].Rotation = PageRotation.Rotate0;
							break;
						case 90:
							reader.Pages[i].Rotation = PageRotation.Rotate90;
							break;
						case 180:
							reader.Pages[i].Rotation = PageRotation.Rotate180;
							break;
						case 270:
							reader.Pages[i].Rotation = PageRotation.Rotate270;
							break;
					}
					break;
				}
			}
		}

		reader.Save(OutputDocumentStream);
		reader.Dispose();
	}


	/// <summary>
	/// Rotates pages in the specified document data on the specified angle.
	/// </summary>
	/// <param name="document">Object containing PDF file data.</param>
	/// <param name="addAngle">Angle on which pages must be rotated.</param>
	/// <returns>Object containing the rotated PDF file data.</returns>
	public object RotateBytes(object document, RotationAngle addAngle)
	{
		using (var docStream = new MemoryStream(ByteConverter.aqja(document)))
		{
			using (var outStream = new MemoryStream())
			{
				RotateStream(docStream, outStream, addAngle);

				return ByteConverter.aqjb(outStream.ToArray());
			}
		}
	}

	/// <summary>
	/// Automatically tries to bring up all pages in the specified PDF file.
	/// </summary>
	/// <param name="InputDocumentPath">Path to the file containing source PDF document.</param>
	/// <param name="OutputDocumentPath">Path for the output PDF document.</param>
	public void ConvertFile(string InputDocumentPath, string OutputDocumentPath)
	{
		if (!File.Exists(InputDocumentPath))
		{
			throw new ArgumentException("File with the specified path does not exist", "InputDocumentPath");
		}

		try
		{
			using (var source = File.OpenRead(InputDocumentPath))
			{
				using (var dest = new FileStream(OutputDocumentPath, FileMode.Create))
				{
					ConvertStream(source, dest);
				}
			}
		}
		catch (IOException e)
		{
			throw new ExtractionException("Input/Output operation failed. See inner exception for details.", e);
		}
	}

	private void ValidateDataFiles()
	{
		if (this.settings.IsRestricted && !this.settings.OcrLicensed)
		{
			throw new ExtractionException(StringDecoder.Lookup("", 57460));
		}

		if (string.IsNullOrEmpty(OutputFolder) || !Directory.Exists(OutputFolder))
		{
			throw new ExtractionException("DataFilesPath property is not specified.");
		}

		if (string.IsNullOrEmpty(ImageNameList))
		{
			throw new ExtractionException("RegistrationName property is not specified.");
		}

		string[] array = this.ImageNameList.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
		for (int j = 0; j < array.Length; j++)
		{
			string text = array[j];
			if (!File.Exists(Path.Combine(OutputFolder, text + ".ddf")))
			{
				throw new ExtractionException("Data file is missing [" + OutputFolder + "\\" + text + ".ddf].");
			}
		}
	}

	/// <summary>
	/// Automatically tries to bring up all pages in the specified PDF document.
	/// </summary>
	/// <param name="InputDocumentStream">PDF document represented by System.IO.Stream.</param>
	/// <param name="OutputDocumentStream">Output PDF document represented by System.IO.Stream.</param>
	[ComVisible(false)]
	public void ConvertStream(Stream InputDocumentStream, Stream OutputDocumentStream)
	{
		List<RotationEntry> pages = new List<RotationEntry>();

		if (!File.Exists(Path.Combine(OutputFolder, StringDecoder.Lookup("", 57525))))
		{
			throw new ExtractionException(StringDecoder.Lookup("", 61285) + OutputFolder + StringDecoder.Lookup("", 57896));
		}

		ValidateDataFiles();

		IPageRenderer scanner = new PageRenderer3(this.OutputFolder, false);
		Document pdf_doc = LoadDocument(InputDocumentStream);
		ImageWriter[] writers = ImageWriter.CreatePages(pdf_doc, ImageUtils.ImageType.png);

		for (int i = 0; i < writers.Length; ++i)
		{
			ImageWriter page = writers[i];

			Bitmap image2;
			double Resolution;
			uint[][] nums;
			image2 = OcrService.PreprocessPage(new OcrService.OcrRequest
			{
				Source = page,
				PageNumber = i,
				Renderer = pdf_doc,
				Left = page.ContentLeft,
				Top = page.BottomMargin,
				Right = page.ContentWidth,
				Bottom = page.ContentHeight,
				Dpi = 300f,
				Language = this.ImageNameList,
				DataPath = this.OutputFolder,
				Mode = ImageMode.Grayscale
			}, out Resolution, false, out nums);

			Orientation2 pageOrientation;
			float confidenceRate;
			scanner.DetectOrientation(image2, this.OutputFolder, this.ImageNameList, out pageOrientation, out confidenceRate);
			image2.Dispose();

			RotationAngle angle = RotationAngle.None;

			if (pageOrientation != Orientation2.Normal && confidenceRate >= 5f)
			{
				switch (pageOrientation)
				{
					case Orientation2.RotateCCW:
						angle = RotationAngle.Deg270;
						break;
					case Orientation2.RotateFlipped:
						angle = RotationAngle.Deg180;
						break;
					case Orientation2.RotateCW:
						angle = RotationAngle.Deg90;
						break;
				}
			}

			pages.Add(new RotationEntry(i, angle));
		}

		RotateStream(InputDocumentStream, OutputDocumentStream, pages);
	}

	/// <summary>
	/// Automatically tries to bring up all pages in the specified document.
	/// </summary>
	/// <param name="document">Object containing PDF file data.</param>
	/// <returns>Object containing the resulting PDF file data.</returns>
	public object ConvertBytes(object document)
	{
		using (var docStream = new MemoryStream(ByteConverter.aqja(document)))
		{
			using (var outStream = new MemoryStream())
			{
				ConvertStream(docStream, outStream);

				return ByteConverter.aqjb(outStream.ToArray());
			}
		}
	}

	private Document LoadDocument(Stream InputDocumentStream)
	{
		Document doc = new Document();

		try
		{
			bool pdfResult = doc.Load(InputDocumentStream, false);

			if (doc.IsEncrypted)
			{
				if (CheckPermissions && !doc.IsExtractionAllowed)
				{
					throw new EncryptedDocumentException("Extraction is prohibited by document owner. You can use CheckPermissions property to disable the permission checking, but you are solely liable for this action and any copyright or other violations at your own risk.");
				}

				Stream outStream = null;

				PdfDocument3 reader = null;
				try
				{
					InputDocumentStream.Position = 0;
					reader = new PdfDocument3(InputDocumentStream);
				}
				catch (EncryptedStreamException)
				{
					string message = "Invalid password. Set password using Password property. To request password from user handle PasswordRequired event, interact with user and set Password property there.";

					if (this.PasswordRequired != null)
					{
						string password = null;
						this.PasswordRequired(this, "", ref password);
						InputDocumentStream.Position = 0;

						if (reader != null) reader.Dispose();

						try
						{
							reader = new PdfDocument3(InputDocumentStream, password);
						}
						catch (EncryptedStreamException)
						{
							throw new NullDocumentException(message);
						}
					}
					else
					{
						throw new NullDocumentException(message);
					}
				}

				reader.Encryption.Level = EncryptionLevel.None;
				outStream = new MemoryStream();
				reader.Save(outStream);

				reader.Dispose();

				doc.Dispose();
				doc = new Document();
				outStream.Position = 0;
				doc.Load(outStream, false);
			}

			return doc;
		}
		catch (PdfSyntaxException iop)
		{
			throw new PdfParseException("PDF document parsing error. " + iop.Message, iop);
		}
		catch (InvalidFormatException edoc)
		{
			throw new PdfParseException("PDF document parsing error. " + edoc.Message, edoc);
		}
	}

	public class RotationEntry
	{
		private int _pageIndex;
		private RotationAngle _angle;

		public int PageIndex
		{
			get { return _pageIndex; }
			set { _pageIndex = value; }
		}

		public RotationAngle Rotation
		{
			get { return _angle; }
			set { _angle = value; }
		}

		public RotationEntry(int pageIndex, RotationAngle angle)
		{
			this.PageIndex = pageIndex;
			this.Rotation = angle;
		}
	}
}
