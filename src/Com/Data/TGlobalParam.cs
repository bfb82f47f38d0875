/*
 * Reads named global parameters with type conversion. Every getter first calls InitDic, which on
 * the first call copies the inherited data table into a name-to-value map; the map is never
 * rebuilt after that.
 */
using System.Collections.Generic;
using System;

namespace Com.Data
{
	public class TGlobalParam : TData<TGlobalParam>
	{
		public static readonly string fileName = "global_param";

		private static Dictionary<string, string> dic;

		private string _value;

		public string value { get => _value; protected set => _value = value; }

		private static void InitDic()
		{
			if (dic == null)
			{
				dic = new Dictionary<string, string>();
				foreach (TGlobalParam temp in data.Values)
				{
					// Indexer assignment means a later record with a repeated name overwrites the
					// earlier one.
					dic[temp.name] = temp.value;
				}
			}
		}

		public static int GetInt(string key)
		{
			InitDic();
			if (dic.ContainsKey(key))
			{
				int result;
				// A stored "12" yields 12; text that isn't an int yields -99999, and a missing key
				// yields -1.
				if (Int32.TryParse(dic[key], out result))
					return result;
				else
					return -99999;
			}
			else
			{
				return -1;
			}
		}

		public static string GetString(string key)
		{
			InitDic();
			if (dic.ContainsKey(key))
			{
				return dic[key];
			}
			else
			{
				return "none";
			}
		}

		public static Dictionary<string, string> GetDictionary(string key)
		{
			InitDic();
			Dictionary<string, string> result = new Dictionary<string, string>();
			if (dic.ContainsKey(key))
			{
				result = CommonUtils.ParseMap(dic[key], ':', ',');
			}

			return result;
		}

		public static List<string> GetList(string key)
		{
			InitDic();
			List<string> result = new List<string>();
			if (dic.ContainsKey(key))
			{
				result = CommonUtils.ParseListAny<string>(dic[key], ',');
			}

			return result;
		}
		
		public static DateTime GetDatetime(string time)
		{
			InitDic();
			DateTime result = new DateTime();
			if (dic.ContainsKey(time))
			{
				// DateTime.Parse throws FormatException on text it can't parse; a missing key
				// returns the default DateTime.
				result = DateTime.Parse(dic[time]);
			}

			return result;
		}
	}

}
