/*
 * Decodes message 1019 into a tick value and a string, which Read takes from the payload stream in
 * that fixed order.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class BanPlayerLoginAlterMsg_1019
	{
		public UInt32 sc_last_tick = 0;
		public string sc_ban_season = "" ;
		public BanPlayerLoginAlterMsg_1019()
		{ 
		}

		public BanPlayerLoginAlterMsg_1019( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1019;
		}

		/// <summary>
		/// The UInt must be read before the string, because each call advances the same stream;
		/// swapping the calls would misalign both fields.
		/// </summary>
		public void Read( MemoryStream msdata )
		{
			sc_last_tick = NetUtils.ReadUInt( msdata );
			sc_ban_season = NetUtils.ReadString( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1019 :  sc_last_tick = " + sc_last_tick + " sc_ban_season = " + sc_ban_season ;
		}

	}
};
