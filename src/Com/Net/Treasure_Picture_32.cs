/*
 * Sends messages 3200 through 3206, writing any byte arguments to the caller's stream before
 * handing it to NetUtils.Send with the code.
 */
using System;
using System.IO;

namespace Com.Net
{
	// 3200~3299
	public class Treasure_Picture_32 {
		public static void Send_3200( MemoryStream msdata ) {
			NetUtils.Send( msdata, 3200 );
		}

		public static void Send_3201( MemoryStream msdata ) {
			NetUtils.Send( msdata, 3201 );
		}

		public static void Send_3202( MemoryStream msdata ) {
			NetUtils.Send( msdata, 3202 );
		}

		/// <summary>
		/// The operation type byte is written before the picture index, and each byte limits its
		/// value to 0 through 255.
		/// </summary>
		public static void Send_3203( MemoryStream msdata,  Byte op_type,  Byte pic_index ) {
			NetUtils.WriteUByte( msdata, op_type );
			NetUtils.WriteUByte( msdata, pic_index );
			NetUtils.Send( msdata, 3203 );
		}

		public static void Send_3204( MemoryStream msdata,  Byte pic_index ) {
			NetUtils.WriteUByte( msdata, pic_index );
			NetUtils.Send( msdata, 3204 );
		}

		/// <summary>
		/// 3205 and 3206 share the same one-byte layout and differ only in the code passed to Send.
		/// </summary>
		public static void Send_3205( MemoryStream msdata,  Byte pic_id ) {
			NetUtils.WriteUByte( msdata, pic_id );
			NetUtils.Send( msdata, 3205 );
		}

		public static void Send_3206( MemoryStream msdata,  Byte pic_id ) {
			NetUtils.WriteUByte( msdata, pic_id );
			NetUtils.Send( msdata, 3206 );
		}

	}
	
};
