/*
 * Moves four boolean flags between XML attributes and the fields clni, clnj, clok and clol.
 * ReadFlags sets them on b.cjcz from the current element's attributes, and WriteFlags writes them
 * from a few object as a shape3d element.
 */
using System.Xml;
internal class FlagSerializer {
    public static void ReadFlags(System.Xml.XmlReader a, egm b) {
        for (int i = 0; i < a.AttributeCount; i++) {
            a.MoveToAttribute(i);
            switch (a.Name) {
                case "extrudeBackward":                 b.cjcz.clni = BoolParser.bhtm(a.Value);                 break;

                case "extrudeForward":                 b.cjcz.clnj = BoolParser.bhtm(a.Value);                 break;

                case "prstMaterial":                 b.cjcz.clok = BoolParser.bhtm(a.Value);                 break;

                case "prstZ":                 b.cjcz.clol = BoolParser.bhtm(a.Value);                 break;

                default: break;
            }
        }
        // Puts the reader back on the element so the caller can continue with its content;
        // attributes that are missing or not listed leave their field unchanged.
        a.MoveToElement();
    }
    public static void WriteFlags(System.Xml.XmlWriter a, few b) {
        // With every flag false nothing is written. A false flag is encoded by leaving its
        // attribute out, never as "0".
        if (b.clni || b.clnj || b.clok || b.clol) {
            a.WriteStartElement("shape3d");
            if (b.clni) {
                a.WriteAttributeString("extrudeBackward", "1");
            }
            if (b.clnj) {
                a.WriteAttributeString("extrudeForward", "1");
            }
            if (b.clok) {
                a.WriteAttributeString("prstMaterial", "1");
            }
            if (b.clol) {
                a.WriteAttributeString("prstZ", "1");
            }
            a.WriteEndElement();
        }
    }
}
