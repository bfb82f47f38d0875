using UnityEngine;

/// <summary>
/// One player who liked this profile, with how many times they did so.
/// </summary>
public class LikeData{

	#region 属性
	
	/// <summary>
	/// 点赞者Id
	/// </summary>
	private ulong _pid;
	public ulong pid
	{
		get { return _pid; }
		set { _pid = value; }
	}
	
	/// <summary>
	/// 点赞次数
	/// </summary>
	private uint _count;
	public uint count
	{
		get { return _count; }
		set { _count = value; }
	}
	
	/// <summary>
	/// 点赞者名称
	/// </summary>
	private string _name;
	public string name
	{
		get { return _name; }
		set { _name = value; }
	}

	#endregion
	
	/// <summary>
	/// 赋值
	/// </summary>
	public void SetData(Com.Net.PLikeItem item){
		_pid = item.pid;
		_count = item.count;
		_name = item.name;
	}
}
