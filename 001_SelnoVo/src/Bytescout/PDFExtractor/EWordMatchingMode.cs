// How a search treats words (TextExtractor hands it to the page as its PDFWordMatchingMode). None matches the text
// anywhere; ExactAllWholeWords only where it starts and ends at word edges; IncludeAllWholeWords where it starts at a
// word's start, and takes the rest of the word it ends in (so that "table" finds "tables").
namespace Bytescout.PDFExtractor
{
    internal enum EWordMatchingMode
    {
        None,
        ExactAllWholeWords,
        IncludeAllWholeWords
    }
}
