/*
 * Wraps one liker cell. The constructor finds the widgets and makes the whole cell a button.
 * SetData stores a LikeData and shows its name and like count. Clicks, SetHead and SetName then
 * use the stored pid, so SetData must come first.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class PCLikeItem : ItemView
{
    private UISprite m_spHead;
    private UITexture m_texHead;
    private HeadItem m_HeadItem;
    private UILabel m_lblLikeNum;
    private UILabel m_lblName;

    public LikeData curData;
    public PCLikeItem(GameObject go)
    {
        transform = go.transform;
        FillNameData(transform);
        // The Button sits on the cell root itself, so a click anywhere on the cell opens the
        // liker's person info.
        transform.GetComponent<Button>().onClick = ClickItem;
        m_spHead = this.FindComponent<UISprite>("HeadFg");
        m_texHead = this.FindComponent<UITexture>("HeadFgTex");
        m_HeadItem = new HeadItem(m_spHead, m_texHead);
        m_lblLikeNum = this.FindComponent<UILabel>("LblLikeNum");
        m_lblName = this.FindComponent<UILabel>("LblName");
    }

    private void ClickItem(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid,true,true);
    }


    public void SetData(LikeData data)
    {
        curData = data;
        m_lblLikeNum.text = data.count.ToString();
        m_lblName.text = data.name;
    }

    public void SetHead(string headUrl)
    {
        m_HeadItem.SetData(curData.pid, headUrl, false);
    }

    public void SetName()
    {
        if (m_lblName == null)
            return;
        SetName(curData.pid, m_lblName);
    }
}
