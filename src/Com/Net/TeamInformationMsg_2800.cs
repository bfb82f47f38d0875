/*
 * Decodes message 2800 into a ulong leader id and a list of PTeamerInformation.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class TeamInformationMsg_2800 
{
	
	public List<PTeamerInformation> sc_teamer;
	
	public ulong sc_leader = 0;
	
	public TeamInformationMsg_2800()
	 {
	}
	
	public TeamInformationMsg_2800(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 2800;
	}
	
	public void Read(MemoryStream msdata)
	{
		// sc_leader is read before sc_teamer even though it is declared after it. The stream order
		// governs, so keep these reads in this sequence.
		sc_leader = NetUtils.ReadULong(msdata);
		sc_teamer = PTeamerInformation.ReadLoop(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_2800 : " + " sc_leader = " + sc_leader + " sc_teamer.Count = " + sc_teamer.Count);
		return result;
	}
	
	
}	
}
