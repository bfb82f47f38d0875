/*
 * Builds and sends beauty-contest requests: each method appends its fields in argument order with
 * NetUtils writers, then calls NetUtils.Send with its command number, 3400 through 3406.
 */
using System;
using System.IO;

namespace Com.Net { 
	public class BeautyModule_34{	
		// 请求选美数据
		public static void Send_3400(MemoryStream msdata,Byte gender)
		{
			NetUtils.WriteUByte(msdata,gender);  // 性别

			NetUtils.Send(msdata, 3400);
		}
		
		// 请求报名
		public static void Send_3401(MemoryStream msdata)
		{

			NetUtils.Send(msdata, 3401);
		}
		
		// 查看选手
		public static void Send_3402(MemoryStream msdata,UInt64 pid)
		{
			NetUtils.WriteULong(msdata,pid);  // 玩家ID

			NetUtils.Send(msdata, 3402);
		}
		
		// 为自己投票
		public static void Send_3403(MemoryStream msdata,Byte flower_type,UInt32 num)
		{
			NetUtils.WriteUByte(msdata,flower_type);  // 玫瑰类型:1.玫瑰 2.满天星 3.百合

			NetUtils.WriteUInt(msdata,num);  // 玫瑰个数

			NetUtils.Send(msdata, 3403);
		}
		
		// 为选手投票
		public static void Send_3404(MemoryStream msdata,UInt64 pid,Byte flower_type,UInt32 num)
		{
			// The payload is 13 bytes: an 8-byte pid, a 1-byte flower type and a 4-byte count, so
			// reordering these calls changes the layout.
			NetUtils.WriteULong(msdata,pid);  // 选手ID

			NetUtils.WriteUByte(msdata,flower_type);  // 玫瑰类型:1.玫瑰 2.满天星 3.百合

			NetUtils.WriteUInt(msdata,num);  // 玫瑰个数

			NetUtils.Send(msdata, 3404);
		}
		
		// 玩家许愿
		public static void Send_3405(MemoryStream msdata,Byte index, Byte num)
		{
			// Both fields are single bytes, so index and num each range from 0 to 255.
			NetUtils.WriteUByte(msdata,index);  // 许愿的索引

			NetUtils.WriteUByte(msdata,num);  // 许愿的花数

			NetUtils.Send(msdata, 3405);
		}
		
		// 查询许愿记录
		public static void Send_3406(MemoryStream msdata)
		{

			NetUtils.Send(msdata, 3406);
		}
	}
}
