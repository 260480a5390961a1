// A rule applied to the text of each composed item before it is written: it gives the text to write, or null to leave
// the item out.
internal abstract class TextPostProcessor
{
    internal abstract string Apply(LayoutItem item, string text);
}
