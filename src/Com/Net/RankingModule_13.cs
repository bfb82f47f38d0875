/*
 * Sends ranking and profile requests from 1300 to 1328. Each method writes its arguments to msdata
 * in parameter order through the NetUtils writer matching each C# type, then calls NetUtils.Send
 * with the number. Changing a parameter type changes which writer runs, so the payload layout
 * follows the declared types as much as the order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Net
{
    public class RankingModule_13  
    {
		/// <summary>
		/// Three UInt16 values are written: type, first_num and end_num.
		/// </summary>
		public static void Send_1300(MemoryStream msdata, System.UInt16 type, System.UInt16 first_num, System.UInt16 end_num)
        {
            NetUtils.WriteUShort(msdata, type);
            NetUtils.WriteUShort(msdata, first_num);
            NetUtils.WriteUShort(msdata, end_num);
            
            NetUtils.Send(msdata,1300); 
        }
		
		
		
		/// <summary>
		/// This has the same fields as 1300, but the type is a Byte and goes through WriteUByte.
		/// For equal arguments the two payloads therefore differ in their first field.
		/// </summary>
		public static void Send_1301(MemoryStream msdata, System.Byte type, System.UInt16 first_num, System.UInt16 end_num)
        {
            NetUtils.WriteUByte(msdata, type);
            NetUtils.WriteUShort(msdata, first_num);
            NetUtils.WriteUShort(msdata, end_num);
            
            NetUtils.Send(msdata,1301); 
        }
		
		
		
		public static void Send_1302(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1302); 
        }
		
		
		
		public static void Send_1303(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1303); 
        }
		
		
		
		public static void Send_1304(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1304); 
        }
		
		
		
		public static void Send_1306(MemoryStream msdata, System.String cs_name)
        {
            NetUtils.WriteString(msdata, cs_name);
            
            NetUtils.Send(msdata,1306); 
        }
		
		
		
		public static void Send_1307(MemoryStream msdata, System.String cs_signature)
        {
            NetUtils.WriteString(msdata, cs_signature);
            
            NetUtils.Send(msdata,1307); 
        }
		
		
		
		public static void Send_1308(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1308); 
        }
		
		
		
		/// <summary>
		/// The position Byte precedes the URL string.
		/// </summary>
		public static void Send_1309(MemoryStream msdata, System.Byte pos, System.String cs_photo_url)
        {
            NetUtils.WriteUByte(msdata, pos);
            NetUtils.WriteString(msdata, cs_photo_url);
            
            NetUtils.Send(msdata,1309); 
        }
		
		
		
		/// <summary>
		/// The string is written first, then the area rank id as a Byte.
		/// </summary>
		public static void Send_1310(MemoryStream msdata, System.String cs_location, System.Byte cs_area_rank_id)
        {
            NetUtils.WriteString(msdata, cs_location);
            NetUtils.WriteUByte(msdata, cs_area_rank_id);
            
            NetUtils.Send(msdata,1310); 
        }
		
		
		
		/// <summary>
		/// This is the one field in the class written with WriteByte from an SByte, so the verify
		/// result ranges from −128 to 127. A cast such as (sbyte)200 gives −56 in an unchecked
		/// context.
		/// </summary>
		public static void Send_1311(MemoryStream msdata, System.Byte pos, System.SByte cs_verify_result)
        {
            NetUtils.WriteUByte(msdata, pos);
            NetUtils.WriteByte(msdata, cs_verify_result);
            
            NetUtils.Send(msdata,1311); 
        }
		
		
		
		/// <summary>
		/// Layout is Byte, string, Byte. This extends request 1310 by a leading hide flag while
		/// keeping the location and rank id in the same relative order.
		/// </summary>
		public static void Send_1312(MemoryStream msdata, System.Byte cs_hide, System.String cs_location, System.Byte cs_area_rank_id)
        {
            NetUtils.WriteUByte(msdata, cs_hide);
            NetUtils.WriteString(msdata, cs_location);
            NetUtils.WriteUByte(msdata, cs_area_rank_id);
            
            NetUtils.Send(msdata,1312); 
        }
		
		
		
		public static void Send_1313(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1313); 
        }
		
		
		
		public static void Send_1314(MemoryStream msdata, System.Byte type)
        {
            NetUtils.WriteUByte(msdata, type);
            
            NetUtils.Send(msdata,1314); 
        }
		
		
		
		/// <summary>
		/// Two Bytes are written in order: type, then value.
		/// </summary>
		public static void Send_1315(MemoryStream msdata, System.Byte type, System.Byte cs_value)
        {
            NetUtils.WriteUByte(msdata, type);
            NetUtils.WriteUByte(msdata, cs_value);
            
            NetUtils.Send(msdata,1315); 
        }
		
		
		
		public static void Send_1316(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,1316); 
        }
		
		
		
		public static void Send_1317(MemoryStream msdata, System.Byte pos)
        {
            NetUtils.WriteUByte(msdata, pos);
            
            NetUtils.Send(msdata,1317); 
        }
		
		
		
		public static void Send_1318(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,1318); 
        }
		
		
		
		/// <summary>
		/// Longitude and latitude travel as strings rather than numbers, so their format is
		/// whatever text the caller supplies. Their order is longitude first.
		/// </summary>
		public static void Send_1319(MemoryStream msdata, System.String cs_longitude, System.String cs_latitude)
        {
            NetUtils.WriteString(msdata, cs_longitude);
            NetUtils.WriteString(msdata, cs_latitude);
            
            NetUtils.Send(msdata,1319); 
        }
		
		
		
		public static void Send_1320(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1320); 
        }
		
		
		
		public static void Send_1321(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1321); 
        }
		
		
		
		public static void Send_1322(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,1322); 
        }
		
		
		
		/// <summary>
		/// Layout is a UInt64 pid, a Byte type and two UInt16 values, index then num. The UInt16
		/// paging values cap at 65535.
		/// </summary>
		public static void Send_1323(MemoryStream msdata, System.UInt64 pid, System.Byte type, System.UInt16 index, System.UInt16 num)
        {
            NetUtils.WriteULong(msdata, pid);
            NetUtils.WriteUByte(msdata, type);
            NetUtils.WriteUShort(msdata, index);
            NetUtils.WriteUShort(msdata, num);
            
            NetUtils.Send(msdata,1323); 
        }
		
		
		
		/// <summary>
		/// The type Byte comes before the UInt64 pid, the reverse of 1323's pid-first order.
		/// </summary>
		public static void Send_1324(MemoryStream msdata, System.Byte type, System.UInt64 pid)
        {
            NetUtils.WriteUByte(msdata, type);
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,1324); 
        }
		
		
		
		public static void Send_1325(MemoryStream msdata, System.Byte name_color)
        {
            NetUtils.WriteUByte(msdata, name_color);
            
            NetUtils.Send(msdata,1325); 
        }
		
		
		
		/// <summary>
		/// The whole list of pids goes to NetUtils.WriteLoopULong in one call. How the element
		/// count is encoded, and what an empty list produces, is decided there.
		/// </summary>
		public static void Send_1326(MemoryStream msdata, System.Collections.Generic.List<System.UInt64> pid)
        {
            NetUtils.WriteLoopULong(msdata, pid);
            
            NetUtils.Send(msdata,1326); 
        }
		
		
		
		public static void Send_1327(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1327); 
        }
		
		
		
		/// <summary>
		/// The single Int32 is signed, so scores from −2,147,483,648 to 2,147,483,647 can be
		/// written.
		/// </summary>
		public static void Send_1328(MemoryStream msdata, System.Int32 cs_score)
        {
            NetUtils.WriteInt(msdata, cs_score);
            
            NetUtils.Send(msdata,1328); 
        }
    }
}
