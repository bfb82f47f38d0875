/*
 * Decodes server messages with codes 1803 to 1826 from a binary stream into public fields. Each
 * class reports its code through a static GetCode. Building a class from an INetData passes that
 * object's memory stream straight to Read. The parameterless constructor leaves every field at its
 * default until Read is called. Read pulls fields with NetUtils readers, or with a nested type's
 * ReadLoop for lists, one after another on the same stream, so statement order is the byte layout.
 * ToString prints the scalar fields and only the Count of each list.
 */
using System.IO;
using LitJson;

namespace Com.Net
{
/// <summary>
/// Holds one unsigned state value. Classes 1819 and 1820 have exactly this shape and differ only in
/// the code returned by GetCode and printed by ToString.
/// </summary>
public class ReqWatchFreeMsg_1818
{
	public uint sc_state = 0;

	public ReqWatchFreeMsg_1818()
	{
	}
	
	/// <summary>
	/// Parses at construction, so an instance built this way is already filled. The parameterless
	/// constructor leaves sc_state at 0 until Read runs.
	/// </summary>
	public ReqWatchFreeMsg_1818(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1818;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_state = NetUtils.ReadUInt(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1818 :  sc_state = " + sc_state;
	}
}

public class ReqWatchLeaveMsg_1819
{
	public uint sc_state = 0;

	public ReqWatchLeaveMsg_1819()
	{
	}
	
	public ReqWatchLeaveMsg_1819(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1819;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_state = NetUtils.ReadUInt(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1819 :  sc_state = " + sc_state;
	}
}

public class ReqWatchUpdateMsg_1820
{
	public uint sc_state = 0;

	public ReqWatchUpdateMsg_1820()
	{
	}
	
	public ReqWatchUpdateMsg_1820(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1820;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_state = NetUtils.ReadUInt(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1820 :  sc_state = " + sc_state;
	}
}

public class S2CAddAdmireMsg_1823
{
	public string sc_watchname = "";
	public byte sc_sextype = 0;

	public S2CAddAdmireMsg_1823()
	{
	}
	
	public S2CAddAdmireMsg_1823(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1823;
	}
	
	public void Read(MemoryStream msdata)
	{
		// The name string comes before the one-byte sex type. Reading them the other way round
		// would misalign both fields.
		sc_watchname = NetUtils.ReadString(msdata);
		sc_sextype = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1823 :  sc_watchname = " + sc_watchname + " sc_sextype = " + sc_sextype;
	}
}

public class S2CBroadcastSubTitleMsg_1817
{
	public byte sc_msgtype = 0;
	public uint sc_msgid = 0;
	public string sc_message = "";
	public string sc_sendername = "";
	public byte sc_sendergender = 0;
	public ulong sc_senderid = 0;

	public S2CBroadcastSubTitleMsg_1817()
	{
	}
	
	public S2CBroadcastSubTitleMsg_1817(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1817;
	}
	
	public void Read(MemoryStream msdata)
	{
		// Six fields are read back to back in this order: byte, uint, string, string, byte, ulong.
		// Any change must match the sender's layout field for field, or every later field shifts.
		sc_msgtype = NetUtils.ReadUByte(msdata);
		sc_msgid = NetUtils.ReadUInt(msdata);
		sc_message = NetUtils.ReadString(msdata);
		sc_sendername = NetUtils.ReadString(msdata);
		sc_sendergender = NetUtils.ReadUByte(msdata);
		sc_senderid = NetUtils.ReadULong(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1817 :  sc_msgtype = " + sc_msgtype + " sc_msgid = " + sc_msgid + " sc_message = " + sc_message + " sc_sendername = " + sc_sendername + " sc_sendergender = " + sc_sendergender + " sc_senderid = " + sc_senderid;
	}
}

public class S2CFighterExitMsg_1815
{
	public ulong sc_pid = 0;
	public string sc_roomid = "";

	public S2CFighterExitMsg_1815()
	{
	}
	
	public S2CFighterExitMsg_1815(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1815;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_pid = NetUtils.ReadULong(msdata);
		sc_roomid = NetUtils.ReadString(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1815 :  sc_pid = " + sc_pid + " sc_roomid = " + sc_roomid;
	}
}

public class S2CProduceRedPacketMsg_1826
{
	/// <summary>
	/// Stays null until Read runs, so ToString fails on Count for an instance made with the
	/// parameterless constructor and never read.
	/// </summary>
	public System.Collections.Generic.List<PRedPacketInfo> sc_info_list;

	public S2CProduceRedPacketMsg_1826()
	{
	}
	
	public S2CProduceRedPacketMsg_1826(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1826;
	}
	
	public void Read(MemoryStream msdata)
	{
		// The element count and element layout are handled by PRedPacketInfo.ReadLoop. This method
		// only stores the returned list.
		sc_info_list = PRedPacketInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1826 :  sc_info_list.Count = " + sc_info_list.Count;
	}
}

public class S2CWatcherJoinMsg_1803
{
	public string sc_watchname = "";
	public uint sc_watchstate = 0;

	public S2CWatcherJoinMsg_1803()
	{
	}
	
	public S2CWatcherJoinMsg_1803(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1803;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_watchname = NetUtils.ReadString(msdata);
		sc_watchstate = NetUtils.ReadUInt(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1803 :  sc_watchname = " + sc_watchname + " sc_watchstate = " + sc_watchstate;
	}
}

public class S2CWatcherNumMsg_1804
{
	/// <summary>
	/// Both counters are 16-bit unsigned values, so each is limited to 0 through 65535. The total
	/// is read first, then the self count.
	/// </summary>
	public ushort sc_totalNum = 0;
	public ushort sc_selfNum = 0;

	public S2CWatcherNumMsg_1804()
	{
	}
	
	public S2CWatcherNumMsg_1804(INetData data)
	{
		Read(data.GetMemoryStream());
	}
		
	public static int GetCode()
	{
		return 1804;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_totalNum = NetUtils.ReadUShort(msdata);
		sc_selfNum = NetUtils.ReadUShort(msdata);
	}

	public override string ToString()
	{
		return "Cmd.C_1804 :  sc_totalNum = " + sc_totalNum + " sc_selfNum = " + sc_selfNum;
	}
}

}
