// Written from its callers (PdfMerger, BaseExtractor): the conversions between COM variants and bytes
// (aqja: a variant holding bytes to a byte array; aqjb: a byte array to a variant).
using System;

internal static class ByteConverter
{
    internal static byte[] aqja(object value)
    {
        if (value is byte[] bytes)
            return bytes;
        if (value is Array array)
        {
            bytes = new byte[array.Length];
            int i = 0;
            foreach (object item in array)
                bytes[i++] = Convert.ToByte(item);
            return bytes;
        }
        throw new ArgumentException("The value holds no bytes.", "value");
    }

    // A byte array is handed to COM as a variant holding a byte array.
    internal static object aqjb(byte[] bytes)
    {
        return bytes;
    }
}
