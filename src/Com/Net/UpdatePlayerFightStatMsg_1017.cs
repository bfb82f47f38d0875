/*
 * Decodes message 1017, a single unsigned byte read into sc_flag; the field stays 0 until Read
 * runs on an incoming stream.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class UpdatePlayerFightStatMsg_1017
	{
		public Byte sc_flag = 0;
		public UpdatePlayerFightStatMsg_1017()
		{ 
		}

		public UpdatePlayerFightStatMsg_1017( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1017;
		}

		public void Read( MemoryStream msdata )
		{
			sc_flag = NetUtils.ReadUByte( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1017 :  sc_flag = " + sc_flag ;
		}

	}
};
