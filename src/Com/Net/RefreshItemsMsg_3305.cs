/*
 * Decodes message 3305, whose body is only a list of PItemInfo read by PItemInfo.ReadLoop.
 * ToString reports the list's Count, so Read must have run first.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class RefreshItemsMsg_3305 
{
	
	public List<PItemInfo> sc_items;
	
	public RefreshItemsMsg_3305()
	 {
	}
	
	public RefreshItemsMsg_3305(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3305;
	}
	
	public void Read(MemoryStream msdata)
	{
		sc_items = PItemInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3305 : " + " sc_items.Count = " + sc_items.Count);
		return result;
	}
	
	
}	
}
