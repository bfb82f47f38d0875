/*
 * Decodes message 1435: a one-byte sc_time_full, an unsigned 64-bit reward item id and an unsigned
 * 16-bit item count, read in that order. By its type, the item count lies between 0 and 65535.
 */
using System.IO;
namespace Com.Net {
public class PointWarRewardMsg_1435 {
    public byte sc_time_full = 0;
    public ulong sc_reward_item_id = 0;
    public ushort sc_reward_item_num = 0;

    
    public PointWarRewardMsg_1435() {}
    public PointWarRewardMsg_1435(INetData data) {
        Read(data.GetMemoryStream());
    }
    public static int GetCode() {
        return 1435;
    }
    public void Read(MemoryStream msdata) {
        sc_time_full = NetUtils.ReadUByte(msdata);
        sc_reward_item_id = NetUtils.ReadULong(msdata);
        sc_reward_item_num = NetUtils.ReadUShort(msdata);
    }
    public override string ToString() {
        return "Cmd.C_1435 :  sc_time_full = " + sc_time_full + " sc_reward_item_id = " + sc_reward_item_id + " sc_reward_item_num = " + sc_reward_item_num;
    }
}
}
