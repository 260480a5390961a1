/*
 * Holds eleven boolean axis options and converts them to and from attributes of an axis XML
 * element. The reader constructor turns each known attribute into one option. WriteXml writes back
 * only the true options, each as "1", so a write followed by a read keeps every flag. Options
 * start false, and the evj constructor copies just one value.
 */
using System.Xml;
using System.Globalization;
internal class OptionSet {
    /// <summary>
    /// Each backing field defaults to false; WriteXml reads these fields directly rather than going
    /// through the properties.
    /// </summary>
    private bool option1;
    private bool option2;
    private bool option3;
    private bool option4;
    private bool option5;
    private bool option6;
    private bool option7;
    private bool option8;
    private bool option9;
    private bool option10;
    private bool option11;
    public OptionSet() {
    }
    /// <summary>
    /// Only Option3 is taken from the source, from ckod; the other ten options stay false.
    /// </summary>
    public OptionSet(evj a) {
        Option3 = a.ckod;
    }
    /// <summary>
    /// Expects the reader on the element. It visits each attribute by index and matches it by its
    /// exact, case-sensitive name.
    /// </summary>
    public OptionSet(System.Xml.XmlReader a) {
        for (int i = 0; i < a.AttributeCount; i++) {
            a.MoveToAttribute(i);
            switch (a.Name) {
                // Values are parsed as invariant-culture integers, and only 1 gives true, so "0"
                // or "2" both yield false. A non-integer value makes int.Parse throw
                // FormatException. Unknown attributes are skipped, and missing ones leave the
                // option false.
                case "ACottomChart":                 Option1 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                case "ACtopAxis":                 Option2 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                case "ACrightAxis":                 Option3 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                case "ACleftAxis":                 Option4 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                case "APolarAxis":                 Option5 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                case "ACemptyAngularAxis":                 Option6 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                case "ACemptyRadiusAxis":                 Option7 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                case "HillPolar":                 Option8 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                case "colorAxis":                 Option9 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                case "MirrorLabels":                 Option10 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                case "SolidTicksLabels":                 Option11 = int.Parse(a.Value, CultureInfo.InvariantCulture) == 1;                 break;

                default: break;
            }
        }
        // Returns from the last attribute to the element, so the caller's next read starts from
        // the element node.
        a.MoveToElement();
    }
    public bool Option1 {
        get { return option1;  }
        set { option1 = value;  }
    }
    public bool Option2 {
        get { return option2;  }
        set { option2 = value;  }
    }
    public bool Option3 {
        get { return option3;  }
        set { option3 = value;  }
    }
    public bool Option4 {
        get { return option4;  }
        set { option4 = value;  }
    }
    public bool Option5 {
        get { return option5;  }
        set { option5 = value;  }
    }
    public bool Option6 {
        get { return option6;  }
        set { option6 = value;  }
    }
    public bool Option7 {
        get { return option7;  }
        set { option7 = value;  }
    }
    public bool Option8 {
        get { return option8;  }
        set { option8 = value;  }
    }
    public bool Option9 {
        get { return option9;  }
        set { option9 = value;  }
    }
    public bool Option10 {
        get { return option10;  }
        set { option10 = value;  }
    }
    public bool Option11 {
        get { return option11;  }
        set { option11 = value;  }
    }
    public void WriteXml(System.Xml.XmlWriter a) {
        // When all eleven options are false, no axis element is emitted. A false option is only
        // omitted, never written as 0, and the reader constructor likewise leaves omitted
        // attributes false.
        if (option1 || option2 || option3 || option4 || option5 || option6 || option7 || option8 || option9 || option10 || option11) {
            // The attribute names here match the reader constructor's case labels one for one, so
            // each option maps to the same name in both directions.
            a.WriteStartElement("axis");
            if (option1) {
                a.WriteAttributeString("ACottomChart", "1");
            }
            if (option2) {
                a.WriteAttributeString("ACtopAxis", "1");
            }
            if (option3) {
                a.WriteAttributeString("ACrightAxis", "1");
            }
            if (option4) {
                a.WriteAttributeString("ACleftAxis", "1");
            }
            if (option5) {
                a.WriteAttributeString("APolarAxis", "1");
            }
            if (option6) {
                a.WriteAttributeString("ACemptyAngularAxis", "1");
            }
            if (option7) {
                a.WriteAttributeString("ACemptyRadiusAxis", "1");
            }
            if (option8) {
                a.WriteAttributeString("HillPolar", "1");
            }
            if (option9) {
                a.WriteAttributeString("colorAxis", "1");
            }
            if (option10) {
                a.WriteAttributeString("MirrorLabels", "1");
            }
            if (option11) {
                a.WriteAttributeString("SolidTicksLabels", "1");
            }
            a.WriteEndElement();
        }
    }
}
