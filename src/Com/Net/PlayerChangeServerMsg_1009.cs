/*
 * Decodes message 1009 into two strings, a server name and a key, followed by an unsigned type
 * byte.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class PlayerChangeServerMsg_1009
	{
		public string sc_server_name = "" ;
		public string sc_md5key = "" ;
		public Byte sc_type = 0;
		public PlayerChangeServerMsg_1009()
		{ 
		}

		public PlayerChangeServerMsg_1009( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1009;
		}

		/// <summary>
		/// Both strings come before the byte on the wire, so sc_type can only be read after both
		/// strings have been consumed.
		/// </summary>
		public void Read( MemoryStream msdata )
		{
			sc_server_name = NetUtils.ReadString( msdata );
			sc_md5key = NetUtils.ReadString( msdata );
			sc_type = NetUtils.ReadUByte( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1009 :  sc_server_name = " + sc_server_name + " sc_md5key = " + sc_md5key + " sc_type = " + sc_type ;
		}

	}
};
