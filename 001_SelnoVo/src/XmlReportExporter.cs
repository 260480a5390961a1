/*
 * Builds an XML document of form-field values from a page range of the loaded document and hands
 * it back as an XmlDocument, a string, a file or a stream. Each output method runs the same GetXml
 * path. GetXml checks registration and the document, clamps the page range, then calls ExportPage
 * once per page, and reports progress as it goes. ExportPage lays each page out as a cell grid and
 * turns every named cell of a supported field kind into a field element. All field elements sit as
 * direct children of one container element under the root.
 */
using System;
using System.IO;
using System.Xml;

internal class XmlReportExporter : TableExtractorBase, IExportable2 {
	internal override OutputFormat2 Layout => OutputFormat2.Xml;

	public XmlReportExporter()
	{
	}

	public XmlReportExporter(string registrationName, string registrationKey)
		: base(registrationName, registrationKey)
	{
	}

	public XmlDocument GetXml()
	{
		// Passing -1 as the end page means the last page, because GetXml clamps any negative end
		// index.
		return GetXml(0, -1);
	}

	public XmlDocument GetXml(int startPage, int endPage)
	{
		// When the registration is restricted and not unlocked, the check rejects the call before
		// any work is done.
		if (RegInfo.IsRestricted && !RegInfo.IsUnlocked)
		{
			throw new ExtractionException(StringDecoder.Lookup("\0\0\0\0", 61766));
		}
		if (Document == null)
		{
			throw new ExtractionException(StringDecoder.Lookup("ÃºÏÙ", 60170));
		}
		if (startPage < 0)
		{
			startPage = 0;
		}
		// A negative or too-large end page is clamped to the last index. With 10 pages, an end
		// page of 20 becomes 9.
		if (endPage < 0 || endPage > Pages.Count - 1)
		{
			endPage = Pages.Count - 1;
		}
		// When Pages is empty, endPage is clamped to -1, so the default start of 0 is greater and
		// this throws.
		if (startPage > endPage)
		{
			throw new ExtractionException(StringDecoder.Lookup("ùñÈâêÙ", 58669));
		}
		// Deferred profiles are processed before any page is laid out, so every page in the range
		// is built with them.
		ProcessDeferredProfiles();
		bool cancelled = false;
		// The first progress report is 1 percent, and the page loop fills the remaining 99.
		FireProgressChanged(OperationType.Processing, 1.0, ref cancelled);
		if (cancelled)
		{
			ThrowCancelled();
		}
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.AppendChild(xmlDocument.CreateProcessingInstruction(StringDecoder.Lookup("íõßíÞïàüñè", 59397), StringDecoder.Lookup("¸úÈóöåâøé", 63713)));
		XmlElement xmlElement = xmlDocument.CreateElement(StringDecoder.Lookup("ÿøÎï÷", 59549));
		xmlDocument.AppendChild(xmlElement);
		XmlElement xmlElement2 = xmlDocument.CreateElement(StringDecoder.Lookup("âñ¹÷Õõ", 61247));
		xmlElement.AppendChild(xmlElement2);
		for (int i = startPage; i <= endPage; i++)
		{
			ExportPage((PageData)Pages[i], xmlDocument, xmlElement2);
			// The percentage grows with each finished page and reaches 100 on the last one. For
			// pages 2 to 5, finishing page 3 reports 1 + 2/4 * 99 = 50.5.
			FireProgressChanged(OperationType.Processing, 1f + (float)(i - startPage + 1) / (float)(endPage - startPage + 1) * 99f, ref cancelled);
			if (cancelled)
			{
				ThrowCancelled();
			}
		}
		return xmlDocument;
	}

	private void ThrowCancelled()
	{
		// Extraction state is reset before the exception is thrown, so a cancelled run leaves no
		// partial state behind.
		ResetExtractionState();
		throw new ExtractionCancelledException();
	}

	public string GetXmlString()
	{
		return GetXmlString(0, -1);
	}

