// ******此代码自动生成，请勿手动修改！******

using System.IO;
using System.Collections.Generic;

namespace Com.Net {
    /// <summary>
    /// Holds one decoded message with code 1525. Like every class in this file, it can be built
    /// empty through the parameterless constructor or decoded from an INetData payload through the
    /// second constructor.
    /// </summary>
    public class AddClothesLvMsg_1525 {
        public byte type=0;
        public byte sc_result=0;
        public uint sc_cookies_num=0;
        public AddClothesLvMsg_1525() {
        }
        /// <summary>
        /// Passes the payload's stream straight to Read. The fields therefore take whatever values
        /// sit at that stream's current read position, in Read's order.
        /// </summary>
        public AddClothesLvMsg_1525(INetData data) {
            Read(data.GetMemoryStream());
        }
        /// <summary>
        /// Static, so a dispatcher can match a numeric code to this class before any instance
        /// exists. The same number appears in the ToString label.
        /// </summary>
        public static int GetCode() { return 1525; }

        /// <summary>
        /// Reads the two single-byte fields and then the unsigned integer. The order must match the
        /// sender's layout: each NetUtils call consumes from the shared stream, so swapping two
        /// reads would shift every later value.
        /// </summary>
        public void Read(MemoryStream msdata) {
            // ReadUByte is used because these fields are declared byte. The signed sbyte fields
            // elsewhere in the file use ReadByte instead.
            type = NetUtils.ReadUByte(msdata);
            sc_result = NetUtils.ReadUByte(msdata);
            sc_cookies_num = NetUtils.ReadUInt(msdata);
        }
        /// <summary>
        /// Builds a one-line debug string tagged with the message code and listing each field by
        /// name.
        /// </summary>
        public override string ToString() { return "Cmd.C_1525 :  type = " + type + " sc_result = " + sc_result + " sc_cookies_num = " + sc_cookies_num; }
    }
    /// <summary>
    /// Message 1526 pairs a result byte with an unsigned count that is read right after it.
    /// </summary>
    public class BindPhoneRewardMsg_1526 {
        public byte sc_result=0;
        public uint sc_ballon_num=0;
        public BindPhoneRewardMsg_1526() {
        }
        public BindPhoneRewardMsg_1526(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1526; }

        /// <summary>
        /// The result is read first and the count second. Reading them the other way round would
        /// misplace both values.
        /// </summary>
        public void Read(MemoryStream msdata) {
            sc_result = NetUtils.ReadUByte(msdata);
            sc_ballon_num = NetUtils.ReadUInt(msdata);
        }
        public override string ToString() { return "Cmd.C_1526 :  sc_result = " + sc_result + " sc_ballon_num = " + sc_ballon_num; }
    }
    /// <summary>
    /// Message 1521 carries only a result byte, so Read advances the stream with a single ReadUByte
    /// call.
    /// </summary>
    public class BuyLoudspeakerMsg_1521 {
        public byte sc_result=0;
        public BuyLoudspeakerMsg_1521() {
        }
        public BuyLoudspeakerMsg_1521(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1521; }

        public void Read(MemoryStream msdata) {
            sc_result = NetUtils.ReadUByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1521 :  sc_result = " + sc_result; }
    }
    /// <summary>
    /// Message 1517 mixes signed bytes, unsigned integers and one unsigned long. Each field's type
    /// decides which NetUtils reader Read uses.
    /// </summary>
    public class BuyMemberResponseMsg_1517 {
        /// <summary>
        /// This field is an sbyte, so its reader is ReadByte and a negative value keeps its sign
        /// after decoding.
        /// </summary>
        public sbyte sc_result=0;
        public sbyte sc_op=0;
        public sbyte sc_member_type=0;
        public uint sc_recharge_num=0;
        public uint sc_member_tick=0;
        public ulong sc_member_id=0;
        public BuyMemberResponseMsg_1517() {
        }
        public BuyMemberResponseMsg_1517(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1517; }

