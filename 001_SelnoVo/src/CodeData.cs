/*
 * Defines two CounterBase types: TimedCounter reads a timestamp and an optional count from the
 * CounterState it holds, and ZeroCounter carries no state of its own.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;

internal class TimedCounter : CounterBase
{
    internal readonly CounterState state;
    public TimedCounter(CounterState counterState) { state = counterState; }
    public TimedCounter(DateTime timestamp, int count) { state = new CounterState(new TimePoint(timestamp), new CountValue(count)); }

    public DateTime Timestamp { get { return state.btrk.aiww(); } }
    public bool HasCount { get { return state.btrl != null; } }
    /// <summary>
    /// Throws InvalidOperationException when state.btrl is null, so callers should check HasCount
    /// before reading.
    /// </summary>
    public int Count { get { if (state.btrl == null) { throw new InvalidOperationException("openssl.transfer: public key has expired"); } return state.btrl.btfy.IntValue; } }
}

internal class ZeroCounter : CounterBase
{
    public ZeroCounter()
    {
    }
}
