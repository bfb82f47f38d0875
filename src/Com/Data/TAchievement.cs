/*
 * Holds one row of the achievement table. The TData<TAchievement> base loads these rows from the
 * XML file named by fileName. Per-stage goals, scores, stage descriptions and fight images are
 * kept in dictionaries keyed by int. GetAllData turns every loaded row into an AchievementData for
 * callers.
 */
using System.Collections.Generic;
namespace Com.Data{
public class TAchievement : TData<TAchievement>
{
	public static readonly string fileName = "achievement";

	private int _id;
	private string _name;
	private Dictionary<int, int> _achieve;
	private Dictionary<int, int> _score;
	private string _achievement_desc;
	private Dictionary<int, string> _stage_desc;
	private string _image;
	private Dictionary<int, string> _image_fight;

	public int id
	{
		get { return _id; }
		protected set { _id = value; }
	}

	public string name
	{
		get { return _name; }
		protected set { _name = value; }
	}

	public Dictionary<int, int> achieve
	{
		get { return _achieve; }
		protected set { _achieve = value; }
	}

	public Dictionary<int, int> score
	{
		get { return _score; }
		protected set { _score = value; }
	}

	public string achievement_desc
	{
		get { return _achievement_desc; }
		protected set { _achievement_desc = value; }
	}

	public Dictionary<int, string> stage_desc
	{
		get { return _stage_desc; }
		protected set { _stage_desc = value; }
	}

	public string image
	{
		get { return _image; }
		protected set { _image = value; }
	}

	public Dictionary<int, string> image_fight
	{
		get { return _image_fight; }
		protected set { _image_fight = value; }
	}

	public static List<AchievementData> GetAllData()
	{
		List<AchievementData> datas = new List<AchievementData>();
		AchievementData item;
		// Each row is wrapped in a new AchievementData. Before the table is initialised, data is
		// empty, so the result is an empty list.
		foreach (TAchievement t in data.Values)
		{
			item = new AchievementData(t);
			datas.Add(item);
		}
		return datas;
	}
}
}
