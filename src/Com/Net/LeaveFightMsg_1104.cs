/*
 * Decodes message 1104, whose payload is a single signed int stored in sc_result; unlike most
 * result fields here, it is read with ReadInt rather than ReadUByte.
 */
using System.IO;

namespace Com.Net
{
	public class LeaveFightMsg_1104
	{
		public int sc_result = 0;
		public LeaveFightMsg_1104()
		{ 
		}

		public LeaveFightMsg_1104( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1104;
		}

		public void Read( MemoryStream msdata )
		{
			sc_result = NetUtils.ReadInt( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1104 :  sc_result = " + sc_result ;
		}

	}
};
