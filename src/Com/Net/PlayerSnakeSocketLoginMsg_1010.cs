/*
 * Represents message 1010 with an empty payload; both constructors leave the object without state,
 * and ToString returns only the label.
 */
using System.IO;

namespace Com.Net
{
	public class PlayerSnakeSocketLoginMsg_1010
	{
		public PlayerSnakeSocketLoginMsg_1010()
		{ 
		}

		public PlayerSnakeSocketLoginMsg_1010( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1010;
		}

		public void Read( MemoryStream msdata )
		{
		}

		public override string ToString()
		{
			return "Cmd.C_1010 : " ;
		}

	}
};
