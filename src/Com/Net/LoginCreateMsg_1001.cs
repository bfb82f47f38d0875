/*
 * Decodes message 1001, a single unsigned result byte; an instance built with the parameterless
 * constructor keeps sc_result at 0 until Read is called.
 */
using System;
using System.IO;

namespace Com.Net
{
	public class LoginCreateMsg_1001
	{
		public Byte sc_result = 0;
		public LoginCreateMsg_1001()
		{ 
		}

		public LoginCreateMsg_1001( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1001;
		}

		public void Read( MemoryStream msdata )
		{
			sc_result = NetUtils.ReadUByte( msdata );
		}

		public override string ToString()
		{
			return "Cmd.C_1001 :  sc_result = " + sc_result ;
		}

	}
};
