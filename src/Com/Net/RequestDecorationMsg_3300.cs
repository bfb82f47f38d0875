/*
 * Decodes message 3300 into a PItemInfo list of materials, two uints and then a PFormulaInfo list.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Com.Net
{
public class RequestDecorationMsg_3300 
{
	
	public List<PItemInfo> sc_material;
	
	public uint sc_last_formula = 0;
	
	public uint sc_stone = 0;
	
	public List<PFormulaInfo> sc_formulas;
	
	public RequestDecorationMsg_3300()
	 {
	}
	
	public RequestDecorationMsg_3300(INetData data)
	{
		Read(data.GetMemoryStream());
	}
	
	public static int GetCode()
	{
		return 3300;
	}
	
	public void Read(MemoryStream msdata)
	{
		// The stream opens with a variable-length list. Both uints and the second list depend on
		// PItemInfo.ReadLoop stopping at the right place.
		sc_material = PItemInfo.ReadLoop(msdata);
		sc_last_formula = NetUtils.ReadUInt(msdata);
		sc_stone = NetUtils.ReadUInt(msdata);
		sc_formulas = PFormulaInfo.ReadLoop(msdata);
	}

	public override string ToString()
	{
		string result = ("Cmd.C_3300 : " + " sc_material.Count = " + sc_material.Count + " sc_last_formula = " + sc_last_formula + " sc_stone = " + sc_stone + " sc_formulas.Count = " + sc_formulas.Count);
		return result;
	}
	
	
}	
}
