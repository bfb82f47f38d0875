/*
 * A friend-list row bound to ChatPersonData. Init finds the row's widgets, makes a click on the
 * row open a conversation with that person, and makes the handle button show the action buttons at
 * the row's position. SetData records the pid, fills the labels, unread mark and gender icon, then
 * UpdateSelect highlights the row if it is the current conversation.
 */
using UnityEngine;
using DORVOZA.Common;

///好友列表项
public class ChatPmPersonItem : ListItem<ChatPersonData>
{
    UISprite m_spHead;
    UITexture m_texHead;
    UILabel m_lblName;
    UILabel m_lblDesc;
    UISprite m_spSex;
    UISprite m_spBg;
    GameObject m_goMark;

        public override void Init(UnityEngine.Transform rootTransform)
    {
        base.Init(rootTransform);

        transform.GetComponent<Button>().onClick = this.ClickItem;
        m_spHead = this.FindComponent<UISprite>("HeadFg");
        m_texHead = this.FindComponent<UITexture>("HeadFgTex");
        NGUITools.SetActive(m_texHead, false);
        // m_HeadItem is the inherited field that ListItem.SetHead uses to load the head image.
        m_HeadItem = new HeadItem(m_spHead, m_texHead);
        m_lblName = this.FindComponent<UILabel>("LblName");
        m_lblDesc = this.FindComponent<UILabel>("LblDesc");
        m_spSex = this.FindComponent<UISprite>("ImgSex");
        m_spBg = this.FindComponent<UISprite>("ImgBg");
        m_goMark = FindTransform(@"ImgMark").gameObject;

        this.FindComponent<Button>("BtnHandle").onClick = OnClickHandle;
    }

        void ClickItem(GameObject go)
    {
        Singleton<ChatModel>.Instance.TalkToPerson(curData.pid);
        
    }

        void OnClickHandle(GameObject go)
    {
        Singleton<ChatModel>.Instance.ShowBtnsView(curData.pid, transform.position);
    }

        public override void SetData(ChatPersonData data)
    {
        base.SetData(data);
        // Sets the pid before filling the labels so curPid and Pid already match this person.
        SetPid(data.pid);

        m_lblName.text = curData.name;
        m_lblDesc.text = curData.desc;
        m_goMark.SetActive(curData.isHaveNewMsg);
        SetSex(curData.gender);

        UpdateSelect();
    }

        public void UpdateSelect()
    {
        if (Singleton<ChatModel>.Instance.curTalkPid == curData.pid)
        {
            m_spBg.spriteName = "panel-zuoceliaotianxuanzhong";
            // Clears the flag in the data as well, so a later SetData with the same object keeps
            // the mark hidden.
            UpdateHaveNew(false);
        }
        else
            m_spBg.spriteName = "panel-zuoceliaotian";
    }

        public void UpdateHaveNew(bool haveNew)
    {
        curData.isHaveNewMsg = haveNew;
        m_goMark.SetActive(haveNew);
    }

        public void SetSex(uint sex)
    {
        // Gender 1 shows the male icon; any other value shows the female one.
        if (sex == 1)
            m_spSex.spriteName = "gender__man";
        else
            m_spSex.spriteName = "gender__woman";
    }

        public void SetName()
    {
        // Returns when Init has not run yet; otherwise the name is looked up by pid.
        if (m_lblName == null) return;
        SetName(curData.pid, m_lblName, 1);
    }
}
