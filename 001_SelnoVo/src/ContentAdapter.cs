/// <summary>
/// Wraps a shared ReaderState and serves each member from that state at call time: a record reader,
/// a counter chosen by the current token, timestamps and metadata.
/// </summary>
internal class ContentAdapter : ContentBase
{
    internal readonly ReaderState state;

    public ContentAdapter(ReaderState state)
    {
        this.state = state;
    }

    public RecordReader CreateRecordReader()
    {
        return new RecordReader(state.btrr);
    }

    public object ReadNextToken()
    {
        TokenNode aValue = state.btrs;

        // btqs picks the result: 0 gives null, 1 gives a TimedCounter built from btqt, and any
        // other value gives a ZeroCounter.
        if (aValue.btqs == 0)
        {
            return null;
        }
        if (aValue.btqs == 1)
        {
            return new TimedCounter(CounterState.aljc(aValue.btqt));
        }
        return new ZeroCounter();
    }

    public System.DateTime LastModified { get { return state.btrt.aiww(); } }
    /// <summary>
    /// Returns null when btru is null.
    /// </summary>
    public NullableTime ExpiresAt { get { return ((state.btru != null) ? (new NullableTime(state.btru.aiww())) : null); } }
    public Metadata Metadata { get { return state.btrv; } }
    protected override Metadata GetMetadata() { return Metadata; }
}
