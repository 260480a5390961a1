using System;

internal class ByteBuffer {
    public byte[] Data;
    public int Position;
    public bool IsFlagged;

    /// <summary>
    /// Runs the copying constructor first, then sets the flag.
    /// </summary>
    public ByteBuffer(byte[] data, int position, bool isFlagged) : this(data, position) {
        IsFlagged = isFlagged;
    }

    /// <summary>
    /// Copies the caller's array so later changes to it don't reach Data; a null array stays null,
    /// and position is stored unchecked.
    /// </summary>
    public ByteBuffer(byte[] data, int position) {
        if (data == null) {
            Data = null;
        } else {
            Data = new byte[data.Length];
            Array.Copy(data, 0, Data, 0, data.Length);
        }

        Position = position;
    }
}
