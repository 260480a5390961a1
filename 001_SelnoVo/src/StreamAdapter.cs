/*
 * Routes each TiffStream callback to a virtual method that casts the client-data object to a
 * System.IO.Stream and performs the operation on it. No state is kept: whatever object the Tiff
 * caller supplied is passed straight through, so a subclass can override one virtual method to
 * change a single operation.
 */
using System;
using System.IO;

// LibTiff's stream (BitMiracle.LibTiff.Classic.TiffStream) under the code's names: the TIFF readers and
// writers hand it to PdfPageSource (LibTiff's Tiff).
internal class StreamAdapter : BitMiracle.LibTiff.Classic.TiffStream {
    public override int Read(object clientData, byte[] buffer, int offset, int count) => ReadFromStream(clientData, buffer, offset, count);
    public override void Write(object clientData, byte[] buffer, int offset, int count) => WriteToStream(clientData, buffer, offset, count);
    public override long Seek(object clientData, long offset, SeekOrigin origin) => SeekStream(clientData, offset, origin);
    public override void Close(object clientData) => CloseStream(clientData);
    public override long Size(object clientData) => GetStreamLength(clientData);

    /// <summary>
    /// The as-cast yields null for both null and non-Stream client data, so either case throws
    /// ArgumentException.
    /// </summary>
    public virtual int ReadFromStream(object source, byte[] buffer, int offset, int count) {
        Stream stream;
        if ((stream = source as Stream) == null)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 60742));
        }
        return stream.Read(buffer, offset, count);
    }
    public virtual void WriteToStream(object target, byte[] buffer, int offset, int count) {
        Stream stream;
        if ((stream = target as Stream) == null)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 59390));
        }
        stream.Write(buffer, offset, count);
    }
    public virtual long SeekStream(object source, long position, SeekOrigin origin) {
        // An offset of -1 returns -1 before the type check, so even a non-Stream source is not
        // rejected here; for example SeekStream(null, -1, Begin) returns -1.
        if (position == -1L)
        {
            return -1L;
        }
        Stream stream;
        if ((stream = source as Stream) == null)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 59821));
        }
        return stream.Seek(position, origin);
    }
    public virtual void CloseStream(object source) {
        Stream stream;
        if ((stream = source as Stream) == null)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 63208));
        }
        // Closing releases the underlying stream, so it cannot be read afterwards.
        stream.Close();
    }
    public virtual long GetStreamLength(object source) {
        Stream stream;
        if ((stream = source as Stream) == null)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 58230));
        }
        // Stream.Length throws NotSupportedException on streams that cannot seek.
        return stream.Length;
    }
}
