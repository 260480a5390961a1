using System;
using System.Xml;

internal class DefinedName
{
    #region Variables

    /// <summary>
    /// Indicates whether to use pre-defined cell style.
    /// </summary>
    private bool apply;

    /// <summary>
    /// Indicates whether the cell style is a custom style.
    /// </summary>
    private bool userStyle;

    /// <summary>
    /// Index in pre-defined styles collection that represents style used for this format.
    /// </summary>
    private ushort builtInStyle;

    /// <summary>
    /// Style name.
    /// </summary>
    private string name;

    /// <summary>
    /// Zero-based index of this cell in the style collection.
    /// </summary>
    private ushort cellStyleIndex;

    /// <summary>
    /// Zero-based index of this cell's parent style in the style collection.
    /// </summary>
    private int parentStyleIndex = -1;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor of DefinedName object from xml document
    /// </summary>
    /// <param name="sheet">Parent worksheet.</param>
    /// <param name="reader">Source XML.</param>
    public DefinedName(ItemContext sheet, XmlReader reader)
    {
        ReadFromXml(sheet, reader);
    }

    /// <summary>
    /// Constructor DefinedName object from values.
    /// </summary>
    /// <param name="name">Name of this style.</param>
    /// <param name="builtInStyle">Index of internal style.</param>
    /// <param name="parentStyleIndex">Zero-based index of this cell's parent style in the style collection.</param>
    public DefinedName(string name, ushort builtInStyle, int parentStyleIndex)
    {
        this.name = name;
        this.cellStyleIndex = builtInStyle;
        this.parentStyleIndex = parentStyleIndex;
        apply = false;
        userStyle = false;
    }
    /// <summary>
    /// Name of this style.
    /// </summary>
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    /// <summary>
    /// Index of internal style.
    /// </summary>
    public ushort Id
    {
        get { return cellStyleIndex; }
        set { cellStyleIndex = value; }
    }

    /// <summary>
    /// Writes DefinedName to spesified xml document.
    /// </summary>
    /// <param name="writer">Spesified xml document.</param>
    public void WriteXml(XmlWriter writer)
    {
        writer.WriteStartElement("cellStyle");
        writer.WriteAttributeString("name", this.name);
        writer.WriteAttributeString("xfId", cellStyleIndex.ToString());
        if (parentStyleIndex > -1)
        {
            writer.WriteAttributeString("parentId", parentStyleIndex.ToString());
        }
        if (apply)
        {
            writer.WriteAttributeString("userStyle", "1");
        }
        writer.WriteEndElement();
    }

    /// <summary>
    /// Read DefinedName from spesified xml document.
    /// </summary>
    /// <param name="sheet">Parent workbook.</param>
    /// <param name="reader">Source xml-document.</param>
    private void ReadFromXml(ItemContext sheet, XmlReader reader)
    {
        parentStyleIndex = -1;
        apply = false;
        userStyle = false;
        name = "";
        cellStyleIndex = 0;
        while (reader.MoveToNextAttribute())
        {
            try
            {
                switch (reader.Name)
                {
                    case "xfId": cellStyleIndex = ushort.Parse(reader.Value); break;
                    case "builtInId": builtInStyle = ushort.Parse(reader.Value); break;
                    case "hidden": userStyle = reader.Value == "1" || reader.Value == "true"; break;
                    case "iLevel": builtInStyle = ushort.Parse(reader.Value); break;
                    case "name": name = reader.Value; break;
                    case "count": cellStyleIndex = ushort.Parse(reader.Value); break;
                }
            }
            catch (Exception) { };
        }

        reader.MoveToElement();
    }
    #endregion
}
