/*
 * Represents message 1025, which carries no fields; constructing it from INetData only obtains the
 * stream, and ToString prints the label.
 */
using System.IO;

namespace Com.Net
{
	public class UploadTodayBestMsg_1025
	{
		public UploadTodayBestMsg_1025()
		{ 
		}

		public UploadTodayBestMsg_1025( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1025;
		}

		public void Read( MemoryStream msdata )
		{
		}

		public override string ToString()
		{
			return "Cmd.C_1025 : " ;
		}

	}
};
