/// <summary>
/// Holds the formatting of one rich-text run (bold, italic, strikeout, size, color, font name,
/// family, charset, underline and vertical alignment) and moves it between an Outline object, an
/// XML element and a pair of style strings. One constructor copies the fields from an Outline and
/// maps its vertical position onto the OpenXML enum. The other constructor seeds the font name and
/// then parses child elements. WriteXml emits the fields again and leaves out default values, while
/// BuildStyleString and BuildFullDescription produce text wrappers. Equality compares all ten
/// fields by value, and GetHashCode XORs the same ten fields, so equal runs always hash alike.
/// </summary>
internal class RichTextRun {
    private bool isBold;
    private int charset;
    private System.Drawing.Color color;
    private int fontFamily;
    private bool isItalic;
    private string fontName = StringTable2.ccbi("", 60505);
    private bool isStrikeout;
    /// <summary>
    /// A run read from XML that has no size child keeps this value of 10, because the reader
    /// constructor never assigns fontSize itself.
    /// </summary>
    private double fontSize = 10d;
    private Bytescout.Spreadsheet.Constants.FontUnderlineStyle underline;
    private Bytescout.Spreadsheet.OpenXML.Types.VerticalAlignRun verticalAlign;
    public RichTextRun(Outline source) {
        isBold = source.cixj;
        charset = source.cixn;
        color = source.cixh;
        fontFamily = source.cixm;
        isItalic = source.cixf;
        fontName = source.cixo;
        isStrikeout = source.cixg;
        fontSize = source.cixe;
        underline = source.cixl;
        // Only Superscript and Subscript map to their OpenXML counterparts; every other value of
        // cixk becomes baseline.
        switch (source.cixk) {
        default:
            verticalAlign = Bytescout.Spreadsheet.OpenXML.Types.VerticalAlignRun.baseline;
            break;
        case fan.Superscript:
            verticalAlign = Bytescout.Spreadsheet.OpenXML.Types.VerticalAlignRun.superscript;
            break;
        case fan.Subscript:
            verticalAlign = Bytescout.Spreadsheet.OpenXML.Types.VerticalAlignRun.subscript;
            break;
        }
    }
    public RichTextRun(System.Xml.XmlReader reader, SlotList slots) {
        // This replaces the field initializer's font name before parsing, so it is the value kept
        // when the element has no font-name child.
        fontName = StringTable2.ccbi("", 63064);
        ReadXml(reader, slots);
    }
    public override int GetHashCode() {
        // XOR ignores field order and lets equal bits cancel: with bold and italic both true, the
        // two hashes of 1 give 0, the same as neither. Such collisions are allowed because the ==
        // operator still tells the runs apart.
        return isBold.GetHashCode() ^ charset.GetHashCode() ^ color.GetHashCode() ^ fontFamily.GetHashCode() ^ isItalic.GetHashCode() ^ fontName.GetHashCode() ^ isStrikeout.GetHashCode() ^ fontSize.GetHashCode() ^ underline.GetHashCode() ^ verticalAlign.GetHashCode();
    }
    public static bool operator ==(RichTextRun left, RichTextRun right) {
        // Reference equality covers the case where both sides are null, so two null runs compare
        // equal.
        if ((object)left == (object)right) {
            return true;
        }
        if ((object)left == null) {
            return false;
        }
        // A null right side fails the first test. fontSize uses exact double equality, so 10.0 and
        // 10.0000001 are different runs.
        if ((object)right != null && left.isBold == right.isBold && left.charset == right.charset && left.color == right.color && left.fontFamily == right.fontFamily && left.isItalic == right.isItalic && (left.fontName == right.fontName && left.isStrikeout == right.isStrikeout) && (left.fontSize == right.fontSize && left.underline == right.underline && left.verticalAlign == right.verticalAlign)) {
            return true;
        }
        return false;
    }
    public static bool operator !=(RichTextRun left, RichTextRun right) {
        return !(left == right);
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        // An object of another type gives null from the as cast and so compares unequal rather
        // than throwing.
        RichTextRun other = obj as RichTextRun;
        if ((object)other == null) {
            return false;
        }
        return this == other;
    }
    /// <summary>
    /// Calls BuildStyleString once for each side and puts a fixed string from the table between the
    /// opening and closing parts.
    /// </summary>
    public string BuildFullDescription() {
        string opening = BuildStyleString(true);
        string closing = BuildStyleString(false);
        return opening + StringTable2.ccbi("", 57896) + closing;
    }
    public void WriteXml(System.Xml.XmlWriter writer) {
        // All properties are written inside one wrapper element, and the writer is left just after
        // its end tag.
        writer.WriteStartElement(StringTable2.ccbi("", 63467));
        // The three flags are written as empty elements only when true, so a false flag shows up
        // only as a missing element.
        if (isBold) {
            writer.WriteStartElement(StringTable2.ccbi("", 60926));
            writer.WriteEndElement();
        }
        if (isItalic) {
            writer.WriteStartElement(StringTable2.ccbi("", 59487));
            writer.WriteEndElement();
        }
        if (isStrikeout) {
            writer.WriteStartElement(StringTable2.ccbi("", 58238));
            writer.WriteEndElement();
        }
        // Size, color, font name and family are always written. The size uses the invariant
        // culture, so 10.5 is written as "10.5" even under a culture that uses a comma as the
        // decimal separator.
        writer.WriteStartElement(StringTable2.ccbi("", 61817));
        writer.WriteAttributeString(StringTable2.ccbi("", 60019), fontSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
        writer.WriteEndElement();
        BoolParser.bhub(color, writer);
        writer.WriteStartElement(StringTable2.ccbi("", 61711));
        writer.WriteAttributeString(StringTable2.ccbi("", 60019), fontName);
        writer.WriteEndElement();
        writer.WriteStartElement(StringTable2.ccbi("", 60917));
        writer.WriteAttributeString(StringTable2.ccbi("", 60019), fontFamily.ToString());
        writer.WriteEndElement();
        // A charset of 0 is omitted. The underline below is likewise skipped when its enum value
        // is 0, and vertical alignment is skipped at baseline.
        if (charset != 0) {
            writer.WriteStartElement(StringTable2.ccbi("", 58831));
            writer.WriteAttributeString(StringTable2.ccbi("", 60019), charset.ToString());
            writer.WriteEndElement();
        }
        if (underline != 0) {
            writer.WriteStartElement(StringTable2.ccbi("", 61460));
            // The underline style's enum name is passed through BoolParser.bhtx before it is
            // written, unlike the vertical alignment, which is written with its plain enum name.
            writer.WriteAttributeString(StringTable2.ccbi("", 60019), BoolParser.bhtx(underline.ToString()));
            writer.WriteEndElement();
        }
        if (verticalAlign != Bytescout.Spreadsheet.OpenXML.Types.VerticalAlignRun.baseline) {
            writer.WriteStartElement(StringTable2.ccbi("", 61766));
            writer.WriteAttributeString(StringTable2.ccbi("", 60019), verticalAlign.ToString());
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }
    private void ReadXml(System.Xml.XmlReader reader, SlotList slots) {
        // An empty element has no children, so returning here leaves the reader on that element
        // and keeps the defaults.
        bool isEmpty = reader.IsEmptyElement;
        if (isEmpty) return;
        int depth = reader.Depth;
        // The depth test ends the loop at the first node that is not deeper than the start
        // element, which is its end tag. Nested content is consumed and later siblings are not.
        while (reader.Read() && reader.Depth > depth) {
            if (!reader.IsStartElement()) continue;
            string value;
            string name = reader.LocalName;
            if (name == StringTable2.ccbi("", 58320)) {
                // When a flag element is present the flag is true by default. An attribute, if
                // given, overrides it through BoolParser.bhtm, so the element can also turn the
                // flag off.
                isBold = true;
                value = reader.GetAttribute(StringTable2.ccbi("", 59783));
                if (value != null) isBold = BoolParser.bhtm(value);
            } else if (name == StringTable2.ccbi("", 61863)) {
                isStrikeout = true;
                value = reader.GetAttribute(StringTable2.ccbi("", 59783));
                if (value != null) isStrikeout = BoolParser.bhtm(value);
            } else if (name == StringTable2.ccbi("", 61891)) {
                isItalic = true;
                value = reader.GetAttribute(StringTable2.ccbi("", 59783));
                if (value != null) isItalic = BoolParser.bhtm(value);
            } else if (name == StringTable2.ccbi("", 60065)) {
                value = reader.GetAttribute(StringTable2.ccbi("", 59783));
                // Parsing uses the invariant culture and throws FormatException on malformed text.
                // Family and charset below use int.Parse with the current culture.
                if (value != null) fontSize = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            } else if (name == StringTable2.ccbi("", 60076)) {
                color = BoolParser.bhte(reader, slots, null);
            } else if (name == StringTable2.ccbi("", 62388)) {
                value = reader.GetAttribute(StringTable2.ccbi("", 59783));
                if (value != null) fontName = value;
            } else if (name == StringTable2.ccbi("", 63170)) {
                value = reader.GetAttribute(StringTable2.ccbi("", 59783));
                if (value != null) fontFamily = int.Parse(value);
            } else if (name == StringTable2.ccbi("", 62633)) {
                value = reader.GetAttribute(StringTable2.ccbi("", 59783));
                if (value != null) charset = int.Parse(value);
            } else if (name == StringTable2.ccbi("", 63730)) {
                // An underline element without the attribute means Single, so only a given value
                // selects another style.
                underline = Bytescout.Spreadsheet.Constants.FontUnderlineStyle.Single;
                value = reader.GetAttribute(StringTable2.ccbi("", 59783));
                if (value != null) underline = BoolParser.bhue(value);
            } else if (name == StringTable2.ccbi("", 61556)) {
                // Reset to baseline first, so a later vertical-alignment element without the
                // attribute undoes an earlier one.
                verticalAlign = Bytescout.Spreadsheet.OpenXML.Types.VerticalAlignRun.baseline;
                value = reader.GetAttribute(StringTable2.ccbi("", 59783));
                if (value != null) verticalAlign = BoolParser.bhuf(value);
            }
        }
    }
    /// <summary>
    /// Builds the opening or closing wrapper from an ewu list of string pieces. The opening piece
    /// is followed by one piece for each active flag, in the order bold, italic, strikeout,
    /// underline and vertical alignment.
    /// </summary>
    public string BuildStyleString(bool isOpening) {
        ewu parts = new ewu();
        if (isOpening) {
            // The format receives the red, green and blue bytes, the font name wrapped on both
            // sides in the same table string, and the size cast to float.
            string head = string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable2.ccbi("", 62954), new object[]{color.R, color.G, color.B, StringTable2.ccbi("", 62359) + fontName + StringTable2.ccbi("", 62359), (float)fontSize});
            if (charset != 0) head = head + StringTable2.ccbi("", 57506) + charset.ToString();
            head += StringTable2.ccbi("", 57960);
            parts.Add(head);
        } else {
            parts.Add(StringTable2.ccbi("", 63676));
        }
        if (isBold) parts.Add(StringTable2.ccbi("", 62403));
        if (isItalic) parts.Add(StringTable2.ccbi("", 62307));
        if (isStrikeout) parts.Add(StringTable2.ccbi("", 60702));
        if (underline != 0) {
            // Single and SingleAccounting share one piece, and every other nonzero underline style
            // uses a second one.
            if (underline == Bytescout.Spreadsheet.Constants.FontUnderlineStyle.Single || underline == Bytescout.Spreadsheet.Constants.FontUnderlineStyle.SingleAccounting) parts.Add(StringTable2.ccbi("", 57859)); else parts.Add(StringTable2.ccbi("", 62728));
        }
        if (verticalAlign != Bytescout.Spreadsheet.OpenXML.Types.VerticalAlignRun.baseline) {
            if (verticalAlign == Bytescout.Spreadsheet.OpenXML.Types.VerticalAlignRun.subscript) parts.Add(StringTable2.ccbi("", 63310)); else if (verticalAlign == Bytescout.Spreadsheet.OpenXML.Types.VerticalAlignRun.superscript) parts.Add(StringTable2.ccbi("", 63292));
        }
        // Only the closing side calls bjsk on the pieces before they are joined.
        if (!isOpening) parts.bjsk();
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (string part in parts) builder.Append(part);
        string result = builder.ToString();
        // The joined text is itself used as a format string: the opening fills placeholder {0}
        // with an empty string, and the closing fills it with a table string.
        if (isOpening) return string.Format(result, ""); else return string.Format(result, StringTable2.ccbi("", 58601));
    }
}
internal class ItemListSerializer {
    /// <summary>
    /// Each matching child element is parsed by enu.bhcy and appended to target.cjbz in document
    /// order. Other children are skipped, and the same depth loop stops at the element's end tag.
    /// </summary>
    public static void ReadItems(System.Xml.XmlReader reader, egm target) {
        bool isEmpty = reader.IsEmptyElement;
        if (isEmpty) return;
        int depth = reader.Depth;
        while (reader.Read() && reader.Depth > depth) {
            if (!reader.IsStartElement()) continue;
            if (reader.LocalName == StringTable2.ccbi("", 61153)) {
                target.cjbz.Add(enu.bhcy(reader));
            }
        }
    }
    public static void WriteItems(System.Xml.XmlWriter writer, ewk items) {
        // Nothing is written when items is null or its ckqe count is zero. Otherwise that count is
        // written into two attributes, followed by every item in index order.
        if (items != null && items.ckqe > 0) {
            writer.WriteStartElement(StringTable2.ccbi("", 60900));
            writer.WriteAttributeString(StringTable2.ccbi("", 61896), items.ckqe.ToString());
            writer.WriteAttributeString(StringTable2.ccbi("", 59224), items.ckqe.ToString());
            for (int index = 0; index < items.ckqe; index++) {
                enu.bhda(writer, items[index]);
            }
            writer.WriteEndElement();
        }
    }
}
internal class TextBlockSerializer {
    public static void ReadTextBlock(System.Xml.XmlReader reader, ffa owner) {
        // Any attribute that is missing keeps its default here. An unrecognised pane value also
        // leaves TopLeft in place.
        ehe pane = ehe.TopLeft;
        string activeCell = StringTable2.ccbi("", 61658);
        uint activeCellId = 0;
        string rangeList = StringTable2.ccbi("", 61658);
        while (reader.MoveToNextAttribute()) {
            string name = reader.Name;
            if (name == StringTable2.ccbi("", 60532)) {
                string value = reader.Value;
                if (value == StringTable2.ccbi("", 61371)) {
                    pane = ehe.BottomRight;
                } else if (value == StringTable2.ccbi("", 59717)) {
                    pane = ehe.TopRight;
                } else if (value == StringTable2.ccbi("", 60446)) {
                    pane = ehe.BottomLeft;
                }
            } else if (name == StringTable2.ccbi("", 63034)) {
                activeCell = reader.Value;
            } else if (name == StringTable2.ccbi("", 59577)) {
                // Uses the invariant culture with integer styles and throws on negative or
                // malformed text.
                activeCellId = uint.Parse(reader.Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
            } else if (name == StringTable2.ccbi("", 61077)) {
                rangeList = reader.Value;
            }
        }
        // Moves the reader from the last attribute back to the element, so the caller continues
        // from the element node.
        reader.MoveToElement();
        fer selection;
        // Each pane selects a fixed index on owner.bmst: TopLeft 0, TopRight 1, BottomLeft 2 and
        // BottomRight 3.
        switch (pane) {
        case ehe.BottomRight:
            selection = owner.bmst(3);
            break;
        case ehe.TopRight:
            selection = owner.bmst(1);
            break;
        case ehe.BottomLeft:
            selection = owner.bmst(2);
            break;
        case ehe.TopLeft:
        default:
            selection = owner.bmst(0);
            break;
        }
        selection.clnb = pane;
        feo cell = feo.bmmj(activeCell);
        selection.clnc = cell.clmv;
        selection.clnd = cell.clmw;
        selection.clne = activeCellId;
        // Splits on single spaces, and each piece becomes one CellRange. A new evw list replaces
        // any ranges that the selection already held.
        string[] parts = rangeList.Split(new char[]{' '});
        selection.clnf = new evw();
        for (int index = 0; index < parts.Length; index++) {
            selection.clnf.Add(new CellRange(parts[index]));
        }
    }
    public static void WriteTextBlock(System.Xml.XmlWriter writer, fer selection) {
        // Both strings are built before anything is written, because the early return below
        // compares them.
        string activeCell = BoolParser.bhts(selection.clnd, selection.clnc + 1);
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // Ranges are joined with one space and no trailing space, so three ranges give two
        // separators.
        for (int index = 0; index < selection.clnf.ckpc; index++) {
            builder.Append(selection.clnf[index].ToAddressString());
            if (index != selection.clnf.ckpc - 1) {
                builder.Append(' ');
            }
        }
        string rangeList = builder.ToString();
        // When the active cell and range list both match the table string and the pane is TopLeft,
        // no element is written at all.
        if (activeCell == StringTable2.ccbi("", 61807) && rangeList == StringTable2.ccbi("", 61807) && selection.clnb == ehe.TopLeft) {
            return;
        }
        writer.WriteStartElement(StringTable2.ccbi("", 62833));
        // TopLeft writes no pane attribute, which ReadTextBlock reads back as its TopLeft default.
        switch (selection.clnb) {
        case ehe.BottomRight:
            writer.WriteAttributeString(StringTable2.ccbi("", 61020), StringTable2.ccbi("", 58465));
            break;
        case ehe.TopRight:
            writer.WriteAttributeString(StringTable2.ccbi("", 61020), StringTable2.ccbi("", 63607));
            break;
        case ehe.BottomLeft:
            writer.WriteAttributeString(StringTable2.ccbi("", 61020), StringTable2.ccbi("", 59624));
            break;
        }
        if (activeCell != StringTable2.ccbi("", 61807)) {
            writer.WriteAttributeString(StringTable2.ccbi("", 61913), activeCell);
        }
        // A zero id is omitted, which ReadTextBlock's default of 0 restores on reading.
        if (selection.clne != 0) {
            writer.WriteAttributeString(StringTable2.ccbi("", 60250), selection.clne.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        if (rangeList != StringTable2.ccbi("", 61807)) {
            writer.WriteAttributeString(StringTable2.ccbi("", 63158), rangeList);
        }
        writer.WriteEndElement();
    }
}
/// <summary>
/// Plain holder for a style, a layout, an extra part and a visibility flag. It is filled either
/// through the setters or by the XML constructor.
/// </summary>
internal class PartOptions {
    private eqy style;
    public eqy Style {
        get {
            return style;
        }
        set {
            style = value;
        }
    }
    private epi layout;
    public epi Layout {
        get {
            return layout;
        }
        set {
            layout = value;
        }
    }
    private epu extra;
    public epu Extra {
        get {
            return extra;
        }
        set {
            extra = value;
        }
    }
    private bool isVisible;
    public bool IsVisible {
        get {
            return isVisible;
        }
        set {
            isVisible = value;
        }
    }
    public PartOptions() {
    }
    /// <summary>
    /// The style attribute is optional and parsed by BoolParser.bhtn. A repeated child element
    /// overwrites the earlier value, and the third child name sets IsVisible purely by being
    /// present.
    /// </summary>
    public PartOptions(System.Xml.XmlReader reader, epn context) {
        string styleValue = reader.GetAttribute(StringTable2.ccbi("", 61620));
        if (styleValue != null) Style = BoolParser.bhtn(styleValue);
        if (!reader.IsEmptyElement) {
            int depth = reader.Depth;
            while (reader.Read() && reader.Depth > depth) {
                if (!reader.IsStartElement()) continue;
                string name = reader.LocalName;
                if (name == StringTable2.ccbi("", 63273)) {
                    Layout = new epi(reader, context);
                } else if (name == StringTable2.ccbi("", 57656)) {
                    Extra = new epu(reader);
                } else if (name == StringTable2.ccbi("", 58512)) {
                    IsVisible = true;
                }
            }
        }
    }
}
internal class ReaderPlaceholder {
    /// <summary>
    /// The reader is accepted but never moved, so the caller keeps responsibility for advancing
    /// past the element.
    /// </summary>
    public ReaderPlaceholder(System.Xml.XmlReader reader) {
    }
}
