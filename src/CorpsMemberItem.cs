/*
 * Renders one PPowerTeamPlayer row in the member list: name, gender, grade, head image, a captain
 * marker and a fighter/substitute badge. Kick and fight buttons appear only when the local player
 * leads the team being viewed and the row is another player. Which buttons show depends on
 * CorpsModel.State. The buttons send kick, add-fighter or remove-fighter requests.
 */
using UnityEngine;
using Com.Game;
using Com.Net;
using Com.Data;
using Com.Game.Data;
using DORVOZA.Common;


public class CorpsMemberItem : ListItem<PPowerTeamPlayer>
{
    Button btnKick;
    Button btnPCenter;
    Button btnFight;
    UISprite spIsFight;

	public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);

        btnKick = this.FindComponent<Button>("BtnKick");
        btnKick.onClick = OnClickKick;

        btnPCenter = this.FindComponent<Button>("BtnPersonCenter");
        btnPCenter.onClick = OnClickPCenter;

        btnFight = this.FindComponent<Button>("BtnFight");
        btnFight.onClick = OnClickFight;

        spIsFight = this.FindComponent<UISprite>("imgIsFight");

        m_HeadItem = new HeadItem(this.GetComponentWithCache<UISprite>("HeadFg"),this.GetComponentWithCache<UITexture>("PcHeadTex"));
    }

	/// <summary>
	/// Both curData and data refer to the row set here. Every visibility decision reads
	/// CorpsModel's current TeamInfo, MyTeamId and State, so the row must be refilled when those
	/// change.
	/// </summary>
	public override void SetData(PPowerTeamPlayer data)
    {
        base.SetData(data);
        OutLog.Debug(this, "member data", data.pid, data.score);
        SetPid(data.pid);
        SetText(data.name, "LblName");
        SetGender(data.gender, "ImgSex");
        SetGradeSimple((int)data.score, "ImgGradeIcon", "LblGrade");

        // Three conditions must all hold: the local player is the leader, the viewed team is their
        // own, and the row is not their own.
        if ((Singleton<CorpsModel>.Instance.TeamInfo.sc_is_leader == 1)
            && Singleton<CorpsModel>.Instance.TeamInfo.power_team_id == Singleton<CorpsModel>.Instance.MyTeamId
            && curData.pid != World.pid)
        {
            // Kicking is allowed only during sign-up.
            btnKick.SetActive(Singleton<CorpsModel>.Instance.State == CorpsState.SignUp);

            // Switching a player between fighter and substitute is allowed in the Prepare,
            // ReadyFight and Fight states.
            btnFight.SetActive(Singleton<CorpsModel>.Instance.State == CorpsState.Prepare
                || Singleton<CorpsModel>.Instance.State == CorpsState.ReadyFight
                || Singleton<CorpsModel>.Instance.State == CorpsState.Fight);

            // The button label matches the action: text 240557 for a current fighter, 240558
            // otherwise.
            if (curData.is_fight == 1)
                btnFight.label.text = TLanguage.GetContent(240557);
            else
                btnFight.label.text = TLanguage.GetContent(240558);
        }
        else
        {
            btnFight.SetActive(false);
            btnKick.SetActive(false);
        }

        // Marks the row of the team's leader.
        this.GetComponentWithCache<UISprite>("SpTeam").gameObject.SetActive(data.is_leader == 1);

        UpdateIsFight();

        //自己
        if (data.pid == World.pid)
        {
            // The local player's own row gets a different background sprite.
            this.GetComponentWithCache<UISprite>("ImgBg").spriteName = "panel-duizhangdi";
        }
        else
        {
            this.GetComponentWithCache<UISprite>("ImgBg").spriteName = "panel-di1";
        }
	}

    /// <summary>
    /// The badge is hidden on the leader's row and during sign-up. Otherwise it shows the fighter
    /// sprite when is_fight is 1 and the substitute sprite when it is not.
    /// </summary>
    public void UpdateIsFight()
    {
        NGUITools.SetActive(spIsFight, (curData.is_leader != 1) &&  (Singleton<CorpsModel>.Instance.State != CorpsState.SignUp));
        if (curData.is_fight == 1)
        {
            spIsFight.spriteName = "panel-cansai";
        }
        else
        {
            spIsFight.spriteName = "panel-tibu";
        }        
    }

    /// <summary>
    /// Overrides the kick button's visibility from outside SetData. The button never shows on the
    /// leader's row.
    /// </summary>
    public void ShowKickBtn(bool isAdmin)
    {
        btnKick.SetActive(isAdmin && !(curData.is_leader == 1));
    }

    void OnClickPCenter(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(curData.pid, false, false);
    }

    /// <summary>
    /// Acts as a toggle: a current fighter gets request 1108, and any other player gets request
    /// 1107. The row changes only when fresh data arrives.
    /// </summary>
    void OnClickFight(GameObject go)
    {
        if (curData.is_fight == 1)
        {
            Singleton<CompetitionControl>.Instance.Send1108_KickFighter(curData.pid);
        }
        else
        {
            Singleton<CompetitionControl>.Instance.Send1107_AddFighter(curData.pid);
        }
    }

    /// <summary>
    /// Asks for confirmation using the player's name. The removal request 2403 is sent only on
    /// Sure, and Cancel does nothing.
    /// </summary>
    void OnClickKick(GameObject go)
    {
        Singleton<ConfirmView>.Instance.ShowSureCancel(
            TLanguage.GetContent(241071, curData.name),
            ConfirmBtnType.Sure,
            delegate()
            {
                Singleton<CorpsControl>.Instance.Send2403_RemoveMember(curData.pid);
            },
            ConfirmBtnType.Cancel,
            null, true, "");
    }
    
}
