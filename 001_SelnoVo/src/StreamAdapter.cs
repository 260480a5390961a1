using System;
using System.IO;

internal class StreamAdapter {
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
        stream.Close();
    }
    public virtual long GetStreamLength(object source) {
        Stream stream;
        if ((stream = source as Stream) == null)
        {
            throw new ArgumentException(StringDecoder.Lookup("", 58230));
        }
        return stream.Length;
    }
}
