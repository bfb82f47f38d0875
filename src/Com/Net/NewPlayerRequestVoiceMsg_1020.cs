/*
 * Decodes message 1020 into a list of PVoiceInfo entries, which PVoiceInfo.ReadLoop builds from
 * the stream.
 */
using System.IO;
using System.Collections.Generic;

namespace Com.Net
{
	public class NewPlayerRequestVoiceMsg_1020
	{
		//新手语音
		public List<PVoiceInfo> sc_voice;
		public NewPlayerRequestVoiceMsg_1020()
		{ 
		}

		public NewPlayerRequestVoiceMsg_1020( INetData data )
		{
			Read( data.GetMemoryStream() );
		}

		public static int GetCode()
		{
			return 1020;
		}

		public void Read( MemoryStream msdata )
		{
			sc_voice = PVoiceInfo.ReadLoop( msdata );
		}

		/// <summary>
		/// sc_voice stays null until Read runs, so ToString is only meaningful on an instance that
		/// has been read.
		/// </summary>
		public override string ToString()
		{
			return "Cmd.C_1020 :  sc_voice.Count = " + sc_voice.Count ;
		}

	}
};
