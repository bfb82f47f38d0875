/*
 * One row of the family war team list, bound to a WarTeamInfo. SetData picks the action button's
 * label and visibility from the war's fightStatus, from whether the player already has a team, and
 * from whether they lead it. ClickHandle follows the same branches to watch, dissolve, leave or
 * apply. Rows for the player's own team are tinted green, and the members button opens the team
 * view through FamilyWarModel.
 */
using Com.Data;
using UnityEngine;

public class FamilyWarTeamItem : ListItem<WarTeamInfo>
{
    //成功 失败
    private GameObject m_goFail;
    //头像icon
    private UISprite m_spHead;
    private UITexture m_texHead;

    //队伍成员
    private Button m_btnMember;
    //固定按钮
    private Button m_btnHandle;
    //队长
    private UILabel m_lblName;
    //房间号
    private UILabel m_lblFightRoom;
    //战盟名
    private UILabel m_lblFamilyName;
    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);
        m_goFail = FindTransform("GoFail").gameObject;
        m_spHead = FindComponent<UISprite>("HeadFg");
        m_texHead = FindComponent<UITexture>("HeadFgTex");
        // The texture starts hidden, and the head sprite and texture are handed to a HeadItem
        // together.
        NGUITools.SetActive(m_texHead,false);
        m_btnMember = FindComponent<Button>("BtnMembers");
        m_btnMember.onClick += ClickMember;
        m_btnHandle = FindComponent<Button>("BtnHandle");
        m_btnHandle.onClick += ClickHandle;
        m_btnHandle.label.text = TLanguage.GetContent(230306);
        m_lblName = FindComponent<UILabel>("LblLeaderName");
        m_lblFightRoom = FindComponent<UILabel>("LblFightRoom");
        m_lblFamilyName = FindComponent<UILabel>("LblFamilyName");

        m_HeadItem = new HeadItem(m_spHead,m_texHead);
    }
    //队伍成员
    private void ClickMember(GameObject go)
    {
        FamilyWarModel.Instance.OpenTeamView(curData.teamId, curData.isMyFamily);
    }

    private void ClickHandle(GameObject go)
    {
        // Watching is possible only while fightStatus is 3, and only when the row has a fight
        // room.
        if (FamilyWarModel.Instance.familyWarData.fightStatus == 3)//该状态下才能观战
        {
            if (!string.IsNullOrEmpty(curData.fightRoom))
                FamilyWarModel.Instance.WatchFamilyWar(curData.fightRoom, curData.leaderId);
        }
        else
        {
            // With a team, SetData shows this button only on the player's own team row, so
            // dissolve and leave act on that team.
            if (FamilyWarModel.Instance.familyWarData.myTeamId != 0)//隐藏按钮不起作用
            {
                if (curData.leaderId == World.pid)//队长
                {
                    // The leader must confirm before the team is dissolved.
                    ConfirmView.Instance.ShowSureCancel(TLanguage.GetContent(240610),
                        ConfirmBtnType.Sure, delegate
                        {
                            FamilyWarControl.Instance.DissolveWarTeam(curData.teamId);
                        });
                }
                else
                {
                    //申请离队
                    FamilyWarControl.Instance.LeaveWarTeam();
                }
            }
            else
            {
                //申请入队
                FamilyWarControl.Instance.ApplyWarTeam(curData.teamId, 
                    LoginModel.Instance.userName);
            }
        }
    }

    public override void SetData(WarTeamInfo data)
    {
        base.SetData(data);

        // The head is set from the leader's pid before the rest of the row is filled.
        SetPid(data.leaderId);
        if (curData.isMyFamily)
        {
            if (FamilyWarModel.Instance.familyWarData.fightStatus == 3)
            {
                m_btnHandle.label.text = TLanguage.GetContent(240245);
                m_btnHandle.SetActive(!string.IsNullOrEmpty(curData.fightRoom));
            }
            else
            {
                if (FamilyWarModel.Instance.familyWarData.myTeamId != 0)//隐藏按钮不起作用
                {
                    if(curData.leaderId == World.pid)
                        m_btnHandle.label.text = TLanguage.GetContent(240611);
                    else
                        m_btnHandle.label.text = TLanguage.GetContent(230306);

                    // With a team, the button appears only on the player's own team row.
                    m_btnHandle.SetActive(curData.teamId == FamilyWarModel.Instance.familyWarData.myTeamId);

                }
                else
                {
                    m_btnHandle.label.text = TLanguage.GetContent(240613);
                    // Without a team, the apply button shows unless isMyTeamFail is 1.
                    m_btnHandle.SetActive(FamilyWarModel.Instance.familyWarData.isMyTeamFail != 1);
                }
            }
            
            m_lblFamilyName.text = "";
        }
        else
        {
            // Rows from other families never get the button and show the family name instead,
            // while rows from the player's own family leave it blank.
            m_btnHandle.SetActive(false);
            m_lblFamilyName.text = curData.familyName;
        }
        

        if (!string.IsNullOrEmpty(curData.fightRoom))
        {
            if (curData.teamId == FamilyWarModel.Instance.familyWarData.myTeamId)
                m_lblFightRoom.text = "[008c4d]" + TLanguage.GetContent(240685, curData.roomNumber) + "[-]";
            else
                m_lblFightRoom.text = TLanguage.GetContent(240685, curData.roomNumber);
        }
        else
            m_lblFightRoom.text = "";

        UpdateMembers();
        // A status of -1 shows the fail marker, and any other status hides it.
        m_goFail.SetActive(curData.status == -1);
    }

    public void SetName()
    {
        // Guards against calls made before Init found the label.
        if (m_lblName == null)
            return;
        SetName(curData.leaderId, m_lblName, 1);
    }

    public void UpdateMembers()
    {
        // With 3 members and a limit of 5, the button reads 3/5, tinted green on the player's own
        // team row.
        int limit = TGlobalParam.GetInt("familywar_teammember_limit");
        if (curData.teamId == FamilyWarModel.Instance.familyWarData.myTeamId)
        {
            m_lblName.text = "[008c4d]" + curData.leaderName + "[-]";
            m_btnMember.label.text = string.Format("[008c4d]{0}/{1}[-]", curData.members, limit);
        }
        else
        {
            m_lblName.text = curData.leaderName;
            m_btnMember.label.text = string.Format("{0}/{1}", curData.members, limit);
        }
    }
}
