/*
 * Renders one cell of a login reward panel, where indices 1 to 7 are daily rewards and index 8 is
 * an extra reward with its own time-window status. SetData works out the current day from
 * MonthSignModel and fills the description, then UpdateItem picks the button state and the reward
 * list from TSevenReward. SetRewardView then shows the icon widget for that reward type. A click
 * asks MonthSignControl for the reward, passing 2 for index 8 and 1 otherwise, and only when the
 * model reports CanSign. SetData must run before any click, because curDay is only set there.
 */
using UnityEngine;
using Com.Data;
using System.Collections.Generic;
using System;

public class DayLigonItem : ItemView {
	private UITexture m_texSnake;
	private UISprite m_spIcon;
	private UISprite m_spIcon1;
	private UISprite m_garlandIcon;
	private UISprite m_garlandEdge1;
	private UISprite m_garlandEdge2;

	private UILabel m_lblDesc;
	private UILabel m_lblReward;
	private Button m_btnGet;
	/// <summary>
	/// One-based cell position; the value 8 switches every method to the extra-reward path.
	/// </summary>
	public int curIndex;
	private int curDay;		//当天多少号
	
	public DayLigonItem(GameObject go)
	{
		this.transform = go.transform;
		FillNameData(transform);

		m_texSnake = FindComponent<UITexture>("texRewardSnake");
        m_spIcon = FindComponent<UISprite>("ImgIcon");
		m_spIcon1 = FindComponent<UISprite>("ImgIcon1");
		m_garlandIcon = FindComponent<UISprite>("GarlandIcon");
		m_garlandEdge1 = FindComponent<UISprite>("GarlandEdge1");
		m_garlandEdge2 = FindComponent<UISprite>("GarlandEdge2");
		m_lblDesc = FindComponent<UILabel>("LblDesc");
		m_lblReward = FindComponent<UILabel>("LblReward");
		m_btnGet = FindComponent<Button>("BtnGet");
		// Assignment replaces any earlier handler rather than adding to it.
		m_btnGet.onClick = ClickBtnGet;
		m_btnGet.label.text = TLanguage.GetContent(240577);
	}
	
	private void  ClickBtnGet(GameObject go)
	{
		// Cell 8 checks only the time-window status. Other cells also need to be the current day:
		// with curDayLoginNum 3 and CanSign, curDay is 4, so only cell 4 sends a request.
		if(curIndex==8)
		{
			if(MonthSignModel.Instance.curDayTimeStatus==DayLoginStatus.CanSign)
				MonthSignControl.Instance.GetDayLoginReward(2);
		}
		else
		{
			if (curIndex == curDay && MonthSignModel.Instance.curDayStatus == DayLoginStatus.CanSign)
                MonthSignControl.Instance.GetDayLoginReward(1);
		}
	}	
	
	public void  SetData( int index)
	{
		curIndex = index;
		// If today is still claimable, the current day is the next unclaimed one (3 claimed gives
		// 4); otherwise today's claim is already counted, so it stays at 3.
		if(MonthSignModel.Instance.curDayStatus == DayLoginStatus.CanSign)
			curDay = MonthSignModel.Instance.curDayLoginNum+1;
		else
			curDay = MonthSignModel.Instance.curDayLoginNum;
		
		List<string> vecTmp;
		if(curIndex == 8)
		{
			// The parameter needs at least two numeric entries, or the index or int.Parse throws;
			// each is multiplied by 60 before GetTimeForHM formats it.
			vecTmp = TGlobalParam.GetList("seven_reward_limit_time");
			m_lblDesc.text = TLanguage.GetContent(241258,
			                                      CommonUtils.GetTimeForHM( int.Parse(vecTmp[0])*60 ),
			                                      CommonUtils.GetTimeForHM( int.Parse(vecTmp[1])*60 ));
		}
		else
		{
			m_lblDesc.text = TLanguage.GetContent(241254,curIndex);
		}
		UpdateItem();
	}
	
	public void  UpdateItem()
	{
		if(curIndex == 8)
		{
			SetSignStatus(MonthSignModel.Instance.curDayTimeStatus);
		}
		else
		{
			// With curDayLoginNum 3, cells 1 to 3 show Signed. If today is already claimed, curDay
			// is also 3 and that earlier branch catches it, so no cell takes the model status. If
			// today is claimable, cell 4 gets CanSign and cells 5 to 7 get UnableSign.
			if(curIndex <=MonthSignModel.Instance.curDayLoginNum)
				SetSignStatus( DayLoginStatus.Signed);
			else if(curIndex == curDay)
				SetSignStatus(MonthSignModel.Instance.curDayStatus);
			else
				SetSignStatus(DayLoginStatus.UnableSign);
		}
		List<int> rewardInfo;
        // Cell 8 looks up its row by the model's curRealDay and uses reward_limit; other cells
        // look up their own index and use reward.
        if (curIndex == 8)
            rewardInfo = TData<TSevenReward>.GetData(MonthSignModel.Instance.curRealDay).reward_limit;
        else
            rewardInfo = TData<TSevenReward>.GetData(curIndex).reward;
		SetRewardView(rewardInfo);
	}
	
