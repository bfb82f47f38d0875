/*
 * Sends the mail requests 2100 to 2104. Each request writes a UInt64 pid, adds a UInt64 mail_id
 * for every number except 2100, and then calls NetUtils.Send with the request number.
 */
using System;
using System.IO;

namespace Com.Net
{
    public class Mail_21  
    {
		public static void Send_2100(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,2100); 
        }
		
		
		
		/// <summary>
		/// Methods 2101 through 2104 produce byte-for-byte the same payload for the same arguments.
		/// Only the number passed to Send distinguishes them.
		/// </summary>
		public static void Send_2101(MemoryStream msdata, System.UInt64 pid, System.UInt64 mail_id)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteULong(msdata, mail_id);
            
            NetUtils.Send(msdata,2101); 
        }
		
		
		
		public static void Send_2102(MemoryStream msdata, System.UInt64 pid, System.UInt64 mail_id)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteULong(msdata, mail_id);
            
            NetUtils.Send(msdata,2102); 
        }
		
		
		
		public static void Send_2103(MemoryStream msdata, System.UInt64 pid, System.UInt64 mail_id)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteULong(msdata, mail_id);
            
            NetUtils.Send(msdata,2103); 
        }
		
		
		
		public static void Send_2104(MemoryStream msdata, System.UInt64 pid, System.UInt64 mail_id)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteULong(msdata, mail_id);
            
            NetUtils.Send(msdata,2104); 
        }
    }
}
