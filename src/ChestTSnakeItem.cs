/*
 * Fills one team-snake row from its type. It reads the current level from ChestModel, then shows
 * the matching table row's icon, name and upgrade cost. Clicks go either to the model preview in
 * ChestUpgradeView or to ChestControl's level-up for the same type.
 */
using System;
using UnityEngine;
using Com.Data;
using Com.Game.Data;
using Com.Game;
using DORVOZA.Common;

public class ChestTSnakeItem : ItemView
{
    private UISprite         m_spSnakeIcon1;
    private UISprite         m_spSnakeIcon2;
    private UILabel         m_lblName;
    private Button m_btnUpgrade;
    private UILabel m_labCostNum;
    private int curType;

    public ChestTSnakeItem(GameObject go)
    {
        this.transform = go.transform;
        FillNameData(transform);
        m_spSnakeIcon1 = this.FindComponent<UISprite>("ImgSnake_1");
        m_spSnakeIcon2 = this.FindComponent<UISprite>("ImgSnake_2");
        m_lblName = this.FindComponent<UILabel>("LblSnakeDesc");
        m_labCostNum = this.FindComponent<UILabel>("LblCostNum");
        // Clicking the row itself opens the model preview; the upgrade button is a separate child
        // with its own handler.
        transform.GetComponent<Button>().onClick = onClickItem;

        m_btnUpgrade = this.FindComponent<Button>("BtnUpgrade");
        m_btnUpgrade.onClick = ClickUpgrade;
        m_btnUpgrade.label.text = TLanguage.GetContent(241269);
    }

    private void onClickItem(GameObject go)
    {
        Singleton<ChestUpgradeView>.Instance.ShowTeamSnakeModel(curType);
    }

    private void ClickUpgrade(GameObject go)
    {
        Singleton<ChestControl>.Instance.TeamSnakeAddLevel(curType);
    }

    public void SetData(int type)
    {
        // m_lblName is only assigned in the constructor, so a failed lookup there makes both
        // SetData and UpdateView do nothing.
        if (m_lblName == null) return;
        curType = type;
        this.UpdateView();
    }

    public void UpdateView()
    {
        if (m_lblName == null) return;
        int curLevel = Singleton<ChestModel>.Instance.GetTeamSnakeLevel(curType);
        TGroupteamPlayer data = TGroupteamPlayer.GetDataByTypeAndLevel(curType, curLevel);
        int curMaxLevel = TGroupteamPlayer.GetMaxLevelByType(curType);
        UIAtlas atlas1 =  m_spSnakeIcon1.atlas;
        // The icon may live in either of two atlases. If icon 1's atlas holds the sprite, icon 1
        // shows it; otherwise icon 2 is shown with that sprite name.
        if (atlas1.GetListOfSprites().Contains(data.icon))
        {
            NGUITools.SetActive(m_spSnakeIcon1, true);
            NGUITools.SetActive(m_spSnakeIcon2, false);
            m_spSnakeIcon1.spriteName = data.icon;
        }
        else
        {
            NGUITools.SetActive(m_spSnakeIcon1, false);
            NGUITools.SetActive(m_spSnakeIcon2, true);
            m_spSnakeIcon2.spriteName = data.icon;
        }
        m_lblName.text = data.name;
        // At max level the upgrade button is hidden. Otherwise the cost is shown plain when quqi
        // covers it and wrapped in NGUI colour markup when it does not; for example, quqi 40
        // against cost 50 gets the marked form.
        if (curLevel == curMaxLevel)  m_btnUpgrade.SetActive(false);
        else
        {
            m_btnUpgrade.SetActive(true);
            if (World.myInfo.quqi >= data.cost) m_labCostNum.text = data.cost.ToString();
            else m_labCostNum.text = "[802020]" + data.cost.ToString()+"[-]";
        }
    }
}
