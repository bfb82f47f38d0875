/*
 * Handles the family network protocol in both directions. NetListener binds each reply code in the
 * 1900–1935 range to a handler. Each handler parses its INetData into the matching message type
 * and logs it. It then shows a toast chosen by result code, passes the data to FamilyModel, or
 * refreshes an open view. The public request methods go the other way: each writes one request
 * code through Guild_19 into a new MemoryStream, and many open WaitingView first. Most request
 * codes have a handler registered under the same number. FamilyModel holds the state both sides
 * read and change, such as selectFlag, familyData and the paging counts.
 */
using System.IO;
using Com.Data;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;

/// <summary>
/// Declares no fields of its own. Everything it reads or changes lives in FamilyModel, the views,
/// the other models and World.pid.
/// </summary>
public class FamilyControl : BaseControl<FamilyControl>
{
    protected override void NetListener()
    {
        // The base registration runs before this class adds its own family codes.
        base.NetListener();
        // Each AddCmd pairs a numeric reply code with a NetDataCallback, and each handler's name
        // repeats the code it is bound to.
        NetManager.Instance.AddCmd(1900, new NetDataCallback(Rece1900_CreateFamilyHandle));
        NetManager.Instance.AddCmd(1901, new NetDataCallback(Rece1901_JoinFamilyHandle));
        NetManager.Instance.AddCmd(1902, new NetDataCallback(Rece1902_InviteFriendHandle));
        NetManager.Instance.AddCmd(1903, new NetDataCallback(Rece1903_AnswerInviteHandle));

        NetManager.Instance.AddCmd(1906, new NetDataCallback(Rece1906_QuitFamilyHandle));
        NetManager.Instance.AddCmd(1907, new NetDataCallback(Rece1907_ChangeFamilyPos));
        NetManager.Instance.AddCmd(1908, new NetDataCallback(Rece1908_ChangeFlagHandle));
        NetManager.Instance.AddCmd(1909, new NetDataCallback(Rece1909_EditFamilyDescHandle));
        NetManager.Instance.AddCmd(1910, new NetDataCallback(Rece1910_RequestApplyHandle));
        NetManager.Instance.AddCmd(1911, new NetDataCallback(Rece1911_EditFamilyNameHandle));

        // Codes 1920 and above are mostly list and data queries that hand their parsed message to
        // a FamilyModel method.
        NetManager.Instance.AddCmd(1920, new NetDataCallback(Rece1920_GetFamilyData));
        NetManager.Instance.AddCmd(1921, new NetDataCallback(Rece1921_GetFamilyFansList));
        NetManager.Instance.AddCmd(1923, new NetDataCallback(Rece1923_GetMemberList));
        NetManager.Instance.AddCmd(1924, new NetDataCallback(Rece1924_GetSearchFamily));
        NetManager.Instance.AddCmd(1925, new NetDataCallback(Rece1925_GetFriendFamily));
        NetManager.Instance.AddCmd(1926, new NetDataCallback(Rece1926_GetFamilyApplyList));
        NetManager.Instance.AddCmd(1927, new NetDataCallback(Rece1927_GetFamilyNearList));
        NetManager.Instance.AddCmd(1928, new NetDataCallback(Rece1928_GetFamilyNoticeList));
        NetManager.Instance.AddCmd(1929, new NetDataCallback(Rece1929_FamilyNoticeMark));
        NetManager.Instance.AddCmd(1930, new NetDataCallback(Rece1930_GetFamilyInviteList));
        NetManager.Instance.AddCmd(1932, new NetDataCallback(Rece1932_PlayerFamilyData));
        NetManager.Instance.AddCmd(1933, new NetDataCallback(Rece1933_FocusFamilyHandle));
        NetManager.Instance.AddCmd(1934, new NetDataCallback(Rece1934_CancleFocusFamily));
        NetManager.Instance.AddCmd(1935, new NetDataCallback(Rece1935_FocusFamilyList));
    }

