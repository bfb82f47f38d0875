/*
 * Decodes message 1000 into a 64-bit id, two unsigned bytes, a role name string and a final game
 * line byte, read in that wire order.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class LoginLoginMsg_1000
	{
		public UInt64 sc_pid = 0;
		public Byte sc_result = 0;
		public Byte sc_createrole = 0;
		//name
		public string sc_rolename = "" ;
		public Byte sc_game_line = 0;
		public LoginLoginMsg_1000()
		{ 
		}

		public LoginLoginMsg_1000( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1000;
		}

		/// <summary>
		/// Each call advances the same stream, so the sequence ULong, UByte, UByte, String, UByte
		/// must match the sender exactly or later fields take the wrong bytes.
		/// </summary>
		public void Read( MemoryStream msdata )
		{
			sc_pid = NetUtils.ReadULong( msdata );
			sc_result = NetUtils.ReadUByte( msdata );
			sc_createrole = NetUtils.ReadUByte( msdata );
			sc_rolename = NetUtils.ReadString( msdata );
			sc_game_line = NetUtils.ReadUByte( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1000 :  sc_pid = " + sc_pid + " sc_result = " + sc_result + " sc_createrole = " + sc_createrole + " sc_rolename = " + sc_rolename + " sc_game_line = " + sc_game_line ;
		}

	}
};
