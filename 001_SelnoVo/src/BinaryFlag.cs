// Written from its callers (SensitiveDataDetector.BuildReport, ExtractorOptionValues): the form of a report,
// plain text or JSON.
internal enum BinaryFlag
{
    Text,
    Json
}
