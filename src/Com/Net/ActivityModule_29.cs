/*
 * Sends activity requests; Send_2901 appends item_id then product_id as four-byte values before
 * NetUtils.Send dispatches command 2901.
 */
using System;
using System.IO;

namespace Com.Net { 
	public class ActivityModule_29{	
		// 请求活动列表
		public static void Send_2900(MemoryStream msdata)
		{

			NetUtils.Send(msdata, 2900);
		}
		
		// 领取活动奖励
		public static void Send_2901(MemoryStream msdata,UInt32 item_id,UInt32 product_id)
		{
			NetUtils.WriteUInt(msdata,item_id);  // 来源ID

			NetUtils.WriteUInt(msdata,product_id);  // 如果是奖池的时候填奖池ID

			NetUtils.Send(msdata, 2901);
		}
	}
}
