// The extractor that saves the fields of a PDF's form as an XFDF file (XML Forms Data Format): the fields whose widgets
// stand on the given pages and, with an extraction area, reach into it (or lie inside it, as ExtractionAreaUsageMode
// says). Field names are nested by their parts, as the format has them. The fields come from the reader's form
// (stubs/PdfCore, Document.FormFields).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Bytescout.PDFExtractor
{
	internal class XFDFExtractor : TableExtractorBase
	{
		private const string XfdfNamespace = "http://ns.adobe.com/xfdf/";

		public XFDFExtractor(string registrationName, string registrationKey) : base(registrationName, registrationKey)
		{
		}

		internal override OutputFormat2 Layout => OutputFormat2.XmlExtraction;

		/// <summary>Saves the form fields of the pages startPage to endPage (zero-based) as XFDF.</summary>
		public void SaveXFDFToFile(int startPage, int endPage, string fileName)
		{
			using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				SaveXFDFToStream(startPage, endPage, stream);
		}

		public void SaveXFDFToStream(int startPage, int endPage, Stream stream)
		{
			if (Document == null)
				throw new ExtractionException("No document loaded.");
			if (startPage < 0)
				startPage = 0;
			if (endPage < 0 || endPage > Pages.Count - 1)
				endPage = Pages.Count - 1;
			if (startPage > endPage)
				throw new ExtractionException("The start page is after the end page.");
			ProcessDeferredProfiles();

			bool wholeDocument = startPage == 0 && endPage == Pages.Count - 1;
			var xml = new XmlDocument();
			xml.AppendChild(xml.CreateXmlDeclaration("1.0", "UTF-8", null));
			XmlElement root = xml.CreateElement("xfdf", XfdfNamespace);
			root.SetAttribute("xml:space", "preserve");
			xml.AppendChild(root);
			XmlElement source = xml.CreateElement("f", XfdfNamespace);
			source.SetAttribute("href", Path.GetFileName(Document.FileName ?? ""));
			root.AppendChild(source);
			XmlElement fields = xml.CreateElement("fields", XfdfNamespace);
			root.AppendChild(fields);
			foreach (FieldEntry field in Document.FormFields)
			{
				if (field.PageIndex < 0 ? !wholeDocument : field.PageIndex < startPage || field.PageIndex > endPage)
					continue;
				if (IsExtractionAreaDefined() && !(ExtractionAreaUsageMode == ExtractionAreaUsageMode.UseObjectsCompetelyInsideAreaOnly
					? ExtractionAreaInternal.Contains(field.Bounds) : ExtractionAreaInternal.IntersectsWith(field.Bounds)))
					continue;
				XmlElement parent = fields;
				foreach (string part in field.Name.Split('.'))
				{
					XmlElement node = parent.ChildNodes.OfType<XmlElement>().FirstOrDefault(child => child.LocalName == "field" && child.GetAttribute("name") == part);
					if (node == null)
					{
						node = xml.CreateElement("field", XfdfNamespace);
						node.SetAttribute("name", part);
						parent.AppendChild(node);
					}
					parent = node;
				}
				XmlElement value = xml.CreateElement("value", XfdfNamespace);
				value.InnerText = field.Value;
				parent.AppendChild(value);
			}
			var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
				xml.Save(writer);
		}
	}
}
