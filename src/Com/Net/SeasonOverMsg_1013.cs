/*
 * Decodes message 1013 into a UInt16 season, a UInt32 score and a signed Int32, read in that
 * order.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class SeasonOverMsg_1013
	{
		//赛季号
		public UInt16 sc_season = 0;
		//玩家英雄season分数
		public UInt32 sc_score = 0;
		//最高水晶石
		public Int32 sc_ballon = 0;
		public SeasonOverMsg_1013()
		{ 
		}

		public SeasonOverMsg_1013( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1013;
		}

		/// <summary>
		/// sc_ballon is signed while sc_score is unsigned, so only the last field can come back
		/// negative.
		/// </summary>
		public void Read( MemoryStream msdata )
		{
			sc_season = NetUtils.ReadUShort( msdata );
			sc_score = NetUtils.ReadUInt( msdata );
			sc_ballon = NetUtils.ReadInt( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1013 :  sc_season = " + sc_season + " sc_score = " + sc_score + " sc_ballon = " + sc_ballon ;
		}

	}
};
