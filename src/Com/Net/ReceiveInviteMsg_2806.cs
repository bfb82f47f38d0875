/*
 * Decodes message 2806 into a team type byte, a ulong team id and a nested PTeamerInformation.
 */
using System.IO;

namespace Com.Net
{
public class ReceiveInviteMsg_2806 
{
	
	public byte sc_team_type = 0;
	
	public ulong sc_team_id = 0;
	
	/// <summary>
	/// The object is created with the message so that Read can fill it in place through its own
	/// Read. If this field were null, that call would throw.
	/// </summary>
	public PTeamerInformation sc_invite_info = new PTeamerInformation();
	
	public ReceiveInviteMsg_2806()
	 {
	}
	
	public ReceiveInviteMsg_2806(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 2806;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_team_type = NetUtils.ReadUByte(msdata);
		sc_team_id = NetUtils.ReadULong(msdata);
		sc_invite_info.Read(msdata);
	}

	public override string ToString()
	{
		// sc_invite_info is not included in this text.
		string result = ("Cmd.C_2806 : " + " sc_team_type = " + sc_team_type + " sc_team_id = " + sc_team_id);
		return result;
	}
	
	
}	
}
