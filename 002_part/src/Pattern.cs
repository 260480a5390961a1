/*
 * Holds a faw value with two colors and moves them to and from a fonts/font XML fragment.
 * Instances come from source objects, from explicit values or from an XML reader, and they compare
 * by value. WriteXml writes the faw value as the font name through BoolParser.bhud, while ReadXml
 * maps a name read back through ParsePattern.
 */
using System;
using System.Xml;
internal class Pattern {
    private faw pattern;
    private System.Drawing.Color foreColor;
    private System.Drawing.Color backColor;
    /// <summary>
    /// Defaults are faw -4142 with Window as the fore color and WindowText as the back color, the
    /// same colors ReadXml resets to before reading.
    /// </summary>
    public Pattern() : this((faw)(short)(-4142), System.Drawing.SystemColors.Window,  System.Drawing.SystemColors.WindowText) {
    }
    public Pattern(SourceA a) : this(a.cikl, a.cikm, a.ciko) {
    }
    public Pattern(SourceB a) : this(a.cinm, a.cinn, a.cinp) {
    }
    public Pattern(SourceC a) : this(a.civo, a.civp, a.civr) {
    }
    /// <summary>
    /// The fore color is taken from ciqe and the back color from ciqd.
    /// </summary>
    public Pattern(SummaryData a) : this(a.ciqc, a.ciqe, a.ciqd) {
    }
    public Pattern(faw a, System.Drawing.Color b, System.Drawing.Color c) {
        pattern = a;
        foreColor = b;
        backColor = c;
    }
    public Pattern(SlotList a, System.Xml.XmlReader b, System.Drawing.Color[] c) : this() {
        ReadXml(b, a, c);
    }
    public object Clone() {
        return new Pattern(pattern, foreColor, backColor);
    }
    /// <summary>
    /// XORs the three field hashes, so patterns that == treats as equal get equal hash codes.
    /// </summary>
    public override int GetHashCode() {
        return pattern.GetHashCode() ^ foreColor.GetHashCode() ^ backColor.GetHashCode();
    }
    public static bool operator ==(Pattern left, Pattern right) {
        // The same reference, including two nulls, counts as equal. Otherwise both must be
        // non-null with an equal faw value and equal colors.
        if ((object) left == (object) right) {
            return true;
        }
        return (object) left != null && (object) right != null && left.pattern == right.pattern && left.foreColor == right.foreColor && left.backColor == right.backColor;
    }
    public static bool operator !=(Pattern left, Pattern right) {
        return !(left == right);
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        Pattern a = obj as Pattern;
        if ((object) a == null) {
            return false;
        }
        return this == a;
    }
    public faw Pattern2 {
        get { return pattern;  }
        set { pattern = value;  }
    }
    public System.Drawing.Color ForeColor {
        get { return foreColor;  }
        set { foreColor = value;  }
    }
    public System.Drawing.Color BackColor {
        get { return backColor;  }
        set { backColor = value;  }
    }
    public void WriteXml(System.Xml.XmlWriter a) {
        a.WriteStartElement("fonts");
        a.WriteStartElement("font");
        a.WriteAttributeString("name", BoolParser.bhud(Pattern2));
        // Color children are skipped when the faw value is -4142, or when the whole pattern equals
        // faw 17 with Window and WindowText, so a default-constructed pattern writes only its
        // name. ForeColor goes under background and BackColor under foreground, and ReadXml reads
        // them back the same crossed way, so a round trip keeps both colors.
        if (Pattern2 != (faw) (-4142) && this != new Pattern((faw) (short) 17, System.Drawing.SystemColors.Window,  System.Drawing.SystemColors.WindowText)) {
            a.WriteStartElement("foreground");
            BoolParser.bhuc(BackColor, a);
            a.WriteEndElement();
            a.WriteStartElement("background");
            BoolParser.bhuc(ForeColor, a);
            a.WriteEndElement();
        }
        a.WriteEndElement();
        a.WriteEndElement();
    }
    private void ReadXml(System.Xml.XmlReader a, SlotList b, System.Drawing.Color[] c) {
        System.Drawing.Color i = System.Drawing.SystemColors.WindowText;
        BackColor = i;
        System.Drawing.Color n = System.Drawing.SystemColors.Window;
        ForeColor = n;
        string o = a.GetAttribute("name");
        string d = o;
        // A missing name attribute gives faw 1, not the constructor default of -4142.
        if (d != null) {
            Pattern2 = ParsePattern(d);
        } else {
            Pattern2 = (faw) 1;
        }
        if (!a.IsEmptyElement) {
            // Reads until the depth falls back to the element's own level, so a background or
            // foreground element at any depth below it is picked up, and the reader stops on the
            // element's closing tag.
            int f = a.Depth;
            while (a.Read()) {
                if (a.Depth <= f) {
                    break;
                }
                if (a.IsStartElement()) {
                    string g = a.LocalName;
                    if (g == "background") {
                        ForeColor = BoolParser.bhte(a, b, c);
                    } else if (g == "foreground") {
                        BackColor = BoolParser.bhte(a, b, c);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Matching is exact and case-sensitive; for example "Tahoma" gives 17, and any name not listed
    /// throws OpenXMLParserException.
    /// </summary>
    private faw ParsePattern(string a) {
        switch (a) {
            case "Marcellus": return (faw) (-4121);
            case "Arial Unicode MS": return (faw) (-4126);
            case "Arial": return (faw) 9;
            case "Lucida Sans Unicode": return (faw) (-4128);
            case "Segoe UI Symbol": return (faw) 16;
            case "Consolas": return (faw) (-4162);
            case "Calibri": return (faw) (-4166);
            case "Segoe UI": return (faw) 18;
            case "Tahoma": return (faw) 17;
            case "Courier": return (faw) 13;
            case "Univers": return (faw) (-4124);
            case "Verdana": return (faw) 15;
            case "PatternA": return (faw) 11;
            case "Lucida Console": return (faw) 10;
            case "Impact": return (faw) 14;
            case "Times New Roman Armenian": return (faw) 12;
            case "Times New Roman": return (faw) (-4125);
            case "PatternB": return (faw) (-4142);
            case "MS Sans Serif": return (faw) 1;
            default: throw new Bytescout.Spreadsheet.OpenXMLParserException("Unknown font: ");
        }
    }
}
