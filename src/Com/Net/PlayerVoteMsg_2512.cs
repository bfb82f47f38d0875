/*
 * Decodes message 2512 into an unsigned byte sc_result followed by two unsigned integers,
 * sc_ballon and sc_candy. Read takes the three in this exact order, and ToString prints them the
 * same way.
 */
using System.IO;

namespace Com.Net
 {
	public class PlayerVoteMsg_2512
	{
		public byte sc_result = 0;
		public uint sc_ballon = 0;
		public uint sc_candy = 0;

		public PlayerVoteMsg_2512(){}

		public PlayerVoteMsg_2512(INetData data)
		{
			Read(data.GetMemoryStream());
		}

		public static int GetCode()
		{
			return 2512;
		}

		public void Read(MemoryStream msdata)
		{
			sc_result = NetUtils.ReadUByte(msdata);
			sc_ballon = NetUtils.ReadUInt(msdata);
			sc_candy = NetUtils.ReadUInt(msdata);
		}

		public override string ToString()
		{
			return "Cmd.C_2512 : " + " sc_result = " + sc_result + " sc_ballon = " + sc_ballon + " sc_candy = " + sc_candy;
		}
	}
}
