/*
 * Decodes message 1005 into a signed result byte followed by a socket IP and port, both kept as
 * strings.
 */
using System.IO;

namespace Com.Net
{
	public class ReconnectMsg_1005
	{
		public sbyte sc_result = 0;
		public string sc_socket_ip = "" ;
		public string sc_socket_port = "" ;
		public ReconnectMsg_1005()
		{ 
		}

		public ReconnectMsg_1005( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1005;
		}

		/// <summary>
		/// sc_result uses ReadByte, so it is signed and can hold negative values such as -1, unlike
		/// the unsigned result bytes elsewhere.
		/// </summary>
		public void Read( MemoryStream msdata )
		{
			sc_result = NetUtils.ReadByte( msdata );
			sc_socket_ip = NetUtils.ReadString( msdata );
			sc_socket_port = NetUtils.ReadString( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1005 :  sc_result = " + sc_result + " sc_socket_ip = " + sc_socket_ip + " sc_socket_port = " + sc_socket_port ;
		}

	}
};
