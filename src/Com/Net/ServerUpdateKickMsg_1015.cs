/*
 * Represents message 1015, which has no payload; Read consumes nothing, and ToString returns just
 * the code label.
 */
using System.IO;

namespace Com.Net
{
	public class ServerUpdateKickMsg_1015
	{
		public ServerUpdateKickMsg_1015()
		{ 
		}

		public ServerUpdateKickMsg_1015( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1015;
		}

		public void Read( MemoryStream msdata )
		{
		}

		public override string ToString()
		{
			return "Cmd.C_1015 : " ;
		}

	}
};
