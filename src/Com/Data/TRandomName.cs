/*
 * Builds player names from the two word columns of the random_name table. GetLib1 and GetLib2 each
 * copy their column into a static list on first use and reuse it afterwards, and both
 * GetRandomName and CheckFilter read through them.
 */
using System.Collections.Generic;
using Com.Data;
using UnityEngine;

namespace Com.Data
{
	public class TRandomName : TData<TRandomName>
	{
		// 文件名
		public static readonly string fileName = "random_name";

		/// <summary>
		/// Each list stays null until the first GetLib1 or GetLib2 call; entries keep data.Values
		/// order and may include empty strings.
		/// </summary>
		private static List<string> libList1 = null;
		private static List<string> libList2 = null;
		
		// 随机名字库1
		private string _lib1;
		public string lib1
		{
			get { return _lib1; }
			protected set { _lib1 = value; }
		}

		// 随机名字库2
		private string _lib2;
		public string lib2
		{
			get { return _lib2; }
			protected set { _lib2 = value; }
		}

		private static List<string> GetLib1()
		{
			if(libList1 == null)
			{
				libList1 = new List<string>();
				foreach(var t in data.Values)
				{
					libList1.Add(t.lib1);
				}
			}
			return libList1;
		}
		
		private static List<string> GetLib2()
		{
			if(libList2 == null)
			{
				libList2 = new List<string>();
				foreach(var t in data.Values)
				{
					libList2.Add(t.lib2);
				}
			}
			return libList2;
		}
		
		/// <summary>
		/// Passes every non-empty entry of both lists to TFilter.GetFilterWord and collects the
		/// non-empty results one per line; the report is logged as an error even when nothing was
		/// found.
		/// </summary>
		public static void CheckFilter()
		{
			string log = "";
			foreach(var t in GetLib1())
			{
				string text = t;
				if(string.IsNullOrEmpty(text))  continue;
				string result = TFilter.GetFilterWord(text);
				if(string.IsNullOrEmpty(result) == false) log+=(result +"\n");
			}
			foreach(var t in GetLib2())
			{
				string text = t;
				if(string.IsNullOrEmpty(text))  continue;
				string result = TFilter.GetFilterWord(text);
				if(string.IsNullOrEmpty(result)==false) log+=(result +"\n");
			}
			Debug.LogError("check random_name.xml\n" + log);
		}

		/// <summary>
		/// A coin flip chooses either one lib1 word alone or a lib1 word followed by a lib2 word,
		/// so "Swift" and "Tiger" give "SwiftTiger". Empty lists fall back to a prefixed random
		/// number.
		/// </summary>
		public static string GetRandomName()
		{
			bool is1 = RandomUtils.GetRandomBool();
			int index;
			List<string> lib1 = GetLib1();
			List<string> lib2 = GetLib2();
			if(is1)
			{
				int count1 = lib1.Count;
				if(count1==0) return "name1_"+RandomUtils.GetRandomInt(0, 10000);
				index = RandomUtils.GetRandomInt(0, count1);
				return lib1[index];
			}
			else
			{
				int count2 = lib2.Count;
				int count1 = lib1.Count;
				if(count1==0||count2==0) return "name1_2_"+RandomUtils.GetRandomInt(0, 10000);
				index = RandomUtils.GetRandomInt(0, count1);
				string n1 = lib1[index];
				index = RandomUtils.GetRandomInt(0, count2);
				string n2 = lib2[index];
				return n1+n2;
			}
		}
	}
}
