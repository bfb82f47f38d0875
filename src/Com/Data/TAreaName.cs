/*
 * Translates a location string into its display name through the area_name table.
 */
namespace Com.Data{
public class TAreaName : TData<TAreaName>
{
	public static readonly string fileName = "area_name";

	private string _locate;
	private string _show_name;

	public string locate
	{
		get { return _locate; }
		protected set { _locate = value; }
	}

	public string show_name
	{
		get { return _show_name; }
		protected set { _show_name = value; }
	}

	public static string GetAreaShowName(string location)
	{
		// Falls back to the input itself when no row's locate matches or the table is not loaded.
		string area = location;
		foreach (TAreaName kv in data.Values)
		{
			if(location == kv.locate)
			{
				area = kv.show_name;
				break;
			}
		}
		return area;
	}
}
}
