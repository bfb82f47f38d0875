/*
 * Drives one row of a family invite or fans list. Init finds the row's child widgets and wires its
 * buttons, and SetData shows one FamilyPlayerData record. Clicks act on the player id of the
 * record currently shown. Init has to run before SetData, SetSex or SetName touch the widgets it
 * stores.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class FamilyInviteItem : ListItem<FamilyPlayerData>
{
    Transform myTran;
    UISprite m_spHead;
    UITexture m_texHead;
    UILabel m_lblName;
    UISprite m_spSex;
    Button m_btnInvite;
    Button m_btnHead;
    UILabel m_lblOnline;
    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);
        m_spHead = this.FindComponent<UISprite>("HeadFg");
        m_texHead = this.FindComponent<UITexture>("HeadFgTex");
        // Starts with the texture head hidden, leaving the sprite head showing.
        NGUITools.SetActive(m_texHead, false);
        m_lblName = this.FindComponent<UILabel>("LblName");
        m_spSex = this.FindComponent<UISprite>("ImgSex");        
        m_btnInvite = this.FindComponent<Button>("BtnInvite");
        m_btnInvite.onClick += ClickInvite;
        m_btnInvite.label.text = Com.Data.TLanguage.GetContent(240314);
        m_btnHead = this.FindComponent<Button>("IconHead");
        m_btnHead.onClick += ClickHead;
        m_lblOnline = this.FindComponent<UILabel>("LblOnLine");
        m_GradeItem = new GradeItem(transform.FindChild("GoGrade"));
        m_HeadItem = new HeadItem(m_spHead, m_texHead);
    }

    void ClickInvite(GameObject go)
    {
        Singleton<FamilyControl>.Instance.InviteFriendReq(curData.pid);
    }

    void ClickHead(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid, true, true);
    }

    public override void SetData(FamilyPlayerData data)
    {
        base.SetData(data);
        SetPid( data.pid);
        m_lblName.text = data.name;
        SetSex(data.sex);
        m_GradeItem.SetGradeStar(curData.allStar);
        // Fans show their online status and no invite button; anyone else gets an empty status
        // line and an active invite button.
        if (data.isFans) {
            m_lblOnline.text = FamilyModel.GetOnlineStatus(data.status);
            m_btnInvite.SetActive(false);
        } else {
            m_lblOnline.text = "";
            m_btnInvite.SetActive(true);
        }            
    }

    public void SetSex(int sex)
    {
        // Only 1 selects the boy icon; any other value, including 0, shows the girl icon.
        if (sex == 1) m_spSex.spriteName = "icon_boy";
        else m_spSex.spriteName = "icon_girl";
    }

    public void SetName()
    {
        // Returns quietly when Init has not run or did not find the name label.
        if (m_lblName == null)
            return;
        SetName(curData.pid, m_lblName, 1);
    }
}
