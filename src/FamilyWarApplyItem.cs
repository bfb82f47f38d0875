/*
 * Drives one row of the war-team join-request list. The constructor binds the row's labels, sex
 * sprite and buttons; SetData fills them from a WarTeamMemberData; SetHead and SetName fill the
 * avatar and name separately. The agree and ignore buttons both forward curData.pid to
 * FamilyWarControl.AnswerApplyWarTeam, with 1 for agree and 2 for ignore. The head button opens
 * that player's info view, so SetData must run before any button is clicked.
 */
using Com.Game;
using Com.Game.Data;
using UnityEngine;
using DORVOZA.Common;

public class FamilyWarApplyItem : ItemView
{
    private UISprite m_spHead;
    private UITexture m_texHead;
    private UILabel m_lblName;
    private UILabel m_lblGrade;
    private UISprite m_spSex;
    private Button m_btnAgree;
    private Button m_btnIgnore;
    private Button m_btnHead;

    private HeadItem m_HeadItem;

    public WarTeamMemberData curData;

    public FamilyWarApplyItem(GameObject go)
    {
        transform = go.transform;
        FillNameData(transform);

        m_spHead = FindComponent<UISprite>("HeadFg");
        m_texHead = FindComponent<UITexture>("HeadFgTex");
        // The texture variant of the avatar starts hidden; HeadItem later receives both the sprite
        // and the texture.
        NGUITools.SetActive(m_texHead, false);
        m_lblName = FindComponent<UILabel>("LblName");
        m_lblGrade = FindComponent<UILabel>("LblGrade");
        m_spSex = FindComponent<UISprite>("ImgSex");
        m_btnAgree = FindComponent<Button>("BtnAgree");
        m_btnAgree.onClick = ClickAgree;
        m_btnIgnore = FindComponent<Button>("BtnIgnore");
        m_btnIgnore.onClick = ClickIgnore;
        m_btnHead = FindComponent<Button>("IconHead");
        // The head button adds ClickHead with +=, while the agree and ignore buttons replace their
        // onClick with =.
        m_btnHead.onClick += ClickHead;

        m_HeadItem = new HeadItem(m_spHead, m_texHead);
    }

    private void ClickAgree(GameObject go)
    {
        Singleton<FamilyWarControl>.Instance.AnswerApplyWarTeam(1, curData.pid);
    }

    private void ClickIgnore(GameObject go)
    {
        Singleton<FamilyWarControl>.Instance.AnswerApplyWarTeam(2, curData.pid);
    }

    private void ClickHead(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid);
    }

    public void SetData(WarTeamMemberData data)
    {
        curData = data;

        m_lblName.text = curData.name;
        m_lblGrade.text = PersonCenterModule.GetGradeNameAndStar((int)curData.grade);
        SetSex(curData.sex);
    }

    /// <summary>
    /// Only a value of 1 picks the boy icon; 0 or any other value picks the girl icon.
    /// </summary>
    public void SetSex(uint sex)
    {
        if(sex == 1)
        {
            m_spSex.spriteName = "icon_boy";
        }else
        {
            m_spSex.spriteName = "icon_girl";
        }
    }

    public void SetHead(string headUrl)
    {
        // Uses curData.pid, not leaderId; SetData(PTeamApplyPlayer) never sets leaderId, so on an
        // apply row it keeps its default of 0.
        m_HeadItem.SetData(curData.pid, headUrl);
    }

    public void SetName()
    {
        // Returns quietly when the name label is missing; otherwise curData must already be set,
        // since its pid is read.
        if (m_lblName == null)
            return;
        SetName(curData.pid, m_lblName);
    }
}
