/*
 * Represents message 1018, which has no payload: the INetData constructor hands its stream to
 * Read, and Read takes no bytes from it.
 */
using System.IO;

namespace Com.Net
{
	public class AlterPlayerUpdateLogMsg_1018
	{
		public AlterPlayerUpdateLogMsg_1018()
		{ 
		}

		public AlterPlayerUpdateLogMsg_1018( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1018;
		}

		public void Read( MemoryStream msdata )
		{
		}

		public override string ToString()
		{
			return "Cmd.C_1018 : " ;
		}

	}
};
