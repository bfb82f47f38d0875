/*
 * Decodes message 1713, whose whole body is one unsigned byte stored in sc_apply_num.
 */
using System.IO;


namespace Com.Net
{
	public class ApplyJoinSimpleInfoMsg_1713
	{
		public byte sc_apply_num = 0;
		
		
		public ApplyJoinSimpleInfoMsg_1713()
		{
		}
		
		public ApplyJoinSimpleInfoMsg_1713(INetData data)
		{
			Read(data.GetMemoryStream());
		}
		
		public static int GetCode()
		{
			return 1713;
		}
		
		public void Read(MemoryStream msdata)
		{
			// Because it is a byte, the count can be at most 255.
			sc_apply_num = NetUtils.ReadUByte(msdata);
		}
		
		public override string ToString()
		{
			return string.Format("Cmd.C_1713 :  sc_apply_num = " + sc_apply_num);
		}
	}
}
