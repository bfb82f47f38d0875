/*
 * Sends messages 2500 through 2514. Each method appends its arguments, if it has any, to the
 * caller's stream with NetUtils writers, then passes the stream and its code to NetUtils.Send.
 * Most codes take no arguments, so the stream goes out exactly as the caller built it.
 */
using System;
using System.IO;

namespace Com.Net
{
	// 2500~2599
	public class StampModule_25 {
		public static void Send_2500( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2500 );
		}

		public static void Send_2501( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2501 );
		}

		public static void Send_2502( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2502 );
		}

		/// <summary>
		/// All four writes happen before Send, in the order target, stamp, count, content, so the
		/// 64-bit target leads the payload and the string ends it.
		/// </summary>
		public static void Send_2503( MemoryStream msdata,  UInt64 cs_target,  UInt32 cs_stamp,  UInt32 cs_stamp_cnt,  string cs_content ) {
			NetUtils.WriteULong( msdata, cs_target );
			NetUtils.WriteUInt( msdata, cs_stamp );
			NetUtils.WriteUInt( msdata, cs_stamp_cnt );
			NetUtils.WriteString( msdata, cs_content );
			NetUtils.Send( msdata, 2503 );
		}

		public static void Send_2504( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2504 );
		}

		public static void Send_2505( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2505 );
		}

		public static void Send_2506( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2506 );
		}

		public static void Send_2507( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2507 );
		}

		/// <summary>
		/// Only the stamp id is appended, as a UInt32, ahead of sending code 2508.
		/// </summary>
		public static void Send_2508( MemoryStream msdata,  UInt32 cs_stamp_id ) {
			NetUtils.WriteUInt( msdata, cs_stamp_id );
			NetUtils.Send( msdata, 2508 );
		}

		public static void Send_2509( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2509 );
		}

		public static void Send_2510( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2510 );
		}

		public static void Send_2511( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2511 );
		}

		/// <summary>
		/// cs_index is written as one unsigned byte, so it ranges from 0 to 255.
		/// </summary>
		public static void Send_2512( MemoryStream msdata,  Byte cs_index ) {
			NetUtils.WriteUByte( msdata, cs_index );
			NetUtils.Send( msdata, 2512 );
		}

		public static void Send_2513( MemoryStream msdata ) {
			NetUtils.Send( msdata, 2513 );
		}

		/// <summary>
		/// The exchange id goes out as a single UInt32 before code 2514 is sent.
		/// </summary>
		public static void Send_2514( MemoryStream msdata,  UInt32 cs_exchange_id ) {
			NetUtils.WriteUInt( msdata, cs_exchange_id );
			NetUtils.Send( msdata, 2514 );
		}

	}
	
};
