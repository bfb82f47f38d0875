/*
 * Decodes message 1011 into a type byte, a UInt32 content id and two string lists, each list
 * produced by NetUtils.ReadLoopString.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class PlayerTipsMsg_1011
	{
		public Byte sc_type = 0;
		public UInt32 sc_content_id = 0;
		public List<string> sc_item_list ;
		public List<string> sc_arg_list ;
		public PlayerTipsMsg_1011()
		{ 
		}

		public PlayerTipsMsg_1011( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1011;
		}

		/// <summary>
		/// The item list is read before the argument list; both lists stay null until Read runs, so
		/// ToString needs an instance that has been read.
		/// </summary>
		public void Read( MemoryStream msdata )
		{
			sc_type = NetUtils.ReadUByte( msdata );
			sc_content_id = NetUtils.ReadUInt( msdata );
			sc_item_list = NetUtils.ReadLoopString( msdata );
			sc_arg_list = NetUtils.ReadLoopString( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1011 :  sc_type = " + sc_type + " sc_content_id = " + sc_content_id + " sc_item_list.Count = " + sc_item_list.Count + " sc_arg_list.Count = " + sc_arg_list.Count ;
		}

	}
};
