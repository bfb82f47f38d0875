/*
 * Represents message 1024, which carries no fields; constructing it from INetData reads nothing
 * from the stream.
 */
using System.IO;

namespace Com.Net
{
	public class ClutterPushMsg_1024
	{
		public ClutterPushMsg_1024()
		{ 
		}

		public ClutterPushMsg_1024( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1024;
		}

		public void Read( MemoryStream msdata )
		{
		}

		public override string ToString()
		{
			return "Cmd.C_1024 : " ;
		}

	}
};
