/*
 * Represents message 1007 with an empty body; Read leaves the stream untouched and ToString prints
 * only the code label.
 */
using System.IO;

namespace Com.Net
{
	public class ChangeRunningModelMsg_1007
	{
		public ChangeRunningModelMsg_1007()
		{ 
		}

		public ChangeRunningModelMsg_1007( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1007;
		}

		public void Read( MemoryStream msdata )
		{
		}

		public override string ToString()
		{
			return "Cmd.C_1007 : " ;
		}

	}
};
