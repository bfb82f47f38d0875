/*
 * Decodes message 1116 as two unsigned bytes read in order into type and sc_result; each field
 * stays 0 until Read runs.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class ELOWarMatchMsg_1116
	{
		public Byte type = 0;
		public Byte sc_result = 0;
		public ELOWarMatchMsg_1116()
		{ 
		}

		public ELOWarMatchMsg_1116( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1116;
		}

		public void Read( MemoryStream msdata )
		{
			type = NetUtils.ReadUByte( msdata );
			sc_result = NetUtils.ReadUByte( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1116 :  type = " + type + " sc_result = " + sc_result ;
		}

	}
};
