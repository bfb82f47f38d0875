/*
 * Client side of the guess protocol. NetListener registers one handler for each command from 2600
 * to 2605. Each SendXXXX method encodes a request through GuessModule_26 on a new MemoryStream.
 * Each Rece method decodes its reply into the matching message type, stores fields on the
 * GuessModel singleton and, for some commands, shows a toast. Views read the results from
 * GuessModel, not from these methods.
 */
using Com.Net;
using Com.Data;
using DORVOZA.Common;

public class GuessControl : BaseControl<GuessControl>
{
    protected override void NetListener()
    {
        base.NetListener();

        NetManager.Instance.AddCmd(2600, Rece2600_GetGuessList);
        NetManager.Instance.AddCmd(2601, Rece2601_GetGuessRecordList);
        NetManager.Instance.AddCmd(2602, Rece2602_GetGuessData);
        NetManager.Instance.AddCmd(2603, Rece2603_Guess);
        NetManager.Instance.AddCmd(2604, Rece2604_GuessGift);
        NetManager.Instance.AddCmd(2605, Rece2605_RequestClutter);
    }

    //2600
    public void Send2600_GetGuessList(byte type, uint index, uint num)
    {
        GuessModule_26.Send_2600(new System.IO.MemoryStream(), type, index, num); 
        OutLog.Debug(this, "send 2600", index, num);
    }

    private void Rece2600_GetGuessList(INetData data)
    {
        GetGuessListMsg_2600 msg = new GetGuessListMsg_2600(data);
        OutLog.Debug(this, msg);
        if (msg.sc_result == 1)
        {
            // Result 1 clears the list but leaves GuessIndex and HasGuessNext from the previous
            // page.
            Singleton<GuessModel>.Instance.GuessList = null;
            return;
        }
        Singleton<GuessModel>.Instance.GuessList = msg.sc_guess_list;
        Singleton<GuessModel>.Instance.GuessIndex = msg.index;
        // Any sc_next other than 1 means there is no further page.
        Singleton<GuessModel>.Instance.HasGuessNext = msg.sc_next == 1;
    }

    //2601
    public void Send2601_GetGuessRecordList(byte type, uint index, uint num)
    {
        GuessModule_26.Send_2601(new System.IO.MemoryStream(), type, index, num);
    }

    private void Rece2601_GetGuessRecordList(INetData data)
    {
        GetGuessRecordListMsg_2601 msg = new GetGuessRecordListMsg_2601(data);
        OutLog.Debug(this, msg);
        Singleton<GuessModel>.Instance.RecordList = msg.sc_guess_record_list;
        Singleton<GuessModel>.Instance.RecordTotal = msg.sc_total;
    }

    //2602
    public void Send2602_GetGuessData(byte type, ulong pid)
    {
        GuessModule_26.Send_2602(new System.IO.MemoryStream(), type, pid);
    }

    private void Rece2602_GetGuessData(INetData data)
    {
        GetGuessDataMsg_2602 msg = new GetGuessDataMsg_2602(data);
        OutLog.Debug(this, msg);
        // Odds, balloons and supporters are stored before the result check, so they are updated
        // even when the guess is not valid.
        Singleton<GuessModel>.Instance.Odds = msg.sc_odds;
        Singleton<GuessModel>.Instance.RemainBallon = msg.sc_remain_ballon;
        Singleton<GuessModel>.Instance.Support = msg.sc_supporter;
        // Only 0 is valid. Results 1, 2 and 3 each show their own text, and any other non-zero
        // result is invalid without a message.
        Singleton<GuessModel>.Instance.IsGuessValid = msg.sc_result == 0;
        if (msg.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240592),2f);
        }
        else if (msg.sc_result == 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240593),2f);
        }
        else if (msg.sc_result == 3)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240594),2f);
        }
    }

    //2603
    public void Send2603_Guess(byte type, ulong pid, byte betId)
    {
        // Sends the Odds last stored by Rece2602_GetGuessData, so a 2602 reply needs to come
        // before a bet.
        GuessModule_26.Send_2603(new System.IO.MemoryStream(), type, Singleton<GuessModel>.Instance.Odds, pid, betId);
        OutLog.Debug(this, "Send 2603");
    }

    private void Rece2603_Guess(INetData data)
    {
        GuessMsg_2603 msg = new GuessMsg_2603(data);
        OutLog.Debug(this, msg);
        string toast = "";
        // Results 0 to 7 each map to a text id; any other value shows a fixed fallback text.
        switch (msg.sc_result)
        {
            case 0:
                toast = TLanguage.GetContent(240590);
                break;
            case 1:
                toast = TLanguage.GetContent(240594);
                break;
            case 2:
                toast = TLanguage.GetContent(240593);
                break;
            case 3:
                toast = TLanguage.GetContent(240587);
                break;
            case 4:
                toast = TLanguage.GetContent(240589);
                break;
            case 5:
                toast = TLanguage.GetContent(240591);
                break;
            case 6:
                toast = TLanguage.GetContent(240592);
                break;
            case 7:
                toast = TLanguage.GetContent(240691);
                break;
            default:
                toast = "模式错误";
                break;
        }

        Singleton<NotifyView>.Instance.ShowMiddleAutoClose(toast, 2);
    }

    //2604
    public void Send2604_GuessGift(ulong guessId)
    {
        GuessModule_26.Send_2604(new System.IO.MemoryStream(), guessId);
    }

    private void Rece2604_GuessGift(INetData data)
    {
        GetRewardMsg_2604 msg = new GetRewardMsg_2604(data);
        OutLog.Debug(this, msg);
        if (msg.sc_result == 0)
        {
            // GiftNum changes only on result 0; any other result only shows a toast.
            Singleton<GuessModel>.Instance.GiftNum = (int)msg.sc_ballon;
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240499), 2);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240500), 2);
        }
    }

    //2605
    public void Send2605_RequestClutter()
    {
        GuessModule_26.Send_2605(new System.IO.MemoryStream());
    }

    private void Rece2605_RequestClutter(INetData data)
    {
        MainRequestClutterMsg_2605 msg = new MainRequestClutterMsg_2605(data);
        OutLog.Debug(this, msg);
        Singleton<GuessModel>.Instance.GuessTotal = (int)msg.sc_guess_total;
    }
}
