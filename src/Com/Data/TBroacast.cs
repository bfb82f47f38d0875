/*
 * Plain record for one row of the broadcast table: two frame images, a text id, a name and an item
 * picture. The TData<TBroacast> loader fills it from the file named by fileName.
 */
namespace Com.Data{
public class TBroacast : TData<TBroacast>
{
	public static readonly string fileName = "broadcast";

	/// <summary>
	/// _id and _name back the id and name properties declared here, which hide the base TData
	/// members of the same names.
	/// </summary>
	private int _id;
	private string _frame;
	private string _frame2;
	private int _chinese_id;
	private string _name;
	private string _itempic;

	public int id
	{
		get { return _id; }
		protected set { _id = value; }
	}

	public string frame
	{
		get { return _frame; }
		protected set { _frame = value; }
	}

	public string frame2
	{
		get { return _frame2; }
		protected set { _frame2 = value; }
	}

	public int chinese_id
	{
		get { return _chinese_id; }
		protected set { _chinese_id = value; }
	}

	public string name
	{
		get { return _name; }
		protected set { _name = value; }
	}

	public string itempic
	{
		get { return _itempic; }
		protected set { _itempic = value; }
	}
}
}
