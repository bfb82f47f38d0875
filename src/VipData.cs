/*
 * Holds three member display values that start at zero; Reset puts all three back to zero, and
 * SetData overwrites them from a PMemberInfo item.
 */
using Com.Data;
using Com.Net;

/// <summary>
/// VIP数据
/// </summary>
public class VipData
{
    public byte name_color = 0;
	public ushort member_garland = 0;
    public byte member_level = 0;

	/// <summary>
	/// 重置
	/// </summary>
	public void Reset()
	{
		name_color = 0;
		member_garland = 0;
		member_level = 0;
	}

	/// <summary>
	/// 赋值
	/// </summary>
	public void SetData(PMemberInfo item)
	{
		name_color = item.name_color;
		member_garland = item.member_garland;
		member_level = item.member_level;
	}
}
