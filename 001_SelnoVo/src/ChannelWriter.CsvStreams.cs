/*
 * Each public method forwards a stream, plus any text, encoding or flag arguments, to Save or
 * Attach on the backend item at the given index. It calls CheckState first and forwards only when
 * Checks.IsAvailable is true; otherwise it throws an Exception whose message comes from
 * StringDecoder.Lookup. The overloads differ only in how many arguments they pass on.
 */
using System;
using System.IO;
using System.Text;

internal partial class ChannelWriter : IDisposable, IArchiveWriter
{
  public void Write(Stream stream, int index, string value)
  {
    // CheckState runs before the availability test, so whatever it enforces applies even on the
    // path that throws.
    this.CheckState();
    if (Checks.IsAvailable)
    {
      // The index is not checked here; it goes straight to the Backend.Items indexer.
      this.Backend.Items[index].Save(stream, value);
    }
    else
    {
      throw new Exception(StringDecoder.Lookup("", 57497));
    }
  }

  public void Write(Stream stream, int index, string value, string extra)
  {
    this.CheckState();
    if (Checks.IsAvailable)
    {
      this.Backend.Items[index].Save(stream, value, extra);
    }
    else
    {
      throw new Exception(StringDecoder.Lookup("", 58468));
    }
  }

  public void Write(Stream stream, int index, string value, string extra, Encoding encoding)
  {
    this.CheckState();
    if (Checks.IsAvailable)
    {
      this.Backend.Items[index].Save(stream, value, extra, encoding);
    }
    else
    {
      throw new Exception(StringDecoder.Lookup("", 62038));
    }
  }

  public void Write(Stream stream, int index, string value, string extra, Encoding encoding, bool flag)
  {
    this.CheckState();
    if (Checks.IsAvailable)
    {
      this.Backend.Items[index].Save(stream, value, extra, encoding, flag);
    }
    else
    {
      throw new Exception(StringDecoder.Lookup("", 60831));
    }
  }

  /// <summary>
  /// Attach hands over only the stream, with no value to save.
  /// </summary>
  public void Attach(Stream stream, int index)
  {
    this.CheckState();
    if (Checks.IsAvailable)
    {
      this.Backend.Items[index].Attach(stream);
    }
    else
    {
      throw new Exception(StringDecoder.Lookup("", 59464));
    }
  }

  public void Attach(Stream stream, int index, string value)
  {
    this.CheckState();
    if (Checks.IsAvailable)
    {
      this.Backend.Items[index].Attach(stream, value);
    }
    else
    {
      throw new Exception(StringDecoder.Lookup("", 59728));
    }
  }
}
