/*
 * Sends the sign-in requests 2000 to 2004. Each method writes its Byte arguments in parameter
 * order through NetUtils.WriteUByte and then calls NetUtils.Send with the number.
 */
using System;
using System.IO;

namespace Com.Net
{
    public class SignInModule_20  
    {
		public static void Send_2000(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,2000); 
        }
		
		
		
		/// <summary>
		/// Two Bytes are written, sign type then date. The date is limited to 0 to 255 as a Byte.
		/// </summary>
		public static void Send_2001(MemoryStream msdata, System.Byte sign_type, System.Byte date)
        {
            NetUtils.WriteUByte(msdata, sign_type);
            NetUtils.WriteUByte(msdata, date);
            
            NetUtils.Send(msdata,2001); 
        }
		
		
		
		public static void Send_2002(MemoryStream msdata, System.Byte box_id)
        {
            NetUtils.WriteUByte(msdata, box_id);
            
            NetUtils.Send(msdata,2002); 
        }
		
		
		
		public static void Send_2003(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,2003); 
        }
		
		
		
		public static void Send_2004(MemoryStream msdata, System.Byte reward_type)
        {
            NetUtils.WriteUByte(msdata, reward_type);
            
            NetUtils.Send(msdata,2004); 
        }
    }
}
