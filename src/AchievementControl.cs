/*
 * Sends the achievement requests (list, claim, post-battle result) and handles their replies. Each
 * Send method opens the waiting overlay, and the matching Rece handler closes it, updates
 * AchievementModel and refreshes the views. The handlers are found through their ListenCmd
 * attributes when the base constructor calls NetListener, so a handler only receives messages once
 * its method carries the attribute with the right command number.
 */
using Com.Data;
using Com.Net;
using System.IO;
using DORVOZA.Common;

public class AchievementControl : BaseControl<AchievementControl>
{
    protected override void NetListener()
    {
        // Runs from BaseControl's constructor, so registration happens when the singleton is first
        // created.
        base.NetListener();
        InitCmdAttributes();
    }

    // 获取成就列表
    public void Send3500_RequestAchievementMsg(ulong pid)
    {
        Singleton<WaitingView>.Instance.OpenView();
        AchievementModule_35.Send_3500(new MemoryStream(), pid);
    }

    [ListenCmdAttribute(3500)]
    private void Rece3500_RequestAchievementMsg(INetData data)
    {
        var _netData = new RequestAchievementMsg_3500(data);
        OutLog.Debug(this, _netData);

        Singleton<WaitingView>.Instance.CloseView();

        var lists = _netData.sc_achievements;
        var dic = Singleton<AchievementModel>.Instance.dicAchieveGot;
        // The list reply replaces the whole cache. Dictionary.Add would throw on a repeated id
        // within a single reply.
        dic.Clear();
        for (int i = 0; i < lists.Count; i++)
        {
            AchievementData achieve = new AchievementData(lists[i]);
            dic.Add(achieve.id, achieve);
        }

        Singleton<AchievementModel>.Instance.achieveScore = _netData.sc_score;
        Singleton<AchievementModel>.Instance.achieveRate = _netData.sc_rate;
        Singleton<AchievementModel>.Instance.curAchieve = (int)_netData.sc_current_achievement;
        // GetCurAchieveLevel is called only after curAchieve is set, since it is computed from the
        // model's current state.
        Singleton<AchievementModel>.Instance.curAchieveLevel = Singleton<AchievementModel>.Instance.GetCurAchieveLevel();

        Singleton<AchievementView>.Instance.UpdateView();
    }

    // 领取成就奖励
    public void Send3501_handlerAchievementMsg(uint aid)
    {
        Singleton<WaitingView>.Instance.OpenView();
        AchievementModule_35.Send_3501(new MemoryStream(), aid);
    }

    [ListenCmdAttribute(3501)]
    private void Rece3501_handlerAchievementMsg(INetData data)
    {
        var _netData = new handlerAchievementMsg_3501(data);
        OutLog.Debug(this, _netData);
        Singleton<WaitingView>.Instance.CloseView();
        // A result of 0 means success. On success the claimed id becomes the current achievement
        // and the view refreshes. On any other result only a failure notice is shown.
        if (_netData.sc_result == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241219), 2);
            Singleton<AchievementModel>.Instance.curAchieve = (int)_netData.id;
            Singleton<AchievementModel>.Instance.curAchieveLevel = Singleton<AchievementModel>.Instance.GetCurAchieveLevel();
            Singleton<AchievementView>.Instance.UpdateView();
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(241220), 2);
        }
    }

    // 战后成就追加
    public void Send3502_GetAchievementMsg()
    {
        Singleton<WaitingView>.Instance.OpenView();
        AchievementModule_35.Send_3502(new MemoryStream());
    }

    [ListenCmdAttribute(3502)]
    private void Rece3502_GetAchievementMsg(INetData data)
    {
        GetAchievementMsg_3502 _netData = new GetAchievementMsg_3502(data);
        OutLog.Debug(this, _netData);
        Singleton<WaitingView>.Instance.CloseView();

        AchievementGotData achieveGot = new AchievementGotData(_netData);
        // The model decides how the result is shown, either opening the popup or queueing it.
        Singleton<AchievementModel>.Instance.OpenAchieveGotView(achieveGot);
    }
}
