using System.Xml;
using System.Drawing;

internal class CellBorders
{
    #region Variables

    /// <summary>
    /// Upper border.
    /// </summary>
    private BorderLine topBorder;
    /// <summary>
    /// Lower border.
    /// </summary>
    private BorderLine bottomBorder;
    /// <summary>
    /// Left border.
    /// </summary>
    private BorderLine leftBorder;
    /// <summary>
    /// Right border.
    /// </summary>
    private BorderLine rightBorder;
    /// <summary>
    /// Diagonal border.
    /// </summary>
    private BorderLine diagonalBorder;

    /// <summary>
    /// Indicates whether the diagonal goes up.
    /// </summary>
    private bool diagonalUp;
    /// <summary>
    /// Indicates whether the diagonal goes down.
    /// </summary>
    private bool diagonalDown;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor of new BordersSet
    /// </summary>
    public CellBorders()
    {
        bottomBorder = new BorderLine();
        diagonalBorder = new BorderLine();
        topBorder = new BorderLine();
        leftBorder = new BorderLine();
        rightBorder = new BorderLine();

        diagonalUp = false;
        diagonalDown = false;
    }
    /// <summary>
    /// Constructor of new BorderSet from specified Border object.
    /// </summary>
    public CellBorders(SourceA border)
    {
        bottomBorder = new BorderLine(border.cikc, border.cikh);
        diagonalBorder = new BorderLine(border.cikd, border.ciki);
        topBorder = new BorderLine(border.cika, border.cikf);
        leftBorder = new BorderLine(border.cijz, border.cike);
        rightBorder = new BorderLine(border.cikb, border.cikg);

        diagonalUp = border.cikj;
        diagonalDown = border.cikk;
    }
    /// <summary>
    /// Constructor of new BorderSet from specified Border object.
    /// </summary>
    public CellBorders(SourceB border)
    {
        bottomBorder = new BorderLine(border.cind, border.cini);
        diagonalBorder = new BorderLine(border.cine, border.cinj);
        topBorder = new BorderLine(border.cinb, border.cing);
        leftBorder = new BorderLine(border.cina, border.cinf);
        rightBorder = new BorderLine(border.cinc, border.cinh);

        diagonalUp = border.cink;
        diagonalDown = border.cinl;
    }
    /// <summary>
    /// Constructor of new BorderSet from specified Border object.
    /// </summary>
    public CellBorders(SourceC border)
    {
        bottomBorder = new BorderLine(border.civf, border.civk);
        diagonalBorder = new BorderLine(border.civg, border.civl);
        topBorder = new BorderLine(border.civd, border.civi);
        leftBorder = new BorderLine(border.civc, border.civh);
        rightBorder = new BorderLine(border.cive, border.civj);

        diagonalUp = border.civm;
        diagonalDown = border.civn;
    }
    /// <summary>
    /// Constructor of new BorderSet from specified Border object.
    /// </summary>
    public CellBorders(SummaryData border)
    {
        bottomBorder = new BorderLine(border.cipt, border.cipz);
        diagonalBorder = new BorderLine(border.ciqb, border.ciqa);
        topBorder = new BorderLine(border.cipr, border.cipx);
        leftBorder = new BorderLine(border.cipq, border.cipw);
        rightBorder = new BorderLine(border.cips, border.cipy);

        diagonalUp = border.cipu;
        diagonalDown = border.cipv;
    }

