/*
 * Sends requests and handles replies for the monthly sign-in, seven-day login, and come-back and
 * recall reward features. Public Get/Sign/Submit methods write a request through SignInModule_20
 * or ComeBack_31, and most of them first open the WaitingView as a busy overlay. The matching Rece
 * handlers, registered in NetListener, decode the reply, log it, and either pass it to the
 * MonthSignModel singleton or show notices and dialogs. Several handlers request fresh data after
 * a result, so the model and views are rebuilt from the server's state.
 */
using UnityEngine;
using Com.Data;
using Com.Net;
using System.IO;
using System.Collections.Generic;
using DORVOZA.Common;


public class MonthSignControl : BaseControl<MonthSignControl>
{
    /// <summary>
    /// Binds each command number to its reply handler; the base registration runs first, and a
    /// reply whose number is not bound here never reaches this class.
    /// </summary>
    protected override void NetListener()
    {
        base.NetListener();
        NetManager.Instance.AddCmd(2000, Rece2000_SignInfo);
        NetManager.Instance.AddCmd(2001,     Rece2001_SignInHandle);
        NetManager.Instance.AddCmd(2002,     Rece2002_GetBoxRewardHandle);
        

        NetManager.Instance.AddCmd(2003,     Rece2003_SevenDayLoginInfo);
        NetManager.Instance.AddCmd(2004,     Rece2004_GetDayloginReward);

        NetManager.Instance.AddCmd(3100,Rece3100_GetComeBackInfo);
        NetManager.Instance.AddCmd(3101,Rece3101_GetRewardInfo);
        NetManager.Instance.AddCmd(3102,Rece3102_SubmitRecallPlyer);
        NetManager.Instance.AddCmd(3103,Rece3103_GetWakeUpInfo);
        NetManager.Instance.AddCmd(3104,Rece3104_ShowComeBackStatus);
        
    }

    /// <summary>
    /// This handler does not close the WaitingView opened by GetSignInfo;
    /// MonthSignModel.MonthSignInfo closes it after refreshing the views.
    /// </summary>
    void Rece2000_SignInfo(INetData data)
    {
        SignInfoMsg_2000 temp = new SignInfoMsg_2000(data);
        OutLog.Debug(this,temp.ToString());

        Singleton<MonthSignModel>.Instance.MonthSignInfo(temp);
    }

