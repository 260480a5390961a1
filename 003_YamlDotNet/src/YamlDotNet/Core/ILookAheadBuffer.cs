namespace YamlDotNet.Core
{
    /// <summary>
    /// A buffer that reads ahead of its cursor (internal in the YamlDotNet package, so it stands here
    /// for <see cref="StringLookAheadBuffer"/>).
    /// </summary>
    internal interface ILookAheadBuffer
    {
    }
}