    /// <summary>
    /// On result 0 the create and nearby views close, and the new family's data is requested with
    /// sc_guild_id through GetFamilyMainData, which sends 1920. Result 1 closes the same two views
    /// but sends nothing. Results 2 to 7 only toast, leaving the create view open for another
    /// attempt. Any other result does nothing at all.
    /// </summary>
    private void Rece1900_CreateFamilyHandle(INetData data)
    {
        CreateGuildMsg_1900 msg = new CreateGuildMsg_1900(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)//Success
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240346), 2f);
            Singleton<FamilyCreateView>.Instance.CloseView();
            Singleton<FamilyNearView>.Instance.CloseView();
            GetFamilyMainData(msg.sc_guild_id);
        }
        else if (msg.sc_result == 1) //已有家族
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240347), 2f);
            Singleton<FamilyCreateView>.Instance.CloseView();
            Singleton<FamilyNearView>.Instance.CloseView();
        }
        else if (msg.sc_result == 2)//名称已被使用
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240197), 2f);
        }
        else if (msg.sc_result == 3)//输入过长
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240348), 2f);
        }
        else if (msg.sc_result == 4)//输入包含非法字符
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240349), 2f);
        }
        else if (msg.sc_result == 5)//输入敏感字
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240350), 2f);
        }
        else if (msg.sc_result == 6)//等级不符合
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240351), 2f);
        }
        else if (msg.sc_result == 7)//金币不足
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240352), 2f);
        }
    }

    /// <summary>
    /// Only toasts. Results 0 to 4 each map to a text id, and any other result shows nothing. No
    /// view is closed or refreshed here, even on success. Texts 240347 and 240351 are the same ids
    /// the create handler uses for its results 1 and 6.
    /// </summary>
    private void Rece1901_JoinFamilyHandle(INetData data)
    {
        JoinGuildMsg_1901 msg = new JoinGuildMsg_1901(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)//Success
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240357), 2f);
        }
        else if (msg.sc_result == 1)//已有家族
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240347), 2f);
        }
        else if (msg.sc_result == 2)//等级不符合
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240365), 2f);
        }
        else if (msg.sc_result == 3)//该家族名额已满
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240366), 2f);
        }
        else if (msg.sc_result == 4)//上阵神将战力要求
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240351), 2f);
        }
    }

    /// <summary>
    /// Results 1 to 4 use the same text ids as the join handler's results 1 to 4. Unlike join, any
    /// result outside 0 to 4 falls to the else branch and shows text 240359.
    /// </summary>
    private void Rece1902_InviteFriendHandle(INetData data)
    {
        InviteJoinMsg_1902 msg = new InviteJoinMsg_1902(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)//Success
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240358), 2f);
        }
        else if (msg.sc_result == 1)//TA已有家族
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240347), 2f);
        }
        else if (msg.sc_result == 2)//TA等级不符合
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240365), 2f);
        }
        else if (msg.sc_result == 3)//家族名额已达上限，请与家族其他成员说明情况后重试
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240366), 2f);
        }
        else if (msg.sc_result == 4)//TA上阵神将战力不够上线
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240351), 2f);
        }
        else//请求失败
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240359), 2f);
        }
    }

    /// <summary>
    /// Branches first on sc_result and then on sc_action_type. When the action type is 1 and the
    /// result is 0 or 1, FamilyModel.familyInvite is cleared, the create, nearby and invite-tip
    /// views close, and OpenMyFamilyView runs; result 1 also toasts first. Result 0 with any other
    /// action type, and results 2 to 4 with action type 1, call CheckHasNotice. Results 1 to 4 with
    /// an action type other than 1 do nothing. Any result outside 0 to 4 toasts text 240367 and
    /// rechecks notices whatever the action type.
    /// </summary>
    private void Rece1903_AnswerInviteHandle(INetData data)
    {
        AnswerGuildInviteResultMsg_1903 msg = new AnswerGuildInviteResultMsg_1903(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)
        {
            // Example: result 0 with action type 2 skips the view changes and only runs
            // CheckHasNotice.
            if(msg.sc_action_type == 1)
            {
                Singleton<FamilyModel>.Instance.familyInvite.Clear();
                Singleton<FamilyCreateView>.Instance.CloseView();
                Singleton<FamilyNearView>.Instance.CloseView();
                Singleton<FamilyInviteTipView>.Instance.CloseView();
                Singleton<FamilyModel>.Instance.OpenMyFamilyView();
            }
            else
            {
                Singleton<FamilyModel>.Instance.CheckHasNotice();
            }
        }
        else if (msg.sc_result == 1)
        {
            if (msg.sc_action_type == 1)
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240347), 2f);//已有家族
                Singleton<FamilyModel>.Instance.familyInvite.Clear();
                Singleton<FamilyCreateView>.Instance.CloseView();
                Singleton<FamilyNearView>.Instance.CloseView();
                Singleton<FamilyInviteTipView>.Instance.CloseView();
                Singleton<FamilyModel>.Instance.OpenMyFamilyView();
            }
        }
        else if (msg.sc_result == 2)
        {
            if (msg.sc_action_type == 1)
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240365), 2f);

                Singleton<FamilyModel>.Instance.CheckHasNotice();
            }
        }
        else if (msg.sc_result == 3)
        {
            if (msg.sc_action_type == 1)
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240366), 2f);

                Singleton<FamilyModel>.Instance.CheckHasNotice();
            }
        }
        else if (msg.sc_result == 4)
        {
            if (msg.sc_action_type == 1)
            {
                Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240351), 2f);

                Singleton<FamilyModel>.Instance.CheckHasNotice();
            }
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240367), 2f);
            Singleton<FamilyModel>.Instance.CheckHasNotice();
        }
    }

    /// <summary>
    /// On success it toasts, closes FamilyMainView and then calls OpenMyFamilyView. Results 1 and 2
    /// have their own texts. Every other non-zero result shows text 240362.
    /// </summary>
    private void Rece1906_QuitFamilyHandle(INetData data)
    {
        LeaveGuildMsg_1906 msg = new LeaveGuildMsg_1906(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)//Success
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240360), 2f);
            Singleton<FamilyMainView>.Instance.CloseView();
            Singleton<FamilyModel>.Instance.OpenMyFamilyView();
        }
        else if (msg.sc_result == 1)//不能自己踢自己
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240365), 2f);
        }
        else if (msg.sc_result == 2)//不能踢权利不低于自己的人
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240361), 2f);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240362), 2f);
        }
    }

    /// <summary>
    /// On success only the row for msg.pid is redrawn, with msg.new_position, through
    /// FamilyMemberView.UpdateItem; the member list is not fetched again. Results 1 to 5 each have
    /// their own text, and any other result shows text 240435.
    /// </summary>
    private void Rece1907_ChangeFamilyPos(INetData data)
    {
        ChangeMemberPositionMsg_1907 msg = new ChangeMemberPositionMsg_1907(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)//Success
        {
            Singleton<FamilyMemberView>.Instance.UpdateItem(msg.pid, msg.new_position);
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240431), 2f);
        }
        else if (msg.sc_result == 1)//不能修改自己身份
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240432), 2f);
        }
        else if (msg.sc_result == 2)//不能调整权利不低于自己的人
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240433), 2f);
        }
        else if (msg.sc_result == 3)//不能调整权利高于自己的人
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240434), 2f);
        }
        else if (msg.sc_result == 4)//期数不符合条件
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240458), 2f);
        }
        else if (msg.sc_result == 5)//投票未截止
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240459), 2f);
        }
        else//请求失败，请重试
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240435), 2f);
        }
    }

    /// <summary>
    /// The reply carries no flag value. On success the main view is redrawn from
    /// FamilyModel.selectFlag, so that field must still hold the chosen flag when the reply
    /// arrives.
    /// </summary>
    private void Rece1908_ChangeFlagHandle(INetData data)
    {
        ChangeGuildFlagMsg_1908 msg = new ChangeGuildFlagMsg_1908(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)//Success
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240368), 2f);
            Singleton<FamilyMainView>.Instance.UpdateFlag(Singleton<FamilyModel>.Instance.selectFlag);
        }
        else if (msg.sc_result == 1)//权限不足
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240363), 2f);
        }
        else//请求失败，请重试
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240353), 2f);
        }
    }

    /// <summary>
    /// Only parses and logs. No view or model is changed by this reply, whatever its result.
    /// </summary>
    private void Rece1909_EditFamilyDescHandle(INetData data)
    {
        ChangeGuildDeclarationMsg_1909 msg = new ChangeGuildDeclarationMsg_1909(data);
        OutLog.Debug(this, msg.ToString());
    }

    /// <summary>
    /// After success and after results 1, 3 and 4, it calls GetFamilyApplyList, which opens
    /// WaitingView and sends 1926 to fetch the list again. Results 2 and 5 and any unknown result
    /// only toast, leaving the shown list as it was.
    /// </summary>
    private void Rece1910_RequestApplyHandle(INetData data)
    {
        HandleApplyJoinMsg_1910 msg = new HandleApplyJoinMsg_1910(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)//Success
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240364), 2f);
            GetFamilyApplyList();
        }
        else if (msg.sc_result == 1)//对方已有家族
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240347), 2f);
            GetFamilyApplyList();
        }
        else if (msg.sc_result == 2)//对方等级不符合
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240365), 2f);
        }
        else if (msg.sc_result == 3)//该家族名额已满
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240366), 2f);
            GetFamilyApplyList();
        }
        else if (msg.sc_result == 4)//上阵神将战力要求
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240351), 2f);
            GetFamilyApplyList();
        }
        else if (msg.sc_result == 5)//权限不足
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240363), 2f);
        }
        else//请求失败
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240367), 2f);
        }
    }

    /// <summary>
    /// On success it passes the id 240977 directly to ShowMiddleAutoClose rather than through
    /// TLanguage.GetContent, then stores msg.name through FamilyModel.UpdateFamilyName. Result 4
    /// opens the recharge confirm view with a null argument and hides the name editor instead of
    /// toasting. Results above 4 do nothing.
    /// </summary>
    private void Rece1911_EditFamilyNameHandle(INetData data)
    {
        ChangeGuildNameMsg_1911 msg = new ChangeGuildNameMsg_1911(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)//Success
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240977, 2f);
            Singleton<FamilyModel>.Instance.UpdateFamilyName(msg.name);
        }
        else if (msg.sc_result == 1)//权限不足
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240365), 2f);
        }
        else if (msg.sc_result == 2)//名字已被使用
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240972), 2f);
        }
        else if (msg.sc_result == 3)//非法字符
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240973), 2f);
        }
        else if (msg.sc_result == 4)//钻石不足
        {
            Singleton<MallModel>.Instance.OpenRechargeConfirmView(null);
            Singleton<FamilyMainView>.Instance.HideEditFamilyName();
        }
    }

    /// <summary>
    /// Registered for 1920, the same code GetFamilyMainData sends.
    /// </summary>
    private void Rece1920_GetFamilyData(INetData data)
    {
        ShowGuildInfoMsg_1920 msg = new ShowGuildInfoMsg_1920(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyModel>.Instance.GetFamilyDataResp(msg);
    }
    /// <summary>
    /// Registered for 1921, the code GetFamilyFansList sends after opening WaitingView.
    /// </summary>
    private void Rece1921_GetFamilyFansList(INetData data)
    {
        ShowGuildFansListMsg_1921 msg = new ShowGuildFansListMsg_1921(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyModel>.Instance.GetFamilyFansListResp(msg);
    }

    private void Rece1923_GetMemberList(INetData data)
    {
        ShowGuildMemberListMsg_1923 msg = new ShowGuildMemberListMsg_1923(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyModel>.Instance.GetFamilyMemberList(msg);
    }

    /// <summary>
    /// The result is passed on only while FamilySearchView is open. A reply that arrives after the
    /// view has closed is only logged.
    /// </summary>
    private void Rece1924_GetSearchFamily(INetData data)
    {
        FindGuildMsg_1924 msg = new FindGuildMsg_1924(data);
        OutLog.Debug(this, msg.ToString());
        if(Singleton<FamilySearchView>.Instance.isOpened)
            Singleton<FamilyModel>.Instance.GetFamilySearchList(msg);
    }

    private void Rece1925_GetFriendFamily(INetData data)
    {
        ShowFriendsGuildMsg_1925 msg = new ShowFriendsGuildMsg_1925(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyModel>.Instance.GetFriendFamilyResp(msg);
    }

    /// <summary>
    /// This handler and the 1927 and 1929 handlers are public, so other code can call them directly
    /// with an INetData.
    /// </summary>
    public void Rece1926_GetFamilyApplyList(INetData data)
    {
        ShowApplyListMsg_1926 msg = new ShowApplyListMsg_1926(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyModel>.Instance.GetFamilyApplyListResp(msg);
    }

    public void Rece1927_GetFamilyNearList(INetData data)
    {
        GetNearbyFamilyListMsg_1927 msg = new GetNearbyFamilyListMsg_1927(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyModel>.Instance.GetFamilyNearListResp(msg);
    }

    private void Rece1928_GetFamilyNoticeList(INetData data)
    {
        GetEventListMsg_1928 msg = new GetEventListMsg_1928(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyModel>.Instance.GetFamilyNoticeResp(msg);
    }

    /// <summary>
    /// Walks every entry in sc_notices and turns flag == 1 into a boolean mark, reaching family,
    /// login, guess, decoration, month-sign, mall and corps state. Types 2 to 5, 7, 8, 9 and 12
    /// take effect only while LoginView is open, so such a flag is ignored here while it is closed.
    /// Types 1, 6, 10, 11, 14 and 15 always set model state, and type 13 does both. Unknown types
    /// are skipped. For example, type 13 with flag 0 clears MallModel.isShowNoticeMark even when
    /// LoginView is closed.
    /// </summary>
    public void Rece1929_FamilyNoticeMark(INetData data)
    {
        NoticeClientMsg_1929 msg = new NoticeClientMsg_1929(data);
        OutLog.Debug(this, msg.ToString());
        for (var i = 0; i < msg.sc_notices.Count; i++)
        {
            OutLog.Debug(this, "FamilyNoticeMark type:" + msg.sc_notices[i].notice_type + ",flag:" + msg.sc_notices[i].flag);
            switch (msg.sc_notices[i].notice_type)
            {
                case 1:
                    // Type 1 is the only case here that writes to FamilyModel.
                    Singleton<FamilyModel>.Instance.ApplyMark = msg.sc_notices[i].flag == 1;
                    break;
                case 2://家族红点
                    if (Singleton<LoginView>.Instance.isOpened)
                        Singleton<LoginView>.Instance.UpdateFamilyMark(msg.sc_notices[i].flag == 1);
                    break;
                case 3://分享红点
                    if (Singleton<LoginView>.Instance.isOpened)
                        Singleton<LoginView>.Instance.UpdateShareMark(msg.sc_notices[i].flag == 1);
                    break;
                case 4://签到红点
                    if (Singleton<LoginView>.Instance.isOpened)
                        Singleton<LoginView>.Instance.UpdateMonthSignMark(msg.sc_notices[i].flag == 1);
                    break;
                case 5://邮件红点
                    if (Singleton<LoginView>.Instance.isOpened)
                        Singleton<LoginView>.Instance.UpdateMailMark(msg.sc_notices[i].flag == 1);
                    break;
                case 6://竞猜红点
                    Singleton<GuessModel>.Instance.HasGift = msg.sc_notices[i].flag == 1;
                    break;
                case 7://玩家印记不同颜色的红点
                    if (Singleton<LoginView>.Instance.isOpened)
                        Singleton<LoginView>.Instance.UpdateStampMark(msg.sc_notices[i].flag == 1);
                    break;
                case 8://限时促销礼包
                    if (Singleton<LoginView>.Instance.isOpened)
                        Singleton<LoginView>.Instance.UpdatePromotionMark(msg.sc_notices[i].flag == 1);
                    break;
                case 9://装饰红点
                    if (Singleton<LoginView>.Instance.isOpened)
                        Singleton<DecorationModel>.Instance.UpdateMark(msg.sc_notices[i].flag == 1);
                    break;
                case 10:
                case 11:
                    // Types 10 and 11 share one method, which receives the type itself so it can
                    // tell them apart.
                    Singleton<MonthSignModel>.Instance.SetComeBackMark(msg.sc_notices[i].notice_type, msg.sc_notices[i].flag == 1);
                    break;
                case 12://商城
                    if (Singleton<LoginView>.Instance.isOpened)
                        Singleton<LoginView>.Instance.UpdateMallMark(msg.sc_notices[i].flag == 1);
                    break;
                case 13:
                    if (Singleton<LoginView>.Instance.isOpened)
                        Singleton<LoginView>.Instance.UpdateMallMark(msg.sc_notices[i].flag == 1);
                    // Type 13 updates the same mall mark on LoginView as type 12, and also keeps
                    // the flag in MallModel regardless of LoginView.
                    Singleton<MallModel>.Instance.isShowNoticeMark = msg.sc_notices[i].flag == 1;
                    break;
                case 14:
                    Singleton<CorpsModel>.Instance.UpdateNoticeMark(msg.sc_notices[i].flag == 1);
                    break;
                case 15:
                    Singleton<CorpsModel>.Instance.UpdateApplyMark(msg.sc_notices[i].flag == 1);
                    break;
                default:
                    break;
            }
        }
    }

    private void Rece1930_GetFamilyInviteList(INetData data)
    {
        ShowGuildInviteListMsg_1930 msg = new ShowGuildInviteListMsg_1930(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyModel>.Instance.GetFamilyInviteListResp(msg);
    }

    /// <summary>
    /// FamilyModel takes the new data before FamilyMemberView.UpdateMyItem redraws the player's own
    /// row, so the two calls stay in this order.
    /// </summary>
    private void Rece1932_PlayerFamilyData(INetData data)
    {
        ShowPlayerGuildInfoMsg_1932 msg = new ShowPlayerGuildInfoMsg_1932(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyModel>.Instance.PlayerFamilyDataResp(msg);
        Singleton<FamilyMemberView>.Instance.UpdateMyItem();
    }

    /// <summary>
    /// On success the cached familyData is changed locally rather than fetched again: isFocus
    /// becomes 1 and fansNum rises by one, for example from 10 to 11, and then the focus view is
    /// redrawn. Results 0, 1 and 3 toast fixed strings, while result 2 uses a text id. Any result
    /// above 3 shows nothing.
    /// </summary>
    private void Rece1933_FocusFamilyHandle(INetData data)
    {
        FocusFamilyMsg_1933 msg = new FocusFamilyMsg_1933(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)//Success
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("关注成功！", 2f);
            Singleton<FamilyModel>.Instance.familyData.isFocus = 1;
            Singleton<FamilyModel>.Instance.familyData.fansNum += 1;
            Singleton<FamilyMainView>.Instance.UpdateFocusView();
        }
        else if (msg.sc_result == 1)//已关注
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("已关注该家族！", 2f);
        }
        else if (msg.sc_result == 2)//参数错误
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240365), 2f);
        }
        else if (msg.sc_result == 3)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("关注家族数已达上限！", 2f);
        }
    }

    /// <summary>
    /// Mirrors the focus handler. On success isFocus becomes 0 and fansNum drops by one, so 11
    /// becomes 10 without a new request. Results above 2 show nothing.
    /// </summary>
    private void Rece1934_CancleFocusFamily(INetData data)
    {
        DeleteFocusFamilyMsg_1934 msg = new DeleteFocusFamilyMsg_1934(data);
        OutLog.Debug(this, msg.ToString());
        if (msg.sc_result == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("取消关注成功！", 2f);
            Singleton<FamilyModel>.Instance.familyData.isFocus = 0;
            Singleton<FamilyModel>.Instance.familyData.fansNum -= 1;
            Singleton<FamilyMainView>.Instance.UpdateFocusView();
        }
        else if (msg.sc_result == 1)//家族未关注
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose("家族未关注！", 2f);
        }
        else if (msg.sc_result == 2)//参数错误
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240365), 2f);
        }
    }

    private void Rece1935_FocusFamilyList(INetData data)
    {
        GetFocusFamilyListMsg_1935 msg = new GetFocusFamilyListMsg_1935(data);
        OutLog.Debug(this, msg.ToString());
        Singleton<FamilyModel>.Instance.GetFocusFamilyListResp(msg);
    }

    /// <summary>
    /// The flag is not a parameter: it is read from FamilyModel.selectFlag, so it must be chosen
    /// before calling. Both the flag and costType are cast to byte, so they must fit in 0 to 255.
    /// </summary>
    public void CreateFamilyReq(string name, int costType)
    {
        // Every request method builds a fresh MemoryStream and hands it to Guild_19 with the
        // fields. Nothing in this class reads it afterward.
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1900(stream, name, (byte)Singleton<FamilyModel>.Instance.selectFlag, (byte)costType);
    }

    public void JoinFamilyReq(ulong fid)
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1901(stream, fid);
    }

    public void InviteFriendReq(ulong pid)
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1902(stream, pid);
    }

    /// <summary>
    /// Send_1910 takes the type byte before the player id, the reverse of this method's parameter
    /// order.
    /// </summary>
    public void RequestFamilyApplyReq(ulong pid, int type)
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1910(stream, (byte)type, pid);
    }

    /// <summary>
    /// While IsFamilyWarOpen is true it refuses with text 240666. Otherwise the leave request is
    /// sent only from the Sure callback of the confirm dialog, so Cancel sends nothing. The war
    /// check runs when the dialog opens and is not repeated when Sure is pressed.
    /// </summary>
    public void QuitFamilyReq()
    {
        if (Singleton<FamilyWarModel>.Instance.IsFamilyWarOpen())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240666), 2f);
        }
        else
        {
            Singleton<ConfirmView>.Instance.ShowSureCancel(Com.Data.TLanguage.GetContent(240354), ConfirmBtnType.Sure,
            () =>
            {
                MemoryStream stream = new MemoryStream();
                Guild_19.Send_1906(stream);
            }, ConfirmBtnType.Cancel);
        }

    }

    public void EditFamilyDesc(string desc)
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1909(stream, desc);
    }

    public void EditFamilyName(string name)
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1911(stream, name);
    }

    public void GetFamilyMainData(ulong fid)
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1920(stream, fid);
    }

    /// <summary>
    /// star is sent as a uint together with a fixed count of 20. When star is above 1, the request
    /// is skipped if totalFansCount is below star: with 35 fans, star 21 is sent and star 41
    /// returns early. A star of 0 or 1 always sends. WaitingView opens only when the request is
    /// actually sent.
    /// </summary>
    public void GetFamilyFansList(ulong fid, int star)
    {
        if (star > 1 && Singleton<FamilyModel>.Instance.totalFansCount < star)
            return;
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1921(stream, fid, (uint)star, 20);
    }

    public void GetFriendFamily()
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1925(stream);
    }

    /// <summary>
    /// Also called by the 1910 handler to fetch the list again after an application is handled.
    /// </summary>
    public void GetFamilyApplyList()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1926(stream);
    }

    /// <summary>
    /// The three notice requests share code 1928 with the same trailing 1 and 20. They differ in
    /// the leading byte and the id: 1 with familyData.fid here, 2 and 3 with World.pid. This one
    /// needs familyData to be loaded already.
    /// </summary>
    public void GetFamilyNoticeList()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1928(stream, 1, Singleton<FamilyModel>.Instance.familyData.fid, 1, 20);
    }

    public void GetInviteNotice()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1928(stream, 3, World.pid, 1, 20);
    }

    public void GetPersonNotice()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1928(stream, 2, World.pid, 1, 20);
    }

    /// <summary>
    /// Sends code 1931 with type and opType cast to byte, in the order type, id, noticeId, opType.
    /// </summary>
    public void AnswerInviteReq(int type, ulong id, uint noticeId, int opType)
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1931(stream, (byte)type, id, noticeId, (byte)opType);
    }

    public void GetFamilyInviteList()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1930(stream, World.pid);
    }

    /// <summary>
    /// Reads the family id from FamilyModel.familyData, so family data must be loaded before the
    /// member list can be requested.
    /// </summary>
    public void GetMemberList()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1923(stream, Singleton<FamilyModel>.Instance.familyData.fid);
    }

    public void GetFamilySearchList(ulong id)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1924(stream, id);
    }

    public void GetFamilyNearList()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1927(stream);
    }

    /// <summary>
    /// Only position value 6 is checked against IsFamilyWarOpen, and it is refused with the same
    /// text 240666 that QuitFamilyReq uses. Every other value is sent at once.
    /// </summary>
    public void ChangeFamilyPosition(ulong id, byte pos)
    {
        if (pos == 6 && Singleton<FamilyWarModel>.Instance.IsFamilyWarOpen())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240666), 2f);
        }
        else
        {
            MemoryStream stream = new MemoryStream();
            Guild_19.Send_1907(stream, id, pos);
        }
    }

    /// <summary>
    /// Sends 1932 for a player id. The 1932 handler also redraws the player's own row in
    /// FamilyMemberView.
    /// </summary>
    public void GetFriendFamilyInfo(ulong pid)
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1932(stream, pid);
    }

    public void FocusFamily(ulong fid)
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1933(stream, fid);
    }

    public void CancleFocusFamily(ulong fid)
    {
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1934(stream, fid);
    }

    /// <summary>
    /// Uses the same paging guard as GetFamilyFansList, but checks FamilyModel.totalCount instead
    /// of totalFansCount and asks for 20 entries from star.
    /// </summary>
    public void GetFocusFamilyList(int star)
    {
        if (star > 1 && Singleton<FamilyModel>.Instance.totalCount < star)
            return;
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        Guild_19.Send_1935(stream, (uint)star, 20);
    }
}
