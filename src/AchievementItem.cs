/*
 * Wraps one tile cloned from a template placed beside it. SetData paints the table entry in a
 * default look with the mask on and the wear button hidden. SetCurData then overwrites that look
 * with the player's record: level background, a date taken from the ticks, and the wear button.
 * Clicks go to AchievementModel: the wear click uses the record kept by SetCurData and the info
 * click uses the id kept by SetData.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class AchievementItem : ItemView
{
	private AchievementData adata;

	private UISprite spMask;
	private UISprite spHead;
	private UISprite bgHead;
	private UILabel lblName;
	private UILabel lblTime;

	private Button btnWear;
	private Button btnInfo;

	/// <summary>
	/// Id from the last SetData, stored even when the table has no such entry, so the info click
	/// still works.
	/// </summary>
	private int aid = 0;

	public AchievementItem(GameObject go)
	{
		this.transform = UnityEngine.Object.Instantiate(go).transform;
		this.transform.parent = go.transform.parent;
		this.transform.localScale = Vector3.one;
		this.transform.localPosition = go.transform.localPosition;
		this.FillNameData(this.transform);

		spMask = this.FindComponent<UISprite>("ItemMask");
		lblName = this.FindComponent<UILabel>("LblName");
		lblTime = this.FindComponent<UILabel>("LblTime");
		spHead = this.FindComponent<UISprite>("SpHead");
		bgHead = this.FindComponent<UISprite>("BgHead");
		btnWear = this.FindComponent<Button>("BtnWear"); 
		btnWear.onClick = this.ClickBtnWear;
		btnInfo = this.FindComponent<Button>("BtnBg");
		btnInfo.onClick = this.ClickBtnInfo;

	}


	public void SetData(AchievementData data)
	{
		// Cleared so a reused tile keeps no stale record; the wear button hidden below is shown
		// again only by SetCurData, which refills this.
		this.adata = null;
		this.aid = data.id;
		TAchievement temp = TData<TAchievement>.GetData(data.id);
		if (temp == null)
		{
			OutLog.Error(null,"error Achievement id:" + data.id);
			return;
		}
		this.lblName.text = temp.name;
		this.spHead.spriteName = temp.image;
		this.bgHead.spriteName = Singleton<AchievementModel>.Instance.GetBgByLevel(0);
		this.lblTime.text = TLanguage.GetContent(241221);
		this.btnWear.SetActive(false);
		NGUITools.SetActive(this.spMask, true);
	}

	public void SetWear(bool isWear)
	{
		if(isWear)
			this.btnWear.label.text = TLanguage.GetContent(241222);
		else
			this.btnWear.label.text = TLanguage.GetContent(241223);
	}

	public void SetCurData(AchievementData data)
	{
		TAchievement temp = TData<TAchievement>.GetData(data.id);
		if (temp == null)
		{
			OutLog.Error(null,"error Achievement id:" + data.id);
			return;
		}
		this.adata = data;
		this.lblName.text = temp.name;
		this.spHead.spriteName = temp.image;
		this.bgHead.spriteName = Singleton<AchievementModel>.Instance.GetBgByLevel(data.level);
		int num = data.tick.Count;
		// The date shown comes from the last entry in tick, read as seconds and formatted
		// year.month.day; with no ticks the default time text stays.
		if(num > 0)
			this.lblTime.text = CommonUtils.GetDateTimeBySecond (data.tick[num-1]).ToString ("yyyy.MM.dd") + TLanguage.GetContent(241224);
		else
			this.lblTime.text = TLanguage.GetContent(241221);
		// Wearing is offered only for the viewed player's own achievements with at least one tick;
		// the mask covers tiles without ticks.
		this.btnWear.SetActive(num > 0 && Singleton<AchievementModel>.Instance.isMyAchievement);
		NGUITools.SetActive(this.spMask, num <= 0);
	}

	private void ClickBtnWear(GameObject go)
	{
		Singleton<AchievementModel>.Instance.WearAchieveItem(this.adata.id);
	}

	private void ClickBtnInfo(GameObject go)
	{	
		Singleton<AchievementModel>.Instance.OpenAchieveInfoView (this.aid);
	}

}
