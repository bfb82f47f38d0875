/*
 * One day cell of a monthly sign-in calendar. SetData reads the day's status from MonthSignModel
 * and the reward count and type from TSign, then sets the icon, labels and count badge. A click
 * forwards curDay to MonthSignView.SelectDay, and UpdateSelect highlights the background only when
 * its day matches this cell's.
 */
using UnityEngine;
using Com.Data;

public class DaySignItem : ItemView {
	private UISprite m_spItemBg;
	private UISprite m_spSign;
	private UISprite m_spNumBg;
	private UILabel m_lblDay;
	private UILabel m_lblSign;
	private UILabel m_lblNum;
	public int curDay;

	public DaySignItem(GameObject go)
	{
		this.transform = go.transform;
		FillNameData(transform);

		transform.GetComponent<Button>().onClick = ClickItem;
		m_spItemBg= FindComponent<UISprite>("ItemBg");
		m_spSign = FindComponent<UISprite>("ImgSign");
		m_lblDay = FindComponent<UILabel>("LblDay");
		m_lblSign = FindComponent<UILabel>("LblSign");
		m_lblNum = FindComponent<UILabel>("LblNum");
		m_spNumBg = FindComponent<UISprite>("ImgNumBg");
	}
    private void ClickItem(GameObject go)
	{
		MonthSignView.Instance.SelectDay(curDay);
	}
	
	public void SetData(int day)
	{
		m_lblDay.text = day.ToString();
		curDay = day;
        m_lblNum.text = "x" + TSign.GetRewardNum(day);

        DaySignStatus status = MonthSignModel.Instance.GetDaySignStatus(day);
		
		string rewardTypeStr = "panel-qiqiu";
		
		// Reward type 1 uses one icon; every other type uses the candy icon.
		if(TSign.GetRewardType(curDay)==1)
            rewardTypeStr = "panel-qiqiu";
		else
            rewardTypeStr = "icon-tangguo";
				
		// The count badge is hidden only for signed days, whose count label is also cleared below.
		NGUITools.SetActive(m_spNumBg,status!=DaySignStatus.Signed);
		switch (status) {
		case DaySignStatus.CanSign:
			m_spSign.spriteName = rewardTypeStr;
			m_lblSign.text = TLanguage.GetContent(240476);
			break;
		case DaySignStatus.Signed:
			m_spSign.spriteName = "qiandao";
			m_lblSign.text = "";
			m_lblNum.text = "";
			break;
		case DaySignStatus.LostSign:
			m_spSign.spriteName = rewardTypeStr;
			m_lblSign.text = TLanguage.GetContent(240477);
			break;
		case DaySignStatus.UnableSign:
			m_spSign.spriteName = rewardTypeStr;
			m_lblSign.text = "";
			break;
		}

		// The model's current day always gets the claim text, overriding the status text, even
		// when already signed.
		if(curDay == MonthSignModel.Instance.curDay)
			m_lblSign.text = TLanguage.GetContent(240476);
	}
	
	public void UpdateSelect(int day)
	{
		if(day == curDay)
			m_spItemBg.spriteName = "panel-qiandaodixuanzhong";
		else
			m_spItemBg.spriteName = "panel-qiandaodi";
	}	
}
