/*
 * Holds one player snake's full state as a network record and moves it to and from a MemoryStream.
 * Read and Write walk the same fixed field sequence: identity and cosmetic IDs first, then team
 * data, the two strings, pose and lengths, and finally the node list. PSnakeNode serializes that
 * node list with its own count prefix. ReadLoop and WriteLoop wrap the pair for a whole list,
 * writing a 16-bit count and then each snake in list order. Fields carry no tags, so a reader
 * finds each one only by its position, and both ends must keep this exact order.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Com.Net
{
    /// <summary>
    /// 玩家蛇身
    /// </summary>
	public class PSnake
	{
        /// <summary>
        /// 玩家ID
        /// </summary>
		public ushort id = 0;
        /// <summary>
        /// 皮肤ID
        /// </summary>
		public uint res_id = 0;
        /// <summary>
        /// 轮胎ID
        /// </summary>
		public uint tire_id = 0;
        /// <summary>
        /// 螺丝刀ID
        /// </summary>
		public uint sc_speed_id = 0;
        /// <summary>
        /// 翅膀ID，0表示没有
        /// </summary>
		public uint wing = 0;
        /// <summary>
        /// 成就ID
        /// </summary>
		public uint achieve_id = 0;
        /// <summary>
        /// 成就等级
        /// </summary>
		public byte achieve_lvl = 0;
        /// <summary>
        /// 队伍ID
        /// </summary>
		public byte team_id = 0;
        /// <summary>
        /// 队长标志
        /// </summary>
		public byte leader_flag = 0;
        /// <summary>
        /// 保护剩余时间
        /// </summary>
		public uint protect_sec = 0;
        /// <summary>
        /// 玩家名
        /// </summary>
		public string name = "";
        /// <summary>
        /// 玩家位置
        /// </summary>
		public string location = "";
        /// <summary>
        /// 表情
        /// </summary>
		public ushort face = 0;
        /// <summary>
        /// 状态
        /// </summary>
		public byte state = 0;
        /// <summary>
        ///  玩家头部坐标X
        /// </summary>
		public short x = 0;
        /// <summary>
        ///  玩家头部坐标Y
        /// </summary>
		public short y = 0;
        /// <summary>
        /// 长度
        /// </summary>
		public uint length = 0;
        /// <summary>
        /// 节点数
        /// </summary>
		public ushort real_length = 0;
        /// <summary>
        /// 当前节点数
        /// </summary>
		public ushort curr_length = 0;
        /// <summary>
        /// 节点结构
        /// </summary>
		public List<PSnakeNode> nodes = new List<PSnakeNode>();
	
        public PSnake(){}

		/// <summary>
		/// Consumes fields from the stream's current position in exactly the order Write emits
		/// them. Each call advances the stream, so swapping two lines shifts every later field.
		/// Every field is overwritten, so an instance can be reused for another record.
		/// </summary>
		public void Read(MemoryStream msdata)
		{
			id = NetUtils.ReadUShort(msdata);
			res_id = NetUtils.ReadUInt(msdata);
			tire_id = NetUtils.ReadUInt(msdata);
			sc_speed_id = NetUtils.ReadUInt(msdata);
			wing = NetUtils.ReadUInt(msdata);
			achieve_id = NetUtils.ReadUInt(msdata);
			achieve_lvl = NetUtils.ReadUByte(msdata);
			team_id = NetUtils.ReadUByte(msdata);
			leader_flag = NetUtils.ReadUByte(msdata);
			protect_sec = NetUtils.ReadUInt(msdata);
			name = NetUtils.ReadString(msdata);
			location = NetUtils.ReadString(msdata);
			face = NetUtils.ReadUShort(msdata);
			state = NetUtils.ReadUByte(msdata);
			x = NetUtils.ReadShort(msdata);
			y = NetUtils.ReadShort(msdata);
			length = NetUtils.ReadUInt(msdata);
			real_length = NetUtils.ReadUShort(msdata);
			curr_length = NetUtils.ReadUShort(msdata);
			// nodes is replaced by a fresh list, not appended to. For a stream holding a count of
			// 2 followed by (10,20) and (11,20), nodes ends up with those two points in that
			// order.
			nodes = PSnakeNode.ReadLoop(msdata);
		}

		/// <summary>
		/// Mirror of Read: any field added here needs the matching read at the same spot there, or
		/// every later field on the other side is misread.
		/// </summary>
		public void Write(MemoryStream msdata)
		{
			NetUtils.WriteUShort(msdata,id);
			NetUtils.WriteUInt(msdata,res_id);
			NetUtils.WriteUInt(msdata,tire_id);
			NetUtils.WriteUInt(msdata,sc_speed_id);
			NetUtils.WriteUInt(msdata,wing);
			NetUtils.WriteUInt(msdata,achieve_id);
			NetUtils.WriteUByte(msdata,achieve_lvl);
			NetUtils.WriteUByte(msdata,team_id);
			NetUtils.WriteUByte(msdata,leader_flag);
			NetUtils.WriteUInt(msdata,protect_sec);
			NetUtils.WriteString(msdata,name);
			NetUtils.WriteString(msdata,location);
			NetUtils.WriteUShort(msdata,face);
			NetUtils.WriteUByte(msdata,state);
			NetUtils.WriteShort(msdata,x);
			NetUtils.WriteShort(msdata,y);
			NetUtils.WriteUInt(msdata,length);
			NetUtils.WriteUShort(msdata,real_length);
			NetUtils.WriteUShort(msdata,curr_length);
			// The node list goes last and carries its own count. nodes must not be null, because
			// WriteLoop reads its Count.
			PSnakeNode.WriteLoop(msdata,nodes);
		}

		/// <summary>
		/// Reads a 16-bit count and then that many snakes back to back. A count of 0 yields an
		/// empty list and leaves the stream just past the prefix.
		/// </summary>
		public static List<PSnake> ReadLoop(MemoryStream msdata)
		{
			int count = NetUtils.ReadShort(msdata);
			var p = new List<PSnake>(count);
			for (int i = 0; i < count; i++)
			{
				var val = new PSnake();
				val.Read(msdata);
				p.Add(val);
			}
			return p;
		}
		/// <summary>
		/// The count goes first so ReadLoop knows how many records follow. p must not be null.
		/// </summary>
		public static void WriteLoop(MemoryStream msdata, List<PSnake> p)
		{
			NetUtils.WriteShort(msdata,(short)p.Count);
            for (int i = 0; i < p.Count; ++i) p[i].Write(msdata);
		}
	}
}
