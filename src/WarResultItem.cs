/*
 * One player row on the result screen, used by both lists in FamilyWarResultView. SetData colors
 * the name by whether the row is the player, a family member or someone else. It then fills either
 * position and kill or a kill/dead/length summary, depending on FightModel's mode, and shows
 * either the score block or the MVP block with its tweens replayed. Clicking the row opens the
 * player's info view, except for judges or the player's own row.
 */
using UnityEngine;
using DORVOZA.Common;

public class WarResultItem : ListItem<WarResultPlayer>
{
    private UISprite m_spHead;
    private UITexture m_texHead;
    private Button m_btnFocus;
    private AddFollowButton addFollowButton;

    private UILabel m_labName;
    private UILabel m_labPosition;
    private UILabel m_labLocation;
    private UILabel m_labKillNum;
    private UILabel m_labScore;
    private UILabel m_lblTeamData;

    private UILabel m_labMvpScore;

    private GameObject m_goScore;
    private GameObject m_goMvp;
    private TweenAlpha m_twaMvp;
    private TweenScale m_twsMvp;

    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);
        // The whole row is a button; = replaces any earlier click handler.
        transform.GetComponent<Button>().onClick = ClickItem;

        m_spHead = FindComponent<UISprite>("HeadFg");
        m_texHead = FindComponent<UITexture>("HeadFgTex");
        NGUITools.SetActive(m_texHead, false);
        m_HeadItem = new HeadItem(m_spHead, m_texHead);
        m_btnFocus = FindComponent<Button>("BtnFocus");

        m_labName = FindComponent<UILabel>("LblName");
        m_labPosition = FindComponent<UILabel>("LblPosition");
        m_labKillNum = FindComponent<UILabel>("LblKillNum");
        m_labScore = FindComponent<UILabel>("LblScore");
        m_lblTeamData = FindComponent<UILabel>("LblTeamData");

        m_labMvpScore = FindComponent<UILabel>("LblScoreMvp");

        m_goScore = FindTransform("GoScore").gameObject;
        m_goMvp = FindTransform("GoMvp").gameObject;
        // Both tweens live on the GoMvp object and are replayed together in SetData.
        m_twaMvp = FindComponent<TweenAlpha>("GoMvp");
        m_twsMvp = FindComponent<TweenScale>("GoMvp");
    }

    private void ClickItem(GameObject go)
    {
        // Clicks are ignored when World.IsJudge is set and on the player's own row.
        if (World.IsJudge)
            return;

        if(curData.pid != World.pid)
            Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid, false, false);
    }

    public override void SetData(WarResultPlayer data)
    {
        base.SetData(data);
        SetPid(data.pid);
        SetLabelColor(m_labName, curData.name);

        if (Singleton<FightModel>.Instance.mode == FightMode.FamilyWar)
        {
            m_labPosition.text = FamilyModel.GetPositionName(curData.position);
            m_labKillNum.text = curData.kill.ToString();
            m_lblTeamData.text = "";
        }
        else
        {
            m_labPosition.text = "";
            m_labKillNum.text = "";
            // Example: kill 3, dead 1, length 7 gives "3/1/7".
            m_lblTeamData.text = string.Format("{0}/{1}/{2}", data.kill, data.dead, data.length);
        }

        if (data.isMvp)
        {
            m_labMvpScore.text = curData.score.ToString();
            m_goScore.SetActive(false);
            m_goMvp.SetActive(true);
            // Replay restarts the MVP animation each time a reused row receives MVP data.
            m_twaMvp.Replay(true);
            m_twsMvp.Replay(true);
        }
        else
        {
            // Non-MVP rows show the score in the normal block, which also hides any MVP block left
            // from earlier data.
            m_labScore.text = curData.score.ToString();
            m_goScore.SetActive(true);
            m_goMvp.SetActive(false);
        }
    }

    /// <summary>
    /// Checks in order: own pid first, then isMyFamily, then everyone else; a row that is both the
    /// player and a family member gets the first color.
    /// </summary>
    private void SetLabelColor(UILabel label, string text)
    {
        if (curData.pid == World.pid)
        {
            label.text = "[dbdb88]" + text + "[-]";
        }
        else if (curData.isMyFamily)
        {
            label.text = "[659be6]" + text + "[-]";
        }
        else
        {
            label.text = "[bea6ca]" + text + "[-]";
        }
    }
}
