/*
 * Represents message 1021, which carries no fields; Read is empty, and ToString prints only the
 * code label.
 */
using System.IO;

namespace Com.Net
{
	public class TellChangeServerSuccessMsg_1021
	{
		public TellChangeServerSuccessMsg_1021()
		{ 
		}

		public TellChangeServerSuccessMsg_1021( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1021;
		}

		public void Read( MemoryStream msdata )
		{
		}

		public override string ToString()
		{
			return "Cmd.C_1021 : " ;
		}

	}
};
