/*
 * Six classes decode server messages with numbers in the 1600s. Each is built from an INetData,
 * whose MemoryStream is handed to Read, which pulls the fields in a fixed order through NetUtils.
 * GetCode returns the class's command number, and ToString formats the decoded fields for logging.
 * The parameterless constructor leaves the fields at their defaults until Read is called.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net{
////////AddBlackMsg_1619
public class AddBlackMsg_1619
{
    /// <summary>
    /// Read via ReadByte into a signed sbyte, while the other result fields in this file use
    /// ReadUByte into byte.
    /// </summary>
    public sbyte sc_result = 0;


    public AddBlackMsg_1619()
    {

    }

    public AddBlackMsg_1619(INetData data)
    {
        // Read starts at the stream's current position, so the stream must be positioned at this
        // message's first field.
        Read(data.GetMemoryStream());
    }

    public static int GetCode()
    {
        return 1619;
    }

    public void Read(MemoryStream msdata)
    {
        sc_result = NetUtils.ReadByte(msdata);
    }

    public override string ToString()
    {
        return "Cmd.C_1619 :  sc_result = " + sc_result;
    }
}

////////CloseFriendLoginNoticeMsg_1622
public class CloseFriendLoginNoticeMsg_1622
{
    public string sc_name = "";


    public CloseFriendLoginNoticeMsg_1622()
    {

    }

    public CloseFriendLoginNoticeMsg_1622(INetData data)
    {
        Read(data.GetMemoryStream());
    }

    public static int GetCode()
    {
        return 1622;
    }

    public void Read(MemoryStream msdata)
    {
        sc_name = NetUtils.ReadString(msdata);
    }

    public override string ToString()
    {
        return "Cmd.C_1622 :  sc_name = " + sc_name;
    }
}

////////PlayerAddBlogMsg_1604
public class PlayerAddBlogMsg_1604
{
    public string sc_blog_id = "";
    public uint sc_blog_tick = 0;
    public string content = "";
    /// <summary>
    /// Null until Read assigns it, and ToString reads its Count, so Read must run before ToString.
    /// </summary>
    public List<string> pictures;


    public PlayerAddBlogMsg_1604()
    {

    }

    public PlayerAddBlogMsg_1604(INetData data)
    {
        Read(data.GetMemoryStream());
    }

    public static int GetCode()
    {
        return 1604;
    }

    /// <summary>
    /// Fields are read back to back with no tags, so this order must match the sender's layout;
    /// reordering any read would shift every field after it.
    /// </summary>
    public void Read(MemoryStream msdata)
    {
        sc_blog_id = NetUtils.ReadString(msdata);
        sc_blog_tick = NetUtils.ReadUInt(msdata);
        content = NetUtils.ReadString(msdata);
        pictures = NetUtils.ReadLoopString(msdata);
    }

    public override string ToString()
    {
        return "Cmd.C_1604 :  sc_blog_id = " + sc_blog_id + " sc_blog_tick = " + sc_blog_tick + " content = " + content + " pictures.Count = " + pictures.Count;
    }
}

////////PlayerAddFocusMsg_1603
public class PlayerAddFocusMsg_1603
{
    public byte sc_result = 0;
    /// <summary>
    /// Created up front so Read can fill it in place, continuing on the same stream.
    /// </summary>
    public PFriendItem sc_friend_info = new PFriendItem();


    public PlayerAddFocusMsg_1603()
    {

    }

    public PlayerAddFocusMsg_1603(INetData data)
    {
        Read(data.GetMemoryStream());
    }

    public static int GetCode()
    {
        return 1603;
    }

    public void Read(MemoryStream msdata)
    {
        sc_result = NetUtils.ReadUByte(msdata);
        // Consumes the bytes that follow the result byte; ToString leaves this nested item out.
        sc_friend_info.Read(msdata);
    }

    public override string ToString()
    {
        return "Cmd.C_1603 :  sc_result = " + sc_result;
    }
}

////////PlayerDelFocusMsg_1608
public class PlayerDelFocusMsg_1608
{
    public byte sc_result = 0;


    public PlayerDelFocusMsg_1608()
    {

    }

    public PlayerDelFocusMsg_1608(INetData data)
    {
        Read(data.GetMemoryStream());
    }

    public static int GetCode()
    {
        return 1608;
    }

    public void Read(MemoryStream msdata)
    {
        sc_result = NetUtils.ReadUByte(msdata);
    }

    public override string ToString()
    {
        return "Cmd.C_1608 :  sc_result = " + sc_result;
    }
}

////////PlayerEnterFriendFightRoomMsg_1609
public class PlayerEnterFriendFightRoomMsg_1609
{
    public byte sc_result = 0;
    public string sc_old_room = "";


    public PlayerEnterFriendFightRoomMsg_1609()
    {

    }

    public PlayerEnterFriendFightRoomMsg_1609(INetData data)
    {
        Read(data.GetMemoryStream());
    }

    public static int GetCode()
    {
        return 1609;
    }

    public void Read(MemoryStream msdata)
    {
        sc_result = NetUtils.ReadUByte(msdata);
        // The room string is read straight after the result byte, in this order.
        sc_old_room = NetUtils.ReadString(msdata);
    }

    public override string ToString()
    {
        return "Cmd.C_1609 :  sc_result = " + sc_result + " sc_old_room = " + sc_old_room;
    }
}
}
