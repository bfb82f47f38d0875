/*
 * Returns text by id from the data table, with optional argument formatting or a random pick.
 */
using System;
using System.Collections.Generic;

namespace Com.Data
{
	public class TLanguage : TData<TLanguage>
	{
		public static readonly string fileName = "chinese";

		private string _content;

		public string content { get => _content; protected set => _content = value; }

		private static List<int> idList = null;

		public static string GetContent(int id, params object[] param)
		{
			if (Contains(id))
			{
				// String.Format fills {0}-style placeholders and throws FormatException when the
				// text cites more arguments than were given. Literal "\n" pairs then become
				// newlines, which the single-argument overload doesn't do.
				string content = String.Format(GetData(id).content, param);
				content = content.Replace("\\n", "\n");
				return content;
			}
			else
				return "unknown chinese id=" + id;
		}
		
		public static string GetContent(int id)
		{
			if (Contains(id))
			{
				return GetData(id).content;
			}
			else
				return "unknown chinese id=" + id;
		}
		
		public static string GetRandomContent()
		{
			return GetContent(GetRandomId());
		}

		public static int GetRandomId()
		{
			// The key list is built on the first call and reused after that.
			if (idList == null)
			{
				idList = new List<int>();
				foreach (int id in data.Keys)
				{
					idList.Add(id);
				}
			}

			int size = idList.Count;
			int index = RandomUtils.GetRandomInt(size);
			return idList[index];
		}
	}
}
