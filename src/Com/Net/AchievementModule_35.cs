/*
 * Sends achievement requests: each method appends its arguments with NetUtils writers, such as an
 * 8-byte role ID for 3500, then calls NetUtils.Send with its command number.
 */
using System;
using System.IO;

namespace Com.Net { 
	public class AchievementModule_35{	
		// 获得成就列表
		public static void Send_3500(MemoryStream msdata,UInt64 pid)
		{
			NetUtils.WriteULong(msdata,pid);  // 角色ID

			NetUtils.Send(msdata, 3500);
		}
		
		// 领取成就奖励
		public static void Send_3501(MemoryStream msdata,UInt32 id)
		{
			NetUtils.WriteUInt(msdata,id);  // 成就ID

			NetUtils.Send(msdata, 3501);
		}
		
		// 获取成就积分
		public static void Send_3502(MemoryStream msdata)
		{

			NetUtils.Send(msdata, 3502);
		}
	}
}
