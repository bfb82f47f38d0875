/*
 * Decodes message 1023, whose whole payload is one unsigned byte read into sc_remain_num, so the
 * value is limited to 0 through 255.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class ChatRemainDayFreeNumMsg_1023
	{
		public Byte sc_remain_num = 0;
		public ChatRemainDayFreeNumMsg_1023()
		{ 
		}

		public ChatRemainDayFreeNumMsg_1023( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1023;
		}

		public void Read( MemoryStream msdata )
		{
			sc_remain_num = NetUtils.ReadUByte( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1023 :  sc_remain_num = " + sc_remain_num ;
		}

	}
};
