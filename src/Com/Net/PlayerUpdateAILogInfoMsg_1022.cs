/*
 * Represents message 1022, which carries no fields; building it from INetData still fetches the
 * stream but reads nothing.
 */
using System.IO;

namespace Com.Net
{
	public class PlayerUpdateAILogInfoMsg_1022
	{
		public PlayerUpdateAILogInfoMsg_1022()
		{ 
		}

		public PlayerUpdateAILogInfoMsg_1022( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1022;
		}

		public void Read( MemoryStream msdata )
		{
		}

		public override string ToString()
		{
			return "Cmd.C_1022 : " ;
		}

	}
};