        /// <summary>
        /// The three signed bytes come first, then the two uints, then the ulong id. Here this
        /// matches the declaration order, unlike some messages below.
        /// </summary>
        public void Read(MemoryStream msdata) {
            sc_result = NetUtils.ReadByte(msdata);
            sc_op = NetUtils.ReadByte(msdata);
            sc_member_type = NetUtils.ReadByte(msdata);
            sc_recharge_num = NetUtils.ReadUInt(msdata);
            sc_member_tick = NetUtils.ReadUInt(msdata);
            sc_member_id = NetUtils.ReadULong(msdata);
        }
        public override string ToString() { return "Cmd.C_1517 :  sc_result = " + sc_result + " sc_op = " + sc_op + " sc_member_type = " + sc_member_type + " sc_recharge_num = " + sc_recharge_num + " sc_member_tick = " + sc_member_tick + " sc_member_id = " + sc_member_id; }
    }
    /// <summary>
    /// Message 1512 reads the recharge type before the result, and both are signed bytes.
    /// </summary>
    public class CheckRechargeOpenMsg_1512 {
        public sbyte recharge_type=0;
        public sbyte sc_result=0;
        public CheckRechargeOpenMsg_1512() {
        }
        public CheckRechargeOpenMsg_1512(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1512; }

        public void Read(MemoryStream msdata) {
            recharge_type = NetUtils.ReadByte(msdata);
            sc_result = NetUtils.ReadByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1512 :  recharge_type = " + recharge_type + " sc_result = " + sc_result; }
    }
    /// <summary>
    /// Message 1504 holds a list of shop entries decoded by PClothesShopItem.ReadLoop. The field
    /// stays null until Read runs.
    /// </summary>
    public class ClothesBuyInfoMsg_1504 {
        public List<PClothesShopItem> sc_items=null;
        public ClothesBuyInfoMsg_1504() {
        }
        public ClothesBuyInfoMsg_1504(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1504; }

        public void Read(MemoryStream msdata) {
            // Hands the whole stream to PClothesShopItem.ReadLoop, which decides how many entries
            // to read and returns the list stored here.
            sc_items = PClothesShopItem.ReadLoop(msdata);
        }
        /// <summary>
        /// Reads sc_items.Count, so Read must have run first. On an instance from the parameterless
        /// constructor, sc_items is still null and this throws a NullReferenceException.
        /// </summary>
        public override string ToString() { return "Cmd.C_1504 :  sc_items.Count = " + sc_items.Count; }
    }
    /// <summary>
    /// Message 1515 carries one signed result byte.
    /// </summary>
    public class GiveNewClothesMsg_1515 {
        public sbyte sc_result=0;
        public GiveNewClothesMsg_1515() {
        }
        public GiveNewClothesMsg_1515(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1515; }

        public void Read(MemoryStream msdata) {
            sc_result = NetUtils.ReadByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1515 :  sc_result = " + sc_result; }
    }
    /// <summary>
    /// Message 1511 holds a box id, a signed result and two unsigned integers, read in exactly that
    /// sequence.
    /// </summary>
    public class LuckyDrawMsg_1511 {
        public uint box_id=0;
        public sbyte sc_result=0;
        public uint sc_type=0;
        public uint sc_num=0;
        public LuckyDrawMsg_1511() {
        }
        public LuckyDrawMsg_1511(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1511; }

        /// <summary>
        /// Four sequential reads. box_id, an unsigned integer, is decoded before sc_result, which
        /// is a byte.
        /// </summary>
        public void Read(MemoryStream msdata) {
            box_id = NetUtils.ReadUInt(msdata);
            sc_result = NetUtils.ReadByte(msdata);
            sc_type = NetUtils.ReadUInt(msdata);
            sc_num = NetUtils.ReadUInt(msdata);
        }
        public override string ToString() { return "Cmd.C_1511 :  box_id = " + box_id + " sc_result = " + sc_result + " sc_type = " + sc_type + " sc_num = " + sc_num; }
    }
    /// <summary>
    /// Message 1510 holds an unsigned clothes id, an unsigned currency byte and a signed result.
    /// </summary>
    public class MallBuyClothesMsg_1510 {
        public uint clothes_id=0;
        public byte currency_type=0;
        public sbyte sc_result=0;
        public MallBuyClothesMsg_1510() {
        }
        public MallBuyClothesMsg_1510(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1510; }

