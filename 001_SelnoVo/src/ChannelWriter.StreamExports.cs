/*
 * Writes a channel's backend content to a caller-supplied stream, either as a whole or as single
 * items picked by index. Each item write loads the items first and runs only while
 * Checks.IsEnabled; otherwise it throws an exception whose message comes from
 * StringDecoder.Lookup.
 */
using System;

internal partial class ChannelWriter : IDisposable, IArchiveWriter {
    public void Write(System.IO.Stream stream) {
        EnsureLoaded();
        // A null name and an empty name both fall through to WriteDefault; only a non-empty name
        // reaches WriteWithName.
        if (Backend.Name != null)
            if (Backend.Name != string.Empty)
                {
                    WriteWithName(stream, Backend.Name);
                    return;
                }
        WriteDefault(stream);
    }
    public void WriteNamed(System.IO.Stream stream, string name) {
        // Calls WriteWithName directly, without the EnsureLoaded call that Write makes first.
        WriteWithName(stream, name);
    }
    public void WriteItem(System.IO.Stream stream, int index) {
        EnsureItemsLoaded();
        if (Checks.IsEnabled)
            Backend.Items[index].WriteTo(stream);
        else
            throw new System.Exception(StringDecoder.Lookup("", 60125));
    }
    public void WriteItemEncoded(System.IO.Stream stream, int index, System.Text.Encoding encoding) {
        EnsureItemsLoaded();
        if (Checks.IsEnabled)
            Backend.Items[index].WriteTo(stream, encoding);
        else
            throw new System.Exception(StringDecoder.Lookup("", 58198));
    }
    /// <summary>
    /// Same as WriteBlock with index 0: it writes item zero's content.
    /// </summary>
    public void WriteFirstItem(System.IO.Stream stream) {
        EnsureItemsLoaded();
        if (Checks.IsEnabled)
            Backend.Items[0].WriteContent(stream);
        else
            throw new System.Exception(StringDecoder.Lookup("", 60687));
    }
    public void WriteBlock(System.IO.Stream stream, int index) {
        EnsureItemsLoaded();
        if (Checks.IsEnabled)
            Backend.Items[index].WriteContent(stream);
        else
            throw new System.Exception(StringDecoder.Lookup("", 61263));
    }
    public void WriteTrailer(System.IO.Stream stream, int index) {
        EnsureItemsLoaded();
        if (Checks.IsEnabled)
            Backend.Items[index].WriteTrailer(stream);
        else
            throw new System.Exception(StringDecoder.Lookup("", 62432));
    }
}
