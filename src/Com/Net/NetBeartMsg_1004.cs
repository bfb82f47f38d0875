/*
 * Decodes message 1004, which carries one unsigned 64-bit value read into sc_server_ms; ToString
 * prints it in a debug line labelled Cmd.C_1004.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class NetBeartMsg_1004
	{
		public UInt64 sc_server_ms = 0;
		public NetBeartMsg_1004()
		{ 
		}

		public NetBeartMsg_1004( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1004;
		}

		public void Read( MemoryStream msdata )
		{
			sc_server_ms = NetUtils.ReadULong( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1004 :  sc_server_ms = " + sc_server_ms ;
		}

	}
};