        public void Read(MemoryStream msdata) {
            clothes_id = NetUtils.ReadUInt(msdata);
            // currency_type is unsigned and uses ReadUByte, while the next field is signed and
            // uses ReadByte.
            currency_type = NetUtils.ReadUByte(msdata);
            sc_result = NetUtils.ReadByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1510 :  clothes_id = " + clothes_id + " currency_type = " + currency_type + " sc_result = " + sc_result; }
    }
    /// <summary>
    /// Message 1509 combines three counters, a signed result and a list of clothes ids.
    /// </summary>
    public class MallInfoMsg_1509 {
        /// <summary>
        /// Declared first but filled last by Read, and null until then.
        /// </summary>
        public List<uint> sc_clothes=null;
        public uint sc_new_clothes=0;
        public uint sc_clothes_frag=0;
        public uint sc_gold_leaf=0;
        public sbyte sc_result=0;
        public MallInfoMsg_1509() {
        }
        public MallInfoMsg_1509(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1509; }

        /// <summary>
        /// The wire order differs from the declaration order: the three uints and the result come
        /// first, and the uint list is read last. A new field must be placed by its wire position,
        /// not by where it is declared.
        /// </summary>
        public void Read(MemoryStream msdata) {
            sc_new_clothes = NetUtils.ReadUInt(msdata);
            sc_clothes_frag = NetUtils.ReadUInt(msdata);
            sc_gold_leaf = NetUtils.ReadUInt(msdata);
            sc_result = NetUtils.ReadByte(msdata);
            sc_clothes = NetUtils.ReadLoopUInt(msdata);
        }
        /// <summary>
        /// Takes sc_clothes.Count, so a prior Read is required or the list is null.
        /// </summary>
        public override string ToString() { return "Cmd.C_1509 :  sc_new_clothes = " + sc_new_clothes + " sc_clothes_frag = " + sc_clothes_frag + " sc_gold_leaf = " + sc_gold_leaf + " sc_result = " + sc_result + " sc_clothes.Count = " + sc_clothes.Count; }
    }
    /// <summary>
    /// Message 1519 holds a round byte, a product id and a signed result.
    /// </summary>
    public class MysteriousBuyMsg_1519 {
        public byte round=0;
        public uint product_id=0;
        public sbyte sc_result=0;
        public MysteriousBuyMsg_1519() {
        }
        public MysteriousBuyMsg_1519(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1519; }

        public void Read(MemoryStream msdata) {
            round = NetUtils.ReadUByte(msdata);
            product_id = NetUtils.ReadUInt(msdata);
            sc_result = NetUtils.ReadByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1519 :  round = " + round + " product_id = " + product_id + " sc_result = " + sc_result; }
    }
    /// <summary>
    /// Message 1518 starts with a variable-length list, so where the round and result fields begin
    /// depends on how much MysteriousInfo.ReadLoop consumed.
    /// </summary>
    public class MysteriousShopMsg_1518 {
        public List<MysteriousInfo> sc_mysterious=null;
        public byte sc_current_round=0;
        public sbyte sc_result=0;
        public MysteriousShopMsg_1518() {
        }
        public MysteriousShopMsg_1518(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1518; }

        public void Read(MemoryStream msdata) {
            // This read must come first, because the next two reads start wherever this list ends.
            sc_mysterious = MysteriousInfo.ReadLoop(msdata);
            sc_current_round = NetUtils.ReadUByte(msdata);
            sc_result = NetUtils.ReadByte(msdata);
        }
        /// <summary>
        /// Needs sc_mysterious to have been set by Read; it is null on a freshly constructed
        /// instance.
        /// </summary>
        public override string ToString() { return "Cmd.C_1518 :  sc_mysterious.Count = " + sc_mysterious.Count + " sc_current_round = " + sc_current_round + " sc_result = " + sc_result; }
    }
    /// <summary>
    /// Message 1501 carries a single unsigned clothes value.
    /// </summary>
    public class PlayerAddClothesMsg_1501 {
        public uint sc_clothes=0;
        public PlayerAddClothesMsg_1501() {
        }
        public PlayerAddClothesMsg_1501(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1501; }

