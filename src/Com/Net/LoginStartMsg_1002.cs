/*
 * Decodes message 1002 into a result byte, a fight name string, a UInt32 model value and three
 * strings for location, socket IP and socket port, read in that order.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class LoginStartMsg_1002
	{
		public Byte sc_result = 0;
		public string sc_fight_name = "" ;
		public UInt32 sc_fight_model = 0;
		public string sc_location = "" ;
		public string sc_socket_ip = "" ;
		/// <summary>
		/// The port is kept exactly as the string read from the stream; any numeric conversion is
		/// left to whoever uses the field.
		/// </summary>
		public string sc_socket_port = "" ;
		public LoginStartMsg_1002()
		{ 
		}

		public LoginStartMsg_1002( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1002;
		}

		/// <summary>
		/// The UInt32 model sits between two strings, so it is read only after the fight name
		/// string has been consumed.
		/// </summary>
		public void Read( MemoryStream msdata )
		{
			sc_result = NetUtils.ReadUByte( msdata );
			sc_fight_name = NetUtils.ReadString( msdata );
			sc_fight_model = NetUtils.ReadUInt( msdata );
			sc_location = NetUtils.ReadString( msdata );
			sc_socket_ip = NetUtils.ReadString( msdata );
			sc_socket_port = NetUtils.ReadString( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1002 :  sc_result = " + sc_result + " sc_fight_name = " + sc_fight_name + " sc_fight_model = " + sc_fight_model + " sc_location = " + sc_location + " sc_socket_ip = " + sc_socket_ip + " sc_socket_port = " + sc_socket_port ;
		}

	}
};
