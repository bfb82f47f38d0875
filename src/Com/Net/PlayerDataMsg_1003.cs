/*
 * Decodes message 1003 into a player profile: a 64-bit id, account and name strings, a gender
 * byte, a location string, two UInt32 values and a UInt16 face number.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class PlayerDataMsg_1003
	{
		public UInt64 sc_pid = 0;
		//账号
		public string sc_account = "" ;
		//玩家名字
		public string sc_name = "" ;
		//男:0女:1
		public Byte sc_gender = 0;
		//城市
		public string sc_location = "" ;
		public UInt32 sc_res_id = 0;
		public UInt32 sc_len = 0;
		//1-50
		public UInt16 sc_face = 0;
		public PlayerDataMsg_1003()
		{ 
		}

		public PlayerDataMsg_1003( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1003;
		}

		/// <summary>
		/// The read order must follow the wire layout exactly: ULong, String, String, UByte,
		/// String, UInt, UInt, UShort, with each call advancing the shared stream.
		/// </summary>
		public void Read( MemoryStream msdata )
		{
			sc_pid = NetUtils.ReadULong( msdata );
			sc_account = NetUtils.ReadString( msdata );
			sc_name = NetUtils.ReadString( msdata );
			sc_gender = NetUtils.ReadUByte( msdata );
			sc_location = NetUtils.ReadString( msdata );
			sc_res_id = NetUtils.ReadUInt( msdata );
			sc_len = NetUtils.ReadUInt( msdata );
			sc_face = NetUtils.ReadUShort( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1003 :  sc_pid = " + sc_pid + " sc_account = " + sc_account + " sc_name = " + sc_name + " sc_gender = " + sc_gender + " sc_location = " + sc_location + " sc_res_id = " + sc_res_id + " sc_len = " + sc_len + " sc_face = " + sc_face ;
		}

	}
};