        public void Read(MemoryStream msdata) {
            sc_clothes = NetUtils.ReadUInt(msdata);
        }
        public override string ToString() { return "Cmd.C_1501 :  sc_clothes = " + sc_clothes; }
    }
    /// <summary>
    /// Message 1500 is the largest in this file: three counters, four lists and three current
    /// selections, interleaved on the wire.
    /// </summary>
    public class PlayerBallonAndClothesMsg_1500 {
        public uint sc_currect_ballon=0;
        public uint sc_candy=0;
        public uint sc_gold_leaf=0;
        public List<uint> sc_clothes=null;
        /// <summary>
        /// Unlike the other lists, this one holds bytes. It matches ReadLoopUByte in Read and the
        /// byte-typed sc_current_light.
        /// </summary>
        public List<byte> sc_lights=null;
        public List<uint> sc_shines=null;
        public byte sc_current_light=0;
        public uint sc_current_shine=0;
        public List<uint> sc_wings=null;
        public uint sc_current_wings=0;
        public PlayerBallonAndClothesMsg_1500() {
        }
        public PlayerBallonAndClothesMsg_1500(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1500; }

        /// <summary>
        /// Ten reads in fixed order, with lists placed between scalars. For example,
        /// sc_current_light is read only after the clothes, lights and shines lists, so any change
        /// in one list's encoding shifts every field after it.
        /// </summary>
        public void Read(MemoryStream msdata) {
            sc_currect_ballon = NetUtils.ReadUInt(msdata);
            sc_candy = NetUtils.ReadUInt(msdata);
            sc_gold_leaf = NetUtils.ReadUInt(msdata);
            sc_clothes = NetUtils.ReadLoopUInt(msdata);
            sc_lights = NetUtils.ReadLoopUByte(msdata);
            sc_shines = NetUtils.ReadLoopUInt(msdata);
            sc_current_light = NetUtils.ReadUByte(msdata);
            sc_current_shine = NetUtils.ReadUInt(msdata);
            sc_wings = NetUtils.ReadLoopUInt(msdata);
            sc_current_wings = NetUtils.ReadUInt(msdata);
        }
        /// <summary>
        /// Calls Count on all four lists, so each must have been set by Read; any list that is
        /// still null makes this throw.
        /// </summary>
        public override string ToString() { return "Cmd.C_1500 :  sc_currect_ballon = " + sc_currect_ballon + " sc_candy = " + sc_candy + " sc_gold_leaf = " + sc_gold_leaf + " sc_clothes.Count = " + sc_clothes.Count + " sc_lights.Count = " + sc_lights.Count + " sc_shines.Count = " + sc_shines.Count + " sc_current_light = " + sc_current_light + " sc_current_shine = " + sc_current_shine + " sc_wings.Count = " + sc_wings.Count + " sc_current_wings = " + sc_current_wings; }
    }
    /// <summary>
    /// Message 1502 repeats the three leading counters of message 1500 in the same order, without
    /// the lists.
    /// </summary>
    public class PlayerBallonUpdateMsg_1502 {
        public uint sc_currect_ballon=0;
        public uint sc_candy=0;
        public uint sc_gold_leaf=0;
        public PlayerBallonUpdateMsg_1502() {
        }
        public PlayerBallonUpdateMsg_1502(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1502; }

        public void Read(MemoryStream msdata) {
            sc_currect_ballon = NetUtils.ReadUInt(msdata);
            sc_candy = NetUtils.ReadUInt(msdata);
            sc_gold_leaf = NetUtils.ReadUInt(msdata);
        }
        public override string ToString() { return "Cmd.C_1502 :  sc_currect_ballon = " + sc_currect_ballon + " sc_candy = " + sc_candy + " sc_gold_leaf = " + sc_gold_leaf; }
    }
    /// <summary>
    /// Message 1503 holds a clothes id followed by an unsigned result byte.
    /// </summary>
    public class PlayerBuyClothesMsg_1503 {
        public uint clothe_id=0;
        public byte sc_result=0;
        public PlayerBuyClothesMsg_1503() {
        }
        public PlayerBuyClothesMsg_1503(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1503; }