    /// <summary>
    /// Constructor of new BordersSet from specified XML document.
    /// </summary>
    /// <param name="xmlDocument">Current position XmlTextReader.</param>
    /// <param name="myReader">Parent XML document.</param>
    /// <param name="Colors">Ref to collection of colors.</param>
    public CellBorders(SlotList myReader, XmlReader xmlDocument, System.Drawing.Color[] Colors)
        : this()
    {
        while (xmlDocument.MoveToNextAttribute())
        {
            switch (xmlDocument.Name)
            {
                case "diagonalUp": diagonalUp = xmlDocument.Value == "1"; break;
                case "diagonalDown": diagonalDown = xmlDocument.Value == "1"; break;
            }
        }

        xmlDocument.MoveToElement();
        if (!xmlDocument.IsEmptyElement)
        {
            int level = xmlDocument.Depth;
            while (xmlDocument.Read() && xmlDocument.Depth > level)
                if (xmlDocument.IsStartElement())
                    switch (xmlDocument.LocalName)
                    {
                        case "left": leftBorder = new BorderLine(xmlDocument, myReader, Colors); break;
                        case "right": rightBorder = new BorderLine(xmlDocument, myReader, Colors); break;
                        case "top": topBorder = new BorderLine(xmlDocument, myReader, Colors); break;
                        case "bottom": bottomBorder = new BorderLine(xmlDocument, myReader, Colors); break;
                        case "diagonal": diagonalBorder = new BorderLine(xmlDocument, myReader, Colors); break;
                    }
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Clone this object.
    /// </summary>
    public object Clone()
    {
        return new CellBorders()
        {
            topBorder = this.topBorder.Clone() as BorderLine,
            bottomBorder = this.bottomBorder.Clone() as BorderLine,
            leftBorder = this.leftBorder.Clone() as BorderLine,
            rightBorder = this.rightBorder.Clone() as BorderLine,
            diagonalBorder = this.diagonalBorder.Clone() as BorderLine,
            diagonalUp = this.diagonalUp,
            diagonalDown = this.diagonalDown
        };
    }
    /// <summary>
    /// Returns unique integer value this BorderSet for indexing in hashtabled.
    /// </summary>
    public override int GetHashCode()
    {
        return topBorder.GetHashCode() ^
            bottomBorder.GetHashCode() ^
            leftBorder.GetHashCode() ^
            rightBorder.GetHashCode() ^
            diagonalBorder.GetHashCode() ^
            diagonalUp.GetHashCode() ^
            diagonalDown.GetHashCode();
    }
    /// <summary>
    /// Compares two specified BorderSets on equals.
    /// </summary>
    /// <param name="left">Left BorderSet.</param>
    /// <param name="right">Right BorderSet.</param>
    /// <returns>True if the BorderSets are equal, False otherwise.</returns>
    public static bool operator ==(CellBorders left, CellBorders right)
    {
        if ((object)left == (object)right)
            return true;
        if ((object)left == null || (object)right == null)
            return false;
        return left.topBorder == right.topBorder &&
            left.bottomBorder == right.bottomBorder &&
            left.leftBorder == right.leftBorder &&
            left.rightBorder == right.rightBorder &&
            left.diagonalBorder == right.diagonalBorder &&
            left.diagonalUp == right.diagonalUp &&
            left.diagonalDown == right.diagonalDown;
    }
    /// <summary>
    /// Compares two specified BorderSets on not equals.
    /// </summary>
    /// <param name="left">Left BorderSet.</param>
    /// <param name="right">Right BorderSet.</param>
    /// <returns>False if the BorderSets are equal, True otherwise.</returns>
    public static bool operator !=(CellBorders left, CellBorders right)
    {
        return !(left == right);
    }
    /// <summary>
    /// Compares this BorderSet with specified object on equals.
    /// </summary>
    /// <param name="obj">Specified object.</param>
    /// <returns>True if this object is equal to specified, False otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        CellBorders f = obj as CellBorders;
        if ((object)f == null)
            return false;

        return this == f;
    }

    /// <summary>
    /// Upper border.
    /// </summary>
    public BorderLine Top
    {
        get { return topBorder; }
        set { topBorder = value; }
    }
    /// <summary>
    /// Lower border.
    /// </summary>
    public BorderLine Bottom
    {
        get { return bottomBorder; }
        set { bottomBorder = value; }
    }
    /// <summary>
    /// Left border.
    /// </summary>
    public BorderLine Left
    {
        get { return leftBorder; }
        set { leftBorder = value; }
    }
    /// <summary>
    /// Right border.
    /// </summary>
    public BorderLine Right
    {
        get { return rightBorder; }
        set { rightBorder = value; }
    }
    /// <summary>
    /// Diagonal border.
    /// </summary>
    public BorderLine Diagonal
    {
        get { return diagonalBorder; }
        set { diagonalBorder = value; }
    }
    /// <summary>
    /// Indicates whether the diagonal goes up.
    /// </summary>
    public bool DiagonalUp
    {
        get { return diagonalUp; }
        set { diagonalUp = value; }
    }
    /// <summary>
    /// Indicates whether the diagonal goes down.
    /// </summary>
    public bool DiagonalDown
    {
        get { return diagonalDown; }
        set { diagonalDown = value; }
    }

    /// <summary>
    /// Writes XML of this BorderSet to specified XmlWriter.
    /// </summary>
    /// <param name="writer">Destination XmlWriter.</param>
    public void WriteXml(XmlWriter writer)
    {
        writer.WriteStartElement("borders");
        writer.WriteAttributeString("diagonalUp", BoolParser.bhua(diagonalUp));
        writer.WriteAttributeString("diagonalDown", BoolParser.bhua(diagonalDown));

        writer.WriteStartElement("left");
        leftBorder.WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement("right");
        topBorder.WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement("top");
        rightBorder.WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement("bottom");
        bottomBorder.WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteStartElement("diagonal");
        diagonalBorder.WriteXml(writer);
        writer.WriteEndElement();

        writer.WriteEndElement();
    }

    #endregion
}
