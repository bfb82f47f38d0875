/*
 * Sends snake-game requests from 1400 to 1451. Each method writes its arguments to msdata in
 * parameter order through NetUtils, or through PSnakeNode.WriteLoop for 1419, then calls
 * NetUtils.Send with the number. Position fields are Int16, so they may be negative, while ids and
 * facings are UInt16. Most methods take only msdata and send the number with whatever the caller
 * already put in the stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Net
{
    public class SnakeModule_14  
    {
		public static void Send_1400(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1400); 
        }
		
		
		
		public static void Send_1401(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1401); 
        }
		
		
		
		/// <summary>
		/// Layout is a UInt16 snake_id, a UInt32 delay, two UInt16 facings (current then target),
		/// and two Int16 coordinates. Keep this order: the two facings and the two coordinates
		/// share a type, so swapping them compiles silently.
		/// </summary>
		public static void Send_1402(MemoryStream msdata, System.UInt16 snake_id, System.UInt32 client_delay, System.UInt16 currect_face, System.UInt16 target_face, System.Int16 target_x, System.Int16 target_y)
        {
            NetUtils.WriteUShort(msdata, snake_id);
            NetUtils.WriteUInt(msdata, client_delay);
            NetUtils.WriteUShort(msdata, currect_face);
            NetUtils.WriteUShort(msdata, target_face);
            // Coordinates use Int16, so they range from −32768 to 32767. A cast such as
            // (short)40000 wraps to −25536 in an unchecked context.
            NetUtils.WriteShort(msdata, target_x);
            NetUtils.WriteShort(msdata, target_y);
            
            NetUtils.Send(msdata,1402); 
        }
		
		
		
		/// <summary>
		/// This matches request 1402 with the current facing dropped, so every field after the
		/// delay sits one UInt16 earlier in the payload.
		/// </summary>
		public static void Send_1403(MemoryStream msdata, System.UInt16 snake_id, System.UInt32 client_delay, System.UInt16 target_face, System.Int16 target_x, System.Int16 target_y)
        {
            NetUtils.WriteUShort(msdata, snake_id);
            NetUtils.WriteUInt(msdata, client_delay);
            NetUtils.WriteUShort(msdata, target_face);
            NetUtils.WriteShort(msdata, target_x);
            NetUtils.WriteShort(msdata, target_y);
            
            NetUtils.Send(msdata,1403); 
        }
		
		
		
		public static void Send_1404(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1404); 
        }
		
		
		
		public static void Send_1405(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1405); 
        }
		
		
		
		/// <summary>
		/// The list of points goes to NetUtils.WriteLoopUShort in one call, which also decides how
		/// an empty list is written.
		/// </summary>
		public static void Send_1406(MemoryStream msdata, System.Collections.Generic.List<System.UInt16> eat_points)
        {
            NetUtils.WriteLoopUShort(msdata, eat_points);
            
            NetUtils.Send(msdata,1406); 
        }
		
		
		
		public static void Send_1407(MemoryStream msdata, System.Byte type)
        {
            NetUtils.WriteUByte(msdata, type);
            
            NetUtils.Send(msdata,1407); 
        }
		
		
		
		/// <summary>
		/// Two UInt16 ids are written, the victim first and then the killer.
		/// </summary>
		public static void Send_1408(MemoryStream msdata, System.UInt16 snake_id, System.UInt16 killer_id)
        {
            NetUtils.WriteUShort(msdata, snake_id);
            NetUtils.WriteUShort(msdata, killer_id);
            
            NetUtils.Send(msdata,1408); 
        }
		
		
		
		public static void Send_1409(MemoryStream msdata, System.UInt16 target_face)
        {
            NetUtils.WriteUShort(msdata, target_face);
            
            NetUtils.Send(msdata,1409); 
        }
		
		
		
		public static void Send_1410(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1410); 
        }
		
		
		
		public static void Send_1411(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1411); 
        }
		
		
		
		public static void Send_1412(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1412); 
        }
		
		
		
		public static void Send_1413(MemoryStream msdata, System.Byte cs_count)
        {
            NetUtils.WriteUByte(msdata, cs_count);
            
            NetUtils.Send(msdata,1413); 
        }
		
		
		
		public static void Send_1414(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1414); 
        }
		
		
		
		public static void Send_1415(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1415); 
        }
		
		
		
		/// <summary>
		/// Layout is snake_id, then Int16 x and y, then the UInt16 facing. Unlike 1403, no delay
		/// field is written and the facing comes after the coordinates.
		/// </summary>
		public static void Send_1416(MemoryStream msdata, System.UInt16 snake_id, System.Int16 tar_x, System.Int16 tar_y, System.UInt16 tar_face)
        {
            NetUtils.WriteUShort(msdata, snake_id);
            NetUtils.WriteShort(msdata, tar_x);
            NetUtils.WriteShort(msdata, tar_y);
            NetUtils.WriteUShort(msdata, tar_face);
            
            NetUtils.Send(msdata,1416); 
        }
		
		
		
		/// <summary>
		/// This extends the 1416 order with a trailing Byte length, which holds 0 to 255.
		/// </summary>
		public static void Send_1417(MemoryStream msdata, System.UInt16 snake_id, System.Int16 head_x, System.Int16 head_y, System.UInt16 face, System.Byte cs_len)
        {
            NetUtils.WriteUShort(msdata, snake_id);
            NetUtils.WriteShort(msdata, head_x);
            NetUtils.WriteShort(msdata, head_y);
            NetUtils.WriteUShort(msdata, face);
            NetUtils.WriteUByte(msdata, cs_len);
            
            NetUtils.Send(msdata,1417); 
        }
		
		
		
		public static void Send_1418(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1418); 
        }
		
		
		
		/// <summary>
		/// Serialising the node list is delegated entirely to PSnakeNode.WriteLoop. The field
		/// layout of each node is defined there rather than here.
		/// </summary>
		public static void Send_1419(MemoryStream msdata, System.Collections.Generic.List<PSnakeNode> cs_nodes)
        {
            PSnakeNode.WriteLoop(msdata, cs_nodes);
            
            NetUtils.Send(msdata,1419); 
        }
		
		
		
		public static void Send_1420(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1420); 
        }
		
		
		
		public static void Send_1421(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1421); 
        }
		
		
		
		public static void Send_1422(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1422); 
        }
		
		
		
		public static void Send_1423(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1423); 
        }
		
		
		
		public static void Send_1424(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1424); 
        }
		
		
		
		public static void Send_1425(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1425); 
        }
		
		
		
		public static void Send_1426(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1426); 
        }
		
		
		
		public static void Send_1427(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1427); 
        }
		
		
		
		public static void Send_1428(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1428); 
        }
		
		
		
		public static void Send_1429(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1429); 
        }
		
		
		
		public static void Send_1430(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1430); 
        }
		
		
		
		public static void Send_1431(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1431); 
        }
		
		
		
		public static void Send_1432(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1432); 
        }
		
		
		
		public static void Send_1433(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1433); 
        }
		
		
		
		public static void Send_1434(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1434); 
        }
		
		
		
		public static void Send_1435(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1435); 
        }
		
		
		
		public static void Send_1436(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1436); 
        }
		
		
		
		/// <summary>
		/// Requests 1450 and 1451 write no fields of their own, only the number passed to
		/// NetUtils.Send.
		/// </summary>
		public static void Send_1450(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1450); 
        }
		
		
		
		public static void Send_1451(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,1451); 
        }
    }
}
