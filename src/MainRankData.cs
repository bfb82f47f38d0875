/*
 * Holds one ranking entry whose natural sort order puts the larger length first.
 */
using System;

public class MainRankData : IComparable
{
    public int rank;
    public ulong id;
    public string name;
    public uint length;

    public int CompareTo(object obj)
    {
        MainRankData data = obj as MainRankData;
        // A null or non-entry argument compares as equal.
        if (data == null)
            return 0;
        else
            return -this.length.CompareTo(data.length);
    }
}
