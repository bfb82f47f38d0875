/*
 * Decodes message 1006, whose payload is one string stored in sc_md5key; the field holds an empty
 * string until Read runs.
 */
using System.IO;

namespace Com.Net
{
	public class SelectServerMsg_1006
	{
		public string sc_md5key = "" ;
		public SelectServerMsg_1006()
		{ 
		}

		public SelectServerMsg_1006( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1006;
		}

		public void Read( MemoryStream msdata )
		{
			sc_md5key = NetUtils.ReadString( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1006 :  sc_md5key = " + sc_md5key ;
		}

	}
};
