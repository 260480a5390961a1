// The form of a report, plain text or JSON.
internal enum BinaryFlag
{
    Text,
    Json
}
