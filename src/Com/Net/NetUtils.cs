/*
 * Encodes and decodes the binary message fields for the network protocol and routes outgoing
 * messages to sockets held by World. Reads take a MemoryStream positioned at a field, pull bytes
 * straight from its underlying buffer with BitConverter and advance Position by the field size, so
 * fields must be read in the exact order they were written. Writes append to the stream in
 * BitConverter byte order, and strings and lists carry a 16-bit signed length or count prefix
 * ahead of their items. Module classes fill a stream with these writers and pass it with a command
 * number to Send, Send1 or Send2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Com.Net {
	public class NetUtils
	{
		/// <summary>
		/// Scratch buffer holding the UTF-8 bytes of the string most recently encoded by
		/// WriteString; it is replaced on every call and shared by all callers.
		/// </summary>
		private static byte[] nowData;
		/// <summary>
		/// Two-byte buffer holding the command header copied by GetCmd; a new array is assigned on
		/// each call.
		/// </summary>
		private static byte[] receiveFramNum;

		/// <summary>
		/// The constructor is protected and every member is static, so an instance can only be
		/// created through a subclass.
		/// </summary>
		protected NetUtils ()
		{
		}
		/// <summary>
		/// Returns the command number from the first two bytes of a received body, decoded by
		/// Byte2Int as a signed 16-bit value; for bytes E8 03 on a little-endian host the result is
		/// 1000, matching C_1000. The body must hold at least two bytes, or Array.Copy throws.
		/// </summary>
		public static int GetCmd(Byte[] bodyBuffer){
			
			receiveFramNum = new byte[2];
			Array.Copy (bodyBuffer, 0, receiveFramNum, 0, receiveFramNum.Length);
			int c = Byte2Int (receiveFramNum);

			return c;
		}


#region 发送协议
		/// <summary>
		/// Sends on World.socket, the route used by the module classes; commands are passed as
		/// Int16, so each constant sent must fit in 16 bits.
		/// </summary>
		public static void Send(System.IO.MemoryStream msdata, Int16 cmd)
		{
			World.socket.Send(msdata, cmd);
		}

		/// <summary>
		/// Prefers World.fightSocket; when it reports not connected, an error naming the command is
		/// logged and the same stream is sent on World.socket instead, so the message still goes
		/// out.
		/// </summary>
		public static void Send1(System.IO.MemoryStream msdata, Int16 cmd)
		{
            if (World.fightSocket.IsConnected())
            {
                World.fightSocket.Send(msdata, cmd);
            }
            else
            {
                OutLog.Error(null, "fight socket is net connect! cmd=" + cmd);
                World.socket.Send(msdata, cmd);
            }
		}

		/// <summary>
		/// Sends on World.watchSocket without the connection check that Send1 makes.
		/// </summary>
		public static void Send2(System.IO.MemoryStream msdata, Int16 cmd)
		{
			World.watchSocket.Send(msdata, cmd);
		}

		private static bool IsFightCmd(Int16 cmd)
		{
			// True only for C_1010.
			return cmd == (Int16)Cmd.C_1010;
		}

		private static bool IsWatchCmd(Int16 cmd)
		{
			// True for commands 1810 through 1899: 1811 and 1828 match, while 1801 and 1900 do
			// not.
			return cmd >= 1810 && cmd < (Int16)Cmd.C_1900;
		}
#endregion
		
#region 基础类型的编码解码
        public static int Byte2Int(byte[] data, int startIndex = 0)
        {
            // Reads two bytes from startIndex as a signed 16-bit value and then widens it, so the
            // sign carries over: FF FF gives -1, not 65535.
            return (Int16)BitConverter.ToInt16(data, startIndex);
        }

        public static UInt16 Byte2UShort(byte[] data)
        {
            // Unsigned counterpart of Byte2Int that always reads from index 0: FF FF gives 65535.
            return BitConverter.ToUInt16(data, 0);
        }

        public static byte[] Number2Bytes(int src, int len)
        {
            // Splits src into len bytes, lowest first, by taking src % 256 and then dividing by
            // 256: src 300 with len 2 gives 44 and then 1. Bytes past the magnitude of src stay 0,
            // and bits beyond len bytes are dropped.
            byte[] nums = new byte[len];
            for (Int16 i = 0; i < len; i++)
            {
                int tmp = src % 256;

                nums[i] = (byte)(tmp & 0xff);
                src /= 256;
            }
            return nums;
        }


        private static void ReadStream(MemoryStream oldStream, uint offset)
        {
            // Every reader calls this after decoding, so the next read starts at the following
            // field.
            oldStream.Position += offset;
        }

        public static SByte ReadByte(MemoryStream data)
        {
            // Reads the byte at Position and reinterprets it as signed, so 0xFF returns -1.
            SByte tmpvalue = (SByte)(data.GetBuffer())[data.Position];

            ReadStream(data, 1);

            return tmpvalue;
        }

        public static Byte ReadUByte(MemoryStream data)
        {
            // The value comes from GetBuffer, so the stream must have been created with a publicly
            // visible buffer, or GetBuffer throws.
            Byte tmpvalue = (data.GetBuffer())[data.Position];

            ReadStream(data, 1);

            return tmpvalue;
        }
        public static Int16 ReadShort(MemoryStream data)
        {
            byte[] nums = data.GetBuffer();
            // Decodes two bytes at Position in BitConverter order and advances by 2. This reader
            // also supplies the length and count prefix for ReadString and for every ReadLoop
            // method.
            Int16 tmpvalue = BitConverter.ToInt16(nums, (int)data.Position);

            ReadStream(data, sizeof(Int16));

            return tmpvalue;

        }

        public static UInt16 ReadUShort(MemoryStream data)
        {
            byte[] nums = data.GetBuffer();
            UInt16 tmpvalue = BitConverter.ToUInt16(nums, (int)data.Position);

            ReadStream(data, sizeof(UInt16));

            return tmpvalue;

        }

        public static Int32 ReadInt(MemoryStream data)
        {
            byte[] nums = data.GetBuffer();
            // Reads four bytes at Position as a signed value and advances by 4.
            Int32 tmpvalue = (Int32)BitConverter.ToInt32(nums, (int)data.Position);

            ReadStream(data, sizeof(Int32));

            return tmpvalue;
        }

        public static UInt32 ReadUInt(MemoryStream data)
        {
            byte[] nums = data.GetBuffer();
            UInt32 tmpvalue = BitConverter.ToUInt32(nums, (int)data.Position);
            ReadStream(data, sizeof(UInt32));
            return tmpvalue;
        }

        public static UInt64 ReadULong(MemoryStream data)
        {
            byte[] nums = data.GetBuffer();
            // Reads eight bytes at Position and advances by 8, pairing with WriteULong, which the
            // modules use for IDs.
            UInt64 tmpvalue = BitConverter.ToUInt64(nums, (int)data.Position);

            ReadStream(data, sizeof(UInt64));

            return tmpvalue;
        }

        public static String ReadString(MemoryStream data)
        {
            Int32 subLen = 0;
            // A 16-bit length n comes first, then n bytes decoded as UTF-8 and skipped: the bytes
            // 02 00 61 62 on a little-endian host give "ab" and move Position by 4. A length of 0
            // yields an empty string.
            subLen = NetUtils.ReadShort(data);

            // n counts bytes, not characters, so a multi-byte UTF-8 character consumes several of
            // them.
            String tmpvalue = Encoding.UTF8.GetString(data.GetBuffer(), (int)data.Position, (int)subLen);

            ReadStream(data, (uint)subLen);

            return tmpvalue;
        }

        public static Boolean ReadBool(MemoryStream data)
        {

            Byte tmpvalue = NetUtils.ReadUByte(data);

            // Any nonzero byte reads as true; only 0 reads as false.
            return tmpvalue > 0;
        }

        /***********readLoop**********/
        public static void ReadLoopBool(MemoryStream data, List<Boolean> _list)
        {
            // These appending variants read a 16-bit count, then that many elements into the
            // caller's list without clearing it, so existing entries stay ahead of the new ones. A
            // count of 0 leaves the list unchanged.
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);
            for (Int32 i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadBool(data));
            }
        }

        public static void ReadLoopUByte(MemoryStream data, List<Byte> _list)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);
            for (Int32 i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadUByte(data));
            }
        }

        public static void ReadLoopByte(MemoryStream data, List<SByte> _list)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);
            for (Int32 i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadByte(data));
            }
        }

        public static void ReadLoopUShort(MemoryStream data, List<UInt16> _list)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);
            for (Int32 i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadUShort(data));
            }
        }

        public static void ReadLoopShort(MemoryStream data, List<Int16> _list)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);
            for (Int32 i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadShort(data));
            }
        }

        public static void ReadLoopUInt(MemoryStream data, List<UInt32> _list)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);
            for (Int32 i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadUInt(data));
            }
        }

        public static void ReadLoopULong(MemoryStream data, List<UInt64> _list)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);
            for (Int32 i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadULong(data));
            }
        }

        public static void ReadLoopInt(MemoryStream data, List<Int32> _list)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);
            for (Int32 i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadInt(data));
            }
        }

        public static void ReadLoopString(MemoryStream data, List<String> _list)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);
            for (Int32 i = 0; i < subLen; i++)
            {
                // Each element carries its own length prefix, as read by ReadString.
                _list.Add(NetUtils.ReadString(data));
            }
        }



        public static List<Boolean> ReadLoopBool(MemoryStream data)
        {
            Int32 subLen = 0;
            // These returning variants use the same wire layout as the appending ones but build a
            // fresh list presized to the count.
            subLen = NetUtils.ReadShort(data);

            List<Boolean> _list = new List<Boolean>(subLen);
            for (int i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadBool(data));
            }

            return _list;
        }

        public static List<Byte> ReadLoopUByte(MemoryStream data)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);

            List<Byte> _list = new List<Byte>(subLen);
            for (int i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadUByte(data));
            }

            return _list;
        }

        public static List<SByte> ReadLoopByte(MemoryStream data)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);

            List<SByte> _list = new List<SByte>(subLen);
            for (int i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadByte(data));
            }

            return _list;
        }

        public static List<UInt16> ReadLoopUShort(MemoryStream data)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);

            List<UInt16> _list = new List<UInt16>(subLen);
            for (int i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadUShort(data));
            }

            return _list;
        }

        public static List<Int16> ReadLoopShort(MemoryStream data)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);

            List<Int16> _list = new List<Int16>(subLen);
            for (int i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadShort(data));
            }

            return _list;
        }

        public static List<UInt32> ReadLoopUInt(MemoryStream data)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);

            List<UInt32> _list = new List<UInt32>(subLen);
            for (int i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadUInt(data));
            }

            return _list;
        }

        public static List<UInt64> ReadLoopULong(MemoryStream data)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);

            List<UInt64> _list = new List<UInt64>(subLen);
            for (int i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadULong(data));
            }

            return _list;
        }

        public static List<Int32> ReadLoopInt(MemoryStream data)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);

            List<Int32> _list = new List<Int32>(subLen);
            for (int i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadInt(data));
            }

            return _list;
        }

        public static List<String> ReadLoopString(MemoryStream data)
        {
            Int32 subLen = 0;
            subLen = NetUtils.ReadShort(data);

            List<String> _list = new List<String>(subLen);
            for (int i = 0; i < subLen; i++)
            {
                _list.Add(NetUtils.ReadString(data));
            }

            return _list;
        }



        public static void WriteByte(MemoryStream data, SByte tmpvalue)
        {
            byte[] nums = new byte[sizeof(byte)];
            // Writes the two's-complement byte of an SByte: -1 becomes 0xFF, which ReadByte turns
            // back into -1.
            nums[0] = (byte)tmpvalue;
            data.Write(nums, 0, sizeof(byte));
        }

        public static void WriteUByte(MemoryStream data, Byte tmpvalue)
        {
            // Encodes the byte as an Int16 and writes only the first of its two bytes; on a
            // little-endian host that first byte is the value itself.
            data.Write(BitConverter.GetBytes((Int16)tmpvalue), 0, 1);
        }

        public static void WriteShort(MemoryStream data, Int16 tmpvalue)
        {
            // Writes two bytes in BitConverter order, the same order ReadShort decodes.
            data.Write(BitConverter.GetBytes(tmpvalue), 0, 2);
        }

        public static void WriteUShort(MemoryStream data, UInt16 tmpvalue)
        {
            data.Write(BitConverter.GetBytes(tmpvalue), 0, 2);
        }

        public static void WriteInt(MemoryStream data, Int32 tmpvalue)
        {
            data.Write(BitConverter.GetBytes(tmpvalue), 0, 4);
        }

        public static void WriteUInt(MemoryStream data, UInt32 tmpvalue)
        {
            data.Write(BitConverter.GetBytes(tmpvalue), 0, 4);
        }

        public static void WriteULong(MemoryStream data, UInt64 tmpvalue)
        {
            data.Write(BitConverter.GetBytes(tmpvalue), 0, 8);
        }


        public static void WriteBool(MemoryStream data, Boolean tmpvalue)
        {
            // true writes 1 and false writes 0, which ReadBool maps back.
            Byte num = (byte)(tmpvalue ? 1 : 0);
            NetUtils.WriteUByte(data, num);
        }

        public static void writeLoopBool(MemoryStream data, List<Boolean> list)
        {
            // The list writers mirror the readers: a 16-bit signed count taken from
            // (Int16)list.Count, then each element written by its scalar writer.
            NetUtils.WriteShort(data, (Int16)(list.Count));
            for (int i = 0; i < list.Count; i++)
            {
                NetUtils.WriteBool(data, list[i]);
            }

        }

        public static void WriteLoopUByte(MemoryStream data, List<Byte> list)
        {
            NetUtils.WriteShort(data, (Int16)(list.Count));
            for (int i = 0; i < list.Count; i++)
            {
                NetUtils.WriteUByte(data, list[i]);
            }
        }

        public static void WriteLoopByte(MemoryStream data, List<SByte> list)
        {

            NetUtils.WriteShort(data, (Int16)(list.Count));
            for (int i = 0; i < list.Count; i++)
            {
                NetUtils.WriteByte(data, list[i]);
            }
        }

        public static void WriteLoopUShort(MemoryStream data, List<UInt16> list)
        {
            NetUtils.WriteShort(data, (Int16)(list.Count));
            for (int i = 0; i < list.Count; i++)
            {
                NetUtils.WriteUShort(data, list[i]);
            }
        }

        public static void WriteLoopShort(MemoryStream data, List<Int16> list)
        {
            NetUtils.WriteShort(data, (Int16)(list.Count));
            for (int i = 0; i < list.Count; i++)
            {
                NetUtils.WriteShort(data, list[i]);
            }
        }

        public static void WriteLoopUInt(MemoryStream data, List<UInt32> list)
        {

            // A null list is written as count 0, so the reader gets an empty list; WriteLoopULong
            // does the same.
            if (list == null)
            {
                NetUtils.WriteShort(data, 0);
            }
            else
            {
                NetUtils.WriteShort(data, (Int16)(list.Count));
                for (int i = 0; i < list.Count; i++)
                {
                    NetUtils.WriteUInt(data, list[i]);
                }
            }
        }

        public static void WriteLoopInt(MemoryStream data, List<Int32> list)
        {
            NetUtils.WriteShort(data, (Int16)(list.Count));
            for (int i = 0; i < list.Count; i++)
            {
                NetUtils.WriteInt(data, list[i]);
            }
        }

        public static void WriteLoopULong(MemoryStream data, List<UInt64> list)
        {
            if (list == null)
            {
                NetUtils.WriteShort(data, 0);
            }
            else
            {
                NetUtils.WriteShort(data, (Int16)(list.Count));
                for (int i = 0; i < list.Count; i++)
                {
                    NetUtils.WriteULong(data, list[i]);
                }
            }
        }

        public static void WriteLoopString(MemoryStream data, List<String> list)
        {
            NetUtils.WriteShort(data, (Int16)(list.Count));
            for (int i = 0; i < list.Count; i++)
            {
                // Each string gets its own length prefix through WriteString.
                NetUtils.WriteString(data, list[i]);
            }
        }

        public static void WriteString(MemoryStream data, String _src)
        {
            // The bytes are staged in a temporary stream and copied out using its Length, since
            // GetBuffer can return more bytes than were written.
            MemoryStream temp = new MemoryStream();
            nowData = new byte[0];
            // Null and empty both leave nowData empty, so the string is sent as length 0 with no
            // bytes, and ReadString returns an empty string for either case.
            if (!String.IsNullOrEmpty(_src))
            {
                nowData = Encoding.UTF8.GetBytes(_src);
            }

            temp.Write(nowData, 0, nowData.Length);

            // The prefix counts UTF-8 bytes, not characters, to match how ReadString consumes
            // them: "ab" is written as 02 00 61 62 on a little-endian host.
            NetUtils.WriteShort(data, (Int16)(nowData.Length));

            data.Write(temp.GetBuffer(), 0, (int)temp.Length);
        }
#endregion

	}
}
