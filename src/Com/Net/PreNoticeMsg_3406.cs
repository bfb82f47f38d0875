/*
 * Decodes message 3406 into an unsigned result byte, then a ushort rank and two uint flower
 * counts, read in declaration order.
 */
using System.IO;

namespace Com.Net
{
public class PreNoticeMsg_3406 
{
	
	public byte sc_result = 0;
	
	public ushort sc_rank = 0;
	
	public uint sc_recv_flowers = 0;
	
	public uint sc_transform_flowers = 0;
	
	public PreNoticeMsg_3406()
	 {
	}
	
	public PreNoticeMsg_3406(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3406;
	}
	
	public void Read(MemoryStream msdata)
	{
		// Here the result leads the body, unlike messages such as BuyFlowersMsg_3403 where it
		// comes last. The reads cannot be reordered to match those messages.
		sc_result = NetUtils.ReadUByte(msdata);
		sc_rank = NetUtils.ReadUShort(msdata);
		sc_recv_flowers = NetUtils.ReadUInt(msdata);
		sc_transform_flowers = NetUtils.ReadUInt(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3406 : " + " sc_result = " + sc_result + " sc_rank = " + sc_rank + " sc_recv_flowers = " + sc_recv_flowers + " sc_transform_flowers = " + sc_transform_flowers);
		return result;
	}
	
	
}	
}
