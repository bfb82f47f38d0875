/*
 * Connects match network commands 1106 to 1111 with CompetitionModel and CorpsModel. Each public
 * Send method writes its request through MatchModule_11 into a new MemoryStream. NetListener
 * registers one handler per command id, and each handler parses its message type, logs it, and
 * then either shows a localized notice or updates the models. CompetitionModel and CompetitionView
 * also listen for these ids through CmdEventDispatcher.
 */
using Com.Data;
using Com.Net;
using System.IO;
using DORVOZA.Common;

public class CompetitionControl : BaseControl<CompetitionControl>
{
    /// <summary>
    /// Every command id registered here is paired with the handler that parses that id's message
    /// type, so an id and its handler must change together.
    /// </summary>
    protected override void NetListener()
    {
        base.NetListener();
        NetManager.Instance.AddCmd(1106, Race1106_ClickCompetition);

        NetManager.Instance.AddCmd(1107, Rece1107_AddFighter);

        NetManager.Instance.AddCmd(1108, Rece1108_KickFighter);

        NetManager.Instance.AddCmd(1109, Rece1109_EnterFight);

        NetManager.Instance.AddCmd(1110, Rece1110_GetCompettitionTime);

        NetManager.Instance.AddCmd(1111, Rece1111_GetOnline);
    }

    public void Send1106_ClickCompetition()
    {
        MatchModule_11.Send_1106(new MemoryStream());
        OutLog.Debug(this, "send 1106");
    }

    void Race1106_ClickCompetition(INetData data)
    {
        PlayerClickGameMsg_1106 msg = new PlayerClickGameMsg_1106(data);
        OutLog.Debug(this, msg);

        // A state of 0 is NOT_READY in CompetitionState. The notice is shown, but the model is
        // still updated, which lets ClickCompetition's listener see NOT_READY and skip opening the
        // view.
        if(msg.sc_state==0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240559), 2f);
        }
        Singleton<CompetitionModel>.Instance.SetCompetitionInfo(msg);
    }

    public void Send1107_AddFighter(ulong pid)
    {
        MatchModule_11.Send_1107(new MemoryStream(), pid);
    }

    /// <summary>
    /// A nonzero result is a text id shown to the player. Only 0 moves the member to the fighters,
    /// as fighter flag 1 in CorpsModel.
    /// </summary>
    void Rece1107_AddFighter(INetData data)
    {
        PlayerPickUpFighterMsg_1107 msg = new PlayerPickUpFighterMsg_1107(data);
        OutLog.Debug(this, msg);

        if(msg.sc_result!=0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)msg.sc_result), 2f);
        }
        else
        {
            Singleton<CompetitionModel>.Instance.AddFighter(msg.sc_pid);
            Singleton<CorpsModel>.Instance.UpdateFightMember(msg.sc_pid, 1);
        }
    }

    public void Send1108_KickFighter(ulong pid)
    {
        MatchModule_11.Send_1108(new MemoryStream(), pid);
    }

    void Rece1108_KickFighter(INetData data)
    {
        PlayerDeleteFighterMsg_1108 msg = new PlayerDeleteFighterMsg_1108(data);
        OutLog.Debug(this, msg);

        // Mirrors 1107: a nonzero result is a text id shown to the player. Only 0 moves the member
        // back to the member list and sets fighter flag 0 in CorpsModel.
        if (msg.sc_result != 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)msg.sc_result), 2f);
        }
        else
        {
            Singleton<CompetitionModel>.Instance.KickFighter(msg.sc_pid);
            Singleton<CorpsModel>.Instance.UpdateFightMember(msg.sc_pid, 0);
        }
    }

    public void Send1109_EnterFight()
    {
        MatchModule_11.Send_1109(new MemoryStream());
    }

    void Rece1109_EnterFight(INetData data)
    {
        PlayerClickEnterGameMsg_1109 msg = new PlayerClickEnterGameMsg_1109(data);
        OutLog.Debug(this, msg);

        // Only a failure gets local handling here. A zero result changes no model state in this
        // handler.
        if(msg.sc_result!=0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent((int)msg.sc_result), 2f);
        }
    }

    public void Send1110_GetCompetitionTime()
    {
        MatchModule_11.Send_1110(new MemoryStream());
        OutLog.Debug(this, "send 1110");
    }

    void Rece1110_GetCompettitionTime(INetData data)
    {
        PlayerRequestGameTickMsg_1110 msg = new PlayerRequestGameTickMsg_1110(data);
        OutLog.Debug(this, msg);

        // Updates only the start tick, state and round. The member, fighter and online data are
        // left as they are.
        Singleton<CompetitionModel>.Instance.SetTime(msg.sc_start_tick, msg.sc_state,msg.sc_cur_war_num);
    }

    /// <summary>
    /// Pushed by the server when a member's online state changes.
    /// </summary>
    void Rece1111_GetOnline(INetData data)
    {
        PlayerOnlineStateChanageMsg_1111 msg = new PlayerOnlineStateChanageMsg_1111(data);
        OutLog.Debug(this, msg);

        // CompetitionModel stores online status as a bool (state 1 means online), while CorpsModel
        // receives the raw state byte.
        Singleton<CompetitionModel>.Instance.UpdateOnline(msg.sc_pid, msg.sc_state == 1);
        Singleton<CorpsModel>.Instance.UpdateOnline(msg.sc_pid,msg.sc_state);
    }
}