        public void Read(MemoryStream msdata) {
            clothe_id = NetUtils.ReadUInt(msdata);
            sc_result = NetUtils.ReadUByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1503 :  clothe_id = " + clothe_id + " sc_result = " + sc_result; }
    }
    /// <summary>
    /// Message 1524 holds an unsigned count followed by a list of PGroupClothesInfo entries.
    /// </summary>
    public class PlayerGroupClothesMsg_1524 {
        public uint sc_cookies_num=0;
        public List<PGroupClothesInfo> sc_info_list=null;
        public PlayerGroupClothesMsg_1524() {
        }
        public PlayerGroupClothesMsg_1524(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1524; }

        public void Read(MemoryStream msdata) {
            // Here the scalar is read before the list, the reverse of message 1518's layout.
            sc_cookies_num = NetUtils.ReadUInt(msdata);
            sc_info_list = PGroupClothesInfo.ReadLoop(msdata);
        }
        public override string ToString() { return "Cmd.C_1524 :  sc_cookies_num = " + sc_cookies_num + " sc_info_list.Count = " + sc_info_list.Count; }
    }
    /// <summary>
    /// Message 1520 carries one unsigned count.
    /// </summary>
    public class PlayerLoudspeakerInfoMsg_1520 {
        public uint sc_cur_num=0;
        public PlayerLoudspeakerInfoMsg_1520() {
        }
        public PlayerLoudspeakerInfoMsg_1520(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1520; }

        public void Read(MemoryStream msdata) {
            sc_cur_num = NetUtils.ReadUInt(msdata);
        }
        public override string ToString() { return "Cmd.C_1520 :  sc_cur_num = " + sc_cur_num; }
    }
    /// <summary>
    /// Message 1505 holds an unsigned value followed by an unsigned type byte.
    /// </summary>
    public class PlayerSetFightModuleMsg_1505 {
        public uint fight_model=0;
        public byte type=0;
        public PlayerSetFightModuleMsg_1505() {
        }
        public PlayerSetFightModuleMsg_1505(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1505; }

        public void Read(MemoryStream msdata) {
            fight_model = NetUtils.ReadUInt(msdata);
            type = NetUtils.ReadUByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1505 :  fight_model = " + fight_model + " type = " + type; }
    }
    /// <summary>
    /// Message 1506 carries a single string, initialised to an empty string, so ToString does not
    /// meet a null here before Read.
    /// </summary>
    public class PlayerSetInformationMsg_1506 {
        public string clothes_shop_info="";
        public PlayerSetInformationMsg_1506() {
        }
        public PlayerSetInformationMsg_1506(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1506; }

        public void Read(MemoryStream msdata) {
            // NetUtils.ReadString decides how the string is decoded from the stream; this class
            // only stores the result.
            clothes_shop_info = NetUtils.ReadString(msdata);
        }
        public override string ToString() { return "Cmd.C_1506 :  clothes_shop_info = " + clothes_shop_info; }
    }
    /// <summary>
    /// Message 1513 holds an unsigned result byte and two unsigned amounts.
    /// </summary>
    public class RechargeResultMsg_1513 {
        public byte sc_result=0;
        public uint recharge_amount=0;
        public uint cur_amount=0;
        public RechargeResultMsg_1513() {
        }
        public RechargeResultMsg_1513(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1513; }

        public void Read(MemoryStream msdata) {
            sc_result = NetUtils.ReadUByte(msdata);
            recharge_amount = NetUtils.ReadUInt(msdata);
            cur_amount = NetUtils.ReadUInt(msdata);
        }
        public override string ToString() { return "Cmd.C_1513 :  sc_result = " + sc_result + " recharge_amount = " + recharge_amount + " cur_amount = " + cur_amount; }
    }
    /// <summary>
    /// Message 1523 holds a list of PItemInfo entries, which stays null until Read.
    /// </summary>
    public class RefreshItemMsg_1523 {
        public List<PItemInfo> sc_items=null;
        public RefreshItemMsg_1523() {
        }
        public RefreshItemMsg_1523(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1523; }

