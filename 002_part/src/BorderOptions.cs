using System.Xml;

internal class BorderOptions
{
    #region Variables

    /// <summary>
    /// Horizontal option.
    /// </summary>
    private bool horizontal;
#endregion

    #region Constructors

    /// <summary>
    /// Constructor of new BorderOptions
    /// </summary>
    public BorderOptions()
        : this(false, true)
    {

    }
    /// <summary>
    /// Constructor of new BorderOptions from spesified source.
    /// </summary>
    /// <param name="borders">Specified source</param>
    public BorderOptions(SourceA borders)
        : this(borders.cijr, borders.cijq)
    {
    }
    /// <summary>
    /// Constructor of new BorderOptions from spesified source.
    /// </summary>
    /// <param name="borders">Specified source</param>
    public BorderOptions(SourceB borders)
        : this(borders.cims, borders.cimr)
    {
    }
    /// <summary>
    /// Constructor of new BorderOptions from spesified source.
    /// </summary>
    /// <param name="borders">Specified source</param>
    public BorderOptions(SourceC borders)
        : this(borders.ciuu, borders.ciut)
    {
    }
    /// <summary>
    /// Constructor of new BorderOptions from spesified source.
    /// </summary>
    /// <param name="borders">Specified source</param>
    public BorderOptions(SummaryData borders)
        : this(borders.cipf, borders.cipe)
    {
    }

    /// <summary>
    /// Vertical option.
    /// </summary>
    private bool vertical = true;
    /// <summary>
    /// Constructor of BorderOptions.
    /// </summary>
    /// <param name="horizontal">Horizontal option.</param>
    /// <param name="vertical">Vertical option.</param>
    public BorderOptions(bool horizontal, bool vertical)
    {
        this.horizontal = horizontal;
        this.vertical = vertical;
    }

    /// <summary>
    /// Reads this BorderOptions from specified xml document.
    /// </summary>
    /// <param name="xmlDocument">Source XmlReader.</param>
    public BorderOptions(XmlReader xmlDocument)
    {
        while (xmlDocument.MoveToNextAttribute())
            switch (xmlDocument.Name)
            {
                case "background": Horizontal = xmlDocument.Value == "1"; break;
                case "font": Vertical = xmlDocument.Value == "1"; break;
            }

        xmlDocument.MoveToElement();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Clone this object.
    /// </summary>
    public object Clone()
    {
        return new BorderOptions(horizontal, vertical);
    }
    /// <summary>
    /// Returns unique integer value of this BorderOptions.
    /// </summary>
    public override int GetHashCode()
    {
        return horizontal.GetHashCode() ^ vertical.GetHashCode();
    }
    /// <summary>
    /// Compare two specified BorderOptions on equals.
    /// </summary>
    /// <param name="left">Left options.</param>
    /// <param name="right">Right options.</param>
    /// <returns>True if options are equal, False otherwise.</returns>
    public static bool operator ==(BorderOptions left, BorderOptions right)
    {
        if ((object)left == (object)right)
            return true;
        if ((object)left == null || (object)right == null)
            return false;
        return left.horizontal == right.horizontal && left.vertical == right.vertical;
    }
    /// <summary>
    /// Compare two specified BorderOptions on not equals.
    /// </summary>
    /// <param name="left">Left options.</param>
    /// <param name="right">Right options.</param>
    /// <returns>True if options are not equal, False otherwise.</returns>
    public static bool operator !=(BorderOptions left, BorderOptions right)
    {
        return !(left == right);
    }
    /// <summary>
    /// Compare this BorderOptions with specified object on equals.
    /// </summary>
    /// <param name="obj">Specified object to compare.</param>
    /// <returns>True if this object and specified object are equals, False otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        BorderOptions f = obj as BorderOptions;
        if ((object)f == null)
            return false;

        return this == f;
    }

    /// <summary>
    /// Horizontal option.
    /// </summary>
    public bool Horizontal
    {
        get { return horizontal; }
        set { horizontal = value; }
    }
    /// <summary>
    /// Vertical option.
    /// </summary>
    public bool Vertical
    {
        get { return vertical; }
        set { vertical = value; }
    }

    /// <summary>
    /// Writes XML of this BorderOptions to specified xml document.
    /// </summary>
    /// <param name="xmlDocument">Destination XmlWriter.</param>
    public void WriteXml(XmlWriter xmlDocument)
    {
        xmlDocument.WriteStartElement("modifiers");
        xmlDocument.WriteAttributeString("background", BoolParser.bhua(Horizontal));
        xmlDocument.WriteAttributeString("font", BoolParser.bhua(Vertical));
        xmlDocument.WriteEndElement();
    }

    #endregion
}
