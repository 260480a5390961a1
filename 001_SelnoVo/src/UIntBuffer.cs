/// <summary>
/// Growable uint array: buffer is the storage and count the number of slots in use, so only the
/// first count slots are readable, and Add grows buffer through EnsureCapacity when it is full.
/// </summary>
internal class UIntBuffer
{
    private const int DefaultCapacity = 10;
    private int count;
    private uint[] buffer = new uint[10];

    public UIntBuffer()
    {
    }

    public UIntBuffer(int capacity)
    {
        Capacity = capacity;
    }

    public uint this[int index]
    {
        get
        {
            if (index < count)
                return buffer[index];
            else
                throw new System.IndexOutOfRangeException();
        }

        set
        {
            if (index < count)
                buffer[index] = value;
            else
                throw new System.IndexOutOfRangeException();
        }
    }

    public int Capacity
    {
        get
        {
            return buffer.Length;
        }

        set
        {
            // Growing, or shrinking to a size still above count, copies the count used slots; a
            // smaller positive size keeps the first value slots; zero resets to 10 slots; a
            // negative size throws OverflowException when the array is allocated.
            uint[] resized = new uint[value];
            if (value > buffer.Length || value > count)
            {
                System.Array.Copy(buffer, 0, resized, 0, count);
                buffer = resized;
            }
            else if (value > 0)
            {
                System.Array.Copy(buffer, 0, resized, 0, value);
                buffer = resized;
            }
            else
                buffer = new uint[10];
        }
    }

    public int Count
    {
        get
        {
            return count;
        }
    }

    public int Add(uint item)
    {
        int index = count;
        if (count == buffer.Length)
            EnsureCapacity(count + 1);
        buffer[count] = item;
        this.count = count + 1;
        // Returns the position of the new item, which is the old count.
        return index;
    }

    public void Clear()
    {
        // Zeroes only the used slots and keeps the capacity.
        System.Array.Clear(buffer, 0, count);
        count = 0;
    }

    public uint[] ToArray()
    {
        uint[] result;
        result = new uint[count];
        System.Array.Copy(buffer, 0, result, 0, count);
        return result;
    }

    /// <summary>
    /// Does sure the internal array's size is enough
    /// </summary>
    private void EnsureCapacity(int minimum)
    {
        int newCapacity;
        if (buffer.Length < minimum)
        {
            // Doubles the storage, or uses the minimum if that is larger: a full 10-slot buffer
            // grows to 20 on the next Add.
            if (buffer.Length != 0)
                newCapacity = buffer.Length * 2;
            else
                newCapacity = 10;
            if (newCapacity < minimum)
                newCapacity = minimum;
            Capacity = newCapacity;
        }
    }
}
