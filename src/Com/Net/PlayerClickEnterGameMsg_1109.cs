/*
 * Decodes message 1109, whose result is a full unsigned 32-bit value rather than the single byte
 * that most result fields here use.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class PlayerClickEnterGameMsg_1109
	{
		public UInt32 sc_result = 0;
		public PlayerClickEnterGameMsg_1109()
		{ 
		}

		public PlayerClickEnterGameMsg_1109( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1109;
		}

		public void Read( MemoryStream msdata )
		{
			sc_result = NetUtils.ReadUInt( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1109 :  sc_result = " + sc_result ;
		}

	}
};
