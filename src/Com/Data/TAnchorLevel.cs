/*
 * Maps a popularity value to a level id using the pop thresholds of the anchor level table.
 */
namespace Com.Data{
public class TAnchorLevel : TData<TAnchorLevel>
{
	public static readonly string fileName = "anchor_level";

	private ulong _pop;

	public ulong pop
	{
		get { return _pop; }
		protected set { _pop = value; }
	}

	public static int GetLevel(ulong pop)
	{
		int level = 1;
		int count = 1;
		// Scans rows in enumeration order and returns the id of the first row whose pop is at
		// least the input. If the input is above every row, the last row's id is returned, and 1
		// is returned for an empty table. With pops 100 then 300, an input of 150 gives the second
		// row's id and 500 gives the last row's.
		foreach (TAnchorLevel t in data.Values)
		{
			if (pop <= t.pop)
			{
				level = t.id;
				break;
			}
			else
			{
				if (count == data.Count && pop > t.pop)
					level = t.id;
			}
			count++;
		}
		return level;
	}
}
}
