/*
 * Finds the first cheat tool whose keyword appears anywhere in a process name, or returns null
 * when none match.
 */
using System.Collections.Generic;


namespace Com.Data
{
	public class TCheatTool : TData<TCheatTool>
	{
		public static readonly string fileName = "cheat";

		public List<string> keyword
		{
			get;
			protected set;
		}


		public static TCheatTool CheckIsCheatTool(string progressName)
		{
            foreach (var tool in TCheatTool.data.Values)
            {
				var keys = tool.keyword;
                foreach (var key in keys) {
					// Any match position counts, including the start at index zero.
					if (progressName.IndexOf(key) > -1)
						return tool;
				}
			}
			return null;
		}
	}
}
