/*
 * Represents a group of OutlineRow objects with an integer offset and an enabled flag, built
 * either from a Cell2's records or from XML. ReadXml and WriteXml move the group to and from an
 * XML element, and Apply writes it into an ExternalReference. Rows sit in an OutlineRowMap, so
 * every loop over them runs in ascending key order.
 */
using System.Xml;
using Bytescout.Spreadsheet;

internal class OutlineGroup
{
	/// <summary>
	/// Takes the offset from cell.byny.bynt and groups records by byal + 1. A record whose key
	/// already exists goes to that row's bdci; any other record becomes a new OutlineRow.
	/// </summary>
	public OutlineGroup(Cell2 cell)
	{
		this.rows = new OutlineRowMap();
		this.enabled = true;
		this.offset = -1;
		this.offset = cell.byny.bynt;
		for(int i = 0; i < cell.bynx; i++)
		{
			Record record = cell[i];
			if (this.rows.ContainsKey(record.byal + 1))
			{
				this.rows[record.byal + 1].bdci(record);
			}
			else
			{
				this.rows.Add(new OutlineRow(record));
			}
		}
	}

		private OutlineRowMap rows = new OutlineRowMap();

		private bool enabled = true;

		private int offset = -1;

		/// <summary>
		/// A null reader leaves the defaults: offset -1, enabled, and no rows.
		/// </summary>
		public OutlineGroup(XmlReader reader)
	{
		if (reader != null)
		{
			this.ReadXml(reader);
		}
	}

	public bool IsEnabled
	{
		get
		{
			return this.enabled;
		}
	}

	public int Offset
	{
		get
		{
			return this.offset;
		}
	}

	/// <summary>
	/// Writes the offset as a BinaryRecord first. Each row then applies itself to the last Cell2 of
	/// reference.bbqz, which is fetched again for every row. An offset of -1 becomes 65535 after
	/// the ushort cast.
	/// </summary>
	public void Apply(ExternalReference reference)
	{
		reference.bbrm(new BinaryRecord(0, (ushort)this.offset));
		for(int i = 0; i < this.rows.Count; i++)
		{
			OutlineRow row = this.rows.GetValueAt(i);
			Cell2 cell = reference.bbqz.axrw(reference.bbqz.bwvm - 1);
			row.bdcl(cell);
		}
	}

	public void WriteXml(XmlWriter writer)
	{
		writer.WriteStartElement(StringDecoder.Lookup("", 61806));
		writer.WriteAttributeString(StringDecoder.Lookup("", 59357), this.offset.ToString());
		// The enabled attribute is written only when it is false, so a true value round-trips
		// through ReadXml's default.
		if (!this.enabled)
		{
			writer.WriteAttributeString(StringDecoder.Lookup("", 60753), XmlBoolFormatter.bcqb(this.enabled));
		}
		for(int i = 0; i < this.rows.Count; i++)
		{
			this.rows.GetValueAt(i).bdcm(writer);
		}
		writer.WriteEndElement();
	}

	public void ReadXml(XmlReader reader)
	{
		string text = reader.GetAttribute(StringDecoder.Lookup("", 63440));
		// The offset attribute is required: a missing or empty value throws
		// OpenXMLParserException, and a non-integer value throws from int.Parse.
		if (text == null || text.Length == 0)
		{
			throw new OpenXMLParserException(string.Format(StringTable.StringValue17, StringDecoder.Lookup("", 63440)));
		}
		this.offset = int.Parse(text);
		string text2 = reader.GetAttribute(StringDecoder.Lookup("", 58916));
		if (text2 != null)
		{
			this.enabled = XmlBoolFormatter.bcpn(text2);
		}
		if (!reader.IsEmptyElement)
		{
			int depth = reader.Depth;
			while (reader.Read() && reader.Depth > depth)
			{
				if (reader.IsStartElement() && reader.LocalName == StringDecoder.Lookup("", 62014))
				{
					// Each matching child becomes a row; a row whose key is already present makes
					// the SortedList throw ArgumentException.
					this.rows.Add(new OutlineRow(reader));
				}
			}
		}
	}
}
