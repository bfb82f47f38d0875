/*
 * Holds one player's entry for the beauty ranking, filled from the local player, a ranking item or
 * a beauty info message. TopNoticeData is a plain holder of a notice's text and type.
 */
using Com.Net;
using DORVOZA.Common;

public class BeautyData
{
	public ulong id;
	public string name;
	public byte rank;
	public sbyte upFlag;
	public sbyte upRank;
	public byte gender;
	public uint flowers;
	
	/// <summary>
	/// The local player's entry starts with zero flowers; rank, gender and the change fields keep
	/// their defaults.
	/// </summary>
	public BeautyData()
	{
		this.id = World.pid;
		this.name = Singleton<PersonCenterModule>.Instance.GetRoleName();
		this.flowers = 0;
	}
	
	public BeautyData(PRankingItem item)
	{
		id = item.id;
		name = item.account;
		rank = item.rank;
		gender = item.gender;
		upFlag = item.up_flag;
		upRank = item.change_rank;
		flowers = (uint)item.sort_value;
	}
	
	public BeautyData(PBeautyInfo item)
	{
		id = item.pid;
		name = item.name;
		flowers = item.flowers;
	}
}
public class TopNoticeData
{
	public TopNoticeData()
	{
	}
	
	string _contend;
	public string contend
	{
		get{return _contend;}
		set{_contend = value;}
	}
	
	int _type;
	public int type
	{
		get{return _type;}
		set{_type = value;}
	}
}
