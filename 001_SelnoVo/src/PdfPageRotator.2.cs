// The automatic page rotation of PdfPageRotator (ConvertFile, ConvertStream, ConvertBytes), moved here
// unchanged from PdfPageRotator.cs: it finds each page's orientation by OCR (PageRenderer3, OcrService) on
// the pages as the renderer draws them (ImageWriter). It comes into the build with those.
using Bytescout.PDFExtractor;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

internal partial class PdfPageRotator
{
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
		if (this.settings.IsRestricted && !this.settings.OcrAllowed)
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
		ImageWriter[] writers = ImageWriter.FromDocument(pdf_doc, ImageUtils.ImageType.png);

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
				Left = page.Left,
				Top = page.Top,
				Right = page.Right,
				Bottom = page.Bottom,
				Dpi = 300f,
				Language = this.ImageNameList,
				DataPath = this.OutputFolder,
				Mode = ImageMode.Grayscale
			}, out Resolution, false, out nums);

			Orientation2 pageOrientation;
			float confidenceRate;
			scanner.DetectOrientation(image2, this.OutputFolder, this.ImageNameList, out pageOrientation, out confidenceRate);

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
		using (var docStream = new MemoryStream(ByteConverter.ToBytes(document)))
		{
			using (var outStream = new MemoryStream())
			{
				ConvertStream(docStream, outStream);

				return ByteConverter.FromBytes(outStream.ToArray());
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
				if (CheckPermissions && !doc.CanExtract)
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
}
