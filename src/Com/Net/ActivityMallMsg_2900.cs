/*
 * Decodes message 2900 into two lists, items and then products. Each list is read by its element
 * type's ReadLoop from the same stream.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class ActivityMallMsg_2900 
{
	
	public List<PItemInfo> sc_items;
	
	public List<PProductInfo> sc_products;
	
	public ActivityMallMsg_2900()
	 {
	}
	
	public ActivityMallMsg_2900(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 2900;
	}
	
	public void Read(MemoryStream msdata)
	{
		// Items must be read before products because both loops consume the one stream in
		// sequence.
		sc_items = PItemInfo.ReadLoop(msdata);
		sc_products = PProductInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_2900 : " + " sc_items.Count = " + sc_items.Count + " sc_products.Count = " + sc_products.Count);
		return result;
	}
	
	
}	
}