        public void Read(MemoryStream msdata) {
            sc_items = PItemInfo.ReadLoop(msdata);
        }
        /// <summary>
        /// Requires Read to have set sc_items; otherwise Count is taken on null.
        /// </summary>
        public override string ToString() { return "Cmd.C_1523 :  sc_items.Count = " + sc_items.Count; }
    }
    /// <summary>
    /// Message 1516 begins with an unsigned long id and ends with three unsigned integers after a
    /// signed type byte.
    /// </summary>
    public class RequestMemberMsg_1516 {
        public ulong sc_member_id=0;
        public sbyte sc_member_type=0;
        public uint sc_member_exp=0;
        public uint sc_end_tick=0;
        public uint sc_chest_tick=0;
        public RequestMemberMsg_1516() {
        }
        public RequestMemberMsg_1516(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1516; }

        /// <summary>
        /// The ulong is read first; moving it would misalign all four later fields.
        /// </summary>
        public void Read(MemoryStream msdata) {
            sc_member_id = NetUtils.ReadULong(msdata);
            sc_member_type = NetUtils.ReadByte(msdata);
            sc_member_exp = NetUtils.ReadUInt(msdata);
            sc_end_tick = NetUtils.ReadUInt(msdata);
            sc_chest_tick = NetUtils.ReadUInt(msdata);
        }
        public override string ToString() { return "Cmd.C_1516 :  sc_member_id = " + sc_member_id + " sc_member_type = " + sc_member_type + " sc_member_exp = " + sc_member_exp + " sc_end_tick = " + sc_end_tick + " sc_chest_tick = " + sc_chest_tick; }
    }
    /// <summary>
    /// Message 1514 carries two unsigned counters, with the today value read first.
    /// </summary>
    public class ShareBallonMsg_1514 {
        public uint sc_today_ballon=0;
        public uint sc_month_ballon=0;
        public ShareBallonMsg_1514() {
        }
        public ShareBallonMsg_1514(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1514; }

        public void Read(MemoryStream msdata) {
            sc_today_ballon = NetUtils.ReadUInt(msdata);
            sc_month_ballon = NetUtils.ReadUInt(msdata);
        }
        public override string ToString() { return "Cmd.C_1514 :  sc_today_ballon = " + sc_today_ballon + " sc_month_ballon = " + sc_month_ballon; }
    }
    /// <summary>
    /// Message 1508 holds two unsigned bytes, the level first and then the result.
    /// </summary>
    public class ShareLinkGetRewardMsg_1508 {
        public byte sc_share_level=0;
        public byte sc_result=0;
        public ShareLinkGetRewardMsg_1508() {
        }
        public ShareLinkGetRewardMsg_1508(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1508; }

        public void Read(MemoryStream msdata) {
            sc_share_level = NetUtils.ReadUByte(msdata);
            sc_result = NetUtils.ReadUByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1508 :  sc_share_level = " + sc_share_level + " sc_result = " + sc_result; }
    }
    /// <summary>
    /// Message 1507 holds a level byte, an unsigned invite count and then a byte flag.
    /// </summary>
    public class ShareLinkInviteInfoMsg_1507 {
        public byte sc_share_level=0;
        public uint sc_share_invite_num=0;
        public byte sc_can_get_reward=0;
        public ShareLinkInviteInfoMsg_1507() {
        }
        public ShareLinkInviteInfoMsg_1507(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1507; }

        public void Read(MemoryStream msdata) {
            sc_share_level = NetUtils.ReadUByte(msdata);
            sc_share_invite_num = NetUtils.ReadUInt(msdata);
            sc_can_get_reward = NetUtils.ReadUByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1507 :  sc_share_level = " + sc_share_level + " sc_share_invite_num = " + sc_share_invite_num + " sc_can_get_reward = " + sc_can_get_reward; }
    }
    /// <summary>
    /// Message 1522 carries a single unsigned result byte.
    /// </summary>
    public class UseLoudspeakerMsg_1522 {
        public byte sc_result=0;
        public UseLoudspeakerMsg_1522() {
        }
        public UseLoudspeakerMsg_1522(INetData data) {
            Read(data.GetMemoryStream());
        }
        public static int GetCode() { return 1522; }

        public void Read(MemoryStream msdata) {
            sc_result = NetUtils.ReadUByte(msdata);
        }
        public override string ToString() { return "Cmd.C_1522 :  sc_result = " + sc_result; }
    }
}
