// A tool that hosts an extraction engine and hands its page caching mode through.
internal interface ExtractorHost
{
    ExtractionMode GetExtractionMode();

    void SetExtractionMode(ExtractionMode value);
}
