/*
 * Builds and sends the client requests numbered 1000 to 1025. Each static method appends its
 * arguments to the caller's MemoryStream through NetUtils writer calls, in parameter order. It
 * then passes that stream and a fixed number to NetUtils.Send, or to NetUtils.Send1 for 1010. Each
 * number is the class suffix times 100 plus the method suffix, for example 10 × 100 + 16 = 1016.
 * No state is kept between calls, and the methods never create, clear or rewind msdata, so the
 * caller decides what the stream holds before the first write.
 */
using System;
using System.IO;

namespace Com.Net
{
    public class LoginModule_10  
    {
		/// <summary>
		/// All five fields are strings written in a fixed order: account, time tick, key, digest,
		/// then device info. Swapping two arguments still compiles but puts each value in the
		/// other's slot of the payload.
		/// </summary>
		public static void Send_1000(MemoryStream msdata, System.String cs_account, System.String cs_timetick, System.String cs_md5key, System.String cs_protmd5, System.String cs_deviceInfo)
        {
            NetUtils.WriteString(msdata, cs_account);
            NetUtils.WriteString(msdata, cs_timetick);
            NetUtils.WriteString(msdata, cs_md5key);
            NetUtils.WriteString(msdata, cs_protmd5);
            NetUtils.WriteString(msdata, cs_deviceInfo);
            
            NetUtils.Send(msdata,1000); 
        }
		
		
		
		/// <summary>
		/// The gender Byte sits between two strings. A larger integer needs a cast, and in an
		/// unchecked context (byte)256 becomes 0, so out-of-range values wrap rather than fail
		/// here.
		/// </summary>
		public static void Send_1001(MemoryStream msdata, System.String cs_name, System.Byte cs_gender, System.String cs_location)
        {
            NetUtils.WriteString(msdata, cs_name);
            NetUtils.WriteUByte(msdata, cs_gender);
            NetUtils.WriteString(msdata, cs_location);
            
            NetUtils.Send(msdata,1001); 
        }
		
		
		
		/// <summary>
		/// Nothing is written, so the request carries only the number plus whatever msdata already
		/// held when it was passed in.
		/// </summary>
		public static void Send_1002(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1002); 
        }
		
		
		
		public static void Send_1003(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1003); 
        }
		
		
		
		public static void Send_1004(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1004); 
        }
		
		
		
		public static void Send_1005(MemoryStream msdata, System.String cs_account)
        {
            NetUtils.WriteString(msdata, cs_account);
            
            NetUtils.Send(msdata,1005); 
        }
		
		
		
		public static void Send_1006(MemoryStream msdata, System.String cs_name)
        {
            NetUtils.WriteString(msdata, cs_name);
            
            NetUtils.Send(msdata,1006); 
        }
		
		
		
		/// <summary>
		/// The single Byte argument is written unchanged. Its meaning is left entirely to whatever
		/// reads request 1007.
		/// </summary>
		public static void Send_1007(MemoryStream msdata, System.Byte cs_runing_back)
        {
            NetUtils.WriteUByte(msdata, cs_runing_back);
            
            NetUtils.Send(msdata,1007); 
        }
		
		
		
		/// <summary>
		/// Layout is one Byte followed by two strings. The type byte comes first, so its position
		/// in the payload does not depend on the length of either string.
		/// </summary>
		public static void Send_1008(MemoryStream msdata, System.Byte type, System.String http_content, System.String chat_content)
        {
            NetUtils.WriteUByte(msdata, type);
            NetUtils.WriteString(msdata, http_content);
            NetUtils.WriteString(msdata, chat_content);
            
            NetUtils.Send(msdata,1008); 
        }
		
		
		
		public static void Send_1009(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1009); 
        }
		
		
		
		/// <summary>
		/// This is the only method in this class that calls NetUtils.Send1 instead of
		/// NetUtils.Send. Any change to either routine therefore affects this request differently
		/// from the other 25.
		/// </summary>
		public static void Send_1010(MemoryStream msdata, System.UInt64 cs_pid)
        {
            NetUtils.WriteULong(msdata, cs_pid);
            
            NetUtils.Send1(msdata,1010); 
        }
		
		
		
		public static void Send_1011(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1011); 
        }
		
		
		
		public static void Send_1012(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1012); 
        }
		
		
		
		public static void Send_1013(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1013); 
        }
		
		
		
		/// <summary>
		/// The flag Byte is written before the string, matching the argument order.
		/// </summary>
		public static void Send_1014(MemoryStream msdata, System.Byte cs_flag, System.String cache_data)
        {
            NetUtils.WriteUByte(msdata, cs_flag);
            NetUtils.WriteString(msdata, cache_data);
            
            NetUtils.Send(msdata,1014); 
        }
		
		
		
		public static void Send_1015(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1015); 
        }
		
		
		
		/// <summary>
		/// Three Bytes are followed by a UInt32 and then a string. The UInt32 holds up to
		/// 4,294,967,295, and the three Byte fields each accept 0 to 255.
		/// </summary>
		public static void Send_1016(MemoryStream msdata, System.Byte cs_share_type, System.Byte cs_status,System.Byte cs_share_scene, System.UInt32 cs_pvp_id, System.String cs_share_action)
        {
            NetUtils.WriteUByte(msdata, cs_share_type);
            NetUtils.WriteUByte(msdata, cs_status);
            NetUtils.WriteUByte(msdata, cs_share_scene);
            NetUtils.WriteUInt(msdata, cs_pvp_id);
            NetUtils.WriteString(msdata, cs_share_action);
            
            NetUtils.Send(msdata,1016); 
        }
		
		
		
		public static void Send_1017(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1017); 
        }
		
		
		
		public static void Send_1018(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1018); 
        }
		
		
		
		public static void Send_1019(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1019); 
        }
		
		
		
		public static void Send_1020(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1020); 
        }
		
		
		
		/// <summary>
		/// Requests 1021 and 1022 share this one-Byte layout and differ only in the number handed
		/// to Send.
		/// </summary>
		public static void Send_1021(MemoryStream msdata, System.Byte cs_type)
        {
            NetUtils.WriteUByte(msdata, cs_type);
            
            NetUtils.Send(msdata,1021); 
        }
		
		
		
		public static void Send_1022(MemoryStream msdata, System.Byte cs_type)
        {
            NetUtils.WriteUByte(msdata, cs_type);
            
            NetUtils.Send(msdata,1022); 
        }
		
		
		
		public static void Send_1023(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1023); 
        }
		
		
		
		public static void Send_1024(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1024); 
        }
		
		
		
		/// <summary>
		/// A lone UInt32 is written. Negative lengths cannot be expressed, and values above
		/// 4,294,967,295 need a wider field type.
		/// </summary>
		public static void Send_1025(MemoryStream msdata, System.UInt32 cs_best_length)
        {
            NetUtils.WriteUInt(msdata, cs_best_length);
            
            NetUtils.Send(msdata,1025); 
        }
    }
}
