/*
 * Represents message 1012, which has no body; Read is empty, so the message's arrival is its only
 * content.
 */
using System.IO;

namespace Com.Net
{
	public class OtherLoginAlterMsg_1012
	{
		public OtherLoginAlterMsg_1012()
		{ 
		}

		public OtherLoginAlterMsg_1012( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1012;
		}

		public void Read( MemoryStream msdata )
		{
		}

		public override string ToString()
		{
			return "Cmd.C_1012 : " ;
		}

	}
};
