/*
 * Accumulates received bytes in one growable array and lets a reader step through them with a
 * cursor. AddBytes appends at endPos while NextShort and Next advance startPos. When too few
 * unread bytes remain, they return 0 or false and ReadEnd moves the unread tail to index 0.
 * isReadEnd is true only before the first AddBytes, so every later AddBytes compacts first.
 */
using System;

public class ByteArray
{
    private const short DEFAULT_CAPACITY = 4096;

    public bool IsReadEnd
    {
        get
        {
            return isReadEnd;
        }
    }

    public int StartIndex 
    {
        get 
        {
            return startPos;
        }
    }

    public byte[] Bytes
    {
        get
        {
            return bytes;
        }
    }

    private byte[] bytes = new byte[DEFAULT_CAPACITY];

    private int startPos = 0;
    private int endPos = 0;
    private bool isReadEnd = true;

    private void extend(int capacity)
    {
        var temp = new byte[capacity];
        Array.Copy(bytes, temp , bytes.Length);
        bytes = temp;
    }

    public void AddBytes(byte[] byteAdds, int length)
    {
        if (!IsReadEnd)
            ReadEnd();
        var capacity = bytes.Length;
        // Capacity doubles until the data fits: 4096 bytes with endPos 4000 and length 200 gives
        // 4200 > 4096, so the array grows to 8192.
        while (endPos + length > capacity)
            capacity *= 2;
        if (capacity > bytes.Length)
            extend(capacity);
        Array.Copy(byteAdds, 0, bytes, endPos, length);
        endPos += length;
        isReadEnd = false;
    }

    public UInt16 NextShort()
    {
        if (endPos - startPos < 2)
        {
            ReadEnd();
            return 0;
        }
        // BitConverter reads the two bytes in the platform's byte order.
        var result = BitConverter.ToUInt16(bytes, startPos);
        startPos += 2;
        return result;
    }

    public bool Next(int length)
    {
        if (endPos - startPos < length)
        {
            ReadEnd();
            return false;
        }
        startPos += length;
        return true;
    }

    private void ReadEnd()
    {
        var temp = new byte[bytes.Length];
        if (startPos < endPos)
        {
            Array.Copy(bytes, startPos, temp, 0, endPos - startPos);
        }
        endPos -= startPos;
        startPos = 0;
        bytes = temp;
        isReadEnd = false;
    }
}
