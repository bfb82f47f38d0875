/*
 * Sends requests 2400 to 2419. Each method appends its arguments to msdata in parameter order
 * through NetUtils writers, with the list in 2414 written by a single WriteLoopULong call. It then
 * hands the stream to NetUtils.Send with the number. The methods neither create nor reset msdata,
 * and they keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Com.Net
{
    public class PowerTeam_24  
    {
		/// <summary>
		/// Layout is a string, a one-Byte cost type, then a second string. Passing the name and
		/// password in swapped order compiles without complaint.
		/// </summary>
		public static void Send_2400(MemoryStream msdata, System.String cs_name, System.Byte cs_cost_type, System.String cs_team_password)
        {
            NetUtils.WriteString(msdata, cs_name);
            NetUtils.WriteUByte(msdata, cs_cost_type);
            NetUtils.WriteString(msdata, cs_team_password);
            
            NetUtils.Send(msdata,2400); 
        }
		
		
		
		/// <summary>
		/// The UInt64 id is written before the password string.
		/// </summary>
		public static void Send_2401(MemoryStream msdata, System.UInt64 cs_power_team_id, System.String cs_team_password)
        {
            NetUtils.WriteULong(msdata, cs_power_team_id);
            NetUtils.WriteString(msdata, cs_team_password);
            
            NetUtils.Send(msdata,2401); 
        }
		
		
		
		/// <summary>
		/// The type Byte precedes the UInt64 pid here. Request 1324 in the ranking module uses the
		/// same order for its own type and pid.
		/// </summary>
		public static void Send_2402(MemoryStream msdata, System.Byte cs_type, System.UInt64 cs_pid)
        {
            NetUtils.WriteUByte(msdata, cs_type);
            NetUtils.WriteULong(msdata, cs_pid);
            
            NetUtils.Send(msdata,2402); 
        }
		
		
		
		public static void Send_2403(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,2403); 
        }
		
		
		
		public static void Send_2404(MemoryStream msdata, System.UInt64 power_team_id)
        {
            NetUtils.WriteULong(msdata, power_team_id);
            
            NetUtils.Send(msdata,2404); 
        }
		
		
		
		/// <summary>
		/// The only field is the password string, written as given.
		/// </summary>
		public static void Send_2405(MemoryStream msdata, System.String team_password)
        {
            NetUtils.WriteString(msdata, team_password);
            
            NetUtils.Send(msdata,2405); 
        }
		
		
		
		public static void Send_2406(MemoryStream msdata, System.UInt64 power_team_id)
        {
            NetUtils.WriteULong(msdata, power_team_id);
            
            NetUtils.Send(msdata,2406); 
        }
		
		
		
		public static void Send_2407(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,2407); 
        }
		
		
		
		public static void Send_2408(MemoryStream msdata, System.UInt64 power_team_id)
        {
            NetUtils.WriteULong(msdata, power_team_id);
            
            NetUtils.Send(msdata,2408); 
        }
		
		
		
		public static void Send_2409(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,2409); 
        }
		
		
		
		public static void Send_2410(MemoryStream msdata, System.UInt64 pid)
        {
            NetUtils.WriteULong(msdata, pid);
            
            NetUtils.Send(msdata,2410); 
        }
		
		
		
		public static void Send_2411(MemoryStream msdata, System.String cs_declaration)
        {
            NetUtils.WriteString(msdata, cs_declaration);
            
            NetUtils.Send(msdata,2411); 
        }
		
		
		
		public static void Send_2412(MemoryStream msdata, System.UInt64 team_id)
        {
            NetUtils.WriteULong(msdata, team_id);
            
            NetUtils.Send(msdata,2412); 
        }
		
		
		
		public static void Send_2413(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,2413); 
        }
		
		
		
		/// <summary>
		/// This request writes six fields in order: compete_idx, the id list, the start tick, the
		/// duration in seconds, the war count and the rest interval. The list is written in one
		/// WriteLoopULong call, so its count and element layout are decided there. An empty list is
		/// passed through unchanged.
		/// </summary>
		public static void Send_2414(MemoryStream msdata, System.Byte compete_idx, System.Collections.Generic.List<System.UInt64> cs_team_id_list, System.UInt32 cs_start_tick, System.UInt32 cs_last_sec, System.Byte cs_war_num, System.UInt32 cs_rest_interval)
        {
            NetUtils.WriteUByte(msdata, compete_idx);
            NetUtils.WriteLoopULong(msdata, cs_team_id_list);
            NetUtils.WriteUInt(msdata, cs_start_tick);
            NetUtils.WriteUInt(msdata, cs_last_sec);
            NetUtils.WriteUByte(msdata, cs_war_num);
            NetUtils.WriteUInt(msdata, cs_rest_interval);
            
            NetUtils.Send(msdata,2414); 
        }
		
		
		
		public static void Send_2415(MemoryStream msdata, System.Byte compete_idx)
        {
            NetUtils.WriteUByte(msdata, compete_idx);
            
            NetUtils.Send(msdata,2415); 
        }
		
		
		
		public static void Send_2416(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,2416); 
        }
		
		
		
		public static void Send_2417(MemoryStream msdata, System.Byte compete_idx)
        {
            NetUtils.WriteUByte(msdata, compete_idx);
            
            NetUtils.Send(msdata,2417); 
        }
		
		
		
		/// <summary>
		/// Two UInt16 bounds, each 0 to 65535, are written as given. No ordering between first_num
		/// and end_num is checked here.
		/// </summary>
		public static void Send_2418(MemoryStream msdata, System.UInt16 first_num, System.UInt16 end_num)
        {
            NetUtils.WriteUShort(msdata, first_num);
            NetUtils.WriteUShort(msdata, end_num);
            
            NetUtils.Send(msdata,2418); 
        }
		
		
		
		public static void Send_2419(MemoryStream msdata)
        {
            
            NetUtils.Send(msdata,2419); 
        }
    }
}
