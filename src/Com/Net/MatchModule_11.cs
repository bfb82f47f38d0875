/*
 * Sends requests numbered from 1100 to 1117, each the class suffix 11 times 100 plus the method
 * suffix. Arguments are appended to msdata in parameter order through NetUtils writers, and then
 * NetUtils.Send is called. Methods with only msdata send just the number over whatever the caller
 * left in the stream.
 */
using System;
using System.IO;

namespace Com.Net
{
    public class MatchModule_11  
    {
		/// <summary>
		/// Layout is a string, a UInt32, then a Byte. Keep this order, because the string comes
		/// first and shifts the position of both numeric fields.
		/// </summary>
		public static void Send_1100(MemoryStream msdata, System.String cs_name, System.UInt32 cs_model, System.Byte cs_type)
        {
            NetUtils.WriteString(msdata, cs_name);
            NetUtils.WriteUInt(msdata, cs_model);
            NetUtils.WriteUByte(msdata, cs_type);
            
            NetUtils.Send(msdata,1100); 
        }
		
		
		
		public static void Send_1101(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1101); 
        }
		
		
		
		public static void Send_1104(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1104); 
        }
		
		
		
		public static void Send_1105(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1105); 
        }
		
		
		
		public static void Send_1106(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1106); 
        }
		
		
		
		/// <summary>
		/// Requests 1107 and 1108 share this single UInt64 layout and differ only in the request
		/// number.
		/// </summary>
		public static void Send_1107(MemoryStream msdata, System.UInt64 cs_pid)
        {
            NetUtils.WriteULong(msdata, cs_pid);
            
            NetUtils.Send(msdata,1107); 
        }
		
		
		
		public static void Send_1108(MemoryStream msdata, System.UInt64 cs_pid)
        {
            NetUtils.WriteULong(msdata, cs_pid);
            
            NetUtils.Send(msdata,1108); 
        }
		
		
		
		public static void Send_1109(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1109); 
        }
		
		
		
		public static void Send_1110(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1110); 
        }
		
		
		
		public static void Send_1111(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1111); 
        }
		
		
		
		public static void Send_1112(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1112); 
        }
		
		
		
		public static void Send_1113(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1113); 
        }
		
		
		
		public static void Send_1114(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1114); 
        }
		
		
		
		/// <summary>
		/// The UInt64 pid comes before the one-Byte type, which accepts 0 to 255.
		/// </summary>
		public static void Send_1115(MemoryStream msdata, System.UInt64 pid, System.Byte cs_break_law_type)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteUByte(msdata, cs_break_law_type);
            
            NetUtils.Send(msdata,1115); 
        }
		
		
		
		/// <summary>
		/// Requests 1116 and 1117 both carry one Byte and differ only in the number given to Send.
		/// </summary>
		public static void Send_1116(MemoryStream msdata, System.Byte type)
        {
            NetUtils.WriteUByte(msdata, type);
            
            NetUtils.Send(msdata,1116); 
        }
		
		
		
		public static void Send_1117(MemoryStream msdata, System.Byte type)
        {
            NetUtils.WriteUByte(msdata, type);
            
            NetUtils.Send(msdata,1117); 
        }
    }
}
