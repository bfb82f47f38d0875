/*
 * Decodes message 1014, whose entire payload is one string stored in cache_data; the field holds
 * an empty string until Read fills it.
 */
using System.IO;

namespace Com.Net
{
	public class MessageCacheMsg_1014
	{
		public string cache_data = "" ;
		public MessageCacheMsg_1014()
		{ 
		}

		public MessageCacheMsg_1014( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1014;
		}

		public void Read( MemoryStream msdata )
		{
			cache_data = NetUtils.ReadString( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1014 :  cache_data = " + cache_data ;
		}

	}
};
