/*
 * Decodes message 1100, a single signed byte read with ReadByte into sc_waiting, so its range is
 * -128 through 127 rather than 0 through 255.
 */
using System.IO;

namespace Com.Net
{
	public class MatchStartMsg_1100
	{
		public sbyte sc_waiting = 0;
		public MatchStartMsg_1100()
		{ 
		}

		public MatchStartMsg_1100( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1100;
		}

		public void Read( MemoryStream msdata )
		{
			sc_waiting = NetUtils.ReadByte( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1100 :  sc_waiting = " + sc_waiting ;
		}

	}
};
