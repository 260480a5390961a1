/*
 * Assembles a byte buffer in a ByteList. Callers append data and can overwrite bytes already
 * written with WriteAt. BuildHeader then prefixes a fixed 20-byte header, or BuildEmptyHeader
 * appends a 4-byte record. ToBytes returns the contents and Reset empties the buffer for reuse.
 */
using System;

internal class PacketBuilder
{
   protected ByteList bytes;
   public PacketBuilder()
   {
      bytes = new ByteList();
   }
   /// <summary>
   /// Reads and sets the list's Capacity rather than its Count, which Length returns.
   /// </summary>
   internal int Position { get { return bytes.Capacity; } set { bytes.Capacity = value; } }
   protected void WriteAtStart(byte[] data)
   {
      bytes.InsertRange(0, data);
   }
   internal void Append(byte[] data)
   {
      bytes.AddRange(data);
   }
   internal void WriteAt(byte[] data, int offset)
   {
      // Only overwrites existing bytes and never grows the buffer; e.g. 4 bytes at offset 8 need
      // Count of at least 12, otherwise it throws.
      if (offset >= 0 && offset + data.Length <= bytes.Count)
      {
         for (int i = 0; i < data.Length; i++)
         {
            bytes[offset + i] = data[i];
         }
         return;
      }
      throw new IndexOutOfRangeException(StringDecoder.Lookup("nhz$g,*.+%z|vsi)n', 'HҮȃ҅ͮᵇܧԫޭ㱱", 57729));
   }
   internal void BuildHeader(SubstreamKind kind)
   {
      int length = 16;
      // A 4-byte prefix holding a type and the length 16, then 16 body bytes with kind at offset
      // 6; BitConverter writes each value in machine byte order.
      byte[] header = new byte[length + 4];
      System.BitConverter.GetBytes((ushort)2057).CopyTo(header, 0);
      System.BitConverter.GetBytes((ushort)length).CopyTo(header, 2);
      System.BitConverter.GetBytes((ushort)1536).CopyTo(header, 4);
      System.BitConverter.GetBytes((ushort)kind).CopyTo(header, 6);
      System.BitConverter.GetBytes((ushort)8326).CopyTo(header, 8);
      System.BitConverter.GetBytes((ushort)1997).CopyTo(header, 10);
      System.BitConverter.GetBytes(49353u).CopyTo(header, 12);
      System.BitConverter.GetBytes(774u).CopyTo(header, 16);
      // Inserting at offset 0 shifts every earlier byte by 20, so offsets taken before this call
      // no longer match.
      WriteAtStart(header);
   }
   internal void BuildEmptyHeader()
   {
      byte[] header = new byte[4];
      // Type 10 with length 0 and no body, appended at the end rather than inserted at the start.
      System.BitConverter.GetBytes((ushort)10).CopyTo(header, 0);
      System.BitConverter.GetBytes((ushort)0).CopyTo(header, 2);
      Append(header);
   }
   public int Length { get { return bytes.Count; } }
   public byte[] ToBytes()
   {
      return bytes.ToArray();
   }
   public void Reset()
   {
      bytes.Clear();
   }
}
