/*
 * Sends messages 1801 through 1828, writing each method's arguments to the caller's stream in
 * parameter order before sending. Codes 1801 to 1805, 1823, 1825 and 1828 go through
 * NetUtils.Send, while the other codes from 1811 on use NetUtils.Send2, so the sender is fixed per
 * code. No method reads anything back.
 */
using System;
using System.IO;

namespace Com.Net
{
	// 1800~1899
	public class WatchModule_18 {
		/// <summary>
		/// Both bytes, type then cs_focus, are unsigned, so each ranges from 0 to 255.
		/// </summary>
		public static void Send_1801( MemoryStream msdata,  Byte type,  Byte cs_focus ) {
			NetUtils.WriteUByte( msdata, type );
			NetUtils.WriteUByte( msdata, cs_focus );
			NetUtils.Send( msdata, 1801 );
		}

		/// <summary>
		/// The room id is written as a string before the 64-bit player id.
		/// </summary>
		public static void Send_1802( MemoryStream msdata,  string cs_roomid,  UInt64 cs_pid ) {
			NetUtils.WriteString( msdata, cs_roomid );
			NetUtils.WriteULong( msdata, cs_pid );
			NetUtils.Send( msdata, 1802 );
		}

		public static void Send_1803( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1803 );
		}

		public static void Send_1804( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1804 );
		}

		public static void Send_1805( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1805 );
		}

		////////////////////////  以下命令天梯观战使用 ///////////////////////////
		public static void Send_1811( MemoryStream msdata,  string cs_roomid,  UInt64 cs_pid,  UInt64 cs_mypid ) {
			// Send_1811 extends the layout of 1802 with a second 64-bit id, cs_mypid, and sends
			// through Send2 rather than Send.
			NetUtils.WriteString( msdata, cs_roomid );
			NetUtils.WriteULong( msdata, cs_pid );
			NetUtils.WriteULong( msdata, cs_mypid );
			NetUtils.Send2( msdata, 1811 );
		}

		public static void Send_1812( MemoryStream msdata,  string cs_roomid ) {
			NetUtils.WriteString( msdata, cs_roomid );
			NetUtils.Send2( msdata, 1812 );
		}

		public static void Send_1813( MemoryStream msdata,  UInt64 cs_pid ) {
			NetUtils.WriteULong( msdata, cs_pid );
			NetUtils.Send2( msdata, 1813 );
		}

		public static void Send_1814( MemoryStream msdata ) {
			NetUtils.Send2( msdata, 1814 );
		}

		public static void Send_1815( MemoryStream msdata ) {
			NetUtils.Send2( msdata, 1815 );
		}

		/// <summary>
		/// The message type byte and the UInt32 id come before the text, so the string is last on
		/// the wire.
		/// </summary>
		public static void Send_1816( MemoryStream msdata,  Byte cs_msgtype,  UInt32 cs_msgid,  string cs_message ) {
			NetUtils.WriteUByte( msdata, cs_msgtype );
			NetUtils.WriteUInt( msdata, cs_msgid );
			NetUtils.WriteString( msdata, cs_message );
			NetUtils.Send2( msdata, 1816 );
		}

		public static void Send_1817( MemoryStream msdata ) {
			NetUtils.Send2( msdata, 1817 );
		}

		/// <summary>
		/// The coordinates are signed 16-bit values, so positions range from -32768 to 32767, while
		/// the radius is an unsigned 32-bit value.
		/// </summary>
		public static void Send_1818( MemoryStream msdata,  string cs_roomid,  UInt64 cs_mypid,  Int16 cs_x,  Int16 cs_y,  UInt32 cs_radius ) {
			NetUtils.WriteString( msdata, cs_roomid );
			NetUtils.WriteULong( msdata, cs_mypid );
			NetUtils.WriteShort( msdata, cs_x );
			NetUtils.WriteShort( msdata, cs_y );
			NetUtils.WriteUInt( msdata, cs_radius );
			NetUtils.Send2( msdata, 1818 );
		}

		public static void Send_1819( MemoryStream msdata ) {
			NetUtils.Send2( msdata, 1819 );
		}

		/// <summary>
		/// Unlike 1818, this variant sends x and y as unsigned 32-bit values and omits the room and
		/// player ids.
		/// </summary>
		public static void Send_1820( MemoryStream msdata,  UInt32 cs_x,  UInt32 cs_y,  UInt32 cs_radius ) {
			NetUtils.WriteUInt( msdata, cs_x );
			NetUtils.WriteUInt( msdata, cs_y );
			NetUtils.WriteUInt( msdata, cs_radius );
			NetUtils.Send2( msdata, 1820 );
		}

		public static void Send_1821( MemoryStream msdata ) {
			NetUtils.Send2( msdata, 1821 );
		}

		public static void Send_1822( MemoryStream msdata ) {
			NetUtils.Send2( msdata, 1822 );
		}

		/// <summary>
		/// 1823, 1825 and 1828 call Send rather than Send2 even though they sit among the Send2
		/// codes; keep each code paired with its current sender.
		/// </summary>
		public static void Send_1823( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1823 );
		}

		public static void Send_1824( MemoryStream msdata ) {
			NetUtils.Send2( msdata, 1824 );
		}

		public static void Send_1825( MemoryStream msdata,  UInt64 pid ) {
			NetUtils.WriteULong( msdata, pid );
			NetUtils.Send( msdata, 1825 );
		}

		public static void Send_1826( MemoryStream msdata ) {
			NetUtils.Send2( msdata, 1826 );
		}

		public static void Send_1827( MemoryStream msdata,  UInt32 id ) {
			NetUtils.WriteUInt( msdata, id );
			NetUtils.Send2( msdata, 1827 );
		}

		public static void Send_1828( MemoryStream msdata ) {
			NetUtils.Send( msdata, 1828 );
		}

	}
	
};
