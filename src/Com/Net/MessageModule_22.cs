/*
 * Sends requests 2200 to 2210. Each method writes its arguments into the caller's msdata in
 * declared order through NetUtils and then calls NetUtils.Send with the number. Several requests
 * share a layout and are told apart only by that number.
 */
using System;
using System.IO;

namespace Com.Net
{
    public class MessageModule_22  
    {
		/// <summary>
		/// A UInt64 pid is followed by two UInt32 values, index then num. Request 2206 uses the
		/// identical layout. Neither method checks the range the two values describe.
		/// </summary>
		public static void Send_2200(MemoryStream msdata, System.UInt64 pid, System.UInt32 index, System.UInt32 num)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteUInt(msdata, index);
            NetUtils.WriteUInt(msdata, num);
            
            NetUtils.Send(msdata,2200); 
        }
		
		
		
		/// <summary>
		/// The UInt64 pid precedes the content string.
		/// </summary>
		public static void Send_2201(MemoryStream msdata, System.UInt64 cs_pid, System.String cs_content)
        {
            NetUtils.WriteULong(msdata, cs_pid);
            NetUtils.WriteString(msdata, cs_content);
            
            NetUtils.Send(msdata,2201); 
        }
		
		
		
		/// <summary>
		/// Two UInt64 values are written, owner first. Request 2203 has the same shape, but its
		/// second value is a sender pid rather than a message id.
		/// </summary>
		public static void Send_2202(MemoryStream msdata, System.UInt64 cs_owner_pid, System.UInt64 cs_message_id)
        {
            NetUtils.WriteULong(msdata, cs_owner_pid);
            NetUtils.WriteULong(msdata, cs_message_id);
            
            NetUtils.Send(msdata,2202); 
        }
		
		
		
		public static void Send_2203(MemoryStream msdata, System.UInt64 cs_owner_pid, System.UInt64 cs_sender_pid)
        {
            NetUtils.WriteULong(msdata, cs_owner_pid);
            NetUtils.WriteULong(msdata, cs_sender_pid);
            
            NetUtils.Send(msdata,2203); 
        }
		
		
		
		public static void Send_2204(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,2204); 
        }
		
		
		
		public static void Send_2205(MemoryStream msdata, System.Byte cs_new_type)
        {
            NetUtils.WriteUByte(msdata, cs_new_type);
            
            NetUtils.Send(msdata,2205); 
        }
		
		
		
		public static void Send_2206(MemoryStream msdata, System.UInt64 pid, System.UInt32 index, System.UInt32 num)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteUInt(msdata, index);
            NetUtils.WriteUInt(msdata, num);
            
            NetUtils.Send(msdata,2206); 
        }
		
		
		
		/// <summary>
		/// Requests 2207, 2208 and 2209 each write one UInt64 pid, so a given pid yields the same
		/// payload under three different numbers.
		/// </summary>
		public static void Send_2207(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,2207); 
        }
		
		
		
		public static void Send_2208(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,2208); 
        }
		
		
		
		public static void Send_2209(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,2209); 
        }
		
		
		
		public static void Send_2210(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,2210); 
        }
    }
}
