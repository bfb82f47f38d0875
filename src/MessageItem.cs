/*
 * Wraps one message row prefab. The constructor finds the child widgets by name. SetData stores a
 * MessageData and fills the name, text, date, sex icon and new marker. The click handlers, SetHead
 * and SetName all read the stored message or sender pid, so SetData must run before any of them.
 */
using System;
using UnityEngine;
using Com.Game;
using Com.Data;
using DORVOZA.Common;

public class MessageItem : ItemView
{
    private Button m_btnHead;
    private Button m_btnHandle;
    private UISprite m_spHead;
    private UITexture m_texHead;
    private HeadItem m_HeadItem;
    private UILabel m_lblName;
    private UISprite m_spSex;
    private UILabel m_lblContent;
    private UILabel m_lblDate;
    private GameObject m_goNew;

    public MessageData curData;
    public MessageItem(GameObject go)
    {
        transform = go.transform;
        FillNameData(transform);
        m_btnHead = this.FindComponent<Button>("IconHead");
        m_btnHead.onClick = ClickHead;
        m_spHead = this.FindComponent<UISprite>("HeadFg");
        m_texHead = this.FindComponent<UITexture>("HeadFgTex");
        m_HeadItem = new HeadItem(m_spHead, m_texHead);
        // The texture head starts hidden; HeadItem holds both head widgets for later SetHead
        // calls.
        NGUITools.SetActive(m_texHead, false);
        m_lblName = this.FindComponent<UILabel>("LblName");
        m_spSex = this.FindComponent<UISprite>("ImgSex");
        m_lblContent = this.FindComponent<UILabel>("LblContent");
        m_lblDate = this.FindComponent<UILabel>("LblDate");
        m_goNew = FindTransform("ImgNew").gameObject;
        m_btnHandle = this.FindComponent<Button>("BtnHandle");
        m_btnHandle.onClick = ClickHandle;
    }


    private void ClickHead(GameObject go)
    {
        Singleton<PCMessageView>.Instance.CloseView();
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid,true,true);
    }

    private void ClickHandle(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.ShowMessageExtendBtn(curData.mid, curData.pid, go.transform.position);
    }

    public void SetData(MessageData data)
    {
        curData = data;
        m_lblName.text = data.name;
        m_lblContent.text = data.content;
        // data.time counts seconds. It is converted to a DateTime and shown as year-month-day,
        // without the time of day.
        DateTime time = CommonUtils.GetDateTimeBySecond(data.time);
        m_lblDate.text = time.ToString("yyyy-MM-dd");
        SetSex(data.sex);
        // The new marker shows only when isNew is exactly 1.
        m_goNew.SetActive(data.isNew == 1);

        // The handle button shows only when the person center being viewed belongs to the local
        // player or the message was written by the local player. Every other row hides it.
        if (Singleton<PersonCenterModule>.Instance.curPcPid == World.pid || data.pid == World.pid)
            m_btnHandle.SetActive(true);
        else
            m_btnHandle.SetActive(false);
    }

    /// <summary>
    /// Any value other than 1, including 0, shows the girl icon.
    /// </summary>
    public void SetSex(uint sex)
    {
        if(sex ==1)
            m_spSex.spriteName = "icon_boy";
        else
            m_spSex.spriteName = "icon_girl";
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
