// A text run of a page that a search or an area took: the run's text with the taken characters blanked (Text: what is
// drawn again once the run is removed), the taken characters (MatchedText), every glyph of the run (Glyphs), where the
// run stands in the content (bvoj), its page (bvom) and the left end of its baseline (bvol; bvew is its height on the
// page).
using System.Collections.Generic;

internal class ObjectCollection : ObjectReference
{
    internal string MatchedText = "";
    internal List<GlyphInfo> Glyphs = new List<GlyphInfo>();
    internal List<ContentRange> bvoj = new List<ContentRange>();
    internal int bvom;
    internal double bvol;
}
