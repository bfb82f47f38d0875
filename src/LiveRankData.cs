/*
 * One gift rank row copied from a PPersonalItem, where getGift takes the item's sort_value.
 */
using Com.Net;

public class LiveRankData
{
    public System.UInt64 pid { get; set; }
    public int rank { get; set; }
    public uint sex { get; set; }
    public string name { get; set; }
    public int getGift { get; set; }

    public void SetData(PPersonalItem item)
    {
        pid = item.id;
        rank = item.rank;
        name = item.name;
        sex = item.gender;
        getGift = item.sort_value;
    }
}