    void Rece2001_SignInHandle(INetData data)
    {
        // Closes the overlay opened by SignIn before the result is checked, so it is closed on
        // every result code.
        Singleton<WaitingView>.Instance.CloseView(0);
        SignInMsg_2001 temp = new SignInMsg_2001(data);
        OutLog.Debug(this,temp.ToString());
        // Result 0 shows the granted rewards; 1 and 2 show a notice and request fresh sign info,
        // which reopens the overlay; 3 shows a notice only; any other code does nothing.
        if (temp.sc_result == 0)
        {
            // Keys are reward_type and values are info cast to int, so each type appears once in
            // the map passed to ShowDaySignReward.
            Dictionary<int , int> signReward = new Dictionary<int, int>(); 
            for(int i = 0; i < temp.sc_rewards.Count; i++)
            {
                signReward.Add(temp.sc_rewards[i].reward_type, (int)temp.sc_rewards[i].info);
            }
            Singleton<MonthSignView>.Instance.ShowDaySignReward(signReward);
        }
        else if (temp.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240489),2);
            GetSignInfo();
        }
        else if (temp.sc_result == 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240490),2);
            GetSignInfo();
        }
        else if (temp.sc_result == 3)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240491),2);
    }

    /// <summary>
    /// Handles the reply to GetBoxReward: results 0, 1 and 3 show a notice and request fresh sign
    /// info so the box states redraw, 2 shows a notice only, and other codes do nothing.
    /// </summary>
    void Rece2002_GetBoxRewardHandle(INetData data)
    {
        Singleton<WaitingView>.Instance.CloseView(0);
        SignRewardMsg_2002 temp = new SignRewardMsg_2002(data);
        OutLog.Debug(this,temp.ToString());
        if (temp.sc_result == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240492),2);
            GetSignInfo();
        }
        else if (temp.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240485),2);
            GetSignInfo();
        }
        else if (temp.sc_result == 2)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240493),2);
        else if(temp.sc_result == 3)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240494),2);
            GetSignInfo();
        }
    }

    /// <summary>
    /// GetSevenDayLoginInfo opens no overlay, so this handler closes none and only passes the reply
    /// to the model.
    /// </summary>
    void Rece2003_SevenDayLoginInfo(INetData data)
    {
        RequestSevenLoginMsg_2003 temp = new RequestSevenLoginMsg_2003(data);
        OutLog.Debug(this,temp.ToString());
        Singleton<MonthSignModel>.Instance.UpdateDayLoginInfo(temp);
    }

    void Rece2004_GetDayloginReward(INetData data)
    {
        GetSevenLoginRewardMsg_2004 temp = new GetSevenLoginRewardMsg_2004(data);
        OutLog.Debug(this,temp.ToString());
        // Only result 0 requests the seven-day info again; every code other than 0 and 1 falls to
        // the last notice.
        if (temp.sc_result == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240492,2);
            GetSevenDayLoginInfo();
        }
        else if (temp.sc_result == 1)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240485,2);
        else
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241257,2);
    }

    /// <summary>
    /// The reply comes back through Rece2000_SignInfo into MonthSignModel.MonthSignInfo, which
    /// closes the overlay opened here.
    /// </summary>
    public void GetSignInfo()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        SignInModule_20.Send_2000(ms);
    }

    public void SignIn(int type, int day)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        // Both arguments are cast to byte, which keeps only the low 8 bits, so type and day must
        // lie in 0 to 255.
        SignInModule_20.Send_2001(ms, (byte)type, (byte)day);
    }

    public void GetBoxReward(int box)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        // The box number is sent as a byte, so it must lie in 0 to 255; the reply arrives in
        // Rece2002_GetBoxRewardHandle.
        SignInModule_20.Send_2002(ms, (byte)box);
    }

    /// <summary>
    /// Unlike the monthly requests, the two seven-day requests open no WaitingView, and their
    /// handlers close none.
    /// </summary>
    public void GetSevenDayLoginInfo()
    {
        MemoryStream ms = new MemoryStream();
        SignInModule_20.Send_2003(ms);
    }

    public void GetDayLoginReward(byte type)
    {
        MemoryStream ms = new MemoryStream();
        SignInModule_20.Send_2004(ms,type);
    }

    //hanle
    void Rece3100_GetComeBackInfo(INetData data)
    {
        // Closes the overlay opened by GetComeBackInfo, then lets the model rebuild its come-back
        // reward list from the reply.
        Singleton<WaitingView>.Instance.CloseView(0);
        GetComeBackInfoMsg_3100 temp = new GetComeBackInfoMsg_3100(data);
        OutLog.Debug(this,temp.ToString());
        Singleton<MonthSignModel>.Instance.GetComeBackInfoHandle(temp);
    }

    void Rece3101_GetRewardInfo(INetData data)
    {
        Singleton<WaitingView>.Instance.CloseView(0);
        GetComeBackRewardMsg_3101 temp = new GetComeBackRewardMsg_3101(data);
        OutLog.Debug(this,temp.ToString());
        if (temp.sc_result == 0)
        {
            Dictionary<int,int> rewardDic = new Dictionary<int, int>();
            // Type 1 refreshes the come-back list and reads the reward from the TReturnReward row;
            // any other type refreshes the recall list and reads the TRecallReward row, both by
            // reward_index.
            if(temp.type == 1)
            {
                GetComeBackInfo();
                rewardDic = TData<TReturnReward>.GetData(temp.reward_index).reward;
            }
            else
            {
                GetWakeUpInfo();
                rewardDic =  TData<TRecallReward>.GetData(temp.reward_index).reward;
            }

            // For key 3 the value is used as a TPlayer row id to show that row's name; keys 1 and
            // other keys show the value as an amount with a different label.
            foreach (KeyValuePair<int ,int> item in rewardDic)
            {
                if(item.Key == 1)
                    Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240885,TLanguage.GetContent(240884),item.Value),ConfirmBtnType.Sure);
                else if (item.Key == 3)
                {
                    Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240886, TData<TPlayer>.GetData(item.Value).name, 1), ConfirmBtnType.Sure);
                }
                else
                    Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240885,TLanguage.GetContent(240146),item.Value),ConfirmBtnType.Sure);
                // Ends the loop after one pass, so only one dialog is shown, for the first entry
                // in the dictionary's enumeration order.
                break;
            }

        }
        else
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240471), 2);
    }

    void Rece3102_SubmitRecallPlyer(INetData data)
    {
        Singleton<WaitingView>.Instance.CloseView(0);
        SubmitRecallIdMsg_3102 temp = new SubmitRecallIdMsg_3102(data);
        OutLog.Debug(this,temp.ToString());
        if (temp.sc_result == 0)
        {
            // The reward comes from the global parameter "return_id_reward", whose keys and values
            // are strings, so the key 3 value is parsed to int before the TPlayer lookup.
            Dictionary<string,string> rewardDic = TGlobalParam.GetDictionary("return_id_reward");
            foreach (KeyValuePair<string, string> item in rewardDic)
            {
                if(item.Key == "1")
                    Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240885,TLanguage.GetContent(240884),item.Value),ConfirmBtnType.Sure);
                else if(item.Key == "3")
                    Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240886,TData<TPlayer>.GetData(int.Parse(item.Value)).name),ConfirmBtnType.Sure);
                else
                    Singleton<ConfirmView>.Instance.ShowSure(TLanguage.GetContent(240885,TLanguage.GetContent(240146),item.Value),ConfirmBtnType.Sure);
                break;
            }
 
            // Requests the come-back info again after a successful submit, so the model picks up
            // the new recallPid and the submit state redraws.
            GetComeBackInfo();
        }
        else if (temp.sc_result == 1)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240435), 2);
        else
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240920), 2);
    }

    void Rece3103_GetWakeUpInfo(INetData data)
    {
        Singleton<WaitingView>.Instance.CloseView(0);
        GetRecallInfoMsg_3103 temp = new GetRecallInfoMsg_3103(data);
        OutLog.Debug(this,temp.ToString());
        Singleton<MonthSignModel>.Instance.GetWakeUpInfoHandle(temp);
    }

    /// <summary>
    /// Stores the two visibility flags in the model before UpdateShowViewStatus runs, so the view
    /// reads the new values; any value other than 1 counts as hidden.
    /// </summary>
    void Rece3104_ShowComeBackStatus(INetData data)
    {
        Singleton<WaitingView>.Instance.CloseView(0);
        ShowComeBackStateMsg_3104 temp = new ShowComeBackStateMsg_3104(data);
        OutLog.Debug(this,temp.ToString());

        Singleton<MonthSignModel>.Instance.isShowBackView = temp.sc_come_back_show == 1;
        Singleton<MonthSignModel>.Instance.isShowWakeupView = temp.sc_recall_show == 1;
        
        Singleton<MonthSignView>.Instance.UpdateShowViewStatus();

    }


    public void GetComeBackInfo()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        ComeBack_31.Send_3100(ms);
    }

    /// <summary>
    /// The message is written with type before id, the reverse of this method's parameter order,
    /// and both are cast to byte.
    /// </summary>
    public void GetComeBackReward(int id,int type)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        ComeBack_31.Send_3101(ms, (byte)type,(byte)id);
    }

    /// <summary>
    /// The player id is sent as a full ulong; the reply arrives in Rece3102_SubmitRecallPlyer.
    /// </summary>
    public void SubmitRecallPlayer(ulong pid)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        ComeBack_31.Send_3102(ms, pid);
    }

    public void GetWakeUpInfo()
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream ms = new MemoryStream();
        ComeBack_31.Send_3103(ms);
    }

}