	// 设置签到按钮状态
	private void SetSignStatus(DayLoginStatus status)
	{
		// Only CanSign leaves the button enabled. Any status not listed leaves the button as it
		// was.
		switch (status) {
		case DayLoginStatus.CanSign:
			m_btnGet.background.spriteName = "button-siliao";
            m_btnGet.SetActive(true);
            m_btnGet.enabled = true;
            m_btnGet.label.text = TLanguage.GetContent(240577);
			break;
			
		case DayLoginStatus.Signed:
			m_btnGet.SetActive(true);
            m_btnGet.enabled =false;
            m_btnGet.background.spriteName = "button-hui";
            m_btnGet.label.text = TLanguage.GetContent(240485);
			break;

		case DayLoginStatus.UnableSign:
			m_btnGet.background.spriteName = "button-hui";
            m_btnGet.SetActive(true);
            m_btnGet.enabled =false;
            m_btnGet.label.text = TLanguage.GetContent(241257);
			break;
		}
	}
	
	/// <summary>
	/// The list holds the type in [0] and an id or item kind in [1]; types 1 and 8 also read a
	/// count from [2]. All four icon widgets are hidden first, so a reused cell never keeps the
	/// previous reward's icon.
	/// </summary>
	public void SetRewardView(List<int> reward)
	{
		NGUITools.SetActive(m_spIcon, false);
		NGUITools.SetActive(m_spIcon1, false);
		NGUITools.SetActive(m_garlandIcon, false);
		NGUITools.SetActive(m_texSnake, false);
		// A type with no case leaves every icon hidden and the reward label unchanged.
		switch (reward[0]) {
		case 1: //道具
			NGUITools.SetActive(m_spIcon, true);
			if(reward[1]==5) // 棋球豆
			{
                m_spIcon.spriteName = "panel-qiqiu";
				m_lblReward.text = TLanguage.GetContent(241015)+"x"+reward[2];
			}
			else if(reward[1]==6)	// 棋果
			{
                m_spIcon.spriteName = "icon-tangguo";
				m_lblReward.text = TLanguage.GetContent(241016)+"x"+reward[2];
			}
			else if(reward[1]==1)
			{
                m_spIcon.spriteName = "icon-jinyezi";
				m_lblReward.text = TLanguage.GetContent(241014) + "x" + reward[2];
			}
			else
			{
                m_spIcon.spriteName = "icon-tangguo";
				m_lblReward.text ="x"+reward[2];
			}
			break;

		case 2: //头像
			NGUITools.SetActive(m_texSnake, true);
			// Types 2 to 6 all show the texture widget and pass that table's image field and name
			// to SetTexAndName.
			TPlayer tp = TData<TPlayer>.GetData(reward[1]);
			SetTexAndName(tp.body, tp.name);
			break;

		case 3: //灯光
			NGUITools.SetActive(m_texSnake, true);
			TLight tl = TData<TLight>.GetData(reward[1]);
			SetTexAndName(tl.bigImage, tl.name);
			break;

		case 4:
			NGUITools.SetActive(m_texSnake, true);
			TSpeedEffect tse = TData<TSpeedEffect>.GetData(reward[1]);
			SetTexAndName(tse.image, tse.name);
			break;
		case 5: //羽翼
			NGUITools.SetActive(m_texSnake, true);
			TWings ting = TData<TWings>.GetData(reward[1]);
			SetTexAndName(ting.image, ting.name);
			break;
		case 6: //贴纸
			NGUITools.SetActive(m_texSnake, true);
			TStamp ts = TData<TStamp>.GetData(reward[1]);
			// Only stamps pass true, which changes the folder used when loading without asset
			// bundles.
			SetTexAndName(ts.piture, ts.name, true);
			break;
		case 7:  //花环
			NGUITools.SetActive(m_garlandIcon, true);
			// The reward id is cast to uint for the garland lookups, and the label always shows a
			// count of one.
			m_garlandIcon.spriteName = TGarland.GetGarlandByID((uint)reward[1]);
			m_garlandEdge1.spriteName = TGarland.GetGarlandEdgeByID((uint)reward[1], 0);
			m_garlandEdge2.spriteName = TGarland.GetGarlandEdgeByID((uint)reward[1], 1);
			m_lblReward.text = "花环x1";
			break;
		case 8:
			TItems item = TData<TItems>.GetData(reward[1]);
			UIAtlas atlas = m_spIcon.atlas;
			// If the sprite exists in m_spIcon's atlas it is used there; otherwise the same name
			// goes to m_spIcon1.
			if (atlas.GetListOfSprites().Contains(item.imgName))
			{
				NGUITools.SetActive(m_spIcon, true);
				m_spIcon.spriteName = item.imgName;
			}
			else
			{
				NGUITools.SetActive(m_spIcon1, true);
				m_spIcon1.spriteName = item.imgName;
			}
			m_lblReward.text = item.name + "x" + reward[2];
			break;
		}
	}
    /// <summary>
    /// In asset-bundle mode the texture arrives later through a callback, which checks m_texSnake
    /// for null first, so the label below is set before the image. Otherwise the texture is loaded
    /// at once from the stamp or head folder.
    /// </summary>
    private void SetTexAndName( string tex ,string name,bool isStamp=false)
    {
        Texture texture;
        if (AppStart.UseAssetbundle)
        {
			string source = tex;
            AssetManager.Instance.LoadAsset(source,
            (Texture texTmp) =>
            {
                if (m_texSnake == null) return;
                m_texSnake.mainTexture = texTmp;
            });
        }
        else
        {
            if (isStamp)
                texture = ResManager.Instance.Load(string.Format("AssetBundle/Image/stamp/{0}",tex), typeof(Texture)) as Texture;
            else
                texture = ResManager.Instance.Load(string.Format("AssetBundle/Image/head/{0}",tex), typeof(Texture)) as Texture;
            m_texSnake.mainTexture = texture;
        }
		m_lblReward.text = name + "x1";
    }
}
