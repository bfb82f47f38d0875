/*
 * Sends messages 1700 through 1714. Each method writes its typed arguments to the given stream in
 * parameter order, then calls NetUtils.Send with its code. Methods without parameters send the
 * stream unchanged.
 */
using System;
using System.IO;

namespace Com.Net
{
	// 1700~1799
	public class TeamModule_17 {
		public static void Send_1700( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1700 );
		}

		public static void Send_1701( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1701 );
		}

		/// <summary>
		/// The teamer id is written as a 64-bit unsigned value, the only payload of 1702.
		/// </summary>
		public static void Send_1702( MemoryStream msdata,  UInt64 cs_teamer_id ) {
			NetUtils.WriteULong( msdata, cs_teamer_id );
			NetUtils.Send( msdata, 1702 );
		}

		public static void Send_1703( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1703 );
		}

		public static void Send_1704( MemoryStream msdata,  UInt64 cs_pid ) {
			NetUtils.WriteULong( msdata, cs_pid );
			NetUtils.Send( msdata, 1704 );
		}

		public static void Send_1705( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1705 );
		}

		public static void Send_1706( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1706 );
		}

		/// <summary>
		/// Send_1707 writes a string, a UInt32, a byte and two 64-bit ids; the write order matches
		/// the parameter list and must not be rearranged.
		/// </summary>
		public static void Send_1707( MemoryStream msdata,  string cs_name,  UInt32 cs_model,  Byte cs_type,  UInt64 team_id,  UInt64 invite_pid ) {
			NetUtils.WriteString( msdata, cs_name );
			NetUtils.WriteUInt( msdata, cs_model );
			NetUtils.WriteUByte( msdata, cs_type );
			NetUtils.WriteULong( msdata, team_id );
			NetUtils.WriteULong( msdata, invite_pid );
			NetUtils.Send( msdata, 1707 );
		}

		/// <summary>
		/// Send_1708 keeps the name and team id fields of 1707 in the same relative order, without
		/// the model, type or inviter.
		/// </summary>
		public static void Send_1708( MemoryStream msdata,  string cs_name,  UInt64 team_id ) {
			NetUtils.WriteString( msdata, cs_name );
			NetUtils.WriteULong( msdata, team_id );
			NetUtils.Send( msdata, 1708 );
		}

		public static void Send_1709( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1709 );
		}

		public static void Send_1710( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1710 );
		}

		public static void Send_1711( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1711 );
		}

		/// <summary>
		/// The type byte goes out before the 64-bit player id, so the payload starts with one byte.
		/// </summary>
		public static void Send_1712( MemoryStream msdata,  Byte cs_type,  UInt64 cs_pid ) {
			NetUtils.WriteUByte( msdata, cs_type );
			NetUtils.WriteULong( msdata, cs_pid );
			NetUtils.Send( msdata, 1712 );
		}

		public static void Send_1713( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1713 );
		}

		public static void Send_1714( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1714 );
		}

	}
	
};
