/// <summary>
/// Forwards Read, Write, Seek, Close and Length calls to an object passed in untyped, after
/// checking that it is a System.IO.Stream; otherwise it throws ArgumentException with a message
/// from StringTable2. The class holds no state of its own.
/// </summary>
internal class StreamWrapper {
    public virtual int Read(object a, byte[] b, int c, int d) {
        System.IO.Stream f = a as System.IO.Stream;
        // A null argument also fails this test, so null gets ArgumentException rather than
        // NullReferenceException.
        if (!(a is System.IO.Stream)) {
            throw new System.ArgumentException(StringTable2.GetString("", 62540));
        }
        return f.Read(b, c, d);
    }
    public virtual void Write(object a, byte[] b, int c, int d) {
        System.IO.Stream f = a as System.IO.Stream;
        if (!(a is System.IO.Stream)) {
            throw new System.ArgumentException(StringTable2.GetString("", 57438));
        }
        f.Write(b, c, d);
    }
    public virtual long Seek(object a, long b, System.IO.SeekOrigin c) {
        // An offset of -1 returns -1 before the type check, so any object, null included, passes
        // in that case.
        if (b == -1L) {
            return -1L;
        }
        System.IO.Stream d = a as System.IO.Stream;
        if (!(a is System.IO.Stream)) {
            throw new System.ArgumentException(StringTable2.GetString("", 58416));
        }
        return d.Seek(b, c);
    }
    public virtual void Close(object a) {
        System.IO.Stream b = a as System.IO.Stream;
        if (!(a is System.IO.Stream)) {
            throw new System.ArgumentException(StringTable2.GetString("", 60228));
        }
        b.Close();
    }
    public virtual long GetLength(object a) {
        System.IO.Stream b = a as System.IO.Stream;
        if (!(a is System.IO.Stream)) {
            throw new System.ArgumentException(StringTable2.GetString(" েডাটা টাইম", 63336));
        }
        return b.Length;
    }
}
