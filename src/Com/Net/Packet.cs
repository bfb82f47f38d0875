/*
 * Turns server messages into plain objects by reading them from a MemoryStream, and reads and
 * writes the record types nested inside them. Each message class has a static GetCode that returns
 * its code. It also has a constructor that takes INetData, gets a MemoryStream from it and calls
 * Read straight away, plus a ToString for logging. Read takes fields through NetUtils in the exact
 * order of its calls, so that order is the whole wire layout. Record types add a Write that emits
 * the same fields in the same order, and static ReadLoop/WriteLoop that put a short count in front
 * of a list and then handle each element in turn.
 */
using System.Collections.Generic;
using System.IO;

namespace Com.Net
{
    //---========消息================---//
    /// <summary>
    /// 获取玩家聊天信息（3601）
    /// </summary>
    public class GetPlayerChatInfoMsg_3601
    {
        public ulong pid = 0;
        public byte is_new = 0;
        public byte channel = 0;
        /// <summary>
        /// Stays null until Read runs. An instance made with the parameterless constructor has no
        /// list until Read is called on it.
        /// </summary>
        public List<PChatInfo> sc_msg_list;

        public GetPlayerChatInfoMsg_3601()
        {
        }

        /// <summary>
        /// Decoding happens inside the constructor. The stream's position moves past every field
        /// Read consumes, and anything after them is left unread.
        /// </summary>
        public GetPlayerChatInfoMsg_3601(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 3601;
        }

        /// <summary>
        /// The order here is the wire order: pid, is_new, channel, then the chat list. Swapping any
        /// two calls would shift every later field and misread the rest of the packet.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            is_new = NetUtils.ReadUByte(msdata);
            channel = NetUtils.ReadUByte(msdata);
            // The list comes last. Its count prefix sits right after channel, and each PChatInfo
            // is read in full before the next one starts.
            sc_msg_list = PChatInfo.ReadLoop(msdata);
        }

