/*
 * Decodes message 1117 as two unsigned bytes, type then sc_result, with the same layout as message
 * 1116 field for field.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class ELOWarCancelMatchMsg_1117
	{
		public Byte type = 0;
		public Byte sc_result = 0;
		public ELOWarCancelMatchMsg_1117()
		{ 
		}

		public ELOWarCancelMatchMsg_1117( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1117;
		}

		/// <summary>
		/// The order is fixed: the first byte read becomes type and the second becomes sc_result.
		/// </summary>
		public void Read( MemoryStream msdata )
		{
			type = NetUtils.ReadUByte( msdata );
			sc_result = NetUtils.ReadUByte( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1117 :  type = " + type + " sc_result = " + sc_result ;
		}

	}
};
