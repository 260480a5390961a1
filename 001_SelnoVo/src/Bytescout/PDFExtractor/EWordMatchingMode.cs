// Written from its callers (TextExtractor, which hands it to the page as its PDFWordMatchingMode, and its
// FindPluralWords): how a search treats words. None matches the text anywhere; ExactAllWholeWords only where it
// starts and ends at word edges; IncludeAllWholeWords where it starts at a word's start, and takes the rest of
// the word it ends in (so that "table" finds "tables").
namespace Bytescout.PDFExtractor
{
    internal enum EWordMatchingMode
    {
        None,
        ExactAllWholeWords,
        IncludeAllWholeWords
    }
}
