using System;
using Bytescout.Spreadsheet.Constants;
using System.Xml;
using System.Drawing;

internal class BorderLine
{
    #region Variables

    /// <summary>
    /// Style of cell borders.
    /// </summary>
    private LineStyle style;
    /// <summary>
    /// Color of this border.
    /// </summary>
    private Color color;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor of new Border object.
    /// </summary>
    public BorderLine()
    {
        style = LineStyle.None;
        color = Color.Empty;
    }
    /// <summary>
    /// Constructors of new Border object.
    /// </summary>
    /// <param name="style">Style of cell borders.</param>
    /// <param name="color">Color of borders.</param>
    public BorderLine(LineStyle style, Color color)
    {
        this.style = style;
        this.color = color;
    }
    /// <summary>
    /// Constructor of Border object from specified XML document.
    /// </summary>
    /// <param name="xmlReader">Current position XmlTextReader.</param>
    /// <param name="myReader">Parent XML document.</param>
    /// <param name="Colors">Ref to colors collection.</param>
    public BorderLine(XmlReader xmlReader, SlotList myReader, System.Drawing.Color[] Colors)
        : this()
    {
        string atr = xmlReader.GetAttribute("style");
        if (atr != null)
            switch (atr)
            {
                case "Dashed": style = LineStyle.Dashed; break;
                case "Dotted": style = LineStyle.Dotted; break;
                case "Hair": style = LineStyle.Hair; break;
                case "Medium": style = LineStyle.Medium; break;
                case "MediumDashDotDotted": style = LineStyle.MediumDashDotDotted; break;
                case "MediumDashDotted": style = LineStyle.MediumDashDotted; break;
                case "MediumDashed": style = LineStyle.MediumDashed; break;
                case "None": style = LineStyle.None; break;
                case "SlantedMediumDashDotted": style = LineStyle.SlantedMediumDashDotted; break;
                case "Thick": style = LineStyle.Thick; break;
                case "Thin": style = LineStyle.Thin; break;
                case "ThinDashDotDoted": style = LineStyle.ThinDashDotDoted; break;
                case "ThinDashDotted": style = LineStyle.ThinDashDotted; break;
                case "Double": style = LineStyle.Double; break;
            }
        xmlReader.MoveToElement();
        if (!xmlReader.IsEmptyElement)
        {
            int level = xmlReader.Depth;
            while (xmlReader.Read() && xmlReader.Depth > level)
                if (xmlReader.IsStartElement() && xmlReader.LocalName == "color")
                {
                    Color c = BoolParser.bhte(xmlReader, myReader, Colors);
                    if (c != Color.Empty)
                        color = c;
                }
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Clone this Border object.
    /// </summary>
    public object Clone()
    {
        return new BorderLine(style, color);
    }

    /// <summary>
    /// Returns unique integer value of this Border for hashtable indexing.
    /// </summary>
    public override int GetHashCode()
    {
        return style.GetHashCode() ^ color.GetHashCode();
    }

    /// <summary>
    /// Compare two specified Borders on equals.
    /// </summary>
    /// <param name="left">Left border.</param>
    /// <param name="right">Right border.</param>
    /// <returns>True if Borders are equal, False otherwise.</returns>
    public static bool operator ==(BorderLine left, BorderLine right)
    {
        if ((object)left == (object)right)
            return true;
        if ((object)left == null || (object)right == null)
            return false;
        return left.color == right.color && left.style == right.style;
    }
    /// <summary>
    /// Compare two specified Borders on not equals.
    /// </summary>
    /// <param name="left">Left border.</param>
    /// <param name="right">Right border.</param>
    /// <returns>True if Borders are not equal, False otherwise.</returns>
    public static bool operator !=(BorderLine left, BorderLine right)
    {
        return !(left == right);
    }
    /// <summary>
    /// Compare this object with specified object on equals.
    /// </summary>
    /// <param name="obj">Object to compare.</param>
    /// <returns>True if objects are equal, False otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        BorderLine f = obj as BorderLine;
        if ((object)f == null)
            return false;

        return this == f;
    }

    /// <summary>
    /// Style of border.
    /// </summary>
    public LineStyle Style
    {
        get { return style; }
        set { style = value; }
    }
    /// <summary>
    /// Color of border.
    /// </summary>
    public Color Color
    {
        get { return color; }
        set { color = value; }
    }

    /// <summary>
    /// Returns string value.
    /// </summary>
    public override string ToString()
    {
        return color.Name.ToString() + "; " + style.ToString();
    }

    /// <summary>
    /// Writes XML of this Border to specified XmlWriter
    /// </summary>
    /// <param name="writer">Destination XmlWriter.</param>
    public void WriteXml(XmlWriter writer)
    {
        if (Style == LineStyle.None)
            return;
        switch (Style)
        {
            case LineStyle.Dashed: writer.WriteAttributeString("style", "Dashed"); break;
            case LineStyle.Dotted: writer.WriteAttributeString("style", "Dotted"); break;
            case LineStyle.Hair: writer.WriteAttributeString("style", "Hair"); break;
            case LineStyle.Medium: writer.WriteAttributeString("style", "Medium"); break;
            case LineStyle.MediumDashDotDotted: writer.WriteAttributeString("style", "MediumDashDotDotted"); break;
            case LineStyle.MediumDashDotted: writer.WriteAttributeString("style", "MediumDashDotted"); break;
            case LineStyle.MediumDashed: writer.WriteAttributeString("style", "MediumDashed"); break;
            case LineStyle.SlantedMediumDashDotted: writer.WriteAttributeString("style", "SlantedMediumDashDotted"); break;
            case LineStyle.Thick: writer.WriteAttributeString("style", "Thick"); break;
            case LineStyle.Thin: writer.WriteAttributeString("style", "Thin"); break;
            case LineStyle.ThinDashDotDoted: writer.WriteAttributeString("style", "ThinDashDotDoted"); break;
            case LineStyle.ThinDashDotted: writer.WriteAttributeString("style", "ThinDashDotted"); break;
            case LineStyle.Double: writer.WriteAttributeString("style", "Double"); break;
            default: writer.WriteAttributeString("style", ""); break;
        }
        BoolParser.bhub(this.color, writer);
    }

    #endregion
}
