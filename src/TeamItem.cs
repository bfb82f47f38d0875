/*
 * Drives one slot in the team list. SetInfoBg chooses whether it shows a member's card, with head,
 * name, sex, grade, follow and delete buttons, or an empty invite slot. Awake caches the child
 * widgets and wraps the follow button, so it must run before any setter is called. SetName,
 * SetHead and the head and delete clicks all read PlayerId, so callers set it through SetId before
 * using them.
 */
using Com.Data;
using Com.Net;
using UnityEngine;

/// <summary>
/// 队伍，个人信息，邀请信息条目
/// </summary>
public class TeamItem : MonoBehaviour
{
    public ulong PlayerId;
    private Transform myTran;//自身脚本体

    private Transform m_infoBg;//条目背景
    private Transform m_invtBg;//邀请界面使用

    private TeamData teamData;//队伍数据信息
    private HeadItem headItem;

    private UISprite m_spHead;
    private UITexture m_texHead;
    private UISprite m_spSex;
    private UISprite m_imgGrade;
    private UILabel m_lblName;
    private UILabel m_lblGrade;

    private Button btnAddFollow;
    private Button btnDelete;
    private Button btnHead;
    private AddFollowButton addFollowBtn;

    void Awake()
    {
        myTran = transform;
        m_infoBg = myTran.FindChild("InfoBg");
        m_invtBg = myTran.FindChild("InviteFg");

        btnDelete = m_infoBg.FindChild("DeleteBtn").GetComponent<Button>();

        btnHead = myTran.FindChild("HeadBtn").GetComponent<Button>();
        btnAddFollow = m_infoBg.FindChild("BtnAddFollow").GetComponent<Button>();

        m_lblName = m_infoBg.FindChild("LblPlayer").GetComponent<UILabel>();
        m_lblGrade = m_infoBg.FindChild("LblGrade").GetComponent<UILabel>();
        m_spSex = m_infoBg.FindChild("ImgSex").GetComponent<UISprite>();
        m_imgGrade = m_infoBg.FindChild("ImgGrade").GetComponent<UISprite>();

        m_spHead = m_infoBg.FindChild("HeadImg").GetComponent<UISprite>();
        m_texHead = m_infoBg.FindChild("PcHeadTex").GetComponent<UITexture>();

        addFollowBtn = AddFollowButton.Decorate(btnAddFollow, 0);
        headItem = new HeadItem(m_spHead, m_texHead);
    }

    /// <summary>
    /// 设置class的背景
    /// </summary>
    /// <param name="status"></param>
    public void SetInfoBg(bool status)
    {
        m_infoBg.gameObject.SetActive(status);
        // The two backgrounds are exclusive: showing the member info hides the invite graphic, and
        // hiding it shows the invite graphic.
        m_invtBg.gameObject.SetActive(!status);
    }

    public void SetName()
    {
        PersonCenterModule.Instance.SetVIPName(PlayerId, m_lblName, 1);
    }

    public void UpdateFollow()
    {
        addFollowBtn.SetId(PlayerId);
        // Activity teams hide the follow button. For other types its visibility is left as it was,
        // not turned back on.
        if (TeamModel.Instance.teamType == TeamType.Activity)
        {
            btnAddFollow.SetActive(false);
        }
    }

    public void SetDelBtn(bool status)
    {
        if (status)
        {
            btnDelete.SetActive(true);
            btnDelete.onClick = ClickDeleteMember;
        }
        else
        {
            btnDelete.SetActive(false);
        }
    }

    public void SetHeadBtn(bool status)
    {
        // true opens the member's profile; false opens the invite screen for an empty slot. The
        // button is made visible in both cases.
        if (status)
        {
            btnHead.SetActive(true);
            btnHead.onClick = ClickPersonCenter;
        }
        else
        {
            btnHead.SetActive(true);
            btnHead.onClick = ClickInvite;
        }
    }

    public void SetId(ulong id)
    {
        PlayerId = id;
        addFollowBtn.SetId(id);
        if (TeamModel.Instance.teamType==TeamType.Activity)
        {
            btnAddFollow.SetActive(false);
        }
    }

    public void SetPlayer(string str)
    {
        m_lblName.text = str;
    }

    public void SetSex(uint gender)
    {
        string strSex;
        // Any value other than BOY, including unknown ones, shows the girl icon.
        if (gender == (byte)EnumSex.BOY)
            strSex = "icon_boy";
        else
        {
            strSex = "icon_girl";
        }
        m_spSex.spriteName = strSex;
    }

    public void SetGrade(uint score)
    {
        NGUITools.SetActive(m_imgGrade, true);
        m_imgGrade.spriteName = PersonCenterModule.GetGradeIcon((int)score);
        m_lblGrade.text = PersonCenterModule.GetGradeNameAndStar((int)score);
    }

    public void SetEloScore(uint score)
    {
        // Elo teams show the raw score and hide the grade icon. SetGrade turns the icon back on
        // for ranked grades.
        NGUITools.SetActive(m_imgGrade, false);
        m_lblGrade.text = score.ToString();
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    public void SetHead()
    {
        // The local player's head uses the URL held by PersonCenterModule; other players are
        // looked up by id alone.
        if (World.pid == PlayerId)
        {
            headItem.SetData(PlayerId, PersonCenterModule.Instance.GetMyHeadUrl(), false);
        }
        else
            headItem.SetData(PlayerId, false);

    }

    /// <summary>
    /// 编辑资料界面
    /// </summary>
    private void ClickPersonCenter(GameObject go)
    {
        PersonCenterModule.Instance.OpenPersonInfoView(PlayerId, false, false);
    }

    /// <summary>
    /// 邀请界面
    /// </summary>
    /// <param name="go"></param>
    private void ClickInvite(GameObject go)
    {
        InviteMainView.Instance.OpenView();
    }

    private void ClickDeleteMember(GameObject go)
    {
        // Deletion waits for the Sure button. The lambda reads PlayerId at that moment, and
        // DeleteTeamer picks command 2802 or 1702 from the team type.
        ConfirmView.Instance.ShowSureCancel(TLanguage.GetContent(240208), ConfirmBtnType.Sure, () => { TeamControl.Instance.DeleteTeamer(PlayerId); }, ConfirmBtnType.Cancel, null);
    }

}
