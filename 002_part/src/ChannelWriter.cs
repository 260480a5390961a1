/*
 * Forwards each Write overload to the writer at the given index in Channels, passing the stream
 * and any extra arguments unchanged. Every overload calls PrepareChannels first, then checks
 * ChannelState.IsReady, and throws if it is not set.
 */
using System;
using System.IO;
using System.Text;

internal partial class ChannelWriter : IDisposable, IStreamSink {
    /// <summary>
    /// Each Write call reads Channels.Writers at the caller's index, which this class does not
    /// check.
    /// </summary>
    internal ChannelSet Channels;
    public void Write(Stream stream, int index) {
        // PrepareChannels runs before the readiness check so the check sees any state it changes.
        PrepareChannels();
        if (ChannelState.IsReady) {
            Channels.Writers[index].WriteTo(stream);
            return;
        }
        // When not ready, nothing is written, and the message comes from StringTable2 under a key
        // that differs per overload.
        throw new Exception(StringTable2.GetString("", 59544));
    }
    public void Write(Stream stream, int index, string first) {
        PrepareChannels();
        if (ChannelState.IsReady) {
            Channels.Writers[index].WriteTo(stream, first);
            return;
        }
        throw new Exception(StringTable2.GetString("", 59257));
    }
    public void Write(Stream stream, int index, string first, string second) {
        PrepareChannels();
        if (ChannelState.IsReady) {
            Channels.Writers[index].WriteTo(stream, first, second);
            return;
        }
        throw new Exception(StringTable2.GetString("", 61460));
    }
    public void Write(Stream stream, int index, string first, string second, Encoding encoding) {
        PrepareChannels();
        if (ChannelState.IsReady) {
            Channels.Writers[index].WriteTo(stream, first, second, encoding);
            return;
        }
        throw new Exception(StringTable2.GetString("", 63018));
    }
    /// <summary>
    /// This overload adds a flag to the encoding overload and passes it straight to WriteTo.
    /// </summary>
    public void Write(Stream stream, int index, string first, string second, Encoding encoding, bool flag) {
        PrepareChannels();
        if (ChannelState.IsReady) {
            Channels.Writers[index].WriteTo(stream, first, second, encoding, flag);
            return;
        }
        throw new Exception(StringTable2.GetString("", 57523));
    }
}
