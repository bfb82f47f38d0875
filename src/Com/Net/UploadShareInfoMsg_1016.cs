/*
 * Represents message 1016, which has no payload; Read takes nothing from the stream passed in.
 */
using System.IO;

namespace Com.Net
{
	public class UploadShareInfoMsg_1016
	{
		public UploadShareInfoMsg_1016()
		{ 
		}

		public UploadShareInfoMsg_1016( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1016;
		}

		public void Read( MemoryStream msdata )
		{
		}

		public override string ToString()
		{
			return "Cmd.C_1016 : " ;
		}

	}
};
