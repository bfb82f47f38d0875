/*
 * Decodes message 1008 into a 64-bit sender id, a type byte and three strings for name, HTTP
 * content and chat text, read in that order.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class PlayerChatMsg_1008
	{
		public UInt64 sc_pid = 0;
		public Byte type = 0;
		public string sc_name = "" ;
		public string http_content = "" ;
		public string chat_content = "" ;
		public PlayerChatMsg_1008()
		{ 
		}

		public PlayerChatMsg_1008( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1008;
		}

		/// <summary>
		/// The three strings are read back to back from one stream, so if one is misread, the ones
		/// after it start at the wrong offset.
		/// </summary>
		public void Read( MemoryStream msdata )
		{
			sc_pid = NetUtils.ReadULong( msdata );
			type = NetUtils.ReadUByte( msdata );
			sc_name = NetUtils.ReadString( msdata );
			http_content = NetUtils.ReadString( msdata );
			chat_content = NetUtils.ReadString( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1008 :  sc_pid = " + sc_pid + " type = " + type + " sc_name = " + sc_name + " http_content = " + http_content + " chat_content = " + chat_content ;
		}

	}
};
