// The writer of a searchable PDF, which PdfPageStamper and ImagePageStamper implement: Open reads the source,
// DrawOverlays puts a page's recognized words on it (turned back by the page's detected rotation), Save writes the
// result (signingOn: the evaluation copy's flag).
internal interface PageStamper
{
    void Open();

    void DrawOverlays(int pageIndex, System.Collections.Generic.List<OcrWord> words, int rotation);

    void Save(bool signingOn);
}