        public override string ToString()
        {
            // Reads sc_msg_list.Count directly, so calling this before Read has filled the list
            // throws a NullReferenceException.
            return "Cmd.C_3601 :  pid = " + pid + " is_new = " + is_new + " channel = " + channel + " sc_msg_list.Count = " + sc_msg_list.Count;
        }
    }


    /// <summary>
    /// 修改语音标志（3606）
    /// </summary>
    public class MarkVoicePlayFlagMsg_3606
    {
        public ulong pid = 0;
        public ulong chat_id = 0;
        public byte sc_result = 0;

        public MarkVoicePlayFlagMsg_3606()
        {
        }

        public MarkVoicePlayFlagMsg_3606(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 3606;
        }

        /// <summary>
        /// Reads two ULong values and then one unsigned byte, in that order. sc_result can only
        /// hold 0 to 255.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            chat_id = NetUtils.ReadULong(msdata);
            sc_result = NetUtils.ReadUByte(msdata);
        }

        public override string ToString()
        {
            // Every field is a value type with a default, so this works even if Read never ran.
            return "Cmd.C_3606 :  pid = " + pid + " chat_id = " + chat_id + " sc_result = " + sc_result;
        }
    }


    /// <summary>
    /// 删除聊天列表（3604）
    /// </summary>
    public class RemoveChatListMsg_3604
    {
        public ulong pid = 0;
        public byte sc_result = 0;

        public RemoveChatListMsg_3604()
        {
        }

        public RemoveChatListMsg_3604(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 3604;
        }

        /// <summary>
        /// Same two-field body as SendChatMsg_3602, pid then an unsigned byte result. The two
        /// messages are told apart only by their code, not by their layout.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            sc_result = NetUtils.ReadUByte(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_3604 :  pid = " + pid + " sc_result = " + sc_result;
        }
    }


    /// <summary>
    /// send_chat（3602）
    /// </summary>
    public class SendChatMsg_3602
    {
        public ulong pid = 0;
        public byte sc_result = 0;

        public SendChatMsg_3602()
        {
        }

        public SendChatMsg_3602(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 3602;
        }

        /// <summary>
        /// Reads pid and then the one-byte result. Nothing else is taken from the stream, so any
        /// trailing bytes stay in it.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            sc_result = NetUtils.ReadUByte(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_3602 :  pid = " + pid + " sc_result = " + sc_result;
        }
    }


    /// <summary>
    /// 自动朗读开关（3605）
    /// </summary>
    public class SetAutoPlayMsg_3605
    {
        public ulong pid = 0;
        public byte type = 0;
        public byte sc_result = 0;

        public SetAutoPlayMsg_3605()
        {
        }

        public SetAutoPlayMsg_3605(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 3605;
        }

        /// <summary>
        /// type is read before sc_result. Both are unsigned bytes, so they must stay in this order
        /// for the values to land in the right fields.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            type = NetUtils.ReadUByte(msdata);
            sc_result = NetUtils.ReadUByte(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_3605 :  pid = " + pid + " type = " + type + " sc_result = " + sc_result;
        }
    }


    /// <summary>
    /// 请求玩家私密信息（3600）
    /// </summary>
    public class ShowPrivatePlayerInfoMsg_3600
    {
        public ulong pid = 0;
        public byte sc_result = 0;
        /// <summary>
        /// Null until Read assigns the list that PPrivatePlayerInfo.ReadLoop returns.
        /// </summary>
        public List<PPrivatePlayerInfo> sc_info_list;

        public ShowPrivatePlayerInfoMsg_3600()
        {
        }

        public ShowPrivatePlayerInfoMsg_3600(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 3600;
        }

        /// <summary>
        /// sc_result is read before the list, and the list is read whatever sc_result holds, so its
        /// count prefix must always be present in the packet.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            sc_result = NetUtils.ReadUByte(msdata);
            sc_info_list = PPrivatePlayerInfo.ReadLoop(msdata);
        }

        public override string ToString()
        {
            // Dereferences sc_info_list, so it needs Read to have run first.
            return "Cmd.C_3600 :  pid = " + pid + " sc_result = " + sc_result + " sc_info_list.Count = " + sc_info_list.Count;
        }
    }


    /// <summary>
    /// 词寄语音下载（9801）
    /// </summary>
    public class PlayerDownloadVoiceMsg_9801
    {
        /// <summary>
        /// sc_total and sc_index are single unsigned bytes, so each is limited to 0–255. Read does
        /// not check that sc_index is below sc_total.
        /// </summary>
        public byte sc_total = 0;
        public byte sc_index = 0;
        public string sc_voice = "";

        public PlayerDownloadVoiceMsg_9801()
        {
        }

        public PlayerDownloadVoiceMsg_9801(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9801;
        }

        /// <summary>
        /// The two byte fields come before the string. The string's own length framing is handled
        /// inside NetUtils.ReadString.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            sc_total = NetUtils.ReadUByte(msdata);
            sc_index = NetUtils.ReadUByte(msdata);
            sc_voice = NetUtils.ReadString(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9801 :  sc_total = " + sc_total + " sc_index = " + sc_index + " sc_voice = " + sc_voice;
        }
    }


    /// <summary>
    /// 充值结果通知（9802）
    /// </summary>
    public class PlayerPayResultMsg_9802
    {
        /// <summary>
        /// Declared sbyte rather than byte, so this result can be negative (-128 to 127).
        /// </summary>
        public sbyte sc_result = 0;

        public PlayerPayResultMsg_9802()
        {
        }

        public PlayerPayResultMsg_9802(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9802;
        }

        public void Read(MemoryStream msdata)
        {
            // Uses ReadByte, the signed read, where other messages use ReadUByte. The field type
            // must stay sbyte to hold what this returns.
            sc_result = NetUtils.ReadByte(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9802 :  sc_result = " + sc_result;
        }
    }


    /// <summary>
    /// 传语音上传（9800）
    /// </summary>
    public class PlayerUploadVoiceMsg_9800
    {
        public string sc_voice_uid = "";

        public PlayerUploadVoiceMsg_9800()
        {
        }

        public PlayerUploadVoiceMsg_9800(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9800;
        }

        public void Read(MemoryStream msdata)
        {
            // The whole body is one string, read by NetUtils.ReadString.
            sc_voice_uid = NetUtils.ReadString(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9800 :  sc_voice_uid = " + sc_voice_uid;
        }
    }


    /// <summary>
    /// fc添加分享红包（9908）
    /// </summary>
    public class FcgiAddShareBallonMsg_9908
    {
        /// <summary>
        /// This message has no body fields, and its Read consumes nothing.
        /// </summary>
        public FcgiAddShareBallonMsg_9908()
        {
        }

        /// <summary>
        /// Still asks data for its MemoryStream, even though Read leaves the stream untouched.
        /// </summary>
        public FcgiAddShareBallonMsg_9908(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9908;
        }

        /// <summary>
        /// Empty by design of this layout: the code alone identifies the message. Any payload bytes
        /// that arrive stay unread in the stream.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
        }

        public override string ToString()
        {
            return "Cmd.C_9908 : ";
        }
    }


    /// <summary>
    /// fc踢人通知（9904）
    /// </summary>
    public class FcgiBanMsg_9904
    {
        /// <summary>
        /// Both lists are null until Read runs, and ToString dereferences both of them.
        /// </summary>
        public List<string> sc_roles;
        public List<string> sc_imeis;

        public FcgiBanMsg_9904()
        {
        }

        public FcgiBanMsg_9904(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9904;
        }

        /// <summary>
        /// Reads two string lists back to back. Each ReadLoopString call takes its own list, so
        /// sc_roles must be read completely before sc_imeis.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            sc_roles = NetUtils.ReadLoopString(msdata);
            sc_imeis = NetUtils.ReadLoopString(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9904 :  sc_roles.Count = " + sc_roles.Count + " sc_imeis.Count = " + sc_imeis.Count;
        }
    }


    /// <summary>
    /// Common接口 通用处理 数据中心（9911）
    /// </summary>
    public class FcgiDataCenterCommonHandlerMsg_9911
    {
        /// <summary>
        /// The body is one free-form string. Read does not parse it further.
        /// </summary>
        public string sc_response = "";

        public FcgiDataCenterCommonHandlerMsg_9911()
        {
        }

        public FcgiDataCenterCommonHandlerMsg_9911(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9911;
        }

        public void Read(MemoryStream msdata)
        {
            sc_response = NetUtils.ReadString(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9911 :  sc_response = " + sc_response;
        }
    }


    /// <summary>
    /// fc解封通知（9905）
    /// </summary>
    public class FcgiDisBanMsg_9905
    {
        public List<string> sc_roles;
        public List<string> sc_imeis;

        public FcgiDisBanMsg_9905()
        {
        }

        public FcgiDisBanMsg_9905(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9905;
        }

        public void Read(MemoryStream msdata)
        {
            // Same layout and order as FcgiBanMsg_9904: the roles list first, then the imeis list.
            sc_roles = NetUtils.ReadLoopString(msdata);
            sc_imeis = NetUtils.ReadLoopString(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9905 :  sc_roles.Count = " + sc_roles.Count + " sc_imeis.Count = " + sc_imeis.Count;
        }
    }


    /// <summary>
    /// fc兑换礼品（9909）
    /// </summary>
    public class FcgiExchangeGiftMsg_9909
    {
        public sbyte sc_result = 0;

        public FcgiExchangeGiftMsg_9909()
        {
        }

        public FcgiExchangeGiftMsg_9909(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9909;
        }

        /// <summary>
        /// Signed read, as in PlayerPayResultMsg_9802, so negative result values come through as
        /// negative.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            sc_result = NetUtils.ReadByte(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9909 :  sc_result = " + sc_result;
        }
    }


    /// <summary>
    /// fc操作接口（9910）
    /// </summary>
    public class FcgiGameBookingMsg_9910
    {
        public FcgiGameBookingMsg_9910()
        {
        }

        public FcgiGameBookingMsg_9910(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9910;
        }

        /// <summary>
        /// No fields are read, so this behaves the same as the other empty-bodied messages here.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
        }

        public override string ToString()
        {
            return "Cmd.C_9910 : ";
        }
    }


    /// <summary>
    /// fc请求进入游戏（9900）
    /// </summary>
    public class FcgiModuleLoginMsg_9900
    {
        /// <summary>
        /// Null until Read fills it from PFightServerInfo.ReadLoop.
        /// </summary>
        public byte sc_result = 0;
        public ulong sc_pid = 0;
        public string sc_recommended = "";
        public List<PFightServerInfo> sc_server;

        public FcgiModuleLoginMsg_9900()
        {
        }

        public FcgiModuleLoginMsg_9900(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9900;
        }

        /// <summary>
        /// The result byte comes first, and then every other field is read whatever its value. A
        /// failure packet must still carry the pid, the string and the list count.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            sc_result = NetUtils.ReadUByte(msdata);
            sc_pid = NetUtils.ReadULong(msdata);
            sc_recommended = NetUtils.ReadString(msdata);
            sc_server = PFightServerInfo.ReadLoop(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9900 :  sc_result = " + sc_result + " sc_pid = " + sc_pid + " sc_recommended = " + sc_recommended + " sc_server.Count = " + sc_server.Count;
        }
    }


    /// <summary>
    /// fc跳转服务器（9903）
    /// </summary>
    public class FcgiModuleSwitchMsg_9903
    {
        public byte sc_result = 0;
        public string sc_ip = "";
        /// <summary>
        /// The port arrives as a string, not a number, so a caller has to parse it before using it.
        /// </summary>
        public string sc_port = "";

        public FcgiModuleSwitchMsg_9903()
        {
        }

        public FcgiModuleSwitchMsg_9903(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9903;
        }

        /// <summary>
        /// Reads one byte and then two strings, in the order result, ip, port.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            sc_result = NetUtils.ReadUByte(msdata);
            sc_ip = NetUtils.ReadString(msdata);
            sc_port = NetUtils.ReadString(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9903 :  sc_result = " + sc_result + " sc_ip = " + sc_ip + " sc_port = " + sc_port;
        }
    }


    /// <summary>
    /// fc公告广播（9906）
    /// </summary>
    public class FcgiNewsBroadcastMsg_9906
    {
        public byte sc_ret = 0;
        public string sc_msg = "";

        public FcgiNewsBroadcastMsg_9906()
        {
        }

        public FcgiNewsBroadcastMsg_9906(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9906;
        }

        /// <summary>
        /// One unsigned byte and then one string. sc_ret plays the result role under a different
        /// name.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            sc_ret = NetUtils.ReadUByte(msdata);
            sc_msg = NetUtils.ReadString(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9906 :  sc_ret = " + sc_ret + " sc_msg = " + sc_msg;
        }
    }


    /// <summary>
    /// fc分享领取（9907）
    /// </summary>
    public class FcgiShareRecieveMsg_9907
    {
        /// <summary>
        /// Here the result is a string, unlike the numeric sc_result in the other messages, so
        /// callers compare text, not numbers.
        /// </summary>
        public string sc_result = "";

        public FcgiShareRecieveMsg_9907()
        {
        }

        public FcgiShareRecieveMsg_9907(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9907;
        }

        public void Read(MemoryStream msdata)
        {
            sc_result = NetUtils.ReadString(msdata);
        }

        public override string ToString()
        {
            return "Cmd.C_9907 :  sc_result = " + sc_result;
        }
    }


    /// <summary>
    /// 热更通知（9902）
    /// </summary>
    public class PythonFileMsg_9902
    {
        public PythonFileMsg_9902()
        {
        }

        public PythonFileMsg_9902(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9902;
        }

        /// <summary>
        /// No body fields, and the stream is not read.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
        }

        public override string ToString()
        {
            return "Cmd.C_9902 : ";
        }
    }


    /// <summary>
    /// python热更（9901）
    /// </summary>
    public class PythonHotfixMsg_9901
    {
        public PythonHotfixMsg_9901()
        {
        }

        public PythonHotfixMsg_9901(INetData data)
        {
            var msdata = data.GetMemoryStream();
            Read(msdata);
        }

        public static int GetCode()
        {
            return 9901;
        }

        /// <summary>
        /// Empty body. Only GetCode separates this message from the other empty ones.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
        }

        public override string ToString()
        {
            return "Cmd.C_9901 : ";
        }
    }

    //---========策划定义体===================---//
    /// <summary>
    /// 战斗详情：竞技赛程
    /// </summary>
    public class CompeteSchedule
    {
        /// <summary>
        /// start_tick is read as a ULong and last_sec, rest_interval and compete_idx as UInts. Read
        /// and Write must use the same widths for a round trip to give back the same values.
        /// </summary>
        public ulong start_tick = 0;
        public byte war_num = 0;
        public uint last_sec = 0;
        public uint rest_interval = 0;
        public uint compete_idx = 0;
        /// <summary>
        /// Starts as an empty list, so Write works on a new instance. Read replaces it with the
        /// list that ReadLoopULong returns.
        /// </summary>
        public List<ulong> team_id_list = new List<ulong>();

        public CompeteSchedule()
        {

        }

        /// <summary>
        /// Reads fields in declaration order, with the ULong list last. This order has to match
        /// Write exactly.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            start_tick = NetUtils.ReadULong(msdata);
            war_num = NetUtils.ReadUByte(msdata);
            last_sec = NetUtils.ReadUInt(msdata);
            rest_interval = NetUtils.ReadUInt(msdata);
            compete_idx = NetUtils.ReadUInt(msdata);
            team_id_list = NetUtils.ReadLoopULong(msdata);
        }

        /// <summary>
        /// Mirrors Read call for call. Any field added to one method has to be added at the same
        /// spot in the other, or the data would no longer read back.
        /// </summary>
        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, start_tick);
            NetUtils.WriteUByte(msdata, war_num);
            NetUtils.WriteUInt(msdata, last_sec);
            NetUtils.WriteUInt(msdata, rest_interval);
            NetUtils.WriteUInt(msdata, compete_idx);
            NetUtils.WriteLoopULong(msdata, team_id_list);
        }

        /// <summary>
        /// Reads a short count and then that many elements in sequence. With count 2, two
        /// CompeteSchedule objects are built, each Read in turn, and returned in stream order. A
        /// count of 0 gives an empty list and reads nothing more. A negative count makes the List
        /// constructor throw ArgumentOutOfRangeException before any element is read.
        /// </summary>
        public static List<CompeteSchedule> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<CompeteSchedule> p = new List<CompeteSchedule>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new CompeteSchedule();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<CompeteSchedule> p)
        {
            // The count is cast to short, so only lists of up to 32767 items are written with a
            // matching count. For example, 40000 items would be written as -25536. p must not be
            // null.
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (CompeteSchedule item in p)
                item.Write(msdata);
        }
    }


    /// <summary>
    /// 装备寻宝的神秘层
    /// </summary>
    public class MysteriousInfo
    {
        public byte round = 0;
        /// <summary>
        /// Starts empty so Write can run on a new instance. Read swaps in a new list rather than
        /// adding to this one.
        /// </summary>
        public List<PProductInfo> products = new List<PProductInfo>();

        public MysteriousInfo()
        {

        }

        public void Read(MemoryStream msdata)
        {
            // round is read first, then the product list with its own count prefix.
            round = NetUtils.ReadUByte(msdata);
            products = PProductInfo.ReadLoop(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteUByte(msdata, round);
            // Writes the products through PProductInfo.WriteLoop, which frames the nested list the
            // same way PProductInfo.ReadLoop expects to find it.
            PProductInfo.WriteLoop(msdata, products);
        }

        public static List<MysteriousInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<MysteriousInfo> p = new List<MysteriousInfo>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new MysteriousInfo();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<MysteriousInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (MysteriousInfo item in p)
                item.Write(msdata);
        }
    }


    /// <summary>
    /// 成就信息
    /// </summary>
    public class PAchievementInfo
    {
        public uint id = 0;
        public byte level = 0;//成就等级
        public uint achieve_num = 0;//当前数量
        public List<uint> tick = new List<uint>();//时间

        public PAchievementInfo()
        {

        }

        /// <summary>
        /// The uint list comes last. Its length is read inside ReadLoopUInt, so the number of
        /// timestamps is set by the stream, not by achieve_num.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            id = NetUtils.ReadUInt(msdata);
            level = NetUtils.ReadUByte(msdata);
            achieve_num = NetUtils.ReadUInt(msdata);
            tick = NetUtils.ReadLoopUInt(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteUInt(msdata, id);
            NetUtils.WriteUByte(msdata, level);
            NetUtils.WriteUInt(msdata, achieve_num);
            NetUtils.WriteLoopUInt(msdata, tick);
        }

        public static List<PAchievementInfo> ReadLoop(MemoryStream msdata)
        {
            // Follows the same count-then-elements pattern as every other ReadLoop here. A
            // negative count throws, and zero gives an empty list.
            int count = NetUtils.ReadShort(msdata);
            List<PAchievementInfo> p = new List<PAchievementInfo>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new PAchievementInfo();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PAchievementInfo> p)
        {
            // Writes at most 32767 entries with a correct count, because of the short cast.
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PAchievementInfo item in p)
                item.Write(msdata);
        }
    }


    /// <summary>
    /// 附件物品
    /// </summary>
    public class PAttachItem
    {
        public uint item_id = 0;//物品id(道具=》1xxx,装备=》3xxx,祝福装备=》4xxx,系统金币=》2001,系统钻石=》2002)
        public uint num = 0;//数量

        public PAttachItem()
        {

        }

        /// <summary>
        /// Two UInts, item_id then num. Both methods keep this order.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            item_id = NetUtils.ReadUInt(msdata);
            num = NetUtils.ReadUInt(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteUInt(msdata, item_id);
            NetUtils.WriteUInt(msdata, num);
        }

        /// <summary>
        /// With count 3, three PAttachItem objects are read in order, each taking two UInt fields
        /// from the stream.
        /// </summary>
        public static List<PAttachItem> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PAttachItem> p = new List<PAttachItem>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new PAttachItem();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PAttachItem> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PAttachItem item in p)
                item.Write(msdata);
        }
    }


    /// <summary>
    /// A name, a reason and a UInt tick. There is no summary comment, and the code does not say
    /// what tick counts from.
    /// </summary>
    public class PBanData
    {
        public string name = "";
        public string reason = "";
        public uint tick = 0;

        public PBanData()
        {

        }

        /// <summary>
        /// Two strings and then a UInt. Each string's length framing is handled by NetUtils, so the
        /// UInt is read only after both strings are fully consumed.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            name = NetUtils.ReadString(msdata);
            reason = NetUtils.ReadString(msdata);
            tick = NetUtils.ReadUInt(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteString(msdata, reason);
            NetUtils.WriteUInt(msdata, tick);
        }

        public static List<PBanData> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PBanData> p = new List<PBanData>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new PBanData();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PBanData> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PBanData item in p)
                item.Write(msdata);
        }
    }


    /// <summary>
    /// 玩家信息魅力榜信息
    /// </summary>
    public class PBeautyInfo
    {
        public ulong pid = 0;
        public string name = "";
        public uint flowers = 0;

        public PBeautyInfo()
        {

        }

        /// <summary>
        /// pid, then name, then flowers. Write emits the same three fields in the same order.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            name = NetUtils.ReadString(msdata);
            flowers = NetUtils.ReadUInt(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteUInt(msdata, flowers);
        }

        /// <summary>
        /// Builds the list in stream order, so any ranking order the sender used is kept.
        /// </summary>
        public static List<PBeautyInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PBeautyInfo> p = new List<PBeautyInfo>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new PBeautyInfo();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PBeautyInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PBeautyInfo item in p)
                item.Write(msdata);
        }
    }

    /// <summary>
    /// 大灯
    /// </summary>
    public class PBigLight
    {
        public ushort id = 0;//顺序id
        public short x = 0;//x坐标
        public short y = 0;//y坐标
        public byte type = 0;//灯类型
        public byte color = 0;//当前光

        public PBigLight()
        {

        }

        /// <summary>
        /// x and y are signed shorts, while id is an unsigned short. Using the wrong read width
        /// would shift type and color.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            id = NetUtils.ReadUShort(msdata);
            x = NetUtils.ReadShort(msdata);
            y = NetUtils.ReadShort(msdata);
            type = NetUtils.ReadUByte(msdata);
            color = NetUtils.ReadUByte(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteUShort(msdata, id);
            NetUtils.WriteShort(msdata, x);
            NetUtils.WriteShort(msdata, y);
            NetUtils.WriteUByte(msdata, type);
            NetUtils.WriteUByte(msdata, color);
        }

        /// <summary>
        /// Reads a short count and then one PBigLight per entry. Each entry is read with a fixed
        /// sequence of calls.
        /// </summary>
        public static List<PBigLight> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PBigLight> p = new List<PBigLight>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new PBigLight();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PBigLight> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PBigLight item in p)
                item.Write(msdata);
        }
    }

    /// <summary>
    /// 动态
    /// </summary>
    public class PBlog
    {
        public string blog_id = "";
        public uint blog_tick = 0;
        public string content = "";
        /// <summary>
        /// Starts empty so Write can serialise a new PBlog. Read replaces this list and the other
        /// two lists below.
        /// </summary>
        public List<string> pictures = new List<string>();
        public List<PBlogLikePlayer> likes = new List<PBlogLikePlayer>();
        public List<PBlogTalkPlayer> talks = new List<PBlogTalkPlayer>();

        public PBlog()
        {

        }

        /// <summary>
        /// Nested lists are read depth-first. The whole likes list, every element included, is
        /// consumed before the first talks count is read. So one malformed like entry would
        /// misalign talks and every later blog in the same loop.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            blog_id = NetUtils.ReadString(msdata);
            blog_tick = NetUtils.ReadUInt(msdata);
            content = NetUtils.ReadString(msdata);
            pictures = NetUtils.ReadLoopString(msdata);
            likes = PBlogLikePlayer.ReadLoop(msdata);
            talks = PBlogTalkPlayer.ReadLoop(msdata);
        }

        /// <summary>
        /// Writes in the same order Read expects. likes and talks go through their own WriteLoop,
        /// each with its own count prefix.
        /// </summary>
        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteString(msdata, blog_id);
            NetUtils.WriteUInt(msdata, blog_tick);
            NetUtils.WriteString(msdata, content);
            NetUtils.WriteLoopString(msdata, pictures);
            PBlogLikePlayer.WriteLoop(msdata, likes);
            PBlogTalkPlayer.WriteLoop(msdata, talks);
        }

        /// <summary>
        /// Each PBlog.Read itself reads three nested lists. With count 2, the stream holds blog 1's
        /// fields and all of its lists, then blog 2's.
        /// </summary>
        public static List<PBlog> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PBlog> p = new List<PBlog>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new PBlog();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PBlog> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PBlog item in p)
                item.Write(msdata);
        }
    }

    /// <summary>
    /// 动态点赞玩家
    /// </summary>
    public class PBlogLikePlayer
    {
        public ulong id = 0;
        public string name = "";
        public string head_url = "";

        public PBlogLikePlayer()
        {

        }

        /// <summary>
        /// A ULong id followed by two strings. Write emits the same sequence.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            id = NetUtils.ReadULong(msdata);
            name = NetUtils.ReadString(msdata);
            head_url = NetUtils.ReadString(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, id);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteString(msdata, head_url);
        }

        /// <summary>
        /// Standard count-prefixed read. A zero count gives an empty list without touching the
        /// element bytes.
        /// </summary>
        public static List<PBlogLikePlayer> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PBlogLikePlayer> p = new List<PBlogLikePlayer>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new PBlogLikePlayer();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PBlogLikePlayer> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PBlogLikePlayer item in p)
                item.Write(msdata);
        }
    }

    /// <summary>
    /// 动态评论玩家
    /// </summary>
    public class PBlogTalkPlayer
    {
        public ulong id = 0;
        public string name = "";
        public string head_url = "";
        public string content = "";

        public PBlogTalkPlayer()
        {

        }

        /// <summary>
        /// Same as PBlogLikePlayer's layout with one more string, content, at the end. The two
        /// types cannot be read in place of each other.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            id = NetUtils.ReadULong(msdata);
            name = NetUtils.ReadString(msdata);
            head_url = NetUtils.ReadString(msdata);
            content = NetUtils.ReadString(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, id);
            NetUtils.WriteString(msdata, name);
            NetUtils.WriteString(msdata, head_url);
            NetUtils.WriteString(msdata, content);
        }

        /// <summary>
        /// Reads a short count and then that many PBlogTalkPlayer records, each read fully before
        /// the next.
        /// </summary>
        public static List<PBlogTalkPlayer> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PBlogTalkPlayer> p = new List<PBlogTalkPlayer>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new PBlogTalkPlayer();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PBlogTalkPlayer> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PBlogTalkPlayer item in p)
                item.Write(msdata);
        }
    }

    /// <summary>
    /// 聊天信息
    /// </summary>
    public class PChatInfo
    {
        public ulong pid = 0;//玩家id
        public byte chat_type = 0;//类型(1:群发2:私聊3:喇叭)
        public ulong chat_id = 0;//私聊玩家的pid 为0:系统消息
        public string content = "";//发送的内容
        public string extend_data = "";//扩展字段 d_name(目标名称),s_name(发信人名称),s_zhanli(发信人战力),s_vip(发信人vip),s_level(发信人等级),voice_url(声音url),voice_st(声音秒),voice_uid(语音uid)，extend_data(存储语音base64),p_brief(聊天物品简略信息)(str),p_attr_num(聊天物品属性条数)(int),p_idx(聊天物品索引)(int),p_name(聊天物品名称)(str),p_attrs(聊天物品属性列表)(list(dict(p_attr_id，p_attr_name，p_attr_val))),s_log(发送人的区服信息如:name_id_platform)（属性可能空缺）
        public uint timestamp = 0;//时间戳
        public byte voice_play_flag = 0;//是否已播放语音

        public PChatInfo()
        {

        }

        /// <summary>
        /// Seven fields are read in a fixed order. chat_type and voice_play_flag are unsigned
        /// bytes, so they are limited to 0–255.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            pid = NetUtils.ReadULong(msdata);
            chat_type = NetUtils.ReadUByte(msdata);
            chat_id = NetUtils.ReadULong(msdata);
            content = NetUtils.ReadString(msdata);
            extend_data = NetUtils.ReadString(msdata);
            timestamp = NetUtils.ReadUInt(msdata);
            voice_play_flag = NetUtils.ReadUByte(msdata);
        }

        /// <summary>
        /// Must stay in step with Read: pid, chat_type, chat_id, content, extend_data, timestamp,
        /// voice_play_flag.
        /// </summary>
        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteUByte(msdata, chat_type);
            NetUtils.WriteULong(msdata, chat_id);
            NetUtils.WriteString(msdata, content);
            NetUtils.WriteString(msdata, extend_data);
            NetUtils.WriteUInt(msdata, timestamp);
            NetUtils.WriteUByte(msdata, voice_play_flag);
        }

        /// <summary>
        /// GetPlayerChatInfoMsg_3601.Read uses this to fill sc_msg_list. A count of 0 gives an
        /// empty list, not null.
        /// </summary>
        public static List<PChatInfo> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PChatInfo> p = new List<PChatInfo>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new PChatInfo();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        public static void WriteLoop(MemoryStream msdata, List<PChatInfo> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PChatInfo item in p)
                item.Write(msdata);
        }
    }

    /// <summary>
    /// 时装商店
    /// </summary>
    public class PClothesShopItem
    {
        public uint clothes_id = 0;
        public uint buy_count = 0;

        public PClothesShopItem()
        {

        }

        /// <summary>
        /// clothes_id then buy_count, both UInts. Write emits them in that order.
        /// </summary>
        public void Read(MemoryStream msdata)
        {
            clothes_id = NetUtils.ReadUInt(msdata);
            buy_count = NetUtils.ReadUInt(msdata);
        }

        public void Write(MemoryStream msdata)
        {
            NetUtils.WriteUInt(msdata, clothes_id);
            NetUtils.WriteUInt(msdata, buy_count);
        }

        public static List<PClothesShopItem> ReadLoop(MemoryStream msdata)
        {
            int count = NetUtils.ReadShort(msdata);
            List<PClothesShopItem> p = new List<PClothesShopItem>(count);
            for (int i = 0; i < count; i++)
            {
                var data = new PClothesShopItem();
                data.Read(msdata);
                p.Add(data);
            }
            return p;
        }

        /// <summary>
        /// The short cast limits a correctly counted list to 32767 items, and p must not be null
        /// since Count is read first.
        /// </summary>
        public static void WriteLoop(MemoryStream msdata, List<PClothesShopItem> p)
        {
            NetUtils.WriteShort(msdata, (short)p.Count);
            foreach (PClothesShopItem item in p)
                item.Write(msdata);
        }
    }

}