	public string GetXmlString(int startPage, int endPage)
	{
		return GetXml(startPage, endPage).OuterXml;
	}

	public void SaveXmlToFile(string fileName)
	{
		SaveXmlToFile(0, -1, fileName);
	}

	public void SaveXmlToFile(int startPage, int endPage, string fileName)
	{
		// GetXml is called outside the try, so its own ExtractionException reaches the caller
		// unwrapped. Only failures from Save are wrapped.
		XmlDocument xmlDocument = GetXml(startPage, endPage);
		try
		{
			xmlDocument.Save(fileName);
		}
		catch (Exception innerException)
		{
			throw new ExtractionException(StringDecoder.Lookup("¹ñçí÷ÿÿö", 61161), innerException);
		}
	}

	public void SaveXmlToStream(Stream stream)
	{
		SaveXmlToStream(0, -1, stream);
	}

	public void SaveXmlToStream(int startPage, int endPage, Stream stream)
	{
		XmlDocument xmlDocument = GetXml(startPage, endPage);
		try
		{
			xmlDocument.Save(stream);
			// The stream is flushed after saving. This method does not dispose it, so the caller
			// still owns it.
			stream.Flush();
		}
		catch (Exception innerException)
		{
			throw new ExtractionException(StringDecoder.Lookup("ÿóíÝûÈåïøï", 58171), innerException);
		}
	}

