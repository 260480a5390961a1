// Whether a pattern needs all of its keywords (And) or one of them (Or).
internal enum MatchType
{
    And,
    Or
}
