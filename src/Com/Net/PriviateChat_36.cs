/*
 * Sends the private chat requests 3600 to 3606. Each method writes a UInt64 pid first and then any
 * Byte, string or UInt64 fields in parameter order, before calling NetUtils.Send with the number.
 * Request 3603 writes nothing of its own.
 */
using System;
using System.IO;

namespace Com.Net
{
    public class PriviateChat_36  
    {
		public static void Send_3600(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,3600); 
        }
		
		
		
		/// <summary>
		/// The pid is followed by two Bytes, is_new then channel. Both accept 0 to 255, with larger
		/// values requiring a cast.
		/// </summary>
		public static void Send_3601(MemoryStream msdata, System.UInt64 pid, System.Byte is_new, System.Byte channel)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteUByte(msdata, is_new);
            NetUtils.WriteUByte(msdata, channel);
            
            NetUtils.Send(msdata,3601); 
        }
		
		
		
		/// <summary>
		/// Layout is the pid, then channel and chat type as Bytes, then content and extend data as
		/// strings. The two strings are adjacent, so swapping them compiles but exchanges their
		/// meaning.
		/// </summary>
		public static void Send_3602(MemoryStream msdata, System.UInt64 pid, System.Byte cs_channel, System.Byte cs_chat_type, System.String cs_content, System.String cs_extend_data)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteUByte(msdata, cs_channel);
            NetUtils.WriteUByte(msdata, cs_chat_type);
            NetUtils.WriteString(msdata, cs_content);
            NetUtils.WriteString(msdata, cs_extend_data);
            
            NetUtils.Send(msdata,3602); 
        }
		
		
		
		public static void Send_3603(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,3603); 
        }
		
		
		
		public static void Send_3604(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,3604); 
        }
		
		
		
		public static void Send_3605(MemoryStream msdata, System.UInt64 pid, System.Byte type)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteUByte(msdata, type);
            
            NetUtils.Send(msdata,3605); 
        }
		
		
		
		/// <summary>
		/// The chat_id is a second UInt64 written after the pid.
		/// </summary>
		public static void Send_3606(MemoryStream msdata, System.UInt64 pid, System.UInt64 chat_id)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteULong(msdata, chat_id);
            
            NetUtils.Send(msdata,3606); 
        }
    }
}