	private void ExportPage(PageData page, XmlDocument document, XmlElement parent)
	{
		// The steps up to BuildCellGrid run in a fixed order. The extractor is set up and the
		// extraction area applied first, then the cached lines are swapped, and the grid is built
		// last so it sees all of these.
		SetupExtractor(page);
		ApplyExtractionArea(page, ExtractionAreaInternal);
		if (IsExtractionAreaDefined())
		{
			page.RebuildRequested = true;
		}
		if (CustomExtractionColumns != null && CustomExtractionColumns.Length != 0)
		{
			// Non-empty custom columns replace the page's cached lines outright, rather than being
			// added to them.
			page.CachedLines.Clear();
			page.CachedLines.AddRange(CustomExtractionColumns);
		}
		page.BuildCellGrid(false);
		// The column starts of the grid just built are stored in CustomColumnsValues.
		CustomColumnsValues = page.ColumnStarts.ToArray();
		int rowCount = page.CellRowCount;
		for (int i = 0; i < rowCount; i++)
		{
			int num = page.GetRowCellCount(i);
			for (int j = 0; j < num; j++)
			{
				CellEntry cell = page.rdz(i, j);
				// Empty grid positions and fields without a name produce no output.
				if (cell == null)
				{
					continue;
				}
				string fieldName = cell.Field.Name;
				if (string.IsNullOrEmpty(fieldName))
				{
					continue;
				}
				if (cell.Field.Kind == FieldKind.Text)
				{
					XmlElement xmlElement = document.CreateElement("field");
					xmlElement.SetAttribute("name", fieldName);
					xmlElement.SetAttribute("type", "text");
					XmlElement xmlElement2 = document.CreateElement("value");
					xmlElement2.InnerText = NormalizeValue((page.GetCellText(cell) ?? "").Trim());
					xmlElement.AppendChild(xmlElement2);
					parent.AppendChild(xmlElement);
					continue;
				}
				if (cell.Field.Kind == FieldKind.CheckBox)
				{
					XmlElement xmlElement3 = document.CreateElement("field");
					xmlElement3.SetAttribute("name", fieldName);
					xmlElement3.SetAttribute("type", "checkbox");
					XmlElement xmlElement4 = document.CreateElement("value");
					xmlElement4.InnerText = NormalizeValue(cell.Field.Value.ToString());
					xmlElement3.AppendChild(xmlElement4);
					parent.AppendChild(xmlElement3);
					continue;
				}
				if (cell.Field.Kind == FieldKind.RadioButton)
				{
					XmlElement xmlElement5 = document.CreateElement("field");
					xmlElement5.SetAttribute("name", fieldName);
					xmlElement5.SetAttribute("type", "radiobutton");
					XmlElement xmlElement6 = document.CreateElement("value");
					xmlElement6.InnerText = NormalizeValue(cell.Field.Value.ToString());
					xmlElement5.AppendChild(xmlElement6);
					XmlElement xmlElement7 = document.CreateElement("stateValue");
					xmlElement7.InnerText = NormalizeValue(cell.Field.StateValue.ToString());
					xmlElement5.AppendChild(xmlElement7);
					parent.AppendChild(xmlElement5);
					continue;
				}
				if (cell.Field.Kind == FieldKind.ComboBox)
				{
					XmlElement xmlElement8 = document.CreateElement("field");
					xmlElement8.SetAttribute("name", fieldName);
					xmlElement8.SetAttribute("type", "combobox");
					XmlElement xmlElement9 = document.CreateElement("value");
					xmlElement9.InnerText = NormalizeValue(cell.Field.GetSelectedValue());
					xmlElement8.AppendChild(xmlElement9);
					XmlElement xmlElement10 = document.CreateElement("listItems");
					// Each item array holds the item text at index 0 and an optional label at
					// index 1. The label attribute is written only when index 1 exists and is not
					// null.
					string[][] items = cell.Field.Items;
					foreach (string[] array in items)
					{
						XmlElement xmlElement11 = document.CreateElement("item");
						xmlElement11.InnerText = NormalizeValue(array[0]);
						if (array.Length > 1 && array[1] != null)
						{
							XmlAttribute xmlAttribute = document.CreateAttribute("label");
							xmlAttribute.Value = NormalizeValue(array[1]);
							xmlElement11.Attributes.Append(xmlAttribute);
						}
						xmlElement10.AppendChild(xmlElement11);
					}
					xmlElement8.AppendChild(xmlElement10);
					parent.AppendChild(xmlElement8);
					continue;
				}
				// Only text, checkbox, radio button, combo box and list box fields are written.
				// Any other kind is skipped.
				if (cell.Field.Kind != FieldKind.ListBox)
				{
					continue;
				}
				XmlElement xmlElement12 = document.CreateElement("field");
				xmlElement12.SetAttribute("name", fieldName);
				xmlElement12.SetAttribute("type", "listbox");
				XmlElement xmlElement13 = document.CreateElement("value");
				xmlElement13.InnerText = NormalizeValue(cell.Field.GetSelectedValue());
				xmlElement12.AppendChild(xmlElement13);
				int[] selectedIndices = cell.Field.SelectedIndices;
				XmlElement xmlElement14 = document.CreateElement("listItems");
				for (int k = 0; k < cell.Field.Items.Length; k++)
				{
					string[] array2 = cell.Field.Items[k];
					XmlElement xmlElement15 = document.CreateElement("item");
					xmlElement15.InnerText = NormalizeValue(array2[0]);
					if (array2.Length > 1 && array2[1] != null)
					{
						XmlAttribute xmlAttribute2 = document.CreateAttribute("label");
						xmlAttribute2.Value = NormalizeValue(array2[1]);
						xmlElement15.Attributes.Append(xmlAttribute2);
					}
					// An item is marked selected="true" when its index appears in SelectedIndices,
					// so several items can be marked at once.
					if (Array.FindIndex(selectedIndices, (int item) => item == k) != -1)
					{
						XmlAttribute xmlAttribute3 = document.CreateAttribute("selected");
						xmlAttribute3.Value = "true";
						xmlElement15.Attributes.Append(xmlAttribute3);
					}
					xmlElement14.AppendChild(xmlElement15);
				}
				xmlElement12.AppendChild(xmlElement14);
				parent.AppendChild(xmlElement12);
			}
		}
	}

	private string NormalizeValue(string value)
	{
		// When NormalizeText is false, the value is returned unchanged.
		if (NormalizeText)
		{
			value = ByteConverter.NormalizeText(value);
		}
		return value;
	}
}
