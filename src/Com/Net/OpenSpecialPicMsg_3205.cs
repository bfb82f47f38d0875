using System.IO;

namespace Com.Net
{
/// <summary>
/// Decoded reply for code 3205 for opening a special picture.
/// </summary>
public class OpenSpecialPicMsg_3205 
{
	
	public byte pic_id = 0;
	
	public byte sc_result = 0;
	
	public OpenSpecialPicMsg_3205()
	 {
	}
	
	public OpenSpecialPicMsg_3205(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3205;
	}
	
	/// <summary>
	/// Two bytes: picture id, then result. Reading them in the other order would swap the values.
	/// </summary>
	public void Read(MemoryStream msdata)
	{
		pic_id = NetUtils.ReadUByte(msdata);
		sc_result = NetUtils.ReadUByte(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3205 : " + " pic_id = " + pic_id + " sc_result = " + sc_result);
		return result;
	}
	
	
}	
}
